namespace Fenvolia.cSupport.Providers {
	using System;
	using System.Data;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Providers.Generated;

	// Object/Table Interaction Layer
	/// <summary>
	/// The PurchasingConfiguration provider. 
	/// </summary>
	// Note: this class should remain as 'internal'.
	//		 Data provider Services are should not be exposed to clients.
	internal class PurchasingConfigurationProvider : PurchasingConfigurationProviderBase {

		#region Public Methods
        #region Delete

        /// <summary>
        /// This method deletes a PurchasingConfiguration.
        /// </summary>
        /// <param name="purchasingConfiguration">The PurchasingConfiguration.</param>
        internal void Delete(PurchasingConfiguration purchasingConfiguration)
        {
            // Validate the required entity parameter.
            ValidateEntity(purchasingConfiguration, "purchasingConfiguration");

            // Create the SQL command string.
            const string sqlStatement = "DELETE FROM CONFIG_PURCHASING WHERE ID = @identifier";

            // Parameters are held on DataAccessService rather than per call. The finally block
            // clears them even if Execute throws, so a stale @identifier never carries into the
            // next command.
            try
            {
                // Add all the parameters needed to delete the purchasing configuration.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchasingConfiguration.Identifier);

                // Execute the delete command.
                DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
            }
            finally
            {
                // Clear all local parameters.
                DataAccessService.ClearParameters();
            }
        }

        #endregion
        #endregion

        #region Data Definitions
        /// <summary>
        /// This is internal rather than private because the collection provider's DataDefinitions
        /// derives from it.
        /// </summary>
        internal class DataDefinitions : DataDefinitionsBase {
		}
		#endregion
	}
}
