using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Language;

namespace PrivovoHelp
{
	/// <summary>
	/// Shows a help text (an hlp* string of the language table) in a read-only window. An empty
	/// text, as the Help › Menu item passes, shows every help topic under its title.
	/// </summary>
	public class HelpForm : Form
	{
		/// <summary>
		/// The help topics of the About items: title key, text key.
		/// </summary>
		private static readonly string[,] topics =
		{
			{ "sAboutDDC", "hlpAboutDDC" },
			{ "sAboutEditorArea", "hlpAboutDDCEditor" },
			{ "sAboutFunction", "hlpAboutFunction" },
			{ "sAboutParameter", "hlpAboutParameter" },
			{ "sAboutSub", "hlpAboutSubroutine" },
			{ "sAboutDebugMode", "hlpAboutDebugMode" },
			{ "sAboutComm", "hlpAboutComm" },
			{ "sAboutCommFormat", "hlpCommFormat" },
			{ "sAboutParameterWindows", "hlpParameterWindows" },
			{ "sAboutFirmware", "hlpAboutFirmware" },
			{ "sAboutLicense", "hlpAboutLicense" },
			{ "sAboutNTC", "hlpAboutNTC" },
			{ "sAboutRF", "hlpAboutRF" },
		};

		private TextBox txtHelp;

		public HelpForm(string text)
		{
			Text = LangTools.GetString1("sHelp");
			Icon = BralaNex.Utility.defined.myIcon;
			ShowInTaskbar = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(560, 420);

			txtHelp = new TextBox();
			txtHelp.Multiline = true;
			txtHelp.ReadOnly = true;
			txtHelp.ScrollBars = ScrollBars.Both;
			txtHelp.WordWrap = true;
			txtHelp.BackColor = SystemColors.Window;
			txtHelp.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			txtHelp.SetBounds(8, 8, 544, 372);
			txtHelp.Text = toWindowsLines(string.IsNullOrEmpty(text) ? allTopics() : text);

			Button btnOk = new Button();
			btnOk.Text = LangTools.GetString1("sBtnOk");
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnOk.SetBounds(477, 388, 75, 24);

			Controls.Add(txtHelp);
			Controls.Add(btnOk);
			AcceptButton = btnOk;
			CancelButton = btnOk;
			ActiveControl = btnOk;
		}

		private static string allTopics()
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < topics.GetLength(0); i++)
			{
				string body = LangTools.GetString(topics[i, 1]);
				if (string.IsNullOrEmpty(body))
					continue;
				sb.Append("[ ").Append(LangTools.GetString1(topics[i, 0])).Append(" ]\n");
				sb.Append(body).Append("\n\n");
			}
			return sb.ToString();
		}

		/// <summary>
		/// A TextBox breaks lines only at "\r\n".
		/// </summary>
		private static string toWindowsLines(string text)
		{
			return text.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}
	}
}
