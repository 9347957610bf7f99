using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Value type of IncidentEscalationRouteMethod enumeration.
	/// </summary>
	public struct IncidentEscalationRouteMethod
	{
		/// <summary>
		/// Represents a IncidentEscalationRouteMethod of Null.
		/// This field is constant.
		/// </summary>
		public const int Null = -1;

		/// <summary>
		/// Represents a IncidentEscalationRouteMethod of None.
		/// This field is constant.
		/// </summary>
		public const int None = 0;

		/// <summary>
		/// Represents a IncidentEscalationRouteMethod of SkillsBased.
		/// This field is constant.
		/// </summary>
		public const int SkillsBased = 1;

		/// <summary>
		/// Represents a IncidentEscalationRouteMethod of GroupBased.
		/// This field is constant.
		/// </summary>
		public const int GroupBased = 2;

		/// <summary>
		/// Represents a IncidentEscalationRouteMethod of LocationBySkillBased.
		/// This field is constant.
		/// </summary>
		public const int LocationBySkillBased = 3;

		/// <summary>
		/// Represents the string value of IncidentEscalationRouteMethod.Null.
		/// This field is constant.
		/// </summary>
		public const string NullStringValue = "";

		/// <summary>
		/// Represents the string value of IncidentEscalationRouteMethod.None.
		/// This field is constant.
		/// </summary>
		public const string NoneStringValue = "None";

		/// <summary>
		/// Represents the string value of IncidentEscalationRouteMethod.SkillsBased.
		/// This field is constant.
		/// </summary>
		public const string SkillsBasedStringValue = "Skill Based";

		/// <summary>
		/// Represents the string value of IncidentEscalationRouteMethod.GroupBased.
		/// This field is constant.
		/// </summary>
		public const string GroupBasedStringValue = "Group Based";

		/// <summary>
		/// Represents the string value of IncidentEscalationRouteMethod.LocationBySkillBased.
		/// This field is constant.
		/// </summary>
		public const string LocationBySkillBasedStringValue = "Location By Skill Based";

		/// <summary>
		/// Holds the value as a boxed Int32. It stays null in a default-constructed instance.
		/// </summary>
		private object value;

		private int IntValue
		{
			// A null value reads as -1. A default instance is therefore Null, not None, even
			// though None is 0.
			get{ return (int)((this.value == null)?-1:this.value); }
		}

		/// <summary>
		/// This constructor is reached only through the implicit conversion from int, so every
		/// non-default instance holds -1 through 3.
		/// </summary>
		private IncidentEscalationRouteMethod(
			int value)
		{
			if(ValueIsValid(value)==true)
			{
				this.value = value;
			}
			else
			{
				// This throws from an implicit conversion. Assigning 4 or -2 raises
				// ArgumentOutOfRangeException at the assignment.
				throw new ArgumentOutOfRangeException("value",value,"The specified value is not a valid IncidentEscalationRouteMethod value.");
			}
		}

		/// <summary>
		/// Null (-1) and None (0) are separate accepted values. Only None has a readable label.
		/// </summary>
		private static bool ValueIsValid(
			int value)
		{
			if(value==Null){return true;}
			if(value==None){return true;}
			if(value==SkillsBased){return true;}
			if(value==GroupBased){return true;}
			// Accepts -1 through 3. These values are not flags, so LocationBySkillBased (3) is not
			// SkillsBased (1) combined with GroupBased (2).
			if(value==LocationBySkillBased){return true;}
			return false;
		}

		/// <summary>
		/// Returns the integer representation of the value.
		/// </summary>
		/// <param name="incidentEscalationRouteMethod">The source value.</param>
		/// <returns>Integer representation of the value.</returns>
		public static implicit operator Int32(IncidentEscalationRouteMethod incidentEscalationRouteMethod)
		{
			return incidentEscalationRouteMethod.IntValue;
		}

		/// <summary>
		/// Creates an instance of the value.
		/// </summary>
		/// <param name="i">The integer value.</param>
		/// <returns>An instance of the value.</returns>
		public static implicit operator IncidentEscalationRouteMethod(
			int i)
		{
			// An explicit 0 converts to None. This is unlike
			// default(IncidentEscalationRouteMethod), which reads as Null.
			return new IncidentEscalationRouteMethod(i);
		}

		/// <summary>
		/// Returns the string representation of the value.
		/// </summary>
		/// <param name="incidentEscalationRouteMethod">The source value.</param>
		/// <returns>The string representation of the value.</returns>
		public static implicit operator String(IncidentEscalationRouteMethod incidentEscalationRouteMethod)
		{
			return incidentEscalationRouteMethod.ToString();
		}

		/// <summary>
		/// Compares incidentEscalationRouteMethodA and incidentEscalationRouteMethodB for equality.
		/// </summary>
		/// <param name="incidentEscalationRouteMethodA">A IncidentEscalationRouteMethod to compare.</param>
		/// <param name="incidentEscalationRouteMethodB">A IncidentEscalationRouteMethod to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			IncidentEscalationRouteMethod incidentEscalationRouteMethodA,
			IncidentEscalationRouteMethod incidentEscalationRouteMethodB)
		{
			return incidentEscalationRouteMethodA.IntValue == incidentEscalationRouteMethodB.IntValue;
		}

		/// <summary>
		/// Compares incidentEscalationRouteMethod and i for equality.
		/// </summary>
		/// <param name="incidentEscalationRouteMethod">A IncidentEscalationRouteMethod to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			IncidentEscalationRouteMethod incidentEscalationRouteMethod,
			Int32 i)
		{
			// Compares the raw integer without building an instance, so an out-of-range int gives
			// false rather than an exception.
			return incidentEscalationRouteMethod.IntValue == i;
		}

		/// <summary>
		/// Compares i and incidentEscalationRouteMethod for equality.
		/// </summary>
		/// <param name="i">A Int32 to compare.</param>
		/// <param name="incidentEscalationRouteMethod">A IncidentEscalationRouteMethod to compare.</param>
		/// <returns>True if the two instances are equal; otherwise false.</returns>
		public static bool operator==(
			Int32 i,
			IncidentEscalationRouteMethod incidentEscalationRouteMethod)
		{
			return i == incidentEscalationRouteMethod.IntValue;
		}

		/// <summary>
		/// Compares incidentEscalationRouteMethodA and incidentEscalationRouteMethodB for inequality.
		/// </summary>
		/// <param name="incidentEscalationRouteMethodA">A IncidentEscalationRouteMethod to compare.</param>
		/// <param name="incidentEscalationRouteMethodB">A IncidentEscalationRouteMethod to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			IncidentEscalationRouteMethod incidentEscalationRouteMethodA,
			IncidentEscalationRouteMethod incidentEscalationRouteMethodB)
		{
			return incidentEscalationRouteMethodA.IntValue != incidentEscalationRouteMethodB.IntValue;
		}

		/// <summary>
		/// Compares incidentEscalationRouteMethod and i for inequality.
		/// </summary>
		/// <param name="incidentEscalationRouteMethod">A IncidentEscalationRouteMethod to compare.</param>
		/// <param name="i">An Int32 to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			IncidentEscalationRouteMethod incidentEscalationRouteMethod,
			Int32 i)
		{
			return incidentEscalationRouteMethod.IntValue != i;
		}

		/// <summary>
		/// Compares i and incidentEscalationRouteMethod for inequality.
		/// </summary>
		/// <param name="i">An Int32 to compare.</param>
		/// <param name="incidentEscalationRouteMethod">A IncidentEscalationRouteMethod to compare.</param>
		/// <returns>True if the two instances are not equal; otherwise false.</returns>
		public static bool operator!=(
			Int32 i,
			IncidentEscalationRouteMethod incidentEscalationRouteMethod)
		{
			return i != incidentEscalationRouteMethod.IntValue;
		}

		/// <summary>
		/// Compares this IncidentEscalationRouteMethod to an object for equality.
		/// </summary>
		/// <param name="obj">A reference to an object to compare to.</param>
		/// <returns>True if the IncidentEscalationRouteMethod and the object are equal; otherwise false.</returns>
		public override bool Equals(object obj)
		{
			// Also accepts a boxed Int32. Any other type, and null, gives false.
			if(obj is IncidentEscalationRouteMethod)
			{
				return (this.IntValue == ((IncidentEscalationRouteMethod)obj).IntValue);
			}
			else if(obj is Int32)
			{
				return (this.IntValue == (Int32)obj);
			}
			return false;
		}

		/// <summary>
		/// Provides a hash code for this IncidentEscalationRouteMethod.
		/// </summary>
		/// <returns>A hash code.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			switch(IntValue)
			{
				case None: return NoneStringValue; 
				// SkillsBased converts to "Skill Based", so the label does not match the constant
				// name word for word.
				case SkillsBased: return SkillsBasedStringValue; 
				case GroupBased: return GroupBasedStringValue; 
				case LocationBySkillBased: return LocationBySkillBasedStringValue; 
				// Null and a default instance both return NullStringValue.
				default: return NullStringValue;
			}
		}
	}
}
