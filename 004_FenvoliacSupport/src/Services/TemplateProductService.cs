//-----------------------------------------------------------------
// GENERATED SERVICE CLASS
//-----------------------------------------------------------------
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services methods for the TemplateProduct entity.
	/// </summary>
	public class TemplateProductService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the TemplateProductService class.
		/// </summary>
		private TemplateProductService()
		{
		}

		#endregion

		#region Service Methods

		/// <summary>
		/// Retrieves a TemplateProduct entity.
		/// </summary>
		/// <param name="identifier">The id to filter on.</param>
		/// <param name="loadSpan">Load span for the TemplateProduct entity.</param>
		/// <returns>Returns a TemplateProduct matching the specified identifier.</returns>
		public static TemplateProduct Get( int identifier, TemplateProductLoadSpan loadSpan ) 
		{
			// Identifier and load span are checked before a provider is opened, so bad input never
			// reaches the database.
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			TemplateProduct templateProduct = null;

			using( TemplateProductProvider provider = new TemplateProductProvider() )
			{
				templateProduct = provider.Get( identifier, loadSpan );
			}

			#region Associated TemplateProduct Load Span Logic

			// The template is filled only when the span loaded it, it is a stored record, and its
			// properties were requested. An unsaved template has no row to read.
			if( templateProduct.LoadSpan.Template.State == LoadSpanState.Loaded &&
				!templateProduct.Template.IsNew &&
				templateProduct.LoadSpan.Template.LoadProperties )
			{
				PurchaseTemplateService.Fill( templateProduct.Template );
			}

			#endregion

			#region Associated VendorProduct Load Span Logic

			if( templateProduct.LoadSpan.VendorProduct.State == LoadSpanState.Loaded &&
				!templateProduct.VendorProduct.IsNew &&
				templateProduct.LoadSpan.VendorProduct.LoadProperties )
			{
				VendorProductService.Fill( templateProduct.VendorProduct );
			}

			#endregion

			return templateProduct;
		}

		/// <summary>
		/// Populates associations of the TemplateProduct entity with data.
		/// </summary>
		/// <param name="templateProduct">Entity to be populated.</param>
		internal static void Fill( TemplateProduct templateProduct )
		{
			ValidateEntity( templateProduct, "templateProduct" );

			// Without LoadProperties the entity is returned as it stands and no provider is
			// opened.
			if( templateProduct.LoadSpan.LoadProperties )
			{
				using( TemplateProductProvider provider = new TemplateProductProvider() )
				{
					provider.Fill( templateProduct );
				}
			}
		}

		/// <summary>
		/// Saves the entity.
		/// </summary>
		/// <param name="templateProduct">Entity instance for which to save.</param>
		public static void Save( TemplateProduct templateProduct )
		{
			ValidateEntity( templateProduct, "templateProduct", false );

			// An entity with no dirty fields returns here without touching the database.
			if( !templateProduct.LoadSpan.IsDirty )
				return;

			using( TemplateProductProvider provider = new TemplateProductProvider() )
			{
				// IsNew alone chooses between insert and update.
				if( templateProduct.IsNew )
					provider.Insert( templateProduct );
				else
					provider.Update( templateProduct );
			}

			// Reached only when the write did not throw, so the span statuses change only after a
			// successful save.
			UpdateDirtyLoadSpanStatuses( templateProduct.LoadSpan );
		}

		/// <summary>
		/// Deletes the entity.
		/// </summary>
		/// <param name="templateProduct">Entity instance to delete.</param>
		public static void Delete( TemplateProduct templateProduct )
		{
			ValidateEntity( templateProduct, "templateProduct" );

			using( TemplateProductProvider provider = new TemplateProductProvider() )
			{
				provider.Delete( templateProduct );
			}
		}

		#endregion
	}
}
