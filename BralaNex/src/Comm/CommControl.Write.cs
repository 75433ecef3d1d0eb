/*
 * Drives the write side of the device link by building request frames and stepping timer-driven
 * state machines that send a request on one call and check the reply on later calls. SendDDC packs
 * a program image into DDC_Data and arms the WriteDDC job. The step routines then switch on
 * Process_Cnt to send passwords, read registers, erase, and send data in chunks. A reply usually
 * counts as accepted when its bytes 1, 3 and 5 equal those of the request kept in WriteData, and
 * waitCnt counts unanswered calls before a resend or a failure. Do, PreDo, Process_Cnt, waitCnt,
 * WriteData and ReadData carry the state from one call to the next, and every failure path closes
 * the port, shows a message and sets Do to Stop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using BralaNex.IO;
using ThreadState = System.Threading.ThreadState;
using WaitHandle = System.Threading.WaitHandle;
using BralaNex.Utility;
using BralaNex.DDC;
using BralaNex.Main;
using BralaNex.Listen;

namespace BralaNex.Comm
{
    public partial class CommControl : UserControl
    {
        /// <summary>
        /// Builds the DDC_Data frame and arms the WriteDDC job. Returns false when DDC is not
        /// supported, the register block is in error, or the user declines. Example with 100 data
        /// bytes and 20 comment bytes: len is 131, the version goes in byte 0, 0x00 0x83 in bytes
        /// 1-2, the time stamp in bytes 3-6, data in 7-106, comments in 107-126, 0xff in 127-128
        /// and the CRC in 129-130.
        /// </summary>
        public bool SendDDC(byte[] ddcData, byte[] Comments, RichTextBox rtb)
        {
            if (!checkSupportDDC())
                return false;

            // The 11 extra bytes are 7 header bytes, two 0xff marker bytes and two CRC bytes. This
            // total is what must fit in DDC_Size.
            int ddc_size = ddcData.Length + 11;
            if (Comments != null)
                ddc_size += Comments.Length;

            // While the register block is flagged in error, nothing is written. The job switches
            // to ReadNormal from step 0 and the user is asked to wait.
            if (systemRegister.Error == true)
            {
                Do = toDo.ReadNormal;
                timer1.Enabled = true;
                Process_Cnt = 0;
                MessageBox.Show(Language.LangTools.GetString("sPleaseWait"), Language.LangTools.GetString("sMessage"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // If the data fits without the comments, the user may drop them. Otherwise the
            // size-over dialog appears. Only a Yes answer goes on, and either way the upload
            // continues without comments.
            if (systemRegister.DDC_Size < ddc_size)
            {
                if (Comments == null || systemRegister.DDC_Size < ddcData.Length + 11)
                {
                    DialogResult dr;
                    dr = MessageBox.Show(Language.LangTools.GetString("sDDCFileSizeOver", systemRegister.DDC_Size.ToString()), Language.LangTools.GetString("sError"),
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Stop);
                    if (dr != DialogResult.Yes) return false;

                }
                else
                {
                    if (MessageBox.Show(Language.LangTools.GetString("sDDCOverForComment"), Language.LangTools.GetString("sMessage"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return  false;
                }
                Comments = null;
            }


            // Recomputed because Comments may have been cleared above.
            int len = ddcData.Length + 11;
            if (Comments != null)
                len += Comments.Length;
            DDC_Data = new byte[len];
            DDC_Data[0] = DDC_Const.DDC_Ver;
            // The total frame length is stored high byte first, so only its low 16 bits are kept.
            DDC_Data[1] = (byte)(DDC_Data.Length >> 8);
            DDC_Data[2] = (byte)(DDC_Data.Length & 0xff);

            // The 32-bit time stamp is stored most significant byte first.
            UInt32 tmp = DDC_DateTime.DateTimeU32;
            DDC_Data[3] = (byte)((tmp >> 24) & 0xff);
            DDC_Data[4] = (byte)((tmp >> 16) & 0xff);
            DDC_Data[5] = (byte)((tmp >> 8) & 0xff);
            DDC_Data[6] = (byte)(tmp & 0xff);
            // These two 0xff markers sit just before the CRC. checkDDC requires them at the same
            // positions.
            DDC_Data[DDC_Data.Length - 4] = 0xff;
            DDC_Data[DDC_Data.Length - 3] = 0xff;

            ddcData.CopyTo(DDC_Data, 7);
            if (Comments != null)
                Comments.CopyTo(DDC_Data, ddcData.Length + 7);

            RtbMsg = rtb;

            // The CRC covers every byte except the last two, including the header and the markers,
            // so it must be computed after they are written. It is stored high byte first.
            UInt16 ModCRC = utilityTool.ModCrc(DDC_Data, 0, DDC_Data.Length - 2, 0xffff);
            DDC_Data[DDC_Data.Length - 2] = (byte)(ModCRC >> 8);
            DDC_Data[DDC_Data.Length - 1] = (byte)(ModCRC & 0xff);

            // PreDo remembers the job that was running so it can be resumed. The timer is stopped
            // while the received data is cleared and the interval is set to 500 ms, so the first
            // WriteDDC call starts at step 0 with nothing received.
            Process_Cnt = 0;
            waitCnt = 0;
            PreDo = Do;
            Do = toDo.WriteDDC;
            timer1.Enabled = false;
            ClearRevData();
            timer1.Interval = 500;
            timer1.Enabled = true;
            return true;
        }

        /// <summary>
        /// Writes the whole array to a file of that name in the application folder, replacing any
        /// existing file. Exceptions are swallowed, so a failed write gives no sign to the caller.
        /// </summary>
        private void saveDDC_bin(byte[] data, string filename)
        {
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Open(Application.StartupPath + "\\" + filename, FileMode.Create)))
                {
                    bw.Write(data);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same as above, but writes only the first len bytes.
        /// </summary>
        private void saveDDC_bin(byte[] data, string filename, int len)
        {
            try
            {
                using (BinaryWriter bw = new BinaryWriter(File.Open(Application.StartupPath + "\\" + filename, FileMode.Create)))
                {
                    bw.Write(data, 0, len);
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Each Send helper stores its frame in WriteData before sending it. The step machines
        /// compare replies against WriteData, and ResendWriteData repeats it.
        /// </summary>
        private void SendPassword(int pwd)
        {
            WriteData = SystemRegister.WritePassword(pwd, SlaveAddress);
            SendData(WriteData, true);
        }

        /// <summary>
        /// Sends the stored password field.
        /// </summary>
        private void SendPassword()
        {
            SendPassword(password);
        }

        private void SendRunIndex()
        {
            WriteData = systemRegister.SetRunIndex(breakIndex, SlaveAddress);
            SendData(WriteData, true);
        }

        private void SendEraseTranslator()
        {
            WriteData = systemRegister.EraseTranslator(SlaveAddress);
            SendData(WriteData, true);
        }


        /// <summary>
        /// The overload without a password is used by WriteDDC step 2. The password overload also
        /// passes runIndex.
        /// </summary>
        private void SendEraseDDC()
        {
            WriteData = SystemRegister.SetProgramChange(eProgramChange.cDDC_PC_Unload, SlaveAddress);
            SendData(WriteData, true);
        }

        private void SendEraseDDC(int psw)
        {
            // runIndex is cast to UInt16, so only its low 16 bits reach the frame.
            WriteData = SystemRegister.SetProgramChange(psw, (UInt16)runIndex, eProgramChange.cDDC_PC_Unload, SlaveAddress);
            SendData(WriteData, true);
        }

        public void SendStopDDC()
        {
            WriteData = SystemRegister.SetProgramChange(password, (UInt16)runIndex, eProgramChange.cDDC_PC_Pause, SlaveAddress);
            SendData(WriteData, true);
        }


        public void SendRunDDC()
        {
            WriteData = SystemRegister.SetProgramChange(password, (UInt16)runIndex, eProgramChange.cDDC_PC_Run, SlaveAddress);
            SendData(WriteData, true);
        }


        private void SendStepRunDDC()
        {
            WriteData = SystemRegister.SetProgramChange(password, (UInt16)runIndex, eProgramChange.cDDC_PC_Step, SlaveAddress);
            SendData(WriteData, true);
        }


        private void SendBreakDDC()
        {
            // Break sends breakIndex where the other run-control commands send runIndex.
            WriteData = SystemRegister.SetProgramChange(password, breakIndex, eProgramChange.cDDC_PC_Break, SlaveAddress);
            SendData(WriteData, true);
        }


        private void SendLoadTranslator()
        {
            WriteData = systemRegister.CheckTranslator(SlaveAddress);
            SendData(WriteData, true);
        }

        private void SendLoadDDC()
        {
            WriteData = SystemRegister.SetProgramChange(eProgramChange.cDDC_PC_Load, SlaveAddress);
            SendData(WriteData, true);
        }

        private void SendLoadFirmware()
        {
            // Sent after the last firmware chunk. It goes to FirmwareAddr together with the code
            // length.
            WriteData = SystemRegister.LoadFirmware(FirmwareAddr(), firmware.Code.Length);
            SendData(WriteData, true);
        }

        /// <summary>
        /// Resends only when cnt is a positive multiple of 4, so callers that pass waitCnt resend
        /// on the 4th, 8th and later unanswered calls. Each resend adds a dot to the status label.
        /// </summary>
        private void ResendWriteData(int cnt)
        {
            if (cnt % 4 == 0 && cnt > 0) 
            {
                ResendWriteData();
                showRxTxDot();
            }
 
        }

        /// <summary>
        /// Runs one step of the run-control job chosen by Do (break, erase, stop, step, or
        /// otherwise run). The steps are: send the command, wait for its echo, read the system
        /// registers, then hand control back to the PreDo job.
        /// </summary>
        private void ChangeDDC_TimeSub()
        {
            if (timer1.Enabled == false) timer1.Enabled = true;
            switch (Process_Cnt)
            {
                case 0:
                    // Erase uses the password overload with a fixed argument instead of the
                    // password field.
                    if (Do == toDo.BreakDDC) SendBreakDDC();
                    else if (Do == toDo.EraseDDC) SendEraseDDC(100000000);
                    else if (Do == toDo.StopDDC) SendStopDDC();
                    else if (Do == toDo.StepDDC) SendStepRunDDC();
                    else SendRunDDC();
                    Process_Cnt++;
                    showRxTxPlus();
                    break;

                case 1:
                    // The reply counts as the echo of this request when bytes 1, 3 and 5 match
                    // WriteData.
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        SendReadSystemRegister();
                        Process_Cnt++;
                        showRxTxPlus();
                        showMessage(Language.LangTools.GetString("sComplete"));
                    }
                    else
                    {
                        // After up to 10 unanswered calls, with resends at counts 4 and 8, the job
                        // moves on to the register read anyway. The register read then decides the
                        // outcome.
                        if (waitCnt++ < 10)
                        {
                            ResendWriteData(waitCnt);
                        }
                        else
                        {
                            SendReadSystemRegister();
                            Process_Cnt++;
                            showRxTxPlus();
                        }
                    }
                    break;

                case 2:
                    // Only a read-register reply advances this step. Any other reply, or none,
                    // just waits, because this step has no retry limit.
                    if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
                    {
                        ReadSystemRegister(ReadData, 2);
                        if (!systemRegister.Error) updateSystemRegister();
                        // Any security state other than Unlocked ends the job with a password
                        // error. The one exception is an erase when the state is WriteOnly.
                        if (systemRegister.DDC_Security != DdcSecuriry.Unlocked)
                        {
                            if (Do != toDo.EraseDDC || systemRegister.DDC_Security != DdcSecuriry.WriteOnly)
                            {
                                closePort();
                                MessageBox.Show(Language.LangTools.GetString("sPasswordErr"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                Do = toDo.Stop;
                                return;
                            }
                        }
                        // -1 matches no case, so any further call of this routine falls into
                        // default, which closes the port and stops.
                        Process_Cnt = -1;
                        showRxTxPlus();

                        if (Do == toDo.EraseDDC)
                        {
                            closePort();
                            MessageBox.Show(Language.LangTools.GetString("sComplete"), Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // Resumes the job that ran before. If that job was not Stop, it restarts
                        // through the play button handler; otherwise the port is closed.
                        Do = PreDo;
                        if (Do != toDo.Stop) 
                           tsbPlay_Click(null, null);
                        else
                            closePort();
                    }
                    break;

                default:
                    closePort();
                    Do = toDo.Stop;
                    break;
            }

        }

        /// <summary>
        /// Runs the translator upload one step per call. Step 0 sends the password; step 1 waits
        /// for its echo and reads the registers; step 2 requires Unlocked and erases; step 3 waits
        /// for the erase echo and sends chunk 0. From step 4, each echo sends the next chunk, and
        /// step 1000 waits for the echo of the load request.
        /// </summary>
        private void WriteTranslator_TimeSub()
        {
            if (timer1.Enabled == false) timer1.Enabled = true;
            switch (Process_Cnt)
            {
                case 0:
                    SendPassword();
                    Process_Cnt++;
                    showRxTxPlus();
                    break;
                case 1:
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        Process_Cnt++;
                        showRxTxPlus();
                        SendReadSystemRegister();
                        Do = toDo.WriteTranslator;
                    }
                    else
                    {
                        // Counting from 0, unanswered calls raise waitCnt from 1 to 6 with one
                        // resend at 4. The seventh unanswered call fails the job.
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sReadFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;
                case 2:
                    if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
                    {
                        ReadSystemRegister(ReadData, 2);
                        if (!systemRegister.Error) updateSystemRegister();
                        // The translator is erased only when security reads Unlocked.
                        if (systemRegister.DDC_Security != DdcSecuriry.Unlocked)
                        {
                            closePort();
                            MessageBox.Show(Language.LangTools.GetString("sPasswordErr"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                        else
                        {
                            Process_Cnt++;
                            showRxTxPlus();
                            SendEraseTranslator();
                        }
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sWriteFailure") + "[2]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;
                case 3:
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        Process_Cnt++;
                        showRxTxPlus();
                        SendWriteTranslator(0);
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sSendTransError"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;
                // Reached only after the last chunk. The echo of the load request ends the job as
                // a success.
                case 1000:
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        closePort();
                        MessageBox.Show(Language.LangTools.GetString("sWriteComplete"), Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Do = toDo.Stop;
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sSendTransError") + "[1]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;

                default:
                    // The chunk index is Process_Cnt minus 4 after the increment. On entry with 4,
                    // the counter becomes 5 and chunk 1 is sent.
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        Process_Cnt++;
                        showRxTxPlus();
                        // A false return means no chunk exists at that index. The load request is
                        // then sent, and the job jumps to step 1000.
                        if (!SendWriteTranslator(Process_Cnt - 4))
                        {
                           SendLoadTranslator();
                           Process_Cnt = 1000;
                        }
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sSendTransError") + "[2]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;
            }
        }



        /// <summary>
        /// Runs the DDC upload that SendDDC arms. Step 0 sends the password; step 1 waits for its
        /// echo and reads the registers; step 2 requires Unlocked and unloads the current program;
        /// step 3 waits for that echo and calls doSendDDC. From step 4 on, each call only watches
        /// firmwareutility.
        /// </summary>
        private void WriteDDC_TimeSub()
        {
            if (timer1.Enabled == false) timer1.Enabled = true;
            switch (Process_Cnt)
            {
                case 0:
                    SendPassword();
                    Process_Cnt++;
                    showRxTxPlus();
                    break;
                    
                case 1:
                    if (ReadData != null &&  ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        Process_Cnt++;
                        showRxTxPlus();
                        SendReadSystemRegister();
                        Do = toDo.WriteDDC;
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sReadFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;

                case 2:
                    if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
                    {
                        ReadSystemRegister(ReadData, 2);
                        if (!systemRegister.Error) updateSystemRegister();
                        // The program is unloaded only when security reads Unlocked; any other
                        // state ends the job.
                        if (systemRegister.DDC_Security != DdcSecuriry.Unlocked)
                        {
                            closePort();
                            MessageBox.Show(Language.LangTools.GetString("sPasswordErr"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                        else
                        {
                            Process_Cnt++;
                            showRxTxPlus();
                            SendEraseDDC();
                        }
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sWriteFailure")+"[2]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;
                case 3:
                    if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                    {
                        Process_Cnt++;
                        showRxTxPlus();
                        // From here on, the transfer is tracked through firmwareutility rather
                        // than through echo checks.
                        doSendDDC();
                    }
                    else
                    {
                        if (waitCnt++ < 6)
                        {
                            ResendWriteData(waitCnt);

                        }
                        else
                        {
                            closePort();
                            rxError();
                            MessageBox.Show(Language.LangTools.GetString("sWriteFailure")+"[3]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            Do = toDo.Stop;
                        }
                    }
                    break;

                default:
                    // When firmwareutility reports Finish, the port is closed and its message is
                    // shown as an error or as a completion. Until then, its message is shown in
                    // the status label as progress.
                    if (firmwareutility.Finish)
                    {
                        closePort();
                        if (firmwareutility.Error)
                        {
                            MessageBox.Show(firmwareutility.Message, Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop); 
                        }
                        else
                        {
                            MessageBox.Show(firmwareutility.Message, Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        Do = toDo.Stop;
                    }
                    else
                    {
                        tssLabel.Text = firmwareutility.Message;
                    }
                    break;
            }

        }

        private bool SendReadDDC(int step)
        {
            // The chunk helpers return false and send nothing when the builder returns null for
            // that step. The write step machines read false as "every chunk has been sent".
            WriteData = SystemRegister.ReadDDC(systemRegister.DDC_Length, step, SlaveAddress, systemRegister.Firmware_Version);
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }

        public void SendResetDDC()
        {
            // This is the same 0x6601 command that firmware update step 0 sends.
            WriteData = SystemRegister.WriteCommand(SlaveAddress, 0x6601);
            SendData(WriteData, true);
        }

        private bool SendReadTranslatorLength()
        {
            WriteData = systemRegister.ReadTranslatorLength(SlaveAddress);
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }


        private bool SendReadTranslator(int step)
        {
            WriteData = systemRegister.ReadTranslator(Translator_Length, step, SlaveAddress);
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }

        private bool SendWriteDDC(int step)
        {
            WriteData = SystemRegister.WriteDDC(DDC_Data, step, SlaveAddress, systemRegister.Firmware_Version);
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }

        private bool SendWriteTranslator(int step)
        {
            WriteData = systemRegister.WriteTranslator(Translator_Data, step, SlaveAddress);
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }

        /// <summary>
        /// Firmware frames go to this fixed address 255 instead of SlaveAddress.
        /// </summary>
        private byte FirmwareAddr()
        {
            return 255;
        }

        private bool SendWriteFirmware(int step)
        {
            WriteData = SystemRegister.WriteFirmware(firmware.Code, step, FirmwareAddr());
            if (WriteData == null) return false;
            SendData(WriteData, true);
            return true;
        }

        /// <summary>
        /// Checks a DDC image read back from the device. Returns true only when the array holds
        /// Length bytes, ModCrc over those bytes (stored CRC included) comes out 0, byte 0 is 1 to
        /// 3, and 0xff sits at Length-3 and Length-4 as SendDDC places them. The Length &gt; 3 test
        /// keeps Length-4 in range.
        /// </summary>
        private bool checkDDC(byte[] data, int Length)
        {
            if (data == null || data.Length < Length) return false;
            UInt16 ModCRC = utilityTool.ModCrc(data, 0, Length, 0xffff);
            if (ModCRC != 0) return false;
            if (data[0] < 1 || data[0] > 3) return false;
            if (data[Length - 3] != 0xff || (Length > 3 && data[Length - 4] != 0xff)) return false;

            return true;
        }

        private void showRxTxPlus()
        {
            // The status label gains a plus for each step advanced and a dot for each resend or
            // idle call.
            tssLabel.Text += "+";
        }

        private void showRxTxDot()
        {
            tssLabel.Text += ".";
        }

        /// <summary>
        /// Takes the 256 bytes that follow the first three bytes of ReadData as the license code
        /// and adds it under UniqueId to the file named by ReadUniqueIdToFileName. If
        /// AddLicenseCode refuses the entry, a duplicate message is shown and nothing is saved.
        /// </summary>
        private void saveLicenseCodeToFile()
        {
            LicenseCodeClass licenseCodeClass = new LicenseCodeClass(ReadUniqueIdToFileName);

            byte[] licenseCode = new byte[256];
            for (int i = 0; i < licenseCode.Length; i++)
                licenseCode[i] = ReadData[3 + i];

            if (!licenseCodeClass.AddLicenseCode(UniqueId, licenseCode))
            {
                MessageBox.Show(Language.LangTools.GetString("sSameIdInFile"), Language.LangTools.GetString("sMessage"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (licenseCodeClass.Save(ReadUniqueIdToFileName))
                MessageBox.Show(Language.LangTools.GetString("sWriteComplete"), Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(Language.LangTools.GetString("sWriteFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
        

        /// <summary>
        /// Closes the port, shows the device's error text or a generic one, and stops the job.
        /// Callers reach this only after checking that ReadData is not null.
        /// </summary>
        private void showErrorMessage()
        {
            closePort();
            string errorMessage = Language.LangTools.GetString("sUnknownError");
            // An error reply repeats the request's byte 1 with bit 0x80 set. Its byte 2 gives the
            // number of ASCII bytes that start at byte 3; if decoding throws, the unknown-error
            // text is kept.
            if (ReadData[1] == (byte)(WriteData[1] | 0x80))
            {
                try
                {
                    errorMessage = System.Text.ASCIIEncoding.ASCII.GetString(ReadData, 3, ReadData[2]);
                }
                catch
                {

                }
            }

            MessageBox.Show(errorMessage, Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            Do = toDo.Stop;
        }


        /// <summary>
        /// Polls firmwareutility the same way as the default step of WriteDDC_TimeSub.
        /// </summary>
        private void WriteFirmware_TimeSub()
        {
            if (firmwareutility.Finish)
            {
                closePort();
                if (firmwareutility.Error)
                {
                    MessageBox.Show(firmwareutility.Message, Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    MessageBox.Show(firmwareutility.Message, Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                Do = toDo.Stop;
            }
            else
            {
                tssLabel.Text = firmwareutility.Message;
            }
        }

        /// <summary>
        /// Runs the firmware update step by step. Step 0 checks the license; step 1 moves to the
        /// loader comm settings; steps 2-10 idle; step 11 sends 0xAA82 to FirmwareAddr; step 12
        /// waits for its echo and sends chunk 0. From step 13 one chunk goes per echo, and step
        /// 1000 confirms the load. Any exception, such as a reply shorter than an index, closes the
        /// port and stops.
        /// </summary>
        private void WriteFirmware_TimeSub_()
        {
            try
            {
                switch (Process_Cnt)
                {
                    case 0:
                        // The reply is accepted when byte 1 matches and byte 2 equals 18. The key
                        // is then read as 4 bytes from offset 17 with BitConverter, which uses the
                        // machine's byte order.
                        if (ReadData != null &&  ReadData[1] == WriteData[1] && ReadData[2] == 3*6)
                        { 
                            UInt32 licenseKey = BitConverter.ToUInt32(ReadData, 17);
                            // Only the bits set in firmware.Mask are compared. Any difference
                            // marks the firmware incompatible: the port is closed, LoadCommType
                            // runs, and the job stops.
                            if ((firmware.LicenseKey & firmware.Mask) != (licenseKey & firmware.Mask))
                            {
                                closePort();
                                rxError();
                                MessageBox.Show(Language.LangTools.GetString("sFirmwareIncompatible"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                LoadCommType();
                                Do = toDo.Stop;
                            }
                            else
                            {
                                //開始寫入Firmware
                                WriteData = SystemRegister.WriteCommand(SlaveAddress, 0x6601);
                                SendData(WriteData, true);
                                Process_Cnt++;
                                if (isDDC32eMode)
                                {
                                    // In DDC32e mode, the next calls come every 300 ms.
                                    timer1.Interval = 300;
                                }
                            }
                        }
                        else
                        {
                            // After 3 calls without an accepted reply, the start command is sent
                            // anyway, so the update goes on without the license check.
                            if (waitCnt++ < 3)
                            {
                                ResendWriteData(waitCnt);

                            }
                            else
                            {
                                //開始寫入Firmware
                                WriteData = SystemRegister.WriteCommand(SlaveAddress, 0x6601);
                                SendData(WriteData, true);
                                Process_Cnt++;
                            }
                        }
                        break;
                    case 1:
                        // Any reply other than the echo goes to showErrorMessage. Silence for 3
                        // calls still leads on to the loader settings.
                        if (ReadData != null )
                        {
                            if (ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                            {
                                // The current comm settings are saved before ToLoaderCommType
                                // changes them.
                                SaveCommType();
                                ToLoaderCommType();
                                Process_Cnt++;
                            }
                            else
                                showErrorMessage();
                        }
                        else
                        {
                            if (waitCnt++ < 3)
                            {
                                ResendWriteData(waitCnt);

                            }
                            else
                            {
                                SaveCommType();
                                ToLoaderCommType();
                                Process_Cnt++;
                            }
                        }
                        break;

                    // Nine idle calls that each add a dot. At the 300 ms DDC32e interval, this
                    // waits 2.7 s before the loader is addressed.
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                        showRxTxDot();
                        Process_Cnt++;
                        break;

                    case 11:
                        // Polling speeds up for the transfer: 200 ms in gateway mode, 100 ms
                        // otherwise.
                        if (isGatewayMode)
                            timer1.Interval = 200;
                        else
                            timer1.Interval = 100; 
                        WriteData = SystemRegister.WriteCommand(FirmwareAddr(), 0xAA82);
                        SendData(WriteData, true);
                        Process_Cnt++;
                        break;

                    case 12:
                        if (ReadData != null)
                        {
                            if (ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                            {
                                Process_Cnt++;
                                showRxTxPlus();
                                SendWriteFirmware(0);
                                if (isDDC32eMode)
                                {
                                    timer1.Interval = 20; 
                                }
                            }
                            else
                                showErrorMessage();
                        }
                        else
                        {
                            // Counting from 0, up to 16 unanswered calls are allowed, with resends
                            // at counts 4, 8, 12 and 16, before the job fails.
                            if (waitCnt++ < 16)
                            {
                                ResendWriteData(waitCnt);
                            }
                            else
                            {
                                closePort();
                                rxError();
                                MessageBox.Show(Language.LangTools.GetString("sWriteFailure") + "[2]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                Do = toDo.Stop;
                            }
                        }
                        break;
                    case 1000:
                        // Restores at least 100 ms between calls, since DDC32e mode set 20 ms for
                        // the chunks.
                        if (timer1.Interval < 100) timer1.Interval = 100;
                        if (ReadData != null)
                        {
                            if (ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                            {
                                closePort();
                                MessageBox.Show(Language.LangTools.GetString("sUpdateComplete"), Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Do = toDo.Stop;
                            }
                            else
                                showErrorMessage();
                        }
                        else
                        {
                            // Passing waitCnt >> 2 spreads the resends out: they happen while
                            // waitCnt is 16-19 and 32-35. Once past 40, waitCnt rises by 2 per
                            // call (40 to 42, 42 to 44, 44 to 46), and the third such call fails
                            // because 45 > 43.
                            if (waitCnt++ < 40) 
                            {
                                ResendWriteData(waitCnt >> 2);
                            }
                            else
                            {
                                if (waitCnt++ > 43)
                                {
                                    closePort();
                                    rxError();
                                    MessageBox.Show(Language.LangTools.GetString("sUpdateFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    Do = toDo.Stop;
                                }
                            }
                        }
                        break;

                    default:
                        if (ReadData != null)
                        {
                            if (ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
                            {
                                Process_Cnt++;
                                showRxTxPlus();
                                // Shows progress as chunk/total, where total is the code length
                                // rounded up to 128-byte chunks. For 1000 bytes the total is 8,
                                // and the first echo here turns step 13 into 14, showing "1/8" and
                                // sending chunk 1; chunk 0 was sent at step 12.
                                tssLabel.Text = (Process_Cnt - 13).ToString() + "/" + ((firmware.Code.Length + 127) / 128).ToString();
                                // Past the last chunk, the load request is sent and the job jumps
                                // to step 1000.
                                if (!SendWriteFirmware(Process_Cnt - 13))
                                {
                                    SendLoadFirmware();
                                    Process_Cnt = 1000;
                                }
                            }
                            else
                                showErrorMessage();
                        }
                        else
                        {
                            if (waitCnt++ < 6)
                            {
                                ResendWriteData(waitCnt);

                            }
                            else
                            {
                                closePort();
                                rxError();
                                MessageBox.Show(Language.LangTools.GetString("sWriteFailure")+"[4]", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                Do = toDo.Stop;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception in a step ends the update with its message, the same way the other
                // failures do.
                closePort();
                rxError();
                MessageBox.Show(ex.Message, Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                Do = toDo.Stop;
            }
        }
    }
}
