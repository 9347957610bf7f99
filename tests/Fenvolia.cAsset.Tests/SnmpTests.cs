/*
 * Runs a one-shot SNMPv1 agent on a loopback UDP port in a background thread and points SnmpSocket
 * at it. The agent walks the request with a minimal BER reader and looks the requested OID up in a
 * table of prepared value encodings. It answers with a GetResponse that echoes the request id and
 * the community, or with a noSuchName error when the OID is not in the table. Each test builds its
 * own table and agent, so the tests share nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using Fenvolia.Net.SNMP;

namespace Fenvolia.cAsset.Tests
{
	/// <summary>
	/// When a host does not answer WMI, the asset scanner reads the MIB-II system group over SNMP.
	/// A small agent on a local UDP port plays the host.
	/// </summary>
	public class SnmpTests
	{
		private sealed class Agent : IDisposable
		{
			/// <summary>
			/// Port 0 lets the system choose a free port, which Port reads back after binding.
			/// </summary>
			private readonly UdpClient socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
			private readonly Thread thread;
			private readonly Dictionary<string, byte[]> values;
			/// <summary>
			/// Set by the agent thread from the request, so that the tests can check which
			/// community the socket sent.
			/// </summary>
			public string CommunitySeen;

			public Agent(Dictionary<string, byte[]> values)
			{
				this.values = values;
				this.thread = new Thread(this.Serve);
				this.thread.IsBackground = true;
				// Background, so an agent still waiting for a request never holds the test process
				// open; it serves one request and then ends.
				this.thread.Start();
			}

			public int Port
			{
				get { return ((IPEndPoint)this.socket.Client.LocalEndPoint).Port; }
			}

			private void Serve()
			{
				try
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] request = this.socket.Receive(ref from);

					// message: SEQUENCE { version, community, GetRequest { id, 0, 0, { { oid, NULL } } } }
					int p = 0;
					Enter(request, ref p);
					Skip(request, ref p);
					this.CommunitySeen = Encoding.ASCII.GetString(Read(request, ref p));
					Enter(request, ref p);
					byte[] id = Read(request, ref p);
					Skip(request, ref p);
					Skip(request, ref p);
					Enter(request, ref p);
					Enter(request, ref p);
					byte[] oid = Read(request, ref p);

					// BitConverter writes upper-case hex pairs joined by hyphens, which is the
					// form of the SysName and SysUpTime keys.
					string key = BitConverter.ToString(oid);
					byte[] value;
					int error = 0;
					if (!this.values.TryGetValue(key, out value))
					{
						value = new byte[] { 0x05, 0x00 };
						// 2 is noSuchName in the SNMPv1 error-status, and the error-index of 1
						// below points at the only binding; a NULL takes the missing value's
						// place.
						error = 2;
					}

					byte[] binding = Tlv(0x30, Cat(Tlv(0x06, oid), value));
					// 0xA2 is the GetResponse PDU, and the request id goes back unchanged so that
					// the answer pairs with its request.
					byte[] pdu = Tlv(0xA2, Cat(Tlv(0x02, id), Tlv(0x02, new byte[] { (byte)error }), Tlv(0x02, new byte[] { (byte)(error == 0 ? 0 : 1) }), Tlv(0x30, binding)));
					// Version 0 is SNMPv1, and the community is sent back as it was received.
					byte[] answer = Tlv(0x30, Cat(Tlv(0x02, new byte[] { 0 }), Tlv(0x04, Encoding.ASCII.GetBytes(this.CommunitySeen)), pdu));
					this.socket.Send(answer, answer.Length, from);
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}

			/// <summary>
			/// Enter steps over a tag and its length into the contents, Skip jumps over a whole
			/// element, and Read returns an element's contents. Every length is read as one byte,
			/// the BER short form, so each element must be shorter than 128 bytes.
			/// </summary>
			private static void Enter(byte[] b, ref int p) { p += 2; }
			private static void Skip(byte[] b, ref int p) { p += 2 + b[p + 1]; }
			private static byte[] Read(byte[] b, ref int p)
			{
				byte[] content = new byte[b[p + 1]];
				Array.Copy(b, p + 2, content, 0, content.Length);
				p += 2 + content.Length;
				return content;
			}

			public void Dispose()
			{
				this.socket.Close();
			}
		}

		private static byte[] Tlv(byte tag, byte[] content)
		{
			// The length is written as one byte, so content must stay under 128 bytes to remain
			// valid BER.
			return Cat(new byte[] { tag, (byte)content.Length }, content);
		}

		private static byte[] Cat(params byte[][] parts)
		{
			MemoryStream s = new MemoryStream();
			foreach (byte[] part in parts) s.Write(part, 0, part.Length);
			return s.ToArray();
		}

		// 1.3.6.1.2.1.1.5.0 (sysName) and 1.3.6.1.2.1.1.3.0 (sysUpTime) as BER contents.
		private const string SysName = "2B-06-01-02-01-01-05-00";
		private const string SysUpTime = "2B-06-01-02-01-01-03-00";

		[Fact]
		public void AHostThatAnswersSnmpGivesItsSystemName()
		{
			Dictionary<string, byte[]> mib = new Dictionary<string, byte[]>();
			mib[SysName] = Tlv(0x04, Encoding.ASCII.GetBytes("printer-3"));
			using (Agent agent = new Agent(mib))
			using (SnmpSocket socket = new SnmpSocket())
			{
				socket.Port = agent.Port;
				SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.5.0", Label = "Name" };
				SnmpPacket request = new SnmpPacket();
				request.PacketType = query.RequestType;
				request.CommunityString = "private-ro";
				request.OID = query.Oid;

				SnmpPacket answer = socket.SendTo("127.0.0.1", request);

				Assert.Equal("printer-3", Convert.ToString(answer.Value));
				Assert.Equal("1.3.6.1.2.1.1.5.0", answer.OID);
				Assert.Equal("private-ro", agent.CommunitySeen);
			}
		}

		[Fact]
		public void UpTimeTicksAreReadAsATimeSpan()
		{
			Dictionary<string, byte[]> mib = new Dictionary<string, byte[]>();
			// 8640000 hundredths of a second: one day.
			mib[SysUpTime] = Tlv(0x43, new byte[] { 0x00, 0x83, 0xD6, 0x00 });
			using (Agent agent = new Agent(mib))
			using (SnmpSocket socket = new SnmpSocket())
			{
				socket.Port = agent.Port;
				SnmpPacket request = new SnmpPacket();
				request.OID = "1.3.6.1.2.1.1.3.0";

				Assert.Equal(TimeSpan.FromDays(1), socket.SendTo("127.0.0.1", request).Value);
			}
		}

		[Fact]
		public void AnUnknownObjectIsReportedAsNoSuchName()
		{
			using (Agent agent = new Agent(new Dictionary<string, byte[]>()))
			using (SnmpSocket socket = new SnmpSocket())
			{
				socket.Port = agent.Port;
				SnmpPacket request = new SnmpPacket();
				request.OID = "1.3.6.1.2.1.1.5.0";

				Exception ex = Assert.ThrowsAny<Exception>(() => socket.SendTo("127.0.0.1", request));
				Assert.Contains("noSuchName", ex.Message);
			}
		}
	}
}
