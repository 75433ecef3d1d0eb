namespace BralaNex
{
    using System;
    
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.parserThreadLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbSave = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsbShowProject = new System.Windows.Forms.ToolStripButton();
            this.tssFile = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUndo = new System.Windows.Forms.ToolStripButton();
            this.tsbRedo = new System.Windows.Forms.ToolStripButton();
            this.tsbFind = new System.Windows.Forms.ToolStripButton();
            this.tssUndo = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCut = new System.Windows.Forms.ToolStripButton();
            this.tsbCopy = new System.Windows.Forms.ToolStripButton();
            this.tsbPaste = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.tsbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tsbIndent = new System.Windows.Forms.ToolStripButton();
            this.tssCopy = new System.Windows.Forms.ToolStripSeparator();
            this.tsbInsertFunction = new System.Windows.Forms.ToolStripButton();
            this.tsbInsertParameter = new System.Windows.Forms.ToolStripButton();
            this.tsbShowBuildBug = new System.Windows.Forms.ToolStripButton();
            this.tsbSubRoutine = new System.Windows.Forms.ToolStripButton();
            this.tssFunction = new System.Windows.Forms.ToolStripSeparator();
            this.tsbKey = new System.Windows.Forms.ToolStripButton();
            this.tsbDownload = new System.Windows.Forms.ToolStripButton();
            this.tsbDownload1 = new System.Windows.Forms.ToolStripButton();
            this.tsbUpload = new System.Windows.Forms.ToolStripButton();
            this.tsbComp = new System.Windows.Forms.ToolStripButton();
            this.tsbBuild = new System.Windows.Forms.ToolStripButton();
            this.tsbErase = new System.Windows.Forms.ToolStripButton();
            this.tsbDebug = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tcbWeb = new System.Windows.Forms.ToolStripButton();
            this.tsbVirtualDDC = new System.Windows.Forms.ToolStripButton();
            this.tsbNTC = new System.Windows.Forms.ToolStripButton();
            this.tsbBACnet = new System.Windows.Forms.ToolStripButton();
            this.tsbRF = new System.Windows.Forms.ToolStripButton();
            this.tsbTranslator = new System.Windows.Forms.ToolStripButton();
            this.tsbShowParameter = new System.Windows.Forms.ToolStripButton();
            this.tsbGatewayState = new System.Windows.Forms.ToolStripButton();
            this.tsbSetUp = new System.Windows.Forms.ToolStripButton();
            this.tscbMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.tcbRetest = new System.Windows.Forms.ToolStripButton();
            this.tsbKeyInIP = new System.Windows.Forms.ToolStripButton();
            this.tcbCommList = new System.Windows.Forms.ToolStripComboBox();
            this.tscbDDC32e = new System.Windows.Forms.ToolStripComboBox();
            this.tcbCommFormat = new System.Windows.Forms.ToolStripComboBox();
            this.tsnAddr = new BralaNex.Gateway.ToolStripNumberControl();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.說明LToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openDDCFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveDDC_Dialog = new System.Windows.Forms.SaveFileDialog();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.textEditorControl1 = new ICSharpCode.TextEditor.TextEditorControl();
            this.cmsAboutDDC = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.delToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectallToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInsertFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutFunction1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInsertParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutParameter1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAboutDDCEditer = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutDDC1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutDebugMode1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tspDebug = new System.Windows.Forms.ToolStrip();
            this.tsbNext = new System.Windows.Forms.ToolStripButton();
            this.tsbPause = new System.Windows.Forms.ToolStripButton();
            this.tsbPlay = new System.Windows.Forms.ToolStripButton();
            this.tslValue = new System.Windows.Forms.ToolStripLabel();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tsmiProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAllProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRemoveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.oldProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAddProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.oldDDCFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFind = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiIndent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInsterFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutFunction = new System.Windows.Forms.ToolStripMenuItem();
            this.tssVar = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInsertParameter1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDDC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDownload1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiBuild = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiErase = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiComp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiKey = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutDDC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSaveBIN = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendBIN = new System.Windows.Forms.ToolStripMenuItem();
            this.tssDDC1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSubRoutine = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutSubroutine = new System.Windows.Forms.ToolStripMenuItem();
            this.tssDDC2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAboutDebugMode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiView = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutCommParameter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiShowProject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutProjectMode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowBuildBug = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiComm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCommPort = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddress = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutComm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTools = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUpgradeFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiSetLoaderComm = new System.Windows.Forms.ToolStripMenuItem();
            this.n1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm0 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm3 = new System.Windows.Forms.ToolStripMenuItem();
            this.n1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm6 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm7 = new System.Windows.Forms.ToolStripMenuItem();
            this.n2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm8 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm9 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm10 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm11 = new System.Windows.Forms.ToolStripMenuItem();
            this.e1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm12 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm13 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm14 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm15 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm16 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm17 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm18 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm19 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm20 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm21 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm22 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetLoaderComm23 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGetLoaderComm = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutCommFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiNTC = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutNTC = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiRF = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutRf = new System.Windows.Forms.ToolStripMenuItem();
            this.tssRf = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExportLicenseCode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendLicenseCode = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLicenseCodeGenerator = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveUniqueId = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLicenseNetWork = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutLicense = new System.Windows.Forms.ToolStripMenuItem();
            this.tssLicense = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZhTW = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZhCN = new System.Windows.Forms.ToolStripMenuItem();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAboutThis = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiQA = new System.Windows.Forms.ToolStripMenuItem();
            this.timerDebug = new System.Windows.Forms.Timer(this.components);
            this.saveUinIdDialog = new System.Windows.Forms.SaveFileDialog();
            this.openLicenseDialog = new System.Windows.Forms.OpenFileDialog();
            this.openFirmwareDialog = new System.Windows.Forms.OpenFileDialog();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.projectControl1 = new BralaNex.ProjectControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.openDDCBIN = new System.Windows.Forms.OpenFileDialog();
            this.saveDDCBIN = new System.Windows.Forms.SaveFileDialog();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.cmsAboutDDC.SuspendLayout();
            this.tspDebug.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.parserThreadLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 639);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1184, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // parserThreadLabel
            // 
            this.parserThreadLabel.Name = "parserThreadLabel";
            this.parserThreadLabel.Size = new System.Drawing.Size(17, 17);
            this.parserThreadLabel.Text = "--";
            this.parserThreadLabel.Click += new System.EventHandler(this.parserThreadLabel_Click);
            this.parserThreadLabel.TextChanged += new System.EventHandler(this.parserThreadLabel_TextChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNew,
            this.tsbOpen,
            this.tsbSave,
            this.tsbSaveAs,
            this.tsbShowProject,
            this.tssFile,
            this.tsbUndo,
            this.tsbRedo,
            this.tsbFind,
            this.tssUndo,
            this.tsbCut,
            this.tsbCopy,
            this.tsbPaste,
            this.tsbDelete,
            this.tsbSelectAll,
            this.tsbIndent,
            this.tssCopy,
            this.tsbInsertFunction,
            this.tsbInsertParameter,
            this.tsbShowBuildBug,
            this.tsbSubRoutine,
            this.tssFunction,
            this.tsbKey,
            this.tsbDownload,
            this.tsbDownload1,
            this.tsbUpload,
            this.tsbComp,
            this.tsbBuild,
            this.tsbErase,
            this.tsbDebug,
            this.toolStripSeparator2,
            this.tcbWeb,
            this.tsbVirtualDDC,
            this.tsbNTC,
            this.tsbBACnet,
            this.tsbRF,
            this.tsbTranslator,
            this.tsbShowParameter,
            this.tsbGatewayState,
            this.tsbSetUp,
            this.tscbMode,
            this.toolStripSeparator23,
            this.tcbRetest,
            this.tsbKeyInIP,
            this.tcbCommList,
            this.tscbDDC32e,
            this.tcbCommFormat,
            this.tsnAddr,
            this.toolStripSeparator6,
            this.說明LToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1022, 29);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbNew
            // 
            this.tsbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNew.Image = ((System.Drawing.Image)(resources.GetObject("tsbNew.Image")));
            this.tsbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNew.Name = "tsbNew";
            this.tsbNew.Size = new System.Drawing.Size(23, 26);
            this.tsbNew.Text = "新增";
            this.tsbNew.Click += new System.EventHandler(this.新增NToolStripButton_Click);
            // 
            // tsbOpen
            // 
            this.tsbOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsbOpen.Image")));
            this.tsbOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOpen.Name = "tsbOpen";
            this.tsbOpen.Size = new System.Drawing.Size(23, 26);
            this.tsbOpen.Text = "開啟";
            this.tsbOpen.Click += new System.EventHandler(this.開啟OToolStripButton_Click);
            // 
            // tsbSave
            // 
            this.tsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSave.Image = ((System.Drawing.Image)(resources.GetObject("tsbSave.Image")));
            this.tsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSave.Name = "tsbSave";
            this.tsbSave.Size = new System.Drawing.Size(23, 26);
            this.tsbSave.Text = "儲存";
            this.tsbSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsbSaveAs
            // 
            this.tsbSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("tsbSaveAs.Image")));
            this.tsbSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSaveAs.Name = "tsbSaveAs";
            this.tsbSaveAs.Size = new System.Drawing.Size(23, 26);
            this.tsbSaveAs.Text = "另存";
            this.tsbSaveAs.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // tsbShowProject
            // 
            this.tsbShowProject.Checked = true;
            this.tsbShowProject.CheckOnClick = true;
            this.tsbShowProject.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbShowProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowProject.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowProject.Image")));
            this.tsbShowProject.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowProject.Name = "tsbShowProject";
            this.tsbShowProject.Size = new System.Drawing.Size(23, 26);
            this.tsbShowProject.Text = "Show Project";
            this.tsbShowProject.Visible = false;
            this.tsbShowProject.CheckStateChanged += new System.EventHandler(this.tsbShowProject_CheckStateChanged);
            this.tsbShowProject.Click += new System.EventHandler(this.tsbShowProject_Click);
            // 
            // tssFile
            // 
            this.tssFile.Name = "tssFile";
            this.tssFile.Size = new System.Drawing.Size(6, 29);
            // 
            // tsbUndo
            // 
            this.tsbUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUndo.Enabled = false;
            this.tsbUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsbUndo.Image")));
            this.tsbUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUndo.Name = "tsbUndo";
            this.tsbUndo.Size = new System.Drawing.Size(23, 26);
            this.tsbUndo.Text = "復原";
            this.tsbUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsbRedo
            // 
            this.tsbRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRedo.Enabled = false;
            this.tsbRedo.Image = ((System.Drawing.Image)(resources.GetObject("tsbRedo.Image")));
            this.tsbRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRedo.Name = "tsbRedo";
            this.tsbRedo.Size = new System.Drawing.Size(23, 26);
            this.tsbRedo.Text = "取消復原";
            this.tsbRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // tsbFind
            // 
            this.tsbFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFind.Image = ((System.Drawing.Image)(resources.GetObject("tsbFind.Image")));
            this.tsbFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFind.Name = "tsbFind";
            this.tsbFind.Size = new System.Drawing.Size(23, 26);
            this.tsbFind.Text = "Find";
            this.tsbFind.ToolTipText = "搜尋";
            this.tsbFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // tssUndo
            // 
            this.tssUndo.Name = "tssUndo";
            this.tssUndo.Size = new System.Drawing.Size(6, 29);
            // 
            // tsbCut
            // 
            this.tsbCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCut.Image = ((System.Drawing.Image)(resources.GetObject("tsbCut.Image")));
            this.tsbCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCut.Name = "tsbCut";
            this.tsbCut.Size = new System.Drawing.Size(23, 26);
            this.tsbCut.Text = "剪下";
            this.tsbCut.Click += new System.EventHandler(this.剪下UToolStripButton_Click);
            // 
            // tsbCopy
            // 
            this.tsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsbCopy.Image")));
            this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCopy.Name = "tsbCopy";
            this.tsbCopy.Size = new System.Drawing.Size(23, 26);
            this.tsbCopy.Text = "複製";
            this.tsbCopy.Click += new System.EventHandler(this.複製CToolStripButton_Click);
            // 
            // tsbPaste
            // 
            this.tsbPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPaste.Image = ((System.Drawing.Image)(resources.GetObject("tsbPaste.Image")));
            this.tsbPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPaste.Name = "tsbPaste";
            this.tsbPaste.Size = new System.Drawing.Size(23, 26);
            this.tsbPaste.Text = "貼上";
            this.tsbPaste.Click += new System.EventHandler(this.貼上PToolStripButton_Click);
            // 
            // tsbDelete
            // 
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsbDelete.Image")));
            this.tsbDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDelete.Name = "tsbDelete";
            this.tsbDelete.Size = new System.Drawing.Size(23, 26);
            this.tsbDelete.Text = "刪除";
            this.tsbDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // tsbSelectAll
            // 
            this.tsbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelectAll.Image")));
            this.tsbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelectAll.Name = "tsbSelectAll";
            this.tsbSelectAll.Size = new System.Drawing.Size(23, 26);
            this.tsbSelectAll.Text = "全選";
            this.tsbSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // tsbIndent
            // 
            this.tsbIndent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbIndent.Image = ((System.Drawing.Image)(resources.GetObject("tsbIndent.Image")));
            this.tsbIndent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbIndent.Name = "tsbIndent";
            this.tsbIndent.Size = new System.Drawing.Size(23, 26);
            this.tsbIndent.Text = "自動排版";
            this.tsbIndent.Click += new System.EventHandler(this.tsbIndent_Click);
            // 
            // tssCopy
            // 
            this.tssCopy.Name = "tssCopy";
            this.tssCopy.Size = new System.Drawing.Size(6, 29);
            // 
            // tsbInsertFunction
            // 
            this.tsbInsertFunction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbInsertFunction.Image = ((System.Drawing.Image)(resources.GetObject("tsbInsertFunction.Image")));
            this.tsbInsertFunction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInsertFunction.Name = "tsbInsertFunction";
            this.tsbInsertFunction.Size = new System.Drawing.Size(23, 26);
            this.tsbInsertFunction.Text = "插入函數";
            this.tsbInsertFunction.Click += new System.EventHandler(this.tsbInsertFunction_Click);
            // 
            // tsbInsertParameter
            // 
            this.tsbInsertParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbInsertParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsbInsertParameter.Image")));
            this.tsbInsertParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInsertParameter.Name = "tsbInsertParameter";
            this.tsbInsertParameter.Size = new System.Drawing.Size(23, 26);
            this.tsbInsertParameter.Text = "插入變數";
            this.tsbInsertParameter.Click += new System.EventHandler(this.tsbInsertParameter_Click);
            // 
            // tsbShowBuildBug
            // 
            this.tsbShowBuildBug.CheckOnClick = true;
            this.tsbShowBuildBug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowBuildBug.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowBuildBug.Image")));
            this.tsbShowBuildBug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowBuildBug.Name = "tsbShowBuildBug";
            this.tsbShowBuildBug.Size = new System.Drawing.Size(23, 26);
            this.tsbShowBuildBug.Text = "toolStripButton1";
            this.tsbShowBuildBug.Visible = false;
            this.tsbShowBuildBug.CheckStateChanged += new System.EventHandler(this.tsbShowBuildBug_CheckStateChanged);
            // 
            // tsbSubRoutine
            // 
            this.tsbSubRoutine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSubRoutine.Image = ((System.Drawing.Image)(resources.GetObject("tsbSubRoutine.Image")));
            this.tsbSubRoutine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSubRoutine.Name = "tsbSubRoutine";
            this.tsbSubRoutine.Size = new System.Drawing.Size(23, 26);
            this.tsbSubRoutine.Text = "副程式集";
            this.tsbSubRoutine.Click += new System.EventHandler(this.tsbSubRoutine_Click);
            // 
            // tssFunction
            // 
            this.tssFunction.Name = "tssFunction";
            this.tssFunction.Size = new System.Drawing.Size(6, 29);
            // 
            // tsbKey
            // 
            this.tsbKey.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbKey.Image = ((System.Drawing.Image)(resources.GetObject("tsbKey.Image")));
            this.tsbKey.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbKey.Name = "tsbKey";
            this.tsbKey.Size = new System.Drawing.Size(23, 26);
            this.tsbKey.Text = "輸入密碼";
            this.tsbKey.Click += new System.EventHandler(this.tsbKey_Click);
            // 
            // tsbDownload
            // 
            this.tsbDownload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDownload.Image = ((System.Drawing.Image)(resources.GetObject("tsbDownload.Image")));
            this.tsbDownload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDownload.Name = "tsbDownload";
            this.tsbDownload.Size = new System.Drawing.Size(23, 26);
            this.tsbDownload.Text = "傳送至DDC";
            this.tsbDownload.Click += new System.EventHandler(this.tsbDownload_Click);
            // 
            // tsbDownload1
            // 
            this.tsbDownload1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDownload1.Image = ((System.Drawing.Image)(resources.GetObject("tsbDownload1.Image")));
            this.tsbDownload1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDownload1.Name = "tsbDownload1";
            this.tsbDownload1.Size = new System.Drawing.Size(23, 26);
            this.tsbDownload1.Text = "傳送至DDC";
            this.tsbDownload1.Click += new System.EventHandler(this.tsbDownload1_Click);
            // 
            // tsbUpload
            // 
            this.tsbUpload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUpload.Image = ((System.Drawing.Image)(resources.GetObject("tsbUpload.Image")));
            this.tsbUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUpload.Name = "tsbUpload";
            this.tsbUpload.Size = new System.Drawing.Size(23, 26);
            this.tsbUpload.Text = "自DDC讀取";
            this.tsbUpload.Click += new System.EventHandler(this.tsbUpload_Click);
            // 
            // tsbComp
            // 
            this.tsbComp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbComp.Image = ((System.Drawing.Image)(resources.GetObject("tsbComp.Image")));
            this.tsbComp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbComp.Name = "tsbComp";
            this.tsbComp.Size = new System.Drawing.Size(23, 26);
            this.tsbComp.Text = "比對程式";
            this.tsbComp.Click += new System.EventHandler(this.tsbComp_Click);
            // 
            // tsbBuild
            // 
            this.tsbBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbBuild.Image = ((System.Drawing.Image)(resources.GetObject("tsbBuild.Image")));
            this.tsbBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBuild.Name = "tsbBuild";
            this.tsbBuild.Size = new System.Drawing.Size(23, 26);
            this.tsbBuild.Text = "程式分析";
            this.tsbBuild.Click += new System.EventHandler(this.tsbBuild_Click);
            // 
            // tsbErase
            // 
            this.tsbErase.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbErase.Image = ((System.Drawing.Image)(resources.GetObject("tsbErase.Image")));
            this.tsbErase.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbErase.Name = "tsbErase";
            this.tsbErase.Size = new System.Drawing.Size(23, 26);
            this.tsbErase.Text = "強制刪除程式";
            this.tsbErase.Click += new System.EventHandler(this.tsbErase_Click);
            // 
            // tsbDebug
            // 
            this.tsbDebug.CheckOnClick = true;
            this.tsbDebug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbDebug.Enabled = false;
            this.tsbDebug.Image = ((System.Drawing.Image)(resources.GetObject("tsbDebug.Image")));
            this.tsbDebug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDebug.Name = "tsbDebug";
            this.tsbDebug.Size = new System.Drawing.Size(23, 26);
            this.tsbDebug.Text = "除錯模式";
            this.tsbDebug.CheckedChanged += new System.EventHandler(this.tsbDebug_CheckedChanged);
            this.tsbDebug.EnabledChanged += new System.EventHandler(this.tsbDebug_EnabledChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 29);
            // 
            // tcbWeb
            // 
            this.tcbWeb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tcbWeb.Image = ((System.Drawing.Image)(resources.GetObject("tcbWeb.Image")));
            this.tcbWeb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tcbWeb.Name = "tcbWeb";
            this.tcbWeb.Size = new System.Drawing.Size(23, 26);
            this.tcbWeb.Text = "WEB Server";
            this.tcbWeb.Visible = false;
            this.tcbWeb.Click += new System.EventHandler(this.tcbWeb_Click);
            // 
            // tsbVirtualDDC
            // 
            this.tsbVirtualDDC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVirtualDDC.Image = ((System.Drawing.Image)(resources.GetObject("tsbVirtualDDC.Image")));
            this.tsbVirtualDDC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVirtualDDC.Name = "tsbVirtualDDC";
            this.tsbVirtualDDC.Size = new System.Drawing.Size(23, 26);
            this.tsbVirtualDDC.Text = "Virtual DDC";
            this.tsbVirtualDDC.Click += new System.EventHandler(this.tsbVirtualDDC_Click);
            // 
            // tsbNTC
            // 
            this.tsbNTC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNTC.Image = ((System.Drawing.Image)(resources.GetObject("tsbNTC.Image")));
            this.tsbNTC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNTC.Name = "tsbNTC";
            this.tsbNTC.Size = new System.Drawing.Size(23, 26);
            this.tsbNTC.Text = "NTC";
            this.tsbNTC.Click += new System.EventHandler(this.tsbNTC_Click);
            // 
            // tsbBACnet
            // 
            this.tsbBACnet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbBACnet.Image = ((System.Drawing.Image)(resources.GetObject("tsbBACnet.Image")));
            this.tsbBACnet.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBACnet.Name = "tsbBACnet";
            this.tsbBACnet.Size = new System.Drawing.Size(23, 26);
            this.tsbBACnet.Text = "NTC";
            this.tsbBACnet.Click += new System.EventHandler(this.tsbBACnet_Click);
            // 
            // tsbRF
            // 
            this.tsbRF.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRF.Image = ((System.Drawing.Image)(resources.GetObject("tsbRF.Image")));
            this.tsbRF.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRF.Name = "tsbRF";
            this.tsbRF.Size = new System.Drawing.Size(23, 26);
            this.tsbRF.Text = "Wireless";
            this.tsbRF.Click += new System.EventHandler(this.tsbRF_Click);
            // 
            // tsbTranslator
            // 
            this.tsbTranslator.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTranslator.Image = ((System.Drawing.Image)(resources.GetObject("tsbTranslator.Image")));
            this.tsbTranslator.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbTranslator.Name = "tsbTranslator";
            this.tsbTranslator.Size = new System.Drawing.Size(23, 26);
            this.tsbTranslator.Text = "Modbus Translator";
            this.tsbTranslator.Click += new System.EventHandler(this.tsbTranslator_Click);
            // 
            // tsbShowParameter
            // 
            this.tsbShowParameter.CheckOnClick = true;
            this.tsbShowParameter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsbShowParameter.Image")));
            this.tsbShowParameter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowParameter.Name = "tsbShowParameter";
            this.tsbShowParameter.Size = new System.Drawing.Size(23, 26);
            this.tsbShowParameter.Text = "通訊操作視窗";
            this.tsbShowParameter.CheckStateChanged += new System.EventHandler(this.tsbShowParameter_CheckStateChanged);
            // 
            // tsbGatewayState
            // 
            this.tsbGatewayState.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGatewayState.Image = ((System.Drawing.Image)(resources.GetObject("tsbGatewayState.Image")));
            this.tsbGatewayState.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGatewayState.Name = "tsbGatewayState";
            this.tsbGatewayState.Size = new System.Drawing.Size(23, 26);
            this.tsbGatewayState.Text = "Gateway state";
            this.tsbGatewayState.Click += new System.EventHandler(this.tsbGatewayState_Click);
            // 
            // tsbSetUp
            // 
            this.tsbSetUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbSetUp.Image = ((System.Drawing.Image)(resources.GetObject("tsbSetUp.Image")));
            this.tsbSetUp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSetUp.Name = "tsbSetUp";
            this.tsbSetUp.Size = new System.Drawing.Size(23, 26);
            this.tsbSetUp.Text = "Setup Network";
            this.tsbSetUp.Click += new System.EventHandler(this.tsbSetUp_Click);
            // 
            // tscbMode
            // 
            this.tscbMode.AutoSize = false;
            this.tscbMode.BackColor = System.Drawing.Color.AliceBlue;
            this.tscbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbMode.Items.AddRange(new object[] {
            "DDC8",
            "DDC32",
            "Virtual DDC"});
            this.tscbMode.Name = "tscbMode";
            this.tscbMode.Size = new System.Drawing.Size(90, 23);
            this.tscbMode.SelectedIndexChanged += new System.EventHandler(this.tscbMode_SelectedIndexChanged);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(6, 29);
            // 
            // tcbRetest
            // 
            this.tcbRetest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tcbRetest.Image = ((System.Drawing.Image)(resources.GetObject("tcbRetest.Image")));
            this.tcbRetest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tcbRetest.Name = "tcbRetest";
            this.tcbRetest.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.tcbRetest.Size = new System.Drawing.Size(23, 26);
            this.tcbRetest.Text = "重新尋找";
            this.tcbRetest.ToolTipText = "重新尋找";
            this.tcbRetest.Click += new System.EventHandler(this.tcbRetest_Click);
            // 
            // tsbKeyInIP
            // 
            this.tsbKeyInIP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbKeyInIP.Image = ((System.Drawing.Image)(resources.GetObject("tsbKeyInIP.Image")));
            this.tsbKeyInIP.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbKeyInIP.Name = "tsbKeyInIP";
            this.tsbKeyInIP.Padding = new System.Windows.Forms.Padding(0, 0, 0, 6);
            this.tsbKeyInIP.Size = new System.Drawing.Size(23, 26);
            this.tsbKeyInIP.Text = "手動輸入";
            this.tsbKeyInIP.ToolTipText = "手動輸入";
            this.tsbKeyInIP.Click += new System.EventHandler(this.tsbKeyInIP_Click);
            // 
            // tcbCommList
            // 
            this.tcbCommList.AutoSize = false;
            this.tcbCommList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbCommList.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.tcbCommList.Name = "tcbCommList";
            this.tcbCommList.Size = new System.Drawing.Size(76, 23);
            this.tcbCommList.ToolTipText = "Comm 埠";
            this.tcbCommList.SelectedIndexChanged += new System.EventHandler(this.tcbCommList_SelectedIndexChanged);
            // 
            // tscbDDC32e
            // 
            this.tscbDDC32e.AutoToolTip = true;
            this.tscbDDC32e.DropDownHeight = 200;
            this.tscbDDC32e.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscbDDC32e.Font = new System.Drawing.Font("Microsoft JhengHei UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.tscbDDC32e.IntegralHeight = false;
            this.tscbDDC32e.MaxDropDownItems = 20;
            this.tscbDDC32e.Name = "tscbDDC32e";
            this.tscbDDC32e.Size = new System.Drawing.Size(180, 23);
            this.tscbDDC32e.Sorted = true;
            this.tscbDDC32e.Visible = false;
            this.tscbDDC32e.SelectedIndexChanged += new System.EventHandler(this.tscbDDC32e_SelectedIndexChanged);
            // 
            // tcbCommFormat
            // 
            this.tcbCommFormat.AutoSize = false;
            this.tcbCommFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tcbCommFormat.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.tcbCommFormat.Items.AddRange(new object[] {
            "4800,8,n,1",
            "4800,8,n,2",
            "4800,8,e,1",
            "4800,8,o,1",
            "9600,8,n,1",
            "9600,8,n,2",
            "9600,8,e,1",
            "9600,8,o,1",
            "19200,8,n,1",
            "19200,8,n,2",
            "19200,8,e,1",
            "19200,8,o,1",
            "38400,8,n,1",
            "38400,8,n,2",
            "38400,8,e,1",
            "38400,8,o,1",
            "57600,8,n,1",
            "57600,8,n,2",
            "57600,8,e,1",
            "57600,8,o,1",
            "115200,8,n,1",
            "115200,8,n,2",
            "115200,8,e,1",
            "115200,8,o,1"});
            this.tcbCommFormat.Name = "tcbCommFormat";
            this.tcbCommFormat.Size = new System.Drawing.Size(90, 23);
            this.tcbCommFormat.ToolTipText = "通訊格式";
            this.tcbCommFormat.SelectedIndexChanged += new System.EventHandler(this.tcbCommFormat_SelectedIndexChanged);
            // 
            // tsnAddr
            // 
            this.tsnAddr.AutoSize = false;
            this.tsnAddr.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.tsnAddr.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.Name = "tsnAddr";
            this.tsnAddr.Size = new System.Drawing.Size(44, 23);
            this.tsnAddr.Text = "1";
            this.tsnAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tsnAddr.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.tsnAddr.ValueChanged += new System.EventHandler(this.tsnAddr_ValueChanged);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 29);
            // 
            // 說明LToolStripButton
            // 
            this.說明LToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.說明LToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("說明LToolStripButton.Image")));
            this.說明LToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.說明LToolStripButton.Name = "說明LToolStripButton";
            this.說明LToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.說明LToolStripButton.Text = "線上手冊";
            this.說明LToolStripButton.Click += new System.EventHandler(this.tsmiMenu_Click);
            // 
            // openDDCFileDialog
            // 
            this.openDDCFileDialog.FileName = "DDC";
            this.openDDCFileDialog.Filter = "ddc|*.ddc";
            // 
            // saveDDC_Dialog
            // 
            this.saveDDC_Dialog.DefaultExt = "ddc";
            this.saveDDC_Dialog.Filter = "ddc|*.ddc";
            this.saveDDC_Dialog.Title = "儲存";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 29);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.textEditorControl1);
            this.splitContainer1.Panel1.Controls.Add(this.tspDebug);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.richTextBox1);
            this.splitContainer1.Panel2MinSize = 0;
            this.splitContainer1.Size = new System.Drawing.Size(1022, 586);
            this.splitContainer1.SplitterDistance = 649;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 3;
            // 
            // textEditorControl1
            // 
            this.textEditorControl1.BackColor = System.Drawing.SystemColors.Control;
            this.textEditorControl1.ContextMenuStrip = this.cmsAboutDDC;
            this.textEditorControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEditorControl1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.textEditorControl1.IndentStyle = ICSharpCode.TextEditor.Document.IndentStyle.Auto;
            this.textEditorControl1.IsReadOnly = false;
            this.textEditorControl1.Location = new System.Drawing.Point(0, 0);
            this.textEditorControl1.Name = "textEditorControl1";
            this.textEditorControl1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.textEditorControl1.ShowEOLMarkers = true;
            this.textEditorControl1.ShowSpaces = true;
            this.textEditorControl1.ShowTabs = true;
            this.textEditorControl1.Size = new System.Drawing.Size(649, 586);
            this.textEditorControl1.TabIndent = 2;
            this.textEditorControl1.TabIndex = 0;
            // 
            // cmsAboutDDC
            // 
            this.cmsAboutDDC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.delToolStripMenuItem,
            this.selectallToolStripMenuItem,
            this.toolStripSeparator1,
            this.tsmiInsertFunction,
            this.tsmiAboutFunction1,
            this.toolStripSeparator13,
            this.tsmiInsertParameter,
            this.tsmiAboutParameter1,
            this.toolStripSeparator12,
            this.tsmiAboutDDCEditer,
            this.tsmiAboutEditor,
            this.tsmiAboutDDC1,
            this.tsmiAboutDebugMode1});
            this.cmsAboutDDC.Name = "cmsAboutDDC";
            this.cmsAboutDDC.Size = new System.Drawing.Size(179, 308);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.copyToolStripMenuItem.Text = "copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.複製CToolStripButton_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.pasteToolStripMenuItem.Text = "paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.貼上PToolStripButton_Click);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.cutToolStripMenuItem.Text = "cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.剪下UToolStripButton_Click);
            // 
            // delToolStripMenuItem
            // 
            this.delToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("delToolStripMenuItem.Image")));
            this.delToolStripMenuItem.Name = "delToolStripMenuItem";
            this.delToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.delToolStripMenuItem.Text = "del";
            this.delToolStripMenuItem.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // selectallToolStripMenuItem
            // 
            this.selectallToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("selectallToolStripMenuItem.Image")));
            this.selectallToolStripMenuItem.Name = "selectallToolStripMenuItem";
            this.selectallToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.selectallToolStripMenuItem.Text = "selectall";
            this.selectallToolStripMenuItem.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmiInsertFunction
            // 
            this.tsmiInsertFunction.Image = ((System.Drawing.Image)(resources.GetObject("tsmiInsertFunction.Image")));
            this.tsmiInsertFunction.Name = "tsmiInsertFunction";
            this.tsmiInsertFunction.Size = new System.Drawing.Size(178, 22);
            this.tsmiInsertFunction.Text = "插入函數(&F)";
            this.tsmiInsertFunction.Click += new System.EventHandler(this.tsbInsertFunction_Click);
            // 
            // tsmiAboutFunction1
            // 
            this.tsmiAboutFunction1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutFunction1.Image")));
            this.tsmiAboutFunction1.Name = "tsmiAboutFunction1";
            this.tsmiAboutFunction1.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutFunction1.Text = "關於函數";
            this.tsmiAboutFunction1.Click += new System.EventHandler(this.tsmiAboutFunction_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmiInsertParameter
            // 
            this.tsmiInsertParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsmiInsertParameter.Image")));
            this.tsmiInsertParameter.Name = "tsmiInsertParameter";
            this.tsmiInsertParameter.Size = new System.Drawing.Size(178, 22);
            this.tsmiInsertParameter.Text = "插入變數(&P)";
            this.tsmiInsertParameter.Click += new System.EventHandler(this.tsbInsertParameter_Click);
            // 
            // tsmiAboutParameter1
            // 
            this.tsmiAboutParameter1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutParameter1.Image")));
            this.tsmiAboutParameter1.Name = "tsmiAboutParameter1";
            this.tsmiAboutParameter1.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutParameter1.Text = "關於變數";
            this.tsmiAboutParameter1.Click += new System.EventHandler(this.tsmiAboutParameter_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmiAboutDDCEditer
            // 
            this.tsmiAboutDDCEditer.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutDDCEditer.Image")));
            this.tsmiAboutDDCEditer.Name = "tsmiAboutDDCEditer";
            this.tsmiAboutDDCEditer.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutDDCEditer.Text = "關於 DDC 編輯器";
            this.tsmiAboutDDCEditer.Click += new System.EventHandler(this.tsmiAboutDDC1_Click);
            // 
            // tsmiAboutEditor
            // 
            this.tsmiAboutEditor.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutEditor.Image")));
            this.tsmiAboutEditor.Name = "tsmiAboutEditor";
            this.tsmiAboutEditor.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutEditor.Text = "關於程式編輯區";
            this.tsmiAboutEditor.Click += new System.EventHandler(this.tsmiAboutEditor_Click);
            // 
            // tsmiAboutDDC1
            // 
            this.tsmiAboutDDC1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutDDC1.Image")));
            this.tsmiAboutDDC1.Name = "tsmiAboutDDC1";
            this.tsmiAboutDDC1.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutDDC1.Text = "關於 DDC";
            this.tsmiAboutDDC1.Click += new System.EventHandler(this.tsmiAboutDDC_Click);
            // 
            // tsmiAboutDebugMode1
            // 
            this.tsmiAboutDebugMode1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutDebugMode1.Image")));
            this.tsmiAboutDebugMode1.Name = "tsmiAboutDebugMode1";
            this.tsmiAboutDebugMode1.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutDebugMode1.Text = "關於 DDC 除錯模式";
            this.tsmiAboutDebugMode1.Click += new System.EventHandler(this.tsmiAboutDebugMode_Click);
            // 
            // tspDebug
            // 
            this.tspDebug.BackColor = System.Drawing.Color.PaleTurquoise;
            this.tspDebug.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbNext,
            this.tsbPause,
            this.tsbPlay,
            this.tslValue});
            this.tspDebug.Location = new System.Drawing.Point(0, 0);
            this.tspDebug.Name = "tspDebug";
            this.tspDebug.Size = new System.Drawing.Size(632, 25);
            this.tspDebug.TabIndex = 1;
            this.tspDebug.Text = "toolStrip2";
            this.tspDebug.Visible = false;
            // 
            // tsbNext
            // 
            this.tsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbNext.Image = ((System.Drawing.Image)(resources.GetObject("tsbNext.Image")));
            this.tsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbNext.Name = "tsbNext";
            this.tsbNext.Size = new System.Drawing.Size(23, 22);
            this.tsbNext.Text = "Next";
            this.tsbNext.Click += new System.EventHandler(this.tsbNext_Click);
            // 
            // tsbPause
            // 
            this.tsbPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPause.Image = ((System.Drawing.Image)(resources.GetObject("tsbPause.Image")));
            this.tsbPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPause.Name = "tsbPause";
            this.tsbPause.Size = new System.Drawing.Size(23, 22);
            this.tsbPause.Text = "pause";
            this.tsbPause.Click += new System.EventHandler(this.tsbPause_Click);
            // 
            // tsbPlay
            // 
            this.tsbPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPlay.Image = ((System.Drawing.Image)(resources.GetObject("tsbPlay.Image")));
            this.tsbPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPlay.Name = "tsbPlay";
            this.tsbPlay.Size = new System.Drawing.Size(23, 22);
            this.tsbPlay.Text = "執行 DDC";
            this.tsbPlay.Visible = false;
            this.tsbPlay.Click += new System.EventHandler(this.tsbPlay_Click);
            // 
            // tslValue
            // 
            this.tslValue.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslValue.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tslValue.ForeColor = System.Drawing.Color.Maroon;
            this.tslValue.Image = ((System.Drawing.Image)(resources.GetObject("tslValue.Image")));
            this.tslValue.Name = "tslValue";
            this.tslValue.Size = new System.Drawing.Size(54, 22);
            this.tslValue.Text = "Value";
            this.tslValue.Visible = false;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Font = new System.Drawing.Font("Courier New", 10F);
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(372, 586);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = " ";
            this.richTextBox1.TextChanged += new System.EventHandler(this.richTextBox1_TextChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiProject,
            this.tsmiFile,
            this.tsmiEdit,
            this.tsmiDDC,
            this.tsmiView,
            this.tsmiComm,
            this.tsmiTools,
            this.tsmiHelp});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1184, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // tsmiProject
            // 
            this.tsmiProject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewProject,
            this.tsmiOpenProject,
            this.tsmiSaveProject,
            this.tsmiSaveAllProject,
            this.tsmiRemoveProject,
            this.toolStripSeparator18,
            this.oldProjectToolStripMenuItem});
            this.tsmiProject.Name = "tsmiProject";
            this.tsmiProject.Size = new System.Drawing.Size(58, 20);
            this.tsmiProject.Text = "專案(&P)";
            this.tsmiProject.Visible = false;
            // 
            // tsmiNewProject
            // 
            this.tsmiNewProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiNewProject.Image")));
            this.tsmiNewProject.Name = "tsmiNewProject";
            this.tsmiNewProject.Size = new System.Drawing.Size(172, 22);
            this.tsmiNewProject.Text = "新增專案(&N)";
            this.tsmiNewProject.Click += new System.EventHandler(this.tsmiNewProject_Click);
            // 
            // tsmiOpenProject
            // 
            this.tsmiOpenProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiOpenProject.Image")));
            this.tsmiOpenProject.Name = "tsmiOpenProject";
            this.tsmiOpenProject.Size = new System.Drawing.Size(172, 22);
            this.tsmiOpenProject.Text = "開啟專案(&O)";
            this.tsmiOpenProject.Click += new System.EventHandler(this.tsmiOpenProject_Click);
            // 
            // tsmiSaveProject
            // 
            this.tsmiSaveProject.Enabled = false;
            this.tsmiSaveProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSaveProject.Image")));
            this.tsmiSaveProject.Name = "tsmiSaveProject";
            this.tsmiSaveProject.Size = new System.Drawing.Size(172, 22);
            this.tsmiSaveProject.Text = "儲存專案(&S)";
            this.tsmiSaveProject.Click += new System.EventHandler(this.tsmiSaveProject_Click);
            // 
            // tsmiSaveAllProject
            // 
            this.tsmiSaveAllProject.Enabled = false;
            this.tsmiSaveAllProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSaveAllProject.Image")));
            this.tsmiSaveAllProject.Name = "tsmiSaveAllProject";
            this.tsmiSaveAllProject.Size = new System.Drawing.Size(172, 22);
            this.tsmiSaveAllProject.Text = "儲存所有專案(&A)";
            this.tsmiSaveAllProject.Click += new System.EventHandler(this.tsmiSaveAllProject_Click);
            // 
            // tsmiRemoveProject
            // 
            this.tsmiRemoveProject.Enabled = false;
            this.tsmiRemoveProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiRemoveProject.Image")));
            this.tsmiRemoveProject.Name = "tsmiRemoveProject";
            this.tsmiRemoveProject.Size = new System.Drawing.Size(172, 22);
            this.tsmiRemoveProject.Text = "移除專案(&D)";
            this.tsmiRemoveProject.Click += new System.EventHandler(this.tsmiRemoveProject_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(169, 6);
            // 
            // oldProjectToolStripMenuItem
            // 
            this.oldProjectToolStripMenuItem.Name = "oldProjectToolStripMenuItem";
            this.oldProjectToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.oldProjectToolStripMenuItem.Text = "最近使用的專案(&F)";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNew,
            this.tsmiOpen,
            this.tsmiSave,
            this.tsmiSaveas,
            this.toolStripSeparator19,
            this.tsmiAddProject,
            this.toolStripSeparator20,
            this.oldDDCFileToolStripMenuItem});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(57, 20);
            this.tsmiFile.Text = "檔案(&F)";
            // 
            // tsmiNew
            // 
            this.tsmiNew.Image = ((System.Drawing.Image)(resources.GetObject("tsmiNew.Image")));
            this.tsmiNew.Name = "tsmiNew";
            this.tsmiNew.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.N)));
            this.tsmiNew.Size = new System.Drawing.Size(195, 22);
            this.tsmiNew.Text = "新增(&N)";
            this.tsmiNew.Click += new System.EventHandler(this.新增NToolStripButton_Click);
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsmiOpen.Image")));
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiOpen.Size = new System.Drawing.Size(195, 22);
            this.tsmiOpen.Text = "開啟(&O)";
            this.tsmiOpen.Click += new System.EventHandler(this.開啟OToolStripButton_Click);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSave.Image")));
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.tsmiSave.Size = new System.Drawing.Size(195, 22);
            this.tsmiSave.Text = "儲存(&S)";
            this.tsmiSave.Click += new System.EventHandler(this.tsbSave_Click);
            // 
            // tsmiSaveas
            // 
            this.tsmiSaveas.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSaveas.Image")));
            this.tsmiSaveas.Name = "tsmiSaveas";
            this.tsmiSaveas.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.S)));
            this.tsmiSaveas.Size = new System.Drawing.Size(195, 22);
            this.tsmiSaveas.Text = "另存(&A)";
            this.tsmiSaveas.Click += new System.EventHandler(this.SaveAs_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(192, 6);
            // 
            // tsmiAddProject
            // 
            this.tsmiAddProject.Enabled = false;
            this.tsmiAddProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAddProject.Image")));
            this.tsmiAddProject.Name = "tsmiAddProject";
            this.tsmiAddProject.Size = new System.Drawing.Size(195, 22);
            this.tsmiAddProject.Text = "加入專案(&P)";
            this.tsmiAddProject.Click += new System.EventHandler(this.tsmiAddProject_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(192, 6);
            // 
            // oldDDCFileToolStripMenuItem
            // 
            this.oldDDCFileToolStripMenuItem.Name = "oldDDCFileToolStripMenuItem";
            this.oldDDCFileToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.oldDDCFileToolStripMenuItem.Text = "最近使用的檔案(&F)";
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUndo,
            this.tsmiRedo,
            this.tsmiFind,
            this.toolStripSeparator7,
            this.tsmiCut,
            this.tsmiCopy,
            this.tsmiPaste,
            this.tsmiDelete,
            this.toolStripSeparator8,
            this.tsmiSelectAll,
            this.tsmiIndent,
            this.toolStripSeparator9,
            this.tsmiInsterFunction,
            this.tsmiAboutFunction,
            this.tssVar,
            this.tsmiInsertParameter1,
            this.tsmiAboutParameter});
            this.tsmiEdit.Name = "tsmiEdit";
            this.tsmiEdit.Size = new System.Drawing.Size(58, 20);
            this.tsmiEdit.Text = "編輯(&E)";
            // 
            // tsmiUndo
            // 
            this.tsmiUndo.Enabled = false;
            this.tsmiUndo.Image = ((System.Drawing.Image)(resources.GetObject("tsmiUndo.Image")));
            this.tsmiUndo.Name = "tsmiUndo";
            this.tsmiUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.tsmiUndo.Size = new System.Drawing.Size(180, 22);
            this.tsmiUndo.Text = "復原(&U)";
            this.tsmiUndo.Click += new System.EventHandler(this.tsbUndo_Click);
            // 
            // tsmiRedo
            // 
            this.tsmiRedo.Image = ((System.Drawing.Image)(resources.GetObject("tsmiRedo.Image")));
            this.tsmiRedo.Name = "tsmiRedo";
            this.tsmiRedo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.tsmiRedo.Size = new System.Drawing.Size(180, 22);
            this.tsmiRedo.Text = "取消復原(&R)";
            this.tsmiRedo.Click += new System.EventHandler(this.tsbRedo_Click);
            // 
            // tsmiFind
            // 
            this.tsmiFind.Image = ((System.Drawing.Image)(resources.GetObject("tsmiFind.Image")));
            this.tsmiFind.Name = "tsmiFind";
            this.tsmiFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.tsmiFind.Size = new System.Drawing.Size(180, 22);
            this.tsmiFind.Text = "尋找(&F)";
            this.tsmiFind.Click += new System.EventHandler(this.tsbFind_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiCut
            // 
            this.tsmiCut.Image = ((System.Drawing.Image)(resources.GetObject("tsmiCut.Image")));
            this.tsmiCut.Name = "tsmiCut";
            this.tsmiCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.tsmiCut.Size = new System.Drawing.Size(180, 22);
            this.tsmiCut.Text = "剪下(&T)";
            this.tsmiCut.Click += new System.EventHandler(this.剪下UToolStripButton_Click);
            // 
            // tsmiCopy
            // 
            this.tsmiCopy.Image = ((System.Drawing.Image)(resources.GetObject("tsmiCopy.Image")));
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.tsmiCopy.Size = new System.Drawing.Size(180, 22);
            this.tsmiCopy.Text = "複製(&C)";
            this.tsmiCopy.Click += new System.EventHandler(this.複製CToolStripButton_Click);
            // 
            // tsmiPaste
            // 
            this.tsmiPaste.Image = ((System.Drawing.Image)(resources.GetObject("tsmiPaste.Image")));
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.tsmiPaste.Size = new System.Drawing.Size(180, 22);
            this.tsmiPaste.Text = "貼上(&P)";
            this.tsmiPaste.Click += new System.EventHandler(this.貼上PToolStripButton_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Image = ((System.Drawing.Image)(resources.GetObject("tsmiDelete.Image")));
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
            | System.Windows.Forms.Keys.Back) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.tsmiDelete.Size = new System.Drawing.Size(180, 22);
            this.tsmiDelete.Text = "刪除(&D)";
            this.tsmiDelete.Click += new System.EventHandler(this.tsbDelete_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiSelectAll
            // 
            this.tsmiSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSelectAll.Image")));
            this.tsmiSelectAll.Name = "tsmiSelectAll";
            this.tsmiSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.tsmiSelectAll.Size = new System.Drawing.Size(180, 22);
            this.tsmiSelectAll.Text = "全選(&A)";
            this.tsmiSelectAll.Click += new System.EventHandler(this.tsmiSelectAll_Click);
            // 
            // tsmiIndent
            // 
            this.tsmiIndent.Image = ((System.Drawing.Image)(resources.GetObject("tsmiIndent.Image")));
            this.tsmiIndent.Name = "tsmiIndent";
            this.tsmiIndent.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.tsmiIndent.Size = new System.Drawing.Size(180, 22);
            this.tsmiIndent.Text = "自動排版(&T)";
            this.tsmiIndent.Click += new System.EventHandler(this.tsbIndent_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiInsterFunction
            // 
            this.tsmiInsterFunction.Image = ((System.Drawing.Image)(resources.GetObject("tsmiInsterFunction.Image")));
            this.tsmiInsterFunction.Name = "tsmiInsterFunction";
            this.tsmiInsterFunction.Size = new System.Drawing.Size(180, 22);
            this.tsmiInsterFunction.Text = "插入函數(&I)";
            this.tsmiInsterFunction.Click += new System.EventHandler(this.tsbInsertFunction_Click);
            // 
            // tsmiAboutFunction
            // 
            this.tsmiAboutFunction.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutFunction.Image")));
            this.tsmiAboutFunction.Name = "tsmiAboutFunction";
            this.tsmiAboutFunction.Size = new System.Drawing.Size(180, 22);
            this.tsmiAboutFunction.Text = "關於函數";
            this.tsmiAboutFunction.Click += new System.EventHandler(this.tsmiAboutFunction_Click);
            // 
            // tssVar
            // 
            this.tssVar.Name = "tssVar";
            this.tssVar.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiInsertParameter1
            // 
            this.tsmiInsertParameter1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiInsertParameter1.Image")));
            this.tsmiInsertParameter1.Name = "tsmiInsertParameter1";
            this.tsmiInsertParameter1.Size = new System.Drawing.Size(180, 22);
            this.tsmiInsertParameter1.Text = "插入變數(&P)";
            this.tsmiInsertParameter1.Click += new System.EventHandler(this.tsbInsertParameter_Click);
            // 
            // tsmiAboutParameter
            // 
            this.tsmiAboutParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutParameter.Image")));
            this.tsmiAboutParameter.Name = "tsmiAboutParameter";
            this.tsmiAboutParameter.Size = new System.Drawing.Size(180, 22);
            this.tsmiAboutParameter.Text = "關於變數";
            this.tsmiAboutParameter.Click += new System.EventHandler(this.tsmiAboutParameter_Click);
            // 
            // tsmiDDC
            // 
            this.tsmiDDC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDownload,
            this.tsmiDownload1,
            this.tsmiUpload,
            this.tsmiBuild,
            this.tsmiErase,
            this.tsmiComp,
            this.tsmiKey,
            this.tsmiAboutDDC,
            this.toolStripSeparator3,
            this.tsmSaveBIN,
            this.tsmSendBIN,
            this.tssDDC1,
            this.tsmiSubRoutine,
            this.tsmiAboutSubroutine,
            this.tssDDC2,
            this.tsmiAboutDebugMode});
            this.tsmiDDC.Name = "tsmiDDC";
            this.tsmiDDC.Size = new System.Drawing.Size(60, 20);
            this.tsmiDDC.Text = "程式(&D)";
            // 
            // tsmiDownload
            // 
            this.tsmiDownload.Image = ((System.Drawing.Image)(resources.GetObject("tsmiDownload.Image")));
            this.tsmiDownload.Name = "tsmiDownload";
            this.tsmiDownload.Size = new System.Drawing.Size(178, 22);
            this.tsmiDownload.Text = "傳送至DDC(&S)";
            this.tsmiDownload.Click += new System.EventHandler(this.tsbDownload_Click);
            // 
            // tsmiDownload1
            // 
            this.tsmiDownload1.Image = ((System.Drawing.Image)(resources.GetObject("tsmiDownload1.Image")));
            this.tsmiDownload1.Name = "tsmiDownload1";
            this.tsmiDownload1.Size = new System.Drawing.Size(178, 22);
            this.tsmiDownload1.Text = "傳送至DDC(&S)";
            this.tsmiDownload1.Click += new System.EventHandler(this.tsbDownload1_Click);
            // 
            // tsmiUpload
            // 
            this.tsmiUpload.Image = ((System.Drawing.Image)(resources.GetObject("tsmiUpload.Image")));
            this.tsmiUpload.Name = "tsmiUpload";
            this.tsmiUpload.Size = new System.Drawing.Size(178, 22);
            this.tsmiUpload.Text = "自DDC讀取(&R)";
            this.tsmiUpload.Click += new System.EventHandler(this.tsbUpload_Click);
            // 
            // tsmiBuild
            // 
            this.tsmiBuild.Image = ((System.Drawing.Image)(resources.GetObject("tsmiBuild.Image")));
            this.tsmiBuild.Name = "tsmiBuild";
            this.tsmiBuild.Size = new System.Drawing.Size(178, 22);
            this.tsmiBuild.Text = "程式分析(&B)";
            this.tsmiBuild.Click += new System.EventHandler(this.tsbBuild_Click);
            // 
            // tsmiErase
            // 
            this.tsmiErase.Image = ((System.Drawing.Image)(resources.GetObject("tsmiErase.Image")));
            this.tsmiErase.Name = "tsmiErase";
            this.tsmiErase.Size = new System.Drawing.Size(178, 22);
            this.tsmiErase.Text = "強制刪除(&D)";
            this.tsmiErase.Click += new System.EventHandler(this.tsbErase_Click);
            // 
            // tsmiComp
            // 
            this.tsmiComp.Image = ((System.Drawing.Image)(resources.GetObject("tsmiComp.Image")));
            this.tsmiComp.Name = "tsmiComp";
            this.tsmiComp.Size = new System.Drawing.Size(178, 22);
            this.tsmiComp.Text = "比對程式(&C)";
            this.tsmiComp.Click += new System.EventHandler(this.tsbComp_Click);
            // 
            // tsmiKey
            // 
            this.tsmiKey.Image = ((System.Drawing.Image)(resources.GetObject("tsmiKey.Image")));
            this.tsmiKey.Name = "tsmiKey";
            this.tsmiKey.Size = new System.Drawing.Size(178, 22);
            this.tsmiKey.Text = "輸入密碼(&K)";
            this.tsmiKey.Click += new System.EventHandler(this.tsbKey_Click);
            // 
            // tsmiAboutDDC
            // 
            this.tsmiAboutDDC.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutDDC.Image")));
            this.tsmiAboutDDC.Name = "tsmiAboutDDC";
            this.tsmiAboutDDC.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutDDC.Text = "關於 DDC";
            this.tsmiAboutDDC.Click += new System.EventHandler(this.tsmiAboutDDC_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmSaveBIN
            // 
            this.tsmSaveBIN.Image = ((System.Drawing.Image)(resources.GetObject("tsmSaveBIN.Image")));
            this.tsmSaveBIN.Name = "tsmSaveBIN";
            this.tsmSaveBIN.Size = new System.Drawing.Size(178, 22);
            this.tsmSaveBIN.Text = "匯出二進制檔";
            this.tsmSaveBIN.Click += new System.EventHandler(this.tsmSaveBIN_Click);
            // 
            // tsmSendBIN
            // 
            this.tsmSendBIN.Image = ((System.Drawing.Image)(resources.GetObject("tsmSendBIN.Image")));
            this.tsmSendBIN.Name = "tsmSendBIN";
            this.tsmSendBIN.Size = new System.Drawing.Size(178, 22);
            this.tsmSendBIN.Text = "傳送二進制檔";
            this.tsmSendBIN.Click += new System.EventHandler(this.tsmSendBIN_Click);
            // 
            // tssDDC1
            // 
            this.tssDDC1.Name = "tssDDC1";
            this.tssDDC1.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmiSubRoutine
            // 
            this.tsmiSubRoutine.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSubRoutine.Image")));
            this.tsmiSubRoutine.Name = "tsmiSubRoutine";
            this.tsmiSubRoutine.Size = new System.Drawing.Size(178, 22);
            this.tsmiSubRoutine.Text = "副程式集";
            this.tsmiSubRoutine.Click += new System.EventHandler(this.tsbSubRoutine_Click);
            // 
            // tsmiAboutSubroutine
            // 
            this.tsmiAboutSubroutine.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutSubroutine.Image")));
            this.tsmiAboutSubroutine.Name = "tsmiAboutSubroutine";
            this.tsmiAboutSubroutine.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutSubroutine.Text = "關於副程式";
            this.tsmiAboutSubroutine.Click += new System.EventHandler(this.tsmiAboutSubroutine_Click);
            // 
            // tssDDC2
            // 
            this.tssDDC2.Name = "tssDDC2";
            this.tssDDC2.Size = new System.Drawing.Size(175, 6);
            // 
            // tsmiAboutDebugMode
            // 
            this.tsmiAboutDebugMode.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutDebugMode.Image")));
            this.tsmiAboutDebugMode.Name = "tsmiAboutDebugMode";
            this.tsmiAboutDebugMode.Size = new System.Drawing.Size(178, 22);
            this.tsmiAboutDebugMode.Text = "關於 DDC 除錯模式";
            this.tsmiAboutDebugMode.Click += new System.EventHandler(this.tsmiAboutDebugMode_Click);
            // 
            // tsmiView
            // 
            this.tsmiView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowParameter,
            this.tsmiAboutCommParameter,
            this.toolStripSeparator21,
            this.tsmiShowProject,
            this.tsmiAboutProjectMode,
            this.tsmiShowBuildBug});
            this.tsmiView.Name = "tsmiView";
            this.tsmiView.Size = new System.Drawing.Size(59, 20);
            this.tsmiView.Text = "檢視(&V)";
            // 
            // tsmiShowParameter
            // 
            this.tsmiShowParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsmiShowParameter.Image")));
            this.tsmiShowParameter.Name = "tsmiShowParameter";
            this.tsmiShowParameter.Size = new System.Drawing.Size(170, 22);
            this.tsmiShowParameter.Text = "開啟通訊操作視窗";
            this.tsmiShowParameter.Click += new System.EventHandler(this.tsmiShowParameter_Click);
            // 
            // tsmiAboutCommParameter
            // 
            this.tsmiAboutCommParameter.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutCommParameter.Image")));
            this.tsmiAboutCommParameter.Name = "tsmiAboutCommParameter";
            this.tsmiAboutCommParameter.Size = new System.Drawing.Size(170, 22);
            this.tsmiAboutCommParameter.Text = "關於通訊操作視窗";
            this.tsmiAboutCommParameter.Click += new System.EventHandler(this.tsmiAboutCommParameter_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(167, 6);
            this.toolStripSeparator21.Visible = false;
            // 
            // tsmiShowProject
            // 
            this.tsmiShowProject.Image = ((System.Drawing.Image)(resources.GetObject("tsmiShowProject.Image")));
            this.tsmiShowProject.Name = "tsmiShowProject";
            this.tsmiShowProject.Size = new System.Drawing.Size(170, 22);
            this.tsmiShowProject.Text = "開啟專案視窗(&P)";
            this.tsmiShowProject.Visible = false;
            this.tsmiShowProject.Click += new System.EventHandler(this.tsmiShowProject_Click);
            // 
            // tsmiAboutProjectMode
            // 
            this.tsmiAboutProjectMode.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutProjectMode.Image")));
            this.tsmiAboutProjectMode.Name = "tsmiAboutProjectMode";
            this.tsmiAboutProjectMode.Size = new System.Drawing.Size(170, 22);
            this.tsmiAboutProjectMode.Text = "關於專案視窗";
            this.tsmiAboutProjectMode.Visible = false;
            this.tsmiAboutProjectMode.Click += new System.EventHandler(this.tsmiAboutProjectMode_Click);
            // 
            // tsmiShowBuildBug
            // 
            this.tsmiShowBuildBug.Image = ((System.Drawing.Image)(resources.GetObject("tsmiShowBuildBug.Image")));
            this.tsmiShowBuildBug.Name = "tsmiShowBuildBug";
            this.tsmiShowBuildBug.Size = new System.Drawing.Size(170, 22);
            this.tsmiShowBuildBug.Text = "開啟除錯視窗(&D)";
            this.tsmiShowBuildBug.Visible = false;
            this.tsmiShowBuildBug.Click += new System.EventHandler(this.開啟除錯視窗ToolStripMenuItem_Click);
            // 
            // tsmiComm
            // 
            this.tsmiComm.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCommPort,
            this.tsmiAddress,
            this.tsmiAboutComm});
            this.tsmiComm.Name = "tsmiComm";
            this.tsmiComm.Size = new System.Drawing.Size(59, 20);
            this.tsmiComm.Text = "通訊(&C)";
            // 
            // tsmiCommPort
            // 
            this.tsmiCommPort.Image = ((System.Drawing.Image)(resources.GetObject("tsmiCommPort.Image")));
            this.tsmiCommPort.Name = "tsmiCommPort";
            this.tsmiCommPort.Size = new System.Drawing.Size(134, 22);
            this.tsmiCommPort.Text = "選取通訊埠";
            this.tsmiCommPort.Click += new System.EventHandler(this.tsmiCommPort_Click);
            // 
            // tsmiAddress
            // 
            this.tsmiAddress.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAddress.Image")));
            this.tsmiAddress.Name = "tsmiAddress";
            this.tsmiAddress.Size = new System.Drawing.Size(134, 22);
            this.tsmiAddress.Text = "選取站號";
            this.tsmiAddress.Click += new System.EventHandler(this.tsmiAddress_Click);
            // 
            // tsmiAboutComm
            // 
            this.tsmiAboutComm.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutComm.Image")));
            this.tsmiAboutComm.Name = "tsmiAboutComm";
            this.tsmiAboutComm.Size = new System.Drawing.Size(134, 22);
            this.tsmiAboutComm.Text = "關於通訊";
            this.tsmiAboutComm.Click += new System.EventHandler(this.tsmiAboutComm_Click);
            // 
            // tsmiTools
            // 
            this.tsmiTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiUpgradeFirmware,
            this.tsmiAboutFirmware,
            this.toolStripSeparator10,
            this.tsmiSetLoaderComm,
            this.tsmiGetLoaderComm,
            this.tsmiAboutCommFormat,
            this.toolStripSeparator14,
            this.tsmiNTC,
            this.tsmiAboutNTC,
            this.toolStripSeparator22,
            this.tsmiRF,
            this.tsmiAboutRf,
            this.tssRf,
            this.tsmiExportLicenseCode,
            this.tsmiSendLicenseCode,
            this.tsmiLicenseCodeGenerator,
            this.tsmiSaveUniqueId,
            this.tsmLicenseNetWork,
            this.tsmiAboutLicense,
            this.tssLicense,
            this.tsmiLanguage});
            this.tsmiTools.Name = "tsmiTools";
            this.tsmiTools.Size = new System.Drawing.Size(58, 20);
            this.tsmiTools.Text = "工具(&T)";
            // 
            // tsmiUpgradeFirmware
            // 
            this.tsmiUpgradeFirmware.Image = ((System.Drawing.Image)(resources.GetObject("tsmiUpgradeFirmware.Image")));
            this.tsmiUpgradeFirmware.Name = "tsmiUpgradeFirmware";
            this.tsmiUpgradeFirmware.Size = new System.Drawing.Size(192, 22);
            this.tsmiUpgradeFirmware.Text = "更新韌體";
            this.tsmiUpgradeFirmware.Click += new System.EventHandler(this.tsmiUpgradeFirmware_Click);
            // 
            // tsmiAboutFirmware
            // 
            this.tsmiAboutFirmware.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutFirmware.Image")));
            this.tsmiAboutFirmware.Name = "tsmiAboutFirmware";
            this.tsmiAboutFirmware.Size = new System.Drawing.Size(192, 22);
            this.tsmiAboutFirmware.Text = "關於韌體";
            this.tsmiAboutFirmware.Click += new System.EventHandler(this.tsmiAboutFirmware_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiSetLoaderComm
            // 
            this.tsmiSetLoaderComm.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.n1ToolStripMenuItem,
            this.n1ToolStripMenuItem1,
            this.n2ToolStripMenuItem1,
            this.e1ToolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.tsmiSetLoaderComm.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSetLoaderComm.Image")));
            this.tsmiSetLoaderComm.Name = "tsmiSetLoaderComm";
            this.tsmiSetLoaderComm.Size = new System.Drawing.Size(192, 22);
            this.tsmiSetLoaderComm.Text = "設定 Loader 通訊格式";
            // 
            // n1ToolStripMenuItem
            // 
            this.n1ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm0,
            this.tsmiSetLoaderComm1,
            this.tsmiSetLoaderComm2,
            this.tsmiSetLoaderComm3});
            this.n1ToolStripMenuItem.Name = "n1ToolStripMenuItem";
            this.n1ToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.n1ToolStripMenuItem.Text = "4800";
            // 
            // tsmiSetLoaderComm0
            // 
            this.tsmiSetLoaderComm0.Name = "tsmiSetLoaderComm0";
            this.tsmiSetLoaderComm0.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm0.Text = "4800,8,n,1";
            this.tsmiSetLoaderComm0.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm1
            // 
            this.tsmiSetLoaderComm1.Name = "tsmiSetLoaderComm1";
            this.tsmiSetLoaderComm1.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm1.Text = "4800,8,n,2";
            this.tsmiSetLoaderComm1.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm2
            // 
            this.tsmiSetLoaderComm2.Name = "tsmiSetLoaderComm2";
            this.tsmiSetLoaderComm2.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm2.Text = "4800,8,e,1";
            this.tsmiSetLoaderComm2.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm3
            // 
            this.tsmiSetLoaderComm3.Name = "tsmiSetLoaderComm3";
            this.tsmiSetLoaderComm3.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm3.Text = "4800,8,o,1";
            this.tsmiSetLoaderComm3.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // n1ToolStripMenuItem1
            // 
            this.n1ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm4,
            this.tsmiSetLoaderComm5,
            this.tsmiSetLoaderComm6,
            this.tsmiSetLoaderComm7});
            this.n1ToolStripMenuItem1.Name = "n1ToolStripMenuItem1";
            this.n1ToolStripMenuItem1.Size = new System.Drawing.Size(116, 22);
            this.n1ToolStripMenuItem1.Text = "9600";
            // 
            // tsmiSetLoaderComm4
            // 
            this.tsmiSetLoaderComm4.Name = "tsmiSetLoaderComm4";
            this.tsmiSetLoaderComm4.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm4.Text = "9600,8,n,1";
            this.tsmiSetLoaderComm4.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm5
            // 
            this.tsmiSetLoaderComm5.Name = "tsmiSetLoaderComm5";
            this.tsmiSetLoaderComm5.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm5.Text = "9600,8,n,2";
            this.tsmiSetLoaderComm5.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm6
            // 
            this.tsmiSetLoaderComm6.Name = "tsmiSetLoaderComm6";
            this.tsmiSetLoaderComm6.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm6.Text = "9600,8,e,1";
            this.tsmiSetLoaderComm6.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm7
            // 
            this.tsmiSetLoaderComm7.Name = "tsmiSetLoaderComm7";
            this.tsmiSetLoaderComm7.Size = new System.Drawing.Size(133, 22);
            this.tsmiSetLoaderComm7.Text = "9600,8,o,1";
            this.tsmiSetLoaderComm7.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // n2ToolStripMenuItem1
            // 
            this.n2ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm8,
            this.tsmiSetLoaderComm9,
            this.tsmiSetLoaderComm10,
            this.tsmiSetLoaderComm11});
            this.n2ToolStripMenuItem1.Name = "n2ToolStripMenuItem1";
            this.n2ToolStripMenuItem1.Size = new System.Drawing.Size(116, 22);
            this.n2ToolStripMenuItem1.Text = "19200";
            // 
            // tsmiSetLoaderComm8
            // 
            this.tsmiSetLoaderComm8.Name = "tsmiSetLoaderComm8";
            this.tsmiSetLoaderComm8.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm8.Text = "19200,8,n,1";
            this.tsmiSetLoaderComm8.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm9
            // 
            this.tsmiSetLoaderComm9.Name = "tsmiSetLoaderComm9";
            this.tsmiSetLoaderComm9.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm9.Text = "19200,8,n,2";
            this.tsmiSetLoaderComm9.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm10
            // 
            this.tsmiSetLoaderComm10.Name = "tsmiSetLoaderComm10";
            this.tsmiSetLoaderComm10.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm10.Text = "19200,8,e,1";
            this.tsmiSetLoaderComm10.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm11
            // 
            this.tsmiSetLoaderComm11.Name = "tsmiSetLoaderComm11";
            this.tsmiSetLoaderComm11.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm11.Text = "19200,8,o,1";
            this.tsmiSetLoaderComm11.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // e1ToolStripMenuItem1
            // 
            this.e1ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm12,
            this.tsmiSetLoaderComm13,
            this.tsmiSetLoaderComm14,
            this.tsmiSetLoaderComm15});
            this.e1ToolStripMenuItem1.Name = "e1ToolStripMenuItem1";
            this.e1ToolStripMenuItem1.Size = new System.Drawing.Size(116, 22);
            this.e1ToolStripMenuItem1.Text = "38400";
            // 
            // tsmiSetLoaderComm12
            // 
            this.tsmiSetLoaderComm12.Name = "tsmiSetLoaderComm12";
            this.tsmiSetLoaderComm12.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm12.Text = "38400,8,n,1";
            this.tsmiSetLoaderComm12.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm13
            // 
            this.tsmiSetLoaderComm13.Name = "tsmiSetLoaderComm13";
            this.tsmiSetLoaderComm13.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm13.Text = "38400,8,n,2";
            this.tsmiSetLoaderComm13.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm14
            // 
            this.tsmiSetLoaderComm14.Name = "tsmiSetLoaderComm14";
            this.tsmiSetLoaderComm14.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm14.Text = "38400,8,e,1";
            this.tsmiSetLoaderComm14.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm15
            // 
            this.tsmiSetLoaderComm15.Name = "tsmiSetLoaderComm15";
            this.tsmiSetLoaderComm15.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm15.Text = "38400,8,o,1";
            this.tsmiSetLoaderComm15.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm16,
            this.tsmiSetLoaderComm17,
            this.tsmiSetLoaderComm18,
            this.tsmiSetLoaderComm19});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(116, 22);
            this.toolStripMenuItem2.Text = "57600";
            // 
            // tsmiSetLoaderComm16
            // 
            this.tsmiSetLoaderComm16.Name = "tsmiSetLoaderComm16";
            this.tsmiSetLoaderComm16.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm16.Text = "57600,8,n,1";
            this.tsmiSetLoaderComm16.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm17
            // 
            this.tsmiSetLoaderComm17.Name = "tsmiSetLoaderComm17";
            this.tsmiSetLoaderComm17.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm17.Text = "57600,8,n,2";
            this.tsmiSetLoaderComm17.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm18
            // 
            this.tsmiSetLoaderComm18.Name = "tsmiSetLoaderComm18";
            this.tsmiSetLoaderComm18.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm18.Text = "57600,8,e,1";
            this.tsmiSetLoaderComm18.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm19
            // 
            this.tsmiSetLoaderComm19.Name = "tsmiSetLoaderComm19";
            this.tsmiSetLoaderComm19.Size = new System.Drawing.Size(140, 22);
            this.tsmiSetLoaderComm19.Text = "57600,8,o,1";
            this.tsmiSetLoaderComm19.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSetLoaderComm20,
            this.tsmiSetLoaderComm21,
            this.tsmiSetLoaderComm22,
            this.tsmiSetLoaderComm23});
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(116, 22);
            this.toolStripMenuItem3.Text = "115200";
            // 
            // tsmiSetLoaderComm20
            // 
            this.tsmiSetLoaderComm20.Name = "tsmiSetLoaderComm20";
            this.tsmiSetLoaderComm20.Size = new System.Drawing.Size(147, 22);
            this.tsmiSetLoaderComm20.Text = "115200,8,n,1";
            this.tsmiSetLoaderComm20.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm21
            // 
            this.tsmiSetLoaderComm21.Name = "tsmiSetLoaderComm21";
            this.tsmiSetLoaderComm21.Size = new System.Drawing.Size(147, 22);
            this.tsmiSetLoaderComm21.Text = "115200,8,n,2";
            this.tsmiSetLoaderComm21.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm22
            // 
            this.tsmiSetLoaderComm22.Name = "tsmiSetLoaderComm22";
            this.tsmiSetLoaderComm22.Size = new System.Drawing.Size(147, 22);
            this.tsmiSetLoaderComm22.Text = "115200,8,e,1";
            this.tsmiSetLoaderComm22.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiSetLoaderComm23
            // 
            this.tsmiSetLoaderComm23.Name = "tsmiSetLoaderComm23";
            this.tsmiSetLoaderComm23.Size = new System.Drawing.Size(147, 22);
            this.tsmiSetLoaderComm23.Text = "115200,8,o,1";
            this.tsmiSetLoaderComm23.Click += new System.EventHandler(this.SetLoaderComm_Click);
            // 
            // tsmiGetLoaderComm
            // 
            this.tsmiGetLoaderComm.Image = ((System.Drawing.Image)(resources.GetObject("tsmiGetLoaderComm.Image")));
            this.tsmiGetLoaderComm.Name = "tsmiGetLoaderComm";
            this.tsmiGetLoaderComm.Size = new System.Drawing.Size(192, 22);
            this.tsmiGetLoaderComm.Text = "查詢 Loader 通訊格式";
            this.tsmiGetLoaderComm.Click += new System.EventHandler(this.tsmiGetLoaderComm_Click);
            // 
            // tsmiAboutCommFormat
            // 
            this.tsmiAboutCommFormat.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutCommFormat.Image")));
            this.tsmiAboutCommFormat.Name = "tsmiAboutCommFormat";
            this.tsmiAboutCommFormat.Size = new System.Drawing.Size(192, 22);
            this.tsmiAboutCommFormat.Text = "關於通訊格式";
            this.tsmiAboutCommFormat.Click += new System.EventHandler(this.tsmiAboutCommFormat_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiNTC
            // 
            this.tsmiNTC.Image = ((System.Drawing.Image)(resources.GetObject("tsmiNTC.Image")));
            this.tsmiNTC.Name = "tsmiNTC";
            this.tsmiNTC.Size = new System.Drawing.Size(192, 22);
            this.tsmiNTC.Text = "NTC 阻值對照表";
            this.tsmiNTC.Click += new System.EventHandler(this.tsbNTC_Click);
            // 
            // tsmiAboutNTC
            // 
            this.tsmiAboutNTC.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutNTC.Image")));
            this.tsmiAboutNTC.Name = "tsmiAboutNTC";
            this.tsmiAboutNTC.Size = new System.Drawing.Size(192, 22);
            this.tsmiAboutNTC.Text = "關於 NTC 阻值對照表";
            this.tsmiAboutNTC.Click += new System.EventHandler(this.tsmiAboutNTC_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiRF
            // 
            this.tsmiRF.Image = ((System.Drawing.Image)(resources.GetObject("tsmiRF.Image")));
            this.tsmiRF.Name = "tsmiRF";
            this.tsmiRF.Size = new System.Drawing.Size(192, 22);
            this.tsmiRF.Text = "RF";
            this.tsmiRF.Click += new System.EventHandler(this.tsbRF_Click);
            // 
            // tsmiAboutRf
            // 
            this.tsmiAboutRf.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutRf.Image")));
            this.tsmiAboutRf.Name = "tsmiAboutRf";
            this.tsmiAboutRf.Size = new System.Drawing.Size(192, 22);
            this.tsmiAboutRf.Text = "關於 RF";
            this.tsmiAboutRf.Click += new System.EventHandler(this.tsmiAboutRf_Click);
            // 
            // tssRf
            // 
            this.tssRf.Name = "tssRf";
            this.tssRf.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiExportLicenseCode
            // 
            this.tsmiExportLicenseCode.Image = ((System.Drawing.Image)(resources.GetObject("tsmiExportLicenseCode.Image")));
            this.tsmiExportLicenseCode.Name = "tsmiExportLicenseCode";
            this.tsmiExportLicenseCode.Size = new System.Drawing.Size(192, 22);
            this.tsmiExportLicenseCode.Text = "匯入金鑰至檔案";
            this.tsmiExportLicenseCode.Click += new System.EventHandler(this.tsmiExportLicenseCode_Click);
            // 
            // tsmiSendLicenseCode
            // 
            this.tsmiSendLicenseCode.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSendLicenseCode.Image")));
            this.tsmiSendLicenseCode.Name = "tsmiSendLicenseCode";
            this.tsmiSendLicenseCode.Size = new System.Drawing.Size(192, 22);
            this.tsmiSendLicenseCode.Text = "自檔案發送金鑰";
            this.tsmiSendLicenseCode.Click += new System.EventHandler(this.tsmiSendLicenseCode_Click);
            // 
            // tsmiLicenseCodeGenerator
            // 
            this.tsmiLicenseCodeGenerator.Image = ((System.Drawing.Image)(resources.GetObject("tsmiLicenseCodeGenerator.Image")));
            this.tsmiLicenseCodeGenerator.Name = "tsmiLicenseCodeGenerator";
            this.tsmiLicenseCodeGenerator.Size = new System.Drawing.Size(192, 22);
            this.tsmiLicenseCodeGenerator.Text = "產生器傳送金鑰";
            this.tsmiLicenseCodeGenerator.Click += new System.EventHandler(this.tsmiLicenseCodeGenerator_Click);
            // 
            // tsmiSaveUniqueId
            // 
            this.tsmiSaveUniqueId.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSaveUniqueId.Image")));
            this.tsmiSaveUniqueId.Name = "tsmiSaveUniqueId";
            this.tsmiSaveUniqueId.Size = new System.Drawing.Size(192, 22);
            this.tsmiSaveUniqueId.Text = "讀取序號至檔案";
            this.tsmiSaveUniqueId.Click += new System.EventHandler(this.tsmiSaveUniqueId_Click);
            // 
            // tsmLicenseNetWork
            // 
            this.tsmLicenseNetWork.Image = ((System.Drawing.Image)(resources.GetObject("tsmLicenseNetWork.Image")));
            this.tsmLicenseNetWork.Name = "tsmLicenseNetWork";
            this.tsmLicenseNetWork.Size = new System.Drawing.Size(192, 22);
            this.tsmLicenseNetWork.Text = "網路授權";
            this.tsmLicenseNetWork.Click += new System.EventHandler(this.tsmLicenseNetWork_Click);
            // 
            // tsmiAboutLicense
            // 
            this.tsmiAboutLicense.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutLicense.Image")));
            this.tsmiAboutLicense.Name = "tsmiAboutLicense";
            this.tsmiAboutLicense.Size = new System.Drawing.Size(192, 22);
            this.tsmiAboutLicense.Text = "關於金鑰";
            this.tsmiAboutLicense.Click += new System.EventHandler(this.tsmiAboutLicense_Click);
            // 
            // tssLicense
            // 
            this.tssLicense.Name = "tssLicense";
            this.tssLicense.Size = new System.Drawing.Size(189, 6);
            // 
            // tsmiLanguage
            // 
            this.tsmiLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiZhTW,
            this.tsmiZhCN,
            this.englishToolStripMenuItem});
            this.tsmiLanguage.Image = ((System.Drawing.Image)(resources.GetObject("tsmiLanguage.Image")));
            this.tsmiLanguage.Name = "tsmiLanguage";
            this.tsmiLanguage.Size = new System.Drawing.Size(192, 22);
            this.tsmiLanguage.Text = "語言";
            // 
            // tsmiZhTW
            // 
            this.tsmiZhTW.Name = "tsmiZhTW";
            this.tsmiZhTW.Size = new System.Drawing.Size(122, 22);
            this.tsmiZhTW.Text = "繁體中文";
            this.tsmiZhTW.Click += new System.EventHandler(this.tsmiZhTW_Click);
            // 
            // tsmiZhCN
            // 
            this.tsmiZhCN.Name = "tsmiZhCN";
            this.tsmiZhCN.Size = new System.Drawing.Size(122, 22);
            this.tsmiZhCN.Text = "简体中文";
            this.tsmiZhCN.Click += new System.EventHandler(this.tsmiZhCN_Click);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.Enabled = false;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAboutThis,
            this.tsmiMenu,
            this.tsmiQA});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(60, 20);
            this.tsmiHelp.Text = "說明(&H)";
            // 
            // tsmiAboutThis
            // 
            this.tsmiAboutThis.Image = ((System.Drawing.Image)(resources.GetObject("tsmiAboutThis.Image")));
            this.tsmiAboutThis.Name = "tsmiAboutThis";
            this.tsmiAboutThis.Size = new System.Drawing.Size(134, 22);
            this.tsmiAboutThis.Text = "關於本程式";
            this.tsmiAboutThis.Click += new System.EventHandler(this.tsmiAboutThis_Click);
            // 
            // tsmiMenu
            // 
            this.tsmiMenu.Image = ((System.Drawing.Image)(resources.GetObject("tsmiMenu.Image")));
            this.tsmiMenu.Name = "tsmiMenu";
            this.tsmiMenu.Size = new System.Drawing.Size(134, 22);
            this.tsmiMenu.Text = "線上手冊";
            this.tsmiMenu.Click += new System.EventHandler(this.tsmiMenu_Click);
            // 
            // tsmiQA
            // 
            this.tsmiQA.Image = ((System.Drawing.Image)(resources.GetObject("tsmiQA.Image")));
            this.tsmiQA.Name = "tsmiQA";
            this.tsmiQA.Size = new System.Drawing.Size(134, 22);
            this.tsmiQA.Text = "Q && A";
            this.tsmiQA.Click += new System.EventHandler(this.tsmiQA_Click);
            // 
            // timerDebug
            // 
            this.timerDebug.Interval = 300;
            this.timerDebug.Tick += new System.EventHandler(this.timerDebug_Tick);
            // 
            // saveUinIdDialog
            // 
            this.saveUinIdDialog.Filter = "License|*.lcs";
            // 
            // openLicenseDialog
            // 
            this.openLicenseDialog.FileName = "License";
            this.openLicenseDialog.Filter = "License|*.lcs";
            // 
            // openFirmwareDialog
            // 
            this.openFirmwareDialog.FileName = "Firmware";
            this.openFirmwareDialog.Filter = "Firmware|*.fm*";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 24);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.projectControl1);
            this.splitContainer2.Panel1MinSize = 1;
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel2.Controls.Add(this.toolStrip1);
            this.splitContainer2.Size = new System.Drawing.Size(1184, 615);
            this.splitContainer2.SplitterDistance = 160;
            this.splitContainer2.SplitterWidth = 2;
            this.splitContainer2.TabIndex = 5;
            // 
            // projectControl1
            // 
            this.projectControl1.BackColor = System.Drawing.SystemColors.Control;
            this.projectControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectControl1.Location = new System.Drawing.Point(0, 0);
            this.projectControl1.Name = "projectControl1";
            this.projectControl1.Size = new System.Drawing.Size(160, 615);
            this.projectControl1.TabIndex = 0;
            this.projectControl1.projectEvent += new BralaNex.ProjectControl.myDelegate(this.projectControl1_projectEvent);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.White;
            this.imageList1.Images.SetKeyName(0, "blockdevice.bmp");
            this.imageList1.Images.SetKeyName(1, "Function.JPG");
            this.imageList1.Images.SetKeyName(2, "Hash.bmp");
            // 
            // openDDCBIN
            // 
            this.openDDCBIN.FileName = "DDC";
            this.openDDCBIN.Filter = "DDC BIN|*.ddcb";
            // 
            // saveDDCBIN
            // 
            this.saveDDCBIN.DefaultExt = "ddc";
            this.saveDDCBIN.FileName = "DDC";
            this.saveDDCBIN.Filter = "DDC BIN|*.ddcb";
            this.saveDDCBIN.Title = "儲存";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 661);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PRIVOVO DDC8";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Enter += new System.EventHandler(this.MainForm_Enter);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.cmsAboutDDC.ResumeLayout(false);
            this.tspDebug.ResumeLayout(false);
            this.tspDebug.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
