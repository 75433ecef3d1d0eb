using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BralaNex.Comm;

namespace BralaNex.UcpClient
{
	/// <summary>
	/// Finds controllers and sets their network configuration over UDP on FinderPort.
	/// A request is [FinderPort BE][payload length BE][payload]:
	///   empty payload                                  who-is: every controller answers I-AM
	///   [CmdNTConfig][uid 12][ip 4][mask 4][gw 4][port BE 2][dhcp 1][name NameBytes, NUL-padded]
	///   [CmdHWConfig][uid 12][mac 6]
	///   [CmdRestart][uid 12]
	/// A controller answers who-is and both configs with its I-AM record (DDC32eFinder, 128-byte
	/// payload), and a restart with [CmdRestart][ASCII text]; one whose uid differs stays silent.
	/// It talks only inside the network of NetworkSetting (network.ini): who-is goes to that
	/// network's broadcast address, and a request to an address outside it is not sent.
	/// </summary>
	public class ezUdpClient : IDisposable
	{
		public const int FinderPort = 47384;
		public const int IAM_Length = 128;
		public const byte CmdNTConfig = 1;
		public const byte CmdHWConfig = 2;
		public const byte CmdRestart = 3;
		public const int NameBytes = 32;
		public static readonly IPAddress Broadcast = NetworkSetting.Broadcast;
		const int SearchMs = 2000;
		const int ReplyMs = 1000;

		UdpClient udp;
		List<DDC32eFinder> iamList = new List<DDC32eFinder>();

		public ezUdpClient()
		{
			udp = new UdpClient(new IPEndPoint(NetworkSetting.BindAddress, 0));
			udp.EnableBroadcast = true;
		}

		public List<DDC32eFinder> IAM_List
		{
			get { return iamList; }
		}

		public static byte[] Request(byte[] payload)
		{
			int len = (payload == null) ? 0 : payload.Length;
			byte[] retVal = new byte[4 + len];
			retVal[0] = (byte)(FinderPort >> 8);
			retVal[1] = (byte)(FinderPort & 255);
			retVal[2] = (byte)(len >> 8);
			retVal[3] = (byte)(len & 255);
			if (len > 0)
			{
				payload.CopyTo(retVal, 4);
			}
			return retVal;
		}

		bool Send(byte[] payload, IPAddress to)
		{
			if (!NetworkSetting.Contains(to))
			{
				return false;
			}
			byte[] data = Request(payload);
			udp.Send(data, data.Length, new IPEndPoint(to, FinderPort));
			return true;
		}

		/// <summary>
		/// Waits up to ms for datagrams and hands each with its sender to accept, which returns
		/// true to stop waiting.
		/// </summary>
		void Collect(int ms, Func<byte[], IPEndPoint, bool> accept)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (sw.ElapsedMilliseconds < ms)
			{
				int left = ms - (int)sw.ElapsedMilliseconds;
				udp.Client.ReceiveTimeout = Math.Max(1, left);
				try
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] data = udp.Receive(ref from);
					if (accept(data, from))
					{
						return;
					}
				}
				catch (SocketException)
				{
					return;
				}
			}
		}

		/// <summary>
		/// Broadcasts who-is and collects the answers in IAM_List for about 2 s.
		/// </summary>
		public void askWhoIs()
		{
			iamList.Clear();
			Send(null, Broadcast);
			Collect(SearchMs, delegate(byte[] data, IPEndPoint from)
			{
				DDC32eFinder ddc = new DDC32eFinder(data, FinderPort, false, null);
				if (ddc.Valid && (iamList.Find(x => (x.UniqueID == ddc.UniqueID) && (x.Hostname == ddc.Hostname)) == null))
				{
					iamList.Add(ddc);
				}
				return false;
			});
		}

		/// <summary>
		/// Asks one address; the first I-AM that comes back, or null.
		/// </summary>
		public DDC32eFinder askWhoIsIP(string ip)
		{
			IPAddress to;
			if (!IPAddress.TryParse(ip, out to) || !Send(null, to))
			{
				return null;
			}
			DDC32eFinder found = null;
			Collect(ReplyMs, delegate(byte[] data, IPEndPoint from)
			{
				DDC32eFinder ddc = new DDC32eFinder(data, FinderPort, true, from.Address);
				if (ddc.Valid)
				{
					found = ddc;
				}
				return found != null;
			});
			return found;
		}

		public DDC32eFinder askWhoIsName(string name)
		{
			askWhoIs();
			return iamList.Find(x => x.NAME == name);
		}

		/// <summary>
		/// Sends a command to the finder's controller; the reply is handed to accept.
		/// </summary>
		bool Command(DDC32eFinder finder, byte cmd, byte[] args, Func<byte[], bool> accept)
		{
			IPAddress to;
			if ((finder == null) || !IPAddress.TryParse(finder.ipAddress, out to))
			{
				return false;
			}
			byte[] payload = new byte[13 + ((args == null) ? 0 : args.Length)];
			payload[0] = cmd;
			finder.UNIQUEID.CopyTo(payload, 1);
			if (args != null)
			{
				args.CopyTo(payload, 13);
			}
			if (!Send(payload, to))
			{
				return false;
			}
			bool ok = false;
			Collect(ReplyMs, delegate(byte[] data, IPEndPoint from)
			{
				ok = accept(data);
				return ok;
			});
			return ok;
		}

		/// <summary>
		/// True when the controller answered with its new I-AM, which is copied into finder.
		/// </summary>
		bool Config(DDC32eFinder finder, byte cmd, byte[] args)
		{
			return Command(finder, cmd, args, delegate(byte[] data)
			{
				DDC32eFinder ddc = new DDC32eFinder(data, FinderPort, true, null);
				return ddc.Valid && finder.copy(ddc);
			});
		}

		public bool WriteNTConfig(DDC32eFinder finder, byte[] ip, byte[] mask, byte[] gw, ushort port, string name, bool dhcp)
		{
			byte[] args = new byte[19 + NameBytes];
			ip.CopyTo(args, 0);
			mask.CopyTo(args, 4);
			gw.CopyTo(args, 8);
			args[12] = (byte)(port >> 8);
			args[13] = (byte)(port & 255);
			args[14] = (byte)(dhcp ? 1 : 0);
			byte[] n = Encoding.ASCII.GetBytes(name.Trim());
			Array.Copy(n, 0, args, 15, Math.Min(n.Length, NameBytes - 1));
			return Config(finder, CmdNTConfig, args);
		}

		public bool WriteHWConfig(DDC32eFinder finder, byte[] mac)
		{
			return Config(finder, CmdHWConfig, mac);
		}

		/// <summary>
		/// The controller's answer, or "No response".
		/// </summary>
		public string WriteRestart(DDC32eFinder finder)
		{
			string answer = "No response";
			Command(finder, CmdRestart, null, delegate(byte[] data)
			{
				if ((data.Length > 5) && (data[4] == CmdRestart))
				{
					answer = Encoding.ASCII.GetString(data, 5, data.Length - 5);
					return true;
				}
				return false;
			});
			return answer;
		}

		public void Dispose()
		{
			if (udp != null)
			{
				udp.Close();
				udp = null;
			}
		}
	}
}
