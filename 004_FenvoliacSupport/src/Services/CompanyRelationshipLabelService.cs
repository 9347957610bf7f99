/*
 * Serves CompanyRelationshipLabel entities through static calls, each of which opens its own
 * CompanyRelationshipLabelProvider inside a using block and disposes it when done. Get and Fill
 * read labels. Save validates a dirty label, rejects one whose text matches an existing entry, and
 * then inserts or updates it. Delete first gives every company that holds the label a new empty
 * label and saves it, then removes the label, all inside one transaction. UpdateLabelPositions
 * only renumbers positions in memory within a collection and writes nothing to storage.
 */
namespace Fenvolia.cSupport.Services
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Services;
	

	public class CompanyRelationshipLabelService : ServiceBase
	{
		#region Constructors
		private CompanyRelationshipLabelService()
		{
		}
		#endregion

		#region Class Methods
		/// <summary>
		/// Both arguments are validated before a provider is opened. The entity returned is
		/// whatever the provider loads for the identifier under the given span, and no related
		/// entities are filled afterwards.
		/// </summary>
		public static Fenvolia.cSupport.Entities.CompanyRelationshipLabel Get(int identifier, CompanyRelationshipLabelLoadSpan loadSpan)
		{
			ServiceBase.ValidateIdentifier(identifier);
			ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.CompanyRelationshipLabel companyRelationshipLabel = null;

			using (CompanyRelationshipLabelProvider dao = new CompanyRelationshipLabelProvider())
			{
				companyRelationshipLabel = dao.Get(identifier, loadSpan);
			}
			
			return companyRelationshipLabel;
		}
		#endregion

		#region Fill
		/// <summary>
		/// Loads linked / related child entities as defined by the LoadSpan object.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.CompanyRelationshipLabel companyRelationshipLabel)
		{
			ServiceBase.ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");

			// When the span does not ask for properties, the call does nothing and opens no
			// provider.
			if( companyRelationshipLabel.LoadSpan.LoadProperties )
			{
				using( CompanyRelationshipLabelProvider dao = new CompanyRelationshipLabelProvider() )
				{
					dao.Fill(companyRelationshipLabel);
				}
			}
		}
		#endregion

		#region Save
		/// <summary>
		/// Saves the specified Fenvolia.cSupport.Entities.CompanyRelationshipLabel.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.CompanyRelationshipLabel companyRelationshipLabel)
		{
			ServiceBase.ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel", false);

			// A label with nothing dirty returns here, before any validation or database call.
			if (companyRelationshipLabel.LoadSpan.IsDirty == false)
			{
				return;
			}

			// A new label is always checked for a duplicate. An existing one is checked only when
			// its Label was changed, which the step below adds to the flag.
			bool validateDuplicateEntity = companyRelationshipLabel.IsNew;
			Fenvolia.cSupport.Entities.CompanyRelationshipLabel duplicateEntity = null;

			// A new label must have had Label assigned, so a new entity with an untouched Label
			// throws here before any lookup.
			if (companyRelationshipLabel.IsNew &&
				companyRelationshipLabel.LoadSpan.Label.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "companyRelationshipLabel.Label");
			}

			// Null and the empty string are both rejected, but other text passes on to the
			// duplicate check, including text that is only whitespace.
			if (companyRelationshipLabel.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				if (companyRelationshipLabel.Label == null)
				{
					throw new System.ArgumentNullException("companyRelationshipLabel.Label", "The parameter cannot be null.");
				}
				else if (companyRelationshipLabel.Label == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("companyRelationshipLabel.Label", companyRelationshipLabel.Label, "The value is not valid.");
				}
			}			

			if (companyRelationshipLabel.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				validateDuplicateEntity = true;
			}

			// Position is required on insert, but no range is checked here, so any integer is
			// accepted.
			if (companyRelationshipLabel.IsNew &&
				companyRelationshipLabel.LoadSpan.Position.State != LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "companyRelationshipLabel.Position");
			}

			using ( Fenvolia.cSupport.Providers.CompanyRelationshipLabelProvider dao = new Fenvolia.cSupport.Providers.CompanyRelationshipLabelProvider() )
			{
				// Check for duplicate relationship label
				if( validateDuplicateEntity == true )
				{
					// Marks the entity's Label span for loading before the entity is handed to
					// GetDuplicateEntity. Any match found is read under a separate new span built
					// with false.
					companyRelationshipLabel.LoadSpan.Label.Load = true;

					CompanyRelationshipLabelLoadSpan loadSpan = new CompanyRelationshipLabelLoadSpan(false);
					duplicateEntity = dao.GetDuplicateEntity(companyRelationshipLabel, loadSpan);
				}

				if( duplicateEntity != null )
				{
					// A match stops the save before any insert or update, and the conflicting text
					// is reported under the key Label.
					throw new DuplicateEntryException("Duplicate entry found.")
					{
						Parameters = 
						{
							{ "Label", companyRelationshipLabel.Label.ToString() }
						}
					};
				}

				// Insert/Update object
				if (companyRelationshipLabel.IsNew)
				{
					dao.Insert(companyRelationshipLabel);
				}
				else
				{
					dao.Update(companyRelationshipLabel);
				}
			}
			// Reached only when Insert or Update returned without throwing, so a failed write
			// leaves the span statuses unchanged.
			ServiceBase.UpdateDirtyLoadSpanStatuses(companyRelationshipLabel.LoadSpan);
		}
		#endregion

		#region Update Label Positions
		/// <summary>
		/// Updates relationship label positions for each label above or below the affected label.
		/// </summary>
		public static void UpdateLabelPositions(int currentPosition, int newPosition, CompanyRelationshipLabelCollection labels)
		{
			// update label positions to bring sort order list into consistency
			if (newPosition != currentPosition)
			{
				// When the positions differ, the collection's span is marked dirty. Example with
				// labels at 1 to 5, moving 2 to 4: the label at 2 becomes 4, and the labels at 3
				// and 4 drop to 2 and 3, giving 1, 4, 2, 3, 5. Moving 4 to 2 instead sets that
				// label to 2 and raises the labels at 2 and 3 to 3 and 4. Equal positions change
				// nothing, not even the dirty state.
				labels.LoadSpan.SetState(LoadSpanState.Dirty);

				foreach (CompanyRelationshipLabel label in labels)
				{
					if (label.Position == currentPosition)
					{
						// The continue keeps the moved label from being shifted again by the range
						// rules below. Every label that starts at currentPosition is moved, so two
						// labels sharing it would both land on newPosition.
						label.Position = newPosition;
						continue;
					}

					if (newPosition > currentPosition)
					{
						if (label.Position <= newPosition && label.Position > currentPosition)
							label.Position -= 1;
					}
					else
					{
						if (label.Position >= newPosition && label.Position < currentPosition)
							label.Position += 1;
					}
				}
			}	
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes the specified Fenvolia.cSupport.Entities.CompanyRelationshipLabel.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.CompanyRelationshipLabel companyRelationshipLabel)
		{
			ServiceBase.ValidateEntity(companyRelationshipLabel, "companyRelationshipLabel");

			try
			{
				// Clearing company references and deleting the label share one transaction, so a
				// failure part way through rolls back company saves already made.
				TransactionManager.BeginTransaction();

				CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
				CompanyCollection companies = CompanyCollectionService.GetCompaniesWithRelationshipLabel(companyRelationshipLabel, loadSpan);
				// Each company holding this label gets a new empty label and is saved before the
				// delete, so no company still refers to the label when it is removed.
				foreach (Company company in companies)
				{
					company.CompanyRelationshipLabel = new CompanyRelationshipLabel();
					CompanyService.Save(company);
				}

				using (CompanyRelationshipLabelProvider dao = new CompanyRelationshipLabelProvider())
				{
					dao.Delete(companyRelationshipLabel);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (FenvoliaConstraintException)
			{
				// A constraint failure rolls back only when this is the outer transaction, which
				// leaves an enclosing transaction to its own owner. The exception is rethrown
				// either way.
				if (TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction())
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
				throw;
			}
			catch (Exception exc)
			{
				// Any other failure rolls back whatever transaction is active, passing the
				// exception along, and then rethrows it with its stack intact.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(exc);
				}
				throw;
			}
		}
		#endregion
	}
}
