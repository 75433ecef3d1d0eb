/*
 * Hosts a CommControl in a sizable tool window, filling its client area, with a localized title.
 * Closing the window only hides it and stops the control, so the same form and control instance
 * persist for the life of the owner. Each time the form becomes visible, the control's Play is
 * called again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using BralaNex.Utility;
using BralaNex.Comm;
using Language;

namespace BralaNex
{
	public class FormComm : System.Windows.Forms.Form
	{
        CommControl commctl;
		private System.ComponentModel.IContainer components;

		public FormComm(CommControl Commctl)
		{
			//
			// Windows Form 設計工具支援的必要項
			//
			InitializeComponent();

            commctl = Commctl;
            this.Controls.Add(Commctl);
            
            commctl.Dock = System.Windows.Forms.DockStyle.Fill;
            // Set after InitializeComponent so it overrides the designer title "FormComm".
            this.Text = LangTools.GetString("sShowParameterWindows");
		}

        
        private void FormComm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Hiding raises VisibleChanged, but that handler acts only when Visible is true, so
            // only Stop affects the control here.
            Visible = false;
            // Cancelling the close keeps the form and its control alive, so the window can be
            // shown again after being hidden.
            e.Cancel = true;
            commctl.Stop();
        }
         

        private void FormComm_VisibleChanged(object sender, EventArgs e)
        {
            // This runs on every show, including the first, so each reopening restarts the live
            // view.
            if (Visible == true)
                commctl.Play();
        }

        private void FormComm_Load(object sender, EventArgs e)
        {
            // Replaces the designer resource icon.
            Icon = BralaNex.Utility.defined.myIcon;
        }

		/// <summary>
		/// 清除任何使用中的資源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 設計工具產生的程式碼
		/// <summary>
		/// 此為設計工具支援所需的方法 - 不要使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormComm));
            this.SuspendLayout();
            // 
            // FormComm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 347);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormComm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormComm";
            this.Load += new System.EventHandler(this.FormComm_Load);
            this.VisibleChanged += new System.EventHandler(this.FormComm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormComm_FormClosing);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
