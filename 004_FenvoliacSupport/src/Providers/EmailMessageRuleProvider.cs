namespace Fenvolia.cSupport.Providers
{
    using System.Data;
    using Fenvolia.cSupport.Entities;

    /// <summary>
    /// This class represents a provider for the related database tables.
    /// </summary>
    internal class EmailMessageRuleProvider : Fenvolia.cSupport.Providers.Generated.EmailMessageRuleProviderBase
    {
        internal void Delete(EmailMessageRule emailMessageRule)
        {
            ValidateEntity(emailMessageRule, "emailMessageRule");

            // The identifier is passed as the @identifier parameter, so its value is never spliced
            // into the SQL text.
            const string cmdText = "DELETE FROM RULES WHERE ID = @identifier";

            try
            {
                DataAccessService.AddParameter("@identifier",
                    DataDefinitions.IdentifierColumn, emailMessageRule.Identifier);
                DataAccessService.Execute(CommandType.Text, cmdText);
            }
            finally
            {
                // Runs even when Execute throws, so the @identifier parameter never stays on
                // DataAccessService to be sent with the next command.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Represents the data definition for this provider.
        /// </summary>
        internal class DataDefinitions : Generated.EmailMessageRuleProviderBase.DataDefinitionsBase
        {
        }
    }
}
