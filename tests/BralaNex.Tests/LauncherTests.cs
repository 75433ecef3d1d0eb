using System.Diagnostics;
using System.IO;
using Xunit;

namespace BralaNex.Tests
{
	// Apart from the tests that start the stand-in: the launcher would find it running.
	[Collection("Controller stand-in")]
	public class LauncherTests
	{
		// The launcher run as a user runs it, from a folder that holds no virtualddc.exe.
		[Fact]
		public void LauncherWithoutSimulatorSaysSo()
		{
			string dir = Path.Combine(Path.GetTempPath(), "launcher_" + Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string exe = Path.Combine(dir, "LaunchVirtualDDC.exe");
			File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "LaunchVirtualDDC.exe"), exe);
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"");
			info.UseShellExecute = false;
			info.RedirectStandardOutput = true;
			using (Process p = Process.Start(info))
			{
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				Assert.Equal("NO Virtual DDC", output);
			}
		}
	}
}
