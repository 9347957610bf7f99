/*
 * Wraps an int code recording which closure notices have gone out for an incident, with implicit
 * conversions to and from int and to a label. Only -1, 0, 1 and 2 pass validation, and other ints
 * throw ArgumentOutOfRangeException on conversion. The aliases give other names for the same
 * codes. An unset struct reads as Null, the value also named Unknown.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original IncidentClosureNotificationStatusEnum.
	/// </summary>
	public struct IncidentClosureNotificationStatus
	{
		public const int Null = -1;
		/// <summary>
		/// Zero means no notice has been sent. It differs from Null (-1), which is also what a
		/// never-assigned instance reports.
		/// </summary>
		public const int ClosureotificationsNotSent = 0;
		public const int ClosureExceededNotificationSent = 1;
		/// <summary>
		/// The codes are distinct labels, not a ranking: the warning state is 2 and the exceeded
		/// state is 1. Comparing by size says nothing about which notice came first.
		/// </summary>
		public const int ClosureWarningNotificationSent = 2;
		/// <summary>
		/// The same states under the names the escalation and scheduling services use: None is no
		/// notice sent yet, Sent and ClosureTimeEscalated the exceeded notice, WarningSent and
		/// ClosureTimeWarningSent the warning, and Unknown the unset Null.
		/// </summary>
		public const int Unknown = Null;
		public const int None = ClosureotificationsNotSent;
		public const int Sent = ClosureExceededNotificationSent;
		public const int ClosureTimeEscalated = ClosureExceededNotificationSent;
		public const int WarningSent = ClosureWarningNotificationSent;
		public const int ClosureTimeWarningSent = ClosureWarningNotificationSent;
		public const string NullStringValue = "";
		public const string ClosureotificationsNotSentStringValue = "Incident Closure Notifications Have Not Been Sent";
		public const string ClosureExceededNotificationSentStringValue = "Incident Closure Exceeded Notification Sent";
		public const string ClosureWarningNotificationSentStringValue = "Incident Closure Warning Notification Sent";

		/// <summary>
		/// Only the private constructor sets this. While it is null, IntValue yields Null, so
		/// default(IncidentClosureNotificationStatus) equals Unknown.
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

		private IncidentClosureNotificationStatus(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentClosureNotificationStatus value.");
			}
		}

		/// <summary>
		/// Tests the primary names. None, Sent and the other aliases pass because they carry the
		/// same values.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) return true;
			if(value == ClosureotificationsNotSent) return true;
			if(value == ClosureExceededNotificationSent) return true;
			if(value == ClosureWarningNotificationSent) return true;
			return false;
		}

		public static implicit operator int(IncidentClosureNotificationStatus incidentClosureNotificationStatu)
		{
			return incidentClosureNotificationStatu.IntValue;
		}
	
		public static implicit operator IncidentClosureNotificationStatus(int i)
		{
			return new IncidentClosureNotificationStatus(i);
		}
	
		public static implicit operator string(IncidentClosureNotificationStatus incidentClosureNotificationStatu)
		{
			return incidentClosureNotificationStatu.ToString();
		}
	
		public static bool operator ==(IncidentClosureNotificationStatus incidentClosureNotificationStatuA, IncidentClosureNotificationStatus incidentClosureNotificationStatuB)
		{
			return (incidentClosureNotificationStatuA.IntValue == incidentClosureNotificationStatuB.IntValue);
		}

		public static bool operator ==(IncidentClosureNotificationStatus incidentClosureNotificationStatu, int i)
		{
			return (incidentClosureNotificationStatu.IntValue == i);
		}

		public static bool operator ==(int i, IncidentClosureNotificationStatus incidentClosureNotificationStatu)
		{
			return (i == incidentClosureNotificationStatu.IntValue);
		}
	
		public static bool operator !=(IncidentClosureNotificationStatus incidentClosureNotificationStatuA, IncidentClosureNotificationStatus incidentClosureNotificationStatuB)
		{
			return !(incidentClosureNotificationStatuA.IntValue == incidentClosureNotificationStatuB.IntValue);
		}

		public static bool operator !=(IncidentClosureNotificationStatus incidentClosureNotificationStatu, int i)
		{
			return !(incidentClosureNotificationStatu.IntValue == i);
		}

		public static bool operator !=(int i, IncidentClosureNotificationStatus incidentClosureNotificationStatu)
		{
			return !(i == incidentClosureNotificationStatu.IntValue);
		}
	
		/// <summary>
		/// Comparing with a boxed int of the same code returns true, so Equals(0) holds for a None
		/// status but not for an unset one.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is IncidentClosureNotificationStatus) return IntValue == ((IncidentClosureNotificationStatus)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Example: a status built from ClosureTimeEscalated, 1, prints "Incident Closure Exceeded
		/// Notification Sent". Unknown prints the empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case ClosureotificationsNotSent:
					return ClosureotificationsNotSentStringValue;
				case ClosureExceededNotificationSent:
					return ClosureExceededNotificationSentStringValue;
				case ClosureWarningNotificationSent:
					return ClosureWarningNotificationSentStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
