/*
 * Feedback entity on a knowledge entry that works out a display author and can be built from the
 * web service shape. Author prefers a saved customer, then a saved support representative, and
 * otherwise returns "Anonymous". The conversion copies Identifier, Entry, CreatedDate and Rating
 * into a new instance with a default load span.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	public class KnowledgeEntryFeedback : Generated.KnowledgeEntryFeedbackBase
	{
        #region Public Custom Methods
        [Fenvolia.cSupport.Services.Auditable("Author")]
        public string Author
        {
            get
            {
                // A person counts as present only when IsNew is false, so a saved customer wins
                // even when a saved representative is also set.
                if (this.Customer.IsNew == false)
                {
                    return this.Customer.DisplayName;
                }

                if (this.SupportRepresentative.IsNew == false)
                {
                    return this.SupportRepresentative.DisplayName;
                }

                return "Anonymous";
            }
        }
        #endregion

        #region Contructors
        public KnowledgeEntryFeedback() : base(default(int))
		{
		}

		public KnowledgeEntryFeedback(int identifier)
			: base(identifier, new LoadSpans.KnowledgeEntryFeedbackLoadSpan(false))
		{
		}

		public KnowledgeEntryFeedback(int identifier, Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryFeedbackLoadSpan knowledgeEntryFeedbackLoadSpan)
			: base(identifier, knowledgeEntryFeedbackLoadSpan)
		{
		}

		#endregion

		#region Overrides / Overloads

		public static explicit operator KnowledgeEntryFeedback(WebServices.Entities.KnowledgeEntryFeedback webServiceKnowledgeEntryFeedback)
        {
            KnowledgeEntryFeedback knowledgeEntryFeedback = new KnowledgeEntryFeedback(webServiceKnowledgeEntryFeedback.Identifier);
            // Only these three values and the identifier are copied. Customer,
            // SupportRepresentative and all other fields keep their defaults, so Author on the
            // converted object depends on those defaults.
            knowledgeEntryFeedback.Entry = webServiceKnowledgeEntryFeedback.Entry;
            knowledgeEntryFeedback.CreatedDate = webServiceKnowledgeEntryFeedback.CreatedDate;
            knowledgeEntryFeedback.Rating = webServiceKnowledgeEntryFeedback.Rating;
            return knowledgeEntryFeedback;
        }		

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}		

		#endregion
	}
}
