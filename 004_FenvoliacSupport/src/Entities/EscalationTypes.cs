/*
 * Wraps an int code for the kind of escalation applied to an incident, converting implicitly to
 * and from int and to a display label. Only -1 through 4 pass ValueIsValid, and other ints throw
 * ArgumentOutOfRangeException during conversion. The aliases are extra names for these six codes,
 * so each converts and compares like its primary name. The codes are exclusive rather than bit
 * flags, and this type defines no combining operators.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original EscalationTypeEnum.
	/// </summary>
	public struct EscalationTypes
	{
		/// <summary>
		/// Null (-1) marks an unset type and differs from None (0), a chosen "no escalation" that
		/// has its own label.
		/// </summary>
		public const int Null = -1;
		public const int None = 0;
		public const int Reassignment = 1;
		public const int IncrementPriority = 2;
		public const int IncidentClosure = 3;
		public const int IncidentAcknowledgment = 4;
		/// <summary>
		/// The same values under the names the escalation services use. Invalid is the unset Null.
		/// A change's "increase priority, then reassign" is the priority escalation type, and the
		/// closure and acknowledgment limits exceeded are the closure and acknowledgment types.
		/// </summary>
		public const int Invalid = Null;
		public const int Reassign = Reassignment;
		public const int RoutedToNewRep = Reassignment;
		public const int Priority = IncrementPriority;
		public const int PriorityEscalation = IncrementPriority;
		public const int PriorityChange = IncrementPriority;
		public const int IncreasePriorityThenReassign = IncrementPriority;
		public const int Closure = IncidentClosure;
		public const int ClosureExceeded = IncidentClosure;
		public const int TicketCloseSLAExceeded = IncidentClosure;
		public const int AcknowledgmentExceeded = IncidentAcknowledgment;
		public const int IncidentAcknowledgmentSLAExceeded = IncidentAcknowledgment;
		public const string NullStringValue = "";
		public const string NoneStringValue = "None";
		public const string ReassignmentStringValue = "Automatic Reassignment";
		public const string IncrementPriorityStringValue = "Automatic Increment Priority";
		public const string IncidentClosureStringValue = "Incident Closure";
		public const string IncidentAcknowledgmentStringValue = "Incident Acknowledgment";

		/// <summary>
		/// Stays null in a default instance, and IntValue then reports Null, so an unset type
		/// compares unequal to None.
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

		private EscalationTypes(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid EscalationTypes value.");
			}
		}

		/// <summary>
		/// A new escalation kind must be added here and as a case in ToString, or converting its
		/// code throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			// Null passes, so converting Invalid does not throw; it yields the unset value, whose
			// label is empty.
			if(value == Null) return true;
			if(value == None) return true;
			if(value == Reassignment) return true;
			if(value == IncrementPriority) return true;
			if(value == IncidentClosure) return true;
			if(value == IncidentAcknowledgment) return true;
			return false;
		}

		public static implicit operator int(EscalationTypes escalationType)
		{
			return escalationType.IntValue;
		}
	
		public static implicit operator EscalationTypes(int i)
		{
			return new EscalationTypes(i);
		}
	
		public static implicit operator string(EscalationTypes escalationType)
		{
			return escalationType.ToString();
		}
	
		public static bool operator ==(EscalationTypes escalationTypeA, EscalationTypes escalationTypeB)
		{
			return (escalationTypeA.IntValue == escalationTypeB.IntValue);
		}

		public static bool operator ==(EscalationTypes escalationType, int i)
		{
			return (escalationType.IntValue == i);
		}

		public static bool operator ==(int i, EscalationTypes escalationType)
		{
			return (i == escalationType.IntValue);
		}
	
		public static bool operator !=(EscalationTypes escalationTypeA, EscalationTypes escalationTypeB)
		{
			return !(escalationTypeA.IntValue == escalationTypeB.IntValue);
		}

		public static bool operator !=(EscalationTypes escalationType, int i)
		{
			return !(escalationType.IntValue == i);
		}

		public static bool operator !=(int i, EscalationTypes escalationType)
		{
			return !(i == escalationType.IntValue);
		}
	
		/// <summary>
		/// Compares by code with another EscalationTypes or a boxed int, so Equals(2) is true for a
		/// PriorityChange value.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is EscalationTypes) return IntValue == ((EscalationTypes)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Among the codes that name no escalation, only None (0) has a visible label; -1 and the
		/// unset default fall to the empty string. Example: an EscalationTypes built from
		/// ClosureExceeded prints "Incident Closure".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case None:
					return NoneStringValue;
				case Reassignment:
					return ReassignmentStringValue;
				case IncrementPriority:
					return IncrementPriorityStringValue;
				case IncidentClosure:
					return IncidentClosureStringValue;
				case IncidentAcknowledgment:
					return IncidentAcknowledgmentStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
