/*
 * Filters a column on full date and time. Both values are boxed DateTime, with null defaulting to
 * DateTime.MinValue. IsValid skips the value check for conditions that need no input, ToSql
 * compares the raw column against converted literals, and FilterToString shows only the date part.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;

	[Serializable]
	public class DateTimeQueryFilter : DateQueryFilter
	{
		public DateTimeQueryFilter()
        {
        }

		public DateTimeQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
		}

		[XmlIgnore]
		public DateTime Value1ToDate
		{
			get {
				if (Value1 == null)
				{
					// Null is replaced and written back to Value1. A value that is not a DateTime
					// throws InvalidCastException.
					Value1 = DateEmptyValue;
				}
				return (DateTime)Value1; }
			set { Value1 = value; }
		}

		[XmlIgnore]
		public DateTime Value2ToDate
		{
			get {
				if (Value2 == null)
				{
					Value2 = DateEmptyValue;
				}
				return (DateTime)Value2; }
			set { Value2 = value; }
		}

		public override bool IsValid()
		{
			return (base.IsValid() && AreValuesValid());
		}

		private bool AreValuesValid()
		{
			if (!FilterRequiresInput())
			{
				//'None'/FutureDate/Today/etc don't require input, so naturally the user inputted values are valid, since there's no dependency on those
				return true;
			}

			// A date equal to DateTime.MinValue is treated as unset.
			bool value1Valid = ( Value1ToDate != DateEmptyValue);
			bool value2Valid = ( Value2ToDate != DateEmptyValue);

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
			// The column is left untouched, so the time of day takes part in the comparison,
			// unlike in DateOnlyQueryFilter.
			string formattedColumnValue = column.GetSQLForWhereClause();

			// Invariant-culture text gives a month/day/year literal with 24-hour time whatever the
			// current culture, and CONVERT then turns it into a DATETIME.
			string formattedValue1 = ToDateInYYMMDDStyleSQL(string.Format("'{0}'", ToInvariantCultureDateString(Value1ToDate)));
			string formattedValue2 = ToDateInYYMMDDStyleSQL(string.Format("'{0}'", ToInvariantCultureDateString(Value2ToDate)));

			return ConstructFilterSQL(formattedColumnValue, formattedValue1, formattedValue2);
		}

		public override string FilterToString(bool includeCombination, QueryColumn column)
		{
			// Only the short date is shown, in the current culture, even though the SQL also
			// compares times.
			return ConstructFilterString(ToShortDateString(Value1ToDate), ToShortDateString(Value2ToDate), includeCombination);
		}
	}
}
