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

        /// <summary>Print options of a change, and the fields that a problem shares with a change (a problem's print options take these values, with the problem-only ones in Problem).</summary>
        public static class Change
        {
            public const long Number = 1L;
            public const long StatusName = 2L;
            public const long ImpactName = 4L;
            public const long UrgencyName = 8L;
            public const long PriorityName = 16L;
            public const long Type = 32L;
            public const long AssigneeName = 64L;
            public const long AssigneeGroupName = 128L;
            public const long OpenedDate = 256L;
            public const long LastDate = 512L;
            public const long ClosedDate = 1024L;
            public const long CategoryFullname = 2048L;
            public const long Description = 4096L;
            public const long Reason = 8192L;
            public const long Results = 16384L;
            public const long OthersToNotifyIDs = 32768L;
            public const long CustomFields = 65536L;
            public const long Assets = 131072L;
            public const long Attachments = 262144L;
            public const long Diary = 524288L;
            public const long Customer = 1048576L;
            public const long ImpScheduledDate = 2097152L;
            public const long ImpActualDate = 4194304L;
            public const long AuthorizationDate = 8388608L;
            public const long DueDate = 16777216L;
            public const long ReviewDate = 33554432L;
            public const long AssociatedWorkItems = 67108864L;
            public const long ServiceContract = 134217728L;
            public const long AltNumber = 268435456L;
            public const long AssociatedConfigurationItems = 536870912L;
        }

        /// <summary>Print options of a problem that a change has not (the bits follow those of Change, as both go in one mask).</summary>
        public static class Problem
        {
            public const long PublishedStatusName = 1073741824L;
            public const long ShortDescription = 2147483648L;
            public const long Workaround = 4294967296L;
            public const long RootCause = 8589934592L;
            public const long Resolution = 17179869184L;
        }

        /// <summary>Print options of a purchase.</summary>
        public static class Purchase
        {
            public const long Number = 1L;
            public const long AltNumber = 2L;
            public const long RequestNumber = 4L;
            public const long StatusName = 8L;
            public const long Opened = 16L;
            public const long Modified = 32L;
            public const long Closed = 64L;
            public const long Recipient = 128L;
            public const long RequestedBy = 256L;
            public const long BillTo = 512L;
            public const long CostCenter = 1024L;
            public const long JobFunction = 2048L;
            public const long ShortDescription = 4096L;
            public const long Comments = 8192L;
            public const long LineItems = 16384L;
            public const long History = 32768L;
            public const long CustomFields = 65536L;
            public const long Attachments = 131072L;
            public const long AssociatedWorkItems = 262144L;
            public const long Assets = 524288L;
        }

        /// <summary>Print options of a headline.</summary>
        public static class Headline
        {
            public const long Audience = 1L;
            public const long ExpirationDate = 2L;
            public const long Message = 4L;
            public const long Details = 8L;
            public const long GroupAccess = 16L;
            public const long History = 32L;
        }

        /// <summary>Print options of a FAQ.</summary>
        public static class FAQ
        {
            public const long Topics = 1L;
            public const long Position = 2L;
            public const long Audience = 4L;
            public const long Question = 8L;
            public const long Answer = 16L;
            public const long GroupAccess = 32L;
            public const long History = 64L;
        }

        /// <summary>Print options of a service contract.</summary>
        public static class ServiceContract
        {
            public const long Number = 1L;
            public const long AltNumber = 2L;
            public const long Status = 4L;
            public const long OpenedDate = 8L;
            public const long ModifiedDate = 16L;
            public const long ExpirationDate = 32L;
            public const long ContractName = 64L;
            public const long ContractType = 128L;
            public const long DurationStart = 256L;
            public const long DurationEnd = 512L;
            public const long DurationCount = 1024L;
            public const long ExpirationReminderEnabled = 2048L;
            public const long ContractID = 4096L;
            public const long History = 8192L;
            public const long CustomFields = 16384L;
            public const long Attachments = 32768L;
            public const long Assets = 65536L;
            public const long InternalContacts = 131072L;
            public const long ExternalContacts = 262144L;
            public const long Companies = 524288L;
            public const long Customers = 1048576L;
            public const long HoursOfOperation = 2097152L;
            public const long BlockedDates = 4194304L;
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
