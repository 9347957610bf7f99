/*
 * Plain data carrier for a file attached to a work item, with public fields so the web service
 * serializer can expose them. The incident and knowledge entry subclasses add only constructors.
 */
using System.Web.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
	/// <summary>
	/// Provides a convenience proxy for attachments.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class Attachment
	{
		/// <summary>
		/// The unique identifier.
		/// </summary>
		public int Id;

		/// <summary>
		/// The file name.
		/// </summary>
		public string FileName;

		/// <summary>
		/// The file size.
		/// </summary>
		public int FileSize;

		/// <summary>
		/// The file type.
		/// </summary>
		public string FileType;

		/// <summary>
		/// The bytes in the file.
		/// </summary>
		public byte[] FileBytes;

		/// <summary>
		/// The incident number for the attachment.
		/// </summary>
		public string Number;

		/// <summary>
		/// Main public constructor
		/// </summary>
		public Attachment () 
		{
		}

        /// <summary>
        /// Constructor for Attachment.
        /// </summary>
        /// <param name="name">The name of the file as a string</param>
        /// <param name="size">The size of the file as an int</param>
        /// <param name="type">The type of the file as a string</param>
        /// <param name="id">The unique ID of the file</param>
		public Attachment(string name, int size, string type, int id)
        {
            // Fills only the metadata; FileBytes stays null, so an attachment built this way
            // carries no file content.
            FileName = name;
            FileSize = size;
            FileType = type;
            Id = id;
        }

        /// <summary>
        /// Constructor for Attachment
        /// </summary>
        /// <param name="name">The name of the file as a string</param>
        /// <param name="size">The size of the file as an int</param>
        /// <param name="type">The type of the file as a string</param>
        /// <param name="bytes">The file as an array of bytes</param>
        /// <param name="id">The unique ID of the file</param>
		public Attachment(string name, int size, string type, byte[] bytes, int id)
        {
            FileName = name;
            FileSize = size;
            FileType = type;
            // Keeps the array reference passed in; the bytes are not copied.
            FileBytes = bytes;
            Id = id;
        }
	}
}
