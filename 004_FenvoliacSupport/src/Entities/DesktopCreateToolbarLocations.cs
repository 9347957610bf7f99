/*
 * Encodes where the desktop create toolbar sits, Left (0), Above (1) or Right (2), or Null (-1),
 * as a struct that converts implicitly from and to int and to a display label. Converting from int
 * is the only way to set a value and runs the private constructor's validation. Operators, Equals
 * and ToString all compare or switch on the same integer code read through IntValue. That property
 * turns an unset field into Null, so default(DesktopCreateToolbarLocations) matches Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct DesktopCreateToolbarLocations
	{
		public const int Null = -1;
		public const int Left = 0;
		public const int Above = 1;
		public const int Right = 2;

		public const string NullStringValue = "";
		public const string LeftStringValue = "Left";
		public const string AboveStringValue = "Above";
		public const string RightStringValue = "Right";

		private object value;

		/// <summary>
		/// Unboxes the stored code. The cast always finds an int because only the constructor
		/// writes the field.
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
		/// Throws ArgumentOutOfRangeException for any int other than -1, 0, 1 or 2, e.g. 3.
		/// </summary>
		private DesktopCreateToolbarLocations(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DesktopCreateToolbarLocations value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == Left) return true;
			if (value == Above) return true;
			if (value == Right) return true;
			return false;
		}

		/// <summary>
		/// Returns -1 for a default struct, which keeps it distinct from Left (0).
		/// </summary>
		public static implicit operator int(DesktopCreateToolbarLocations desktopCreateToolbarLocation)
		{
			return desktopCreateToolbarLocation.IntValue;
		}

		public static implicit operator DesktopCreateToolbarLocations(int i)
		{
			return new DesktopCreateToolbarLocations(i);
		}

		public static implicit operator string(DesktopCreateToolbarLocations desktopCreateToolbarLocation)
		{
			return desktopCreateToolbarLocation.ToString();
		}

		public static bool operator ==(DesktopCreateToolbarLocations desktopCreateToolbarLocationA, DesktopCreateToolbarLocations desktopCreateToolbarLocationB)
		{
			return desktopCreateToolbarLocationA.IntValue == desktopCreateToolbarLocationB.IntValue;
		}

		/// <summary>
		/// Compares with the raw number without constructing a struct, so an undefined int just
		/// compares unequal.
		/// </summary>
		public static bool operator ==(DesktopCreateToolbarLocations desktopCreateToolbarLocation, int i)
		{
			return desktopCreateToolbarLocation.IntValue == i;
		}

		public static bool operator ==(int i, DesktopCreateToolbarLocations desktopCreateToolbarLocation)
		{
			return i == desktopCreateToolbarLocation.IntValue;
		}

		public static bool operator !=(DesktopCreateToolbarLocations desktopCreateToolbarLocationA, DesktopCreateToolbarLocations desktopCreateToolbarLocationB)
		{
			return desktopCreateToolbarLocationA.IntValue != desktopCreateToolbarLocationB.IntValue;
		}

		public static bool operator !=(DesktopCreateToolbarLocations desktopCreateToolbarLocation, int i)
		{
			return desktopCreateToolbarLocation.IntValue != i;
		}

		public static bool operator !=(int i, DesktopCreateToolbarLocations desktopCreateToolbarLocation)
		{
			return i != desktopCreateToolbarLocation.IntValue;
		}

		public override bool Equals(object obj)
		{
			// Matches another instance or a boxed int with the same code. Any other argument,
			// including null, returns false.
			if (obj is DesktopCreateToolbarLocations) return this.IntValue == ((DesktopCreateToolbarLocations)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Only the three placements have labels. Null and an unset struct return
			// NullStringValue.
			switch (this.IntValue)
			{
				case Left:
					return LeftStringValue;

				case Above:
					return AboveStringValue;

				case Right:
					return RightStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
