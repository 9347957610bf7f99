/*
 * Represents the mail retrieval protocol, POP3 (0) or IMAP4 (1), or Null (-1), as a struct with
 * implicit conversions to and from int and to its display name. An int becomes this type only
 * through the private constructor, which throws for any other number. Equality and ToString work
 * on the integer code read through IntValue, where an unset field counts as Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct EmailAccessProtocol
	{
		public const int Null = -1;
		public const int POP3 = 0;
		public const int IMAP4 = 1;

		public const string NullStringValue = "";
		public const string POP3StringValue = "POP3";
		public const string IMAP4StringValue = "IMAP4";

		/// <summary>
		/// Boxed protocol code. It is null in a default struct, which therefore reads as Null
		/// rather than POP3 (0).
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Accepts only -1, 0 and 1. Converting 2 throws ArgumentOutOfRangeException.
		/// </summary>
		private EmailAccessProtocol(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid EmailAccessProtocol value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == POP3) return true;
			if (value == IMAP4) return true;
			return false;
		}

		public static implicit operator int(EmailAccessProtocol emailAccessProtocol)
		{
			return emailAccessProtocol.IntValue;
		}

		/// <summary>
		/// Runs validation on every assignment from int, so a stored code such as 1 yields IMAP4.
		/// </summary>
		public static implicit operator EmailAccessProtocol(int i)
		{
			return new EmailAccessProtocol(i);
		}

		public static implicit operator string(EmailAccessProtocol emailAccessProtocol)
		{
			return emailAccessProtocol.ToString();
		}

		public static bool operator ==(EmailAccessProtocol emailAccessProtocolA, EmailAccessProtocol emailAccessProtocolB)
		{
			return emailAccessProtocolA.IntValue == emailAccessProtocolB.IntValue;
		}

		public static bool operator ==(EmailAccessProtocol emailAccessProtocol, int i)
		{
			return emailAccessProtocol.IntValue == i;
		}

		public static bool operator ==(int i, EmailAccessProtocol emailAccessProtocol)
		{
			return i == emailAccessProtocol.IntValue;
		}

		public static bool operator !=(EmailAccessProtocol emailAccessProtocolA, EmailAccessProtocol emailAccessProtocolB)
		{
			return emailAccessProtocolA.IntValue != emailAccessProtocolB.IntValue;
		}

		public static bool operator !=(EmailAccessProtocol emailAccessProtocol, int i)
		{
			return emailAccessProtocol.IntValue != i;
		}

		public static bool operator !=(int i, EmailAccessProtocol emailAccessProtocol)
		{
			return i != emailAccessProtocol.IntValue;
		}

		public override bool Equals(object obj)
		{
			// Matches another EmailAccessProtocol or a boxed int with the same code. Every other
			// argument returns false.
			if (obj is EmailAccessProtocol) return this.IntValue == ((EmailAccessProtocol)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// POP3 and IMAP4 return their names. Null and an unset struct return NullStringValue.
			switch (this.IntValue)
			{
				case POP3:
					return POP3StringValue;
					
				case IMAP4:
					return IMAP4StringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
