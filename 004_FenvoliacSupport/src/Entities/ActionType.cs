/*
 * Wraps an int code for one of two template-based creation actions in a struct that converts
 * implicitly to and from int and to a display string. A value can only come in through the
 * implicit int conversion, which runs the private constructor and its ValueIsValid check. Any code
 * other than -1, 0 or 1 therefore throws ArgumentOutOfRangeException. The code is kept boxed in
 * the object field and read back through IntValue, which treats a never-assigned field as Null.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original ActionTypeEnum.
	/// </summary>
	public struct ActionType
	{
		public const int Null = -1;
		public const int CreateIncidentTemplate = 0;
		public const int CreateWorkflowTemplate = 1;
		public const string NullStringValue = "";
		public const string CreateIncidentTemplateStringValue = "Create With an Incident Template";
		public const string CreateWorkflowTemplateStringValue = "Create With a Hierarchy Template";

		/// <summary>
		/// Only the private constructor assigns this, so in default(ActionType) it stays null and
		/// IntValue reports Null (-1) instead of failing the int unboxing.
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

		private ActionType(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid ActionType value.");
			}
		}

		/// <summary>
		/// A new action code must be added here and given a case in ToString, or converting that
		/// int throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) return true;
			if(value == CreateIncidentTemplate) return true;
			if(value == CreateWorkflowTemplate) return true;
			return false;
		}

		public static implicit operator int(ActionType actionType)
		{
			return actionType.IntValue;
		}
	
		public static implicit operator ActionType(int i)
		{
			return new ActionType(i);
		}
	
		public static implicit operator string(ActionType actionType)
		{
			return actionType.ToString();
		}
	
		public static bool operator ==(ActionType actionTypeA, ActionType actionTypeB)
		{
			return (actionTypeA.IntValue == actionTypeB.IntValue);
		}

		public static bool operator ==(ActionType actionType, int i)
		{
			return (actionType.IntValue == i);
		}

		public static bool operator ==(int i, ActionType actionType)
		{
			return (i == actionType.IntValue);
		}
	
		public static bool operator !=(ActionType actionTypeA, ActionType actionTypeB)
		{
			return !(actionTypeA.IntValue == actionTypeB.IntValue);
		}

		public static bool operator !=(ActionType actionType, int i)
		{
			return !(actionType.IntValue == i);
		}

		public static bool operator !=(int i, ActionType actionType)
		{
			return !(i == actionType.IntValue);
		}
		
		public override bool Equals(object obj)
		{
			if(obj is ActionType) return IntValue == ((ActionType)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Returns the label for 0 or 1, so (string)(ActionType)1 is "Create With a Hierarchy
		/// Template". Null and the unset state fall to the default branch and give the empty
		/// NullStringValue.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case CreateIncidentTemplate:
					return CreateIncidentTemplateStringValue;
				case CreateWorkflowTemplate:
					return CreateWorkflowTemplateStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
