/*
 * Handles the main form's events for choosing the controller mode, the GUI language and the
 * connection target, plus a few related tools. The mode combo box writes the shared
 * DDC_Const.DDCHighlighting value. That value then drives the editor's syntax highlighting, the
 * window title, the default name and which toolbar items are shown, and Virtual DDC mode offers to
 * launch the virtual controller. The communication handlers read mode flags from commctl to show
 * or hide controls, and the IP prompt sends its input to one of three commctl calls. Other
 * handlers save or send compiled binaries, edit a URL comment in the source, react to status-label
 * text and hide toolbar buttons as the window narrows.
 */
using BralaNex.BacnetIO;
using BralaNex.Comm;
using BralaNex.DDC;
using BralaNex.DownloadAddress;
using BralaNex.IO;
using BralaNex.Listen.BACnet;
using BralaNex.Project;
using BralaNex.Utility;
using Language;
using PrivovoHelp;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Web;

namespace BralaNex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Maps the combo index to a mode: 0 gives DDC8, 1 gives DDC32, and 2 or more gives
        /// Virtual_DDC, so the item order in tscbMode must match these branches.
        /// </summary>
        void tscbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Captures the previous mode's display text, such as "Virtual DDC" from Virtual_DDC,
            // before it changes, so the title update below can find and replace it.
            string oldMode = DDC_Const.DDCHighlighting.ToString().Replace('_', ' ');
            if (tscbMode.SelectedIndex > 1)
            {
                DDC_Const.DDCHighlighting = DDC_Mode.Virtual_DDC;
            }
            else if (tscbMode.SelectedIndex > 0)
            {
                DDC_Const.DDCHighlighting = DDC_Mode.DDC32;
            }
            else
            {
                DDC_Const.DDCHighlighting = DDC_Mode.DDC8;
            }
            // The highlighting definition is looked up by the enum name itself, so each DDC_Mode
            // member needs a syntax definition with the same name.
            this.textEditorControl1.SetHighlighting(DDC_Const.DDCHighlighting.ToString());
            // isGARBETRO builds use a fixed default name. Other builds include the current mode in
            // it.
            if (Utility.defined.isGARBETRO)
                defaultName = "XProTool-M";
            else
                defaultName = "PRIVOVO " + DDC_Const.DDCHighlighting.ToString().Replace('_', ' ');
            // Replaces only the old mode text inside the existing title. If the title does not
            // contain that text, it stays unchanged.
            this.Text = this.Text.Replace(oldMode, DDC_Const.DDCHighlighting.ToString().Replace('_', ' '));
            if (tscbMode.SelectedIndex == 0)
            {
                tscbMode.BackColor = Color.AliceBlue;
            }
            else
            {
                tscbMode.BackColor = Color.LavenderBlush;
            }
            // Runs the retest handler with null arguments whenever a communication controller
            // exists, then turns debug mode off so no debug session spans a mode switch.
            if (commctl != null)
            {
                tcbRetest_Click(null, null);
                commctl.EnableDebugMode = false;
            }
            // Only DDC8 mode shows the BACnet button. NTC, RF, the port list, Tools and Comm are
            // hidden in virtual mode, where only the Virtual DDC button appears.
            tsbBACnet.Visible = (DDC_Const.DDCHighlighting == DDC_Mode.DDC8);
            tsbNTC.Visible = !isVirtualDDC;
            tsbRF.Visible = !isVirtualDDC;  
            tcbCommList.Visible = !isVirtualDDC;
            tsmiTools.Visible = !isVirtualDDC;
            tsbVirtualDDC.Visible = isVirtualDDC;
            tsmiComm.Visible = !isVirtualDDC;
            // Passing true only offers a launch, and only when the virtual controller is not
            // already running.
            if (isVirtualDDC )
            {
                LaunchVirtualddc(true);
            }
        }


        void tsbNTC_Click(object sender, EventArgs e)
        {
            ntcForm.ShowDialog();
        }

        void tsmiAboutNTC_Click(object sender, EventArgs e)
        {
              HelpForm txtForm = new HelpForm(LangTools.GetString("hlpAboutNTC"));
            txtForm.ShowDialog();
        }
        /// <summary>
        /// 改變Gui顯示語系
        /// </summary>
        void changeLang(string langCode)
        {
            // Sets the language before loadLang so that the reload picks up strings in the new
            // language.
            LangTools.LanguageType = langCode;
            loadLang();
            // Disables the menu item of the language now in use, so choosing it again does
            // nothing.
            tsmiZhTW.Enabled = (langCode != "zh-TW");
            tsmiZhCN.Enabled = (langCode != "zh-CN");
            // English is offered only in isGARBETRO builds.
            englishToolStripMenuItem.Enabled = (langCode != "en-US")&&Utility.defined.isGARBETRO;

        }
        /// <summary>
        /// 執行改變Gui顯示語系
        /// </summary>
        void ConfirmChangeLanguage(string ToLang, string langCode)
        {
            // The language changes only after the user answers Yes; No leaves everything as it
            // was.
            if (MessageBox.Show(LangTools.GetString("sRUChangLanguage", ToLang),
                                LangTools.GetString("sModify"),
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                changeLang(langCode);
            }

        }
        /// <summary>
        /// 繁體中文
        /// </summary>
        void tsmiZhTW_Click(object sender, EventArgs e)
        {

            ConfirmChangeLanguage(tsmiZhTW.Text, "zh-TW");
        }
        /// <summary>
        /// 簡體中文
        /// </summary>
        void tsmiZhCN_Click(object sender, EventArgs e)
        {
            ConfirmChangeLanguage(tsmiZhCN.Text, "zh-CN");
        }

        void tsmiQA_Click(object sender, EventArgs e)
        {
            HelpForm txtForm = new HelpForm("Q & A");
            txtForm.ShowDialog();
        }
        void tsbRF_Click(object sender, EventArgs e)
        {
            rfForm.ShowDialog();
        }

        void tsmiAboutRf_Click(object sender, EventArgs e)
        {
            HelpForm txtForm = new HelpForm(LangTools.GetString("hlpAboutRF"));
            txtForm.ShowDialog();
        }
        /// <summary>
        /// Shows or hides connection controls according to commctl's mode flags. The RTU format
        /// box, the slave or gateway address box and the gateway or IP controls each appear only in
        /// the matching modes.
        /// </summary>
        void tcbCommList_SelectedIndexChanged(object sender, EventArgs e)
        {
            tcbCommList.Visible = !commctl.isVirtualDDCMode;
            tcbCommFormat.Visible = commctl.isRtuMode;
            tsnAddr.Visible =  commctl.isSlaveMode || commctl.isGatewayMode ;
            tscbDDC32e.Visible = commctl.isGatewayMode || commctl.isDDC32eMode|| commctl.isVirtualDDCMode;
            tcbWeb.Visible = false;
            // The translator and gateway-state buttons share visibility: shown in DDC32e mode, or
            // always in isGARBETRO builds.
            tsbTranslator.Visible = commctl.isDDC32eMode || Utility.defined.isGARBETRO;
            tsbGatewayState.Visible = tsbTranslator.Visible;
            tsbKeyInIP.Visible = commctl.isGatewayMode || commctl.isDDC32eMode|| commctl.isVirtualDDCMode;
            tsbSetUp.Visible = commctl.isGatewayMode || commctl.isDDC32eMode || commctl.isVirtualDDCMode;
            tsmiUpgradeFirmware.Enabled = !commctl.isGatewayMode && !commctl.isVirtualDDCMode;
            // Finds the serial port whose name equals the selected item and shows its format in
            // tcbCommFormat. If no port matches, the format box keeps its previous value.
            if (tcbCommList.SelectedItem != null && serialPorts != null)
            {
                for (int i = 0; i < serialPorts.Count; ++i)
                {
                    if (serialPorts[i].PortName == (string)tcbCommList.SelectedItem)
                    {
                        tcbCommFormat.SelectedItem = serialPortFormat(serialPorts[i]);
                    }
                }

            }
            // A DDC32e connection while the editor is in DDC8 mode prompts a switch. Answering Yes
            // selects "DDC32" in the mode box, which in turn runs tscbMode_SelectedIndexChanged.
            if (commctl.isDDC32eMode &&
                 DDC_Const.DDCHighlighting == DDC_Mode.DDC8)
            {
                if (MessageBox.Show(LangTools.GetString("sChangeToDDC32Mode"),
                                     LangTools.GetString("sMessage"),
                                     MessageBoxButtons.YesNo,
                                     MessageBoxIcon.Question) == DialogResult.Yes)
                    tscbMode.SelectedItem = "DDC32";
            }
            if (commctl != null)
            {
                commctl.EnableDebugMode = false;
            }
        }

        void tsbFindDDC32e_Click(object sender, EventArgs e)
        {
            this.commctl.doFindDDC32e();
        }

        void tsbTranslator_Click(object sender, EventArgs e)
        {
            Gateway.FormModbusMaster modbusMaster = 
                   new Gateway.FormModbusMaster(commctl);
            modbusMaster.ShowDialog();

        }

        bool ValidIp(string sIP)
        {
            String[] parsedIP = sIP.Split(new char[] { '.' });
            if (parsedIP.Length != 4)
            {
                return false;
            }
            byte result;
            foreach (String digit in parsedIP)
            {
                if (digit.Length < 1 || digit.Length > 3)
                {
                    return false;
                }
                if (byte.TryParse(digit, out result) == false)
                {
                    return false;
                }
            }
            return true;
        }

        void tsbKeyInIP_Click(object sender, EventArgs e)
        {
            string ipString = "";
            // The last IP that worked is kept in the button's Tag. An invalid stored value falls
            // back to the fixed default below.
            if (tsbKeyInIP.Tag is string)
            {
                ipString = (string)tsbKeyInIP.Tag;
                if (!ValidIp(ipString))
                {
                    ipString = "";
                }
            }
            if (ipString == "")
            {
                ipString = "192.168.1.110";
            }
            InputFrom inputIPBox = new InputFrom(LangTools.GetString("sKeyInIP"),
                LangTools.GetString("sInPutIPAddress"), ipString);
            if (inputIPBox.ShowDialog() == DialogResult.OK)
            {
                // A blank or whitespace-only entry is ignored, even when the dialog returns OK.
                if (!inputIPBox.InputString.Trim().Equals(string.Empty))
                {
                    ipString = inputIPBox.InputString.Trim();
                    // A valid IP starts a search at that address and is remembered for the next
                    // prompt. Other input is not remembered.
                    if (ValidIp(ipString))
                    {
                        commctl.FindDDC32e(ipString);
                        tsbKeyInIP.Tag = ipString;
                    }
                    else if (ipString.StartsWith("#") && !commctl.isGatewayMode)
                    {
                        // Input starting with "#" outside gateway mode goes to VirtualDDC without
                        // the "#", so "#abc" passes "abc".
                        commctl.VirtualDDC(ipString.Substring(1));
                    }
                    else
                    {
                        // Any other text, such as a name that is not an IP, is passed unchanged to
                        // SelectDDC32e.
                        commctl.SelectDDC32e(ipString);
                    }
                }
            }
        }

        void tscbDDC32e_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tscbDDC32e.SelectedItem != null)
            {
                tscbDDC32e.ToolTipText = (string)tscbDDC32e.SelectedItem;
            }
        }

        /// <summary>
        /// The numeric address box is copied into commctl.Address on every change, with no extra
        /// range check here.
        /// </summary>
        void tsnAddr_ValueChanged(object sender, EventArgs e)
        {
            this.commctl.Address = tsnAddr.Value;
        }
        /// <summary>
        /// Points commctl's status output at this form's label whenever the form gains focus.
        /// </summary>
        void MainForm_Enter(object sender, EventArgs e)
        {
            if (commctl != null)
            {
                commctl.TSSLbl = this.parserThreadLabel;
            }

        }
        /// <summary>
        /// Opens the network setup dialog with the currently selected interface. The using block
        /// disposes the dialog however it closes.
        /// </summary>
        void tsbSetUp_Click(object sender, EventArgs e)
        {
            using (BralaNex.UcpClient.fmNTSetup fmSetup = 
                   new BralaNex.UcpClient.fmNTSetup(this.systemXml.SelectedInterface))
            {
                if (fmSetup.ShowDialog() == DialogResult.OK)
                {
                    // On OK, the choice is stored both in the system settings and in the global
                    // interface selection, so both stay in step.
                    this.systemXml.SelectedInterface = fmSetup.Interface;
                    Utility.myNetworkInterface.SelectInterface = this.systemXml.SelectedInterface;
                }
            }
        }

        /// <summary>
        /// Each toolbar button has its own width threshold, spaced 24 pixels apart, so buttons drop
        /// one by one as the form narrows. At width 1000, for example, tsbComp (996) is still shown
        /// and tsbCut (1020) is hidden.
        /// </summary>
        void MainForm_Resize(object sender, EventArgs e)
        {
            tsbInsertFunction.Visible = (this.Width >= 1140);
            tsbInsertParameter.Visible = (this.Width >= 1116);
            tsbSubRoutine.Visible = (this.Width >= 1092);
            tssFunction.Visible = tsbSubRoutine.Visible;
            tsbSelectAll.Visible = (this.Width >= 1068);
            tsbDelete.Visible = (this.Width >= 1044);
            tsbCut.Visible = (this.Width >= 1020);
            tsbComp.Visible = (this.Width >= 996);
            // NTC and RF add mode conditions to their widths, and RF also needs an isPRIVOVO
            // build, so these lines must keep in step with tscbMode_SelectedIndexChanged.
            tsbNTC.Visible = ((this.Width >= 972)&&(!isVirtualDDC));
            tsbRF.Visible = ((this.Width >= 948) && BralaNex.Utility.defined.isPRIVOVO && (!isVirtualDDC));
            // New, Save As and Open are hidden whenever the project view is checked, whatever the
            // width.
            tsbNew.Visible = (!tsbShowProject.Checked) && (this.Width >= 924);
            tsbSaveAs.Visible = (!tsbShowProject.Checked) && (this.Width >= 900);
            tsbOpen.Visible = (!tsbShowProject.Checked) && (this.Width >= 876);
            tsbIndent.Visible = (this.Width >= 852);
            tsbErase.Visible = (this.Width >= 828);
            tsbFind.Visible = (this.Width >= 804);
            tsbCopy.Visible = (this.Width >= 780);
            tsbPaste.Visible = (this.Width >= 756);
            tssCopy.Visible = tsbPaste.Visible;
            tsbKey.Visible = (this.Width >= 732);
            tsbBuild.Visible = (this.Width >= 708);
            tsbDownload.Visible = (this.Width >= 684);
            tsbUndo.Visible = (this.Width >= 660);
            tsbRedo.Visible = (this.Width >= 636);
            tssUndo.Visible = tsbRedo.Visible;
        }
        void tsbGatewayState_Click(object sender, EventArgs e)
        {
            using (gatewayStatusForm gatewaystatusform = new gatewayStatusForm(commctl))
            {
                gatewaystatusform.ShowDialog();
            }
        }

        void tsbBACnet_Click(object sender, EventArgs e)
        {
            bacnetForm.ShowDialog();
        }
        void englishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfirmChangeLanguage(englishToolStripMenuItem.Text, "en-US");
        }
        void tsmSaveBIN_Click(object sender, EventArgs e)
        {
            // DownloadDDC returns the bytes to write; a null result means no file dialog is shown
            // and nothing is saved.
            byte[] bContent = DownloadDDC(false, false);
            if (bContent != null)
            {
                if (this.saveDDCBIN.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // FileMode.Create overwrites an existing file. Any I/O error is caught
                        // below and shown as a message box.
                        using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(this.saveDDCBIN.FileName, System.IO.FileMode.Create)))
                        {
                            bw.Write(bContent);
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, LangTools.GetString("sError"),
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }
        /// <summary>
        /// Reads a saved binary, takes a password from its first four bytes and sends the whole
        /// buffer to the current device after the user confirms.
        /// </summary>
        void tsmSendBIN_Click(object sender, EventArgs e)
        {
            if (this.openDDCBIN.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    if (System.IO.File.Exists(this.openDDCBIN.FileName))
                    {
                        System.IO.FileInfo info = new System.IO.FileInfo(this.openDDCBIN.FileName);
                        // The buffer is sized from the file length, and the cast to int in the
                        // read limits it to int range.
                        byte[] bContent = new byte[info.Length];
                        using (System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.Open(this.openDDCBIN.FileName, System.IO.FileMode.Open)))
                        {
                            int iLength = br.Read(bContent, 0, (int)info.Length);
                            // Files of 4 bytes or fewer are ignored without any message.
                            if (iLength > 4)
                            {
                                UInt32 password = 0;  //無PW
                                int iPos = 0;
                                // The first four bytes form a big-endian value, so bytes 00 00 01
                                // 02 give 258 before the XOR with DDC_Const.passwordXor.
                                UInt32 verify = (uint)(bContent[iPos] << 24 |
                                   bContent[iPos + 1] << 16 |
                                   bContent[iPos + 2] << 8 |
                                   bContent[iPos + 3]);
                                verify ^= DDC_Const.passwordXor;
                                // Only a result from 1 to 99999999 counts as a password. Zero or
                                // anything larger leaves the password at 0.
                                if (verify != 0 && verify <= 99999999)
                                {
                                    password = verify;
                                }
                                // An empty device address stops the send with an error message,
                                // before any confirmation is asked.
                                String sAddr = current_DDC_Device;
                                if (sAddr == "")
                                {
                                    MessageBox.Show(LangTools.GetString("sEmptyDevice"),
                                                   LangTools.GetString("sError"),
                                                   MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    String sTitle = LangTools.GetStringWithoutShortcut("sSendToDDC");
                                    if (MessageBox.Show(LangTools.GetString("sSureUCompileAndSendAddr") + sAddr + " ?",
                                                   sTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                             DialogResult.Yes)
                                    {
                                        // The password and debug flag are set on commctl before
                                        // SendDDC, which receives the full file, header bytes
                                        // included. The label shows "Sending" only when SendDDC
                                        // returns true.
                                        commctl.Password = (int)password;
                                        commctl.EnableDebugMode = false;
                                        if (commctl.SendDDC(bContent, null, this.richTextBox1))
                                        {
                                            parserThreadLabel.Text = "Sending";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, LangTools.GetString("sError"),
                                       MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        void tsmLicenseNetWork_Click(object sender, EventArgs e)
        {
            commctl.SendWriteLicenseCode(new Listen.WebComm(parserThreadLabel));
        }
        /// <summary>
        /// With forLaunch true, the method only offers a launch when the app is not running. With
        /// false (the toolbar button), it offers to kill a running instance, or otherwise to launch
        /// one.
        /// </summary>
        void LaunchVirtualddc(bool forLaunch)
        {
            // With forLaunch true and the app already running, neither branch runs and nothing
            // happens.
            bool appExist = Utility.virtualddc.appExist;
            if (!forLaunch && appExist)
            {
                if (MessageBox.Show(LangTools.GetString("sKillVirtualDDC"),
                                    LangTools.GetString("sPleaseConfirm"),
                                     MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
               {   
                  Utility.virtualddc.Kill();
               }
            }
            else if (!appExist)
            {
                String confirmPrompt = LangTools.GetString("sLaunchVirtualDDC");
                ushort Port = Utility.virtualddc.Port;
                // The port is added to the prompt only when it differs from 502.
                if (Port != 502)
                {
                    confirmPrompt += "(Port:" + Port.ToString() + ")";
                }
                if (MessageBox.Show(confirmPrompt, LangTools.GetString("sPleaseConfirm"),
                                     MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                    // Launch returns an empty string on success and error text otherwise. On
                    // success a license notice follows.
                    String launchError = Utility.virtualddc.Launch();
                    if (launchError != "")
                    {
                        MessageBox.Show(launchError,LangTools.GetString("sError"),MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(LangTools.GetString("sVirtualDDCLicense"),LangTools.GetString("sMessage"),MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
            }
        }
        void tsbVirtualDDC_Click(object sender, EventArgs e)
        {
            LaunchVirtualddc(false);
        }

        /// <summary>
        /// Calls toFind up to 1000 times, stopping at the first true result. If no call succeeds,
        /// the loop just ends.
        /// </summary>
        void SelectText(string txt)
        {
            for (int i = 0; i < 1000; i++)
            {
                if (toFind(txt, false))
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Finds a URL kept in a source comment, lets the user edit it, then writes it back into
        /// the editor.
        /// </summary>
        void tcbWeb_Click(object sender, EventArgs e)
        {
            string webPage = "";
            int allLineNumber = this.textEditorControl1.Document.TotalNumberOfLines;
            // Only the inner loop stops at a match. The outer loop keeps scanning, so a later
            // line's URL replaces an earlier one's.
            for (int i = 0; i < allLineNumber; ++i)
            {
                List<TextWord> currentLine = this.textEditorControl1.Document.GetLineSegment(i).Words;
                if (currentLine != null)
                {
                    for (int j = 0; j < currentLine.Count; ++j)
                    {
                        if (!(currentLine[j] is TextWord.SpaceTextWord) &&
                            !(currentLine[j] is TextWord.TabTextWord) &&
                            currentLine[j].Color == DDC_Const.ColorComment &&
                             currentLine[j].Word.StartsWith("$http://"))
                        {
                            string web = currentLine[j].Word.Substring(1);
                            if (web.IndexOf("$") > 0)
                            {
                                webPage = web.Substring(0, web.IndexOf("$"));
                                break;
                            }
                        }
                    }
                }
            }
            using (Input inputBox = new Input(webPage, LangTools.GetString("sInputHttpUrl"), LangTools.GetString("sInputHttpUrl")))
            {
                if (inputBox.ShowDialog() == DialogResult.OK)
                {
                    string httpStr = inputBox.InputResult.Trim();
                    if (httpStr.StartsWith("http://"))
                    {
                        TextArea textArea = this.textEditorControl1.ActiveTextAreaControl.TextArea;
                        if (webPage != "")
                        {
                            // The caret goes to offset 0 and the selection is cleared before each
                            // search, so every search starts from the top of the document.
                            textArea.Caret.Position = textArea.Document.OffsetToPosition(0);
                            textArea.SelectionManager.ClearSelection();
                            SelectText(webPage);
                            toReplace(webPage, httpStr, false);
                            textArea.Caret.Position = textArea.Document.OffsetToPosition(0);
                            textArea.SelectionManager.ClearSelection();
                            SelectText(httpStr);
                        }
                        else
                        {
                            httpStr = "/*$" + httpStr + "$*/";
                            this.textEditorControl1.Document.Insert(0, httpStr + "\n");
                            textArea.Caret.Position = textArea.Document.OffsetToPosition(0);
                            textArea.SelectionManager.ClearSelection();
                            SelectText(httpStr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any status change first clears the label's link state and the target stored in its Tag.
        /// </summary>
        void parserThreadLabel_TextChanged(object sender, EventArgs e)
        {
            parserThreadLabel.IsLink = false;
            parserThreadLabel.Tag = null;
            // The match is case-insensitive but must be at an index above 0, so text that begins
            // with the phrase does not trigger a search.
            if (parserThreadLabel.Text.ToLower().
                 IndexOf("no Virtual DDC".ToLower()) > 0 
                 && !refoundVirtualddc)
            {
                // Searches the local broadcast address when a local IP is known, otherwise the
                // loopback address.
                String ip = "127.0.0.1";
                if (Utility.myNetworkInterface.MyIp != null)
                {
                    ip = Utility.myNetworkInterface.getLocalBroadcast().ToString();
                }
                commctl.FindDDC32e(ip);
                // The flag limits this automatic search to a single try, while the flag stays set.
                refoundVirtualddc = true;
            }
        }

        /// <summary>
        /// Starts the string held in the label's Tag as a process when the label is clicked. Start
        /// failures are caught and shown as an error message.
        /// </summary>
        void parserThreadLabel_Click(object sender, EventArgs e)
        {
            if ((parserThreadLabel.Tag != null) && (parserThreadLabel.Tag is string))
            {
                Process myProcess = new Process();
                String att = (string)parserThreadLabel.Tag;
                myProcess.StartInfo.FileName = att;
                try
                {
                    myProcess.Start();
                }
                catch (Exception ex)
                {
                    // Show an error message if command is cancelled or file doesn't exist
                    System.Windows.Forms.MessageBox.Show(ex.Message, LangTools.GetString("sError"),
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container only on explicit disposal, then lets the
        /// base class release the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
