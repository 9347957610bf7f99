using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the EmailServerAccount object.
	/// </summary>
	public class EmailServerAccountCollection : EntityList<EmailServerAccount, EmailServerAccountLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public EmailServerAccountCollection()
        {
        }
	}
}
