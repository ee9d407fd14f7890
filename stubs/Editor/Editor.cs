// Stand-in for the screen editor that loads the driver: Editor.exe <group> <model> [address]
// opens the driver's address page; OK stores the address and prints it.
using System;
using System.Drawing;
using System.Windows.Forms;
using BradeVel.Drivers.LORBEDEX_MODS;

namespace BradeVel.Editor
{
	public class Editor : Form
	{
		private DriverAPIs m_api = new DriverAPIs();
		private DeviceControl m_Page = new DeviceControl();

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new Editor(args[0], Convert.ToUInt16(args[1]), args.Length > 2 ? args[2] : null));
		}

		Editor(string strGroup, ushort usModel, string strAddress)
		{
			Button bnOK = new Button();

			m_api["dev,model"] = usModel;
			if (strAddress != null)
			{
				m_api["dev,address"] = strAddress;
			}
			m_Page.Attach(m_api, strGroup);
			m_Page.ControlInitialize(strGroup, usModel, strAddress);
			m_Page.UpdateData(false);
			m_Page.Location = new Point(8, 8);

			bnOK.Text = "OK";
			bnOK.Location = new Point(m_Page.Right - bnOK.Width, m_Page.Bottom + 8);
			bnOK.Click += new EventHandler(bnOK_Click);

			Text = strGroup;
			Controls.Add(m_Page);
			Controls.Add(bnOK);
			AcceptButton = bnOK;
			ClientSize = new Size(m_Page.Right + 8, bnOK.Bottom + 8);
		}

		private void bnOK_Click(object sender, EventArgs e)
		{
			if (m_Page.UpdateData(true) == 0)
			{
				Console.WriteLine(m_api["dev,address"]);
				Close();
			}
		}
	}
}
