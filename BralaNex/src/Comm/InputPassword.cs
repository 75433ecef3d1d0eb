/*
 * Shows the number passed in, if it is not negative, and checks the typed digits only when OK is
 * pressed. Password changes only on a valid entry, so after Cancel it still holds the value the
 * constructor got.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// Asks for a password (digits). OK closes with DialogResult.Yes and Password holds the
	/// number. With ddcPassword true it is the controller's password and must lie in
	/// 0..99,999,999, the range CommControl.Password keeps; otherwise (the USB key's password) any
	/// non-negative number is taken.
	/// </summary>
	public class InputPassword : Form
	{
		private const int MaxDdcPassword = 99999999;

		private TextBox txtPassword;
		private Button btnOk;
		private Button btnCancel;
		private bool ddcPassword;
		private int password;

		public InputPassword(int pw, bool ddcPassword)
		{
			this.ddcPassword = ddcPassword;
			password = pw;
			Text = LangTools.GetString("sPassword");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(260, 90);

			Label lbl = new Label();
			lbl.Text = LangTools.GetString("sPassword");
			lbl.Location = new Point(10, 15);
			lbl.Size = new Size(80, 20);
			txtPassword = new TextBox();
			txtPassword.Location = new Point(95, 12);
			txtPassword.Size = new Size(150, 20);
			txtPassword.PasswordChar = '*';
			// Eight digits fit the controller's 99,999,999 limit. Ten digits can still exceed
			// int's range; TryParse then fails and the error is shown.
			txtPassword.MaxLength = ddcPassword ? 8 : 10;
			// A negative pw, for example -1, leaves the box empty.
			if (pw >= 0)
			{
				txtPassword.Text = pw.ToString();
			}
			btnOk = new Button();
			btnOk.Text = LangTools.GetString("sBtnOk");
			btnOk.Location = new Point(50, 50);
			btnOk.Click += new EventHandler(btnOk_Click);
			btnCancel = new Button();
			btnCancel.Text = LangTools.GetString("sCancel");
			btnCancel.Location = new Point(140, 50);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(lbl);
			Controls.Add(txtPassword);
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			// Enter runs btnOk_Click. An invalid entry returns without setting DialogResult, so
			// the dialog stays open.
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		public int Password
		{
			get
			{
				return password;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			int pw;
			// With ddcPassword, "123456789" parses but is above 99,999,999 and is refused. "-5" is
			// refused either way.
			if (!int.TryParse(txtPassword.Text.Trim(), out pw) || pw < 0 || (ddcPassword && pw > MaxDdcPassword))
			{
				MessageBox.Show((ddcPassword ? LangTools.GetString("sPasswordRange") : LangTools.GetString("sNoValidPassword") + " : ") + txtPassword.Text, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			password = pw;
			// Setting DialogResult closes the modal dialog.
			DialogResult = DialogResult.Yes;
		}
	}
}
