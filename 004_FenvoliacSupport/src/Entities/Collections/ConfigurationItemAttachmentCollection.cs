using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the ConfigurationItemAttachment object.
	/// </summary>
	public class ConfigurationItemAttachmentCollection : EntityList<ConfigurationItemAttachment, ConfigurationItemAttachmentLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public ConfigurationItemAttachmentCollection()
        {
        }
	}
}
