/*
 * Implements the main editor window for DDC source text: opening and creating files, clipboard and
 * undo commands, and compiling, sending, comparing and reading programs through the CommControl
 * held in commctl. A leading "*" on the window title marks unsaved edits. checkSaveOrCancel reads
 * that mark before any action that would replace the editor text, and makeThisNoChanged clears it.
 * FileName and ProjectName are static, so every MainForm instance shares them. Device actions copy
 * password into commctl.Password first, call compileDDC where needed, and then inspect ddccode and
 * commentcode before passing them to commctl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BralaNex;
using BralaNex.Comm;
using BralaNex.DDC;
using BralaNex.Gateway;
using BralaNex.IO;
using BralaNex.Listen;
using BralaNex.Project;
using BralaNex.Utility;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using PrivovoHelp;
using Language;
namespace BralaNex
{
	public partial class MainForm : Form
	{
		public const string DummyFileName = "edited.cs";
		/// <summary>
		/// Always throws NotSupportedException, so a caller gets an exception rather than an
		/// ambience object.
		/// </summary>
		public static IAmbience GetAmbience()
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Debug mode counts as on only when the debug button is both enabled and checked; a
		/// checked but disabled button reads as off.
		/// </summary>
		public bool isDebugMode => tsbDebug.Enabled && tsbDebug.Checked;
		/// <summary>
		/// Passes the expression to commctl and shows the returned text in the tslValue status
		/// label, making the label visible before returning the same string.
		/// </summary>
		public string CoilRegBranch(string Expression)
		{
			string str = commctl.CoilRegBranch(Expression);
			tslValue.Visible = true;
			tslValue.Text = str;
			return str;
		}
		/// <summary>
		/// Ignores parseInformation and returns a new DDCExpressionFinder on every call.
		/// </summary>
		public static IExpressionFinder GetExpressionFinder(ParseInformation parseInformation)
		{
			return new DDCExpressionFinder();
		}
		/// <summary>
		/// Title used when a new document is started; MainFormInit replaces this initial value
		/// before the form is used.
		/// </summary>
		private string defaultName = "PRIVOVO 8";

		/// <summary>
		/// Shared by both constructors. InitializeComponent runs first so that every control exists
		/// before the language strings and the system XML settings are applied.
		/// </summary>
		public void MainFormInit()
		{
			InitializeComponent();
			LangTools.LoadLanguage();
			loadSystemXml();
			// The isGARBETRO build forces DDC32 highlighting and a fixed window name. Otherwise the
			// window name includes the current highlighting mode.
			if (defined.isGARBETRO)
			{
				defaultName = "XProTool-M";
				DDC_Const.DDCHighlighting = DDC_Mode.DDC32;
			}
			else
			{
				// For example, with DDCHighlighting set to DDC_Mode.DDC32 the name becomes
				// "PRIVOVO DDC32".
				defaultName = "PRIVOVO " + DDC_Const.DDCHighlighting;
			}
		}
		/// <summary>
		/// Stores the caller's serial port list before initialisation. The static FileName and
		/// ProjectName keep whatever values they already had.
		/// </summary>
		public MainForm(List<SerialPort> SerialPorts)
		{
			serialPorts = SerialPorts;
			MainFormInit();
		}
		/// <summary>
		/// Sets the static FileName and ProjectName before initialisation; since they are static,
		/// this changes them for every MainForm instance.
		/// </summary>
		public MainForm(string projectName, string fileName)
		{
			FileName = fileName;
			ProjectName = projectName;
			MainFormInit();
		}
        internal ParseInformation parseInformation = new ParseInformation();
        internal DefaultProjectContent myProjectContent;
        private bool FirstIntoDebugMode = true;
		private int preSubRoutineSel = -1;
		private bool initDebugMode = false;

		private bool firstPause = true;

		private int BreakLine = 65535;

		private string saveUniqueIdFileName = "";

		private static string FileName;

		private static string ProjectName;

		/// <summary>
		/// Indexed by logical editor line; a non-null entry marks a line where a breakpoint
		/// bookmark may be toggled.
		/// </summary>
		private List<FunctionBaseClass> functions;

		private CommControl commctl;

		private FormComm commForm;

		private NTC_Form ntcForm;

		private RF_Form rfForm;

		private BACnet_Form bacnetForm;

		private SystemXml systemXml = null;

		private FindForm hf;

		private List<SerialPort> serialPorts;

		/// <summary>
		/// Copied into commctl.Password before each compare, download and upload.
		/// </summary>
		private int password = 0;

		/// <summary>
		/// Compiled program bytes, checked after compileDDC; a length of 4 bytes or less is treated
		/// as a blank program.
		/// </summary>
		private byte[] ddccode;

		/// <summary>
		/// Source-comment bytes sent with the program; reset on every download so an earlier
		/// comment is never reused.
		/// </summary>
		private byte[] commentcode;

		private KeyComm keyComm;

		private bool refoundVirtualddc = false;

		private IContainer components;
		private ToolStripStatusLabel parserThreadLabel;
		private StatusStrip statusStrip1;
		private TextEditorControl textEditorControl1;
		private ToolStrip toolStrip1;
		private ToolStripButton tsbNew;
		private ToolStripButton tsbOpen;
		private ToolStripButton tsbSaveAs;
		private ToolStripSeparator tssFile;
		private ToolStripButton tsbCut;
		private ToolStripButton tsbCopy;
		private ToolStripButton tsbPaste;
		private ToolStripSeparator tssUndo;
		private ToolStripButton 說明LToolStripButton;
		private OpenFileDialog openDDCFileDialog;
		private SaveFileDialog saveDDC_Dialog;
		private SplitContainer splitContainer1;
		private RichTextBox richTextBox1;
		private ToolStripButton tsbSelectAll;
		private ToolStripButton tsbDelete;
		private ToolStripButton tsbUndo;
		private ToolStripButton tsbRedo;
		private ToolStripButton tsbDownload;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton tsbFind;
		private ToolStripSeparator tssFunction;
		private ToolStripButton tsbUpload;
		private ToolStripButton tsbInsertFunction;
		private ToolStripButton tsbInsertParameter;
		private ToolStripSeparator tssCopy;
		private ToolStripButton tsbShowParameter;
		private ToolStripButton tsbBuild;
		private ToolStripComboBox tcbCommList;
		private ToolStripButton tcbRetest;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripButton tsbSave;
		private ToolStripButton tsbComp;
		private ToolStripButton tsbErase;
		private ToolStripButton tsbDebug;
		private ToolStrip tspDebug;
		private ToolStripButton tsbNext;
		private ToolStripButton tsbPause;
		private ToolStripButton tsbPlay;
		private ToolStripButton tsbSubRoutine;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem tsmiFile;
		private ToolStripMenuItem tsmiNew;
		private ToolStripMenuItem tsmiOpen;
		private ToolStripMenuItem tsmiSave;
		private ToolStripMenuItem tsmiSaveas;
		private ToolStripMenuItem tsmiEdit;
		private ToolStripMenuItem tsmiUndo;
		private ToolStripMenuItem tsmiRedo;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem tsmiCut;
		private ToolStripMenuItem tsmiCopy;
		private ToolStripMenuItem tsmiPaste;
		private ToolStripMenuItem tsmiDelete;
		private ToolStripSeparator toolStripSeparator8;
		private ToolStripMenuItem tsmiIndent;
		private ToolStripSeparator toolStripSeparator9;
		private ToolStripMenuItem tsmiInsterFunction;
		private ToolStripMenuItem tsmiInsertParameter1;
		private ToolStripMenuItem tsmiDDC;
		private ToolStripMenuItem tsmiDownload;
		private ToolStripMenuItem tsmiUpload;
		private ToolStripMenuItem tsmiBuild;
		private ToolStripMenuItem tsmiErase;
		private ToolStripMenuItem tsmiComp;
		private ToolStripMenuItem tsmiComm;
		private ToolStripMenuItem tsmiCommPort;
		private ToolStripMenuItem tsmiAddress;
		private ToolStripMenuItem tsmiTools;
		private ToolStripMenuItem tsmiHelp;
		private System.Windows.Forms.Timer timerDebug;
		private ToolStripButton tsbKey;
		private ToolStripMenuItem tsmiKey;
		private ToolStripMenuItem tsmiExportLicenseCode;
		private ToolStripMenuItem tsmiSendLicenseCode;
		private ToolStripMenuItem tsmiLicenseCodeGenerator;
		private ToolStripMenuItem tsmiAboutLicense;
		private ToolStripMenuItem tsmiUpgradeFirmware;
		private ToolStripSeparator toolStripSeparator10;
		private ToolStripMenuItem tsmiSaveUniqueId;
		private SaveFileDialog saveUinIdDialog;
		private OpenFileDialog openLicenseDialog;
		private ToolStripMenuItem tsmiAboutDDC;
		private ToolStripMenuItem tsmiAboutFunction;
		private ToolStripMenuItem tsmiAboutFirmware;
		private ToolStripMenuItem tsmiAboutComm;
		private ToolStripMenuItem tsmiAboutThis;
		private ToolStripMenuItem tsmiMenu;
		private ToolStripMenuItem tsmiAboutParameter;
		private ContextMenuStrip cmsAboutDDC;
		private ToolStripMenuItem tsmiAboutDDCEditer;
		private ToolStripMenuItem tsmiAboutFunction1;
		private ToolStripMenuItem tsmiAboutParameter1;
		private ToolStripMenuItem tsmiInsertFunction;
		private ToolStripMenuItem tsmiInsertParameter;
		private ToolStripMenuItem tsmiAboutDebugMode1;
		private ToolStripMenuItem tsmiAboutDDC1;
		private ToolStripSeparator toolStripSeparator12;
		private ToolStripSeparator toolStripSeparator13;
		private ToolStripMenuItem tsmiAboutEditor;
		private ToolStripComboBox tcbCommFormat;
		private ToolStripMenuItem tsmiSetLoaderComm;
		private ToolStripMenuItem n1ToolStripMenuItem;
		private ToolStripMenuItem tsmiSetLoaderComm0;
		private ToolStripMenuItem tsmiSetLoaderComm1;
		private ToolStripMenuItem tsmiSetLoaderComm2;
		private ToolStripMenuItem tsmiSetLoaderComm3;
		private ToolStripMenuItem n1ToolStripMenuItem1;
		private ToolStripMenuItem n2ToolStripMenuItem1;
		private ToolStripMenuItem e1ToolStripMenuItem1;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripSeparator toolStripSeparator14;
		private ToolStripMenuItem tsmiSetLoaderComm4;
		private ToolStripMenuItem tsmiSetLoaderComm5;
		private ToolStripMenuItem tsmiSetLoaderComm6;
		private ToolStripMenuItem tsmiSetLoaderComm7;
		private ToolStripMenuItem tsmiSetLoaderComm8;
		private ToolStripMenuItem tsmiSetLoaderComm9;
		private ToolStripMenuItem tsmiSetLoaderComm10;
		private ToolStripMenuItem tsmiSetLoaderComm11;
		private ToolStripMenuItem tsmiSetLoaderComm12;
		private ToolStripMenuItem tsmiSetLoaderComm13;
		private ToolStripMenuItem tsmiSetLoaderComm14;
		private ToolStripMenuItem tsmiSetLoaderComm15;
		private ToolStripMenuItem tsmiSetLoaderComm16;
		private ToolStripMenuItem tsmiSetLoaderComm17;
		private ToolStripMenuItem tsmiSetLoaderComm18;
		private ToolStripMenuItem tsmiSetLoaderComm19;
		private ToolStripMenuItem tsmiSetLoaderComm20;
		private ToolStripMenuItem tsmiSetLoaderComm21;
		private ToolStripMenuItem tsmiSetLoaderComm22;
		private ToolStripMenuItem tsmiSetLoaderComm23;
		private ToolStripMenuItem tsmiAboutCommFormat;
		private ToolStripSeparator tssDDC1;
		private ToolStripMenuItem tsmiAboutDebugMode;
		private ToolStripMenuItem tsmiSubRoutine;
		private ToolStripMenuItem tsmiAboutSubroutine;
		private ToolStripSeparator tssDDC2;
		private ToolStripMenuItem tsmiGetLoaderComm;
		private OpenFileDialog openFirmwareDialog;
		private ToolStripButton tsbIndent;
		private ToolStripMenuItem tsmiSelectAll;
		private ToolStripButton tsbShowBuildBug;
		private ToolStripButton tsbShowProject;
		private SplitContainer splitContainer2;
		private ProjectControl projectControl1;
		private ToolStripMenuItem tsmiProject;
		private ToolStripMenuItem tsmiNewProject;
		private ToolStripMenuItem tsmiOpenProject;
		private ToolStripMenuItem tsmiSaveProject;
		private ToolStripSeparator toolStripSeparator18;
		private ToolStripMenuItem oldProjectToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator19;
		private ToolStripMenuItem oldDDCFileToolStripMenuItem;
		private ToolStripMenuItem tsmiAddProject;
		private ToolStripSeparator toolStripSeparator20;
		private ToolStripMenuItem tsmiView;
		private ToolStripMenuItem tsmiShowParameter;
		private ToolStripSeparator toolStripSeparator21;
		private ToolStripMenuItem tsmiAboutCommParameter;
		private ToolStripMenuItem tsmiShowProject;
		private ToolStripMenuItem tsmiAboutProjectMode;
		private ToolStripMenuItem tsmiShowBuildBug;
		private ToolStripMenuItem tsmiRemoveProject;
		private ToolStripMenuItem tsmiSaveAllProject;
		private ToolStripMenuItem tsmiFind;
		private ToolStripSeparator tssVar;
		private ToolStripComboBox tscbMode;
		private ToolStripButton tsbNTC;
		private ToolStripMenuItem tsmiNTC;
		private ToolStripSeparator tssRf;
		private ToolStripMenuItem tsmiAboutNTC;
		private ToolStripSeparator tssLicense;
		private ToolStripMenuItem tsmiLanguage;
		private ToolStripMenuItem tsmiZhTW;
		private ToolStripMenuItem tsmiZhCN;
		private ToolStripMenuItem tsmiQA;
		private ToolStripSeparator toolStripSeparator23;
		private ToolStripButton tsbRF;
		private ToolStripSeparator toolStripSeparator22;
		private ToolStripMenuItem tsmiRF;
		private ToolStripMenuItem tsmiAboutRf;
		private ToolStripComboBox tscbDDC32e;
		private ToolStripMenuItem englishToolStripMenuItem;
		private ToolStripButton tsbTranslator;
		private ToolStripButton tsbKeyInIP;
		private ToolStripButton tsbDownload1;
		private ToolStripMenuItem tsmiDownload1;
		private ToolStripLabel tslValue;
		private ToolStripNumberControl tsnAddr;
		private ToolStripButton tsbSetUp;
		private ToolStripButton tsbGatewayState;
		internal ImageList imageList1;
		private ToolStripButton tsbBACnet;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem pasteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem cutToolStripMenuItem;
		private ToolStripMenuItem delToolStripMenuItem;
		private ToolStripMenuItem selectallToolStripMenuItem;
		private ToolStripMenuItem tsmSaveBIN;
		private ToolStripMenuItem tsmSendBIN;
		private OpenFileDialog openDDCBIN;
		private SaveFileDialog saveDDCBIN;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem tsmLicenseNetWork;
		private ToolStripButton tsbVirtualDDC;
		private ToolStripButton tcbWeb;
		/// <summary>
		/// Works only while the debug button is checked. The click height is converted to a
		/// physical line and then to a logical line so folded text maps correctly. For example, a
		/// FontHeight of 16, a VirtualTop.Y of 160 and a mouse Y of 40 give (40 + 160) / 16 = 12.
		/// </summary>
		private void IconBarMargin_MouseDown(AbstractMargin sender, Point mousepos, MouseButtons mouseButtons)
		{
			if (tsbDebug.Checked)
			{
				TextArea textArea = textEditorControl1.ActiveTextAreaControl.TextArea;
				int physicalLine = (mousepos.Y + textArea.VirtualTop.Y) / textArea.TextView.FontHeight;
				int logicalLine = textArea.Document.GetFirstLogicalLine(physicalLine);
				// Toggles only on a left click, on a line that lies inside the document and has a
				// non-null functions entry. The Count check keeps the index inside the list.
				if (functions != null && functions.Count > logicalLine && functions[logicalLine] != null && (mouseButtons & MouseButtons.Left) == MouseButtons.Left && logicalLine < textArea.Document.TotalNumberOfLines)
				{
					textEditorControl1.Document.BookmarkManager.ToggleMarkAt(new TextLocation(0, logicalLine));
					textEditorControl1.Refresh();
				}
			}
		}
		/// <summary>
		/// Removes the "*" unsaved mark from the title and disables undo and redo on both the menu
		/// and the toolbar. The undo stack itself is left as it is.
		/// </summary>
		private void makeThisNoChanged()
		{
			if (Text.StartsWith("*"))
			{
				Text = Text.Substring(1);
			}
			tsmiUndo.Enabled = (tsbUndo.Enabled = false);
			tsmiRedo.Enabled = (tsbRedo.Enabled = false);
		}
		/// <summary>
		/// Reads the whole file into the editor, records it as the current file, updates the title,
		/// adds it to the recent-file list and reloads the system XML so the list reflects the
		/// addition. Returns false after an error message if the file does not exist.
		/// </summary>
		public bool openFile(string fileName)
		{
			if (new FileInfo(fileName).Exists)
			{
				StreamReader streamReader = new StreamReader(fileName);
				replaceEditor(streamReader.ReadToEnd());
				streamReader.Close();
				FileName = fileName;
				setTitle(UtilityClass.getFileName(MainForm.FileName));
				systemXml.addRecentFile(MainForm.FileName);
				loadSystemXml();
				makeThisNoChanged();
				return true;
			}
			MessageBox.Show(LangTools.GetString("sFileNotFound"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return false;
		}
		private void 開啟OToolStripButton_Click(object sender, EventArgs e)
		{
			// checkSaveOrCancel returns true when the user cancels or saving did not complete, and
			// in that case the dialog is not shown.
			if (!checkSaveOrCancel())
			{
				OpenFileDialog openFileDialog = openDDCFileDialog;
				openFileDialog.Title = LangTools.GetStringWithoutShortcut("sOpen") + " DDC";
				openFileDialog.CheckFileExists = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					openFile(openDDCFileDialog.FileName);
				}
			}
		}
		/// <summary>
		/// Returns true when the calling action should stop. With no "*" on the title it returns
		/// false at once. Choosing No also returns false, so the caller continues without saving.
		/// </summary>
		private bool checkSaveOrCancel()
		{
			if (Text.StartsWith("*"))
			{
				switch (MessageBox.Show(LangTools.GetString("sWantToSave"), LangTools.GetStringWithoutShortcut("sExit"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
				case DialogResult.Cancel:
					return true;
				case DialogResult.Yes:
				{
					// A backslash after the first title character marks a project entry; any other
					// title falls through to an ordinary file save.
					int backslashIndex = Text.IndexOf('\\');
					if (backslashIndex > 0)
					{
						if (projectControl1.Loaded)
						{
							// The name is the text after the backslash with its final character
							// dropped. For example, a title of "*P\abcX" gives "abcX" and then
							// "abc".
							string name = Text.Substring(backslashIndex + 1);
							name = name.Substring(0, name.Length - 1);
							projectControl1.saveProjectDDC(name, textEditorControl1.Text);
							makeThisNoChanged();
						}
					}
					else
					{
						tsbSave_Click(null, null);
					}
					// Returns true while the "*" is still present, for example when the save was
					// not completed or no project is loaded.
					return Text.StartsWith("*");
				}
				}
			}
			return false;
		}
		private void 新增NToolStripButton_Click(object sender, EventArgs e)
		{
			// Clears the file name, text and undo history, then restores the default title, but
			// only after any pending changes have been dealt with.
			if (!checkSaveOrCancel())
			{
				FileName = "";
				textEditorControl1.Document.TextContent = string.Empty;
				textEditorControl1.Document.UndoStack.ClearAll();
				textEditorControl1.Refresh();
				makeThisNoChanged();
				Text = defaultName;
			}
		}
		/// <summary>
		/// Each clipboard command forwards to the active text area's ClipboardHandler, so it acts
		/// on the editor's current selection.
		/// </summary>
		private void 剪下UToolStripButton_Click(object sender, EventArgs e)
		{
			textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.Cut(textEditorControl1, e);
		}
		private void 複製CToolStripButton_Click(object sender, EventArgs e)
		{
			textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.Copy(textEditorControl1, e);
		}
		private void 貼上PToolStripButton_Click(object sender, EventArgs e)
		{
			textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(textEditorControl1, e);
		}
		private void tsmiSelectAll_Click(object sender, EventArgs e)
		{
			textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.SelectAll(textEditorControl1, e);
		}
		private void tsbDelete_Click(object sender, EventArgs e)
		{
			textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.Delete(textEditorControl1, e);
		}
		/// <summary>
		/// Redo is enabled after every undo, even when nothing was undone.
		/// </summary>
		private void tsbUndo_Click(object sender, EventArgs e)
		{
			textEditorControl1.Undo();
			textEditorControl1.Refresh();
            this.tsmiRedo.Enabled = tsbRedo.Enabled = true;
		}
		private void tsbRedo_Click(object sender, EventArgs e)
		{
			textEditorControl1.Redo();
			textEditorControl1.Refresh();
		}
		/// <summary>
		/// Compiles with source comments and compares against the device only when the code is
		/// longer than the 4-byte blank size. When compareDDC reports success, the parameter view
		/// is unchecked and the status shows "Reading".
		/// </summary>
		private void tsbComp_Click(object sender, EventArgs e)
		{
			commctl.Password = password;
			compileDDC(true);
			if (ddccode != null && ddccode.Length > 4)
			{
				if (commctl.compareDDC(textEditorControl1, richTextBox1, ddccode, commentcode))
				{
					tsbShowParameter.Checked = false;
					parserThreadLabel.Text = "Reading";
				}
			}
			else
			{
				MessageBox.Show(LangTools.GetString("sCannotCompare"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
		/// <summary>
		/// Compiles, confirms and optionally sends. Returns null when the user declines after a
		/// compile error or declines to send a blank program; otherwise it returns ddccode even if
		/// nothing was sent. When no device is selected and doSend is true, only an error is shown,
		/// but ddccode is still returned.
		/// </summary>
		private byte[] DownloadDDC(bool addComment, bool doSend)
		{
			string caption = LangTools.GetStringWithoutShortcut("sSendToDDC");
			if (addComment)
			{
				caption = LangTools.GetStringWithoutShortcut("sSendTextToDDC");
			}
			// The user is asked only when compileDDC returns false; answering No abandons the
			// download.
			if (!compileDDC(addComment) && MessageBox.Show(LangTools.GetString("sCplErrorContinueSend"), LangTools.GetString("sCompilerErrorWarning"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return null;
			}
			if (ddccode != null && ddccode.Length <= 4 && MessageBox.Show(LangTools.GetString("sSnedBlankDDC"), LangTools.GetString("sInvalidDDCCode"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return null;
			}
			string selectedDevice = current_DDC_Device;
			if (doSend && selectedDevice == "")
			{
				MessageBox.Show(LangTools.GetString("sEmptyDevice"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				commentcode = null;
				if (addComment)
				{
					// Comment bytes are built from the current editor text only when addComment is
					// true, so commentcode stays null for a code-only download.
					commentcode = new DDC_Comment(textEditorControl1).Code;
				}
				if (ddccode != null && doSend && MessageBox.Show(LangTools.GetString("sSureUCompileAndSendAddr") + selectedDevice + " ?", caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					// Debug mode is turned off on commctl before the program is sent.
					commctl.EnableDebugMode = false;
					if (commctl.SendDDC(ddccode, commentcode, richTextBox1))
					{
						parserThreadLabel.Text = "Sending";
					}
				}
			}
			return ddccode;
		}
		private void tsbDownload_Click(object sender, EventArgs e)
		{
			commctl.Password = password;
			// Sends the program together with the source text.
			DownloadDDC(addComment: true, doSend: true);
		}
		private void tsbDownload1_Click(object sender, EventArgs e)
		{
			commctl.Password = password;
			// Sends the compiled program without the source text.
			DownloadDDC(addComment: false, doSend: true);
		}
		/// <summary>
		/// Text naming the selected target, which is appended to the confirmation prompts; an empty
		/// string means no target is selected. For example, in gateway mode with item "GW1" and
		/// address 3 it gives " GW1  Slave Address 3". The DDC32e and virtual modes use the combo
		/// item alone, and serial mode needs a selected port.
		/// </summary>
		private string current_DDC_Device
		{
			get
			{
				if (commctl.isDDC32eMode)
				{
					return (tscbDDC32e.SelectedItem == null) ? "" : (" " + (string)tscbDDC32e.SelectedItem);
				}
				if (commctl.isVirtualDDCMode)
				{
					return (tscbDDC32e.SelectedItem == null) ? "" : (" " + (string)tscbDDC32e.SelectedItem);
				}
				if (commctl.isGatewayMode)
				{
					return (tscbDDC32e.SelectedItem == null) ? "" : (" " + (string)tscbDDC32e.SelectedItem + "  Slave Address " + tsnAddr.Value);
				}
				return (tcbCommList.SelectedIndex < 0) ? "" : ("  Slave Address " + tsnAddr.Value);
			}
		}
		/// <summary>
		/// Checks for unsaved edits first, because LoadDDC fills the editor with the program read
		/// from the device. If that load starts, the parameter view is unchecked and the status
		/// shows "Reading".
		/// </summary>
		private void tsbUpload_Click(object sender, EventArgs e)
		{
			commctl.Password = password;
			if (!checkSaveOrCancel())
			{
				string selectedDevice = current_DDC_Device;
				if (selectedDevice == "")
				{
					MessageBox.Show(LangTools.GetString("sError"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else if (MessageBox.Show(LangTools.GetStringWithoutShortcut("sSureUReadFrom") + selectedDevice + " ?", LangTools.GetStringWithoutShortcut("sReadFromDDC"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes && commctl.LoadDDC(textEditorControl1, richTextBox1))
				{
					tsbShowParameter.Checked = false;
					parserThreadLabel.Text = "Reading";
				}
			}
		}
		private void tsbInsertFunction_Click(object sender, EventArgs e)
		{
			// Simulates typing '=' so the editor handles it exactly as a typed key.
			textEditorControl1.ActiveTextAreaControl.TextArea.SimulateKeyPress('=');
		}
		private void tsbInsertParameter_Click(object sender, EventArgs e)
		{
			// Simulates typing a space so the editor handles it exactly as a typed key.
			textEditorControl1.ActiveTextAreaControl.TextArea.SimulateKeyPress(' ');
		}
		/// <summary>
		/// Takes a document offset and length. It moves the caret to the offset and selects up to
		/// offset plus length.
		/// </summary>
		private void setSelectedText(int at, int length)
		{
			TextArea textArea = textEditorControl1.ActiveTextAreaControl.TextArea;
			textArea.Caret.Position = textArea.Document.OffsetToPosition(at);
			textArea.SelectionManager.SetSelection(new DefaultSelection(textArea.Document, textArea.Caret.Position, textArea.Document.OffsetToPosition(at + length)));
		}
		/// <summary>
		/// Reuses the single find form, filling in the search text only when the editor has a
		/// non-empty selection.
		/// </summary>
		private void tsbFind_Click(object sender, EventArgs e)
		{
			TextArea textArea = textEditorControl1.ActiveTextAreaControl.TextArea;
			if (textArea.SelectionManager.SelectedText != "")
			{
				hf.FindText = textArea.SelectionManager.SelectedText;
			}
			hf.Show();
			hf.Focus();
		}
		private bool cmpString(string Text1, string Text2, bool IgnoreCase)
		{
			if (IgnoreCase)
			{
				// Both strings are upper-cased before the comparison, so "abc" and "ABC" compare
				// equal.
				return Text1.ToUpper() == Text2.ToUpper();
			}
			return Text1 == Text2;
		}
	}
}
