/*
 * Represents a correspondence direction as one of four fixed int codes wrapped in a struct: Null
 * (-1), Sent, Received and Reply. Values convert implicitly to and from int and to string. Only
 * those four codes pass the constructor check, and unlike the bit-mask structs in this namespace
 * there are no bitwise operators, so codes cannot be combined.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CorrespondenceType
	{
	
		/// <summary>
		/// Null is -1 so that 0 can stand for Sent. As a result, a default instance reads as Null,
		/// not Sent.
		/// </summary>
		public const int Null = -1;
		public const int Sent = 0;
		public const int Received = 1;
		public const int Reply = 2;
		/// <summary>
		/// The name the correspondence service also uses for sent (outbound) correspondence.
		/// </summary>
		public const int Outbound = Sent;
		/// <summary>
		/// The name the e-mail processing agent uses for received (inbound) e-mail.
		/// </summary>
		public const int InboundEmail = Received;
		public const string NullStringValue = "";
		public const string SentStringValue = "Sent";
		public const string ReceivedStringValue = "Received";
		public const string ReplyStringValue = "Reply";
		

		/// <summary>
		/// Holds a boxed code, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance has no boxed value and therefore reports Null (-1).
				if(value == null) return Null;
				return (int) value;
			}
		}

		private CorrespondenceType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CorrespondenceType value.");
			}
		}

		/// <summary>
		/// Accepts exactly -1, 0, 1 and 2. Any other int, such as 3, makes the constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value){
		    if(value == Null) { return true; }
		if(value == Sent) { return true; }
		if(value == Received) { return true; }
		if(value == Reply) { return true; }
		    return false;
		}

		public static implicit operator int(CorrespondenceType correspondenceType)
		{
			return correspondenceType.IntValue;
		}

		/// <summary>
		/// Outbound and InboundEmail convert to the same codes as Sent and Received. They therefore
		/// compare equal to those values and print "Sent" and "Received".
		/// </summary>
		public static implicit operator CorrespondenceType(int i)
		{
			return new CorrespondenceType(i);
		}

		public static implicit operator string(CorrespondenceType correspondenceType)
		{
			return correspondenceType.ToString();
		}

		public static bool operator ==(CorrespondenceType correspondenceTypeA, CorrespondenceType correspondenceTypeB)
		{
			return correspondenceTypeA.IntValue == correspondenceTypeB.IntValue;
		}

		public static bool operator ==(CorrespondenceType correspondenceType, int i)
		{
			return correspondenceType.IntValue == i;
		}

		public static bool operator ==(int i, CorrespondenceType correspondenceType)
		{
			return i == correspondenceType.IntValue;
		}

		public static bool operator !=(CorrespondenceType correspondenceTypeA, CorrespondenceType correspondenceTypeB)
		{
			return correspondenceTypeA.IntValue != correspondenceTypeB.IntValue;
		}

		public static bool operator !=(CorrespondenceType correspondenceType, int i)
		{
			return correspondenceType.IntValue != i;
		}

		public static bool operator !=(int i, CorrespondenceType correspondenceType)
		{
			return i != correspondenceType.IntValue;
		}

		/// <summary>
		/// Compares codes against another instance or a boxed int. Null and any other type give
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CorrespondenceType) {
				return IntValue == ((CorrespondenceType)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Null has no case and falls through to the empty string. Because the constructor
			// rejects every other code, only Null or a default instance reaches that fallthrough.
			switch (IntValue)
			{
				case Sent: return SentStringValue;
				case Received: return ReceivedStringValue;
				case Reply: return ReplyStringValue;
			}
			return NullStringValue;		
		}
	}
}
