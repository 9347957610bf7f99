namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service encapsulates common business logic associated with
	/// accessing <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> instances.
	/// </summary>
	public class CorrespondenceTemplateAttachmentService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Only static members are used; the private constructor keeps callers from creating
		/// instances.
		/// </summary>
		private CorrespondenceTemplateAttachmentService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves an existing instance of the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> class whose identifier matches the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier for the instance to retrieve.</param>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan"/> that specifies which properties the retrieved instance should contain.</param>
		/// <returns>Returns a <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> that represents the instance retrieved from the database.</returns>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever identifier is less than or equal to 0.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever loadSpan is null.</exception>
		/// <exception cref="Fenvolia.EntityNotFoundException">Thrown whenever no instance exists that has the given identifier.</exception>
		public static Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			// Both checks run before any provider is opened, so an invalid identifier or a null
			// span never reaches the data store.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment correspondenceTemplateAttachment = null;
			// The provider is disposed as soon as the row is read, so no connection stays open for
			// the caller.
			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider())
			{
				correspondenceTemplateAttachment = provider.Get(identifier, loadSpan);
			}

			return correspondenceTemplateAttachment;
		}

		/// <summary>
		/// Ensures that <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> has all properties set according to the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan"/>.
		/// </summary>
		/// <remarks>This method does not query any collections, if you have asked for any collections within <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateAttachmentLoadSpan"/>, you must use the services associated with those collections to achieve your desired results.</remarks>
		/// <param name="correspondenceTemplateAttachment"><see cref="CorrespondenceTemplateAttachment"/> to fill.</param>
		internal static void Fill(Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
		{
			// Fill uses the default validation, identifier included, so only a stored attachment
			// can be filled.
			ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");

			// When the span asks for no properties, this method does nothing and no provider is
			// created.
			if (correspondenceTemplateAttachment.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider())
				{
					provider.Fill(correspondenceTemplateAttachment);
				}
			}
		}

		/// <summary>
		/// Saves information about the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> to the back-end data store.
		/// </summary>
		/// <remarks>If the identifier of <paramref name="correspondenceTemplateAttachment"/> is less than or equal to zero, then this method will create a new instance of <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> and set its identifier to a non-zero value if the save completes successfully. Otherwise, it will attempt to update an existing instance of <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/>.</remarks>
		/// <param name="correspondenceTemplateAttachment"><see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> to save.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever correspondenceTemplateAttachment is null.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplateAttachment is marked as new and <see cref="FileName"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplateAttachment.FileName"/> is marked as Dirty and is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="CorrespondenceTemplateAttachment.FileName"/> is marked as Dirty and is empty.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplateAttachment is marked as new and <see cref="FileSize"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment.FileSize"/> is marked as Dirty and is zero.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplateAttachment is marked as new and <see cref="FileData"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplateAttachment is marked as new and <see cref="CorrespondenceGuid"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment.CorrespondenceGuid"/> is marked as Dirty and is empty.</exception>
		public static void Save(Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
		{
			// Save passes false where Fill and Delete use the default, because a new attachment
			// reaches this point without an identifier.
			ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment", false);
			// If nothing has changed, nothing is written and the span states are left as they are.
			if (!correspondenceTemplateAttachment.LoadSpan.IsDirty)
			{
				return;
			}

			// For a new attachment, a required field counts as supplied only when its span state
			// is Dirty, that is, when it was assigned. A value the entity merely holds by default
			// does not count.
			if (correspondenceTemplateAttachment.IsNew && correspondenceTemplateAttachment.LoadSpan.FileName.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplateAttachment.FileName");
			}

			// Value checks apply only to fields assigned since the last save, so an update that
			// leaves FileName untouched does not check it again.
			if (correspondenceTemplateAttachment.LoadSpan.FileName.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplateAttachment.FileName == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplateAttachment.FileName", "The parameter cannot be null.");
				}
				else if (correspondenceTemplateAttachment.FileName == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplateAttachment.FileName", correspondenceTemplateAttachment.FileName, "The value is not valid.");
				}
			}
			if (correspondenceTemplateAttachment.IsNew && correspondenceTemplateAttachment.LoadSpan.FileSize.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplateAttachment.FileSize");
			}

			if (correspondenceTemplateAttachment.LoadSpan.FileSize.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				// Only zero is rejected here; any other size passes.
				if (correspondenceTemplateAttachment.FileSize == 0)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplateAttachment.FileSize", correspondenceTemplateAttachment.FileSize, "The value is not valid.");
				}
			}

			if (correspondenceTemplateAttachment.IsNew && correspondenceTemplateAttachment.LoadSpan.FileData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplateAttachment.FileData");
			}

			if (correspondenceTemplateAttachment.IsNew && correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplateAttachment.CorrespondenceGuid");
			}

			if (correspondenceTemplateAttachment.LoadSpan.CorrespondenceGuid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				// Guid.Empty counts as unassigned; any other Guid passes.
				if (correspondenceTemplateAttachment.CorrespondenceGuid == System.Guid.Empty)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplateAttachment.CorrespondenceGuid", correspondenceTemplateAttachment.CorrespondenceGuid, "The value is not valid.");
				}
			}
			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider())
			{
				// IsNew chooses between insert and update. The remarks above tie this to an
				// identifier of zero or less.
				if (correspondenceTemplateAttachment.IsNew)
				{
					provider.Insert(correspondenceTemplateAttachment);
				}
				else
				{
					provider.Update(correspondenceTemplateAttachment);
				}
			}
			// This runs only after the insert or update returns. If the provider throws, the
			// fields stay Dirty and a second Save sends them again.
			UpdateDirtyLoadSpanStatuses(correspondenceTemplateAttachment.LoadSpan);
		}

		/// <summary>
		/// Deletes an existing <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> from the back-end data store whose identifier matches this instance's identifier.
		/// </summary>
		/// <remarks>Upon successfully deleting, this method sets the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment.Identifier"/> property to 0.</remarks>
		/// <param name="correspondenceTemplateAttachment"><see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment"/> to delete. The <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment.Identifier"/> must be a positive, non-zero value.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever correspondenceTemplateAttachment is null.</exception>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment.Identifier"/> is less than or equal to zero.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.CorrespondenceTemplateAttachment correspondenceTemplateAttachment)
		{
			// Default validation rejects an identifier of zero or less, so an unsaved attachment
			// cannot be deleted.
			ValidateEntity(correspondenceTemplateAttachment, "correspondenceTemplateAttachment");

			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentProvider())
			{
				provider.Delete(correspondenceTemplateAttachment);
			}
		}

		#endregion
	}
}
