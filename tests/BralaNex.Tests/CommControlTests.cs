using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BralaNex.Comm;
using BralaNex.DDC;
using BralaNex.Listen;
using BralaNex.Utility;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using Language;
using Xunit;

namespace BralaNex.Tests
{
	/// <summary>
	/// Records and closes every message box the program shows while the message loop runs; a box
	/// whose text is YesTo is answered Yes instead.
	/// </summary>
	sealed class BoxCloser : IDisposable
	{
		/// <summary>
		/// Texts are kept in the order the timer finds them and stay until a test clears the list,
		/// so the last entry belongs to the latest job.
		/// </summary>
		public readonly List<string> Boxes = new List<string>();
		public string YesTo;
		/// <summary>
		/// A Forms timer ticks only while the message loop is pumped (here by CommRig.Until's
		/// DoEvents), so the tick runs on the thread that owns the forms.
		/// </summary>
		readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		public BoxCloser()
		{
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The open forms are copied first because closing one removes it from
				// Application.OpenForms during the loop.
				foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
				{
					// Only forms whose type has a private instance field msgbox_text count as
					// message boxes; other open forms are left alone.
					FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (text != null)
					{
						string s = (string)text.GetValue(f);
						Boxes.Add(s);
						if (s == YesTo)
						{
							// DialogResult is set before Close so the box reports Yes; every other
							// box is only closed.
							f.DialogResult = DialogResult.Yes;
						}
						f.Close();
					}
				}
			};
			timer.Start();
		}

		public void Dispose()
		{
			timer.Stop();
		}
	}

	/// <summary>
	/// CommControl driven as MainForm drives it, in Virtual DDC mode against the controller
	/// stand-in: its own timer runs the jobs, and every message box the jobs show is recorded
	/// and closed.
	/// </summary>
	sealed class CommRig : IDisposable
	{
		public readonly StandIn Ddc = new StandIn();
		public readonly CommControl Ctl;
		public readonly RichTextBox Rtb = new RichTextBox();
		public readonly ToolStripButton DebugButton = new ToolStripButton();
		readonly BoxCloser closer = new BoxCloser();

		public CommRig(string commItem = null)
		{
			try
			{
				Ctl = new CommControl(DebugButton);
			}
			catch
			{
				// The stand-in must not outlive a failed start.
				Ddc.Dispose();
				throw;
			}
			Ctl.TSSLbl = new ToolStripStatusLabel();
			ToolStripComboBox comm = new ToolStripComboBox();
			ToolStripComboBox mode = new ToolStripComboBox();
			// Index 1 is Virtual DDC mode; with a commItem the port list holds just that item and
			// mode index 0 (DDC8) is used, the serial path of the loader test.
			mode.Items.AddRange(new object[] { "DDC8", "Virtual DDC" });
			if (commItem == null)
			{
				mode.SelectedIndex = 1;
			}
			else
			{
				comm.Items.Add(commItem);
				comm.SelectedIndex = 0;
				mode.SelectedIndex = 0;
			}
			// Selected before the handlers are attached, so no device search starts.
			Ctl.initCommLst(comm, new ToolStripComboBox(), mode);
			Set("ipAddress", Ddc.Host);
			Set("_port", Ddc.Port);
		}

		public List<string> Boxes
		{
			get { return closer.Boxes; }
		}

		public T Get<T>(string field)
		{
			// GetField returns null when no private instance field has that name, so a misspelled
			// name fails with NullReferenceException and a wrong T with InvalidCastException.
			return (T)typeof(CommControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ctl);
		}

		public void Set(string field, object value)
		{
			typeof(CommControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Ctl, value);
		}

		public toDo Do
		{
			get { return Get<toDo>("Do"); }
		}

		/// <summary>
		/// Lets the timers run until done holds (or 20 s pass).
		/// </summary>
		public void Until(Func<bool> done)
		{
			Stopwatch sw = Stopwatch.StartNew();
			bool ok;
			// done is checked before each pump, and ok keeps the last result, so the assert below
			// reports whether done held when the loop ended, not a fresh check.
			while (!(ok = done()) && sw.ElapsedMilliseconds < 20000)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			// On timeout the message carries the text of the private status label tssLabel.
			Assert.True(ok, "timed out; status: " + Get<ToolStripStatusLabel>("tssLabel").Text);
		}

		public void UntilStop()
		{
			Until(() => Do == toDo.Stop);
		}

		/// <summary>
		/// A download as tsbDownload does it; firmwareutility.Finish is cleared first because
		/// only the worker clears it (GAPS S10) and the step may look before the worker starts.
		/// </summary>
		public void Download(byte[] code, byte[] comments, int password)
		{
			// SendDDC needs the system-register block: the parameter window's play reads it.
			Ctl.Play();
			Until(() => Ctl.systemRegisterReady);
			firmwareutility.Finish = false;
			Ctl.Password = password;
			// SendDDC only starts the job; its result shows as the last recorded box once
			// UntilStop returns.
			Assert.True(Ctl.SendDDC(code, comments, Rtb));
			UntilStop();
		}

		public void Dispose()
		{
			closer.Dispose();
			Ctl.Stop();
			Ddc.Dispose();
		}
	}

	static class FormsExtension
	{
		/// <summary>
		/// FormCollection is non-generic; this gives BoxCloser the IEnumerable&lt;Form&gt; it
		/// copies into a list.
		/// </summary>
		public static IEnumerable<Form> Cast(this FormCollection forms)
		{
			foreach (Form f in forms)
			{
				yield return f;
			}
		}
	}

	[Collection("Controller stand-in")]
	public class CommControlTests
	{
		static CommControlTests()
		{
			// SetHighlighting("DDC8") looks a syntax mode up by name, so the folder beside the
			// test binaries is registered once, before any test builds an editor.
			HighlightingManager.AddSyntaxModeFolder(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyntaxModes"));
		}

		/// <summary>
		/// A password directive, a whole-line comment, a trailing comment and three statements;
		/// tests check that both comments come back from the device and that changing "+ 5" to "+
		/// 6" makes a compare differ.
		/// </summary>
		const string Source =
			"// pump control\n" +
			"#password = 1234\n" +
			"C1 = C2 & C3\n" +
			"R1 = R2 + 5 // offset\n" +
			"C4 = R1 > 100\n";

		static TextEditorControl Editor(string text)
		{
			// The highlighting mode is static state shared with other tests, so it is set again
			// for each editor.
			DDC_Const.DDCHighlighting = DDC_Mode.DDC8;
			TextEditorControl editor = new TextEditorControl();
			editor.SetHighlighting("DDC8");
			editor.Text = text;
			return editor;
		}

		static byte[] Compile(TextEditorControl editor)
		{
			// Any compile error fails the test here; the returned bytes are what the device
			// round-trip is compared with.
			DDC_Coder coder = new DDC_Coder(editor, new RichTextBox());
			byte[] code = coder.Code;
			Assert.Equal(0, coder.ErrorCount);
			return code;
		}

		[Fact]
		public void DownloadThenUploadGivesTheProgramAndCommentsBack()
		{
			using (CommRig rig = new CommRig())
			{
				TextEditorControl source = Editor(Source);
				byte[] code = Compile(source);
				byte[] comments = new DDC_Comment(source).Code;
				rig.Download(code, comments, 1234);
				Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[rig.Boxes.Count - 1]);

				// Debug mode is enabled once the uploaded text is in the editor.
				rig.DebugButton.Enabled = false;
				TextEditorControl target = Editor("");
				Assert.True(rig.Ctl.LoadDDC(target, rig.Rtb));
				rig.UntilStop();
				Assert.True(rig.DebugButton.Enabled);
				// Recompiling the uploaded text must give exactly the downloaded bytes.
				Assert.Equal(code, Compile(target));
				Assert.Contains("// offset", target.Text);
				Assert.Contains("// pump control", target.Text);

				// Compare: the same program matches, an edited one does not.
				Assert.True(rig.Ctl.compareDDC(target, rig.Rtb, code, comments));
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sComplete"), rig.Boxes[rig.Boxes.Count - 1]);
				byte[] edited = Compile(Editor(Source.Replace("+ 5", "+ 6")));
				rig.DebugButton.Enabled = false;
				Assert.True(rig.Ctl.compareDDC(target, rig.Rtb, edited, comments));
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sCompareDiffers"), rig.Boxes[rig.Boxes.Count - 1]);
				Assert.False(rig.DebugButton.Enabled);
			}
		}

		[Fact]
		public void WrongPasswordIsRefusedAndEraseLeavesNoProgram()
		{
			using (CommRig rig = new CommRig())
			{
				byte[] code = Compile(Editor(Source));
				rig.Download(code, null, 1234);

				// The program is locked under 1234, so downloading again with 4321 ends in
				// sPasswordErr.
				rig.Download(code, null, 4321);
				Assert.Equal(LangTools.GetString("sPasswordErr"), rig.Boxes[rig.Boxes.Count - 1]);

				// Nor is the locked program read under that password.
				rig.Boxes.Clear();
				TextEditorControl target = Editor("kept");
				Assert.True(rig.Ctl.LoadDDC(target, rig.Rtb));
				rig.UntilStop();
				// Exactly one box: the read stops at the password, and the target keeps its text.
				Assert.Equal(new[] { LangTools.GetString("sPasswordErr") }, rig.Boxes);
				Assert.Equal("kept", target.Text);

				rig.Ctl.ChangeDDC(toDo.EraseDDC);
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sComplete"), rig.Boxes[rig.Boxes.Count - 1]);
				Assert.True(rig.Ctl.LoadDDC(target, rig.Rtb));
				rig.UntilStop();
				// After the erase, a blank device is reported in the RichTextBox, not in a box.
				Assert.Contains(LangTools.GetString("sBlankDDC"), rig.Rtb.Text);
			}
		}

		[Fact]
		public void CheckDdcRefusesABadCrcAndABadVersion()
		{
			MethodInfo check = typeof(CommControl).GetMethod("checkDDC", BindingFlags.NonPublic | BindingFlags.Instance);
			CommControl ctl = new CommControl(new ToolStripButton());
			// [version][length][date][code 12 34][FF][FF][CRC], laid out as SendDDC does.
			Func<byte, byte, bool> image = (version, flip) =>
			{
				// Bytes 0 to 10 are version, length 0x000D (the whole 13-byte image), four date
				// bytes, code 12 34 and FF FF; the CRC of those 11 bytes goes high byte first into
				// 11 and 12. Flipping 0x10 in byte 7 afterwards turns 0x12 into 0x02, so the CRC
				// fails; version 4 keeps a good CRC and is refused on the version alone.
				byte[] img = { version, 0, 13, 0, 0, 0, 0, 0x12, 0x34, 0xFF, 0xFF, 0, 0 };
				ushort crc = utilityTool.ModCrc(img, 0, 11, 0xffff);
				img[11] = (byte)(crc >> 8);
				img[12] = (byte)(crc & 0xff);
				img[7] ^= flip;
				return (bool)check.Invoke(ctl, new object[] { img, img.Length });
			};
			Assert.True(image(1, 0));
			Assert.False(image(1, 0x10));
			Assert.False(image(4, 0));
		}

		[Fact]
		public void StepAndBreakMoveTheRunIndex()
		{
			using (CommRig rig = new CommRig())
			{
				byte[] code = Compile(Editor(Source));
				rig.Download(code, null, 1234);
				rig.Ctl.intoDebugMode();
				// RunIndexChanged shows that a run index has been read since debug mode began.
				rig.Until(() => rig.Ctl.systemRegisterReady && rig.Ctl.RunIndexChanged);
				int first = rig.Ctl.RunIndex;

				rig.Ctl.ChangeDDC(toDo.StepDDC);
				// After a single step the job falls back to ReadNormal with the program paused one
				// index further on.
				rig.Until(() => rig.Do == toDo.ReadNormal && rig.Ctl.RunIndexChanged);
				Assert.True(rig.Ctl.isDDC_Pause);
				Assert.True(rig.Ctl.RunIndex > first);

				rig.Ctl.BreakDDC((ushort)first);
				rig.Until(() => rig.Do == toDo.ReadNormal && rig.Ctl.RunIndex == first);
			}
		}

		[Fact]
		public void RegisterAndCoilWritesAreReadBack()
		{
			using (CommRig rig = new CommRig())
			{
				rig.Ctl.intoDebugMode();
				rig.Until(() => rig.Ctl.systemRegisterReady);
				rig.Ctl.SendWriteNormalRegister(5, (ushort)1234);
				rig.Ctl.SendWriteNormalRegister(6, 2.5f);
				rig.Ctl.SendWriteNormalCoil(3, true);
				rig.Until(() => rig.Ctl.RegisterValue(5) == 1234 && rig.Ctl.CoilValue(3));
				rig.Until(() => rig.Get<NormalRegister>("normalRegister").getRegister_Float(6) == 2.5f);

				// The debug tooltip's operand is read with them.
				Assert.Equal("Wait...", rig.Ctl.CoilRegBranch("R5"));
				rig.Until(() => rig.Ctl.getDebugCoilRegValue() == "1234");
				rig.Ctl.CoilRegBranch("C3");
				rig.Until(() => rig.Ctl.getDebugCoilRegValue() == "ON");
			}
		}

		[Fact]
		public void DebugOperandParsesRegistersCoilsAndBranchesOnly()
		{
			DDC_Const.DDCHighlighting = DDC_Mode.DDC8;
			SystemRegister block = new SystemRegister(null, -1);
			DebugReadCoilRegBranch reg = new DebugReadCoilRegBranch("R5.F", block);
			Assert.False(reg.Error);
			// Unit 1, function 3, start 0x0005, count 2: a .F operand reads two registers. The
			// reply below carries the float's bytes high first, giving -1.5.
			Assert.Equal(new byte[] { 1, 3, 0, 5, 0, 2 }, reg.Request(1));
			byte[] bytes = BitConverter.GetBytes(-1.5f);
			reg.Read(new byte[] { 1, 3, 4, bytes[3], bytes[2], bytes[1], bytes[0], 0, 0 }, 2);
			Assert.Equal((-1.5f).ToString(), reg.Value);

			reg.Expression = "C9.h";
			Assert.Equal(new byte[] { 1, 1, 0, 9, 0, 16 }, reg.Request(1));
			// Function 1 from coil 9, 16 coils; the coil bytes arrive low byte first, 0x34 then
			// 0x12, and are shown as 0x1234.
			reg.Read(new byte[] { 1, 1, 2, 0x34, 0x12, 0, 0 }, 2);
			Assert.Equal("0x1234", reg.Value);

			reg.Expression = "B2";
			Assert.False(reg.Error);
			// B2 parses without error but needs no Modbus read, so Request gives null; each bad
			// operand also gives null.
			Assert.Null(reg.Request(1));

			foreach (string bad in new[] { "X9", "R5.q", "B8", "INIT" })
			{
				reg.Expression = bad;
				Assert.True(reg.Error);
				Assert.Null(reg.Request(1));
			}
		}

		/// <summary>
		/// The loader comm format (serial only: the frames and the reply handling, with the reply
		/// put where the serial port's event puts it).
		/// </summary>
		[Fact]
		public void LoaderCommFormatFramesAndReplies()
		{
			using (CommRig rig = new CommRig("COM99"))
			{
				// Adding a frame to MsgArray acts as a reply received on the serial port.
				List<byte[]> rx = rig.Get<List<byte[]>>("MsgArray");
				Func<byte[], byte[]> crc = f =>
				{
					ushort c = utilityTool.ModCrc(f, 0, f.Length, 0xffff);
					byte[] r = new byte[f.Length + 2];
					f.CopyTo(r, 0);
					r[f.Length] = (byte)(c >> 8);
					r[f.Length + 1] = (byte)(c & 0xff);
					return r;
				};

				rig.Ctl.setLoaderComm("19200,8,E,1");
				byte[] set = rig.Get<byte[]>("WriteData");
				// Address FF, function 06, register 0xF045, value 11 for "19200,8,E,1"; echoing
				// the frame with its CRC is the success reply.
				Assert.Equal(new byte[] { 0xFF, 0x06, 0xF0, 0x45, 0x00, 11 }, set);
				rx.Add(crc(set));
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[rig.Boxes.Count - 1]);

				rig.Ctl.setLoaderComm("19200,8,E,1");
				// 0x86 is function 06 with the exception bit 0x80 set, and code 02 is reported as
				// ILLEGAL_DATA_ADDRESS.
				rx.Add(crc(new byte[] { 0xFF, 0x86, 0x02 }));
				rig.UntilStop();
				Assert.Contains(Exception_Codes.ILLEGAL_DATA_ADDRESS.ToString(), rig.Boxes[rig.Boxes.Count - 1]);

				rig.Ctl.setLoaderComm("19200,8,E,1");
				// With no reply added, the job times out into sWriteFailure.
				rig.UntilStop();
				Assert.Equal(LangTools.GetString("sWriteFailure"), rig.Boxes[rig.Boxes.Count - 1]);

				rig.Ctl.getLoaderComm();
				Assert.Equal(new byte[] { 0xFF, 0x03, 0xF0, 0x45, 0x00, 0x01 }, rig.Get<byte[]>("WriteData"));
				// Function 3 with byte count 2 and value 21, which the control shows as
				// "115200,8,n,1".
				rx.Add(crc(new byte[] { 0xFF, 0x03, 0x02, 0x00, 21 }));
				rig.UntilStop();
				Assert.Equal("115200,8,n,1", rig.Boxes[rig.Boxes.Count - 1]);
			}
		}

		[Fact]
		public void UniqueIdAndLicenceCodeAreReadIntoALcsFile()
		{
			// A random name in the temporary folder, deleted in finally even when an assert fails.
			string file = Path.Combine(Path.GetTempPath(), "cc_" + Path.GetRandomFileName() + ".lcs");
			try
			{
				using (CommRig rig = new CommRig())
				{
					rig.Ctl.SendReadUniqueId(file);
					rig.UntilStop();
					Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[rig.Boxes.Count - 1]);
					byte[] uid = rig.Get<byte[]>("UniqueId");
					// After the unique id is read the file holds no licence code for it; reading
					// the code stores 256 bytes, and reading again reports sSameIdInFile.
					Assert.Null(new LicenseCodeClass(file).GetLicenseCode(uid));

					rig.Ctl.SendReadLicenseCode(file);
					rig.UntilStop();
					Assert.Equal(LangTools.GetString("sWriteComplete"), rig.Boxes[rig.Boxes.Count - 1]);
					Assert.Equal(256, new LicenseCodeClass(file).GetLicenseCode(uid).Length);

					rig.Ctl.SendReadLicenseCode(file);
					rig.UntilStop();
					Assert.Equal(LangTools.GetString("sSameIdInFile"), rig.Boxes[rig.Boxes.Count - 1]);
				}
			}
			finally
			{
				File.Delete(file);
			}
		}
	}
}
