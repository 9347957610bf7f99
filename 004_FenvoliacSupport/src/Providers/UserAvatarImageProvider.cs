/*
 * Deletes one USER_AVATAR_IMAGES row by its ID, binding the identifier through DataAccessService
 * and clearing it in finally even when the delete fails.
 */
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
  internal class UserAvatarImageProvider : UserAvatarImageProviderBase
  {
    internal void Delete(UserAvatarImage userAvatarImage)
    {
      this.ValidateEntity(userAvatarImage, "userAvatarImage");

      // This delete is not retried on a deadlock, unlike the insert and update in the base class.
      string sql = "DELETE FROM USER_AVATAR_IMAGES WHERE ID = @identifier";

      try
      {
        this.DataAccessService.AddParameter("@identifier", UserAvatarImageProviderBase.DataDefinitionsBase.IdentifierColumn, userAvatarImage.Identifier);

        this.DataAccessService.Execute(CommandType.Text, sql.ToString());
      }
      finally
      {
        this.DataAccessService.ClearParameters();
      }
    }

    internal class DataDefinitions : UserAvatarImageProviderBase.DataDefinitionsBase
    {
    }
  }
}
