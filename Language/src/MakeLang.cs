/*
 * Runs four batch edits on key=value language text files, each choosing files through the shared
 * dialogs and writing a new file line by line. Translating looks each key up through LangTools
 * under the culture set by the radio buttons and marks results starting with "?" by appending the
 * old value after "//". Cutting errors turns such marked lines back into key=old value, cutting
 * untranslated drops them, and sorting rewrites one file in the key order of another.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;

namespace Language
{
	/// <summary>
	/// MakeLang 的摘要描述。
	/// </summary>
	public class MakeLang : System.Windows.Forms.Form
	{
		/// <summary>
		/// 設計工具所需的變數。
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Source file for translate, cut and cut-error, and the reference order for sort;
		/// saveFileDialog1 takes every output.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Button btnMake;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.RadioButton TW;
		private System.Windows.Forms.RadioButton CN;
		private System.Windows.Forms.RadioButton US;
		private System.Windows.Forms.Button btnCut;
		private System.Windows.Forms.Button btnSort;
		/// <summary>
		/// Only the sort uses it, for the file whose lines get reordered.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		private System.Windows.Forms.Button btnCutError;


		public MakeLang()
		{
			InitializeComponent();
			// The zh-TW shown checked at start is applied as a click on it would be.
			Lang_CheckedChanged(TW, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components!=null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		#region Windows Form 設計工具產生的程式碼
		private void InitializeComponent()
		{
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnMake = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.TW = new System.Windows.Forms.RadioButton();
			this.CN = new System.Windows.Forms.RadioButton();
			this.US = new System.Windows.Forms.RadioButton();
			this.btnCut = new System.Windows.Forms.Button();
			this.btnSort = new System.Windows.Forms.Button();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.btnCutError = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "Text|*.txt";
			this.openFileDialog1.Title = "開啟要比對產生的語言檔";
			// 
			// btnMake
			// 
			this.btnMake.Location = new System.Drawing.Point(80, 159);
			this.btnMake.Name = "btnMake";
			this.btnMake.Size = new System.Drawing.Size(75, 23);
			this.btnMake.TabIndex = 0;
			this.btnMake.Text = "翻譯語言";
			this.btnMake.UseVisualStyleBackColor = true;
			this.btnMake.Click += new System.EventHandler(this.btnMake_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "Text|*.txt";
			this.saveFileDialog1.Title = "要輸出檔案";
			// 
			// TW
			// 
			this.TW.AutoSize = true;
			this.TW.Checked = true;
			this.TW.Location = new System.Drawing.Point(80, 61);
			this.TW.Name = "TW";
			this.TW.Size = new System.Drawing.Size(56, 16);
			this.TW.TabIndex = 1;
			this.TW.TabStop = true;
			this.TW.Text = "zh-TW";
			this.TW.UseVisualStyleBackColor = true;
			this.TW.CheckedChanged += new System.EventHandler(this.Lang_CheckedChanged);
			// 
			// CN
			// 
			this.CN.AutoSize = true;
			this.CN.Location = new System.Drawing.Point(80, 86);
			this.CN.Name = "CN";
			this.CN.Size = new System.Drawing.Size(54, 16);
			this.CN.TabIndex = 2;
			this.CN.Text = "zh-CN";
			this.CN.UseVisualStyleBackColor = true;
			this.CN.CheckedChanged += new System.EventHandler(this.Lang_CheckedChanged);
			// 
			// US
			// 
			this.US.AutoSize = true;
			this.US.Location = new System.Drawing.Point(80, 111);
			this.US.Name = "US";
			this.US.Size = new System.Drawing.Size(52, 16);
			this.US.TabIndex = 3;
			this.US.Text = "en-US";
			this.US.UseVisualStyleBackColor = true;
			this.US.CheckedChanged += new System.EventHandler(this.Lang_CheckedChanged);
			// 
			// btnCut
			// 
			this.btnCut.Location = new System.Drawing.Point(80, 205);
			this.btnCut.Name = "btnCut";
			this.btnCut.Size = new System.Drawing.Size(75, 23);
			this.btnCut.TabIndex = 4;
			this.btnCut.Text = "刪除未翻譯";
			this.btnCut.UseVisualStyleBackColor = true;
			this.btnCut.Click += new System.EventHandler(this.btnCut_Click);
			// 
			// btnSort
			// 
			this.btnSort.Location = new System.Drawing.Point(189, 207);
			this.btnSort.Name = "btnSort";
			this.btnSort.Size = new System.Drawing.Size(75, 23);
			this.btnSort.TabIndex = 5;
			this.btnSort.Text = "比照排序";
			this.btnSort.UseVisualStyleBackColor = true;
			this.btnSort.Click += new System.EventHandler(this.btnSort_Click);
			// 
			// openFileDialog2
			// 
			this.openFileDialog2.FileName = "openFileDialog1";
			this.openFileDialog2.Filter = "Text|*.txt";
			this.openFileDialog2.Title = "開啟要排序的語言檔";
			// 
			// btnCutError
			// 
			this.btnCutError.Location = new System.Drawing.Point(189, 159);
			this.btnCutError.Name = "btnCutError";
			this.btnCutError.Size = new System.Drawing.Size(75, 23);
			this.btnCutError.TabIndex = 6;
			this.btnCutError.Text = "刪除贅字";
			this.btnCutError.UseVisualStyleBackColor = true;
			this.btnCutError.Click += new System.EventHandler(this.btnCutError_Click);
			// 
			// MakeLang
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.btnCutError);
			this.Controls.Add(this.btnSort);
			this.Controls.Add(this.btnCut);
			this.Controls.Add(this.US);
			this.Controls.Add(this.CN);
			this.Controls.Add(this.TW);
			this.Controls.Add(this.btnMake);
			this.Name = "MakeLang";
			this.Text = "MakeLang";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Writes only lines whose first '=' is past column 0, so blank lines and '='-leading lines
		/// are dropped. If GetString returned "?Save" for "Save=Store", the output is "Save=?Save
		/// //Store"; any other result replaces the value outright.
		/// </summary>
		private void btnMake_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				if(File.Exists(openFileDialog1.FileName))
				{
					if(saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
						using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
						{
							while(sr.Peek()>=0)
							{
								string line=sr.ReadLine();
								if(line.IndexOf('=')>0)
								{
									string part=line.Substring(0,line.IndexOf('='));
									string value=LangTools.GetString(part);
									if(value.StartsWith("?"))
									{
										part=part+"="+value+"      //"+line.Substring(line.IndexOf('=')+1);
									}
									else
									{
										part=part+"="+value;
									}
									sw.WriteLine(part);
								}
							}
						}
					}
				}

                // Shown once the open dialog is accepted, even if the file was missing or saving
                // was cancelled.
                MessageBox.Show("OK");
			}
		}

		/// <summary>
		/// Shared by all three radio buttons; only the newly checked one sets LanguageType to its
		/// text, such as "zh-TW". The default zh-TW is checked before this handler is attached, so
		/// the constructor calls it for that one.
		/// </summary>
		private void Lang_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rb=(RadioButton)sender;

			if(rb.Checked)
			{
				LangTools.LanguageType=rb.Text;
			}
		}

		/// <summary>
		/// Keeps a line only if it has '=' after column 0 and contains neither "?=" nor "//"
		/// anywhere, so lines marked by translation and any value holding "//" are dropped.
		/// </summary>
		private void btnCut_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				if(File.Exists(openFileDialog1.FileName))
				{
					if(saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
						using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
						{
							while(sr.Peek()>=0)
							{
								string line=sr.ReadLine();
								if(line.IndexOf("?=")<0 && line.IndexOf("//")<0 && line.IndexOf('=')>0)
								{
									sw.WriteLine(line);
								}
							}
						}
					}
				}

                MessageBox.Show("OK");
            }
			
		}

		/// <summary>
		/// A file-one line "B=y" takes the first file-two line whose trimmed text starts with "B=",
		/// written untrimmed. With file one "A=x","B=y" and file two "B=2","C=3", the output is
		/// "A","B=2","C=3": an unmatched key is written bare, without '='.
		/// </summary>
		private void btnSort_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.OK && File.Exists(openFileDialog1.FileName))
			{
				if(openFileDialog2.ShowDialog()==DialogResult.OK && File.Exists(openFileDialog2.FileName))
				{
					if(saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						string[] arLang1=File.ReadAllLines(openFileDialog1.FileName);
						string[] arLang2=File.ReadAllLines(openFileDialog2.FileName);

						List<string> langs=new List<string>();

						foreach(string lang in arLang1)
						{
							if(lang.IndexOf('=')>0)
							{
								bool match=false;
								for(int i=0;i<arLang2.Length;i++)
								{
									string compare=arLang2[i];
									
									if(compare.Trim().StartsWith(lang.Substring(0,lang.IndexOf('=')+1)))
									{
										langs.Add(compare);
										// Blanking the used line stops a later duplicate key from
										// matching it again and keeps it out of the leftovers.
										arLang2[i]="";
										match=true;
										break;
									}
								}

								if(!match)
								{
									langs.Add(lang.Substring(0,lang.IndexOf('=')));
								}
							}
						}

						// Leftovers follow in file-two order; original blank lines are skipped
						// too, as they look the same as used ones.
						for(int i=0;i<arLang2.Length;i++)
						{
							if(arLang2[i]!="")
							{
								langs.Add(arLang2[i]);
							}
						}

						File.WriteAllLines(saveFileDialog1.FileName,langs.ToArray());
                        MessageBox.Show("OK");
                    }
                }
			}
			
		}

		/// <summary>
		/// "Save=?Save      //Store" has "=?" at 4 and "//" after it, so it becomes "Save=" plus
		/// "Store". Lines where "=?" is missing, at column 0, or not followed by "//" are copied
		/// unchanged.
		/// </summary>
		private void btnCutError_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.OK)
			{
				if(File.Exists(openFileDialog1.FileName))
				{
					if(saveFileDialog1.ShowDialog()==DialogResult.OK)
					{
						using (StreamWriter sw = new StreamWriter(saveFileDialog1.FileName))
						using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
						{
							while(sr.Peek()>=0)
							{
								string line=sr.ReadLine();
								int p1=line.IndexOf("=?");
								int p2=line.IndexOf("//");

								if(p1>0 && p2>p1)
								{
									string content=line.Substring(0,p1+1).Trim()+line.Substring(p2+2).Trim();
									sw.WriteLine(content);
								}
								else
								{
									sw.WriteLine(line);
								}
							}
						}
					}
				}

                MessageBox.Show("OK");
            }
		}
	}
}
