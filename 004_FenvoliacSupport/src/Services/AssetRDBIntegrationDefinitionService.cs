/*
 * Reads, fills, saves and deletes integration definition records through
 * AssetRDBIntegrationDefinitionProvider, opening a new provider in a using block for each call.
 * Get loads the record under the caller's load span, then has CustomerService and AssetTypeService
 * fill the referenced owner and asset type. Save checks Label and refuses a label already held by
 * another record. It then writes by Insert or Update and resets dirty states through
 * UpdateDirtyLoadSpanStatuses.
 */
using System;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class AssetRDBIntegrationDefinitionService : ServiceBase
	{
	// Constructors

		private AssetRDBIntegrationDefinitionService()
		{
		
		}

	// Public methods

		public static AssetRDBIntegrationDefinition Get(int identifier, AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			AssetRDBIntegrationDefinition assetRDBIntegrationDefinition = null;
			using(AssetRDBIntegrationDefinitionProvider provider = new AssetRDBIntegrationDefinitionProvider())
			{
				assetRDBIntegrationDefinition = provider.Get(identifier, loadSpan);
			}

			// A reference is filled only when three tests pass: it was loaded, it points at a
			// stored record rather than a new one, and its span asks for properties. If any test
			// fails, the reference is left as the provider returned it.
			if(assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.State == LoadSpanState.Loaded)
			{
				if(assetRDBIntegrationDefinition.DefaultOwner.IsNew == false)
				{
					if(assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.LoadProperties)
					{
						CustomerService.Fill(assetRDBIntegrationDefinition.DefaultOwner);
					}
				}
			}

			if(assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.State == LoadSpanState.Loaded)
			{
				if(assetRDBIntegrationDefinition.DefaultAssetType.IsNew == false)
				{
					if(assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.LoadProperties)
					{
						AssetTypeService.Fill(assetRDBIntegrationDefinition.DefaultAssetType);
					}
				}
			}

			return assetRDBIntegrationDefinition;
		}

		internal static void Fill(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");

			// The provider is opened only when the entity's own span sets LoadProperties, so a
			// call with that flag off opens no provider at all.
			if(assetRDBIntegrationDefinition.LoadSpan.LoadProperties == true)
			{
				using(AssetRDBIntegrationDefinitionProvider provider = new AssetRDBIntegrationDefinitionProvider())
				{
					provider.Fill(assetRDBIntegrationDefinition);
				}
			}
		}

		public static void Save(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition", false);

			// An unchanged entity returns here, before validation, before any provider is created
			// and before UpdateDirtyLoadSpanStatuses.
			if(assetRDBIntegrationDefinition.LoadSpan.IsDirty == false)
			{
				return;
			}

			bool isDuplicateCheck = assetRDBIntegrationDefinition.IsNew;
			AssetRDBIntegrationDefinition duplicateAssetRDBIntegrationDefinition = null;
			// A new definition must have Label in the Dirty state, so one whose Label was never
			// set fails here before the null and empty tests.
			if((assetRDBIntegrationDefinition.IsNew == true) && (assetRDBIntegrationDefinition.LoadSpan.Label.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "assetRDBIntegrationDefinition.Label");
			}
			if(assetRDBIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				// Example: a Label set to null throws ArgumentNullException and one set to ""
				// throws ArgumentOutOfRangeException. A Label of " " passes, because only exact
				// emptiness is tested.
				if(assetRDBIntegrationDefinition.Label == null)
				{
					throw new ArgumentNullException("assetRDBIntegrationDefinition.Label", "The parameter cannot be null.");
				}
				else if(assetRDBIntegrationDefinition.Label == string.Empty)
				{
					throw new ArgumentOutOfRangeException("assetRDBIntegrationDefinition.Label", assetRDBIntegrationDefinition.Label, "The value is not valid.");
				}
			}

			// Together with the IsNew start value, this means an existing record is checked again
			// for duplicates only when its Label changed.
			if(assetRDBIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				isDuplicateCheck = true;
			}

			using(AssetRDBIntegrationDefinitionProvider assetRDBIntegrationDefinitionProvider = new AssetRDBIntegrationDefinitionProvider())
			{
				if(isDuplicateCheck == true)
				{
					assetRDBIntegrationDefinition.LoadSpan.Label.Load = true;
					AssetRDBIntegrationDefinitionLoadSpan duplicateAssetRDBIntegrationDefinitionLoadSpan = new AssetRDBIntegrationDefinitionLoadSpan(false);
					duplicateAssetRDBIntegrationDefinition = assetRDBIntegrationDefinitionProvider.GetDuplicateEntity(assetRDBIntegrationDefinition, duplicateAssetRDBIntegrationDefinitionLoadSpan);
				}
				// Any record returned counts as a duplicate; the exception carries the label under
				// the "Label" key and nothing is written.
				if(duplicateAssetRDBIntegrationDefinition != null)
				{
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
					exception.Parameters.Add("Label", assetRDBIntegrationDefinition.Label.ToString());
					throw exception;
				}

				if(assetRDBIntegrationDefinition.IsNew == true)
				{
					assetRDBIntegrationDefinitionProvider.Insert(assetRDBIntegrationDefinition);
				}
				else
				{
					assetRDBIntegrationDefinitionProvider.Update(assetRDBIntegrationDefinition);
				}
			}

			// If Insert or Update throws, this line is skipped and the span stays dirty, so a
			// retried Save passes the IsDirty test again.
			UpdateDirtyLoadSpanStatuses(assetRDBIntegrationDefinition.LoadSpan);
		}

		public static void Delete(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");

			using(AssetRDBIntegrationDefinitionProvider provider = new AssetRDBIntegrationDefinitionProvider())
			{
				provider.Delete(assetRDBIntegrationDefinition);
			}
		}
	}
}
