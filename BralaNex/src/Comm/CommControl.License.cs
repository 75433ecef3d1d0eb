using System;
using System.Windows.Forms;
using BralaNex.Listen;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The controller's unique ID and licence code: save the ID, read the code into a .lcs file,
	/// and write a code taken from a .lcs file, from the licence key (KeyComm) or from the licence
	/// server (WebComm). Every job first reads the unique ID; the code source is asked for that
	/// ID, and any refusal it gives is shown.
	/// </summary>
	public partial class CommControl : UserControl
	{
		/// <summary>
		/// Ticks the licence key or server may take to answer (300 ms each, so 30 s).
		/// </summary>
		private const uint LicenseWaitTicks = 100;

		private void startLicenseJob(toDo todo)
		{
			Process_Cnt = 0;
			waitCnt = 0;
			PreDo = Do;
			Do = todo;
			timer1.Enabled = false;
			ClearRevData();
			timer1.Interval = 300;
			timer1.Enabled = true;
		}

		public void SendReadUniqueId(string fileName)
		{
			ReadUniqueIdToFileName = fileName;
			startLicenseJob(toDo.ReadUniqueId);
		}

		public void SendReadLicenseCode(string fileName)
		{
			ReadUniqueIdToFileName = fileName;
			startLicenseJob(toDo.ReadLicenseCode);
		}

		/// <summary>
		/// The code comes from the licence key, which makes one for the controller's unique ID.
		/// </summary>
		public void SendWriteLicenseCode(KeyComm key)
		{
			keyComm = key;
			license = null;
			tcpComm = null;
			startLicenseJob(toDo.WriteLicenseCode);
		}

		/// <summary>
		/// The code is the one a .lcs file holds for the controller's unique ID.
		/// </summary>
		public void SendWriteLicenseCode(LicenseCodeClass codes)
		{
			license = codes;
			keyComm = null;
			tcpComm = null;
			startLicenseJob(toDo.WriteLicenseCode);
		}

		/// <summary>
		/// The code comes from the licence server, asked for the controller's unique ID.
		/// </summary>
		public void SendWriteLicenseCode(WebComm web)
		{
			tcpComm = web;
			license = null;
			keyComm = null;
			startLicenseJob(toDo.WriteLicenseCode);
		}

		/// <summary>
		/// Step 0 sends the unique-ID read; true once its answer (18 bytes: the 12-byte ID, 2
		/// reserved bytes, the licence key) is in UniqueId.
		/// </summary>
		private bool readUniqueIdStep()
		{
			if (Process_Cnt == 0)
			{
				sendStep(SystemRegister.ReadUniqueId(SlaveAddress));
				Process_Cnt = 1;
				showRxTxPlus();
				return false;
			}
			if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters && ReadData[2] == SystemRegister.UniqueIdRegisters * 2 && ReadData.Length >= 3 + SystemRegister.UniqueIdBytes)
			{
				UniqueId = new byte[SystemRegister.UniqueIdBytes];
				Array.Copy(ReadData, 3, UniqueId, 0, UniqueId.Length);
				ReadData = null;
				showRxTxPlus();
				return true;
			}
			waitOrFail(6, LangTools.GetString("sReadFailure"));
			return false;
		}

		/// <summary>
		/// Saves the unique ID into the chosen .lcs file as an ID still waiting for its code.
		/// </summary>
		private void ReadUniqueId_TimeSub()
		{
			if (!readUniqueIdStep())
			{
				return;
			}
			closePort();
			Do = toDo.Stop;
			LicenseCodeClass codes = new LicenseCodeClass(ReadUniqueIdToFileName);
			if (codes.LicenseMessage != null)
			{
				MessageBox.Show(LangTools.GetString("sReadFailure") + " : " + codes.LicenseMessage, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			if (!codes.AddUniqueId(UniqueId))
			{
				MessageBox.Show(LangTools.GetString("sSameIdInFile"), LangTools.GetStringWithoutShortcut("sSaveUniqueId"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if (codes.Save(ReadUniqueIdToFileName))
				MessageBox.Show(LangTools.GetString("sWriteComplete"), LangTools.GetStringWithoutShortcut("sSaveUniqueId"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			else
				MessageBox.Show(LangTools.GetString("sWriteFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}

		/// <summary>
		/// The unique ID, then the 256-byte code (the reply's byte count 0 stands for 256), which
		/// saveLicenseCodeToFile adds to the chosen .lcs file.
		/// </summary>
		private void ReadLicenseCode_TimeSub()
		{
			if (Process_Cnt < 2)
			{
				if (readUniqueIdStep())
				{
					sendStep(SystemRegister.ReadLicenseCode(SlaveAddress));
					Process_Cnt = 2;
				}
				return;
			}
			if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters && ReadData.Length >= 3 + SystemRegister.LicenseCodeBytes)
			{
				closePort();
				Do = toDo.Stop;
				saveLicenseCodeToFile();
				return;
			}
			waitOrFail(6, LangTools.GetString("sReadFailure"));
		}

		/// <summary>
		/// The unique ID; then the code for it from the chosen source (at once from a .lcs file,
		/// or after the key's or server's answer, step 2); then the code is written and its echo
		/// awaited (step 3).
		/// </summary>
		private void WriteLicenseCode_TimeSub()
		{
			if (Process_Cnt < 2)
			{
				if (!readUniqueIdStep())
				{
					return;
				}
				TcpWaitCnt = 0;
				wLicenseCode = null;
				if (license != null)
				{
					wLicenseCode = license.GetLicenseCode(UniqueId);
					if (wLicenseCode == null)
					{
						closePort();
						Do = toDo.Stop;
						MessageBox.Show(LangTools.GetString("sNoDataOrFailure") + " : " + uniqueIdText(), LangTools.GetStringWithoutShortcut("sSendLicenseCode"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					sendLicenseCode();
					return;
				}
				if (keyComm != null)
				{
					keyComm.makeLicenseCode(UniqueId);
				}
				else if (tcpComm != null)
				{
					tcpComm.makeLicenseCode(UniqueId);
				}
				else
				{
					Do = toDo.Stop;
					return;
				}
				Process_Cnt = 2;
				return;
			}
			if (Process_Cnt == 2)
			{
				bool got = (keyComm != null) ? keyComm.GotResponse : tcpComm.GotResponse;
				bool refused = (keyComm != null) ? keyComm.GotErrMessage : tcpComm.GotErrMessage;
				if (got || refused)
				{
					if (refused)
					{
						string reason = (keyComm != null) ? keyComm.ErrorMessage : tcpComm.ErrorMessage;
						closePort();
						Do = toDo.Stop;
						MessageBox.Show(reason, licenseTitle(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						return;
					}
					wLicenseCode = (keyComm != null) ? keyComm.LicenseCode : tcpComm.LicenseCode;
					if (wLicenseCode != null)
					{
						sendLicenseCode();
						return;
					}
				}
				if (TcpWaitCnt++ >= LicenseWaitTicks)
				{
					closePort();
					Do = toDo.Stop;
					MessageBox.Show(LangTools.GetString("sTimeout"), licenseTitle(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				return;
			}
			if (ReadData != null && WriteData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
			{
				closePort();
				Do = toDo.Stop;
				MessageBox.Show(LangTools.GetString("sWriteComplete"), licenseTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			waitOrFail(6, LangTools.GetString("sWriteFailure"));
		}

		private void sendLicenseCode()
		{
			byte[] frame = SystemRegister.WriteLicenseCode(wLicenseCode, SlaveAddress);
			if (frame == null)
			{
				closePort();
				Do = toDo.Stop;
				MessageBox.Show(LangTools.GetString("sWriteFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			sendStep(frame);
			Process_Cnt = 3;
			showRxTxPlus();
		}

		/// <summary>
		/// The caption of the job's messages: the menu item that started it.
		/// </summary>
		private string licenseTitle()
		{
			if (keyComm != null)
			{
				return LangTools.GetStringWithoutShortcut("sLicenseCodeGenerator");
			}
			if (tcpComm != null)
			{
				return LangTools.GetStringWithoutShortcut("sLicenseByNetwork");
			}
			return LangTools.GetStringWithoutShortcut("sSendLicenseCode");
		}

		private string uniqueIdText()
		{
			return BitConverter.ToString(UniqueId).Replace("-", "");
		}
	}
}
