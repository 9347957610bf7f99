/*
 * Wraps an int code for the kind of member a group holds, with implicit conversions to and from
 * int and to a label. Valid codes are -1 to 3, and the constructor rejects others with
 * ArgumentOutOfRangeException. The alias block maps many service names onto these four kinds,
 * including User and Administrator. Those names therefore convert and print as whichever kind
 * their value equals.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original GroupTypeEnum.
	/// </summary>
    public struct GroupTypes
    {
        public const int Null = -1;
        public const int Customer = 0;
        public const int SupportRepresentative = 1;
        public const int Asset = 2;
        public const int ConfigurationItem = 3;
        /// <summary>
        /// The names the services and providers also use for the kinds above.
        /// </summary>
        public const int CustomerType = Customer;
        public const int SupportRep = SupportRepresentative;
        public const int Representative = SupportRepresentative;
        public const int SupportGroup = SupportRepresentative;
        public const int SupportRepresentativeGroup = SupportRepresentative;
        public const int RepOnly = SupportRepresentative;
        public const int AssetGroup = Asset;
        public const int ConfigurationItemGroup = ConfigurationItem;
        /// <summary>
        /// User carries the SupportRepresentative value, 1. A GroupTypes built from it prints
        /// "Support Representative" and equals SupportGroup, RepOnly and the other aliases of 1.
        /// </summary>
        public const int User = SupportRepresentative;
        /// <summary>
        /// Administrator carries the Customer value, 0, so it prints "Customer" and compares equal
        /// to CustomerType.
        /// </summary>
        public const int Administrator = Customer;
        public const string NullStringValue = "";
        public const string CustomerStringValue = "Customer";
        public const string SupportRepresentativeStringValue = "Support Representative";
        public const string AssetStringValue = "Asset";
        public const string ConfigurationItemStringValue = "Configuration Item";

        /// <summary>
        /// Null in an unset instance; IntValue reports that as Null (-1), which is distinct from
        /// Customer (0).
        /// </summary>
        private object value;

        private int IntValue
        {
            get
            {
                if(value == null)
                {
                    return Null;
                }
                return (int)value;
            }
        }

        private GroupTypes(int value)
        {
            if(ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid GroupTypes value.");
            }
        }

        /// <summary>
        /// Lists the primary names only. No alias needs a check of its own, since every alias here
        /// is defined as one of these values.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
            if(value == Null) return true;
            if(value == Customer) return true;
            if(value == SupportRepresentative) return true;
            if(value == Asset) return true;
            if(value == ConfigurationItem) return true;
            return false;
        }

        public static implicit operator int(GroupTypes groupType)
        {
            return groupType.IntValue;
        }
    
        public static implicit operator GroupTypes(int i)
        {
            return new GroupTypes(i);
        }
    
        public static implicit operator string(GroupTypes groupType)
        {
            return groupType.ToString();
        }
    
        public static bool operator ==(GroupTypes groupTypeA, GroupTypes groupTypeB)
        {
            return (groupTypeA.IntValue == groupTypeB.IntValue);
        }

        public static bool operator ==(GroupTypes groupType, int i)
        {
            return (groupType.IntValue == i);
        }

        public static bool operator ==(int i, GroupTypes groupType)
        {
            return (i == groupType.IntValue);
        }
    
        public static bool operator !=(GroupTypes groupTypeA, GroupTypes groupTypeB)
        {
            return !(groupTypeA.IntValue == groupTypeB.IntValue);
        }

        public static bool operator !=(GroupTypes groupType, int i)
        {
            return !(groupType.IntValue == i);
        }

        public static bool operator !=(int i, GroupTypes groupType)
        {
            return !(i == groupType.IntValue);
        }
    
        /// <summary>
        /// A GroupTypes and a boxed int with the same code are equal, so Equals(3) is true for a
        /// ConfigurationItemGroup value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is GroupTypes) return IntValue == ((GroupTypes)obj).IntValue;
            else if(obj is int) return IntValue == (int)obj;
            return false;
        }

        public override int GetHashCode() {return base.GetHashCode();}
        
        /// <summary>
        /// Each case is a primary constant; adding an alias as a case would duplicate a constant
        /// label and fail to compile. Null and the unset default print empty.
        /// </summary>
        public override string ToString()
        {
            switch (IntValue)
            {
                case Customer:
                    return CustomerStringValue;
                case SupportRepresentative:
                    return SupportRepresentativeStringValue;
                case Asset:
                    return AssetStringValue;
                case ConfigurationItem:
                    return ConfigurationItemStringValue;
                default:
                    return NullStringValue;
            }
        }
    }
}
