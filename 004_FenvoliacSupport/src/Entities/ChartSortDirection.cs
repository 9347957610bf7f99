/*
 * Wraps an int as a sort direction that is Ascending (1), Descending (2) or Null (-1), and
 * converts implicitly to and from int and string. The only way in is the implicit int conversion.
 * Its constructor accepts exactly those three numbers and throws ArgumentOutOfRangeException
 * otherwise. A default instance keeps its object field null, which IntValue reports as Null, and
 * ToString maps the two directions to "ASC" and "DESC".
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct ChartSortDirection
	{
	    public const int Null				= -1;
	    public const int Ascending			= 1 << 0;
	    public const int Descending			= 1 << 1;
	    public const string NullStringValue				= "";
	    public const string AscendingStringValue		= "ASC";
	    public const string DescendingStringValue		= "DESC";

		/// <summary>
		/// Left null by a default instance; IntValue then returns Null (-1), so
		/// default(ChartSortDirection) == ChartSortDirection.Null.
		/// </summary>
		private object value;
		private int IntValue
		{
			get
			{
				if(value == null) { return Null; }
				else { return (int)value; }
			}
		}
		/// <summary>
		/// Private, so values arrive only through the implicit int conversion; the check runs
		/// before the field is assigned.
		/// </summary>
		private ChartSortDirection(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ChartSortDirection value.");
			}
		}
		private static bool ValueIsValid(int value)
		{
			// Only these exact numbers pass. There are no bitwise operators here, and 3 (both
			// bits) throws.
			if(value == Null) { return true; }
			if(value == Ascending) { return true; }
			if(value == Descending) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ChartSortDirection chartSortDirection)
		{
			return chartSortDirection.IntValue;
		}
		public static implicit operator ChartSortDirection(int i)
		{
			return new ChartSortDirection(i);
		}
		public static implicit operator string(ChartSortDirection chartSortDirection)
		{
			return chartSortDirection.ToString();
		}

		#endregion
		#region Comparison Operators

		public static bool operator ==(ChartSortDirection chartSortDirectionA, ChartSortDirection chartSortDirectionB) { return (chartSortDirectionA.IntValue == chartSortDirectionB.IntValue); }
		public static bool operator ==(ChartSortDirection chartSortDirection, int i) { return (chartSortDirection.IntValue == i); }
		public static bool operator ==(int i, ChartSortDirection chartSortDirection) { return (i == chartSortDirection.IntValue); }
		public static bool operator !=(ChartSortDirection chartSortDirectionA, ChartSortDirection chartSortDirectionB) { return (chartSortDirectionA.IntValue != chartSortDirectionB.IntValue); }
		public static bool operator !=(ChartSortDirection chartSortDirection, int i) { return (chartSortDirection.IntValue != i); }
		public static bool operator !=(int i, ChartSortDirection chartSortDirection) { return (i != chartSortDirection.IntValue); }

		#endregion

		#region Standard Method Overrides

		public override bool Equals(object obj)
		{
			if(obj is ChartSortDirection)
			{
				return (this.IntValue == ((ChartSortDirection)obj).IntValue);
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
			// Null is the only valid value without a case, so it and a default instance reach
			// default and return NullStringValue.
			switch(IntValue)
			{
				case Ascending: { return AscendingStringValue; }
				case Descending: { return DescendingStringValue; }
				default: { return NullStringValue; }
			}
		}

		#endregion
	}
}
