using System;


using System.Text;



namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Flag value for who receives configuration item notifications: the owner, the others to
    /// notify and the vendor, in any combination. The Int32 conversion validates, a default
    /// instance reads as None, and &amp; and | return Int32.
    /// </summary>
    public struct ConfigurationItemRecipient
    {
        #region Values

        /// <summary>
        /// Zero, so a default instance and one created from 0 compare equal.
        /// </summary>
        public const int None = 0B0;
        /// <summary>
        /// The flags fill bits 0 to 2 with no gaps, which lets ValueIsValid use one range check. A
        /// new recipient must take bit 3, join the OR in ValueIsValid, and get cases in ToString.
        /// </summary>
        public const int Owner = 0B_0000_0001;
        public const int OthersToNotify = 0B_0000_0010;
        public const int Vendor = 0B_0000_0100;        

        /// <summary>
        /// The same flags under the names the CI notification service uses. Invalid is the empty
        /// set, as in the tests (sent &amp; X) &gt; Invalid; the others and other reps are the others
        /// to notify.
        /// </summary>
        public const int Invalid = None;
        public const int Others = OthersToNotify;
        public const int OtherReps = OthersToNotify;

        #endregion

        #region String Values

        public const string NoneStringValue = "";
        public const string OwnerStringValue = "Owner";
        /// <summary>
        /// ToString emits this text for OthersToNotify, not the constant's name.
        /// </summary>
        public const string OthersToNotifyStringValue = "Others to Notify";
        public const string VendorStringValue = "Vendor";         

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
                // A default instance skips the constructor and has a null store, which is read as
                // None.
                if (value == null)
                {
                    return None;
                }
                else
                {
                    // Only boxed Int32 values are stored, which matches this unboxing.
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
        ConfigurationItemRecipient(int value)
        {
            // Every constructed instance holds a value from 0 to 7.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // The Int32 conversion is implicit, so an out-of-range number compiles and then
                // fails here at run time.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemRecipient value.");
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
            // Owner | OthersToNotify | Vendor is 1 + 2 + 4 = 7, so 1 to 7 covers every
            // combination. Negative numbers, and 8 or more, fail.
            if (value > None && value <= (Owner | OthersToNotify | Vendor))
            {
                return true;
            }            

            return false;
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Implicitly converts ConfigurationItemRecipient to Int32.
        /// </summary>
        /// <param name="configurationItemRecipient">The struct to convert.</param>
        /// <returns>The output integer.</returns>
        public static implicit operator int(ConfigurationItemRecipient configurationItemRecipient)
        {
            return configurationItemRecipient.IntValue;
        }

        /// <summary>
        /// Implicitly converts Int32 to ConfigurationItemRecipient.
        /// </summary>
        /// <param name="i">The integer to convert.</param>
        /// <returns>The output struct.</returns>
        public static implicit operator ConfigurationItemRecipient(int i)
        {
            // Throws ArgumentOutOfRangeException outside 0 to 7.
            return new ConfigurationItemRecipient(i);
        }

        /// <summary>
        /// Implicitly converts ConfigurationItemRecipient to System.String.
        /// </summary>
        /// <param name="configurationItemRecipient">The struct to convert</param>
        /// <returns>The output string.</returns>
        public static implicit operator string(ConfigurationItemRecipient configurationItemRecipient)
        {
            // Used as a string, this gives the recipient names, not the number.
            return configurationItemRecipient.ToString();
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemRecipient given has the same value as the second given ConfigurationItemRecipient.
        /// </summary>
        /// <param name="configurationItemRecipientA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipientB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are equal.</returns>
        public static bool operator ==(ConfigurationItemRecipient configurationItemRecipientA, ConfigurationItemRecipient configurationItemRecipientB)
        {
            // Compares IntValue so that a null store equals a stored 0.
            return configurationItemRecipientA.IntValue == configurationItemRecipientB.IntValue;
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemRecipient has the same value as the given Int32.
        /// </summary>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemRecipient's value and integer are equal.</returns>
        public static bool operator ==(ConfigurationItemRecipient configurationItemRecipient, int i)
        {
            return configurationItemRecipient.IntValue == i;
        }

        /// <summary>
        /// Determines whether the given Int32 has the same value as the given ConfigurationItemRecipient.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemRecipient's value and integer are equal.</returns>
        public static bool operator ==(int i, ConfigurationItemRecipient configurationItemRecipient)
        {
            return i == configurationItemRecipient.IntValue;
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemRecipient given has a different value as the second given ConfigurationItemRecipient.
        /// </summary>
        /// <param name="configurationItemRecipientA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipientB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are different.</returns>
        public static bool operator !=(ConfigurationItemRecipient configurationItemRecipientA, ConfigurationItemRecipient configurationItemRecipientB)
        {
            return !(configurationItemRecipientA.IntValue == configurationItemRecipientB.IntValue);
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemRecipient has a different value as the given Int32.
        /// </summary>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemRecipient's value and integer are different.</returns>
        public static bool operator !=(ConfigurationItemRecipient configurationItemRecipient, int i)
        {
            return !(configurationItemRecipient.IntValue == i);
        }

        /// <summary>
        /// Determines whether the given Int32 has a different value as the given ConfigurationItemRecipient.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemRecipient's value and integer are different.</returns>
        public static bool operator !=(int i, ConfigurationItemRecipient configurationItemRecipient)
        {
            return !(i == configurationItemRecipient.IntValue);
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemRecipientA">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipientB">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemRecipient configurationItemRecipientA, ConfigurationItemRecipient configurationItemRecipientB)
        {
            // Returns Int32. Compare the result with zero to test for a recipient, or convert it
            // back to validate it again.
            return configurationItemRecipientA.IntValue & configurationItemRecipientB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemRecipient configurationItemRecipient, int i)
        {
            return configurationItemRecipient.IntValue & i;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(int i, ConfigurationItemRecipient configurationItemRecipient)
        {
            return i & configurationItemRecipient.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemRecipientA">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipientB">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemRecipient configurationItemRecipientA, ConfigurationItemRecipient configurationItemRecipientB)
        {
            // Example: Owner | Vendor gives 5.
            return configurationItemRecipientA.IntValue | configurationItemRecipientB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemRecipient configurationItemRecipient, int i)
        {
            return configurationItemRecipient.IntValue | i;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemRecipient">The ConfigurationItemRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(int i, ConfigurationItemRecipient configurationItemRecipient)
        {
            return i | configurationItemRecipient.IntValue;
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
            // Only this type or a boxed Int32 can match. Other boxed numeric types return false.
            if (obj is ConfigurationItemRecipient)
            {
                return IntValue == ((ConfigurationItemRecipient)obj).IntValue;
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
            // A single recipient or None returns its own text. Combinations fall to the default
            // branch.
            switch (IntValue)
            {
                case Owner:
                    return OwnerStringValue;
                case OthersToNotify:
                    return OthersToNotifyStringValue;
                case Vendor:
                    return VendorStringValue;                
                case None:
                    return NoneStringValue;
                default:
                    // Joins the names of the set bits in flag order with ", ". Example: 5 gives
                    // "Owner, Vendor", and 7 gives "Owner, Others to Notify, Vendor".
                    var bitwiseStringBuilder = new System.Text.StringBuilder();

                    if ((IntValue & Owner) > 0)
                    {
                        // The separator goes only before the second and later names.
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OwnerStringValue);
                    }
                    if ((IntValue & OthersToNotify) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OthersToNotifyStringValue);
                    }
                    if ((IntValue & Vendor) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(VendorStringValue);
                    }                    

                    return bitwiseStringBuilder.ToString();
            }
        }

        #endregion
    }
}
