using System.Text;
using System.Data;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider for managing AssetProfile entities.
	/// </summary>
	internal class AssetProfileProvider : Generated.AssetProfileProviderBase
	{
		#region Internal Methods

		/// <summary>
		/// Deletes the supplied <see cref="Entities.AssetProfile"/> instance from the underlying data source.
		/// </summary>
		/// <param name="assetProfile">
		/// The <see cref="Entities.AssetProfile"/> instance to delete from the underlying data source.
		/// </param>
		internal void Delete(Entities.AssetProfile assetProfile)
		{
			ValidateEntity(assetProfile, "assetProfile");

			// The statement is 49 characters, so a capacity of 56 holds it without growing.
			StringBuilder sbSql = new StringBuilder(56);

			sbSql.Append("DELETE FROM ASSET_PROFILES WHERE ID = @identifier");
			try
			{
				// The identifier is bound as a parameter rather than concatenated into the SQL
				// text.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, assetProfile.Identifier);
				DataAccessService.Execute(CommandType.Text, sbSql.ToString());
			}
			finally
			{
				// Parameters live on the shared service, so clearing them even when Execute throws
				// keeps them out of the next command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Nested Types

		internal class DataDefinitions : AssetProfileProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	}
}
