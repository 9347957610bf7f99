using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The Entity Object used to represent a End User Interface Theme
	/// </summary>
	/// <remarks>
	/// Inherits Generated Entity layer class.
	/// </remarks>
	public class EudTheme : Generated.EudThemeBase
	{
		#region "  Constructors  "

		/// <summary>
		/// Simple no-arg Constructor.
		/// </summary>
		public EudTheme() : base(0) {}

		/// <summary>
		/// Construct a new EudTheme with the specified identifier.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		public EudTheme(int identifier) : base(identifier, new LoadSpans.EudThemeLoadSpan(false)) {}

		/// <summary>
		/// Construct a new EudTheme providing an identifier and an entity load span.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		/// <param name="eudThemeLoadSpan"></param>
		public EudTheme(int identifier, LoadSpans.EudThemeLoadSpan eudThemeLoadSpan) : base(identifier, eudThemeLoadSpan) {}
		#endregion

		/// <summary>
		/// Conversion opertator for web service serializable entities
		///		Convert Fenvolia.cSupport.WebServices.Entities.EudTheme to EudTheme
		/// </summary>
		/// <remarks>
		/// This operator is generic to the application and can be overridden, if needed.
		/// </remarks>
		/// <param name="webServiceEudTheme"></param>
		public static explicit operator EudTheme(Fenvolia.cSupport.WebServices.Entities.EudTheme webServiceEudTheme)
		{
			// The identifier constructor gives a load span built with false. Every listed field is
			// then copied through its base-class setter, not straight into the field. A field
			// missing from this list is not carried over from the web-service copy. A null
			// argument throws NullReferenceException on the first member access.
			return new EudTheme(webServiceEudTheme.Identifier)
			{
				Name = webServiceEudTheme.Name,
				HeaderBackgroundColor = webServiceEudTheme.HeaderBackgroundColor,
				HeaderBackgroundImageName = webServiceEudTheme.HeaderBackgroundImageName,
				HeaderBackgroundImage = webServiceEudTheme.HeaderBackgroundImage,
				HeaderBackgroundImageEnabled = webServiceEudTheme.HeaderBackgroundImageEnabled,
				HeaderLogoBackgroundColor = webServiceEudTheme.HeaderLogoBackgroundColor,
				HeaderLogoName = webServiceEudTheme.HeaderLogoName,
				HeaderLogo = webServiceEudTheme.HeaderLogo,
				HeaderLogoEnabled = webServiceEudTheme.HeaderLogoEnabled,
				NavigationBackgroundColor = webServiceEudTheme.NavigationBackgroundColor,
				NavigationContentBackgroundColor = webServiceEudTheme.NavigationContentBackgroundColor,
				NavigationContentHeaderFontFamily = webServiceEudTheme.NavigationContentHeaderFontFamily,
				NavigationContentHeaderFontSize = webServiceEudTheme.NavigationContentHeaderFontSize,
				NavigationContentHeaderFontWeight = webServiceEudTheme.NavigationContentHeaderFontWeight,
				NavigationContentHeaderFontColor = webServiceEudTheme.NavigationContentHeaderFontColor,
				NavigationContentFontFamily = webServiceEudTheme.NavigationContentFontFamily,
				NavigationContentFontSize = webServiceEudTheme.NavigationContentFontSize,
				NavigationContentFontWeight = webServiceEudTheme.NavigationContentFontWeight,
				NavigationContentFontColor = webServiceEudTheme.NavigationContentFontColor,
				BodyBackgroundColor = webServiceEudTheme.BodyBackgroundColor,
				BodyFontFamily = webServiceEudTheme.BodyFontFamily,
				BodyFontSize = webServiceEudTheme.BodyFontSize,
				BodyFontWeight = webServiceEudTheme.BodyFontWeight,
				BodyFontColor = webServiceEudTheme.BodyFontColor,
				NavigationWidth = webServiceEudTheme.NavigationWidth,
				HeaderHeight = webServiceEudTheme.HeaderHeight,
				TitleFontFamily = webServiceEudTheme.TitleFontFamily,
				TitleFontSize = webServiceEudTheme.TitleFontSize,
				TitleFontWeight = webServiceEudTheme.TitleFontWeight,
				TitleFontColor = webServiceEudTheme.TitleFontColor,
				TitleBackgroundFontFamily = webServiceEudTheme.TitleBackgroundFontFamily,
				TitleBackgroundFontSize = webServiceEudTheme.TitleBackgroundFontSize,
				TitleBackgroundFontWeight = webServiceEudTheme.TitleBackgroundFontWeight,
				TitleBackgroundFontColor = webServiceEudTheme.TitleBackgroundFontColor,
				BreadcrumbBackgroundColor = webServiceEudTheme.BreadcrumbBackgroundColor,
				BreadcrumbFontFamily = webServiceEudTheme.BreadcrumbFontFamily,
				BreadcrumbFontSize = webServiceEudTheme.BreadcrumbFontSize,
				BreadcrumbFontWeight = webServiceEudTheme.BreadcrumbFontWeight,
				BreadcrumbFontColor = webServiceEudTheme.BreadcrumbFontColor
			};
		}
	
		/// <summary>
		/// Locks this theme when its owner or the service layer makes it read-only.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Keep the base call first so the theme itself is locked. The hook below adds nothing,
			// so any child objects the theme may get must be locked here by hand.
			base.SetReadOnly();

			/* This is a hook to allow EudTheme to contain sets of read-only children (only done when explicitly required). */
		}
	}
}
