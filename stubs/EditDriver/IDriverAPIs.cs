// Stand-in for the editor's driver SDK: the API object that the editor hands its drivers.
namespace BradeVel.BaseClasses.EditDriver
{
	public interface IDriverAPIs
	{
		// The device's settings, such as "dev,model" and "dev,address".
		object this[string strKey] { get; set; }

		// Each returns 0 on success.
		uint StringToDeviceItem(ushort usModel, string strAddress, ref byte[] cDeviceItem, bool bBitFlag);
		uint DeviceItemToString(ushort usModel, byte[] cDeviceItem, ref string strAddress, bool bBitFlag);
		bool IsSystemDeviceItem(byte[] cDeviceItem);
		uint GetDefaultAddress(ushort usModel, byte cDeviceType, ref byte[] cDeviceItem);
	}
}
