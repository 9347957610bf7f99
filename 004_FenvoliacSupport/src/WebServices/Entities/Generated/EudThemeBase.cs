/*
 * Abstract field-only base holding a theme's settings. These are the identifier and name, the
 * header background colour and image with its name and flag, and the logo with its background
 * colour, name and flag. It also holds font family, size, weight and colour groups for navigation
 * content and its headers, body, title, title background and breadcrumb, plus background colours.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class EudThemeBase
	{
		public int Identifier;

		public string Name;

		public string HeaderBackgroundColor;

		public string HeaderBackgroundImageName;

		/// <summary>
		/// Raw image bytes, null until set. The separate HeaderBackgroundImageEnabled flag is a
		/// plain field that this class does not tie to the array.
		/// </summary>
		public byte[] HeaderBackgroundImage;

		public bool HeaderBackgroundImageEnabled;

		public string HeaderLogoBackgroundColor;

		public string HeaderLogoName;

		public byte[] HeaderLogo;

		public bool HeaderLogoEnabled;

		public string NavigationBackgroundColor;

		public string NavigationContentBackgroundColor;

		public string NavigationContentHeaderFontFamily;

		public string NavigationContentHeaderFontSize;

		public string NavigationContentHeaderFontWeight;

		public string NavigationContentHeaderFontColor;

		public string NavigationContentFontFamily;

		public string NavigationContentFontSize;

		public string NavigationContentFontWeight;

		public string NavigationContentFontColor;

		public string BodyBackgroundColor;

		public string BodyFontFamily;

		public string BodyFontSize;

		public string BodyFontWeight;

		public string BodyFontColor;

		/// <summary>
		/// NavigationWidth and HeaderHeight are the only integer sizes here; every font size in
		/// this class is a string.
		/// </summary>
		public int NavigationWidth;

		public int HeaderHeight;

		public string TitleFontFamily;

		public string TitleFontSize;

		public string TitleFontWeight;

		public string TitleFontColor;

		public string TitleBackgroundFontFamily;

		public string TitleBackgroundFontSize;

		public string TitleBackgroundFontWeight;

		public string TitleBackgroundFontColor;

		public string BreadcrumbBackgroundColor;

		public string BreadcrumbFontFamily;

		public string BreadcrumbFontSize;

		public string BreadcrumbFontWeight;

		public string BreadcrumbFontColor;
	}
}
