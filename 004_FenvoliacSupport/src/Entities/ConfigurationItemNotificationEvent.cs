using System;


using System.Text;



namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Flag value for the configuration item events that notifications can be raised for. The Int32
    /// conversion validates, a default instance reads as None, and &amp; and | return Int32.
    /// </summary>
    public struct ConfigurationItemNotificationEvent
    {
        #region Values

        /// <summary>
        /// None is zero so that a default instance with a null store and an instance created from 0
        /// have the same value.
        /// </summary>
        public const int None = 0B0;
        /// <summary>
        /// The six flags fill bits 0 to 5 with no gaps, which is what lets ValueIsValid use a
        /// single range check. A new event must take bit 6, join the OR in ValueIsValid, and get a
        /// case in ToString's switch and its bitwise branch.
        /// </summary>
        public const int Create = 0B_0000_0001;
        public const int WorkHistoryAdd = 0B_0000_0010;
        public const int StatusChange = 0B_0000_0100;
        public const int MaintenanceExpirationReminder = 0B_0000_1000;
        public const int WarrantyExpirationReminder = 0B_0001_0000;
        public const int LeaseExpirationReminder = 0B_0010_0000;        

        /// <summary>
        /// The services, the reminder agent and the CMDB pages name the events above in their own
        /// words. Each of these is the same flag under that name, never an event of its own.
        /// </summary>
        public const int InitialSave = Create;
        public const int OnInitialSave = Create;
        public const int WorkHistoryAdded = WorkHistoryAdd;
        public const int OnWorkHistoryAdded = WorkHistoryAdd;
        public const int WorkHistoryNote = WorkHistoryAdd;
        public const int OnStatusChange = StatusChange;
        public const int MaintenanceExpiring = MaintenanceExpirationReminder;
        public const int OnMaintenanceWindowApproaching = MaintenanceExpirationReminder;
        public const int WarrantyExpiring = WarrantyExpirationReminder;
        public const int WarrantyExpires = WarrantyExpirationReminder;
        public const int OnWarrantyWindowApproaching = WarrantyExpirationReminder;
        public const int LeaseExpiring = LeaseExpirationReminder;
        public const int OnLeaseWindowApproaching = LeaseExpirationReminder;

        #endregion

        #region String Values

        public const string NoneStringValue = "";
        /// <summary>
        /// This text does not follow the constant's name. ToString output shows this text for
        /// Create.
        /// </summary>
        public const string CreateStringValue = "Initial Change Save";
        public const string WorkHistoryAddStringValue = "Work History Added";
        public const string StatusChangeStringValue = "Status Changed";
        public const string MaintenanceExpirationReminderStringValue = "Maintenance Expiration Reminder";
        public const string WarrantyExpirationReminderStringValue = "Warranty Expiration Reminder";
        public const string LeaseExpirationReminderStringValue = "Lease Expiration Reminder";         

        #endregion

        #region value and IntValue properties

        // Backing store
        object value;

        /// <summary>
        /// The integer backing store.
        /// </summary>
        int IntValue
        {
            get
            {
                // A default instance never passes through the constructor, so value is null here
                // and is read as None.
                if (value == null)
                {
                    return None;
                }
                else
                {
                    // The constructor stores only boxed Int32 values, which matches this unboxing
                    // cast.
                    return (int)value;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// This is the private constructor. It cannot be arbitrarily created.
        /// The structure's operators will handle creation.
        /// </summary>
        /// <param name="value">The internal value.</param>
        ConfigurationItemNotificationEvent(int value)
        {
            // Every constructed instance therefore holds a value from 0 to 63.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // The Int32 conversion is implicit, so invalid numbers such as 64 or -1 compile
                // and then fail here at run time.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemNotificationEvent value.");
            }
        }

        /// <summary>
        /// This method validates the internal value.
        /// </summary>
        /// <param name="value">The integer to be validated.</param>
        /// <returns>A boolean value.</returns>
        static bool ValueIsValid(int value)
        {
            if (value == None)
            {
                return true;
            }
            // The OR of all flags is 1+2+4+8+16+32 = 63. Because the flags are contiguous, every
            // value from 1 to 63 is a valid combination.
            if (value > None && value <= (Create | WorkHistoryAdd | StatusChange | MaintenanceExpirationReminder | WarrantyExpirationReminder | LeaseExpirationReminder))
            {
                return true;
            }            

            return false;
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Implicitly converts ConfigurationItemNotificationEvent to Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The struct to convert.</param>
        /// <returns>The output integer.</returns>
        public static implicit operator int(ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            // A default instance converts to 0.
            return configurationItemNotificationEvent.IntValue;
        }

        /// <summary>
        /// Implicitly converts Int32 to ConfigurationItemNotificationEvent.
        /// </summary>
        /// <param name="i">The integer to convert.</param>
        /// <returns>The output struct.</returns>
        public static implicit operator ConfigurationItemNotificationEvent(int i)
        {
            // Throws ArgumentOutOfRangeException for values outside 0 to 63.
            return new ConfigurationItemNotificationEvent(i);
        }

        /// <summary>
        /// Implicitly converts ConfigurationItemNotificationEvent to System.String.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The struct to convert</param>
        /// <returns>The output string.</returns>
        public static implicit operator string(ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            // Passing this struct where a string is expected gives the event names, not the
            // number.
            return configurationItemNotificationEvent.ToString();
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemNotificationEvent given has the same value as the second given ConfigurationItemNotificationEvent.
        /// </summary>
        /// <param name="configurationItemNotificationEventA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEventB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are equal.</returns>
        public static bool operator ==(ConfigurationItemNotificationEvent configurationItemNotificationEventA, ConfigurationItemNotificationEvent configurationItemNotificationEventB)
        {
            // Compares through IntValue so that a null store and a stored 0 are equal.
            return configurationItemNotificationEventA.IntValue == configurationItemNotificationEventB.IntValue;
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemNotificationEvent has the same value as the given Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemNotificationEvent's value and integer are equal.</returns>
        public static bool operator ==(ConfigurationItemNotificationEvent configurationItemNotificationEvent, int i)
        {
            return configurationItemNotificationEvent.IntValue == i;
        }

        /// <summary>
        /// Determines whether the given Int32 has the same value as the given ConfigurationItemNotificationEvent.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemNotificationEvent's value and integer are equal.</returns>
        public static bool operator ==(int i, ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            return i == configurationItemNotificationEvent.IntValue;
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemNotificationEvent given has a different value as the second given ConfigurationItemNotificationEvent.
        /// </summary>
        /// <param name="configurationItemNotificationEventA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEventB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are different.</returns>
        public static bool operator !=(ConfigurationItemNotificationEvent configurationItemNotificationEventA, ConfigurationItemNotificationEvent configurationItemNotificationEventB)
        {
            return !(configurationItemNotificationEventA.IntValue == configurationItemNotificationEventB.IntValue);
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemNotificationEvent has a different value as the given Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemNotificationEvent's value and integer are different.</returns>
        public static bool operator !=(ConfigurationItemNotificationEvent configurationItemNotificationEvent, int i)
        {
            return !(configurationItemNotificationEvent.IntValue == i);
        }

        /// <summary>
        /// Determines whether the given Int32 has a different value as the given ConfigurationItemNotificationEvent.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemNotificationEvent's value and integer are different.</returns>
        public static bool operator !=(int i, ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            return !(i == configurationItemNotificationEvent.IntValue);
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEventA">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEventB">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemNotificationEvent configurationItemNotificationEventA, ConfigurationItemNotificationEvent configurationItemNotificationEventB)
        {
            // Returns Int32 rather than this type, so a mask test can be compared with zero
            // directly. Converting the result back runs validation again.
            return configurationItemNotificationEventA.IntValue & configurationItemNotificationEventB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemNotificationEvent configurationItemNotificationEvent, int i)
        {
            return configurationItemNotificationEvent.IntValue & i;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(int i, ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            return i & configurationItemNotificationEvent.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEventA">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEventB">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemNotificationEvent configurationItemNotificationEventA, ConfigurationItemNotificationEvent configurationItemNotificationEventB)
        {
            // Example: Create | StatusChange gives 5. Converted back, ToString renders it as
            // "Initial Change Save, Status Changed".
            return configurationItemNotificationEventA.IntValue | configurationItemNotificationEventB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemNotificationEvent configurationItemNotificationEvent, int i)
        {
            return configurationItemNotificationEvent.IntValue | i;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemNotificationEvent">The ConfigurationItemNotificationEvent on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(int i, ConfigurationItemNotificationEvent configurationItemNotificationEvent)
        {
            return i | configurationItemNotificationEvent.IntValue;
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>True if obj is equal to the current object; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed instance of this type or a boxed Int32 can match. A boxed long or short
            // holding the same number returns false.
            if (obj is ConfigurationItemNotificationEvent)
            {
                return IntValue == ((ConfigurationItemNotificationEvent)obj).IntValue;
            }

            if (obj is int)
            {
                return IntValue == ((int)obj);
            }
            
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Converts the numeric value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            // A single event or None returns its own text. Any combination of two or more events
            // falls to the default branch.
            switch (IntValue)
            {
                case Create:
                    return CreateStringValue;
                case WorkHistoryAdd:
                    return WorkHistoryAddStringValue;
                case StatusChange:
                    return StatusChangeStringValue;
                case MaintenanceExpirationReminder:
                    return MaintenanceExpirationReminderStringValue;
                case WarrantyExpirationReminder:
                    return WarrantyExpirationReminderStringValue;
                case LeaseExpirationReminder:
                    return LeaseExpirationReminderStringValue;                
                case None:
                    return NoneStringValue;
                default:
                    // Appends the names of the set bits in declaration order, joined by ", ".
                    // Example: 24 (MaintenanceExpirationReminder | WarrantyExpirationReminder)
                    // gives "Maintenance Expiration Reminder, Warranty Expiration Reminder".
                    var bitwiseStringBuilder = new System.Text.StringBuilder();

                    // The > 0 test is enough because validated values are never negative.
                    if ((IntValue & Create) > 0)
                    {
                        // The separator goes only before the second and later names.
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(CreateStringValue);
                    }
                    if ((IntValue & WorkHistoryAdd) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(WorkHistoryAddStringValue);
                    }
                    if ((IntValue & StatusChange) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(StatusChangeStringValue);
                    }
                    if ((IntValue & MaintenanceExpirationReminder) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(MaintenanceExpirationReminderStringValue);
                    }
                    if ((IntValue & WarrantyExpirationReminder) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(WarrantyExpirationReminderStringValue);
                    }
                    if ((IntValue & LeaseExpirationReminder) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(LeaseExpirationReminderStringValue);
                    }                    

                    return bitwiseStringBuilder.ToString();
            }
        }

        #endregion
    }
}
