/*
 * Represents a work item viewer query as a small value type wrapping one of a fixed set of integer
 * codes, each paired with a display string. Values are created only through the implicit int
 * conversion, which checks the code in the private constructor. They come back out as an int, as
 * text through ToString or the string conversion, or through equality operators that compare the
 * code with another instance or a plain int. A default instance holds no code and behaves as Null.
 */
using System;
namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// A enumeration of all possible Work Item queries in the Work Item Viewer.
    /// <value>NULL = The NULL WorkItemViewerQueryType. [-1]</value>
    /// <value>CHANGES = Changes. [1]</value>
    /// <value>CHANGES_PENDING_MY_APPROVAL = Changes Pending My Approval. [2]</value>
    /// <value>INCIDENTS = Incidents. [3]</value>
    /// <value>INCIDENTS_PENDING_MY_APPROVAL = Incidents Pending My Approval. [4]</value>
    /// <value>PROBLEMS = Problems</value>
    /// <value>PURCHASES = Purchases. [6]</value>
    /// <value>PURCHASE_REQUESTS_PENDING_MY_APPROVAL = Purchase Requests Pending My Approval. [7]</value>
    /// </summary>
    public struct WorkItemViewerQueryType
    {
        /// <summary>
        /// The codes are -1 and 1 through 7; 0 is not among them, so converting 0 is rejected.
        /// </summary>
        public const int Null = -1;
        public const int Changes = 1;
        public const int ChangesPendingMyApproval = 2;
        public const int Incidents = 3;
        public const int IncidentsPendingMyApproval = 4;
        public const int Problems = 5;
        public const int Purchases = 6;
        public const int PurchaseRequestsPendingMyApproval = 7;

        /// <summary>
        /// Display strings paired with the codes above, returned by ToString and the string
        /// conversion.
        /// </summary>
        public const string NullStringValue = "";
        public const string ChangesStringValue = "Changes";
        public const string ChangesPendingMyApprovalStringValue = "Changes Pending my Approval";
        public const string IncidentsStringValue = "Incidents";
        public const string IncidentsPendingMyApprovalStringValue = "Incidents Pending my Approval";
        public const string ProblemsStringValue = "Problems";
        public const string PurchasesStringValue = "Purchases";
        public const string PurchaseRequestsPendingMyApprovalStringValue = "Purchase Requests Pending my Approval";

        #region Constructors

        /// <summary>
        /// Creates a new WorkItemViewerQueryType.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException"/>
        private WorkItemViewerQueryType(int value)
        {
            // Every construction from an int goes through this check, so a constructed value
            // always holds one of the eight listed codes; converting 8, for example, throws
            // ArgumentOutOfRangeException.
            if (!ValueIsValid(value))
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid WorkItemViewerQueryType value.");

            this.value = value;
        }

        #endregion

        #region Operator Overloads

        /// <summary>
        /// Reads through IntValue, so a default instance converts to -1.
        /// </summary>
        public static implicit operator int(WorkItemViewerQueryType workItemViewerQueryType)
        {
            return workItemViewerQueryType.IntValue;
        }
        /// <summary>
        /// The only way to build a value from outside; an int outside the listed codes throws at
        /// the conversion, for example when 0 is assigned to a WorkItemViewerQueryType variable.
        /// </summary>
        public static implicit operator WorkItemViewerQueryType(int i)
        {
            // NULL is contained within however because the value property is initialized 
            // to NULL, we don't have to worry about a NULL creation here
            return new WorkItemViewerQueryType(i);
        }
        /// <summary>
        /// Lets the type stand where a string is expected, giving the same text as ToString.
        /// </summary>
        public static implicit operator string(WorkItemViewerQueryType workItemViewerQueryType)
        {
            return workItemViewerQueryType.ToString();
        }

        /// <summary>
        /// Equality compares codes, so a default instance equals one built from Null (-1).
        /// </summary>
        public static bool operator ==(WorkItemViewerQueryType workItemViewerQueryTypeA, WorkItemViewerQueryType workItemViewerQueryTypeB)
        {
            return workItemViewerQueryTypeA.IntValue == workItemViewerQueryTypeB.IntValue;
        }
        public static bool operator ==(WorkItemViewerQueryType workItemViewerQueryType, int i)
        {
            return workItemViewerQueryType.IntValue == i;
        }
        public static bool operator ==(int i, WorkItemViewerQueryType workItemViewerQueryType)
        {
            return i == workItemViewerQueryType.IntValue;
        }

        public static bool operator !=(WorkItemViewerQueryType workItemViewerQueryTypeA, WorkItemViewerQueryType workItemViewerQueryTypeB)
        {
            return workItemViewerQueryTypeA.IntValue != workItemViewerQueryTypeB.IntValue;
        }
        public static bool operator !=(WorkItemViewerQueryType workItemViewerQueryType, int i)
        {
            return workItemViewerQueryType.IntValue != i;
        }
        public static bool operator !=(int i, WorkItemViewerQueryType workItemViewerQueryType)
        {
            return i != workItemViewerQueryType.IntValue;
        }

        #endregion

        #region Methods

        public override bool Equals(object obj)
        {
            // A boxed WorkItemViewerQueryType or a boxed int with the same code compares equal;
            // any other object, null included, gives false.
            if (obj is WorkItemViewerQueryType)
                return this.IntValue == ((WorkItemViewerQueryType)obj).IntValue;

            if (obj is int)
                return this.IntValue == (int)obj;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the value of this WorkItemViewerQueryType as a proper-cased string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: a value built from 5 returns "Problems".
            switch (this.IntValue)
            {
                case Changes:
                    return ChangesStringValue;

                case ChangesPendingMyApproval:
                    return ChangesPendingMyApprovalStringValue;

                case Incidents:
                    return IncidentsStringValue;

                case IncidentsPendingMyApproval:
                    return IncidentsPendingMyApprovalStringValue;

                case Problems:
                    return ProblemsStringValue;

                case Purchases:
                    return PurchasesStringValue;

                case PurchaseRequestsPendingMyApproval:
                    return PurchaseRequestsPendingMyApprovalStringValue;

                // Null and the default instance both land here, since IntValue yields -1 for them.
                default:
                    return NullStringValue;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The accepted codes are listed explicitly; a new code must be added here as well as to
        /// ToString, or converting it throws.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
            if(value == Null ||
                value == Changes ||
                value == ChangesPendingMyApproval ||
                value == Incidents ||
                value == IncidentsPendingMyApproval ||
                value == Problems ||
                value == Purchases ||
                value == PurchaseRequestsPendingMyApproval)
                return true;

            return false;
        }
        #endregion

        #region Properties

        private int IntValue
        {
            get
            {
                // The field is object and is null in a default instance, so null is read as Null
                // (-1); otherwise it holds the boxed int set by the constructor.
                if (this.value == null)
                    return WorkItemViewerQueryType.Null;
                else
                    return (int)this.value;
            }
        }

        /// <summary>
        /// The current state of this WorkItemViewerQueryType. By default, it is set to WorkItemViewerQueryType.NULL.
        /// </summary>
        private object value;

        #endregion
    }
}
