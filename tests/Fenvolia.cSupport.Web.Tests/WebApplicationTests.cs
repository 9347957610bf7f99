using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Web;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// Jobs of the web application that its pages hand on to, tried behind the licence check and
	/// without a browser: the date formatter, the colour scale of the gauges, and the image type
	/// that the image generator recognises from a file name.
	/// </summary>
	public class WebApplicationTests
	{
		/// <summary>
		/// A request with a session that holds the representative's time zone, as the signed-in
		/// pages have it. The zone carries the server's key name, so the formatter converts
		/// nothing (and where the server's zone cannot be read, WorldTimeZone.Convert leaves the
		/// time as it is too).
		/// </summary>
		private static void UseRequestWithRepTimeZone()
		{
			HttpContext context = new HttpContext(new HttpRequest("Default.aspx", "http://localhost/Default.aspx", string.Empty), new HttpResponse(new StringWriter()));
			HttpSessionStateContainer session = new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
			SessionStateUtility.AddHttpSessionStateToContext(context, session);
			WorldTimeZoneInfo zone = (WorldTimeZoneInfo)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(WorldTimeZoneInfo));
			typeof(WorldTimeZoneInfo).GetField("keyStandardName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(zone, TimeZoneInfo.Local.StandardName);
			context.Session["repTimeZone"] = zone;
			HttpContext.Current = context;
		}

		[Fact]
		public void DateFormatterWritesTheProductsDateFormats()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				UseRequestWithRepTimeZone();
				DateTime date = new DateTime(2012, 3, 5, 9, 7, 0);

				Assert.Equal("Mar-2012", DateFormatter.FormatDate(date, Fenvolia.Web.DateFormat.FenvoliaMonthAndYear));
				Assert.Equal("05-Mar-2012 9:07", new DateFormatter().Format(date, Fenvolia.Web.DateFormat.Fenvolia24HourDateAndTime));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
				HttpContext.Current = null;
			}
		}

		[Fact]
		public void ColorCalculatorBlendsAlongTheScale()
		{
			ColorCalculator calculator = new ColorCalculator();
			calculator.SetColorScale(ColorScale.WhiteToBlack);

			calculator.SetPercentage(0.5);
			Assert.Equal("#808080", calculator.GetHexString(calculator.finalColor));

			calculator.SetPercentage(2);
			Assert.Equal("#000000", calculator.GetHexString(calculator.finalColor));
		}

		[Fact]
		public void ImageGeneratorRecognisesTheTypeFromTheFileName()
		{
			Type pageType = typeof(DateFormatter).Assembly.GetType("Fenvolia.Desktop.UserControls.Configuration.Images.GenerateImage", true);
			object page = Activator.CreateInstance(pageType);
			MethodInfo findFormat = pageType.GetMethod("FindFormat", BindingFlags.Instance | BindingFlags.NonPublic);

			Assert.Equal("image/png", findFormat.Invoke(page, new object[] { "logo.png" }));
			Assert.Equal("image/jpeg", findFormat.Invoke(page, new object[] { "photo.jpeg" }));
			Assert.Equal("image/gif", findFormat.Invoke(page, new object[] { "notes.txt" }));
		}
	}
}
