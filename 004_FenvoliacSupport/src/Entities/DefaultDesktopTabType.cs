/*
 * Encodes the default desktop tab, Home (0), Views (1), Reports (2) or Dashboard (3), or Null
 * (-1), as a struct with implicit conversions to and from int and to its display text. Every
 * int-to-struct conversion passes through the private constructor, which rejects numbers outside
 * that set. All comparisons and ToString read the code through IntValue, where an unset field
 * counts as Null. The conversion to string is simply ToString, so the struct can be passed
 * wherever text is expected.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct DefaultDesktopTabType
	{
		public const int Null = -1;
		public const int Home = 0;
		public const int Views = 1;
		public const int Reports = 2;
		public const int Dashboard = 3;

		public const string NullStringValue = "";
		public const string HomeStringValue = "Home";
		public const string ViewsStringValue = "Views";
		public const string ReportsStringValue = "Reports";
		public const string DashboardStringValue = "Dashboards";

		/// <summary>
		/// Boxed code, null until the constructor runs with a valid value.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Accepts -1 to 3. A 4 or a negative number below -1 throws ArgumentOutOfRangeException at
		/// the point of conversion.
		/// </summary>
		private DefaultDesktopTabType(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DefaultDesktopTabType value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == Home) return true;
			if (value == Views) return true;
			if (value == Reports) return true;
			if (value == Dashboard) return true;
			return false;
		}

		/// <summary>
		/// Yields -1 for a default struct, so code storing the int sees Null rather than Home (0).
		/// </summary>
		public static implicit operator int(DefaultDesktopTabType defaultDesktopTabType)
		{
			return defaultDesktopTabType.IntValue;
		}

		public static implicit operator DefaultDesktopTabType(int i)
		{
			return new DefaultDesktopTabType(i);
		}

		/// <summary>
		/// Lets the struct stand in for text directly, e.g. Dashboard (3) converts to
		/// DashboardStringValue.
		/// </summary>
		public static implicit operator string(DefaultDesktopTabType defaultDesktopTabType)
		{
			return defaultDesktopTabType.ToString();
		}

		public static bool operator ==(DefaultDesktopTabType defaultDesktopTabTypeA, DefaultDesktopTabType defaultDesktopTabTypeB)
		{
			return defaultDesktopTabTypeA.IntValue == defaultDesktopTabTypeB.IntValue;
		}

		/// <summary>
		/// No validation happens here, so comparing with any int, defined or not, simply returns
		/// whether the codes match.
		/// </summary>
		public static bool operator ==(DefaultDesktopTabType defaultDesktopTabType, int i)
		{
			return defaultDesktopTabType.IntValue == i;
		}

		public static bool operator ==(int i, DefaultDesktopTabType defaultDesktopTabType)
		{
			return i == defaultDesktopTabType.IntValue;
		}

		public static bool operator !=(DefaultDesktopTabType defaultDesktopTabTypeA, DefaultDesktopTabType defaultDesktopTabTypeB)
		{
			return defaultDesktopTabTypeA.IntValue != defaultDesktopTabTypeB.IntValue;
		}

		public static bool operator !=(DefaultDesktopTabType defaultDesktopTabType, int i)
		{
			return defaultDesktopTabType.IntValue != i;
		}

		public static bool operator !=(int i, DefaultDesktopTabType defaultDesktopTabType)
		{
			return i != defaultDesktopTabType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is DefaultDesktopTabType) return this.IntValue == ((DefaultDesktopTabType)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Each defined code returns its constant. Null and an unset struct fall to default and
			// return NullStringValue.
			switch (this.IntValue)
			{
				case Home:
					return HomeStringValue;

				case Views:
					return ViewsStringValue;

				case Reports:
					return ReportsStringValue;

				case Dashboard:
					return DashboardStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
