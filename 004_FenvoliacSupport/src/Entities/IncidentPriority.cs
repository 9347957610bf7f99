/*
 * Wraps one incident priority, held as a single int from Low (0) to Emergency (3) or the Null
 * marker -1, with a label for display. Values come in through the implicit int conversion, which
 * checks the value against that list. They go out as an int or as the label from ToString. Unlike
 * the flag types, there is no & or |, and values are not combined.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct IncidentPriority
	{
		public const int Null = -1;

		public const int Low = 0;
		public const int Medium = 1;
		public const int High = 2;
		public const int Emergency = 3;

		public const string NullStringValue = "";

		public const string LowStringValue = "Low";
		public const string MediumStringValue = "Medium";
		public const string HighStringValue = "High";
		public const string EmergencyStringValue = "Emergency";
        
		/// <summary>
		/// Boxed so that an unset struct can be told apart; a null here reads as -1, making
		/// default(IncidentPriority) equal Null rather than Low.
		/// </summary>
		private object value;

		#region constructor

		private IncidentPriority(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentPriority value.");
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
        /// Only the five listed values pass, so 4 or -2 make the conversion throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
			if (value == Null
			|| 	value == Low
			|| 	value == Medium
			|| 	value == High
			|| 	value == Emergency
			)
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		public static implicit
		operator int(IncidentPriority incidentPriority)
		{return incidentPriority.IntValue;}
		
		/// <summary>
		/// The only path to the private constructor, so every int assigned to an IncidentPriority
		/// is checked.
		/// </summary>
		public static implicit
		operator IncidentPriority(int i)
		{return new IncidentPriority(i);}

		public static implicit
		operator string(IncidentPriority incidentPriority)
		{return incidentPriority.ToString();}

		#endregion // implicit

		#region ==

		public static bool
		operator ==(IncidentPriority incidentPriorityA, IncidentPriority incidentPriorityB)
		{return incidentPriorityA.IntValue==incidentPriorityB.IntValue;}

		public static bool
		operator ==(IncidentPriority incidentPriority, int i)
		{return incidentPriority.IntValue==i;}

		public static bool
		operator ==(int i, IncidentPriority incidentPriority)
		{return i==incidentPriority.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(IncidentPriority incidentPriorityA, IncidentPriority incidentPriorityB)
		{return incidentPriorityA.IntValue!=incidentPriorityB.IntValue;}

		public static bool
		operator !=(IncidentPriority incidentPriority, int i)
		{return incidentPriority.IntValue!=i;}

		public static bool
		operator !=(int i, IncidentPriority incidentPriority)
		{return i!=incidentPriority.IntValue;}

		#endregion // !=

		#region Object overloads

		/// <summary>
		/// Matches a boxed int as well as another priority, so Equals(2) is true for High.
		/// </summary>
		public override bool
		Equals(object obj)
		{
			if (obj is IncidentPriority)
				return this.IntValue==((IncidentPriority)obj).IntValue;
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
            // Null, and the unset default that reads as -1, both fall to the default branch and
            // get the Null label.
            switch (this.IntValue)
            {
                case (Low):
                    return LowStringValue;
                case (Medium):
                    return MediumStringValue;
                case (High):
                    return HighStringValue;
                case (Emergency):
                    return EmergencyStringValue;
                default:
                    return NullStringValue;
            }
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
