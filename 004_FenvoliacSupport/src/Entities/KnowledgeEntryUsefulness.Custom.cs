/*
 * Usefulness entity with the standard constructors and an explicit conversion from the web service
 * shape. The conversion creates a new instance with the source identifier and a default load span,
 * then copies Comments and CreatedDate. Every other property keeps its default value.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class KnowledgeEntryUsefulness : Generated.KnowledgeEntryUsefulnessBase
    {
        #region Contructors

        public KnowledgeEntryUsefulness() : base(default(int))
        {
        }

        public KnowledgeEntryUsefulness(int identifier)
            : base(identifier, new LoadSpans.KnowledgeEntryUsefulnessLoadSpan(false))
        {
        }

        public KnowledgeEntryUsefulness(int identifier, Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryUsefulnessLoadSpan knowledgeEntryUsefulnessLoadSpan)
            : base(identifier, knowledgeEntryUsefulnessLoadSpan)
        {
        }

        #endregion

        #region Overrides / Overloads

        public static explicit operator KnowledgeEntryUsefulness(Fenvolia.cSupport.WebServices.Entities.KnowledgeEntryUsefulness webServiceKnowledgeEntryUsefulness)
        {
            // The identifier constructor used here builds its own load span with false, not one
            // taken from the source object.
            KnowledgeEntryUsefulness knowledgeEntryUsefulness = new KnowledgeEntryUsefulness(webServiceKnowledgeEntryUsefulness.Identifier);
            knowledgeEntryUsefulness.Comments = webServiceKnowledgeEntryUsefulness.Comments;
            knowledgeEntryUsefulness.CreatedDate = webServiceKnowledgeEntryUsefulness.CreatedDate;
            return knowledgeEntryUsefulness;
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
