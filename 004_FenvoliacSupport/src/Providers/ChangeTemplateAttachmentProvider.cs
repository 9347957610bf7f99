/*
 * Deletes one change-template attachment row, matched by its Identifier, via a text command whose
 * parameter is staged on DataAccessService.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeTemplateAttachmentProvider
		: ChangeTemplateAttachmentProviderBase
	{
		#region Methods

		internal void Delete(ChangeTemplateAttachment changeTemplateAttachment)
		{
			ValidateEntity(changeTemplateAttachment, "changeTemplateAttachment");

			string sql = String.Concat(
				"DELETE FROM CHANGE_TEMPLATES_ATTACHMENTS",
				" WHERE ID = @identifier");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn,
					changeTemplateAttachment.Identifier);

				// The row is found only by ID; a missing row raises nothing in the shown code.
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			finally
			{
				// Clearing in finally stops @identifier carrying over to later commands.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region DataDefinitions

		internal new class DataDefinitions
			: ChangeTemplateAttachmentProviderBase.DataDefinitionsBase
		{
		}

		#endregion
	}
}
