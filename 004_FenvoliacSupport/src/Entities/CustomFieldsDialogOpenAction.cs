/*
 * Represents the action for which a custom fields dialog opens as one int code wrapped in a
 * struct: Null (-1), NodeChecked, Preview or Submit. Codes enter through a validated implicit
 * conversion from int, are read back through IntValue with a default instance counting as Null,
 * and are compared or rendered as display strings by the operators and overrides.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Xml.Serialization;
	
	public struct CustomFieldsDialogOpenAction
	{
	
		/// <summary>
		/// Null is -1 so that 0 can mean NodeChecked; a default instance reads as Null.
		/// </summary>
		public const int Null = -1;
		public const int NodeChecked = 0;
		public const int Preview = 1;
		public const int Submit = 2;
		/// <summary>
		/// These display strings match the constant names without added spaces, so ToString output
		/// can be compared directly with the names.
		/// </summary>
		public const string NullStringValue = "";
		public const string NodeCheckedStringValue = "NodeChecked";
		public const string PreviewStringValue = "Preview";
		public const string SubmitStringValue = "Submit";
		

		/// <summary>
		/// Holds a boxed code, or null in a default instance; it is read only through IntValue.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				// A default instance reports Null (-1), not NodeChecked (0).
				if(value == null) return Null;
				return (int) value;
			}
		}

		private CustomFieldsDialogOpenAction(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomFieldsDialogOpenAction value.");
			}
		}

		/// <summary>
		/// Accepts exactly -1, 0, 1 and 2. Any other int makes the constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value){
		    if(value == Null) { return true; }
		if(value == NodeChecked) { return true; }
		if(value == Preview) { return true; }
		if(value == Submit) { return true; }
		    return false;
		}

		public static implicit operator int(CustomFieldsDialogOpenAction customFieldsDialogOpenAction)
		{
			return customFieldsDialogOpenAction.IntValue;
		}

		/// <summary>
		/// Conversion validates, so assigning 3 throws at this point.
		/// </summary>
		public static implicit operator CustomFieldsDialogOpenAction(int i)
		{
			return new CustomFieldsDialogOpenAction(i);
		}

		public static implicit operator string(CustomFieldsDialogOpenAction customFieldsDialogOpenAction)
		{
			return customFieldsDialogOpenAction.ToString();
		}

		/// <summary>
		/// Equality compares codes, so a default instance equals an instance created from Null.
		/// </summary>
		public static bool operator ==(CustomFieldsDialogOpenAction customFieldsDialogOpenActionA, CustomFieldsDialogOpenAction customFieldsDialogOpenActionB)
		{
			return customFieldsDialogOpenActionA.IntValue == customFieldsDialogOpenActionB.IntValue;
		}

		public static bool operator ==(CustomFieldsDialogOpenAction customFieldsDialogOpenAction, int i)
		{
			return customFieldsDialogOpenAction.IntValue == i;
		}

		public static bool operator ==(int i, CustomFieldsDialogOpenAction customFieldsDialogOpenAction)
		{
			return i == customFieldsDialogOpenAction.IntValue;
		}

		public static bool operator !=(CustomFieldsDialogOpenAction customFieldsDialogOpenActionA, CustomFieldsDialogOpenAction customFieldsDialogOpenActionB)
		{
			return customFieldsDialogOpenActionA.IntValue != customFieldsDialogOpenActionB.IntValue;
		}

		public static bool operator !=(CustomFieldsDialogOpenAction customFieldsDialogOpenAction, int i)
		{
			return customFieldsDialogOpenAction.IntValue != i;
		}

		public static bool operator !=(int i, CustomFieldsDialogOpenAction customFieldsDialogOpenAction)
		{
			return i != customFieldsDialogOpenAction.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int with the same code. Null and all other types
		/// give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is CustomFieldsDialogOpenAction) {
				return IntValue == ((CustomFieldsDialogOpenAction)obj).IntValue;
			}
			return obj is int && IntValue == (int) obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Null has no case and yields the empty string. No other code can reach the
			// fallthrough, because the constructor rejects it.
			switch (IntValue)
			{
				case NodeChecked: return NodeCheckedStringValue;
				case Preview: return PreviewStringValue;
				case Submit: return SubmitStringValue;
			}
			return NullStringValue;		
		}
	}
}
