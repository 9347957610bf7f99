/*
 * Wraps a 64-bit flag mask that selects which work item fields to print, and pairs each flag with
 * a display name. A value enters only through the implicit conversion from long, which runs the
 * private constructor and its range check, and leaves through the implicit conversions to long and
 * string. The comparison operators and the bitwise operators all read the mask through IntValue,
 * and & and | hand back raw long values, so a combined mask is checked again only when it is
 * converted back. ToString turns a single flag into its name and any other mask into a
 * comma-separated list of names, and the string conversion relies on it.
 */
namespace Fenvolia.cSupport.Entities
{

	/// <summary>
	/// A value type with one boxed field, so copies share no mutable state and a default instance,
	/// whose field is null, behaves as None in every operator and in ToString.
	/// </summary>
	public struct WorkItemPrintOptions
	{
		/// <summary>
		/// Every constant except None has exactly one bit set, so flags combine with | without
		/// overlap; the bit order does not follow the declaration order everywhere, for example
		/// Priority is 0x10 while Impact and Urgency are 0x4 and 0x8.
		/// </summary>
		public const long	None                          = 0x0000000000000000;
		public const long	Number                        = 0x0000000000000001;
		public const long	Status                        = 0x0000000000000002;
		public const long	Priority                      = 0x0000000000000010;
		public const long	Impact                        = 0x0000000000000004;
		public const long	Urgency                       = 0x0000000000000008;
		public const long	PublishedStatus               = 0x0000000000000020;
		public const long	Assignee                      = 0x0000000000000040;
		public const long	Group                         = 0x0000000000000080;
		public const long	OpenedDate                    = 0x0000000000000100;
		public const long	ModifiedDate                  = 0x0000000000000200;
		public const long	ClosedDate                    = 0x0000000000000400;
		public const long	Category                      = 0x0000000000000800;
		public const long	ShortDescription              = 0x0000000000001000;
		public const long	Description                   = 0x0000000000002000;
		public const long	Workaround                    = 0x0000000000004000;
		public const long	RootCause                     = 0x0000000000008000;
		public const long	OthersToNotify                = 0x0000000000010000;
		public const long	CustomFields                  = 0x0000000000020000;
		public const long	Assets                        = 0x0000000000040000;
		public const long	Attachments                   = 0x0000000000080000;
		public const long	History                       = 0x0000000000100000;
		public const long	AssociatedIncidents           = 0x0000000000200000;		
		public const long	Authorizer                    = 0x0000000000400000;
		public const long	AuthorizationDate             = 0x0000000000800000;
		public const long	ScheduledImplementationDate   = 0x0000000001000000;
		public const long	ActualImplementationDate      = 0x0000000002000000;
		public const long	ReviewDate                    = 0x0000000004000000;
		public const long	DueDate                       = 0x0000000008000000;
		public const long	Results                       = 0x0000000010000000;
		public const long	Reason                        = 0x0000000020000000;
		public const long	ChangeType                    = 0x0000000040000000;
		public const long	Customer                      = 0x0000000080000000;
		public const long	Resolution                    = 0x0000000100000000;
		public const long	RequestNumber                 = 0x0000000200000000;
		public const long	CostCenter                    = 0x0000000400000000;
		public const long	JobFunction                   = 0x0000000800000000;
		public const long	Recipient                     = 0x0000001000000000;
		public const long	RequestedBy                   = 0x0000002000000000;
		public const long	BillTo                        = 0x0000004000000000;
		public const long	Comments                      = 0x0000008000000000;
		public const long	LineItems                     = 0x0000010000000000;
		public const long	AssociatedWorkItems           = 0x0000020000000000;
		public const long	NextEscalationDate            = 0x0000040000000000;
		public const long	FollowupDate                  = 0x0000080000000000;
		public const long	RelatedHierarchy              = 0x0000100000000000;
		public const long	ServiceContract               = 0x0000200000000000;
		public const long	SlaMatrix                     = 0x0000400000000000;
		public const long	EffectiveSla                  = 0x0000800000000000;
		public const long	HeadlineMessage               = 0x0001000000000000;
		public const long	HeadlineDetails               = 0x0002000000000000;
		public const long	HeadlineAudience              = 0x0004000000000000;
		public const long	HeadlineExpiration            = 0x0008000000000000;
		public const long	GroupAccess                   = 0x0010000000000000;
		public const long	FAQTopic                      = 0x0020000000000000;
		public const long	FAQPostion                    = 0x0040000000000000;
		public const long	FAQAvailableTo                = 0x0080000000000000;
		public const long	FAQQuestion                   = 0x0100000000000000;
		public const long	FAQAnswer                     = 0x0200000000000000;
		public const long	AltNumber                     = 0x0800000000000000;
		public const long	NewServiceContract            = 0x1000000000000000;
		/// <summary>
		/// The highest flag; ValueIsValid derives its upper bound by shifting this constant left
		/// once, so a flag placed above it must also move that bound, and a flag on bit 63 would be
		/// negative and fail the value &gt; None test.
		/// </summary>
		public const long	AssociatedConfigurationItems  = 0x2000000000000000;


		/// <summary>
		/// Display names matched to the flags above by name; ToString returns exactly these texts,
		/// so editing one changes what both ToString and the string conversion produce for that
		/// flag and for every combined list containing it.
		/// </summary>
		public const string	NoneStringValue                         = @"";
		public const string	NumberStringValue                       = @"Number";
		public const string	StatusStringValue                       = @"Status";
		public const string	PriorityStringValue                     = @"Priority";
		public const string	ImpactStringValue                       = @"Impact";
		public const string	UrgencyStringValue                      = @"Urgency";
		public const string	PublishedStatusStringValue              = @"Published Status";
		public const string	AssigneeStringValue                     = @"Assignee";
		public const string	GroupStringValue                        = @"Group";
		public const string	OpenedDateStringValue                   = @"Opened Date";
		public const string	ModifiedDateStringValue                 = @"Modified Date";
		public const string	ClosedDateStringValue                   = @"Closed Date";
		public const string	CategoryStringValue                     = @"Category";
		public const string	ShortDescriptionStringValue             = @"Short Description";
		public const string	DescriptionStringValue                  = @"Description";
		public const string	WorkaroundStringValue                   = @"Workaround";
		public const string	RootCauseStringValue                    = @"Root Cause";
		public const string	OthersToNotifyStringValue               = @"Others to Notify";
		public const string	CustomFieldsStringValue                 = @"Custom Fields";
		public const string	AssetsStringValue                       = @"Assets";
		public const string	AttachmentsStringValue                  = @"Attachments";
		public const string	HistoryStringValue                      = @"History";
		public const string	AssociatedIncidentsStringValue          = @"Associated Incidents";
		public const string	AuthorizerStringValue                   = @"Authorizer";
		public const string	AuthorizationDateStringValue            = @"Autorization Date";
		public const string	ScheduledImplementationDateStringValue  = @"Scheduled Implementation Date";
		public const string	ActualImplementationDateStringValue     = @"Actual Implementation Date";
		public const string	ReviewDateStringValue                   = @"Review Date";
		public const string	DueDateStringValue                      = @"Due Date";
		public const string	ResultsStringValue                      = @"Results";
		public const string	ReasonStringValue                       = @"Reason";
		public const string	ChangeTypeStringValue                   = @"Change Type";
		public const string	CustomerStringValue                     = @"Customer";
		public const string	ResolutionStringValue                   = @"Resolution";
		public const string	RequestNumberStringValue                = @"Request Number";
		public const string	CostCenterStringValue                   = @"Cost Center";
		public const string	JobFunctionStringValue                  = @"Job Function";
		public const string	RecipientStringValue                    = @"Recipient";
		public const string	RequestedByStringValue                  = @"Requested By";
		public const string	BillToStringValue                       = @"Bill To";
		public const string	CommentsStringValue                     = @"Comments";
		public const string	LineItemsStringValue                    = @"Line Items";
		public const string	AssociatedWorkItemsStringValue          = @"Associated Work Items";
		public const string	NextEscalationDateStringValue           = @"Next Escalation Date";
		public const string	FollowupDateStringValue                 = @"Followup Date";
		public const string	RelatedHierarchyStringValue             = @"Related Hierarchy";
		public const string	ServiceContractStringValue              = @"Service Contract";
		public const string	SlaMatrixStringValue                    = @"SLA Matrix";
		public const string	EffectiveSlaStringValue                 = @"Effective SLA";
		public const string	HeadlineMessageStringValue              = @"Headline Message";
		public const string	HeadlineDetailsStringValue              = @"Headline Details";
		public const string	HeadlineAudienceStringValue             = @"Headline Audience";
		public const string	HeadlineExpirationStringValue           = @"Headline Expiration";
		public const string	GroupAccessStringValue                  = @"Group Access";
		public const string	FAQTopicStringValue                     = @"FAQ Topic";
		public const string	FAQPostionStringValue                   = @"FAQ Position";
		public const string	FAQAvailableToStringValue               = @"FAQ Available To";
		public const string	FAQQuestionStringValue                  = @"FAQ Question";
		public const string	FAQAnswerStringValue                    = @"FAQ Answer";
		public const string	AltNumberStringValue                    = @"Alt Number";
		public const string AssociatedConfigurationItemsStringValue = @"Associated Configuration Items";


		// This is the child workitem option but it uses the same related value to support the same drop down combo.
		public const string NewServiceContractStringValue =
			ServiceContractStringValue;

		/// <summary>
		/// Holds the mask as a boxed long; it is assigned only by the private constructor, so it
		/// stays null for default(WorkItemPrintOptions) or an unassigned field of this type.
		/// </summary>
		object value;

		/// <summary>
		/// Unboxes the mask for every operator, Equals and ToString, so all of them agree on a
		/// single reading of the value.
		/// </summary>
		long IntValue
		{
			get
			{
				// A default instance has never run the constructor; mapping its null to 0 makes it
				// compare equal to None and print as None instead of failing on the unbox.
				if (value == null)
					return 0;

				// The unboxing cast needs the stored object to be exactly a long, which holds
				// because the constructor only ever stores its long parameter.
				return (long)value;
			}
		}

		/// <summary>
		/// Private, so outside code reaches it only through the implicit conversion from long; for
		/// example 0x3 (Number | Status) is stored, while -1 throws.
		/// </summary>
		WorkItemPrintOptions (
			long value
			)
		{

			// The value is validated before it is stored, so a rejected value never reaches the
			// field and no instance with an out-of-range mask is built here.
			if (ValueIsValid(value) == true)
			{
				this.value = value;
				return;
			}

			// The exception carries the parameter name and the rejected value, which surfaces at
			// the point where a long was converted to this type.
			throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid WorkItemPrintOptions value.");
		}


		/// <summary>
		/// Accepts 0 or any value from 1 up to 0x3FFFFFFFFFFFFFFF, that is, below
		/// AssociatedConfigurationItems &lt;&lt; 1 = 0x4000000000000000. Only the range is checked,
		/// not which bits are set, so any combination of flags passes; negative values, which have
		/// bit 63 set, fail the value &gt; None test.
		/// </summary>
		static bool ValueIsValid (
			long value
			)
		{

			if ((value == None) || ((value > None) && (value < (AssociatedConfigurationItems << 1))))
				return true;

			return false;
		}

		/// <summary>
		/// Goes through IntValue, so a default instance converts to 0 rather than throwing.
		/// </summary>
		public static implicit operator long (
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return workItemPrintOption.IntValue;
		}

		/// <summary>
		/// Lets a long, including the result of &amp; or |, be assigned where this type is
		/// expected; every such assignment runs the range check and can throw
		/// ArgumentOutOfRangeException, for example for a negative mask.
		/// </summary>
		public static implicit operator WorkItemPrintOptions (
			long i
			)
		{

			return new WorkItemPrintOptions(i);
		}

		/// <summary>
		/// Delegates to ToString, so a mask built from Number | Status converts to "Number, Status"
		/// and None converts to NoneStringValue.
		/// </summary>
		public static implicit operator string (
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return workItemPrintOption.ToString();
		}

		/// <summary>
		/// Compares the unboxed masks, so a default instance equals None and two instances made
		/// from the same long are equal.
		/// </summary>
		public static bool operator ==(
			WorkItemPrintOptions workItemPrintOptionA,
			WorkItemPrintOptions workItemPrintOptionB
			)
		{

			return workItemPrintOptionA.IntValue == workItemPrintOptionB.IntValue;
		}

		/// <summary>
		/// The overloads that take a long compare against the raw number directly, without building
		/// an instance, so no range check runs on the long side and comparing with a negative
		/// number simply yields false.
		/// </summary>
		public static bool operator ==(
			WorkItemPrintOptions workItemPrintOption,
			long i
			)
		{

			return workItemPrintOption.IntValue == i;
		}

		public static bool operator ==(
			long i,
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return i == workItemPrintOption.IntValue;
		}

		/// <summary>
		/// Each != overload negates the matching equality test on the unboxed masks, so the two
		/// operators always give opposite answers for the same operands.
		/// </summary>
		public static bool operator !=(
			WorkItemPrintOptions workItemPrintOptionA,
			WorkItemPrintOptions workItemPrintOptionB
			)
		{

			return !(workItemPrintOptionA.IntValue == workItemPrintOptionB.IntValue);
		}

		public static bool operator !=(
			WorkItemPrintOptions workItemPrintOption,
			long i
			)
		{

			return !(workItemPrintOption.IntValue == i);
		}

		public static bool operator !=(
			long i,
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return !(i == workItemPrintOption.IntValue);
		}

		/// <summary>
		/// Returns a long rather than this type, so a test such as (options &amp; Flag) &gt; 0 runs
		/// no validation; for example (Number | Status | Priority) &amp; Status gives 0x2, and only
		/// assigning the result back converts and checks it.
		/// </summary>
		public static long operator & (
			WorkItemPrintOptions workItemPrintOptionA,
			WorkItemPrintOptions workItemPrintOptionB
			)
		{

			return workItemPrintOptionA.IntValue & workItemPrintOptionB.IntValue;
		}

		/// <summary>
		/// The mixed overloads let a constant or any long be used on either side without first
		/// converting it into an instance.
		/// </summary>
		public static long operator & (
			WorkItemPrintOptions workItemPrintOption,
			long i
			)
		{

			return workItemPrintOption.IntValue & i;
		}

		public static long operator & (
			long i,
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return i & workItemPrintOption.IntValue;
		}

		/// <summary>
		/// Also returns a long: Number | Status gives 0x3, which becomes an instance again only
		/// through the implicit conversion and its range check.
		/// </summary>
		public static long operator | (
			WorkItemPrintOptions workItemPrintOptionA,
			WorkItemPrintOptions workItemPrintOptionB
			)
		{

			return workItemPrintOptionA.IntValue | workItemPrintOptionB.IntValue;
		}

		public static long operator | (
			WorkItemPrintOptions workItemPrintOption,
			long i
			)
		{

			return workItemPrintOption.IntValue | i;
		}

		public static long operator | (
			long i,
			WorkItemPrintOptions workItemPrintOption
			)
		{

			return i | workItemPrintOption.IntValue;
		}

		/// <summary>
		/// Accepts a boxed instance of this type or a boxed long; any other type, including a boxed
		/// int holding the same number, fails both type tests and returns false.
		/// </summary>
		public override bool Equals (
			object obj
			)
		{

			// Handles the boxed struct first, which covers a boxed default instance as well, since
			// its IntValue reads as 0.
			if (obj is WorkItemPrintOptions)
				return IntValue == ((WorkItemPrintOptions)obj).IntValue;

			if ((obj is long) == true)
				return IntValue == (long)obj;

			return false;
		}

		public override int GetHashCode()
		{

			return base.GetHashCode();
		}

		/// <summary>
		/// Tries an exact match against each single flag and None first, so only a mask with two or
		/// more bits set, or a bit that has no constant, reaches the default branch that builds a
		/// list.
		/// </summary>
		public override string ToString ()
		{

			switch (IntValue)
			{
			case Number:				return NumberStringValue;
			case Status:				return StatusStringValue;
			case Priority:				return PriorityStringValue;
			case Impact:				return ImpactStringValue;
			case Urgency:				return UrgencyStringValue;
			case PublishedStatus:		return PublishedStatusStringValue;
			case Assignee:				return AssigneeStringValue;
			case Group:					return GroupStringValue;
			case OpenedDate:			return OpenedDateStringValue;
			case ModifiedDate:			return ModifiedDateStringValue;
			case ClosedDate:			return ClosedDateStringValue;
			case Category:				return CategoryStringValue;
			case ShortDescription:		return ShortDescriptionStringValue;
			case Description:			return DescriptionStringValue;
			case Workaround:			return WorkaroundStringValue;
			case RootCause:				return RootCauseStringValue;
			case OthersToNotify:		return OthersToNotifyStringValue;
			case CustomFields:			return CustomFieldsStringValue;
			case Assets:				return AssetsStringValue;
			case Attachments:			return AttachmentsStringValue;
			case History:				return HistoryStringValue;
			case AssociatedIncidents:	return AssociatedIncidentsStringValue;
			case Authorizer:			return AuthorizerStringValue;
			case AuthorizationDate:		return AuthorizationDateStringValue;
			case ScheduledImplementationDate: return ScheduledImplementationDateStringValue;
			case ActualImplementationDate:    return ActualImplementationDateStringValue;
			case ReviewDate:			return ReviewDateStringValue;
			case DueDate:				return DueDateStringValue;
			case Results:				return ResultsStringValue;
			case Reason:				return ReasonStringValue;
			case ChangeType:			return ChangeTypeStringValue;
			case Customer:				return CustomerStringValue;
			case Resolution:			return ResolutionStringValue;
			case RequestNumber:			return RequestNumberStringValue;
			case CostCenter:			return CostCenterStringValue;
			case JobFunction:			return JobFunctionStringValue;
			case Recipient:				return RecipientStringValue;
			case RequestedBy:			return RequestedByStringValue;
			case BillTo:				return BillToStringValue;
			case Comments:				return CommentsStringValue;
			case LineItems:				return LineItemsStringValue;
			case AssociatedWorkItems:	return AssociatedWorkItemsStringValue;
			case NextEscalationDate:	return NextEscalationDateStringValue;
			case FollowupDate:			return FollowupDateStringValue;
			case RelatedHierarchy:		return RelatedHierarchyStringValue;
			case ServiceContract:		return ServiceContractStringValue;
			case SlaMatrix:				return SlaMatrixStringValue;
			case EffectiveSla:			return EffectiveSlaStringValue;
			case HeadlineMessage:		return HeadlineMessageStringValue;
			case HeadlineDetails:		return HeadlineDetailsStringValue;
			case HeadlineAudience:		return HeadlineAudienceStringValue;
			case HeadlineExpiration:	return HeadlineExpirationStringValue;
			case GroupAccess:			return GroupAccessStringValue;
			case FAQTopic:				return FAQTopicStringValue;
			case FAQPostion:			return FAQPostionStringValue;
			case FAQAvailableTo:		return FAQAvailableToStringValue;
			case FAQQuestion:			return FAQQuestionStringValue;
			case FAQAnswer:				return FAQAnswerStringValue;
			case AltNumber:				return AltNumberStringValue;
			// Returns the same text as ServiceContract, so the single-flag output alone cannot
			// tell these two flags apart.
			case NewServiceContract:	return ServiceContractStringValue;
			case AssociatedConfigurationItems: return AssociatedConfigurationItemsStringValue;
			case None:					return NoneStringValue;
			default:
				{

					// Builds the list by testing each flag in the fixed order below, which is
					// declaration order rather than bit order; for example a mask of 0x16 (Status
					// 0x2, Impact 0x4, Priority 0x10) prints as "Status, Priority, Impact".
					System.Text.StringBuilder flagValues = new System.Text.StringBuilder();

					// Each block writes a separator only when text is already present, so the list
					// never starts with a comma; the > 0 test is sufficient because no constant
					// uses the sign bit.
					if ((IntValue & Number) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(NumberStringValue);
					}

					if ((IntValue & Status) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(StatusStringValue);
					}

					// Checked before Impact and Urgency although its bit is higher, which is what
					// puts Priority ahead of them in the output.
					if ((IntValue & Priority) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(PriorityStringValue);
					}

					if ((IntValue & Impact) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ImpactStringValue);
					}

					if ((IntValue & Urgency) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(UrgencyStringValue);
					}

					if ((IntValue & PublishedStatus) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(PublishedStatusStringValue);
					}

					if ((IntValue & Assignee) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AssigneeStringValue);
					}

					if ((IntValue & Group) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(GroupStringValue);
					}

					if ((IntValue & OpenedDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(OpenedDateStringValue);
					}

					if ((IntValue & ModifiedDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ModifiedDateStringValue);
					}

					if ((IntValue & ClosedDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ClosedDateStringValue);
					}

					if ((IntValue & Category) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(CategoryStringValue);
					}

					if ((IntValue & ShortDescription) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ShortDescriptionStringValue);
					}

					if ((IntValue & Description) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(DescriptionStringValue);
					}

					if ((IntValue & Workaround) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(WorkaroundStringValue);
					}

					if ((IntValue & RootCause) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(RootCauseStringValue);
					}

					if ((IntValue & OthersToNotify) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(OthersToNotifyStringValue);
					}

					if ((IntValue & CustomFields) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(CustomFieldsStringValue);
					}

					if ((IntValue & Assets) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AssetsStringValue);
					}

					if ((IntValue & Attachments) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AttachmentsStringValue);
					}

					if ((IntValue & History) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(HistoryStringValue);
					}

					if ((IntValue & AssociatedIncidents) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AssociatedIncidentsStringValue);
					}

					if ((IntValue & Authorizer) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AuthorizerStringValue);
					}

					if ((IntValue & AuthorizationDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AuthorizationDateStringValue);
					}

					if ((IntValue & ScheduledImplementationDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ScheduledImplementationDateStringValue);
					}

					if ((IntValue & ActualImplementationDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ActualImplementationDateStringValue);
					}

					if ((IntValue & ReviewDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ReviewDateStringValue);
					}

					if ((IntValue & DueDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(DueDateStringValue);
					}

					if ((IntValue & Results) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ResultsStringValue);
					}

					if ((IntValue & Reason) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ReasonStringValue);
					}

					if ((IntValue & ChangeType) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ChangeTypeStringValue);
					}

					if ((IntValue & Customer) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(CustomerStringValue);
					}

					if ((IntValue & Resolution) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ResolutionStringValue);
					}

					if ((IntValue & RequestNumber) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(RequestNumberStringValue);
					}

					if ((IntValue & CostCenter) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(CostCenterStringValue);
					}

					if ((IntValue & JobFunction) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(JobFunctionStringValue);
					}

					if ((IntValue & Recipient) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(RecipientStringValue);
					}

					if ((IntValue & RequestedBy) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(RequestedByStringValue);
					}

					if ((IntValue & BillTo) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(BillToStringValue);
					}

					if ((IntValue & Comments) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(CommentsStringValue);
					}

					if ((IntValue & LineItems) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(LineItemsStringValue);
					}

					if ((IntValue & AssociatedWorkItems) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AssociatedWorkItemsStringValue);
					}

					if ((IntValue & NextEscalationDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(NextEscalationDateStringValue);
					}

					if ((IntValue & FollowupDate) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FollowupDateStringValue);
					}

					if ((IntValue & RelatedHierarchy) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(RelatedHierarchyStringValue);
					}

					// Tested independently of NewServiceContract, so a mask containing both flags
					// appends the Service Contract text twice.
					if ((IntValue & ServiceContract) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(ServiceContractStringValue);
					}

					if ((IntValue & SlaMatrix) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(SlaMatrixStringValue);
					}

					if ((IntValue & EffectiveSla) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(EffectiveSlaStringValue);
					}

					if ((IntValue & HeadlineMessage) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(HeadlineMessageStringValue);
					}

					if ((IntValue & HeadlineDetails) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(HeadlineDetailsStringValue);
					}

					if ((IntValue & HeadlineAudience) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(HeadlineAudienceStringValue);
					}

					if ((IntValue & HeadlineExpiration) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(HeadlineExpirationStringValue);
					}

					if ((IntValue & GroupAccess) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(GroupAccessStringValue);
					}

					if ((IntValue & FAQTopic) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FAQTopicStringValue);
					}

					if ((IntValue & FAQPostion) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FAQPostionStringValue);
					}

					if ((IntValue & FAQAvailableTo) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FAQAvailableToStringValue);
					}

					if ((IntValue & FAQQuestion) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FAQQuestionStringValue);
					}

					if ((IntValue & FAQAnswer) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(FAQAnswerStringValue);
					}

					if ((IntValue & AltNumber) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AltNumberStringValue);
					}

					// NewServiceContractStringValue is defined as the ServiceContract text, so
					// this flag prints with the same label in a combined list as it does on its
					// own.
					if ((IntValue & NewServiceContract) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(NewServiceContractStringValue);
					}

					// Last check in the list; a newly added flag needs its own block here as well
					// as its own case above, or it is left out of combined output.
					if ((IntValue & AssociatedConfigurationItems) > 0)
					{
						if (flagValues.Length > 0)
							flagValues.Append(", ");
						flagValues.Append(AssociatedConfigurationItemsStringValue);
					}

					// Bits that match no constant add nothing, so a mask made only of such bits
					// yields an empty result, and otherwise the names appear joined by ", " in the
					// checking order above.
					return flagValues.ToString();
				}
			}
		}
	}
}
