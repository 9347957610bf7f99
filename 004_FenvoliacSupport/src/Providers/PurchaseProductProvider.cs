using System.Data;
using System.Data.SqlTypes;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides a set of methods for performing operations on PurchaseProduct entities.
	/// </summary>
	internal class PurchaseProductProvider : PurchaseProductProviderBase
	{
		#region Delete Methods

		/// <summary>
		/// Deletes the specified PurchaseProduct from the data source.
		/// </summary>
		/// <param name="purchaseProduct">A PurchaseProduct.</param>
		internal void Delete(PurchaseProduct purchaseProduct)
		{
			// Validation runs before any parameter is added, so a rejected entity leaves the
			// parameter list untouched.
			this.ValidateEntity(purchaseProduct, "purchaseProduct");

			string sql = "DELETE FROM PURCHASE_PRODUCTS WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", PurchaseProductProviderBase.DataDefinitionsBase.IdentifierColumn, purchaseProduct.Identifier);

				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			finally
			{
				// Cleared even when Execute throws, so @identifier is not carried into the next
				// command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region DataDefinitions

		internal class DataDefinitions : PurchaseProductProviderBase.DataDefinitionsBase
		{
		}
		#endregion
	}
}
