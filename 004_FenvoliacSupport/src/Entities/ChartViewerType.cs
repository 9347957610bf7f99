/*
 * Wraps an int as a chart-viewer choice: None (0), five numbered views from 1 to 5, or Null (-1),
 * converting implicitly to and from int and string. Values enter only through the implicit int
 * conversion, whose constructor throws ArgumentOutOfRangeException for any other number. IntValue
 * treats the unset object field of a default instance as Null. ToString turns each choice into its
 * display text.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct ChartViewerType
	{
		/// <summary>
		/// Null and None are separate valid values. A default instance reads as Null, not None, so
		/// default(ChartViewerType) == ChartViewerType.None is false.
		/// </summary>
		public const int Null = -1;
	    public const int None									= 0;
	    public const int WorkItemsByStatusByPriority 			= 1;
	    public const int WorkItemsByStatusByImpactUrgency  		= 2;
	    public const int WorkItemsCreatedByStatusByMonth		= 3;
	    public const int WorkItemVelocity						= 4;
	    public const int IncidentsBySlaStatus					= 5;
	    public const string NullStringValue						= "";
	    public const string NoneStringValue						= "None";
	    public const string WorkItemsByStatusByPriorityStringValue 	= "Work Items by Status by Priority";
	    public const string WorkItemsByStatusByImpactUrgencyStringValue= "Work Items by Status by Impact and Urgency";
	    public const string WorkItemsCreatedByStatusByMonthStringValue	= "Work Items Created by Status by Month";
	    public const string WorkItemVelocityStringValue						= "Work Item Velocity";
	    public const string IncidentsBySlaStatusStringValue					= "Incidents by SLA Status";

		/// <summary>
		/// Boxed int, or null in a default instance.
		/// </summary>
		private object value;
		private int IntValue
		{
			get
			{
				if(value == null) { return Null; }
				else { return (int)value; }
			}
		}
		/// <summary>
		/// Private, so the implicit int conversion is the only entry; a rejected number throws
		/// before the field is set.
		/// </summary>
		private ChartViewerType(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ChartViewerType value.");
			}
		}
		private static bool ValueIsValid(int value)
		{
			// Accepts -1 through 5, one constant at a time; 6 or -2 throws.
			if(value == Null) { return true; }
			if(value == None) { return true; }
			if(value == WorkItemsByStatusByPriority) { return true; }
			if(value == WorkItemsByStatusByImpactUrgency) { return true; }
			if(value == WorkItemsCreatedByStatusByMonth) { return true; }
			if(value == WorkItemVelocity) { return true; }
			if(value == IncidentsBySlaStatus) { return true; }
			return false;
		}

		#region Assignment Operators

		public static implicit operator int(ChartViewerType chartViewerType)
		{
			return chartViewerType.IntValue;
		}
		public static implicit operator ChartViewerType(int i)
		{
			return new ChartViewerType(i);
		}
		public static implicit operator string(ChartViewerType chartViewerType)
		{
			return chartViewerType.ToString();
		}

		#endregion
		#region Comparison Operators

		/// <summary>
		/// Compares by IntValue, so an instance equals a plain int of the same number in either
		/// operand order.
		/// </summary>
		public static bool operator ==(ChartViewerType chartViewerTypeA, ChartViewerType chartViewerTypeB) { return (chartViewerTypeA.IntValue == chartViewerTypeB.IntValue); }
		public static bool operator ==(ChartViewerType chartViewerType, int i) { return (chartViewerType.IntValue == i); }
		public static bool operator ==(int i, ChartViewerType chartViewerType) { return (i == chartViewerType.IntValue); }
		public static bool operator !=(ChartViewerType chartViewerTypeA, ChartViewerType chartViewerTypeB) { return (chartViewerTypeA.IntValue != chartViewerTypeB.IntValue); }
		public static bool operator !=(ChartViewerType chartViewerType, int i) { return (chartViewerType.IntValue != i); }
		public static bool operator !=(int i, ChartViewerType chartViewerType) { return (i != chartViewerType.IntValue); }

		#endregion

		#region Standard Method Overrides

		/// <summary>
		/// Matches another ChartViewerType or a boxed int by number; any other type returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is ChartViewerType)
			{
				return (this.IntValue == ((ChartViewerType)obj).IntValue);
			}
			else if(obj is int)
			{
				return (this.IntValue == (int)obj);
			}
			else
			{
				return false;
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		public override string ToString()
		{
			// None gives the text "None". Null, the only valid value left, falls to default and
			// gives NullStringValue, so a default instance prints differently from None.
			switch(IntValue)
			{
				case None: { return NoneStringValue; }
				case WorkItemsByStatusByPriority: { return WorkItemsByStatusByPriorityStringValue; }
				case WorkItemsByStatusByImpactUrgency: { return WorkItemsByStatusByImpactUrgencyStringValue; }
				case WorkItemsCreatedByStatusByMonth: { return WorkItemsCreatedByStatusByMonthStringValue; }
				case WorkItemVelocity: { return WorkItemVelocityStringValue; }
				case IncidentsBySlaStatus: { return IncidentsBySlaStatusStringValue; }
				default: { return NullStringValue; }
			}
		}

		#endregion
	}
}
