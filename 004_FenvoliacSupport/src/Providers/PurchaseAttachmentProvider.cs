/*
 * Deletes one purchase attachment row by its identifier, using a parameterized text command run
 * through the shared DataAccessService.
 */
using System.Data;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using System.Data.Odbc;

namespace Fenvolia.cSupport.Providers
{
	// <summary>
	// Provides a Transact-SQL implementation of persistence services for PurchaseAttachment entities.
	// </summary>
	internal class PurchaseAttachmentProvider : PurchaseAttachmentProviderBase
	{
		internal void Delete(Fenvolia.cSupport.Entities.PurchaseAttachment purchaseAttachment)
		{
			ValidateEntity(purchaseAttachment, "purchaseAttachment");
		  // The identifier is bound through @identifier below rather than placed into the
		  // statement text.
		  string sql = "DELETE FROM PURCHASE_ATTACHMENTS WHERE ID = @identifier" ;

      try
      {
          DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, purchaseAttachment.Identifier);
          DataAccessService.Execute(CommandType.Text, sql.ToString());
      }
      finally
      {
          // Parameters are cleared even when Execute throws, so @identifier is not left on the
          // shared service for the next command.
          DataAccessService.ClearParameters();
      }
		}
		
		// <summary>
		// Represents the property to column mappings.
		// </summary>
		internal new class DataDefinitions : PurchaseAttachmentProviderBase.DataDefinitionsBase
		{
		}
	}
}
