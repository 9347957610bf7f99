using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;
using ApiEntities = Fenvolia.cSupport.Api.Entities;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the UserAvatarImage object.
	/// </summary>
	public class UserAvatarImageCollection : EntityList<UserAvatarImage, UserAvatarImageLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public UserAvatarImageCollection()
        {
        }

        /// <summary>
        /// Converts a collection of Api.Entities.UserAvatarImage objects to a collection of Entities.UserAvatarImage objects.
        /// </summary>
        public static UserAvatarImageCollection ConvertFromApiList(List<ApiEntities.UserAvatarImage> apiUserAvatarImageList)
        {
            UserAvatarImageCollection c = new UserAvatarImageCollection();

            // A null list throws as the loop starts; an empty list yields an empty collection.
            foreach (ApiEntities.UserAvatarImage obj in apiUserAvatarImageList)
            {
                // Relies on the conversion declared between the two UserAvatarImage types; input
                // order is kept.
                c.Add((UserAvatarImage)obj);
            }

            return c;
        }

        /// <summary>
        /// Converts this UserAvatarImage collection to a List of Api.Entities.UserAvatarImage objects.
        /// </summary>
        public static List<ApiEntities.UserAvatarImage> ConvertToApiList(UserAvatarImageCollection UserAvatarImageCollection )
        {
            System.Collections.Generic.List<ApiEntities.UserAvatarImage> c = new System.Collections.Generic.List<ApiEntities.UserAvatarImage>();

            // One API item per entity, in the same order; a null collection throws.
            foreach (UserAvatarImage obj in UserAvatarImageCollection)
            {
                c.Add((ApiEntities.UserAvatarImage)obj);
            }

            return c;
        }
	}
}
