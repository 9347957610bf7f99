/*
 * Converts a domain theme entity into the web service EudTheme through an explicit cast, copying
 * every field EudThemeBase declares. These cover header colours, images, logo and their flags,
 * plus the font and colour settings for navigation, body, title, title background and breadcrumb,
 * and the navigation width and header height. Nothing is computed or validated; each value arrives
 * exactly as the entity held it.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.cSupport.WebServices.Entities.Generated;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Adds no members of its own, because all theme data lives in EudThemeBase. A new theme
	/// setting therefore needs a field there and a matching assignment in this operator, or it
	/// stays at its default.
	/// </summary>
	public class EudTheme : EudThemeBase
	{
		#region Property Metadata

		/// <summary>
		/// No null check runs before member access, so a null entity throws NullReferenceException
		/// on the first property read.
		/// </summary>
		public static explicit operator EudTheme(Fenvolia.cSupport.Entities.EudTheme eudThemeEntity)
		{
			// HeaderBackgroundImage and HeaderLogo are byte arrays assigned by reference. The
			// returned object and the entity therefore share the same array instances, and a
			// change to one array's contents shows in both. Font sizes and weights move as
			// strings, while NavigationWidth and HeaderHeight move as ints.
			return new EudTheme
			       	{
			       		Identifier = eudThemeEntity.Identifier,
			       		Name = eudThemeEntity.Name,
			       		HeaderBackgroundColor = eudThemeEntity.HeaderBackgroundColor,
			       		HeaderBackgroundImageName = eudThemeEntity.HeaderBackgroundImageName,
			       		HeaderBackgroundImage = eudThemeEntity.HeaderBackgroundImage,
			       		HeaderBackgroundImageEnabled = eudThemeEntity.HeaderBackgroundImageEnabled,
			       		HeaderLogoBackgroundColor = eudThemeEntity.HeaderLogoBackgroundColor,
			       		HeaderLogoName = eudThemeEntity.HeaderLogoName,
			       		HeaderLogo = eudThemeEntity.HeaderLogo,
			       		HeaderLogoEnabled = eudThemeEntity.HeaderLogoEnabled,
			       		NavigationBackgroundColor = eudThemeEntity.NavigationBackgroundColor,
			       		NavigationContentBackgroundColor = eudThemeEntity.NavigationContentBackgroundColor,
			       		NavigationContentHeaderFontFamily = eudThemeEntity.NavigationContentHeaderFontFamily,
			       		NavigationContentHeaderFontSize = eudThemeEntity.NavigationContentHeaderFontSize,
			       		NavigationContentHeaderFontWeight = eudThemeEntity.NavigationContentHeaderFontWeight,
			       		NavigationContentHeaderFontColor = eudThemeEntity.NavigationContentHeaderFontColor,
			       		NavigationContentFontFamily = eudThemeEntity.NavigationContentFontFamily,
			       		NavigationContentFontSize = eudThemeEntity.NavigationContentFontSize,
			       		NavigationContentFontWeight = eudThemeEntity.NavigationContentFontWeight,
			       		NavigationContentFontColor = eudThemeEntity.NavigationContentFontColor,
			       		BodyBackgroundColor = eudThemeEntity.BodyBackgroundColor,
			       		BodyFontFamily = eudThemeEntity.BodyFontFamily,
			       		BodyFontSize = eudThemeEntity.BodyFontSize,
			       		BodyFontWeight = eudThemeEntity.BodyFontWeight,
			       		BodyFontColor = eudThemeEntity.BodyFontColor,
			       		NavigationWidth = eudThemeEntity.NavigationWidth,
			       		HeaderHeight = eudThemeEntity.HeaderHeight,
			       		TitleFontFamily = eudThemeEntity.TitleFontFamily,
			       		TitleFontSize = eudThemeEntity.TitleFontSize,
			       		TitleFontWeight = eudThemeEntity.TitleFontWeight,
			       		TitleFontColor = eudThemeEntity.TitleFontColor,
			       		TitleBackgroundFontFamily = eudThemeEntity.TitleBackgroundFontFamily,
			       		TitleBackgroundFontSize = eudThemeEntity.TitleBackgroundFontSize,
			       		TitleBackgroundFontWeight = eudThemeEntity.TitleBackgroundFontWeight,
			       		TitleBackgroundFontColor = eudThemeEntity.TitleBackgroundFontColor,
			       		BreadcrumbBackgroundColor = eudThemeEntity.BreadcrumbBackgroundColor,
			       		BreadcrumbFontFamily = eudThemeEntity.BreadcrumbFontFamily,
			       		BreadcrumbFontSize = eudThemeEntity.BreadcrumbFontSize,
			       		BreadcrumbFontWeight = eudThemeEntity.BreadcrumbFontWeight,
			       		BreadcrumbFontColor = eudThemeEntity.BreadcrumbFontColor
			       	};
		}

		#endregion
	}
}
