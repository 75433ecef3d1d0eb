using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Language;

namespace BralaNex.Utility
{
	/// <summary>
	/// The about box of the PRIVOVO brand; its Icon is the application icon (defined.myIcon).
	/// </summary>
	public class AboutBoxPRIVOVO : AboutBox
	{
		public AboutBoxPRIVOVO() : base("PRIVOVO")
		{
		}
	}

	/// <summary>
	/// The about box of the GARBETRO brand; its Icon is the application icon (defined.myIcon).
	/// </summary>
	public class AboutBoxGARBETRO : AboutBox
	{
		public AboutBoxGARBETRO() : base("GARBETRO")
		{
		}
	}

	/// <summary>
	/// Shared layout of the about boxes: brand, program name, version and an OK button.
	/// </summary>
	public class AboutBox : Form
	{
		/// <summary>
		/// The application icon, embedded from Resources/app.ico under this name.
		/// </summary>
		internal const string IconResource = "BralaNex.app.ico";

		private readonly string company;
		private readonly Button btnOk = new Button();

		protected AboutBox(string company)
		{
			this.company = company;
			Assembly asm = typeof(AboutBox).Assembly;
			using (System.IO.Stream s = asm.GetManifestResourceStream(IconResource))
			{
				Icon = new Icon(s);
			}
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 140);

			Label lblName = new Label();
			lblName.AutoSize = false;
			lblName.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
			lblName.Text = company + " DDC Editor";
			lblName.SetBounds(12, 12, 296, 26);

			Label lblVersion = new Label();
			lblVersion.AutoSize = false;
			lblVersion.Text = "Version " + asm.GetName().Version.ToString();
			lblVersion.SetBounds(12, 44, 296, 20);

			Label lblCopyright = new Label();
			lblCopyright.AutoSize = false;
			lblCopyright.Text = "Copyright (C) " + company;
			lblCopyright.SetBounds(12, 66, 296, 20);

			btnOk.DialogResult = DialogResult.OK;
			btnOk.SetBounds(233, 105, 75, 23);

			Controls.Add(lblName);
			Controls.Add(lblVersion);
			Controls.Add(lblCopyright);
			Controls.Add(btnOk);
			AcceptButton = btnOk;
			CancelButton = btnOk;
		}

		/// <summary>
		/// The box is built once at start; its caption and button follow the language chosen now.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible)
			{
				Text = LangTools.GetStringWithoutShortcut("sAbout") + " " + company;
				btnOk.Text = LangTools.GetStringWithoutShortcut("sBtnOk");
			}
			base.OnVisibleChanged(e);
		}
	}
}
