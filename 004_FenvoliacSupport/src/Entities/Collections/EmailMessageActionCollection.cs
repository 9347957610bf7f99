using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the EmailMessageAction object.
	/// </summary>
	public class EmailMessageActionCollection : EntityList<EmailMessageAction, EmailMessageActionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public EmailMessageActionCollection()
        {
        }
	}
}
