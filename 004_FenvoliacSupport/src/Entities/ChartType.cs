/*
 * Wraps an int as one of a fixed list of chart kinds numbered 1 to 18 and 20, plus Null (-1), with
 * implicit conversions to and from int and string. The implicit int conversion is the only way to
 * set a value. Its constructor checks the number against every listed constant and throws
 * ArgumentOutOfRangeException for anything else. A default instance keeps its object field null
 * and reads as Null. Equality goes through IntValue, and ToString maps each kind to its
 * StringValue constant.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct ChartType
	{
	    public const int Null				= -1;
	    public const int Bar				= 1;
	    public const int StackedBar			= 2;
	    public const int StackedBar100		= 3;
	    public const int Line				= 4;
	    public const int Area				= 5;
	    public const int StackedArea		= 6;
	    public const int StackedArea100		= 7;
	    public const int Pie				= 8;
	    public const int Gantt				= 9;
		public const int Bezier				= 10;
		public const int Spline				= 11;
	    public const int Bubble				= 12;
	    public const int Point				= 13;
		public const int SplineArea			= 14;
		public const int StackedSplineArea	= 15;
		public const int StackedSplineArea100	= 16;
	    public const int CandleStick		= 17;
	    public const int StackedLine		= 18;
		/// <summary>
		/// The numbering skips 19, and ValueIsValid has no entry for it, so converting 19 throws.
		/// </summary>
		public const int StackedSpline		= 20;
	    /// <summary>
	    /// Several of these constants hold the same text as NullStringValue, so the string ToString
	    /// returns does not always identify a single chart type.
	    /// </summary>
	    public const string NullStringValue				= "";
	    public const string BarStringValue				= "Bar";
	    public const string StackedBarStringValue		= "";
	    public const string StackedBar100StringValue	= "";
	    public const string LineStringValue				= "Line";
	    public const string AreaStringValue				= "Area";
	    public const string StackedAreaStringValue		= "";
	    public const string StackedArea100StringValue	= "";
	    public const string PieStringValue				= "Pie";
	    public const string GanttStringValue			= "";
		public const string BezierStringValue			= "";
		public const string SplineStringValue			= "";
	    public const string BubbleStringValue			= "Bubble";
	    public const string PointStringValue			= "Point";
		public const string SplineAreaStringValue		= "";
		public const string StackedSplineAreaStringValue = "";
		public const string StackedSplineArea100StringValue = "";
	    public const string CandleStickStringValue		= "Tag Cloud";
	    public const string StackedLineStringValue		= "";
		public const string StackedSplineStringValue	= "";

		/// <summary>
		/// Null only in a default instance, which IntValue reports as Null (-1).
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
		/// Reached only through the implicit int conversion; validation runs before the field is
		/// assigned, so an unlisted number never becomes an instance.
		/// </summary>
		private ChartType(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ChartType value.");
			}
		}
		/// <summary>
		/// Checks membership one constant at a time. A new chart kind needs its own line here and a
		/// case in ToString, or converting its number throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) { return true; }
			if(value == Bar) { return true; }
			if(value == StackedBar) { return true; }
			if(value == StackedBar100) { return true; }
			if(value == Line) { return true; }
			if(value == Area) { return true; }
			if(value == StackedArea) { return true; }
			if(value == StackedArea100) { return true; }
			if(value == Pie) { return true; }
			if(value == Gantt) { return true; }
			if(value == Bezier) { return true; }
			if(value == Spline) { return true; }
			if(value == Bubble) { return true; }
			if(value == Point) { return true; }
			if(value == SplineArea) { return true; }
			if(value == StackedSplineArea) { return true; }
			if(value == StackedSplineArea100) { return true; }
			if(value == CandleStick) { return true; }
			if(value == StackedLine) { return true; }
			if(value == StackedSpline) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ChartType chartType)
		{
			return chartType.IntValue;
		}
		public static implicit operator ChartType(int i)
		{
			// Throws for any number ValueIsValid rejects, so even (ChartType)19 fails at run time.
			return new ChartType(i);
		}
		public static implicit operator string(ChartType chartType)
		{
			return chartType.ToString();
		}

		#endregion
		#region Comparison Operators

		/// <summary>
		/// Compares by IntValue, so a ChartType and a plain int with the same number are equal in
		/// either operand order.
		/// </summary>
		public static bool operator ==(ChartType chartTypeA, ChartType chartTypeB) { return (chartTypeA.IntValue == chartTypeB.IntValue); }
		public static bool operator ==(ChartType chartType, int i) { return (chartType.IntValue == i); }
		public static bool operator ==(int i, ChartType chartType) { return (i == chartType.IntValue); }
		public static bool operator !=(ChartType chartTypeA, ChartType chartTypeB) { return (chartTypeA.IntValue != chartTypeB.IntValue); }
		public static bool operator !=(ChartType chartType, int i) { return (chartType.IntValue != i); }
		public static bool operator !=(int i, ChartType chartType) { return (i != chartType.IntValue); }

		#endregion

		#region Standard Method Overrides

		/// <summary>
		/// Matches another ChartType or a boxed int by number; any other type returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is ChartType)
			{
				return (this.IntValue == ((ChartType)obj).IntValue);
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
			// Null has no case and falls to default. Because the constructor admits nothing
			// unlisted, default is reached only for Null or a default instance.
			switch(IntValue)
			{
				case Bar: { return BarStringValue; }
				case StackedBar: { return StackedBarStringValue; }
				case StackedBar100: { return StackedBar100StringValue; }
				case Line: { return LineStringValue; }
				case Area: { return AreaStringValue; }
				case StackedArea: { return StackedAreaStringValue; }
				case StackedArea100: { return StackedArea100StringValue; }
				case Pie: { return PieStringValue; }
				case Gantt: { return GanttStringValue; }
				case Bezier: { return BezierStringValue; }
				case Spline: { return SplineStringValue; }
				case Bubble: { return BubbleStringValue; }
				case Point: { return PointStringValue; }
				case SplineArea: { return SplineAreaStringValue; }
				case StackedSplineArea: { return StackedSplineAreaStringValue; }
				case StackedSplineArea100: { return StackedSplineArea100StringValue; }
				case CandleStick: { return CandleStickStringValue; }
				case StackedLine: { return StackedLineStringValue; }
				case StackedSpline: { return StackedSplineStringValue; }
				default: { return NullStringValue; }
			}
		}

		#endregion
	}
}
