/*
 * Holds a set of optional configuration item fields as an int bit mask inside a struct, with each
 * named constant taking one bit. Non-default instances are created only through the implicit
 * conversion from int, which runs the private constructor and its range check, so a stored mask
 * always lies between 0 and 511. Comparison, bitwise and string conversions all read the mask
 * through IntValue, which maps an unset default instance to None. ToString turns the mask back
 * into a comma-separated list of display strings.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct ConfigurationItemTypeOptionalFields
	{
	
		/// <summary>
		/// Each flag is a distinct power of two, so any combination can be built with | and split
		/// again with &amp;. The upper bound in ValueIsValid is computed from Lease, so it covers
		/// flags only up to Lease.
		/// </summary>
		public const int None = 0;
		public const int CriticalHours = 1;
		public const int PrimaryOwner = 2;
		public const int Location = 4;
		public const int Warranty = 8;
		public const int Maintenance = 16;
		public const int Vendor = 32;
		public const int Status = 64;
		public const int Comments = 128;
		public const int Lease = 256;
		/// <summary>
		/// Display strings returned by ToString. None maps to an empty string, so a mask with no
		/// fields renders as nothing.
		/// </summary>
		public const string NoneStringValue = "";
		public const string CriticalHoursStringValue = "Critical Hours of Operation";
		public const string PrimaryOwnerStringValue = "Primary Owner";
		public const string LocationStringValue = "Location";
		public const string WarrantyStringValue = "Warranty";
		public const string MaintenanceStringValue = "Maintenance";
		public const string VendorStringValue = "Vendor";
		public const string StatusStringValue = "Status";
		public const string CommentsStringValue = "Comments";
		public const string LeaseStringValue = "Lease";
		

		/// <summary>
		/// Holds a boxed int mask, or null in a default instance where no constructor ran; it is
		/// read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance has no boxed value, so it reads as None (0) and compares
				// equal to an instance explicitly created from None.
				if(value == null) return None;
				return (int) value;
			}
		}

		/// <summary>
		/// Being private, the constructor is reached only through the implicit conversion from int.
		/// An out-of-range value throws ArgumentOutOfRangeException instead of being stored.
		/// </summary>
		private ConfigurationItemTypeOptionalFields(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemTypeOptionalFields value.");
			}
		}

		private static bool ValueIsValid(int value){
		    if(value == None) { return true; }
		// Lease*2 is 512, so any mask from 1 to 511 passes, which is every combination of the nine
		// flags; for example, 5 stands for CriticalHours plus Location. Negative values and values
		// of 512 or more fail.
		if(value > None && value < (Lease*2)) { return true; }
		    return false;
		}

		public static implicit operator int(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return configurationItemTypeOptionalField.IntValue;
		}

		/// <summary>
		/// This allows an assignment such as Warranty | Vendor (40) straight into this type. An
		/// invalid int throws here, at the point of conversion.
		/// </summary>
		public static implicit operator ConfigurationItemTypeOptionalFields(int i)
		{
			return new ConfigurationItemTypeOptionalFields(i);
		}

		/// <summary>
		/// Lets an instance be passed where a string is expected, yielding the display text from
		/// ToString.
		/// </summary>
		public static implicit operator string(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return configurationItemTypeOptionalField.ToString();
		}

		/// <summary>
		/// Equality compares masks only, so a default instance equals one created from None. The
		/// int overloads compare against constants without converting them.
		/// </summary>
		public static bool operator ==(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldA, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldB)
		{
			return configurationItemTypeOptionalFieldA.IntValue == configurationItemTypeOptionalFieldB.IntValue;
		}

		public static bool operator ==(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField, int i)
		{
			return configurationItemTypeOptionalField.IntValue == i;
		}

		public static bool operator ==(int i, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return i == configurationItemTypeOptionalField.IntValue;
		}

		public static bool operator !=(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldA, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldB)
		{
			return configurationItemTypeOptionalFieldA.IntValue != configurationItemTypeOptionalFieldB.IntValue;
		}

		public static bool operator !=(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField, int i)
		{
			return configurationItemTypeOptionalField.IntValue != i;
		}

		public static bool operator !=(int i, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return i != configurationItemTypeOptionalField.IntValue;
		}

		/// <summary>
		/// The bitwise operators return a plain int, not this struct, and assigning the result back
		/// goes through the range check. For example, a mask of 40 &amp; Warranty gives 8, while 40
		/// &amp; Status gives 0.
		/// </summary>
		public static int operator &(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldA, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldB)
		{
			return configurationItemTypeOptionalFieldA.IntValue & configurationItemTypeOptionalFieldB.IntValue;
		}

		public static int operator &(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField, int i)
		{
			return configurationItemTypeOptionalField.IntValue & i;
		}

		public static int operator &(int i, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return i & configurationItemTypeOptionalField.IntValue;
		}

		/// <summary>
		/// Like &amp;, this returns an int, so Lease | 512 gives 768 without error; the exception
		/// comes only when 768 is converted back to this struct.
		/// </summary>
		public static int operator |(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldA, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalFieldB)
		{
			return configurationItemTypeOptionalFieldA.IntValue | configurationItemTypeOptionalFieldB.IntValue;
		}

		public static int operator |(ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField, int i)
		{
			return configurationItemTypeOptionalField.IntValue | i;
		}

		public static int operator |(int i, ConfigurationItemTypeOptionalFields configurationItemTypeOptionalField)
		{
			return i | configurationItemTypeOptionalField.IntValue;
		}

		/// <summary>
		/// Accepts either another instance or a boxed int and compares the masks. Null, or any
		/// other type such as a boxed long holding the same number, gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ConfigurationItemTypeOptionalFields) {
				return IntValue == ((ConfigurationItemTypeOptionalFields)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// A mask holding exactly one flag, or no flags, matches a case directly; any
			// combination falls through to build a list.
			switch (IntValue)
			{
				case CriticalHours: return CriticalHoursStringValue;
				case PrimaryOwner: return PrimaryOwnerStringValue;
				case Location: return LocationStringValue;
				case Warranty: return WarrantyStringValue;
				case Maintenance: return MaintenanceStringValue;
				case Vendor: return VendorStringValue;
				case Status: return StatusStringValue;
				case Comments: return CommentsStringValue;
				case Lease: return LeaseStringValue;
				case None: return NoneStringValue;
			}
			// Appends the name of each set bit in ascending bit order, separated by ", ". For
			// example, a mask of 5 yields "Critical Hours of Operation, Location".
			var rIntValue = new System.Text.StringBuilder();
			if ((IntValue & CriticalHours) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(CriticalHoursStringValue);
			}
			if ((IntValue & PrimaryOwner) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(PrimaryOwnerStringValue);
			}
			if ((IntValue & Location) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(LocationStringValue);
			}
			if ((IntValue & Warranty) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(WarrantyStringValue);
			}
			if ((IntValue & Maintenance) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(MaintenanceStringValue);
			}
			if ((IntValue & Vendor) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(VendorStringValue);
			}
			if ((IntValue & Status) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(StatusStringValue);
			}
			if ((IntValue & Comments) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(CommentsStringValue);
			}
			if ((IntValue & Lease) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(LeaseStringValue);
			}
			return rIntValue.ToString();
		}
	}
}
