/*
 * Numbers the kinds of file a download can serve, explicitly from 1 to 27. They cover the
 * attachments of each record type plus two rep exports. Because the values are explicit,
 * reordering members keeps their numbers. Several values do not line up with AttachmentTypes:
 * Incident is 7 in both, but Company is 11 here and 9 there.
 */
namespace Fenvolia.cSupport.Web
{
    using System.Web;

    public enum FileDownloadTypes
    {
        ArchivedCorrespondenceAttachment = 1,
        ArchivedIncidentAttachment = 2,
        AssetAttachment = 3,
        CorrespondenceTemplateAttachment = 4,
        CorrespondenceAttachment = 5,
        CustomerAttachment = 6,
        IncidentAttachment = 7,
        KnowledgeAttachment = 8,
        RepsExport = 9,
        RepsPermissionsExport = 10,
        CompanyAttachment = 11,
        ProblemAttachment = 12,
        ChangeAttachment = 13,
        PurchaseAttachment = 14,
        IncidentTemplateAttachment = 15,
        ChangeTemplateAttachment = 16,
        PurchaseTemplateAttachment = 17,
        ConfigurationItemAttachment = 18,
        IncidentCustomNotificationAttachment = 19,
        ProblemCustomNotificationAttachment = 20,
        ChangeCustomNotificationAttachment = 21,
        PurchaseCustomNotificationAttachment = 22,
        ServiceContractCustomNotificationAttachment = 23,
        ConfigurationItemCustomNotificationAttachment = 24,
        AssetCustomNotificationAttachment = 25,
        AlertCustomNotificationAttachment = 26,
        ServiceContractAttachment = 27,
    }
}
