/*
 * Scans a chosen folder tree for .cs files and reports LangTools.GetString calls whose literal key
 * has a lookup starting with "?" in the selected culture, or that have no usable literal. readDIR
 * walks the tree and cuts each line into call texts, writeout turns each into a report line, and a
 * ref flag lets writeout write the file's path header once. LoadLanguage runs when the form loads.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Language
{
	public class TestLang : Form
	{
		private IContainer components;

		private Button button1;

		private FolderBrowserDialog folderBrowserDialog1;

		private SaveFileDialog saveFileDialog1;

		private RadioButton US;

		private RadioButton CN;

		private RadioButton TW;

		public TestLang()
		{
			this.InitializeComponent();
		}

		private void TestLang_Load(object sender, EventArgs e)
		{
			LangTools.LoadLanguage();
		}

		public void setLang(string currentLang)
		{
			System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(currentLang);
		}

		private void writeout(StreamWriter sw, ref bool headerWritten, string text, int cnt, string fullName)
		{
			string cutMark = "";
			if (!text.EndsWith(")"))
			{
				text += ")";
				cutMark = "+";
			}
			string entry = text.Substring(text.IndexOf('"') + 1);
			if (entry.IndexOf('"') > 1)
			{
				entry = entry.Substring(0, entry.IndexOf('"'));
				entry = LangTools.GetString(entry);
				if (!entry.StartsWith("?"))
				{
					entry = "";
				}
			}
			else
			{
				entry = "@@" + text;
			}
			if (entry != "")
			{
				if (!headerWritten)
				{
					sw.WriteLine("//" + fullName);
				}
				sw.WriteLine(entry + "//" + text + ";    //" + cutMark + cnt.ToString());
				headerWritten = true;
			}
		}

		/// <summary>
		/// A folder's files are scanned before its subfolders. In GetString("A") + GetString("B")
		/// each call ends at its ')', before the '+'; in GetString("A" + b) the piece stops at the
		/// '+'.
		/// </summary>
		private void readDIR(DirectoryInfo dir, StreamWriter sw)
		{
			FileInfo[] files = dir.GetFiles();
			foreach (FileInfo fileInfo in files)
			{
				if (fileInfo.Extension.ToLower().EndsWith(".cs"))
				{
					bool headerWritten = false;
					int lineNo = 0;
					using (StreamReader streamReader = new StreamReader(fileInfo.FullName))
					{
						while (streamReader.Peek() >= 0)
						{
							string text = streamReader.ReadLine();
							while (text.IndexOf("LangTools.GetString") >= 0)
							{
							    text = text.Substring(text.IndexOf("LangTools.GetString"));
							    int closeAt = text.IndexOf(')');
								int plusAt = text.IndexOf('+');
								if (closeAt >= 0 && (plusAt > closeAt || plusAt < 0))
								{
									string call = text.Substring(0, closeAt + 1);
									text = text.Substring(call.Length);
									writeout(sw, ref headerWritten, call, lineNo, fileInfo.FullName);
								}
								else
								{
									if (plusAt < 0 || closeAt <= plusAt)
									{
										// Reached only when no ')' follows on the line, so a call
										// spread over lines ends scanning of that line.
										break;
									}
									string fragment = text.Substring(0, plusAt);
									text = text.Substring(fragment.Length);
									writeout(sw, ref headerWritten, fragment, lineNo, fileInfo.FullName);
								}
							}
							// Counts every line, so lineNo is zero-based.
							lineNo++;
						}
						
					}
				}
			}
			DirectoryInfo[] directories = dir.GetDirectories();
			foreach (DirectoryInfo directoryInfo in directories)
			{
				this.readDIR(directoryInfo, sw);
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			FileInfo fileInfo = new FileInfo(Application.ExecutablePath);
			// Browsing starts in the executable's folder.
			this.folderBrowserDialog1.SelectedPath = fileInfo.Directory.FullName;
			if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(this.folderBrowserDialog1.SelectedPath);
				if (directoryInfo.Exists && this.saveFileDialog1.ShowDialog() == DialogResult.OK)
				{
					using (StreamWriter streamWriter = new StreamWriter(this.saveFileDialog1.FileName))
					{
						this.readDIR(directoryInfo, streamWriter);
					}
				}
                MessageBox.Show("OK");
            }
		}

		/// <summary>
		/// TW is checked in InitializeComponent before this handler is attached, so this form sets
		/// LanguageType only once a radio button changes.
		/// </summary>
		private void Lang_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton radioButton = (RadioButton)sender;
			if (radioButton.Checked)
			{
				LangTools.LanguageType = radioButton.Text;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button1 = new Button();
			this.folderBrowserDialog1 = new FolderBrowserDialog();
			this.saveFileDialog1 = new SaveFileDialog();
			this.US = new RadioButton();
			this.CN = new RadioButton();
			this.TW = new RadioButton();
			this.SuspendLayout();
			this.button1.Location = new System.Drawing.Point(35, 70);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Test";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new EventHandler(this.button1_Click);
			this.folderBrowserDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
			this.saveFileDialog1.Filter = "Text|*.txt";
			this.saveFileDialog1.Title = "要輸出檔案";
			this.US.AutoSize = true;
			this.US.Location = new System.Drawing.Point(170, 120);
			this.US.Name = "US";
			this.US.Size = new System.Drawing.Size(52, 16);
			this.US.TabIndex = 6;
			this.US.Text = "en-US";
			this.US.UseVisualStyleBackColor = true;
			this.US.CheckedChanged += new EventHandler(this.Lang_CheckedChanged);
			this.CN.AutoSize = true;
			this.CN.Location = new System.Drawing.Point(170, 95);
			this.CN.Name = "CN";
			this.CN.Size = new System.Drawing.Size(54, 16);
			this.CN.TabIndex = 5;
			this.CN.Text = "zh-CN";
			this.CN.UseVisualStyleBackColor = true;
			this.CN.CheckedChanged += new EventHandler(this.Lang_CheckedChanged);
			this.TW.AutoSize = true;
			this.TW.Checked = true;
			this.TW.Location = new System.Drawing.Point(170, 70);
			this.TW.Name = "TW";
			this.TW.Size = new System.Drawing.Size(56, 16);
			this.TW.TabIndex = 4;
			this.TW.TabStop = true;
			this.TW.Text = "zh-TW";
			this.TW.UseVisualStyleBackColor = true;
			this.TW.CheckedChanged += new EventHandler(this.Lang_CheckedChanged);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.US);
			this.Controls.Add(this.CN);
			this.Controls.Add(this.TW);
			this.Controls.Add(this.button1);
			this.Name = "TestLang";
			this.Text = "TestLang";
			this.Load += new EventHandler(this.TestLang_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
