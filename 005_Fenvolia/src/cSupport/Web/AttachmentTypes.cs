/*
 * Numbers each kind of record that an attachment can belong to, explicitly from 1 to 21. These
 * values differ from FileDownloadTypes for the same kinds; for example, Company is 9 here but 11
 * there.
 */
namespace Fenvolia.cSupport.Web
{
    public enum AttachmentTypes
    {
        ArchivedCorrespondence = 1,
        ArchivedIncident = 2,
        Asset = 3,
        CorrespondenceTemplate = 4,
        Correspondence = 5,
        Customer = 6,
        Incident = 7,
        Knowledge = 8,
        Company = 9,
        IncidentCustomNotification = 10,
        ChangeCustomNotification = 11,
        ProblemCustomNotification = 12,
        PurchaseCustomNotification = 13,
        ServiceContractCustomNotification = 14,
        IncidentTemplate = 15,
        ChangeTemplate = 16,
        PurchaseTemplate = 17,
        ConfigurationItem = 18,
        ConfigurationItemCustomNotification = 19,
        AssetCustomNotification = 20,
        AlertCustomNotification = 21
    }
}
