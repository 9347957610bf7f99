/*
 * Represents how customer work history is posted as one int code wrapped in a struct: Null (-1),
 * Disabled, Automatically or WithReview. An int enters through a validated implicit conversion and
 * is read through IntValue, where a default instance counts as Null. The operators compare by
 * code, and ToString maps each code to its display string.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CustomerWorkHistoryPostMethod
	{
	
		/// <summary>
		/// Null is -1 so that 0 can mean Disabled. A default instance therefore reads as Null, not
		/// Disabled, and renders as an empty string rather than "Disabled".
		/// </summary>
		public const int Null = -1;
		public const int Disabled = 0;
		public const int Automatically = 1;
		public const int WithReview = 2;
		public const string NullStringValue = "";
		public const string DisabledStringValue = "Disabled";
		public const string AutomaticallyStringValue = "Automatically";
		public const string WithReviewStringValue = "With Review";
		

		/// <summary>
		/// Holds a boxed code, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance with no boxed value reports Null (-1).
				if(value == null) return Null;
				return (int) value;
			}
		}

		private CustomerWorkHistoryPostMethod(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomerWorkHistoryPostMethod value.");
			}
		}

		/// <summary>
		/// Accepts exactly -1, 0, 1 and 2. Any other value makes the constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value){
		    if(value == Null) { return true; }
		if(value == Disabled) { return true; }
		if(value == Automatically) { return true; }
		if(value == WithReview) { return true; }
		    return false;
		}

		public static implicit operator int(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod)
		{
			return customerWorkHistoryPostMethod.IntValue;
		}

		/// <summary>
		/// Conversion validates, so assigning an unlisted int such as 5 throws here.
		/// </summary>
		public static implicit operator CustomerWorkHistoryPostMethod(int i)
		{
			return new CustomerWorkHistoryPostMethod(i);
		}

		public static implicit operator string(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod)
		{
			return customerWorkHistoryPostMethod.ToString();
		}

		/// <summary>
		/// Equality compares codes only, so a default instance equals an instance created from
		/// Null.
		/// </summary>
		public static bool operator ==(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethodA, CustomerWorkHistoryPostMethod customerWorkHistoryPostMethodB)
		{
			return customerWorkHistoryPostMethodA.IntValue == customerWorkHistoryPostMethodB.IntValue;
		}

		public static bool operator ==(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod, int i)
		{
			return customerWorkHistoryPostMethod.IntValue == i;
		}

		public static bool operator ==(int i, CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod)
		{
			return i == customerWorkHistoryPostMethod.IntValue;
		}

		public static bool operator !=(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethodA, CustomerWorkHistoryPostMethod customerWorkHistoryPostMethodB)
		{
			return customerWorkHistoryPostMethodA.IntValue != customerWorkHistoryPostMethodB.IntValue;
		}

		public static bool operator !=(CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod, int i)
		{
			return customerWorkHistoryPostMethod.IntValue != i;
		}

		public static bool operator !=(int i, CustomerWorkHistoryPostMethod customerWorkHistoryPostMethod)
		{
			return i != customerWorkHistoryPostMethod.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int with the same code. Null and any other type give
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CustomerWorkHistoryPostMethod) {
				return IntValue == ((CustomerWorkHistoryPostMethod)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Null has no case and falls through to the empty string. Only Null or a default
			// instance can reach that line, since the constructor rejects all other codes.
			switch (IntValue)
			{
				case Disabled: return DisabledStringValue;
				case Automatically: return AutomaticallyStringValue;
				case WithReview: return WithReviewStringValue;
			}
			return NullStringValue;		
		}
	}
}
