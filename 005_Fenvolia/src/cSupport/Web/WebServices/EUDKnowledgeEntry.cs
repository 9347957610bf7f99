/*
 * Wraps a KnowledgeData record as the entry type the knowledge service returns for a single
 * lookup. The copy constructor copies each field from the source and runs the text fields through
 * HtmlUtility.RemoveInvalidHexValues. The attachment list is built from the entry's Number.
 */
using System.Web.Services;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Web;

namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Summary description for EUDKnowledgeEntry
    /// </summary>
    [WebService(Namespace = "http://webservices.vendor.example")]
    public class EUDKnowledgeEntry : KnowledgeData
    {
        public EUDKnowledgeEntry()
        {
        }


        /// <summary>
        /// The source must not be null, because every field is read from it; ApprovalStatus,
        /// Categories, CategoryId, Created and Number are assigned as they are.
        /// </summary>
        public EUDKnowledgeEntry(KnowledgeData source)
        {
            this.ApprovalStatus = source.ApprovalStatus;
            this.Categories = source.Categories;
            this.CategoryId = source.CategoryId;
            this.Cause = HtmlUtility.RemoveInvalidHexValues(source.Cause);
            this.Created = source.Created;
            this.ErrorMessage = HtmlUtility.RemoveInvalidHexValues(source.ErrorMessage);
            this.Number = source.Number;
            this.Problem = HtmlUtility.RemoveInvalidHexValues(source.Problem);
            this.Resolution = HtmlUtility.RemoveInvalidHexValues(source.Resolution);
            this.SolutionSteps = HtmlUtility.RemoveInvalidHexValues(source.SolutionSteps);
            this.WebLink = HtmlUtility.RemoveInvalidHexValues(source.WebLink);
        }


        /// <summary>
        /// A new collection is built on every read, keyed by AttachmentType.Knowledge and this
        /// entry's Number, so Number must be set before this is read.
        /// </summary>
        public KnowledgeAttachmentCollection Attachments
        {
            get
            { return new KnowledgeAttachmentCollection(AttachmentType.Knowledge, this.Number); }
        }
    }
}
