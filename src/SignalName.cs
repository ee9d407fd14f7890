/*
 * Lists the signals of the definition file at the owner's strPath that the owner's model and bit
 * flag accept, each with its address as the API writes it back, and copies the chosen address into
 * the owner's address field on OK or a double-click.
 */
using System.Windows.Forms;
using System.IO;

namespace BradeVel.Drivers.LORBEDEX_MODS
{
	// Device name Display screen: lists the signals of the model's definition file that fit the
	// group, and puts the chosen one's address into the page's address field.
	public class SignalName : System.Windows.Forms.Form
	{
		private ListView ListSignal;
		private Button bnOK;
		private Button bnCancel;
		private DeviceControl m_Owner;

		public SignalName(DeviceControl owner)
		{
			InitializeComponent();
			m_Owner = owner;

			// One signal a line: "address,name"
			using (StreamReader reader = new StreamReader(owner.strPath))
			{
				string strLine;
				while ((strLine = reader.ReadLine()) != null)
				{
					// At most two parts, so names may hold commas: "12.3,Pump,A" gives "12.3" and
					// "Pump,A".
					string[] strField = strLine.Split(new char[] {','}, 2);
					string strAddress = strField[0];
					byte[] cDeviceItem = new byte[4];

					if (strField.Length == 2 &&
						owner.API.StringToDeviceItem(owner.Model, strAddress, ref cDeviceItem, owner.BitFlag) == 0 &&
						owner.API.DeviceItemToString(owner.Model, cDeviceItem, ref strAddress, owner.BitFlag) == 0)
					{
						ListSignal.Items.Add(strAddress).SubItems.Add(strField[1]);
					}
				}
			}
		}

		private void InitializeComponent()
		{
			this.ListSignal = new System.Windows.Forms.ListView();
			this.bnOK = new System.Windows.Forms.Button();
			this.bnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ListSignal
			// 
			this.ListSignal.Columns.Add("Address", 80, HorizontalAlignment.Left);
			this.ListSignal.Columns.Add("Name", 180, HorizontalAlignment.Left);
			this.ListSignal.FullRowSelect = true;
			this.ListSignal.HideSelection = false;
			this.ListSignal.Location = new System.Drawing.Point(8, 8);
			this.ListSignal.MultiSelect = false;
			this.ListSignal.Name = "ListSignal";
			this.ListSignal.Size = new System.Drawing.Size(280, 200);
			this.ListSignal.TabIndex = 0;
			this.ListSignal.View = System.Windows.Forms.View.Details;
			this.ListSignal.DoubleClick += new System.EventHandler(this.bnOK_Click);
			// 
			// bnOK
			// 
			this.bnOK.Location = new System.Drawing.Point(132, 216);
			this.bnOK.Name = "bnOK";
			this.bnOK.Size = new System.Drawing.Size(75, 23);
			this.bnOK.TabIndex = 1;
			this.bnOK.Text = "OK";
			this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
			// 
			// bnCancel
			// 
			this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnCancel.Location = new System.Drawing.Point(213, 216);
			this.bnCancel.Name = "bnCancel";
			this.bnCancel.Size = new System.Drawing.Size(75, 23);
			this.bnCancel.TabIndex = 2;
			this.bnCancel.Text = "Cancel";
			// 
			// SignalName
			// 
			this.AcceptButton = this.bnOK;
			this.CancelButton = this.bnCancel;
			this.ClientSize = new System.Drawing.Size(296, 247);
			this.Controls.Add(this.ListSignal);
			this.Controls.Add(this.bnOK);
			this.Controls.Add(this.bnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignalName";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Signal Name";
			this.ResumeLayout(false);
		}

		private void bnOK_Click(object sender, System.EventArgs e)
		{
			// Without a selection the field is left as it was, yet the dialog still closes with
			// OK.
			if (ListSignal.SelectedItems.Count > 0)
			{
				m_Owner.EditAddress.Text = ListSignal.SelectedItems[0].Text;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
