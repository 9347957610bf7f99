/*
 * Extends the generated avatar image entity with constructors and a conversion from the API avatar
 * object.
 */
namespace Fenvolia.cSupport.Entities
{
    public class UserAvatarImage : Fenvolia.cSupport.Entities.Generated.UserAvatarImageBase
    {
        #region Constructors

        public UserAvatarImage()
            : base(0)
        {
        }

        public UserAvatarImage(int identifier)
            : base(identifier, new LoadSpans.UserAvatarImageLoadSpan(false))
        {
        }

        public UserAvatarImage(int identifier, LoadSpans.UserAvatarImageLoadSpan userAvatarImageLoadSpan)
            : base(identifier, userAvatarImageLoadSpan)
        {
        }

        #endregion

        #region API
        public static explicit operator UserAvatarImage(Api.Entities.UserAvatarImage apiUserAvatarImage)
        {
            // Only the identifier and ImageData are taken from the API object; no other field is
            // set.
            var result = new UserAvatarImage(apiUserAvatarImage.Identifier);
            result.ImageData = apiUserAvatarImage.ImageData;
            return result;
        }

        #endregion
        #region Internal Methods

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
    }
}
