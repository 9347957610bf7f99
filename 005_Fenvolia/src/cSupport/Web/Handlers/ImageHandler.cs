/*
 * Serves a stored file chosen by the numeric id query value. ProcessRequest keeps the request's
 * context on the instance, the lazily built content provider fetches the record, and the bytes go
 * out with the record's own MIME type. New or empty records produce a bare 404. HTML and XML
 * documents are shown inline under a sandbox policy, and every other file is sent as a download.
 */
using System;
using System.Linq;
using System.Web;


using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;


using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.Framework;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.Handlers
{
    /// <summary>
    /// A Handler that will stream image data in the database, additionally, If the file has a MimeType, it will be used to determine which content type will be sent
    /// in reply, this allows us to be able to serve multiple different image types
    /// </summary>
    public class ImageHandler : IHttpHandler
    {
        #region Properties
        /// <summary>
        /// Holds the current request's context; ContentProvider reads it when it builds itself, so
        /// it has to be set first.
        /// </summary>
        public HttpContext Context
        {
            get { return _context; }
            set { _context = value; }
        }
        private HttpContext _context;

        #region IsReusable

        /// <summary>
        /// Returning false gives each request its own instance, so the stored Context and cached
        /// provider never carry over between requests.
        /// </summary>
        public bool IsReusable
        {
            get 
            { 
                return false; 
            }
        }

        #endregion

        #region ContentProvider
        public ImageDataContentProvider ContentProvider
        {
            get
            {
                // Built on first use from Context, with every other constructor argument passed as
                // null; a provider assigned through the setter is used instead.
                if (_contentProvider == null)
                    _contentProvider = new ImageDataContentProvider(Context, null, null, null, null, null, null);
                return _contentProvider;
            }
            set
            {
                _contentProvider = value;
            }
        } private ImageDataContentProvider _contentProvider;
        #endregion
        
        #endregion

        #region Methods

        #region ProcessRequest

        /// <summary>
        /// Retrieve the image from the database and stream the bytes
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // Must run before ContentProvider is first read, since the provider is built from
            // Context.
            this.Context = context;
  
            // A request with no id at all returns before anything is written.
            if (context.Request.QueryString["id"] == null)
                return;

            ImageData image = null;
            int id = 0;

            // TryParse leaves id at 0 for text such as 'abc', and that 0 still goes to GetImage.
            Int32.TryParse(context.Request.QueryString["id"], out id);

            image = ContentProvider.GetImage(id);

            // Any of the three conditions sends the 404, so a zero-length file is never streamed.
            if (image.IsNew || image.Content == null || image.Content.Length == 0)
                WriteFileNotFound(context.Response);
            else
                WriteFile(image.Content, image.Name, image.MimeType, context.Response);
        }

        #endregion

        #region WriteFile
        /// <summary>
        /// Writes the content to the response as a file.
        /// </summary>
        /// <param name="content">The bytes of the file.</param>
        /// <param name="fileName">The name of the file.</param>
        /// <param name="contentType">The MIME type of the file.</param>
        /// <param name="response">The response to write to.</param>
        private void WriteFile(byte[] content, string fileName, string contentType, HttpResponse response)
        {
            response.Buffer = true;
            response.Clear();
            response.ContentType = contentType;

            // GetExtension keeps the leading dot. For example, 'report.pdf' gives '.pdf' and is
            // sent as an attachment, while 'page.html' gives '.html' and is shown inline.
            string extension = System.IO.Path.GetExtension(fileName);

            // nosniff makes browsers use the declared ContentType rather than guessing from the
            // bytes.
            response.AddHeader("X-Content-Type-Options", "nosniff");

            if (extension != ".htm" && extension != ".html" && extension != ".xml")
                response.AddHeader("content-disposition", "attachment; filename=" + fileName);    
            else
            {
                // Documents shown inline run in a sandbox, isolated from the application's origin
                response.AddHeader("Content-Security-Policy", "sandbox");
                response.AddHeader("X-Content-Security-Policy", "sandbox");
            }

            response.BinaryWrite(content); 
            response.Flush(); 
            // Buffer was turned on, so Clear discards anything written earlier; Flush then sends
            // the bytes and End stops further processing.
            response.End();
        }
        #endregion
        #region WriteFileNotFound
        private void WriteFileNotFound(HttpResponse response)
        {
            // SuppressContent drops any body, so the client sees only the 404 status.
            response.StatusDescription = "HTTP/1.1 404 Object Not Found";
            response.StatusCode = 404;
            response.SuppressContent = true;
            response.End();
        }
        #endregion
        #region WritePermissionDenied
        private void WritePermissionDenied(HttpResponse response)
        {
            response.Buffer = true;
            response.Clear();

            response.ContentType = SysConfig.Global.UnauthorizedImage.MimeType;
            response.AddHeader("content-disposition", "attachment; filename=Unauthorized.jpg");

            response.BinaryWrite(SysConfig.Global.UnauthorizedImage.Content);
            response.Flush();
            response.End();
        }
        #endregion

        #endregion
    }
}
