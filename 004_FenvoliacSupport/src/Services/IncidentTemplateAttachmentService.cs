namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the IncidentTemplateAttachment object.
	/// </summary>
	public class IncidentTemplateAttachmentService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="IncidentTemplateAttachmentService"/> class from being created.
		/// </summary>
		private IncidentTemplateAttachmentService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a incidentTemplateAttachment by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the incidentTemplateAttachment to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the incidentTemplateAttachment.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the incidentTemplateAttachment class.</returns>
		public static IncidentTemplateAttachment Get(int identifier, IncidentTemplateAttachmentLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IncidentTemplateAttachment incidentTemplateAttachment = null;
			using(IncidentTemplateAttachmentProvider provider = new IncidentTemplateAttachmentProvider())
			{
				// load the incidentTemplateAttachment
				incidentTemplateAttachment = provider.Get(identifier, loadSpan);
			}
			// No related entities are filled; the result is exactly what the provider returned.
			return incidentTemplateAttachment;
		}

		/// <summary>
		/// Fills the specified instance of an incidentTemplateAttachment.
		/// </summary>
		/// <param name="incidentTemplateAttachment">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The incidentTemplateAttachment parameter is a null reference.</exception>
		internal static void Fill(IncidentTemplateAttachment incidentTemplateAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");
			
			// do not proceed if we are not directed to load properties
			if (incidentTemplateAttachment.LoadSpan.LoadProperties)
			{
				// When the span does not ask for properties, this is a no-op and no provider is
				// opened.
				using (IncidentTemplateAttachmentProvider provider = new IncidentTemplateAttachmentProvider())
				{
					// load the incidentTemplateAttachment
					provider.Fill(incidentTemplateAttachment);
				}
			}
		}

		/// <summary>
		/// Saves the specified incidentTemplateAttachment to the database.
		/// </summary>
		/// <param name="incidentTemplateAttachment">The entity to save.</param>
		/// <exception cref="ArgumentException">A required value is missing; the 
		/// primary key provided does not match the foreign key.</exception>
		/// <exception cref="ArgumentOutOfRangeException">A parameter value is invalid.</exception>
		/// <exception cref="ArgumentNullException">The incidentTemplateAttachment parameter is a null reference.</exception>
		public static void Save(IncidentTemplateAttachment incidentTemplateAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment", false);

			// if there are no dirty properties, then do not save the entity
			if (!incidentTemplateAttachment.LoadSpan.IsDirty)
				return;

			/*************************************************
			 * BEGIN entity-specific validation
			 *************************************************/
			// validate FileName
			if (incidentTemplateAttachment.IsNew && incidentTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
			{
				// A new template attachment must have FileName assigned in this session.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentTemplateAttachment.FileName");
			}

			// Unlike FileSize and FileData, a changed FileName is also checked for content, on
			// updates as well as inserts.
			if (incidentTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
			{
				if (incidentTemplateAttachment.FileName == null)
				{
					throw new ArgumentNullException("incidentTemplateAttachment.FileName", "The parameter cannot be null.");
				}

				// A whitespace-only file name passes this check.
				if (incidentTemplateAttachment.FileName == string.Empty)
				{
					throw new ArgumentOutOfRangeException("incidentTemplateAttachment.FileName", incidentTemplateAttachment.FileName, "The value is not valid.");
				}
			}

			// validate FileSize
			if (incidentTemplateAttachment.IsNew && incidentTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				// The size must be assigned on insert, but any value, including zero, is accepted.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentTemplateAttachment.FileSize");
			}
		
			// validate FileData
			if (incidentTemplateAttachment.IsNew && incidentTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				// The data is required on insert only, and its content is not checked.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentTemplateAttachment.FileData");
			}
		
			/*************************************************
			 * END entity-specific validation
			 *************************************************/
		
			using (IncidentTemplateAttachmentProvider provider = new IncidentTemplateAttachmentProvider())
			{
				// determine if this is a new entity or not
				if (incidentTemplateAttachment.IsNew)
				{
					// insert the incidentTemplateAttachment
					provider.Insert(incidentTemplateAttachment);
				}
				else
				{ 
					// update the incidentTemplateAttachment
					provider.Update(incidentTemplateAttachment);
				}
			}

			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(incidentTemplateAttachment.LoadSpan);
		}

		/// <summary>
		/// Deletes the specified incidentTemplateAttachment from the database.
		/// </summary>
		/// <param name="incidentTemplateAttachment">The incidentTemplateAttachment to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The incidentTemplateAttachment identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The incidentTemplateAttachment parameter is a null reference.</exception>
		public static void Delete(IncidentTemplateAttachment incidentTemplateAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentTemplateAttachment, "incidentTemplateAttachment");

			// Delete does not check IsNew or dirty state; only the entity validation guards it.
			using (IncidentTemplateAttachmentProvider provider = new IncidentTemplateAttachmentProvider())
			{
				// delete the incidentTemplateAttachment
				provider.Delete(incidentTemplateAttachment);
			}
		}

		/// <summary>
		/// Copies the incident template attachment.
		/// </summary>
		/// <param name="attachment">The attachment.</param>
		/// <param name="incident">The incident.</param>
		public static void CopyIncidentTemplateAttachment(IncidentTemplateAttachment attachment, Incident incident)
		{
			// create a new attachment
			IncidentAttachment incidentAttachment = new IncidentAttachment();
			// The copy goes straight to the provider's Insert. It skips save-time validation, the
			// dirty check and load span status updates. A null attachment or incident throws here
			// or when Number is read.
			incidentAttachment.FileData = attachment.FileData;
			incidentAttachment.FileName = attachment.FileName;
			incidentAttachment.FileSize =attachment.FileSize;
			incidentAttachment.FileType = attachment.FileType;
			// The copy is stamped with the local time of copying, not with any date from the
			// template.
			incidentAttachment.CreatedDate = DateTime.Now;
			// The copy is tied to the incident only through its Number, so the incident must
			// already have its number before copying.
			incidentAttachment.Number = incident.Number;

			// save the attachment
			using (IncidentAttachmentProvider provider = new IncidentAttachmentProvider())
			{
				// insert the incident attachment
				provider.Insert(incidentAttachment);
			}
		}
		#endregion
	}
}
