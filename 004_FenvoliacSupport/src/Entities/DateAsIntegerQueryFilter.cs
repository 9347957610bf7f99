/*
 * Filters a date column by a whole number of days or minutes relative to now, held as boxed
 * integers in Value1 and Value2. The integer properties replace a null value with the -1 sentinel,
 * and validation rejects both -1 and 0. ToSql and FilterToString choose their formatting by
 * whether the condition counts days or minutes, then hand off to the base ConstructFilterSQL and
 * ConstructFilterString.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;

	[Serializable]
	public class DateAsIntegerQueryFilter : DateQueryFilter
	{
		public DateAsIntegerQueryFilter()
        {
        }

		public DateAsIntegerQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
			// These overwrite the DateTime sentinels that DateQueryFilter's constructor set, which
			// the (int) casts below could not unbox.
			Value1 = NumericEmptyValue;
			Value2 = NumericEmptyValue;
		}

		#region Methods
		[XmlIgnore]
		public int Value1ToInteger
		{
			get {
				// Reading turns a null into -1 and stores it back, so the getter changes Value1. A
				// boxed value of any type other than int throws InvalidCastException on the cast.
				if (Value1 == null)
				{
					Value1 = NumericEmptyValue;
				}
				return (int)Value1; }
			set { Value1 = value; }
		}

		[XmlIgnore]
		public int Value2ToInteger
		{
			get {
				if (Value2 == null)
				{
					Value2 = NumericEmptyValue;
				}
				return (int)Value2; }
			set { Value2 = value; }
		}

		public override bool IsValid()
		{
			return (base.IsValid() && AreValuesValid());
		}

		private bool AreValuesValid()
		{
			// Zero counts as unset just like -1, so a count of 0 days or minutes never passes
			// IsValid.
			bool value1Valid = ( Value1ToInteger != NumericEmptyValue && Value1ToInteger != 0);
			bool value2Valid = ( Value2ToInteger != NumericEmptyValue && Value2ToInteger != 0);

			if (FilterCondition == FilterConditions.Between)
			{
				//if "Between" we need both dates to be valid, otherwise just the first date has to be valid
				return (value1Valid && value2Valid);
			}
			else
			{
				return value1Valid;
			}
		}

		public override string ToSql(QueryColumn column)
		{
			string output = string.Empty;

			if (FilterCondition == FilterConditions.NextNDays || FilterCondition == FilterConditions.LastNDays)
			{
				// Day counts are compared with the column truncated to midnight, and minute counts
				// with the raw column. For any other condition, output stays empty and is passed
				// on as the column text.
				output = ToDateOnlySQL(column.GetSQLForWhereClause());
			}
			else if (FilterCondition == FilterConditions.NextNMinutes || FilterCondition == FilterConditions.LastNMinutes)
			{
				output = column.GetSQLForWhereClause();
			}

			return ConstructFilterSQL(output, Value1ToInteger.ToString(), Value2ToInteger.ToString());
		}

		public override string FilterToString(bool includeCombination, QueryColumn column)
		{
			string output = string.Empty;

			if (FilterCondition == FilterConditions.NextNDays || FilterCondition == FilterConditions.LastNDays)
			{
				output = ConstructFilterString(Value1.ToString(), Value2.ToString(), includeCombination);
			}
			else if (FilterCondition == FilterConditions.NextNMinutes || FilterCondition == FilterConditions.LastNMinutes)
			{
				// Example: a Value1 of 90 shows as "1 hours 30 minutes", while day counts show the
				// raw number instead.
				output = ConstructFilterString(MinutesToHoursMinutesString(Value1ToInteger), MinutesToHoursMinutesString(Value2ToInteger), includeCombination);
			}

			return output;
		}
		#endregion
	}
}
