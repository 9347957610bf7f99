/*
 * Wraps an integer reason code in a struct that only ever holds one of four allowed values,
 * converting implicitly to and from int and implicitly to a display string. Conversion from int
 * goes through a private constructor that validates against the constants and throws on anything
 * else. Equality, hashing and ToString all read the code through IntValue, which treats an unset
 * instance as Null (-1), so a default instance behaves exactly like one built from -1.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents UnaffectedWorkItemReason.ID  property object,
    /// which is an enumeration of the valid values for the UnaffectedWorkItemReason table.
    /// </summary>
    public struct UnaffectedWorkItemReason
    {
        /// <summary>
        /// Null (-1) passes validation, so converting -1 succeeds rather than throwing.
        /// </summary>
        public const int
           Null = -1,
           PendingApproval = 1,
           Hierarchy = 2,
           AssociatedIncidents = 3;

        /// <summary>
        /// Display text that ToString returns for each code, paired by name with the int constants
        /// above.
        /// </summary>
        public const string
           NullStringValue = "",
           PendingApprovalStringValue = "Pending Approval",
           HierarchyStringValue = "Hierarchy",
           AssociatedIncidentsStringValue = "Associated Incidents";


        /// <summary>
        /// Holds the code as a boxed int, and stays null in a default instance because no
        /// constructor runs.
        /// </summary>
        private object value;

        private int IntValue
        {
            // For example, default(UnaffectedWorkItemReason) yields -1 here, so it compares equal
            // to Null and prints as the empty string.
            get { return (this.value == null) ? Null : (int) value; }
        }


        #region Constructors
        /// <summary>
        /// Reachable only through the implicit int conversion; a value such as 0 or 4 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private UnaffectedWorkItemReason(int value)
        {
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new System.ArgumentOutOfRangeException("value", value,
                           "The specified value is not a valid UnaffectedWorkItemReason value.");
        }
        #endregion

        #region General Methods

        /// <summary>
        /// Accepts exactly the four constants; a new code must be added here and to ToString, or
        /// converting it throws.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
            if (value == Null)
                return true;
            if (value == PendingApproval)
                return true;
            if (value == Hierarchy)
                return true;
            if (value == AssociatedIncidents)
                return true;
            return false;
        }

        #endregion

        #region Type-Cast Operator Overloads

        public static implicit operator int(UnaffectedWorkItemReason unaffectedWorkItemReason)
        {
            return unaffectedWorkItemReason.IntValue;
        }

        /// <summary>
        /// Because the constructor validates, this implicit conversion can throw.
        /// </summary>
        public static implicit operator UnaffectedWorkItemReason(int i)
        {
            return new UnaffectedWorkItemReason(i);
        }

        public static implicit operator string(UnaffectedWorkItemReason unaffectedWorkItemReason)
        {
            return unaffectedWorkItemReason.ToString();
        }

        #endregion

        #region Equality Operator Overloads

        /// <summary>
        /// Compares codes through IntValue, so a default instance equals one converted from -1.
        /// </summary>
        public static bool operator ==(UnaffectedWorkItemReason unaffectedWorkItemReasonA,
                                             UnaffectedWorkItemReason unaffectedWorkItemReasonB)
        {
            return (unaffectedWorkItemReasonA.IntValue == unaffectedWorkItemReasonB.IntValue);
        }

        public static bool operator ==(UnaffectedWorkItemReason unaffectedWorkItemReason, int i)
        {
            return (unaffectedWorkItemReason.IntValue == i);
        }

        public static bool operator ==(int i, UnaffectedWorkItemReason unaffectedWorkItemReason)
        {
            return (i == unaffectedWorkItemReason.IntValue);
        }

        #endregion

        #region Inequality Operator Overloads

        public static bool operator !=(UnaffectedWorkItemReason unaffectedWorkItemReasonA,
                                             UnaffectedWorkItemReason unaffectedWorkItemReasonB)
        {
            return (unaffectedWorkItemReasonA.IntValue != unaffectedWorkItemReasonB.IntValue);
        }

        public static bool operator !=(UnaffectedWorkItemReason unaffectedWorkItemReason, int i)
        {
            return (unaffectedWorkItemReason.IntValue != i);
        }

        public static bool operator !=(int i, UnaffectedWorkItemReason unaffectedWorkItemReason)
        {
            return (i != unaffectedWorkItemReason.IntValue);
        }

        #endregion

        #region Object Override Methods

        public override bool Equals(object obj)
        {
            // Accepts either this struct or a boxed int; any other object, including null, gives
            // false.
            if (obj is UnaffectedWorkItemReason)
                return IntValue == ((UnaffectedWorkItemReason)obj).IntValue;
            if (obj is int)
                return IntValue == (int)obj;

            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the same IntValue that Equals compares, so equal instances share a hash code.
            return IntValue.GetHashCode();
        }

        public override string ToString()
        {
            switch (IntValue)
            {
                case PendingApproval:
                    return PendingApprovalStringValue;
                case Hierarchy:
                    return HierarchyStringValue;
                case AssociatedIncidents:
                    return AssociatedIncidentsStringValue;
                // Covers Null and the default instance, both of which give the empty string.
                default:
                    return NullStringValue;
            }
        }

        #endregion
    }
}
