namespace BralaNex.Comm
{
    using global::Language;
    using BralaNex;
    using BralaNex.Gateway;
    using BralaNex.IO;
    using BralaNex.Listen;
    using BralaNex.myTcpClient;
    using BralaNex.Utility;
    using ICSharpCode.TextEditor;
    using ICSharpCode.TextEditor.Document;
    using System;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class CommControl : UserControl
    {
        private System.Collections.Generic.List<byte[]> MsgArray = new System.Collections.Generic.List<byte[]>();
        private ToolStripComboBox tcbCommList;
        private ToolStripComboBox tcbMode;
        private ToolStripComboBox tscbDDC32e1;
        private NormalCoil normalCoil = new NormalCoil(null, -1);
        private NormalRegister normalRegister = new NormalRegister(null, -1);
        private byte[] revData;
        private SystemRegister systemRegister = new SystemRegister(null, -1);
        /// <summary>
        /// runIndex starts at 0xffff, and Clear sets it back to the same value.
        /// </summary>
        private int runIndex = 0xffff;
        private int waitCnt;
        /// <summary>
        /// 0x2580 is 9600, the same baud rate that ToLoaderCommType and the failed-parse branch of
        /// setCommFormat use.
        /// </summary>
        private int preBaudRate = 0x2580;
        /// <summary>
        /// Do holds the job the control is working on. PreDo keeps the job that Do held before most
        /// public calls replaced it.
        /// </summary>
        private toDo Do;
        private toDo PreDo;
        /// <summary>
        /// UID is copied from SlaveAddress just before each transfer thread starts, so the thread
        /// uses the address that was current at start even if tsnAddr changes during the transfer.
        /// </summary>
        private byte UID = 0xff;
        /// <summary>
        /// DDC_Data is shared between the UI thread and the transfer threads: read threads fill it
        /// and send threads read it. doReadDDC and doLoadDDC set it to null first, so null means no
        /// data has arrived yet.
        /// </summary>
        private byte[] DDC_Data;
        private byte[] Translator_Data;
        private ushort Translator_Length;
        private int Process_Cnt;
        private int regNb = 0x20;
        private byte[] WriteData;
        private byte[] ReadData;
        private TextEditorControl codeEditor;
        private RichTextBox RtbMsg;
        private int password;
        private bool runIndexChanged;
        private ushort breakIndex;
        private string ipAddress = "";
        /// <summary>
        /// 0x1f6 (502) is the TCP port given to every ModbusTcp connection made here.
        /// </summary>
        private int _port = 0x1f6;
        private ToolStripStatusLabel tssLabel;
        private ToolStripButton tsbDebug;
        private DebugReadCoilRegBranch debugCoilRegBranch;
        private bool utilityMode;
        private ushort[] u16GwState = null;
        private byte[] NewDdc = null;
        private byte[] CommentCode = null;
        private SerialPort serialPort1;
        private StopBits preStopBits;
        /// <summary>
        /// SaveCommType fills preStopBits and preParity together with preBaudRate.
        /// </summary>
        private Parity preParity = Parity.None;
        private Firmware firmware;
        private byte[] wLicenseCode;
        private byte[] UniqueId;
        private int ReadGwStateCnt;
        private Thread transferThread;
        private ushort TransId = 0;
        private TcpClientWithTimeout TcpConnection;
        private System.Collections.Generic.List<byte[]> udpArray = new System.Collections.Generic.List<byte[]>();
        /// <summary>
        /// Gateway UDP transfers always open this fixed port and ignore _port.
        /// </summary>
        private const int gw_udp_port = 47383;
        private UDP_Server gw_UDP;
        private LicenseCodeClass license;
        private KeyComm keyComm;
        private WebComm tcpComm;
        private uint TcpWaitCnt;
        private int udpcnt;
        private string ReadUniqueIdToFileName = "";
        private Thread UdpSendThread;
        private int FindDDC32eTimer;
        private CommControl.myDelegate m = null;
        private CommControl.gotNTCValue n = null;
        private bool HoldTscbDDC32e;
        private IContainer components = null;
        private Panel pnlParameter;
        private ToolStrip toolStrip2;
        private ToolStripButton tsbPlay;
        private ToolStripButton tsbPause;
        private ToolStripButton tsbFresh;
        private System.Windows.Forms.Timer timer1;
        private ToolStripButton tsbClock;
        private TabControl tabComm;
        private TabPage tabDDC;
        private TabPage tabIO;
        private TabPage tabRegister;
        private TabPage tabCoil;
        private TabPage tabBranch;
        private ToolStripButton tsbNext;
        private Label label1;
        private Label lblFM;
        private Label lblLocalTime;
        private Label label3;
        private Label label2;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label lblDDCTempBf;
        private Label lblDDCRunIndex;
        private Label lblDDCModDateTime;
        private Label lblDDCLen;
        private Label lblDDCVer;
        private Label lblPC;
        private Label lblPS;
        private Label lblFirmware;
        private Label label8;
        private TreeView trvBranch;
        private TreeView trvCoil;
        private TreeView trvRegister;
        private Panel pnlRegister;
        private Panel panel1;
        private Label lblCoilU16;
        private NumericUpDown numCoilU16;
        private Label label9;
        private Panel pnlRegisterMode;
        private RadioButton rdbHEX;
        private RadioButton rdbS16;
        private RadioButton rdbU16;
        private Label lblSecurity;
        private Label label11;
        private Label lblRegister;
        private NumericUpDown numRegister;
        private Label label12;
        private ComboBox cmbRegister;
        private TreeView trvIO;
        private ImageList imageList1;
        private Panel panel2;
        private Button btnSetIO;
        private RadioButton rdbCoilOct;
        private RadioButton rdbCoilHex;
        private Label label10;
        private ContextMenuStrip cmsSystem;
        private ToolStripMenuItem tsmiAboutSystemParameter;
        private ContextMenuStrip cmsIO;
        private ToolStripMenuItem tsmiAboutIO;
        private ContextMenuStrip cmsRegister;
        private ToolStripMenuItem tmsiAboutRegister;
        private ContextMenuStrip cmsCoil;
        private ToolStripMenuItem tsmiAboutCoil;
        private ContextMenuStrip cmsBranch;
        private ToolStripMenuItem tsmiAboutBranch;
        private RadioButton rdbD2;
        private RadioButton rdbD1;
        private ToolStripButton tsmiAboutCommCtl;
        private Label lblLicnesekey;
        private Label label14;
        private Label lblExpansion;
        private Label label15;
        private ToolStripComboBox tscbDDC32e;
        private ComboBox cmbRegStart;
        private ComboBox cmbCoilStart;
        private TabPage tabConfig;
        private TextBox txtName;
        private Label lblName;
        private Label lblPort;
        private TextBox txtgateway;
        private Label lblGateway;
        private TextBox txtMask;
        private Label lblMask;
        private TextBox txtIP;
        private Label lblIP;
        private CheckBox chkDHCP;
        private NumericUpDown numTcpPort;
        private Button btnWrite;
        private Panel pnlEditMode;
        private TextBox lblMAC;
        private TextBox lblUniqueID;
        private Button btnRestart;
        private ToolStripNumberControl tsnAddr;

        /// <summary>
        /// Builds the controls, then hides the second tool strip and detaches the five device tabs
        /// by clearing their Parent. initCommControl is not run, so tsbDebug stays null and the
        /// tree images are not assigned.
        /// </summary>
        public CommControl()
        {
            this.InitializeComponent();
            this.toolStrip2.Visible = false;
            this.tabDDC.Parent = null;
            this.tabIO.Parent = null;
            this.tabRegister.Parent = null;
            this.tabCoil.Parent = null;
            this.tabBranch.Parent = null;
        }

        public CommControl(ToolStripButton TsbDebug)
        {
            this.initCommControl(TsbDebug);
        }

        /// <summary>
        /// Builds the controls, selects the first entry of cmbRegister and assigns tree images. In
        /// trvRegister, the first half of the top-level nodes get image 8 and the rest get image 0;
        /// trvCoil uses 9 and 1 the same way. Each child copies its parent's image, and the
        /// selected image is set equal so the icon does not change on selection. Half is Count / 2
        /// rounded down, so with 5 nodes, nodes 0 and 1 get the first image and nodes 2 to 4 the
        /// second.
        /// </summary>
        public void initCommControl(ToolStripButton TsbDebug)
        {
            this.InitializeComponent();
            this.cmbRegister.SelectedIndex = 0;
            for (int i = 0; i < this.trvRegister.Nodes.Count; i++)
            {
                if (i < (this.trvRegister.Nodes.Count / 2))
                {
                    this.trvRegister.Nodes[i].ImageIndex = 8;
                }
                else
                {
                    this.trvRegister.Nodes[i].ImageIndex = 0;
                }
                this.trvRegister.Nodes[i].SelectedImageIndex = this.trvRegister.Nodes[i].ImageIndex;
                for (int j = 0; j < this.trvRegister.Nodes[i].Nodes.Count; j++)
                {
                    this.trvRegister.Nodes[i].Nodes[j].SelectedImageIndex = this.trvRegister.Nodes[i].ImageIndex;
                    this.trvRegister.Nodes[i].Nodes[j].ImageIndex = this.trvRegister.Nodes[i].ImageIndex;
                }
            }
            for (int k = 0; k < this.trvCoil.Nodes.Count; k++)
            {
                if (k < (this.trvCoil.Nodes.Count / 2))
                {
                    this.trvCoil.Nodes[k].ImageIndex = 9;
                }
                else
                {
                    this.trvCoil.Nodes[k].ImageIndex = 1;
                }
                this.trvCoil.Nodes[k].SelectedImageIndex = this.trvCoil.Nodes[k].ImageIndex;
                for (int m = 0; m < this.trvCoil.Nodes[k].Nodes.Count; m++)
                {
                    this.trvCoil.Nodes[k].Nodes[m].SelectedImageIndex = this.trvCoil.Nodes[k].ImageIndex;
                    this.trvCoil.Nodes[k].Nodes[m].ImageIndex = this.trvCoil.Nodes[k].ImageIndex;
                }
            }
            this.tsbDebug = TsbDebug;
        }

        /// <summary>
        /// The visibility set here lasts only until the next LoadLang call, which sets it from
        /// defined.isPRIVOVO.
        /// </summary>
        public CommControl(ToolStripButton TsbDebug, bool aboutBtn)
        {
            this.initCommControl(TsbDebug);
            this.tsmiAboutCommCtl.Visible = aboutBtn;
        }

        /// <summary>
        /// Loads button and menu texts from LangTools, then copies each button's text into its tool
        /// tip, so the tool tips must be set after the texts. Utility mode picks a different label
        /// for tsmiAboutCommCtl.
        /// </summary>
        public void LoadLang()
        {
            if (this.utilityMode)
            {
                this.tsmiAboutCommCtl.Text = LangTools.GetString("sAbout");
            }
            else
            {
                this.tsmiAboutCommCtl.Text = LangTools.GetString("hlpParameterWindows");
            }
            this.tsbClock.Text = LangTools.GetString("sTimSeync");
            this.tsbFresh.Text = LangTools.GetString("sRefresh");
            this.tsbPause.Text = LangTools.GetString("sPause");
            this.tsbPlay.Text = LangTools.GetStringWithoutShortcut("sRun");
            this.btnSetIO.Text = LangTools.GetString("sSetIO");
            this.btnWrite.Text = LangTools.GetString("sConfirm");
            this.btnRestart.Text = LangTools.GetString("sRestart");
            this.tsmiAboutCommCtl.ToolTipText = this.tsmiAboutCommCtl.Text;
            this.tsbClock.ToolTipText = this.tsbClock.Text;
            this.tsbFresh.ToolTipText = this.tsbFresh.Text;
            this.tsbPause.ToolTipText = this.tsbPause.Text;
            this.tsbPlay.ToolTipText = this.tsbPlay.Text;
            this.tsmiAboutSystemParameter.Text = LangTools.GetString("sAboutSystemParameter");
            this.tsmiAboutIO.Text = LangTools.GetString("sAboutIO");
            this.tmsiAboutRegister.Text = LangTools.GetString("sAboutRegister");
            this.tsmiAboutCoil.Text = LangTools.GetString("sAboutCoil");
            this.tsmiAboutBranch.Text = LangTools.GetString("sAboutBranch");
            this.tsmiAboutCommCtl.Visible = defined.isPRIVOVO;
        }

        /// <summary>
        /// Sets the global language type before reloading the texts, then hides tsmiAboutCommCtl
        /// whatever LoadLang chose.
        /// </summary>
        public void LoadLang(string lang)
        {
            Language.LangTools.LanguageType = lang;
            this.LoadLang();
            this.tsmiAboutCommCtl.Visible = false;
        }

        /// <summary>
        /// Takes the owner's tool strip boxes and subscribes this control's handlers to their
        /// SelectedIndexChanged events. A second call with the same boxes subscribes again, so each
        /// change would then be handled twice.
        /// </summary>
        public void initCommLst(ToolStripComboBox commlist, ToolStripComboBox ddc32e1, ToolStripComboBox ddcmode)
        {
            this.tcbCommList = commlist;
            this.tscbDDC32e1 = ddc32e1;
            this.tcbMode = ddcmode;
            this.tcbCommList.SelectedIndexChanged += new EventHandler(this.tcbCommList_SelectedIndexChanged);
            this.tscbDDC32e1.SelectedIndexChanged += new EventHandler(this.tscbDDC32e1_SelectedIndexChanged);
            this.tcbMode.SelectedIndexChanged += new EventHandler(this.tcbMode_SelectedIndexChanged);
        }

        /// <summary>
        /// Creates the expression reader on first use, bound to systemRegister, and afterwards only
        /// replaces its expression. If the expression has no error and polling is idle (Do is Stop
        /// or timer1 is off), it starts ReadNormal polling and returns "Wait..." instead of a
        /// value. Later calls, and calls with an erroneous expression, return the reader's current
        /// Value.
        /// </summary>
        public string CoilRegBranch(string Expression)
        {
            Expression = Expression.Trim();
            if (this.debugCoilRegBranch == null)
            {
                this.debugCoilRegBranch = new DebugReadCoilRegBranch(Expression, this.systemRegister);
            }
            else
            {
                this.debugCoilRegBranch.Expression = Expression;
            }
            if (!this.debugCoilRegBranch.Error && ((this.Do == toDo.Stop) || !this.timer1.Enabled))
            {
                this.Do = toDo.ReadNormal;
                this.timer1.Enabled = true;
                return "Wait...";
            }
            return this.debugCoilRegBranch.Value;
        }

        private bool checkSupportDDC()
        {
            if (this.isUnsupportDDC)
            {
                MessageBox.Show(LangTools.GetString("sPS_Err_UnsupportDDC"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The counters are reset and the timer is disabled before the job changes and the received
        /// data is cleared. Re-enabling the timer afterwards makes the first tick of the new job
        /// come a full interval later. EraseDDC ticks every 500 ms; every other job passed here
        /// ticks every 150 ms.
        /// </summary>
        public void ChangeDDC(toDo todo)
        {
            this.Process_Cnt = 0;
            this.waitCnt = 0;
            this.PreDo = this.Do;
            this.Do = todo;
            this.timer1.Enabled = false;
            this.ClearRevData();
            if (this.Do == toDo.EraseDDC)
            {
                this.timer1.Interval = 500;
            }
            else
            {
                this.timer1.Interval = 150;
            }
            this.timer1.Enabled = true;
        }

        /// <summary>
        /// Follows the same restart pattern as ChangeDDC with a fixed 200 ms interval; breakIndex
        /// keeps the index passed in for the BreakDDC job.
        /// </summary>
        public void BreakDDC(ushort index)
        {
            this.Process_Cnt = 0;
            this.waitCnt = 0;
            this.PreDo = this.Do;
            this.Do = toDo.BreakDDC;
            this.timer1.Enabled = false;
            this.ClearRevData();
            this.timer1.Interval = 200;
            this.timer1.Enabled = true;
            this.breakIndex = index;
        }

        /// <summary>
        /// Drops cached coil and register values by replacing those objects with fresh ones built
        /// from (null, -1), and passes the same pair to ReadSystemRegister. It also resets the run
        /// index to 0xffff with no pending change and clears ReadData.
        /// </summary>
        public void Clear()
        {
            this.normalCoil = new NormalCoil(null, -1);
            this.normalRegister = new NormalRegister(null, -1);
            this.ReadSystemRegister(null, -1);
            this.runIndex = 0xffff;
            this.runIndexChanged = false;
            this.ReadData = null;
        }

        /// <summary>
        /// Shows an error box and returns false without changing any state when the device reports
        /// an unsupported program status. Otherwise it clears DDC_Data, keeps the editor and
        /// message box for the ReadDDC job and restarts timer1 at 300 ms. The read itself is not
        /// started here.
        /// </summary>
        private bool doLoadDDC(TextEditorControl editor, RichTextBox rtbmsg)
        {
            if (this.checkSupportDDC())
            {
                this.DDC_Data = null;
                this.Process_Cnt = 0;
                this.waitCnt = 0;
                this.PreDo = this.Do;
                this.Do = toDo.ReadDDC;
                this.codeEditor = editor;
                this.RtbMsg = rtbmsg;
                this.timer1.Enabled = false;
                this.ClearRevData();
                this.timer1.Interval = 300;
                this.timer1.Enabled = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks the transport from the mode and runs the read on a new thread: TCP for DDC32e and
        /// virtual modes, UDP for gateway mode, and the serial port otherwise. In the TCP modes
        /// with an empty ipAddress nothing starts and DDC_Data stays null. The length, firmware
        /// version and start address are whatever the last system register read left in
        /// systemRegister.
        /// </summary>
        private void doReadDDC()
        {
            this.DDC_Data = null;
            this.UID = this.SlaveAddress;
            if (this.isDDC32eMode || this.isVirtualDDCMode)
            {
                if (this.ipAddress != "")
                {
                    this.transferThread = new Thread(new ThreadStart(this.TcpReadDDC));
                    this.transferThread.Start();
                }
            }
            else if (this.isGatewayMode)
            {
                this.transferThread = new Thread(new ThreadStart(this.UdpReadDDC));
                this.transferThread.Start();
            }
            else
            {
                this.transferThread = new Thread(new ThreadStart(this.UartReadDDC));
                this.transferThread.Start();
            }
        }

        /// <summary>
        /// Runs on transferThread. The connection is disposed when the using block ends, and the
        /// result replaces DDC_Data from this thread.
        /// </summary>
        private void TcpReadDDC()
        {
            using (ModbusTcp tcp = new ModbusTcp(this.ipAddress, this._port))
            {
                this.DDC_Data = tcp.ReadDDC(this.UID, this.systemRegister.DDC_Length, this.systemRegister.Firmware_Version, this.systemRegister.DDC_Start_Address);
            }
        }

        /// <summary>
        /// Any open gateway UDP server is closed and gw_UDP is set to null before the one-shot
        /// ModbusUdp on port 47383 is used, so gw_UDP is null after every gateway read or write.
        /// </summary>
        private void UdpReadDDC()
        {
            if (this.gw_UDP != null)
            {
                if (this.gw_UDP.IsOpen)
                {
                    this.gw_UDP.Close();
                }
                this.gw_UDP = null;
            }
            using (ModbusUdp udp = new ModbusUdp(this.ipAddress, gw_udp_port))
            {
                this.DDC_Data = udp.ReadDDC(this.UID, this.systemRegister.DDC_Length, this.systemRegister.Firmware_Version, this.systemRegister.DDC_Start_Address);
            }
        }

        /// <summary>
        /// Uses serialPort1 with whatever baud rate, parity and stop bits it holds at that moment.
        /// </summary>
        private void UartReadDDC()
        {
            using (ModbusRTU rtu = new ModbusRTU(this.serialPort1))
            {
                this.DDC_Data = rtu.ReadDDC(this.UID, this.systemRegister.DDC_Length, this.systemRegister.Firmware_Version, this.systemRegister.DDC_Start_Address);
            }
        }

        /// <summary>
        /// Uses the same transport choice as doReadDDC but sends the current DDC_Data, which is not
        /// cleared first. In the TCP modes with an empty ipAddress nothing is sent.
        /// </summary>
        private void doSendDDC()
        {
            this.UID = this.SlaveAddress;
            if (this.isDDC32eMode || this.isVirtualDDCMode)
            {
                if (this.ipAddress != "")
                {
                    this.transferThread = new Thread(new ThreadStart(this.TcpSendDDC));
                    this.transferThread.Start();
                }
            }
            else if (this.isGatewayMode)
            {
                this.transferThread = new Thread(new ThreadStart(this.UdpSendDDC));
                this.transferThread.Start();
            }
            else
            {
                this.transferThread = new Thread(new ThreadStart(this.UartSendDDC));
                this.transferThread.Start();
            }
        }

        private void TcpSendDDC()
        {
            using (ModbusTcp tcp = new ModbusTcp(this.ipAddress, this._port))
            {
                tcp.WriteDDC(this.DDC_Data, this.UID, this.systemRegister.Firmware_Version);
            }
        }

        private void UdpSendDDC()
        {
            if (this.gw_UDP != null)
            {
                if (this.gw_UDP.IsOpen)
                {
                    this.gw_UDP.Close();
                }
                this.gw_UDP = null;
            }
            using (ModbusUdp udp = new ModbusUdp(this.ipAddress, gw_udp_port))
            {
                udp.WriteDDC(this.DDC_Data, this.UID, this.systemRegister.Firmware_Version);
            }
        }

        private void UartSendDDC()
        {
            using (ModbusRTU rtu = new ModbusRTU(this.serialPort1))
            {
                rtu.WriteDDC(this.DDC_Data, this.UID, this.systemRegister.Firmware_Version);
            }
        }

        /// <summary>
        /// Clearing NewDdc marks a plain read, while compareDDC keeps new data for the same read
        /// job. CommentCode is left as it was.
        /// </summary>
        public bool LoadDDC(TextEditorControl editor, RichTextBox rtbmsg)
        {
            this.NewDdc = null;
            return this.doLoadDDC(editor, rtbmsg);
        }

        /// <summary>
        /// Both arrays are stored by reference before the same read job as LoadDDC starts;
        /// CommentLength reports 0 when comment is null.
        /// </summary>
        public bool compareDDC(TextEditorControl editor, RichTextBox rtbmsg, byte[] newDdc, byte[] comment)
        {
            this.NewDdc = newDdc;
            this.CommentCode = comment;
            return this.doLoadDDC(editor, rtbmsg);
        }

        /// <summary>
        /// Keeps the caller's array and switches to WriteTranslator with a 500 ms interval. It
        /// returns true whatever happens later, so the result says nothing about the transfer.
        /// </summary>
        public bool SendTranslatorFile(byte[] data)
        {
            this.Translator_Data = data;
            this.Process_Cnt = 0;
            this.waitCnt = 0;
            this.PreDo = this.Do;
            this.Do = toDo.WriteTranslator;
            this.timer1.Enabled = false;
            this.ClearRevData();
            this.timer1.Interval = 500;
            this.timer1.Enabled = true;
            return true;
        }

        /// <summary>
        /// Clears Translator_Data, so TranslatorFile returns null until the field is set again; the
        /// timer runs at 300 ms.
        /// </summary>
        public bool LoadTranslatorFile()
        {
            this.Translator_Data = null;
            this.Process_Cnt = 0;
            this.waitCnt = 0;
            this.PreDo = this.Do;
            this.Do = toDo.ReadTranslator;
            this.timer1.Enabled = false;
            this.ClearRevData();
            this.timer1.Interval = 300;
            this.timer1.Enabled = true;
            return true;
        }

        /// <summary>
        /// With a null firmware, or one whose Ok is false, nothing happens. Otherwise timer1 is
        /// switched on and UID is taken first. The upload then starts only over TCP (DDC32e or
        /// virtual mode with a non-empty ipAddress) or over serial (any mode other than gateway).
        /// When a thread starts, the interval becomes 100 ms and Do becomes SendFirmware without
        /// PreDo being updated.
        /// </summary>
        public void SendFirmware(Firmware fm)
        {
            if ((fm != null) && fm.Ok)
            {
                this.firmware = fm;
                if (!this.timer1.Enabled)
                {
                    this.timer1.Enabled = true;
                }
                this.UID = this.SlaveAddress;
                if (this.isDDC32eMode || this.isVirtualDDCMode)
                {
                    if (this.ipAddress != "")
                    {
                        this.transferThread = new Thread(new ThreadStart(this.TcpSendFirmware));
                        this.transferThread.Start();
                        this.timer1.Interval = 100;
                        this.Do = toDo.SendFirmware;
                    }
                }
                else if (!this.isGatewayMode)
                {
                    this.transferThread = new Thread(new ThreadStart(this.UartSendFirmware));
                    this.transferThread.Start();
                    this.timer1.Interval = 100;
                    this.Do = toDo.SendFirmware;
                }
            }
        }

        private void TcpSendFirmware()
        {
            using (ModbusTcp tcp = new ModbusTcp(this.ipAddress, this._port))
            {
                tcp.WriteFirmware(this.firmware, this.UID);
            }
        }

        private void UartSendFirmware()
        {
            using (ModbusRTU rtu = new ModbusRTU(this.serialPort1))
            {
                rtu.WriteFirmware(this.firmware, this.UID);
            }
        }

        /// <summary>
        /// Matches the lower-cased, trimmed format against CommTypes and stops at the first hit, so
        /// "9600,8,n,2", listed at indexes 0 and 6, is always sent as 0. An unknown format only
        /// shows a message box. Otherwise the current serial settings are saved and the port is
        /// switched to 9600 baud, no parity and two stop bits. A frame carrying the index is then
        /// sent to address 0xff, and Do becomes SetCommType.
        /// </summary>
        public void setLoaderComm(string sFormat)
        {
            int index = -1;
            sFormat = sFormat.ToLower().Trim();
            for (int i = 0; i < this.CommTypes.Length; i++)
            {
                if (sFormat.Equals(this.CommTypes[i]))
                {
                    index = i;
                    break;
                }
            }
            if (index < 0)
            {
                MessageBox.Show("Error Format : " + sFormat);
            }
            else
            {
                this.SaveCommType();
                this.ToLoaderCommType();
                this.WriteData = this.systemRegister.WriteCommType(0xff, (byte) index);
                this.SendData(this.WriteData, true);
                this.PreDo = this.Do;
                this.Do = toDo.SetCommType;
            }
        }

        /// <summary>
        /// Acts only when timer1 is off, by running the same handler as the Play button.
        /// </summary>
        public void Play()
        {
            if (!this.timer1.Enabled)
            {
                this.tsbPlay_Click(null, null);
            }
        }

        public ushort RegisterValue(int id)
        {
            return this.normalRegister.getRegister_U16(id);
        }

        /// <summary>
        /// An open port is closed first, and the new settings are applied while it stays closed.
        /// The baud rate is the text before the first comma; parity comes from ",e," or ",o,",
        /// otherwise None. Two stop bits are used only when the text ends in ",2". For example,
        /// "19200,8,e,1" gives 19200 baud, even parity and one stop bit. Only lower-case letters
        /// match, and a baud rate that does not parse falls back to 9600 baud, no parity and two
        /// stop bits.
        /// </summary>
        public void setCommFormat(string sFormat)
        {
            if (this.serialPort1.IsOpen)
            {
                this.closePort();
            }
            int baudRate = 0;
            if (int.TryParse(sFormat.Substring(0, sFormat.IndexOf(',')), out baudRate))
            {
                this.serialPort1.BaudRate = baudRate;
                if (sFormat.IndexOf(",e,") > 0)
                {
                    this.serialPort1.Parity = Parity.Even;
                }
                else if (sFormat.IndexOf(",o,") > 0)
                {
                    this.serialPort1.Parity = Parity.Odd;
                }
                else
                {
                    this.serialPort1.Parity = Parity.None;
                }
                if (sFormat.EndsWith(",2"))
                {
                    this.serialPort1.StopBits = StopBits.Two;
                }
                else
                {
                    this.serialPort1.StopBits = StopBits.One;
                }
            }
            else
            {
                this.serialPort1.BaudRate = 0x2580;
                this.serialPort1.StopBits = StopBits.Two;
                this.serialPort1.Parity = Parity.None;
            }
        }

        public bool CoilValue(int id)
        {
            return this.normalCoil.getCoil(id);
        }

        public void StopDDC()
        {
            this.SendStopDDC();
        }

        /// <summary>
        /// Closes the port before setting Do to Stop; PreDo is left unchanged.
        /// </summary>
        public void Stop()
        {
            this.closePort();
            this.Do = toDo.Stop;
        }

        /// <summary>
        /// Returns a new array on each access, so changing an element does not affect later reads.
        /// An entry's index is the value setLoaderComm sends.
        /// </summary>
        public string[] CommTypes
        {
            get
            {
                return new string[] { 
                    "9600,8,n,2", "4800,8,n,1", "4800,8,n,2", "4800,8,e,1", "4800,8,o,1", "9600,8,n,1", "9600,8,n,2", "9600,8,e,1", "9600,8,o,1", "19200,8,n,1", 
                    "19200,8,n,2", "19200,8,e,1", "19200,8,o,1", "38400,8,n,1", "38400,8,n,2", "38400,8,e,1", "38400,8,o,1", "57600,8,n,1", "57600,8,n,2", "57600,8,e,1", 
                    "57600,8,o,1", "115200,8,n,1", "115200,8,n,2", "115200,8,e,1", "115200,8,o,1"
                 };
            }
        }

        /// <summary>
        /// Like the other get and set calls below, builds a request for SlaveAddress through
        /// systemRegister, records PreDo, sets the matching job and hands the request to SendData.
        /// </summary>
        public void setNTC(byte[] data)
        {
            this.WriteData = this.systemRegister.SetNTC(data, this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.WriteNTC;
            this.SendData(this.WriteData, true);
        }

        public void getNTC()
        {
            this.WriteData = this.systemRegister.GetNTC(this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.ReadNTC;
            this.SendData(this.WriteData, true);
        }

        public void getRF()
        {
            this.WriteData = this.systemRegister.GetRF(this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.ReadRF;
            this.SendData(this.WriteData, true);
        }

        public void setRF(byte[] data)
        {
            this.WriteData = this.systemRegister.SetRF(data, this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.WriteRF;
            this.SendData(this.WriteData, true);
        }

        public void getBACnet()
        {
            this.WriteData = this.systemRegister.GetBACnet(this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.ReadBACnet;
            this.SendData(this.WriteData, true);
        }

        public void setBACnet(byte[] data)
        {
            this.WriteData = this.systemRegister.SetBACnet(data, this.SlaveAddress);
            this.PreDo = this.Do;
            this.Do = toDo.WriteBACnet;
            this.SendData(this.WriteData, true);
        }

        private void SaveCommType()
        {
            this.preBaudRate = this.serialPort1.BaudRate;
            this.preStopBits = this.serialPort1.StopBits;
            this.preParity = this.serialPort1.Parity;
        }

        private void LoadCommType()
        {
            // StopBits.None is used as the "nothing saved yet" marker, so restoring is skipped
            // until SaveCommType has run at least once; preStopBits starts at its default value,
            // StopBits.None.
            if (this.preStopBits != StopBits.None)
            {
                this.serialPort1.BaudRate = this.preBaudRate;
                this.serialPort1.StopBits = this.preStopBits;
                this.serialPort1.Parity = this.preParity;
            }
        }

        /// <summary>
        /// The fixed loader format is 9600 baud, no parity and two stop bits, the same as CommTypes
        /// index 0. The port is not closed or reopened here.
        /// </summary>
        private void ToLoaderCommType()
        {
            this.serialPort1.BaudRate = 0x2580;
            this.serialPort1.StopBits = StopBits.Two;
            this.serialPort1.Parity = Parity.None;
        }

        /// <summary>
        /// Saves the current serial settings before switching to the loader format, so that
        /// LoadCommType can restore them; the read request goes to address 0xff.
        /// </summary>
        public void getLoaderComm()
        {
            this.SaveCommType();
            this.ToLoaderCommType();
            this.WriteData = SystemRegister.ReadCommType(0xff);
            this.SendData(this.WriteData, true);
            this.PreDo = this.Do;
            this.Do = toDo.GetCommType;
        }

        /// <summary>
        /// Returns "NULL??" until CoilRegBranch has created the expression reader.
        /// </summary>
        public string getDebugCoilRegValue()
        {
            if (this.debugCoilRegBranch != null)
            {
                return this.debugCoilRegBranch.Value;
            }
            return "NULL??";
        }

        public string LocalTime
        {
            get
            {
                return this.systemRegister.LocalTime;
            }
        }

        /// <summary>
        /// Returns "Wait..." until the system register has been read without error, and the program
        /// status text after that.
        /// </summary>
        public string DDC_Status
        {
            get
            {
                if (!this.systemRegisterReady)
                {
                    return "Wait...";
                }
                return BralaNex.IO.IO_Utility.ProgramStatusString(this.systemRegister.ProgramStatus);
            }
        }

        public int TestModeValue
        {
            get
            {
                return this.systemRegister.TestModeValue;
            }
        }

        /// <summary>
        /// Reading this property turns timer1 on and switches Do to ReadGwState. When Do held
        /// another job, the stored gateway state and ReadData are discarded first, so that read
        /// returns null and later reads return whatever has been stored since. The setter ignores
        /// its value and only sets Do to Stop, without touching the timer.
        /// </summary>
        public ushort[] GwState
        {
            get
            {
                if (!this.timer1.Enabled)
                {
                    this.timer1.Enabled = true;
                }
                if (this.Do != toDo.ReadGwState)
                {
                    this.u16GwState = null;
                    this.ReadData = null;
                }
                this.Do = toDo.ReadGwState;
                return this.u16GwState;
            }
            set
            {
                this.Do = toDo.Stop;
            }
        }

        /// <summary>
        /// Reading returns the flag and resets it, so a second read in a row returns false until
        /// the flag is set again.
        /// </summary>
        public bool RunIndexChanged
        {
            get
            {
                bool ic = this.runIndexChanged;
                this.runIndexChanged = false;
                return ic;
            }
        }

        public int RunIndex
        {
            get
            {
                return this.systemRegister.DDC_Run_Index;
            }
        }

        public byte[] TranslatorFile
        {
            get
            {
                return this.Translator_Data;
            }
        }

        private int CommentLength
        {
            get
            {
                if (this.CommentCode == null)
                {
                    return 0;
                }
                return this.CommentCode.Length;
            }
        }

        /// <summary>
        /// Accepts 0 to 99999999 (0x5f5e100 is 100000000), which is at most eight decimal digits.
        /// Values outside that range are ignored silently and the old password stays.
        /// </summary>
        public int Password
        {
            get
            {
                return this.password;
            }
            set
            {
                if ((value >= 0) && (value <= (0x5f5e100 - 1)))
                {
                    this.password = value;
                }
            }
        }

        /// <summary>
        /// Only a boxed decimal is accepted; any other type, including int, is ignored without
        /// error.
        /// </summary>
        public object Address
        {
            set
            {
                if (value is decimal)
                {
                    this.tsnAddr.Value = (decimal) value;
                }
            }
        }

        /// <summary>
        /// In DDC32e mode the address is fixed at 0xff whatever tsnAddr shows. In other modes,
        /// tsnAddr's decimal value is cast to a byte, dropping any fraction.
        /// </summary>
        private byte SlaveAddress
        {
            get
            {
                if (this.isDDC32eMode)
                {
                    return 0xff;
                }
                return (byte)this.tsnAddr.Value;
            }
        }

        /// <summary>
        /// True only when the system register reports Ready and no Error.
        /// </summary>
        public bool systemRegisterReady
        {
            get
            {
                return (!this.systemRegister.Error && this.systemRegister.Ready);
            }
        }

        public bool isUnsupportDDC
        {
            get
            {
                return (this.systemRegister.ProgramStatus == eProgramStatus.cDDC_PS_Unsupport);
            }
        }

        /// <summary>
        /// Both Run and RunNRTC count as running; Pause is reported separately by isDDC_Pause.
        /// </summary>
        public bool isDDC_Running
        {
            get
            {
                return ((this.systemRegister.ProgramStatus == eProgramStatus.cDDC_PS_Run) || (this.systemRegister.ProgramStatus == eProgramStatus.cDDC_PS_RunNRTC));
            }
        }

        public bool isDDC_Pause
        {
            get
            {
                return (this.systemRegister.ProgramStatus == eProgramStatus.cDDC_PS_Pause);
            }
        }

        /// <summary>
        /// Splits the stored number at 100: integer division gives the part before the dot, and the
        /// remainder, padded to two digits, gives the part after. For example, 123 gives "1.23" and
        /// 105 gives "1.05".
        /// </summary>
        public string Firmware_Version
        {
            get
            {
                int ver = this.systemRegister.Firmware_Version / 0x64;
                return (ver.ToString() + "." + (this.systemRegister.Firmware_Version % 100).ToString().PadLeft(2, '0'));
            }
        }

        public ToolStripStatusLabel TSSLbl
        {
            set
            {
                this.tssLabel = value;
            }
        }

        /// <summary>
        /// Setting either value also unchecks tsbDebug, which is only assigned by the constructors
        /// that call initCommControl.
        /// </summary>
        public bool EnableDebugMode
        {
            set
            {
                this.tsbDebug.Enabled = value;
                this.tsbDebug.Checked = false;
            }
        }

        /// <summary>
        /// Hides the clock sync button in utility mode; the about-button label changes only on the
        /// next LoadLang call.
        /// </summary>
        public bool UtilityMode
        {
            set
            {
                this.utilityMode = value;
                this.tsbClock.Visible = !value;
            }
        }
    }
}
