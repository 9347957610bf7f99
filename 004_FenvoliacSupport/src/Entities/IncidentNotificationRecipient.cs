/*
 * Wraps an int bit mask naming who receives a notification, one bit per recipient from 0x1 up to
 * 0x8000000, with many alias names that map each service's own terms onto those same bits. Apart
 * from the unset default, values enter only through the implicit conversion from int, which runs
 * the private constructor and its ValueIsValid range check. They leave through the implicit
 * conversions to int and to string. The & and | operators combine masks and return plain ints, so
 * putting a result back into the struct passes through the range check again. ToString turns a
 * single bit into its label, the empty mask into the None label, and any other mask into a
 * comma-separated list of labels.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// As a struct, default(IncidentNotificationRecipient) and new IncidentNotificationRecipient()
	/// skip the constructor, leave value null and read as None (0).
	/// </summary>
	public struct IncidentNotificationRecipient
	{
		/// <summary>
		/// Each primary constant from Author to ExternalContacts holds one distinct bit, and the 28
		/// of them fill bits 0 through 27 with no gap. That is what lets ValueIsValid accept every
		/// mask below 0x10000000 and lets ToString name every bit of such a mask.
		/// </summary>
		public const int None = 0x0000000;
		public const int Author = 0x0000001;
		public const int Customer = 0x0000002;
		public const int AssigneeEmail = 0x0000004;
		public const int AssigneePager = 0x0000008;
		public const int Assignee1stRepToNotify = 0x0000010;
		public const int Assignee2ndRepToNotify = 0x0000020;
		public const int PreviousAssigneeEmail = 0x0000040;
		public const int PreviousAssigneePager = 0x0000080;
		public const int PreviousAssignee1stRepToNotify = 0x0000100;
		public const int PreviousAssignee2ndRepToNotify = 0x0000200;
		public const int AssigneeAndCcOthersToNotify = 0x0000400;
		public const int CustomerAndCcOthersToNotify = 0x0000800;
		public const int OthersToNotify = 0x0001000;
		public const int EmailSender = 0x0002000;
		public const int SupportRepApproverEmail = 0x0004000;
		public const int SupportRepApproverPage = 0x0008000;
		public const int CustomerApprover = 0x0010000;
		public const int Approvers = 0x0020000;
		public const int AssociatedIncidentCustomers = 0x0040000;
		public const int AssetOwners = 0x0080000;
		public const int CustomerUpdater = 0x0100000;
		public const int RequestedBy = 0x0200000;
		public const int Recipient = 0x0400000;
		public const int BillTo = 0x0800000;
		public const int Vendor = 0x1000000;
        /// <summary>
        /// 0x02000000 is the same number as 0x2000000, bit 25, so the run of bits from Vendor to
        /// ExternalContacts stays unbroken.
        /// </summary>
        public const int CustomerOrCompanysPrimaryContact = 0x02000000;
		public const int InternalContacts = 0x4000000;
        public const int ExternalContacts = 0x8000000;

		/// <summary>
		/// Each service names the recipients in its own words. These are the same bits under those names,
		/// so a mask stored by one service reads the same in another; none is a recipient of its own.
		/// Invalid is the empty mask, as in the tests (mask &amp; X) &gt; Invalid.
		/// </summary>
		public const int Invalid = None;
		/// <summary>
		/// The notification helper's sent-to list.
		/// </summary>
		public const int Cc = OthersToNotify;
		/// <summary>
		/// Aliases are compile-time copies of the primary constants, so a mask built from them
		/// cannot be told from one built with the primary names. For example, CustomerCc and
		/// IncidentCustomerOthers are both 0x800, and ToString reports either as "Customer &amp; CC
		/// Others To Notify".
		/// </summary>
		public const int CustomerCc = CustomerAndCcOthersToNotify;
		public const int Approver = CustomerApprover;
		public const int Sender = EmailSender;
		public const int AssigneeViaEmail = AssigneeEmail;
		public const int AssigneeCcViaEmail = AssigneeAndCcOthersToNotify;
		public const int AssigneeViaPager = AssigneePager;
		public const int AssigneeFirstRepToNotify = Assignee1stRepToNotify;
		public const int AssigneeSecondRepToNotify = Assignee2ndRepToNotify;
		public const int PreviousAssigneeViaEmail = PreviousAssigneeEmail;
		public const int PreviousAssigneeViaPager = PreviousAssigneePager;
		public const int PreviousAssigneeFirstRepToNotify = PreviousAssignee1stRepToNotify;
		public const int PreviousAssigneeSecondRepToNotify = PreviousAssignee2ndRepToNotify;
		public const int ApproverViaEmail = SupportRepApproverEmail;
		public const int ApproverViaPager = SupportRepApproverPage;
		public const int AssociatedAssetOwners = AssetOwners;
		public const int ClientSubmittingUpdate = CustomerUpdater;
		public const int CustomerOrCompanyPrimaryContact = CustomerOrCompanysPrimaryContact;
		/// <summary>
		/// Incident notifications: the assignee is the current rep, the author the non-hierarchical rep.
		/// </summary>
		public const int CustomerWithAssociatedOthersToNotify = CustomerAndCcOthersToNotify;
		public const int ApproverCustomer = Approvers;
		public const int CurrentApproverCustomer = CustomerApprover;
		public const int NonHierarchicalSupportRep = Author;
		public const int CurrentRepViaEmail = AssigneeEmail;
		public const int CurrentRepViaEmailWithAssociatedOthersToNotify = AssigneeAndCcOthersToNotify;
		public const int CurrentRepViaPager = AssigneePager;
		public const int CurrentRepsFirstRepToNotify = Assignee1stRepToNotify;
		public const int CurrentRepsSecondRepToNotify = Assignee2ndRepToNotify;
		public const int PreviousRepViaEmail = PreviousAssigneeEmail;
		public const int PreviousRepViaPager = PreviousAssigneePager;
		public const int PreviousRepsFirstRepToNotify = PreviousAssignee1stRepToNotify;
		public const int PreviousRepsSecondRepToNotify = PreviousAssignee2ndRepToNotify;
		public const int CurrentApproverSupportRepViaEmail = SupportRepApproverEmail;
		public const int CurrentApproverSupportRepViaPager = SupportRepApproverPage;
		public const int AssociatedIncidentsCustomers = AssociatedIncidentCustomers;
		public const int AssociatedAssetsOwners = AssetOwners;
		/// <summary>
		/// AssignedSupportRep, CurrentRepViaEmail, AssigneeViaEmail, IncidentAssignee, Assignee and
		/// RepAssignedTo all resolve to AssigneeEmail (0x4). None of them reaches the pager bit
		/// 0x8, which has to be set through its own name.
		/// </summary>
		public const int AssignedSupportRep = AssigneeEmail;
		public const int IncidentCustomerOthers = CustomerAndCcOthersToNotify;
		public const int IncidentAssigneeOthers = AssigneeAndCcOthersToNotify;
		/// <summary>
		/// Change notifications: the managers are the assignee's first and second reps to notify, the old
		/// assignee is the previous one, and "others to notify also" are the others to notify alone.
		/// </summary>
		public const int IncidentAuthor = Author;
		public const int IncidentCustomer = Customer;
		public const int IncidentAssignee = AssigneeEmail;
		public const int IncidentAssigneePager = AssigneePager;
		public const int IncidentAssigneeOthersToNotify = AssigneeAndCcOthersToNotify;
		public const int IncidentAssigneeManager1 = Assignee1stRepToNotify;
		public const int IncidentAssigneeManager2 = Assignee2ndRepToNotify;
		public const int IncidentOldAssignee = PreviousAssigneeEmail;
		public const int IncidentOldAssigneePager = PreviousAssigneePager;
		public const int IncidentOldAssigneeManager1 = PreviousAssignee1stRepToNotify;
		public const int IncidentOldAssigneeManager2 = PreviousAssignee2ndRepToNotify;
		/// <summary>
		/// IncidentOthersToNotify is CustomerAndCcOthersToNotify (0x800) and
		/// IncidentOthersToNotifyAlso is OthersToNotify (0x1000), while
		/// IncidentAssigneeOthersToNotify is a third bit, 0x400, so the three never match one
		/// another in a mask test.
		/// </summary>
		public const int IncidentOthersToNotify = CustomerAndCcOthersToNotify;
		public const int IncidentOthersToNotifyAlso = OthersToNotify;
		public const int IncidentAssetOwners = AssetOwners;
		public const int IncidentAssociatedIncidentOwners = AssociatedIncidentCustomers;
		/// <summary>
		/// ApprovalRequestsSentToCurrentApprovers is Approvers (0x20000), while
		/// ApprovalRequestForCustomerEmailApprovalTypeSent is CustomerApprover (0x10000). The two
		/// approver bits are separate, so testing a mask for one does not match the other.
		/// </summary>
		public const int ApprovalRequestsSentToCurrentApprovers = Approvers;
		public const int ApprovalRequestForEmailApprovalTypeSent = SupportRepApproverEmail;
		public const int ApprovalRequestForPageApprovalTypeSent = SupportRepApproverPage;
		public const int ApprovalRequestForCustomerEmailApprovalTypeSent = CustomerApprover;
		public const int ChangeSender = EmailSender;
		/// <summary>
		/// Problem notifications: the problem's customers are those of its related incidents, its
		/// customers' environment the owners of its assets.
		/// </summary>
		public const int Assignee = AssigneeEmail;
		public const int AssigneeGroupFirstRepToNotify = Assignee1stRepToNotify;
		public const int AssigneeGroupSecondRepToNotify = Assignee2ndRepToNotify;
		public const int FormerAssignee = PreviousAssigneeEmail;
		public const int FormerAssigneePager = PreviousAssigneePager;
		public const int FormerAssigneeGroupFirstRepToNotify = PreviousAssignee1stRepToNotify;
		public const int FormerAssigneeGroupSecondRepToNotify = PreviousAssignee2ndRepToNotify;
		public const int EmailMessageSender = EmailSender;
		public const int ProblemCustomers = AssociatedIncidentCustomers;
		public const int ProblemCustomersEnvironment = AssetOwners;
		public const int Others = OthersToNotify;
		public const int AssetOwner = AssetOwners;
		/// <summary>
		/// Purchase notifications: a purchase names a rep or a customer in each role, and each pair
		/// shares its role's bit. The assignee of an emailed update is the purchase's recipient.
		/// </summary>
		public const int RepAuthor = Author;
		/// <summary>
		/// Because of the shared bits, OR-ing a Rep name with its Cust partner adds nothing:
		/// RepRequestedBy | CustRequestedBy is 0x200000, the same as either alone.
		/// </summary>
		public const int RepRequestedBy = RequestedBy;
		public const int CustRequestedBy = RequestedBy;
		public const int RepRecipient = Recipient;
		public const int CustRecipient = Recipient;
		public const int RepBillTo = BillTo;
		public const int CustBillTo = BillTo;
		public const int RepVendor = Vendor;
		public const int CustVendor = Vendor;
		/// <summary>
		/// RepAllApprovers and CustApprover both map to Approvers (0x20000), while
		/// CustApprovalEmail maps to CustomerApprover (0x10000), so the customer approver bit here
		/// differs from the Cust approver bit.
		/// </summary>
		public const int RepAllApprovers = Approvers;
		public const int CustApprover = Approvers;
		public const int RepApprovalEmail = SupportRepApproverEmail;
		public const int RepApprovalPage = SupportRepApproverPage;
		public const int CustApprovalEmail = CustomerApprover;
		public const int RepAssignedTo = AssigneeEmail;
		public const int CustUpdater = CustomerUpdater;
		public const int OtherPeople = OthersToNotify;
		/// <summary>
		/// Service contract notifications.
		/// </summary>
		public const int NotifySRIncidentAuthor = Author;
		/// <summary>
		/// NotifySRContractInternalContacts and NotifyContactsInternal are both 0x4000000, and
		/// their External counterparts are both 0x8000000, the highest bit ValueIsValid admits.
		/// </summary>
		public const int NotifySRContractInternalContacts = InternalContacts;
		public const int NotifySRContractExternalContacts = ExternalContacts;
		public const int NotifyContactsInternal = InternalContacts;
		public const int NotifyContactsExternal = ExternalContacts;
		public const int NotifyContractCustomerAndAsset = CustomerOrCompanysPrimaryContact;
		/// <summary>
		/// The follow-up reminder goes to each incident's customer contact.
		/// </summary>
		public const int AllContacts = Customer;

		/// <summary>
		/// Display labels for the primary bits, one per bit. ToString returns one of them for a
		/// single-bit mask and joins several for a combined mask; aliases have no labels of their
		/// own.
		/// </summary>
		public const string NoneStringValue = "";
		public const string AuthorStringValue = "Author";
		public const string CustomerStringValue = "Customer";
		public const string AssigneeEmailStringValue = "Assignee (via email)";
		public const string AssigneePagerStringValue = "Assignee (via page)";
		public const string Assignee1stRepToNotifyStringValue = "Assignee - First Rep to Notify";
		public const string Assignee2ndRepToNotifyStringValue = "Assignee - Second Rep to Notify";
		public const string PreviousAssigneeEmailStringValue = "Previous Assignee (via email)";
		public const string PreviousAssigneePagerStringValue = "Previous Assignee (via page)";
		public const string PreviousAssignee1stRepToNotifyStringValue = "Previous Assignee - First Rep to Notify";
		public const string PreviousAssignee2ndRepToNotifyStringValue = "Previous Assignee - Second Rep to Notify";
		public const string AssigneeAndCcOthersToNotifyStringValue = "Assignee & CC Others To Notify";
		public const string CustomerAndCcOthersToNotifyStringValue = "Customer & CC Others To Notify";
		public const string OthersToNotifyStringValue = "Others To Notify";
		public const string EmailSenderStringValue = "Email Sender";
		public const string SupportRepApproverEmailStringValue = "Support Representative Approver (via Email)";
		public const string SupportRepApproverPageStringValue = "Support Representative Approver (via Page)";
		public const string CustomerApproverStringValue = "Customer Approver";
		public const string ApproversStringValue = "Approvers";
		public const string AssociatedIncidentCustomersStringValue = "Associated Incidents' Customers";
		public const string AssetOwnersStringValue = "Associated Assets' Owners";
		public const string CustomerUpdaterStringValue = "Customer Submitting Update";
		public const string RequestedByStringValue = "Requested By";
		public const string RecipientStringValue = "Recipient";
		public const string BillToStringValue = "Bill To";
		public const string VendorStringValue = "Vendor";
        public const string CustomerOrCompanysPrimaryContactStringValue = "Customer or Company's Primary Contact";
		public const string InternalContactsStringValue = "Internal Contacts";
		public const string ExternalContactsStringValue = "External Contacts";
						
		/// <summary>
		/// The mask boxed as an object. Null means the struct was never built through the
		/// constructor, and IntValue then reads it as 0.
		/// </summary>
		private object value;

		#region constructor

		/// <summary>
		/// Private, so the implicit conversion from int is the only way to build a value that has
		/// passed ValueIsValid. An out-of-range int, such as 0x10000000 or -1, throws
		/// ArgumentOutOfRangeException instead of being stored.
		/// </summary>
		private IncidentNotificationRecipient(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentNotificationRecipient value.");
		}

		#endregion // constructor

		#region properties

		#region IntValue

		/// <summary>
		/// Unboxes the stored mask for every operator, Equals and ToString, so all comparisons and
		/// bit tests work on plain ints.
		/// </summary>
		private int IntValue
		{
			get
			{
				// A default struct has no boxed value, and treating it as 0 makes it equal None
				// and print the None label.
				if (null == this.value)
					return 0;
				return (int)this.value;
			}
		}

		#endregion // IntValue

		#endregion // properties

		#region methods

		#region ValueIsValid

		/// <summary>
		/// Accepts 0 and every int from 1 to 0x0FFFFFFF, that is, any combination of bits 0 to 27.
		/// Negative values and anything at 0x10000000 or above fail. A new recipient bit at
		/// 0x10000000 or higher would be rejected until this bound moves past it.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == 0 
			|| (value > 0 && value < 0x10000000))
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		/// <summary>
		/// Reads back the raw mask, so a recipient value can be used directly in int arithmetic or
		/// kept as an int.
		/// </summary>
		public static implicit
		operator int(IncidentNotificationRecipient incidentNotificationRecipient)
		{return incidentNotificationRecipient.IntValue;}

		/// <summary>
		/// Each int assigned to this type runs the constructor. A combined mask such as Author |
		/// Customer = 3 is accepted, while a stray bit 28 or a sign bit throws.
		/// </summary>
		public static implicit
		operator IncidentNotificationRecipient(int i)
		{return new IncidentNotificationRecipient(i);}

		/// <summary>
		/// Converts through ToString, so a combined mask becomes the comma-separated label list.
		/// </summary>
		public static implicit
		operator string(IncidentNotificationRecipient incidentNotificationRecipient)
		{return incidentNotificationRecipient.ToString();}
				
		#endregion // implicit

		#region ==

		/// <summary>
		/// Equality compares the unboxed masks, so a default struct equals None and equals the int
		/// 0.
		/// </summary>
		public static bool
		operator ==(IncidentNotificationRecipient incidentNotificationRecipientA, IncidentNotificationRecipient incidentNotificationRecipientB)
		{return incidentNotificationRecipientA.IntValue==incidentNotificationRecipientB.IntValue;}

		public static bool
		operator ==(IncidentNotificationRecipient incidentNotificationRecipient, int i)
		{return incidentNotificationRecipient.IntValue==i;}

		public static bool
		operator ==(int i, IncidentNotificationRecipient incidentNotificationRecipient)
		{return i==incidentNotificationRecipient.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(IncidentNotificationRecipient incidentNotificationRecipientA, IncidentNotificationRecipient incidentNotificationRecipientB)
		{return incidentNotificationRecipientA.IntValue!=incidentNotificationRecipientB.IntValue;}

		public static bool
		operator !=(IncidentNotificationRecipient incidentNotificationRecipient, int i)
		{return incidentNotificationRecipient.IntValue!=i;}

		public static bool
		operator !=(int i, IncidentNotificationRecipient incidentNotificationRecipient)
		{return i!=incidentNotificationRecipient.IntValue;}

		#endregion // !=

		#region &

		/// <summary>
		/// Returns a plain int rather than the struct, so no range check runs. Because IntValue is
		/// never negative, the result is never negative either, which makes (mask &amp; X) &gt; 0 a
		/// correct test for a set bit.
		/// </summary>
		public static int
		operator &(IncidentNotificationRecipient incidentNotificationRecipientA, IncidentNotificationRecipient incidentNotificationRecipientB)
		{return incidentNotificationRecipientA.IntValue&incidentNotificationRecipientB.IntValue;}

		public static int
		operator &(IncidentNotificationRecipient incidentNotificationRecipient, int i)
		{return incidentNotificationRecipient.IntValue&i;}
		public static int
		operator &(int i, IncidentNotificationRecipient incidentNotificationRecipient)
		{return i&incidentNotificationRecipient.IntValue;}

		#endregion // &

		#region |

		/// <summary>
		/// Also returns an int, and assigning the union back to the struct goes through the range
		/// check. For example, Author | ExternalContacts = 0x8000001 passes, while OR-ing in an int
		/// with bit 28 set makes that assignment throw.
		/// </summary>
		public static int
		operator |(IncidentNotificationRecipient incidentNotificationRecipientA, IncidentNotificationRecipient incidentNotificationRecipientB)
		{return incidentNotificationRecipientA.IntValue|incidentNotificationRecipientB.IntValue;}

		public static int
		operator |(IncidentNotificationRecipient incidentNotificationRecipient, int i)
		{return incidentNotificationRecipient.IntValue|i;}

		public static int
		operator |(int i, IncidentNotificationRecipient incidentNotificationRecipient)
		{return i|incidentNotificationRecipient.IntValue;}

		#endregion // |

		#region Object overloads

		/// <summary>
		/// Accepts either another recipient or a boxed int and compares the masks. Any other
		/// object, including null, gives false.
		/// </summary>
		public override bool
		Equals(object obj)
		{
			if (obj is IncidentNotificationRecipient)
				return this.IntValue==((IncidentNotificationRecipient)obj).IntValue;
			if (obj is int)
				return this.IntValue==(int)obj;
			return false;
		}

		public override int
		GetHashCode()
		{return base.GetHashCode();}

		/// <summary>
		/// Exact single-bit and empty masks are matched first. Everything else falls to the default
		/// branch, which tests each primary bit in ascending order.
		/// </summary>
		public override string
		ToString()
		{
			// Case labels use only primary names. Every alias shares a primary value, so adding an
			// alias as a case would be a duplicate case label, which C# rejects at compile time.
			switch (this.IntValue)
			{
				case (Author):
					return AuthorStringValue;					
				case (Customer):
					return CustomerStringValue;					
				case (AssigneeEmail):
					return AssigneeEmailStringValue;					
				case (AssigneePager):
					return AssigneePagerStringValue;					
				case (Assignee1stRepToNotify):
					return Assignee1stRepToNotifyStringValue;					
				case (Assignee2ndRepToNotify):
					return Assignee2ndRepToNotifyStringValue;					
				case (PreviousAssigneeEmail):
					return PreviousAssigneeEmailStringValue;					
				case (PreviousAssigneePager):
					return PreviousAssigneePagerStringValue;					
				case (PreviousAssignee1stRepToNotify):
					return PreviousAssignee1stRepToNotifyStringValue;					
				case (PreviousAssignee2ndRepToNotify):
					return PreviousAssignee2ndRepToNotifyStringValue;				
				case (AssigneeAndCcOthersToNotify):
					return AssigneeAndCcOthersToNotifyStringValue;					
				case (CustomerAndCcOthersToNotify):
					return CustomerAndCcOthersToNotifyStringValue;					
				case (OthersToNotify):
					return OthersToNotifyStringValue;
				case (EmailSender):
					return EmailSenderStringValue;
				case (SupportRepApproverEmail):
					return SupportRepApproverEmailStringValue;
				case (SupportRepApproverPage):
					return SupportRepApproverPageStringValue;
				case (CustomerApprover):
					return CustomerApproverStringValue;
				case (Approvers):
					return ApproversStringValue;
				case (AssociatedIncidentCustomers):
					return AssociatedIncidentCustomersStringValue;
				case (AssetOwners):
					return AssetOwnersStringValue;
				case (CustomerUpdater):
					return CustomerUpdaterStringValue;
				case (RequestedBy):
					return RequestedByStringValue;
				case (Recipient):
					return RecipientStringValue;
				case (BillTo):
					return BillToStringValue;
				case (Vendor):
					return VendorStringValue;
				case (CustomerOrCompanysPrimaryContact):
					return CustomerOrCompanysPrimaryContactStringValue;
				case (InternalContacts):
					return InternalContactsStringValue;
				case (ExternalContacts):
					return ExternalContactsStringValue;
				// The empty mask is matched here, before the default branch, so it never enters
				// the list builder.
				case (None):
					return NoneStringValue;
				// Reached only for masks with two or more bits set, because every single bit and 0
				// has its own case above. For example, 0x5 (Author | AssigneeEmail) yields
				// "Author, Assignee (via email)".
				default:
					StringBuilder sb = new StringBuilder();
					if ((this.IntValue & Author) > 0)
					{
						// The separator goes before each label except the first, so the list never
						// starts with a comma.
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AuthorStringValue);
					}
					if ((this.IntValue & Customer) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(CustomerStringValue);
					}
					if ((this.IntValue & AssigneeEmail) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AssigneeEmailStringValue);
					}
					if ((this.IntValue & AssigneePager) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AssigneePagerStringValue);
					}
					if ((this.IntValue & Assignee1stRepToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(Assignee1stRepToNotifyStringValue);
					}
					if ((this.IntValue & Assignee2ndRepToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(Assignee2ndRepToNotifyStringValue);
					}
					if ((this.IntValue & PreviousAssigneeEmail) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(PreviousAssigneeEmailStringValue);
					}
					if ((this.IntValue & PreviousAssigneePager) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(PreviousAssigneePagerStringValue);
					}
					if ((this.IntValue & PreviousAssignee1stRepToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(PreviousAssignee1stRepToNotifyStringValue);
					}
					if ((this.IntValue & PreviousAssignee2ndRepToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(PreviousAssignee2ndRepToNotifyStringValue);
					}
					if ((this.IntValue & AssigneeAndCcOthersToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AssigneeAndCcOthersToNotifyStringValue);
					}
					if ((this.IntValue & CustomerAndCcOthersToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(CustomerAndCcOthersToNotifyStringValue);
					}
					if ((this.IntValue & OthersToNotify) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(OthersToNotifyStringValue);
					}
					if ((this.IntValue & EmailSender) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(EmailSenderStringValue);
					}
					if ((this.IntValue & SupportRepApproverEmail) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(SupportRepApproverEmailStringValue);
					}
					if ((this.IntValue & SupportRepApproverPage) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(SupportRepApproverPageStringValue);
					}
					if ((this.IntValue & CustomerApprover) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(CustomerApproverStringValue);
					}
					if ((this.IntValue & Approvers) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(ApproversStringValue);
					}
					if ((this.IntValue & AssociatedIncidentCustomers) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AssociatedIncidentCustomersStringValue);
					}
					if ((this.IntValue & AssetOwners) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(AssetOwnersStringValue);
					}
					if ((this.IntValue & CustomerUpdater) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(CustomerUpdaterStringValue);
					}
					if ((this.IntValue & RequestedBy) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(RequestedByStringValue);
					}
					if ((this.IntValue & Recipient) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(RecipientStringValue);
					}
					if ((this.IntValue & BillTo) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(BillToStringValue);
					}
					if ((this.IntValue & Vendor) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(VendorStringValue);
					}
					if ((this.IntValue & CustomerOrCompanysPrimaryContact) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(CustomerOrCompanysPrimaryContactStringValue);
					}
					if ((this.IntValue & InternalContacts) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(InternalContactsStringValue);
					}
					if ((this.IntValue & ExternalContacts) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(ExternalContactsStringValue);
					}
					// The labels come out in the order of the checks above, not in the order the
					// bits were set. A new bit needs both a case and a check here to be named.
					return sb.ToString();
			}
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
