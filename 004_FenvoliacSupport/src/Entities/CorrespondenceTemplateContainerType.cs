/*
 * Holds a set of correspondence template container kinds as an int bit mask inside a struct, one
 * bit per named constant. The implicit conversion from int is the only way to create a non-default
 * instance, and its constructor check limits masks to 0 through 127. Equality, bitwise and string
 * conversions read the mask through IntValue, where an unset default instance counts as None, and
 * ToString lists the names of the set bits.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CorrespondenceTemplateContainerType
	{
	
		/// <summary>
		/// Each constant is a distinct power of two. The ValueIsValid bound is derived from
		/// ConfigurationItem, so it covers flags only up to ConfigurationItem.
		/// </summary>
		public const int None = 0;
		public const int Customer = 1;
		public const int Incident = 2;
		public const int Problem = 4;
		public const int Change = 8;
		public const int Purchase = 16;
		public const int ServiceContract = 32;
		public const int ConfigurationItem = 64;
		/// <summary>
		/// Display strings for ToString. Two of them contain spaces, and None renders as an empty
		/// string.
		/// </summary>
		public const string NoneStringValue = "";
		public const string CustomerStringValue = "Customer";
		public const string IncidentStringValue = "Incident";
		public const string ProblemStringValue = "Problem";
		public const string ChangeStringValue = "Change";
		public const string PurchaseStringValue = "Purchase";
		public const string ServiceContractStringValue = "Service Contract";
		public const string ConfigurationItemStringValue = "Configuration Item";
		

		/// <summary>
		/// Holds a boxed int mask, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance with no boxed value reads as None (0).
				if(value == null) return None;
				return (int) value;
			}
		}

		/// <summary>
		/// Reached only through the implicit conversion from int. Values outside the valid range
		/// throw ArgumentOutOfRangeException and are not stored.
		/// </summary>
		private CorrespondenceTemplateContainerType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CorrespondenceTemplateContainerType value.");
			}
		}

		private static bool ValueIsValid(int value){
		    if(value == None) { return true; }
		// ConfigurationItem*2 is 128, so masks 1 through 127 pass, covering every combination of
		// the seven flags; for example, 6 stands for Incident plus Problem. Negative values and
		// 128 or more are rejected.
		if(value > None && value < (ConfigurationItem*2)) { return true; }
		    return false;
		}

		public static implicit operator int(CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return correspondenceTemplateContainerType.IntValue;
		}

		/// <summary>
		/// Converting an int validates it, so an assignment of 200 throws here.
		/// </summary>
		public static implicit operator CorrespondenceTemplateContainerType(int i)
		{
			return new CorrespondenceTemplateContainerType(i);
		}

		public static implicit operator string(CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return correspondenceTemplateContainerType.ToString();
		}

		/// <summary>
		/// Equality compares masks, so a default instance equals an instance created from None, and
		/// it also equals the int 0.
		/// </summary>
		public static bool operator ==(CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeA, CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeB)
		{
			return correspondenceTemplateContainerTypeA.IntValue == correspondenceTemplateContainerTypeB.IntValue;
		}

		public static bool operator ==(CorrespondenceTemplateContainerType correspondenceTemplateContainerType, int i)
		{
			return correspondenceTemplateContainerType.IntValue == i;
		}

		public static bool operator ==(int i, CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return i == correspondenceTemplateContainerType.IntValue;
		}

		public static bool operator !=(CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeA, CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeB)
		{
			return correspondenceTemplateContainerTypeA.IntValue != correspondenceTemplateContainerTypeB.IntValue;
		}

		public static bool operator !=(CorrespondenceTemplateContainerType correspondenceTemplateContainerType, int i)
		{
			return correspondenceTemplateContainerType.IntValue != i;
		}

		public static bool operator !=(int i, CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return i != correspondenceTemplateContainerType.IntValue;
		}

		/// <summary>
		/// Returns an int rather than this struct, so a flag test reads, for example, 6 &amp;
		/// Problem = 4 and 6 &amp; Change = 0.
		/// </summary>
		public static int operator &(CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeA, CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeB)
		{
			return correspondenceTemplateContainerTypeA.IntValue & correspondenceTemplateContainerTypeB.IntValue;
		}

		public static int operator &(CorrespondenceTemplateContainerType correspondenceTemplateContainerType, int i)
		{
			return correspondenceTemplateContainerType.IntValue & i;
		}

		public static int operator &(int i, CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return i & correspondenceTemplateContainerType.IntValue;
		}

		/// <summary>
		/// Also returns an int; for example, Customer | Incident = 3. The result is range-checked
		/// only when it is converted back to this struct.
		/// </summary>
		public static int operator |(CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeA, CorrespondenceTemplateContainerType correspondenceTemplateContainerTypeB)
		{
			return correspondenceTemplateContainerTypeA.IntValue | correspondenceTemplateContainerTypeB.IntValue;
		}

		public static int operator |(CorrespondenceTemplateContainerType correspondenceTemplateContainerType, int i)
		{
			return correspondenceTemplateContainerType.IntValue | i;
		}

		public static int operator |(int i, CorrespondenceTemplateContainerType correspondenceTemplateContainerType)
		{
			return i | correspondenceTemplateContainerType.IntValue;
		}

		/// <summary>
		/// Matches either another instance or a boxed int with the same mask. Null and all other
		/// types give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CorrespondenceTemplateContainerType) {
				return IntValue == ((CorrespondenceTemplateContainerType)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// A mask with exactly one flag, or none, returns its string directly; combined masks
			// fall through.
			switch (IntValue)
			{
				case Customer: return CustomerStringValue;
				case Incident: return IncidentStringValue;
				case Problem: return ProblemStringValue;
				case Change: return ChangeStringValue;
				case Purchase: return PurchaseStringValue;
				case ServiceContract: return ServiceContractStringValue;
				case ConfigurationItem: return ConfigurationItemStringValue;
				case None: return NoneStringValue;
			}
			// Appends each set bit's name in ascending bit order, separated by ", ". For example,
			// 6 yields "Incident, Problem" and 96 yields "Service Contract, Configuration Item".
			var rIntValue = new System.Text.StringBuilder();
			if ((IntValue & Customer) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(CustomerStringValue);
			}
			if ((IntValue & Incident) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(IncidentStringValue);
			}
			if ((IntValue & Problem) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(ProblemStringValue);
			}
			if ((IntValue & Change) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(ChangeStringValue);
			}
			if ((IntValue & Purchase) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(PurchaseStringValue);
			}
			if ((IntValue & ServiceContract) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(ServiceContractStringValue);
			}
			if ((IntValue & ConfigurationItem) > 0) {
				if (rIntValue.Length > 0) rIntValue.Append(", ");
				rIntValue.Append(ConfigurationItemStringValue);
			}
			return rIntValue.ToString();
		}
	}
}
