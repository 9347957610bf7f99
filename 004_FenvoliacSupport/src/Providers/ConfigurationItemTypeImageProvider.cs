/*
 * Deletes one image row from CONFIGURATION_ITEM_TYPE_IMAGES by its identifier through the
 * inherited data access service, clearing the bound parameter afterward.
 */
namespace Fenvolia.cSupport.Providers {
	#region Using Directives
	using System.Data;

	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Providers.Generated;
	#endregion
	/// <summary>
	/// ConfigurationItemTypeImage Provider
	/// </summary>
	internal class ConfigurationItemTypeImageProvider : ConfigurationItemTypeImageProviderBase {
		/// <summary>
		/// Delete a single row in CONFIGURATION_ITEM_TYPE_IMAGES.
		/// </summary>
		internal void Delete(ConfigurationItemTypeImage configurationItemTypeImage) {
			ValidateEntity(configurationItemTypeImage, "configurationItemTypeImage");

			string delete = "DELETE FROM CONFIGURATION_ITEM_TYPE_IMAGES WHERE ID = @identifier";

			try {
				// The identifier is bound as a parameter typed by IdentifierColumn, not
				// concatenated into the SQL text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, configurationItemTypeImage.Identifier);
				DataAccessService.Execute(CommandType.Text, delete.ToString());
			} finally {
				// Clearing in finally keeps @identifier from carrying into a later command, even
				// when Execute throws.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Implements ConfigurationItemTypeImageProviderBase data definitions
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase {
		}
	}
}
