using System;





namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// How a configuration item was entered. Unlike the flag types in this namespace, each value is
    /// a single choice: there are no &amp; or | operators, and only the listed numbers are valid.
    /// </summary>
    public struct ConfigurationItemSource
    {
        #region Values

        /// <summary>
        /// Null is -1 rather than 0, and a default instance also reads as Null. Zero is not a valid
        /// value, so converting 0 throws.
        /// </summary>
        public const int Null = -1;
        /// <summary>
        /// Values 1 to 4 each stand alone. Combining them bitwise has no meaning here: for example,
        /// 1 | 2 = 3 is RDBSync, not both sources.
        /// </summary>
        public const int DirectEntry = 1;
        public const int AutoCreate = 2;
        public const int RDBSync = 3;
        public const int Wizard = 4;        
        /// <summary>
        /// The names the import and group sync services also use: an integration import is an RDB
        /// sync, and a group sync creates its items from the auto-create templates.
        /// </summary>
        public const int Integration = RDBSync;
        public const int Sync = AutoCreate;

        #endregion

        #region String Values

        /// <summary>
        /// ToString returns this for Null.
        /// </summary>
        public const string NullStringValue = "";
        public const string DirectEntryStringValue = "Direct Entry";
        public const string AutoCreateStringValue = "Auto Create";
        public const string RDBSyncStringValue = "RDB Synchronization";
        public const string WizardStringValue = "Wizard";         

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
                // A default instance skips the constructor, so value is null here and reads as
                // Null, not as 0.
                if (value == null)
                {
                    return Null;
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
        ConfigurationItemSource(int value)
        {
            // Every constructed instance holds -1, 1, 2, 3 or 4.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // The Int32 conversion is implicit, so 0, 5 or any other unlisted number compiles
                // and then fails here at run time.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemSource value.");
            }
        }

        /// <summary>
        /// This method validates the internal value.
        /// </summary>
        /// <param name="value">The integer to be validated.</param>
        /// <returns>A boolean value.</returns>
        static bool ValueIsValid(int value)
        {
            // Each value is checked on its own because the valid set is not a contiguous range: -1
            // is valid but 0 is not. A new source must be added here and to ToString.
            if (value == Null)
            {
                return true;
            }
            if (value == DirectEntry)
            {
                return true;
            }
            if (value == AutoCreate)
            {
                return true;
            }
            if (value == RDBSync)
            {
                return true;
            }
            if (value == Wizard)
            {
                return true;
            }            

            return false;
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Implicitly converts ConfigurationItemSource to Int32.
        /// </summary>
        /// <param name="configurationItemSource">The struct to convert.</param>
        /// <returns>The output integer.</returns>
        public static implicit operator int(ConfigurationItemSource configurationItemSource)
        {
            // A default instance converts to -1.
            return configurationItemSource.IntValue;
        }

        /// <summary>
        /// Implicitly converts Int32 to ConfigurationItemSource.
        /// </summary>
        /// <param name="i">The integer to convert.</param>
        /// <returns>The output struct.</returns>
        public static implicit operator ConfigurationItemSource(int i)
        {
            return new ConfigurationItemSource(i);
        }

        /// <summary>
        /// Implicitly converts ConfigurationItemSource to System.String.
        /// </summary>
        /// <param name="configurationItemSource">The struct to convert</param>
        /// <returns>The output string.</returns>
        public static implicit operator string(ConfigurationItemSource configurationItemSource)
        {
            return configurationItemSource.ToString();
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemSource given has the same value as the second given ConfigurationItemSource.
        /// </summary>
        /// <param name="configurationItemSourceA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemSourceB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are equal.</returns>
        public static bool operator ==(ConfigurationItemSource configurationItemSourceA, ConfigurationItemSource configurationItemSourceB)
        {
            // Compares IntValue, so a default instance equals one created from -1.
            return configurationItemSourceA.IntValue == configurationItemSourceB.IntValue;
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemSource has the same value as the given Int32.
        /// </summary>
        /// <param name="configurationItemSource">The ConfigurationItemSource on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemSource's value and integer are equal.</returns>
        public static bool operator ==(ConfigurationItemSource configurationItemSource, int i)
        {
            return configurationItemSource.IntValue == i;
        }

        /// <summary>
        /// Determines whether the given Int32 has the same value as the given ConfigurationItemSource.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemSource">The ConfigurationItemSource on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemSource's value and integer are equal.</returns>
        public static bool operator ==(int i, ConfigurationItemSource configurationItemSource)
        {
            return i == configurationItemSource.IntValue;
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemSource given has a different value as the second given ConfigurationItemSource.
        /// </summary>
        /// <param name="configurationItemSourceA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemSourceB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are different.</returns>
        public static bool operator !=(ConfigurationItemSource configurationItemSourceA, ConfigurationItemSource configurationItemSourceB)
        {
            return !(configurationItemSourceA.IntValue == configurationItemSourceB.IntValue);
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemSource has a different value as the given Int32.
        /// </summary>
        /// <param name="configurationItemSource">The ConfigurationItemSource on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemSource's value and integer are different.</returns>
        public static bool operator !=(ConfigurationItemSource configurationItemSource, int i)
        {
            return !(configurationItemSource.IntValue == i);
        }

        /// <summary>
        /// Determines whether the given Int32 has a different value as the given ConfigurationItemSource.
        /// </summary>
        /// <param name="i">The Int32 on the left hand side of the operator.</param>
        /// <param name="configurationItemSource">The ConfigurationItemSource on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemSource's value and integer are different.</returns>
        public static bool operator !=(int i, ConfigurationItemSource configurationItemSource)
        {
            return !(i == configurationItemSource.IntValue);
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
            // Only this type or a boxed Int32 can match.
            if (obj is ConfigurationItemSource)
            {
                return IntValue == ((ConfigurationItemSource)obj).IntValue;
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
            // Null has no case of its own and is covered by the default branch.
            switch (IntValue)
            {
                case DirectEntry:
                    return DirectEntryStringValue;
                case AutoCreate:
                    return AutoCreateStringValue;
                case RDBSync:
                    return RDBSyncStringValue;
                case Wizard:
                    return WizardStringValue;                
                default:
                    return NullStringValue;
            }
        }

        #endregion
    }

}
