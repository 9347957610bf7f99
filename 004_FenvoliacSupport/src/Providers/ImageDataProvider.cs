using System.Data;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using GE = Fenvolia.cSupport.Entities;
using GEG = Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers
{
    /// <summary>
    /// This is the class you will be interacting with for all
    /// Data based operations.
    /// </summary>
    /// <remarks>
    /// See <see cref="ImageDataCollectionProvider"/> for methods concerning Collections.
    /// </remarks>
    internal class ImageDataProvider : Generated.ImageDataProviderBase
    {
        #region Provider Methods

        /// <summary>
        /// Deletes a record from the imageData table by its
        /// primary key.
        /// </summary>
        /// <param name="imageData">The ImageData instance to use for the Data operation.</param>
        internal void Delete(GE.ImageData imageData)
        {
            ValidateEntity(imageData, "imageData");
            // Removes the row by primary key alone. No pending-deletion flag is consulted.
            string sql = "DELETE FROM IMAGE_DATA WHERE ID = @identifier";
            try
            {
                // Unlike the Impact operations, this statement is not retried after a deadlock.
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, imageData.Identifier);
                DataAccessService.Execute(CommandType.Text, sql.ToString());
            }
            finally
            {
                // Cleared in finally, even when Execute throws, so the next command does not
                // inherit @identifier.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Class Construction

        #endregion

        internal class DataDefinitions : Generated.ImageDataProviderBase.DataDefinitionsBase {}
    }
}
