namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// The single-value enum for various Notification Trigger settings
    /// </summary>
    public struct ChangeStatusTypes
    {
        /// <summary>
        /// No event
        /// </summary>
        public const int None = 0;
        /// <summary>
        /// The open
        /// </summary>
        public const int Open = 1;
        /// <summary>
        /// The closed
        /// </summary>
        public const int Closed = 2;
        /// <summary>
        /// The suspended
        /// </summary>
        public const int Suspended = 4;
        /// <summary>
        /// The scheduled
        /// </summary>
        public const int Scheduled = 8;
        /// <summary>
        /// The names the services and providers also use for the statuses above; each is the same
        /// bit, not a new one.
        /// </summary>
        public const int InProgress = Suspended;
        public const int Abandoned = Scheduled;
        public const int Assigned = Suspended;
        public const int Pending = Open;
        public const int Standing = Closed;
        public const int Default = Open;
        public const int Success = Closed;
        public const int Warning = Suspended;
        public const int Error = Scheduled;
        public const int InProcess = Open;
        public const int Approved = Suspended;
        public const int Planned = Scheduled;
        public const int Completed = Closed;
        public const int AllValues = Open | Closed | Suspended | Scheduled;

        #region StringValues

        /// <summary>
        /// The string representation of None.
        /// </summary>
        public const string NoneStringValue = "";

        /// <summary>
        /// The string representation of Open.
        /// </summary>
        public const string OpenStringValue = "Open";

        /// <summary>
        /// The string representation of Closed.
        /// </summary>
        public const string ClosedStringValue = "Closed";

        /// <summary>
        /// The string representation of Suspended.
        /// </summary>
        public const string SuspendedStringValue = "Suspended";

        /// <summary>
        /// The string representation of Scheduled.
        /// </summary>
        public const string ScheduledStringValue = "Scheduled";

        #endregion StringValues

        /// <summary>
        /// The value of the event
        /// </summary>
        private readonly object value;


        /// <summary>
        /// Reads the stored bits as an int. A default instance has a null value and reads as 0, so
        /// it behaves like None. The constructor sets value only after validation, so a non-null
        /// value is always a boxed int from 0 to 15.
        /// </summary>
        private int IntValue
        {
            get
            {
                if (value == null)
                    return 0;
                return (int)value;
            }
        }

        /// <summary>Private Constructor.</summary>
        private ChangeStatusTypes(int value)
        {
            // Validation happens only here. Values 0 through 15 pass, which is any mix of the four
            // status bits. A value of 16 or more, or a negative one, throws
            // ArgumentOutOfRangeException at the conversion.
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid ChangeStatusTypes value.");
        }

        /// <summary>
        /// Validates the value in this enum.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>If its a valid value for this enum.</returns>
        private static bool ValueIsValid(int value)
        {
            // The enum doesn't contain any flag combo values
            if (value == None || (value > None && value < 16))
                return true;

            // Reached only for a negative value or one of at least 16, which is twice Scheduled. A
            // status added at 16 needs this bound raised.
            return false;
        }

        #region Operators

        public static implicit operator int(ChangeStatusTypes changeStatusType)
        {
            return changeStatusType.IntValue;
        }

        /// <summary>
        /// Implicit, so an assignment such as ChangeStatusTypes s = 16 throws.
        /// </summary>
        public static implicit operator ChangeStatusTypes(int i)
        {
            return new ChangeStatusTypes(i);
        }

        public static implicit operator string(ChangeStatusTypes changeStatusType)
        {
            return changeStatusType.ToString();
        }

        public static bool operator ==(ChangeStatusTypes changeStatusTypeA, ChangeStatusTypes changeStatusTypeB)
        {
            return changeStatusTypeA.IntValue == changeStatusTypeB.IntValue;
        }

        public static bool operator ==(ChangeStatusTypes changeStatusType, int i)
        {
            return changeStatusType.IntValue == i;
        }

        public static bool operator ==(int i, ChangeStatusTypes changeStatusType)
        {
            return i == changeStatusType.IntValue;
        }

        public static bool operator !=(ChangeStatusTypes changeStatusTypeA, ChangeStatusTypes changeStatusTypeB)
        {
            return changeStatusTypeA.IntValue != changeStatusTypeB.IntValue;
        }

        public static bool operator !=(ChangeStatusTypes changeStatusType, int i)
        {
            return changeStatusType.IntValue != i;
        }

        public static bool operator !=(int i, ChangeStatusTypes changeStatusType)
        {
            return i != changeStatusType.IntValue;
        }

        /// <summary>
        /// The bitwise operators return an unvalidated int. Open | Suspended = 1 | 4 = 5 converts
        /// back without error, since any two valid statuses stay below 16.
        /// </summary>
        public static int operator &(ChangeStatusTypes changeStatusTypeA, ChangeStatusTypes changeStatusTypeB)
        {
            return changeStatusTypeA.IntValue & changeStatusTypeB.IntValue;
        }

        public static int operator &(ChangeStatusTypes changeStatusType, int i)
        {
            return changeStatusType.IntValue & i;
        }

        public static int operator &(int i, ChangeStatusTypes changeStatusType)
        {
            return i & changeStatusType.IntValue;
        }

        public static int operator |(ChangeStatusTypes changeStatusTypeA, ChangeStatusTypes changeStatusTypeB)
        {
            return changeStatusTypeA.IntValue | changeStatusTypeB.IntValue;
        }

        public static int operator |(ChangeStatusTypes changeStatusType, int i)
        {
            return changeStatusType.IntValue | i;
        }

        public static int operator |(int i, ChangeStatusTypes changeStatusType)
        {
            return i | changeStatusType.IntValue;
        }

        #endregion Operators

        #region Overrides
        /// <summary>
        /// Accepts only this type or a boxed int. A boxed long such as Equals(2L) returns false,
        /// which is the opposite of ChangeNotificationEvent, where only a boxed long matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is ChangeStatusTypes)
                return IntValue == ((ChangeStatusTypes)obj).IntValue;

            if (obj is int)
                return IntValue == (int)obj;

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Return the string representation of the enum value.
        /// </summary>
        /// <returns>The current enum value.</returns>
        public override string ToString()
        {
            // A single status or None returns its label directly. Only a mix of statuses falls
            // through to the list below.
            switch (IntValue)
            {
                // Single flag values
                case Open:
                    return OpenStringValue;
                case Closed:
                    // This Closed is 2 with the label "Closed", not ChangeNotificationEvent.Closed
                    // at 16 with the label "Closure".
                    return ClosedStringValue;
                case Suspended:
                    return SuspendedStringValue;
                case Scheduled:
                    return ScheduledStringValue;
                // none
                case None:
                    return NoneStringValue;
            }

            // Labels are appended in ascending bit order, joined by ", ". For example, 5 gives
            // "Open, Suspended" and 15 gives "Open, Closed, Suspended, Scheduled".
            System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
            if ((IntValue & (Open)) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(OpenStringValue);
            }
            if ((IntValue & (Closed)) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ClosedStringValue);
            }
            if ((IntValue & (Suspended)) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(SuspendedStringValue);
            }
            if ((IntValue & (Scheduled)) > 0) // Combo flag value
            {
                if (returnValue.Length > 0)
                    returnValue.Append(", ");
                returnValue.Append(ScheduledStringValue);
            }

            // Any value reaching this line has at least two of the four bits set, so the result
            // holds at least two labels.
            return returnValue.ToString();
        }
        #endregion Overrides
    }
}
