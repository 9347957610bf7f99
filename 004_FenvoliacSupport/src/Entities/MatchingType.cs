namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Describes the condition of a string as matching some criteria.
    /// </summary>
    public struct MatchingType
    {
        /// <summary>
        /// Value of a default MatchingType, whose boxed field is null. ToString gives an empty
        /// string for it.
        /// </summary>
        public const int Null = -1;

        /// <summary>
        /// Find results that contain a matching character string.
        /// </summary>
        public const int Contains = 0;

        /// <summary>
        /// Find results that do not contain a matching character string.
        /// </summary>
        public const int DoesNotContain = 1;

        /// <summary>
        /// Find results that exactly match a character string.
        /// </summary>
        public const int Is = 2;

        /// <summary>
        /// Find results that do not exactly match a character string.
        /// </summary>
        public const int IsNot = 3;

        /// <summary>
        /// Find results that begin with a matching character string.
        /// </summary>
        public const int StartsWith = 4;

        /// <summary>
        /// Find results that end with a matching character string.
        /// </summary>
        public const int EndsWith = 5;

        /// <summary>
        /// Find results that are greater than the given value.
        /// </summary>
        public const int IsGreaterThan = 6;

        /// <summary>
        /// Find results that are less than the given value.
        /// </summary>
        public const int IsLessThan = 7;

        public const string NullStringValue = "";
        public const string ContainsStringValue = "Contains";
        public const string DoesNotContainStringValue = "Does Not Contain";
        public const string IsStringValue = "Is";
        public const string IsNotStringValue = "Is Not";
        public const string StartsWithStringValue = "Starts With";
        public const string EndsWithStringValue = "Ends With";
        public const string IsGreaterThanStringValue = "Is Greater Than";
        public const string IsLessThanStringValue = "Is Less Than";

        /// <summary>
        /// Boxed so that default(MatchingType) has a null field and reads as Null (-1) instead of
        /// Contains (0).
        /// </summary>
        private System.Object value; 

        private int IntValue
        {
            get { return value == null ? -1 : (int)value; }
        }

        /// <summary>
        /// Every implicit conversion from int comes through here. Anything outside -1 to 7 throws
        /// ArgumentOutOfRangeException, e.g. (MatchingType)8.
        /// </summary>
        private MatchingType(int value)
        {
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid MatchingType value.");
            }
        }

        /// <summary>
        /// Accepts exactly Null and the eight constants, -1 through 7. A new constant needs a line
        /// here and a case in ToString, or it is rejected or shown as empty.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
            if (value == -1) return true;
            if (value == 0) return true;
            if (value == 1) return true;
            if (value == 2) return true;
            if (value == 3) return true;
            if (value == 4) return true;
            if (value == 5) return true;
            if (value == 6) return true;
            if (value == 7) return true;

            return false;
        }

        /// <summary>
        /// A default instance converts to -1.
        /// </summary>
        public static implicit operator int(MatchingType matchingType)
        {
            return matchingType.IntValue;
        }

        public static implicit operator MatchingType(int i)
        {
            return new MatchingType(i);
        }

        public static implicit operator string(MatchingType matchingType)
        {
            return matchingType.ToString();
        }

        public static bool operator ==(MatchingType matchingTypeA, MatchingType matchingTypeB)
        {
            return (matchingTypeA.IntValue == matchingTypeB.IntValue);
        }

        public static bool operator ==(MatchingType matchingType, int i)
        {
            return (matchingType.IntValue == i);
        }

        public static bool operator ==(int i, MatchingType matchingType)
        {
            return (i == matchingType.IntValue);
        }

        public static bool operator !=(MatchingType matchingTypeA, MatchingType matchingTypeB)
        {
            return !(matchingTypeA.IntValue == matchingTypeB.IntValue);
        }

        public static bool operator !=(MatchingType matchingType, int i)
        {
            return !(matchingType.IntValue == i);
        }

        public static bool operator !=(int i, MatchingType matchingType)
        {
            return !(i == matchingType.IntValue);
        }

        /// <summary>
        /// Equal to another MatchingType or a boxed int with the same value. Any other type,
        /// including a string holding the display name, is unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MatchingType)
                return (this.IntValue == ((MatchingType)obj).IntValue);

            if (obj is int)
                return (this.IntValue == ((int)obj));

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns display names, not constant names, e.g. IsNot gives "Is Not" and IsGreaterThan
        /// gives "Is Greater Than".
        /// </summary>
        public override string ToString()
        {
            switch (this.IntValue)
            {
                case Contains:
                    return ContainsStringValue;
                case DoesNotContain:
                    return DoesNotContainStringValue;
                case Is:
                    return IsStringValue;
                case IsNot:
                    return IsNotStringValue;
                case StartsWith:
                    return StartsWithStringValue;
                case EndsWith:
                    return EndsWithStringValue;
                case IsGreaterThan:
                    return IsGreaterThanStringValue;
                case IsLessThan:
                    return IsLessThanStringValue;
                default:
                    return NullStringValue;
            }
        }
    }
}
