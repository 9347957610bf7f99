/*
 * Wraps an int as a set of six associated-item bits, Asset (1) through SupportRepresentativeGroup
 * (32), with implicit conversions to and from int and string and bitwise operators for combining
 * them. Every value goes through the implicit int conversion and the private constructor. The
 * constructor accepts 0 or any number from 1 to 63 and throws ArgumentOutOfRangeException
 * otherwise. A default instance leaves the object field null and reads as None. Operators act on
 * IntValue and return plain ints or bools, and ToString names a single bit directly and joins the
 * names of a combination with commas.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct ConfigurationItemAssociatedItemTypes
	{
	    public const int None						= 0;
	    public const int Asset						= 1 << 0;
	    public const int Company					= 1 << 1;
	    public const int Customer					= 1 << 2;
	    public const int SupportRepresentative		= 1 << 3;
		public const int CustomerGroup				= 1 << 4;
		public const int SupportRepresentativeGroup	= 1 << 5;
		/// <summary>
		/// The names the auto-create and group sync services also use for the kinds above.
		/// </summary>
		public const int Rep = SupportRepresentative;
		/// <summary>
		/// Rep and Representative both equal SupportRepresentative (8), and RepGroup equals
		/// SupportRepresentativeGroup (32). ToString therefore reports them as "Support
		/// Representative" and "Support Representative Group".
		/// </summary>
		public const int Representative = SupportRepresentative;
		public const int RepGroup = SupportRepresentativeGroup;
	    public const string NoneStringValue						= "";
	    public const string AssetStringValue					= "Asset";
	    public const string CompanyStringValue					= "Company";
	    public const string CustomerStringValue					= "Customer";
	    public const string SupportRepresentativeStringValue	= "Support Representative";
		public const string CustomerGroupStringValue			= "Customer Group";
		public const string SupportRepresentativeGroupStringValue = "Support Representative Group";

		/// <summary>
		/// Null only in a default instance; IntValue then returns None (0).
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
		/// Reached only through the implicit int conversion; rejected numbers throw before the
		/// field is set.
		/// </summary>
		private ConfigurationItemAssociatedItemTypes(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ConfigurationItemAssociatedItemTypes value.");
			}
		}
		private static bool ValueIsValid(int value)
		{
			if(value == None) { return true; }
			// The six bits fill bits 0 to 5 without gaps, so their OR is 63 and every number from
			// 1 to 63 is a valid combination; 64 or a negative number throws.
			if(value > 0 && value <= (Asset | Company | Customer | SupportRepresentative | CustomerGroup | SupportRepresentativeGroup)) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType)
		{
			return configurationItemAssociatedItemType.IntValue;
		}
		public static implicit operator ConfigurationItemAssociatedItemTypes(int i)
		{
			// Throws for invalid input, so an int built elsewhere must stay within 0 to 63 before
			// it is assigned to this type.
			return new ConfigurationItemAssociatedItemTypes(i);
		}
		public static implicit operator string(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType)
		{
			return configurationItemAssociatedItemType.ToString();
		}

		#endregion
		#region Comparison Operators

		/// <summary>
		/// Compares the whole bit set, so Asset | Customer equals 5 but not Asset alone.
		/// </summary>
		public static bool operator ==(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeA, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeB) { return (configurationItemAssociatedItemTypeA.IntValue == configurationItemAssociatedItemTypeB.IntValue); }
		public static bool operator ==(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType, int i) { return (configurationItemAssociatedItemType.IntValue == i); }
		public static bool operator ==(int i, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType) { return (i == configurationItemAssociatedItemType.IntValue); }
		public static bool operator !=(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeA, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeB) { return (configurationItemAssociatedItemTypeA.IntValue != configurationItemAssociatedItemTypeB.IntValue); }
		public static bool operator !=(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType, int i) { return (configurationItemAssociatedItemType.IntValue != i); }
		public static bool operator !=(int i, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType) { return (i != configurationItemAssociatedItemType.IntValue); }

		#endregion
		#region Bitwise Operators

		/// <summary>
		/// Results are plain ints, and membership is tested as (x &amp; Customer) &gt; 0. Turning a
		/// combination back into this type re-runs the range check; for example, Asset | Customer =
		/// 5 passes.
		/// </summary>
		public static int operator &(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeA, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeB) { return configurationItemAssociatedItemTypeA.IntValue & configurationItemAssociatedItemTypeB.IntValue; }
		public static int operator &(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType, int i) { return (configurationItemAssociatedItemType.IntValue & i); }
		public static int operator &(int i, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType) { return (i & configurationItemAssociatedItemType.IntValue); }
		public static int operator |(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeA, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemTypeB) { return configurationItemAssociatedItemTypeA.IntValue | configurationItemAssociatedItemTypeB.IntValue; }
		public static int operator |(ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType, int i) { return (configurationItemAssociatedItemType.IntValue | i); }
		public static int operator |(int i, ConfigurationItemAssociatedItemTypes configurationItemAssociatedItemType) { return (i | configurationItemAssociatedItemType.IntValue); }

		#endregion

		#region Standard Method Overrides

		public override bool Equals(object obj)
		{
			// Matches another instance or a boxed int of the same number; anything else, null
			// included, returns false.
			if(obj is ConfigurationItemAssociatedItemTypes)
			{
				return (this.IntValue == ((ConfigurationItemAssociatedItemTypes)obj).IntValue);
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
			// Single-bit values and None return their own text; every other valid value is a
			// combination handled by default.
			switch(IntValue)
			{
				case Asset: { return AssetStringValue; }
				case Company: { return CompanyStringValue; }
				case Customer: { return CustomerStringValue; }
				case SupportRepresentative: { return SupportRepresentativeStringValue; }
				case CustomerGroup: { return CustomerGroupStringValue; }
				case SupportRepresentativeGroup: { return SupportRepresentativeGroupStringValue; }
				case None: { return NoneStringValue; }
				default:
				{
					// Checks bits from lowest to highest and puts ", " before every name but the
					// first. For example, 12 (Customer | SupportRepresentative) becomes "Customer,
					// Support Representative".
					StringBuilder stringBuilder = new StringBuilder();
					if((IntValue & Asset) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(AssetStringValue);
					}
					if((IntValue & Company) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(CompanyStringValue);
					}
					if((IntValue & Customer) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(CustomerStringValue);
					}
					if((IntValue & SupportRepresentative) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(SupportRepresentativeStringValue);
					}
					if((IntValue & CustomerGroup) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(CustomerGroupStringValue);
					}
					if((IntValue & SupportRepresentativeGroup) > 0)
					{
						if(stringBuilder.Length > 0) { stringBuilder.Append(", "); }
						stringBuilder.Append(SupportRepresentativeGroupStringValue);
					}
					// Holds at least two names here, since a valid value reaching default has two
					// or more bits set.
					return stringBuilder.ToString();
				}
			}
		}

		#endregion
	}
}
