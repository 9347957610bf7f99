using System;

namespace Fenvolia.Net.SNMP
{
	/// <summary>
	/// The SNMP version 1 protocol data unit types, valued by their BER context tags.
	/// </summary>
	public enum SnmpPacketType : byte
	{
		/// <summary>Reads the value of one object.</summary>
		GetRequest = 0xA0,

		/// <summary>Reads the value of the object that follows the one named.</summary>
		GetNextRequest = 0xA1,

		/// <summary>The agent's answer to a request.</summary>
		GetResponse = 0xA2,

		/// <summary>Writes the value of one object.</summary>
		SetRequest = 0xA3
	}
}
