using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace BralaNex
{
	static class Program
	{
		/// <summary>
		/// The editor's start: a .ddc argument opens that file, a .ddcp argument that project.
		/// STA, because text is replaced through the system clipboard.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			ICSharpCode.TextEditor.Document.HighlightingManager.AddSyntaxModeFolder(Path.Combine(Application.StartupPath, "SyntaxModes"));
			MainForm form;
			string arg = args.Length > 0 ? args[0] : null;
			if (arg != null && Path.GetExtension(arg).ToLower() == ".ddcp")
			{
				form = new MainForm(arg, null);
			}
			else if (arg != null && Path.GetExtension(arg).ToLower() == ".ddc")
			{
				form = new MainForm(null, arg);
			}
			else
			{
				form = new MainForm((List<SerialPort>)null);
			}
			Application.Run(form);
		}
	}
}
