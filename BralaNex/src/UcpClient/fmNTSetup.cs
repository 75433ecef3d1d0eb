/*
 * Lists the Description of every network interface the system reports, preselects the given one or
 * else the first, and on OK returns the selection through Interface. Both buttons close the dialog
 * through their DialogResult.
 */
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using Language;

namespace BralaNex.UcpClient
{
	/// <summary>
	/// Chooses the network interface (by its Description, as myNetworkInterface takes it) the
	/// controller search uses.
	/// </summary>
	public class fmNTSetup : Form
	{
		ListBox lstInterface = new ListBox();
		Button btnOk = new Button();
		Button btnCancel = new Button();

		public fmNTSetup(string iface)
		{
			Text = LangTools.GetString("sNetworkInterface");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 220);
			lstInterface.SetBounds(10, 10, 400, 160);
			foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
			{
				lstInterface.Items.Add(item.Description);
			}
			// A description that is not in the list, or null, leaves SelectedIndex at -1, which
			// the fallback below replaces with the first entry.
			lstInterface.SelectedItem = iface;
			if ((lstInterface.SelectedIndex < 0) && (lstInterface.Items.Count > 0))
			{
				lstInterface.SelectedIndex = 0;
			}
			// Double-click acts as OK, whose DialogResult closes the dialog.
			lstInterface.DoubleClick += delegate(object sender, EventArgs e) { btnOk.PerformClick(); };
			btnOk.Text = LangTools.GetString("sBtnOk");
			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(250, 182, 75, 26);
			btnCancel.Text = LangTools.GetString("sCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(335, 182, 75, 26);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Controls.Add(lstInterface);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
		}

		public string Interface
		{
			// Returns "" when nothing is selected, as on a machine that reports no interfaces.
			get { return (lstInterface.SelectedItem == null) ? "" : (string)lstInterface.SelectedItem; }
		}
	}
}
