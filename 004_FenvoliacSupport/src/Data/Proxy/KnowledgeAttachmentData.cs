namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Provides a container for passing Knowledgebase data between layers.
	/// </summary>
	public class KnowledgeAttachmentData
	{
		/// <summary>
		/// Same shape as KBaseAttachmentData, but with defaults: zero, empty strings and null
		/// FileData.
		/// </summary>
		public int		Id			= 0;
		public string	FileName	= "";
		public string	FileType	= "";
		public int		FileSize	= 0;
		public byte[]	FileData	= null;
	}
}
