using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Implements member functions for manipulating application objects.
    /// </summary>
    public class UserAvatarImageService : ServiceBase
    {
        // Declare constructor with no parameters so that it can't be instantiated.
        private UserAvatarImageService()
        {
        }

        /// <summary>
        /// Gets an application object.
        /// </summary>
        /// <param name="identifier">The object database identifier to retrieve.</param>
        /// <param name="loadSpan">The load span of the object to retrieve.</param>
        /// <returns>The application object.</returns>
        public static UserAvatarImage Get(int identifier, UserAvatarImageLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            UserAvatarImage userAvatarImage = null;

            using (UserAvatarImageProvider provider = new UserAvatarImageProvider())
            {
                // Unlike the other services, Get fills no related records here; only the image's
                // own fields come from the provider.
                userAvatarImage = provider.Get(identifier, loadSpan);
            }

            return userAvatarImage;
        }

        /// <summary>
        /// Fills properties of an application object.
        /// </summary>
        /// <param name="userAvatarImage">The application object to complete.</param>
        internal static void Fill(UserAvatarImage userAvatarImage)
        {
            ValidateEntity(userAvatarImage, "userAvatarImage");

            // With LoadProperties off this method does nothing and opens no provider.
            if (userAvatarImage.LoadSpan.LoadProperties)
            {
                using (UserAvatarImageProvider provider = new UserAvatarImageProvider())
                {
                    provider.Fill(userAvatarImage);
                }
            }
        }

        /// <summary>
        /// Saves an application object.
        /// </summary>
        /// <param name="userAvatarImage">The application object to save.</param>
        public static void Save(UserAvatarImage userAvatarImage)
        {
            // Save passes false here, unlike Fill and Delete, and the IsNew branch below means a
            // new image has to get past this check.
            ValidateEntity(userAvatarImage, "userAvatarImage", false);

            // An unchanged image returns without touching the database or its span statuses.
            if (!userAvatarImage.LoadSpan.IsDirty)
            {
                return;
            }

            using (UserAvatarImageProvider provider = new UserAvatarImageProvider())
            {
                if (userAvatarImage.IsNew)
                {
                    provider.Insert(userAvatarImage);
                }
                else
                {
                    provider.Update(userAvatarImage);
                }
            }

            // This is reached only after a successful insert or update. If the provider throws,
            // the image stays dirty for a retry.
            UpdateDirtyLoadSpanStatuses(userAvatarImage.LoadSpan);
        }

        /// <summary>
        /// Deletes an application object.
        /// </summary>
        /// <param name="userAvatarImage">The application object to delete.</param>
        public static void Delete(UserAvatarImage userAvatarImage)
        {
            ValidateEntity(userAvatarImage, "userAvatarImage");

            using (UserAvatarImageProvider provider = new UserAvatarImageProvider())
            {
                provider.Delete(userAvatarImage);
            }
        }
    }
}
