/*
 * Holds one comparison for a SearchBuilder: the column, its data type, the operator, how it joins
 * the previous condition, and up to two values. Values are stored with apostrophes doubled as they
 * are assigned. The Escaped properties also put a backslash before % and backslash, computed on
 * first read and kept.
 */
namespace Fenvolia.cSupport.Facade.Search
{
	/// <summary>
	/// search condition to be used when building search by a SearchBuilder
	/// </summary>
	public class SearchCondition
	{
        private string _value1 = "";
        private string _value2 = "";
        private string _escapedValue1 = "";
        private string _escapedValue2 = "";
        private string _nullText = "";

        public string ColumnName;
        public Fenvolia.cSupport.Entities.QueryFilter.FilterTypes ColumnDataType;
        public SearchConditionCombination ConditionCombination;
        public SearchOperator Operator;

	    /// <summary>
        /// Gets and sets searchValue1
        /// </summary>
        public string Value1
        {
            get{ return(_value1);}
            // Doubling happens at assignment, so Value1 returns "it''s" after "it's" is set.
            // Assigning null throws NullReferenceException inside the foreach.
            set{ _value1 = EscapeApostrophes(value);}
        }

        /// <summary>
        /// Gets and sets the text used in place of null values
        /// </summary>
        public string NullText
        {
            get { return (_nullText); }
            set { _nullText = value; }
        }

		/// <summary>
        /// Gets and sets searchValue2
        /// </summary>
        public string Value2
        {
            get{ return(_value2);}
            set{ _value2 = EscapeApostrophes(value);}
		}

		public string EscapedValue1
		{
			get
			{
				// The escaped form is cached once it is non-empty, so Value1 must be set before
				// the first read; a later change to Value1 is not reflected here.
				if (_escapedValue1.Length == 0)
				{
					_escapedValue1 = EscapeValue(this.Value1);
				}
				return _escapedValue1;
			}
		}

		public string EscapedValue2
		{
			get
			{
				if (_escapedValue2.Length == 0)
				{
					_escapedValue2 = EscapeValue(this.Value2);
				}
				return _escapedValue2;
			}
		}

        /// <summary>
        /// Escapes any apostraphes in a string value
        /// </summary>
        /// <param name="valueToEscape">A string containing a value to be escaped</param>
        /// <returns></returns>
        private string EscapeApostrophes(string valueToEscape)
        {
            System.Text.StringBuilder escapedChars = new System.Text.StringBuilder();
            foreach (char currChar in valueToEscape)
            {
                if (currChar == '\'')
                {
                    escapedChars.Append('\'');
                }

                escapedChars.Append(currChar);
            }
            return escapedChars.ToString();
        }


        /// <summary>
        /// Escapes the wildcard character
        /// </summary>
        /// <param name="valueToEscape">A string containing a value to be escaped</param>
        /// <returns></returns>
        private string EscapeValue(string valueToEscape)
        {
            System.Text.StringBuilder escapedChars = new System.Text.StringBuilder();
            foreach (char currChar in valueToEscape)
            {
				// Escaping runs on the value whose apostrophes are already doubled. "a%b" becomes
				// "a\%b" and a single backslash becomes two, which pairs with the ESCAPE clause in
				// the SQL builder.
				if (currChar == '%' || currChar  == '\\')
                {
                    escapedChars.Append('\\');
                }

                escapedChars.Append(currChar);
            }
            return escapedChars.ToString();
        }
    } // end of class SearchCondition
}
