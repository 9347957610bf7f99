using System;
using System.Data;

using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider class for the <see cref="Fenvolia.cSupport.Entities.ChangeCustomNumberConfig"/>
	/// </summary>
	internal class ChangeCustomNumberConfigProvider : Generated.ChangeCustomNumberConfigProviderBase
	{
		internal class DataDefinitions : Generated.ChangeCustomNumberConfigProviderBase.DataDefinitionsBase { };

		#region Get Methods

		/// <summary>
		/// Deletes the specified change custom number config.
		/// </summary>
		/// <param name="changeCustomNumberConfig">The change custom number config.</param>
		internal
			void Delete(
			Fenvolia.cSupport.Entities.ChangeCustomNumberConfig changeCustomNumberConfig)
		{
			ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");

			string simpleSql = "DELETE FROM CONFIG_CHANGE_CUSTOM_NUMBER WHERE ID = @identifier";

			// Parameters accumulate on the shared DataAccessService, so they are cleared in
			// finally even if Execute throws; otherwise they would attach to the next command.
			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeCustomNumberConfig.Identifier);
				this.DataAccessService.Execute(CommandType.Text, simpleSql.ToString());
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Gets the change custom number.
		/// </summary>
		/// <returns></returns>
		internal string
			GetChangeCustomNumber()
		{
			// set the default resultset index.
			const int resultsetIndex = 0;
			string nextCustomNumber = string.Empty;

			try
			{
				// The procedure returns the next number through this output parameter, declared as
				// 15 characters.
				this.DataAccessService.AddParameter("@customNumber", ParameterDirection.Output, ParameterType.String, 15, string.Empty);
				// The source type selects the change-request numbering.
				this.DataAccessService.AddParameter("@intSourceType", ParameterDirection.Input, ParameterType.Int32, 4, cSupport.Enums.CustomNumberConfigSourceType.ChangeRequest);
				this.DataAccessService.Execute(CommandType.StoredProcedure, "GET_NEXT_CUSTOM_NUMBER", resultsetIndex);
				// Output values are only available once the procedure has executed.
				this.DataAccessService.GetParameterValue("@customNumber", out nextCustomNumber);

				return nextCustomNumber;
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

	}	//End of class
}		//End of namespace
