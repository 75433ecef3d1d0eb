using System;
using System.Threading;
using System.Windows.Forms;
using BralaNex.DDC;
using BralaNex.IO;
using Language;

namespace BralaNex.Comm
{
	/// <summary>
	/// The timer steps timer1_Tick dispatches (CommControl.Events.cs) that read from the controller:
	/// polling, program upload and compare, translator table, gateway state, NTC/RF/BACnet and
	/// the loader comm format. Each call does one step; Process_Cnt holds the step and waitCnt the
	/// ticks spent waiting for the current reply.
	/// </summary>
	public partial class CommControl : UserControl
	{
		/// <summary>
		/// Raised with the value the address box changed to (a decimal).
		/// </summary>
		public delegate void myDelegate(object sender, EventArgs e);

		/// <summary>
		/// Raised when a NTC, RF or BACnet read is answered: kind is the job that ran (ReadNTC,
		/// ReadRF or ReadBACnet) and data the payload in the layout setNTC/setRF/setBACnet take.
		/// </summary>
		public delegate void gotNTCValue(toDo kind, byte[] data);

		/// <summary>
		/// The request the NTC/RF/BACnet step is waiting for, so a new request restarts its count.
		/// </summary>
		private byte[] waitFor;

		/// <summary>
		/// The translator table as it is read, block after block; TranslatorFile gets it only when
		/// the read is complete.
		/// </summary>
		private byte[] translatorBuffer;

		/// <summary>
		/// Sends a request of a step: the old reply is dropped first, so the step only sees the
		/// answer to this request.
		/// </summary>
		private void sendStep(byte[] frame)
		{
			ReadData = null;
			WriteData = frame;
			waitCnt = 0;
			SendData(WriteData, true);
		}

		/// <summary>
		/// True when the last reply is the controller's refusal of the request (its function code
		/// with the high bit set).
		/// </summary>
		private bool isRefused()
		{
			return ReadData != null && WriteData != null && ReadData.Length > 2 && ReadData[1] == (byte)(WriteData[1] | 0x80);
		}

		/// <summary>
		/// Shows a refusal: a device text ([n][n ASCII bytes]) through showErrorMessage, otherwise
		/// the exception code's name.
		/// </summary>
		private void showRefusal(string title)
		{
			if (ReadData.Length == ReadData[2] + 5 && ReadData[2] > 1)
			{
				showErrorMessage();
				return;
			}
			closePort();
			MessageBox.Show(title + " : " + ((Exception_Codes)ReadData[2]).ToString(), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
			Do = toDo.Stop;
		}

		/// <summary>
		/// A job step without its reply: resend on every 4th tick, and after limit ticks (or on a
		/// refusal) end the job with message.
		/// </summary>
		private void waitOrFail(int limit, string message)
		{
			if (isRefused())
			{
				rxError();
				showRefusal(message);
			}
			else if (waitCnt++ < limit)
			{
				ResendWriteData(waitCnt);
			}
			else
			{
				closePort();
				rxError();
				MessageBox.Show(message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				Do = toDo.Stop;
			}
		}

		/// <summary>
		/// One round reads the system-register block, the 64 normal registers, the 64 normal coils
		/// and, while a debug expression is set, that operand; then it starts over. A round that
		/// gets no answer (or a refusal) is started again and the values shown stay as they were;
		/// nothing is shown in a box or added to the status line, since this runs all the time the
		/// parameter window or debug mode is open.
		/// </summary>
		private void ReadNormal_TimeSub()
		{
			switch (Process_Cnt)
			{
				case 1:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
					{
						ReadSystemRegister(ReadData, 2);
						if (!systemRegister.Error)
						{
							updateSystemRegister();
							// RunIndexChanged reports each new run index once.
							if (systemRegister.DDC_Run_Index != runIndex)
							{
								runIndex = systemRegister.DDC_Run_Index;
								runIndexChanged = true;
							}
						}
						sendStep(normalRegister.ReadNormalRegister(SlaveAddress, normalRegisterStart));
						Process_Cnt = 2;
					}
					else
					{
						waitNormal();
					}
					break;
				case 2:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
					{
						ReadNormalRegister(ReadData, 2);
						if (!normalRegister.Error)
						{
							updateRegisterTree();
							updateFloatRegister();
						}
						sendStep(normalCoil.ReadNormalCoil(SlaveAddress, normalCoilStart));
						Process_Cnt = 3;
					}
					else
					{
						waitNormal();
					}
					break;
				case 3:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadCoils)
					{
						ReadNormalCoil(ReadData, 2);
						if (!normalCoil.Error)
						{
							updateCoilTree();
							updateCoilU16();
						}
						byte[] request = (debugCoilRegBranch != null) ? debugCoilRegBranch.Request(SlaveAddress) : null;
						if (request != null)
						{
							sendStep(request);
							Process_Cnt = 4;
						}
						else
						{
							Process_Cnt = 0;
						}
					}
					else
					{
						waitNormal();
					}
					break;
				case 4:
					if (ReadData != null && ReadData[1] == WriteData[1])
					{
						if (debugCoilRegBranch != null)
						{
							debugCoilRegBranch.Read(ReadData, 2);
						}
						Process_Cnt = 0;
					}
					else
					{
						waitNormal();
					}
					break;
				default:
					// 0 starts a round; -1 (set when the control is shown) and a step left over from
					// another job do too.
					ReadData = null;
					waitCnt = 0;
					SendReadSystemRegister();
					Process_Cnt = 1;
					break;
			}
		}

		private void waitNormal()
		{
			if (isRefused() || waitCnt++ >= 8)
			{
				Process_Cnt = 0;
			}
			else
			{
				ResendWriteData(waitCnt);
			}
		}

		/// <summary>
		/// Upload and compare (LoadDDC / compareDDC): write the keyed-in password as the download
		/// does, read the system-register block for the security, the program's length, address and
		/// the firmware version, let the worker thread read the image (doReadDDC), then check it
		/// with checkDDC and either decode it into the editor or compare it with the compiled code.
		/// Debug mode is enabled only after the decoded text is in the editor, because pasting it
		/// runs the editor's change handler, which disables it.
		/// </summary>
		private void ReadDDC_TimeSub()
		{
			if (timer1.Enabled == false) timer1.Enabled = true;
			switch (Process_Cnt)
			{
				case 0:
					ReadData = null;
					waitCnt = 0;
					SendPassword();
					Process_Cnt++;
					showRxTxPlus();
					break;
				case 1:
					if (ReadData != null && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
					{
						ReadData = null;
						waitCnt = 0;
						SendReadSystemRegister();
						Process_Cnt++;
						showRxTxPlus();
					}
					else
					{
						waitOrFail(6, LangTools.GetString("sReadFailure"));
					}
					break;
				case 2:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters)
					{
						ReadSystemRegister(ReadData, 2);
						if (systemRegister.Error)
						{
							closePort();
							rxError();
							MessageBox.Show(LangTools.GetString("sReadFailure"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
							Do = toDo.Stop;
							return;
						}
						updateSystemRegister();
						if (systemRegister.DDC_Security != DdcSecuriry.Unlocked)
						{
							closePort();
							MessageBox.Show(LangTools.GetString("sPasswordErr"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
							Do = toDo.Stop;
							return;
						}
						Process_Cnt++;
						showRxTxPlus();
						// Finish is static and only the worker clears it; it is cleared here too so
						// a result left by an earlier job is not read as this one's.
						firmwareutility.Finish = false;
						firmwareutility.Error = false;
						transferThread = null;
						if (systemRegister.DDC_Length > 0)
						{
							doReadDDC();
						}
					}
					else
					{
						waitOrFail(6, LangTools.GetString("sReadFailure"));
					}
					break;
				default:
					// The worker writes DDC_Data and ends; its progress shows in the status label.
					// Its end is taken from the thread itself, since Finish is not set on every path.
					if (transferThread != null && transferThread.IsAlive)
					{
						tssLabel.Text = firmwareutility.Message;
						return;
					}
					closePort();
					Do = toDo.Stop;
					tssLabel.Text = firmwareutility.Message;
					showReadDDC();
					break;
			}
		}

		/// <summary>
		/// The end of an upload or compare, once the worker is done.
		/// </summary>
		private void showReadDDC()
		{
			string title = (NewDdc == null) ? LangTools.GetStringWithoutShortcut("sReadFromDDC") : LangTools.GetStringWithoutShortcut("sCompareDDC");
			if (systemRegister.DDC_Length <= 0)
			{
				// No program in the controller: an upload reports it through the decoder, which
				// also empties the editor.
				if (NewDdc == null)
				{
					new DDC_Decoder(codeEditor, null, RtbMsg);
				}
				else
				{
					MessageBox.Show(LangTools.GetString("sBlankDDC"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}
			if (DDC_Data == null)
			{
				string message = firmwareutility.Error ? firmwareutility.Message : LangTools.GetString("sReadFailure");
				MessageBox.Show(message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// The image's own length (bytes 1-2) is used; the read may hold a padding byte more.
			int len = (DDC_Data.Length >= 11) ? ((DDC_Data[1] << 8) | DDC_Data[2]) : 0;
			if (len < 11 || !checkDDC(DDC_Data, len))
			{
				MessageBox.Show(LangTools.GetString("sInvalidDDCCode"), LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			byte[] image = new byte[len];
			Array.Copy(DDC_Data, image, len);
			if (NewDdc == null)
			{
				try
				{
					DDC_Decoder decoder = new DDC_Decoder(codeEditor, image, RtbMsg);
					decoder.Decode();
				}
				catch (Exception ex)
				{
					MessageBox.Show(LangTools.GetString("sDecodeFailure") + " : " + ex.Message, LangTools.GetString("sError"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return;
				}
				enableDebugMode();
			}
			else if (sameDDC(image))
			{
				MessageBox.Show(LangTools.GetString("sComplete"), title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				enableDebugMode();
			}
			else
			{
				MessageBox.Show(LangTools.GetString("sCompareDiffers"), title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// The image holds the compiled code from byte 7 on, then either nothing more or the
		/// comments, then the two 0xFF markers and the CRC (SendDDC). The date and the comments of
		/// an image sent without them do not count.
		/// </summary>
		private bool sameDDC(byte[] image)
		{
			bool withComments = CommentLength > 0 && image.Length == NewDdc.Length + 11 + CommentLength;
			if (image.Length != NewDdc.Length + 11 && !withComments)
			{
				return false;
			}
			for (int i = 0; i < NewDdc.Length; i++)
			{
				if (image[7 + i] != NewDdc[i]) return false;
			}
			if (withComments)
			{
				for (int i = 0; i < CommentLength; i++)
				{
					if (image[7 + NewDdc.Length + i] != CommentCode[i]) return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The control made without the debug button (the utility window) has none to enable.
		/// </summary>
		private void enableDebugMode()
		{
			if (tsbDebug != null)
			{
				EnableDebugMode = true;
			}
		}

		/// <summary>
		/// LoadTranslatorFile: the table's length in bytes, then block after block until the
		/// builder has none left; TranslatorFile is set when all of it is read.
		/// </summary>
		private void ReadTranslator_TimeSub()
		{
			if (timer1.Enabled == false) timer1.Enabled = true;
			switch (Process_Cnt)
			{
				case 0:
					ReadData = null;
					translatorBuffer = null;
					if (!SendReadTranslatorLength())
					{
						Do = toDo.Stop;
						return;
					}
					waitCnt = 0;
					Process_Cnt++;
					showRxTxPlus();
					break;
				case 1:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters && ReadData[2] == 2)
					{
						Translator_Length = (ushort)((ReadData[3] << 8) | ReadData[4]);
						ReadData = null;
						waitCnt = 0;
						if (Translator_Length == 0 || !SendReadTranslator(0))
						{
							endReadTranslator();
							return;
						}
						Process_Cnt++;
						showRxTxPlus();
					}
					else
					{
						waitOrFail(6, LangTools.GetString("sReadFailure"));
					}
					break;
				default:
					if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters && ReadData.Length >= ReadData[2] + 3)
					{
						byte[] block = new byte[ReadData[2]];
						Array.Copy(ReadData, 3, block, 0, block.Length);
						translatorBuffer = combineByte(translatorBuffer, block);
						// Step 2 got block 0, so the next block is Process_Cnt - 1.
						ReadData = null;
						waitCnt = 0;
						if (!SendReadTranslator(Process_Cnt - 1))
						{
							endReadTranslator();
							return;
						}
						Process_Cnt++;
						showRxTxPlus();
					}
					else
					{
						waitOrFail(6, LangTools.GetString("sReadFailure"));
					}
					break;
			}
		}

		private void endReadTranslator()
		{
			int len = Translator_Length;
			if (translatorBuffer == null || translatorBuffer.Length < len)
			{
				len = (translatorBuffer == null) ? 0 : translatorBuffer.Length;
			}
			byte[] table = new byte[len];
			if (len > 0)
			{
				Array.Copy(translatorBuffer, table, len);
			}
			closePort();
			Do = toDo.Stop;
			Translator_Data = table;
			MessageBox.Show(LangTools.GetString("sReadComplete"), LangTools.GetString("sComplete"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// While GwState is read (the gateway state window), the state words are asked for at once,
		/// again after every answer, and again after 8 ticks without one. ReadGwStateCnt counts the
		/// ticks since the last request.
		/// </summary>
		private void ReadGwState_TimeSub()
		{
			bool asked = WriteData != null && WriteData.Length > 3 && WriteData[1] == SystemRegister.FC_ReadRegisters && ((WriteData[2] << 8) | WriteData[3]) == SystemRegister.GwStateAddress;
			if (!asked)
			{
				// Switched in from another job: ask at once.
				ReadGwStateCnt = 0;
			}
			else if (ReadData != null && ReadData[1] == SystemRegister.FC_ReadRegisters && ReadData.Length >= ReadData[2] + 3)
			{
				ushort[] state = new ushort[ReadData[2] / 2];
				for (int i = 0; i < state.Length; i++)
				{
					state[i] = (ushort)((ReadData[3 + i * 2] << 8) | ReadData[4 + i * 2]);
				}
				u16GwState = state;
				ReadData = null;
				ReadGwStateCnt = 0;
				return;
			}
			if (ReadGwStateCnt % 8 == 0)
			{
				sendStep(SystemRegister.ReadGwState(SlaveAddress));
			}
			ReadGwStateCnt++;
		}

		/// <summary>
		/// getNTC/getRF/getBACnet sent the read; the answer's payload goes to gotValue, and the
		/// job ends. No answer after 6 ticks, or a refusal, ends it with the read-failure message.
		/// </summary>
		private void ReadNTC_RF_TimeSub()
		{
			if (WriteData != waitFor)
			{
				// A new request: its ticks are counted from here.
				waitFor = WriteData;
				waitCnt = 0;
			}
			if (ReadData != null && WriteData != null && ReadData[1] == WriteData[1] && ReadData.Length >= ReadData[2] + 3)
			{
				toDo kind = Do;
				byte[] data = new byte[ReadData[2]];
				Array.Copy(ReadData, 3, data, 0, data.Length);
				ReadData = null;
				waitFor = null;
				Do = toDo.Stop;
				if (gotValue != null)
				{
					gotValue(kind, data);
				}
				return;
			}
			waitOrFail(6, LangTools.GetString("sReadFailure"));
			if (Do == toDo.Stop)
			{
				waitFor = null;
			}
		}

		/// <summary>
		/// setLoaderComm sent the comm type to the loader (unit 0xFF) at 9600,8,n,2; the echo
		/// confirms it. The port's own format is restored either way.
		/// </summary>
		private void WriteCommType_TimeSub()
		{
			if (ReadData != null && WriteData != null && ReadData.Length >= 6 && ReadData[1] == WriteData[1] && ReadData[3] == WriteData[3] && ReadData[5] == WriteData[5])
			{
				closePort();
				LoadCommType();
				Do = toDo.Stop;
				MessageBox.Show(LangTools.GetString("sWriteComplete"), LangTools.GetStringWithoutShortcut("sSetLoaderComm"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			waitOrFail(3, LangTools.GetString("sWriteFailure"));
			if (Do == toDo.Stop)
			{
				LoadCommType();
			}
		}

		/// <summary>
		/// getLoaderComm asked the loader for its comm type; the answer's first register is the
		/// index into CommTypes.
		/// </summary>
		private void ReadCommType_TimeSub()
		{
			if (ReadData != null && WriteData != null && ReadData[1] == WriteData[1] && ReadData.Length >= 7 && ReadData[2] == 2)
			{
				int index = (ReadData[3] << 8) | ReadData[4];
				closePort();
				LoadCommType();
				Do = toDo.Stop;
				if (index < CommTypes.Length)
				{
					MessageBox.Show(CommTypes[index], LangTools.GetStringWithoutShortcut("sGetLoaderComm"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					MessageBox.Show("Error Format : " + index.ToString(), LangTools.GetStringWithoutShortcut("sGetLoaderComm"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				return;
			}
			waitOrFail(3, LangTools.GetString("sReadFailure"));
			if (Do == toDo.Stop)
			{
				LoadCommType();
			}
		}
	}
}
