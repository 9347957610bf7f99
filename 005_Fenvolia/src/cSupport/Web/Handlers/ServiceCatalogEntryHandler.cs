/*
 * Streams the stored image bytes of the service catalog entry whose number is in the ID query
 * value. A load span has the service load only the image data, and the bytes are written to the
 * response.
 */
using System.Web;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.Handlers
{
    /// <summary>
    /// A Handler that will stream a service catalog entry's image data from the database
    /// </summary>
    public class ServiceCatalogEntryHandler : IHttpHandler
    {
        #region Methods
        
        /// <summary>
        /// Retrieve the image from the database and stream the bytes
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // int.Parse throws when ID is absent or not numeric; zero or negative IDs skip the
            // lookup and send an empty response.
            int serviceCatalogEntryId = int.Parse(context.Request.QueryString["ID"]);
            if (serviceCatalogEntryId > 0)
            {
                byte[] binaryImage = null;
                ServiceCatalogEntryImageLoadSpan ls = new ServiceCatalogEntryImageLoadSpan();
                ls.ImageData.Load = true;
                ServiceCatalogEntryImage image = ServiceCatalogEntryImageService.Get(serviceCatalogEntryId, ls);

                binaryImage = image.ImageData;
                if(binaryImage != null)
                {
                    context.Response.BinaryWrite(binaryImage);
                }
            }
        }

        #endregion

        /// <summary>
        /// False means ASP.NET builds a new handler for every request.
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
