/*
 * Returns UserAvatarImage collections through the base LoadCollection, either for every row or
 * shaped by a caller's EntityQuery.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers
{
  internal class UserAvatarImageCollectionProvider : UserAvatarImageProviderBase
  {
    internal UserAvatarImageCollection Get(UserAvatarImageLoadSpan loadSpan)
    {
      this.ValidateLoadSpan(loadSpan, "loadSpan");

      // A null query adds no join or where clause, so every row is loaded, with the base's timeout
      // of 30.
      return base.LoadCollection(loadSpan, null);
    }

    internal UserAvatarImageCollection Get(EntityQuery query, UserAvatarImageLoadSpan loadSpan)
    {
      // Unlike the overload above, this one requires an explicit query.
      if (query == null)
      {
        throw new ArgumentNullException("query");
      }

      this.ValidateLoadSpan(loadSpan, "loadSpan");

      return base.LoadCollection(loadSpan, query);
    }

    private class DataDefinitions : UserAvatarImageProvider.DataDefinitions
    {
    }
  }
}
