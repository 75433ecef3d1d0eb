/*
 * Runs the communication panel's polling loop and handles its toolbar, tree and combo events.
 * Serial chunks are queued by serialPort1_DataReceived and UDP frames wait in udpArray.
 * timer1_Tick drains both into revData and dispatches on the Do state to a per-operation handler;
 * write operations return to PreDo when they finish. A device search runs FindDDC32e on its own
 * thread, which leaves its reply list in tscbDDC32e.Tag, while FindDDC32eTimer counts ticks during
 * which the tick only rebuilds the device list. closePort, refresh and toPlay are the shared steps
 * that mode, port and selection changes use to stop, reset and restart polling.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using ICSharpCode.SharpDevelop.Dom;
using BralaNex;
using BralaNex.IO;
using BralaNex.DDC;
using BralaNex.UcpClient;
using PrivovoHelp;
using Language;

namespace BralaNex.Comm
{
    public partial class CommControl : UserControl
    {
        /// <summary>
        /// Runs once per timer1 interval and is the only place where received bytes are turned into
        /// revData and acted on. It takes one UDP frame per tick. During a device search it only
        /// counts down and returns. Otherwise it merges queued serial chunks and hands control to
        /// the handler for the current Do state.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            // Only the oldest queued UDP frame is handled on each tick, so a backlog is worked off
            // one frame per tick.
            if (gw_UDP != null && udpArray.Count > 0)
            {
                byte[] udpRev = udpArray[0];
                if (udpRev != null)
                {
                    if (udpRev.Length > 6 + 3)// UDP bytes 0~5，Modbus ：1)address 1byte
                    {// 2)FC 1byte 3)length1 1byte 4)length2 1byte 5+)data.... 最後2bytes CRC 
                        // The transaction id in bytes 0-1 must match the id of the request in
                        // flight, so late replies to earlier requests are ignored.
                        ushort tid = (ushort)((udpRev[0] << 8) | udpRev[1]);
                        int size = (udpRev[4] << 8) | udpRev[5];
                        // Example: a 14-byte frame with bytes 4-5 equal to 0x00 0x08 gives size 8
                        // = 14 - 6, so bytes 6..13 are copied out. Any mismatch leaves revData as
                        // it was.
                        if (tid == TransId && size == (udpRev.Length - 6))// size is whole modbus when UDP excluded UDP bytes 0~5
                        {
                            revData = new byte[size];
                            for (int i = 0; i < size; i++)
                                revData[i] = udpRev[i + 6];
                            // AddCRC puts the payload into the CRC-terminated shape described in
                            // the comment above, the same shape as serial replies, so the same
                            // parsing serves both transports.
                            revData = AddCRC(revData);
                        }
                    }
                }
                udpArray.Remove(udpArray[0]);
                // A parsed reply resets the miss counter. On a miss, a two-byte packet is sent to
                // ipAddress and the tick returns early. On the fourth consecutive miss the counter
                // resets and the tick falls through to the normal dispatch.
                if (revData != null)
                { udpcnt = 0; }
                else
                {
                    udpcnt++;
                    gw_UDP.Send(new Byte[2], ipAddress);
                    if (udpcnt < 4)
                    {
                        return;
                    }
                    udpcnt = 0;
                }
            }
            // A non-zero countdown means a device search is running. Each tick decrements it and
            // refreshes the list, and the tick returns before any polling so search and polling
            // never share a tick.
            if (FindDDC32eTimer > 0)
            {
                FindDDC32eTimer--;
                if (FindDDC32eTimer == 0)
                {
                    // When the search ends while no read loop is active, the timer stops. In
                    // ReadNormal it keeps running so polling resumes on the next tick.
                    if (Do != toDo.ReadNormal)
                    {
                        timer1.Enabled = false;
                    }
                    // Tag is still null when the search thread has not stored a reply list by the
                    // end of the countdown, which is reported the same way as an empty result.
                    if (tscbDDC32e.Tag != null)
                    {
                        UpdateDDC32eList();
                        if (tscbDDC32e.Items.Count == 0)
                        {
                            if (isDDC32eMode)
                            {
                                tssLabel.Text = "There is no DDC32e!";
                            }
                            else if (isVirtualDDCMode)
                            {
                                tssLabel.Text = "There is no Virtual DDC!";
                            }
                            else
                            {
                                tssLabel.Text = "There is no Gateway!";
                            }
                        }
                        else
                        {
                            // Example: two items give "Found 2 Deivce" and then "s!" is appended.
                            // One item leaves the text without a plural.
                            tssLabel.Text = "Found " + tscbDDC32e.Items.Count.ToString() + " Deivce";
                            if (tscbDDC32e.Items.Count > 1)
                            {
                                tssLabel.Text += "s!";
                            }
                        }
                    }
                    else
                    {
                        if (isDDC32eMode)
                        {
                            tssLabel.Text = "There is no DDC32e!";
                        }
                        else if (isVirtualDDCMode)
                        {
                            tssLabel.Text="There is no Virtual DDC!";
                        }
                        else
                        {
                            tssLabel.Text = "There is no Gateway!";
                        }
                    }
                }
                else
                {
                    UpdateDDC32eList();
                }
                return;
            }

            // Reaching this point means polling is active, so the Pause button is shown instead of
            // Play.
            tsbPlay.Visible = false;
            tsbPause.Visible = true;
            
            // Chunks queued by the serial receive handler are folded into revData in arrival
            // order, so a reply split across several DataReceived events is joined here before it
            // is checked.
            while (MsgArray.Count != 0)
            {
                revData = combineByte(revData, MsgArray[0]);
                MsgArray.Remove(MsgArray[0]);
            }
            // When ModbusResp reports true, the buffer is discarded before any handler sees it.
            if (ModbusResp(revData))// check if it is response not request
                revData = null;
            switch (Do)
            {
                case toDo.ReadNormal:
                    ReadNormal_TimeSub();
                    return;
                case toDo.WriteNormalRegister:
                case toDo.WriteNormalCoil:
                case toDo.WriteSystemRegister:
                case toDo.WriteTime:
                case toDo.WriteNTC:
                case toDo.WriteRF:
                case toDo.WriteBACnet:
                    // The write counts as confirmed when the echoed reply matches the sent frame
                    // at bytes 1, 3 and 5. In the Modbus layout noted above, these are the
                    // function code and the low bytes of the address and the value.
                    if ((ReadData != null) && (ReadData[1] == WriteData[1]) && (ReadData[3] == WriteData[3]) && (ReadData[5] == WriteData[5]))
                    {
                        // NTC, RF and BACnet writes end the session with a modal box and set Do to
                        // Stop. Other writes show a status message and return to the state saved
                        // in PreDo.
                        if ((Do == toDo.WriteNTC) || (Do == toDo.WriteRF) || (Do == toDo.WriteBACnet))
                        {
                            Do = toDo.Stop;
                            MessageBox.Show(LangTools.GetString("sWriteComplete"), LangTools.GetString("sWriteComplete"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        showMessage(LangTools.GetString("sWriteComplete"));
                        Do = PreDo;
                    }
                    else
                    {
                        // waitCnt is post-incremented, so the frame is resent while it was 0, 1 or
                        // 2, which allows three resends. A reply that is present but does not
                        // match goes straight to failure, and the counter still advances.
                        if (waitCnt++ < 3 && ReadData == null)
                            ResendWriteData();
                        else if ((Do == toDo.WriteNTC) || (Do == toDo.WriteRF) || (Do == toDo.WriteBACnet))
                        {
                            Do = toDo.Stop;
                            MessageBox.Show(LangTools.GetString("sWriteFailure"), LangTools.GetString("sWriteFailure"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else
                        {
                            showMessage(LangTools.GetString("sWriteFailure"));
                            Do = PreDo;
                        }
                    }
                    break;
                case toDo.SetCommType:
                    WriteCommType_TimeSub();
                    return;
                case toDo.GetCommType:
                    ReadCommType_TimeSub();
                    return;
                case toDo.WriteDDC:
                    WriteDDC_TimeSub();
                    return;
                case toDo.ReadDDC:
                    ReadDDC_TimeSub();
                    return;
                case toDo.WriteTranslator:
                    WriteTranslator_TimeSub();
                    return;
                case toDo.ReadTranslator:
                    ReadTranslator_TimeSub();
                    return;
                case toDo.ReadGwState:
                    ReadGwState_TimeSub();
                    return;
                case toDo.ReadNTC:
                case toDo.ReadRF:
                case toDo.ReadBACnet:
                    ReadNTC_RF_TimeSub();
                    return;
                case toDo.StopDDC:
                case toDo.RunDDC:
                case toDo.StepDDC:
                case toDo.BreakDDC:
                case toDo.EraseDDC:
                    ChangeDDC_TimeSub();
                    return;
                case toDo.ReadLicenseCode:
                    ReadLicenseCode_TimeSub();
                    return;
                case toDo.ReadUniqueId:
                    ReadUniqueId_TimeSub();
                    return;
                case toDo.WriteLicenseCode:
                    WriteLicenseCode_TimeSub();
                    return;
                case toDo.SendFirmware:
                    WriteFirmware_TimeSub();
                    return;
                // Stop leaves the timer running while a search countdown is active, so the search
                // can still finish and report.
                case toDo.Stop:
                    if (FindDDC32eTimer == 0)
                    {
                        timer1.Enabled = false;
                    }
                    return;
            }
        }

        /// <summary>
        /// Called on the serial port's own thread, not the UI thread. It only reads whatever is
        /// buffered and queues it for timer1_Tick. A read that throws is swallowed, and that chunk
        /// is lost.
        /// </summary>
        void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int cnt = serialPort1.BytesToRead;

            if (cnt > 0)
            {
                byte[] recData = new byte[cnt];
                try
                {
                    serialPort1.Read(recData, 0, cnt);
                    MsgArray.Add(recData);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Switching port or device entry always closes the current link and clears all displayed
        /// values. It then starts a device search in the network modes or retargets serialPort1 in
        /// RTU mode.
        /// </summary>
        void tcbCommList_SelectedIndexChanged(object sender, EventArgs e)
        {
            closePort();

            refresh();
            if (isDDC32eMode || isGatewayMode || isVirtualDDCMode)
            {
                doFindDDC32e();
            }
            if (isRtuMode)
            {
                serialPort1.PortName = (string)tcbCommList.SelectedItem;
            }
            tscbDDC32e.Visible = isDDC32eMode && !utilityMode;
            tsnAddr.Visible = isSlaveMode && !utilityMode;
        }
        /// <summary>
        /// Reuses the mode-change handler with null arguments, so it performs the same reset and,
        /// in virtual mode, a new search.
        /// </summary>
        public void FindVirtualDDC()
        {
            tcbMode_SelectedIndexChanged(null, null);
        }

        void tcbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            closePort();
            // The countdown is zeroed first so that doFindDDC32e below starts a new search instead
            // of only re-enabling the timer.
            FindDDC32eTimer = 0;
            refresh();
            if (isVirtualDDCMode)
            {
                tscbDDC32e1.Items.Clear();
                tscbDDC32e.Items.Clear();
                tscbDDC32e.Tag = null;
                doFindDDC32e();
            }
            {
                // The combo and ipAddress are cleared so no stale device stays selected. A search
                // started above refills Tag from its own thread once replies arrive.
                tscbDDC32e.Tag = null;
                tscbDDC32e.Items.Clear();
                tscbDDC32e.Text = "";
                ipAddress = "";
            }
            // Clock sync and DHCP controls are hidden for a virtual device.
            tsbClock.Visible = !isVirtualDDCMode;
            chkDHCP.Visible = !isVirtualDDCMode;
        }

        /// <summary>
        /// Rebuilds both device combos from the reply list that the search thread left in
        /// tscbDDC32e.Tag, filtered by the current mode. Afterwards Tag holds only the kept
        /// entries, so combo index and list index refer to the same device.
        /// </summary>
        void UpdateDDC32eList()
        {
            if (tscbDDC32e.Tag != null)
            {
                if (tscbDDC32e.Tag is List<DDC32eFinder>)
                {
                    List<DDC32eFinder> origList = (List<DDC32eFinder>)tscbDDC32e.Tag;
                    List<DDC32eFinder> newList = new List<DDC32eFinder>();
                    if (tscbDDC32e1.Items.Count != origList.Count)
                    {
                        // The previous selection is captured before clearing so it can be restored
                        // below if the same description is still present.
                        object selected = tscbDDC32e.SelectedItem;
                        tscbDDC32e1.Items.Clear();
                        tscbDDC32e.Items.Clear();
                        tscbDDC32e.Text = "";
                        ipAddress = "";
                        if (origList.Count > 0)
                        {
                            for (int i = 0; i < origList.Count; i++)
                            {
                                if (isDDC32eMode || (isGatewayMode && origList[i].CanBeGateway))
                                {
                                    // Real-device modes skip unconfigured and loopback hosts.
                                    // Gateway mode additionally requires CanBeGateway.
                                    if (origList[i].Hostname != "0.0.0.0" && origList[i].Hostname != "127.0.0.1")
                                    {
                                        tscbDDC32e.Items.Add(origList[i].Description);
                                        tscbDDC32e1.Items.Add(origList[i].Description);
                                        newList.Add(origList[i]);
                                    }
                                }
                                else if (isVirtualDDCMode)
                                {
                                    // Virtual mode keeps only loopback hosts or entries flagged as
                                    // virtual.
                                    if (origList[i].Hostname == "127.0.0.1" || origList[i].isVirtualMode)
                                    {
                                        tscbDDC32e.Items.Add(origList[i].Description);
                                        tscbDDC32e1.Items.Add(origList[i].Description);
                                        newList.Add(origList[i]);
                                    }
                                }
                            }
                            if (tscbDDC32e.Items.Count > 0)
                            {
                                tscbDDC32e.SelectedItem = selected;
                                tscbDDC32e1.SelectedItem = selected;
                                // If the previous description is gone, the first entry is selected
                                // in both combos.
                                if (tscbDDC32e.SelectedItem == null)
                                {
                                    tscbDDC32e.SelectedIndex = 0;
                                    tscbDDC32e1.SelectedIndex = 0;
                                }
                            }
                            tscbDDC32e.Tag = newList;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Body of UdpSendThread: askWhoIs runs off the UI thread, and its result list is left in
        /// tscbDDC32e.Tag for UpdateDDC32eList to pick up on later ticks. The using block disposes
        /// the client once the list is stored.
        /// </summary>
        void FindDDC32e()
        {
            using (ezUdpClient UDP = new ezUdpClient())
            {
                UDP.askWhoIs();
                tscbDDC32e.Tag = UDP.IAM_List;
            }
        }

        public void doFindDDC32e()
        {
            // A new search starts only when none is counting down. A second call during a search
            // just makes sure the timer is running.
            if (FindDDC32eTimer == 0)
            {
                tscbDDC32e1.Items.Clear();
                tscbDDC32e.Items.Clear();
                tscbDDC32e1.ToolTipText = "";
                tscbDDC32e.Tag = null;
                UdpSendThread = new Thread(new ThreadStart(FindDDC32e));
                UdpSendThread.Start();
                // The countdown is in ticks. With the 300 ms interval set in
                // CommControl_VisibleChanged, 5000 / 300 = 16 ticks, about 4.8 seconds.
                FindDDC32eTimer = 5000 / timer1.Interval;// 5sec
                timer1.Enabled = true;
                tssLabel.Text = "search...";
            }
            else if (!timer1.Enabled)
                timer1.Enabled = true;
        }

        /// <summary>
        /// Shuts down every transport and puts the toolbar back to Play. The outer catch ends the
        /// method silently, so a failing step skips every step after it.
        /// </summary>
        void closePort()
        {
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
                if (tcpComm != null)
                {
                    tcpComm.Close();
                }
                // The timer stays enabled during a search countdown because the search result is
                // reported from timer1_Tick.
                if (FindDDC32eTimer == 0)
                {
                    timer1.Enabled = false;
                }
                showPlayPause(true);
                if (TcpConnection != null)
                {
                    try
                    {
                        TcpConnection.Close();
                        TcpConnection = null;
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// Lists only the COM ports that can actually be opened, by trying each one in turn and
        /// closing it again. It then appends the single network entry for the current product mode
        /// and restores the earlier selection.
        /// </summary>
        void SearchPorts()
        {
            closePort();
            // The selection is remembered before the list is cleared. When nothing is selected,
            // the port name serialPort1 already holds is used instead.
            string select;
            if (tcbCommList.SelectedItem != null)
                select = (string)tcbCommList.SelectedItem;
            else
                select = serialPort1.PortName;
            tcbCommList.Items.Clear();
            string[] ports = SerialPort.GetPortNames();
            for (int i = 0; i < ports.Length; i++)
            {
                try
                {
                    serialPort1.PortName = ports[i];
                    serialPort1.Open();
                    tcbCommList.Items.Add(ports[i]);
                }
                catch { }
                // closePort runs after every probe, whether the open succeeded or failed, so no
                // probed port stays open.
                closePort();
            }

            // Only one network entry is ever added: "DDC32e" in DDC32 highlighting mode, "Gateway"
            // otherwise.
            if (DDC_Const.DDCHighlighting == DDC_Mode.DDC32)
            {
                tcbCommList.Items.Add("DDC32e");
            }
            else
            {
                tcbCommList.Items.Add("Gateway");
            }
            serialPort1.PortName = select;

            try
            {
                tcbCommList.SelectedItem = select;
            }
            catch
            {
            }
            // If the remembered entry is not in the new list, the first entry is selected instead.
            if (tcbCommList.SelectedIndex < 0 && tcbCommList.Items.Count > 0)
            {
                tcbCommList.SelectedIndex = 0;
            }
            tsbFresh.Enabled =(tcbCommList.Items.Count > 0 );
            showPlayPause(tcbCommList.Items.Count > 0 );
        }

        public void FreshComm()
        {
            SearchPorts();
        }

        /// <summary>
        /// Only names starting with "COM" open the serial port and start polling. The network
        /// entries added by SearchPorts take the other branch and leave the serial port closed.
        /// </summary>
        void openComm()
        {
            try
            {
                if (serialPort1.PortName.StartsWith("COM"))
                {
                    serialPort1.Open();
                    timer1.Enabled = true;
                }
                else
                {
                    if (FindDDC32eTimer == 0)
                    {
                        timer1.Enabled = false;
                    }
                    showPlayPause(true);
                }
            }
            catch (Exception ex)
            {
                if (FindDDC32eTimer == 0)
                {
                    timer1.Enabled = false;
                }
                showPlayPause(true);
                MessageBox.Show(ex.Message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// The Play button is set first, and the first tick that gets past the search check
        /// switches to Pause. An idle Do is promoted to ReadNormal so the tick has something to
        /// poll.
        /// </summary>
        public void toPlay()
        {
            showPlayPause(true);
            timer1.Enabled = true;
            if (Do == toDo.None)
            {
                Do = toDo.ReadNormal;
            }
        }

        void tsbPlay_Click(object sender, EventArgs e)
        {
            toPlay();
        }

        void tsbNext_Click(object sender, EventArgs e)
        {
        }

        void tsbPause_Click(object sender, EventArgs e)
        {
            closePort();
        }

        void CommControl_VisibleChanged(object sender, EventArgs e)
        {
            // "COMinit" marks a port that was never chosen, and in that case visibility changes do
            // nothing.
            if (serialPort1.PortName != "COMinit")
            {
                if (Visible)
                {
                    // Becoming visible resets polling to ReadNormal at a 300 ms interval, drops
                    // any pending write and does a full refresh and play.
                    Do = toDo.ReadNormal;
                    timer1.Interval = 300;
                    Process_Cnt = -1;
                    WriteData = null;
                    tsbFresh_Click(null, null);
                }
                else
                {
                    // Hiding the control keeps the link open during a DDC read or write, so that
                    // transfer can continue in the background.
                    if ((Do != toDo.WriteDDC) && (Do != toDo.ReadDDC))
                    {
                        closePort();
                    }

                }
                if (tssLabel != null)
                    tssLabel.Text = serialPort1.PortName;
            }
        }

        /// <summary>
        /// Toggles the double-clicked coil after confirmation. The coil number is the text before
        /// the first space. If parsing fails, TryParse leaves the index at 0.
        /// </summary>
        void trvCoil_DoubleClick(object sender, EventArgs e)
        {
            if (trvCoil.SelectedNode != null)
            {
                if (trvCoil.SelectedNode.Level == 1)
                {
                    string value = trvCoil.SelectedNode.Text;
                    if (value.IndexOf(' ') < 0) return;
                    value = value.Substring(0, value.IndexOf(' '));
                    int index;
                    int.TryParse(value, out index);

                    string n = "Coil-" + index.ToString();
                    // In gateway mode the tree shows coils relative to normalCoilStart. Example:
                    // node "5 ..." with a start of 100 writes coil 105, and the prompt is prefixed
                    // with the selected start label.
                    if (normalCoilGatewayMode)
                    {
                        n = (string)cmbCoilStart.SelectedItem + " " + n;
                        index += normalCoilStart;
                    }
                    string v = trvCoil.SelectedNode.Text;
                    if (v.EndsWith("ON"))
                        v = "OFF";
                    else
                        v = "ON";
                    // The timer is paused while the modal prompt is open so polling does not run
                    // during the dialog.
                    timer1.Stop();
                    if (MessageBox.Show(LangTools.GetString("sAreSetValueTo", n) + " \"" + v + "\"", LangTools.GetString("sModify"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SendWriteNormalCoil(index, v.Equals("ON"));
                    }
                    timer1.Start();
                }
            }
        }

        void numCoilU16_ValueChanged(object sender, EventArgs e)
        {
            updateCoilU16();
        }

        /// <summary>
        /// Keeps the register panel 80 px from the right edge and both start combos right-aligned
        /// with a 10 px margin.
        /// </summary>
        void tabControl1_SizeChanged(object sender, EventArgs e)
        {
            pnlRegisterMode.Left = tabComm.Width - 80;
            cmbRegStart.Left = tabComm.Width - cmbRegStart.Width - 10;
            cmbCoilStart.Left = tabComm.Width - cmbCoilStart.Width - 10;
        }

        /// <summary>
        /// Edits the double-clicked holding register. The current value is shown in the chosen
        /// number format, and the entered raw word is written back.
        /// </summary>
        void trvRegister_DoubleClick(object sender, EventArgs e)
        {
            if (trvRegister.SelectedNode != null)
            {
                if (trvRegister.SelectedNode.Level == 1)
                {
                    string value = trvRegister.SelectedNode.Text;
                    if (value.IndexOf(' ') < 0) return;
                    value = value.Substring(0, value.IndexOf(' '));
                    int index = Convert.ToInt32(value);
                    int uw;
                    int i = index;
                    // Outside gateway mode the node number is absolute, so the start is subtracted
                    // to get the array index. Example: start 40, node "45" gives index 5 and
                    // writes to 45. In gateway mode, node "5" reads index 5 and the write below
                    // adds the start to reach 45.
                    if (!normalRegisterGatewayMode)
                        i = index - normalRegisterStart;

                    // Signed reads are used for S16 and both decimal views so negative values
                    // display correctly.
                    if (rdbS16.Checked || rdbD1.Checked || rdbD2.Checked)
                        uw = normalRegister.getRegister_S16(i);
                    else
                        uw = normalRegister.getRegister_U16(i);
                    timer1.Stop();
                    FunctionEnum.ParaRegister paraRegister = FunctionEnum.ParaRegister.cHd4RegU16;
                    float fv = uw;
                    if (rdbS16.Checked)
                    {
                        paraRegister = FunctionEnum.ParaRegister.cHd4RegS16;
                    }
                    else if (rdbD1.Checked)
                    {
                        // D1 shows one decimal place, so raw 235 becomes 23.5. D2 divides by 100
                        // for two decimal places.
                        fv /= 10.0f;
                        paraRegister = FunctionEnum.ParaRegister.cHd4RegD1;
                    }
                    else if (rdbD2.Checked)
                    {
                        fv /= 100.0f;
                        paraRegister = FunctionEnum.ParaRegister.cHd4RegD2;
                    }
                    InputRegister inp = new InputRegister(paraRegister, fv.ToString());
                    if (inp.ShowDialog() == DialogResult.Yes)
                    {
                        if (inp.Ok)
                        {
                            if (normalRegisterGatewayMode)
                                index += normalRegisterStart;
                            SendWriteNormalRegister(index, inp.U16Value);
                        }
                    }
                    timer1.Start();
                }
            }
        }


        /// <summary>
        /// Shows "Wait..." on every system label until ReadSystemRegister fills them in.
        /// </summary>
        void systemRegReload()
        {
            lblFirmware.Text = "Wait...";
            lblPS.Text = "Wait...";
            lblPC.Text = "Wait...";
            lblDDCVer.Text = "Wait...";
            lblDDCLen.Text = "Wait...";
            lblDDCModDateTime.Text = "Wait...";
            lblDDCRunIndex.Text = "Wait...";
            lblDDCTempBf.Text = "Wait...";
            lblLocalTime.Text = "Wait...";
            lblSecurity.Text = "Wait...";
            lblLicnesekey.Text = "Wait...";
            lblExpansion.Text = "Wait...";
            ReadSystemRegister(null, -1);
        }

        /// <summary>
        /// Only child nodes are reset. The top-level group nodes keep their text.
        /// </summary>
        void ReloadTreeview(TreeView tv)
        {
            for (int i = 0; i < tv.Nodes.Count; i++) 
            {
                for (int j = 0; j < tv.Nodes[i].Nodes.Count; j++) 
                {
                    tv.Nodes[i].Nodes[j].Text = "Wait...";
                }
            }
        }

        void normalRegReload()
        {
            ReloadTreeview(trvRegister);
            ReadNormalRegister(null,-1);
        }

        void branchReload()
        {
            ReloadTreeview(trvBranch);
            ReadSystemRegister(null, -1);
        }

        void normalCoilReload()
        {
            ReloadTreeview(trvCoil);
            ReadNormalCoil(null,-1);
        }

        /// <summary>
        /// Each port node loses its IO type in Tag, its children and its icon. SetIO_Click treats a
        /// null Tag as gpio_port_None.
        /// </summary>
        void IOReload()
        {
            ReadSystemRegister(null, -1);

            for (int i = 0; i < trvIO.Nodes.Count; i++)
            {
                trvIO.Nodes[i].Tag = null;
                trvIO.Nodes[i].Text = "Waiting...";
                trvIO.Nodes[i].Nodes.Clear();
                trvIO.Nodes[i].SelectedImageIndex = 7;
                trvIO.Nodes[i].ImageIndex = 7;
            }
        }

        /// <summary>
        /// Resets every view to placeholders and queues fresh reads. The system registers are
        /// requested by three of these reload steps. RegisterNb is set back to 32 after the
        /// reloads.
        /// </summary>
        public void refresh()
        {          
            Clear();
           systemRegReload();
            normalRegReload();
            branchReload();
            normalCoilReload();
            IOReload();
            RegisterNb = 32;
        }

        void tsbFresh_Click(object sender, EventArgs e)
        {
            refresh();
            tsbPlay_Click(null, null);
        }

        void cmbRegister_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateFloatRegister();
        }

        /// <summary>
        /// Do is saved to PreDo because the write cases in timer1_Tick restore Do from PreDo once
        /// the write finishes or fails.
        /// </summary>
        public void TimeSync()
        {
            PreDo = Do;
            SendWriteTime();
        }

        void tsbClock_Click(object sender, EventArgs e)
        {
            TimeSync();
        }

        /// <summary>
        /// Changes an output channel from the IO tree. Each port node's Tag holds its IO type, and
        /// each child's text starts with the channel number followed by '('.
        /// </summary>
        void trvIO_DoubleClick(object sender, EventArgs e)
        {
            if (trvIO.SelectedNode != null)
            {
                if (trvIO.SelectedNode.Level == 1)
                {                    
                    IO_Type io = (IO_Type)trvIO.SelectedNode.Parent.Tag;
                    if (IO_Port.isOutput(io, trvIO.SelectedNode.Index))
                    {
                        string value = trvIO.SelectedNode.Text;
                        if (value.IndexOf(' ') < 0)
                        {
                            return;
                        }
                        value = value.Substring(0, value.IndexOf(' '));
                        int port = Convert.ToInt32(value.Substring(0, value.IndexOf('(')));
                        if (IO_Port.isDIO(io))
                        {
                            if (trvIO.SelectedNode.Text.EndsWith("ON"))
                                value = "OFF";
                            else
                                value = "ON";
                            timer1.Stop();
                            // Each port has four channels numbered from 1. Example: port node 2,
                            // channel 3 gives coil 2 * 4 + 3 - 1 = 10.
                            int coil = trvIO.SelectedNode.Parent.Index * 4 + port - 1;
                            if (MessageBox.Show(LangTools.GetString("sAreSetValueTo", "DO-" + trvIO.SelectedNode.Parent.Index.ToString() + "-" + port.ToString()) + " \"" + value + "\"", LangTools.GetString("sModify"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                SendWriteNormalCoil(coil, value.Equals("ON"));
                            }
                            timer1.Start();
                        }
                        else
                        {
                            int register = trvIO.SelectedNode.Parent.Index * 4 + port - 1;
                            float result = normalRegister.getRegister_U16(register);
                            timer1.Stop();
                            // Channels in PWM-Hz mode take a raw frequency in Hz, which is written
                            // without scaling.
                            if (isPWM_Hz(io, trvIO.SelectedNode.Index))
                            {
                                InputRegister inp = new InputRegister(FunctionEnum.ParaRegister.AOHzMode, result.ToString());
                                if (inp.ShowDialog() == DialogResult.Yes)
                                {
                                    if (inp.Ok)
                                    {
                                        int port2 = trvIO.SelectedNode.Parent.Index;
                                        string message = LangTools.GetString("sFrequencyOf", "PWM " + port2.ToString() + "-" + port.ToString());

                                        if (MessageBox.Show(LangTools.GetString("sAreSetValueTo", message) + " \"" + inp.U16Value + "Hz\"", LangTools.GetString("sModify"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            SendWriteNormalRegister(register, inp.U16Value);
                                        }
                                    }
                                }
                                timer1.Start();
                            }
                            else
                            {
                                // Other analog outputs are shown as a percentage of 65532.
                                // Example: raw 32766 shows as 50.00.
                                result = result * 100.0f / 65532.0f;
                                InputRegister inp = new InputRegister(FunctionEnum.ParaRegister.AOInputMode, result.ToString("f2"));
                                if (inp.ShowDialog() == DialogResult.Yes)
                                {
                                    if(inp.Ok)
                                    {
                                        float fValue = inp.U16Value;
                                        string message;
                                        // The dialog returns hundredths of a percent. Dividing by
                                        // 100 gives percent, and the value is scaled back to raw
                                        // on confirm: 50.00 becomes 32766.
                                        fValue /= 100f;
                                        if (io == IO_Type.gpio_port_2PWM)
                                        {
                                            message = LangTools.GetString("sFrequencyOf", "PWM" + (port - 2).ToString());
                                        }
                                        else
                                        {
                                            message = LangTools.GetString("sAreSetValueTo", "AO-" + trvIO.SelectedNode.Parent.Index.ToString() + "-" + port.ToString());
                                        }
                                        if (MessageBox.Show(message + " \"" + fValue.ToString("f2") + "%\"", LangTools.GetString("sModify"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                        {
                                            fValue = fValue * 65532.0f / 100.0f;
                                            ushort w = (ushort)fValue;
                                            SendWriteNormalRegister(register, w);
                                        }
                                    }
                                }
                                timer1.Start();
                            }
                        }
                    }
                }
                else if (trvIO.SelectedNode.Nodes.Count == 0)
                {
                    // A top-level port node with no children opens the IO type editor.
                    SetIO_Click(null, null);
                }
            }
        }

        void SetIO_Click(object sender, EventArgs e)
        {
            // One type and one capability mask are collected per port node, in tree order, for the
            // editor.
            IO_Type[] type = new IO_Type[trvIO.Nodes.Count];
            ushort[] canbe = new ushort[trvIO.Nodes.Count];
            for (int i = 0; i < trvIO.Nodes.Count; i++)
            {
                if (trvIO.Nodes[i].Tag != null)
                    type[i] = (IO_Type)trvIO.Nodes[i].Tag;
                else
                    type[i] = IO_Type.gpio_port_None;
                canbe[i] = systemRegister.Port_CanBe(i);
            }


            SetIOUI ui = new SetIOUI(type, canbe);
            if (ui.ShowDialog() == DialogResult.Yes)
            {
                // PreDo is saved so the tick can return to the current state after the port write.
                // The tree is then reset to "Waiting..." until the new configuration is read back.
                PreDo = Do;
                SendIOPort(ui.IO_Types);
                IOReload();
            }
        }

        /// <summary>
        /// Edits a 32-bit value starting at numRegister in the format chosen in cmbRegister. Float
        /// sends FValue, and U32 and S32 send U32Value, with the gateway start offset added as in
        /// the single-register editor.
        /// </summary>
        void lblRegister_Click(object sender, EventArgs e)
        {
            FunctionEnum.ParaRegister para = FunctionEnum.ParaRegister.cHd4RegFloat;

            // The dialog type defaults to Float. The write switch below has no default branch, so
            // an unlisted selection writes nothing.
            switch ((string)cmbRegister.SelectedItem)
            {
                case "Float":
                    para = FunctionEnum.ParaRegister.cHd4RegFloat;
                    break;
                case "U32":
                    para = FunctionEnum.ParaRegister.cHd4RegU32;
                    break;
                case "S32":
                    para = FunctionEnum.ParaRegister.cHd4RegS32;
                    break;
            }

            InputRegister inp = new InputRegister(para, lblRegister.Text);

            if (inp.ShowDialog() == DialogResult.Yes && inp.Ok)
            {
                switch ((string)cmbRegister.SelectedItem)
                {
                    case "Float":
                        if (normalRegisterGatewayMode)
                            SendWriteNormalRegister((int)numRegister.Value + normalRegisterStart, inp.FValue);
                        else
                            SendWriteNormalRegister((int)numRegister.Value, inp.FValue);
                        break;
                    case "U32":
                    case "S32":
                        if (normalRegisterGatewayMode)
                            SendWriteNormalRegister((int)numRegister.Value + normalRegisterStart, inp.U32Value);
                        else
                            SendWriteNormalRegister((int)numRegister.Value, inp.U32Value);
                        break;
                }
            }
        }

        void showHelp(string text)
        {
            new HelpForm(text).ShowDialog();
        }

        void tsmiAboutSystemParameter_Click(object sender, EventArgs e)
        {
            showHelp(LangTools.GetString("hlpSystemVariable"));
        }

        void tsmiAboutIO_Click(object sender, EventArgs e)
        {
            showHelp(LangTools.GetString("hlpInputOuput"));
        }

        void tmsiAboutRegister_Click(object sender, EventArgs e)
        {
            showHelp(LangTools.GetString("hlpRegister"));
        }

        void tsmiAboutCoil_Click(object sender, EventArgs e)
        {
            showHelp(LangTools.GetString("hlpCoil"));
        }

        void tsmiAboutBranch_Click(object sender, EventArgs e)
        {
            showHelp(LangTools.GetString("hlpBranch"));
        }

        void tsmiAboutCommCtl_Click(object sender, EventArgs e)
        {
            // In utility mode the About dialog replaces the parameter-window help.
            if (utilityMode)
            {
                Utility.defined.showAbout();
            }
            else
            {
                showHelp(LangTools.GetString("hlpParameterWindows"));
            }

        }

        /// <summary>
        /// The toolbar colour follows whichever button became visible while the control is shown:
        /// tan when Play appears, pale green when Pause appears, as in timer1_Tick.
        /// </summary>
        void tsbPlay_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                this.toolStrip2.BackColor = Color.Tan;
            }
        }

        void tsbPause_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                toolStrip2.BackColor = Color.PaleGreen;
            }
        }

        public event myDelegate SelEvent;
        public event gotNTCValue gotValue;

        /// <summary>
        /// Every selection change clears the views. The HoldTscbDDC32e flag stops the two device
        /// combos from re-triggering each other while one mirrors the other. Example: a change in
        /// tscbDDC32e1 sets tscbDDC32e, whose handler refreshes but skips this block.
        /// </summary>
        void tscbDDC32e_SelectedIndexChanged(object sender, EventArgs e)
        {
            refresh();
            if (!HoldTscbDDC32e)
            {
                HoldTscbDDC32e = true;
                tscbDDC32e1.SelectedItem = tscbDDC32e.SelectedItem;
                getHostname();
                HoldTscbDDC32e = false;
                // Choosing a device while idle starts polling from the first step of the read
                // sequence.
                if (Do == toDo.None)
                {
                    Do = toDo.ReadNormal;
                    timer1.Enabled = true;
                    Process_Cnt = 0;
                }
            }
        }

        void tscbDDC32e1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!HoldTscbDDC32e)
            {
                HoldTscbDDC32e = true;
                tscbDDC32e.SelectedItem = tscbDDC32e1.SelectedItem;
                getHostname();
                HoldTscbDDC32e = false;
            }
        }

        /// <summary>
        /// Wraps the name in a DDC32eFinder and passes it to toFindDDC32e.
        /// </summary>
        public void VirtualDDC(string name)
        {
            toFindDDC32e(new BralaNex.UcpClient.DDC32eFinder(name));
        }
    }
}
