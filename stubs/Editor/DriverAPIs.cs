// Stand-in for the screen editor's driver APIs, by the stand-in's own address rules:
// - a word address is 1 to 4 decimal digits; a bit address is the same, then "." and a bit
//   number 0 to 15. Bit mode requires the bit part, word mode refuses it; other text fails.
// - the device item holds address * 16 + bit as a 4-byte integer; it is written back as
//   "0012" for a word and "0012.3" for a bit.
// - system device items are those whose address is below 1000.
// - the default address is 0 (bit 0) for the kinds 0, 1 and 2.
using System;
using System.Collections;
using System.Text.RegularExpressions;
using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Editor
{
	public class DriverAPIs : IDriverAPIs
	{
		Hashtable m_Settings = new Hashtable();

		public object this[string strKey]
		{
			get
			{
				return m_Settings[strKey];
			}
			set
			{
				m_Settings[strKey] = value;
			}
		}

		public uint StringToDeviceItem(ushort usModel, string strAddress, ref byte[] cDeviceItem, bool bBitFlag)
		{
			Match m = Regex.Match(strAddress, bBitFlag ? @"^([0-9]{1,4})\.([0-9]{1,2})\z" : @"^([0-9]{1,4})\z");
			int nBit = bBitFlag && m.Success ? int.Parse(m.Groups[2].Value) : 0;

			if (!m.Success || nBit > 15)
			{
				return 1;
			}
			cDeviceItem = BitConverter.GetBytes(int.Parse(m.Groups[1].Value) * 16 + nBit);
			return 0;
		}

		public uint DeviceItemToString(ushort usModel, byte[] cDeviceItem, ref string strAddress, bool bBitFlag)
		{
			int nItem = BitConverter.ToInt32(cDeviceItem, 0);

			strAddress = (nItem / 16).ToString("0000");
			if (bBitFlag)
			{
				strAddress += "." + nItem % 16;
			}
			return 0;
		}

		public bool IsSystemDeviceItem(byte[] cDeviceItem)
		{
			return BitConverter.ToInt32(cDeviceItem, 0) / 16 < 1000;
		}

		public uint GetDefaultAddress(ushort usModel, byte cDeviceType, ref byte[] cDeviceItem)
		{
			if (cDeviceType > 2)
			{
				return 1;
			}
			cDeviceItem = BitConverter.GetBytes(0);
			return 0;
		}
	}
}
