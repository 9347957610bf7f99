/*
 * Holds a recipient kind, To (1), Cc (2) or Bcc (3), or None (0), as a byte-based struct that
 * converts implicitly from and to byte and to text. Validation in the private constructor accepts
 * any byte from 0 to 7, not only the four named codes. Bitwise & and | return bytes, so converting
 * a result back re-runs that check. ToString names the three kinds directly and composes a
 * comma-separated list for 4 to 7 by masking with each constant.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct EmailRecipientType
	{
		public const byte None = 0;
		public const byte To = 1;
		public const byte Cc = 2;
		public const byte Bcc = 3;

		public const string NoneStringValue = "";
		public const string ToStringValue = "To";
		public const string CcStringValue = "Cc";
		public const string BccStringValue = "Bcc";

		private object value;

		private byte IntValue
		{
			get
			{
				// An unset field reads as None (0), so default(EmailRecipientType) is None.
				if (this.value == null) return None;
				return (byte)this.value;
			}
		}

		private EmailRecipientType(byte value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid EmailRecipientType value.");
		}

		private static bool ValueIsValid(byte value)
		{
			// Accepts 0 to 7, so 5 or 7 can be stored even though no constant names them.
			// Converting 8 or more throws.
			if (value == None || (value > None && value < 8)) return true;
			return false;
		}

		public static implicit operator byte(EmailRecipientType emailRecipientType)
		{
			return emailRecipientType.IntValue;
		}

		public static implicit operator EmailRecipientType(byte i)
		{
			return new EmailRecipientType(i);
		}

		public static implicit operator string(EmailRecipientType emailRecipientType)
		{
			return emailRecipientType.ToString();
		}

		public static bool operator ==(EmailRecipientType emailRecipientTypeA, EmailRecipientType emailRecipientTypeB)
		{
			return emailRecipientTypeA.IntValue == emailRecipientTypeB.IntValue;
		}

		public static bool operator ==(EmailRecipientType emailRecipientType, byte i)
		{
			return emailRecipientType.IntValue == i;
		}

		public static bool operator ==(byte i, EmailRecipientType emailRecipientType)
		{
			return i == emailRecipientType.IntValue;
		}

		public static bool operator !=(EmailRecipientType emailRecipientTypeA, EmailRecipientType emailRecipientTypeB)
		{
			return emailRecipientTypeA.IntValue != emailRecipientTypeB.IntValue;
		}

		public static bool operator !=(EmailRecipientType emailRecipientType, byte i)
		{
			return emailRecipientType.IntValue != i;
		}

		public static bool operator !=(byte i, EmailRecipientType emailRecipientType)
		{
			return i != emailRecipientType.IntValue;
		}

		public static byte operator &(EmailRecipientType emailRecipientTypeA, EmailRecipientType emailRecipientTypeB)
		{
			// C# promotes byte & byte to int, so the result is cast back to byte. It stays within
			// the operands' range because the operation only clears bits.
			return (byte)(emailRecipientTypeA.IntValue & emailRecipientTypeB.IntValue);
		}

		public static byte operator &(EmailRecipientType emailRecipientType, byte i)
		{
			return (byte)(emailRecipientType.IntValue & i);
		}

		public static byte operator &(byte i, EmailRecipientType emailRecipientType)
		{
			return (byte)(i & emailRecipientType.IntValue);
		}

		public static byte operator |(EmailRecipientType emailRecipientTypeA, EmailRecipientType emailRecipientTypeB)
		{
			// Also casts the promoted int back to byte. For example, To | Cc gives 3, which
			// converts back to Bcc.
			return (byte)(emailRecipientTypeA.IntValue | emailRecipientTypeB.IntValue);
		}

		public static byte operator |(EmailRecipientType emailRecipientType, byte i)
		{
			return (byte)(emailRecipientType.IntValue | i);
		}

		public static byte operator |(byte i, EmailRecipientType emailRecipientType)
		{
			return (byte)(i | emailRecipientType.IntValue);
		}

		public override bool Equals(object obj)
		{
			if (obj is EmailRecipientType) return this.IntValue == ((EmailRecipientType)obj).IntValue;
			// Only a boxed byte matches here. A boxed int with the same number is not a byte and
			// returns false.
			if (obj is byte) return this.IntValue == (byte)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Codes 0 to 3 hit the named cases. Only 4 to 7 reach the default branch.
			switch (this.IntValue)
			{
				case To:
					return ToStringValue;

				case Cc:
					return CcStringValue;

				case Bcc:
					return BccStringValue;

				case None:
					return NoneStringValue;

				default:
					// Each test masks with the constant, and Bcc is 3, so its test fires when bit
					// 1 or bit 2 is set. For example, 5 gives "To, Bcc", 6 gives "Cc, Bcc", and 4
					// appends nothing.
					StringBuilder descriptionBuilder = new StringBuilder();

					if ((this.IntValue & To) > 0)
					{
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(ToStringValue);
					} // if

					if ((this.IntValue & Cc) > 0)
					{
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(CcStringValue);
					} // if

					if ((this.IntValue & Bcc) > 0)
					{
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(BccStringValue);
					} // if

					return descriptionBuilder.ToString();
			} // switch
		}
	}
}
