#region

using System.Web.Services;

#endregion

namespace Fenvolia.cSupport.Web.WebServices {
    /// <summary>
    ///     Attachments associated to a Knowledge Item
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.example")]
    public class KnowledgeAttachmentCollection : AttachmentCollection {
        #region Constructors

        /// <summary>
        ///     Constructor for new Knowledge Entry Attachement
        /// </summary>
        public KnowledgeAttachmentCollection(AttachmentType type, string number)
            : base(type, number) {}

        #endregion
    }
}
