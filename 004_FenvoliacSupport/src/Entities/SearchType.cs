/*
 * Enum-like struct for where a search looks, backed by a boxed int in value; only -1 (Null) and 0
 * (Text) pass ValueIsValid. Ints convert in implicitly through the validating constructor and
 * convert out to int or to the display string. Equality compares IntValue against another
 * SearchType or a plain int.
 */
namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Identifies the data where content is being searched.
    /// </summary>
    public struct SearchType
    {
        public const int Null = -1;

        /// <summary>
        /// Find results where the matching criteria is found in Text.
        /// </summary>
        public const int Text = 0;

        public const string NullStringValue = "";
        public const string TextStringValue = "Text";

        /// <summary>
        /// default(SearchType) leaves this null, which IntValue reads as -1, so an uninitialized
        /// struct equals Null.
        /// </summary>
        private System.Object value; 

        private int IntValue
        {
            get { return value == null ? -1 : (int)value; }
        }

        private SearchType(int value)
        {
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // Implicit conversion from int also comes through here, so assigning an int such
                // as 1 or -2 to a SearchType throws.
                throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid SearchType value.");
            }
        }

        private static bool ValueIsValid(int value)
        {
            if (value == -1) return true;
            if (value == 0) return true;

            return false;
        }

        public static implicit operator int(SearchType searchType)
        {
            return searchType.IntValue;
        }

        public static implicit operator SearchType(int i)
        {
            return new SearchType(i);
        }

        /// <summary>
        /// Lets a SearchType be used where a string is expected, giving "Text" or an empty string.
        /// </summary>
        public static implicit operator string(SearchType searchType)
        {
            return searchType.ToString();
        }

        public static bool operator ==(SearchType searchTypeA, SearchType searchTypeB)
        {
            return (searchTypeA.IntValue == searchTypeB.IntValue);
        }

        public static bool operator ==(SearchType searchType, int i)
        {
            return (searchType.IntValue == i);
        }

        public static bool operator ==(int i, SearchType searchType)
        {
            return (i == searchType.IntValue);
        }

        public static bool operator !=(SearchType searchTypeA, SearchType searchTypeB)
        {
            return !(searchTypeA.IntValue == searchTypeB.IntValue);
        }

        public static bool operator !=(SearchType searchType, int i)
        {
            return !(searchType.IntValue == i);
        }

        public static bool operator !=(int i, SearchType searchType)
        {
            return !(i == searchType.IntValue);
        }

        public override bool Equals(object obj)
        {
            // Equals also accepts a boxed int, so Equals(0) is true for Text; any other type gives
            // false.
            if (obj is SearchType)
                return (this.IntValue == ((SearchType)obj).IntValue);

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
            switch (this.IntValue)
            {
                case Text:
                    return TextStringValue;
                // Covers -1 and the default struct, both yielding the empty NullStringValue.
                default:
                    return NullStringValue;
            }
        }
    }
}
