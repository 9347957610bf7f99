/*
 * Wraps a single routing method for an incident as an int: Null (-1), None (0), or one of five
 * methods from ByName (1) to ByLocationBySkill (5), plus alias names used by the routing service.
 * The implicit int conversion validates against that list through the private constructor. The
 * operators compare the ints, and ToString maps each value to its label. Values are exclusive, not
 * bit flags, so none can be combined.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct IncidentRouteMethod
	{
		public const int Null = -1;

		public const int None = 0;
		public const int ByName = 1;
		public const int ByGroup = 2;
		public const int ByLocation = 3;
		public const int BySkill = 4;
		/// <summary>
		/// ByLocationBySkill is its own value, 5, not ByLocation | BySkill; that OR gives 7, which
		/// ValueIsValid rejects.
		/// </summary>
		public const int ByLocationBySkill = 5;
		/// <summary>
		/// The names the routing service also uses: All is by name among all reps, Manual is no
		/// automatic routing, Workflow leaves the method unset.
		/// </summary>
		public const int All = ByName;
		public const int Group = ByGroup;
		public const int Location = ByLocation;
		public const int Skill = BySkill;
		public const int LocationBySkill = ByLocationBySkill;
		/// <summary>
		/// Manual (None, 0) and Workflow (Null, -1) are different values. Manual prints "None",
		/// while Workflow falls to ToString's default branch and prints the Null label.
		/// </summary>
		public const int Manual = None;
		public const int Workflow = Null;

		public const string NullStringValue = "";

		public const string NoneStringValue = "None";
		public const string ByNameStringValue = "By Name";
		public const string ByGroupStringValue = "By Group";
		public const string ByLocationStringValue = "By Location";
		public const string BySkillStringValue = "By Skill";
		public const string ByLocationBySkillStringValue = "By Location By Skill";

		/// <summary>
		/// Null when the struct was never built through the constructor. IntValue then reads -1, so
		/// a default IncidentRouteMethod equals Null and Workflow, not None.
		/// </summary>
		private object value;

		#region constructor

		private IncidentRouteMethod(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentRouteMethod value.");
		}

		#endregion // constructor

		#region properties

		#region IntValue

		private int IntValue
		{
			get
			{
				if (null == this.value) 
					return -1;
				return (int)this.value;
			}
		}

		#endregion // IntValue

		#endregion // properties

		#region methods

		#region ValueIsValid

        /// <summary>
        /// Accepts exactly -1 through 5; any other int makes the conversion throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
			if (value == Null
			|| 	value == None
			|| 	value == ByName
			|| 	value == ByGroup
			|| 	value == ByLocation
			|| 	value == BySkill
			|| 	value == ByLocationBySkill
			)
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		public static implicit
		operator int(IncidentRouteMethod incidentRouteMethod)
		{return incidentRouteMethod.IntValue;}
		
		public static implicit
		operator IncidentRouteMethod(int i)
		{return new IncidentRouteMethod(i);}

		public static implicit
		operator string(IncidentRouteMethod incidentRouteMethod)
		{return incidentRouteMethod.ToString();}
		
		#endregion // implicit

		#region ==

		public static bool
		operator ==(IncidentRouteMethod incidentRouteMethodA, IncidentRouteMethod incidentRouteMethodB)
		{return incidentRouteMethodA.IntValue==incidentRouteMethodB.IntValue;}

		public static bool
		operator ==(IncidentRouteMethod incidentRouteMethod, int i)
		{return incidentRouteMethod.IntValue==i;}

		public static bool
		operator ==(int i, IncidentRouteMethod incidentRouteMethod)
		{return i==incidentRouteMethod.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(IncidentRouteMethod incidentRouteMethodA, IncidentRouteMethod incidentRouteMethodB)
		{return incidentRouteMethodA.IntValue!=incidentRouteMethodB.IntValue;}

		public static bool
		operator !=(IncidentRouteMethod incidentRouteMethod, int i)
		{return incidentRouteMethod.IntValue!=i;}

		public static bool
		operator !=(int i, IncidentRouteMethod incidentRouteMethod)
		{return i!=incidentRouteMethod.IntValue;}

		#endregion // !=

		#region Object overloads

		public override bool
		Equals(object obj)
		{
			// Compares with another route method or a boxed int; anything else, null included, is
			// unequal.
			if (obj is IncidentRouteMethod)
				return this.IntValue==((IncidentRouteMethod)obj).IntValue;
			if (obj is int)
				return this.IntValue==(int)obj;
			return false;
		}

		public override int
		GetHashCode()
		{return base.GetHashCode();}

		public override string
		ToString()
		{
			// Only None and the five methods have labels. The default branch covers Null and, with
			// it, the unset default.
			switch (this.IntValue)
			{
				case (None):
					return NoneStringValue;
				case (ByName):
					return ByNameStringValue;
				case (ByGroup):
					return ByGroupStringValue;
				case (ByLocation):
					return ByLocationStringValue;
				case (BySkill):
					return BySkillStringValue;
				case (ByLocationBySkill):
					return ByLocationBySkillStringValue;
				default:
					return NullStringValue;
			}
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
