// Stand-in for the controller device: the virtual DDC simulator program the editor launches
// (Utility/virtualddc.cs) and LaunchVirtualDDC starts. It writes its status to the console.
//   virtualddc.exe [address] [--port N] [--name NAME]
// address: a loopback address (127.x.x.x), 127.0.0.1 by default; port: the Modbus TCP port,
// by default PORT= of ddc.ini beside the exe, else 502; name: the name it answers who-is with.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace VirtualDDC
{
	static class Program
	{
		static int Main(string[] args)
		{
			IPAddress address = IPAddress.Loopback;
			int port = IniPort();
			string name = "VirtualDDC";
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
			Thread.Sleep(Timeout.Infinite);
			return 0;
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
