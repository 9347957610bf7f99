/*
 * Base for one filter condition on a column. It holds a condition, an and/or combination with the
 * previous filter, and two untyped values, the second of which only Between uses. Subclasses
 * override IsValid, ToSql and FilterToString to type and format the values. They then call
 * ConstructFilterSQL and ConstructFilterString, which pass the condition and the formatted parts
 * to QueryFilterHelperUtility templates. The static sentinels mark unset numbers and dates.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Globalization;
	using System.Text;
	using System.Xml.Serialization;
	using Fenvolia.cSupport.Services;

	[Serializable]
	[XmlRoot("QueryFilter")]
	public class QueryFilter
	{
		#region Properties

		/// <summary>
		/// These are shared, writable statics that the subclasses compare against to detect unset
		/// values, so changing one affects every filter.
		/// </summary>
		[XmlIgnore]
		public static int NumericEmptyValue = -1;

		[XmlIgnore]
		public static int YearEmptyValue = DateTime.MinValue.Year;

		[XmlIgnore]
		public static DateTime DateEmptyValue = DateTime.MinValue;

		public FilterConditions FilterCondition { get; set; }

		public FilterCombinationTypes FilterCombination { get; set; }

		/// <summary>
		/// Boxed values whose runtime type each subclass expects, such as int or DateTime. The
		/// parameterless constructor leaves them null.
		/// </summary>
		public object Value1 { get; set; }

		public object Value2 { get; set; }

		#endregion Properties

		#region Construstors

		public QueryFilter()
		{
		}

		public QueryFilter(FilterConditions condition, FilterCombinationTypes combination)
		{
			FilterCondition = condition;
			FilterCombination = combination;
			// Empty strings stop Value1.ToString() from failing on a fresh filter. Typed
			// subclasses then replace them with their own sentinels.
			Value1 = string.Empty;
			Value2 = string.Empty;
		}

		#endregion Constructors

		#region Methods

		public virtual bool IsValid()
		{
			// Only None is rejected here, and subclasses add their value checks on top of this.
			return (FilterCondition != FilterConditions.None);
		}

		public virtual string FilterToString(bool includeCombination, QueryColumn column)
		{
			return ConstructFilterString(Value1.ToString(), Value2.ToString(), includeCombination);
		}

		public virtual string ToSql(QueryColumn column)
		{
			return ConstructFilterSQL(column.GetSQLForWhereClause(), ToSqlValue(Value1), ToSqlValue(Value2));
		}

		private static string ToSqlValue(object value)
		{
			// Boxed numeric types are written unquoted in invariant form, so 1.5 stays 1.5 under
			// every culture.
			if (value is int || value is long || value is short || value is byte || value is decimal || value is double || value is float)
			{
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}

			string text = value.ToString();
			decimal number;
			// Non-string values whose text parses as a number are also written unquoted. Strings
			// are always quoted even when numeric, so "42" becomes N'42'.
			if (!(value is string) && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
			{
				return number.ToString(CultureInfo.InvariantCulture);
			}

			// Everything else becomes an N-prefixed literal with embedded quotes doubled, so it's
			// gives N'it''s'.
			return string.Format("N'{0}'", text.Replace("'", "''"));
		}

		protected string ConstructFilterString(string value1, string value2, bool includeCombination)
		{
			string combinationClause = string.Empty;

			if (includeCombination)
			{
				// Any value other than And, which here means only Or, yields " or ".
				combinationClause = ( FilterCombination == FilterCombinationTypes.And ? " and " : " or " );
			}

			// None yields no text at all, even when a combination word was requested.
			if (FilterCondition == FilterConditions.None)
			{
				return string.Empty;
			}

			string filterString = combinationClause + QueryFilterHelperUtility.ConditionToStringWithValuePlaceholders(FilterCondition);

			// Only Between fills the second placeholder, and other templates receive just value1.
			if (FilterCondition == FilterConditions.Between)
			{
				return string.Format(filterString, value1, value2);
			}

			return string.Format(filterString, value1);
		}

		protected string ConstructFilterSQL(string formattedColumn, string formattedValue1, string formattedValue2)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append(QueryFilterHelperUtility.FilterToSQL(FilterCondition, formattedColumn, formattedValue1, formattedValue2));

			return sb.ToString();
		}
		#endregion

		#region Nested type: FilterCombinationTypes
		[Serializable]
		public enum FilterCombinationTypes
		{
			Or,
			And
		}
		#endregion

		#region Nested type: FilterConditions
		[Serializable]
		public enum FilterConditions
		{
			None,
			Contains,
			DoesNotContain,
			Is,
			IsNot,
			StartsWith,
			EndsWith,
			Before,
			After,
			Between,
			/// <summary>
			/// The explicit numbers fix the underlying values of Yes and FutureDate and of each
			/// member after them, leaving gaps below each.
			/// </summary>
			Yes = 13,
			No,
			Me,
			MyGroups,
			MyLocations,
			IsNull,
			IsNotNull,
			GreaterThan,
			LessThan,
			FutureDate = 23,
			Today,
			CurrentWeek,
			CurrentMonth,
			CurrentQuarter,
			CurrentYear,
			Yesterday,
			LastWeek,
			LastMonth,
			LastQuarter,
			LastYear,
			MyPrimaryGroups,
			LastNMinutes,
			NextNMinutes,
			NextNDays,
			LastNDays
		}
		#endregion

		#region Nested type: FilterTypes
		[Serializable]
		public enum FilterTypes
		{
			/// <summary>
			/// None is -1, so String takes 0 and the rest follow in order.
			/// </summary>
			None = -1,
			String,
			Boolean,
			Date,
			Number,
			Enum,
			SupportRep,
			SupportRepGroup
		}
		#endregion
	}
}
