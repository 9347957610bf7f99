using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// Provide all of the functionality for performing data access tasks that involve <see cref="CostCenter"/>.
    /// </summary>
    /// <remarks>
    /// This is a class that's using a generated base class. You may create methods to perform
    /// custom functionality in this class, and they'll never be overrided by the generated code.
    /// Use this class fo all "GetMethods" (such as GetThis or GetThat)
    /// </remarks>
	internal class CostCenterProvider : CostCenterProviderBase
	{

        /// <summary>
        /// Deletes the cost center's row by identifier. ValidateEntity runs first, before any
        /// parameter is added or SQL is sent.
        /// </summary>
        internal void Delete(CostCenter costCenter)
        {
            ValidateEntity(costCenter, "costCenter");
            string sql = "DELETE FROM " + DataDefinitions.Table + " WHERE " + DataDefinitions.Identifier + " = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, costCenter.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // This runs in finally, so the @identifier parameter is removed even when Execute
                // throws and does not carry over to the next command on DataAccessService.
                DataAccessService.ClearParameters();
            }
        }

        internal class DataDefinitions : CostCenterProviderBase.DataDefinitionsBase
        {
        }
	}
}
