#region

using System.Web.Services;

#endregion

namespace Fenvolia.cSupport.Web.WebServices {
    /// <summary>
    ///     Attachments associated to an Incident
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.example")]
    public class IncidentAttachmentCollection : AttachmentCollection {
        #region Constructors

        /// <summary>
        ///     Constructor for Incident Attachements
        /// </summary>
        public IncidentAttachmentCollection() {}

        /// <summary>
        ///     Constructor for new Incident Attachement
        /// </summary>
        public IncidentAttachmentCollection(AttachmentType type, string number)
            : base(type, number) {}

        #endregion
    }
}
