namespace Fenvolia.cSupport.Entities
{
	/// A structure representing a set of purchase notification event flags.
	public struct PurchaseNotificationEvent
	{
		/// Represents no event and contains <c>0</c>.
		public const int None = 0;

		/// Represents the approval initiated event and contains <c>1</c>.
		public const int ApprovalInitiated = 1;

		/// Represents the approval request event and contains <c>2</c>.
		public const int ApprovalRequest = 2;

		/// Represents the approval request approved event and contains <c>4</c>.
		public const int ApprovalRequestApproved = 4;

		/// Represents the approval request declined event and contains <c>8</c>.
		public const int ApprovalRequestDeclined = 8;

		/// Represents the final approval event and contains <c>16</c>.
		public const int ApprovalFinalApproval = 16;

		/// Represents the final decline event and contains <c>32</c>.
		public const int ApprovalFinalDecline = 32;

		/// Represents the approval comments added event and contains <c>64</c>.
		public const int ApprovalCommentsAdded = 64;

		/// Represents the approval cancelled event and contains <c>128</c>.
		public const int ApprovalCancelled = 128;

		/// Represents the create event and contains <c>256</c>.
		public const int Create = 256;

		/// Represents the items received event and contains <c>512</c>.
		public const int ItemsReceived = 512;

		/// Represents the purchase status change event and contains <c>1024</c>.
		public const int PurchaseStatusChange = 1024;

		/// Represents the all items received event and contains <c>2048</c>.
		public const int AllItemsReceived = 2048;

		/// Represents the sender updated from e-mail event and contains <c>4096</c>.
		public const int SenderUpdatedFromEmail = 4096;

		/// Represents the assignee updated from e-mail event and contains <c>8192</c>.
		public const int AssigneeUpdatedFromEmail = 8192;

		/// Represents the work history add event and contains <c>16384</c>.
		public const int WorkHistoryAdd = 16384;

		/// Represents the approval reminder event and contains <c>32768</c>.
		public const int ApprovalReminder = 32768;

		/// <summary>
		/// The purchase services, the workflow, the mail agent and the pages name the events above in
		/// their own words. Each of these is the same value under that name, never an event of its
		/// own. A purchase built from the service catalog is announced as created.
		/// </summary>
		public const int PurchaseRequestInitialSave = Create;
		public const int PurchaseCreated = Create;
		public const int Created = Create;
		public const int AssigneeChanged = Create;
		public const int PurchaseOrderItemsReceived = ItemsReceived;
		public const int PurchaseItemReceived = ItemsReceived;
		public const int PurchaseOrderStatusChange = PurchaseStatusChange;
		public const int StatusUpdated = PurchaseStatusChange;
		public const int PurchaseOrderAllItemsReceived = AllItemsReceived;
		public const int AllItemsRecieved = AllItemsReceived;
		public const int WorkHistoryAdded = WorkHistoryAdd;
		public const int WorkHistory = WorkHistoryAdd;
		public const int UpdateMadeViaEmail = AssigneeUpdatedFromEmail;
		public const int AssigneeUpdateFromEmail = AssigneeUpdatedFromEmail;
		public const int PurchaseUpdateEmailToAssignee = AssigneeUpdatedFromEmail;
		public const int EmailUpdateAcknowledgment = SenderUpdatedFromEmail;
		public const int CustomerUpdateFromEmail = SenderUpdatedFromEmail;
		public const int PurchaseUpdateEmailToCustomer = SenderUpdatedFromEmail;
		/// <summary>
		/// Approvals: the workflow's invitation is the approval request, an individual response a
		/// request approved or declined, the cycle approved or denied the final decision.
		/// </summary>
		public const int PurchaseApprovalCycleInitiated = ApprovalInitiated;
		public const int ApprovalCycleInitiated = ApprovalInitiated;
		public const int PurchaseApprovalRequestNotification = ApprovalRequest;
		public const int ApprovalCycleConcurrentInvite = ApprovalRequest;
		public const int PurchaseApprovalRequestApproved = ApprovalRequestApproved;
		public const int IndividualApproval = ApprovalRequestApproved;
		public const int PurchaseApprovalRequestDeclined = ApprovalRequestDeclined;
		public const int IndividualDecline = ApprovalRequestDeclined;
		public const int PurchaseApprovalCycleApproved = ApprovalFinalApproval;
		public const int FinalApproval = ApprovalFinalApproval;
		public const int PurchaseApprovalCycleDenied = ApprovalFinalDecline;
		public const int FinalDecline = ApprovalFinalDecline;
		public const int PurchaseApprovalRequestCommentsUpdated = ApprovalCommentsAdded;
		public const int ApprovalCycleComment = ApprovalCommentsAdded;
		public const int PurchaseApprovalCycleCancelled = ApprovalCancelled;
		public const int PurchaseApprovalCycleReminder = ApprovalReminder;


		/// Represents the name for no event.
		public const string NoneStringValue = "";

		/// Represents the name for the approval initiated event.
		public const string ApprovalInitiatedStringValue = "Approval Initiated";

		/// Represents the name for the approval request event.
		public const string ApprovalRequestStringValue = "Approval Requested";

		/// Represents the name for the approval request approved event.
		public const string ApprovalRequestApprovedStringValue = "Approval Request Approved";

		/// Represents the name for the approval request declined event.
		public const string ApprovalRequestDeclinedStringValue = "Approval Request Declined";

		/// Represents the name for the final approval event.
		public const string ApprovalFinalApprovalStringValue = "Final Approval";

		/// Represents the name for the final decline event.
		public const string ApprovalFinalDeclineStringValue = "Final Decline";

		/// Represents the name for the approval comments added event.
		public const string ApprovalCommentsAddedStringValue = "Approval Comments Added";

		/// Represents the name for the approval cancelled event.
		public const string ApprovalCancelledStringValue = "Approvals Cancelled";

		/// Represents the name for the create event.
		public const string CreateStringValue = "Initial Purchase Request Save";

		/// Represents the name for the items received event.
		public const string ItemsReceivedStringValue = "Items Marked as Received";

		/// Represents the name for the purchase status change event.
		public const string PurchaseStatusChangeStringValue = "Purchase Order Status Change";

		/// Represents the name for the all items received event.
		public const string AllItemsReceivedStringValue = "All Items Marked as Received";

		/// Represents the name for the sender updated from e-mail event.
		public const string SenderUpdatedFromEmailStringValue = "Email Update Confirmation to Sender";

		/// Represents the name for the assignee updated from e-mail event.
		public const string AssigneeUpdatedFromEmailStringValue = "Email Update Notification to Assignee";

		/// Represents the name for the work history add event.
		public const string WorkHistoryAddStringValue = "Work History Added";

		/// Represents the name for the approval reminder event.
		public const string ApprovalReminderStringValue = "Approval Reminder";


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
		private PurchaseNotificationEvent(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid PurchaseNotificationEvent value.");
			}
		}

		/// Determines whether the value is valid for this structure.
		/// <param name="value">An integer value.</param>
		private static bool ValueIsValid(int value)
		{
			// Accepts 0 to 65535, which covers every mix of the sixteen flags from 1 to 32768. A
			// new flag of 65536 or above also needs this bound raised, or converting it will
			// throw.
			if ((value == 0) || ((value > 0) && (value < 65536)))
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Public Operators & Casts

		/// Converts an instance of this structure to an integer.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static implicit operator int(PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return purchaseNotificationEvent.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator PurchaseNotificationEvent(int i)
		{
			// Any combination of flags converts. For example, ApprovalRequest | ApprovalReminder =
			// 32770. Negative numbers and 65536 or more throw ArgumentOutOfRangeException.
			return new PurchaseNotificationEvent(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static implicit operator string(PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return purchaseNotificationEvent.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="purchaseNotificationEventA">An instance of the struct.</param>
		/// <param name="purchaseNotificationEventB">An instance of the struct.</param>
		public static bool operator == (PurchaseNotificationEvent purchaseNotificationEventA, PurchaseNotificationEvent purchaseNotificationEventB)
		{
			return (purchaseNotificationEventA.IntValue == purchaseNotificationEventB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (PurchaseNotificationEvent purchaseNotificationEvent, int i)
		{
			// The int is compared without conversion, so a test against an out-of-range number
			// returns false rather than throwing.
			return (purchaseNotificationEvent.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static bool operator == (int i, PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return (i == purchaseNotificationEvent.IntValue);
		}

		
		/// Compares to instances of this structure for inequality.
		/// <param name="purchaseNotificationEventA">An instance of the struct.</param>
		/// <param name="purchaseNotificationEventB">An instance of the struct.</param>
		public static bool operator != (PurchaseNotificationEvent purchaseNotificationEventA, PurchaseNotificationEvent purchaseNotificationEventB)
		{
			return !(purchaseNotificationEventA.IntValue == purchaseNotificationEventB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (PurchaseNotificationEvent purchaseNotificationEvent, int i)
		{
			return !(purchaseNotificationEvent.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static bool operator != (int i, PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return !(i == purchaseNotificationEvent.IntValue);
		}

		/// Performs a binary logic and.
		/// <param name="purchaseNotificationEventA">An instance of the struct.</param>
		/// <param name="purchaseNotificationEventB">An instance of the struct.</param>
		public static int operator & (PurchaseNotificationEvent purchaseNotificationEventA, PurchaseNotificationEvent purchaseNotificationEventB)
		{
			// The result is an int, not this structure. Assigning it back goes through the
			// implicit conversion and is validated again. A test such as (e & Create) != 0 checks
			// a single flag.
			return purchaseNotificationEventA.IntValue & purchaseNotificationEventB.IntValue;
		}

		/// Performs a binary logic and.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator & (PurchaseNotificationEvent purchaseNotificationEvent, int i)
		{
			return purchaseNotificationEvent.IntValue & i;
		}

		/// Performs a binary logic and.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static int operator & (int i, PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return i & purchaseNotificationEvent.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="purchaseNotificationEventA">An instance of the struct.</param>
		/// <param name="purchaseNotificationEventB">An instance of the struct.</param>
		public static int operator | (PurchaseNotificationEvent purchaseNotificationEventA, PurchaseNotificationEvent purchaseNotificationEventB)
		{
			// Or-ing with an out-of-range int gives an int that throws only when converted back.
			// For example, Create | 65536 throws when assigned to this type.
			return purchaseNotificationEventA.IntValue | purchaseNotificationEventB.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator | (PurchaseNotificationEvent purchaseNotificationEvent, int i)
		{
			return purchaseNotificationEvent.IntValue | i;
		}

		/// Performs a binary logic or.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseNotificationEvent">An instance of the struct.</param>
		public static int operator | (int i, PurchaseNotificationEvent purchaseNotificationEvent)
		{
			return i | purchaseNotificationEvent.IntValue;
		}

		#endregion


		#region Public Instance Methods

		/// Compares an object to an instance of this structure for equality.
		/// <param name="obj">An object.</param>
		public override bool Equals(
			object obj)
		{
			// The whole flag set is compared, so 768 is not equal to Create even though it
			// contains Create. Any type other than this structure or a boxed int is unequal.
			if (obj is PurchaseNotificationEvent)
			{
				return (this.IntValue == ((PurchaseNotificationEvent)obj).IntValue);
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
				case ApprovalInitiated:
					return ApprovalInitiatedStringValue;
				case ApprovalRequest:
					return ApprovalRequestStringValue;
				case ApprovalRequestApproved:
					return ApprovalRequestApprovedStringValue;
				case ApprovalRequestDeclined:
					return ApprovalRequestDeclinedStringValue;
				case ApprovalFinalApproval:
					return ApprovalFinalApprovalStringValue;
				case ApprovalFinalDecline:
					return ApprovalFinalDeclineStringValue;
				case ApprovalCommentsAdded:
					return ApprovalCommentsAddedStringValue;
				case ApprovalCancelled:
					return ApprovalCancelledStringValue;
				case Create:
					return CreateStringValue;
				case ItemsReceived:
					return ItemsReceivedStringValue;
				case PurchaseStatusChange:
					return PurchaseStatusChangeStringValue;
				case AllItemsReceived:
					return AllItemsReceivedStringValue;
				case SenderUpdatedFromEmail:
					return SenderUpdatedFromEmailStringValue;
				case AssigneeUpdatedFromEmail:
					return AssigneeUpdatedFromEmailStringValue;
				case WorkHistoryAdd:
					return WorkHistoryAddStringValue;
				case ApprovalReminder:
					return ApprovalReminderStringValue;
				// None gives the empty string, so no event and a default instance print the same.
				case None:
					return NoneStringValue;
				default:
					// Names are joined in bit order from 1 upward, whatever order the flags were
					// combined in. For example, 768 gives "Initial Purchase Request Save, Items
					// Marked as Received" and 6 gives "Approval Requested, Approval Request
					// Approved".
					System.Text.StringBuilder stringValue = new System.Text.StringBuilder();
					if ((this.IntValue & 1) > 0)
					{
						// The separator is written only before a name that follows another name,
						// so the result never starts or ends with ", ".
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalInitiatedStringValue);
					}
					if ((this.IntValue & 2) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalRequestStringValue);
					}
					if ((this.IntValue & 4) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalRequestApprovedStringValue);
					}
					if ((this.IntValue & 8) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalRequestDeclinedStringValue);
					}
					if ((this.IntValue & ApprovalFinalApproval) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalFinalApprovalStringValue);
					}
					if ((this.IntValue & ApprovalFinalDecline) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalFinalDeclineStringValue);
					}
					if ((this.IntValue & ApprovalCommentsAdded) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalCommentsAddedStringValue);
					}
					if ((this.IntValue & ApprovalCancelled) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalCancelledStringValue);
					}
					if ((this.IntValue & Create) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(CreateStringValue);
					}
					if ((this.IntValue & ItemsReceived) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ItemsReceivedStringValue);
					}
					if ((this.IntValue & PurchaseStatusChange) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(PurchaseStatusChangeStringValue);
					}
					if ((this.IntValue & AllItemsReceived) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(AllItemsReceivedStringValue);
					}
					// The sender and assignee names use the same text as the matching
					// ProblemNotificationEvent names, so a joined string alone does not show which
					// structure produced it.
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
					if ((this.IntValue & WorkHistoryAdd) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(WorkHistoryAddStringValue);
					}
					if ((this.IntValue & ApprovalReminder) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ApprovalReminderStringValue);
					}
					// Every value that gets here has at least two flags set, so the joined result
					// is never empty.
					return stringValue.ToString();
			}
		}

		#endregion
	}
}
