/*
 * Reads, fills, saves and deletes PurchaseTemplate entities through a PurchaseTemplateProvider
 * opened per call in a using block. Get loads the template, then fills each referenced status,
 * cost center, job function, customer, representative and company through that type's own service.
 * It also loads the TemplateProducts collection through TemplateProductCollectionService, with the
 * template's LoadSpan deciding what is filled. Save validates Name by its span state, rejects a
 * duplicate Name, then inserts or updates, and only afterwards handles a dirty TemplateProducts
 * span before updating span statuses. Fill reloads the row and products when asked, and Delete
 * hands the entity straight to the provider.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents PurchaseTemplate service operations.
	/// </summary>
	public class PurchaseTemplateService : ServiceBase
	{
		#region Class Constructor

		/// <summary>
		/// The constructor is private, so the class is used only through its static methods.
		/// </summary>
		private PurchaseTemplateService() {}

		#endregion

		#region Methods
			
		/// <summary>
		/// Gets a PurchaseTemplate by its identifier.
		/// </summary>
		/// <param name="identifier">Identifier of the PurchaseTemplate to retrieve.</param>
		/// <param name="loadSpan">Load span for the PurchaseTemplate.</param>
		/// <returns><see cref="PurchaseTemplate"/> PurchaseTemplate with the specified identifier. If no PurchaseTemplate is found, value will be returned.</returns>
		public static PurchaseTemplate Get(Int32 identifier, PurchaseTemplateLoadSpan loadSpan)
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			PurchaseTemplate purchaseTemplate = null;

			using ( PurchaseTemplateProvider dataProvider = new PurchaseTemplateProvider() )
			{
				// The checks below read the LoadSpan carried by the returned entity, not the
				// loadSpan argument.
				purchaseTemplate = dataProvider.Get( identifier, loadSpan );
			}


			// A reference is filled only when its span state is Loaded, the referenced entity is
			// not new, and its span asks for LoadProperties. For example, a DefaultStatus that
			// came back Loaded but with LoadProperties false keeps only what the provider set.
			if(purchaseTemplate.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded && !purchaseTemplate.DefaultStatus.IsNew && purchaseTemplate.LoadSpan.DefaultStatus.LoadProperties)
			{
				PurchaseStatusService.Fill(purchaseTemplate.DefaultStatus);
			}
			if(purchaseTemplate.LoadSpan.CostCenter.State == LoadSpanState.Loaded && !purchaseTemplate.CostCenter.IsNew && purchaseTemplate.LoadSpan.CostCenter.LoadProperties)
			{
				CostCenterService.Fill(purchaseTemplate.CostCenter);
			}
			if(purchaseTemplate.LoadSpan.JobFunction.State == LoadSpanState.Loaded && !purchaseTemplate.JobFunction.IsNew && purchaseTemplate.LoadSpan.JobFunction.LoadProperties)
			{
				JobFunctionService.Fill(purchaseTemplate.JobFunction);
			}
			// The three customer references share CustomerService.Fill, the three representatives
			// share SupportRepresentativeService.Fill, and the three companies share
			// CompanyService.Fill, but each is checked against its own span.
			if(purchaseTemplate.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerRequestedBy.IsNew && purchaseTemplate.LoadSpan.CustomerRequestedBy.LoadProperties)
			{
				CustomerService.Fill(purchaseTemplate.CustomerRequestedBy);
			}
			if(purchaseTemplate.LoadSpan.CustomerRecipient.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerRecipient.IsNew && purchaseTemplate.LoadSpan.CustomerRecipient.LoadProperties)
			{
				CustomerService.Fill(purchaseTemplate.CustomerRecipient);
			}
			if(purchaseTemplate.LoadSpan.CustomerBillTo.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerBillTo.IsNew && purchaseTemplate.LoadSpan.CustomerBillTo.LoadProperties)
			{
				CustomerService.Fill(purchaseTemplate.CustomerBillTo);
			}
			if(purchaseTemplate.LoadSpan.RepRequestedBy.State == LoadSpanState.Loaded && !purchaseTemplate.RepRequestedBy.IsNew && purchaseTemplate.LoadSpan.RepRequestedBy.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseTemplate.RepRequestedBy);
			}
			if(purchaseTemplate.LoadSpan.RepRecipient.State == LoadSpanState.Loaded && !purchaseTemplate.RepRecipient.IsNew && purchaseTemplate.LoadSpan.RepRecipient.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseTemplate.RepRecipient);
			}
			if(purchaseTemplate.LoadSpan.RepBillTo.State == LoadSpanState.Loaded && !purchaseTemplate.RepBillTo.IsNew && purchaseTemplate.LoadSpan.RepBillTo.LoadProperties)
			{
				SupportRepresentativeService.Fill(purchaseTemplate.RepBillTo);
			}
			if(purchaseTemplate.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerRequestedByCompany.IsNew && purchaseTemplate.LoadSpan.CustomerRequestedByCompany.LoadProperties)
			{
				CompanyService.Fill(purchaseTemplate.CustomerRequestedByCompany);
			}
			if(purchaseTemplate.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerRecipientCompany.IsNew && purchaseTemplate.LoadSpan.CustomerRecipientCompany.LoadProperties)
			{
				CompanyService.Fill(purchaseTemplate.CustomerRecipientCompany);
			}
			if(purchaseTemplate.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Loaded && !purchaseTemplate.CustomerBillToCompany.IsNew && purchaseTemplate.LoadSpan.CustomerBillToCompany.LoadProperties)
			{
				CompanyService.Fill(purchaseTemplate.CustomerBillToCompany);
			}
			// Products load whenever their span's Load is set, unlike the references above, which
			// also need a Loaded state and LoadProperties.
			if( purchaseTemplate.LoadSpan.TemplateProducts.Load )
			{
				   // The entity is marked as loading while TemplateProducts is assigned and
				   // unmarked right after. The query is a new EntityQuery with an empty identifier
				   // list.
				   purchaseTemplate.SetLoadingStatus( true );
				   purchaseTemplate.TemplateProducts = TemplateProductCollectionService.GetForPurchaseTemplate( purchaseTemplate.LoadSpan.TemplateProducts, new EntityQuery(), purchaseTemplate, new List<Int32>() );
				   purchaseTemplate.SetLoadingStatus( false );
			}			
			
			return purchaseTemplate;
		}

		/// <summary>
		/// Fills a PurchaseTemplate.
		/// </summary>
		/// <param name="purchaseTemplate">The PurchaseTemplate to fill.</param>
		internal static void Fill( PurchaseTemplate purchaseTemplate )
		{
			ValidateEntity( purchaseTemplate, "purchaseTemplate" );

			// Without LoadProperties, neither the row nor the products are reloaded.
			if ( purchaseTemplate.LoadSpan.LoadProperties )
			{
				using ( PurchaseTemplateProvider dataProvider = new PurchaseTemplateProvider() )
				{
					dataProvider.Fill( purchaseTemplate );
				}

 				// A Dirty products span holds unsaved changes, so the collection is reloaded only
 				// when it is requested and not Dirty, since reloading would replace those pending
 				// edits.
 				if ( purchaseTemplate.LoadSpan.TemplateProducts.Load && purchaseTemplate.LoadSpan.TemplateProducts.State != LoadSpanState.Dirty )
 				{
 					purchaseTemplate.SetLoadingStatus( true );
 					purchaseTemplate.TemplateProducts = TemplateProductCollectionService.GetForPurchaseTemplate( purchaseTemplate.LoadSpan.TemplateProducts, new EntityQuery(), purchaseTemplate, new List<Int32>() );
 					purchaseTemplate.SetLoadingStatus( false );
 				}
			}
		}

		/// <summary>
		/// Saves and commits changes on an PurchaseTemplate.
		/// </summary>
		/// <param name="purchaseTemplate">The PurchaseTemplate to save and commit.</param>
		public static void Save( PurchaseTemplate purchaseTemplate )
		{
			ValidateEntity( purchaseTemplate, "purchaseTemplate", false );

			// A span with no dirty fields means nothing is validated, queried or written.
			if ( !purchaseTemplate.LoadSpan.IsDirty )
			{
				return;
			}			

			// The duplicate search runs for every new template and for an existing one whose Name
			// changed. An existing template with only other fields dirty skips it.
			Boolean checkForDuplicates = purchaseTemplate.IsNew;
			PurchaseTemplate duplicatePurchaseTemplate = null;
			
			// A new template must have Name assigned (Dirty) before anything else is checked.
			if ( purchaseTemplate.IsNew && purchaseTemplate.LoadSpan.Name.State != LoadSpanState.Dirty )
			{
				throw new ArgumentException( "The field is required and must be assigned a value.", "purchaseTemplate.Name" );
			}
			if ( purchaseTemplate.LoadSpan.Name.State == LoadSpanState.Dirty )
			{
				// A dirty Name must be a non-empty string. Null raises ArgumentNullException and
				// String.Empty raises ArgumentOutOfRangeException, both before any provider is
				// opened.
				if ( purchaseTemplate.Name == null )
				{
					throw new ArgumentNullException( "purchaseTemplate.Name", "The parameter cannot be null." );
				}
				if ( purchaseTemplate.Name == String.Empty )
				{
					throw new ArgumentOutOfRangeException( "purchaseTemplate.Name", purchaseTemplate.Name, "The value is not valid." );
				}
				checkForDuplicates	= true;					
			}
			

			using ( PurchaseTemplateProvider dataProvider = new PurchaseTemplateProvider() )
			{
				if ( checkForDuplicates )
				{
					// We need to send with it all existing data as dirty spans.
					purchaseTemplate.LoadSpan.Name.Load				= true;
					// Name is flagged for load on the template's span, while the returned match
					// uses a span built with false.
					PurchaseTemplateLoadSpan purchaseTemplateLoadSpan	= new PurchaseTemplateLoadSpan( false );
					
					duplicatePurchaseTemplate = dataProvider.GetDuplicateEntity( purchaseTemplate, purchaseTemplateLoadSpan );
				}

				// A match means another template already uses this Name, so the Name goes on the
				// exception's Parameters and nothing is written.
				if ( duplicatePurchaseTemplate != null )
				{
					DuplicateEntryException ex = new DuplicateEntryException( "Duplicate entry found." );
					ex.Parameters.Add( "Name",		purchaseTemplate.Name.ToString() );
					throw ex;
				}
				

				
				// IsNew alone picks Insert over Update.
				if( purchaseTemplate.IsNew )
				{
					dataProvider.Insert( purchaseTemplate );
				}
				else
				{
					dataProvider.Update( purchaseTemplate );
				}
			}


			// The products span is checked only after the template's own Insert or Update has
			// completed, and only a Dirty state calls SaveTemplateProducts.
			if ( purchaseTemplate.LoadSpan.TemplateProducts.State == LoadSpanState.Dirty )
			{
				SaveTemplateProducts( purchaseTemplate );
			}

			// Span statuses are updated only once every step above has returned without throwing.
			UpdateDirtyLoadSpanStatuses( purchaseTemplate.LoadSpan );
		}

		private static void SaveTemplateProducts( PurchaseTemplate purchaseTemplate )
		{
		}

		/// <summary>
		/// Deletes a PurchaseTemplate.
		/// </summary>
		/// <param name="purchaseTemplate">PurchaseTemplate to delete.</param>
		public static void Delete( PurchaseTemplate purchaseTemplate )
		{
			ValidateEntity( purchaseTemplate, "purchaseTemplate" );
			
			using ( PurchaseTemplateProvider dataProvider = new PurchaseTemplateProvider() )
			{
				// No exception is caught here, so any provider failure, constraint or otherwise,
				// reaches the caller.
				dataProvider.Delete( purchaseTemplate );
			}
		}


		#endregion
	}
}
