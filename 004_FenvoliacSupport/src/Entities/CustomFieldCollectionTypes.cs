/*
 * Represents the kind of record a custom field collection belongs to as a single int code wrapped
 * in a struct. Valid codes are Null (-1) and the contiguous range 0 to 10, checked when an int is
 * implicitly converted in. Alias constants reuse existing codes, so every conversion, comparison
 * and string form goes by the number alone, read through IntValue, which maps a default instance
 * to Null.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CustomFieldCollectionTypes
	{
	
		/// <summary>
		/// Codes run contiguously from 0 to 10, with Null at -1 so that 0 can stand for Incident. A
		/// default instance therefore reads as Null rather than Incident.
		/// </summary>
		public const int Null = -1;
		public const int Incident = 0;
		public const int Customer = 1;
		public const int Asset = 2;
		public const int AssetType = 3;
		public const int Company = 4;
		public const int AssetProfile = 5;
		public const int Problem = 6;
		public const int Change = 7;
		public const int Purchase = 8;
		public const int ServiceContract = 9;
		public const int ConfigurationItem = 10;
		/// <summary>
		/// The names the custom field definition provider also uses for the collections above.
		/// </summary>
		public const int BusinessProcess = Customer;
		/// <summary>
		/// Each alias shares its code with an earlier constant. For example, converting Query gives
		/// the same value as Problem, which ToString renders as "Problem", so the alias names never
		/// appear in the output.
		/// </summary>
		public const int Query = Problem;
		public const int Service = ServiceContract;
		public const int Release = ConfigurationItem;
		public const string NullStringValue = "";
		public const string IncidentStringValue = "Incident";
		public const string CustomerStringValue = "Customer";
		public const string AssetStringValue = "Asset";
		public const string AssetTypeStringValue = "Asset Type";
		public const string CompanyStringValue = "Company";
		public const string AssetProfileStringValue = "Asset Profile";
		public const string ProblemStringValue = "Problem";
		public const string ChangeStringValue = "Change";
		public const string PurchaseStringValue = "Purchase";
		public const string ServiceContractStringValue = "Service Contract";
		public const string ConfigurationItemStringValue = "Configuration Item";
		

		/// <summary>
		/// Holds a boxed code, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// An unset default instance reports Null (-1).
				if(value == null) return Null;
				return (int) value;
			}
		}

		private CustomFieldCollectionTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomFieldCollectionTypes value.");
			}
		}

		/// <summary>
		/// Each check tests one named code, so the accepted set is exactly every integer from -1 to
		/// 10. Anything else, such as 11, makes the constructor throw ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value){
		    if(value == Null) { return true; }
		if(value == Incident) { return true; }
		if(value == Customer) { return true; }
		if(value == Asset) { return true; }
		if(value == AssetType) { return true; }
		if(value == Company) { return true; }
		if(value == AssetProfile) { return true; }
		if(value == Problem) { return true; }
		if(value == Change) { return true; }
		if(value == Purchase) { return true; }
		if(value == ServiceContract) { return true; }
		if(value == ConfigurationItem) { return true; }
		    return false;
		}

		public static implicit operator int(CustomFieldCollectionTypes customFieldCollectionType)
		{
			return customFieldCollectionType.IntValue;
		}

		/// <summary>
		/// Validates on conversion, so assigning an unlisted int fails at that point.
		/// </summary>
		public static implicit operator CustomFieldCollectionTypes(int i)
		{
			return new CustomFieldCollectionTypes(i);
		}

		public static implicit operator string(CustomFieldCollectionTypes customFieldCollectionType)
		{
			return customFieldCollectionType.ToString();
		}

		/// <summary>
		/// Equality compares codes only, so BusinessProcess and Customer are indistinguishable once
		/// converted.
		/// </summary>
		public static bool operator ==(CustomFieldCollectionTypes customFieldCollectionTypeA, CustomFieldCollectionTypes customFieldCollectionTypeB)
		{
			return customFieldCollectionTypeA.IntValue == customFieldCollectionTypeB.IntValue;
		}

		public static bool operator ==(CustomFieldCollectionTypes customFieldCollectionType, int i)
		{
			return customFieldCollectionType.IntValue == i;
		}

		public static bool operator ==(int i, CustomFieldCollectionTypes customFieldCollectionType)
		{
			return i == customFieldCollectionType.IntValue;
		}

		public static bool operator !=(CustomFieldCollectionTypes customFieldCollectionTypeA, CustomFieldCollectionTypes customFieldCollectionTypeB)
		{
			return customFieldCollectionTypeA.IntValue != customFieldCollectionTypeB.IntValue;
		}

		public static bool operator !=(CustomFieldCollectionTypes customFieldCollectionType, int i)
		{
			return customFieldCollectionType.IntValue != i;
		}

		public static bool operator !=(int i, CustomFieldCollectionTypes customFieldCollectionType)
		{
			return i != customFieldCollectionType.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int with the same code. Null or any other boxed type
		/// gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CustomFieldCollectionTypes) {
				return IntValue == ((CustomFieldCollectionTypes)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Null has no case and returns the empty string. Since the constructor admits only -1
			// to 10, the fallthrough is reached only by Null or a default instance.
			switch (IntValue)
			{
				case Incident: return IncidentStringValue;
				case Customer: return CustomerStringValue;
				case Asset: return AssetStringValue;
				case AssetType: return AssetTypeStringValue;
				case Company: return CompanyStringValue;
				case AssetProfile: return AssetProfileStringValue;
				case Problem: return ProblemStringValue;
				case Change: return ChangeStringValue;
				case Purchase: return PurchaseStringValue;
				case ServiceContract: return ServiceContractStringValue;
				case ConfigurationItem: return ConfigurationItemStringValue;
			}
			return NullStringValue;		
		}
	}
}
