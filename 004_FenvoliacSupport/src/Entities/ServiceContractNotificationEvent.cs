/*
 * Holds a set of service contract notification events as a boxed integer, where each event is a
 * separate bit and any combination of them is valid. Ints enter through a validating implicit
 * conversion. The & and | operators work on the raw numbers and return ints, which can be assigned
 * back to the struct. ToString names a single event directly and lists a combination as
 * comma-separated texts. A default instance reads as None.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	#region ServiceContractNotificationEvent

	/// <summary>
	/// Struct modeling ServiceContractNotificationEvent Types is used so that we can use Flag style enumerations
	/// with switch statement.
	///
	/// Probably best used as a reusable Lookup table model object.
	///
	/// C# unfortunately does not allow switching on "enum flags" - therefore allowing exhaustive switches
	/// and switches with a breadth-first pattern when they should be depth-first.
	/// </summary>
	public struct ServiceContractNotificationEvent
	{
		#region Public Fields

		/// <summary>
		/// Each event is its own power of two, so events combine with | without overlap. None (0)
		/// means no event at all.
		/// </summary>
		public const int None = 0;
		public const int InitialSave = 1;
		public const int DurationChange = 2;
		public const int ContractDecremented = 4;
		public const int StatusChange = 8;
		public const int AutomatedReminder = 16;
		/// <summary>
		/// The customer satisfaction notice, a case of its own in the notification service (it adds
		/// no contract details).
		/// </summary>
		public const int SendCustomerSatisfactionNotification = 32;

		/// <summary>
		/// The services name some events above in their own words: the same bits under those names.
		/// A threshold of remaining days met is the expiration reminder.
		/// </summary>
		public const int DecrementContract = ContractDecremented;
		public const int ThresholdMet = AutomatedReminder;

		/// <summary>
		/// ToString uses these texts, and it also joins them for combinations. AutomatedReminder,
		/// and so its alias ThresholdMet, shows as "Expiration Reminder".
		/// </summary>
		public const string NoneStringValue = "";
		public const string InitialSaveStringValue = "Initial Save";
		public const string DurationChangeStringValue = "Duration Change";
		public const string ContractDecrementedStringValue = "Contract Decremented";
		public const string StatusChangeStringValue = "Status Change";
		public const string AutomatedReminderStringValue = "Expiration Reminder";
		public const string SendCustomerSatisfactionNotificationStringValue = "Customer Satisfaction Notification";
		#endregion

		#region Private Fields

		/// <summary>
		/// The number is kept boxed, so null marks an instance never built through the constructor.
		/// </summary>
		private Object value;

		#endregion

		#region Public Properties

		/// <summary>
		/// Unlike the other value structs, a null field reads as None (0) rather than -1. A default
		/// instance therefore equals None.
		/// </summary>
		private Int32 IntValue
		{
			get
			{
				if( this.value == null ) return ServiceContractNotificationEvent.None;
				return (Int32) this.value;
			}
		}

		#endregion

		#region Private Constructors

		/// <summary>
		/// The constructor is reached through the implicit Int32 conversion. It throws
		/// ArgumentOutOfRangeException for anything outside 0 to 63, for example 64 or -1.
		/// </summary>
		private ServiceContractNotificationEvent( Int32 value )
		{
			if( ValueIsValid( value ) )
				this.value = value;
			else
				throw new ArgumentOutOfRangeException( "value", value,
					"The specified value is not a valid ServiceContractNotificationEvent value." );
		}

		#endregion

		#region Private Functions

		private static Boolean ValueIsValid( Int32 value )
		{
			// Any value from 0 to 63, the OR of all six bits, is accepted, so every combination
			// is valid. Negatives and values above 63 throw. A new flag such as 64 must be ORed in
			// here, or it will be rejected.
			if( value == ServiceContractNotificationEvent.None ||
				( value > ServiceContractNotificationEvent.None &&
				value <= ( ServiceContractNotificationEvent.InitialSave |
						   ServiceContractNotificationEvent.DurationChange |
						   ServiceContractNotificationEvent.ContractDecremented |
						   ServiceContractNotificationEvent.StatusChange |
						   ServiceContractNotificationEvent.AutomatedReminder |
						   ServiceContractNotificationEvent.SendCustomerSatisfactionNotification ) ) )
			{
				return true;
			}
			return false;
		}

		#endregion

		#region Public (Native) Operators

		public static implicit operator Int32( ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return serviceContractNotificationEvent.IntValue;
		}

		public static implicit operator ServiceContractNotificationEvent( Int32 i )

		{
			return new ServiceContractNotificationEvent( i );
		}

		public static implicit operator String( ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return serviceContractNotificationEvent.ToString();
		}

		#endregion

		#region Public (Comparison) Operators

		public static bool operator ==( ServiceContractNotificationEvent serviceContractNotificationEventA, ServiceContractNotificationEvent serviceContractNotificationEventB )
		{
			return serviceContractNotificationEventA.IntValue == serviceContractNotificationEventB.IntValue;
		}

		public static bool operator ==( ServiceContractNotificationEvent serviceContractNotificationEvent, Int32 i )
		{
			return serviceContractNotificationEvent.IntValue == i;
		}

		public static bool operator ==( Int32 i, ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return i == serviceContractNotificationEvent.IntValue;
		}

		public static bool operator !=( ServiceContractNotificationEvent serviceContractNotificationEventA, ServiceContractNotificationEvent serviceContractNotificationEventB )
		{
			return serviceContractNotificationEventA.IntValue != serviceContractNotificationEventB.IntValue;
		}

		public static bool operator !=( ServiceContractNotificationEvent serviceContractNotificationEvent, Int32 i )
		{
			return serviceContractNotificationEvent.IntValue != i;
		}

		public static bool operator !=( Int32 i, ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return i != serviceContractNotificationEvent.IntValue;
		}

		#endregion

		#region Bit operators
		/// <summary>
		/// The bit operators return a plain Int32, not this struct. Testing a bit works as (evt
		/// &amp; StatusChange) != 0; for a value of 9, 9 &amp; 8 gives 8.
		/// </summary>
		public static Int32 operator &( ServiceContractNotificationEvent serviceContractNotificationEventA, ServiceContractNotificationEvent serviceContractNotificationEventB )
		{
			return serviceContractNotificationEventA.IntValue & serviceContractNotificationEventB.IntValue;
		}

		public static Int32 operator &( ServiceContractNotificationEvent serviceContractNotificationEvent, Int32 i )
		{
			return serviceContractNotificationEvent.IntValue & i;
		}

		public static Int32 operator &( Int32 i, ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return i & serviceContractNotificationEvent.IntValue;
		}

		/// <summary>
		/// Combining also yields an int. InitialSave | StatusChange is 9, and assigning 9 back to
		/// the struct passes validation because it is within 0 to 63.
		/// </summary>
		public static Int32 operator |( ServiceContractNotificationEvent serviceContractNotificationEventA, ServiceContractNotificationEvent serviceContractNotificationEventB )
		{
			return serviceContractNotificationEventA.IntValue | serviceContractNotificationEventB.IntValue;
		}

		public static Int32 operator |( ServiceContractNotificationEvent serviceContractNotificationEvent, Int32 i )
		{
			return serviceContractNotificationEvent.IntValue | i;
		}

		public static Int32 operator |( Int32 i, ServiceContractNotificationEvent serviceContractNotificationEvent )
		{
			return i | serviceContractNotificationEvent.IntValue;
		}
		#endregion

		#region Public Function Overrides

		/// <summary>
		/// A boxed Int32 compares by number too, so an instance holding 9 equals 9; other types
		/// give false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if( obj is ServiceContractNotificationEvent )
			{
				return this.IntValue == ( (ServiceContractNotificationEvent) obj ).IntValue;
			}
			else if( obj is Int32 )
			{
				return this.IntValue == (Int32) obj;
			}
			else
				return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of ServiceContractNotificationEvent.
		/// </summary>
		/// <returns>The string representation of ServiceContractNotificationEvent.</returns>
		public override String ToString()
		{
			// Single events and None are matched directly. Since stored values are limited to 0 to
			// 63, only a combination of two or more bits reaches the default branch.
			switch ( this.IntValue )
			{
				case ServiceContractNotificationEvent.InitialSave:
					return ServiceContractNotificationEvent.InitialSaveStringValue;

				case ServiceContractNotificationEvent.DurationChange:
					return ServiceContractNotificationEvent.DurationChangeStringValue;

				case ServiceContractNotificationEvent.ContractDecremented:
					return ServiceContractNotificationEvent.ContractDecrementedStringValue;

				case ServiceContractNotificationEvent.StatusChange:
					return ServiceContractNotificationEvent.StatusChangeStringValue;

				case ServiceContractNotificationEvent.AutomatedReminder:
					return ServiceContractNotificationEvent.AutomatedReminderStringValue;

				case ServiceContractNotificationEvent.SendCustomerSatisfactionNotification:
					return ServiceContractNotificationEvent.SendCustomerSatisfactionNotificationStringValue;

				case ServiceContractNotificationEvent.None:
					return ServiceContractNotificationEvent.NoneStringValue;

				default:
					{
						// Each bit is tested from lowest to highest, so the text order is fixed no
						// matter how the value was built. For example, 5 (4 | 1) gives "Initial
						// Save, Contract Decremented".
						var csv = new System.Text.StringBuilder();
						if ( ( this.IntValue & ServiceContractNotificationEvent.InitialSave ) > 0 )
						{
							// The separator is added only once the builder already holds text, so
							// the list never starts with a comma. For example, 48 gives
							// "Expiration Reminder, Customer Satisfaction Notification".
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.InitialSaveStringValue );
						}
						if ( ( this.IntValue & ServiceContractNotificationEvent.DurationChange ) > 0 )
						{
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.DurationChangeStringValue );
						}
						if ( ( this.IntValue & ServiceContractNotificationEvent.ContractDecremented ) > 0 )
						{
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.ContractDecrementedStringValue );
						}
						if ( ( this.IntValue & ServiceContractNotificationEvent.StatusChange ) > 0 )
						{
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.StatusChangeStringValue );
						}
						if ( ( this.IntValue & ServiceContractNotificationEvent.AutomatedReminder ) > 0 )
						{
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.AutomatedReminderStringValue );
						}
						if ( ( this.IntValue & ServiceContractNotificationEvent.SendCustomerSatisfactionNotification ) > 0 )
						{
							if ( csv.Length > 0 ) csv.Append( ", " );
							csv.Append( ServiceContractNotificationEvent.SendCustomerSatisfactionNotificationStringValue );
						}

						return csv.ToString();
					}
			}
		}

		#endregion
	}

	#endregion
}
