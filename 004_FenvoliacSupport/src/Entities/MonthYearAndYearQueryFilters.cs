using System;
using System.Globalization;

using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Month/year filter: both bounds are held as DateTime in Value1/Value2, and only their month
    /// and year are meant to be set through the int properties below.
    /// </summary>
    [Serializable]
    public class MonthYearQueryFilter : DateQueryFilter
    {
        #region Constructor

        /// <summary>
        /// Needed for XML far
        /// </summary>
        public MonthYearQueryFilter() : base() { }

        public MonthYearQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
            : base(condition, combination)
        {
        }

        #endregion

        /// <summary>
        /// Access the Value1 property as a datetime variable
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected DateTime Value1ToDate
        {
            // Unboxing throws if Value1 is null or holds anything other than a DateTime, so every
            // accessor below depends on Value1 holding a date.
            get { return (DateTime)Value1; }
            set { Value1 = value; }
        }

        /// <summary>
        /// Access the Value2 property as a datetime variable
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected DateTime Value2ToDate
        {
            get { return (DateTime)Value2; }
            set { Value2 = value; }
        }

        /// <summary>
        /// Get or set the Month1 (#1) as an int.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Month1
        {
            get { return Value1ToDate.Month; }
            // The existing day is kept, so a month shorter than that day throws
            // ArgumentOutOfRangeException. For example, 31 January with Month1 = 2 fails.
            set { Value1ToDate = new DateTime(Value1ToDate.Year, value, Value1ToDate.Day); }
        }

        /// <summary>
        /// Get or set the Month2 (#2) as an int
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Month2
        {
            get { return Value2ToDate.Month; }
            set { Value2ToDate = new DateTime(Value2ToDate.Year, value, Value2ToDate.Day); }
        }

        /// <summary>
        /// Get or set the Year1 (#1) as an int.
        /// Setting year to 0 is a special value for an invalid date.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Year1
        {
            get { return Value1ToDate.Year; }
            set
            {
                // DateTime only accepts years 1 to 9999, so 0 is mapped to DateTime.MinValue
                // instead of throwing.
                if (value == 0)
                {
                    Value1ToDate = DateTime.MinValue;
                    return;
                }

                // Month and day are kept, so 29 February 2024 with Year1 = 2023 throws
                // ArgumentOutOfRangeException.
                Value1ToDate = new DateTime(value, Value1ToDate.Month, Value1ToDate.Day);
            }
        }

        /// <summary>
        /// Get or set the Year2 (#2) as an int.
        /// Setting year to 0 is a special value for an invalid date.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Year2
        {
            get { return Value2ToDate.Year; }
            set
            {
                if (value == 0)
                {
                    Value2ToDate = DateTime.MinValue;
                    return;
                }

                Value2ToDate = new DateTime(value, Value2ToDate.Month, Value2ToDate.Day);
            }
        }

        public override bool IsValid()
        {
            return base.IsValid() && AreValuesValid();
        }

        /// <summary>
        /// Between needs both bounds. Every other condition needs only Value1, and Value2 is not
        /// checked.
        /// </summary>
        private bool AreValuesValid()
        {
            bool value1IsValid = Value1ToDate != DateEmptyValue;
            bool value2IsValid = Value2ToDate != DateEmptyValue;

            // if value 1 is invalid return false
            // if the condition is between and value 2 is invalid return false
            // else valid
            if (FilterCondition == FilterConditions.Between)
            {
                if (!value1IsValid)
                {
                    return false;
                }
                else if (!value2IsValid)
                {
                    return false;
                }
            }
            else if (!value1IsValid)
            {
                return false;
            }

            return true;
        }


        #region ToString methods

        public override string ToSql(QueryColumn column)
        {
            // The column and both bounds go through the same ToElapsedMonthsSQL wrapping, so all
            // three operands reach the SQL in the same form.
            string sql1 = this.ToElapsedMonthsSQL(column.GetSQLForWhereClause());
            string sql2 = this.ToElapsedMonthsSQL(string.Format("'{0}'", ToInvariantCultureDateString(Value1ToDate)));
            // Value2 is converted even when the condition is not Between, so it must still hold a
            // DateTime or the cast throws.
            string sql3 = this.ToElapsedMonthsSQL(string.Format("'{0}'", ToInvariantCultureDateString(Value2ToDate)));

            return ConstructFilterSQL(sql1, sql2, sql3);
        }

        /// <summary>
        /// This is used primarily to invoke filter restriction comparison on the server side
        /// using different comparison methods.
        /// </summary>
        /// <returns></returns>
        public override string FilterToString(Boolean includeCombination, QueryColumn column)
        {
            string comparisonValue1 = ToMonthYearString(Month1, Year1);

            string comparisonValue2 = ToMonthYearString(Month2, Year2);

            return ConstructFilterString(comparisonValue1, comparisonValue2, includeCombination);
        }

        /// <summary>
        /// Helper method to build a filter string with a four digit year concatenated with a month (full name).
        /// </summary>
        /// <returns></returns>
        private string ToMonthYearString(int month, int year)
        {
            // The invariant culture gives the same month name on every server. Month must be 1 to
            // 13 or GetMonthName throws. For example, 3 and 2020 give "March 2020".
            return string.Format("{0} {1}", CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(month), year.ToString());
        }

        #endregion
    }

    /// <summary>
    /// Custom query filter for years
    /// </summary>
    [Serializable]
    public class YearQueryFilter : DateQueryFilter
    {
        #region Constructor

        /// <summary>
        /// Needed for XML far
        /// </summary>
        public YearQueryFilter() : base() { }

        /// <summary>
        /// Only this constructor presets both values. The parameterless one leaves them null, and
        /// the integer accessors fill them in on first read.
        /// </summary>
        public YearQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
            : base(condition, combination)
        {
            // Set default value to 0, which is invalid date, member var declared as object
            Value1 = YearEmptyValue;
            Value2 = YearEmptyValue;
        }

        #endregion

        /// <summary>
        /// Access the Value1 property as a integer variable
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Value1ToInteger
        {
            get
            {
                // Null is replaced by YearEmptyValue so the int unbox cannot fail. This means
                // reading the property also writes Value1.
                if (Value1 == null)
                {
                    Value1 = YearEmptyValue;
                }
                return (int)Value1;
            }
            set
            {
                Value1 = value;
            }
        }

        /// <summary>
        /// Access the Value2 property as a integer variable
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Value2ToInteger
        {
            get
            {
                if (Value2 == null)
                {
                    Value2 = YearEmptyValue;
                }
                return (int)Value2;
            }
            set { Value2 = value; }
        }

        public override bool IsValid()
        {
            return base.IsValid() && AreValuesValid();
        }

        /// <summary>
        /// Same rule as the month/year filter: Between needs both years, any other condition needs
        /// only Value1.
        /// </summary>
        public bool AreValuesValid()
        {
            bool value1IsValid = Value1ToInteger != YearEmptyValue;
            bool value2IsValid = Value2ToInteger != YearEmptyValue;

            // if value 1 is invalid return false
            // if the condition is between and value 2 is invalid return false
            // else valid

            if (FilterCondition == FilterConditions.Between)
            {
                if (!value1IsValid)
                {
                    return false;
                }
                else if (!value2IsValid)
                {
                    return false;
                }
            }
            else if (!value1IsValid)
            {
                return false;
            }

            return true;
        }

        #region ToString methods

        public override string ToSql(QueryColumn column)
        {
            // Years are inserted as unquoted integers. Only the column is wrapped by ToYearSQL.
            return ConstructFilterSQL(this.ToYearSQL(column.GetSQLForWhereClause()),
                                      Value1ToInteger.ToString(),
                                      Value2ToInteger.ToString());
        }

        /// <summary>
        /// This is used primarily to invoke filter restriction comparison on the server side
        /// using different comparison methods.
        /// </summary>
        /// <returns></returns>
        public override string FilterToString(Boolean includeCombination, QueryColumn column)
        {
            return ConstructFilterString(Value1ToInteger.ToString(), Value2ToInteger.ToString(), includeCombination);
        }

        #endregion
    }
}
