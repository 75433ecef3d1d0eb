using System;
using System.IO;
using System.Net;

namespace BralaNex.Comm
{
	/// <summary>
	/// The network the controller link talks to: NETWORK=address/prefix in network.ini beside the
	/// program, 127.0.0.0/8 (this machine) when the file or the line is missing. Controllers and
	/// gateways are reached only inside it, and the who-is goes to its broadcast address.
	/// </summary>
	public static class NetworkSetting
	{
		static uint network = 0x7F000000;
		static uint mask = 0xFF000000;

		static NetworkSetting()
		{
			string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "network.ini");
			if (!File.Exists(file))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(file))
			{
				string[] s = line.Trim().Split('=');
				string[] net = (s.Length == 2 && s[0].Trim().ToUpper() == "NETWORK") ? s[1].Trim().Split('/') : null;
				IPAddress address;
				int prefix;
				if (net != null && net.Length == 2 && IPAddress.TryParse(net[0], out address) &&
					int.TryParse(net[1], out prefix) && prefix >= 0 && prefix <= 32)
				{
					mask = (prefix == 0) ? 0 : 0xFFFFFFFF << (32 - prefix);
					network = toUInt(address) & mask;
				}
			}
		}

		static uint toUInt(IPAddress address)
		{
			byte[] b = address.GetAddressBytes();
			return (b.Length != 4) ? 0 : ((uint)b[0] << 24) | ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
		}

		public static bool Contains(IPAddress address)
		{
			return (address.GetAddressBytes().Length == 4) && ((toUInt(address) & mask) == network);
		}

		public static IPAddress Broadcast
		{
			get
			{
				uint b = network | ~mask;
				return new IPAddress(new byte[] { (byte)(b >> 24), (byte)(b >> 16), (byte)(b >> 8), (byte)b });
			}
		}

		/// <summary>
		/// The local address the link's sockets bind to: loopback for this machine, else any.
		/// </summary>
		public static IPAddress BindAddress
		{
			get { return Contains(IPAddress.Loopback) ? IPAddress.Loopback : IPAddress.Any; }
		}
	}
}
