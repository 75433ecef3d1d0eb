using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Language;
using BralaNex.Project;

namespace BralaNex
{
	/// <summary>
	/// The project pane. Each open .ddcp is a root node of the tree and each of its DDC blocks a
	/// child node whose Text is the block name and whose Tag is the block's code, the layout
	/// ProjectXml.saveProject writes. Double-clicking a block (or Enter) sends loadText with the
	/// name "project\block"; MainForm shows it in the title and hands the part after the
	/// backslash back to saveProjectDDC. hideMe is sent once RemoveProject has emptied the pane.
	/// </summary>
	public class ProjectControl : UserControl
	{
		public delegate void myDelegate(object sender, EventArgs e);

		/// <summary>
		/// The sender is a ProjectControlClass: loadText with a block, or hideMe when the pane
		/// has nothing left to show.
		/// </summary>
		public event myDelegate projectEvent;

		private const string projectRootName = "PELNEMEX_DDC_Project";

		/// <summary>
		/// What a project node carries in its Tag.
		/// </summary>
		private class ProjectItem
		{
			public ProjectXml xml;
			public string fileName;
			public string name;
			public bool unsaved;
		}

		private TreeView trvProject;
		private SystemXml systemXml = null;
		/// <summary>
		/// The block last sent with loadText, preferred by saveProjectDDC when names repeat.
		/// </summary>
		private TreeNode loadedNode = null;
		/// <summary>
		/// The loadText being sent and its node: when MainForm saves that same block before
		/// showing it, the text it shows is the saved one.
		/// </summary>
		private ProjectControlClass loading = null;
		private TreeNode loadingNode = null;

		public ProjectControl()
		{
			trvProject = new TreeView();
			SuspendLayout();

			trvProject.Dock = DockStyle.Fill;
			trvProject.HideSelection = false;
			trvProject.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(trvProject_NodeMouseDoubleClick);
			trvProject.KeyDown += new KeyEventHandler(trvProject_KeyDown);

			Controls.Add(trvProject);
			Name = "ProjectControl";
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Recent projects are recorded here; every method that returns true before MainForm
		/// reloads DDC.conf has saved it through addRecentProject.
		/// </summary>
		public SystemXml SystemXml
		{
			set { systemXml = value; }
		}

		public bool Loaded
		{
			get { return trvProject.Nodes.Count > 0; }
		}

		public bool AnyProjectUnsaved
		{
			get
			{
				foreach (TreeNode node in trvProject.Nodes)
				{
					if (((ProjectItem)node.Tag).unsaved)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Opens a .ddcp into the pane, or selects it when it is open already. A missing file or
		/// one that is not a project is reported and gives false.
		/// </summary>
		public bool Open(string projectName)
		{
			if (projectName == null || !File.Exists(projectName))
			{
				MessageBox.Show(LangTools.GetString("sFileNotFound") + " : " + projectName, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			string fileName = Path.GetFullPath(projectName);
			if (!isProjectFile(fileName))
			{
				MessageBox.Show(LangTools.GetString("sFileError") + " : " + fileName, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			TreeNode node = findProject(fileName);
			if (node == null)
			{
				ProjectXml xml = new ProjectXml(fileName);
				node = addProjectNode(xml, fileName);
				for (int i = 0; i < xml.Files().Count; i++)
				{
					TreeNode ddc = new TreeNode(xml.Files()[i]);
					ddc.Tag = xml.Codes()[i];
					node.Nodes.Add(ddc);
				}
				node.Expand();
			}
			trvProject.SelectedNode = node;
			addRecent(fileName);
			return true;
		}

		/// <summary>
		/// Asks where the new project goes and adds it, empty and unsaved, to the pane. The file
		/// is written by SaveProject or SaveAllProject.
		/// </summary>
		public bool NewProject()
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Title = LangTools.GetString("sNewProject");
				dialog.Filter = UtilityClass.ddcProjectFilter;
				dialog.DefaultExt = UtilityClass.ddcProjectExtension;
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				string fileName = Path.GetFullPath(dialog.FileName);
				if (findProject(fileName) != null)
				{
					MessageBox.Show(LangTools.GetString("sPathError") + " : " + fileName, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				TreeNode node = addProjectNode(new ProjectXml(fileName), fileName);
				setUnsaved(node, true);
				trvProject.SelectedNode = node;
				return true;
			}
		}

		public bool OpenProject()
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = LangTools.GetString("sOpenProject");
				dialog.Filter = UtilityClass.ddcProjectFilter;
				dialog.CheckFileExists = true;
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				return Open(dialog.FileName);
			}
		}

		/// <summary>
		/// Saves the project of the selected node, or the first project when nothing is
		/// selected.
		/// </summary>
		public bool SaveProject()
		{
			TreeNode node = projectOf(trvProject.SelectedNode);
			if (node == null && trvProject.Nodes.Count > 0)
				node = trvProject.Nodes[0];
			if (node == null)
				return false;
			return save(node);
		}

		/// <summary>
		/// True when there was a project and every one was written.
		/// </summary>
		public bool SaveAllProject()
		{
			bool ok = trvProject.Nodes.Count > 0;
			foreach (TreeNode node in trvProject.Nodes)
			{
				if (!save(node))
					ok = false;
			}
			return ok;
		}

		/// <summary>
		/// Closes every project (the files stay), asking first to save unsaved ones, then asks
		/// MainForm to hide the pane.
		/// </summary>
		public void RemoveProject()
		{
			if (!Loaded)
				return;
			if (AnyProjectUnsaved)
			{
				DialogResult result = MessageBox.Show(LangTools.GetString("sRUSaveAllProject"), LangTools.GetString("sRemoveAllProject"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Cancel)
					return;
				if (result == DialogResult.Yes && !SaveAllProject())
					return;
			}
			trvProject.Nodes.Clear();
			loadedNode = null;
			raise(new ProjectControlClass(ProjectCommand.hideMe, "", ""));
		}

		/// <summary>
		/// Adds the editor's text as a block named after fileName to the selected project (the
		/// last one when nothing is selected). A block of that name in the project gets the text
		/// instead of a second block.
		/// </summary>
		public void AddProjectDDC(string fileName, string text)
		{
			TreeNode project = projectOf(trvProject.SelectedNode);
			if (project == null && trvProject.Nodes.Count > 0)
				project = trvProject.Nodes[trvProject.Nodes.Count - 1];
			if (project == null)
				return;
			string name = fileName == null ? "" : UtilityClass.getFileName(fileName);
			if (!UtilityClass.isValidFileName(name))
			{
				MessageBox.Show(LangTools.GetString("sInvalidFileName"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			TreeNode ddc = findBlock(project, name);
			if (ddc == null)
			{
				ddc = new TreeNode(name);
				project.Nodes.Add(ddc);
			}
			ddc.Tag = text;
			setUnsaved(project, true);
			project.Expand();
			trvProject.SelectedNode = ddc;
		}

		/// <summary>
		/// Stores an edited block back into its project node; the file is written later by
		/// SaveProject or SaveAllProject.
		/// </summary>
		public void saveProjectDDC(string name, string text)
		{
			TreeNode ddc = null;
			if (loadedNode != null && loadedNode.TreeView == trvProject && loadedNode.Text == name)
				ddc = loadedNode;
			TreeNode selected = projectOf(trvProject.SelectedNode);
			if (ddc == null && selected != null)
				ddc = findBlock(selected, name);
			for (int i = 0; ddc == null && i < trvProject.Nodes.Count; i++)
				ddc = findBlock(trvProject.Nodes[i], name);
			if (ddc == null)
			{
				MessageBox.Show(LangTools.GetString("sFileNotFound") + " : " + name, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (!(ddc.Tag is string) || (string)ddc.Tag != text)
			{
				ddc.Tag = text;
				setUnsaved(ddc.Parent, true);
			}
			if (ddc == loadingNode)
				loading.text = text;
		}

		private void trvProject_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			loadBlock(e.Node);
		}

		private void trvProject_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				loadBlock(trvProject.SelectedNode);
		}

		/// <summary>
		/// Only block nodes load; loadedNode changes after MainForm has had the chance to save
		/// the block it showed before.
		/// </summary>
		private void loadBlock(TreeNode node)
		{
			if (node == null || node.Parent == null)
				return;
			ProjectItem item = (ProjectItem)node.Parent.Tag;
			loading = new ProjectControlClass(ProjectCommand.loadText, item.name + "\\" + node.Text, node.Tag as string ?? "");
			loadingNode = node;
			try
			{
				raise(loading);
			}
			finally
			{
				loading = null;
				loadingNode = null;
			}
			loadedNode = node;
		}

		private void raise(ProjectControlClass pc)
		{
			if (projectEvent != null)
				projectEvent(pc, EventArgs.Empty);
		}

		private bool save(TreeNode node)
		{
			ProjectItem item = (ProjectItem)node.Tag;
			if (!item.xml.saveProject(node))
				return false;
			setUnsaved(node, false);
			addRecent(item.fileName);
			return true;
		}

		private void addRecent(string fileName)
		{
			if (systemXml != null)
				systemXml.addRecentProject(fileName);
		}

		private TreeNode addProjectNode(ProjectXml xml, string fileName)
		{
			ProjectItem item = new ProjectItem();
			item.xml = xml;
			item.fileName = fileName;
			item.name = UtilityClass.getFileName(fileName);
			TreeNode node = new TreeNode(item.name);
			node.Tag = item;
			node.ToolTipText = fileName;
			trvProject.Nodes.Add(node);
			return node;
		}

		/// <summary>
		/// An unsaved project shows a leading "*"; block nodes keep their plain names, which
		/// saveProject writes.
		/// </summary>
		private void setUnsaved(TreeNode node, bool unsaved)
		{
			ProjectItem item = (ProjectItem)node.Tag;
			item.unsaved = unsaved;
			node.Text = (unsaved ? "*" : "") + item.name;
		}

		private TreeNode findProject(string fileName)
		{
			foreach (TreeNode node in trvProject.Nodes)
			{
				if (((ProjectItem)node.Tag).fileName == fileName)
					return node;
			}
			return null;
		}

		private static TreeNode projectOf(TreeNode node)
		{
			while (node != null && node.Parent != null)
				node = node.Parent;
			return node;
		}

		private static TreeNode findBlock(TreeNode project, string name)
		{
			foreach (TreeNode ddc in project.Nodes)
			{
				if (ddc.Text == name)
					return ddc;
			}
			return null;
		}

		/// <summary>
		/// A project is a well-formed .ddcp file whose XML root is PELNEMEX_DDC_Project, so
		/// ProjectXml never stops halfway and a later save cannot cut the file short.
		/// </summary>
		private static bool isProjectFile(string fileName)
		{
			if (!Path.GetExtension(fileName).ToLower().Equals(UtilityClass.ddcProjectExtension))
				return false;
			try
			{
				using (XmlReader reader = XmlReader.Create(fileName))
				{
					if (reader.MoveToContent() != XmlNodeType.Element || reader.Name != projectRootName)
						return false;
					while (reader.Read())
					{
					}
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
