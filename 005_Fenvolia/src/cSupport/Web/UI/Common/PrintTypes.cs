using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Common
{
    /// <summary>
    /// The print options of the print dialog (Common/Dialogs/Print.aspx), one nested class per kind
    /// of entry. Each option is a distinct power of two: the dialog puts the number, as text, in
    /// the value of its check box, PrintPage adds up the checked values (long.Parse) and saves the
    /// sum in a cookie, and the print control prints a field when its bit is set in
    /// PrintControl.SelectedOptions. The values are constants, so ToString() gives the number.
    /// </summary>
    public static class PrintTypes
    {
        /// <summary>Print options of an incident; the bits are those that the incident print control tests.</summary>
        public static class Incident
        {
            /// <summary>Entry number.</summary>
            public const long Number = 1L;
            /// <summary>Status.</summary>
            public const long StatusName = 2L;
            /// <summary>Impact.</summary>
            public const long ImpactName = 4L;
            /// <summary>Urgency.</summary>
            public const long UrgencyName = 8L;
            /// <summary>Priority.</summary>
            public const long PriorityName = 16L;
            /// <summary>Assignee.</summary>
            public const long AssigneeName = 64L;
            /// <summary>Assigned group.</summary>
            public const long GroupName = 128L;
            /// <summary>Opened on (and by).</summary>
            public const long Opened = 256L;
            /// <summary>Last modified on (and by).</summary>
            public const long Modified = 512L;
            /// <summary>Closed on (and by).</summary>
            public const long Closed = 1024L;
            /// <summary>Categorization.</summary>
            public const long CategoryFullName = 2048L;
            /// <summary>Short description.</summary>
            public const long ShortDescription = 4096L;
            /// <summary>Initial description.</summary>
            public const long Description = 8192L;
            /// <summary>Others to notify.</summary>
            public const long OthersToNotify = 65536L;
            /// <summary>Custom fields.</summary>
            public const long CustomFields = 131072L;
            /// <summary>Assets and their scans.</summary>
            public const long Assets = 262144L;
            /// <summary>Attachments.</summary>
            public const long Attachments = 524288L;
            /// <summary>History.</summary>
            public const long History = 1048576L;
            /// <summary>Customer and company.</summary>
            public const long Customer = 2147483648L;
            /// <summary>Resolution.</summary>
            public const long Resolution = 4294967296L;
            /// <summary>Associated work items.</summary>
            public const long AssociatedWorkItems = 2199023255552L;
            /// <summary>Next escalation date.</summary>
            public const long NextEscalationDate = 4398046511104L;
            /// <summary>Follow-up date.</summary>
            public const long FollowupDate = 8796093022208L;
            /// <summary>Related incident hierarchy.</summary>
            public const long RelatedIncidents = 17592186044416L;
            /// <summary>SLA matrix.</summary>
            public const long SLAMatrix = 70368744177664L;
            /// <summary>Effective SLA.</summary>
            public const long ResolutionSlaName = 140737488355328L;
            /// <summary>Alternate (custom) number.</summary>
            public const long AltNumber = 576460752303423488L;
            /// <summary>Service contract.</summary>
            public const long ServiceContract = 1152921504606846976L;
            /// <summary>Associated configuration items.</summary>
            public const long AssociatedConfigurationItems = 2305843009213693952L;
        }

        /// <summary>Print options of a change, and the fields that a problem shares with a change (a problem's print options take these values, with the problem-only ones in Problem); the bits are those that the change and problem print controls test.</summary>
        public static class Change
        {
            public const long Number = WorkItemPrintOptions.Number;
            public const long StatusName = WorkItemPrintOptions.Status;
            public const long ImpactName = WorkItemPrintOptions.Impact;
            public const long UrgencyName = WorkItemPrintOptions.Urgency;
            public const long PriorityName = WorkItemPrintOptions.Priority;
            public const long Type = WorkItemPrintOptions.ChangeType;
            public const long AssigneeName = WorkItemPrintOptions.Assignee;
            public const long AssigneeGroupName = WorkItemPrintOptions.Group;
            public const long OpenedDate = WorkItemPrintOptions.OpenedDate;
            public const long LastDate = WorkItemPrintOptions.ModifiedDate;
            public const long ClosedDate = WorkItemPrintOptions.ClosedDate;
            public const long CategoryFullname = WorkItemPrintOptions.Category;
            public const long Description = WorkItemPrintOptions.Description;
            public const long Reason = WorkItemPrintOptions.Reason;
            public const long Results = WorkItemPrintOptions.Results;
            public const long OthersToNotifyIDs = WorkItemPrintOptions.OthersToNotify;
            public const long CustomFields = WorkItemPrintOptions.CustomFields;
            public const long Assets = WorkItemPrintOptions.Assets;
            public const long Attachments = WorkItemPrintOptions.Attachments;
            public const long Diary = WorkItemPrintOptions.History;
            public const long Customer = WorkItemPrintOptions.Customer;
            public const long ImpScheduledDate = WorkItemPrintOptions.ScheduledImplementationDate;
            public const long ImpActualDate = WorkItemPrintOptions.ActualImplementationDate;
            public const long AuthorizationDate = WorkItemPrintOptions.AuthorizationDate;
            public const long DueDate = WorkItemPrintOptions.DueDate;
            public const long ReviewDate = WorkItemPrintOptions.ReviewDate;
            public const long AssociatedWorkItems = WorkItemPrintOptions.AssociatedWorkItems;
            public const long ServiceContract = WorkItemPrintOptions.ServiceContract;
            public const long AltNumber = WorkItemPrintOptions.AltNumber;
            public const long AssociatedConfigurationItems = WorkItemPrintOptions.AssociatedConfigurationItems;
        }

        /// <summary>Print options of a problem that a change has not (distinct from those of Change, as both go in one mask).</summary>
        public static class Problem
        {
            public const long PublishedStatusName = WorkItemPrintOptions.PublishedStatus;
            public const long ShortDescription = WorkItemPrintOptions.ShortDescription;
            public const long Workaround = WorkItemPrintOptions.Workaround;
            public const long RootCause = WorkItemPrintOptions.RootCause;
            public const long Resolution = WorkItemPrintOptions.Resolution;
        }

        /// <summary>Print options of a purchase; the bits are those that the purchase print control tests.</summary>
        public static class Purchase
        {
            public const long Number = WorkItemPrintOptions.Number;
            public const long AltNumber = WorkItemPrintOptions.AltNumber;
            public const long RequestNumber = WorkItemPrintOptions.RequestNumber;
            public const long StatusName = WorkItemPrintOptions.Status;
            public const long Opened = WorkItemPrintOptions.OpenedDate;
            public const long Modified = WorkItemPrintOptions.ModifiedDate;
            public const long Closed = WorkItemPrintOptions.ClosedDate;
            public const long Recipient = WorkItemPrintOptions.Recipient;
            public const long RequestedBy = WorkItemPrintOptions.RequestedBy;
            public const long BillTo = WorkItemPrintOptions.BillTo;
            public const long CostCenter = WorkItemPrintOptions.CostCenter;
            public const long JobFunction = WorkItemPrintOptions.JobFunction;
            public const long ShortDescription = WorkItemPrintOptions.ShortDescription;
            public const long Comments = WorkItemPrintOptions.Comments;
            public const long LineItems = WorkItemPrintOptions.LineItems;
            public const long History = WorkItemPrintOptions.History;
            public const long CustomFields = WorkItemPrintOptions.CustomFields;
            public const long Attachments = WorkItemPrintOptions.Attachments;
            public const long AssociatedWorkItems = WorkItemPrintOptions.AssociatedWorkItems;
            public const long Assets = WorkItemPrintOptions.Assets;
        }

        /// <summary>Print options of a headline; the bits are those that the headline print control tests.</summary>
        public static class Headline
        {
            public const long Audience = WorkItemPrintOptions.HeadlineAudience;
            public const long ExpirationDate = WorkItemPrintOptions.HeadlineExpiration;
            public const long Message = WorkItemPrintOptions.HeadlineMessage;
            public const long Details = WorkItemPrintOptions.HeadlineDetails;
            public const long GroupAccess = WorkItemPrintOptions.GroupAccess;
            public const long History = WorkItemPrintOptions.History;
        }

        /// <summary>Print options of a FAQ; the bits are those that the FAQ print control tests.</summary>
        public static class FAQ
        {
            public const long Topics = WorkItemPrintOptions.FAQTopic;
            public const long Position = WorkItemPrintOptions.FAQPostion;
            public const long Audience = WorkItemPrintOptions.FAQAvailableTo;
            public const long Question = WorkItemPrintOptions.FAQQuestion;
            public const long Answer = WorkItemPrintOptions.FAQAnswer;
            public const long GroupAccess = WorkItemPrintOptions.GroupAccess;
            public const long History = WorkItemPrintOptions.History;
        }

        /// <summary>Print options of a service contract; the bits are those that the service contract print control tests.</summary>
        public static class ServiceContract
        {
            public const long Number = ServiceContractPrintOptions.Number;
            public const long AltNumber = ServiceContractPrintOptions.AltNumber;
            public const long Status = ServiceContractPrintOptions.Status;
            public const long OpenedDate = ServiceContractPrintOptions.OpenedDate;
            public const long ModifiedDate = ServiceContractPrintOptions.ModifiedDate;
            public const long ExpirationDate = ServiceContractPrintOptions.ExpirationDate;
            public const long ContractName = ServiceContractPrintOptions.ContractName;
            public const long ContractType = ServiceContractPrintOptions.ContractType;
            public const long DurationStart = ServiceContractPrintOptions.DurationStart;
            public const long DurationEnd = ServiceContractPrintOptions.DurationEnd;
            public const long DurationCount = ServiceContractPrintOptions.DurationCount;
            public const long ExpirationReminderEnabled = ServiceContractPrintOptions.EnableAutomatedReminder;
            public const long ContractID = ServiceContractPrintOptions.ContractID;
            public const long History = ServiceContractPrintOptions.History;
            public const long CustomFields = ServiceContractPrintOptions.CustomFields;
            public const long Attachments = ServiceContractPrintOptions.Attachments;
            public const long Assets = ServiceContractPrintOptions.Assets;
            public const long InternalContacts = ServiceContractPrintOptions.InternalContacts;
            public const long ExternalContacts = ServiceContractPrintOptions.ExternalContacts;
            public const long Companies = ServiceContractPrintOptions.Companies;
            public const long Customers = ServiceContractPrintOptions.Customers;
            public const long HoursOfOperation = ServiceContractPrintOptions.HoursOfOperation;
            public const long BlockedDates = ServiceContractPrintOptions.BlockedDates;
        }

        /// <summary>Print options of a configuration item.</summary>
        public static class ConfigurationItem
        {
            public const long Name = 1L;
            public const long Type = 2L;
            public const long Description = 4L;
            public const long Source = 8L;
            public const long Owner = 16L;
            public const long Vendor = 32L;
            public const long AssociatedConfigurationItem = 64L;
            public const long Location = 128L;
            public const long Status = 256L;
            public const long MaintenanceDate = 512L;
            public const long WarrantyDate = 1024L;
            public const long LeaseDate = 2048L;
            public const long HoursOfOperation = 4096L;
            public const long Comments = 8192L;
            public const long History = 16384L;
            public const long CustomFields = 32768L;
            public const long OthersToNotify = 65536L;
            public const long Groups = 131072L;
            public const long Relationships = 262144L;
            public const long Attachments = 524288L;
        }
    }
}
