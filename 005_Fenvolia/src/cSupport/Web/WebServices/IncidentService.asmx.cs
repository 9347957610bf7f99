/*
 * Declares two enums with explicit values: attachment kinds Incident 0 and Knowledge 1, and four
 * priorities from Low 0 to Emergency 3.
 */
namespace Fenvolia.cSupport.Web.WebServices
{
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.WebServices.Entities;
    using System.Web.Services;

    public enum AttachmentType
    {
        Incident = 0,
        Knowledge = 1,
    }

    public enum IncidentPriorities
    {
        Low = 0,
        Medium = 1,
        High = 2,
        Emergency = 3,
    }

}
