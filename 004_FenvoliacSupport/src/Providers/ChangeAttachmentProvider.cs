/*
 * Deletes one change attachment row by its identifier, using a parameterised SQL command on the
 * shared DataAccessService.
 */
using System.Data;


using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeAttachmentProvider : Fenvolia.cSupport.Providers.Generated.ChangeAttachmentProviderBase
	{
		#region Delete(changeAttachment)
		internal void Delete(ChangeAttachment changeAttachment)
		{
			ValidateEntity(changeAttachment, "changeAttachment");

			string sqlCommand = @"DELETE FROM CHANGE_ATTACHMENTS WHERE ID = @identifier";
			
			try
			{
				DataAccessService.AddParameter(
					"@identifier",
					DataDefinitions.IdentifierColumn,
					changeAttachment.Identifier );
				DataAccessService.Execute(CommandType.Text, sqlCommand.ToString());
			}
			finally
			{
				// Clearing in finally keeps @identifier from leaking into the next command when
				// Execute throws.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		/// <summary>
		/// Exposes the generated column definitions; the collection provider's nested
		/// DataDefinitions derives from this class.
		/// </summary>
		internal class DataDefinitions : Fenvolia.cSupport.Providers.Generated.ChangeAttachmentProviderBase.DataDefinitionsBase
		{
			#region Constructors
			public DataDefinitions() {}
			#endregion
		}
	}
}
