/*
 * Models a set of bit flags, Hours (1), Incidents (2) and Changes (4), in a struct that converts
 * implicitly from and to int and to a readable list of names. Values 0 to 7 pass validation, so
 * any combination of the three flags can be stored. The & and | operators return plain ints, and
 * converting a result back into the struct is what re-runs validation. ToString names single flags
 * directly and builds a comma-separated list for combinations.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct DurationCountType
	{
		/// <summary>
		/// Stands for the empty set and also for the unset state, as IntValue returns None when no
		/// value is boxed.
		/// </summary>
		public const int None = 0;
		public const int Hours = 1;
		public const int Incidents = 2;
		public const int Changes = 4;
		/// <summary>
		/// The names the services also use: All is every flag, ServiceOrders the changes flag.
		/// </summary>
		public const int All = Hours | Incidents | Changes;
		public const int ServiceOrders = Changes;

		public const string NoneStringValue = "";
		public const string HoursStringValue = "Hours";
		public const string IncidentsStringValue = "Incidents";
		public const string ChangesStringValue = "Changes";

		private object value;

		private int IntValue
		{
			get
			{
				// An unset field reads as None (0) here, not -1, so default(DurationCountType) is
				// the empty flag set.
				if (this.value == null) return None;
				return (int)this.value;
			}
		}

		private DurationCountType(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DurationCountType value.");
		}

		private static bool ValueIsValid(int value)
		{
			// Accepts 0 through 7, any mix of the three flags. For example, All (7) passes, but
			// Changes | 8 (12) and every negative number throw.
			if (value == None || (value > None && value < 8)) return true;
			return false;
		}

		public static implicit operator int(DurationCountType durationCountType)
		{
			return durationCountType.IntValue;
		}

		public static implicit operator DurationCountType(int i)
		{
			return new DurationCountType(i);
		}

		public static implicit operator string(DurationCountType durationCountType)
		{
			return durationCountType.ToString();
		}

		public static bool operator ==(DurationCountType durationCountTypeA, DurationCountType durationCountTypeB)
		{
			return durationCountTypeA.IntValue == durationCountTypeB.IntValue;
		}

		public static bool operator ==(DurationCountType durationCountType, int i)
		{
			return durationCountType.IntValue == i;
		}

		public static bool operator ==(int i, DurationCountType durationCountType)
		{
			return i == durationCountType.IntValue;
		}

		public static bool operator !=(DurationCountType durationCountTypeA, DurationCountType durationCountTypeB)
		{
			return durationCountTypeA.IntValue != durationCountTypeB.IntValue;
		}

		public static bool operator !=(DurationCountType durationCountType, int i)
		{
			return durationCountType.IntValue != i;
		}

		public static bool operator !=(int i, DurationCountType durationCountType)
		{
			return i != durationCountType.IntValue;
		}

		/// <summary>
		/// Returns an int, not a struct, so masking does not validate. Hours &amp; Incidents gives
		/// 0, which converts back to None.
		/// </summary>
		public static int operator &(DurationCountType durationCountTypeA, DurationCountType durationCountTypeB)
		{
			return durationCountTypeA.IntValue & durationCountTypeB.IntValue;
		}

		public static int operator &(DurationCountType durationCountType, int i)
		{
			return durationCountType.IntValue & i;
		}

		public static int operator &(int i, DurationCountType durationCountType)
		{
			return i & durationCountType.IntValue;
		}

		/// <summary>
		/// Also returns an int. Or-ing in an undefined bit such as 8 throws only once the result is
		/// converted back into a DurationCountType.
		/// </summary>
		public static int operator |(DurationCountType durationCountTypeA, DurationCountType durationCountTypeB)
		{
			return durationCountTypeA.IntValue | durationCountTypeB.IntValue;
		}

		public static int operator |(DurationCountType durationCountType, int i)
		{
			return durationCountType.IntValue | i;
		}

		public static int operator |(int i, DurationCountType durationCountType)
		{
			return i | durationCountType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is DurationCountType) return this.IntValue == ((DurationCountType)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Single flags and None map straight to their constants. The remaining valid values,
			// 3, 5, 6 and 7, go to default.
			switch (this.IntValue)
			{
				case Hours:
					return HoursStringValue;
					
				case Incidents:
					return IncidentsStringValue;
					
				case Changes:
					return ChangesStringValue;

				case None:
					return NoneStringValue;

				default:
					// Appends names in the fixed order Hours, Incidents, Changes. For example, 5
					// (Hours | Changes) gives "Hours, Changes", and 7 gives all three.
					StringBuilder descriptionBuilder = new StringBuilder();

					if ((this.IntValue & Hours) > 0)
					{
						// The separator is written only after a first name, so the list never
						// starts with a comma.
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(HoursStringValue);
					} // if

					if ((this.IntValue & Incidents) > 0)
					{
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(IncidentsStringValue);
					} // if

					if ((this.IntValue & Changes) > 0)
					{
						if (descriptionBuilder.Length > 0) descriptionBuilder.Append(", ");
						descriptionBuilder.Append(ChangesStringValue);
					} // if

					return descriptionBuilder.ToString();
			} // switch
		}
	}
}
