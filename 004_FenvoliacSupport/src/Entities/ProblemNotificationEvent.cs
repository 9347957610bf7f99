namespace Fenvolia.cSupport.Entities
{
	/// A structure representing a set of problem notification event flags.
	public struct ProblemNotificationEvent
	{
		/// Represents no event and contains <c>0</c>.
		public const int None = 0;

		/// Represents the create event and contains <c>1</c>.
		public const int Create = 1;

		/// Represents the work history add event and contains <c>2</c>.
		public const int WorkHistoryAdd = 2;

		/// Represents the reassignment event and contains <c>4</c>.
		public const int Reassignment = 4;

		/// Represents the workaround found event and contains <c>8</c>.
		public const int WorkaroundFound = 8;

		/// Represents the closed event and contains <c>16</c>.
		public const int Closed = 16;

		/// Represents the published to EUD event and contains <c>32</c>.
		public const int PublishedToEud = 32;

		/// Represents the sender updated from e-mail event and contains <c>64</c>.
		public const int SenderUpdatedFromEmail = 64;

		/// Represents the assignee updated from e-mail event and contains <c>128</c>.
		public const int AssigneeUpdatedFromEmail = 128;

		/// The same events under the names other callers use: a problem closed because its change
		/// closed is closed, and the route dialog's current rep is a reassignment.
		public const int ClosedFromChange = Closed;
		public const int ClosedAssociatedChange = Closed;
		public const int CurrentRep = Reassignment;
		public const int WorkHistoryNote = WorkHistoryAdd;
		/// The e-mail processing agent's names for the update-from-e-mail confirmations: the one to
		/// the sender (customer) and the one to the assignee.
		public const int UpdatedByCustomer = SenderUpdatedFromEmail;
		public const int ProblemEmailUpdatedToNotifyEvent = SenderUpdatedFromEmail;
		public const int UpdatedByAssignee = AssigneeUpdatedFromEmail;
		public const int ProblemEmailUpdatedToAssigneeEvent = AssigneeUpdatedFromEmail;


		/// Represents the name for no event.
		public const string NoneStringValue = "";

		/// Represents the name for the create event.
		public const string CreateStringValue = "Initial Problem Save";

		/// Represents the name for the work history add event.
		public const string WorkHistoryAddStringValue = "Work History Added";

		/// Represents the name for the reassignment event.
		public const string ReassignmentStringValue = "Route";

		/// Represents the name for the workaround found event.
		public const string WorkaroundFoundStringValue = "Workaround Identified";

		/// Represents the name for the closed event.
		public const string ClosedStringValue = "Closure";

		/// Represents the name for the published to EUD event.
		public const string PublishedToEudStringValue = "Published to EUD";

		/// Represents the name for the sender updated from e-mail event.
		public const string SenderUpdatedFromEmailStringValue = "Email Update Confirmation to Sender";

		/// Represents the name for the assignee updated from e-mail event.
		public const string AssigneeUpdatedFromEmailStringValue = "Email Update Notification to Assignee";


		/// The boxed integer value, or null when no value has been assigned.
		private object value;


		#region Private Custom Properties

		/// Gets the integer value of the structure.
		private int IntValue
		{
			// A default instance reads as None (0), the same as one built from 0.
			get
			{
				if (value == null)
				{
					return 0;
				}
				else
				{
					return (int)this.value;
				}
			}
		}

		#endregion


		#region Private Instance Methods and Operators

		/// Constructor.
		/// <param name="value">An integer value.</param>
		private ProblemNotificationEvent(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid ProblemNotificationEvent value.");
			}
		}

		/// Determines whether the value is valid for this structure.
		/// <param name="value">An integer value.</param>
		private static bool ValueIsValid(int value)
		{
			// Accepts 0 to 255, which covers every mix of the eight flags from 1 to 128. A new
			// flag of 256 or above also needs this bound raised, or converting it will throw.
			if ((value == 0) || ((value > 0) && (value < 256)))
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Public Operators & Casts

		/// Converts an instance of this structure to an integer.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static implicit operator int(ProblemNotificationEvent problemNotificationEvent)
		{
			return problemNotificationEvent.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator ProblemNotificationEvent(int i)
		{
			// Any combination of flags converts. For example, Create | Closed = 17. Negative
			// numbers and 256 or more throw ArgumentOutOfRangeException.
			return new ProblemNotificationEvent(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static implicit operator string(ProblemNotificationEvent problemNotificationEvent)
		{
			return problemNotificationEvent.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="problemNotificationEventA">An instance of the struct.</param>
		/// <param name="problemNotificationEventB">An instance of the struct.</param>
		public static bool operator == (ProblemNotificationEvent problemNotificationEventA, ProblemNotificationEvent problemNotificationEventB)
		{
			return (problemNotificationEventA.IntValue == problemNotificationEventB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (ProblemNotificationEvent problemNotificationEvent, int i)
		{
			// The int is compared without conversion, so a test against an out-of-range number
			// returns false rather than throwing.
			return (problemNotificationEvent.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static bool operator == (int i, ProblemNotificationEvent problemNotificationEvent)
		{
			return (i == problemNotificationEvent.IntValue);
		}

		/// Compares to instances of this structure for inequality.
		/// <param name="problemNotificationEventA">An instance of the struct.</param>
		/// <param name="problemNotificationEventB">An instance of the struct.</param>
		public static bool operator != (ProblemNotificationEvent problemNotificationEventA, ProblemNotificationEvent problemNotificationEventB)
		{
			return !(problemNotificationEventA.IntValue == problemNotificationEventB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (ProblemNotificationEvent problemNotificationEvent, int i)
		{
			return !(problemNotificationEvent.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static bool operator != (int i, ProblemNotificationEvent problemNotificationEvent)
		{
			return !(i == problemNotificationEvent.IntValue);
		}

		/// Performs a binary logic and.
		/// <param name="problemNotificationEventA">An instance of the struct.</param>
		/// <param name="problemNotificationEventB">An instance of the struct.</param>
		public static int operator & (ProblemNotificationEvent problemNotificationEventA, ProblemNotificationEvent problemNotificationEventB)
		{
			// The result is an int, not this structure. Assigning it back goes through the
			// implicit conversion and is validated again. A test such as (e & Closed) != 0 checks
			// a single flag.
			return problemNotificationEventA.IntValue & problemNotificationEventB.IntValue;
		}

		/// Performs a binary logic and.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator & (ProblemNotificationEvent problemNotificationEvent, int i)
		{
			return problemNotificationEvent.IntValue & i;
		}

		/// Performs a binary logic and.
		/// <param name="i">An integer value.</param>
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static int operator & (int i, ProblemNotificationEvent problemNotificationEvent)
		{
			return i & problemNotificationEvent.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="problemNotificationEventA">An instance of the struct.</param>
		/// <param name="problemNotificationEventB">An instance of the struct.</param>
		public static int operator | (ProblemNotificationEvent problemNotificationEventA, ProblemNotificationEvent problemNotificationEventB)
		{
			// Or-ing with an out-of-range int gives an int that throws only when converted back.
			// For example, Create | 256 = 257 throws when assigned to this type.
			return problemNotificationEventA.IntValue | problemNotificationEventB.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator | (ProblemNotificationEvent problemNotificationEvent, int i)
		{
			return problemNotificationEvent.IntValue | i;
		}

		/// Performs a binary logic or.
		/// <param name="i">An integer value.</param>
		/// <param name="problemNotificationEvent">An instance of the struct.</param>
		public static int operator | (int i, ProblemNotificationEvent problemNotificationEvent)
		{
			return i | problemNotificationEvent.IntValue;
		}

		#endregion


		#region Public Instance Methods

		/// Compares an object to an instance of this structure for equality.
		/// <param name="obj">An object.</param>
		public override bool Equals(
			object obj)
		{
			// The whole flag set is compared, so 17 is not equal to Create even though it contains
			// Create. Any type other than this structure or a boxed int is unequal.
			if (obj is ProblemNotificationEvent)
			{
				return (this.IntValue == ((ProblemNotificationEvent)obj).IntValue);
			}
			else if (obj is int)
			{
				return (this.IntValue == (int)(obj));
			}
			return false;
		}

		/// Creates a unique hash code for the value.
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// Returns the name of the enumeration value as a string.
		public override string ToString()
		{
			// A single flag returns its own name directly. Only combinations of two or more flags
			// reach the default branch.
			switch (this.IntValue)
			{
				case Create:
					return CreateStringValue;
				case WorkHistoryAdd:
					return WorkHistoryAddStringValue;
				case Reassignment:
					return ReassignmentStringValue;
				case WorkaroundFound:
					return WorkaroundFoundStringValue;
				case Closed:
					return ClosedStringValue;
				case PublishedToEud:
					return PublishedToEudStringValue;
				case SenderUpdatedFromEmail:
					return SenderUpdatedFromEmailStringValue;
				case AssigneeUpdatedFromEmail:
					return AssigneeUpdatedFromEmailStringValue;
				// None gives the empty string, so no event and a default instance print the same.
				case None:
					return NoneStringValue;
				default:
					// Names are joined in bit order from 1 upward, whatever order the flags were
					// combined in. For example, 17 gives "Initial Problem Save, Closure" and 34
					// gives "Work History Added, Published to EUD".
					System.Text.StringBuilder stringValue = new System.Text.StringBuilder();
					if ((this.IntValue & 1) > 0)
					{
						// The separator is written only before a name that follows another name,
						// so the result never starts or ends with ", ".
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(CreateStringValue);
					}
					if ((this.IntValue & 2) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(WorkHistoryAddStringValue);
					}
					if ((this.IntValue & 4) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ReassignmentStringValue);
					}
					if ((this.IntValue & 8) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(WorkaroundFoundStringValue);
					}
					if ((this.IntValue & Closed) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ClosedStringValue);
					}
					if ((this.IntValue & PublishedToEud) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(PublishedToEudStringValue);
					}
					if ((this.IntValue & SenderUpdatedFromEmail) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(SenderUpdatedFromEmailStringValue);
					}
					if ((this.IntValue & AssigneeUpdatedFromEmail) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(AssigneeUpdatedFromEmailStringValue);
					}
					// Every value that gets here has at least two flags set, so the joined result
					// is never empty.
					return stringValue.ToString();
			}
		}

		#endregion
	}
}
