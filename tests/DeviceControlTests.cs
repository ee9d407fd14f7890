using System;
using System.Collections;
using System.Windows.Forms;
using BradeVel.Drivers.LORBEDEX_MODS;
using BradeVel.Editor;
using Xunit;

public class DeviceControlTests
{
	// Joins the page to the APIs as the editor does.
	static DeviceControl Open(DriverAPIs api, string strGroup, ushort usModel)
	{
		DeviceControl page = new DeviceControl();

		api["dev,model"] = usModel;
		page.Attach(api, strGroup);
		// Null when no address was stored, which is what the editor passes when it is given none.
		page.ControlInitialize(strGroup, usModel, (string)api["dev,address"]);
		return page;
	}

	// Shows the page, clicks Details and hands the dialog that opens to handle, then closes it.
	static void ClickDetails(DeviceControl page, Action<Form> handle)
	{
		Form form = new Form();
		Timer timer = new Timer();

		form.Controls.Add(page);
		form.Show();
		// Ticks on the UI thread, so it can reach a dialog that runs its own message loop inside
		// the click; it stops itself first, so handle runs once, on the first open form other than
		// the host.
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open != form)
				{
					timer.Stop();
					handle(open);
					open.Close();
					break;
				}
			}
		};
		timer.Start();
		((Button)page.Controls["bnDetails"]).PerformClick();
		timer.Dispose();
		form.Close();
	}

	[Fact]
	public void OpenOffersOneFixedDeviceTypeAndBitSeparator()
	{
		DeviceControl page = Open(new DriverAPIs(), "guibitdevice", 7);
		ComboBox combo = (ComboBox)page.ControlGet("ComboDeviceType");

		Assert.Equal(1, combo.Items.Count);
		Assert.False(combo.Enabled);
		Assert.Equal(".", page.Separator);
	}

	[Fact]
	public void LoadShowsStoredAddressNormalisedElseStoresDefault()
	{
		DriverAPIs api = new DriverAPIs();
		// Stored in short form, the address loads as "0012.3"; with none stored, the load writes
		// the default "0000" back.
		api["dev,address"] = "12.3";
		DeviceControl page = Open(api, "guibitdevice", 7);
		Assert.Equal(0u, page.UpdateData(false));
		Assert.Equal("0012.3", page.EditAddress.Text);

		api = new DriverAPIs();
		page = Open(api, "guiworddevice", 7);
		Assert.Equal(0u, page.UpdateData(false));
		Assert.Equal("0000", page.EditAddress.Text);
		Assert.Equal("0000", api["dev,address"]);
	}

	[Fact]
	public void SaveStoresNormalisedAddress()
	{
		DriverAPIs api = new DriverAPIs();
		DeviceControl page = Open(api, "guidsystemdevice", 7);

		page.UpdateData(false);
		page.EditAddress.Text = "42";
		Assert.Equal(0u, page.UpdateData(true));
		Assert.Equal("0042", api["dev,address"]);
	}

	[Theory]
	[InlineData("guibitdevice", "12")]
	[InlineData("guidsystemdevice", "1000")]
	public void SaveRefusesAndSelectsField(string strGroup, string strText)
	{
		DriverAPIs api = new DriverAPIs();
		DeviceControl page = Open(api, strGroup, 7);

		page.UpdateData(false);
		// Read after the load, which may store a default.
		object objStored = api["dev,address"];
		page.EditAddress.Text = strText;
		Assert.Equal(uint.MaxValue, page.UpdateData(true));
		Assert.Equal(strText.Length, page.EditAddress.SelectionLength);
		Assert.Equal(objStored, api["dev,address"]);
	}

	[Fact]
	public void UnknownGroupRefusesLoadAndSave()
	{
		DeviceControl page = Open(new DriverAPIs(), "guinodevice", 7);

		Assert.Equal(uint.MaxValue, page.UpdateData(false));
		page.EditAddress.Text = "0012";
		Assert.Equal(uint.MaxValue, page.UpdateData(true));
	}

	[Fact]
	public void DetailsListsGroupSignalsAndFillsChosenAddress()
	{
		DeviceControl page = Open(new DriverAPIs(), "guibitdevice", 0);
		ArrayList listed = new ArrayList();
		Form shown = null;

		page.UpdateData(false);
		ClickDetails(page, delegate(Form dialog)
		{
			shown = dialog;
			ListView list = dialog.Controls["ListSignal"] as ListView;
			if (list != null)
			{
				foreach (ListViewItem item in list.Items)
				{
					listed.Add(item.Text);
				}
				// The second row, so the copied text "0010.1" differs from the first row's.
				list.Items[1].Selected = true;
				((Button)dialog.Controls["bnOK"]).PerformClick();
			}
		});
		Assert.Equal(new string[] {"0010.0", "0010.1"}, listed.ToArray());
		Assert.Equal("0010.1", page.EditAddress.Text);
		Assert.True(shown.IsDisposed);
	}

	[Fact]
	public void DetailsWarnsWithoutDefinitionFile()
	{
		string strTitle = null;

		ClickDetails(Open(new DriverAPIs(), "guibitdevice", 15), delegate(Form dialog)
		{
			strTitle = dialog.Text;
		});
		Assert.Equal("Warning", strTitle);
	}
}
