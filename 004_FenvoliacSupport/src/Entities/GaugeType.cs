using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of GaugeType enumeration.
	/// </summary>
	public struct GaugeType
	{
		/// <summary>
		/// Represents a GaugeType of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a GaugeType of Horizontal.
		/// This field is constant.
		/// </summary>
		public const int Horizontal = 1;

		/// <summary>
		/// Represents a GaugeType of Vertical.
		/// This field is constant.
		/// </summary>
		public const int Vertical = 2;

		/// <summary>
		/// Represents a GaugeType of FullColorable.
		/// This field is constant.
		/// </summary>
		public const int FullColorable = 3;

		/// <summary>
		/// Represents a GaugeType of HalfColorable.
		/// This field is constant.
		/// </summary>
		public const int HalfColorable = 4;

		/// <summary>
		/// Represents a GaugeType of QuarterColorable.
		/// This field is constant.
		/// </summary>
		public const int QuarterColorable = 5;

		/// <summary>
		/// Represents a GaugeType of HorizontalThermometer.
		/// This field is constant.
		/// </summary>
		public const int HorizontalThermometer = 6;

		/// <summary>
		/// Represents a GaugeType of VerticalThermometer.
		/// This field is constant.
		/// </summary>
		public const int VerticalThermometer = 7;

		/// <summary>
		/// Represents the string value of GaugeType.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of GaugeType.Horizontal.
		/// This field is constant.
		/// </summary>
		public const string HorizontalStringValue = "Horizontal";

		/// <summary>
		/// Represents the string value of GaugeType.Vertical.
		/// This field is constant.
		/// </summary>
		public const string VerticalStringValue = "Vertical";

		/// <summary>
		/// Represents the string value of GaugeType.FullColorable.
		/// This field is constant.
		/// </summary>
		public const string FullColorableStringValue = "Full";

		/// <summary>
		/// Represents the string value of GaugeType.HalfColorable.
		/// This field is constant.
		/// </summary>
		public const string HalfColorableStringValue = "Half";

		/// <summary>
		/// Represents the string value of GaugeType.QuarterColorable.
		/// This field is constant.
		/// </summary>
		public const string QuarterColorableStringValue = "Quarter";

		/// <summary>
		/// Represents the string value of GaugeType.HorizontalThermometer.
		/// This field is constant.
		/// </summary>
		public const string HorizontalThermometerStringValue = "Horizontal Thermometer";

		/// <summary>
		/// Represents the string value of GaugeType.VerticalThermometer.
		/// This field is constant.
		/// </summary>
		public const string VerticalThermometerStringValue = "Vertical Thermometer";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1, so default(GaugeType) equals GaugeType.Null rather than
			// any gauge style.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds a value from the list in ValueIsValid.
		/// </summary>
		private GaugeType(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 0 or 8 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid GaugeType value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 1 through 7. Zero is rejected, so the int 0 cannot convert to GaugeType,
		/// even though a default instance exists and reads as Null.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==Horizontal){return true;}
			if(value==Vertical){return true;}
			if(value==FullColorable){return true;}
			if(value==HalfColorable){return true;}
			if(value==QuarterColorable){return true;}
			if(value==HorizontalThermometer){return true;}
			if(value==VerticalThermometer){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="gaugeType">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(GaugeType gaugeType)
		{
			return gaugeType.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator GaugeType(
			int i)
		{
			// The value is validated here. For example, 5 gives QuarterColorable, and 0 throws.
			return new GaugeType(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="gaugeType">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(GaugeType gaugeType)
		{
			return gaugeType.ToString();
		}

		/// <summary>
		/// Compares gaugeTypeA and gaugeTypeB for equality.
		/// </summary>
		/// <param name="gaugeTypeA">A GaugeType to compare.</param>
		/// <param name="gaugeTypeB">A GaugeType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			GaugeType gaugeTypeA,
			GaugeType gaugeTypeB)
		{
			return gaugeTypeA.IntValue == gaugeTypeB.IntValue;
		}

		/// <summary>
		/// Compares gaugeType and i for equality.
		/// </summary>
		/// <param name="gaugeType">A GaugeType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			GaugeType gaugeType,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return gaugeType.IntValue == i;
		}

		/// <summary>
		/// Compares i and gaugeType for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="gaugeType">A GaugeType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			GaugeType gaugeType)
		{
			return i == gaugeType.IntValue;
		}

		/// <summary>
		/// Compares gaugeTypeA and gaugeTypeB for inequality.
		/// </summary>
		/// <param name="gaugeTypeA">A GaugeType to compare.</param>
		/// <param name="gaugeTypeB">A GaugeType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			GaugeType gaugeTypeA,
			GaugeType gaugeTypeB)
		{
			return gaugeTypeA.IntValue != gaugeTypeB.IntValue;
		}

		/// <summary>
		/// Compares gaugeType and i for inequality.
		/// </summary>
		/// <param name="gaugeType">A GaugeType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			GaugeType gaugeType,
			Int32 i)
		{
			return gaugeType.IntValue != i;
		}

		/// <summary>
		/// Compares i and gaugeType for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="gaugeType">A GaugeType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			GaugeType gaugeType)
		{
			return i != gaugeType.IntValue;
		}

		/// <summary>
		/// Compares this GaugeType to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the GaugeType and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is GaugeType)
			{
				return (this.IntValue == ((GaugeType)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this GaugeType.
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
			// The three colorable styles convert to the short labels "Full", "Half" and "Quarter",
			// so ToString output does not match the constant names.
			switch(IntValue)
			{
				case Horizontal: return HorizontalStringValue; 
				case Vertical: return VerticalStringValue; 
				case FullColorable: return FullColorableStringValue; 
				case HalfColorable: return HalfColorableStringValue; 
				case QuarterColorable: return QuarterColorableStringValue; 
				case HorizontalThermometer: return HorizontalThermometerStringValue; 
				case VerticalThermometer: return VerticalThermometerStringValue; 
				// Null and a default instance both end here.
				default: return NullStringValue;
			}
		}
	}
}
