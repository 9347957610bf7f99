using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of HeadlineAudience enumeration.
	/// </summary>
	public struct HeadlineAudience
	{
		/// <summary>
		/// Represents a HeadlineAudience of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a HeadlineAudience of SupportRepresentatives.
		/// This field is constant.
		/// </summary>
		public const int SupportRepresentatives = 0;

		/// <summary>
		/// Represents a HeadlineAudience of Customers.
		/// This field is constant.
		/// </summary>
		public const int Customers = 1;

		/// <summary>
		/// Represents a HeadlineAudience of Everyone.
		/// This field is constant.
		/// </summary>
		public const int Everyone = 2;
		/// <summary>
		/// The names the services and providers also use for the values above.
		/// </summary>
		public const int Portal = Customers;
		public const int IntranetOnly = SupportRepresentatives;
		public const int Both = Everyone;

		/// <summary>
		/// Represents the string value of HeadlineAudience.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of HeadlineAudience.SupportRepresentatives.
		/// This field is constant.
		/// </summary>
		public const string SupportRepresentativesStringValue = "Support Representatives";

		/// <summary>
		/// Represents the string value of HeadlineAudience.Customers.
		/// This field is constant.
		/// </summary>
		public const string CustomersStringValue = "Customers";

		/// <summary>
		/// Represents the string value of HeadlineAudience.Everyone.
		/// This field is constant.
		/// </summary>
		public const string EveryoneStringValue = "Support Representatives and Customers";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1. A default instance is therefore Null, not
			// SupportRepresentatives, even though SupportRepresentatives is 0.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds -1 through 2.
		/// </summary>
		private HeadlineAudience(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 3 raises
				// ArgumentOutOfRangeException here, although 3 is a valid FAQAudience.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid HeadlineAudience value.");
			}
		}

		/// <summary>
		/// Accepts -1 through 2. There is no None value.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==SupportRepresentatives){return true;}
			if(value==Customers){return true;}
			// These are not flags. Everyone is its own value 2, not the union of
			// SupportRepresentatives (0) and Customers (1).
			if(value==Everyone){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="headlineAudience">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(HeadlineAudience headlineAudience)
		{
			return headlineAudience.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator HeadlineAudience(
			int i)
		{
			return new HeadlineAudience(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="headlineAudience">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(HeadlineAudience headlineAudience)
		{
			return headlineAudience.ToString();
		}

		/// <summary>
		/// Compares headlineAudienceA and headlineAudienceB for equality.
		/// </summary>
		/// <param name="headlineAudienceA">A HeadlineAudience to compare.</param>
		/// <param name="headlineAudienceB">A HeadlineAudience to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			HeadlineAudience headlineAudienceA,
			HeadlineAudience headlineAudienceB)
		{
			return headlineAudienceA.IntValue == headlineAudienceB.IntValue;
		}

		/// <summary>
		/// Compares headlineAudience and i for equality.
		/// </summary>
		/// <param name="headlineAudience">A HeadlineAudience to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			HeadlineAudience headlineAudience,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return headlineAudience.IntValue == i;
		}

		/// <summary>
		/// Compares i and headlineAudience for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="headlineAudience">A HeadlineAudience to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			HeadlineAudience headlineAudience)
		{
			return i == headlineAudience.IntValue;
		}

		/// <summary>
		/// Compares headlineAudienceA and headlineAudienceB for inequality.
		/// </summary>
		/// <param name="headlineAudienceA">A HeadlineAudience to compare.</param>
		/// <param name="headlineAudienceB">A HeadlineAudience to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			HeadlineAudience headlineAudienceA,
			HeadlineAudience headlineAudienceB)
		{
			return headlineAudienceA.IntValue != headlineAudienceB.IntValue;
		}

		/// <summary>
		/// Compares headlineAudience and i for inequality.
		/// </summary>
		/// <param name="headlineAudience">A HeadlineAudience to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			HeadlineAudience headlineAudience,
			Int32 i)
		{
			return headlineAudience.IntValue != i;
		}

		/// <summary>
		/// Compares i and headlineAudience for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="headlineAudience">A HeadlineAudience to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			HeadlineAudience headlineAudience)
		{
			return i != headlineAudience.IntValue;
		}

		/// <summary>
		/// Compares this HeadlineAudience to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the HeadlineAudience and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is HeadlineAudience)
			{
				return (this.IntValue == ((HeadlineAudience)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this HeadlineAudience.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			// Everyone converts to the same label as FAQAudience.All, so two distinct types share
			// this text.
			switch(IntValue)
			{
				case SupportRepresentatives: return SupportRepresentativesStringValue; 
				case Customers: return CustomersStringValue; 
				case Everyone: return EveryoneStringValue; 
				// Null and a default instance both return NullStringValue.
				default: return NullStringValue;
			}
		}
	}
}
