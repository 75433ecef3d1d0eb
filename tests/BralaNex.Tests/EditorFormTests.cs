using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BralaNex.Tests
{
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
				find<CheckBox>(form, "chkIgnoreCase").Checked = false;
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

		private static SubroutineForm pick(int prevSel, string button, int select, out DialogResult result)
		{
			SubroutineForm form = new SubroutineForm(prevSel);
			form.Shown += delegate
			{
				if (select >= -1)
					find<ListBox>(form, "lstSub").SelectedIndex = select;
				find<Button>(form, button).PerformClick();
			};
			result = form.ShowDialog();
			return form;
		}

		// Yes (insert at the caret) hands over the chosen shipped subroutine's text.
		[Fact]
		public void SubroutineInsertGivesTheChosenFileText()
		{
			string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SubroutineForm.FolderName);
			string[] files = Directory.GetFiles(folder, "*.ddc");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			Assert.True(files.Length >= 2);

			DialogResult result;
			using (SubroutineForm form = pick(-1, "btnInsert", 1, out result))
			{
				Assert.Equal(DialogResult.Yes, result);
				Assert.Equal(File.ReadAllText(files[1]), form.InsertString);
				Assert.Equal(1, form.SubRoutineSel);
			}
			// OK (replace the document) with the selection remembered from last time.
			using (SubroutineForm form = pick(1, "btnOpen", -2, out result))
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
			using (SubroutineForm form = pick(0, "btnCancel", -2, out result))
			{
				Assert.Equal(DialogResult.Cancel, result);
				Assert.Equal("", form.InsertString);
				Assert.Equal(0, form.SubRoutineSel);
			}
		}
	}
}
