using System;
using System.Drawing;
using System.Windows.Forms;
using Language;

namespace BralaNex
{
	/// <summary>
	/// What the find window asks the editor to do.
	/// </summary>
	public enum FindCommand
	{
		Find,
		Replace,
		ReplaceAll
	}

	/// <summary>
	/// The request the find window sends as the sender of FindEvent.
	/// </summary>
	public class FindClass
	{
		public FindCommand command;
		public string FindText;
		public string ReplaceText;
		public bool IgnoreCase;
	}

	/// <summary>
	/// The modeless find and replace window. It edits nothing itself: each button raises
	/// FindEvent with a FindClass, and the editor's handler does the search. Closing only hides
	/// it, so the last texts stay for the next search.
	/// </summary>
	public class FindForm : Form
	{
		public delegate void myDelegate(object sender, EventArgs e);

		public event myDelegate FindEvent;

		private Label lblFind;
		private Label lblReplace;
		private TextBox txtFind;
		private TextBox txtReplace;
		private CheckBox chkMatchCase;
		private Button btnFind;
		private Button btnReplace;
		private Button btnReplaceAll;

		public FindForm()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(400, 112);

			lblFind = new Label();
			lblFind.SetBounds(8, 12, 80, 20);
			txtFind = new TextBox();
			txtFind.Name = "txtFind";
			txtFind.SetBounds(92, 9, 210, 22);

			lblReplace = new Label();
			lblReplace.SetBounds(8, 42, 80, 20);
			txtReplace = new TextBox();
			txtReplace.Name = "txtReplace";
			txtReplace.SetBounds(92, 39, 210, 22);

			// "Aa" (match case), a sign read in any language; unchecked, case is ignored.
			chkMatchCase = new CheckBox();
			chkMatchCase.Name = "chkMatchCase";
			chkMatchCase.Text = "Aa";
			chkMatchCase.SetBounds(92, 70, 210, 22);

			btnFind = new Button();
			btnFind.Name = "btnFind";
			btnFind.SetBounds(312, 8, 80, 24);
			btnFind.Click += delegate { raise(FindCommand.Find); };

			btnReplace = new Button();
			btnReplace.Name = "btnReplace";
			btnReplace.SetBounds(312, 38, 80, 24);
			btnReplace.Click += delegate { raise(FindCommand.Replace); };

			btnReplaceAll = new Button();
			btnReplaceAll.Name = "btnReplaceAll";
			btnReplaceAll.SetBounds(312, 68, 80, 24);
			btnReplaceAll.Click += delegate { raise(FindCommand.ReplaceAll); };

			Controls.Add(lblFind);
			Controls.Add(txtFind);
			Controls.Add(lblReplace);
			Controls.Add(txtReplace);
			Controls.Add(chkMatchCase);
			Controls.Add(btnFind);
			Controls.Add(btnReplace);
			Controls.Add(btnReplaceAll);
			AcceptButton = btnFind;
			KeyPreview = true;
			KeyDown += FindForm_KeyDown;

			VisibleChanged += FindForm_VisibleChanged;
			FormClosing += FindForm_FormClosing;
		}

		/// <summary>
		/// The text to search for; the editor puts its selection here before showing the window.
		/// </summary>
		public string FindText
		{
			get { return txtFind.Text; }
			set { txtFind.Text = value; }
		}

		private void raise(FindCommand cmd)
		{
			if (txtFind.Text == "")
			{
				txtFind.Focus();
				return;
			}
			FindClass value = new FindClass();
			value.command = cmd;
			value.FindText = txtFind.Text;
			value.ReplaceText = txtReplace.Text;
			value.IgnoreCase = !chkMatchCase.Checked;
			if (FindEvent != null)
				FindEvent(value, EventArgs.Empty);
		}

		/// <summary>
		/// The labels follow the language chosen last, and the search text is ready to retype.
		/// </summary>
		private void FindForm_VisibleChanged(object sender, EventArgs e)
		{
			if (!Visible)
				return;
			Text = LangTools.GetStringWithoutShortcut("sFind") + " / " + LangTools.GetStringWithoutShortcut("sReplace");
			lblFind.Text = LangTools.GetStringWithoutShortcut("sFind");
			lblReplace.Text = LangTools.GetStringWithoutShortcut("sReplace");
			btnFind.Text = LangTools.GetStringWithoutShortcut("sFind");
			btnReplace.Text = LangTools.GetStringWithoutShortcut("sReplace");
			btnReplaceAll.Text = LangTools.GetStringWithoutShortcut("sReplaceAll");
			txtFind.SelectAll();
			txtFind.Focus();
		}

		private void FindForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				Hide();
			}
		}

		/// <summary>
		/// The user's close only hides the window; the editor keeps using the same one.
		/// </summary>
		private void FindForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
