using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Language;

namespace BralaNex
{
	/// <summary>
	/// Picks one of the stored subroutines, the *.ddc files of the Subroutines folder beside the
	/// program. Closing with Yes asks the editor to insert InsertString at the caret, with OK to
	/// replace the document with it; otherwise InsertString is "".
	/// </summary>
	public class SubroutineForm : Form
	{
		/// <summary>
		/// The folder name, beside the program, that holds the subroutines.
		/// </summary>
		public const string FolderName = "Subroutines";

		private ListBox lstSub;
		private TextBox txtPreview;
		private Button btnInsert;
		private Button btnOpen;
		private Button btnCancel;
		private List<string> files = new List<string>();
		private string insertString = "";

		/// <param name="prevSel">the entry to select first (the one chosen last time), or -1</param>
		public SubroutineForm(int prevSel)
		{
			Text = LangTools.GetStringWithoutShortcut("sSubroutine");
			Icon = BralaNex.Utility.defined.myIcon;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(600, 380);

			lstSub = new ListBox();
			lstSub.Name = "lstSub";
			lstSub.IntegralHeight = false;
			lstSub.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lstSub.SetBounds(8, 8, 180, 330);
			lstSub.SelectedIndexChanged += lstSub_SelectedIndexChanged;
			lstSub.DoubleClick += delegate { if (lstSub.SelectedIndex >= 0) btnInsert.PerformClick(); };

			txtPreview = new TextBox();
			txtPreview.Name = "txtPreview";
			txtPreview.Multiline = true;
			txtPreview.ReadOnly = true;
			txtPreview.WordWrap = false;
			txtPreview.ScrollBars = ScrollBars.Both;
			txtPreview.BackColor = SystemColors.Window;
			txtPreview.Font = new Font(FontFamily.GenericMonospace, 9f);
			txtPreview.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtPreview.SetBounds(196, 8, 396, 330);

			btnInsert = new Button();
			btnInsert.Name = "btnInsert";
			btnInsert.Text = LangTools.GetStringWithoutShortcut("sPaste");
			btnInsert.DialogResult = DialogResult.Yes;
			btnInsert.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnInsert.SetBounds(350, 346, 78, 26);

			btnOpen = new Button();
			btnOpen.Name = "btnOpen";
			btnOpen.Text = LangTools.GetStringWithoutShortcut("sOpen");
			btnOpen.DialogResult = DialogResult.OK;
			btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOpen.SetBounds(432, 346, 78, 26);

			btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Text = LangTools.GetStringWithoutShortcut("sCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.SetBounds(514, 346, 78, 26);

			Controls.Add(lstSub);
			Controls.Add(txtPreview);
			Controls.Add(btnInsert);
			Controls.Add(btnOpen);
			Controls.Add(btnCancel);
			AcceptButton = btnInsert;
			CancelButton = btnCancel;
			FormClosed += SubroutineForm_FormClosed;

			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FolderName);
			if (Directory.Exists(folder))
			{
				files.AddRange(Directory.GetFiles(folder, "*.ddc"));
				files.Sort(StringComparer.OrdinalIgnoreCase);
			}
			foreach (string f in files)
			{
				lstSub.Items.Add(Path.GetFileNameWithoutExtension(f));
			}
			lstSub.SelectedIndex = prevSel >= 0 && prevSel < files.Count ? prevSel : -1;
			lstSub_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// The chosen subroutine's text when the form closed with Yes or OK, otherwise "".
		/// </summary>
		public string InsertString
		{
			get { return insertString; }
		}

		/// <summary>
		/// The entry selected when the form closed (-1 for none), to preselect it next time.
		/// </summary>
		public int SubRoutineSel
		{
			get { return lstSub.SelectedIndex; }
		}

		private void lstSub_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool any = lstSub.SelectedIndex >= 0;
			txtPreview.Text = any ? readSubroutine(lstSub.SelectedIndex).Replace("\r\n", "\n").Replace("\n", "\r\n") : "";
			btnInsert.Enabled = any;
			btnOpen.Enabled = any;
		}

		private void SubroutineForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if ((DialogResult == DialogResult.Yes || DialogResult == DialogResult.OK) && lstSub.SelectedIndex >= 0)
				insertString = readSubroutine(lstSub.SelectedIndex);
			else
				insertString = "";
		}

		private string readSubroutine(int index)
		{
			try
			{
				return File.ReadAllText(files[index]);
			}
			catch (Exception err)
			{
				MessageBox.Show(err.Message, LangTools.GetString("sFileError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return "";
			}
		}
	}
}
