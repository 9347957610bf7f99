/*
 * Serves a configuration item type's image as PNG. It looks first in the application cache under
 * 'CITypeImageID:' plus the ID, and on a miss loads the image data through the service with a load
 * span. Each successful response refreshes the cache entry and ends the request.
 */
using System;
using System.Web;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;


namespace Fenvolia.cSupport.Web.Handlers
{
    public class ConfigurationItemTypeImageHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            int citypeId = int.Parse(context.Request.QueryString["ID"]);
            byte[] image = null;
            
            if (context.Cache != null)
            {
                image = context.Cache.Get("CITypeImageID:" + citypeId.ToString()) as byte[];
            }

            if (image == null)
            {
                ConfigurationItemTypeImageLoadSpan ls = new ConfigurationItemTypeImageLoadSpan(false);
                ls.ImageData.Load = true;
                ConfigurationItemTypeImage citImage = ConfigurationItemTypeImageService.Get(citypeId, ls);

                image = citImage.ImageData;
            }

            if (image != null)
            {
                context.Response.Clear();
                context.Response.ContentType = "image/png";
                context.Response.Cache.SetExpires(DateTime.Now.AddHours(2)); //Add the browser cache to 2 hours (this image will be static)
                context.Response.BinaryWrite(image);

                // No absolute expiry with a two-minute TimeSpan makes this a sliding expiration.
                // Insert replaces any entry under the same key, so an image read every couple of
                // minutes stays cached.
                context.Cache.Insert("CITypeImageID:" + citypeId.ToString(), image, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(2));

                // End stops the rest of the request pipeline once the bytes are written.
                context.Response.End();
            }
        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }


    }
}
