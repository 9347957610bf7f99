/*
 * Builds and parses SNMP version 1 messages that carry exactly one variable binding. Encode nests
 * TLVs from the inside out (binding, bindings list, PDU, then the message with version 0 and the
 * community), because each wrapper needs its content's length first. Decode walks the same nesting
 * with Reader, where each Reader is bounded by its container, and maps the value's tag to a .NET
 * type. SnmpSocket sets RequestId just before Encode and matches responses by the RequestId that
 * Decode reads back.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Fenvolia.Net.SNMP
{
	/// <summary>
	/// One SNMP version 1 message with a single variable binding, and its BER encoding:
	/// SEQUENCE { version, community, PDU { request-id, error-status, error-index,
	/// SEQUENCE { SEQUENCE { OID, value } } } }.
	/// </summary>
	public class SnmpPacket
	{
		/// <summary>
		/// Universal BER tags; 0x40 and above are the SNMP application types, and DecodeValue maps
		/// each one to a .NET type.
		/// </summary>
		private const byte TagInteger = 0x02;
		private const byte TagOctetString = 0x04;
		private const byte TagNull = 0x05;
		private const byte TagObjectIdentifier = 0x06;
		private const byte TagSequence = 0x30;
		private const byte TagIpAddress = 0x40;
		private const byte TagCounter32 = 0x41;
		private const byte TagGauge32 = 0x42;
		private const byte TagTimeTicks = 0x43;
		private const byte TagOpaque = 0x44;
		private const byte TagCounter64 = 0x46;

		/// <summary>
		/// Indexed by the error-status number, so status 2 names noSuchName.
		/// </summary>
		private static readonly string[] ErrorNames = new string[] { "noError", "tooBig", "noSuchName", "badValue", "readOnly", "genErr" };

		private SnmpPacketType packetType = SnmpPacketType.GetRequest;
		/// <summary>
		/// Encode sends a null community as an empty OCTET STRING.
		/// </summary>
		private string communityString = "public";
		private string oid = string.Empty;
		private object value;
		/// <summary>
		/// On an outgoing packet errorStatus and errorIndex keep their default 0, since only Decode
		/// writes them.
		/// </summary>
		private int requestId;
		private int errorStatus;
		private int errorIndex;

		public SnmpPacketType PacketType
		{
			get { return this.packetType; }
			set { this.packetType = value; }
		}

		public string CommunityString
		{
			get { return this.communityString; }
			set { this.communityString = value; }
		}

		/// <summary>
		/// Dotted object identifier of the single variable binding.
		/// </summary>
		public string OID
		{
			get { return this.oid; }
			set { this.oid = value; }
		}

		/// <summary>
		/// The bound value: null in a request; in a response a string for OCTET STRING, an int for
		/// INTEGER, a uint for Counter32 and Gauge32, a ulong for Counter64, a TimeSpan for
		/// TimeTicks, a dotted string for an OID or an IpAddress, and a byte array for Opaque.
		/// </summary>
		public object Value
		{
			get { return this.value; }
			set { this.value = value; }
		}

		internal int RequestId
		{
			get { return this.requestId; }
			set { this.requestId = value; }
		}

		internal int ErrorStatus
		{
			get { return this.errorStatus; }
		}

		/// <summary>
		/// The name of the agent's error status, such as noSuchName, or its number when unnamed.
		/// </summary>
		internal string ErrorName
		{
			// Statuses outside 0..5 fall back to the number, so 7 gives "7" and -1 gives "-1".
			get { return (this.errorStatus >= 0 && this.errorStatus < ErrorNames.Length) ? ErrorNames[this.errorStatus] : this.errorStatus.ToString(); }
		}

		#region Encoding

		/// <summary>
		/// Encodes the message. A null Value is sent as NULL, which is what a GetRequest carries.
		/// </summary>
		internal byte[] Encode()
		{
			byte[] binding = Tlv(TagSequence, Concat(EncodeOid(this.oid), EncodeValue(this.value)));
			// The enum's byte value is the PDU's context tag, so GetRequest is written as tag
			// 0xA0.
			byte[] pdu = Tlv((byte)this.packetType, Concat(
				EncodeInteger(this.requestId),
				EncodeInteger(this.errorStatus),
				EncodeInteger(this.errorIndex),
				Tlv(TagSequence, binding)));
			// Version 0 marks SNMP version 1. Encoding.ASCII turns characters outside ASCII into
			// '?'.
			return Tlv(TagSequence, Concat(
				EncodeInteger(0),
				Tlv(TagOctetString, Encoding.ASCII.GetBytes(this.communityString == null ? string.Empty : this.communityString)),
				pdu));
		}

		private static byte[] EncodeValue(object value)
		{
			// Only null, int, string and byte[] can be encoded; a uint or TimeSpan read from a
			// response cannot be sent back and throws.
			if (value == null) return new byte[] { TagNull, 0x00 };
			if (value is int) return EncodeInteger((int)value);
			if (value is string) return Tlv(TagOctetString, Encoding.UTF8.GetBytes((string)value));
			if (value is byte[]) return Tlv(TagOctetString, (byte[])value);
			throw new ArgumentException("SNMP values of type " + value.GetType().Name + " cannot be sent.");
		}

		private static byte[] EncodeInteger(int value)
		{
			// Two's complement, big-endian, without redundant leading 0x00 or 0xFF bytes.
			byte[] bytes = BitConverter.GetBytes(value);
			Array.Reverse(bytes);
			int start = 0;
			// Drops a leading byte while it only repeats the sign of the next byte, and keeps at
			// least one byte: 127 gives 7F, 128 gives 00 80 (the 00 keeps it positive) and -1
			// gives FF.
			while (start < bytes.Length - 1
				&& ((bytes[start] == 0x00 && (bytes[start + 1] & 0x80) == 0)
				|| (bytes[start] == 0xFF && (bytes[start + 1] & 0x80) != 0)))
				start++;
			byte[] content = new byte[bytes.Length - start];
			Array.Copy(bytes, start, content, 0, content.Length);
			return Tlv(TagInteger, content);
		}

		private static byte[] EncodeOid(string oid)
		{
			// Whitespace and leading dots are stripped, so ".1.3.6" becomes 1, 3, 6. An empty or
			// null OID yields one empty part and throws, and "1..3" fails TryParse.
			string[] parts = (oid == null ? string.Empty : oid.Trim().TrimStart('.')).Split('.');
			if (parts.Length < 2)
				throw new ArgumentException("The object identifier '" + oid + "' needs at least two parts.");

			uint[] arcs = new uint[parts.Length];
			for (int i = 0; i < parts.Length; i++)
			{
				if (!uint.TryParse(parts[i], out arcs[i]))
					throw new ArgumentException("The object identifier '" + oid + "' is not dotted numbers.");
			}

			MemoryStream content = new MemoryStream();
			// The first two arcs share one byte.
			WriteBase128(content, arcs[0] * 40 + arcs[1]);
			for (int i = 2; i < arcs.Length; i++)
				WriteBase128(content, arcs[i]);
			return Tlv(TagObjectIdentifier, content.ToArray());
		}

		/// <summary>
		/// Example: 840 = 6*128 + 72 is written as 0x86 0x48. The do-while writes a single 0x00 for
		/// zero, and five buffer bytes hold 35 bits, enough for any uint.
		/// </summary>
		private static void WriteBase128(MemoryStream stream, uint arc)
		{
			// Seven bits per byte, most significant first; every byte but the last has bit 8 set.
			byte[] buffer = new byte[5];
			int count = 0;
			do
			{
				buffer[count++] = (byte)(arc & 0x7F);
				arc >>= 7;
			} while (arc != 0);
			for (int i = count - 1; i >= 0; i--)
				stream.WriteByte((byte)(buffer[i] | (i > 0 ? 0x80 : 0x00)));
		}

		private static byte[] Tlv(byte tag, byte[] content)
		{
			MemoryStream stream = new MemoryStream();
			stream.WriteByte(tag);
			// Lengths under 128 take one byte. Longer ones use the long form: 300 (0x12C) reverses
			// to 00 00 01 2C, two leading zeros are skipped, and 82 01 2C is written.
			if (content.Length < 0x80)
			{
				stream.WriteByte((byte)content.Length);
			}
			else
			{
				// Long form: 0x80 plus the count of length bytes, then the length big-endian.
				byte[] length = BitConverter.GetBytes(content.Length);
				Array.Reverse(length);
				int start = 0;
				while (start < length.Length - 1 && length[start] == 0) start++;
				stream.WriteByte((byte)(0x80 | (length.Length - start)));
				stream.Write(length, start, length.Length - start);
			}
			stream.Write(content, 0, content.Length);
			return stream.ToArray();
		}

		/// <summary>
		/// Parts are joined in argument order, which keeps the field order Encode passes.
		/// </summary>
		private static byte[] Concat(params byte[][] parts)
		{
			MemoryStream stream = new MemoryStream();
			foreach (byte[] part in parts)
				stream.Write(part, 0, part.Length);
			return stream.ToArray();
		}

		#endregion

		#region Decoding

		/// <summary>
		/// Reads one message. Throws FormatException when the bytes are not an SNMP version 1
		/// message with at least one variable binding.
		/// </summary>
		internal static SnmpPacket Decode(byte[] data)
		{
			try
			{
				int position = 0;
				// Only the outer SEQUENCE is read; any bytes after it are ignored.
				Reader message = Reader.Open(data, ref position, TagSequence);

				SnmpPacket packet = new SnmpPacket();
				// The version is read only to move past it.
				message.ReadInteger();
				packet.communityString = Encoding.ASCII.GetString(message.Read(TagOctetString));

				byte pduTag;
				Reader pdu = message.OpenAny(out pduTag);
				// Only the four tags of SnmpPacketType are accepted, so a trap PDU (0xA4) throws
				// FormatException.
				if (pduTag < 0xA0 || pduTag > 0xA3)
					throw new FormatException("Unknown SNMP PDU type 0x" + pduTag.ToString("X2") + ".");
				packet.packetType = (SnmpPacketType)pduTag;
				packet.requestId = (int)pdu.ReadInteger();
				packet.errorStatus = (int)pdu.ReadInteger();
				packet.errorIndex = (int)pdu.ReadInteger();

				Reader bindings = pdu.Open(TagSequence);
				// Only the first binding is read; any later bindings are left unread.
				Reader binding = bindings.Open(TagSequence);
				packet.oid = DecodeOid(binding.Read(TagObjectIdentifier));

				byte valueTag;
				byte[] content = binding.ReadAny(out valueTag);
				packet.value = DecodeValue(valueTag, content);
				return packet;
			}
			catch (IndexOutOfRangeException ex)
			{
				throw new FormatException("The SNMP message is truncated.", ex);
			}
		}

		private static object DecodeValue(byte tag, byte[] content)
		{
			switch (tag)
			{
				case TagInteger:
					// The long from DecodeSigned is cast to int, so the value bound for INTEGER is
					// an int.
					return (int)DecodeSigned(content);
				case TagOctetString:
					return Encoding.UTF8.GetString(content);
				case TagNull:
					return null;
				case TagObjectIdentifier:
					return DecodeOid(content);
				case TagIpAddress:
					return string.Join(".", Array.ConvertAll(content, delegate(byte b) { return b.ToString(); }));
				case TagCounter32:
				case TagGauge32:
					return (uint)DecodeUnsigned(content);
				case TagTimeTicks:
					// Hundredths of a second since the agent started.
					return TimeSpan.FromMilliseconds(DecodeUnsigned(content) * 10.0);
				case TagCounter64:
					return DecodeUnsigned(content);
				default:
					// Opaque and any other tag come back as the raw content bytes.
					return content;
			}
		}

		private static long DecodeSigned(byte[] content)
		{
			// The accumulator starts at -1 when the top bit is set, so each shift extends the
			// sign: FF gives -1, while 00 80 gives 128. Empty content gives 0.
			long result = (content.Length > 0 && (content[0] & 0x80) != 0) ? -1 : 0;
			foreach (byte b in content)
				result = (result << 8) | b;
			return result;
		}

		private static ulong DecodeUnsigned(byte[] content)
		{
			ulong result = 0;
			foreach (byte b in content)
				result = (result << 8) | b;
			return result;
		}

		private static string DecodeOid(byte[] content)
		{
			if (content.Length == 0) return string.Empty;
			ArrayList arcs = new ArrayList();
			ulong arc = 0;
			bool first = true;
			foreach (byte b in content)
			{
				// Seven bits are collected per byte until a byte without bit 8 ends the arc: 0x86
				// 0x48 gives 840.
				arc = (arc << 7) | (uint)(b & 0x7F);
				if ((b & 0x80) != 0) continue;
				if (first)
				{
					// The first arc packs 40*X+Y: 43 gives 1.3, and any value from 80 up gives 2
					// with the rest as the second arc.
					ulong top = arc < 80 ? arc / 40 : 2;
					arcs.Add(top.ToString());
					arcs.Add((arc - top * 40).ToString());
					first = false;
				}
				else
				{
					arcs.Add(arc.ToString());
				}
				arc = 0;
			}
			return string.Join(".", (string[])arcs.ToArray(typeof(string)));
		}

		/// <summary>
		/// Walks the content of one constructed BER value.
		/// </summary>
		private sealed class Reader
		{
			/// <summary>
			/// The end offset bounds what Read and Peek may consume within this container.
			/// </summary>
			private readonly byte[] data;
			private int position;
			private readonly int end;

			private Reader(byte[] data, int start, int end)
			{
				this.data = data;
				this.position = start;
				this.end = end;
			}

			/// <summary>
			/// Reads the header, makes a child Reader over just the content, and moves the caller's
			/// position past the whole value, so the next sibling is read from there.
			/// </summary>
			internal static Reader Open(byte[] data, ref int position, byte tag)
			{
				int length = ReadHeader(data, ref position, tag);
				Reader reader = new Reader(data, position, position + length);
				position += length;
				return reader;
			}

			internal Reader Open(byte tag)
			{
				// Passing this reader's own position by ref advances it past the opened value.
				return Open(this.data, ref this.position, tag);
			}

			internal Reader OpenAny(out byte tag)
			{
				// Takes whatever tag comes next; Decode uses this for the PDU, whose tag varies by
				// type.
				tag = this.Peek();
				return Open(this.data, ref this.position, tag);
			}

			internal byte[] Read(byte tag)
			{
				int length = ReadHeader(this.data, ref this.position, tag);
				// A value may not extend past its enclosing container even if the array has more
				// bytes.
				if (this.position + length > this.end)
					throw new FormatException("A BER value runs past its container.");
				byte[] content = new byte[length];
				Array.Copy(this.data, this.position, content, 0, length);
				this.position += length;
				return content;
			}

			internal byte[] ReadAny(out byte tag)
			{
				// Used for the bound value, whose tag is only known by reading it.
				tag = this.Peek();
				return this.Read(tag);
			}

			internal long ReadInteger()
			{
				return DecodeSigned(this.Read(TagInteger));
			}

			private byte Peek()
			{
				// Guards the direct array read below once the container's content is used up.
				if (this.position >= this.end)
					throw new FormatException("The SNMP message ends early.");
				return this.data[this.position];
			}

			private static int ReadHeader(byte[] data, ref int position, byte tag)
			{
				if (data[position] != tag)
					throw new FormatException("Expected BER tag 0x" + tag.ToString("X2") + " but found 0x" + data[position].ToString("X2") + ".");
				position++;
				// The short form is one byte. With bit 8 set, the low seven bits count the length
				// bytes that follow: 0x82 01 2C gives 300.
				int length = data[position++];
				if ((length & 0x80) != 0)
				{
					int count = length & 0x7F;
					// Zero count would be the indefinite form, and more than four bytes would not
					// fit an int.
					if (count == 0 || count > 4)
						throw new FormatException("Unsupported BER length.");
					length = 0;
					for (int i = 0; i < count; i++)
						length = (length << 8) | data[position++];
				}
				// Four length bytes with the top bit set shift into a negative int, which this
				// rejects.
				if (length < 0 || position + length > data.Length)
					throw new FormatException("The SNMP message is truncated.");
				return length;
			}
		}

		#endregion
	}
}
