/*
 * Declares enums for correspondence, Eud navigation and template kinds, plus interfaces for
 * looking up service contracts and their lines. None of the enums sets explicit values, so each
 * member takes its position from 0, and inserting a member shifts the values of every later one.
 */
using System;

namespace Fenvolia.cSupport.DomainObjects
{
    public enum CorrespondenceTemplateContainerType
    {
        CustomerAndIncident,
        CustomerOnly,
        IncidentOnly
    }
    public enum CorrespondenceTypes
    {
        Sent,
        Received,
        Reply
    }
    public enum EudAuthenticationType
    {
        None,
        ForWorkItemOnly,
        ForEntireEud
    }
    public enum EudNavigationLayout
    {
        Left,
        Top
    }
    [Serializable()]
    public enum EudNavigatorItemTargetType
    {
        ContentSection,
        NewWindow,
        CurrentWindow
    }
    /// <summary>
    /// EudNavigatorItemType has 32 members, numbered 0 to 31 in declaration order; KnownIssues, for
    /// example, is 27.
    /// </summary>
    [Serializable()]
    public enum EudNavigatorItemType
    {
        Faq,
        KnowledgeBase,
        Custom,
        Headlines,
        SubmitIncident,
        ViewIncident,
        ChangePassword,
        FindAnExpert,
        Register,
        Login,
        Help,
        IncidentTemplate,
        WorkflowTemplate,
        Separator,
        Section,
        SubMenu,
        IncidentViewApprovals,
        Problems,
        ChangeTemplate,
        ChangeView,
        ChangeViewApprovals,
        ChangeHierarchyTemplate,
        ViewPurchase,
        SubmitPurchase,
        PurchaseViewApprovals,
        PurchaseTemplate,
        ChangeSubmit,
        KnownIssues,
        ViewServiceContracts,
        ServiceCatalog,
        ViewServiceRequests,
        ServiceCatalogLanding
    }
    public enum TemplateTypes
    {
        Workflow,
        Incident
    }
    #region Service Contracts

    public interface IServiceContract : IServiceContractBase
    {
        string CustomerIdentifier { get; set; }
    }
    /// <summary>
    /// IServiceContract and IServiceContractLine both take Identifier, Name, StartDate and EndDate
    /// from this base.
    /// </summary>
    public interface IServiceContractBase
    {
        Guid Identifier { get; set; }
        string Name { get; set; }
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
    }
    public interface IServiceContractLine : IServiceContractBase
    {
        int TotalAllotments { get; set; }
        int AllotmentsRemaining { get; set; }
    }
    /// <summary>
    /// Lookups run from a customer to its contracts and from a contract to its lines. These methods
    /// take string identifiers while IServiceContractBase.Identifier is a Guid, so callers convert
    /// between the two.
    /// </summary>
    public interface IServiceContractProvider
    {
        IServiceContract[] GetActiveContractsForCustomer(string customerIdentifier);
        IServiceContractLine[] GetActiveLinesForContract(string contractIdentifier);
        IServiceContract GetContract(string contractIdentifier);
        IServiceContractLine GetContractLine(string contractLineIdentifier);
    }
    #endregion
}
