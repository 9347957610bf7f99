using System;
using System.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// PurchaseCustomNumberConfigProvider provides access to the 
	/// persistence of individual entities of 
	/// type 
	/// <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNumberConfig"/>.
	/// </summary>
	/// <remarks>
	/// When customization implements extension methods, you will need to
	/// use the more specialized methods in order to
	/// access those methods.
	/// </remarks>
	internal class PurchaseCustomNumberConfigProvider : PurchaseCustomNumberConfigProviderBase
	{		
		#region DeleteMethod
		/// <summary>
		/// Deletes a record from the underlying datastore, referenced by the 
		/// <paramref name="purchaseCustomNumberConfig"/>.
		/// </summary>
		/// <param name="purchaseCustomNumberConfig">
		/// The instance of <see cref="Fenvolia.cSupport.Entities.PurchaseCustomNumberConfig"/> to delete.
		/// </param>
		internal void Delete(PurchaseCustomNumberConfig purchaseCustomNumberConfig)
		{		
			ValidateEntity(purchaseCustomNumberConfig, "purchaseCustomNumberConfig");
            
 			// The identifier is bound as a parameter rather than concatenated into the SQL text.
 			string sql = "DELETE FROM CONFIG_PURCHASE_CUSTOM_NUMBER WHERE ID = @identifier";
			
			try
			{	
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchaseCustomNumberConfig.Identifier);
				
				// Execute SQL with no expected results
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{				
				// Parameters build up on the shared data access service. Clearing them even when
				// Execute throws keeps them out of the next command.
				DataAccessService.ClearParameters();
			}		
		}	
		#endregion			
		
		/// <summary>
		/// Gets the next purchase custom number.
		/// </summary>
		/// <returns>Returns the next purchase custom number.</returns>
		internal string GetPurchaseCustomNumber()
		{
			// Zero disables the command timeout, so the call waits for the procedure however long
			// it takes.
			const int commandTimeout = 0; // Infinite

			string customNumber = string.Empty;

			try
			{
				// The output parameter is sized at 15 characters, which caps the length of the
				// number that can come back.
				DataAccessService.AddParameter("@customNumber", ParameterDirection.Output, ParameterType.VarChar, 15, string.Empty);
				// The source type tells the shared procedure to issue from the purchase numbering
				// sequence.
				DataAccessService.AddParameter("@intSourceType", ParameterDirection.Input, ParameterType.Int32, 4, CustomNumberConfigSourceType.Purchase);

				DataAccessService.Execute(CommandType.StoredProcedure, "GET_NEXT_CUSTOM_NUMBER", commandTimeout);

				// Output values can only be read after Execute has finished.
				DataAccessService.GetParameterValue("@customNumber", out customNumber);

				return customNumber;
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#region Load Definitions
		#region DataDefinitions
		/// <summary>
		/// The DataDefinitions class extends
		/// <see cref="PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase"/>.
		/// </summary>
		internal class DataDefinitions : PurchaseCustomNumberConfigProviderBase.DataDefinitionsBase
		{
		}
		#endregion
		#endregion		
	}
}
