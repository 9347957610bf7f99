/*
 * Deletes one email server account row, matched by its identifier. The identifier is bound as a
 * parameter on the shared data access service, which is cleared again afterwards.
 */
using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using FenvoliaProviderBaseGenerated = Fenvolia.cSupport.Providers.Generated;
using FenvoliaProvider = Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers
{
    internal class EmailServerAccountProvider : FenvoliaProviderBaseGenerated.EmailServerAccountProviderBase
    {
        internal void Delete(EmailServerAccount emailServerAccount)
        {
            this.ValidateEntity(emailServerAccount, "emailServerAccount");

            // The identifier is bound as @identifier rather than concatenated into the command
            // text.
            string sqlCommandText = "DELETE FROM EMAIL_SERVER_ACCOUNTS WHERE ID = @identifier";

            try
            {
                this.DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, emailServerAccount.Identifier);
                this.DataAccessService.Execute(CommandType.Text, sqlCommandText.ToString());
            }
            finally
            {
                // Clearing in finally keeps @identifier from carrying over into the next command
                // on the same data access service, even when Execute throws.
                this.DataAccessService.ClearParameters();
            }
        }
        /// <summary>
        /// Inherits column definitions such as IdentifierColumn, which Delete uses to describe the
        /// bound parameter.
        /// </summary>
        internal class DataDefinitions : FenvoliaProviderBaseGenerated.EmailServerAccountProviderBase.DataDefinitionsBase
        {
            #region constructors

            public DataDefinitions()
            {
            }

            #endregion
        }
    }
}
