using System.Web.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
	/// <summary>
	/// Provides a structure for holding the knowledge base attachments.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class KnowledgeAttachment:Attachment
	{
		/// <summary>
		/// Main public constructor
		/// </summary>
		public KnowledgeAttachment() 
		{
		}

        /// <summary>
        /// Base constructor for KnowledgeAttachment.  Publically visible.
        /// </summary>
        /// <param name="name">A string containing the file name on Knowledge Base.</param>
        /// <param name="size">An int containing the file size on Knowledge Base.</param>
        /// <param name="type">A string containing the file type on Knowledge Base.</param>
        /// <param name="id">An int containing the unique file on Knowledge Base.</param>
		public KnowledgeAttachment(string name, int size, string type, int id) : base(name, size, type, id)
        {
        }

        /// <summary>
        /// base constructor for KnowledgeAttachment.  Publically visible.
        /// </summary>
        /// <param name="name">A string containing the file name on Knowledge Base.</param>
        /// <param name="size">An int containing the file size on Knowledge Base.</param>
        /// <param name="type">A string containing the file type on Knowledge Base.</param>
        /// <param name="bytes">A byte array containing the file data.</param>
        /// <param name="id">An int containing the unique file on Knowledge Base.</param>
		public KnowledgeAttachment(string name, int size, string type, byte[] bytes, int id) : base(name, size, type, bytes, id)
        {
        }
	}
}
