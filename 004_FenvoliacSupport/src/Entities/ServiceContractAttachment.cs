/*
 * Persistence-layer attachment entity for a service contract, adding to its generated base a
 * conversion from the web service form. The explicit cast builds a new entity from the incoming
 * identifier and then copies the file name, type, size, data and created date onto it through the
 * entity's own properties.
 */
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractAttachment.
	/// </summary>
	public class ServiceContractAttachment : Generated.ServiceContractAttachmentBase
	{
		/// <summary>
		/// Passes 0 to the one-argument base constructor and supplies no load span, unlike the two
		/// constructors below.
		/// </summary>
		public ServiceContractAttachment() : base(0) { }
		
		/// <summary>
		/// Builds a fresh load span with false for each new instance, so no two entities made this
		/// way share one.
		/// </summary>
		public ServiceContractAttachment(int identifier)
			: base(identifier, new ServiceContractAttachmentLoadSpan(false))
		{
		}
		
		public ServiceContractAttachment(int identifier, ServiceContractAttachmentLoadSpan serviceContractAttachmentLoadSpan)
			: base(identifier, serviceContractAttachmentLoadSpan)
		{
		}

		#region Operator Overloads
		/// <summary>
		/// Cast a web service ServiceContractAttachment to a peristance layer ServiceContractAttachment.
		/// </summary>
		/// <param name="webServiceServiceContractAttachment">The target ServiceContractAttachment.</param>
		/// <returns>The resultant ServiceContractAttachment.</returns>
		public static explicit operator ServiceContractAttachment(WebServices.Entities.ServiceContractAttachment webServiceServiceContractAttachment)
		{
			// The identifier is set only through the constructor. A null argument throws
			// NullReferenceException here, before any field is copied.
			ServiceContractAttachment serviceContractAttachment = new ServiceContractAttachment(webServiceServiceContractAttachment.Identifier);
			
			serviceContractAttachment.FileName				= webServiceServiceContractAttachment.FileName;
			serviceContractAttachment.FileType				= webServiceServiceContractAttachment.FileType;
			serviceContractAttachment.FileSize				= webServiceServiceContractAttachment.FileSize;
			serviceContractAttachment.FileData				= webServiceServiceContractAttachment.FileData;
			serviceContractAttachment.CreatedDate			= webServiceServiceContractAttachment.CreatedDate;


			return serviceContractAttachment;
		}
		#endregion
		
		
		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
	}
}
