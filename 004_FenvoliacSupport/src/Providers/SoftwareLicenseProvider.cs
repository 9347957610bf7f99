/*
 * Deletes a software license row by its identifier, using the shared DataAccessService parameter
 * list and clearing it afterwards.
 */
#region

using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

#endregion

namespace Fenvolia.cSupport.Providers
{
	internal class SoftwareLicenseProvider : SoftwareLicenseProviderBase
	{
		#region Access Methods

		internal void Delete(SoftwareLicense softwareLicense)
		{
			ValidateEntity(softwareLicense, "softwareLicense");
			
			const string QUERY =
				"DELETE FROM SOFTWARE_LICENSES WHERE ID = @identifier";

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, softwareLicense.Identifier);
				DataAccessService.Execute(CommandType.Text, QUERY.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

		}

		#endregion

		#region Private Classes

		/// <summary>
		/// Exposes the base column definitions under this name, which SoftwareTitleProviderBase
		/// uses to resolve License. property names.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			#region Constructor

			public DataDefinitions() {}

			#endregion
		}

		#endregion

	}
}
