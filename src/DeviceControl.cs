/*
 * A Windows Forms editor for a single device address, hosted by a driver configuration framework.
 * ControlInitialize records the model and group and gives the locked device-type combo its one
 * entry. DoDataExchange moves the address between EditAddress and the host API under the key
 * "dev,address". On save it validates the text; on load it reformats the stored address or fills
 * in a model default. bnDetails_Click commits or resets the address first, then picks a definition
 * file by model number and opens a SignalName dialog on this control if that file exists.
 */
using System;
using System.Collections;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Resources;
using System.IO;

using BradeVel.BaseClasses.EditDriver;

namespace BradeVel.Drivers.LORBEDEX_MODS
{
	public class DeviceControl : BradeVel.BaseClasses.EditDriver.DeviceControl
	{
		private System.ComponentModel.IContainer components;
		private Button bnDetails;
		private ComboBox ComboDeviceType;
		public TextBox EditAddress;
		/// <summary>
		/// Set only by ControlInitialize; read by Model and by bnDetails_Click to choose the
		/// definition file.
		/// </summary>
		ushort usModelSeries;
		/// <summary>
		/// True only for the "guibitdevice" group; chooses between the reset texts "0000.0" and
		/// "0000".
		/// </summary>
		public bool BitFlag;
		/// <summary>
		/// Rebuilt on every details click and left set even when the file turns out to be missing.
		/// </summary>
		public string strPath;

		//Series of Controller
		/// <summary>
		/// The order here is significant: each member's numeric value is compared with the
		/// model number in bnDetails_Click, so inserting or reordering members changes which
		/// definition file a model opens.
		/// </summary>
		private enum Controller_Model
		{
			CB,
			FB,
			HA,
			MA900,
			MA901,
			SRV,
			SRX,
			SA100,
			SA200,
			SR_Mini,SR_Mini_HG,
			SRZ_Z_TIO, SRZ_Z_DIO,SRZ_Z_CT,
			SRZ_Z_COM
		};
		private ResourceManager m_resxString;
		
		public DeviceControl()
		{
			InitializeComponent();
			// Starts empty; DoDataExchange fails with uint.MaxValue until ControlInitialize adds
			// an entry, and it adds one only for the three known group names.
			m_Tbl = new Hashtable();

			//Set the Information only "Address"
			EditAddress = (TextBox)ControlGet("EditAddress");
			ComboDeviceType = (ComboBox)ControlGet("ComboDeviceType");

			//READ Resource File "String.resx"
			m_resxString = new ResourceManager("BradeVel.Drivers.LORBEDEX_MODS.String",
				Assembly.GetExecutingAssembly());
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DeviceControl));
			this.bnDetails = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// bnDetails
			// 
			this.bnDetails.AccessibleDescription = resources.GetString("bnDetails.AccessibleDescription");
			this.bnDetails.AccessibleName = resources.GetString("bnDetails.AccessibleName");
			this.bnDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("bnDetails.Anchor")));
			this.bnDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bnDetails.BackgroundImage")));
			this.bnDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("bnDetails.Dock")));
			this.bnDetails.Enabled = ((bool)(resources.GetObject("bnDetails.Enabled")));
			this.bnDetails.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("bnDetails.FlatStyle")));
			this.bnDetails.Font = ((System.Drawing.Font)(resources.GetObject("bnDetails.Font")));
			this.bnDetails.Image = ((System.Drawing.Image)(resources.GetObject("bnDetails.Image")));
			this.bnDetails.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.ImageAlign")));
			this.bnDetails.ImageIndex = ((int)(resources.GetObject("bnDetails.ImageIndex")));
			this.bnDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("bnDetails.ImeMode")));
			this.bnDetails.Location = ((System.Drawing.Point)(resources.GetObject("bnDetails.Location")));
			this.bnDetails.Name = "bnDetails";
			this.bnDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("bnDetails.RightToLeft")));
			this.bnDetails.Size = ((System.Drawing.Size)(resources.GetObject("bnDetails.Size")));
			this.bnDetails.TabIndex = ((int)(resources.GetObject("bnDetails.TabIndex")));
			this.bnDetails.Text = resources.GetString("bnDetails.Text");
			this.bnDetails.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("bnDetails.TextAlign")));
			this.bnDetails.Visible = ((bool)(resources.GetObject("bnDetails.Visible")));
			this.bnDetails.Click += new System.EventHandler(this.bnDetails_Click);
			// 
			// DeviceControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.bnDetails);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DeviceControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Controls.SetChildIndex(this.bnDetails, 0);
			this.ResumeLayout(false);

		}

		public override void ControlInitialize(string strGroup, ushort usModel, string strAddress)
		{
			//To Clear Bit Mark
			BitFlag = false;
			//To Input Model Number
			usModelSeries = usModel;

			// All three cases add the same single entry under key 128; an unknown group adds
			// nothing, which leaves every later exchange failing.
			switch(strGroup)
			{
				case "guidsystemdevice":
					ComboDeviceType.Items.Add("...");
					m_Tbl[128] = "...";
					break;

				case "guibitdevice":
					BitFlag = true;
					SetSeparator(".");
					ComboDeviceType.Items.Add("...");
					m_Tbl[128] = "...";
					break;

				case "guiworddevice":
					ComboDeviceType.Items.Add("...");
					m_Tbl[128] = "...";
					break;
			}
			// Locked because the combo only ever holds that one entry.
			ComboDeviceType.Enabled = false;
		}

		public BradeVel.BaseClasses.EditDriver.IDriverAPIs API
		{
			get
			{
				return m_api;
			}
		}

		public ushort Model 
		{ 
			get
			{
				return usModelSeries;
			}
		}

		/// <summary>
		/// Returns 0 on success and uint.MaxValue on every failure, including any exception caught
		/// below.
		/// </summary>
		public override uint DoDataExchange(bool bSave)
		{
			if (m_Tbl.Count == 0)
			{
				return  uint.MaxValue;
			}

			try
			{
				ushort usModel;

				// The model is read fresh from the API here rather than taken from usModelSeries.
				usModel = Convert.ToUInt16(m_api["dev,model"]);
				
				if (bSave)
				{
					if (ComboDeviceType.SelectedIndex == -1 ||
						EditAddress.Text.Length <= 0)
					{
						return  uint.MaxValue;
					}

					string strAddress;
					byte[] cDeviceItem = new byte[4];
					bool bBitFlag;

					strAddress = EditAddress.Text;
					bBitFlag = false;
					if (this.Group == "guibitdevice")
					{
						bBitFlag = true;
					}

					// A text longer than 32 characters skips conversion and falls through to the
					// error path.
					if (strAddress.Length <= 32)
					{
						// The text is parsed into a 4-byte item and formatted back, so the stored
						// value is the API's own form; the system group also requires
						// IsSystemDeviceItem to accept the item.
						if (m_api.StringToDeviceItem(usModel, strAddress, ref cDeviceItem, bBitFlag) == 0)
						{
							if (m_api.DeviceItemToString(usModel, cDeviceItem, ref strAddress, bBitFlag) == 0)
							{
								if (this.Group != "guidsystemdevice" || m_api.IsSystemDeviceItem(cDeviceItem))
								{
									m_api["dev,address"] = strAddress;
									return 0;
								}
							}
						}
					}	
					//if Error,Focus Setting
					EditAddress.SelectAll();
					// Any failed check ends here, leaving the whole text selected for correction.
					EditAddress.Focus();
					return  uint.MaxValue; 
				}
				else
				{
					string strAddress;
					bool bBitFlag;
					byte[] cDefaultAddr = new byte[4];

					strAddress = (string)m_api["dev,address"];
					bBitFlag = false;
					if(this.Group == "guibitdevice")
					{
						bBitFlag = true;
					}

					if (strAddress != null)
					{
						if (m_api.StringToDeviceItem(usModel, strAddress, ref cDefaultAddr, bBitFlag) == 0)
						{
							m_api.DeviceItemToString(usModel, cDefaultAddr, ref strAddress, bBitFlag);
							ComboDeviceType.Text = "...";
							EditAddress.Text = strAddress;
							return 0;
						}
					}

					byte cDeviceType;

					// Maps the group to the type code passed to GetDefaultAddress: system 0, bit
					// 1, anything else 2.
					if(this.Group == "guidsystemdevice")
					{
						cDeviceType = 0;
					}
					else if(this.Group == "guibitdevice")
					{
						cDeviceType = 1;
					}
					else
					{
						cDeviceType = 2;
					}

					if (m_api.GetDefaultAddress(usModel, cDeviceType, ref cDefaultAddr) == 0)
					{
						if (m_api.DeviceItemToString(usModel, cDefaultAddr, ref strAddress, bBitFlag) == 0)
						{
							m_api["dev,address"] = strAddress;
							// The address is now stored, so the second pass takes the
							// parse-and-display branch above when the default parses.
							return DoDataExchange(bSave);
						}
					}
					return  uint.MaxValue;
				}							
			}
			catch
			{
				return  uint.MaxValue;
			}		
		}

		private void bnDetails_Click(object sender, System.EventArgs e)
		{
			// A nonzero result means the save failed, so the box is reset to a zero address in bit
			// or word form; on success the load pass redisplays the reformatted text.
			if(this.UpdateData(true)!=0)		//Request Lost Focus
			{
				if(BitFlag)
				{
					EditAddress.Text = "0000.0";	
				}
				else
				{
					EditAddress.Text = "0000";
				}
			}
			else
			{
				this.UpdateData(false);
			}
      
			//GUI Device name Display screen Generation
			string strFileName = "";

			// The switch compares the model number with the enum positions, CB = 0 through
			// SRZ_Z_COM = 14. For any other number the name stays empty, the path names only a
			// directory, File.Exists returns false and the warning is shown.
			switch(usModelSeries)
			{
				case (ushort)Controller_Model.CB:
					strFileName = "CB.sdf";
					break;
				case (ushort)Controller_Model.FB:
					strFileName = "FB.sdf";
					break;
				case (ushort)Controller_Model.HA:
					strFileName = "HA.sdf";
					break;
				case (ushort)Controller_Model.MA900:
					strFileName = "MA900.sdf";
					break;
				case (ushort)Controller_Model.MA901:
					strFileName = "MA901.sdf";
					break;
				case (ushort)Controller_Model.SRV:
					strFileName = "SRV.sdf";
					break;
				case (ushort)Controller_Model.SRX:
					strFileName = "SRX.sdf";
					break;
				case (ushort)Controller_Model.SA100:
					strFileName = "SA100.sdf";
					break;
				case (ushort)Controller_Model.SA200:
					strFileName = "SA200.sdf";
					break;
				case (ushort)Controller_Model.SR_Mini:
					strFileName = "SR-Mini.sdf";
					break;
				case (ushort)Controller_Model.SR_Mini_HG:
					strFileName = "SR-Mini-HG.sdf";
					break;
				case (ushort)Controller_Model.SRZ_Z_TIO:
					strFileName = "SRZ-Z-TIO.sdf";
					break;
				case (ushort)Controller_Model.SRZ_Z_DIO:
					strFileName = "SRZ-Z-DIO.sdf";
					break;
				case (ushort)Controller_Model.SRZ_Z_CT:
					strFileName = "SRZ-Z-CT.sdf";
					break;
				case (ushort)Controller_Model.SRZ_Z_COM:
					strFileName = "SRZ-Z-COM.sdf";
					break;
			}
			Assembly a=Assembly.GetAssembly(this.GetType());
			// Path = assembly directory + separator + the "SDFDir" resource string + file name.
			strPath = string.Format("{0}{1}", System.IO.Path.GetDirectoryName(a.Location), System.IO.Path.DirectorySeparatorChar);
			strPath += m_resxString.GetString("SDFDir") + strFileName;

			if (File.Exists (strPath) != true)
			{
				MessageBox.Show(this, m_resxString.GetString("NotExists"), m_resxString.GetString("TitleWarn"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			SignalName signal_Name = new SignalName(this);

			// Shown modal to the containing form and disposed once it closes.
			signal_Name.ShowDialog(FindForm());
			signal_Name.Dispose();
		}
	}
}
