using System;


using System.Text;



namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Flag value for who receives maintenance and warranty notices on a configuration item.
    /// Instances come only from the validating Int32 conversion or from default initialization,
    /// which reads as None. The &amp; and | operators return Int32, so a combined value must be
    /// converted back to be held as this type again.
    /// </summary>
    public struct ConfigurationItemMaintenanceWarrantyRecipient
    {
        #region Values

        /// <summary>
        /// None is zero so that a default instance, whose backing store is null, has the same value
        /// as an instance created from 0.
        /// </summary>
        public const int None = 0B0;
        /// <summary>
        /// The flags take their own low bits, contiguous from bit 0. ValueIsValid relies on this:
        /// any value from 0 up to the OR of all flags is a valid combination. A new flag must take
        /// the next free bit, join that OR, and get a case in ToString's switch and its bitwise
        /// branch.
        /// </summary>
        public const int Owner = 0B_0000_0001;
        public const int Other = 0B_0000_0010;            

        #endregion

        #region String Values

        /// <summary>
        /// ToString returns this for None.
        /// </summary>
        public const string NoneStringValue = "";
        public const string OwnerStringValue = "Owner";
        public const string OtherStringValue = "Other";         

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
                // default(ConfigurationItemMaintenanceWarrantyRecipient) never runs the
                // constructor, so value is null here. Reading null as None keeps default instances
                // usable in the operators and in ToString.
                if (value == null)
                {
                    return None;
                }
                else
                {
                    // The constructor only ever stores a boxed Int32, which matches this unboxing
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
        ConfigurationItemMaintenanceWarrantyRecipient(int value)
        {
            // Validation runs before storing, so every constructed instance holds a value from 0
            // to 3.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // Because the Int32 conversion is implicit, an assignment such as x = 4 compiles
                // and then fails here at run time.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemMaintenanceWarrantyRecipient value.");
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
            // With Owner = 1 and Other = 2 the upper bound is 3, so 0, 1, 2 and 3 pass. Negative
            // numbers and anything above 3 fail.
            if (value > None && value <= (Owner | Other))
            {
                return true;
            }            

            return false;
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Implicitly converts ConfigurationItemMaintenanceWarrantyRecipient to Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The struct to convert.</param>
        /// <returns>The output integer.</returns>
        public static implicit operator int(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            // Reads through IntValue, so a default instance converts to 0.
            return configurationItemMaintenanceWarrantyRecipient.IntValue;
        }

        /// <summary>
        /// Implicitly converts Int32 to ConfigurationItemMaintenanceWarrantyRecipient.
        /// </summary>
        /// <param name="i">The integer to convert.</param>
        /// <returns>The output struct.</returns>
        public static implicit operator ConfigurationItemMaintenanceWarrantyRecipient(int i)
        {
            // Throws ArgumentOutOfRangeException for values outside 0 to 3.
            return new ConfigurationItemMaintenanceWarrantyRecipient(i);
        }

        /// <summary>
        /// Implicitly converts ConfigurationItemMaintenanceWarrantyRecipient to System.String.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The struct to convert</param>
        /// <returns>The output string.</returns>
        public static implicit operator string(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            // Where a string is expected, this gives the readable text, not the number.
            return configurationItemMaintenanceWarrantyRecipient.ToString();
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemMaintenanceWarrantyRecipient given has the same value as the second given ConfigurationItemMaintenanceWarrantyRecipient.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipientA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipientB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are equal.</returns>
        public static bool operator ==(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientA, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientB)
        {
            // Compares IntValue rather than the boxed field, so a default instance with a null
            // store equals one created from 0.
            return configurationItemMaintenanceWarrantyRecipientA.IntValue == configurationItemMaintenanceWarrantyRecipientB.IntValue;
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemMaintenanceWarrantyRecipient has the same value as the given Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemMaintenanceWarrantyRecipient's value and integer are equal.</returns>
        public static bool operator ==(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient, int i)
        {
            return configurationItemMaintenanceWarrantyRecipient.IntValue == i;
        }

        /// <summary>
        /// Determines whether the given Int32 has the same value as the given ConfigurationItemMaintenanceWarrantyRecipient.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemMaintenanceWarrantyRecipient's value and integer are equal.</returns>
        public static bool operator ==(int i, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            return i == configurationItemMaintenanceWarrantyRecipient.IntValue;
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemMaintenanceWarrantyRecipient given has a different value as the second given ConfigurationItemMaintenanceWarrantyRecipient.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipientA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipientB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are different.</returns>
        public static bool operator !=(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientA, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientB)
        {
            return !(configurationItemMaintenanceWarrantyRecipientA.IntValue == configurationItemMaintenanceWarrantyRecipientB.IntValue);
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemMaintenanceWarrantyRecipient has a different value as the given Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemMaintenanceWarrantyRecipient's value and integer are different.</returns>
        public static bool operator !=(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient, int i)
        {
            return !(configurationItemMaintenanceWarrantyRecipient.IntValue == i);
        }

        /// <summary>
        /// Determines whether the given Int32 has a different value as the given ConfigurationItemMaintenanceWarrantyRecipient.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemMaintenanceWarrantyRecipient's value and integer are different.</returns>
        public static bool operator !=(int i, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            return !(i == configurationItemMaintenanceWarrantyRecipient.IntValue);
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipientA">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipientB">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientA, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientB)
        {
            // The result is a plain Int32, not this type. Test it against zero, or convert it
            // back, which runs validation again.
            return configurationItemMaintenanceWarrantyRecipientA.IntValue & configurationItemMaintenanceWarrantyRecipientB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient, int i)
        {
            return configurationItemMaintenanceWarrantyRecipient.IntValue & i;
        }

        /// <summary>
        /// Produces a bitwise AND output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise AND.</returns>
        public static int operator &(int i, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            return i & configurationItemMaintenanceWarrantyRecipient.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipientA">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipientB">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientA, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipientB)
        {
            // Example: Owner | Other gives 3, which converts back to a valid value.
            return configurationItemMaintenanceWarrantyRecipientA.IntValue | configurationItemMaintenanceWarrantyRecipientB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the left hand side of the operator.</param>
        /// <param name="i">The Int32 on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient, int i)
        {
            return configurationItemMaintenanceWarrantyRecipient.IntValue | i;
        }

        /// <summary>
        /// Produces a bitwise OR output Int32.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemMaintenanceWarrantyRecipient">The ConfigurationItemMaintenanceWarrantyRecipient on the right hand side of the operator.</param>
        /// <returns>The Int32 output value of the bitwise OR.</returns>
        public static int operator |(int i, ConfigurationItemMaintenanceWarrantyRecipient configurationItemMaintenanceWarrantyRecipient)
        {
            return i | configurationItemMaintenanceWarrantyRecipient.IntValue;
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
            // Only a boxed instance of this type or a boxed Int32 can match. Any other boxed
            // numeric type, such as a long, compares as unequal even when the numbers are the
            // same.
            if (obj is ConfigurationItemMaintenanceWarrantyRecipient)
            {
                return IntValue == ((ConfigurationItemMaintenanceWarrantyRecipient)obj).IntValue;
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
            return IntValue.GetHashCode();
        }

        /// <summary>
        /// Converts the numeric value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance.</returns>
        public override string ToString()
        {
            // A single flag or None maps straight to its text. Only combinations fall through to
            // the default branch.
            switch (IntValue)
            {
                case Owner:
                    return OwnerStringValue;
                case Other:
                    return OtherStringValue;                
                case None:
                    return NoneStringValue;
                default:
                    // Builds the names of the set bits in flag order, separated by ", ". Example:
                    // 3 gives "Owner, Other".
                    var bitwiseStringBuilder = new System.Text.StringBuilder();

                    if ((IntValue & Owner) > 0)
                    {
                        // The separator is added only once a name is present, so the text never
                        // starts with ", ".
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OwnerStringValue);
                    }
                    if ((IntValue & Other) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OtherStringValue);
                    }                    

                    return bitwiseStringBuilder.ToString();
            }
        }

        #endregion
    }
}
