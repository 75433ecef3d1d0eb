/*
 * A WinForms user control shows a unit's UID and its communication state in two labels docked to
 * the top. Setting ID fills in the UID label and its tooltip, resets the status display to the
 * wait value, and stores a two-part "n-m" string. Setting status picks the status label's colour,
 * text and tooltip from the value's range, and the status tooltips include that stored string, so
 * ID should be set first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BralaNex.IO
{
    #region 通訊介面狀態
    /// <summary>
    /// 通訊介面狀態
    /// </summary>
    public class gwstate : UserControl
    {
        /// <summary>
        /// Holds the "n-m" text built by the ID setter and shown in status tooltips; it stays empty
        /// until ID is set.
        /// </summary>
        private string ddcid = "";
        #region 元件設計工具產生的程式碼
        private System.ComponentModel.IContainer components;
        private Label lblUID;
        private Label lblStatus;
        private ToolTip toolTip1;
        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns the tooltip, so disposing it also releases the tooltip.
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblUID = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lblUID
            // 
            this.lblUID.BackColor = System.Drawing.Color.LightGray;
            this.lblUID.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblUID.ForeColor = System.Drawing.Color.Navy;
            this.lblUID.Location = new System.Drawing.Point(0, 0);
            this.lblUID.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblUID.Name = "lblUID";
            this.lblUID.Size = new System.Drawing.Size(79, 23);
            this.lblUID.TabIndex = 0;
            this.lblUID.Text = "UID1";
            this.lblUID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.PaleGoldenrod;
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblStatus.ForeColor = System.Drawing.Color.Navy;
            this.lblStatus.Location = new System.Drawing.Point(0, 23);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(79, 23);
            this.lblStatus.TabIndex = 1;
            this.lblStatus.Text = "Slave";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gwstate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblUID);
            this.Name = "gwstate";
            this.Size = new System.Drawing.Size(79, 49);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// A5UID設定
        /// </summary>
        public byte ID {
            set {
                lblUID.Text = "u" + value.ToString();
                // The wait branch of status does not read ddcid, so it is fine that ddcid is
                // computed after this line.
                status = gwstate.WaitValue;
                toolTip1.SetToolTip(lblUID, "UID = " + value.ToString());
                // Splits the ID into blocks of 32. For example, 33 gives 2-1, 32 gives 1-32, and 0
                // gives 1-0 because C# integer division and remainder truncate toward zero.
                ddcid = ((value - 1) / 32 + 1).ToString() + "-" +
                    ((value - 1) % 32 + 1).ToString();
            }
        }
        /// <summary>
        /// 等待的數值
        /// </summary>
        public static ushort WaitValue {
            get { return 0xffff; }
        }
        /// <summary>
        /// 通訊狀態
        /// </summary>
        public ushort status {
            set {
                if (value >= 0 && value < 6) {
                    // 0–1 shows green OK, 2–4 shows yellow acceptable, and 5 shows red NX.
                    if (value < 2) {
                        lblStatus.BackColor = Color.PaleGreen;
                        lblStatus.Text = "GW";
                        toolTip1.SetToolTip(lblStatus, "DDC" + ddcid + " Ok!!");
                    } else if (value < 5) {
                        lblStatus.BackColor = Color.PaleGoldenrod;
                        lblStatus.Text = "GW";
                        toolTip1.SetToolTip(lblStatus, "DDC" + ddcid + " Acceptable!!");
                    } else {
                        lblStatus.BackColor = Color.LightCoral;
                        lblStatus.Text = "NX";
                        toolTip1.SetToolTip(lblStatus, "DDC" + ddcid + " NX!!");
                    }
                } else if (value == 6) {
                    lblStatus.BackColor = Color.LightGray;
                    lblStatus.Text = "Idle";
                    toolTip1.SetToolTip(lblStatus, "Slave Mode or Idle");
                } else if (value >= 128 && value <= 255) {
                    // Shows a counter offset by 128, so a value of 200 displays 72.
                    System.Int16 tmpValue = (System.Int16)(value - 0x0080);
                    lblStatus.BackColor = Color.White;
                    lblStatus.Text = tmpValue.ToString();
                    toolTip1.SetToolTip(lblStatus, "Translator mode RX counter");
                } else if (value == WaitValue) {
                    lblStatus.BackColor = Color.LightGray;
                    lblStatus.Text = "Wait";
                    toolTip1.SetToolTip(lblStatus, "Wait..");
                } else {
                    lblStatus.BackColor = Color.LightCoral;
                    lblStatus.Text = "Error";
                    toolTip1.SetToolTip(lblStatus, "Error[" + value.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// 建構
        /// </summary>
        public gwstate()
        {
            // 此為 Windows Form 設計工具所需的呼叫。
            InitializeComponent();
        }
    }
    #endregion
}
