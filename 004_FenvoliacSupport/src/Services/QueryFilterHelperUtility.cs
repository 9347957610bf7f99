/*
 * Validates, builds and renders query filter conditions. Filters are created by
 * CreateFilterForCondition or CreateFilterForColumn, which pick a filter subclass from the
 * column's FilterType and DateFormat and then check the condition with IsConditionValidForFilter,
 * throwing ArgumentException when it is rejected. FilterToSQL turns a condition plus already
 * formatted column and value text into a T-SQL WHERE fragment built on GETDATE, DATEPART and
 * DATEADD. ConditionToStringWithValuePlaceholders gives display text with {0} and {1} slots, and
 * FilterRequiresInput reuses that text to decide whether a non-date filter needs a value. All
 * methods are static and share no state.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services {
	public class QueryFilterHelperUtility {
		/// <summary>
		/// Tests the runtime type of the filter in a fixed order, so a filter that passes several
		/// of the type tests gets the list of the first one that matches. dateFormat is read only
		/// when the filter is a DateAsIntegerQueryFilter; it then selects the Date, DateTime or
		/// Time list.
		/// </summary>
		public static bool IsConditionValidForFilter (QueryFilter.FilterConditions condition, QueryFilter filter, QueryColumn.DateColumnFormat dateFormat) {
			bool ret = false;
			// None is accepted for every filter, even a null one, before any type test runs; the
			// single-argument CreateFilterForColumn relies on this to build an empty filter for
			// any column.
			if (condition == QueryFilter.FilterConditions.None) {
				return true;
			}
			// Date-only values get equality, null checks, ranges and whole-day relative periods,
			// plus FutureDate, but none of the minute-based conditions.
			if (filter is DateOnlyQueryFilter || (filter is DateAsIntegerQueryFilter && dateFormat == QueryColumn.DateColumnFormat.Date)) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.Before || condition == QueryFilter.FilterConditions.After ||
						condition == QueryFilter.FilterConditions.Between || condition == QueryFilter.FilterConditions.NextNDays ||
						condition == QueryFilter.FilterConditions.LastNDays || condition == QueryFilter.FilterConditions.Today || condition == QueryFilter.FilterConditions.CurrentWeek ||
						condition == QueryFilter.FilterConditions.CurrentMonth || condition == QueryFilter.FilterConditions.CurrentQuarter || condition == QueryFilter.FilterConditions.CurrentYear ||
						condition == QueryFilter.FilterConditions.Yesterday || condition == QueryFilter.FilterConditions.LastWeek || condition == QueryFilter.FilterConditions.LastMonth ||
						condition == QueryFilter.FilterConditions.LastQuarter || condition == QueryFilter.FilterConditions.LastYear ||
						condition == QueryFilter.FilterConditions.FutureDate;
			} else if (filter is DateTimeQueryFilter || (filter is DateAsIntegerQueryFilter && dateFormat == QueryColumn.DateColumnFormat.DateTime)) {
				// Date-time values get the same set as date-only values without FutureDate, and
				// add LastNMinutes and NextNMinutes because they carry a time of day.
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.Before || condition == QueryFilter.FilterConditions.After ||
						condition == QueryFilter.FilterConditions.Between || condition == QueryFilter.FilterConditions.NextNDays || condition == QueryFilter.FilterConditions.LastNDays ||
						condition == QueryFilter.FilterConditions.LastNMinutes || condition == QueryFilter.FilterConditions.NextNMinutes || condition == QueryFilter.FilterConditions.Today ||
						condition == QueryFilter.FilterConditions.CurrentWeek || condition == QueryFilter.FilterConditions.CurrentMonth ||
						condition == QueryFilter.FilterConditions.CurrentQuarter || condition == QueryFilter.FilterConditions.CurrentYear || condition == QueryFilter.FilterConditions.Yesterday ||
						condition == QueryFilter.FilterConditions.LastWeek || condition == QueryFilter.FilterConditions.LastMonth || condition == QueryFilter.FilterConditions.LastQuarter ||
						condition == QueryFilter.FilterConditions.LastYear;
			} else if (filter is TimeQueryFilter || (filter is DateAsIntegerQueryFilter && dateFormat == QueryColumn.DateColumnFormat.Time)) {
				// Time values allow only ordering, ranges and minute windows, so Is, IsNot and the
				// null checks are rejected here.
				ret =
					condition == QueryFilter.FilterConditions.Before || condition == QueryFilter.FilterConditions.After || condition == QueryFilter.FilterConditions.Between ||
						condition == QueryFilter.FilterConditions.LastNMinutes || condition == QueryFilter.FilterConditions.NextNMinutes;
			} else if (filter is ElapsedTimeQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.GreaterThan ||
						condition == QueryFilter.FilterConditions.LessThan;
			} else if (filter is ElapsedDaysQueryFilter) {
				// Same as elapsed time plus Between.
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.GreaterThan ||
						condition == QueryFilter.FilterConditions.LessThan || condition == QueryFilter.FilterConditions.Between;
			} else if (filter is MonthYearQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.Before ||
						condition == QueryFilter.FilterConditions.After || condition == QueryFilter.FilterConditions.Between;
			} else if (filter is YearQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.Before ||
						condition == QueryFilter.FilterConditions.After || condition == QueryFilter.FilterConditions.Between;
			} else if (filter is BooleanQueryFilter) {
				// Only Yes and No, which FilterToSQL renders as = 1 and = 0.
				ret = condition == QueryFilter.FilterConditions.Yes || condition == QueryFilter.FilterConditions.No;
			} else if (filter is EnumQueryFilter) {
				ret = condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot;
			} else if (filter is NumberQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.GreaterThan ||
						condition == QueryFilter.FilterConditions.LessThan;
			} else if (filter is StringQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.StartsWith || condition == QueryFilter.FilterConditions.EndsWith ||
						condition == QueryFilter.FilterConditions.Contains || condition == QueryFilter.FilterConditions.DoesNotContain;
			} else if (filter is SupportRepQueryFilter) {
				// Adds the Me, MyLocations, MyGroups and MyPrimaryGroups conditions to the string
				// set. FilterToSQL has no case for these four, so it returns an empty string for
				// them.
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.StartsWith || condition == QueryFilter.FilterConditions.EndsWith ||
						condition == QueryFilter.FilterConditions.Contains || condition == QueryFilter.FilterConditions.DoesNotContain || condition == QueryFilter.FilterConditions.Me ||
						condition == QueryFilter.FilterConditions.MyLocations || condition == QueryFilter.FilterConditions.MyGroups || condition == QueryFilter.FilterConditions.MyPrimaryGroups;
			} else if (filter is SupportRepGroupQueryFilter) {
				ret =
					condition == QueryFilter.FilterConditions.Is || condition == QueryFilter.FilterConditions.IsNot || condition == QueryFilter.FilterConditions.IsNull ||
						condition == QueryFilter.FilterConditions.IsNotNull || condition == QueryFilter.FilterConditions.StartsWith || condition == QueryFilter.FilterConditions.EndsWith ||
						condition == QueryFilter.FilterConditions.Contains || condition == QueryFilter.FilterConditions.DoesNotContain || condition == QueryFilter.FilterConditions.MyGroups ||
						condition == QueryFilter.FilterConditions.MyPrimaryGroups;
			}

			// Stays false when no branch matched, for example a null filter with any condition
			// other than None, because an is test on null is false.
			return ret;
		}

		/// <summary>
		/// The column and value text are placed into the SQL exactly as given, with no quoting or
		/// escaping added here; only the LIKE cases strip the enclosing quotes and wrap the value
		/// in N'...' again. formattedValue2 is used only by Between. Any condition without a case,
		/// such as None or Me, yields an empty string.
		/// </summary>
		public static string FilterToSQL (QueryFilter.FilterConditions condition, string formattedColumn, string formattedValue1, string formattedValue2) {

			StringBuilder sql = new StringBuilder();

			switch (condition) {
				case QueryFilter.FilterConditions.Is:
					// With formattedColumn t.Status and formattedValue1 N'Open' this gives
					// t.Status = N'Open'.
					sql.Append(formattedColumn).AppendFormat(" = {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.IsNot:
					sql.Append(formattedColumn).AppendFormat(" <> {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.Contains:
					// LikeText turns N'abc' into abc, and the pattern becomes LIKE N'%abc%'. Any %
					// or _ inside the value keeps its LIKE wildcard meaning.
					sql.Append(formattedColumn).AppendFormat(" LIKE N'%{0}%'", LikeText(formattedValue1));
					break;
				case QueryFilter.FilterConditions.DoesNotContain:
					sql.Append(formattedColumn).AppendFormat(" NOT LIKE N'%{0}%'", LikeText(formattedValue1));
					break;
				case QueryFilter.FilterConditions.StartsWith:
					// The wildcard goes only after the text, so N'ab' gives LIKE N'ab%'.
					sql.Append(formattedColumn).AppendFormat(" LIKE N'{0}%'", LikeText(formattedValue1));
					break;
				case QueryFilter.FilterConditions.EndsWith:
					sql.Append(formattedColumn).AppendFormat(" LIKE N'%{0}'", LikeText(formattedValue1));
					break;
				case QueryFilter.FilterConditions.IsNull:
					// The null checks ignore both values.
					sql.Append(formattedColumn).Append(" IS NULL");
					break;
				case QueryFilter.FilterConditions.IsNotNull:
					sql.Append(formattedColumn).Append(" IS NOT NULL");
					break;
				case QueryFilter.FilterConditions.Yes:
					sql.Append(formattedColumn).Append(" = 1");
					break;
				case QueryFilter.FilterConditions.No:
					sql.Append(formattedColumn).Append(" = 0");
					break;
				case QueryFilter.FilterConditions.Before:
					// Before/After emit the same operators as LessThan/GreaterThan; the conditions
					// are kept apart for their display text and for the filter types that allow
					// them.
					sql.Append(formattedColumn).AppendFormat(" < {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.After:
					sql.Append(formattedColumn).AppendFormat(" > {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.Between:
					// SQL BETWEEN includes both ends, so 5 and 10 gives col BETWEEN 5 AND 10 and
					// matches 5 and 10 as well.
					sql.Append(formattedColumn).AppendFormat(" BETWEEN {0} AND {1}", formattedValue1, formattedValue2);
					break;
				case QueryFilter.FilterConditions.GreaterThan:
					sql.Append(formattedColumn).AppendFormat(" > {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.LessThan:
					sql.Append(formattedColumn).AppendFormat(" < {0}", formattedValue1);
					break;
				case QueryFilter.FilterConditions.FutureDate:
					// Compares with the current server date and time, so a value later today
					// already counts as future.
					sql.Append(formattedColumn).AppendFormat(" > GETDATE()");
					break;
				case QueryFilter.FilterConditions.Today:
					// Matches year, month and day separately instead of testing a range, so the
					// time of day in the column does not matter.
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, GETDATE()) AND  DATEPART(mm,{0}) = DATEPART(mm, GETDATE()) AND DATEPART(dd,{0}) = DATEPART(dd, GETDATE())", formattedColumn);
					break;
				case QueryFilter.FilterConditions.CurrentWeek:
					// Week numbers follow the server's ww week numbering; because the year must
					// match too, in a week that spans New Year only the days in the current
					// calendar year match.
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, GETDATE()) AND  DATEPART(ww,{0}) = DATEPART(ww, GETDATE())", formattedColumn);
					break;
				case QueryFilter.FilterConditions.CurrentMonth:
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, GETDATE()) AND  DATEPART(mm,{0}) = DATEPART(mm, GETDATE())", formattedColumn);
					break;
				case QueryFilter.FilterConditions.CurrentQuarter:
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, GETDATE()) AND  DATEPART(qq,{0}) = DATEPART(qq, GETDATE())", formattedColumn);
					break;
				case QueryFilter.FilterConditions.CurrentYear:
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, GETDATE())", formattedColumn);
					break;
				case QueryFilter.FilterConditions.Yesterday:
					// Shifts GETDATE back one day before taking each part; dd and day are the same
					// unit.
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, DATEADD(dd, -1, GETDATE())) AND  DATEPART(mm,{0}) = DATEPART(mm, DATEADD(dd, -1, GETDATE())) AND DATEPART(dd,{0}) = DATEPART(dd, DATEADD(day, -1, GETDATE()))", formattedColumn);
					break;
				case QueryFilter.FilterConditions.LastWeek:
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, DATEADD(ww, -1, GETDATE())) AND  DATEPART(ww,{0}) = DATEPART(ww, DATEADD(ww, -1, GETDATE()))", formattedColumn);
					break;
				case QueryFilter.FilterConditions.LastMonth:
					// The shifted date supplies both parts, so when this runs in January the shift
					// lands in December and the year part becomes the previous year.
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, DATEADD(mm, -1, GETDATE())) AND  DATEPART(mm,{0}) = DATEPART(mm, DATEADD(mm, -1, GETDATE()))", formattedColumn);
					break;
				case QueryFilter.FilterConditions.LastQuarter:
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, DATEADD(qq, -1, GETDATE())) AND  DATEPART(qq,{0}) = DATEPART(qq, DATEADD(qq, -1, GETDATE()))", formattedColumn);
					break;
				case QueryFilter.FilterConditions.LastYear:
					// Matches the whole previous calendar year.
					sql.AppendFormat("DATEPART(yy,{0}) = DATEPART(yy, DATEADD(yy, -1, GETDATE()))", formattedColumn);
					break;
				case QueryFilter.FilterConditions.NextNDays:
					// The range starts tomorrow and ends N days from now. For N = 3, tomorrow and
					// the day three days ahead are both cut to midnight below.
					string fromDateNextN = "DATEADD(dd, 1, GETDATE())";
					string toDateNextN = string.Format("DATEADD(dd, {0}, GETDATE())", formattedValue1);
					// DATEADD(DAY, DATEDIFF(DAY, 0, x), 0) counts whole days from day zero and
					// adds them back, which drops the time part. The upper bound is therefore
					// midnight at the start of the Nth day.
					sql.Append(formattedColumn).AppendFormat(" BETWEEN DATEADD(DAY, DATEDIFF(DAY, 0, {0}), 0)  AND DATEADD(DAY, DATEDIFF(DAY, 0, {1}), 0)", fromDateNextN, toDateNextN);
					break;
				case QueryFilter.FilterConditions.LastNDays:
					string toDateLastN = "DATEADD(dd, -1, GETDATE())";
					// The value is placed after a minus sign, so it is expected to be a plain
					// count. For N = 7 the range runs from midnight seven days ago to midnight
					// yesterday, so today is never included.
					string fromDateLastN = string.Format("DATEADD(dd, -{0}, GETDATE())", formattedValue1);
					sql.Append(formattedColumn).AppendFormat(" BETWEEN DATEADD(DAY, DATEDIFF(DAY, 0, {0}), 0)  AND DATEADD(DAY, DATEDIFF(DAY, 0, {1}), 0)", fromDateLastN, toDateLastN);
					break;
				case QueryFilter.FilterConditions.NextNMinutes:
					// n is the minute unit. The window runs from the current instant to N minutes
					// ahead, with no cut to midnight, so 30 covers exactly the next half hour.
					sql.Append(formattedColumn).AppendFormat(" BETWEEN GETDATE() AND DATEADD(n, {0}, GETDATE())", formattedValue1);
					break;
				case QueryFilter.FilterConditions.LastNMinutes:
					// Mirror of the case above: from N minutes ago up to the current instant.
					sql.Append(formattedColumn).AppendFormat(" BETWEEN DATEADD(n, -{0}, GETDATE()) AND GETDATE()", formattedValue1);
					break;
			}

			// Empty when the switch matched no case, so callers get no clause text for unsupported
			// conditions.
			return sql.ToString();
		}

		/// <summary>
		/// The text of a formatted value (N'...', '...' or a number) for a LIKE pattern: only the
		/// enclosing quotes go, so a value ending in N keeps it and doubled quotes stay doubled.
		/// </summary>
		private static string LikeText (string formattedValue) {
			// ^N?' removes a leading N' or ' and '$ removes one trailing quote, both in a single
			// pass: N'abc' becomes abc, and a bare number such as 42 is returned unchanged.
			return Regex.Replace(formattedValue, "^N?'|'$", string.Empty);
		}

		/// <summary>
		/// Returns display text whose {0} and {1} slots the caller fills with string.Format; None
		/// and any condition without a case give an empty string. FilterRequiresInput treats a {0}
		/// in this text as meaning that a value must be entered, so adding or removing a
		/// placeholder here changes that result.
		/// </summary>
		public static string ConditionToStringWithValuePlaceholders (QueryFilter.FilterConditions condition) {

			StringBuilder ret = new StringBuilder();

			switch (condition) {
				case QueryFilter.FilterConditions.Is:
					ret.Append("Is {0}");
					break;
				case QueryFilter.FilterConditions.IsNot:
					ret.Append("Is Not {0}");
					break;
				case QueryFilter.FilterConditions.Yes:
					ret.Append("Is True");
					break;
				case QueryFilter.FilterConditions.No:
					ret.Append("Is False");
					break;
				case QueryFilter.FilterConditions.Contains:
					ret.Append("Contains {0}");
					break;
				case QueryFilter.FilterConditions.DoesNotContain:
					ret.Append("Does not contain {0}");
					break;
				case QueryFilter.FilterConditions.StartsWith:
					ret.Append("Starts with {0}");
					break;
				case QueryFilter.FilterConditions.EndsWith:
					ret.Append("Ends with {0}");
					break;
				case QueryFilter.FilterConditions.IsNull:
					ret.Append("Is Null");
					break;
				case QueryFilter.FilterConditions.IsNotNull:
					ret.Append("Is Not Null");
					break;
				case QueryFilter.FilterConditions.Me:
					ret.Append("Is Me");
					break;
				case QueryFilter.FilterConditions.MyGroups:
					ret.Append("Is in My Groups");
					break;
				case QueryFilter.FilterConditions.MyPrimaryGroups:
					ret.Append("Is My Primary Group");
					break;
				case QueryFilter.FilterConditions.MyLocations:
					ret.Append("Is in My Location");
					break;
				case QueryFilter.FilterConditions.Before:
					ret.Append("Is Before {0}");
					break;
				case QueryFilter.FilterConditions.After:
					ret.Append("Is After {0}");
					break;
				case QueryFilter.FilterConditions.Between:
					// The only text with two slots, matching the two values that FilterToSQL uses
					// for Between.
					ret.Append("Is Between {0} and {1}");
					break;
				case QueryFilter.FilterConditions.GreaterThan:
					ret.Append("Is Greater Than {0}");
					break;
				case QueryFilter.FilterConditions.LessThan:
					ret.Append("Is Less Than {0}");
					break;
				case QueryFilter.FilterConditions.FutureDate:
					ret.Append("Is at a Future Date");
					break;
				case QueryFilter.FilterConditions.Today:
					ret.Append("Is Today");
					break;
				case QueryFilter.FilterConditions.CurrentWeek:
					ret.Append("Is Within the Current Week");
					break;
				case QueryFilter.FilterConditions.CurrentMonth:
					ret.Append("Is Within the Current Month");
					break;
				case QueryFilter.FilterConditions.CurrentQuarter:
					ret.Append("Is Within the Current Quarter");
					break;
				case QueryFilter.FilterConditions.CurrentYear:
					ret.Append("Is Within the Current Year");
					break;
				case QueryFilter.FilterConditions.Yesterday:
					ret.Append("Is Yesterday");
					break;
				case QueryFilter.FilterConditions.LastWeek:
					ret.Append("Is Within the Last Week");
					break;
				case QueryFilter.FilterConditions.LastMonth:
					ret.Append("Is Within the Last Month");
					break;
				case QueryFilter.FilterConditions.LastQuarter:
					ret.Append("Is Within the Last Quarter");
					break;
				case QueryFilter.FilterConditions.LastYear:
					ret.Append("Is Within the Last Year");
					break;
				case QueryFilter.FilterConditions.NextNDays:
					ret.Append("Is Within the Next {0} Days");
					break;
				case QueryFilter.FilterConditions.LastNDays:
					ret.Append("Is Within the Last {0} Days");
					break;
				case QueryFilter.FilterConditions.NextNMinutes:
					// Unlike NextNDays, no unit word follows the slot.
					ret.Append("Is Within the Next {0}");
					break;
				case QueryFilter.FilterConditions.LastNMinutes:
					ret.Append("Is Within the Last {0}");
					break;
			}

			return ret.ToString();
		}

		/// <summary>
		/// Defaults to no condition and And combination. None passes validation for every filter
		/// type, so this overload throws only when the column's FilterType or DateFormat cannot be
		/// mapped.
		/// </summary>
		public static QueryFilter CreateFilterForColumn (QueryColumn column) {
			QueryFilter.FilterConditions condition = QueryFilter.FilterConditions.None;
			QueryFilter.FilterCombinationTypes combination = QueryFilter.FilterCombinationTypes.And;
			return CreateFilterForColumn(column, condition, combination);
		}

		/// <summary>
		/// Picks the subclass from column.FilterType, and for Date columns also from
		/// column.DateFormat, then validates the condition against the instance it built. A null
		/// column throws NullReferenceException at the first property access.
		/// </summary>
		public static QueryFilter CreateFilterForColumn (QueryColumn column, QueryFilter.FilterConditions condition, QueryFilter.FilterCombinationTypes combination) {
			QueryFilter ret;
			switch (column.FilterType) {
				case QueryFilter.FilterTypes.Date:
					switch (column.DateFormat) {
						case QueryColumn.DateColumnFormat.Date:
							ret = new DateOnlyQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.DateTime:
							ret = new DateTimeQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.Time:
							ret = new TimeQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.ElapsedDays:
							ret = new ElapsedDaysQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.Elapsed:
							ret = new ElapsedTimeQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.MonthYear:
							ret = new MonthYearQueryFilter(condition, combination);
							break;
						case QueryColumn.DateColumnFormat.Year:
							ret = new YearQueryFilter(condition, combination);
							break;
						default:
							// Catches DateColumnFormat.None and any other format not listed, so a
							// Date column must carry one of the seven formats.
							throw new ArgumentException("DateFormat can not be None");
					}
					break;
				case QueryFilter.FilterTypes.Boolean:
					ret = new BooleanQueryFilter(condition, combination);
					break;
				case QueryFilter.FilterTypes.Enum:
					ret = new EnumQueryFilter(condition, combination);
					break;
				case QueryFilter.FilterTypes.Number:
					ret = new NumberQueryFilter(condition, combination);
					break;
				case QueryFilter.FilterTypes.String:
					ret = new StringQueryFilter(condition, combination);
					break;
				case QueryFilter.FilterTypes.SupportRep:
					ret = new SupportRepQueryFilter(condition, combination);
					break;
				case QueryFilter.FilterTypes.SupportRepGroup:
					ret = new SupportRepGroupQueryFilter(condition, combination);
					break;
				default:
					throw new ArgumentException("Column data type can not be None");
			}
			// Validation runs after construction because IsConditionValidForFilter decides by the
			// runtime type of the filter. The built filter is discarded when the check fails.
			if (!QueryFilterHelperUtility.IsConditionValidForFilter(condition, ret, column.DateFormat))
				throw new ArgumentException(string.Format("Condition {0} is not valid for column of type {1} and {2} data format.", condition.ToString(), column.FilterType.ToString(), column.DateFormat.ToString()));
			return ret;
		}

		/// <summary>
		/// Create filter based on condition and column passed in.  Will create a special DateAsInteger filter for date columns when Last N days or Next N days are selected.
		/// </summary>
		public static QueryFilter CreateFilterForCondition (QueryFilter.FilterConditions condition, QueryColumn column, QueryFilter.FilterCombinationTypes combination) {
			// The four sliding-window conditions get a DateAsIntegerQueryFilter instead of the
			// column's own filter type; the column's FilterType is not checked on this path and is
			// used only in the error message. Validation uses a throwaway parameterless instance,
			// because for this type only column.DateFormat decides: Date allows the two day
			// conditions, DateTime allows all four, and Time allows only the two minute
			// conditions.
			if (condition == QueryFilter.FilterConditions.LastNDays || condition == QueryFilter.FilterConditions.LastNMinutes || condition == QueryFilter.FilterConditions.NextNDays || condition == QueryFilter.FilterConditions.NextNMinutes) {
				if (IsConditionValidForFilter(condition, new DateAsIntegerQueryFilter(), column.DateFormat))
					return new DateAsIntegerQueryFilter(condition, combination);
				else
					throw new ArgumentException(string.Format("Condition {0} is not valid for column of type {1} and {2} data format.", condition.ToString(), column.FilterType.ToString(), column.DateFormat.ToString()));
			} else
				return CreateFilterForColumn(column, condition, combination);
		}

		/// <summary>
		/// None never needs input. Date filters are decided by an explicit list of conditions that
		/// take no value, while every other filter is decided by whether its display text has a {0}
		/// slot. For example, Contains on a string filter gives "Contains {0}" and returns true,
		/// while IsNull, Yes and Me return false.
		/// </summary>
		public static bool FilterRequiresInput (QueryFilter filter) {
			if (filter.FilterCondition != QueryFilter.FilterConditions.None) {
				// Every date condition not in this list needs a value, for example Is, Before,
				// Between and NextNDays. A new date condition that takes no value must be added
				// here, or it will be reported as needing input.
				if (filter is DateQueryFilter && (
					filter.FilterCondition != QueryFilter.FilterConditions.FutureDate &&
					filter.FilterCondition != QueryFilter.FilterConditions.Today &&
					filter.FilterCondition != QueryFilter.FilterConditions.CurrentWeek &&
					filter.FilterCondition != QueryFilter.FilterConditions.CurrentMonth &&
					filter.FilterCondition != QueryFilter.FilterConditions.CurrentQuarter &&
					filter.FilterCondition != QueryFilter.FilterConditions.CurrentYear &&
					filter.FilterCondition != QueryFilter.FilterConditions.Yesterday &&
					filter.FilterCondition != QueryFilter.FilterConditions.LastWeek &&
					filter.FilterCondition != QueryFilter.FilterConditions.LastMonth &&
					filter.FilterCondition != QueryFilter.FilterConditions.LastQuarter &&
					filter.FilterCondition != QueryFilter.FilterConditions.LastYear &&
					filter.FilterCondition != QueryFilter.FilterConditions.IsNull &&
					filter.FilterCondition != QueryFilter.FilterConditions.IsNotNull))
					return true;
				// The !(filter is DateQueryFilter) test keeps date filters whose condition is in
				// the list above from reaching the placeholder check, so they fall through to
				// false.
				if (!(filter is DateQueryFilter) && ConditionToStringWithValuePlaceholders(filter.FilterCondition).Contains("{0}"))
					return true;
			}
			return false;
		}
	}
}
