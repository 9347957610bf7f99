/*
 * Wraps an int code naming a part of an e-mail message, with implicit conversions to and from int
 * and to a label. Conversion from int accepts only -1 to 5 and throws ArgumentOutOfRangeException
 * otherwise. An unset value reads as Null, so it never matches To even though To is 0.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original FieldTypeEnum.
	/// </summary>
	public struct FieldType
	{
		public const int Null = -1;
		public const int To = 0;
		public const int From = 1;
		public const int Subject = 2;
		public const int Body = 3;
		public const int Cc = 4;
		public const int Bcc = 5;
		public const string NullStringValue = "";
		public const string ToStringValue = "To";
		public const string FromStringValue = "From";
		public const string SubjectStringValue = "Subject";
		public const string BodyStringValue = "Body";
		public const string CcStringValue = "Cc";
		public const string BccStringValue = "Bcc";

		/// <summary>
		/// Assigned only by the private constructor. When null, IntValue gives -1, so
		/// default(FieldType) is Null rather than To.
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

		private FieldType(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid FieldType value.");
			}
		}

		/// <summary>
		/// Codes 0 to 5 are contiguous. A new part taking 6 needs its own check here and its own
		/// case in ToString.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) return true;
			if(value == To) return true;
			if(value == From) return true;
			if(value == Subject) return true;
			if(value == Body) return true;
			if(value == Cc) return true;
			if(value == Bcc) return true;
			return false;
		}

		public static implicit operator int(FieldType fieldType)
		{
			return fieldType.IntValue;
		}
	
		public static implicit operator FieldType(int i)
		{
			return new FieldType(i);
		}
	
		public static implicit operator string(FieldType fieldType)
		{
			return fieldType.ToString();
		}
	
		public static bool operator ==(FieldType fieldTypeA, FieldType fieldTypeB)
		{
			return (fieldTypeA.IntValue == fieldTypeB.IntValue);
		}

		public static bool operator ==(FieldType fieldType, int i)
		{
			return (fieldType.IntValue == i);
		}

		public static bool operator ==(int i, FieldType fieldType)
		{
			return (i == fieldType.IntValue);
		}
	
		public static bool operator !=(FieldType fieldTypeA, FieldType fieldTypeB)
		{
			return !(fieldTypeA.IntValue == fieldTypeB.IntValue);
		}

		public static bool operator !=(FieldType fieldType, int i)
		{
			return !(fieldType.IntValue == i);
		}

		public static bool operator !=(int i, FieldType fieldType)
		{
			return !(i == fieldType.IntValue);
		}
	
		/// <summary>
		/// Compares by code with another FieldType or a boxed int. Labels are not compared, so
		/// Equals("To") is false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is FieldType) return IntValue == ((FieldType)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Labels match the header names, for example Cc prints "Cc". Null and the unset state
		/// print the empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case To:
					return ToStringValue;
				case From:
					return FromStringValue;
				case Subject:
					return SubjectStringValue;
				case Body:
					return BodyStringValue;
				case Cc:
					return CcStringValue;
				case Bcc:
					return BccStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
