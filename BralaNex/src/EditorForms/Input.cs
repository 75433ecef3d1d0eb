using System;
using System.Drawing;
using System.Windows.Forms;
using Language;

namespace BralaNex
{
	/// <summary>
	/// A one-line input dialog: OK closes with DialogResult.OK and InputResult holds the text.
	/// </summary>
	public class Input : Form
	{
		private TextBox txtValue;

		public Input(string value, string title, string prompt)
		{
			txtValue = InputLayout.Build(this, title, prompt, value);
		}

		/// <summary>
		/// The text as entered.
		/// </summary>
		public string InputResult
		{
			get { return txtValue.Text; }
		}
	}

	/// <summary>
	/// A one-line input dialog: OK closes with DialogResult.OK and InputString holds the text.
	/// </summary>
	public class InputFrom : Form
	{
		private TextBox txtValue;

		public InputFrom(string title, string prompt, string value)
		{
			txtValue = InputLayout.Build(this, title, prompt, value);
		}

		/// <summary>
		/// The text as entered.
		/// </summary>
		public string InputString
		{
			get { return txtValue.Text; }
		}
	}

	/// <summary>
	/// The layout both input dialogs share: the prompt, the text box, OK and Cancel.
	/// </summary>
	internal static class InputLayout
	{
		internal static TextBox Build(Form form, string title, string prompt, string value)
		{
			form.Text = title;
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ClientSize = new Size(380, 100);

			Label lblPrompt = new Label();
			lblPrompt.AutoSize = false;
			lblPrompt.Text = prompt;
			lblPrompt.SetBounds(10, 10, 360, 20);

			TextBox txtValue = new TextBox();
			txtValue.Name = "txtValue";
			txtValue.Text = value;
			txtValue.SetBounds(10, 34, 360, 22);

			Button btnOk = new Button();
			btnOk.Name = "btnOk";
			btnOk.Text = LangTools.GetStringWithoutShortcut("sBtnOk");
			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(214, 66, 75, 24);

			Button btnCancel = new Button();
			btnCancel.Name = "btnCancel";
			btnCancel.Text = LangTools.GetStringWithoutShortcut("sCancel");
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(295, 66, 75, 24);

			form.Controls.Add(lblPrompt);
			form.Controls.Add(txtValue);
			form.Controls.Add(btnOk);
			form.Controls.Add(btnCancel);
			form.AcceptButton = btnOk;
			form.CancelButton = btnCancel;
			return txtValue;
		}
	}
}
