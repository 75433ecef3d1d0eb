// Stand-in for the licence server that BralaNex.Listen.WebComm asks for a controller's licence
// code (the network licence job). The real server is outside this repository; this stand-in
// answers every request with a refusal and never hands out a code. It listens on loopback only.
// Run: mono licenseserver.exe [port]   (default 47390, the default of WebComm's SERVER setting)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenseServerStandIn
{
	/// <summary>
	/// A minimal HTTP server on 127.0.0.1 that answers every request "403 Forbidden" with the text
	/// Refusal.
	/// </summary>
	public class LicenseServer : IDisposable
	{
		public const string Refusal = "licence refused: this server issues no licence codes";

		private TcpListener listener;
		private Thread thread;

		/// <summary>
		/// Starts listening; port 0 picks a free port (see Port).
		/// </summary>
		public LicenseServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			thread = new Thread(run);
			thread.IsBackground = true;
			thread.Start();
		}

		public int Port
		{
			get
			{
				return ((IPEndPoint)listener.LocalEndpoint).Port;
			}
		}

		public void Dispose()
		{
			try
			{
				listener.Stop();
			}
			catch
			{
			}
		}

		private void run()
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch
				{
					return;
				}
				try
				{
					using (client)
					{
						NetworkStream ns = client.GetStream();
						ns.ReadTimeout = 5000;
						StreamReader reader = new StreamReader(ns, Encoding.ASCII);
						string requestLine = reader.ReadLine();
						string line;
						while ((line = reader.ReadLine()) != null && line != "")
						{
						}
						Console.WriteLine("refused: " + requestLine);
						byte[] body = Encoding.UTF8.GetBytes(Refusal);
						string head = "HTTP/1.0 403 Forbidden\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + body.Length.ToString() + "\r\nConnection: close\r\n\r\n";
						byte[] h = Encoding.ASCII.GetBytes(head);
						ns.Write(h, 0, h.Length);
						ns.Write(body, 0, body.Length);
						ns.Flush();
					}
				}
				catch
				{
				}
			}
		}

		public static void Main(string[] args)
		{
			int port = 47390;
			if (args.Length > 0 && !int.TryParse(args[0], out port))
			{
				Console.WriteLine("usage: licenseserver [port]");
				return;
			}
			using (LicenseServer server = new LicenseServer(port))
			{
				Console.WriteLine("licence server stand-in on 127.0.0.1:" + server.Port.ToString() + ", refusing every request");
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
