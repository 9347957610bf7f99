/*
 * Wraps an int as a set of nine configuration-item field bits, Name (1) through LeaseEndDate
 * (256), converting implicitly to and from int and string and combining with bitwise operators.
 * The implicit int conversion runs the private constructor. The constructor admits 0 or any number
 * from 1 to 511 and throws ArgumentOutOfRangeException otherwise. A default instance leaves the
 * object field null and reads as None. Operators compare and combine through IntValue and return
 * plain ints or bools, and ToString lists the names of the bits that are set.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct ConfigurationItemIntegrationFields
	{
	    public const int None					= 0;
	    /// <summary>
	    /// Each field owns one bit, so a selection of fields is their OR; for example, Name |
	    /// Status = 17.
	    /// </summary>
	    public const int Name					= 1 << 0;
	    public const int Type					= 1 << 1;
	    public const int Owner					= 1 << 2;
	    public const int Location				= 1 << 3;
	    public const int Status					= 1 << 4;
	    public const int WarrantyEndDate		= 1 << 5;
	    public const int MaintenanceEndDate		= 1 << 6;
	    public const int SynchronizationKey		= 1 << 7;
	    public const int LeaseEndDate			= 1 << 8;
	    public const string NoneStringValue					= "";
	    public const string NameStringValue					= "Name";
	    public const string TypeStringValue					= "Type";
	    public const string OwnerStringValue				= "Owner";
	    public const string LocationStringValue				= "Location";
	    public const string StatusStringValue				= "Status";
	    public const string WarrantyEndDateStringValue		= "Warranty End Date";
	    public const string MaintenanceEndDateStringValue	= "Maintenance End Date";
	    public const string SynchronizationKeyStringValue	= "Synchronization Key";
	    public const string LeaseEndDateStringValue			= "Lease End Date";

		/// <summary>
		/// Null in a default instance, which IntValue reports as None (0), so
		/// default(ConfigurationItemIntegrationFields) equals None.
		/// </summary>
		private object value;
		private int IntValue
		{
			get
			{
				if(value == null) { return None; }
				else { return (int)value; }
			}
		}
		/// <summary>
		/// Private, so the implicit int conversion is the only entry; the check runs before the
		/// field is assigned.
		/// </summary>
		private ConfigurationItemIntegrationFields(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemIntegrationFields value.");
			}
		}
		private static bool ValueIsValid(int value)
		{
			if(value == None) { return true; }
			// Bits 0 through 8 are all used, so their OR is 511 and every number from 1 to 511
			// names some set of fields; 512 or any negative value throws. A new field needs a new
			// bit, a term in this OR and a check in ToString.
			if(value > 0 && value <= (Name | Type | Owner | Location | Status | WarrantyEndDate | MaintenanceEndDate | SynchronizationKey | LeaseEndDate)) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ConfigurationItemIntegrationFields configurationItemIntegrationField)
		{
			return configurationItemIntegrationField.IntValue;
		}
		public static implicit operator ConfigurationItemIntegrationFields(int i)
		{
			// Throws for values outside 0 to 511, so sets built with the int-returning bitwise
			// operators are checked again here.
			return new ConfigurationItemIntegrationFields(i);
		}
		public static implicit operator string(ConfigurationItemIntegrationFields configurationItemIntegrationField)
		{
			return configurationItemIntegrationField.ToString();
		}

		#endregion
		#region Comparison Operators

		/// <summary>
		/// Compares the whole set, so Name | Type equals 3 but not Name alone.
		/// </summary>
		public static bool operator ==(ConfigurationItemIntegrationFields configurationItemIntegrationFieldA, ConfigurationItemIntegrationFields configurationItemIntegrationFieldB) { return (configurationItemIntegrationFieldA.IntValue == configurationItemIntegrationFieldB.IntValue); }
		public static bool operator ==(ConfigurationItemIntegrationFields configurationItemIntegrationField, int i) { return (configurationItemIntegrationField.IntValue == i); }
		public static bool operator ==(int i, ConfigurationItemIntegrationFields configurationItemIntegrationField) { return (i == configurationItemIntegrationField.IntValue); }
		public static bool operator !=(ConfigurationItemIntegrationFields configurationItemIntegrationFieldA, ConfigurationItemIntegrationFields configurationItemIntegrationFieldB) { return (configurationItemIntegrationFieldA.IntValue != configurationItemIntegrationFieldB.IntValue); }
		public static bool operator !=(ConfigurationItemIntegrationFields configurationItemIntegrationField, int i) { return (configurationItemIntegrationField.IntValue != i); }
		public static bool operator !=(int i, ConfigurationItemIntegrationFields configurationItemIntegrationField) { return (i != configurationItemIntegrationField.IntValue); }

		#endregion
		#region Bitwise Operators

		/// <summary>
		/// Returns int. To test whether Owner is selected, use (fields &amp; Owner) &gt; 0, which
		/// is how ToString checks each bit.
		/// </summary>
		public static int operator &(ConfigurationItemIntegrationFields configurationItemIntegrationFieldA, ConfigurationItemIntegrationFields configurationItemIntegrationFieldB) { return configurationItemIntegrationFieldA.IntValue & configurationItemIntegrationFieldB.IntValue; }
		public static int operator &(ConfigurationItemIntegrationFields configurationItemIntegrationField, int i) { return (configurationItemIntegrationField.IntValue & i); }
		public static int operator &(int i, ConfigurationItemIntegrationFields configurationItemIntegrationField) { return (i & configurationItemIntegrationField.IntValue); }
		public static int operator |(ConfigurationItemIntegrationFields configurationItemIntegrationFieldA, ConfigurationItemIntegrationFields configurationItemIntegrationFieldB) { return configurationItemIntegrationFieldA.IntValue | configurationItemIntegrationFieldB.IntValue; }
		public static int operator |(ConfigurationItemIntegrationFields configurationItemIntegrationField, int i) { return (configurationItemIntegrationField.IntValue | i); }
		public static int operator |(int i, ConfigurationItemIntegrationFields configurationItemIntegrationField) { return (i | configurationItemIntegrationField.IntValue); }

		#endregion

		#region Standard Method Overrides

		public override bool Equals(object obj)
		{
			// Matches another instance or a boxed int of the same number; any other type returns
			// false.
			if(obj is ConfigurationItemIntegrationFields)
			{
				return (this.IntValue == ((ConfigurationItemIntegrationFields)obj).IntValue);
			}
			else if(obj is int)
			{
				return (this.IntValue == (int)obj);
			}
			else
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override string ToString()
		{
			// Exact single bits and None are answered directly; combinations fall to default.
			switch(IntValue)
			{
				case Name: { return NameStringValue; }
				case Type: { return TypeStringValue; }
				case Owner: { return OwnerStringValue; }
				case Location: { return LocationStringValue; }
				case Status: { return StatusStringValue; }
				case WarrantyEndDate: { return WarrantyEndDateStringValue; }
				case MaintenanceEndDate: { return MaintenanceEndDateStringValue; }
				case SynchronizationKey: { return SynchronizationKeyStringValue; }
				case LeaseEndDate: { return LeaseEndDateStringValue; }
				case None: { return NoneStringValue; }
				default:
				{
					// Appends names in bit order with ", " before all but the first. For example,
					// 161 (Name 1 + WarrantyEndDate 32 + SynchronizationKey 128) yields "Name,
					// Warranty End Date, Synchronization Key".
					StringBuilder stringBuilder = new StringBuilder();
					if((IntValue & Name) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(NameStringValue);
					}
					if((IntValue & Type) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(TypeStringValue);
					}
					if((IntValue & Owner) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(OwnerStringValue);
					}
					if((IntValue & Location) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(LocationStringValue);
					}
					if((IntValue & Status) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(StatusStringValue);
					}
					if((IntValue & WarrantyEndDate) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(WarrantyEndDateStringValue);
					}
					if((IntValue & MaintenanceEndDate) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(MaintenanceEndDateStringValue);
					}
					if((IntValue & SynchronizationKey) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(SynchronizationKeyStringValue);
					}
					if((IntValue & LeaseEndDate) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(LeaseEndDateStringValue);
					}
					// Never empty here, since a valid value that reaches default has at least two
					// bits set.
					return stringBuilder.ToString();
				}
			}
		}

		#endregion
	}
}
