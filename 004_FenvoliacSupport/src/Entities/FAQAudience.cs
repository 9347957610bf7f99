using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of FAQAudience enumeration.
	/// </summary>
	public struct FAQAudience
	{
		/// <summary>
		/// Represents a FAQAudience of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a FAQAudience of SupportRepresentatives.
		/// This field is constant.
		/// </summary>
		public const int SupportRepresentatives = 0;

		/// <summary>
		/// Represents a FAQAudience of Customers.
		/// This field is constant.
		/// </summary>
		public const int Customers = 1;

		/// <summary>
		/// Represents a FAQAudience of All.
		/// This field is constant.
		/// </summary>
		public const int All = 2;

		/// <summary>
		/// Represents a FAQAudience of None.
		/// This field is constant.
		/// </summary>
		public const int None = 3;
		/// <summary>
		/// The names the services and providers also use for the values above.
		/// </summary>
		public const int Customer = Customers;
		public const int Rep = SupportRepresentatives;
		public const int Reps = SupportRepresentatives;
		public const int Both = All;
		public const int CustomersAndReps = All;

		/// <summary>
		/// Represents the string value of FAQAudience.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of FAQAudience.SupportRepresentatives.
		/// This field is constant.
		/// </summary>
		public const string SupportRepresentativesStringValue = "Support Representatives";

		/// <summary>
		/// Represents the string value of FAQAudience.Customers.
		/// This field is constant.
		/// </summary>
		public const string CustomersStringValue = "Customers";

		/// <summary>
		/// Represents the string value of FAQAudience.All.
		/// This field is constant.
		/// </summary>
		public const string AllStringValue = "Support Representatives and Customers";

		/// <summary>
		/// Represents the string value of FAQAudience.None.
		/// This field is constant.
		/// </summary>
		public const string NoneStringValue = "None";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1, so default(FAQAudience) equals FAQAudience.Null.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds one of the five listed values.
		/// </summary>
		private FAQAudience(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 4 or -2 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid FAQAudience value.");
			}
		}

		/// <summary>
		/// Accepts exactly -1 through 3. Null is itself a valid value and is distinct from None
		/// (3), which has its own label.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==SupportRepresentatives){return true;}
			if(value==Customers){return true;}
			// These are not flags. All is its own value 2, not the union of SupportRepresentatives
			// (0) and Customers (1), which would be 1.
			if(value==All){return true;}
			if(value==None){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="fAQAudience">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(FAQAudience fAQAudience)
		{
			return fAQAudience.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator FAQAudience(
			int i)
		{
			return new FAQAudience(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="fAQAudience">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(FAQAudience fAQAudience)
		{
			return fAQAudience.ToString();
		}

		/// <summary>
		/// Compares fAQAudienceA and fAQAudienceB for equality.
		/// </summary>
		/// <param name="fAQAudienceA">A FAQAudience to compare.</param>
		/// <param name="fAQAudienceB">A FAQAudience to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			FAQAudience fAQAudienceA,
			FAQAudience fAQAudienceB)
		{
			return fAQAudienceA.IntValue == fAQAudienceB.IntValue;
		}

		/// <summary>
		/// Compares fAQAudience and i for equality.
		/// </summary>
		/// <param name="fAQAudience">A FAQAudience to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			FAQAudience fAQAudience,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return fAQAudience.IntValue == i;
		}

		/// <summary>
		/// Compares i and fAQAudience for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="fAQAudience">A FAQAudience to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			FAQAudience fAQAudience)
		{
			return i == fAQAudience.IntValue;
		}

		/// <summary>
		/// Compares fAQAudienceA and fAQAudienceB for inequality.
		/// </summary>
		/// <param name="fAQAudienceA">A FAQAudience to compare.</param>
		/// <param name="fAQAudienceB">A FAQAudience to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			FAQAudience fAQAudienceA,
			FAQAudience fAQAudienceB)
		{
			return fAQAudienceA.IntValue != fAQAudienceB.IntValue;
		}

		/// <summary>
		/// Compares fAQAudience and i for inequality.
		/// </summary>
		/// <param name="fAQAudience">A FAQAudience to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			FAQAudience fAQAudience,
			Int32 i)
		{
			return fAQAudience.IntValue != i;
		}

		/// <summary>
		/// Compares i and fAQAudience for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="fAQAudience">A FAQAudience to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			FAQAudience fAQAudience)
		{
			return i != fAQAudience.IntValue;
		}

		/// <summary>
		/// Compares this FAQAudience to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the FAQAudience and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is FAQAudience)
			{
				return (this.IntValue == ((FAQAudience)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this FAQAudience.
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
			// Null and a default instance both fall to the default branch and return
			// NullStringValue.
			switch(IntValue)
			{
				case SupportRepresentatives: return SupportRepresentativesStringValue; 
				case Customers: return CustomersStringValue; 
				case All: return AllStringValue; 
				case None: return NoneStringValue;
				default: return NullStringValue;
			}
		}
	}
}
