/*
 * Wraps an int as a set of change-type bits (Standard 1, Normal 2, Emergency 4) that converts
 * implicitly to and from int and string. Every value enters through the implicit int conversion.
 * That conversion runs the private constructor and its range check, so an out-of-range int throws
 * ArgumentOutOfRangeException at the point of assignment. The value is kept boxed in an object
 * field; a default instance leaves it null, and IntValue then reads it as None. Comparison and
 * bitwise operators work on IntValue and return plain bools or ints, and ToString turns single
 * bits or combinations into readable names.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct ChangeType
	{
	    public const int None				= 0;
	    public const int Standard			= 1 << 0;
	    public const int Normal				= 1 << 1;
	    public const int Emergency			= 1 << 2;
	    /// <summary>
	    /// The names the custom change type lists also use for the three kinds above.
	    /// </summary>
	    public const int Supplier			= Standard;
	    /// <summary>
	    /// Each alias has the same value as one of the three kinds, so ToString reports the kind's
	    /// name: Asset (4) prints "Emergency", and Supplier (1) prints "Standard".
	    /// </summary>
	    public const int Product			= Normal;
	    public const int VendorItems		= Emergency;
	    public const int EmailNotification	= Standard;
	    public const int Incident			= Normal;
	    public const int Asset				= Emergency;
	    public const string NoneStringValue				= "";
	    public const string StandardStringValue			= "Standard";
	    public const string NormalStringValue			= "Normal";
	    public const string EmergencyStringValue		= "Emergency";

		/// <summary>
		/// Null only in a default instance; IntValue turns that into None (0), so
		/// default(ChangeType) == ChangeType.None holds.
		/// </summary>
		private object value;
		private int IntValue
		{
			get
			{
				if(value == null) { return None; }
				else { return (int)value; }
			}
		}
		/// <summary>
		/// Private, so outside code gets a value only through the implicit int conversion; the
		/// check runs before the field is set, so a rejected number throws instead of producing an
		/// instance.
		/// </summary>
		private ChangeType(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ChangeType value.");
			}
		}
		private static bool ValueIsValid(int value)
		{
			if(value == None) { return true; }
			// The three bits sit in bits 0 to 2 without gaps, so every int from 1 to 7 is some
			// combination of them; 8 or any negative int fails.
			if(value > 0 && value <= (Standard | Normal | Emergency)) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ChangeType changeType)
		{
			return changeType.IntValue;
		}
		public static implicit operator ChangeType(int i)
		{
			return new ChangeType(i);
		}
		public static implicit operator string(ChangeType changeType)
		{
			return changeType.ToString();
		}

		#endregion
		#region Comparison Operators

		public static bool operator ==(ChangeType changeTypeA, ChangeType changeTypeB) { return (changeTypeA.IntValue == changeTypeB.IntValue); }
		public static bool operator ==(ChangeType changeType, int i) { return (changeType.IntValue == i); }
		public static bool operator ==(int i, ChangeType changeType) { return (i == changeType.IntValue); }
		public static bool operator !=(ChangeType changeTypeA, ChangeType changeTypeB) { return (changeTypeA.IntValue != changeTypeB.IntValue); }
		public static bool operator !=(ChangeType changeType, int i) { return (changeType.IntValue != i); }
		public static bool operator !=(int i, ChangeType changeType) { return (i != changeType.IntValue); }

		#endregion
		#region Bitwise Operators

		/// <summary>
		/// Bitwise results are plain ints. Assigning one back to ChangeType runs the range check
		/// again; for example, Standard | Emergency gives 5, which passes.
		/// </summary>
		public static int operator &(ChangeType changeTypeA, ChangeType changeTypeB) { return changeTypeA.IntValue & changeTypeB.IntValue; }
		public static int operator &(ChangeType changeType, int i) { return (changeType.IntValue & i); }
		public static int operator &(int i, ChangeType changeType) { return (i & changeType.IntValue); }
		public static int operator |(ChangeType changeTypeA, ChangeType changeTypeB) { return changeTypeA.IntValue | changeTypeB.IntValue; }
		public static int operator |(ChangeType changeType, int i) { return (changeType.IntValue | i); }
		public static int operator |(int i, ChangeType changeType) { return (i | changeType.IntValue); }

		#endregion

		#region Standard Method Overrides

		public override bool Equals(object obj)
		{
			if(obj is ChangeType)
			{
				// Accepts another ChangeType or a boxed int. Any other type, including a boxed
				// long of the same number, returns false.
				return (this.IntValue == ((ChangeType)obj).IntValue);
			}
			else if(obj is int)
			{
				return (this.IntValue == (int)obj);
			}
			else
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override string ToString()
		{
			// Exact single bits and None hit the named cases; any other valid value is a
			// combination and falls to default.
			switch(IntValue)
			{
				case Standard: { return StandardStringValue; }
				case Normal: { return NormalStringValue; }
				case Emergency: { return EmergencyStringValue; }
				case None: { return NoneStringValue; }
				default:
				{
					// Names are appended in bit order with ", " between them. For example, 6
					// (Normal | Emergency) yields "Normal, Emergency" and 7 yields all three
					// names.
					StringBuilder stringBuilder = new StringBuilder();
					if((IntValue & Standard) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(StandardStringValue);
					}
					if((IntValue & Normal) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(NormalStringValue);
					}
					if((IntValue & Emergency) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(EmergencyStringValue);
					}
					return stringBuilder.ToString();
				}
			}
		}

		#endregion
	}
}
