using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BralaNex.DDC;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using Xunit;

namespace BralaNex.Tests
{
	// ShippedSubroutinesBuild sets the global DDC mode.
	[Collection("DDC mode")]
	public class EditorFormTests
	{
		private static T find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		// The find window as MainForm uses it: each button raises FindEvent with the request.
		[Fact]
		public void FindWindowSendsEachCommandWithItsTexts()
		{
			using (FindForm form = new FindForm())
			{
				List<FindClass> got = new List<FindClass>();
				form.FindEvent += new FindForm.myDelegate(delegate(object sender, EventArgs e) { got.Add((FindClass)sender); });
				form.Show();
				form.FindText = "R1";
				find<TextBox>(form, "txtReplace").Text = "R2";
				find<CheckBox>(form, "chkMatchCase").Checked = true;
				find<Button>(form, "btnFind").PerformClick();
				find<Button>(form, "btnReplace").PerformClick();
				find<Button>(form, "btnReplaceAll").PerformClick();

				Assert.Equal(new[] { FindCommand.Find, FindCommand.Replace, FindCommand.ReplaceAll }, got.ConvertAll(c => c.command).ToArray());
				Assert.All(got, c => { Assert.Equal("R1", c.FindText); Assert.Equal("R2", c.ReplaceText); Assert.False(c.IgnoreCase); });
			}
		}

		// An empty search text would match everywhere (ReplaceAll would never end): nothing is sent.
		[Fact]
		public void FindWindowSendsNothingWithoutSearchText()
		{
			using (FindForm form = new FindForm())
			{
				int events = 0;
				form.FindEvent += delegate { events++; };
				form.Show();
				find<Button>(form, "btnReplaceAll").PerformClick();
				Assert.Equal(0, events);
			}
		}

		// The window is modeless and reused: closing it by hand only hides it.
		[Fact]
		public void ClosingTheFindWindowHidesIt()
		{
			using (FindForm form = new FindForm())
			{
				form.Show();
				form.FindText = "C3";
				form.Close();
				Assert.False(form.IsDisposed);
				Assert.False(form.Visible);
				Assert.Equal("C3", form.FindText);
			}
		}

		private static SubroutineForm pick(int prevSel, string button, out DialogResult result)
		{
			SubroutineForm form = new SubroutineForm(prevSel);
			form.Shown += delegate
			{
				find<Button>(form, button).PerformClick();
			};
			result = form.ShowDialog();
			return form;
		}

		// OK (replace the document) hands over the text of the subroutine chosen last time.
		[Fact]
		public void SubroutineInsertGivesTheChosenFileText()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SubroutineForm.FolderName);
			string[] files = Directory.GetFiles(folder, "*.ddc");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			Assert.True(files.Length >= 2);

			DialogResult result;
			using (SubroutineForm form = pick(1, "btnOpen", out result))
			{
				Assert.Equal(DialogResult.OK, result);
				Assert.Equal(File.ReadAllText(files[1]), form.InsertString);
			}
		}

		// Cancel inserts nothing but keeps the selection for next time.
		[Fact]
		public void SubroutineCancelGivesNothing()
		{
			DialogResult result;
			using (SubroutineForm form = pick(0, "btnCancel", out result))
			{
				Assert.Equal(DialogResult.Cancel, result);
				Assert.Equal("", form.InsertString);
				Assert.Equal(0, form.SubRoutineSel);
			}
		}

		// Every shipped subroutine is a program that builds, in each controller mode.
		[Fact]
		public void ShippedSubroutinesBuild()
		{
			HighlightingManager.AddSyntaxModeFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyntaxModes"));
			DDC_Mode saved = DDC_Const.DDCHighlighting;
			try
			{
				foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SubroutineForm.FolderName), "*.ddc"))
				{
					foreach (DDC_Mode mode in new[] { DDC_Mode.DDC8, DDC_Mode.DDC32, DDC_Mode.Virtual_DDC })
					{
						DDC_Const.DDCHighlighting = mode;
						TextEditorControl editor = new TextEditorControl();
						editor.SetHighlighting(mode.ToString());
						editor.Text = File.ReadAllText(file);
						RichTextBox rtb = new RichTextBox();
						DDC_Coder coder = new DDC_Coder(editor, rtb);
						byte[] code = coder.Code;
						Assert.True(coder.ErrorCount == 0 && code != null, Path.GetFileName(file) + " " + mode + ": " + rtb.Text);
					}
				}
			}
			finally
			{
				DDC_Const.DDCHighlighting = saved;
			}
		}

		private static ListBox completionList(TextEditorControl editor)
		{
			Application.DoEvents();
			foreach (Control c in editor.Controls)
			{
				if (c is ListBox)
					return (ListBox)c;
			}
			return null;
		}

		private static void key(Control c, Keys k)
		{
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(k) });
		}

		// '=' (the Insert Function button's key) offers the functions, not the operators that
		// cannot follow '='; Enter inserts the chosen call with the caret inside its parentheses.
		// ' ' offers the operands; typing on closes the list and the character goes to the text.
		[Fact]
		public void CompletionInsertsFunctionsAndOperands()
		{
			using (Form form = new Form())
			{
				TextEditorControl editor = new TextEditorControl();
				editor.Dock = DockStyle.Fill;
				form.Controls.Add(editor);
				form.Show();
				CodeCompletionKeyHandler.Attach(form, editor);
				TextArea ta = editor.ActiveTextAreaControl.TextArea;
				editor.Text = "C2";
				ta.Caret.Position = editor.Document.OffsetToPosition(2);

				ta.SimulateKeyPress('=');
				ListBox list = completionList(editor);
				string[] names = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
				Assert.Contains("pid", names);
				Assert.DoesNotContain("+", names);
				list.SelectedIndex = Array.IndexOf(names, "ondelay");
				key(list, Keys.Enter);
				Assert.Equal("C2= ondelay(,)", editor.Text);
				Assert.Equal("C2= ondelay(".Length, ta.Caret.Offset);
				Assert.Null(completionList(editor));

				ta.SimulateKeyPress(' ');
				list = completionList(editor);
				Assert.Contains("C0", list.Items.Cast<object>().Select(i => i.ToString()));
				typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyPressEventArgs('C') });
				Assert.Null(completionList(editor));
				Assert.Equal("C2= ondelay( C,)", editor.Text);
			}
		}
	}
}
