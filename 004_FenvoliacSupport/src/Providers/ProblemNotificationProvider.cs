using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
    #region ProblemNotificationProvider class
    /// <summary>
    /// A virtual provider that retrieves <see cref="ProblemNotification"/> entities from multiple data sources and 
    /// from physical storage (e.g. database, webservices). 
    /// Use this object to retrieve and save instances of the <see cref="ProblemNotification"/> entity.
    /// </summary>
    internal class ProblemNotificationProvider : Fenvolia.cSupport.Providers.Generated.ProblemNotificationProviderBase
    {
        /// <summary>
        /// Deletes the <see cref="ProblemNotification"/> instance that corresponds with
        /// <see cref="ProblemNotification.Identifier"/> <paramref name="problemNotification"/>.
        /// </summary>
        /// <param name="problemNotification">
        /// The instance of <see cref="ProblemNotification"/> that should be deleted.
        /// </param>
        internal void Delete(ProblemNotification problemNotification)
        {
            // Validation runs before the try, so a rejected entity never leaves a parameter on
            // DataAccessService.
            this.ValidateEntity(problemNotification, "problemNotification");

            string command = "DELETE FROM PROBLEM_NOTIFY_QUEUE WHERE ID = @identifier";

            try
            {
                // The identifier is bound as a typed parameter rather than written into the
                // command text.
                this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemNotification.Identifier);
                this.DataAccessService.Execute(CommandType.Text, command.ToString());
            }
            finally
            {
                // Clearing in finally keeps @identifier from staying on DataAccessService for a
                // later command, even when Execute throws.
                this.DataAccessService.ClearParameters();
            }
        }
        #region DataDefinitions class
        ///<summary>
        /// Contains define-once data access information.
        ///</summary>
        internal class DataDefinitions : Generated.ProblemNotificationProviderBase.DataDefinitionsBase
        {
        }
        #endregion

    }
    #endregion
}
