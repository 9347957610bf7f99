using System;
using System.Net;
using System.Net.Sockets;

namespace Fenvolia.Net.SNMP
{
	/// <summary>
	/// Sends one SNMP request over UDP and waits for the agent's matching response.
	/// </summary>
	public class SnmpSocket : IDisposable
	{
		/// <summary>The standard SNMP agent port.</summary>
		public const int DefaultPort = 161;

		private const int ReceiveTimeout = 3000;

		private static readonly Random RequestIds = new Random();

		private UdpClient client;
		private int port = DefaultPort;

		public SnmpSocket()
		{
			this.client = new UdpClient(AddressFamily.InterNetwork);
			this.client.Client.ReceiveTimeout = ReceiveTimeout;
		}

		/// <summary>
		/// UDP port of the agent; 161 unless set otherwise.
		/// </summary>
		public int Port
		{
			get { return this.port; }
			set { this.port = value; }
		}

		/// <summary>
		/// Sends the packet to the host, a name or an IPv4 address, with a fresh request id and
		/// returns the response that carries the same id. Answers with other ids are skipped.
		/// Throws SocketException when nothing answers within three seconds, and an exception
		/// naming the error status when the agent reports one (noSuchName for an unknown OID).
		/// </summary>
		public SnmpPacket SendTo(string host, SnmpPacket packet)
		{
			if (this.client == null)
				throw new ObjectDisposedException(GetType().Name);

			IPEndPoint agent = new IPEndPoint(Resolve(host), this.port);

			lock (RequestIds)
			{
				packet.RequestId = RequestIds.Next(1, int.MaxValue);
			}
			byte[] request = packet.Encode();
			this.client.Send(request, request.Length, agent);

			while (true)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] answer = this.client.Receive(ref from);

				SnmpPacket response;
				try
				{
					response = SnmpPacket.Decode(answer);
				}
				catch (FormatException)
				{
					continue;
				}

				if (response.RequestId != packet.RequestId || response.PacketType != SnmpPacketType.GetResponse)
					continue;

				if (response.ErrorStatus != 0)
					throw new Exception("SNMP agent " + host + " answered " + response.ErrorName + " for " + packet.OID + ".");

				return response;
			}
		}

		private static IPAddress Resolve(string host)
		{
			IPAddress address;
			if (IPAddress.TryParse(host, out address))
				return address;

			foreach (IPAddress candidate in Dns.GetHostAddresses(host))
			{
				if (candidate.AddressFamily == AddressFamily.InterNetwork)
					return candidate;
			}
			throw new Exception("No IPv4 address found for host " + host + ".");
		}

		public void Dispose()
		{
			if (this.client != null)
			{
				this.client.Close();
				this.client = null;
			}
		}
	}
}
