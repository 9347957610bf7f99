namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the IncidentCustomNotificationAttachment object.
	/// </summary>
	public class IncidentCustomNotificationAttachmentService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="IncidentCustomNotificationAttachmentService"/> class from being created.
		/// </summary>
		private IncidentCustomNotificationAttachmentService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a incidentCustomNotificationAttachment by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the incidentCustomNotificationAttachment to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the incidentCustomNotificationAttachment.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the incidentCustomNotificationAttachment class.</returns>
		public static IncidentCustomNotificationAttachment Get(int identifier, IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IncidentCustomNotificationAttachment incidentCustomNotificationAttachment = null;
			using(IncidentCustomNotificationAttachmentProvider provider = new IncidentCustomNotificationAttachmentProvider())
			{
				// load the incidentCustomNotificationAttachment
				incidentCustomNotificationAttachment = provider.Get(identifier, loadSpan);
			}
			// No related entities are filled; the caller gets exactly what the provider returned.
			return incidentCustomNotificationAttachment;
		}

		/// <summary>
		/// Fills the specified instance of an incidentCustomNotificationAttachment.
		/// </summary>
		/// <param name="incidentCustomNotificationAttachment">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The incidentCustomNotificationAttachment parameter is a null reference.</exception>
		internal static void Fill(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");
			
			// do not proceed if we are not directed to load properties
			if (incidentCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				// When the span does not ask for properties, this is a no-op and no provider is
				// opened.
				using (IncidentCustomNotificationAttachmentProvider provider = new IncidentCustomNotificationAttachmentProvider())
				{
					// load the incidentCustomNotificationAttachment
					provider.Fill(incidentCustomNotificationAttachment);
				}
			}
		}

		/// <summary>
		/// Saves the specified incidentCustomNotificationAttachment to the database.
		/// </summary>
		/// <param name="incidentCustomNotificationAttachment">The entity to save.</param>
		/// <exception cref="ArgumentException">A required value is missing; the 
		/// primary key provided does not match the foreign key.</exception>
		/// <exception cref="ArgumentNullException">The incidentCustomNotificationAttachment parameter is a null reference.</exception>
		public static void Save(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment", false);

			// if there are no dirty properties, then do not save the entity
			if (!incidentCustomNotificationAttachment.LoadSpan.IsDirty)
				return;

			/*************************************************
			 * BEGIN entity-specific validation
			 *************************************************/
			// validate FileName
			if (incidentCustomNotificationAttachment.IsNew && incidentCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
			{
				// A new attachment must have FileName, FileSize and FileData assigned. Only the
				// assignment is checked: a null or empty name, a zero size or null data still
				// passes. FileType is not required.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentCustomNotificationAttachment.FileName");
			}
		
			// validate FileSize
			if (incidentCustomNotificationAttachment.IsNew && incidentCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				// The size is required on insert, but its value is not range-checked.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentCustomNotificationAttachment.FileSize");
			}
		
			// validate FileData
			if (incidentCustomNotificationAttachment.IsNew && incidentCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
			{
				// The data is required on insert only. An existing attachment can be updated
				// without touching its file.
				throw new ArgumentException("The field is required and must be assigned a value.", "incidentCustomNotificationAttachment.FileData");
			}
		
			/*************************************************
			 * END entity-specific validation
			 *************************************************/
		
			using (IncidentCustomNotificationAttachmentProvider provider = new IncidentCustomNotificationAttachmentProvider())
			{
				// determine if this is a new entity or not
				if (incidentCustomNotificationAttachment.IsNew)
				{
					// insert the incidentCustomNotificationAttachment
					provider.Insert(incidentCustomNotificationAttachment);
				}
				else
				{ 
					// update the incidentCustomNotificationAttachment
					provider.Update(incidentCustomNotificationAttachment);
				}
			}

			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(incidentCustomNotificationAttachment.LoadSpan);
		}

		/// <summary>
		/// Deletes the specified incidentCustomNotificationAttachment from the database.
		/// </summary>
		/// <param name="incidentCustomNotificationAttachment">The incidentCustomNotificationAttachment to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The incidentCustomNotificationAttachment identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The incidentCustomNotificationAttachment parameter is a null reference.</exception>
		public static void Delete(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");

			// Delete does not check IsNew or dirty state; only the entity validation guards it.
			using (IncidentCustomNotificationAttachmentProvider provider = new IncidentCustomNotificationAttachmentProvider())
			{
				// delete the incidentCustomNotificationAttachment
				provider.Delete(incidentCustomNotificationAttachment);
			}
		}
		#endregion
	}
}
