/*
 * Sends a theme's header logo or header background image as the response body, chosen by the
 * "type" and "id" query values. Page_Load asks for only the needed image bytes and file name
 * through a load span. It picks the MIME type from the stored file name. It falls back to a GIF
 * from disk when the id doesn't parse, the type is unknown, the theme isn't found, or the stored
 * image is empty.
 */
using System;
using System.IO;
using System.Drawing;
using System.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using System.Drawing.Imaging;
using Fenvolia.cSupport.Services;

namespace Fenvolia.Desktop.UserControls.Configuration.Images
{
	public partial class GenerateImage : Page
	{
		#region Private Methods

        /// <summary>
        /// Resolves the path relative to the page, re-encodes the image as GIF in memory and
        /// returns its bytes, so callers always pair it with "image/gif".
        /// </summary>
        private byte[] GetImageStream(string file)
        {
            Image image = Image.FromFile(Server.MapPath(file));

            using(MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Gif);
                byte[] imageData = new byte[stream.Length];
                // Save leaves the position at the end of the stream, so it is rewound before
                // reading.
                stream.Position = 0;
                stream.Read(imageData, 0, (int)stream.Length);
                return imageData;
            }
        }

		private string FindFormat(string filename)
		{
			// The checks are case-sensitive substring tests and the first match wins: "a.gif.png"
			// gives "image/gif", and "A.PNG" falls through to "image/gif".
			if (filename.Contains(".bmp"))
				return "image/x-ms-bmp";
			else if (filename.Contains(".gif"))
				return "image/gif";
			else if (filename.Contains(".jpg") || filename.Contains(".jpeg"))
				return "image/jpeg";
			else if (filename.Contains(".png"))
				return "image/png";
			else if (filename.Contains(".tiff"))
				return "image/tiff";
			else
				return "image/gif";
		}
		#endregion
		protected void Page_Load(object sender, EventArgs e)
		{
			byte[] Content = null;
			string Format = string.Empty;
			int Id = 0;

			string Type = Request.QueryString["type"];

			if (int.TryParse(Request.QueryString["id"], out Id) && !string.IsNullOrEmpty(Type))
			{
				EudThemeLoadSpan span = new EudThemeLoadSpan();

				// The type is lowercased and trimmed first, so " Logo" also matches.
				if (Type.ToLower().Trim() == "logo")
				{
					span.HeaderLogo.Load = true;
					span.HeaderLogoName.Load = true;
					try
					{
						EudTheme theme = EudThemeService.Get(Id, span);
						if (theme.HeaderLogo == null || theme.HeaderLogo.Length == 0)
						{
							Content = GetImageStream("Logo.gif");
							Format = "image/gif";
						}
						else
						{
							Content = theme.HeaderLogo;
							Format = FindFormat(theme.HeaderLogoName);
						}
					}
					catch (Exceptions.EntryNotFoundException)
					{
						// A theme id that isn't found gets the default logo instead of an error.
						Content = GetImageStream("Logo.gif");
						Format = "image/gif";
					}
				}
				else if (Type.ToLower().Trim() == "header")
				{
					span.HeaderBackgroundImage.Load = true;
					span.HeaderBackgroundImageName.Load = true;
					try
					{
						EudTheme theme = EudThemeService.Get(Id, span);
						if (theme.HeaderBackgroundImage == null || theme.HeaderBackgroundImage.Length == 0)
						{
							Content = GetImageStream("Background.gif");
							Format = "image/gif";
						}
						else
						{
							Content = theme.HeaderBackgroundImage;
							Format = FindFormat(theme.HeaderBackgroundImageName);
						}
					}
					catch (Exceptions.EntryNotFoundException)
					{
						Content = GetImageStream("Background.gif");
						Format = "image/gif";
					}
				}
				else
				{
					Content = GetImageStream("Logo.gif");
					Format = "image/gif";
				}
			}
			else
			{
				Content = GetImageStream("Logo.gif");
				Format = "image/gif";
			}

			if (Content != null)
			{
				Response.ContentType = Format;
				Response.BinaryWrite(Content);
			}
		}
	}
}
