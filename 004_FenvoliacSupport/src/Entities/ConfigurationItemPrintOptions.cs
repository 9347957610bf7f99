using System;


using System.Text;



namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Flag value for which parts of a configuration item are included when it is printed. Unlike
    /// the other flag types here, it is backed by Int64, so its conversions, comparisons and
    /// operators take and return long.
    /// </summary>
    public struct ConfigurationItemPrintOptions
    {
        #region Values

        /// <summary>
        /// None is zero so that a default instance with a null store and one created from 0 compare
        /// equal.
        /// </summary>
        public const long None = 0B0;
        /// <summary>
        /// The 21 flags fill bits 0 to 20 with no gaps. ValueIsValid accepts any value from 0 up to
        /// their OR, which holds only while the bits stay contiguous. A new option must take bit
        /// 21, join that OR, and get a case in ToString's switch and its bitwise branch.
        /// </summary>
        public const long Name = 0B_0000_0000_0000_0000_0000_0000_0000_0001;
        public const long Type = 0B_0000_0000_0000_0000_0000_0000_0000_0010;
        public const long Source = 0B_0000_0000_0000_0000_0000_0000_0000_0100;
        public const long Owner = 0B_0000_0000_0000_0000_0000_0000_0000_1000;
        public const long Vendor = 0B_0000_0000_0000_0000_0000_0000_0001_0000;
        public const long Location = 0B_0000_0000_0000_0000_0000_0000_0010_0000;
        public const long Status = 0B_0000_0000_0000_0000_0000_0000_0100_0000;
        public const long PublishToEud = 0B_0000_0000_0000_0000_0000_0000_1000_0000;
        public const long MaintenanceDate = 0B_0000_0000_0000_0000_0000_0001_0000_0000;
        public const long WarrantyDate = 0B_0000_0000_0000_0000_0000_0010_0000_0000;
        public const long HoursOfOperation = 0B_0000_0000_0000_0000_0000_0100_0000_0000;
        public const long Comments = 0B_0000_0000_0000_0000_0000_1000_0000_0000;
        public const long Description = 0B_0000_0000_0000_0000_0001_0000_0000_0000;
        public const long History = 0B_0000_0000_0000_0000_0010_0000_0000_0000;
        public const long CustomFields = 0B_0000_0000_0000_0000_0100_0000_0000_0000;
        public const long OthersToNotify = 0B_0000_0000_0000_0000_1000_0000_0000_0000;
        public const long Groups = 0B_0000_0000_0000_0001_0000_0000_0000_0000;
        public const long Relationships = 0B_0000_0000_0000_0010_0000_0000_0000_0000;
        public const long Attachments = 0B_0000_0000_0000_0100_0000_0000_0000_0000;
        public const long AssociatedItem = 0B_0000_0000_0000_1000_0000_0000_0000_0000;
        /// <summary>
        /// LeaseDate is bit 20, the highest flag, so it sets the upper bound used by ValueIsValid.
        /// </summary>
        public const long LeaseDate = 0B_0000_0000_0001_0000_0000_0000_0000_0000;        

        #endregion

        #region String Values

        /// <summary>
        /// ToString returns this for None.
        /// </summary>
        public const string NoneStringValue = "";
        public const string NameStringValue = "Name";
        public const string TypeStringValue = "Type";
        public const string SourceStringValue = "Source";
        public const string OwnerStringValue = "Owner";
        public const string VendorStringValue = "Vendor";
        public const string LocationStringValue = "Location";
        public const string StatusStringValue = "Status";
        public const string PublishToEudStringValue = "Publish To Eud";
        public const string MaintenanceDateStringValue = "Maintenance Date";
        public const string WarrantyDateStringValue = "Warranty Date";
        public const string HoursOfOperationStringValue = "Hours of Operation";
        public const string CommentsStringValue = "Comments";
        public const string DescriptionStringValue = "Description";
        public const string HistoryStringValue = "History";
        public const string CustomFieldsStringValue = "Custom Fields";
        public const string OthersToNotifyStringValue = "Others to Notify";
        public const string GroupsStringValue = "Groups";
        public const string RelationshipsStringValue = "Relationships";
        public const string AttachmentsStringValue = "Attachments";
        public const string AssociatedItemStringValue = "Associated Item";
        public const string LeaseDateStringValue = "Lease Date";         

        #endregion

        #region value and IntValue properties

        // Backing store
        object value;

        /// <summary>
        /// The integer backing store.
        /// </summary>
        long IntValue
        {
            get
            {
                // default(ConfigurationItemPrintOptions) never runs the constructor, so value is
                // null here and reads as None.
                if (value == null)
                {
                    return None;
                }
                else
                {
                    // The constructor stores a boxed Int64, and unboxing requires that exact type.
                    // The stored value must stay a long for this cast to succeed.
                    return (long)value;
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
        ConfigurationItemPrintOptions(long value)
        {
            // Validation comes before storing, so every constructed instance holds a value from 0
            // to 2,097,151.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // The Int64 conversion is implicit, and an Int32 argument widens to long first. An
                // invalid number of either type therefore compiles and then fails here at run
                // time.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemPrintOptions value.");
            }
        }

        /// <summary>
        /// This method validates the internal value.
        /// </summary>
        /// <param name="value">The integer to be validated.</param>
        /// <returns>A boolean value.</returns>
        static bool ValueIsValid(long value)
        {
            if (value == None)
            {
                return true;
            }
            // The OR of bits 0 to 20 is 2^21 - 1 = 2,097,151. Every value from 1 up to that is a
            // valid combination. Negative values, and anything from 2,097,152 up, fail.
            if (value > None && value <= (Name | Type | Source | Owner | Vendor | Location | Status | PublishToEud | MaintenanceDate | WarrantyDate | HoursOfOperation | Comments | Description | History | CustomFields | OthersToNotify | Groups | Relationships | Attachments | AssociatedItem | LeaseDate))
            {
                return true;
            }            

            return false;
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Implicitly converts ConfigurationItemPrintOptions to Int64.
        /// </summary>
        /// <param name="configurationItemPrintOption">The struct to convert.</param>
        /// <returns>The output integer.</returns>
        public static implicit operator long(ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            // A default instance converts to 0.
            return configurationItemPrintOption.IntValue;
        }

        /// <summary>
        /// Implicitly converts Int64 to ConfigurationItemPrintOptions.
        /// </summary>
        /// <param name="i">The integer to convert.</param>
        /// <returns>The output struct.</returns>
        public static implicit operator ConfigurationItemPrintOptions(long i)
        {
            // An Int32 also reaches this conversion, because C# widens it to long before applying
            // a user-defined conversion. Throws ArgumentOutOfRangeException outside 0 to
            // 2,097,151.
            return new ConfigurationItemPrintOptions(i);
        }

        /// <summary>
        /// Implicitly converts ConfigurationItemPrintOptions to System.String.
        /// </summary>
        /// <param name="configurationItemPrintOption">The struct to convert</param>
        /// <returns>The output string.</returns>
        public static implicit operator string(ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            // Used as a string, this gives the comma-separated option names, not the number.
            return configurationItemPrintOption.ToString();
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemPrintOptions given has the same value as the second given ConfigurationItemPrintOptions.
        /// </summary>
        /// <param name="configurationItemPrintOptionA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOptionB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are equal.</returns>
        public static bool operator ==(ConfigurationItemPrintOptions configurationItemPrintOptionA, ConfigurationItemPrintOptions configurationItemPrintOptionB)
        {
            // Compares through IntValue so the null store of a default instance equals a stored 0.
            return configurationItemPrintOptionA.IntValue == configurationItemPrintOptionB.IntValue;
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemPrintOptions has the same value as the given Int64.
        /// </summary>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemPrintOptions's value and integer are equal.</returns>
        public static bool operator ==(ConfigurationItemPrintOptions configurationItemPrintOption, long i)
        {
            // An Int32 operand widens to long and uses this overload.
            return configurationItemPrintOption.IntValue == i;
        }

        /// <summary>
        /// Determines whether the given Int64 has the same value as the given ConfigurationItemPrintOptions.
        /// </summary>
        /// <param name="i">The Int64 on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemPrintOptions's value and integer are equal.</returns>
        public static bool operator ==(long i, ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            return i == configurationItemPrintOption.IntValue;
        }

        /// <summary>
        /// Determines whether the first ConfigurationItemPrintOptions given has a different value as the second given ConfigurationItemPrintOptions.
        /// </summary>
        /// <param name="configurationItemPrintOptionA">The struct on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOptionB">The struct on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the structs' values are different.</returns>
        public static bool operator !=(ConfigurationItemPrintOptions configurationItemPrintOptionA, ConfigurationItemPrintOptions configurationItemPrintOptionB)
        {
            return !(configurationItemPrintOptionA.IntValue == configurationItemPrintOptionB.IntValue);
        }

        /// <summary>
        /// Determines whether the given ConfigurationItemPrintOptions has a different value as the given Int64.
        /// </summary>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="i">The integer on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemPrintOptions's value and integer are different.</returns>
        public static bool operator !=(ConfigurationItemPrintOptions configurationItemPrintOption, long i)
        {
            return !(configurationItemPrintOption.IntValue == i);
        }

        /// <summary>
        /// Determines whether the given Int64 has a different value as the given ConfigurationItemPrintOptions.
        /// </summary>
        /// <param name="i">The Int64 on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The boolean output value that determines whether the ConfigurationItemPrintOptions's value and integer are different.</returns>
        public static bool operator !=(long i, ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            return !(i == configurationItemPrintOption.IntValue);
        }

        /// <summary>
        /// Produces a bitwise AND output Int64.
        /// </summary>
        /// <param name="configurationItemPrintOptionA">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOptionB">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise AND.</returns>
        public static long operator &(ConfigurationItemPrintOptions configurationItemPrintOptionA, ConfigurationItemPrintOptions configurationItemPrintOptionB)
        {
            // Returns long, not this type. Test the result against zero, or convert it back to run
            // validation again.
            return configurationItemPrintOptionA.IntValue & configurationItemPrintOptionB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise AND output Int64.
        /// </summary>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="i">The Int64 on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise AND.</returns>
        public static long operator &(ConfigurationItemPrintOptions configurationItemPrintOption, long i)
        {
            return configurationItemPrintOption.IntValue & i;
        }

        /// <summary>
        /// Produces a bitwise AND output Int64.
        /// </summary>
        /// <param name="i">The Int64 on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise AND.</returns>
        public static long operator &(long i, ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            return i & configurationItemPrintOption.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int64.
        /// </summary>
        /// <param name="configurationItemPrintOptionA">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOptionB">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise OR.</returns>
        public static long operator |(ConfigurationItemPrintOptions configurationItemPrintOptionA, ConfigurationItemPrintOptions configurationItemPrintOptionB)
        {
            // Example: Name | Owner | Status is 1 + 8 + 64 = 73.
            return configurationItemPrintOptionA.IntValue | configurationItemPrintOptionB.IntValue;
        }

        /// <summary>
        /// Produces a bitwise OR output Int64.
        /// </summary>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the left hand side of the operator.</param>
        /// <param name="i">The Int64 on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise OR.</returns>
        public static long operator |(ConfigurationItemPrintOptions configurationItemPrintOption, long i)
        {
            return configurationItemPrintOption.IntValue | i;
        }

        /// <summary>
        /// Produces a bitwise OR output Int64.
        /// </summary>
        /// <param name="i">The Int64 on the left hand side of the operator.</param>
        /// <param name="configurationItemPrintOption">The ConfigurationItemPrintOptions on the right hand side of the operator.</param>
        /// <returns>The Int64 output value of the bitwise OR.</returns>
        public static long operator |(long i, ConfigurationItemPrintOptions configurationItemPrintOption)
        {
            return i | configurationItemPrintOption.IntValue;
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
            // A boxed Int32 fails both tests and returns false even when the number matches. Only
            // a boxed instance of this type or a boxed Int64 can compare equal.
            if (obj is ConfigurationItemPrintOptions)
            {
                return IntValue == ((ConfigurationItemPrintOptions)obj).IntValue;
            }

            if (obj is long)
            {
                return IntValue == ((long)obj);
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
            // A single option or None returns its own text. Combinations fall to the default
            // branch.
            switch (IntValue)
            {
                case Name:
                    return NameStringValue;
                case Type:
                    return TypeStringValue;
                case Source:
                    return SourceStringValue;
                case Owner:
                    return OwnerStringValue;
                case Vendor:
                    return VendorStringValue;
                case Location:
                    return LocationStringValue;
                case Status:
                    return StatusStringValue;
                case PublishToEud:
                    return PublishToEudStringValue;
                case MaintenanceDate:
                    return MaintenanceDateStringValue;
                case WarrantyDate:
                    return WarrantyDateStringValue;
                case HoursOfOperation:
                    return HoursOfOperationStringValue;
                case Comments:
                    return CommentsStringValue;
                case Description:
                    return DescriptionStringValue;
                case History:
                    return HistoryStringValue;
                case CustomFields:
                    return CustomFieldsStringValue;
                case OthersToNotify:
                    return OthersToNotifyStringValue;
                case Groups:
                    return GroupsStringValue;
                case Relationships:
                    return RelationshipsStringValue;
                case Attachments:
                    return AttachmentsStringValue;
                case AssociatedItem:
                    return AssociatedItemStringValue;
                case LeaseDate:
                    return LeaseDateStringValue;                
                case None:
                    return NoneStringValue;
                default:
                    // Lists the set options in bit order, joined by ", ". Example: 73 gives "Name,
                    // Owner, Status".
                    var bitwiseStringBuilder = new System.Text.StringBuilder();

                    // The > 0 test holds because validated values are never negative.
                    if ((IntValue & Name) > 0)
                    {
                        // The separator is written only once at least one name is present.
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(NameStringValue);
                    }
                    if ((IntValue & Type) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(TypeStringValue);
                    }
                    if ((IntValue & Source) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(SourceStringValue);
                    }
                    if ((IntValue & Owner) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OwnerStringValue);
                    }
                    if ((IntValue & Vendor) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(VendorStringValue);
                    }
                    if ((IntValue & Location) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(LocationStringValue);
                    }
                    if ((IntValue & Status) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(StatusStringValue);
                    }
                    if ((IntValue & PublishToEud) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(PublishToEudStringValue);
                    }
                    if ((IntValue & MaintenanceDate) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(MaintenanceDateStringValue);
                    }
                    if ((IntValue & WarrantyDate) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(WarrantyDateStringValue);
                    }
                    if ((IntValue & HoursOfOperation) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(HoursOfOperationStringValue);
                    }
                    if ((IntValue & Comments) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(CommentsStringValue);
                    }
                    if ((IntValue & Description) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(DescriptionStringValue);
                    }
                    if ((IntValue & History) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(HistoryStringValue);
                    }
                    if ((IntValue & CustomFields) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(CustomFieldsStringValue);
                    }
                    if ((IntValue & OthersToNotify) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(OthersToNotifyStringValue);
                    }
                    if ((IntValue & Groups) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(GroupsStringValue);
                    }
                    if ((IntValue & Relationships) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(RelationshipsStringValue);
                    }
                    if ((IntValue & Attachments) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(AttachmentsStringValue);
                    }
                    if ((IntValue & AssociatedItem) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(AssociatedItemStringValue);
                    }
                    if ((IntValue & LeaseDate) > 0)
                    {
                        if (bitwiseStringBuilder.Length > 0) { bitwiseStringBuilder.Append(", "); }
                        bitwiseStringBuilder.Append(LeaseDateStringValue);
                    }                    

                    return bitwiseStringBuilder.ToString();
            }
        }

        #endregion
    }

}
