/*
 * Main-form handlers for closing the window, saving the edited program, running the debug session
 * against the DDC, license and unique-ID transfers, firmware upgrade, help windows and the
 * build-message and project panels. In debug mode, timerDebug polls commctl each tick and calls
 * markBreakAt. markBreakAt turns the controller's run index into an editor line by adding up each
 * line's CodeSize after 11 reserved units; tsbNext_Click does the reverse sum to get a break
 * address. The handlers share FileName, BreakLine, initDebugMode, firstPause, keyComm, password
 * and saveUniqueIdFileName. The panel toggles keep the last splitter position in the button's Tag
 * so it can be restored when the panel is shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.IO.Ports;
using System.IO;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Undo;
using ICSharpCode.TextEditor.Commands;


using BralaNex.Utility;
using BralaNex.Comm;
using BralaNex.DDC;
using BralaNex.Listen;
using BralaNex.Download;
using BralaNex.Editor;

using Language;

namespace BralaNex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Asks its questions in a fixed order: unsaved editor text, then the running virtual DDC,
        /// then unsaved projects. Any Cancel answer stops the close before settings are written.
        /// </summary>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A true result from checkSaveOrCancel means the user cancelled, so the form stays
            // open.
            if (this.checkSaveOrCancel())
            {
                e.Cancel = true;
                return;
            }

            // The virtual DDC is ended only once closing can no longer be cancelled.
            DialogResult killVirtualDDC = DialogResult.No;
            if (virtualddc.appExist)
            {
                // Yes is only recorded here, No leaves the virtual DDC running, and Cancel aborts
                // the close.
                killVirtualDDC = MessageBox.Show(LangTools.GetString("sKillVirtualDDC"), LangTools.GetString("sPleaseConfirm"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (killVirtualDDC == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (projectControl1.Loaded)
            {
                if (projectControl1.AnyProjectUnsaved)
                {
                    // Yes saves every project before settings are written. No closes the form
                    // without saving the projects.
                    DialogResult result = MessageBox.Show(LangTools.GetString("sRUSaveAllProject"), LangTools.GetString("sExit"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    // Cancel keeps the form open and writes no settings.
                    if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (result == DialogResult.Yes)
                        projectControl1.SaveAllProject();
                }
            }

            // A combo box with no selection leaves the stored setting as it was, so an empty list
            // does not wipe the saved port or format.
            if (tcbCommList.SelectedItem != null)
                systemXml.SelectedPort = (string)tcbCommList.SelectedItem;
            if (tcbCommFormat.SelectedItem != null)
                systemXml.SelectedFormat = (string)tcbCommFormat.SelectedItem;
            systemXml.SelectedSlave = (byte)tsnAddr.Value;
            if (tscbDDC32e.SelectedItem != null)
                systemXml.SelectedDDC32e = (string)tscbDDC32e.SelectedItem;

            // Settings are written before the virtual DDC is killed, so they are saved even if
            // Kill fails.
            systemXml.saveConfig();
            if (killVirtualDDC == DialogResult.Yes)
                virtualddc.Kill();
        }

        /// <summary>
        /// File.CreateText replaces any existing file with the whole editor text. The text is
        /// marked unchanged and added to the recent-file list only after the write succeeds. Any
        /// exception is shown in a message box, and the text then stays marked as changed.
        /// </summary>
        void SaveFile(string fileName)
        {
            try
            {
                using (StreamWriter sw = File.CreateText(fileName))
                {
                    sw.Write(textEditorControl1.Text);
                }

                makeThisNoChanged();

                // The path is added to the recent files and the settings are reloaded so the form
                // picks up the new list.
                systemXml.addRecentFile(fileName);
                loadSystemXml();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //另存新檔
        void SaveAs_Click(object sender, EventArgs e)
        {
            if (saveDDC_Dialog.ShowDialog() == DialogResult.OK)
            {
                // FileName and the title are updated before the write, so they point to the new
                // path even if SaveFile then fails.
                FileName = saveDDC_Dialog.FileName;
                setTitle(BralaNex.Project.UtilityClass.getFileName(FileName));
                SaveFile(saveDDC_Dialog.FileName);
            }
        }
        //儲存檔案
        void tsbSave_Click(object sender, EventArgs e)
        {
            // A null or empty FileName means the text has never been saved, so Save falls back to
            // Save As.
            if (!(FileName == null || FileName == ""))
            {
                FileInfo fi = new FileInfo(FileName);
                SaveFile(FileName);
            }
            else
                this.SaveAs_Click(null, null);
        }

        //清除DDC
        void tsbErase_Click(object sender, EventArgs e)
        {
            // Erasing needs two Yes answers. Because && short-circuits, the second question only
            // appears after the first is answered Yes.
            if (MessageBox.Show(LangTools.GetStringWithoutShortcut("sRUEraseDDC"), LangTools.GetStringWithoutShortcut("sEraseDDC"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes &&
                MessageBox.Show(LangTools.GetString("sRUConfirmEraseDDC"), LangTools.GetStringWithoutShortcut("sEraseDDC"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                commctl.ChangeDDC(toDo.EraseDDC);
            }
        }

        /// <summary>
        /// Disabling the button while the form stays enabled unchecks it, and unchecking raises
        /// tsbDebug_CheckedChanged, which leaves debug mode.
        /// </summary>
        void tsbDebug_EnabledChanged(object sender, EventArgs e)
        {
            // Mono disables the whole form while a message box is up; that must not end debug mode.
            if (!tsbDebug.Enabled && this.Enabled)
                tsbDebug.Checked = false;
        }

        string debugTitle = "", showTime;
        /// <summary>
        /// Adds or removes the bracketed debug suffix on the title and switches commctl into or out
        /// of debug mode. New and Open stay disabled for the whole session.
        /// </summary>
        void showDebugMode(bool toShow)
        {
            string debugString = "[" + LangTools.GetString("sDebugMode") + "]";
            if (toShow)  //如果要進除錯模式
            {
                // The suffix check keeps repeated calls from appending the marker twice.
                if (!this.Text.EndsWith(debugString))
                {
                    this.Text += debugString;
                }

                // The text is marked compiled and recompiled with compileDDC(false) before commctl
                // enters debug mode. Setting initDebugMode makes the next timer tick redraw the
                // break marker.
                makeThisNoChanged();    //設定為已編譯狀態
                compileDDC(false);  //編譯
                initDebugMode = true;
                commctl.intoDebugMode();

                clearBreakMarker();
            }
            else                     //如果要出除錯模式
            {
                if (this.Text.EndsWith(debugString))
                {
                    this.Text = this.Text.Substring(0, this.Text.Length - debugString.Length);
                }

                // Leaving debug mode removes every bookmark, so breakpoints do not carry over to
                // the next session.
                textEditorControl1.Document.BookmarkManager.Clear();
                commctl.exitDebugMode();
                // The communication link is stopped only when the commctl window is not visible.
                if (!commctl.Visible) commctl.Stop();
            }

            tsbNew.Enabled = !toShow;
            tsbOpen.Enabled = !toShow;
            tsmiNew.Enabled = !toShow;
            tsmiOpen.Enabled = !toShow;
        }

        /// <summary>
        /// The document becomes read-only and polling starts as soon as the button is checked,
        /// before the first-time confirmation.
        /// </summary>
        void tsbDebug_CheckedChanged(object sender, EventArgs e)
        {
            textEditorControl1.Document.ReadOnly = tsbDebug.Checked;
            timerDebug.Enabled = tsbDebug.Checked;
            if (tsbDebug.Checked && FirstIntoDebugMode)  //如果要進除錯模式
            {
                // The first entry asks for confirmation once. Answering No sets Checked to false,
                // which raises this handler again so the nested call leaves debug mode; this call
                // then repeats the same steps with Checked false.
                if (MessageBox.Show(LangTools.GetString("sSureUDebugMode"), LangTools.GetString("sDebugMode"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    tsbDebug.Checked = false;
                }
                else FirstIntoDebugMode = false;
            }

            // The icon bar holds the bookmarks that tsbNext_Click uses as breakpoints, so it is
            // shown only while debugging.
            textEditorControl1.IsIconBarVisible = tsbDebug.Checked;
            tspDebug.Visible = tsbDebug.Checked;
            tslValue.Visible = false;
            tsbSubRoutine.Enabled = !tsbDebug.Checked;
            tsbInsertFunction.Enabled = !tsbDebug.Checked;
            tsbInsertParameter.Enabled = !tsbDebug.Checked;
            tsbUndo.Enabled = !tsbDebug.Checked;
            tsbRedo.Enabled = !tsbDebug.Checked;

            showDebugMode(tsbDebug.Checked);

            clearBreakMarker(); //清除停止點標記
        }

        //次常式
        void tsbSubRoutine_Click(object sender, EventArgs e)
        {
            SubroutineForm form = new SubroutineForm(preSubRoutineSel);
            DialogResult DR = form.ShowDialog();
            if (form.InsertString != "")
            {
                // Yes inserts the snippet at the caret, starting on a new line when the caret's
                // line already has text. OK replaces the whole document, but only if
                // checkSaveOrCancel is not cancelled.
                if (DR == DialogResult.Yes)
                {
                    TextArea ta = textEditorControl1.ActiveTextAreaControl.TextArea;
                    string insert = form.InsertString;
                    if (!TextUtilities.IsEmptyLine(ta.Document, ta.Caret.Line))
                        insert = "\n" + insert;
                    textEditorControl1.Document.Insert(ta.Caret.Offset, insert);
                    textEditorControl1.Refresh();
                }
                else if (DR == DialogResult.OK && !checkSaveOrCancel())
                {
                    textEditorControl1.Document.Replace(0, textEditorControl1.Document.TextLength, form.InsertString);
                    textEditorControl1.Refresh();
                    textEditorControl1.ActiveTextAreaControl.ScrollTo(0);
                }
            }
            preSubRoutineSel = form.SubRoutineSel;
        }

        /// <summary>
        /// Only the first stop or step of a session asks for confirmation. After a Yes, firstPause
        /// stays false and later calls return true at once. A No returns false and leaves the flag
        /// set, so the next attempt asks again.
        /// </summary>
        bool checkFirstPause()
        {
            if (!firstPause) return true;

            if (MessageBox.Show(LangTools.GetString("sSureUStopDDC"),LangTools.GetString("sSTopDDC"),MessageBoxButtons.YesNo,MessageBoxIcon.Question)== DialogResult.Yes)
            {
                firstPause = false;
                return true;
            }
            return false;
        }

        void tsbPause_Click(object sender, EventArgs e)
        {
            if (checkFirstPause())
            {
                // initDebugMode makes the next timer tick redraw the break marker even if the run
                // index has not changed.
                commctl.ChangeDDC(toDo.StopDDC);
                initDebugMode = true;
            }
        }
        //清除停止標記
        void clearBreakMarker()
        {
            // Removes every marker, leaves one white one-character block at offset 0, and
            // repaints.
            textEditorControl1.Document.MarkerStrategy.RemoveAllMarker();
            TextMarker tm = new TextMarker(0,1, TextMarkerType.SolidBlock, Color.White);
            textEditorControl1.Document.MarkerStrategy.AddMarker(tm);
            textEditorControl1.Refresh();
        }

        void tsbPlay_Click(object sender, EventArgs e)
        {
            commctl.ChangeDDC(toDo.RunDDC);
            clearBreakMarker();                 //清除停止點標記
        }

        void tsbNext_Click(object sender, EventArgs e)
        {
            // && binds tighter than ||, so a controller that is ready and already paused steps
            // without a question. Otherwise checkFirstPause must agree first.
            if (commctl.systemRegisterReady && commctl.isDDC_Pause || checkFirstPause())
            {
                int breakLine = BreakLine;
                if (breakLine == 65535) breakLine = 0;

                Bookmark bm = textEditorControl1.Document.BookmarkManager.GetNextMark(BreakLine);
                if (bm != null && bm.LineNumber != breakLine)
                {
                    int toRun = 11;
                    int max = bm.LineNumber;
                    for (int i = 0; i < max; i++)
                    {
                        if (functions[i] != null)
                            toRun += functions[i].CodeSize;
                    }

                    commctl.BreakDDC((UInt16)toRun);
                }
                else commctl.ChangeDDC(toDo.StepDDC);
            }
        }

        void tsmiCommPort_Click(object sender, EventArgs e)
        {
            tcbRetest_Click(null, null);
            tcbCommList.Focus();
        }

        void tsmiAddress_Click(object sender, EventArgs e)
        {
            tsnAddr.Focus();
        }
        /// <summary>
        /// 在指定行數設立停止點(開始執行時會停在這段程式)
        /// </summary>
        /// <param name="RunIndex"></param>
        void markBreakAt(int RunIndex)
        {
            // Run index 11 is the first address after the reserved jump code, which is also where
            // the summing in tsbNext_Click starts.
            int toRun = 11;							//預留為跳躍程式

            if (functions != null && functions.Count > 0)
            {
                // An index of exactly 11 is the program start. The first two characters are marked
                // magenta and BreakLine is set to 0.
                if (RunIndex == toRun)
                {
                    TextMarker tm = new TextMarker(0, 2, TextMarkerType.SolidBlock, Color.Magenta);
                    textEditorControl1.Document.MarkerStrategy.AddMarker(tm);
                    BreakLine = 0;
                    textEditorControl1.ActiveTextAreaControl.ScrollTo(0);
                }
                else
                {
                    BreakLine=65535;
                    for (int i = 0; i < functions.Count; i++)
                    {
                        if (functions[i] != null)
                        {
                            toRun += functions[i].CodeSize;
                            if (RunIndex == toRun)						//標記停止點的顏色
                            {
                                // Line i of the document is matched to functions[i]. The whole
                                // line is painted red and scrolled into view.
                                LineSegment line = textEditorControl1.Document.LineSegmentCollection[i];
                                TextMarker tm = new TextMarker(line.Offset, line.Length, TextMarkerType.SolidBlock, Color.Red);
                                textEditorControl1.Document.MarkerStrategy.AddMarker(tm);
                                BreakLine = i;
                                textEditorControl1.ActiveTextAreaControl.ScrollTo(i);
                                break;
                            }
                        }
                    }
                }
                // The request to redraw is cleared only when functions has entries. With an empty
                // list, each tick keeps calling markBreakAt.
                initDebugMode = false;
            }
        }

        void timerDebug_Tick(object sender, EventArgs e)
        {
            // Play shows only while the controller is paused, and Pause shows in every other
            // state. All three controls are enabled only once the system registers are ready.
            tsbPlay.Visible = (commctl.systemRegisterReady && commctl.isDDC_Pause);
            tsbPause.Visible = !tsbPlay.Visible;

            tsbPlay.Enabled = commctl.systemRegisterReady;
            tsbPause.Enabled = tsbPlay.Enabled;
            tsbNext.Enabled = tsbPlay.Enabled;

            if (commctl.systemRegisterReady)
            {
                // Markers are rebuilt only after a pause, stop or debug entry set initDebugMode,
                // or after commctl reports a new run index, so steady polling does not repaint the
                // editor.
                if (initDebugMode || commctl.RunIndexChanged)
                {
                    textEditorControl1.Document.MarkerStrategy.RemoveAllMarker();
                    markBreakAt(commctl.RunIndex);
                    textEditorControl1.Refresh();
                }
            }
            if (tslValue.Visible)
            {
                // While the value label is visible, each tick polls the watched coil or register
                // text and assigns it only when it has changed.
                string value = commctl.getDebugCoilRegValue();
                if (value != tslValue.Text)
                    tslValue.Text = value;
            }
        }

        void tsbKey_Click(object sender, EventArgs e)
        {
            // A Yes answer stores the new password both on the form and in commctl. The dialog is
            // disposed whatever the answer.
            InputPassword passwordForm = new InputPassword(password, true);
            if (passwordForm.ShowDialog() == DialogResult.Yes)
            {
                password = passwordForm.Password;
                commctl.Password = this.password;
            }
            passwordForm.Dispose();
        }

        #region 搜尋對話框的Focus

        //將選單都Disable(因為DropDown會吃掉事件)
        void tstbSearch_Enter(object sender, EventArgs e)
        {
            tsmiCut.Enabled = false;
            tsmiCopy.Enabled = false;
            tsmiPaste.Enabled = false;
            tsmiDelete.Enabled = false;
            tsmiIndent.Enabled = false;
        }

        void tstbSearch_Leave(object sender, EventArgs e)
        {
            // Leave re-enables all five items, whatever their state was before the search box took
            // focus.
            tsmiCut.Enabled = true;
            tsmiCopy.Enabled = true;
            tsmiPaste.Enabled = true;
            tsmiDelete.Enabled = true;
            tsmiIndent.Enabled = true;
        }

        void tstbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the Find button.
            if (e.KeyCode == Keys.Return)
            {
                tsbFind_Click(null, null);
            }
        }

        #endregion

        //LicenseCode產生器
        void tsmiLicenseCodeGenerator_Click(object sender, EventArgs e)
        {
            // keyComm is kept between clicks. The first click opens KeyGenerator. Later clicks
            // ask: Yes reuses the stored port, No closes it and picks a new one, Cancel does
            // nothing. goon becomes false when the generator dialog is not confirmed, and then
            // nothing is sent.
            bool goon = true;
            if (keyComm == null)
            {
                KeyGenerator kg = new KeyGenerator();
                DialogResult DR = kg.ShowDialog();
                if (DR == DialogResult.OK)
                {
                    keyComm = kg.keyComm;
                }
                else
                    goon = false;
            }
            else
            {
                DialogResult Result = MessageBox.Show(LangTools.GetString("sSendKeyByGenertor"), LangTools.GetString("sLicenseCodeGenerator"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (Result == DialogResult.Cancel)
                    return;
                if (Result == DialogResult.No)
                {
                    keyComm.ClosePort();
                    KeyGenerator kg = new KeyGenerator();
                    DialogResult DR = kg.ShowDialog();
                    if (DR == DialogResult.OK)
                    {
                        keyComm = kg.keyComm;
                    }
                    else
                        goon = false;
                }
            }
            if (goon)
            {
                commctl.SendWriteLicenseCode(keyComm);
            }
        }

        //儲存UniqueId
        void tsmiSaveUniqueId_Click(object sender, EventArgs e)
        {
            // saveUniqueIdFileName is shared with the license export below. Once it is set, Yes
            // reuses it, No asks for a new path, and Cancel aborts. Closing the file dialog
            // without OK also aborts, and nothing is sent.
            bool getDlgResult = true;
            if (saveUniqueIdFileName != "")
            {
                DialogResult Result = MessageBox.Show(LangTools.GetString("sSaveUniqueIdToFile") + saveUniqueIdFileName + "?", LangTools.GetString("sSaveUniqueId"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (Result == DialogResult.Cancel)
                    return;
                else if (Result == DialogResult.Yes)
                    getDlgResult = false;
            }
            if (getDlgResult)
            {
                if (saveUinIdDialog.ShowDialog() == DialogResult.OK)
                {
                    saveUniqueIdFileName = saveUinIdDialog.FileName;
                }
                else
                    return;
            }
            commctl.SendReadUniqueId(saveUniqueIdFileName);
        }

        //匯出LicenseCode檔案(讀)
        void tsmiExportLicenseCode_Click(object sender, EventArgs e)
        {
            // Follows the same path choice as the unique-ID save, and writes to the same
            // saveUniqueIdFileName.
            bool getDlgResult = true;
            if (saveUniqueIdFileName != "")
            {
                DialogResult Result = MessageBox.Show(LangTools.GetString("sInportLicenseCodeToFile") + saveUniqueIdFileName + "?", LangTools.GetString("sInportLicenseCode"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (Result == DialogResult.Cancel)
                    return;
                else if (Result == DialogResult.Yes)
                    getDlgResult = false;
            }
            if (getDlgResult)
            {
                if (saveUinIdDialog.ShowDialog() == DialogResult.OK)
                {
                    saveUniqueIdFileName = saveUinIdDialog.FileName;
                }
                else
                    return;
            }
            commctl.SendReadLicenseCode(saveUniqueIdFileName);
        }


        //匯入LicenseCode檔案
        void tsmiSendLicenseCode_Click(object sender, EventArgs e)
        {
            if (openLicenseDialog.ShowDialog() == DialogResult.OK)
            {
                // A non-null LicenseMessage means the file could not be read. The message is shown
                // and nothing is sent.
                LicenseCodeClass lc = new LicenseCodeClass(openLicenseDialog.FileName);
                if (lc.LicenseMessage != null)
                {
                    MessageBox.Show(LangTools.GetString("sReadFailure") + " : " + lc.LicenseMessage);
                }
                else
                    commctl.SendWriteLicenseCode(lc);
            }
        }

        //關於通訊埠
        void tsmiAboutComm_Click(object sender, EventArgs e)
        {
            // Each help handler opens a modal help window for a topic named by a localized string
            // key.
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutComm"));
            helpForm.ShowDialog();
        }

        //關於DDC Editor
        void tsmiAboutThis_Click(object sender, EventArgs e)
        {
            defined.showAbout();
        }

        //功能選單
        void tsmiMenu_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm("");
            helpForm.ShowDialog();
        }

        //關於功能圖塊
        void tsmiAboutFunction_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutFunction"));
            helpForm.ShowDialog();
        }
        //關於參數圖塊
        void tsmiAboutParameter_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutParameter"));
            helpForm.ShowDialog();
        }
        //DDC程式
        void tsmiAboutDDC_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutDDC"));
            helpForm.ShowDialog();
        }
        //除錯模式
        void tsmiAboutDebugMode_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutDebugMode"));
            helpForm.ShowDialog();
        }
        //關於License
        void tsmiAboutLicense_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutLicense"));
            helpForm.ShowDialog();
        }

        //關於韌體
        void tsmiAboutFirmware_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutFirmware"));
            helpForm.ShowDialog();
        }
        //關於次常式
        void tsmiAboutSubroutine_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutSubroutine"));
            helpForm.ShowDialog();
        }

        //關於Editor
        void tsmiAboutDDC1_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpAboutDDCEditor"));
            helpForm.ShowDialog();
        }
        //顯示參數欄
        void tsmiShowParameter_Click(object sender, EventArgs e)
        {
            tsbShowParameter.Checked = true;
        }


        //編輯區
        void tsmiAboutEditor_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpEditorArea"));
            helpForm.ShowDialog();
        }

        //通訊格式
        void tcbCommFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the combo box text, not its index, to commctl.
            commctl.setCommFormat(tcbCommFormat.Text);
        }

        void SetLoaderComm_Click(object sender, EventArgs e)
        {
            // The sender must be a ToolStripMenuItem, whose text names the loader setting.
            // Selecting format 0 first may raise tcbCommFormat_SelectedIndexChanged, which sets
            // the format before setLoaderComm runs.
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            tcbCommFormat.SelectedIndex = 0;
            commctl.setLoaderComm(item.Text);
        }

        //關於通訊格式
        void tsmiAboutCommFormat_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpCommFormat"));
            helpForm.ShowDialog();
        }
        //關於參數視窗
        void tsmiAboutCommParameter_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpParameterWindows"));
            helpForm.ShowDialog();
        }

        void tsmiGetLoaderComm_Click(object sender, EventArgs e)
        {
            // Format 0 is selected before the loader request, as in SetLoaderComm_Click.
            tcbCommFormat.SelectedIndex = 0;
            commctl.getLoaderComm();
        }

        //更新韌體
        void UpgradeLoaderFirmware()
        {
            // Communication is stopped before the dialog opens, so it stays stopped even if the
            // user cancels or the file fails to load.
            commctl.Stop();
            if (openFirmwareDialog.ShowDialog() == DialogResult.OK)
            {
                Firmware fw = new Firmware(openFirmwareDialog.FileName);
                // fw.Ok false means the file could not be read, and nothing is sent.
                if (!fw.Ok)
                {
                    MessageBox.Show(LangTools.GetString("sReadFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                commctl.SendFirmware(fw);
            }
        }

        void tsmiUpgradeFirmware_Click(object sender, EventArgs e)
        {
            tcbCommFormat.SelectedIndex = 0;
            UpgradeLoaderFirmware();
        }

        //以新內容取代編輯區(可復原)
        void replaceEditor(string Text)
        {
            // Empty text clears the document and its undo history, so this case cannot be undone.
            if (Text == "")
            {
                textEditorControl1.Document.TextContent = string.Empty;
                textEditorControl1.Document.UndoStack.ClearAll();
                textEditorControl1.Refresh();
                return;
            }
            // Other text is pasted over a full selection through the editor's clipboard handler,
            // so the replacement can be undone. The previous clipboard text is put back only if
            // there was some, and any non-text clipboard content is lost.
            string oldClipboard = Clipboard.GetText();
            Clipboard.SetText(Text);
            textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.SelectAll(textEditorControl1, null);
            textEditorControl1.ActiveTextAreaControl.TextArea.ClipboardHandler.Paste(textEditorControl1, null);
            if (oldClipboard != null && oldClipboard != "")
                Clipboard.SetText(oldClipboard);
        }

        //縮排
        void tsbIndent_Click(object sender, EventArgs e)
        {
            // DDC_Indent reads the editor and produces the re-indented text, which then replaces
            // the document so that the change can be undone.
            DDC_Indent indent = new DDC_Indent(textEditorControl1);
            replaceEditor(indent.Text);
        }

        void commForm_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the parameter button's checked state in step with the parameter window's
            // visibility.
            tsbShowParameter.Checked = commForm.Visible;
        }

        //顯示編譯訊息
        void tsbShowBuildBug_CheckStateChanged(object sender, EventArgs e)
        {
            // Hiding stores the splitter position in Tag and moves the splitter to the full width.
            // Showing restores the stored value, or 70% of the width the first time; 1000 pixels
            // gives 700.
            if (!tsbShowBuildBug.Checked)
            {
                tsbShowBuildBug.Tag = splitContainer1.SplitterDistance;
                splitContainer1.SplitterDistance = splitContainer1.Width;
            }
            else if (tsbShowBuildBug.Tag is int)
                splitContainer1.SplitterDistance = (int)tsbShowBuildBug.Tag;
            else
                splitContainer1.SplitterDistance = (int)(splitContainer1.Width * 0.7);
        }

        void richTextBox1_TextChanged(object sender, EventArgs e)
        {
            // Any new build message reopens the message panel.
            if (!tsbShowBuildBug.Checked)
                tsbShowBuildBug.Checked = true;
        }

        void showProjectControl()
        {
            // Falls back to 20% of the width when no position has been stored; 1000 pixels gives
            // 200.
            if (tsbShowProject.Tag is int)
                splitContainer2.SplitterDistance = (int)tsbShowProject.Tag;
            else
                splitContainer2.SplitterDistance = (int)(splitContainer2.Width * 0.2);
        }

        //顯示專案視窗
        void tsbShowProject_CheckStateChanged(object sender, EventArgs e)
        {
            if (!tsbShowProject.Checked)
            {
                // The position is stored and the panel collapsed only when it is wider than 50
                // pixels. Otherwise the splitter stays where it is.
                if (splitContainer2.SplitterDistance > 50)
                {
                    tsbShowProject.Tag = splitContainer2.SplitterDistance;
                    splitContainer2.SplitterDistance = 1;
                }
            }
            else if (projectControl1.Loaded)
            {
                showProjectControl();
            }
            else
            {
                // toOpen below -1 creates a new project, -1 opens one from disk, and a value from
                // 0 up picks that recent-project menu item. Out-of-range values do nothing. The
                // form is disposed only when the dialog returns OK.
                BralaNex.Project.OpenProjectForm form = new BralaNex.Project.OpenProjectForm(oldProjectToolStripMenuItem.DropDownItems);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.toOpen < -1)
                        tsmiNewProject_Click(null, null);
                    else if (form.toOpen == -1)
                        tsmiOpenProject_Click(null, null);
                    else if (form.toOpen < oldProjectToolStripMenuItem.DropDownItems.Count)
                        rpnTSMProject_Click(oldProjectToolStripMenuItem.DropDownItems[form.toOpen], null);
                    form.Dispose();
                }
                // If no project loaded, unchecking raises this handler again to run the hide
                // branch.
                if (!projectControl1.Loaded)
                    tsbShowProject.Checked = false;
                else
                    showProjectControl();
            }

            // While the project panel is shown, projects can be added and the single-file New,
            // Open, Save and Save As buttons are hidden.
            tsmiAddProject.Enabled = tsbShowProject.Checked;
            tsbNew.Visible = !tsbShowProject.Checked;
            tsbOpen.Visible = !tsbShowProject.Checked;
            tsbSave.Visible = !tsbShowProject.Checked;
            tsbSaveAs.Visible = !tsbShowProject.Checked;
            tssFile.Visible = !tsbShowProject.Checked;
        }

        //新增專案
        void tsmiNewProject_Click(object sender, EventArgs e)
        {
            // The project menu items are enabled only when NewProject reports success.
            if (projectControl1.NewProject())
            {
                tsbShowProject.Checked = true;
                tsmiSaveProject.Enabled = true;
                tsmiRemoveProject.Enabled = true;
                tsmiSaveAllProject.Enabled = true;
            }
        }

        //開啟專案
        void tsmiOpenProject_Click(object sender, EventArgs e)
        {
            // A successful open also reloads the settings, like the project saves below.
            if (projectControl1.OpenProject())
            {
                tsbShowProject.Checked = true;
                tsmiSaveProject.Enabled = true;
                tsmiSaveAllProject.Enabled = true;
                tsmiRemoveProject.Enabled = true;
                loadSystemXml();
            }
        }

        //儲存專案
        void tsmiSaveProject_Click(object sender, EventArgs e)
        {
            if (projectControl1.SaveProject())
                loadSystemXml();
        }

        //加入專案
        void tsmiAddProject_Click(object sender, EventArgs e)
        {
            // Adds the current editor text to the loaded project under FileName. Nothing happens
            // when no project is loaded.
            if (projectControl1.Loaded)
                projectControl1.AddProjectDDC(FileName, textEditorControl1.Text);
        }

        void tsmiShowProject_Click(object sender, EventArgs e)
        {
            tsbShowProject.Checked = true;
        }

        void projectControl1_projectEvent(object sender, EventArgs e)
        {
            if (sender is BralaNex.Project.ProjectControlClass)
            {
                BralaNex.Project.ProjectControlClass pc = (BralaNex.Project.ProjectControlClass)sender;
                // loadText replaces the editor with the project text only if checkSaveOrCancel is
                // not cancelled. hideMe closes the project panel through its checked state.
                switch (pc.command)
                {
                    case BralaNex.Project.ProjectCommand.loadText:
                        if (!checkSaveOrCancel())
                        {
                            replaceEditor(pc.text);
                            setTitle(pc.name);
                            // A plain Save then asks for a new file name instead of overwriting
                            // the last standalone file.
                            FileName = "";
                        }
                        break;
                    case BralaNex.Project.ProjectCommand.hideMe:
                        tsbShowProject.Checked = false;
                        break;
                }
            }
        }

        //移除專案
        void tsmiRemoveProject_Click(object sender, EventArgs e)
        {
            projectControl1.RemoveProject();
        }

        //儲存全部專案
        void tsmiSaveAllProject_Click(object sender, EventArgs e)
        {
            if (projectControl1.SaveAllProject())
                loadSystemXml();
        }

        void tsbShowProject_Click(object sender, EventArgs e)
        {
        }

        void 開啟除錯視窗ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the build-message panel by checking its toggle, which runs
            // tsbShowBuildBug_CheckStateChanged.
            tsbShowBuildBug.Checked = true;
        }

        //關於專案模式
        void tsmiAboutProjectMode_Click(object sender, EventArgs e)
        {
            PrivovoHelp.HelpForm helpForm = new PrivovoHelp.HelpForm(LangTools.GetString("hlpProjectWindows"));
            helpForm.ShowDialog();
        }
    }
}
