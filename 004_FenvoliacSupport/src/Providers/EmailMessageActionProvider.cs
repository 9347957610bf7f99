using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This class is the Provider class for the EmailMessageAction entity.  You use this class when 
	/// you need to update, create, and delete EmailMessageActionEntities.
	/// </summary>
	internal class EmailMessageActionProvider : Generated.EmailMessageActionProviderBase
	{
		#region Public Methods

		/// <summary>
		/// This method deletes record from EmailMessageAction table.
		/// </summary>
		/// <param name="emailMessageAction">
		/// Original EmailMessageAction Entity.
		/// </param>
		internal void Delete(EmailMessageAction emailMessageAction)
		{
			this.ValidateEntity(emailMessageAction, "emailMessageAction");

			string sqlStatement = "DELETE FROM RULE_ACTIONS WHERE ID = @identifier";

			try
			{
				// The name must match the @identifier placeholder in the statement. The value is
				// bound, not concatenated.
				this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, emailMessageAction.Identifier);
				this.DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			finally
			{
				// Cleared in finally so the parameter does not carry into the next command on the
				// shared service, even when Execute throws.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Private Classes

		/// <summary>
		/// This class is the data definitions class for the EmailMessageAction entity.
		/// </summary>
		internal class DataDefinitions : Generated.EmailMessageActionProviderBase.DataDefinitionsBase
		{}

		#endregion
	}
}
