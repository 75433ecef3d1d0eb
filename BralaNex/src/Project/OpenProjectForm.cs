/*
 * Builds a modal dialog in code whose three paths (New, Open, a chosen recent item) all end in
 * choose, which stores the choice in toOpen and sets DialogResult to OK, which closes the dialog.
 * Cancel closes with DialogResult.Cancel and leaves toOpen at its initial -1, the same value as
 * browse, so a caller must check DialogResult before reading toOpen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Language;

namespace BralaNex.Project
{
	/// <summary>
	/// Asks how to start project mode: a new project, browsing for one, or one of the recent
	/// projects, listed in the order of the given menu items. Each choice closes with OK and sets
	/// toOpen.
	/// </summary>
	public class OpenProjectForm : Form
	{
		/// <summary>
		/// Below -1: new project; -1: browse; 0 or more: index into the recent items.
		/// </summary>
		public int toOpen = -1;

		private Button btnNew;
		private Button btnOpen;
		private Button btnOk;
		private Button btnCancel;
		private Label lblRecent;
		private ListBox lstRecent;

		public OpenProjectForm(ToolStripItemCollection recent)
		{
			btnNew = new Button();
			btnOpen = new Button();
			btnOk = new Button();
			btnCancel = new Button();
			lblRecent = new Label();
			lstRecent = new ListBox();
			SuspendLayout();

			btnNew.Text = LangTools.GetString("sNewProject");
			btnNew.SetBounds(12, 12, 150, 28);
			btnNew.Click += new EventHandler(btnNew_Click);
			btnOpen.Text = LangTools.GetString("sOpenProject");
			btnOpen.SetBounds(172, 12, 150, 28);
			btnOpen.Click += new EventHandler(btnOpen_Click);
			lblRecent.Text = LangTools.GetString("sRecentProjects");
			lblRecent.SetBounds(12, 50, 310, 18);
			lstRecent.SetBounds(12, 70, 310, 150);
			// Double-click goes through btnOk_Click, so a double-click that leaves no item
			// selected opens nothing.
			lstRecent.DoubleClick += new EventHandler(btnOk_Click);
			lstRecent.SelectedIndexChanged += new EventHandler(lstRecent_SelectedIndexChanged);
			btnOk.Text = LangTools.GetString("sBtnOk");
			btnOk.SetBounds(152, 230, 80, 28);
			// Stays disabled until lstRecent_SelectedIndexChanged sees a selection; btnOk_Click
			// checks the selection again itself.
			btnOk.Enabled = false;
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel.Text = LangTools.GetString("sCancel");
			btnCancel.SetBounds(242, 230, 80, 28);
			btnCancel.DialogResult = DialogResult.Cancel;

			// The list keeps the order of recent and shows only each item's Text, so a list index
			// is the same index into recent; a null collection leaves the list empty.
			if (recent != null)
			{
				foreach (ToolStripItem item in recent)
					lstRecent.Items.Add(item.Text);
			}

			Text = LangTools.GetString("sProject");
			ClientSize = new Size(334, 270);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { btnNew, btnOpen, lblRecent, lstRecent, btnOk, btnCancel });
			ResumeLayout(false);
		}

		private void btnNew_Click(object sender, EventArgs e)
		{
			// -2 is below -1, which toOpen reads as a new project.
			choose(-2);
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			choose(-1);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (lstRecent.SelectedIndex >= 0)
				choose(lstRecent.SelectedIndex);
		}

		private void lstRecent_SelectedIndexChanged(object sender, EventArgs e)
		{
			btnOk.Enabled = lstRecent.SelectedIndex >= 0;
		}

		private void choose(int index)
		{
			toOpen = index;
			// Setting DialogResult on a form shown modally closes it.
			DialogResult = DialogResult.OK;
		}
	}
}
