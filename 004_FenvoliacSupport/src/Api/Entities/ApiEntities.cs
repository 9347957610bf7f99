/*
 * Defines the enumerations the support API uses to type approval, change, chart, custom field,
 * customer, grouping, incident and routing values. Every enum without [Flags] except RoutingMethod
 * has Null = -1, a value below all of its real members. The four [Flags] enums use None = 0 and
 * power-of-two members, so several of their values can be held at once in one int.
 */
using System;
using System.ServiceModel;

namespace Fenvolia.cSupport.Api.Entities {
    public enum ApprovalCycleNotificationOrderType {
        Null = -1,
        Concurrent = 0,
        Serial = 1
    }
    public enum ApprovalStatus {
        Null = -1,
        Declined = 0,
        Pending = 1,
        Approved = 2,
        Question = 3,
        Canceled = 4
    }
    [FlagsAttribute()]
    public enum ChangeStatusTypes : int {
        None = 0,
        Open = 1,
        Closed = 2,
        Suspended = 4,
        Scheduled = 8
    }
    [FlagsAttribute()]
    public enum ChangeType : int {
        None = 0,
        Standard = 1,
        Normal = 2,
        Emergency = 4
    }
    /// <summary>
    /// The numbering starts at 1, so default(ChartSortDirection), which is 0, is not a named
    /// member. DatePart has the same gap.
    /// </summary>
    public enum ChartSortDirection {
        Null = -1,
        Ascending = 1,
        Descending = 2
    }
    public enum CustomFieldCollectionTypes {
        Null = -1,
        Incident = 0,
        Customer = 1,
        Asset = 2,
        AssetType = 3,
        Company = 4,
        AssetProfile = 5,
        Problem = 6,
        Change = 7,
        Purchase = 8
    }
    public enum CustomFieldTypes {
        Null = -1,
        TextBox = 0,
        TextArea = 1,
        RadioButton = 2,
        CheckBox = 3,
        ListBox = 4,
        DropDownList = 5,
        Date = 6,
        DateTime = 7,
        Numeric = 8,
        Currency = 9,
        HyperLink = 10
    }
    /// <summary>
    /// The numbering jumps from 2 to 1000 and skips 1003 and 1005. These values are not contiguous,
    /// so they cannot serve as array indexes or be walked by counting up.
    /// </summary>
    public enum CustomerSource {
        Null = -1,
        DirectEntry = 0,
        EndUserDesktop = 1,
        Email = 2,
        ActiveDirectory = 1000,
        LDAP = 1001,
        DominoDirectory = 1002,
        MicrosoftCRM = 1004,
        RelationalDB = 1006
    }
    public enum CustomerWorkHistoryInsertType {
        Null = -1,
        Disabled = 0,
        Atomatic = 1,
        WithRepReview = 2
    }
    public enum DatePart {
        Null = -1,
        Day = 1,
        Month = 2,
        Year = 3
    }
    [FlagsAttribute()]
    public enum EntityTypes : int {
        None = 0,
        Customer = 1,
        Company = 2,
        Category = 4,
        SupportRep = 8,
        Incident = 16,
        Problem = 32,
        Change = 64,
        Purchase = 128,
        CostCenter = 256,
        JobFunction = 512,
        Asset = 1024
    }
    public enum GroupTypes {
        Null = -1,
        Customer = 0,
        SupportRepresentative = 1,
        Asset = 2
    }
    public enum IncidentPriority {
        Null = -1,
        Low = 0,
        Medium = 1,
        High = 2,
        Emergency = 3
    }
    public enum IncidentRouteMethod {
        Null = -1,
        None = 0,
        ByName = 1,
        ByGroup = 2,
        ByLocation = 3,
        BySkill = 4,
        ByLocationBySkill = 5
    }
    public enum IncidentSource {
        Null = -1,
        DirectEntry = 0,
        EndUserDesktop = 1,
        Email = 2,
        Schedule = 3,
        MobileDesktop = 4
    }
    /// <summary>
    /// Reopened takes 8 here, which pushes Scheduled to 16, while ChangeStatusTypes gives Scheduled
    /// the value 8. Raw numbers therefore cannot be moved between the two status enums.
    /// </summary>
    [FlagsAttribute()]
    public enum IncidentStatusTypes : int {
        None = 0,
        Open = 1,
        Closed = 2,
        Suspended = 4,
        Reopened = 8,
        Scheduled = 16
    }
    /// <summary>
    /// RoutingMethod has no Null member and no [Flags]. Both = 3 still equals Standard (1) |
    /// LoadBalanced (2) in number, and None = 0 is its default value.
    /// </summary>
    public enum RoutingMethod {
        None = 0,
        Standard = 1,
        LoadBalanced = 2,
        Both = 3
    }
}
