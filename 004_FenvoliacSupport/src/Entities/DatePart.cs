/*
 * Represents a date component, Day (1), Month (2) or Year (3), or Null (-1), as a struct that
 * converts implicitly between int and itself and to its display name. Conversion from int
 * validates through the private constructor. Equality, Equals and ToString all read the code
 * through IntValue, which maps an unset field to Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct DatePart
	{
		public const int Null = -1;
		public const int Day = 1;
		public const int Month = 2;
		public const int Year = 3;

		public const string NullStringValue = "";
		public const string DayStringValue = "Day";
		public const string MonthStringValue = "Month";
		public const string YearStringValue = "Year";

		private object value;

		private int IntValue
		{
			get
			{
				// An unset field, as in default(DatePart), reads as Null (-1) rather than 0, so a
				// default struct never equals Day, Month or Year.
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Accepts -1 to 3 except 0. Converting 0 throws ArgumentOutOfRangeException because no
		/// code is defined for it.
		/// </summary>
		private DatePart(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DatePart value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == Day) return true;
			if (value == Month) return true;
			if (value == Year) return true;
			return false;
		}

		public static implicit operator int(DatePart datePart)
		{
			return datePart.IntValue;
		}

		public static implicit operator DatePart(int i)
		{
			return new DatePart(i);
		}

		public static implicit operator string(DatePart datePart)
		{
			return datePart.ToString();
		}

		public static bool operator ==(DatePart datePartA, DatePart datePartB)
		{
			return datePartA.IntValue == datePartB.IntValue;
		}

		public static bool operator ==(DatePart datePart, int i)
		{
			return datePart.IntValue == i;
		}

		public static bool operator ==(int i, DatePart datePart)
		{
			return i == datePart.IntValue;
		}

		public static bool operator !=(DatePart datePartA, DatePart datePartB)
		{
			return datePartA.IntValue != datePartB.IntValue;
		}

		public static bool operator !=(DatePart datePart, int i)
		{
			return datePart.IntValue != i;
		}

		public static bool operator !=(int i, DatePart datePart)
		{
			return i != datePart.IntValue;
		}

		public override bool Equals(object obj)
		{
			// Matches either another DatePart or a boxed int with the same code. Any other type,
			// such as a boxed long or a string, returns false.
			if (obj is DatePart) return this.IntValue == ((DatePart)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			switch (this.IntValue)
			{
				case Day:
					return DayStringValue;

				case Month:
					return MonthStringValue;

				case Year:
					return YearStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
