using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>BL For Entity</summary>
	internal class ProductProvider : Fenvolia.cSupport.Providers.Generated.ProductProviderBase
	{		
		#region Delete
		internal void Delete( Product product)
		{
			// Validation runs before any parameter is added, so a rejected product leaves no state
			// behind.
			ValidateEntity( product, "product");

			String query = @"DELETE FROM PRODUCTS WHERE ID = @identifier";

			try
			{
				// The identifier goes in as a parameter rather than into the SQL text.
				DataAccessService.AddParameter( "@identifier", DataDefinitions.IdentifierColumn, product.Identifier);
				DataAccessService.Execute( CommandType.Text, query.ToString());
			}
			finally
			{
				// Runs even if Execute throws, so this parameter never reaches a later command on
				// the shared DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		#endregion Delete

		/// <summary>Extend DataDefinitions</summary>
		internal new class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ProductProviderBase.DataDefinitionsBase
		{
			/// <summary>
			/// The PRODUCTS table and its AVAILABLE_TO_EUD flag under the spellings that the vendor
			/// queries of the customer, representative and product collection providers use.
			/// </summary>
			public const string PRODUCTS_TABLE = Table;
			public const string AVAILABLE_TO_EUD_COLUMN = AvailableToEUD;
			public static readonly ColumnInfo AvailableToEudColumn = AvailableToEUDColumn;
		}
	}
}
