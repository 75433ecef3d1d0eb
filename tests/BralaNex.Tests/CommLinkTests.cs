using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;
using BralaNex.Comm;
using BralaNex.UcpClient;
using Xunit;

namespace BralaNex.Tests
{
	/// <summary>
	/// The controller stand-in (stubs/virtualddc) run as the editor runs it, on its own loopback
	/// address and a free port; killed when the test ends.
	/// </summary>
	public sealed class StandIn : IDisposable
	{
		static int next = new Random().Next(20, 200);
		readonly Process process;
		public readonly string Host;
		public readonly int Port;

		public StandIn()
		{
			Host = "127.0.0." + Interlocked.Increment(ref next);
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			Port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			// The arguments are the quoted executable path, the host, --port with the chosen port
			// and --parent with this test process's id.
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Exe + "\" " + Host + " --port " + Port + " --parent " + Process.GetCurrentProcess().Id);
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			process = Process.Start(info);
			Stopwatch sw = Stopwatch.StartNew();
			while (sw.ElapsedMilliseconds < 10000)
			{
				try
				{
					// The probe connection is only opened to prove the port answers; using closes
					// it straight away.
					using (new TcpClient(Host, Port))
					{
						return;
					}
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			throw new TimeoutException("the stand-in did not start");
		}

		/// <summary>
		/// Where the build puts it: beside the editor, in virtualddc/.
		/// </summary>
		public static string Exe
		{
			get
			{
				// Walks up from the test's base directory through each ancestor, looking for
				// BralaNex/bin/<config>/net48/virtualddc/virtualddc.exe. config is the name of the
				// base directory's parent; for a base of .../bin/Release/net48/ that is Release,
				// and Debug is used only when there is no parent. If no ancestor holds the file,
				// FileNotFoundException is thrown.
				DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				string config = (dir.Parent != null) ? dir.Parent.Name : "Debug";
				for (; dir != null; dir = dir.Parent)
				{
					string exe = Path.Combine(dir.FullName, "BralaNex", "bin", config, "net48", "virtualddc", "virtualddc.exe");
					if (File.Exists(exe))
					{
						return exe;
					}
				}
				throw new FileNotFoundException("virtualddc.exe");
			}
		}

		public void Dispose()
		{
			// Waits at most 5 seconds for the killed process to exit before releasing its handle.
			process.Kill();
			process.WaitForExit(5000);
			process.Dispose();
		}
	}

	/// <summary>
	/// Shares its collection name with CommFormsTests; xUnit runs the tests of one collection one
	/// after another.
	/// </summary>
	[Collection("Controller stand-in")]
	public class CommLinkTests
	{
		[Fact]
		public void ModbusTcpWritesAndReadsTheStandInsRegisters()
		{
			using (StandIn ddc = new StandIn())
			using (ModbusTcp tcp = new ModbusTcp(ddc.Host, ddc.Port))
			{
				// Register 5 of unit 1 is set to 1234, so reading 3 registers from 4 returns
				// registers 4, 5 and 6 with 1234 in the middle and the untouched ones at 0.
				Assert.True(tcp.Preset_Single_Register(5, 1234, 1));
				Assert.Equal(new ushort[] { 0, 1234, 0 }, tcp.Read_Holding_Registers(4, 3, 1));
				// More than the stand-in serves at once: its exception comes back as the code.
				Assert.Null(tcp.Read_Holding_Registers(0, 200, 1));
				Assert.Equal(Exception_Codes.ILLEGAL_DATA_ADDRESS, tcp.ErrorCode);

				// A transfer that gets no answer shows its failure, whatever an earlier call left.
				using (ModbusTcp none = new ModbusTcp(ddc.Host, 1))
				{
					none.ErrorCode = tcp.ErrorCode;
					firmwareutility.Finish = false;
					none.WriteDDC(new byte[10], 1, 0);
					Assert.True(firmwareutility.Finish && firmwareutility.Error);
				}
			}
		}

		[Fact]
		public void ModbusUdpReachesTheStandInAsGateway()
		{
			using (StandIn ddc = new StandIn())
			using (ModbusUdp udp = new ModbusUdp(ddc.Host, 47383))
			{
				// Unit 3 over UDP on port 47383 is answered as a gateway, and the value written
				// reads back.
				Assert.True(udp.Preset_Single_Register(6, 77, 3));
				Assert.Equal(new ushort[] { 77 }, udp.Read_Holding_Registers(6, 1, 3));
				// Modbus's protocol id 0 goes out and comes back echoed.
				Assert.Equal(new byte[] { 0, 0, 0, 0 }, new byte[] { udp.TxData[2], udp.TxData[3], udp.RxData[2], udp.RxData[3] });
			}
		}

		[Fact]
		public void DiscoveryFindsAndConfiguresTheStandIn()
		{
			using (StandIn ddc = new StandIn())
			using (ezUdpClient finder = new ezUdpClient())
			{
				DDC32eFinder found = finder.askWhoIsIP(ddc.Host);
				Assert.True(found.Valid);
				Assert.True(found.isVirtualMode);
				Assert.Equal(ddc.Host, found.ipAddress);
				Assert.Equal(ddc.Port, found.PORT);
				Assert.Equal("VirtualDDC@" + ddc.Host, found.Description);

				finder.askWhoIs();
				Assert.Contains(finder.IAM_List, x => x.Hostname == ddc.Host);

				// IP and port are kept and only mask, gateway and name change; a successful write
				// also updates NAME on the found object.
				Assert.True(finder.WriteNTConfig(found, found.IP, new byte[] { 255, 0, 0, 0 }, new byte[] { 127, 0, 0, 1 }, found.PORT, "Plant-2", false));
				Assert.Equal("Plant-2", found.NAME);
				// The stand-in keeps its port, so another one is refused.
				Assert.False(finder.WriteNTConfig(found, found.IP, found.MASK, found.GATEWAY, 1234, "Plant-3", false));
				// WriteRestart returns the reply text, not a flag.
				Assert.Equal("Virtual DDC restarted", finder.WriteRestart(found));
			}
		}

		[Fact]
		public void LauncherFindsTheRunningStandIn()
		{
			using (new StandIn())
			{
				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(StandIn.Exe), "LaunchVirtualDDC.exe") + "\"");
				info.UseShellExecute = false;
				info.RedirectStandardOutput = true;
				using (Process p = Process.Start(info))
				{
					Assert.Equal("Virtual DDC already exists!", p.StandardOutput.ReadToEnd());
					p.WaitForExit();
				}
			}
		}

		[Fact]
		public void DiscoveryAnswersNothingWhereNoControllerIs()
		{
			using (ezUdpClient finder = new ezUdpClient())
			{
				Assert.Null(finder.askWhoIsIP("127.0.0.254"));
				// Nothing goes outside the network of network.ini (loopback here).
				Assert.Null(finder.askWhoIsIP("192.168.1.110"));
				// With no reply, WriteRestart gives the text "No response".
				Assert.Equal("No response", finder.WriteRestart(new DDC32eFinder("192.168.1.110")));
			}
		}

		[Fact]
		public void SystemRegisterBlockIsParsedOrRefused()
		{
			// Laid out as a Modbus read reply: unit, function 0x03, byte count 128 (64 registers),
			// the registers high byte first, then two CRC bytes. A register at offset o has its
			// high byte at 3 + o*2 and its low byte one after.
			byte[] frame = new byte[3 + 128 + 2];
			frame[1] = 0x03;
			frame[2] = 128;
			frame[3 + SystemRegister.oFirmwareVersion * 2 + 1] = 205;
			frame[3 + SystemRegister.oProgramStatus * 2 + 1] = 6;
			frame[3 + SystemRegister.oSecurity * 2 + 1] = 1;
			// 0x07EA is 2026; the month, day and time registers stay zero, which is why the text
			// reads 2026/00/00 00:00:00.
			frame[3 + SystemRegister.oLocalTime * 2] = 0x07;
			frame[3 + SystemRegister.oLocalTime * 2 + 1] = 0xEA;
			// Branch 0 spans two registers, 0x3F80 then 0x0000, read back as the 32-bit value
			// 0x3F800000.
			frame[3 + SystemRegister.oBranch * 2] = 0x3F;
			frame[3 + SystemRegister.oBranch * 2 + 1] = 0x80;
			SystemRegister block = new SystemRegister(frame, 2);
			Assert.False(block.Error);
			Assert.True(block.Ready);
			Assert.Equal(205, block.Firmware_Version);
			Assert.Equal(BralaNex.IO.eProgramStatus.cDDC_PS_Pause, block.ProgramStatus);
			Assert.Equal(DdcSecuriry.Unlocked, block.DDC_Security);
			Assert.Equal("2026/00/00 00:00:00", block.LocalTime);
			Assert.Equal(0x3F800000u, block.getBranch(0));

			// A short block is refused and the values stay; (null, -1) empties them.
			block.Read(new byte[] { 1, 3, 2, 0, 0, 0, 0 }, 2);
			Assert.True(block.Error);
			Assert.Equal(205, block.Firmware_Version);
			block.Read(null, -1);
			Assert.False(block.Ready);
			Assert.Equal(0, block.Firmware_Version);
		}

		[Fact]
		public void RtuFramesCarryTheModbusCrcAndRepliesAreChecked()
		{
			// No serial line exists under this name, so the read gets no answer, yet TxData holds
			// the request: unit 1, function 3, start 0, count 10, then the Modbus RTU CRC-16 of
			// those six bytes, low byte first.
			using (ModbusRTU rtu = new ModbusRTU(new SerialPort("/dev/null-no-line")))
			{
				Assert.Null(rtu.Read_Holding_Registers(0, 10, 1));
				Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 0x0A, 0xC5, 0xCD }, rtu.TxData);
				Assert.Equal(Exception_Codes.NoResponse, rtu.ErrorCode);

				// The private rxdata field and isError method are reached by reflection, so
				// replies can be checked without a line; check stores a reply and returns
				// isError's code for it.
				FieldInfo rx = typeof(ModbusRTU).GetField("rxdata", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo isError = typeof(ModbusRTU).GetMethod("isError", BindingFlags.NonPublic | BindingFlags.Instance);
				Func<byte[], Exception_Codes> check = delegate(byte[] reply)
				{
					rx.SetValue(rtu, reply);
					return (Exception_Codes)isError.Invoke(rtu, null);
				};
				// 25 bytes: unit, function, byte count 20 (the 10 registers of the request), 20
				// data bytes and 2 CRC bytes.
				byte[] ok = new byte[25];
				ok[0] = 1;
				ok[1] = 3;
				ok[2] = 20;
				Assert.Equal(Exception_Codes.OK, check(ok));
				// Function 0x83 is 0x03 with the exception bit set, and exception code 2 is
				// Modbus's illegal data address.
				Assert.Equal(Exception_Codes.ILLEGAL_DATA_ADDRESS, check(new byte[] { 1, 0x83, 2, 0, 0 }));
				// The reply comes from unit 2 while the request went to unit 1.
				Assert.Equal(Exception_Codes.UnitIdError, check(new byte[] { 2, 3, 20, 0, 0 }));
				// A byte count of 2 where the request asked for 10 registers, which is 20 bytes.
				Assert.Equal(Exception_Codes.DataLengthError, check(new byte[] { 1, 3, 2, 0, 0, 0, 0 }));
			}
		}

		[Fact]
		public void ImageBuildersCutTheImageIntoBlocks()
		{
			byte[] image = new byte[300];
			image[299] = 0x5A;
			// The write frame is unit, function 0x10, start register, register count 22, byte
			// count 44, then the data, so its last byte is image[299].
			byte[] last = SystemRegister.WriteDDC(image, 2, 1, 100);
			// Block 2 holds bytes 256..299 at register ProgramAddress + 128: 22 registers.
			Assert.Equal(new byte[] { 1, 0x10, 0x60, 0x80, 0, 22, 44 }, Sub(last, 0, 7));
			Assert.Equal(0x5A, last[last.Length - 1]);
			// Block 3 would start at byte 384, past the 300-byte image, so no frame is built.
			Assert.Null(SystemRegister.WriteDDC(image, 3, 1, 100));
			// The read frame for block 2 asks for the same 22 registers at the same address.
			Assert.Equal(new byte[] { 1, 3, 0x60, 0x80, 0, 22 }, SystemRegister.ReadDDC(300, 2, 1, 100));
			Assert.Null(SystemRegister.ReadDDC(300, 3, 1, 100));
			// 256 bytes of licence code: the byte count goes out as 0.
			Assert.Equal(new byte[] { 1, 0x10, 0x30, 0x00, 0, 128, 0 }, Sub(SystemRegister.WriteLicenseCode(new byte[256], 1), 0, 7));
			// A code that is not 256 bytes long gets no frame.
			Assert.Null(SystemRegister.WriteLicenseCode(new byte[12], 1));
		}

		/// <summary>
		/// A parameter window wired to the editor's combos, selected before they are wired so
		/// no search starts.
		/// </summary>
		static CommControl Control(string mode, string line)
		{
			CommControl ctl = new CommControl(new ToolStripButton());
			ctl.TSSLbl = new ToolStripStatusLabel();
			Wire(ctl, mode, line);
			return ctl;
		}

		static void Wire(CommControl ctl, string mode, string line)
		{
			// The middle combo is left empty. Calling Wire again on the same CommControl rewires
			// it to new selections, which is how ModeFollowsTheSelections switches mode.
			ToolStripComboBox modes = new ToolStripComboBox();
			modes.Items.AddRange(new object[] { "DDC8", "DDC32", "Virtual DDC" });
			modes.SelectedItem = mode;
			ToolStripComboBox lines = new ToolStripComboBox();
			lines.Items.AddRange(new object[] { "COM1", "DDC32e", "Gateway" });
			lines.SelectedItem = line;
			ctl.initCommLst(lines, new ToolStripComboBox(), modes);
		}

		static bool Pump(Func<bool> done)
		{
			// Runs Application.DoEvents every 10 ms for up to 10 seconds, so work CommControl left
			// on this thread's message loop can run; the last done() is returned for the caller to
			// assert.
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && (sw.ElapsedMilliseconds < 10000))
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return done();
		}

		[Fact]
		public void ModeFollowsTheSelections()
		{
			using (CommControl ctl = Control("Virtual DDC", "DDC32e"))
			{
				// One letter per flag set, always in the order R, S, G, E, V.
				Func<string> modes = () => (ctl.isRtuMode ? "R" : "") + (ctl.isSlaveMode ? "S" : "") + (ctl.isGatewayMode ? "G" : "") + (ctl.isDDC32eMode ? "E" : "") + (ctl.isVirtualDDCMode ? "V" : "");
				// Virtual DDC is a mode of its own whatever the (hidden) line says.
				Assert.Equal("V", modes());
				Wire(ctl, "DDC32", "DDC32e");
				Assert.Equal("E", modes());
				Wire(ctl, "DDC8", "Gateway");
				// DDC8 on the Gateway line is both slave and gateway; on COM1 it is RTU and slave;
				// with no line selected no flag is set.
				Assert.Equal("SG", modes());
				Wire(ctl, "DDC8", "COM1");
				Assert.Equal("RS", modes());
				Wire(ctl, "DDC8", null);
				Assert.Equal("", modes());
			}
		}

		[Fact]
		public void TimerPathPollsTheVirtualDDCOverTcp()
		{
			using (StandIn ddc = new StandIn())
			using (CommControl ctl = Control("Virtual DDC", null))
			{
				// As a typed-in "#address:port": the device list gets it, selecting it takes its
				// address and port, and polling starts.
				ctl.VirtualDDC(ddc.Host + ":" + ddc.Port);
				Assert.True(Pump(() => ctl.systemRegisterReady));
				Assert.Equal("1.00", ctl.Firmware_Version);
				Assert.Equal("Idle", ctl.DDC_Status);
				// Only the year is checked, against the test machine's clock.
				Assert.StartsWith(DateTime.Now.Year + "/", ctl.LocalTime);
				ctl.Stop();
			}
		}

		[Fact]
		public void AJobGoesToTheControllerChosenNow()
		{
			using (StandIn a = new StandIn())
			using (StandIn b = new StandIn())
			using (CommControl ctl = Control("DDC32", "DDC32e"))
			using (ModbusTcp readA = new ModbusTcp(a.Host, a.Port))
			using (ModbusTcp readB = new ModbusTcp(b.Host, b.Port))
			{
				// Each controller found is chosen in the device list; A is polled first.
				ctl.FindDDC32e(a.Host);
				// A is polled first; finding B afterwards makes B the chosen device, so the write
				// below has to land on B while A's register 5 stays 0.
				Assert.True(Pump(() => ctl.systemRegisterReady));
				ctl.FindDDC32e(b.Host);
				ctl.SendWriteNormalRegister(5, (ushort)4321);
				Assert.True(Pump(() => readB.Read_Holding_Registers(5, 1, 1)[0] == 4321));
				Assert.Equal(new ushort[] { 0 }, readA.Read_Holding_Registers(5, 1, 1));

				// A Config write renames B as btnWrite_Click does: the chosen entry takes the new
				// name, so the jobs after it still find B.
				ToolStripComboBox devices = (ToolStripComboBox)typeof(CommControl).GetField("tscbDDC32e", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctl);
				DDC32eFinder chosen = ((List<DDC32eFinder>)devices.Tag).Find(x => x.ipAddress == b.Host);
				using (ezUdpClient udp = new ezUdpClient())
				{
					Assert.True(udp.WriteNTConfig(chosen, chosen.IP, new byte[] { 255, 0, 0, 0 }, new byte[] { 127, 0, 0, 1 }, chosen.PORT, "B2", false));
				}
				// getHostname is invoked by reflection, the way the Config write path calls it,
				// and the chosen entry's text becomes "B2@" plus B's host.
				typeof(CommControl).GetMethod("getHostname", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctl, null);
				Assert.Equal("B2@" + b.Host, devices.Text);
				ctl.SendWriteNormalRegister(6, (ushort)99);
				Assert.True(Pump(() => readB.Read_Holding_Registers(6, 1, 1)[0] == 99));

				// Renamed elsewhere and found again: its entry shows the new name.
				using (ezUdpClient udp = new ezUdpClient())
				{
					// This rename goes through a separate finder, so CommControl's entry still
					// shows B2 until FindDDC32e looks B up again.
					DDC32eFinder other = udp.askWhoIsIP(b.Host);
					Assert.True(udp.WriteNTConfig(other, other.IP, new byte[] { 255, 0, 0, 0 }, new byte[] { 127, 0, 0, 1 }, other.PORT, "B3", false));
				}
				ctl.FindDDC32e(b.Host);
				Assert.Equal("B3@" + b.Host, devices.Text);
				ctl.Stop();
			}
		}

		[Fact]
		public void TimerPathPollsAGatewayOverUdp()
		{
			using (StandIn ddc = new StandIn())
			using (CommControl ctl = Control("DDC8", "Gateway"))
			{
				try
				{
					// Found by its address, filtered as a gateway, selected, then polled.
					ctl.FindDDC32e(ddc.Host);
					Assert.True(Pump(() => ctl.systemRegisterReady));
					Assert.Equal("1.00", ctl.Firmware_Version);
				}
				finally
				{
					ctl.Stop();
					// Stop runs and the private gateway server is closed in finally, so even a
					// failed assert does not leave it open for later tests.
					UDP_Server gw = (UDP_Server)typeof(CommControl).GetField("gw_UDP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ctl);
					if (gw != null)
					{
						gw.Close();
					}
				}
			}
		}

		static byte[] Sub(byte[] data, int start, int length)
		{
			// Copies length bytes from start; Array.Copy throws if the range runs past the data.
			byte[] r = new byte[length];
			Array.Copy(data, start, r, 0, length);
			return r;
		}
	}
}
