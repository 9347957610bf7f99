using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of InventoryScanDefinitionScanType enumeration.
	/// </summary>
	public struct InventoryScanDefinitionScanType
	{
		/// <summary>
		/// Represents a InventoryScanDefinitionScanType of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a InventoryScanDefinitionScanType of IPScan.
		/// This field is constant.
		/// </summary>
		public const int IPScan = 1;

		/// <summary>
		/// Represents a InventoryScanDefinitionScanType of ADScan.
		/// This field is constant.
		/// </summary>
		public const int ADScan = 2;

		/// <summary>
		/// Represents a InventoryScanDefinitionScanType of DNSScan.
		/// This field is constant.
		/// </summary>
		public const int DNSScan = 3;

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionScanType.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionScanType.IPScan.
		/// This field is constant.
		/// </summary>
		public const string IPScanStringValue = "IP Scan";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionScanType.ADScan.
		/// This field is constant.
		/// </summary>
		public const string ADScanStringValue = "AD Scan";

		/// <summary>
		/// Represents the string value of InventoryScanDefinitionScanType.DNSScan.
		/// This field is constant.
		/// </summary>
		public const string DNSScanStringValue = "DNS Scan";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1, so default(InventoryScanDefinitionScanType) equals Null
			// rather than any scan kind.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds -1, 1, 2 or 3.
		/// </summary>
		private InventoryScanDefinitionScanType(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 0 or 4 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid InventoryScanDefinitionScanType value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 1 through 3. Zero is rejected, so the int 0 cannot convert, even though a
		/// default instance exists and reads as Null.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==IPScan){return true;}
			if(value==ADScan){return true;}
			if(value==DNSScan){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanType">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(InventoryScanDefinitionScanType inventoryScanDefinitionScanType)
		{
			return inventoryScanDefinitionScanType.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator InventoryScanDefinitionScanType(
			int i)
		{
			// The value is validated here. For example, 3 gives DNSScan, and 0 throws.
			return new InventoryScanDefinitionScanType(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanType">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(InventoryScanDefinitionScanType inventoryScanDefinitionScanType)
		{
			return inventoryScanDefinitionScanType.ToString();
		}

		/// <summary>
		/// Compares inventoryScanDefinitionScanTypeA and inventoryScanDefinitionScanTypeB for equality.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanTypeA">A InventoryScanDefinitionScanType to compare.</param>
		/// <param name="inventoryScanDefinitionScanTypeB">A InventoryScanDefinitionScanType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			InventoryScanDefinitionScanType inventoryScanDefinitionScanTypeA,
			InventoryScanDefinitionScanType inventoryScanDefinitionScanTypeB)
		{
			return inventoryScanDefinitionScanTypeA.IntValue == inventoryScanDefinitionScanTypeB.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionScanType and i for equality.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanType">A InventoryScanDefinitionScanType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			InventoryScanDefinitionScanType inventoryScanDefinitionScanType,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return inventoryScanDefinitionScanType.IntValue == i;
		}

		/// <summary>
		/// Compares i and inventoryScanDefinitionScanType for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="inventoryScanDefinitionScanType">A InventoryScanDefinitionScanType to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			InventoryScanDefinitionScanType inventoryScanDefinitionScanType)
		{
			return i == inventoryScanDefinitionScanType.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionScanTypeA and inventoryScanDefinitionScanTypeB for inequality.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanTypeA">A InventoryScanDefinitionScanType to compare.</param>
		/// <param name="inventoryScanDefinitionScanTypeB">A InventoryScanDefinitionScanType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			InventoryScanDefinitionScanType inventoryScanDefinitionScanTypeA,
			InventoryScanDefinitionScanType inventoryScanDefinitionScanTypeB)
		{
			return inventoryScanDefinitionScanTypeA.IntValue != inventoryScanDefinitionScanTypeB.IntValue;
		}

		/// <summary>
		/// Compares inventoryScanDefinitionScanType and i for inequality.
		/// </summary>
		/// <param name="inventoryScanDefinitionScanType">A InventoryScanDefinitionScanType to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			InventoryScanDefinitionScanType inventoryScanDefinitionScanType,
			Int32 i)
		{
			return inventoryScanDefinitionScanType.IntValue != i;
		}

		/// <summary>
		/// Compares i and inventoryScanDefinitionScanType for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="inventoryScanDefinitionScanType">A InventoryScanDefinitionScanType to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			InventoryScanDefinitionScanType inventoryScanDefinitionScanType)
		{
			return i != inventoryScanDefinitionScanType.IntValue;
		}

		/// <summary>
		/// Compares this InventoryScanDefinitionScanType to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the InventoryScanDefinitionScanType and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is InventoryScanDefinitionScanType)
			{
				return (this.IntValue == ((InventoryScanDefinitionScanType)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this InventoryScanDefinitionScanType.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return this.IntValue.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			switch(IntValue)
			{
				case IPScan: return IPScanStringValue; 
				case ADScan: return ADScanStringValue; 
				case DNSScan: return DNSScanStringValue; 
				// Null and a default instance both return NullStringValue.
				default: return NullStringValue;
			}
		}
	}
}
