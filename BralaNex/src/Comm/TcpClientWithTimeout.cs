using System;
using System.Net;
using System.Net.Sockets;

namespace BralaNex.myTcpClient
{
	/// <summary>
	/// A Modbus TCP connection with a time limit on connecting and on each exchange. Write sends
	/// one frame and returns the one reply that the MBAP length field describes, or null. A host
	/// outside the network of NetworkSetting (network.ini) stays closed.
	/// </summary>
	public class TcpClientWithTimeout : IDisposable
	{
		string hostname;
		int port;
		int timeout;
		TcpClient client;
		NetworkStream stream;

		public TcpClientWithTimeout(string host, int port, int timeoutMs)
		{
			this.hostname = host;
			this.port = port;
			this.timeout = timeoutMs;
			Connect();
		}

		public bool IsOpen
		{
			get { return (client != null) && client.Connected && (stream != null); }
		}

		/// <summary>
		/// True when this connection is to host:port.
		/// </summary>
		public bool IsTo(string host, int port)
		{
			return (hostname == host) && (this.port == port);
		}

		void Connect()
		{
			Close();
			IPAddress address;
			if (!IPAddress.TryParse(hostname, out address) || !BralaNex.Comm.NetworkSetting.Contains(address))
			{
				return;
			}
			TcpClient c = new TcpClient(AddressFamily.InterNetwork);
			try
			{
				IAsyncResult ar = c.BeginConnect(address, port, null, null);
				if (!ar.AsyncWaitHandle.WaitOne(timeout) || !c.Connected)
				{
					c.Close();
					return;
				}
				c.EndConnect(ar);
				c.NoDelay = true;
				client = c;
				stream = c.GetStream();
				stream.ReadTimeout = timeout;
				stream.WriteTimeout = timeout;
			}
			catch (Exception)
			{
				c.Close();
			}
		}

		/// <summary>
		/// Sends the frame (connecting again if the link was lost) and waits for the reply:
		/// 6 header bytes, then as many as the header's length field gives.
		/// </summary>
		public byte[] Write(byte[] frame)
		{
			if (frame == null)
			{
				return null;
			}
			if (!IsOpen)
			{
				Connect();
				if (!IsOpen)
				{
					return null;
				}
			}
			try
			{
				stream.Write(frame, 0, frame.Length);
				byte[] head = ReadExactly(6);
				if (head == null)
				{
					return null;
				}
				int length = (head[4] << 8) | head[5];
				byte[] body = ReadExactly(length);
				if (body == null)
				{
					return null;
				}
				byte[] reply = new byte[6 + length];
				head.CopyTo(reply, 0);
				body.CopyTo(reply, 6);
				return reply;
			}
			catch (Exception)
			{
				Close();
				return null;
			}
		}

		byte[] ReadExactly(int count)
		{
			byte[] buffer = new byte[count];
			int got = 0;
			while (got < count)
			{
				int n = stream.Read(buffer, got, count - got);
				if (n <= 0)
				{
					Close();
					return null;
				}
				got += n;
			}
			return buffer;
		}

		public void Close()
		{
			if (stream != null)
			{
				stream.Close();
				stream = null;
			}
			if (client != null)
			{
				client.Close();
				client = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}
}
