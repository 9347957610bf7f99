using Fenvolia.Data.Access;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Adds deletion of a single software title to the base provider.
	/// </summary>
	internal class SoftwareTitleProvider : SoftwareTitleProviderBase
	{
		#region Public Methods

		/// <summary>
		/// Deletes a <see cref="SoftwareTitle"/> entity.
		/// </summary>
		/// <param name="softwareTitle">The <see cref="SoftwareTitle"/> entity to delete from the data source.</param>
		internal void Delete(SoftwareTitle softwareTitle)
		{
			ValidateEntity(softwareTitle, "softwareTitle");

			string sql = "DELETE FROM SOFTWARE_TITLES WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, softwareTitle.Identifier);

				// There is no deadlock retry here, so any SqlException, including 1205, goes
				// straight to the caller.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Cleared in all cases so @identifier is not left behind for the next command.
				DataAccessService.ClearParameters();
			}
		}

        #endregion Public Methods

		#region Nested Types

		/// <summary>
		/// Contains information about the <see cref="SoftwareTitle"/> entity's data layer.
		/// </summary>
		internal new class DataDefinitions : DataDefinitionsBase
		{
		}
		#endregion Nested Types
	}
}
