// Stand-in for the controller device: its network side. On one loopback address it serves
// Modbus TCP on the given port, Modbus over UDP on the gateway port (the frame as for TCP, the
// protocol id echoed), and the finder's who-is and configuration requests (ezUdpClient).
// On 127.0.0.1 it leaves the gateway port to the editor, whose end of it is bound there (and the
// editor never takes 127.0.0.1 for a gateway).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BralaNex.UcpClient;

namespace VirtualDDC
{
	public class Server
	{
		public const int GatewayUdpPort = 47383;

		readonly IPAddress address;
		readonly int port;
		readonly Controller controller;
		readonly Action<string> log;
		readonly byte[] uniqueId;
		byte[] mac;
		byte[] mask = { 255, 0, 0, 0 };
		byte[] gateway = { 127, 0, 0, 1 };
		bool dhcp;
		string name;
		TcpListener listener;
		UdpClient modbusUdp;
		UdpClient finder;
		UdpClient finderBroadcast;
		readonly List<Thread> threads = new List<Thread>();
		volatile bool running;

		public Server(IPAddress address, int port, string name, Action<string> log)
		{
			this.address = address;
			this.port = port;
			this.name = name;
			this.log = log;
			byte[] ip = address.GetAddressBytes();
			// "VDDC", the address and the port: unique among stand-ins on one machine.
			uniqueId = new byte[] { 0x56, 0x44, 0x44, 0x43, ip[0], ip[1], ip[2], ip[3], (byte)(port >> 8), (byte)(port & 255), 0, 0 };
			mac = new byte[] { 0x02, 0x00, ip[0], ip[1], ip[2], ip[3] };
			controller = new Controller(uniqueId, log);
		}

		public Controller Controller
		{
			get { return controller; }
		}

		public void Start()
		{
			running = true;
			listener = new TcpListener(address, port);
			listener.Start();
			if (!address.Equals(IPAddress.Loopback))
			{
				modbusUdp = new UdpClient(new IPEndPoint(address, GatewayUdpPort));
				Run(delegate { UdpLoop(modbusUdp, ModbusUdp); });
			}
			finder = new UdpClient(new IPEndPoint(address, ezUdpClient.FinderPort));
			finderBroadcast = new UdpClient();
			finderBroadcast.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			finderBroadcast.Client.Bind(new IPEndPoint(ezUdpClient.Broadcast, ezUdpClient.FinderPort));
			Run(AcceptLoop);
			Run(delegate { UdpLoop(finder, Finder); });
			Run(delegate { UdpLoop(finderBroadcast, Finder); });
			log("virtual DDC " + name + " at " + address + ", Modbus TCP port " + port + ((modbusUdp != null) ? ", gateway UDP port " + GatewayUdpPort : "") + ", finder UDP port " + ezUdpClient.FinderPort);
		}

		public void Stop()
		{
			running = false;
			listener.Stop();
			if (modbusUdp != null)
			{
				modbusUdp.Close();
			}
			finder.Close();
			finderBroadcast.Close();
		}

		void Run(ThreadStart body)
		{
			Thread t = new Thread(body);
			t.IsBackground = true;
			t.Start();
			threads.Add(t);
		}

		void AcceptLoop()
		{
			while (running)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				Run(delegate { TcpLoop(client); });
			}
		}

		void TcpLoop(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				while (running)
				{
					byte[] head = ReadExactly(stream, 6);
					if (head == null)
					{
						return;
					}
					byte[] body = ReadExactly(stream, (head[4] << 8) | head[5]);
					if ((body == null) || (body.Length < 2))
					{
						return;
					}
					byte[] reply = Answer(head, body);
					stream.Write(reply, 0, reply.Length);
				}
			}
		}

		static byte[] ReadExactly(NetworkStream stream, int count)
		{
			byte[] buffer = new byte[count];
			int got = 0;
			try
			{
				while (got < count)
				{
					int n = stream.Read(buffer, got, count - got);
					if (n <= 0)
					{
						return null;
					}
					got += n;
				}
			}
			catch (Exception)
			{
				return null;
			}
			return buffer;
		}

		/// <summary>
		/// The reply to [tid][protocol][length][unit][pdu]: the same head, the new length, the
		/// unit and the reply PDU.
		/// </summary>
		byte[] Answer(byte[] head, byte[] body)
		{
			byte[] pdu = new byte[body.Length - 1];
			Array.Copy(body, 1, pdu, 0, pdu.Length);
			byte[] answer = controller.Handle(body[0], pdu);
			byte[] reply = new byte[7 + answer.Length];
			Array.Copy(head, reply, 4);
			reply[4] = (byte)((answer.Length + 1) >> 8);
			reply[5] = (byte)((answer.Length + 1) & 255);
			reply[6] = body[0];
			answer.CopyTo(reply, 7);
			return reply;
		}

		void UdpLoop(UdpClient udp, Action<byte[], IPEndPoint> handle)
		{
			while (running)
			{
				try
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] data = udp.Receive(ref from);
					if (IPAddress.IsLoopback(from.Address))
					{
						handle(data, from);
					}
				}
				catch (SocketException)
				{
					if (!running)
					{
						return;
					}
				}
				catch (ObjectDisposedException)
				{
					return;
				}
			}
		}

		/// <summary>
		/// A frame whose length field fits; other datagrams (the editor's two-byte nudges) are
		/// dropped.
		/// </summary>
		void ModbusUdp(byte[] data, IPEndPoint from)
		{
			if ((data.Length < 8) || (((data[4] << 8) | data[5]) != data.Length - 6))
			{
				return;
			}
			byte[] head = new byte[6];
			Array.Copy(data, head, 6);
			byte[] body = new byte[data.Length - 6];
			Array.Copy(data, 6, body, 0, body.Length);
			byte[] reply = Answer(head, body);
			modbusUdp.Send(reply, reply.Length, from);
		}

		void Finder(byte[] data, IPEndPoint from)
		{
			if ((data.Length < 4) || (((data[0] << 8) | data[1]) != ezUdpClient.FinderPort) || (((data[2] << 8) | data[3]) != data.Length - 4))
			{
				return;
			}
			byte[] reply = null;
			if (data.Length == 4)
			{
				reply = IAm();
			}
			else if ((data.Length >= 17) && SameId(data, 5))
			{
				switch (data[4])
				{
					case ezUdpClient.CmdNTConfig:
						reply = NTConfig(data, 17);
						break;
					case ezUdpClient.CmdHWConfig:
						if (data.Length >= 23)
						{
							mac = new byte[6];
							Array.Copy(data, 17, mac, 0, 6);
							log("MAC set");
							reply = IAm();
						}
						break;
					case ezUdpClient.CmdRestart:
						byte[] reset = BralaNex.Comm.SystemRegister.WriteCommand(1, 0x6601);
						controller.Handle(reset[0], new byte[] { reset[1], reset[2], reset[3], reset[4], reset[5] });
						byte[] text = Encoding.ASCII.GetBytes("Virtual DDC restarted");
						reply = ezUdpClient.Request(Join(new byte[] { ezUdpClient.CmdRestart }, text));
						break;
				}
			}
			if (reply != null)
			{
				finder.Send(reply, reply.Length, from);
			}
		}

		bool SameId(byte[] data, int offset)
		{
			for (int i = 0; i < uniqueId.Length; i++)
			{
				if (data[offset + i] != uniqueId[i])
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Name, mask, gateway and DHCP are kept; the stand-in stays on its address and port, so
		/// a configuration asking for another one is refused (no answer).
		/// </summary>
		byte[] NTConfig(byte[] data, int offset)
		{
			if (data.Length < offset + 19 + ezUdpClient.NameBytes)
			{
				return null;
			}
			byte[] ip = new byte[4];
			Array.Copy(data, offset, ip, 0, 4);
			int newPort = (data[offset + 12] << 8) | data[offset + 13];
			if (!new IPAddress(ip).Equals(address) || (newPort != port))
			{
				log("network configuration refused: the stand-in keeps " + address + ":" + port);
				return null;
			}
			mask = new byte[4];
			Array.Copy(data, offset + 4, mask, 0, 4);
			gateway = new byte[4];
			Array.Copy(data, offset + 8, gateway, 0, 4);
			dhcp = data[offset + 14] != 0;
			int n = 0;
			while ((n < ezUdpClient.NameBytes) && (data[offset + 15 + n] != 0))
			{
				n++;
			}
			name = Encoding.ASCII.GetString(data, offset + 15, n);
			log("network configuration: name " + name);
			return IAm();
		}

		/// <summary>
		/// The I-AM record (DDC32eFinder): ver, rev, uid, mac, ip, mask, gateway, port, expansion
		/// (virtual DDC), dhcp, and the name at payload offset 64.
		/// </summary>
		byte[] IAm()
		{
			byte[] p = new byte[ezUdpClient.IAM_Length];
			p[0] = 1;
			p[1] = 0;
			uniqueId.CopyTo(p, 2);
			mac.CopyTo(p, 14);
			address.GetAddressBytes().CopyTo(p, 20);
			mask.CopyTo(p, 24);
			gateway.CopyTo(p, 28);
			p[32] = (byte)(port >> 8);
			p[33] = (byte)(port & 255);
			int expansion = DDC32eFinder.cExpansion_Function_VirtualDDC;
			p[34] = (byte)(expansion >> 8);
			p[35] = (byte)(expansion & 255);
			p[36] = (byte)(dhcp ? 1 : 0);
			byte[] n = Encoding.ASCII.GetBytes(name);
			Array.Copy(n, 0, p, 64, Math.Min(n.Length, 63));
			return ezUdpClient.Request(p);
		}

		static byte[] Join(byte[] a, byte[] b)
		{
			byte[] r = new byte[a.Length + b.Length];
			a.CopyTo(r, 0);
			b.CopyTo(r, a.Length);
			return r;
		}
	}
}
