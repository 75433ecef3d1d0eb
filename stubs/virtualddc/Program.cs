// Stand-in for the controller device: the virtual DDC simulator program the editor launches
// (Utility/virtualddc.cs) and LaunchVirtualDDC starts. It writes its status to the console.
//   virtualddc.exe [address] [--port N] [--name NAME] [--parent PID]
// address: a loopback address (127.x.x.x), 127.0.0.1 by default; port: the Modbus TCP port,
// by default PORT= of ddc.ini beside the exe, else 502; name: the name it answers who-is with;
// parent: it ends when that process has ended (for tests).
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;

namespace VirtualDDC
{
	static class Program
	{
		static int Main(string[] args)
		{
			NameProcess(args);
			IPAddress address = IPAddress.Loopback;
			int port = IniPort();
			string name = "VirtualDDC";
			int parent = 0;
			for (int i = 0; i < args.Length; i++)
			{
				if ((args[i] == "--port") && (i + 1 < args.Length))
				{
					port = int.Parse(args[++i]);
				}
				else if ((args[i] == "--name") && (i + 1 < args.Length))
				{
					name = args[++i];
				}
				else if ((args[i] == "--parent") && (i + 1 < args.Length))
				{
					parent = int.Parse(args[++i]);
				}
				else if (!IPAddress.TryParse(args[i], out address) || !IPAddress.IsLoopback(address) || (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork))
				{
					Console.Error.WriteLine("virtualddc: " + args[i] + " is not a loopback address (127.x.x.x)");
					return 2;
				}
			}
			Server server = new Server(address, port, name, Log);
			try
			{
				server.Start();
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("virtualddc: " + ex.Message);
				return 1;
			}
			while ((parent == 0) || Alive(parent))
			{
				Thread.Sleep(1000);
			}
			return 0;
		}

		static bool Alive(int pid)
		{
			try
			{
				return !Process.GetProcessById(pid).HasExited;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		[DllImport("libc")]
		static extern int chmod(string path, uint mode);

		[DllImport("libc")]
		static extern int execv(string path, string[] argv);

		[DllImport("libc")]
		static extern int readlink(string path, byte[] buffer, int size);

		/// <summary>
		/// On Linux, Mono's process list names a managed program after the runtime ("mono-sgen"),
		/// but the editor and LaunchVirtualDDC look for the simulator by the name "virtualddc".
		/// So the program starts itself again (same process id, or a new one when the editor or the
		/// launcher started it) under a copy of the runtime
		/// named virtualddc, kept in the temporary folder. Elsewhere, or if that fails, it just
		/// goes on.
		/// </summary>
		static void NameProcess(string[] args)
		{
			if (Environment.OSVersion.Platform != PlatformID.Unix)
			{
				return;
			}
			try
			{
				byte[] buffer = new byte[4096];
				int n = readlink("/proc/self/exe", buffer, buffer.Length);
				if (n <= 0)
				{
					return;
				}
				string runtime = System.Text.Encoding.UTF8.GetString(buffer, 0, n);
				if (Path.GetFileName(runtime) == "virtualddc")
				{
					return;
				}
				string dir = Path.Combine(Path.GetTempPath(), "virtualddc-runtime");
				string named = Path.Combine(dir, "virtualddc");
				if (!File.Exists(named) || (new FileInfo(named).Length != new FileInfo(runtime).Length))
				{
					Directory.CreateDirectory(dir);
					string copy = named + "." + Process.GetCurrentProcess().Id;
					File.Copy(runtime, copy, true);
					chmod(copy, 0x1ED);
					try
					{
						File.Delete(named);
						File.Move(copy, named);
					}
					catch (IOException)
					{
						File.Delete(copy);
					}
				}
				string[] argv = new string[args.Length + 3];
				argv[0] = named;
				argv[1] = typeof(Program).Assembly.Location;
				args.CopyTo(argv, 2);
				if (Array.IndexOf(args, "--parent") < 0)
				{
					// Mono lists its own child under the runtime's path, so the editor that launched the
					// simulator would not find it by name: it goes on as a process of its own instead.
					Process.Start(new ProcessStartInfo(named, "\"" + string.Join("\" \"", argv, 1, args.Length + 1) + "\"") { UseShellExecute = false });
					Environment.Exit(0);
				}
				execv(named, argv);
			}
			catch (Exception)
			{
			}
		}

		static void Log(string text)
		{
			Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + text);
		}

		/// <summary>
		/// The first PORT= line of ddc.ini beside the exe that parses, as the editor reads it.
		/// </summary>
		static int IniPort()
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ddc.ini");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					ushort parsed;
					if (line.StartsWith("PORT=") && ushort.TryParse(line.Substring(5), out parsed))
					{
						return parsed;
					}
				}
			}
			return 502;
		}
	}
}
