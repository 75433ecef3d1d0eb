using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaNex.DDC;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using Language;
using Xunit;

namespace BralaNex.Tests
{
	/// <summary>
	/// The editor window's jobs through MainForm's own handlers, called as its menus call them.
	/// Language.conf goes to a folder of the test's own; message boxes are recorded and closed.
	/// </summary>
	[Collection("DDC mode")]
	public class MainFormTests : IDisposable
	{
		private readonly string savedStartupPath = LangTools.StartupPath;
		private readonly CultureInfo savedCulture = Thread.CurrentThread.CurrentUICulture;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "mainform_" + Path.GetRandomFileName());
		private readonly BoxCloser boxes = new BoxCloser();

		public MainFormTests()
		{
			Directory.CreateDirectory(dir);
			LangTools.StartupPath = dir;
			// As Program.Main does before it makes the window.
			HighlightingManager.AddSyntaxModeFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyntaxModes"));
		}

		public void Dispose()
		{
			boxes.Dispose();
			LangTools.RM = null;
			LangTools.StartupPath = savedStartupPath;
			Thread.CurrentThread.CurrentUICulture = savedCulture;
			Directory.Delete(dir, true);
		}

		private MainForm open(string text)
		{
			string file = Path.Combine(dir, "plant.ddc");
			File.WriteAllText(file, text);
			MainForm form = new MainForm(null, file);
			form.Show();
			return form;
		}

		private static T field<T>(MainForm form, string name)
		{
			return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void call(MainForm form, string handler, object sender = null)
		{
			typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sender, EventArgs.Empty });
		}

		private static TextEditorControl editor(MainForm form)
		{
			return field<TextEditorControl>(form, "textEditorControl1");
		}

		// Open (the start argument) → edit → Save writes the file; with unsaved text a recent file
		// and closing ask first.
		[Fact]
		public void OpenEditSaveAndCloseAsks()
		{
			using (MainForm form = open("C1 = C2\n"))
			{
				string title = "PRIVOVO " + DDC_Const.DDCHighlighting + "(plant)";
				Assert.Equal(title, form.Text);
				editor(form).Document.Insert(0, "R1 = R2\n");
				Assert.StartsWith("*", form.Text);

				// A recent file, then closing: each asks first; the box closed (Cancel) keeps both.
				ToolStripMenuItem recent = new ToolStripMenuItem();
				recent.Tag = Path.Combine(dir, "plant.ddc");
				call(form, "rpnTSMDDC_Click", recent);
				form.Close();
				string ask = LangTools.GetString("sWantToSave");
				Assert.Equal(new[] { ask, ask }, boxes.Boxes.ToArray());
				Assert.True(form.Visible);
				Assert.StartsWith("R1 = R2\n", editor(form).Text);

				call(form, "tsbSave_Click");
				Assert.Equal("R1 = R2\nC1 = C2\n", File.ReadAllText(Path.Combine(dir, "plant.ddc")));
				Assert.Equal(title, form.Text);
				// A start that saves no settings leaves the recent files for the next one.
				new BralaNex.Project.SystemXml();
				Assert.Contains(Path.Combine(dir, "plant.ddc"), new BralaNex.Project.SystemXml().RecentFiles);
			}
		}

		private static void find(MainForm form, FindCommand command, string text, string replace)
		{
			FindClass request = new FindClass();
			request.command = command;
			request.FindText = text;
			request.ReplaceText = replace;
			request.IgnoreCase = true;
			call(form, "hf_FindEvent", request);
		}

		private static void select(MainForm form, int start, int end)
		{
			TextArea ta = editor(form).ActiveTextAreaControl.TextArea;
			ta.Caret.Position = ta.Document.OffsetToPosition(end);
			ta.SelectionManager.SetSelection(new DefaultSelection(ta.Document, ta.Document.OffsetToPosition(start), ta.Caret.Position));
		}

		// Replace All goes on after each new text (which holds the searched one here) and counts
		// the replacements; Find wraps to the top; text that is absent gives the program's message.
		[Fact]
		public void FindAndReplaceThroughTheFindWindowsEvent()
		{
			using (MainForm form = open("R2 = R20 + r2\n"))
			{
				find(form, FindCommand.ReplaceAll, "R2", "R29");
				Assert.Equal("R29 = R290 + R29\n", editor(form).Text);
				Assert.Equal(LangTools.GetString("sReplaceNb", "3"), boxes.Boxes[0]);

				// From the caret (the end) nothing is found: search again from the top, Yes.
				boxes.YesTo = LangTools.GetString("sNoMatchStringAgain");
				find(form, FindCommand.Find, "R290", "");
				Assert.Equal("R290", editor(form).ActiveTextAreaControl.TextArea.SelectionManager.SelectedText);
				// A word the user selected has the caret at its end: Replace and Find still start
				// from the selection (Find again runs to the end, then wraps).
				select(form, 6, 10);
				find(form, FindCommand.Replace, "R290", "C1");
				Assert.Equal("R29 = C1 + R29\n", editor(form).Text);
				select(form, 11, 14);
				find(form, FindCommand.Find, "R29", "");
				Assert.Equal(0, editor(form).ActiveTextAreaControl.Caret.Offset);

				find(form, FindCommand.ReplaceAll, "C7", "C8");
				Assert.Equal(LangTools.GetString("sNoMatchString"), boxes.Boxes[boxes.Boxes.Count - 1]);
				// A new text equal to the searched one (case only) counts each replacement too.
				find(form, FindCommand.ReplaceAll, "r29", "R29");
				Assert.Equal(LangTools.GetString("sReplaceNb", "2"), boxes.Boxes[boxes.Boxes.Count - 1]);
			}
		}

		[Fact]
		public void IndentFollowsTheIfNesting()
		{
			using (MainForm form = open("if C1\nR1 = 0\n  if C2\nR2 = 1\nelse\nR2 = 2\nendif\n endif\n"))
			{
				call(form, "tsbIndent_Click");
				Assert.Equal("if C1\n\tR1 = 0\n\tif C2\n\t\tR2 = 1\n\telse\n\t\tR2 = 2\n\tendif\nendif\n", editor(form).Text);
			}
		}

		// The subroutine window answered with Insert (Yes): the chosen file's text goes in at the
		// caret, on a line of its own.
		[Fact]
		public void SubroutineInsertGoesInAtTheCaret()
		{
			string[] files = Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SubroutineForm.FolderName), "*.ddc");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			using (MainForm form = open("C1 = C2"))
			using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer())
			{
				editor(form).ActiveTextAreaControl.Caret.Position = new TextLocation(7, 0);
				answer.Interval = 50;
				answer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						if (f is SubroutineForm)
						{
							((ListBox)f.Controls.Find("lstSub", true)[0]).SelectedIndex = 0;
							((Button)f.Controls.Find("btnInsert", true)[0]).PerformClick();
							return;
						}
					}
				};
				answer.Start();
				call(form, "tsbSubRoutine_Click");
				Assert.Equal("C1 = C2\n" + File.ReadAllText(files[0]), editor(form).Text);
			}
		}

		// Tools › Language › zh-CN, confirmed: the window is relabelled and zh-CN is the choice
		// (LanguageTests reads it back from Language.conf on the next start).
		[Fact]
		public void LanguageSwitchRelabelsAndIsRemembered()
		{
			using (MainForm form = open(""))
			{
				ToolStripMenuItem file = field<ToolStripMenuItem>(form, "tsmiFile");
				Assert.Equal(LangTools.GetString("sFile"), file.Text);
				boxes.YesTo = LangTools.GetString("sRUChangLanguage", field<ToolStripMenuItem>(form, "tsmiZhCN").Text);
				call(form, "tsmiZhCN_Click");
				Assert.Equal("zh-CN", LangTools.LanguageType);
				Assert.Equal(LangTools.GetString("sFile"), file.Text);
				Assert.Contains("文件", file.Text);
			}
		}
	}
}
