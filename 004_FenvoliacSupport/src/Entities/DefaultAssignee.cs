/*
 * Holds the default-assignee choice, Unassigned (0), Author (1) or Other (2), or Null (-1), as a
 * struct that converts implicitly from and to int and to a display label. Converting an int
 * validates it in the private constructor. The value lives in a boxed object field whose unset
 * state reads as Null. Equality operators and Equals compare these integer codes, either struct to
 * struct or against a raw int.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct DefaultAssignee
	{
		public const int Null = -1;
		public const int Unassigned = 0;
		public const int Author = 1;
		public const int Other = 2;

		public const string NullStringValue = "";
		public const string UnassignedStringValue = "Unassigned";
		public const string AuthorStringValue = "Author";
		public const string OtherStringValue = "Other";

		private object value;

		private int IntValue
		{
			get
			{
				// A default-constructed struct has no boxed value and so reports Null (-1), not
				// Unassigned (0).
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Only validated codes are ever boxed into value, which keeps the unboxing in IntValue
		/// from meeting anything but an int.
		/// </summary>
		private DefaultAssignee(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DefaultAssignee value.");
		}

		private static bool ValueIsValid(int value)
		{
			if (value == Null) return true;
			if (value == Unassigned) return true;
			if (value == Author) return true;
			if (value == Other) return true;
			return false;
		}

		public static implicit operator int(DefaultAssignee defaultAssignee)
		{
			return defaultAssignee.IntValue;
		}

		/// <summary>
		/// Throws for anything outside -1 to 2. For example, assigning 3 to a DefaultAssignee
		/// variable fails at the assignment itself.
		/// </summary>
		public static implicit operator DefaultAssignee(int i)
		{
			return new DefaultAssignee(i);
		}

		public static implicit operator string(DefaultAssignee defaultAssignee)
		{
			return defaultAssignee.ToString();
		}

		public static bool operator ==(DefaultAssignee defaultAssigneeA, DefaultAssignee defaultAssigneeB)
		{
			return defaultAssigneeA.IntValue == defaultAssigneeB.IntValue;
		}

		public static bool operator ==(DefaultAssignee defaultAssignee, int i)
		{
			return defaultAssignee.IntValue == i;
		}

		public static bool operator ==(int i, DefaultAssignee defaultAssignee)
		{
			return i == defaultAssignee.IntValue;
		}

		public static bool operator !=(DefaultAssignee defaultAssigneeA, DefaultAssignee defaultAssigneeB)
		{
			return defaultAssigneeA.IntValue != defaultAssigneeB.IntValue;
		}

		public static bool operator !=(DefaultAssignee defaultAssignee, int i)
		{
			return defaultAssignee.IntValue != i;
		}

		public static bool operator !=(int i, DefaultAssignee defaultAssignee)
		{
			return i != defaultAssignee.IntValue;
		}

		public override bool Equals(object obj)
		{
			// A boxed int is compared by number, so Equals((object)1) is true for Author. Every
			// other argument type returns false.
			if (obj is DefaultAssignee) return this.IntValue == ((DefaultAssignee)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Unassigned (0) has its own label. Only Null, including an unset struct, reaches
			// default and yields NullStringValue.
			switch (this.IntValue)
			{
				case Unassigned:
					return UnassignedStringValue;

				case Author:
					return AuthorStringValue;

				case Other:
					return OtherStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
