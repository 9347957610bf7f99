using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of InventoryScanDefinitionFrequency enumeration.
	/// </summary>
	public struct InventoryScanDefinitionFrequency
	{
		/// <summary>
		/// Represents a InventoryScanDefinitionFrequency of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a InventoryScanDefinitionFrequency of Daily.
		/// This field is constant.
		/// </summary>
		public const int Daily = 1;

		/// <summary>
		/// Represents a InventoryScanDefinitionFrequency of Weekly.
		/// This field is constant.
		/// </summary>
		public const int Weekly = 2;

		/// <summary>
		/// Represents a InventoryScanDefinitionFrequency of Monthly.
		/// This field is constant.
		/// </summary>
		public const int Monthly = 3;

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionFrequency.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionFrequency.Daily.
		/// This field is constant.
		/// </summary>
		public const string DailyStringValue = "Daily";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionFrequency.Weekly.
		/// This field is constant.
		/// </summary>
		public const string WeeklyStringValue = "Weekly";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionFrequency.Monthly.
		/// This field is constant.
		/// </summary>
		public const string MonthlyStringValue = "Monthly";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1, so default(InventoryScanDefinitionFrequency) equals Null
			// rather than any schedule.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds -1, 1, 2 or 3.
		/// </summary>
		private InventoryScanDefinitionFrequency(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 0 or 4 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid InventoryScanDefinitionFrequency value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 1 through 3. Zero is rejected, so the int 0 cannot convert, even though a
		/// default instance exists and reads as Null.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==Daily){return true;}
			if(value==Weekly){return true;}
			if(value==Monthly){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequency">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency)
		{
			return inventoryScanDefinitionFrequency.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator InventoryScanDefinitionFrequency(
			int i)
		{
			// The value is validated here. For example, 2 gives Weekly, and 0 throws.
			return new InventoryScanDefinitionFrequency(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequency">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency)
		{
			return inventoryScanDefinitionFrequency.ToString();
		}

		/// <summary>
		/// Compares inventoryScanDefinitionFrequencyA and inventoryScanDefinitionFrequencyB for equality.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequencyA">A InventoryScanDefinitionFrequency to compare.</param>
		/// <param name="inventoryScanDefinitionFrequencyB">A InventoryScanDefinitionFrequency to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequencyA,
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequencyB)
		{
			return inventoryScanDefinitionFrequencyA.IntValue == inventoryScanDefinitionFrequencyB.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionFrequency and i for equality.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequency">A InventoryScanDefinitionFrequency to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return inventoryScanDefinitionFrequency.IntValue == i;
		}

		/// <summary>
		/// Compares i and inventoryScanDefinitionFrequency for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="inventoryScanDefinitionFrequency">A InventoryScanDefinitionFrequency to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency)
		{
			return i == inventoryScanDefinitionFrequency.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionFrequencyA and inventoryScanDefinitionFrequencyB for inequality.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequencyA">A InventoryScanDefinitionFrequency to compare.</param>
		/// <param name="inventoryScanDefinitionFrequencyB">A InventoryScanDefinitionFrequency to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequencyA,
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequencyB)
		{
			return inventoryScanDefinitionFrequencyA.IntValue != inventoryScanDefinitionFrequencyB.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionFrequency and i for inequality.
		/// </summary>
		/// <param name="inventoryScanDefinitionFrequency">A InventoryScanDefinitionFrequency to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency,
			Int32 i)
		{
			return inventoryScanDefinitionFrequency.IntValue != i;
		}

		/// <summary>
		/// Compares i and inventoryScanDefinitionFrequency for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="inventoryScanDefinitionFrequency">A InventoryScanDefinitionFrequency to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			InventoryScanDefinitionFrequency inventoryScanDefinitionFrequency)
		{
			return i != inventoryScanDefinitionFrequency.IntValue;
		}

		/// <summary>
		/// Compares this InventoryScanDefinitionFrequency to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the InventoryScanDefinitionFrequency and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is InventoryScanDefinitionFrequency)
			{
				return (this.IntValue == ((InventoryScanDefinitionFrequency)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this InventoryScanDefinitionFrequency.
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
				case Daily: return DailyStringValue; 
				case Weekly: return WeeklyStringValue; 
				case Monthly: return MonthlyStringValue; 
				// Null and a default instance both return NullStringValue.
				default: return NullStringValue;
			}
		}
	}
}
