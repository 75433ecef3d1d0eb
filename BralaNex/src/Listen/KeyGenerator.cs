/*
 * Windows Forms dialog that, after a password prompt, queries a license device through KeyComm,
 * shows its description and license counts, and can export the license codes it reads to a .lcs
 * file. Button handlers only start a KeyComm request and enable timer1; timer1_Tick then polls
 * KeyComm's flags on each tick, fills the labels or writes the file, and gives up once its tick
 * budget runs out. The waitForReadAll flag picks which of the two polling paths runs, and
 * timeCount is the tick counter shared by both. LicenseCodeDateTime pairs a license code with a
 * date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace BralaNex.Listen
{
  public class KeyGenerator : System.Windows.Forms.Form
  {
    private Button btnSearch;
    private Label lblLicense;
    private Label lblKeyNb;
    private Label lblKeyUsed;
    private Label lblKeyLeave;
    private Button btnOk;
    private Button btnCancel;
    private Button btnExportLicenseCodeFile;
    private Label lblDescription;
    private Label lblQuantity;
    private Label lblUsed;
    private Label lblRemain;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel tssLabel;
    private System.Windows.Forms.Timer timer1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private KeyComm km;
    private IContainer components;
    /// <summary>
    /// Starting value passed to the password dialog; after a confirmed entry it holds what the user
    /// typed, and that value is handed to KeyComm.
    /// </summary>
    private int password = 22422601;
    private Byte[] uId = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
    /// <summary>
    /// Ticks since the last request started; compared against 20 for device lookups and 200 for a
    /// full export.
    /// </summary>
    private int timeCount;
    /// <summary>
    /// When true, timer1_Tick polls for the end of readAllLicense instead of a system-message or
    /// license-code reply.
    /// </summary>
    private bool waitForReadAll;
    /// <summary>
    /// Target collection for the export; set only when the save dialog is confirmed, so the tick
    /// handler writes nothing while it is null.
    /// </summary>
    private LicenseCodeClass license;

    /// <summary>
    /// Null until the password is accepted in KeyGenerator_Load.
    /// </summary>
    public KeyComm keyComm
    {
      get
      {
        return km;
      }
    }

    public KeyGenerator()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Resetting lblQuantity to "Nx" makes the next tick after the device is ready issue
    /// readSystemMessage again.
    /// </summary>
    private void btnSearch_Click(object sender, EventArgs e)
    {
      lblUsed.Text = "Nx";
      lblQuantity.Text = "Nx";
      lblRemain.Text = "Nx";
      lblDescription.Text = "";
      km.SearchKey();

      timer1.Enabled = true;
    }

    private void KeyGenerator_Load(object sender, EventArgs e)
    {
      // A declined password closes the form without creating km, which is why the closing handler
      // checks km for null.
      if (!inputPassword())
      {
        Close();
      }
      else
      {
        timer1.Enabled = true;
        km = new KeyComm(this.tssLabel, password);
      }
      this.loadLang();
      this.Icon = BralaNex.Utility.defined.myIcon;
    }
    private void loadLang()
    {
      this.Text = Language.LangTools.GetString("sLicenseCodeGenerator");
      btnOk.Text = Language.LangTools.GetString("sBtnOk");
      btnCancel.Text = Language.LangTools.GetString("sCancel");
      btnExportLicenseCodeFile.Text = Language.LangTools.GetString("sExport");
      btnSearch.Text = Language.LangTools.GetString("sSearchAgain");
      lblLicense.Text = Language.LangTools.GetString("sDescription") + ":";
      lblKeyNb.Text = Language.LangTools.GetString("sTotalQuantity") + ":";
      lblKeyUsed.Text = Language.LangTools.GetString("sUseQuantity") + ":";
      lblKeyLeave.Text = Language.LangTools.GetString("sRemainQuantity") + ":";
      lblDescription.Text = Language.LangTools.GetString("sUnableFindValidDevice");
    }

    /// <summary>
    /// The file is written later by timer1_Tick once KeyComm reports Ready; this handler only
    /// starts the read.
    /// </summary>
    private void btnExportLicenseCodeFile_Click(object sender, EventArgs e)
    {
      if (saveFileDialog1.ShowDialog() == DialogResult.OK)
      {
        license = new LicenseCodeClass();
        km.readAllLicense();
        timer1.Enabled = true;
        waitForReadAll = true;
        timeCount = 0;
      }
      else
      {
        license = null;
      }
    }

    /// <summary>
    /// Only a DialogResult.Yes from the dialog counts as success and replaces password; any other
    /// result keeps it and returns false.
    /// </summary>
    private bool inputPassword()
    {
      bool r = false;
      BralaNex.Comm.InputPassword ipwForm = new BralaNex.Comm.InputPassword(password, false);
      if (ipwForm.ShowDialog() == DialogResult.Yes)
      {
        password = ipwForm.Password;
        r = true;
      }
      ipwForm.Dispose();
      return r;
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      // "Nx" in lblQuantity marks counts not yet requested; switching it to "Wait" makes this
      // request go out only once per search.
      if (km.DeviceReady && lblQuantity.Text == "Nx")
      {
        lblQuantity.Text = "Wait";
        this.km.readSystemMessage();
        timer1.Enabled = true;
        timeCount = 0;
      }
      if (waitForReadAll)
      {
        if (km.Ready)
        {
          timeCount = 0;
          timer1.Enabled = false;
          // Codes are paired with unique ids by index, so both lists must be non-empty and the
          // same length before anything is saved.
          if (km.AllLcsCode.Count != 0 && km.AllLcsCode.Count == km.AllUniId.Count && license != null)
          {
            for (int i = 0; i < km.AllLcsCode.Count; i++)
            {
              license.AddLicenseCode(km.AllUniId[i], km.AllLcsCode[i]);
            }
            license.Save(saveFileDialog1.FileName);
          }
          if (km.AllLcsCode.Count == 0)
          {
            MessageBox.Show(Language.LangTools.GetString("sNoDataOrFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          else
          {
            MessageBox.Show(Language.LangTools.GetString("sImport") + " " + km.AllLcsCode.Count.ToString() + " " + Language.LangTools.GetString("sLicenseToFile") + " : " + saveFileDialog1.FileName);
          }
        }
        // Counts every tick of the export wait, including the one on which Ready is handled; with
        // the default 100 ms interval, 201 ticks is about 20 seconds.
        if (timeCount++ > 200)
        {
          timer1.Enabled = false;
          MessageBox.Show(Language.LangTools.GetString("sTimeout") + "!", Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      else
      {
        if (km.GotResponse)
        {
          timer1.Enabled = false;
          if (!km.GotErrMessage)
          {
            // The labels are refreshed only when the used count differs from what is already
            // shown.
            if (lblUsed.Text != km.LicenseUsed.ToString())
            {
              lblDescription.Text = km.Description;
              lblQuantity.Text = km.LicenseQuantity.ToString();
              lblUsed.Text = km.LicenseUsed.ToString();
              lblRemain.Text = (km.LicenseQuantity - km.LicenseUsed).ToString();
            }
            if (km.Type == CommandType.makeLicenseCode)
            {
              MessageBox.Show(Language.LangTools.GetString("sGotLicenseCode"), Language.LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
          }
          else if (km.ErrorMessage.StartsWith("Password Error"))
          {
            // A password rejected by the device ends the session; the return skips the timeout
            // check below.
            MessageBox.Show(Language.LangTools.GetString("sPasswordFailure"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            km.ClosePort();
            Close();
            return;
          }
        }
        // Reached on every tick of a lookup, answered or not; timeCount is 21 before the check on
        // the 22nd tick since the last reset, which reports no device and closes the form.
        if (timeCount++ > 20)
        {
          timer1.Enabled = false;
          MessageBox.Show(Language.LangTools.GetString("sUnableFindValidDevice"), Language.LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
          km.ClosePort();
          Close();
        }
      }
    }

    private void btnTest_Click(object sender, EventArgs e)
    {
      if (km.DeviceReady)
      {
        uId[2]++;
        km.makeLicenseCode(uId);
        timer1.Enabled = true;
        timeCount = 0;
      }
    }

    /// <summary>
    /// km is null here when the password prompt was declined.
    /// </summary>
    private void KeyGenerator_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (km != null)
      {
        km.ClosePort();
      }
    }

    /// <summary>
    /// km is disposed together with the designer components, only on an explicit dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
        if (km != null)
        {
          km.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyGenerator));
      this.btnSearch = new System.Windows.Forms.Button();
      this.lblLicense = new System.Windows.Forms.Label();
      this.lblKeyNb = new System.Windows.Forms.Label();
      this.lblKeyUsed = new System.Windows.Forms.Label();
      this.lblKeyLeave = new System.Windows.Forms.Label();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnExportLicenseCodeFile = new System.Windows.Forms.Button();
      this.lblDescription = new System.Windows.Forms.Label();
      this.lblQuantity = new System.Windows.Forms.Label();
      this.lblUsed = new System.Windows.Forms.Label();
      this.lblRemain = new System.Windows.Forms.Label();
      this.statusStrip1 = new System.Windows.Forms.StatusStrip();
      this.tssLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.timer1 = new System.Windows.Forms.Timer(this.components);
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.statusStrip1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnSearch
      // 
      this.btnSearch.Location = new System.Drawing.Point(180, 117);
      this.btnSearch.Name = "btnSearch";
      this.btnSearch.Size = new System.Drawing.Size(75, 28);
      this.btnSearch.TabIndex = 0;
      this.btnSearch.Text = "重新尋找";
      this.btnSearch.UseVisualStyleBackColor = true;
      this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
      // 
      // lblLicense
      // 
      this.lblLicense.AutoSize = true;
      this.lblLicense.Location = new System.Drawing.Point(25, 28);
      this.lblLicense.Name = "lblLicense";
      this.lblLicense.Size = new System.Drawing.Size(56, 12);
      this.lblLicense.TabIndex = 1;
      this.lblLicense.Text = "授權說明:";
      // 
      // lblKeyNb
      // 
      this.lblKeyNb.AutoSize = true;
      this.lblKeyNb.Location = new System.Drawing.Point(25, 73);
      this.lblKeyNb.Name = "lblKeyNb";
      this.lblKeyNb.Size = new System.Drawing.Size(56, 12);
      this.lblKeyNb.TabIndex = 2;
      this.lblKeyNb.Text = "授權數量:";
      // 
      // lblKeyUsed
      // 
      this.lblKeyUsed.AutoSize = true;
      this.lblKeyUsed.Location = new System.Drawing.Point(25, 94);
      this.lblKeyUsed.Name = "lblKeyUsed";
      this.lblKeyUsed.Size = new System.Drawing.Size(68, 12);
      this.lblKeyUsed.TabIndex = 3;
      this.lblKeyUsed.Text = "已使用數量:";
      // 
      // lblKeyLeave
      // 
      this.lblKeyLeave.AutoSize = true;
      this.lblKeyLeave.Location = new System.Drawing.Point(25, 117);
      this.lblKeyLeave.Name = "lblKeyLeave";
      this.lblKeyLeave.Size = new System.Drawing.Size(56, 12);
      this.lblKeyLeave.TabIndex = 4;
      this.lblKeyLeave.Text = "剩餘數量:";
      // 
      // btnOk
      // 
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(287, 73);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 28);
      this.btnOk.TabIndex = 6;
      this.btnOk.Text = "確定";
      this.btnOk.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(287, 117);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 28);
      this.btnCancel.TabIndex = 7;
      this.btnCancel.Text = "取消";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // btnExportLicenseCodeFile
      // 
      this.btnExportLicenseCodeFile.Location = new System.Drawing.Point(180, 73);
      this.btnExportLicenseCodeFile.Name = "btnExportLicenseCodeFile";
      this.btnExportLicenseCodeFile.Size = new System.Drawing.Size(75, 28);
      this.btnExportLicenseCodeFile.TabIndex = 8;
      this.btnExportLicenseCodeFile.Text = "匯出金鑰";
      this.btnExportLicenseCodeFile.UseVisualStyleBackColor = true;
      this.btnExportLicenseCodeFile.Click += new System.EventHandler(this.btnExportLicenseCodeFile_Click);
      // 
      // lblDescription
      // 
      this.lblDescription.AutoSize = true;
      this.lblDescription.Location = new System.Drawing.Point(130, 28);
      this.lblDescription.Name = "lblDescription";
      this.lblDescription.Size = new System.Drawing.Size(213, 12);
      this.lblDescription.TabIndex = 9;
      this.lblDescription.Text = "沒有偵測到，請確認是否已插入 USB 座";
      // 
      // lblQuantity
      // 
      this.lblQuantity.AutoSize = true;
      this.lblQuantity.Location = new System.Drawing.Point(130, 73);
      this.lblQuantity.Name = "lblQuantity";
      this.lblQuantity.Size = new System.Drawing.Size(19, 12);
      this.lblQuantity.TabIndex = 10;
      this.lblQuantity.Text = "Nx";
      // 
      // lblUsed
      // 
      this.lblUsed.AutoSize = true;
      this.lblUsed.Location = new System.Drawing.Point(130, 96);
      this.lblUsed.Name = "lblUsed";
      this.lblUsed.Size = new System.Drawing.Size(19, 12);
      this.lblUsed.TabIndex = 11;
      this.lblUsed.Text = "Nx";
      // 
      // lblRemain
      // 
      this.lblRemain.AutoSize = true;
      this.lblRemain.Location = new System.Drawing.Point(130, 117);
      this.lblRemain.Name = "lblRemain";
      this.lblRemain.Size = new System.Drawing.Size(19, 12);
      this.lblRemain.TabIndex = 12;
      this.lblRemain.Text = "Nx";
      // 
      // statusStrip1
      // 
      this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssLabel});
      this.statusStrip1.Location = new System.Drawing.Point(0, 201);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new System.Drawing.Size(456, 22);
      this.statusStrip1.TabIndex = 14;
      this.statusStrip1.Text = "statusStrip1";
      // 
      // tssLabel
      // 
      this.tssLabel.Name = "tssLabel";
      this.tssLabel.Size = new System.Drawing.Size(0, 17);
      // 
      // timer1
      // 
      this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.Filter = "License|*.lcs";
      // 
      // KeyGenerator
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(456, 223);
      this.Controls.Add(this.statusStrip1);
      this.Controls.Add(this.lblRemain);
      this.Controls.Add(this.lblUsed);
      this.Controls.Add(this.lblQuantity);
      this.Controls.Add(this.lblDescription);
      this.Controls.Add(this.btnExportLicenseCodeFile);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.lblKeyLeave);
      this.Controls.Add(this.lblKeyUsed);
      this.Controls.Add(this.lblKeyNb);
      this.Controls.Add(this.lblLicense);
      this.Controls.Add(this.btnSearch);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "KeyGenerator";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "金鑰產生器";
      this.Load += new System.EventHandler(this.KeyGenerator_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.KeyGenerator_FormClosing);
      this.statusStrip1.ResumeLayout(false);
      this.statusStrip1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }

  /// <summary>
  /// Immutable pairing of a license code byte array with a date; the array is stored as given, not
  /// copied.
  /// </summary>
  public class LicenseCodeDateTime
  {
    DateTime date; byte [] licenseCode;

    public LicenseCodeDateTime ( byte [] licenseCode, DateTime date )
    { this.licenseCode = licenseCode; 
      this.date = date; }

    public DateTime Date
    {
      get
      {
        return date;
      }
    }

    public byte[] LicenseCode
    {
      get
      {
        return licenseCode;
      }
    }
  }
}
