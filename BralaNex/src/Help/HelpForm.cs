using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Language;

namespace PrivovoHelp
{
	/// <summary>
	/// Shows a help text (an hlp* string of the language table) in a read-only window. An empty
	/// text, as the Help › Online Manual item (tsmiMenu) passes, shows the whole manual.
	/// </summary>
	public class HelpForm : Form
	{
		/// <summary>
		/// The online manual: the help texts of the About items in menu order, each under the
		/// label of its item (the overview has none).
		/// </summary>
		private static readonly string[,] topics =
		{
			{ null, "hlpAboutDDCEditor" },
			{ "sAboutEditorArea", "hlpEditorArea" },
			{ "sAboutDDC", "hlpAboutDDC" },
			{ "sAboutFunction", "hlpAboutFunction" },
			{ "sAboutParameter", "hlpAboutParameter" },
			{ "sAboutSub", "hlpAboutSubroutine" },
			{ "sAboutDebugMode", "hlpAboutDebugMode" },
			{ "AboutProjectModet", "hlpProjectWindows" },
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
			Text = LangTools.GetStringWithoutShortcut(string.IsNullOrEmpty(text) ? "sMenu" : "sHelp");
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
			btnOk.Text = LangTools.GetStringWithoutShortcut("sBtnOk");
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
				if (string.IsNullOrEmpty(body) || body.StartsWith("?"))
					continue;
				if (topics[i, 0] != null)
					sb.Append("[ ").Append(LangTools.GetStringWithoutShortcut(topics[i, 0])).Append(" ]\n");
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
