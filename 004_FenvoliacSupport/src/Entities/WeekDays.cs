/*
 * Bit-flag struct for days of the week, stored as a boxed int; Sunday through Saturday take bits 1
 * to 64 and EveryDay its own bit 128. Any int from 0 to 255 is accepted, so combinations of days
 * are valid values. The & and | operators return plain ints, which pass back through the
 * validating implicit conversion when assigned to a WeekDays. ToString names a single day directly
 * and lists combined bits separated by commas.
 */
namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Identifies days of the week.
    /// </summary>
    public struct WeekDays
    {
        /// <summary>
        /// None is 0, the empty set of bits, shown by ToString as an empty string.
        /// </summary>
        public const int None = 0;

        /// <summary>
        /// Identifies Sunday.
        /// </summary>
        public const int Sunday = 1;

        /// <summary>
        /// Identifies Monday.
        /// </summary>
        public const int Monday = 2;

        /// <summary>
        /// Identifies Tuesday.
        /// </summary>
        public const int Tuesday = 4;

        /// <summary>
        /// Identifies Wednesday.
        /// </summary>
        public const int Wednesday = 8;

        /// <summary>
        /// Identifies Thursday.
        /// </summary>
        public const int Thursday = 16;

        /// <summary>
        /// Identifies Friday.
        /// </summary>
        public const int Friday = 32;

        /// <summary>
        /// Identifies Saturday.
        /// </summary>
        public const int Saturday = 64;

        /// <summary>
        /// Identifies every day.
        /// </summary>
        public const int EveryDay = 128;

        /// <summary>
        /// Display names used by ToString, both for single bits and as the parts of the comma list
        /// for combinations.
        /// </summary>
        public const string NoneStringValue = "";
        public const string SundayStringValue = "Sunday";
        public const string MondayStringValue = "Monday";
        public const string TuesdayStringValue = "Tuesday";
        public const string WednesdayStringValue = "Wednesday";
        public const string ThursdayStringValue = "Thursday";
        public const string FridayStringValue = "Friday";
        public const string SaturdayStringValue = "Saturday";
        public const string EveryDayStringValue = "EveryDay";

        private System.Object value; 

        private int IntValue
        {
            // A null value, as in default(WeekDays), reads as 0, so an uninitialized struct equals
            // None.
            get { return value == null ? 0 : (int)value; }
        }

        private WeekDays(int value)
        {
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid WeekDays value.");
            }
        }

        private static bool ValueIsValid(int value)
        {
            if (value == 0) return true;
            // Accepts 1 to 255, every combination of the eight bits; negative values and 256 or
            // more make the constructor throw. Example: 34 (Monday 2 | Friday 32) passes.
            if (value > 0 && value < 256) return true;

            return false;
        }

        public static implicit operator int(WeekDays weekDay)
        {
            return weekDay.IntValue;
        }

        /// <summary>
        /// Every int assigned to a WeekDays, including constants such as WeekDays.Monday, goes
        /// through this validating conversion.
        /// </summary>
        public static implicit operator WeekDays(int i)
        {
            return new WeekDays(i);
        }

        public static implicit operator string(WeekDays weekDay)
        {
            // Gives the ToString text, so a WeekDays can be used wherever a string is expected.
            return weekDay.ToString();
        }

        public static bool operator ==(WeekDays weekDayA, WeekDays weekDayB)
        {
            return (weekDayA.IntValue == weekDayB.IntValue);
        }

        public static bool operator ==(WeekDays weekDay, int i)
        {
            return (weekDay.IntValue == i);
        }

        public static bool operator ==(int i, WeekDays weekDay)
        {
            return (i == weekDay.IntValue);
        }

        public static bool operator !=(WeekDays weekDayA, WeekDays weekDayB)
        {
            return !(weekDayA.IntValue == weekDayB.IntValue);
        }

        public static bool operator !=(WeekDays weekDay, int i)
        {
            return !(weekDay.IntValue == i);
        }

        public static bool operator !=(int i, WeekDays weekDay)
        {
            return !(i == weekDay.IntValue);
        }

        /// <summary>
        /// Returns int rather than WeekDays, so test membership with a nonzero check: (days &amp;
        /// WeekDays.Friday) != 0 for days = 34 gives 32.
        /// </summary>
        public static int operator &(WeekDays weekDayA, WeekDays weekDayB)
        {
            return (weekDayA.IntValue & weekDayB.IntValue);
        }

        public static int operator &(WeekDays weekDay, int i)
        {
            return (weekDay.IntValue & i);
        }

        public static int operator &(int i, WeekDays weekDay)
        {
            return (i & weekDay.IntValue);
        }

        /// <summary>
        /// Also returns int; Monday | Friday gives 34, which becomes a WeekDays again only when
        /// assigned through the implicit conversion.
        /// </summary>
        public static int operator |(WeekDays weekDayA, WeekDays weekDayB)
        {
            return (weekDayA.IntValue | weekDayB.IntValue);
        }

        public static int operator |(WeekDays weekDay, int i)
        {
            return (weekDay.IntValue | i);
        }

        public static int operator |(int i, WeekDays weekDay)
        {
            return (i | weekDay.IntValue);
        }

        public override bool Equals(object obj)
        {
            // Accepts a boxed int as well, so a value of 34 equals a boxed 34; any other type
            // gives false.
            if (obj is WeekDays)
                return (this.IntValue == ((WeekDays)obj).IntValue);

            if (obj is int)
                return (this.IntValue == ((int)obj));

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Single-bit values and 0 hit a case directly; any other value goes to the default
            // branch.
            switch (this.IntValue)
            {
                case Sunday:
                    return SundayStringValue;
                case Monday:
                    return MondayStringValue;
                case Tuesday:
                    return TuesdayStringValue;
                case Wednesday:
                    return WednesdayStringValue;
                case Thursday:
                    return ThursdayStringValue;
                case Friday:
                    return FridayStringValue;
                case Saturday:
                    return SaturdayStringValue;
                // Matches only when 128 is the sole bit; 127, with all seven days set, falls to
                // the default branch and lists each day.
                case EveryDay:
                    return EveryDayStringValue;
                case None:
                    return NoneStringValue;
                default:
                    // Builds the list in a fixed order, Sunday to Saturday and then EveryDay,
                    // whatever order the bits were combined in.
                    System.Text.StringBuilder stringValue = new System.Text.StringBuilder();

                    if ((this.IntValue & Sunday) > 0)
                    {
                        // The separator is added only before the second and later names, so 34
                        // gives "Monday, Friday" and 129 gives "Sunday, EveryDay".
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(SundayStringValue);
                    }
                    if ((this.IntValue & Monday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(MondayStringValue);
                    }
                    if ((this.IntValue & Tuesday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(TuesdayStringValue);
                    }
                    if ((this.IntValue & Wednesday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(WednesdayStringValue);
                    }
                    if ((this.IntValue & Thursday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(ThursdayStringValue);
                    }
                    if ((this.IntValue & Friday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(FridayStringValue);
                    }
                    if ((this.IntValue & Saturday) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(SaturdayStringValue);
                    }
                    // EveryDay is listed alongside any day bits rather than replacing them.
                    if ((this.IntValue & EveryDay) > 0)
                    {
                        if (stringValue.Length > 0) stringValue.Append(", ");
                        stringValue.Append(EveryDayStringValue);
                    }

                    return stringValue.ToString();
            }
        }
    }
}
