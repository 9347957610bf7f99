using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the CorrespondenceRecipient object.
	/// </summary>
	public class CorrespondenceRecipientCollection : EntityList<CorrespondenceRecipient, CorrespondenceRecipientLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public CorrespondenceRecipientCollection()
        {
        }
	}
}
