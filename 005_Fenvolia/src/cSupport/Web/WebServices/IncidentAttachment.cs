using System.Web.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
	/// <summary>
	/// Provides a structure for holding the incident attachments.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class IncidentAttachment : Attachment
	{
		/// <summary>
		/// Main public constructor
		/// </summary>
		public IncidentAttachment() 
		{
		}


        /// <summary>
        /// Main constructor for IncidentAttachment
        /// </summary>
        /// <param name="name">A string containing the file name on Incident attachment.</param>
        /// <param name="size">An int containing the file size on Incident attachment.</param>
        /// <param name="type">A string containing the file type on Incident attachment.</param>
        /// <param name="id">An int containing the unique file on Incident attachment.</param>
		public IncidentAttachment(string name, int size, string type, int id) :base(name, size, type, id)
        {
        }

        /// <summary>
        /// Main constructor for IncidentAttachment
        /// </summary>
        /// <param name="name">A string containing the file name on Incident attachment.</param>
        /// <param name="size">An int containing the file size on Incident attachment.</param>
        /// <param name="type">A string containing the file type on Incident attachment.</param>
        /// <param name="bytes">An byte array containing the file data.</param>
        /// <param name="id">An int containing the unique file on Incident attachment.</param>
		public IncidentAttachment(string name, int size, string type, byte[] bytes, int id) :base(name, size, type, bytes, id)
        {
        }
	}
}
