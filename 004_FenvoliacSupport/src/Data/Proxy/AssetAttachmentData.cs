using System;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Summary description for AssetAttachmentData.
	/// </summary>
	public class AssetAttachmentData
	{
		/// <summary>
		/// Identifier of the attachment
		/// </summary>
		public int ID;
		
		/// <summary>
		/// Name of the attachment
		/// </summary>
		public string FileName;

		/// <summary>
		/// Type of the file
		/// </summary>
		public string FileType;

		/// <summary>
		/// Size of the file
		/// </summary>
		public int FileSize;

		/// <summary>
		/// The file data
		/// </summary>
		public byte[] FileData;

		/// <summary>
		/// ctor
		/// </summary>
		public AssetAttachmentData()
		{
		}
	}
}
