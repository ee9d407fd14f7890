// Stand-in for the editor's driver SDK: the base class of a driver's address page, which holds
// the device type combo box and the address field.
using System.Collections;
using System.Windows.Forms;

namespace BradeVel.BaseClasses.EditDriver
{
	public abstract class DeviceControl : UserControl
	{
		protected Hashtable m_Tbl;
		protected IDriverAPIs m_api;
		string m_strGroup;
		string m_strSeparator;

		public DeviceControl()
		{
			ComboBox ComboDeviceType = new ComboBox();
			ComboDeviceType.Name = "ComboDeviceType";
			ComboDeviceType.SetBounds(0, 0, 100, 21);
			TextBox EditAddress = new TextBox();
			EditAddress.Name = "EditAddress";
			EditAddress.SetBounds(104, 0, 100, 21);
			Controls.Add(ComboDeviceType);
			Controls.Add(EditAddress);
		}

		public string Group
		{
			get
			{
				return m_strGroup;
			}
		}

		public string Separator
		{
			get
			{
				return m_strSeparator;
			}
		}

		// The editor hands in its API object and the group before it calls ControlInitialize.
		public void Attach(IDriverAPIs api, string strGroup)
		{
			m_api = api;
			m_strGroup = strGroup;
		}

		public Control ControlGet(string strName)
		{
			return Controls[strName];
		}

		public void SetSeparator(string strSeparator)
		{
			m_strSeparator = strSeparator;
		}

		public abstract void ControlInitialize(string strGroup, ushort usModel, string strAddress);

		public abstract uint DoDataExchange(bool bSave);

		public uint UpdateData(bool bSave)
		{
			return DoDataExchange(bSave);
		}
	}
}
