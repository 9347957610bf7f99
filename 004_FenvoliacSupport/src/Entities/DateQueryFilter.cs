/*
 * Base for the date-related filters: it seeds both values with DateTime.MinValue and supplies the
 * SQL Server expression builders that subclasses wrap around the column and their literals.
 * FilterRequiresInput tells validation which conditions carry no user value. The display helpers
 * format dates with the current culture, while SQL literals use the invariant culture.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Globalization;

	[Serializable]
	public class DateQueryFilter : QueryFilter
	{
		public DateQueryFilter()
        {
        }

		public DateQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
			// Numeric subclasses overwrite these DateTime sentinels in their own constructors
			// after this runs.
			Value1 = DateEmptyValue;
			Value2 = DateEmptyValue;
		}

		public bool FilterRequiresInput()
		{
			// Relative periods, the null checks and None need no typed value. Every other
			// condition, including Between and the N-day and N-minute ones, does.
			return ((FilterCondition != FilterConditions.None)
					&& (FilterCondition != FilterConditions.FutureDate)
					&& (FilterCondition != FilterConditions.Today)
					&& (FilterCondition != FilterConditions.CurrentWeek)
					&& (FilterCondition != FilterConditions.CurrentMonth)
					&& (FilterCondition != FilterConditions.CurrentQuarter)
					&& (FilterCondition != FilterConditions.CurrentYear)
					&& (FilterCondition != FilterConditions.Yesterday)
					&& (FilterCondition != FilterConditions.LastWeek)
					&& (FilterCondition != FilterConditions.LastMonth)
					&& (FilterCondition != FilterConditions.LastQuarter)
					&& (FilterCondition != FilterConditions.LastYear)
					&& (FilterCondition != FilterConditions.IsNull)
					&& (FilterCondition != FilterConditions.IsNotNull));
		}

		protected string ToInvariantCultureDateString(DateTime dateValue)
		{
			return dateValue.ToString(CultureInfo.InvariantCulture);
		}

		public string ToShortDateString(DateTime value)
		{
			return value.ToShortDateString();
		}

		public string ToShortTimeString(DateTime value)
		{
			return value.ToShortTimeString();
		}

		/// <summary>
		/// Integer division and remainder split the minutes: 135 gives "2 hours 15 minutes", and -1
		/// gives "0 hours -1 minutes" because C# truncates toward zero.
		/// </summary>
		public static string MinutesToHoursMinutesString(int elapsedTimeInMinutes)
		{
			return string.Format("{0} hours {1} minutes", (elapsedTimeInMinutes / 60), (elapsedTimeInMinutes % 60));
		}

		public static string ToDateOnlySQL(string input)
		{
			// Counting whole days from day 0 and adding them back to day 0 drops the time of day,
			// leaving midnight of the same date.
			return string.Format("DATEADD(DAY, DATEDIFF(DAY, 0, {0}), 0) ", ToDateInYYMMDDStyleSQL(input));
		}

		public string ToTimeOnlySQL(string input)
		{
			string convertedInput = ToDateInYYMMDDStyleSQL(input);

			// Subtracting the whole days since day 0 leaves only the time of day, placed on day 0,
			// so 14:30 on any date becomes 14:30 on day 0.
			return string.Format("DATEADD(DAY, -DATEDIFF(DAY, 0, {0}), {0}) ", convertedInput);
		}

		public static string ToDateInYYMMDDStyleSQL(string input)
		{
			return string.Format("CONVERT(DATETIME, {0}, 102) ", input);
		}

		public string ToYearSQL(string input)
		{
			return string.Format("DATEPART(YEAR, {0})", input);
		}

		public string ToElapsedDaysSQL(string input)
		{
			// DATEDIFF counts the day boundaries crossed between the column value and now, so a
			// value from late yesterday already gives 1.
			return string.Format("DATEDIFF(DAY, {0}, GETDATE())", input);
		}

		public string ToElapsedMinutesSQL(string input)
		{
			return string.Format("DATEDIFF(MINUTE, {0}, GETDATE())", input);
		}

		public string ToElapsedMonthsSQL(string input)
		{
			// Counts months from day 0, not from now, which gives an absolute month number rather
			// than an elapsed one.
			return string.Format("DATEDIFF(MONTH, 0, {0})", input);
		}

		public override string FilterToString(bool includeCombination, QueryColumn column)
		{
			return base.FilterToString(includeCombination, column);
		}
	}
}
