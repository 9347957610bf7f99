using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// This service encapsulates common business logic associated with
	/// accessing <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> instances.
	/// </summary>
	public class CorrespondenceTemplateService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Only static members are used; the private constructor keeps callers from creating
		/// instances.
		/// </summary>
		private CorrespondenceTemplateService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves an existing instance of the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> class whose identifier matches the specified identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier for the instance to retrieve.</param>
		/// <param name="loadSpan"><see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan"/> that specifies which properties the retrieved instance should contain.</param>
		/// <returns>Returns a <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> that represents the instance retrieved from the database.</returns>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever identifier is less than or equal to 0.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever loadSpan is null.</exception>
		/// <exception cref="Fenvolia.EntityNotFoundException">Thrown whenever no instance exists that has the given identifier.</exception>
		public static Fenvolia.cSupport.Entities.CorrespondenceTemplate Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.CorrespondenceTemplate correspondenceTemplate = null;
			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider())
			{
				correspondenceTemplate = provider.Get(identifier, loadSpan);
			}

			// The representative is filled only when the provider loaded it, it refers to a stored
			// record, and the span asks for its properties. Otherwise it is left as the provider
			// returned it.
			if ((correspondenceTemplate.LoadSpan.ModifiedByRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && (!correspondenceTemplate.ModifiedByRep.IsNew) && (correspondenceTemplate.LoadSpan.ModifiedByRep.LoadProperties))
			{
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(correspondenceTemplate.ModifiedByRep);
			}


			if (correspondenceTemplate.LoadSpan.Attachments.Load)
			{
				// Collections are assigned between SetLoadingStatus(true) and
				// SetLoadingStatus(false); keep any new collection load inside the same bracket.
				correspondenceTemplate.SetLoadingStatus(true);
				// Each attachment refers to its template through CorrespondenceGuid, so Guid is
				// added to the span before the collection is fetched.
				correspondenceTemplate.LoadSpan.Guid.Load = true;
				correspondenceTemplate.Attachments = Fenvolia.cSupport.Services.CorrespondenceTemplateAttachmentCollectionService.Get(correspondenceTemplate, correspondenceTemplate.LoadSpan.Attachments);
				correspondenceTemplate.SetLoadingStatus(false);
			}

			if (correspondenceTemplate.LoadSpan.AssociatedCategories.Load)
			{
				correspondenceTemplate.SetLoadingStatus(true);
				correspondenceTemplate.AssociatedCategories = Fenvolia.cSupport.Services.CategoryCollectionService.GetCategoriesAssociatedWithCorrespondenceTemplate(correspondenceTemplate, correspondenceTemplate.LoadSpan.AssociatedCategories);
				correspondenceTemplate.SetLoadingStatus(false);
			}

			return correspondenceTemplate;
		}

		/// <summary>
		/// Ensures that <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> has all properties set according to the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan"/>.
		/// </summary>
		/// <remarks>This method does not query any collections, if you have asked for any collections within <see cref="Fenvolia.cSupport.Entities.LoadSpans.CorrespondenceTemplateLoadSpan"/>, you must use the services associated with those collections to achieve your desired results.</remarks>
		/// <param name="correspondenceTemplate"><see cref="CorrespondenceTemplate"/> to fill.</param>
		internal static void Fill(Fenvolia.cSupport.Entities.CorrespondenceTemplate correspondenceTemplate)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			if (correspondenceTemplate.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider())
				{
					provider.Fill(correspondenceTemplate);
				}

				// A collection whose state is Dirty holds unsaved edits. It is not reloaded here,
				// so Fill never overwrites those edits.
				if ((correspondenceTemplate.LoadSpan.Attachments.Load) && (correspondenceTemplate.LoadSpan.Attachments.State != LoadSpanState.Dirty))
				{
					correspondenceTemplate.SetLoadingStatus(true);
					correspondenceTemplate.LoadSpan.Guid.Load = true;
					correspondenceTemplate.Attachments = Fenvolia.cSupport.Services.CorrespondenceTemplateAttachmentCollectionService.Get(correspondenceTemplate, correspondenceTemplate.LoadSpan.Attachments);
					correspondenceTemplate.SetLoadingStatus(false);
				}

				if ((correspondenceTemplate.LoadSpan.AssociatedCategories.Load) && (correspondenceTemplate.LoadSpan.AssociatedCategories.State != LoadSpanState.Dirty))
				{
					correspondenceTemplate.SetLoadingStatus(true);
					correspondenceTemplate.AssociatedCategories = Fenvolia.cSupport.Services.CategoryCollectionService.GetCategoriesAssociatedWithCorrespondenceTemplate(correspondenceTemplate, correspondenceTemplate.LoadSpan.AssociatedCategories);
					correspondenceTemplate.SetLoadingStatus(false);
				}
			}
		}

		/// <summary>
		/// Saves information about the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> to the back-end data store.
		/// </summary>
		/// <remarks>If the identifier of <paramref name="correspondenceTemplate"/> is less than or equal to zero, then this method will create a new instance of <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> and set its identifier to a non-zero value if the save completes successfully. Otherwise, it will attempt to update an existing instance of <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/>.</remarks>
		/// <param name="correspondenceTemplate"><see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> to save.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever correspondenceTemplate is null.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplate.Subject"/> property is marked as Dirty and <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Subject"/> is null.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplate.Body"/> property is marked as Dirty and <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Body"/> is null.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplate.From"/> property is marked as Dirty and <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.From"/> is null.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplate is marked as new and <see cref="CorrespondenceTemplate.Title"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplate.Title"/> is marked as Dirty and is null.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="CorrespondenceTemplate.Title"/> is marked as Dirty and is empty.</exception>
		/// <exception cref="System.ArgumentException">Thrown whenever correspondenceTemplate is marked as new and <see cref="Guid"/> is not marked as Dirty.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown whenever the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Guid"/> is marked as Dirty and is empty.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown whenever the <see cref="CorrespondenceTemplate.ModifiedByRep"/> property is marked as Dirty and <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.ModifiedByRep"/> is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.CorrespondenceTemplate correspondenceTemplate)
		{
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate", false);
			if (!correspondenceTemplate.LoadSpan.IsDirty)
			{
				return;
			}

			// A new template is always checked for a duplicate; an existing one is checked only
			// when its Title changes below.
			bool checkForDuplicates = correspondenceTemplate.IsNew;
			CorrespondenceTemplate duplicateEntity = null;

			if (correspondenceTemplate.LoadSpan.Subject.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.Subject == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplate.Subject", "The parameter cannot be null.");
				}
			}

			if (correspondenceTemplate.LoadSpan.Priority.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				// Priority must lie between 0 and 3 inclusive; for example, -1 and 4 are both
				// rejected.
				if (correspondenceTemplate.Priority < 0 || correspondenceTemplate.Priority > 3)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplate.Priority", correspondenceTemplate.Priority, "The value is not valid.");
				}
			}

			if (correspondenceTemplate.LoadSpan.Body.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.Body == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplate.Body", "The parameter cannot be null.");
				}
			}

			if (correspondenceTemplate.LoadSpan.From.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.From == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplate.From", "The parameter cannot be null.");
				}
			}


			// A new template must have Title assigned. Subject, Body and From are checked only
			// when they are assigned.
			if (correspondenceTemplate.IsNew && correspondenceTemplate.LoadSpan.Title.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplate.Title");
			}

			if (correspondenceTemplate.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.Title == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplate.Title", "The parameter cannot be null.");
				}
				else if (correspondenceTemplate.Title == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplate.Title", correspondenceTemplate.Title, "The value is not valid.");
				}
			}

			// Title is the duplicate key, so changing it on an existing template forces the
			// duplicate lookup.
			if (correspondenceTemplate.LoadSpan.Title.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				checkForDuplicates = true;
			}

			if (correspondenceTemplate.IsNew && correspondenceTemplate.LoadSpan.Guid.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "correspondenceTemplate.Guid");
			}

			if (correspondenceTemplate.LoadSpan.Guid.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.Guid == System.Guid.Empty)
				{
					throw new System.ArgumentOutOfRangeException("correspondenceTemplate.Guid", correspondenceTemplate.Guid, "The value is not valid.");
				}
			}

			if (correspondenceTemplate.LoadSpan.ModifiedByRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (correspondenceTemplate.ModifiedByRep == null)
				{
					throw new System.ArgumentNullException("correspondenceTemplate.ModifiedByRep", "The parameter cannot be null.");
				}
			}
			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider())
			{
				if (checkForDuplicates)
				{
					// Title is flagged for loading before the lookup. The empty span passed
					// alongside applies only to the duplicate returned, which is tested only
					// against null.
					correspondenceTemplate.LoadSpan.Title.Load = true;

					CorrespondenceTemplateLoadSpan loadSpan = new CorrespondenceTemplateLoadSpan(false);
					duplicateEntity = provider.GetDuplicateEntity(correspondenceTemplate, loadSpan);
				}

				if (duplicateEntity != null)
				{
					// This is thrown before Insert or Update, so nothing is written when a
					// duplicate exists.
					throw new DuplicateEntryException("Duplicate entry found.") { Parameters = { { "Title", correspondenceTemplate.Title.ToString() } } };
				}

				if (correspondenceTemplate.IsNew)
				{
					provider.Insert(correspondenceTemplate);
				}
				else
				{
					provider.Update(correspondenceTemplate);
				}
			}

			// Category links are written after Insert, so a new template already has the
			// identifier that SaveAssociatedCategories validates.
			if (correspondenceTemplate.LoadSpan.AssociatedCategories.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				SaveAssociatedCategories(correspondenceTemplate);
			}

			// States are reset only after the row and the category links have been written.
			UpdateDirtyLoadSpanStatuses(correspondenceTemplate.LoadSpan);
		}

		private static void SaveAttachments(Fenvolia.cSupport.Entities.CorrespondenceTemplate correspondenceTemplate)
		{
			
		}

		/// <summary>
		/// Deletes an existing <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> from the back-end data store whose identifier matches this instance's identifier.
		/// </summary>
		/// <remarks>Upon successfully deleting, this method sets the <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Identifier"/> property to 0.</remarks>
		/// <param name="correspondenceTemplate"><see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate"/> to delete. The <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Identifier"/> must be a positive, non-zero value.</param>
		/// <exception cref="System.ArgumentNullException">Thrown whenever correspondenceTemplate is null.</exception>
		/// <exception cref="Fenvolia.ArgumentInvalidIdentifierException">Thrown whenever <see cref="Fenvolia.cSupport.Entities.CorrespondenceTemplate.Identifier"/> is less than or equal to zero.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.CorrespondenceTemplate correspondenceTemplate)
		{
			// Default validation rejects an identifier of zero or less, so an unsaved template
			// cannot be deleted.
			ValidateEntity(correspondenceTemplate, "correspondenceTemplate");

			using (Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider provider = new Fenvolia.cSupport.Providers.CorrespondenceTemplateProvider())
			{
				provider.Delete(correspondenceTemplate);
			}
		}

		/// <summary>
		/// Brings the stored category links in line with AssociatedCategories by difference. For
		/// example, stored {A, B} against {B, C} in memory removes A, adds C and leaves B alone. An
		/// empty AssociatedCategories removes every link.
		/// </summary>
		public static void SaveAssociatedCategories(CorrespondenceTemplate template)
		{
			// The template must already carry a positive identifier, so this works only on a saved
			// template.
			ValidateEntity(template, "template");

			// The stored links are read with an empty span because only membership, tested with
			// Contains, matters here.
			CategoryCollection existingCategories = CategoryCollectionService.GetCategoriesAssociatedWithCorrespondenceTemplate(template, new CategoryLoadSpan(false));
			CategoryCollection categoriesToDisassociate = new CategoryCollection();
			foreach (Category existingCategory in existingCategories)
			{
				if (!template.AssociatedCategories.Contains(existingCategory))
				{
					categoriesToDisassociate.Add(existingCategory);
				}

			}
			using (CorrespondenceTemplateProvider provider = new CorrespondenceTemplateProvider())
			{
				foreach (Category categoryToDisassociate in categoriesToDisassociate)
				{
					provider.RemoveTemplateCategoryAssociation(template, categoryToDisassociate);
					// Removed links are also dropped from existingCategories, so the add pass
					// below compares against what is now stored.
					existingCategories.Remove(categoryToDisassociate);
				}

				foreach (Category categoryAssociated in template.AssociatedCategories)
				{
					// Categories that are already linked are skipped, so no link is added twice.
					if (!existingCategories.Contains(categoryAssociated))
					{
						provider.AddTemplateCategoryAssociation(template, categoryAssociated);
					}
				}
			}
		}

		#endregion
	}
}
