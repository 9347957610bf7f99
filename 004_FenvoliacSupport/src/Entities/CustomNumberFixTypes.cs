/*
 * Wraps a closed set of integer codes (-1, 0, 1, 4, 5, 6) in a struct that converts implicitly to
 * and from int and to a display string. Every int-to-struct conversion goes through the private
 * constructor, so a number outside the set throws ArgumentOutOfRangeException when it is
 * converted. Comparisons against a raw int never convert and so never throw. The code is stored
 * boxed in an object field. An unset field reads as Null, so default(CustomNumberFixTypes) behaves
 * as the Null code.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct CustomNumberFixTypes
	{
		public const int Null = -1;
		public const int None = 0;
		public const int Custom = 1;
		public const int Year = 4;
		public const int MonthYear = 5;
		public const int DayMonthYear = 6;

		public const string NullStringValue = "";
		public const string NoneStringValue = "None";
		public const string CustomStringValue = "Custom";
		public const string YearStringValue = "Year";
		public const string MonthYearStringValue = "Month Year";
		public const string DayMonthYearStringValue = "Day Month Year";

		private object value;

		/// <summary>
		/// Unboxes the stored code. The cast always finds an int because only the constructor
		/// writes the field, and it stores only validated values.
		/// </summary>
		private int IntValue
		{
			get
			{
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Reached only through the int conversion. Assigning 4 stores Year, but assigning 2 or 3
		/// throws because the defined codes skip from 1 to 4.
		/// </summary>
		private CustomNumberFixTypes(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomNumberFixTypes value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == None) return true;
			if (value == Custom) return true;
			if (value == Year) return true;
			if (value == MonthYear) return true;
			if (value == DayMonthYear) return true;
			return false;
		}

		public static implicit operator int(CustomNumberFixTypes customNumberFixType)
		{
			return customNumberFixType.IntValue;
		}

		public static implicit operator CustomNumberFixTypes(int i)
		{
			return new CustomNumberFixTypes(i);
		}

		public static implicit operator string(CustomNumberFixTypes customNumberFixType)
		{
			return customNumberFixType.ToString();
		}

		public static bool operator ==(CustomNumberFixTypes customNumberFixTypeA, CustomNumberFixTypes customNumberFixTypeB)
		{
			return customNumberFixTypeA.IntValue == customNumberFixTypeB.IntValue;
		}

		/// <summary>
		/// Compares with the raw int without building a struct, so testing against an undefined
		/// number such as 3 yields false instead of throwing.
		/// </summary>
		public static bool operator ==(CustomNumberFixTypes customNumberFixType, int i)
		{
			return customNumberFixType.IntValue == i;
		}

		public static bool operator ==(int i, CustomNumberFixTypes customNumberFixType)
		{
			return i == customNumberFixType.IntValue;
		}

		public static bool operator !=(CustomNumberFixTypes customNumberFixTypeA, CustomNumberFixTypes customNumberFixTypeB)
		{
			return customNumberFixTypeA.IntValue != customNumberFixTypeB.IntValue;
		}

		public static bool operator !=(CustomNumberFixTypes customNumberFixType, int i)
		{
			return customNumberFixType.IntValue != i;
		}

		public static bool operator !=(int i, CustomNumberFixTypes customNumberFixType)
		{
			return i != customNumberFixType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is CustomNumberFixTypes) return this.IntValue == ((CustomNumberFixTypes)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Maps each defined code to its display constant. Null, including an unset struct, falls
		/// through to default and returns NullStringValue.
		/// </summary>
		public override string ToString()
		{
			switch (this.IntValue)
			{
				case None:
					return NoneStringValue;

				case Custom:
					return CustomStringValue;

				case Year:
					return YearStringValue;

				case MonthYear:
					return MonthYearStringValue;

				case DayMonthYear:
					return DayMonthYearStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
