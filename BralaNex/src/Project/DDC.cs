/*
 * Reads and writes the project and application settings as XML, and supplies editor tool tips.
 * ProjectXml loads its project file when constructed, putting each DDC element's Name attribute
 * and inner text into two parallel lists. saveProject writes a tree node's children back to that
 * same file. SystemXml loads DDC.conf from the startup folder when constructed, filling the
 * recent-project and recent-file lists, the serial-link settings and the global
 * DDC_Const.DDCHighlighting mode, and saveConfig rewrites that whole file. Both classes show
 * failures in a message box instead of throwing. ToolTipProvider hooks the editor's tool-tip
 * request event and takes its text from the main form or from DDC_Const.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using BralaNex.Project;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Dom.CSharp;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using System.Drawing;
using Language;
using BralaNex.DDC;
using System.CodeDom.Compiler;

namespace BralaNex.Project {
	/// <summary>
	/// Holder that pairs a ProjectCommand with a name and a text; the constructor stores the three
	/// values as given and checks none of them.
	/// </summary>
	public class ProjectControlClass {
		public ProjectCommand command;

		public String name;

		public String text;
		public ProjectControlClass(ProjectCommand cmd, String nm, String txt) {
			command = cmd;
			name = nm;
			text = txt;
		}
	}

	/// <summary>
	/// Files()[i] and Codes()[i] describe the same DDC element, because loadProject adds to both
	/// lists in the same step.
	/// </summary>
	public class ProjectXml {
		private string projectExtension = ".ddcp";
		private string projectFileName;
		private string rootNodeName = "PELNEMEX_DDC_Project";
		private List<string> files = new List<string>();
		private List<string> codes = new List<string>();

		private XmlDocument xmlDoc = new XmlDocument();

		private DateTime fileDatetime = new DateTime();

		private string name = "";

		private string path = "";
		/// <summary>
		/// Both methods return the live lists, so a caller's changes alter this object; saveProject
		/// reads tree nodes, not these lists.
		/// </summary>
		public List<string> Files() { return files; }
		public List<string> Codes() { return codes; }

		[Category("Project")]
		public bool isBlankProject {
			get {
				return files.Count == 0;
			}
		}
		/// <summary>
		/// Name is the file name without its extension and Path is the containing folder; both stay
		/// empty unless the constructor's path ends in ".ddcp".
		/// </summary>
		[Category("Project")]
		public string Name {
			get {
				return name;
			}
			set {

			}
		}
		[Category("Project")]
		public string Path {
			get {
				return path;
			}
			set {

			}
		}
		/// <summary>
		/// Last write time of the project file, or DateTime's default value when the file did not
		/// exist at construction.
		/// </summary>
		[Category("Project")]
		public DateTime DateTime {
			get {
				return fileDatetime;
			}
			set {

			}
		}

		/// <summary>
		/// Writes one DDC element per direct child of ProjectNode, in tree order, with the node
		/// text as Name and a string Tag as content; any other Tag gives an empty element and
		/// deeper nodes are not written. Returns true on success, false after showing the
		/// exception.
		/// </summary>
		public bool saveProject(TreeNode ProjectNode) {
			try {
				// A new document each save avoids appending a second root, since XmlDocument
				// rejects a second document element.
				xmlDoc = new XmlDocument();
				XmlElement root = xmlDoc.CreateElement(rootNodeName);
				XmlElement fileXml;

				foreach (TreeNode node in ProjectNode.Nodes) {
					fileXml = xmlDoc.CreateElement("DDC");
					fileXml.SetAttribute("Name", node.Text);
					if (node.Tag is string) {
						fileXml.InnerText = (string)node.Tag;
					}
					root.AppendChild(fileXml);
				}

				xmlDoc.AppendChild(root);
				xmlDoc.Save(projectFileName);

				return true;
			}
			catch (Exception ex) {
				MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}

		/// <summary>
		/// With no file, the lists keep their contents. Otherwise both are cleared first, so a
		/// reload replaces entries, but a parse error partway through keeps the entries read before
		/// it.
		/// </summary>
		private void loadProject() {
			FileInfo f = new FileInfo(projectFileName);
			if (f.Exists) {
				files.Clear();
				codes.Clear();
				try {
					xmlDoc.Load(projectFileName);

					// If the root element has another name, SelectSingleNode returns null and the
					// resulting exception is caught and shown below.
					XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(rootNodeName).ChildNodes;
					XmlElement xe;
					foreach (XmlNode xn in xmlNodeList) {
						// The cast assumes every child is an element; any other node type throws,
						// ending the read at that point.
						xe = (XmlElement)xn;
						if (xe.Name == "DDC") {
							var ddcName = xe.GetAttribute("Name");
							files.Add(ddcName);
							codes.Add(xe.InnerText);
						}
					}
				}
				catch (Exception ex) {
					MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Loads before deriving names. The extension test is case-sensitive, so "pump.DDCP" loads
		/// its entries but leaves Name and Path empty, while "D:\\jobs\\pump.ddcp" gives Name
		/// "pump" and Path "D:\\jobs".
		/// </summary>
		public ProjectXml(string projectName) {
			projectFileName = projectName;
			loadProject();

			FileInfo f = new FileInfo(projectName);
			if (f.Extension.Equals(projectExtension)) {
				name = UtilityClass.getFileName(f.Name);
				path = f.DirectoryName;
				if (f.Exists) {
					fileDatetime = File.GetLastWriteTime(projectName);
				}
			}
		}

	}

	/// <summary>
	/// MMI界面记录与其他操作
	/// </summary>
	public class SystemXml {
		/// <summary>
		/// The config lives beside the executable, not in a per-user folder.
		/// </summary>
		private string configFileName = Application.StartupPath + "\\DDC.conf";
		private string rootNodeName = "PELNEMEX_DDC_Conf";
		/// <summary>
		/// recent project
		/// </summary>
		private List<string> recentProjects = new List<string>();
		/// <summary>
		/// Until loadConfig finds a DDC element, these defaults are used (port COM1, format
		/// "9600,8,n,2", slave 1).
		/// </summary>
		private List<string> recentFiles = new List<string>();
		private XmlDocument xmlDoc = new XmlDocument();
		private string selectport = "COM1";
		private string selectformat = "9600,8,n,2";
		private Byte selectslave = 1;
		private String selectddc32e = "";
		private String selectInterface = "";


		public List<string> RecentProjects {
			get { return recentProjects; }
		}
		public string SelectedInterface {
			get { return selectInterface; }
			set {
				selectInterface = value;
			}
		}
		public string SelectedPort {
			get { return selectport; }
			set {
				selectport = value;
			}
		}
		public string SelectedFormat {
			get { return selectformat; }
			set {
				selectformat = value;
			}
		}
		public Byte SelectedSlave {
			get { return selectslave; }
			set {
				selectslave = value;
			}
		}
		public string SelectedDDC32e {
			get { return selectddc32e; }
			set {
				selectddc32e = value;
			}
		}

		public List<string> RecentFiles {
			get {
				return recentFiles;
			}
		}

		/// <summary>
		/// Builds a new list on each read, in the same order as RecentProjects, holding just the
		/// names with no folder or extension.
		/// </summary>
		public List<string> RecentProjectsName {
			get {
				List<string> names = new List<string>();
				foreach (string name in recentProjects) {
					names.Add(UtilityClass.getFileName(name));
				}
				return names;
			}
		}
		public List<string> RecentFilesName {
			get {
				List<string> names = new List<string>();
				foreach (string name in recentFiles) {
					names.Add(UtilityClass.getFileName(name));
				}
				return names;
			}
		}

		/// <summary>
		/// Rejects a missing file or one whose lowercased extension is not ".ddc", so ".DDC" is
		/// accepted. A path already present moves to the end, the list keeps at most 20 entries,
		/// and the config is saved right away.
		/// </summary>
		public void addRecentFile(string Name) {
			try {
				FileInfo f = new FileInfo(Name);
				if (!f.Exists || !f.Extension.ToLower().Equals(UtilityClass.ddcFileExtension)) {
					MessageBox.Show(LangTools.GetString("sFileError") + " : " + Name, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// The break after Remove is needed, because changing the list inside foreach makes
				// the next iteration throw. The match is case-sensitive, so the same path with
				// other casing is kept twice.
				foreach (var name in recentFiles) {
					if (name.Equals(Name)) {
						recentFiles.Remove(name);
						break;
					}
				}

				// With 20 entries and a new path, the oldest entry at index 0 is dropped and the
				// count stays 20; re-adding an existing path leaves 19 after the removal, so
				// nothing is dropped.
				if (recentFiles.Count >= 20) {
					recentFiles.RemoveAt(0);
				}

				recentFiles.Add(Name);
				saveConfig();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Same ordering and 20-entry cap as addRecentFile, but checked against the ".ddcp"
		/// extension with its own error message.
		/// </summary>
		public void addRecentProject(string projectFile) {
			try {
				FileInfo f = new FileInfo(projectFile);
				if (!f.Exists || !f.Extension.ToLower().Equals(UtilityClass.ddcProjectExtension)) {
					MessageBox.Show(LangTools.GetString("sPathError") + " : " + projectFile, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				foreach (var path in recentProjects) {
					if (path.Equals(projectFile)) {
						recentProjects.Remove(path);
						break;
					}
				}

				if (recentProjects.Count >= 20) {
					recentProjects.RemoveAt(0);
				}

				recentProjects.Add(projectFile);
				saveConfig();
			}
			catch (Exception ex) {
				MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Rewrites the whole file in this order: all RecentProject elements, then all RecentFile
		/// elements, then one DDC element holding the mode and link settings.
		/// </summary>
		public void saveConfig() {
			try {
				xmlDoc = new XmlDocument();
				XmlElement root = xmlDoc.CreateElement(rootNodeName);
				XmlElement projectXml;
				foreach (var path in recentProjects) {
					projectXml = xmlDoc.CreateElement("RecentProject");
					projectXml.SetAttribute("NAME", path);
					root.AppendChild(projectXml);
				}

				XmlElement fileXml;
				foreach (var name in recentFiles) {
					fileXml = xmlDoc.CreateElement("RecentFile");
					fileXml.SetAttribute("NAME", name);
					root.AppendChild(fileXml);
				}

				{

					XmlElement ddcXml;

					ddcXml = xmlDoc.CreateElement("DDC");
					// Saves the process-wide highlighting mode, which loadConfig maps back to
					// DDC_Mode.
					ddcXml.SetAttribute("MODE", DDC_Const.DDCHighlighting.ToString());
					ddcXml.SetAttribute("PORT", selectport);
					ddcXml.SetAttribute("FORMAT", selectformat);
					ddcXml.SetAttribute("SLAVE", selectslave.ToString());
					ddcXml.SetAttribute("DDC32E", selectddc32e);
					ddcXml.SetAttribute("INTERFACE", selectInterface);
					root.AppendChild(ddcXml);

					xmlDoc.AppendChild(root);
					xmlDoc.Save(configFileName);
				}
			}
			catch (Exception ex) {
				MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Entries whose file no longer exists are dropped while loading, and the file itself
		/// changes only at the next saveConfig. A MODE that is neither DDC32 nor Virtual_DDC falls
		/// back to DDC8.
		/// </summary>
		private void loadConfig() {
			FileInfo f = new FileInfo(configFileName);
			if (f.Exists) {
				recentProjects.Clear();
				recentFiles.Clear();
				try {
					string xmlString = System.IO.File.ReadAllText(configFileName);
					xmlDoc.LoadXml(xmlString);

					XmlNodeList xmlNodeList = xmlDoc.SelectSingleNode(rootNodeName).ChildNodes;
					XmlElement xe;
					foreach (XmlNode xn in xmlNodeList) {
						xe = (XmlElement)xn;
						if (xe.Name == "RecentProject") {
							var name = xe.GetAttribute("NAME");
							FileInfo inf = new FileInfo(name);
							if (inf.Exists) {
								recentProjects.Add(name);
							}
						}
						else if (xe.Name == "RecentFile") {
							var path = xe.GetAttribute("NAME");
							FileInfo inf = new FileInfo(path);
							if (inf.Exists) {
								recentFiles.Add(path);
							}
						}
						else if (xe.Name == "DDC") {
							var mode = xe.GetAttribute("MODE");
							if (mode == DDC_Mode.DDC32.ToString()) {
								DDC_Const.DDCHighlighting = DDC_Mode.DDC32;
							}
							else if (mode == DDC_Mode.Virtual_DDC.ToString()) {
								DDC_Const.DDCHighlighting = DDC_Mode.Virtual_DDC;
							}
							else {
								DDC_Const.DDCHighlighting = DDC_Mode.DDC8;
							}
							// GetAttribute returns an empty string for a missing attribute, so a
							// DDC element without PORT replaces the "COM1" default with "".
							selectport = xe.GetAttribute("PORT");
							selectformat = xe.GetAttribute("FORMAT");
							selectddc32e = xe.GetAttribute("DDC32E");
							selectInterface = xe.GetAttribute("INTERFACE");
							// On a missing or out-of-range value such as "300", Byte.TryParse sets
							// the slave to 0 instead of keeping the default 1.
							Byte.TryParse(xe.GetAttribute("SLAVE"), out selectslave);
						}
					}

					// After a full read the config is copied to DDC.conf.bak, replacing any older
					// backup. DDC.conf stays, so a later read finds the lists even when no
					// saveConfig ran in between.
					string backupFile = configFileName + ".bak";
					if (System.IO.File.Exists(backupFile)) { System.IO.File.Delete(backupFile); }
					System.IO.File.Copy(configFileName, backupFile);

				}
				catch (Exception ex) {
					MessageBox.Show(ex.ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// The lists stay empty when no config file exists.
		/// </summary>
		public SystemXml() {
			loadConfig();
		}
	}


}

namespace BralaNex.Properties {
	using System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources {

		/// <summary>
		/// Created on first access of ResourceManager and reused afterwards.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Null until set; it is only stored here for callers to pass to lookups.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BralaNex.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
	}
}
namespace BralaNex {
	/// <summary>
	/// This class displays the tool tip help boxes when the mouse holds over a identifier.
	/// </summary>
	sealed class ToolTipProvider
	{
		MainForm mainForm;
		TextEditorControl editor;
		
		/// <summary>
		/// Private, so instances come only from Attach.
		/// </summary>
		ToolTipProvider(MainForm mainForm, TextEditorControl editor)
		{
			this.mainForm = mainForm;
			this.editor = editor;
		}
		
		/// <summary>
		/// Hooks only the text area that is active at the time of the call. The delegate keeps the
		/// instance alive for as long as the event does. A second Attach adds a second handler,
		/// which returns early because the first has already shown the tip.
		/// </summary>
		public static void Attach(MainForm mainForm, TextEditorControl editor)
		{
			ToolTipProvider tp = new ToolTipProvider(mainForm, editor);
			editor.ActiveTextAreaControl.TextArea.ToolTipRequest += new ToolTipRequestEventHandler(tp.OnToolTipRequest);
		}
		
		/// <summary>
		/// Acts only on positions inside the text when no other handler has shown a tip. It
		/// converts the mouse position to an offset and takes the full expression there. In debug
		/// mode a coil, register or branch name gets its text from the main form, and anything else
		/// goes to DDC_Const.getToolTip. A null result shows nothing.
		/// </summary>
		void OnToolTipRequest(object sender, ToolTipRequestEventArgs e)
		{
			if (e.InDocument && !e.ToolTipShown) {
				IExpressionFinder ef = MainForm.GetExpressionFinder(mainForm.parseInformation);
				ExpressionResult expressionResult = ef.FindFullExpression(editor.Text, editor.Document.PositionToOffset(e.LogicalPosition));
				// An empty region is replaced with DomRegion(0, 0).
				if (expressionResult.Region.IsEmpty) {
					expressionResult.Region = new DomRegion(0, 0);
				}
				if (expressionResult.Expression == null) return;
				string toolTipText = null;
				if (mainForm.isDebugMode && DDC_Const.isCoilRegBranch(expressionResult.Expression)) {
					toolTipText = mainForm.CoilRegBranch(expressionResult.Expression);
				} else {
					toolTipText = DDC_Const.getToolTip(expressionResult.Expression);
				}
				if (toolTipText != null) {
					e.ShowToolTip(toolTipText);
				}
			}
		}
		
		/// <summary>
		/// Unwraps a mixed result to its primary result recursively, then formats it by kind.
		/// Locals and parameters get a prefix and are shown with fully qualified types and a return
		/// type. A method group with more than one overload gives "Overload of Type.Name". Any
		/// other kind returns null.
		/// </summary>
		static string GetText(ICSharpCode.SharpDevelop.Dom.ResolveResult result)
		{
			if (result == null) return null;
			if (result is MixedResolveResult) {
				return GetText(((MixedResolveResult)result).PrimaryResult);
			}
			IAmbience ambience = MainForm.GetAmbience();
			ambience.ConversionFlags = ConversionFlags.StandardConversionFlags;
			
			if (result is MemberResolveResult) {
				return GetMemberText(ambience, ((MemberResolveResult)result).ResolvedMember);
			} else if (result is LocalResolveResult) {
				LocalResolveResult rr = (LocalResolveResult)result;
				ambience.ConversionFlags = ConversionFlags.UseFullyQualifiedTypeNames | ConversionFlags.ShowReturnType;
				StringBuilder b = new StringBuilder();
				if (rr.IsParameter) {
					b.Append("parameter ");
				} else {
					b.Append("local variable ");
				}
				b.Append(ambience.Convert(rr.Field));
				return b.ToString();
			} else if (result is NamespaceResolveResult) {
				return "namespace " + ((NamespaceResolveResult)result).Name;
			} else if (result is TypeResolveResult) {
				IClass c = ((TypeResolveResult)result).ResolvedClass;
				if (c != null) {
					return GetMemberText(ambience, c);
				} else {
					return ambience.Convert(result.ResolvedType);
				}
			} else if (result is MethodGroupResolveResult) {
				MethodGroupResolveResult mrr = result as MethodGroupResolveResult;
				IMethod m = mrr.GetMethodIfSingleOverload();
				if (m != null) {
					return GetMemberText(ambience, m);
				} else {
					return "Overload of " + ambience.Convert(mrr.ContainingType) + "." + mrr.Name;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Chooses the ambience conversion by entity kind. When documentation text is present, it
		/// is appended on a new line after being turned from XML doc into plain text.
		/// </summary>
		static string GetMemberText(IAmbience ambience, IEntity member)
		{
			StringBuilder b = new StringBuilder();
			if (member is IField) {
				b.Append(ambience.Convert(member as IField));
			} else if (member is IProperty) {
				b.Append(ambience.Convert(member as IProperty));
			} else if (member is IEvent) {
				b.Append(ambience.Convert(member as IEvent));
			} else if (member is IMethod) {
				b.Append(ambience.Convert(member as IMethod));
			} else if (member is IClass) {
				b.Append(ambience.Convert(member as IClass));
			} else {
				b.Append("unknown member ");
				b.Append(member.ToString());
			}
			string documentation = member.Documentation;
			if (documentation != null && documentation.Length > 0) {
				b.Append('\n');
				b.Append(CodeCompletionData.XmlDocumentationToText(documentation));
			}
			return b.ToString();
		}
	}
}
