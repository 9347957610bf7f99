/*
 * Represents a custom field's input control kind as one int code from -1 to 10 wrapped in a
 * struct. It uses the same scheme as the other single-code structs in this namespace: a validated
 * implicit conversion from int, a private boxed value read through IntValue, int-aware equality
 * and a display string from ToString.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CustomFieldTypes
	{
	
		/// <summary>
		/// Null is -1 so that 0 can denote TextBox; a default instance therefore reads as Null.
		/// </summary>
		public const int Null = -1;
		public const int TextBox = 0;
		public const int TextArea = 1;
		public const int RadioButton = 2;
		public const int CheckBox = 3;
		public const int ListBox = 4;
		public const int DropDownList = 5;
		public const int Date = 6;
		/// <summary>
		/// Inside this struct, the simple name DateTime resolves to this int constant, so the
		/// system date type must be written fully qualified here.
		/// </summary>
		public const int DateTime = 7;
		public const int Numeric = 8;
		public const int Currency = 9;
		public const int HyperLink = 10;
		/// <summary>
		/// Display strings. Most split the constant name into words, while HyperLink becomes
		/// "Hyperlink" and Null becomes an empty string.
		/// </summary>
		public const string NullStringValue = "";
		public const string TextBoxStringValue = "Text Box";
		public const string TextAreaStringValue = "Text Area";
		public const string RadioButtonStringValue = "Radio Button";
		public const string CheckBoxStringValue = "Check Box";
		public const string ListBoxStringValue = "List Box";
		public const string DropDownListStringValue = "Drop Down List";
		public const string DateStringValue = "Date";
		public const string DateTimeStringValue = "Date Time";
		public const string NumericStringValue = "Numeric";
		public const string CurrencyStringValue = "Currency";
		public const string HyperLinkStringValue = "Hyperlink";
		

		/// <summary>
		/// Holds a boxed code, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance with no boxed value reports Null (-1).
				if(value == null) return Null;
				return (int) value;
			}
		}

		private CustomFieldTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomFieldTypes value.");
			}
		}

		/// <summary>
		/// The accepted codes are exactly -1 through 10. Anything else makes the constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value){
		    if(value == Null) { return true; }
		if(value == TextBox) { return true; }
		if(value == TextArea) { return true; }
		if(value == RadioButton) { return true; }
		if(value == CheckBox) { return true; }
		if(value == ListBox) { return true; }
		if(value == DropDownList) { return true; }
		if(value == Date) { return true; }
		if(value == DateTime) { return true; }
		if(value == Numeric) { return true; }
		if(value == Currency) { return true; }
		if(value == HyperLink) { return true; }
		    return false;
		}

		public static implicit operator int(CustomFieldTypes customFieldType)
		{
			return customFieldType.IntValue;
		}

		/// <summary>
		/// Validates on conversion, so an out-of-range int such as 11 throws here.
		/// </summary>
		public static implicit operator CustomFieldTypes(int i)
		{
			return new CustomFieldTypes(i);
		}

		public static implicit operator string(CustomFieldTypes customFieldType)
		{
			return customFieldType.ToString();
		}

		/// <summary>
		/// Equality compares codes, so a default instance equals one created from Null and also
		/// equals the int -1.
		/// </summary>
		public static bool operator ==(CustomFieldTypes customFieldTypeA, CustomFieldTypes customFieldTypeB)
		{
			return customFieldTypeA.IntValue == customFieldTypeB.IntValue;
		}

		public static bool operator ==(CustomFieldTypes customFieldType, int i)
		{
			return customFieldType.IntValue == i;
		}

		public static bool operator ==(int i, CustomFieldTypes customFieldType)
		{
			return i == customFieldType.IntValue;
		}

		public static bool operator !=(CustomFieldTypes customFieldTypeA, CustomFieldTypes customFieldTypeB)
		{
			return customFieldTypeA.IntValue != customFieldTypeB.IntValue;
		}

		public static bool operator !=(CustomFieldTypes customFieldType, int i)
		{
			return customFieldType.IntValue != i;
		}

		public static bool operator !=(int i, CustomFieldTypes customFieldType)
		{
			return i != customFieldType.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int with the same code. Null and any other type give
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CustomFieldTypes) {
				return IntValue == ((CustomFieldTypes)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Null falls through to the empty string. No other code can reach the fallthrough,
			// because the constructor admits only the listed codes.
			switch (IntValue)
			{
				case TextBox: return TextBoxStringValue;
				case TextArea: return TextAreaStringValue;
				case RadioButton: return RadioButtonStringValue;
				case CheckBox: return CheckBoxStringValue;
				case ListBox: return ListBoxStringValue;
				case DropDownList: return DropDownListStringValue;
				case Date: return DateStringValue;
				case DateTime: return DateTimeStringValue;
				case Numeric: return NumericStringValue;
				case Currency: return CurrencyStringValue;
				case HyperLink: return HyperLinkStringValue;
			}
			return NullStringValue;		
		}
	}
}
