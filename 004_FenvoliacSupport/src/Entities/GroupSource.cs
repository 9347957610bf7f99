using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of GroupSource enumeration.
	/// </summary>
	public struct GroupSource
	{
		/// <summary>
		/// Represents a GroupSource of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a GroupSource of DirectEntry.
		/// This field is constant.
		/// </summary>
		public const int DirectEntry = 0;

		/// <summary>
		/// Represents a GroupSource of DirectoryIntegration.
		/// This field is constant.
		/// </summary>
		public const int DirectoryIntegration = 1;

		/// <summary>
		/// Represents the string value of GroupSource.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of GroupSource.DirectEntry.
		/// This field is constant.
		/// </summary>
		public const string DirectEntryStringValue = "Direct Entry";

		/// <summary>
		/// Represents the string value of GroupSource.DirectoryIntegration.
		/// This field is constant.
		/// </summary>
		public const string DirectoryIntegrationStringValue = "Directory Integration";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1. A default instance is therefore Null, not DirectEntry,
			// even though DirectEntry is 0.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds -1, 0 or 1.
		/// </summary>
		private GroupSource(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 2 or -2 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid GroupSource value.");
			}
		}

		/// <summary>
		/// Exactly three values are accepted: Null (-1), DirectEntry (0) and DirectoryIntegration
		/// (1).
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==DirectEntry){return true;}
			if(value==DirectoryIntegration){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="groupSource">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(GroupSource groupSource)
		{
			return groupSource.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator GroupSource(
			int i)
		{
			// An explicit 0 converts to DirectEntry. This is unlike default(GroupSource), which
			// reads as Null.
			return new GroupSource(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="groupSource">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(GroupSource groupSource)
		{
			return groupSource.ToString();
		}

		/// <summary>
		/// Compares groupSourceA and groupSourceB for equality.
		/// </summary>
		/// <param name="groupSourceA">A GroupSource to compare.</param>
		/// <param name="groupSourceB">A GroupSource to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			GroupSource groupSourceA,
			GroupSource groupSourceB)
		{
			return groupSourceA.IntValue == groupSourceB.IntValue;
		}

		/// <summary>
		/// Compares groupSource and i for equality.
		/// </summary>
		/// <param name="groupSource">A GroupSource to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			GroupSource groupSource,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return groupSource.IntValue == i;
		}

		/// <summary>
		/// Compares i and groupSource for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="groupSource">A GroupSource to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			GroupSource groupSource)
		{
			return i == groupSource.IntValue;
		}

		/// <summary>
		/// Compares groupSourceA and groupSourceB for inequality.
		/// </summary>
		/// <param name="groupSourceA">A GroupSource to compare.</param>
		/// <param name="groupSourceB">A GroupSource to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			GroupSource groupSourceA,
			GroupSource groupSourceB)
		{
			return groupSourceA.IntValue != groupSourceB.IntValue;
		}

		/// <summary>
		/// Compares groupSource and i for inequality.
		/// </summary>
		/// <param name="groupSource">A GroupSource to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			GroupSource groupSource,
			Int32 i)
		{
			return groupSource.IntValue != i;
		}

		/// <summary>
		/// Compares i and groupSource for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="groupSource">A GroupSource to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			GroupSource groupSource)
		{
			return i != groupSource.IntValue;
		}

		/// <summary>
		/// Compares this GroupSource to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the GroupSource and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is GroupSource)
			{
				return (this.IntValue == ((GroupSource)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this GroupSource.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return this.IntValue.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			switch(IntValue)
			{
				case DirectEntry: return DirectEntryStringValue; 
				case DirectoryIntegration: return DirectoryIntegrationStringValue; 
				// Null and a default instance both return NullStringValue.
				default: return NullStringValue;
			}
		}
	}
}
