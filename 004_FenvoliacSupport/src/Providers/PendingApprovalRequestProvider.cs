/*
 * Deletes one pending approval request row, matched by its identifier, through the provider's
 * DataAccessService. The identifier is bound as a parameter, the text command runs, and the
 * parameter list is cleared afterwards so it does not carry over to the next command.
 */
using System.Data;
using System.Data.SqlTypes;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides data access for pending approval requests.
	/// </summary>
	internal class PendingApprovalRequestProvider : PendingApprovalRequestProviderBase
	{
		#region Protected Properties
		#endregion

		#region Constructors
		#endregion


		#region Public Methods
		/// <summary>
		/// Deletes a pending approval request from the database.
		/// </summary>
		/// <param name="pendingApprovalRequest">The pending approval request to delete.</param>
		internal void Delete(PendingApprovalRequest pendingApprovalRequest)
			{
				ValidateEntity(pendingApprovalRequest, "pendingApprovalRequest");

	
					string filterText = @"DELETE FROM PENDING_APPROVAL_REQUESTS WHERE ID = @identifier";
	
						
					try
					{
						// The identifier goes in as a parameter typed by IdentifierColumn and is
						// not spliced into the SQL text.
						DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, pendingApprovalRequest.Identifier);
						DataAccessService.Execute(CommandType.Text, filterText.ToString());
					}
					finally
					{
						// This runs even when Execute throws, so @identifier never stays bound for
						// a later command.
						DataAccessService.ClearParameters();
					}
									}
		#endregion

		#region Protected Methods
		#endregion

		#region Private Methods
		#endregion
		#region Nested Types
		/// <summary>
		/// This is internal so that other providers, such as the collection provider's nested
		/// DataDefinitions, can derive from it.
		/// </summary>
		internal class DataDefinitions: Generated.PendingApprovalRequestProviderBase.DataDefinitionsBase
			{
			}
		#endregion
	}
}
