/*
 * Holds a bit set of escalation and SLA events in an int, with implicit conversions to and from
 * int and to a readable label. Each of the 22 primary events is a distinct power of two from 1 to
 * 2097152, and the aliases reuse those same bits. Callers combine or test events with the & and |
 * operators, which return plain int; assigning that int back to EscalationEvents passes through
 * the constructor's range check. ToString gives one label for a single flag and a comma-separated
 * list for a combination. The unset state reads as None, 0, rather than a negative code.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original EscalationEventsEnum.
	/// </summary>
	public struct EscalationEvents
	{
		/// <summary>
		/// None is the empty set. Every constant after it is a single bit, and any of them can be
		/// OR-ed together into one stored value.
		/// </summary>
		public const int None = 0;
		public const int Warning = 1;
		public const int Low = 2;
		public const int Medium = 4;
		public const int High = 8;
		public const int Emergency = 16;
		public const int FirstAutoRoute = 32;
		public const int SecondAutoRoute = 64;
		public const int ThirdAutoRoute = 128;
		public const int FourthAutoRoute = 256;
		public const int Closure = 512;
		public const int Upgrade = 1024;
		public const int Closed = 2048;
		public const int Reopened = 4096;
		public const int DefinitionChanged = 8192;
		public const int CustomerSlaChanged = 16384;
		public const int CompanySlaChanged = 32768;
		public const int CategorySlaChanged = 65536;
		public const int SlaWinnerChanged = 131072;
		public const int TemplateSlaChanged = 262144;
		public const int CustomerCompanyChanged = 524288;
		public const int Acknowledgment = 1048576;
		public const int AcknowledgmentDisabled = 2097152;

		/// <summary>
		/// The escalation services and the SLA matrix name the events above in their own words. Each
		/// of these is the same flag under that name, so stored values, labels and ValueIsValid are
		/// unchanged. A priority escalation is named by the priority it leaves (low to medium is Low),
		/// an automatic reassignment by its level, and "opened" is the upgrade matrix.
		/// </summary>
		public const int WarningSent = Warning;
		public const int LowEscalation = Low;
		public const int EscalatedFromLowToMedPriority = Low;
		public const int MediumEscalation = Medium;
		public const int EscalatedFromMedToHighPriority = Medium;
		public const int HighEscalation = High;
		public const int EscalatedFromHighToEmergency = High;
		public const int EmergencyEscalation = Emergency;
		public const int ReachedMaxEmergencyEscalation = Emergency;
		public const int FirstAutoRouteEscalation = FirstAutoRoute;
		public const int AutoRoutedLevel1 = FirstAutoRoute;
		public const int SecondAutoRouteEscalation = SecondAutoRoute;
		public const int AutoRoutedLevel2 = SecondAutoRoute;
		public const int ThirdAutoRouteEscalation = ThirdAutoRoute;
		public const int AutoRoutedLevel3 = ThirdAutoRoute;
		public const int FourthAutoRouteEscalation = FourthAutoRoute;
		public const int AutoRoutedLevel4 = FourthAutoRoute;
		public const int ClosureEscalation = Closure;
		public const int ClosureExceeded = Closure;
		public const int IncidentOpened = Upgrade;
		public const int IncidentClosed = Closed;
		public const int ClosedTicket = Closed;
		public const int CloseResetToOpen = Closed;
		public const int IncidentReOpened = Reopened;
		/// <summary>
		/// SLA configuration changes that move an incident to another SLA.
		/// </summary>
		public const int DefaultSlaConfiguration = DefinitionChanged;
		public const int SlaChanged = DefinitionChanged;
		public const int CustomerSlaConfiguration = CustomerSlaChanged;
		public const int EffectiveSlaChanged = CustomerSlaChanged;
		public const int CompanySlaConfiguration = CompanySlaChanged;
		public const int All = CompanySlaChanged;
		public const int CategorySlaConfiguration = CategorySlaChanged;
		public const int SLAWinnerSettingChanged = SlaWinnerChanged;
		public const int SLARecalculation = SlaWinnerChanged;
		public const int TemplateSlaConfiguration = TemplateSlaChanged;
		public const int UrgencyImpactSlaChanged = TemplateSlaChanged;
		public const int CompanyUpdated = CustomerCompanyChanged;
		public const int CompanyChanged = CustomerCompanyChanged;
		/// <summary>
		/// Acknowledgment: the escalation, its limit exceeded, and the incident acknowledged.
		/// </summary>
		public const int AcknowledgmentEscalation = Acknowledgment;
		public const int AcknowledgmentExceeded = Acknowledgment;
		public const int DuePriorityIncidentAcknowledged = Acknowledgment;
		public const int IncidentAcknowledged = Acknowledgment;
		public const int AcknowledgementDisabled = AcknowledgmentDisabled;
		/// <summary>
		/// Empty so that a set with no bits prints nothing, both for an explicit 0 and for an unset
		/// instance.
		/// </summary>
		public const string NoneStringValue = "";
		public const string WarningStringValue = "Warning";
		public const string LowStringValue = "Low Priority";
		public const string MediumStringValue = "Medium Priority";
		public const string HighStringValue = "High Priority";
		public const string EmergencyStringValue = "Emergency Priority";
		public const string FirstAutoRouteStringValue = "Reassignment 1";
		public const string SecondAutoRouteStringValue = "Reassignment 2";
		public const string ThirdAutoRouteStringValue = "Reassignment 3";
		public const string FourthAutoRouteStringValue = "Reassignment 4";
		public const string ClosureStringValue = "Closure";
		public const string UpgradeStringValue = "Upgrade";
		public const string ClosedStringValue = "Closed";
		public const string ReopenedStringValue = "Reopened";
		public const string DefinitionChangedStringValue = "Definition Changed";
		public const string CustomerSlaChangedStringValue = "Customer Sla Changed";
		public const string CompanySlaChangedStringValue = "Company Sla Changed";
		public const string CategorySlaChangedStringValue = "Category Sla Changed";
		public const string SlaWinnerChangedStringValue = "Sla Winner Changed";
		public const string TemplateSlaChangedStringValue = "Template Sla Changed";
		public const string CustomerCompanyChangedStringValue = "Customer's Company Sla Changed";
		public const string AcknowledgmentStringValue = "Acknowledgment";
		public const string AcknowledgmentDisabledStringValue = "Acknowledgment Disabled";

		/// <summary>
		/// Null until the constructor runs. IntValue turns that into None, so
		/// default(EscalationEvents) behaves as an empty set, equals 0 and prints the empty string.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if(value == null)
				{
					return None;
				}
				return (int)value;
			}
		}

		/// <summary>
		/// Reached only through the implicit int conversion. An out-of-range int throws
		/// ArgumentOutOfRangeException carrying the rejected value.
		/// </summary>
		private EscalationEvents(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid EscalationEvents value.");
			}
		}

		/// <summary>
		/// Accepts 0 and every value from 1 to 4194303, which is 2^22 - 1, the sum of all 22 flags.
		/// So any combination of defined events passes, while any negative value or any higher bit
		/// throws. Example: 4194303 (all flags) is accepted, 4194304 (bit 22) is rejected. A flag
		/// added above 2097152 would also need this bound raised.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == None || (value > None && value < 4194304))
                return true;
			return false;
		}

		/// <summary>
		/// Yields the raw bit set, so an unset value gives 0.
		/// </summary>
		public static implicit operator int(EscalationEvents escalationEvent)
		{
			return escalationEvent.IntValue;
		}
	
		public static implicit operator EscalationEvents(int i)
		{
			return new EscalationEvents(i);
		}
	
		public static implicit operator string(EscalationEvents escalationEvent)
		{
			return escalationEvent.ToString();
		}
	
		/// <summary>
		/// Compares whole bit sets, so 9 and 8 are unequal even though both contain High. Use &amp;
		/// to test a single flag.
		/// </summary>
		public static bool operator ==(EscalationEvents escalationEventA, EscalationEvents escalationEventB)
		{
			return (escalationEventA.IntValue == escalationEventB.IntValue);
		}

		public static bool operator ==(EscalationEvents escalationEvent, int i)
		{
			return (escalationEvent.IntValue == i);
		}

		public static bool operator ==(int i, EscalationEvents escalationEvent)
		{
			return (i == escalationEvent.IntValue);
		}
	
		public static bool operator !=(EscalationEvents escalationEventA, EscalationEvents escalationEventB)
		{
			return !(escalationEventA.IntValue == escalationEventB.IntValue);
		}

		public static bool operator !=(EscalationEvents escalationEvent, int i)
		{
			return !(escalationEvent.IntValue == i);
		}

		public static bool operator !=(int i, EscalationEvents escalationEvent)
		{
			return !(i == escalationEvent.IntValue);
		}

		/// <summary>
		/// Returns int, not EscalationEvents, so a test such as (events &amp; Closure) &gt; 0 works
		/// on the raw bits. Example: 9 &amp; High is 8.
		/// </summary>
		public static int operator &(EscalationEvents escalationEventA, EscalationEvents escalationEventB)
		{
			return escalationEventA.IntValue & escalationEventB.IntValue;
		}

		/// <summary>
		/// The int overloads let a flag constant be tested without converting it first, as in
		/// events &amp; Acknowledgment.
		/// </summary>
		public static int operator &(EscalationEvents escalationEvent, int i)
		{
			return escalationEvent.IntValue & i;
		}

		public static int operator &(int i, EscalationEvents escalationEvent)
		{
			return i & escalationEvent.IntValue;
		}

		/// <summary>
		/// Also returns int. To keep the result as EscalationEvents, assign it back, which
		/// revalidates it. Example: Warning | Closure is 1 | 512 = 513, inside the accepted range.
		/// </summary>
		public static int operator |(EscalationEvents escalationEventA, EscalationEvents escalationEventB)
		{
			return escalationEventA.IntValue | escalationEventB.IntValue;
		}

		public static int operator |(EscalationEvents escalationEvent, int i)
		{
			return escalationEvent.IntValue | i;
		}

		public static int operator |(int i, EscalationEvents escalationEvent)
		{
			return i | escalationEvent.IntValue;
		}
	
		/// <summary>
		/// Matches another EscalationEvents or a boxed int with the same whole bit set. Any other
		/// type returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is EscalationEvents) return IntValue == ((EscalationEvents)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Single flags and None are matched exactly first and return one label. Aliases are not
		/// cases because their values already appear. Any other validated value has two or more
		/// bits set and reaches the default branch.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Warning:
					return WarningStringValue;
				case Low:
					return LowStringValue;
				case Medium:
					return MediumStringValue;
				case High:
					return HighStringValue;
				case Emergency:
					return EmergencyStringValue;
				case FirstAutoRoute:
					return FirstAutoRouteStringValue;
				case SecondAutoRoute:
					return SecondAutoRouteStringValue;
				case ThirdAutoRoute:
					return ThirdAutoRouteStringValue;
				case FourthAutoRoute:
					return FourthAutoRouteStringValue;
				case Closure:
					return ClosureStringValue;
				case Upgrade:
					return UpgradeStringValue;
				case Closed:
					return ClosedStringValue;
				case Reopened:
					return ReopenedStringValue;
				case DefinitionChanged:
					return DefinitionChangedStringValue;
				case CustomerSlaChanged:
					return CustomerSlaChangedStringValue;
				case CompanySlaChanged:
					return CompanySlaChangedStringValue;
				case CategorySlaChanged:
					return CategorySlaChangedStringValue;
				case SlaWinnerChanged:
					return SlaWinnerChangedStringValue;
				case TemplateSlaChanged:
					return TemplateSlaChangedStringValue;
				case CustomerCompanyChanged:
					return CustomerCompanyChangedStringValue;
				case Acknowledgment:
					return AcknowledgmentStringValue;
				case AcknowledgmentDisabled:
					return AcknowledgmentDisabledStringValue;
				// None is matched exactly although it follows the flags, so 0 never reaches the
				// builder and prints empty.
				case None:
					return NoneStringValue;
				default:
					
					// Builds the list by testing each flag from the lowest bit upward, so labels
					// come out in ascending bit order whatever order the caller combined them in.
					// Example: 1 | 8 = 9 prints "Warning, High Priority", and 8 | 1 gives the
					// same.
					System.Text.StringBuilder escalationEventStringValue = new System.Text.StringBuilder();
                    
					// The > 0 test holds for every flag here because each is a positive power of
					// two below 2^31.
					if ((IntValue & Warning) > 0)
					{
						// The separator is added only once something has been written, so the
						// first label has no leading comma.
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(WarningStringValue);
					}

					if ((IntValue & Low) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(LowStringValue);
					}

					if ((IntValue & Medium) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(MediumStringValue);
					}

					if ((IntValue & High) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(HighStringValue);
					}

					if ((IntValue & Emergency) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(EmergencyStringValue);
					}

					if ((IntValue & FirstAutoRoute) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(FirstAutoRouteStringValue);
					}

					if ((IntValue & SecondAutoRoute) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(SecondAutoRouteStringValue);
					}

					if ((IntValue & ThirdAutoRoute) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(ThirdAutoRouteStringValue);
					}

					if ((IntValue & FourthAutoRoute) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(FourthAutoRouteStringValue);
					}

					if ((IntValue & Closure) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(ClosureStringValue);
					}

					if ((IntValue & Upgrade) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(UpgradeStringValue);
					}

					if ((IntValue & Closed) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(ClosedStringValue);
					}

					if ((IntValue & Reopened) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(ReopenedStringValue);
					}

					if ((IntValue & DefinitionChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(DefinitionChangedStringValue);
					}

					if ((IntValue & CustomerSlaChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(CustomerSlaChangedStringValue);
					}

					if ((IntValue & CompanySlaChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(CompanySlaChangedStringValue);
					}

					if ((IntValue & CategorySlaChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(CategorySlaChangedStringValue);
					}

					if ((IntValue & SlaWinnerChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(SlaWinnerChangedStringValue);
					}

					if ((IntValue & TemplateSlaChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(TemplateSlaChangedStringValue);
					}

					if ((IntValue & CustomerCompanyChanged) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(CustomerCompanyChangedStringValue);
					}

					if ((IntValue & Acknowledgment) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(AcknowledgmentStringValue);
					}

					// AcknowledgmentDisabled is the highest bit. A new flag needs its own test
					// here as well as a case above, or its bit is left out of the list.
					if ((IntValue & AcknowledgmentDisabled) > 0)
					{
						if(escalationEventStringValue.Length > 0) escalationEventStringValue.Append(", ");
						escalationEventStringValue.Append(AcknowledgmentDisabledStringValue);
					}
                    
					// The result is never empty here for a validated value, since a value in the
					// default branch carries at least two of the tested bits.
					return escalationEventStringValue.ToString();
			}
		}
	}
}
