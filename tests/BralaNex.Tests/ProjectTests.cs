/*
 * Tests a ProjectControl pane against project files written to fresh temp folders: opening,
 * choosing blocks by a simulated double-click, saving edits back, adding a block and removing the
 * project. The nested Editor subscribes to projectEvent and plays MainForm's part, saving the
 * shown block's edited text through saveProjectDDC before taking the chosen block's text. Saved
 * files are checked by opening them again in a new ProjectControl or reading them with ProjectXml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BralaNex.Project;
using Xunit;

namespace BralaNex.Tests
{
	public class ProjectTests
	{
		private static string writeProject(string xml)
		{
			string dir = Path.Combine(Path.GetTempPath(), "project_" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "plant.ddcp");
			File.WriteAllText(file, xml);
			return file;
		}

		private static TreeView tree(ProjectControl pc)
		{
			// Returns the pane's first direct TreeView child, or null if it has none.
			foreach (Control c in pc.Controls)
			{
				if (c is TreeView)
					return (TreeView)c;
			}
			return null;
		}

		// A user's double-click on a block node; returns what the pane sent to MainForm.
		private static ProjectControlClass choose(ProjectControl pc, int project, int block)
		{
			ProjectControlClass got = null;
			ProjectControl.myDelegate handler = (sender, e) => got = (ProjectControlClass)sender;
			pc.projectEvent += handler;
			TreeView trv = tree(pc);
			TreeNode node = trv.Nodes[project].Nodes[block];
			// OnNodeMouseDoubleClick is protected, so reflection raises the event the way a user's
			// double-click would.
			typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(trv, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
			// Removing the handler stops a later choose from also writing into this call's
			// captured local.
			pc.projectEvent -= handler;
			return got;
		}

		// MainForm's title is defaultName(name); checkSaveOrCancel passes what follows the first
		// backslash, less the closing bracket.
		private static string nameFromTitle(string loadedName)
		{
			// Worked case: "plant\\fan" gives the title "*PRIVOVO DDC8(plant\fan)", then "fan)"
			// after the backslash, then "fan" once the last character is dropped.
			string title = "*PRIVOVO DDC8(" + loadedName + ")";
			string name = title.Substring(title.IndexOf('\\') + 1);
			return name.Substring(0, name.Length - 1);
		}

		// MainForm's loadText handler (projectControl1_projectEvent): an edited block is saved through
		// checkSaveOrCancel first, then the chosen block's text is shown.
		private class Editor
		{
			public string title = "";
			public string text = "";
			public bool modified;

			public Editor(ProjectControl pc)
			{
				pc.projectEvent += (sender, e) =>
				{
					ProjectControlClass c = (ProjectControlClass)sender;
					// The save runs before text and title are replaced, so it lands in the block
					// shown until now.
					if (modified)
						pc.saveProjectDDC(nameFromTitle(title), text);
					text = c.text;
					title = c.name;
					modified = false;
				};
			}
		}

		[Fact]
		public void EditedBlockIsSavedIntoTheProjectFile()
		{
			string file = writeProject("<PELNEMEX_DDC_Project><DDC Name=\"pump\">C1 = R1</DDC><DDC Name=\"fan\">C2 = R2</DDC></PELNEMEX_DDC_Project>");
			ProjectControl pc = new ProjectControl();
			Editor editor = new Editor(pc);
			Assert.True(pc.Open(file));
			Assert.True(pc.Loaded);

			ProjectControlClass fan = choose(pc, 0, 1);
			Assert.Equal(ProjectCommand.loadText, fan.command);
			Assert.Equal("plant\\fan", editor.title);
			Assert.Equal("C2 = R2", editor.text);
			Assert.False(pc.AnyProjectUnsaved);

			// Choosing the same block again after an edit shows the edit that was just saved.
			editor.text = "C2 = R3";
			editor.modified = true;
			choose(pc, 0, 1);
			Assert.Equal("C2 = R3", editor.text);
			// The in-memory save marks the project unsaved until SaveProject writes it out.
			Assert.True(pc.AnyProjectUnsaved);
			Assert.True(pc.SaveProject());
			Assert.False(pc.AnyProjectUnsaved);

			// A second control reading the same file shows that the edit reached disk.
			ProjectControl again = new ProjectControl();
			Assert.True(again.Open(file));
			Assert.Equal("C2 = R3", choose(again, 0, 1).text);
			Assert.Equal("C1 = R1", choose(again, 0, 0).text);
		}

		[Fact]
		public void AddedBlockIsListedAndSaved()
		{
			string file = writeProject("<PELNEMEX_DDC_Project><DDC Name=\"pump\">C1 = R1</DDC></PELNEMEX_DDC_Project>");
			ProjectControl pc = new ProjectControl();
			Assert.True(pc.Open(file));
			pc.AddProjectDDC(Path.Combine(Path.GetDirectoryName(file), "boiler.ddc"), "C3 = R3");

			TreeNode project = tree(pc).Nodes[0];
			// The "*" on the project node marks unsaved changes; the new block is named after its
			// file without the ".ddc" extension.
			Assert.Equal("*plant", project.Text);
			Assert.Equal("boiler", project.Nodes[1].Text);
			Assert.Equal("plant\\boiler", choose(pc, 0, 1).name);

			Assert.True(pc.SaveAllProject());
			ProjectXml saved = new ProjectXml(file);
			// Blocks come back in the order they were added, the new one after the existing one.
			Assert.Equal(new List<string> { "pump", "boiler" }, saved.Files());
			Assert.Equal("C3 = R3", saved.Codes()[1]);
		}

		[Fact]
		public void RemovingTheProjectsAsksToHideThePane()
		{
			string file = writeProject("<PELNEMEX_DDC_Project/>");
			ProjectControl pc = new ProjectControl();
			ProjectControlClass got = null;
			pc.projectEvent += (sender, e) => got = (ProjectControlClass)sender;
			Assert.True(pc.Open(file));
			pc.RemoveProject();
			Assert.False(pc.Loaded);
			// With the project removed, the pane asks its host to hide it.
			Assert.Equal(ProjectCommand.hideMe, got.command);
		}
	}
}
