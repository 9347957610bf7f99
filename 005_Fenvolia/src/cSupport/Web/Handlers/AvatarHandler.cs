/*
 * Streams the stored avatar bytes of the user whose number is in the ID query value. A load span
 * asks the service to fetch the image data, and the raw bytes go straight into the response.
 */
using System.Web;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.Handlers
{
    /// <summary>
    /// A Handler that will stream a user's avatar image data from the database
    /// </summary>
    public class AvatarHandler : IHttpHandler
    {
        #region Methods
        
        /// <summary>
        /// Retrieve the image from the database and stream the bytes
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // int.Parse throws when ID is missing or not a whole number; zero or negative values
            // skip the lookup and leave the response empty.
            int currentUserId = int.Parse(context.Request.QueryString["ID"]);
            if (currentUserId > 0)
            {
                byte[] binaryImage = null;
                UserAvatarImageLoadSpan ls = new UserAvatarImageLoadSpan();
                ls.ImageData.Load = true;
                UserAvatarImage image = UserAvatarImageService.Get(currentUserId, ls);

                binaryImage = image.ImageData;
                if(binaryImage != null)
                {
                    context.Response.BinaryWrite(binaryImage);
                }
            }
        }

        #endregion

        /// <summary>
        /// False makes ASP.NET create a new handler for every request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
