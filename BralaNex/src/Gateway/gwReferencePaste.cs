/*
 * Shows a modal dialog in which the user picks up to four adjustments: Master UID, Master
 * Reg/Coil, Slave Addr. and Slave Reg/Coil. Each adjustment has a checkbox that enables a panel.
 * Each panel holds four radio buttons ("++", "+", "-", "=") and a spin box. The checkbox handler
 * keeps OK and the panels in step with the boxes, and the "++" handlers hide or show the spin
 * boxes. After the dialog closes with Yes, the caller reads the four string properties, and each
 * property builds its text from the current control state.
 */
using System;
using System.Windows.Forms;

namespace BralaNex.Gateway
{

    /// <summary>
    /// 參考内容貼上視窗
    /// </summary>
    public class gwReferencePaste : Form
    {
        /// <summary>
        /// 建構
        /// </summary>
        public gwReferencePaste()
        {
            // The title is set after InitializeComponent because the designer code sets Text
            // itself, and that value would otherwise overwrite it.
            InitializeComponent();
            this.Text = "Paste";
        }
        /// <summary>
        /// 建構(指定標題)
        /// </summary>
        public gwReferencePaste(string title)
        {
            InitializeComponent();
            // As in the default constructor, the title is assigned after InitializeComponent so
            // the designer's Text does not replace it.
            this.Text = title;
        }
        /// <summary>
        /// Master Reg/Coil 調整方式
        /// </summary>
        public string mRegCoil {
            // Returns "" when the box is unchecked. Otherwise it returns the checked button's
            // text, followed by the spin value for every mode except "++". For example, "+" with 5
            // gives "+5". The result depends on the buttons' Text, so changing those labels
            // changes what callers receive.
            get {
                string c = "";
                if (chkmReg.Checked) {
                    if (rdbmRegInc.Checked) {
                        c = rdbmRegInc.Text;
                    } else if (rdbmRegAdd.Checked) {
                        c = rdbmRegAdd.Text + nudmReg.Value.ToString();
                    } else if (rdbmRegSub.Checked) {
                        c = rdbmRegSub.Text + nudmReg.Value.ToString();
                    } else {
                        // This covers "=" and any button that is not "++", "+" or "-". The spin
                        // range here is 0 to 63.
                        c = rdbmRegEqu.Text + nudmReg.Value.ToString();
                    }
                }
                return c;
            }
        }
        /// <summary>
        /// Master UID 調整方式
        /// </summary>
        public string UID {
            // Works like mRegCoil but reads nudUID. For example, "-" with 2 gives "-2".
            get {
                string c = "";
                if (chkUID.Checked) {
                    if (rdbUIDInc.Checked) {
                        c = rdbUIDInc.Text;
                    } else if (rdbUIDAdd.Checked) {
                        c = rdbUIDAdd.Text + nudUID.Value.ToString();
                    } else if (rdbUIDSub.Checked) {
                        c = rdbUIDSub.Text + nudUID.Value.ToString();
                    } else {
                        // The UID spin range is 1 to 64.
                        c = rdbUIDEqu.Text + nudUID.Value.ToString();
                    }
                }
                return c;
            }
        }
        /// <summary>
        /// Slave Addr. 調整方式
        /// </summary>
        public string Slave {
            // Works like mRegCoil but reads nudSlave. For example, "=" with 255 gives "=255".
            get {
                string c = "";
                if (chkSlave.Checked) {
                    if (rdbSlaveInc.Checked) {
                        c = rdbSlaveInc.Text;
                    } else if (rdbSlaveAdd.Checked) {
                        c = rdbSlaveAdd.Text + nudSlave.Value.ToString();
                    } else if (rdbSlaveSub.Checked) {
                        c = rdbSlaveSub.Text + nudSlave.Value.ToString();
                    } else {
                        // The slave spin range is 1 to 255.
                        c = rdbSlaveEqu.Text + nudSlave.Value.ToString();
                    }
                }
                return c;
            }
        }
        /// <summary>
        /// Slave Reg/Coil 調整方式
        /// </summary>
        public string RegCoil {
            // This group's spin box is nudAddr. For example, "+" with 100 gives "+100".
            get {
                string c = "";
                if (chkReg.Checked) {
                    if (rdbRegInc.Checked) {
                        c = rdbRegInc.Text;
                    } else if (rdbRegAdd.Checked) {
                        c = rdbRegAdd.Text + nudAddr.Value.ToString();
                    } else if (rdbRegSub.Checked) {
                        c = rdbRegSub.Text + nudAddr.Value.ToString();
                    } else {
                        // The register spin range is 0 to 65535.
                        c = rdbRegEqu.Text + nudAddr.Value.ToString();
                    }
                }
                return c;
            }
        }
        /// <summary>
        /// All four checkboxes share this handler. OK stays disabled until at least one is checked,
        /// and each operation panel is usable only while its own box is checked. OK returns
        /// DialogResult.Yes, not OK.
        /// </summary>
        private void chkPort_CheckedChanged(object sender, EventArgs e)
        {
            // Each property returns a non-empty string whenever its box is checked, so with OK
            // enabled at least one property has content.
            btnOk.Enabled = chkReg.Checked || chkSlave.Checked || chkmReg.Checked || chkUID.Checked;
            // Disabling a panel keeps its radio choice and spin value, so checking the box again
            // brings back the earlier selection.
            pnlSlave.Enabled = chkSlave.Checked;
            pnlReg.Enabled = chkReg.Checked;
            pnlmReg.Enabled = chkmReg.Checked;
            pnlUID.Enabled = chkUID.Checked;
        }
        /// <summary>
        /// "++" takes no operand, so the spin box is hidden. The designer starts it hidden because
        /// "++" is checked by default.
        /// </summary>
        private void rdbUIDInc_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler is wired only to its group's "++" button. Checking any other button in
            // the same panel unchecks "++", which raises this event and shows the spin box again.
            nudUID.Visible = !rdbUIDInc.Checked;
        }
        private void rdbmRegInc_CheckedChanged(object sender, EventArgs e)
        {
            nudmReg.Visible = !rdbmRegInc.Checked;
        }
        private void rdbSlaveInc_CheckedChanged(object sender, EventArgs e)
        {
            nudSlave.Visible = !rdbSlaveInc.Checked;
        }
        private void rdbRegInc_CheckedChanged(object sender, EventArgs e)
        {
            // nudAddr sits in pnlReg, so it belongs to the Slave Reg/Coil group.
            nudAddr.Visible = !rdbRegInc.Checked;
        }
        /// <summary>
        /// 載入語系文字
        /// </summary>
        private void loadLang()
        {
            // This runs on Load, after the designer texts are set, so it replaces the button
            // captions.
            btnOk.Text = Language.LangTools.GetString("sBtnOk");
            btnCancel.Text = Language.LangTools.GetString("sCancel");
        }
        private void gwReferencePaste_Load(object sender, EventArgs e)
        {
            loadLang();
            // ShowIcon is false in the designer, so this icon does not show in the title bar.
            Icon = BralaNex.Utility.defined.myIcon;
        }

        #region 元件設計工具產生的程式碼
        /// <summary>
        /// The getters and handlers read these controls by name. Each group has a chk checkbox, a
        /// pnl panel, four rdb radio buttons and a nud spin box. Because each panel holds its own
        /// radio buttons, each panel is a separate exclusive group.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CheckBox chkSlave;
        private Panel pnlSlave;
        private RadioButton rdbSlaveEqu;
        private RadioButton rdbSlaveAdd;
        private NumericUpDown nudSlave;
        private CheckBox chkReg;
        /// <summary>
        /// Unlike nudSlave and nudUID, nudAddr sets no Minimum, so its lower bound stays at the
        /// NumericUpDown default of 0.
        /// </summary>
        private NumericUpDown nudAddr;
        private RadioButton rdbSlaveSub;
        private Panel pnlReg;
        private RadioButton rdbRegSub;
        private RadioButton rdbRegEqu;
        private RadioButton rdbRegAdd;
        private Button btnCancel;
        private Button btnOk;
        private Panel pnlmReg;
        private RadioButton rdbmRegSub;
        private RadioButton rdbmRegEqu;
        private RadioButton rdbmRegAdd;
        private NumericUpDown nudmReg;
        private CheckBox chkmReg;
        private Panel pnlUID;
        private RadioButton rdbUIDSub;
        private RadioButton rdbUIDEqu;
        private RadioButton rdbUIDAdd;
        private NumericUpDown nudUID;
        private CheckBox chkUID;
        private RadioButton rdbmRegInc;
        private RadioButton rdbUIDInc;
        private RadioButton rdbSlaveInc;
        private RadioButton rdbRegInc;
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent here never creates components, so it stays null.
                if (components != null) components.Dispose();
            }
            // The base disposal also releases the child controls that InitializeComponent added to
            // the form.
            base.Dispose(disposing);
        }
        /// <summary>
        /// The form opens with every panel disabled, "++" checked in each group, every spin box
        /// hidden and OK disabled. AcceptButton and CancelButton tie Enter to OK and Esc to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkSlave = new System.Windows.Forms.CheckBox();
            this.pnlSlave = new System.Windows.Forms.Panel();
            this.rdbSlaveInc = new System.Windows.Forms.RadioButton();
            this.rdbSlaveSub = new System.Windows.Forms.RadioButton();
            this.rdbSlaveEqu = new System.Windows.Forms.RadioButton();
            this.rdbSlaveAdd = new System.Windows.Forms.RadioButton();
            this.nudSlave = new System.Windows.Forms.NumericUpDown();
            this.chkReg = new System.Windows.Forms.CheckBox();
            this.nudAddr = new System.Windows.Forms.NumericUpDown();
            this.pnlReg = new System.Windows.Forms.Panel();
            this.rdbRegInc = new System.Windows.Forms.RadioButton();
            this.rdbRegSub = new System.Windows.Forms.RadioButton();
            this.rdbRegEqu = new System.Windows.Forms.RadioButton();
            this.rdbRegAdd = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlmReg = new System.Windows.Forms.Panel();
            this.rdbmRegInc = new System.Windows.Forms.RadioButton();
            this.rdbmRegSub = new System.Windows.Forms.RadioButton();
            this.rdbmRegEqu = new System.Windows.Forms.RadioButton();
            this.rdbmRegAdd = new System.Windows.Forms.RadioButton();
            this.nudmReg = new System.Windows.Forms.NumericUpDown();
            this.chkmReg = new System.Windows.Forms.CheckBox();
            this.pnlUID = new System.Windows.Forms.Panel();
            this.rdbUIDInc = new System.Windows.Forms.RadioButton();
            this.rdbUIDSub = new System.Windows.Forms.RadioButton();
            this.rdbUIDEqu = new System.Windows.Forms.RadioButton();
            this.rdbUIDAdd = new System.Windows.Forms.RadioButton();
            this.nudUID = new System.Windows.Forms.NumericUpDown();
            this.chkUID = new System.Windows.Forms.CheckBox();
            this.pnlSlave.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddr)).BeginInit();
            this.pnlReg.SuspendLayout();
            this.pnlmReg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudmReg)).BeginInit();
            this.pnlUID.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUID)).BeginInit();
            this.SuspendLayout();
            // 
            // chkSlave
            // 
            this.chkSlave.AutoSize = true;
            this.chkSlave.Location = new System.Drawing.Point(27, 146);
            this.chkSlave.Name = "chkSlave";
            this.chkSlave.Size = new System.Drawing.Size(79, 16);
            this.chkSlave.TabIndex = 1;
            this.chkSlave.Text = "Slave Addr.";
            this.chkSlave.UseVisualStyleBackColor = true;
            this.chkSlave.CheckedChanged += new System.EventHandler(this.chkPort_CheckedChanged);
            // 
            // pnlSlave
            // 
            this.pnlSlave.Controls.Add(this.rdbSlaveInc);
            this.pnlSlave.Controls.Add(this.rdbSlaveSub);
            this.pnlSlave.Controls.Add(this.rdbSlaveEqu);
            this.pnlSlave.Controls.Add(this.rdbSlaveAdd);
            this.pnlSlave.Controls.Add(this.nudSlave);
            this.pnlSlave.Enabled = false;
            this.pnlSlave.Location = new System.Drawing.Point(129, 136);
            this.pnlSlave.Name = "pnlSlave";
            this.pnlSlave.Size = new System.Drawing.Size(237, 39);
            this.pnlSlave.TabIndex = 2;
            // 
            // rdbSlaveInc
            // 
            this.rdbSlaveInc.AutoSize = true;
            this.rdbSlaveInc.Checked = true;
            this.rdbSlaveInc.Location = new System.Drawing.Point(2, 12);
            this.rdbSlaveInc.Name = "rdbSlaveInc";
            this.rdbSlaveInc.Size = new System.Drawing.Size(35, 16);
            this.rdbSlaveInc.TabIndex = 15;
            this.rdbSlaveInc.TabStop = true;
            this.rdbSlaveInc.Text = "++";
            this.rdbSlaveInc.UseVisualStyleBackColor = true;
            this.rdbSlaveInc.CheckedChanged += new System.EventHandler(this.rdbSlaveInc_CheckedChanged);
            // 
            // rdbSlaveSub
            // 
            this.rdbSlaveSub.AutoSize = true;
            this.rdbSlaveSub.Location = new System.Drawing.Point(72, 12);
            this.rdbSlaveSub.Name = "rdbSlaveSub";
            this.rdbSlaveSub.Size = new System.Drawing.Size(27, 16);
            this.rdbSlaveSub.TabIndex = 5;
            this.rdbSlaveSub.Text = "-";
            this.rdbSlaveSub.UseVisualStyleBackColor = true;
            // 
            // rdbSlaveEqu
            // 
            this.rdbSlaveEqu.AutoSize = true;
            this.rdbSlaveEqu.Location = new System.Drawing.Point(103, 12);
            this.rdbSlaveEqu.Name = "rdbSlaveEqu";
            this.rdbSlaveEqu.Size = new System.Drawing.Size(29, 16);
            this.rdbSlaveEqu.TabIndex = 4;
            this.rdbSlaveEqu.Text = "=";
            this.rdbSlaveEqu.UseVisualStyleBackColor = true;
            // 
            // rdbSlaveAdd
            // 
            this.rdbSlaveAdd.AutoSize = true;
            this.rdbSlaveAdd.Location = new System.Drawing.Point(39, 12);
            this.rdbSlaveAdd.Name = "rdbSlaveAdd";
            this.rdbSlaveAdd.Size = new System.Drawing.Size(29, 16);
            this.rdbSlaveAdd.TabIndex = 3;
            this.rdbSlaveAdd.Text = "+";
            this.rdbSlaveAdd.UseVisualStyleBackColor = true;
            // 
            // nudSlave
            // 
            this.nudSlave.Location = new System.Drawing.Point(138, 9);
            this.nudSlave.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nudSlave.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSlave.Name = "nudSlave";
            this.nudSlave.Size = new System.Drawing.Size(66, 22);
            this.nudSlave.TabIndex = 3;
            this.nudSlave.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudSlave.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudSlave.Visible = false;
            // 
            // chkReg
            // 
            this.chkReg.AutoSize = true;
            this.chkReg.Location = new System.Drawing.Point(27, 191);
            this.chkReg.Name = "chkReg";
            this.chkReg.Size = new System.Drawing.Size(94, 16);
            this.chkReg.TabIndex = 5;
            this.chkReg.Text = "Slave Reg/Coil";
            this.chkReg.UseVisualStyleBackColor = true;
            this.chkReg.CheckedChanged += new System.EventHandler(this.chkPort_CheckedChanged);
            // 
            // nudAddr
            // 
            this.nudAddr.Location = new System.Drawing.Point(138, 9);
            this.nudAddr.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.nudAddr.Name = "nudAddr";
            this.nudAddr.Size = new System.Drawing.Size(66, 22);
            this.nudAddr.TabIndex = 7;
            this.nudAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudAddr.Visible = false;
            // 
            // pnlReg
            // 
            this.pnlReg.Controls.Add(this.rdbRegInc);
            this.pnlReg.Controls.Add(this.rdbRegSub);
            this.pnlReg.Controls.Add(this.rdbRegEqu);
            this.pnlReg.Controls.Add(this.rdbRegAdd);
            this.pnlReg.Controls.Add(this.nudAddr);
            this.pnlReg.Enabled = false;
            this.pnlReg.Location = new System.Drawing.Point(129, 181);
            this.pnlReg.Name = "pnlReg";
            this.pnlReg.Size = new System.Drawing.Size(237, 39);
            this.pnlReg.TabIndex = 8;
            // 
            // rdbRegInc
            // 
            this.rdbRegInc.AutoSize = true;
            this.rdbRegInc.Checked = true;
            this.rdbRegInc.Location = new System.Drawing.Point(1, 9);
            this.rdbRegInc.Name = "rdbRegInc";
            this.rdbRegInc.Size = new System.Drawing.Size(35, 16);
            this.rdbRegInc.TabIndex = 16;
            this.rdbRegInc.TabStop = true;
            this.rdbRegInc.Text = "++";
            this.rdbRegInc.UseVisualStyleBackColor = true;
            this.rdbRegInc.CheckedChanged += new System.EventHandler(this.rdbRegInc_CheckedChanged);
            // 
            // rdbRegSub
            // 
            this.rdbRegSub.AutoSize = true;
            this.rdbRegSub.Location = new System.Drawing.Point(72, 12);
            this.rdbRegSub.Name = "rdbRegSub";
            this.rdbRegSub.Size = new System.Drawing.Size(27, 16);
            this.rdbRegSub.TabIndex = 5;
            this.rdbRegSub.Text = "-";
            this.rdbRegSub.UseVisualStyleBackColor = true;
            // 
            // rdbRegEqu
            // 
            this.rdbRegEqu.AutoSize = true;
            this.rdbRegEqu.Location = new System.Drawing.Point(103, 12);
            this.rdbRegEqu.Name = "rdbRegEqu";
            this.rdbRegEqu.Size = new System.Drawing.Size(29, 16);
            this.rdbRegEqu.TabIndex = 4;
            this.rdbRegEqu.Text = "=";
            this.rdbRegEqu.UseVisualStyleBackColor = true;
            // 
            // rdbRegAdd
            // 
            this.rdbRegAdd.AutoSize = true;
            this.rdbRegAdd.Location = new System.Drawing.Point(39, 12);
            this.rdbRegAdd.Name = "rdbRegAdd";
            this.rdbRegAdd.Size = new System.Drawing.Size(29, 16);
            this.rdbRegAdd.TabIndex = 3;
            this.rdbRegAdd.Text = "+";
            this.rdbRegAdd.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 256);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(106, 256);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 28);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "確定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // pnlmReg
            // 
            this.pnlmReg.Controls.Add(this.rdbmRegInc);
            this.pnlmReg.Controls.Add(this.rdbmRegSub);
            this.pnlmReg.Controls.Add(this.rdbmRegEqu);
            this.pnlmReg.Controls.Add(this.rdbmRegAdd);
            this.pnlmReg.Controls.Add(this.nudmReg);
            this.pnlmReg.Enabled = false;
            this.pnlmReg.Location = new System.Drawing.Point(129, 75);
            this.pnlmReg.Name = "pnlmReg";
            this.pnlmReg.Size = new System.Drawing.Size(237, 39);
            this.pnlmReg.TabIndex = 14;
            // 
            // rdbmRegInc
            // 
            this.rdbmRegInc.AutoSize = true;
            this.rdbmRegInc.Checked = true;
            this.rdbmRegInc.Location = new System.Drawing.Point(2, 11);
            this.rdbmRegInc.Name = "rdbmRegInc";
            this.rdbmRegInc.Size = new System.Drawing.Size(35, 16);
            this.rdbmRegInc.TabIndex = 8;
            this.rdbmRegInc.TabStop = true;
            this.rdbmRegInc.Text = "++";
            this.rdbmRegInc.UseVisualStyleBackColor = true;
            this.rdbmRegInc.CheckedChanged += new System.EventHandler(this.rdbmRegInc_CheckedChanged);
            // 
            // rdbmRegSub
            // 
            this.rdbmRegSub.AutoSize = true;
            this.rdbmRegSub.Location = new System.Drawing.Point(72, 11);
            this.rdbmRegSub.Name = "rdbmRegSub";
            this.rdbmRegSub.Size = new System.Drawing.Size(27, 16);
            this.rdbmRegSub.TabIndex = 5;
            this.rdbmRegSub.Text = "-";
            this.rdbmRegSub.UseVisualStyleBackColor = true;
            // 
            // rdbmRegEqu
            // 
            this.rdbmRegEqu.AutoSize = true;
            this.rdbmRegEqu.Location = new System.Drawing.Point(103, 11);
            this.rdbmRegEqu.Name = "rdbmRegEqu";
            this.rdbmRegEqu.Size = new System.Drawing.Size(29, 16);
            this.rdbmRegEqu.TabIndex = 4;
            this.rdbmRegEqu.Text = "=";
            this.rdbmRegEqu.UseVisualStyleBackColor = true;
            // 
            // rdbmRegAdd
            // 
            this.rdbmRegAdd.AutoSize = true;
            this.rdbmRegAdd.Location = new System.Drawing.Point(39, 11);
            this.rdbmRegAdd.Name = "rdbmRegAdd";
            this.rdbmRegAdd.Size = new System.Drawing.Size(29, 16);
            this.rdbmRegAdd.TabIndex = 3;
            this.rdbmRegAdd.Text = "+";
            this.rdbmRegAdd.UseVisualStyleBackColor = true;
            // 
            // nudmReg
            // 
            this.nudmReg.Location = new System.Drawing.Point(138, 8);
            this.nudmReg.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.nudmReg.Name = "nudmReg";
            this.nudmReg.Size = new System.Drawing.Size(66, 22);
            this.nudmReg.TabIndex = 7;
            this.nudmReg.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudmReg.Visible = false;
            // 
            // chkmReg
            // 
            this.chkmReg.AutoSize = true;
            this.chkmReg.Location = new System.Drawing.Point(27, 85);
            this.chkmReg.Name = "chkmReg";
            this.chkmReg.Size = new System.Drawing.Size(100, 16);
            this.chkmReg.TabIndex = 13;
            this.chkmReg.Text = "Master Reg/Coil";
            this.chkmReg.UseVisualStyleBackColor = true;
            this.chkmReg.CheckedChanged += new System.EventHandler(this.chkPort_CheckedChanged);
            // 
            // pnlUID
            // 
            this.pnlUID.Controls.Add(this.rdbUIDInc);
            this.pnlUID.Controls.Add(this.rdbUIDSub);
            this.pnlUID.Controls.Add(this.rdbUIDEqu);
            this.pnlUID.Controls.Add(this.rdbUIDAdd);
            this.pnlUID.Controls.Add(this.nudUID);
            this.pnlUID.Enabled = false;
            this.pnlUID.Location = new System.Drawing.Point(129, 30);
            this.pnlUID.Name = "pnlUID";
            this.pnlUID.Size = new System.Drawing.Size(237, 39);
            this.pnlUID.TabIndex = 12;
            // 
            // rdbUIDInc
            // 
            this.rdbUIDInc.AutoSize = true;
            this.rdbUIDInc.Checked = true;
            this.rdbUIDInc.Location = new System.Drawing.Point(2, 12);
            this.rdbUIDInc.Name = "rdbUIDInc";
            this.rdbUIDInc.Size = new System.Drawing.Size(35, 16);
            this.rdbUIDInc.TabIndex = 6;
            this.rdbUIDInc.TabStop = true;
            this.rdbUIDInc.Text = "++";
            this.rdbUIDInc.UseVisualStyleBackColor = true;
            this.rdbUIDInc.CheckedChanged += new System.EventHandler(this.rdbUIDInc_CheckedChanged);
            // 
            // rdbUIDSub
            // 
            this.rdbUIDSub.AutoSize = true;
            this.rdbUIDSub.Location = new System.Drawing.Point(72, 12);
            this.rdbUIDSub.Name = "rdbUIDSub";
            this.rdbUIDSub.Size = new System.Drawing.Size(27, 16);
            this.rdbUIDSub.TabIndex = 5;
            this.rdbUIDSub.Text = "-";
            this.rdbUIDSub.UseVisualStyleBackColor = true;
            // 
            // rdbUIDEqu
            // 
            this.rdbUIDEqu.AutoSize = true;
            this.rdbUIDEqu.Location = new System.Drawing.Point(103, 12);
            this.rdbUIDEqu.Name = "rdbUIDEqu";
            this.rdbUIDEqu.Size = new System.Drawing.Size(29, 16);
            this.rdbUIDEqu.TabIndex = 4;
            this.rdbUIDEqu.Text = "=";
            this.rdbUIDEqu.UseVisualStyleBackColor = true;
            // 
            // rdbUIDAdd
            // 
            this.rdbUIDAdd.AutoSize = true;
            this.rdbUIDAdd.Location = new System.Drawing.Point(39, 12);
            this.rdbUIDAdd.Name = "rdbUIDAdd";
            this.rdbUIDAdd.Size = new System.Drawing.Size(29, 16);
            this.rdbUIDAdd.TabIndex = 3;
            this.rdbUIDAdd.Text = "+";
            this.rdbUIDAdd.UseVisualStyleBackColor = true;
            // 
            // nudUID
            // 
            this.nudUID.Location = new System.Drawing.Point(138, 9);
            this.nudUID.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.nudUID.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudUID.Name = "nudUID";
            this.nudUID.Size = new System.Drawing.Size(66, 22);
            this.nudUID.TabIndex = 3;
            this.nudUID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudUID.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudUID.Visible = false;
            // 
            // chkUID
            // 
            this.chkUID.AutoSize = true;
            this.chkUID.Location = new System.Drawing.Point(27, 40);
            this.chkUID.Name = "chkUID";
            this.chkUID.Size = new System.Drawing.Size(78, 16);
            this.chkUID.TabIndex = 11;
            this.chkUID.Text = "Master UID";
            this.chkUID.UseVisualStyleBackColor = true;
            this.chkUID.CheckedChanged += new System.EventHandler(this.chkPort_CheckedChanged);
            // 
            // gwReferencePaste
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(469, 316);
            this.Controls.Add(this.pnlmReg);
            this.Controls.Add(this.chkmReg);
            this.Controls.Add(this.pnlUID);
            this.Controls.Add(this.chkUID);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlReg);
            this.Controls.Add(this.chkReg);
            this.Controls.Add(this.pnlSlave);
            this.Controls.Add(this.chkSlave);
            this.Name = "gwReferencePaste";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "參考貼上";
            this.Load += new System.EventHandler(this.gwReferencePaste_Load);
            this.pnlSlave.ResumeLayout(false);
            this.pnlSlave.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSlave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAddr)).EndInit();
            this.pnlReg.ResumeLayout(false);
            this.pnlReg.PerformLayout();
            this.pnlmReg.ResumeLayout(false);
            this.pnlmReg.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudmReg)).EndInit();
            this.pnlUID.ResumeLayout(false);
            this.pnlUID.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudUID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
