using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BralaNex.Comm
{
	/// <summary>
	/// The gateway's Modbus-over-UDP endpoint: bound to localPort, it appends every datagram it
	/// receives to the caller's queue and sends to the same port of a host, inside the network of
	/// NetworkSetting (network.ini) only.
	/// </summary>
	public class UDP_Server : IDisposable
	{
		static ushort transId = 0;
		static readonly object idLock = new object();

		UdpClient udp;
		int port;
		List<byte[]> rxQueue;
		Thread rxThread;

		/// <summary>
		/// The id of a new request: each read gives the next value (1..65535, then 1 again).
		/// </summary>
		public static ushort TransId
		{
			get
			{
				lock (idLock)
				{
					transId = (ushort)((transId == 0xFFFF) ? 1 : transId + 1);
					return transId;
				}
			}
		}

		public UDP_Server(int localPort, List<byte[]> rxQueue)
		{
			this.port = localPort;
			this.rxQueue = rxQueue;
			try
			{
				udp = new UdpClient(new IPEndPoint(NetworkSetting.BindAddress, localPort));
				rxThread = new Thread(Receive);
				rxThread.IsBackground = true;
				rxThread.Start();
			}
			catch (SocketException)
			{
				udp = null;
			}
		}

		public bool IsOpen
		{
			get { return udp != null; }
		}

		void Receive()
		{
			UdpClient u = udp;
			while (u != null)
			{
				try
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] data = u.Receive(ref from);
					lock (rxQueue)
					{
						rxQueue.Add(data);
					}
				}
				catch (Exception)
				{
					return;
				}
			}
		}

		public void Send(byte[] data, string host)
		{
			IPAddress address;
			if ((udp == null) || (data == null) || !IPAddress.TryParse(host, out address) || !NetworkSetting.Contains(address))
			{
				return;
			}
			udp.Send(data, data.Length, new IPEndPoint(address, port));
		}

		public void Close()
		{
			if (udp != null)
			{
				udp.Close();
				udp = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
