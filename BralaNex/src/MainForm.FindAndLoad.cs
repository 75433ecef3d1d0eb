/*
 * Drives text search and replace in the code editor, refreshes the UI language and feature
 * visibility, rebuilds the recent-file and recent-project menus, reports compile results and sets
 * up the main window when it loads. A find request from the find form hf arrives through
 * hf_FindEvent, which calls toFind or toReplace; both work from the editor caret and the current
 * selection and search only forward, so wrapping back to the start is done by the event handler
 * after asking the user. loadSystemXml builds a new SystemXml and gives each recent entry a menu
 * item whose Tag holds the path opened on click. MainForm_Load fixes the call order: the editor,
 * then commctl, language and forms, then the file or project, and last the saved communication
 * settings.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PrivovoHelp;
using BralaNex.DDC;
using BralaNex.Project;
using BralaNex.Utility;
using BralaNex.Comm;
using System.IO.Ports;
using BralaNex.IO;
using BralaNex.Subroutine;
using Language;
using System.Runtime.InteropServices;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;



namespace BralaNex {
	public partial class MainForm : Form {
		/// <summary>
		/// 尋找
		/// </summary>
		/// <param name="FindText"></param>
		/// <param name="IgnoreCase"></param>
		/// <returns></returns>
		private bool toFind(string FindText, bool IgnoreCase) {
			// Searches forward from the caret; returns true and selects the match when found,
			// false otherwise, without wrapping to the start.
			TextArea t = textEditorControl1.ActiveTextAreaControl.TextArea;
			
			//搜尋
			int First = t.Caret.Offset;

			// Keeps the later Substring call from getting a negative start.
			if (First < 0)
				First = 0;

			// 已選取搜尋的文字時，跳過已選取的文字
			if (cmpString(t.SelectionManager.SelectedText,FindText,IgnoreCase))
				First = t.SelectionManager.SelectionCollection[0].Offset + FindText.Length;

			// When the selection already matches, First is the selection start plus
			// FindText.Length; e.g. "abcabc" with "abc" selected at 0 gives First 3, so the next
			// match found is the one at 3.
			string remainingText = textEditorControl1.Text.Substring(First);
			
			// Both strings are uppercased so IndexOf ignores case; the changed FindText is local
			// to this call.
			if (IgnoreCase) {
				FindText = FindText.ToUpper();
				remainingText = remainingText.ToUpper();
			}

			// Index is relative to remainingText, so First is added back to get the document
			// offset.
			int Index = remainingText.IndexOf(FindText);

			if (Index >= 0) {
				// The editor takes focus while the match is selected, then focus goes back to hf
				// so the user can search again at once.
				textEditorControl1.Focus();
				
				// For the example above, Index 0 plus First 3 selects three characters from offset
				// 3.
				setSelectedText(Index + First, FindText.Length);

				hf.Focus();
				return true;
			}
			// A false result leaves caret and selection as they were.
			return false;
		}
		/// <summary>
		/// 取代
		/// </summary>
		/// <param name="FindText"></param>
		/// <param name="ReplaceText"></param>
		/// <param name="IgnoreCase"></param>
		/// <returns></returns>
		private bool toReplace(string FindText, string ReplaceText, bool IgnoreCase) {
			// Replaces the selection only if it matches FindText, then moves to the next match;
			// returns true if a next match was found or if a replacement was made whose new text
			// does not match FindText.
			TextArea t = textEditorControl1.ActiveTextAreaControl.TextArea;

			// Stays false when the selection does not match, so the result then depends only on
			// toFind.
			bool rtn = false;
			//尋求比對到
			if (cmpString(t.SelectionManager.SelectedText, FindText, IgnoreCase)) {
				// The replaced range is the current selection, wherever the caret is in it.
				// It is only touched when the selection matches FindText.
				int Offset = t.SelectionManager.SelectionCollection[0].Offset;
				int TextLen = t.SelectionManager.SelectedText.Length;
				textEditorControl1.Document.Replace(Offset, TextLen, ReplaceText);
				// The search goes on after the new text, which may itself contain FindText.
				t.Caret.Position = t.Document.OffsetToPosition(Offset + ReplaceText.Length);
				//比對失敗
				rtn = !cmpString(ReplaceText, FindText, IgnoreCase);
			}
			// Runs whether or not a replacement was made; with no matching selection this call
			// only selects the first match.
			if (toFind(FindText, IgnoreCase)) {
				return true;
			}
			// For FindText "a" and ReplaceText "b", replacing the last "a" makes toFind fail, yet
			// rtn is true, so the call still reports the replacement.
			return rtn;
		}
		/// <summary>
		/// 尋找與取代命令
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hf_FindEvent(object sender, EventArgs e) {
			// Events from any sender that is not a FindClass are ignored, and the editor is not
			// refreshed.
			if (sender is FindClass) {
				FindClass value=(FindClass)sender;
				FindCommand cmd=value.command;
				string FindText= value.FindText;
				string ReplaceText=value.ReplaceText;
				bool IgnoreCase = value.IgnoreCase;
				
				// Kept so the caret and selection can be reset to the document start when the user
				// asks to search again.
				TextArea t = textEditorControl1.ActiveTextAreaControl.TextArea;


				switch (cmd) {
					case FindCommand.Find:
						// No match between the caret and the end: the user is asked whether to
						// search again from the top.
						if (!toFind(FindText, IgnoreCase)) {
							if (MessageBox.Show(
								LangTools.GetString("sNoMatchStringAgain"), LangTools.GetStringWithoutShortcut("sFind"),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.Yes) {
								// Caret to offset 0 makes toFind start at the first character.
								t.Caret.Position = t.Document.OffsetToPosition(0);
								// Clearing the selection stops toFind from skipping past a
								// selected match, so First stays 0.
								t.SelectionManager.ClearSelection();
								if (!toFind(FindText, IgnoreCase))
									MessageBox.Show(
										LangTools.GetString("sNoMatchString"),
										LangTools.GetStringWithoutShortcut("sFind"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning
										);
							}
						}
						break;
					case FindCommand.Replace:
						// A false return means no next match was found and no replacement counted,
						// so the same restart prompt as for Find is offered.
						if (!toReplace(FindText, ReplaceText, IgnoreCase)) {
							if (MessageBox.Show(LangTools.GetString("sNoMatchStringAgain"), LangTools.GetStringWithoutShortcut("sReplace"),
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.Yes) {
								// Same reset as for Find, so a match selected at the top is found
								// rather than skipped.
								t.Caret.Position = t.Document.OffsetToPosition(0);
								t.SelectionManager.ClearSelection();
								if (!toReplace(FindText, ReplaceText, IgnoreCase))
									MessageBox.Show(LangTools.GetString("sNoMatchString"), LangTools.GetStringWithoutShortcut("sReplace"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
							}
						}
						break;
					case FindCommand.ReplaceAll:
						// Rep counts the calls that returned true; the first call only finds, so
						// one less is shown, unless the last replacement returned false (its new
						// text matches FindText).
						int Rep = 0;
						bool next = true;
						// Replace All always covers the whole document, whatever the caret
						// position or selection.
						t.Caret.Position = t.Document.OffsetToPosition(0);
						t.SelectionManager.ClearSelection();
						while (next) {
							// The loop ends at the first call that returns false; since the caret
							// is moved past each new text and toFind only looks forward, text
							// already replaced is not met again.
							next = toReplace(FindText, ReplaceText, IgnoreCase);
							if (next)
								Rep++;
						}
						// Zero means even the first call found nothing.
						if (Rep==0) {
							MessageBox.Show(LangTools.GetString("sNoMatchString"), LangTools.GetStringWithoutShortcut("sReplaceAll"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Warning);
						} else {
							// The shown count is passed as the argument of the sReplaceNb string,
							// e.g. three true calls for two matches show 2.
							MessageBox.Show(LangTools.GetString("sReplaceNb",(cmpString(ReplaceText, FindText, IgnoreCase) ? Rep : Rep - 1).ToString()), LangTools.GetStringWithoutShortcut("sReplaceAll"),
										MessageBoxButtons.OK,
										MessageBoxIcon.Information);
						}
						break;
				}
				// Redraws the editor after any of the three commands.
				textEditorControl1.Refresh();
			}
		}
		/// <summary>
		/// 局部取代
		/// </summary>
		/// <param name="FindText"></param>
		/// <param name="ReplaceText"></param>
		/// <param name="IgnoreCase"></param>
		private void toReplace_(string FindText, string ReplaceText, bool IgnoreCase) {
			// Replaces the trimmed selection with the trimmed ReplaceText, then moves to the next
			// match.
			TextArea t = textEditorControl1.ActiveTextAreaControl.TextArea;
			// The trimmed texts are compared with Equals, which is case-sensitive whatever
			// IgnoreCase says; any mismatch or blank selection opens the find command through
			// tsbFind_Click instead.
			if (t.SelectionManager.SelectedText.Trim() == "" || !t.SelectionManager.SelectedText.Trim().Equals(FindText.Trim())) {
				tsbFind_Click(null, null);
				return;
			}
			if (t.SelectionManager.SelectedText.Trim() != "") {
				// The range starts at the selection's first character that is not whitespace,
				// wherever the caret is in the selection.
				int Offset = t.SelectionManager.SelectionCollection[0].Offset + t.SelectionManager.SelectedText.Length - t.SelectionManager.SelectedText.TrimStart().Length;
				// E.g. selection "  ab " at offset 10: 10 + 5 - 3 gives Offset 12 and TextLen 2,
				// so only "ab" is replaced and the spaces stay.
				int TextLen = t.SelectionManager.SelectedText.Trim().Length;
				textEditorControl1.Document.Replace(Offset, TextLen, ReplaceText.Trim());
				// The result of toFind is not used; if nothing follows, the caret just stays after
				// the new text.
				toFind(FindText, IgnoreCase);
			}
		}
		/// <summary>
		/// 更換語系
		/// </summary>
		private void loadLang() {
			// Menu items get their text from GetString, while toolbar buttons further down use
			// GetStringWithoutShortcut for the same keys.
			tsmiFile.Text = LangTools.GetString("sFile");
			tsmiNew.Text = LangTools.GetString("sNewFile");
			tsmiOpen.Text = LangTools.GetString("sOpen");
			tsmiSave.Text = LangTools.GetString("sSaveFile");
			tsmiSaveas.Text = LangTools.GetString("sSaveAs");

			tsmiEdit.Text = LangTools.GetString("sEdit");
			tsmiUndo.Text = LangTools.GetString("sUndo");
			tsmiRedo.Text = LangTools.GetString("sRedo");
			tsmiCut.Text = LangTools.GetString("sCut");
			tsmiCopy.Text = LangTools.GetString("sCopy");
			tsmiPaste.Text = LangTools.GetString("sPaste");
			tsmiDelete.Text = LangTools.GetString("sDelete");
            tsmiSelectAll.Text = LangTools.GetString("sSelectAll");

			copyToolStripMenuItem.Text = LangTools.GetString("sCopy");
			pasteToolStripMenuItem.Text = LangTools.GetString("sPaste");
			cutToolStripMenuItem.Text = LangTools.GetString("sCut");
			delToolStripMenuItem.Text = LangTools.GetString("sDelete");
			selectallToolStripMenuItem.Text = LangTools.GetString("sSelectAll");

			tsbVirtualDDC.Text = LangTools.GetString("sVirtualDDC");
			tsmiInsterFunction.Text = LangTools.GetString("sInsterFunction");
			// Two menu items share each of these keys, so both show the same text.
			tsmiInsertFunction.Text = LangTools.GetString("sInsterFunction");
			tsmiAboutFunction.Text = LangTools.GetString("sAboutFunction");
			tsmiAboutFunction1.Text = LangTools.GetString("sAboutFunction");
			tsmiInsertParameter1.Text =LangTools.GetString("sInsertParameter");
			tsmiInsertParameter.Text = LangTools.GetString("sInsertParameter");
			tsmiAboutParameter.Text = LangTools.GetString("sAboutParameter");
			tsmiAboutParameter1.Text= LangTools.GetString("sAboutParameter");

			tsmiDDC.Text = LangTools.GetString("sDDCp");
			tsmiAboutDDC1.Text = LangTools.GetString("sAboutDDC");
			tsmiDownload.Text = LangTools.GetString("sSendTextToDDC");
			tsmiDownload1.Text = LangTools.GetString("sSendToDDC") ;
			tsmiUpload.Text =LangTools.GetString("sReadFromDDC");
			tsmiBuild.Text = LangTools.GetString("sAnalysis");
			tsmiErase.Text = LangTools.GetString("sEraseDDC");
			tsmiComp.Text = LangTools.GetString("sCompareDDC");
			tsmiKey.Text = LangTools.GetString("sKeyinPassword");
			tsmiAboutDDC.Text =LangTools.GetString("sAboutDDC");
			tsmiAboutDDCEditer.Text =LangTools.GetString("hlpAboutDDCEditor");
			tsmiAboutEditor.Text = LangTools.GetString("sAboutEditorArea");
			tsmiAboutDebugMode1.Text = LangTools.GetString("sAboutDebugMode");
			tsmiSubRoutine.Text = LangTools.GetString("sSubroutine");
			tsmiAboutSubroutine.Text = LangTools.GetString("sAboutSub");
			tsmiAboutDebugMode.Text = LangTools.GetString("sAboutDebugMode");

			tsmiComm.Text = LangTools.GetString("sComm");
			tsmiShowParameter.Text = LangTools.GetString("sParameterWindows");
			tsmiAboutCommParameter.Text = LangTools.GetString("sAboutParameterWindows");
			tsmiCommPort.Text = LangTools.GetString("sCommPort");
			tsmiAddress.Text =LangTools.GetString("sSelAddr");
			tsmiAboutComm.Text = LangTools.GetString("sAboutComm");

			tsmiTools.Text = LangTools.GetString("sTools");
			tsmiIndent.Text = LangTools.GetString("sArrange");
			tsbTranslator .Text =LangTools.GetString("sModbusMaster");
			tsbSetUp.Text = LangTools.GetString("sNetworkInterface");

			tsmSaveBIN.Text = LangTools.GetString("sExoprtBIN");
			tsmSendBIN.Text = LangTools.GetString("sSendBIN");


			tsbNew.Text = LangTools.GetStringWithoutShortcut("sNewFile");
			tsbOpen.Text = LangTools.GetStringWithoutShortcut("sOpen");
			tsbSave.Text = LangTools.GetStringWithoutShortcut("sSaveFile");
			tsbSaveAs.Text = LangTools.GetStringWithoutShortcut("sSaveAs");
			tsbUndo.Text = LangTools.GetStringWithoutShortcut("sUndo");
			tsbRedo.Text = LangTools.GetStringWithoutShortcut("sRedo");
			tsbCut.Text = LangTools.GetStringWithoutShortcut("sCut");
			tsbCopy.Text = LangTools.GetStringWithoutShortcut("sCopy");
			tsbPaste.Text = LangTools.GetStringWithoutShortcut("sPaste");
			tsbDelete.Text = LangTools.GetStringWithoutShortcut("sDelete");
            tsbSelectAll.Text = LangTools.GetStringWithoutShortcut("sSelectAll");
			tsbIndent.Text = LangTools.GetStringWithoutShortcut("sArrange");
			tsbInsertFunction.Text = LangTools.GetStringWithoutShortcut("sInsterFunction");
			tsbInsertParameter.Text = LangTools.GetStringWithoutShortcut("sInsertParameter");
			tsbSubRoutine.Text = LangTools.GetStringWithoutShortcut("sSubroutine");
			tsbKey.Text = LangTools.GetStringWithoutShortcut("sKeyinPassword");
			tsbComp.Text = LangTools.GetStringWithoutShortcut("sCompareDDC");
			tsbDownload.Text = LangTools.GetStringWithoutShortcut("sSendTextToDDC");
			tsbDownload1.Text = LangTools.GetStringWithoutShortcut("sSendToDDC");
			tsbUpload.Text = LangTools.GetStringWithoutShortcut("sReadFromDDC");
			tsbBuild.Text = LangTools.GetStringWithoutShortcut("sAnalysis");
			tsbErase.Text = LangTools.GetStringWithoutShortcut("sEraseDDC");
			// Unlike the other toolbar buttons, this one uses GetString; the menu item copies the
			// button text so both match.
			tsbNTC.Text = LangTools.GetString("sNTCTable");
			tsbBACnet.Text = LangTools.GetString("sBACnetText");
			tsmiNTC.Text = tsbNTC.Text;
			tsbRF.Text = LangTools.GetString("sRFText");
			tsmiRF.Text = tsbRF.Text;
			tsmiAboutRf.Text = LangTools.GetString("sAboutRF");
			tsmiAboutNTC.Text = LangTools.GetString("sAboutNTC");
			tsmiUpgradeFirmware.Text = LangTools.GetString("sUpgradeFirmware");
			tsmiAboutFirmware.Text = LangTools.GetString("sAboutFirmware");
			tsmiSetLoaderComm.Text = LangTools.GetString("sSetLoaderComm");
			tsmiGetLoaderComm.Text = LangTools.GetString("sGetLoaderComm");
			tsmiAboutCommFormat.Text = LangTools.GetString("sAboutCommFormat");

			tsmiExportLicenseCode.Text = LangTools.GetString("sInportLicenseCode");
			tsmiSendLicenseCode.Text = LangTools.GetString("sSendLicenseCode");
			tsmiLicenseCodeGenerator.Text = LangTools.GetString("sLicenseCodeGenerator");
			tsmiSaveUniqueId.Text = LangTools.GetString("sSaveUniqueId");
			tsmiAboutLicense.Text=LangTools.GetString("sAboutLicense");

			tsmiHelp.Text = LangTools.GetString("sHelp");
			tsmiAboutThis.Text = LangTools.GetString("sAbout");

			tsmiMenu.Text = LangTools.GetString("sMenu");
			tsmiFind.Text = LangTools.GetString("sFind");
			// The find button gets only a tooltip here, not a Text.
			tsbFind.ToolTipText = LangTools.GetStringWithoutShortcut("sFind");
			tsbDebug.Text = LangTools.GetStringWithoutShortcut("sDebugMode");
			tsbShowParameter.Text = LangTools.GetString("sShowParameterWindows");
			tsnAddr.ToolTipText = LangTools.GetString("sSlaveAddr");
			tcbCommFormat.ToolTipText = LangTools.GetString("sCommFormat");
			tcbCommList.ToolTipText = LangTools.GetString("sCommPorts");
			tcbRetest.ToolTipText = LangTools.GetString("sReachCommPort");
			tsbKeyInIP.ToolTipText = LangTools.GetString("sKeyInIP");
			// Shows the same text as tsmiMenu.
			說明LToolStripButton.Text = LangTools.GetString("sMenu");


			tsbNext.ToolTipText = LangTools.GetString("sNext");
			tsbPause.ToolTipText = LangTools.GetString("sPause");
			tsbPlay.ToolTipText = LangTools.GetString("sRun");
			tsbGatewayState.ToolTipText = LangTools.GetString("sGatewayState");
			tsmiView.Text = LangTools.GetString("sView");
			tsmiProject.Text = LangTools.GetString("sProject");
			tsmiNewProject.Text = LangTools.GetString("sNewProject");
			tsmiOpenProject.Text = LangTools.GetString("sOpenProject");
			tsmiSaveProject.Text = LangTools.GetString("sSaveProject");
			tsmiSaveAllProject.Text = LangTools.GetString("sSaveAllProject");
			tsmiRemoveProject.Text = LangTools.GetString("sRemoveAllProject");
			oldProjectToolStripMenuItem.Text = LangTools.GetString("sRecentProjects");
			tsmiAddProject.Text = LangTools.GetString("sJoinToProject");
			oldDDCFileToolStripMenuItem.Text = LangTools.GetString("sRecentFiles");
			tsbShowBuildBug.Text = LangTools.GetStringWithoutShortcut("sShowBuildBug");
			tsmiShowBuildBug.Text = LangTools.GetString("sShowBuildBug");
			tsbShowProject.Text = LangTools.GetStringWithoutShortcut("sShowProject");
			tsmiShowProject.Text = LangTools.GetString("sShowProject");
			tsmiAboutProjectMode.Text = LangTools.GetString("AboutProjectModet");
			tsmiLanguage.Text = LangTools.GetString("sLanguage");
			tsmLicenseNetWork.Text = LangTools.GetString("sLicenseByNetwork");
			// The zh-TW language entry is hidden only when isGARBETRO is set.
			tsmiZhTW.Visible = !Utility.defined.isGARBETRO;
		}
		/// <summary>
		/// 設定視窗名稱
		/// </summary>
		/// <param name="name"></param>
		private void setTitle(string name) {
			// E.g. name "a.ddc" gives defaultName + "(a.ddc)"; any "*" added by textEditor_Change
			// is dropped, since the whole title is rebuilt.
			this.Text = defaultName + "(" + name + ")";
		}
		/// <summary>
		/// 串列埠格式解碼
		/// </summary>
		/// <param name="port"></param>
		/// <returns></returns>
		private string serialPortFormat(SerialPort port) {
			// Builds "baud,8,parity,stop"; data bits are always written as 8, whatever the port
			// holds.
			string str = port.BaudRate.ToString() + ",8,";
			// Even and Odd map to "e" and "o"; every other Parity value is written as "n".
			if (port.Parity == Parity.Even)
				str = str + "e,";
			else if (port.Parity == Parity.Odd)
				str = str + "o,";
			else
				str = str + "n,";
			// Only StopBits.Two writes "2"; e.g. 9600 baud, even parity, one stop bit gives
			// "9600,8,e,1".
			if (port.StopBits == StopBits.Two)
				str = str + "2";
			else
				str = str + "1";

			return str;
		}
		/// <summary>
		/// 虛擬系統
		/// </summary>
		private bool isVirtualDDC {
			get {
				// True when the current highlighting mode is Virtual_DDC.
				return DDC_Const.DDCHighlighting == DDC_Mode.Virtual_DDC;
			}
		}
		/// <summary>
		/// 隱藏功能設定
		/// </summary>
		private void hideIcon() {
			// The RF entries need isPRIVOVO and a mode other than Virtual DDC; the items below
			// depend on isPRIVOVO alone.
			tsmiRF.Visible = Utility.defined.isPRIVOVO && !isVirtualDDC;
			tsmiAboutRf.Visible = Utility.defined.isPRIVOVO && !isVirtualDDC;
			tssRf.Visible = Utility.defined.isPRIVOVO && !isVirtualDDC;
			tsmiQA.Visible = Utility.defined.isPRIVOVO;
			tsbRF.Visible = Utility.defined.isPRIVOVO && !isVirtualDDC;
			tsmiAboutFunction.Visible = Utility.defined.isPRIVOVO;
			tssVar.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutParameter.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutDDC.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutSubroutine.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutDebugMode.Visible = Utility.defined.isPRIVOVO;
			tssDDC1.Visible = Utility.defined.isPRIVOVO;
			tssDDC2.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutComm.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutFirmware.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutCommFormat.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutNTC.Visible = Utility.defined.isPRIVOVO;
			tsmiAboutCommParameter.Visible = Utility.defined.isPRIVOVO;
			tsmSaveBIN.Visible = Utility.defined.isPRIVOVO;
			tsmSendBIN.Visible = Utility.defined.isPRIVOVO;
			// With isGARBETRO set, two mode entries are removed, the first remaining mode is
			// selected and the mode selector is hidden.
			if (Utility.defined.isGARBETRO) {
				tscbMode.Items.Remove("DDC8");
				tscbMode.Items.Remove("Virtual DDC");
				tscbMode.SelectedIndex = 0;
				tscbMode.Visible = false;
			}

		}
		//===========================================================================
		// Form Event
		/// <summary>
		/// 更新位址
		/// </summary>
		/// <param name="value"></param>
		/// <param name="e"></param>
		private void commctl_SelEvent(object value, EventArgs e) {
			// Only decimal values update the address box; any other value is ignored.
			if (value is decimal) {
				tsnAddr.Value = (decimal)value;
			}
		}
		/// <summary>
		/// 開啟檔案
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rpnTSMDDC_Click(object sender, EventArgs e) {
			ToolStripMenuItem MenuItem = (ToolStripMenuItem)sender;
			// Tag holds the file path set in loadSystemXml; an item without a string Tag shows an
			// error and opens nothing.
			if (!(MenuItem.Tag is string)) {
				MessageBox.Show(LangTools.GetString("sInvalidFileName"),
							LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The file is opened only when checkSaveOrCancel returns false.
			if (!checkSaveOrCancel())
				openFile((string)MenuItem.Tag);
		}
		/// <summary>
		/// 開啟專案
		/// </summary>
		/// <param name="projectName"></param>
		private void OpenProject(string projectName) {
			// The project menu items are enabled only when Open succeeds; a failed open leaves the
			// menus and recent lists as they were.
			if (projectControl1.Open(projectName)) {
				tsbShowProject.Checked = true;
				tsmiSaveProject.Enabled = true;
				tsmiSaveAllProject.Enabled = true;
				tsmiRemoveProject.Enabled = true;
				// Rebuilds both recent lists from a new SystemXml.
				loadSystemXml();
			}
		}
		/// <summary>
		/// 開啟專案檔
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rpnTSMProject_Click(object sender, EventArgs e) {
			ToolStripMenuItem MenuItem = (ToolStripMenuItem)sender;
			if (!(MenuItem.Tag is string)) {
				MessageBox.Show(LangTools.GetString("sInvalidFileName"),
							LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			OpenProject((string)MenuItem.Tag);
		}
		/// <summary>
		/// 更新最近開啟清單
		/// </summary>
		private void loadSystemXml() {
			// The old instance is dropped and a garbage collection is forced before the new one is
			// made.
			if (systemXml != null) {
				systemXml = null;
				GC.Collect();
			}
			// A new SystemXml is built on each call, and the menus below are filled from it.
			systemXml = new SystemXml();
			// The project pane must record recent projects through this object, not an older one.
			projectControl1.SystemXml = systemXml;
			oldDDCFileToolStripMenuItem.DropDownItems.Clear();
			// An empty list leaves the submenu disabled and without items.
			oldDDCFileToolStripMenuItem.Enabled = systemXml.RecentFiles.Count > 0;
			if (oldDDCFileToolStripMenuItem.Enabled) {
				// Walks backwards, so the last list entry is first in the menu: RecentFiles [A, B,
				// C] shows C, B, A.
				for (int i = systemXml.RecentFiles.Count - 1; i >= 0; i--) {
					ToolStripMenuItem M = new ToolStripMenuItem();
					// Index i is read from both the name list and the path list, so the two are
					// used as parallel lists.
					M.Text = systemXml.RecentFilesName[i];
					M.Tag = systemXml.RecentFiles[i];
					M.Click += new EventHandler(rpnTSMDDC_Click);
					oldDDCFileToolStripMenuItem.DropDownItems.Add(M);
				}
			}
			oldProjectToolStripMenuItem.Enabled = systemXml.RecentProjects.Count > 0;
			oldProjectToolStripMenuItem.DropDownItems.Clear();
			if (oldProjectToolStripMenuItem.Enabled) {
				for (int i = systemXml.RecentProjects.Count - 1; i >= 0; i--) {
					ToolStripMenuItem M = new ToolStripMenuItem();
					M.Text = systemXml.RecentProjectsName[i];
					M.Tag = systemXml.RecentProjects[i];
					// Project items open through rpnTSMProject_Click, which does not call
					// checkSaveOrCancel first.
					M.Click += new EventHandler(rpnTSMProject_Click);
					oldProjectToolStripMenuItem.DropDownItems.Add(M);
				}
			}
		}
		/// <summary>
		/// 顯示偵錯視窗
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tsbShowParameter_CheckStateChanged(object sender, EventArgs e) {
			// The communication window follows the button state; compileDDC clears this state
			// after each compile.
			if (tsbShowParameter.Checked) {
				commForm.Show();
			} else {
				commForm.Hide();
			}
		}
		/// <summary>
		/// 尋找COM port
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tcbRetest_Click(object sender, EventArgs e) {
			// In Virtual DDC mode, or DDC32 with isDDC32eMode, a network interface is needed; if
			// none is saved, the setup dialog opens and no refresh is done.
			if (DDC_Const.DDCHighlighting == DDC_Mode.Virtual_DDC
				|| (DDC_Const.DDCHighlighting == DDC_Mode.DDC32 && commctl.isDDC32eMode)
				) {
				if (systemXml.SelectedInterface == "") {
					tsbSetUp_Click(null, null);
					return;
				}
			}
			// Otherwise the port list is refreshed and refoundVirtualddc is reset.
			commctl.FreshComm();
			refoundVirtualddc = false;
		}
		/// <summary>
		/// 更新通訊設定
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tscbAddr_SelectedIndexChanged(object sender, EventArgs e) {
			// The address from tsnAddr is given to commctl before it refreshes.
			commctl.Address = tsnAddr.Value;
			commctl.refresh();
		}
		/// <summary>
		/// 編譯
		/// </summary>
		/// <param name="addComment"></param>
		/// <returns></returns>
		private bool compileDDC(bool addComment) {
			// Compiles the editor text; the coder also receives richTextBox1, and its functions,
			// code and error count are read back from its properties.
			DDC_Coder ddc_Coder = new DDC_Coder(textEditorControl1, richTextBox1);

			functions = ddc_Coder.Functions;
			byte[] ddccode_ = ddc_Coder.Code;
			richTextBox1.SelectionColor = Color.Blue;
			string msg;
			// Code of 4 bytes or fewer is reported as blank; otherwise 11 is added, e.g. 100 code
			// bytes show 111 bytes.
			if (ddccode_.Length <= 4)
				msg = LangTools.GetString("sBlankDDC") + "\n";
			else
				msg = LangTools.GetString("sLength") + " : " + (ddccode_.Length + 11) + " bytes\n";
			// Reset each time so a comment block from an earlier build is not kept when addComment
			// is false or DDC_Comment gives null.
			commentcode = null;
			if (addComment) {
				DDC_Comment ddc_Comment = new DDC_Comment(textEditorControl1);
				commentcode = ddc_Comment.Code;
				if (commentcode != null) {
					// E.g. 100 code bytes and 20 comment bytes show 131 bytes.
					msg += LangTools.GetString("sIncludeComment") + " : " + (ddccode_.Length + 11 + commentcode.Length) + " bytes\n";
				}
			}
			// Setting SelectionColor first makes the message appear in blue; text written after it
			// is dark blue.
			richTextBox1.SelectedText = msg;
			richTextBox1.SelectionColor = Color.DarkBlue;
			// ddccode gets its own copy of the array and is stored even when ErrorCount is not
			// zero.
			ddccode = (byte[])ddccode_.Clone();

			tsbShowParameter.Checked = false;

			return ddc_Coder.ErrorCount == 0;//分析無誤
		}
		/// <summary>
		/// 分析
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tsbBuild_Click(object sender, EventArgs e) {
			// Builds with comments and warns when any error was found.
			if (!compileDDC(true)) {
                MessageBox.Show(LangTools.GetString("sFoundError"),
                    LangTools.GetString("sMessage"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// 開啟檔案修改偵測
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void textEditor_Change(object sender, EventArgs e) {
			// The "*" is added only once, however many edits follow.
			if (!this.Text.StartsWith("*")) {
				this.Text = "*" + this.Text;
			}
			tsbShowBuildBug.Checked = false;
			tsbUndo.Enabled = true;
			tsmiUndo.Enabled = true;
			// commctl can still be null here, since this handler is attached in MainForm_Load
			// before commctl is created.
			if (commctl != null) {
				commctl.EnableDebugMode = false;
			}
			// Every edit turns off debug mode, removes all editor markers and hides the debug
			// view.
			textEditorControl1.Document.MarkerStrategy.RemoveAllMarker();

			showDebugMode(false);
		}
		/// <summary>
		/// 載入主視窗
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainForm_Load(object sender, EventArgs e) {
			// Done before DocumentChanged is hooked, so clearing the text does not mark the title
			// with "*".
			textEditorControl1.Text = "";
			// 顯示第一行 //
			textEditorControl1.ActiveTextAreaControl.Caret.Line = 1;
			// 不顯示斷行符號
			textEditorControl1.ShowEOLMarkers = false;
			// 不顯示未定義的行
			textEditorControl1.ShowInvalidLines = false;

			// Encoding.Default is the system's current ANSI code page on .NET Framework.
			textEditorControl1.Encoding = Encoding.Default;

			CodeCompletionKeyHandler.Attach(this, textEditorControl1);
			ToolTipProvider.Attach(this, textEditorControl1);

			// 文件修改事件
			textEditorControl1.Document.DocumentChanged += new DocumentEventHandler(textEditor_Change);
			// 滑鼠按下斷行符號會渲染
			textEditorControl1.ActiveTextAreaControl.TextArea.IconBarMargin.MouseDown += new MarginMouseEventHandler(IconBarMargin_MouseDown);
			// Created here; every call below that uses commctl needs this order.
			commctl = new CommControl(tsbDebug);		//介面初始化			
			commctl.TSSLbl = parserThreadLabel;
			commctl.initCommLst(tcbCommList, tscbDDC32e, tscbMode);						
			// systemXml is read here and below without a null check, so it must be set before the
			// form loads.
			myNetworkInterface.SelectInterface = systemXml.SelectedInterface;
			// The enum name with "_" turned into spaces matches the list text, e.g. Virtual_DDC
			// becomes "Virtual DDC".
			tscbMode.SelectedItem = DDC_Const.DDCHighlighting.ToString().Replace('_', ' ');
			// May open the setup dialog when an interface is needed but none is saved.
			tcbRetest_Click(null, null);

			tcbCommFormat.Items.Clear();

			for (int i = 0; i < commctl.CommTypes.Length; i++) {
				tcbCommFormat.Items.Add(commctl.CommTypes[i]);
			}
			// The first format is a placeholder choice; the saved format is selected later in the
			// try block.
			tcbCommFormat.SelectedIndex = 0;

			changeLang(LangTools.LanguageType);
			Icon = defined.myIcon;
			// Runs after changeLang, so visibility is applied to the items whose text was just
			// set.
			hideIcon();
			//語系
			commctl.LoadLang();
			commctl.SelEvent += new CommControl.myDelegate(commctl_SelEvent);
			commForm = new FormComm(commctl);
			commForm.VisibleChanged += new EventHandler(commForm_VisibleChanged);
			tsbShowBuildBug_CheckStateChanged(null, null);
			openDDCFileDialog.Filter = UtilityClass.ddcFileFilter;
			saveDDC_Dialog.Filter = UtilityClass.ddcFileFilter;
			tsbShowProject.Checked = false;

			// hf must exist before any find, since toFind calls hf.Focus.
			hf = new FindForm();
			hf.FindEvent += new FindForm.myDelegate(hf_FindEvent);
			projectControl1.SystemXml = systemXml;
			this.Text = defaultName;
			// A given FileName wins; ProjectName is opened only when FileName is null.
			if (FileName != null) {
				openFile(FileName);
			} else if (ProjectName != null) {
				OpenProject(ProjectName);
			}
			// If any step throws, the steps after it are skipped and only the exception message is
			// shown.
			try {
				// The mode is selected again after the file or project has been opened.
				tscbMode.SelectedItem = DDC_Const.DDCHighlighting.ToString().Replace('_', ' ');
				ntcForm = new NTC_Form(commctl);
				rfForm = new RF_Form(commctl);
				bacnetForm = new BACnet_Form(commctl);
				// Called once before the saved port is selected, and the saved port, format, slave
				// and DDC32e choice are restored next.
				tcbCommList_SelectedIndexChanged(null, null);
				tcbCommList.SelectedItem = systemXml.SelectedPort;
				tcbCommFormat.SelectedItem = systemXml.SelectedFormat;
				tsnAddr.Value = systemXml.SelectedSlave;
				tscbDDC32e.SelectedItem = systemXml.SelectedDDC32e;
				// Called directly once all saved values are in place.
				tsnAddr_ValueChanged(null, null);
			} catch (Exception err) {
                MessageBox.Show(err.Message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
