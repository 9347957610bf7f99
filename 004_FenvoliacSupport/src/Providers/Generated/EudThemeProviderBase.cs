/*
 * Maps theme rows in the EUD_THEMES table to EudTheme entities, building every SELECT, INSERT,
 * UPDATE and COUNT statement as text with named parameters held by DataAccessService. The entity's
 * LoadSpan drives each statement: GetColumnsToSelect and LoadFromReader apply the same
 * per-property test, so the reader holds exactly the columns that are read back, while Insert and
 * Update write only properties whose state is Dirty. Property names in where clauses and sort
 * expressions from an EntityQuery are turned into qualified column names by
 * DataDefinitionsBase.ResolvePropertyName. Parameters stay in DataAccessService between calls, so
 * each method that adds them clears them in a finally block. Each database call, except the
 * duplicate-name lookup, catches SqlException number 1205, logs a warning and runs itself once
 * more.
 */
namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.LoggingManagement;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;
	
	
	/// <summary>
	/// Abstract base for the theme provider. Subclasses inherit the virtual Get, Fill, Insert,
	/// Update and GetDuplicateEntity entry points and the protected Load, LoadCollection and
	/// statement-building helpers. Everything here reaches the database through DataAccessService
	/// and checks its arguments with ValidateEntity, ValidateIdentifier and ValidateLoadSpan, none
	/// of which is defined in this class.
	/// </summary>
	internal abstract class EudThemeProviderBase : ProviderBase
	{
		#region DataDefinitionBase
		
		/// <summary>
		/// Contains definitions for the data fields and associated column properties
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Table and column names as stored in the database. ResolvePropertyName places these
			/// after the table alias. The statement builders further down write the same names as
			/// string literals rather than through these constants, so renaming a column means
			/// changing both places.
			/// </summary>
			public const string Table = "EUD_THEMES";
			public const string Identifier = "ID";
			/// <summary>
			/// NAME is the one column GetDuplicateEntity compares between rows, using a
			/// case-insensitive match.
			/// </summary>
			public const string Name = "NAME";
			/// <summary>
			/// Colour values are kept as text, NVarChar of 10 according to
			/// HeaderBackgroundColorColumn below. Nothing in this class parses or checks their
			/// format before writing them.
			/// </summary>
			public const string HeaderBackgroundColor = "HEADER_BACKGROUND_COLOR";
			public const string HeaderBackgroundImageName = "HEADER_BACKGROUND_IMAGE_NAME";
			/// <summary>
			/// HEADER_BACKGROUND_IMAGE holds raw bytes, while HEADER_BACKGROUND_IMAGE_NAME just
			/// above is a separate text column. Each has its own load and dirty flag, so either can
			/// be written or fetched without the other.
			/// </summary>
			public const string HeaderBackgroundImage = "HEADER_BACKGROUND_IMAGE";
			/// <summary>
			/// This is its own Bit column, written and loaded independently of the image bytes and
			/// the image name.
			/// </summary>
			public const string HeaderBackgroundImageEnabled = "HEADER_BACKGROUND_IMAGE_ENABLED";
			public const string HeaderLogoBackgroundColor = "HEADER_LOGO_BACKGROUND_COLOR";
			/// <summary>
			/// The header logo follows the same three-column layout as the background image: a
			/// name, a binary payload and an enabled bit.
			/// </summary>
			public const string HeaderLogoName = "HEADER_LOGO_NAME";
			public const string HeaderLogo = "HEADER_LOGO";
			public const string HeaderLogoEnabled = "HEADER_LOGO_ENABLED";
			public const string NavigationBackgroundColor = "NAVIGATION_BACKGROUND_COLOR";
			public const string NavigationContentBackgroundColor = "NAVIGATION_CONTENT_BACKGROUND_COLOR";
			public const string NavigationContentHeaderFontFamily = "NAVIGATION_CONTENT_HEADER_FONT_FAMILY";
			/// <summary>
			/// Font sizes are text (NVarChar of 10), not numbers, so values are stored and returned
			/// as strings without conversion.
			/// </summary>
			public const string NavigationContentHeaderFontSize = "NAVIGATION_CONTENT_HEADER_FONT_SIZE";
			/// <summary>
			/// Font weights are NVarChar of 50, wider than sizes and colours, so a named weight
			/// fits as well as a short one.
			/// </summary>
			public const string NavigationContentHeaderFontWeight = "NAVIGATION_CONTENT_HEADER_FONT_WEIGHT";
			public const string NavigationContentHeaderFontColor = "NAVIGATION_CONTENT_HEADER_FONT_COLOR";
			public const string NavigationContentFontFamily = "NAVIGATION_CONTENT_FONT_FAMILY";
			public const string NavigationContentFontSize = "NAVIGATION_CONTENT_FONT_SIZE";
			public const string NavigationContentFontWeight = "NAVIGATION_CONTENT_FONT_WEIGHT";
			public const string NavigationContentFontColor = "NAVIGATION_CONTENT_FONT_COLOR";
			/// <summary>
			/// The body, title, title background and breadcrumb groups each repeat the family,
			/// size, weight and colour quartet used for navigation content.
			/// </summary>
			public const string BodyBackgroundColor = "BODY_BACKGROUND_COLOR";
			public const string BodyFontFamily = "BODY_FONT_FAMILY";
			public const string BodyFontSize = "BODY_FONT_SIZE";
			public const string BodyFontWeight = "BODY_FONT_WEIGHT";
			public const string BodyFontColor = "BODY_FONT_COLOR";
			/// <summary>
			/// NAVIGATION_WIDTH and HEADER_HEIGHT are the only Int32 columns besides ID. They are
			/// the only settings that LoadFromReader reads with 0 as the default.
			/// </summary>
			public const string NavigationWidth = "NAVIGATION_WIDTH";
			public const string HeaderHeight = "HEADER_HEIGHT";
			/// <summary>
			/// The title columns and the title background columns below share a layout but are
			/// stored and loaded through separate flags.
			/// </summary>
			public const string TitleFontFamily = "TITLE_FONT_FAMILY";
			public const string TitleFontSize = "TITLE_FONT_SIZE";
			public const string TitleFontWeight = "TITLE_FONT_WEIGHT";
			public const string TitleFontColor = "TITLE_FONT_COLOR";
			/// <summary>
			/// Despite the name, the title background group holds font settings only; it has no
			/// colour column of its own.
			/// </summary>
			public const string TitleBackgroundFontFamily = "TITLE_BACKGROUND_FONT_FAMILY";
			public const string TitleBackgroundFontSize = "TITLE_BACKGROUND_FONT_SIZE";
			public const string TitleBackgroundFontWeight = "TITLE_BACKGROUND_FONT_WEIGHT";
			public const string TitleBackgroundFontColor = "TITLE_BACKGROUND_FONT_COLOR";
			/// <summary>
			/// The breadcrumb group is the last one in the order that Insert, Update,
			/// LoadFromReader and GetColumnsToSelect all follow.
			/// </summary>
			public const string BreadcrumbBackgroundColor = "BREADCRUMB_BACKGROUND_COLOR";
			public const string BreadcrumbFontFamily = "BREADCRUMB_FONT_FAMILY";
			public const string BreadcrumbFontSize = "BREADCRUMB_FONT_SIZE";
			public const string BreadcrumbFontWeight = "BREADCRUMB_FONT_WEIGHT";
			/// <summary>
			/// The column after this one is the last string constant; the ColumnInfo fields that
			/// follow repeat every name with a parameter type.
			/// </summary>
			public const string BreadcrumbFontColor = "BREADCRUMB_FONT_COLOR";
			
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			
			/// <summary>
			/// NAME is NVarChar of 250, the same length as the two image-name columns.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.NVarChar, 250);
			
			/// <summary>
			/// Colour columns are NVarChar of 10, font weights 50, font families 500 and names 250.
			/// Every AddParameter call for a property passes that property's ColumnInfo, so a
			/// length changed here changes what the insert, update and duplicate queries bind.
			/// </summary>
			public static readonly ColumnInfo HeaderBackgroundColorColumn = new ColumnInfo("HEADER_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo HeaderBackgroundImageNameColumn = new ColumnInfo("HEADER_BACKGROUND_IMAGE_NAME", ParameterType.NVarChar, 250);
			
			/// <summary>
			/// The image columns are Binary with no length. LoadFromReader casts them back to
			/// byte[], and both Insert and Update send a null array as DBNull.Value.
			/// </summary>
			public static readonly ColumnInfo HeaderBackgroundImageColumn = new ColumnInfo("HEADER_BACKGROUND_IMAGE", ParameterType.Binary);
			
			/// <summary>
			/// The two Bit columns are bound directly in Insert and Update, without the
			/// null-to-DBNull branch used for text and images.
			/// </summary>
			public static readonly ColumnInfo HeaderBackgroundImageEnabledColumn = new ColumnInfo("HEADER_BACKGROUND_IMAGE_ENABLED", ParameterType.Bit);
			
			public static readonly ColumnInfo HeaderLogoBackgroundColorColumn = new ColumnInfo("HEADER_LOGO_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo HeaderLogoNameColumn = new ColumnInfo("HEADER_LOGO_NAME", ParameterType.NVarChar, 250);
			
			public static readonly ColumnInfo HeaderLogoColumn = new ColumnInfo("HEADER_LOGO", ParameterType.Binary);
			
			public static readonly ColumnInfo HeaderLogoEnabledColumn = new ColumnInfo("HEADER_LOGO_ENABLED", ParameterType.Bit);
			
			public static readonly ColumnInfo NavigationBackgroundColorColumn = new ColumnInfo("NAVIGATION_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo NavigationContentBackgroundColorColumn = new ColumnInfo("NAVIGATION_CONTENT_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo NavigationContentHeaderFontFamilyColumn = new ColumnInfo("NAVIGATION_CONTENT_HEADER_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo NavigationContentHeaderFontSizeColumn = new ColumnInfo("NAVIGATION_CONTENT_HEADER_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo NavigationContentHeaderFontWeightColumn = new ColumnInfo("NAVIGATION_CONTENT_HEADER_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			public static readonly ColumnInfo NavigationContentHeaderFontColorColumn = new ColumnInfo("NAVIGATION_CONTENT_HEADER_FONT_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo NavigationContentFontFamilyColumn = new ColumnInfo("NAVIGATION_CONTENT_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo NavigationContentFontSizeColumn = new ColumnInfo("NAVIGATION_CONTENT_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo NavigationContentFontWeightColumn = new ColumnInfo("NAVIGATION_CONTENT_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			public static readonly ColumnInfo NavigationContentFontColorColumn = new ColumnInfo("NAVIGATION_CONTENT_FONT_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BodyBackgroundColorColumn = new ColumnInfo("BODY_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BodyFontFamilyColumn = new ColumnInfo("BODY_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo BodyFontSizeColumn = new ColumnInfo("BODY_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BodyFontWeightColumn = new ColumnInfo("BODY_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			public static readonly ColumnInfo BodyFontColorColumn = new ColumnInfo("BODY_FONT_COLOR", ParameterType.NVarChar, 10);
			
			/// <summary>
			/// The two Int32 settings pass 4 as their size, unlike ID, which passes none.
			/// </summary>
			public static readonly ColumnInfo NavigationWidthColumn = new ColumnInfo("NAVIGATION_WIDTH", ParameterType.Int32, 4);
			
			public static readonly ColumnInfo HeaderHeightColumn = new ColumnInfo("HEADER_HEIGHT", ParameterType.Int32, 4);
			
			/// <summary>
			/// Each font-family column allows 500 characters, enough for a comma-separated list of
			/// fallback families.
			/// </summary>
			public static readonly ColumnInfo TitleFontFamilyColumn = new ColumnInfo("TITLE_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo TitleFontSizeColumn = new ColumnInfo("TITLE_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo TitleFontWeightColumn = new ColumnInfo("TITLE_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			public static readonly ColumnInfo TitleFontColorColumn = new ColumnInfo("TITLE_FONT_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo TitleBackgroundFontFamilyColumn = new ColumnInfo("TITLE_BACKGROUND_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo TitleBackgroundFontSizeColumn = new ColumnInfo("TITLE_BACKGROUND_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo TitleBackgroundFontWeightColumn = new ColumnInfo("TITLE_BACKGROUND_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			public static readonly ColumnInfo TitleBackgroundFontColorColumn = new ColumnInfo("TITLE_BACKGROUND_FONT_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BreadcrumbBackgroundColorColumn = new ColumnInfo("BREADCRUMB_BACKGROUND_COLOR", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BreadcrumbFontFamilyColumn = new ColumnInfo("BREADCRUMB_FONT_FAMILY", ParameterType.NVarChar, 500);
			
			public static readonly ColumnInfo BreadcrumbFontSizeColumn = new ColumnInfo("BREADCRUMB_FONT_SIZE", ParameterType.NVarChar, 10);
			
			public static readonly ColumnInfo BreadcrumbFontWeightColumn = new ColumnInfo("BREADCRUMB_FONT_WEIGHT", ParameterType.NVarChar, 50);
			
			/// <summary>
			/// This is the last ColumnInfo field; ResolvePropertyName below uses only the string
			/// constants, not these fields.
			/// </summary>
			public static readonly ColumnInfo BreadcrumbFontColorColumn = new ColumnInfo("BREADCRUMB_FONT_COLOR", ParameterType.NVarChar, 10);
			
			/// <summary>
			/// Turns an entity property name, alone or followed by a space and more text such as a
			/// sort direction, into a qualified column reference. EntityQuery receives this method
			/// as a delegate in GetResolvedWhereClause and GetResolvedSortExpression. Matching is
			/// case-sensitive, and the first branch that matches wins. A null argument raises
			/// NullReferenceException on the first Equals call, and an unknown name reaches the
			/// NotSupportedException at the end.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so the result reads
				// EUD_THEMES.COLUMN unless the caller passes another alias.
				if (string.IsNullOrEmpty(tableAlias))
				{
					// The parameter itself is overwritten, so every branch below builds its prefix
					// from the chosen alias.
					tableAlias = Table;
				}
				
				// Worked example: "Name DESC" with a null alias becomes "EUD_THEMES.NAME DESC";
				// with alias "t" it becomes "t.NAME DESC".
				string tableDotProperty = tableAlias + ".";
	
				// The Equals-or-StartsWith-with-space test stops a longer property name from being
				// taken by a shorter one's branch. For example, "HeaderLogoEnabled" neither equals
				// "HeaderLogo" nor starts with "HeaderLogo ", so it passes that branch and reaches
				// its own.
				if (
					valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")
				)
				{
					// Replace rewrites every occurrence of the property name in the whole string,
					// including any that appear after the first word, not just the leading one.
					return valueContainingPropertyName.Replace("Identifier", tableDotProperty + Identifier);
				}
			
				if (
					valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name ")
				)
				{
					return valueContainingPropertyName.Replace("Name", tableDotProperty + Name);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderBackgroundColor") || valueContainingPropertyName.StartsWith("HeaderBackgroundColor ")
				)
				{
					// Example: "HeaderBackgroundColor ASC" becomes
					// "EUD_THEMES.HEADER_BACKGROUND_COLOR ASC".
					return valueContainingPropertyName.Replace("HeaderBackgroundColor", tableDotProperty + HeaderBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderBackgroundImageName") || valueContainingPropertyName.StartsWith("HeaderBackgroundImageName ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderBackgroundImageName", tableDotProperty + HeaderBackgroundImageName);
				}
			
				// This branch comes after HeaderBackgroundImageName, but the order does not decide
				// the match, because "HeaderBackgroundImageName" neither equals
				// "HeaderBackgroundImage" nor starts with "HeaderBackgroundImage ".
				if (
					valueContainingPropertyName.Equals("HeaderBackgroundImage") || valueContainingPropertyName.StartsWith("HeaderBackgroundImage ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderBackgroundImage", tableDotProperty + HeaderBackgroundImage);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderBackgroundImageEnabled") || valueContainingPropertyName.StartsWith("HeaderBackgroundImageEnabled ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderBackgroundImageEnabled", tableDotProperty + HeaderBackgroundImageEnabled);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderLogoBackgroundColor") || valueContainingPropertyName.StartsWith("HeaderLogoBackgroundColor ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderLogoBackgroundColor", tableDotProperty + HeaderLogoBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderLogoName") || valueContainingPropertyName.StartsWith("HeaderLogoName ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderLogoName", tableDotProperty + HeaderLogoName);
				}
			
				// "HeaderLogoName" is tested above and "HeaderLogoEnabled" below; the trailing
				// space in the StartsWith test keeps each of them out of this branch.
				if (
					valueContainingPropertyName.Equals("HeaderLogo") || valueContainingPropertyName.StartsWith("HeaderLogo ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderLogo", tableDotProperty + HeaderLogo);
				}
			
				// Example: "HeaderLogoEnabled DESC" becomes "EUD_THEMES.HEADER_LOGO_ENABLED DESC".
				if (
					valueContainingPropertyName.Equals("HeaderLogoEnabled") || valueContainingPropertyName.StartsWith("HeaderLogoEnabled ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderLogoEnabled", tableDotProperty + HeaderLogoEnabled);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationBackgroundColor") || valueContainingPropertyName.StartsWith("NavigationBackgroundColor ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationBackgroundColor", tableDotProperty + NavigationBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentBackgroundColor") || valueContainingPropertyName.StartsWith("NavigationContentBackgroundColor ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentBackgroundColor", tableDotProperty + NavigationContentBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentHeaderFontFamily") || valueContainingPropertyName.StartsWith("NavigationContentHeaderFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentHeaderFontFamily", tableDotProperty + NavigationContentHeaderFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentHeaderFontSize") || valueContainingPropertyName.StartsWith("NavigationContentHeaderFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentHeaderFontSize", tableDotProperty + NavigationContentHeaderFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentHeaderFontWeight") || valueContainingPropertyName.StartsWith("NavigationContentHeaderFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentHeaderFontWeight", tableDotProperty + NavigationContentHeaderFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentHeaderFontColor") || valueContainingPropertyName.StartsWith("NavigationContentHeaderFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentHeaderFontColor", tableDotProperty + NavigationContentHeaderFontColor);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentFontFamily") || valueContainingPropertyName.StartsWith("NavigationContentFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentFontFamily", tableDotProperty + NavigationContentFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentFontSize") || valueContainingPropertyName.StartsWith("NavigationContentFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentFontSize", tableDotProperty + NavigationContentFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentFontWeight") || valueContainingPropertyName.StartsWith("NavigationContentFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentFontWeight", tableDotProperty + NavigationContentFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("NavigationContentFontColor") || valueContainingPropertyName.StartsWith("NavigationContentFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationContentFontColor", tableDotProperty + NavigationContentFontColor);
				}
			
				if (
					valueContainingPropertyName.Equals("BodyBackgroundColor") || valueContainingPropertyName.StartsWith("BodyBackgroundColor ")
				)
				{
					return valueContainingPropertyName.Replace("BodyBackgroundColor", tableDotProperty + BodyBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("BodyFontFamily") || valueContainingPropertyName.StartsWith("BodyFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("BodyFontFamily", tableDotProperty + BodyFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("BodyFontSize") || valueContainingPropertyName.StartsWith("BodyFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("BodyFontSize", tableDotProperty + BodyFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("BodyFontWeight") || valueContainingPropertyName.StartsWith("BodyFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("BodyFontWeight", tableDotProperty + BodyFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("BodyFontColor") || valueContainingPropertyName.StartsWith("BodyFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("BodyFontColor", tableDotProperty + BodyFontColor);
				}
			
				// The resolver rewrites names only; numeric columns such as NAVIGATION_WIDTH get
				// no type handling here.
				if (
					valueContainingPropertyName.Equals("NavigationWidth") || valueContainingPropertyName.StartsWith("NavigationWidth ")
				)
				{
					return valueContainingPropertyName.Replace("NavigationWidth", tableDotProperty + NavigationWidth);
				}
			
				if (
					valueContainingPropertyName.Equals("HeaderHeight") || valueContainingPropertyName.StartsWith("HeaderHeight ")
				)
				{
					return valueContainingPropertyName.Replace("HeaderHeight", tableDotProperty + HeaderHeight);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleFontFamily") || valueContainingPropertyName.StartsWith("TitleFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("TitleFontFamily", tableDotProperty + TitleFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleFontSize") || valueContainingPropertyName.StartsWith("TitleFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("TitleFontSize", tableDotProperty + TitleFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleFontWeight") || valueContainingPropertyName.StartsWith("TitleFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("TitleFontWeight", tableDotProperty + TitleFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleFontColor") || valueContainingPropertyName.StartsWith("TitleFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("TitleFontColor", tableDotProperty + TitleFontColor);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleBackgroundFontFamily") || valueContainingPropertyName.StartsWith("TitleBackgroundFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("TitleBackgroundFontFamily", tableDotProperty + TitleBackgroundFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleBackgroundFontSize") || valueContainingPropertyName.StartsWith("TitleBackgroundFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("TitleBackgroundFontSize", tableDotProperty + TitleBackgroundFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleBackgroundFontWeight") || valueContainingPropertyName.StartsWith("TitleBackgroundFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("TitleBackgroundFontWeight", tableDotProperty + TitleBackgroundFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("TitleBackgroundFontColor") || valueContainingPropertyName.StartsWith("TitleBackgroundFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("TitleBackgroundFontColor", tableDotProperty + TitleBackgroundFontColor);
				}
			
				if (
					valueContainingPropertyName.Equals("BreadcrumbBackgroundColor") || valueContainingPropertyName.StartsWith("BreadcrumbBackgroundColor ")
				)
				{
					return valueContainingPropertyName.Replace("BreadcrumbBackgroundColor", tableDotProperty + BreadcrumbBackgroundColor);
				}
			
				if (
					valueContainingPropertyName.Equals("BreadcrumbFontFamily") || valueContainingPropertyName.StartsWith("BreadcrumbFontFamily ")
				)
				{
					return valueContainingPropertyName.Replace("BreadcrumbFontFamily", tableDotProperty + BreadcrumbFontFamily);
				}
			
				if (
					valueContainingPropertyName.Equals("BreadcrumbFontSize") || valueContainingPropertyName.StartsWith("BreadcrumbFontSize ")
				)
				{
					return valueContainingPropertyName.Replace("BreadcrumbFontSize", tableDotProperty + BreadcrumbFontSize);
				}
			
				if (
					valueContainingPropertyName.Equals("BreadcrumbFontWeight") || valueContainingPropertyName.StartsWith("BreadcrumbFontWeight ")
				)
				{
					return valueContainingPropertyName.Replace("BreadcrumbFontWeight", tableDotProperty + BreadcrumbFontWeight);
				}
			
				if (
					valueContainingPropertyName.Equals("BreadcrumbFontColor") || valueContainingPropertyName.StartsWith("BreadcrumbFontColor ")
				)
				{
					return valueContainingPropertyName.Replace("BreadcrumbFontColor", tableDotProperty + BreadcrumbFontColor);
				}
	
				// Reached when no branch matched, an empty string included, since it neither
				// equals nor starts with any property name. The message quotes the whole input.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

		}
		#endregion
		
		
		#region Get Methods
		/// <summary>
		/// Builds a new EudTheme that carries only the identifier and the requested LoadSpan, then
		/// lets Load run a single-row select on ID and fill it. A missing row surfaces as
		/// EntryNotFoundException from the private Load, not as a null return.
		/// </summary>
		internal virtual EudTheme Get(int identifier, EudThemeLoadSpan loadSpan)
		{
			// Both checks run before any SQL text is built, so a rejected identifier or load span
			// never reaches DataAccessService.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
	
			// The new entity starts with nothing but its key and span; LoadFromReader then fills
			// each property the span asks for.
			EudTheme eudTheme = new EudTheme(identifier, loadSpan);
			return this.Load(eudTheme);
		}
	
		/// <summary>
		/// Refreshes an existing entity in place, using its own Identifier and LoadSpan. The return
		/// value of Load is ignored because LoadFromReader hands back the same instance. The
		/// private Load casts to EudTheme, so the runtime type must be EudTheme.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.EudThemeBase eudTheme)
		{
			this.Load(eudTheme);
		}
		#endregion
		
		#region Insert Methods
		/// <summary>
		/// The public entry point always permits one retry; the private overload carries the flag
		/// so the second attempt cannot retry again.
		/// </summary>
		internal virtual void Insert(EudTheme eudTheme)
		{
			this.Insert(eudTheme, true);
		}
	
		/// <summary>
		/// Builds an INSERT that names only the dirty columns, appends an assignment of
		/// SCOPE_IDENTITY() to an output parameter in the same batch, executes it, and stores the
		/// new key on the entity through SetIdentifier.
		/// </summary>
		private void Insert(EudTheme eudTheme, bool reTryOnSqlException)
		{
			// Insert passes false as the third argument to ValidateEntity, as GetDuplicateEntity
			// does, while Update and the Load methods use the two-argument form.
			this.ValidateEntity(eudTheme, "eudTheme", false);
			this.ValidateLoadSpan(eudTheme.LoadSpan, "eudTheme.LoadSpan");
	
			// This local stays 0 unless the output parameter is read. After a retried insert this
			// outer call returns early, so its 0 is never written to the entity.
			int identifier = 0;
			
			// Everything that adds parameters sits inside this try, so the finally below clears
			// them on every path.
			try
			{
				// The column list and the VALUES list are built in two StringBuilders in step:
				// each dirty property appends "[COLUMN]," to one and "@Param," to the other, so
				// their positions always match.
				StringBuilder sbCommand = new StringBuilder("INSERT INTO EUD_THEMES");

				// When nothing in the load span is dirty, the statement becomes INSERT INTO
				// EUD_THEMES DEFAULT VALUES and the database fills every column.
				if (eudTheme.LoadSpan.IsDirty)
				{
			
					// The opening parentheses are written only on this branch; the DEFAULT VALUES
					// form takes no column list.
					sbCommand.Append(" (");
					StringBuilder sbCommandValues = new StringBuilder(" VALUES (");
	
					// Each dirty property binds its parameter and then names its column. A null
					// reference value goes in as DBNull.Value, so the column is stored as NULL.
					if (eudTheme.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (eudTheme.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							// An empty string is not null, so it takes this branch and is passed
							// as it is rather than as DBNull.Value.
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, eudTheme.Name);
						}
	
						// Column names are bracketed here, just as GetColumnsToSelect brackets
						// them when reading.
						sbCommand.AppendFormat("[{0}],", "NAME");
						sbCommandValues.Append("@Name,");
					}
			
					// Colour, font and image-name properties below repeat the same null check,
					// parameter and column-name steps as Name, each with its own ColumnInfo.
					if (eudTheme.LoadSpan.HeaderBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderBackgroundColor == null)
						{
							DataAccessService.AddParameter("@HeaderBackgroundColor", DataDefinitionsBase.HeaderBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderBackgroundColor", DataDefinitionsBase.HeaderBackgroundColorColumn, eudTheme.HeaderBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_BACKGROUND_COLOR");
						sbCommandValues.Append("@HeaderBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.HeaderBackgroundImageName.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderBackgroundImageName == null)
						{
							DataAccessService.AddParameter("@HeaderBackgroundImageName", DataDefinitionsBase.HeaderBackgroundImageNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderBackgroundImageName", DataDefinitionsBase.HeaderBackgroundImageNameColumn, eudTheme.HeaderBackgroundImageName);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_BACKGROUND_IMAGE_NAME");
						sbCommandValues.Append("@HeaderBackgroundImageName,");
					}
			
					// The image bytes are sent in a single Binary parameter; a null array is the
					// only case turned into DBNull.Value.
					if (eudTheme.LoadSpan.HeaderBackgroundImage.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderBackgroundImage == null)
						{
							DataAccessService.AddParameter("@HeaderBackgroundImage", DataDefinitionsBase.HeaderBackgroundImageColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderBackgroundImage", DataDefinitionsBase.HeaderBackgroundImageColumn, eudTheme.HeaderBackgroundImage);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_BACKGROUND_IMAGE");
						sbCommandValues.Append("@HeaderBackgroundImage,");
					}
			
					// The boolean columns have no DBNull branch and are bound from the property
					// directly, as NavigationWidth and HeaderHeight are further down.
					if (eudTheme.LoadSpan.HeaderBackgroundImageEnabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HeaderBackgroundImageEnabled", DataDefinitionsBase.HeaderBackgroundImageEnabledColumn, eudTheme.HeaderBackgroundImageEnabled);
	
						sbCommand.AppendFormat("[{0}],", "HEADER_BACKGROUND_IMAGE_ENABLED");
						sbCommandValues.Append("@HeaderBackgroundImageEnabled,");
					}
			
					if (eudTheme.LoadSpan.HeaderLogoBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderLogoBackgroundColor == null)
						{
							DataAccessService.AddParameter("@HeaderLogoBackgroundColor", DataDefinitionsBase.HeaderLogoBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderLogoBackgroundColor", DataDefinitionsBase.HeaderLogoBackgroundColorColumn, eudTheme.HeaderLogoBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_LOGO_BACKGROUND_COLOR");
						sbCommandValues.Append("@HeaderLogoBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.HeaderLogoName.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderLogoName == null)
						{
							DataAccessService.AddParameter("@HeaderLogoName", DataDefinitionsBase.HeaderLogoNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderLogoName", DataDefinitionsBase.HeaderLogoNameColumn, eudTheme.HeaderLogoName);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_LOGO_NAME");
						sbCommandValues.Append("@HeaderLogoName,");
					}
			
					// HeaderLogo is handled like HeaderBackgroundImage: a null array becomes
					// DBNull.Value and any other array is sent whole.
					if (eudTheme.LoadSpan.HeaderLogo.State == LoadSpanState.Dirty)
					{
						if (eudTheme.HeaderLogo == null)
						{
							DataAccessService.AddParameter("@HeaderLogo", DataDefinitionsBase.HeaderLogoColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@HeaderLogo", DataDefinitionsBase.HeaderLogoColumn, eudTheme.HeaderLogo);
						}
	
						sbCommand.AppendFormat("[{0}],", "HEADER_LOGO");
						sbCommandValues.Append("@HeaderLogo,");
					}
			
					if (eudTheme.LoadSpan.HeaderLogoEnabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HeaderLogoEnabled", DataDefinitionsBase.HeaderLogoEnabledColumn, eudTheme.HeaderLogoEnabled);
	
						sbCommand.AppendFormat("[{0}],", "HEADER_LOGO_ENABLED");
						sbCommandValues.Append("@HeaderLogoEnabled,");
					}
			
					if (eudTheme.LoadSpan.NavigationBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationBackgroundColor == null)
						{
							DataAccessService.AddParameter("@NavigationBackgroundColor", DataDefinitionsBase.NavigationBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationBackgroundColor", DataDefinitionsBase.NavigationBackgroundColorColumn, eudTheme.NavigationBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_BACKGROUND_COLOR");
						sbCommandValues.Append("@NavigationBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentBackgroundColor == null)
						{
							DataAccessService.AddParameter("@NavigationContentBackgroundColor", DataDefinitionsBase.NavigationContentBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentBackgroundColor", DataDefinitionsBase.NavigationContentBackgroundColorColumn, eudTheme.NavigationContentBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_BACKGROUND_COLOR");
						sbCommandValues.Append("@NavigationContentBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentHeaderFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentHeaderFontFamily == null)
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontFamily", DataDefinitionsBase.NavigationContentHeaderFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontFamily", DataDefinitionsBase.NavigationContentHeaderFontFamilyColumn, eudTheme.NavigationContentHeaderFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_HEADER_FONT_FAMILY");
						sbCommandValues.Append("@NavigationContentHeaderFontFamily,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentHeaderFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentHeaderFontSize == null)
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontSize", DataDefinitionsBase.NavigationContentHeaderFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontSize", DataDefinitionsBase.NavigationContentHeaderFontSizeColumn, eudTheme.NavigationContentHeaderFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_HEADER_FONT_SIZE");
						sbCommandValues.Append("@NavigationContentHeaderFontSize,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentHeaderFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentHeaderFontWeight == null)
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontWeight", DataDefinitionsBase.NavigationContentHeaderFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontWeight", DataDefinitionsBase.NavigationContentHeaderFontWeightColumn, eudTheme.NavigationContentHeaderFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_HEADER_FONT_WEIGHT");
						sbCommandValues.Append("@NavigationContentHeaderFontWeight,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentHeaderFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentHeaderFontColor == null)
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontColor", DataDefinitionsBase.NavigationContentHeaderFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentHeaderFontColor", DataDefinitionsBase.NavigationContentHeaderFontColorColumn, eudTheme.NavigationContentHeaderFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_HEADER_FONT_COLOR");
						sbCommandValues.Append("@NavigationContentHeaderFontColor,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentFontFamily == null)
						{
							DataAccessService.AddParameter("@NavigationContentFontFamily", DataDefinitionsBase.NavigationContentFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentFontFamily", DataDefinitionsBase.NavigationContentFontFamilyColumn, eudTheme.NavigationContentFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_FONT_FAMILY");
						sbCommandValues.Append("@NavigationContentFontFamily,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentFontSize == null)
						{
							DataAccessService.AddParameter("@NavigationContentFontSize", DataDefinitionsBase.NavigationContentFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentFontSize", DataDefinitionsBase.NavigationContentFontSizeColumn, eudTheme.NavigationContentFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_FONT_SIZE");
						sbCommandValues.Append("@NavigationContentFontSize,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentFontWeight == null)
						{
							DataAccessService.AddParameter("@NavigationContentFontWeight", DataDefinitionsBase.NavigationContentFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentFontWeight", DataDefinitionsBase.NavigationContentFontWeightColumn, eudTheme.NavigationContentFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_FONT_WEIGHT");
						sbCommandValues.Append("@NavigationContentFontWeight,");
					}
			
					if (eudTheme.LoadSpan.NavigationContentFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.NavigationContentFontColor == null)
						{
							DataAccessService.AddParameter("@NavigationContentFontColor", DataDefinitionsBase.NavigationContentFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@NavigationContentFontColor", DataDefinitionsBase.NavigationContentFontColorColumn, eudTheme.NavigationContentFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_CONTENT_FONT_COLOR");
						sbCommandValues.Append("@NavigationContentFontColor,");
					}
			
					if (eudTheme.LoadSpan.BodyBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BodyBackgroundColor == null)
						{
							DataAccessService.AddParameter("@BodyBackgroundColor", DataDefinitionsBase.BodyBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BodyBackgroundColor", DataDefinitionsBase.BodyBackgroundColorColumn, eudTheme.BodyBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "BODY_BACKGROUND_COLOR");
						sbCommandValues.Append("@BodyBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.BodyFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BodyFontFamily == null)
						{
							DataAccessService.AddParameter("@BodyFontFamily", DataDefinitionsBase.BodyFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BodyFontFamily", DataDefinitionsBase.BodyFontFamilyColumn, eudTheme.BodyFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "BODY_FONT_FAMILY");
						sbCommandValues.Append("@BodyFontFamily,");
					}
			
					if (eudTheme.LoadSpan.BodyFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BodyFontSize == null)
						{
							DataAccessService.AddParameter("@BodyFontSize", DataDefinitionsBase.BodyFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BodyFontSize", DataDefinitionsBase.BodyFontSizeColumn, eudTheme.BodyFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "BODY_FONT_SIZE");
						sbCommandValues.Append("@BodyFontSize,");
					}
			
					if (eudTheme.LoadSpan.BodyFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BodyFontWeight == null)
						{
							DataAccessService.AddParameter("@BodyFontWeight", DataDefinitionsBase.BodyFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BodyFontWeight", DataDefinitionsBase.BodyFontWeightColumn, eudTheme.BodyFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "BODY_FONT_WEIGHT");
						sbCommandValues.Append("@BodyFontWeight,");
					}
			
					if (eudTheme.LoadSpan.BodyFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BodyFontColor == null)
						{
							DataAccessService.AddParameter("@BodyFontColor", DataDefinitionsBase.BodyFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BodyFontColor", DataDefinitionsBase.BodyFontColorColumn, eudTheme.BodyFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "BODY_FONT_COLOR");
						sbCommandValues.Append("@BodyFontColor,");
					}
			
					// Whatever integer the entity holds, 0 included, is inserted when the property
					// is dirty.
					if (eudTheme.LoadSpan.NavigationWidth.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NavigationWidth", DataDefinitionsBase.NavigationWidthColumn, eudTheme.NavigationWidth);
	
						sbCommand.AppendFormat("[{0}],", "NAVIGATION_WIDTH");
						sbCommandValues.Append("@NavigationWidth,");
					}
			
					if (eudTheme.LoadSpan.HeaderHeight.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@HeaderHeight", DataDefinitionsBase.HeaderHeightColumn, eudTheme.HeaderHeight);
	
						sbCommand.AppendFormat("[{0}],", "HEADER_HEIGHT");
						sbCommandValues.Append("@HeaderHeight,");
					}
			
					if (eudTheme.LoadSpan.TitleFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleFontFamily == null)
						{
							DataAccessService.AddParameter("@TitleFontFamily", DataDefinitionsBase.TitleFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleFontFamily", DataDefinitionsBase.TitleFontFamilyColumn, eudTheme.TitleFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_FONT_FAMILY");
						sbCommandValues.Append("@TitleFontFamily,");
					}
			
					if (eudTheme.LoadSpan.TitleFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleFontSize == null)
						{
							DataAccessService.AddParameter("@TitleFontSize", DataDefinitionsBase.TitleFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleFontSize", DataDefinitionsBase.TitleFontSizeColumn, eudTheme.TitleFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_FONT_SIZE");
						sbCommandValues.Append("@TitleFontSize,");
					}
			
					if (eudTheme.LoadSpan.TitleFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleFontWeight == null)
						{
							DataAccessService.AddParameter("@TitleFontWeight", DataDefinitionsBase.TitleFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleFontWeight", DataDefinitionsBase.TitleFontWeightColumn, eudTheme.TitleFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_FONT_WEIGHT");
						sbCommandValues.Append("@TitleFontWeight,");
					}
			
					if (eudTheme.LoadSpan.TitleFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleFontColor == null)
						{
							DataAccessService.AddParameter("@TitleFontColor", DataDefinitionsBase.TitleFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleFontColor", DataDefinitionsBase.TitleFontColorColumn, eudTheme.TitleFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_FONT_COLOR");
						sbCommandValues.Append("@TitleFontColor,");
					}
			
					if (eudTheme.LoadSpan.TitleBackgroundFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleBackgroundFontFamily == null)
						{
							DataAccessService.AddParameter("@TitleBackgroundFontFamily", DataDefinitionsBase.TitleBackgroundFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleBackgroundFontFamily", DataDefinitionsBase.TitleBackgroundFontFamilyColumn, eudTheme.TitleBackgroundFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_BACKGROUND_FONT_FAMILY");
						sbCommandValues.Append("@TitleBackgroundFontFamily,");
					}
			
					if (eudTheme.LoadSpan.TitleBackgroundFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleBackgroundFontSize == null)
						{
							DataAccessService.AddParameter("@TitleBackgroundFontSize", DataDefinitionsBase.TitleBackgroundFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleBackgroundFontSize", DataDefinitionsBase.TitleBackgroundFontSizeColumn, eudTheme.TitleBackgroundFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_BACKGROUND_FONT_SIZE");
						sbCommandValues.Append("@TitleBackgroundFontSize,");
					}
			
					if (eudTheme.LoadSpan.TitleBackgroundFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleBackgroundFontWeight == null)
						{
							DataAccessService.AddParameter("@TitleBackgroundFontWeight", DataDefinitionsBase.TitleBackgroundFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleBackgroundFontWeight", DataDefinitionsBase.TitleBackgroundFontWeightColumn, eudTheme.TitleBackgroundFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_BACKGROUND_FONT_WEIGHT");
						sbCommandValues.Append("@TitleBackgroundFontWeight,");
					}
			
					if (eudTheme.LoadSpan.TitleBackgroundFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.TitleBackgroundFontColor == null)
						{
							DataAccessService.AddParameter("@TitleBackgroundFontColor", DataDefinitionsBase.TitleBackgroundFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@TitleBackgroundFontColor", DataDefinitionsBase.TitleBackgroundFontColorColumn, eudTheme.TitleBackgroundFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "TITLE_BACKGROUND_FONT_COLOR");
						sbCommandValues.Append("@TitleBackgroundFontColor,");
					}
			
					if (eudTheme.LoadSpan.BreadcrumbBackgroundColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BreadcrumbBackgroundColor == null)
						{
							DataAccessService.AddParameter("@BreadcrumbBackgroundColor", DataDefinitionsBase.BreadcrumbBackgroundColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BreadcrumbBackgroundColor", DataDefinitionsBase.BreadcrumbBackgroundColorColumn, eudTheme.BreadcrumbBackgroundColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "BREADCRUMB_BACKGROUND_COLOR");
						sbCommandValues.Append("@BreadcrumbBackgroundColor,");
					}
			
					if (eudTheme.LoadSpan.BreadcrumbFontFamily.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BreadcrumbFontFamily == null)
						{
							DataAccessService.AddParameter("@BreadcrumbFontFamily", DataDefinitionsBase.BreadcrumbFontFamilyColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BreadcrumbFontFamily", DataDefinitionsBase.BreadcrumbFontFamilyColumn, eudTheme.BreadcrumbFontFamily);
						}
	
						sbCommand.AppendFormat("[{0}],", "BREADCRUMB_FONT_FAMILY");
						sbCommandValues.Append("@BreadcrumbFontFamily,");
					}
			
					if (eudTheme.LoadSpan.BreadcrumbFontSize.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BreadcrumbFontSize == null)
						{
							DataAccessService.AddParameter("@BreadcrumbFontSize", DataDefinitionsBase.BreadcrumbFontSizeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BreadcrumbFontSize", DataDefinitionsBase.BreadcrumbFontSizeColumn, eudTheme.BreadcrumbFontSize);
						}
	
						sbCommand.AppendFormat("[{0}],", "BREADCRUMB_FONT_SIZE");
						sbCommandValues.Append("@BreadcrumbFontSize,");
					}
			
					if (eudTheme.LoadSpan.BreadcrumbFontWeight.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BreadcrumbFontWeight == null)
						{
							DataAccessService.AddParameter("@BreadcrumbFontWeight", DataDefinitionsBase.BreadcrumbFontWeightColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BreadcrumbFontWeight", DataDefinitionsBase.BreadcrumbFontWeightColumn, eudTheme.BreadcrumbFontWeight);
						}
	
						sbCommand.AppendFormat("[{0}],", "BREADCRUMB_FONT_WEIGHT");
						sbCommandValues.Append("@BreadcrumbFontWeight,");
					}
			
					// The last property in the shared order; whichever dirty property came last
					// leaves the trailing comma that is removed just below.
					if (eudTheme.LoadSpan.BreadcrumbFontColor.State == LoadSpanState.Dirty)
					{
						if (eudTheme.BreadcrumbFontColor == null)
						{
							DataAccessService.AddParameter("@BreadcrumbFontColor", DataDefinitionsBase.BreadcrumbFontColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BreadcrumbFontColor", DataDefinitionsBase.BreadcrumbFontColorColumn, eudTheme.BreadcrumbFontColor);
						}
	
						sbCommand.AppendFormat("[{0}],", "BREADCRUMB_FONT_COLOR");
						sbCommandValues.Append("@BreadcrumbFontColor,");
					}
					// Drops the trailing comma from both lists. Example with only Name and
					// HeaderHeight dirty: "INSERT INTO EUD_THEMES ([NAME],[HEADER_HEIGHT]) VALUES
					// (@Name,@HeaderHeight)".
					sbCommand.Remove(sbCommand.Length - 1, 1);
					sbCommandValues.Remove(sbCommandValues.Length - 1, 1);
					sbCommandValues.Append(")");
					
					// The VALUES text is closed first and appended after the column list's closing
					// parenthesis, giving the two-part INSERT shape.
					sbCommand.Append(")");
					sbCommand.Append(sbCommandValues.ToString());
				}
				else
				{
					// DEFAULT VALUES still takes the SCOPE_IDENTITY assignment added below, so an
					// all-default row also reports its generated key.
					sbCommand.Append(" DEFAULT VALUES");
				}
				
				// @identifier is declared as an Int32 output parameter and set from
				// SCOPE_IDENTITY() in the same command text, so it receives the identity value
				// created within this batch's scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// For the default case the final text is "INSERT INTO EUD_THEMES DEFAULT VALUES
				// SET @identifier = SCOPE_IDENTITY()".
				sbCommand.Append(" SET @identifier = SCOPE_IDENTITY()");
				// The command runs as plain text, with all parameters bound above it.
				DataAccessService.Execute(CommandType.Text, sbCommand.ToString());
				// The output value can only be read after Execute returns, which is why this is
				// the last step inside the try.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// Only SqlException number 1205, which the log text calls a deadlock or connection
				// error, is retried, and only while the flag is still true. Any other
				// SqlException, or a second 1205, is rethrown by throw; with its stack trace
				// intact.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					// The warning carries ExceptionManager.BuildMessage(ex) after a newline, so
					// the first failure is recorded even when the retry succeeds.
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					// Parameters are cleared before the recursive call because the retry adds each
					// of them again from the entity.
					DataAccessService.ClearParameters();
					this.Insert(eudTheme, false);
					// This return matters: the inner call has already set the identifier, and
					// falling through would run SetIdentifier with this call's unread local 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after success, after a rethrow and after the retry, so the shared parameter
				// list is empty however the method leaves.
				DataAccessService.ClearParameters();
			}
			
			// Reached only after Execute and GetParameterValue succeed in this call; a thrown
			// exception skips it and leaves the entity's identifier unchanged.
			eudTheme.SetIdentifier(identifier);
		}
		#endregion
		
		#region Update Methods
		/// <summary>
		/// The public entry point, with one retry allowed; the private overload below carries the
		/// flag.
		/// </summary>
		internal virtual void Update(EudTheme eudTheme)
		{
			this.Update(eudTheme, true);
		}
	
		/// <summary>
		/// Builds UPDATE EUD_THEMES SET with one assignment per dirty property, filters on the
		/// entity's Identifier, and executes it as text. Nothing is returned, and the entity's own
		/// state is not changed by this method.
		/// </summary>
		private void Update(EudTheme eudTheme, bool reTryOnSqlException)
		{
			// Update uses the two-argument ValidateEntity form, unlike Insert, before reading
			// eudTheme.LoadSpan.
			this.ValidateEntity(eudTheme, "eudTheme");
			this.ValidateLoadSpan(eudTheme.LoadSpan, "eudTheme.LoadSpan");
			
			// When IsBaseDirty is false, the method returns before any SQL is built or any
			// parameter is added, so no cleanup is needed on this path.
			if (!eudTheme.LoadSpan.IsBaseDirty)
			{
				return;
			}
		
			// The SET list is built from "[COLUMN] = @Param," fragments, in the same property
			// order as Insert.
			StringBuilder sbCommand = new StringBuilder("UPDATE EUD_THEMES SET ");

			try
			{
				// Text, colour, size and integer properties are passed to AddParameter as the
				// entity holds them; in this method only the two binary properties have an
				// explicit null-to-DBNull.Value branch.
				if (eudTheme.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, eudTheme.Name);
					sbCommand.AppendFormat("[{0}]{1}", "NAME", " = @Name,");
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderBackgroundColor", DataDefinitionsBase.HeaderBackgroundColorColumn, eudTheme.HeaderBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_BACKGROUND_COLOR", " = @HeaderBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundImageName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderBackgroundImageName", DataDefinitionsBase.HeaderBackgroundImageNameColumn, eudTheme.HeaderBackgroundImageName);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_BACKGROUND_IMAGE_NAME", " = @HeaderBackgroundImageName,");
				}
			
				// A null image array is sent as DBNull.Value, which stores NULL in place of the
				// current image.
				if (eudTheme.LoadSpan.HeaderBackgroundImage.State == LoadSpanState.Dirty)
				{
					if (eudTheme.HeaderBackgroundImage == null)
					{
						DataAccessService.AddParameter("@HeaderBackgroundImage", DataDefinitionsBase.HeaderBackgroundImageColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@HeaderBackgroundImage", DataDefinitionsBase.HeaderBackgroundImageColumn, eudTheme.HeaderBackgroundImage);
					}
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_BACKGROUND_IMAGE", " = @HeaderBackgroundImage,");
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundImageEnabled.State == LoadSpanState.Dirty)
				{
					// Bit columns are bound directly, as in Insert.
					DataAccessService.AddParameter("@HeaderBackgroundImageEnabled", DataDefinitionsBase.HeaderBackgroundImageEnabledColumn, eudTheme.HeaderBackgroundImageEnabled);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_BACKGROUND_IMAGE_ENABLED", " = @HeaderBackgroundImageEnabled,");
				}
			
				if (eudTheme.LoadSpan.HeaderLogoBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderLogoBackgroundColor", DataDefinitionsBase.HeaderLogoBackgroundColorColumn, eudTheme.HeaderLogoBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_LOGO_BACKGROUND_COLOR", " = @HeaderLogoBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.HeaderLogoName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderLogoName", DataDefinitionsBase.HeaderLogoNameColumn, eudTheme.HeaderLogoName);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_LOGO_NAME", " = @HeaderLogoName,");
				}
			
				if (eudTheme.LoadSpan.HeaderLogo.State == LoadSpanState.Dirty)
				{
					if (eudTheme.HeaderLogo == null)
					{
						DataAccessService.AddParameter("@HeaderLogo", DataDefinitionsBase.HeaderLogoColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@HeaderLogo", DataDefinitionsBase.HeaderLogoColumn, eudTheme.HeaderLogo);
					}
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_LOGO", " = @HeaderLogo,");
				}
			
				if (eudTheme.LoadSpan.HeaderLogoEnabled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderLogoEnabled", DataDefinitionsBase.HeaderLogoEnabledColumn, eudTheme.HeaderLogoEnabled);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_LOGO_ENABLED", " = @HeaderLogoEnabled,");
				}
			
				if (eudTheme.LoadSpan.NavigationBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationBackgroundColor", DataDefinitionsBase.NavigationBackgroundColorColumn, eudTheme.NavigationBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_BACKGROUND_COLOR", " = @NavigationBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentBackgroundColor", DataDefinitionsBase.NavigationContentBackgroundColorColumn, eudTheme.NavigationContentBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_BACKGROUND_COLOR", " = @NavigationContentBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentHeaderFontFamily", DataDefinitionsBase.NavigationContentHeaderFontFamilyColumn, eudTheme.NavigationContentHeaderFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_HEADER_FONT_FAMILY", " = @NavigationContentHeaderFontFamily,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentHeaderFontSize", DataDefinitionsBase.NavigationContentHeaderFontSizeColumn, eudTheme.NavigationContentHeaderFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_HEADER_FONT_SIZE", " = @NavigationContentHeaderFontSize,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentHeaderFontWeight", DataDefinitionsBase.NavigationContentHeaderFontWeightColumn, eudTheme.NavigationContentHeaderFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_HEADER_FONT_WEIGHT", " = @NavigationContentHeaderFontWeight,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentHeaderFontColor", DataDefinitionsBase.NavigationContentHeaderFontColorColumn, eudTheme.NavigationContentHeaderFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_HEADER_FONT_COLOR", " = @NavigationContentHeaderFontColor,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentFontFamily", DataDefinitionsBase.NavigationContentFontFamilyColumn, eudTheme.NavigationContentFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_FONT_FAMILY", " = @NavigationContentFontFamily,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentFontSize", DataDefinitionsBase.NavigationContentFontSizeColumn, eudTheme.NavigationContentFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_FONT_SIZE", " = @NavigationContentFontSize,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentFontWeight", DataDefinitionsBase.NavigationContentFontWeightColumn, eudTheme.NavigationContentFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_FONT_WEIGHT", " = @NavigationContentFontWeight,");
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NavigationContentFontColor", DataDefinitionsBase.NavigationContentFontColorColumn, eudTheme.NavigationContentFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_CONTENT_FONT_COLOR", " = @NavigationContentFontColor,");
				}
			
				if (eudTheme.LoadSpan.BodyBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BodyBackgroundColor", DataDefinitionsBase.BodyBackgroundColorColumn, eudTheme.BodyBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "BODY_BACKGROUND_COLOR", " = @BodyBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.BodyFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BodyFontFamily", DataDefinitionsBase.BodyFontFamilyColumn, eudTheme.BodyFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "BODY_FONT_FAMILY", " = @BodyFontFamily,");
				}
			
				if (eudTheme.LoadSpan.BodyFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BodyFontSize", DataDefinitionsBase.BodyFontSizeColumn, eudTheme.BodyFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "BODY_FONT_SIZE", " = @BodyFontSize,");
				}
			
				if (eudTheme.LoadSpan.BodyFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BodyFontWeight", DataDefinitionsBase.BodyFontWeightColumn, eudTheme.BodyFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "BODY_FONT_WEIGHT", " = @BodyFontWeight,");
				}
			
				if (eudTheme.LoadSpan.BodyFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BodyFontColor", DataDefinitionsBase.BodyFontColorColumn, eudTheme.BodyFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "BODY_FONT_COLOR", " = @BodyFontColor,");
				}
			
				if (eudTheme.LoadSpan.NavigationWidth.State == LoadSpanState.Dirty)
				{
					// The integer settings are bound directly, 0 included, as in Insert.
					DataAccessService.AddParameter("@NavigationWidth", DataDefinitionsBase.NavigationWidthColumn, eudTheme.NavigationWidth);
					sbCommand.AppendFormat("[{0}]{1}", "NAVIGATION_WIDTH", " = @NavigationWidth,");
				}
			
				if (eudTheme.LoadSpan.HeaderHeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@HeaderHeight", DataDefinitionsBase.HeaderHeightColumn, eudTheme.HeaderHeight);
					sbCommand.AppendFormat("[{0}]{1}", "HEADER_HEIGHT", " = @HeaderHeight,");
				}
			
				if (eudTheme.LoadSpan.TitleFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleFontFamily", DataDefinitionsBase.TitleFontFamilyColumn, eudTheme.TitleFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_FONT_FAMILY", " = @TitleFontFamily,");
				}
			
				if (eudTheme.LoadSpan.TitleFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleFontSize", DataDefinitionsBase.TitleFontSizeColumn, eudTheme.TitleFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_FONT_SIZE", " = @TitleFontSize,");
				}
			
				if (eudTheme.LoadSpan.TitleFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleFontWeight", DataDefinitionsBase.TitleFontWeightColumn, eudTheme.TitleFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_FONT_WEIGHT", " = @TitleFontWeight,");
				}
			
				if (eudTheme.LoadSpan.TitleFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleFontColor", DataDefinitionsBase.TitleFontColorColumn, eudTheme.TitleFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_FONT_COLOR", " = @TitleFontColor,");
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleBackgroundFontFamily", DataDefinitionsBase.TitleBackgroundFontFamilyColumn, eudTheme.TitleBackgroundFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_BACKGROUND_FONT_FAMILY", " = @TitleBackgroundFontFamily,");
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleBackgroundFontSize", DataDefinitionsBase.TitleBackgroundFontSizeColumn, eudTheme.TitleBackgroundFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_BACKGROUND_FONT_SIZE", " = @TitleBackgroundFontSize,");
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleBackgroundFontWeight", DataDefinitionsBase.TitleBackgroundFontWeightColumn, eudTheme.TitleBackgroundFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_BACKGROUND_FONT_WEIGHT", " = @TitleBackgroundFontWeight,");
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TitleBackgroundFontColor", DataDefinitionsBase.TitleBackgroundFontColorColumn, eudTheme.TitleBackgroundFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "TITLE_BACKGROUND_FONT_COLOR", " = @TitleBackgroundFontColor,");
				}
			
				if (eudTheme.LoadSpan.BreadcrumbBackgroundColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BreadcrumbBackgroundColor", DataDefinitionsBase.BreadcrumbBackgroundColorColumn, eudTheme.BreadcrumbBackgroundColor);
					sbCommand.AppendFormat("[{0}]{1}", "BREADCRUMB_BACKGROUND_COLOR", " = @BreadcrumbBackgroundColor,");
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontFamily.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BreadcrumbFontFamily", DataDefinitionsBase.BreadcrumbFontFamilyColumn, eudTheme.BreadcrumbFontFamily);
					sbCommand.AppendFormat("[{0}]{1}", "BREADCRUMB_FONT_FAMILY", " = @BreadcrumbFontFamily,");
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BreadcrumbFontSize", DataDefinitionsBase.BreadcrumbFontSizeColumn, eudTheme.BreadcrumbFontSize);
					sbCommand.AppendFormat("[{0}]{1}", "BREADCRUMB_FONT_SIZE", " = @BreadcrumbFontSize,");
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontWeight.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BreadcrumbFontWeight", DataDefinitionsBase.BreadcrumbFontWeightColumn, eudTheme.BreadcrumbFontWeight);
					sbCommand.AppendFormat("[{0}]{1}", "BREADCRUMB_FONT_WEIGHT", " = @BreadcrumbFontWeight,");
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BreadcrumbFontColor", DataDefinitionsBase.BreadcrumbFontColorColumn, eudTheme.BreadcrumbFontColor);
					sbCommand.AppendFormat("[{0}]{1}", "BREADCRUMB_FONT_COLOR", " = @BreadcrumbFontColor,");
				}
				// Removes the last comma, then adds the key filter. Example with Name and
				// BodyFontSize dirty: "UPDATE EUD_THEMES SET [NAME] = @Name,[BODY_FONT_SIZE] =
				// @BodyFontSize WHERE ID = @identifier".
				sbCommand.Remove(sbCommand.Length - 1, 1);
				sbCommand.Append(" WHERE ID = @identifier");
				// @identifier is bound last, after the column parameters; ID itself never appears
				// in the SET list.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudTheme.Identifier);
				DataAccessService.Execute(CommandType.Text, sbCommand.ToString());
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				// The same single retry on error 1205 as Insert. No statement follows the try
				// block, so the method ends once the recursive call returns.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					// Cleared first because the recursive Update binds every dirty property and
					// @identifier again.
					DataAccessService.ClearParameters();
					this.Update(eudTheme, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the shared parameter list after success, rethrow or retry alike.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region Load Methods

		
		protected EudTheme Load(Fenvolia.cSupport.Entities.Generated.EudThemeBase eudTheme)
		{
			this.ValidateEntity(eudTheme, "eudTheme");
			EntityQuery entityQuery = new EntityQuery();
			// CustomWhereCondition is raw SQL text; the key value itself travels as a parameter
			// rather than being written into the string.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "EUD_THEMES", "ID");
			try
			{
				// The parameter is added before the inner Load runs and cleared only in this
				// method's finally. The inner overload does not clear parameters, so @identifier
				// stays bound across its retry.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudTheme.Identifier);
				return Load(eudTheme, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// The entry point for a caller-supplied query. This overload adds no parameters, so any
		/// the query refers to must already be bound in DataAccessService.
		/// </summary>
		protected EudTheme Load(Fenvolia.cSupport.Entities.Generated.EudThemeBase eudTheme, EntityQuery entityQuery)
		{
			return this.Load(eudTheme, entityQuery, true);
		}
		
		/// <summary>
		/// Reads the first row of the query into the given entity. No row, or a null reader, throws
		/// EntryNotFoundException carrying the Identifier; any rows after the first are ignored.
		/// </summary>
		private EudTheme Load(Fenvolia.cSupport.Entities.Generated.EudThemeBase eudTheme, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Only the entity is checked here; GetReader validates the load span taken from it.
			this.ValidateEntity(eudTheme, "eudTheme");
			// Declared outside the try so that both the catch and the finally can close it.
			IDataReader reader = null;
			
			try
			{
				// This GetReader overload passes 30 as commandTimeout, so entityQuery.SqlTimeout
				// is not consulted on this path.
				reader = GetReader(eudTheme.LoadSpan, entityQuery);
	
				if (null != reader && reader.Read())
				{
					// The cast requires the runtime type to be EudTheme; any other subclass of
					// EudThemeBase raises InvalidCastException here.
					return this.LoadFromReader((EudTheme)eudTheme, reader);
				}
				else
				{
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// The Identifier goes into AdditionalInformation as a string, so the missing
					// key travels with the exception.
					entryNotFoundException.AdditionalInformation.Add("Identifier", eudTheme.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					// The reader from the failed attempt is closed before the retry opens its own;
					// the finally block calls Close on this same reader again on the way out.
					if (null != reader)
					{
						reader.Close();
					}
					
					return this.Load(eudTheme, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}
	
		/// <summary>
		/// Creates a new entity from the first row instead of filling one, taking its key from the
		/// ID column and sharing the caller's loadSpan.
		/// </summary>
		protected EudTheme Load(EudThemeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		
		private EudTheme Load(EudThemeLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// The load span is checked here, and GetReader checks it again before building the
			// select.
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
	
				if (null != reader && reader.Read())
				{
					// ID is read with 0 as the default argument and becomes the new entity's
					// identifier before LoadFromReader copies the remaining columns.
					return this.LoadFromReader(new Fenvolia.cSupport.Entities.EudTheme(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					// Unlike the entity-based overload, no row gives null rather than an
					// exception, so callers must check the result.
					return null;
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					if (null != reader)
					{
						reader.Close();
					}
					
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}
		
		
			
		/// <summary>
		/// Chooses the command timeout: entityQuery.SqlTimeout when a query is given, otherwise 30.
		/// A null entityQuery is accepted, and the select then has no join, where or sort, so it
		/// returns every row.
		/// </summary>
		protected virtual EudThemeCollection LoadCollection(EudThemeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		
		/// <summary>
		/// Takes an explicit timeout and enables the single 1205 retry.
		/// </summary>
		protected virtual EudThemeCollection LoadCollection(EudThemeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
			
		/// <summary>
		/// Reads every row into a new EudThemeCollection, one EudTheme per row built from that
		/// row's ID and the shared loadSpan. An empty result returns an empty collection, never
		/// null.
		/// </summary>
		private EudThemeCollection LoadCollection(EudThemeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// The collection is created before the query runs, so it can be returned empty when no
			// row comes back.
			EudThemeCollection eudThemeCollection = new EudThemeCollection();
			
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
	
				if (null != reader && reader.Read())
				{
					// IsLoading is raised only while rows are being added, and only when at least
					// one row exists; an empty result never touches it.
					eudThemeCollection.IsLoading = true;
	
					// The Read in the if condition has already moved to the first row, so that row
					// is loaded here before the while loop moves to the second.
					var eudTheme = new EudTheme(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
	
					eudThemeCollection.Add(
						this.LoadFromReader(eudTheme, reader));
	
					while (reader.Read())
					{
	
						// Each row gets its own EudTheme instance, but every instance holds the
						// same loadSpan object that was passed in.
						eudTheme = new EudTheme(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
	
						eudThemeCollection.Add(
							this.LoadFromReader(eudTheme, reader));
					}
	
					// Lowered only after the last row. If a read throws part-way, the collection
					// is either dropped along with the exception or replaced by the retry's new
					// one.
					eudThemeCollection.IsLoading = false;
				}		
				
				return eudThemeCollection;
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					if (null != reader)
					{
						reader.Close();
					}
					
					// The retry builds a fresh collection, so rows added before the failure are
					// dropped rather than counted twice.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}
		
		
		/// <summary>
		/// Returns the number of entries satisfying the criteria provided through an EntityQuery.
		/// </summary>
		/// <param name="entityQuery"></param>
		/// <returns></returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Uses the same timeout rule as LoadCollection: the query's SqlTimeout, or 30 when
			// entityQuery is null. With a null query every row in EUD_THEMES is counted.
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}
		
		/// <summary>
		/// Returns the number of entries satisfying the criteria provided through an EntityQuery.
		/// </summary>
		/// <param name="entityQuery"></param>
		/// <param name="commandTimeout"></param>
		/// <returns></returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns the number of entries satisfying the criteria provided through an EntityQuery.
		/// </summary>
		/// <param name="entityQuery"></param>
		/// <returns></returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Counts EUD_THEMES.ID with the query's join and resolved where clause but no sort or
			// paging, so the total ignores StartRowIndex and MaximumRows. With no query the text
			// is "SELECT COUNT(EUD_THEMES.ID) FROM EUD_THEMES".
			StringBuilder sbCommand = new StringBuilder();
			sbCommand.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "EUD_THEMES", "ID");
			
			if (entityQuery != null)
			{
				sbCommand.Append(entityQuery.GetJoinStatement(null));
				// ResolvePropertyName is passed as the delegate that maps property names in the
				// where clause to EUD_THEMES columns.
				sbCommand.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
	
			try
			{
				// ExecuteScalar's object result is unboxed straight to int, which matches the int
				// type that COUNT returns on SQL Server.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sbCommand.ToString(), commandTimeout);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Warning);
					
					// No parameters are cleared before this retry, so any the caller bound for the
					// where clause are still present for the second attempt.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		
	
		
		
		/// <summary>
		/// The default overload, used by both single-row Load methods and GetDuplicateEntity; it
		/// passes 30 as commandTimeout.
		/// </summary>
		protected IDataReader GetReader(EudThemeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}
	    
	    /// <summary>
	    /// Builds the SELECT text from the load span and query, executes it, and returns an open
	    /// reader that the caller must close. Every caller in this class closes it in a finally
	    /// block.
	    /// </summary>
	    protected IDataReader GetReader(EudThemeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
	    {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;	    
	        string commandText = this.GetSelectStatement(loadSpan, entityQuery);
	        // The reader comes back through an out parameter, so a null reader is possible, which
	        // is why callers test for null before Read.
	        DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);
	        return reader;
	    }
		
		
		#region LoadFromReader Methods
	    
	    /// <summary>
	    /// Copies the reader's current row into eudTheme and returns that same instance. A property
	    /// is read only when the span requests it and it is not Dirty, the same test
	    /// GetColumnsToSelect uses. Every column asked for here is therefore in the reader;
	    /// changing one test without the other would request a missing column or leave a selected
	    /// one unread.
	    /// </summary>
	    protected EudTheme LoadFromReader(EudTheme eudTheme, IDataReader reader)
	    {
			this.ValidateEntity(eudTheme, "eudTheme");
			
			// When LoadProperties is false nothing is read, and the entity comes back with only
			// the values it already held, such as its identifier.
			if (eudTheme.LoadSpan.LoadProperties)
			{
				// SetLoadingStatus(true) here and SetLoadingStatus(false) at the end bracket every
				// property assignment below.
				eudTheme.SetLoadingStatus(true);
	
				// Skipping Dirty properties keeps unsaved edits from being overwritten by stored
				// values. Text columns pass string.Empty as the default argument to
				// GetValueFromReader.
				if (eudTheme.LoadSpan.Name.Load && eudTheme.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					eudTheme.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);	
				}
			
				// Each block reads by the column name it passes, so the positional order of
				// columns in the select does not have to match the order of these blocks.
				if (eudTheme.LoadSpan.HeaderBackgroundColor.Load && eudTheme.LoadSpan.HeaderBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "HEADER_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundImageName.Load && eudTheme.LoadSpan.HeaderBackgroundImageName.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderBackgroundImageName = DataAccessHelper.GetValueFromReader(reader, "HEADER_BACKGROUND_IMAGE_NAME", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundImage.Load && eudTheme.LoadSpan.HeaderBackgroundImage.State != LoadSpanState.Dirty)
				{
					// The images pass null as the default, and the result is cast to byte[], so
					// the property ends up as an array or null.
					eudTheme.HeaderBackgroundImage = (byte[])DataAccessHelper.GetValueFromReader(reader, "HEADER_BACKGROUND_IMAGE", null);	
				}
			
				if (eudTheme.LoadSpan.HeaderBackgroundImageEnabled.Load && eudTheme.LoadSpan.HeaderBackgroundImageEnabled.State != LoadSpanState.Dirty)
				{
					// Bit columns pass false as the default argument.
					eudTheme.HeaderBackgroundImageEnabled = DataAccessHelper.GetValueFromReader(reader, "HEADER_BACKGROUND_IMAGE_ENABLED", false);	
				}
			
				if (eudTheme.LoadSpan.HeaderLogoBackgroundColor.Load && eudTheme.LoadSpan.HeaderLogoBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderLogoBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "HEADER_LOGO_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.HeaderLogoName.Load && eudTheme.LoadSpan.HeaderLogoName.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderLogoName = DataAccessHelper.GetValueFromReader(reader, "HEADER_LOGO_NAME", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.HeaderLogo.Load && eudTheme.LoadSpan.HeaderLogo.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderLogo = (byte[])DataAccessHelper.GetValueFromReader(reader, "HEADER_LOGO", null);	
				}
			
				if (eudTheme.LoadSpan.HeaderLogoEnabled.Load && eudTheme.LoadSpan.HeaderLogoEnabled.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderLogoEnabled = DataAccessHelper.GetValueFromReader(reader, "HEADER_LOGO_ENABLED", false);	
				}
			
				if (eudTheme.LoadSpan.NavigationBackgroundColor.Load && eudTheme.LoadSpan.NavigationBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentBackgroundColor.Load && eudTheme.LoadSpan.NavigationContentBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontFamily.Load && eudTheme.LoadSpan.NavigationContentHeaderFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentHeaderFontFamily = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_HEADER_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontSize.Load && eudTheme.LoadSpan.NavigationContentHeaderFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentHeaderFontSize = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_HEADER_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontWeight.Load && eudTheme.LoadSpan.NavigationContentHeaderFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentHeaderFontWeight = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_HEADER_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentHeaderFontColor.Load && eudTheme.LoadSpan.NavigationContentHeaderFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentHeaderFontColor = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_HEADER_FONT_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontFamily.Load && eudTheme.LoadSpan.NavigationContentFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentFontFamily = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontSize.Load && eudTheme.LoadSpan.NavigationContentFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentFontSize = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontWeight.Load && eudTheme.LoadSpan.NavigationContentFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentFontWeight = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationContentFontColor.Load && eudTheme.LoadSpan.NavigationContentFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.NavigationContentFontColor = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_CONTENT_FONT_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BodyBackgroundColor.Load && eudTheme.LoadSpan.BodyBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.BodyBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "BODY_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BodyFontFamily.Load && eudTheme.LoadSpan.BodyFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.BodyFontFamily = DataAccessHelper.GetValueFromReader(reader, "BODY_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BodyFontSize.Load && eudTheme.LoadSpan.BodyFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.BodyFontSize = DataAccessHelper.GetValueFromReader(reader, "BODY_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BodyFontWeight.Load && eudTheme.LoadSpan.BodyFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.BodyFontWeight = DataAccessHelper.GetValueFromReader(reader, "BODY_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BodyFontColor.Load && eudTheme.LoadSpan.BodyFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.BodyFontColor = DataAccessHelper.GetValueFromReader(reader, "BODY_FONT_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.NavigationWidth.Load && eudTheme.LoadSpan.NavigationWidth.State != LoadSpanState.Dirty)
				{
					// The two integer columns pass 0 as the default argument.
					eudTheme.NavigationWidth = DataAccessHelper.GetValueFromReader(reader, "NAVIGATION_WIDTH", 0);	
				}
			
				if (eudTheme.LoadSpan.HeaderHeight.Load && eudTheme.LoadSpan.HeaderHeight.State != LoadSpanState.Dirty)
				{
					eudTheme.HeaderHeight = DataAccessHelper.GetValueFromReader(reader, "HEADER_HEIGHT", 0);	
				}
			
				if (eudTheme.LoadSpan.TitleFontFamily.Load && eudTheme.LoadSpan.TitleFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleFontFamily = DataAccessHelper.GetValueFromReader(reader, "TITLE_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleFontSize.Load && eudTheme.LoadSpan.TitleFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleFontSize = DataAccessHelper.GetValueFromReader(reader, "TITLE_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleFontWeight.Load && eudTheme.LoadSpan.TitleFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleFontWeight = DataAccessHelper.GetValueFromReader(reader, "TITLE_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleFontColor.Load && eudTheme.LoadSpan.TitleFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleFontColor = DataAccessHelper.GetValueFromReader(reader, "TITLE_FONT_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontFamily.Load && eudTheme.LoadSpan.TitleBackgroundFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleBackgroundFontFamily = DataAccessHelper.GetValueFromReader(reader, "TITLE_BACKGROUND_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontSize.Load && eudTheme.LoadSpan.TitleBackgroundFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleBackgroundFontSize = DataAccessHelper.GetValueFromReader(reader, "TITLE_BACKGROUND_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontWeight.Load && eudTheme.LoadSpan.TitleBackgroundFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleBackgroundFontWeight = DataAccessHelper.GetValueFromReader(reader, "TITLE_BACKGROUND_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.TitleBackgroundFontColor.Load && eudTheme.LoadSpan.TitleBackgroundFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.TitleBackgroundFontColor = DataAccessHelper.GetValueFromReader(reader, "TITLE_BACKGROUND_FONT_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BreadcrumbBackgroundColor.Load && eudTheme.LoadSpan.BreadcrumbBackgroundColor.State != LoadSpanState.Dirty)
				{
					eudTheme.BreadcrumbBackgroundColor = DataAccessHelper.GetValueFromReader(reader, "BREADCRUMB_BACKGROUND_COLOR", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontFamily.Load && eudTheme.LoadSpan.BreadcrumbFontFamily.State != LoadSpanState.Dirty)
				{
					eudTheme.BreadcrumbFontFamily = DataAccessHelper.GetValueFromReader(reader, "BREADCRUMB_FONT_FAMILY", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontSize.Load && eudTheme.LoadSpan.BreadcrumbFontSize.State != LoadSpanState.Dirty)
				{
					eudTheme.BreadcrumbFontSize = DataAccessHelper.GetValueFromReader(reader, "BREADCRUMB_FONT_SIZE", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontWeight.Load && eudTheme.LoadSpan.BreadcrumbFontWeight.State != LoadSpanState.Dirty)
				{
					eudTheme.BreadcrumbFontWeight = DataAccessHelper.GetValueFromReader(reader, "BREADCRUMB_FONT_WEIGHT", string.Empty);	
				}
			
				if (eudTheme.LoadSpan.BreadcrumbFontColor.Load && eudTheme.LoadSpan.BreadcrumbFontColor.State != LoadSpanState.Dirty)
				{
					eudTheme.BreadcrumbFontColor = DataAccessHelper.GetValueFromReader(reader, "BREADCRUMB_FONT_COLOR", string.Empty);	
				}
	
				// The loading status is reset only after every requested column has been assigned.
				eudTheme.SetLoadingStatus(false);
			}
	
			// Returns the instance it was given, whether or not any property was read.
			return eudTheme;
	    }
		#endregion
		
		/// <summary>
		/// Produces the full SELECT text for a load span and an optional query. Without paging the
		/// text is SELECT columns FROM EUD_THEMES, then the join, the resolved where clause and an
		/// optional ORDER BY. With paging, the same select gains a ROW_NUMBER column and is wrapped
		/// in an outer query that keeps one page.
		/// </summary>
		protected string GetSelectStatement(EudThemeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder sbCommand = new StringBuilder("SELECT ");
			// Kept in a variable because the paging wrapper below reuses it as the outer column
			// list.
			string selectClause = this.GetColumnsToSelect(loadSpan);
			sbCommand.Append(selectClause);

			// Paging applies only when a query is given and EnablePaging is true; the RowNum
			// column here and the wrapper below test the same condition.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER() requires an ORDER BY, so without a sort expression the rows are
				// numbered by EUD_THEMES.ID.
				sbCommand.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sbCommand.Append(string.Format("{0}.{1}", "EUD_THEMES", "ID"));
				}
				else
				{
					// The sort is resolved through ResolvePropertyName before it goes into
					// OVER(ORDER BY ...); for example, "Name DESC" becomes "EUD_THEMES.NAME DESC".
					sbCommand.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				
				sbCommand.Append(") as RowNum");
			}
			
			// FROM comes after the optional RowNum column and ends with a space, which is where
			// the query's join and where text begin.
			sbCommand.AppendFormat(" FROM {0} ", "EUD_THEMES");

			
			if (entityQuery != null)
			{
				// GetJoinStatement receives null here, as it does in GetCollectionCount.
				sbCommand.Append(entityQuery.GetJoinStatement(null));
				sbCommand.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// A plain ORDER BY is added only without paging; with paging, the order is carried by
			// RowNum and applied by the outer ORDER BY RowNum.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sbCommand.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is aliased as EUD_THEMES, so the outer column list, qualified as
				// EUD_THEMES.X, still resolves against it. Example: StartRowIndex 20 and
				// MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30, the 21st to 30th rows
				// inclusive.
				sbCommand.Insert(0, string.Format("SELECT {0} FROM (", selectClause));
				sbCommand.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "EUD_THEMES", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return sbCommand.ToString();
		}
		
		/// <summary>
		/// Always starts with EUD_THEMES.ID, which the collection, query-based and duplicate loads
		/// read to build each EudTheme, then adds each property whose Load flag is set and whose
		/// state is not Dirty. Example: a span loading only Name and NavigationWidth gives
		/// "EUD_THEMES.ID, EUD_THEMES.[NAME], EUD_THEMES.[NAVIGATION_WIDTH]". Within this class it
		/// is called only from GetSelectStatement, which validates loadSpan first.
		/// </summary>
		protected string GetColumnsToSelect(EudThemeLoadSpan loadSpan)
		{
			StringBuilder sbColumns = new StringBuilder();
			sbColumns.AppendFormat("{0}.{1}", "EUD_THEMES", "ID");
			
			// Dirty properties are left out even when requested, to match LoadFromReader, which
			// would not overwrite them anyway.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAME");
			}
			
			if (loadSpan.HeaderBackgroundColor.Load && loadSpan.HeaderBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_BACKGROUND_COLOR");
			}
			
			if (loadSpan.HeaderBackgroundImageName.Load && loadSpan.HeaderBackgroundImageName.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_BACKGROUND_IMAGE_NAME");
			}
			
			// The binary image columns are fetched only when the span asks for them, so selects
			// that leave them out carry no image bytes.
			if (loadSpan.HeaderBackgroundImage.Load && loadSpan.HeaderBackgroundImage.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_BACKGROUND_IMAGE");
			}
			
			if (loadSpan.HeaderBackgroundImageEnabled.Load && loadSpan.HeaderBackgroundImageEnabled.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_BACKGROUND_IMAGE_ENABLED");
			}
			
			if (loadSpan.HeaderLogoBackgroundColor.Load && loadSpan.HeaderLogoBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_LOGO_BACKGROUND_COLOR");
			}
			
			if (loadSpan.HeaderLogoName.Load && loadSpan.HeaderLogoName.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_LOGO_NAME");
			}
			
			if (loadSpan.HeaderLogo.Load && loadSpan.HeaderLogo.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_LOGO");
			}
			
			if (loadSpan.HeaderLogoEnabled.Load && loadSpan.HeaderLogoEnabled.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_LOGO_ENABLED");
			}
			
			if (loadSpan.NavigationBackgroundColor.Load && loadSpan.NavigationBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_BACKGROUND_COLOR");
			}
			
			if (loadSpan.NavigationContentBackgroundColor.Load && loadSpan.NavigationContentBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_BACKGROUND_COLOR");
			}
			
			if (loadSpan.NavigationContentHeaderFontFamily.Load && loadSpan.NavigationContentHeaderFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_HEADER_FONT_FAMILY");
			}
			
			if (loadSpan.NavigationContentHeaderFontSize.Load && loadSpan.NavigationContentHeaderFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_HEADER_FONT_SIZE");
			}
			
			if (loadSpan.NavigationContentHeaderFontWeight.Load && loadSpan.NavigationContentHeaderFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_HEADER_FONT_WEIGHT");
			}
			
			if (loadSpan.NavigationContentHeaderFontColor.Load && loadSpan.NavigationContentHeaderFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_HEADER_FONT_COLOR");
			}
			
			if (loadSpan.NavigationContentFontFamily.Load && loadSpan.NavigationContentFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_FONT_FAMILY");
			}
			
			if (loadSpan.NavigationContentFontSize.Load && loadSpan.NavigationContentFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_FONT_SIZE");
			}
			
			if (loadSpan.NavigationContentFontWeight.Load && loadSpan.NavigationContentFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_FONT_WEIGHT");
			}
			
			if (loadSpan.NavigationContentFontColor.Load && loadSpan.NavigationContentFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_CONTENT_FONT_COLOR");
			}
			
			if (loadSpan.BodyBackgroundColor.Load && loadSpan.BodyBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BODY_BACKGROUND_COLOR");
			}
			
			if (loadSpan.BodyFontFamily.Load && loadSpan.BodyFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BODY_FONT_FAMILY");
			}
			
			if (loadSpan.BodyFontSize.Load && loadSpan.BodyFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BODY_FONT_SIZE");
			}
			
			if (loadSpan.BodyFontWeight.Load && loadSpan.BodyFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BODY_FONT_WEIGHT");
			}
			
			if (loadSpan.BodyFontColor.Load && loadSpan.BodyFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BODY_FONT_COLOR");
			}
			
			if (loadSpan.NavigationWidth.Load && loadSpan.NavigationWidth.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "NAVIGATION_WIDTH");
			}
			
			if (loadSpan.HeaderHeight.Load && loadSpan.HeaderHeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "HEADER_HEIGHT");
			}
			
			if (loadSpan.TitleFontFamily.Load && loadSpan.TitleFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_FONT_FAMILY");
			}
			
			if (loadSpan.TitleFontSize.Load && loadSpan.TitleFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_FONT_SIZE");
			}
			
			if (loadSpan.TitleFontWeight.Load && loadSpan.TitleFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_FONT_WEIGHT");
			}
			
			if (loadSpan.TitleFontColor.Load && loadSpan.TitleFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_FONT_COLOR");
			}
			
			if (loadSpan.TitleBackgroundFontFamily.Load && loadSpan.TitleBackgroundFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_BACKGROUND_FONT_FAMILY");
			}
			
			if (loadSpan.TitleBackgroundFontSize.Load && loadSpan.TitleBackgroundFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_BACKGROUND_FONT_SIZE");
			}
			
			if (loadSpan.TitleBackgroundFontWeight.Load && loadSpan.TitleBackgroundFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_BACKGROUND_FONT_WEIGHT");
			}
			
			if (loadSpan.TitleBackgroundFontColor.Load && loadSpan.TitleBackgroundFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "TITLE_BACKGROUND_FONT_COLOR");
			}
			
			if (loadSpan.BreadcrumbBackgroundColor.Load && loadSpan.BreadcrumbBackgroundColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BREADCRUMB_BACKGROUND_COLOR");
			}
			
			if (loadSpan.BreadcrumbFontFamily.Load && loadSpan.BreadcrumbFontFamily.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BREADCRUMB_FONT_FAMILY");
			}
			
			if (loadSpan.BreadcrumbFontSize.Load && loadSpan.BreadcrumbFontSize.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BREADCRUMB_FONT_SIZE");
			}
			
			if (loadSpan.BreadcrumbFontWeight.Load && loadSpan.BreadcrumbFontWeight.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BREADCRUMB_FONT_WEIGHT");
			}
			
			if (loadSpan.BreadcrumbFontColor.Load && loadSpan.BreadcrumbFontColor.State != LoadSpanState.Dirty)
			{
				sbColumns.AppendFormat(", {0}.[{1}]", "EUD_THEMES", "BREADCRUMB_FONT_COLOR");
			}
			

			// The result has no SELECT keyword; GetSelectStatement adds it and reuses this text as
			// the outer column list for paging.
			return sbColumns.ToString();
		}
		#endregion
		
		internal virtual EudTheme GetDuplicateEntity(EudTheme eudTheme, EudThemeLoadSpan loadSpan)
		{
			// The same three-argument validation form as Insert, followed by its own load span
			// check.
			ValidateEntity(eudTheme, "eudTheme", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			
			try
			{
				StringBuilder sbCommand = new StringBuilder();
			
				// The where text is written by hand and passed through CustomWhereCondition, so ID
				// and [NAME] go in unqualified and skip ResolvePropertyName.
				sbCommand.Append("ID");
				sbCommand.Append(" != @identifier ");
			
				try
				{
					DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, eudTheme.Identifier);
					// @Name is bound from the entity's Name with no null-to-DBNull branch.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, eudTheme.Name);
					// LOWER on both sides makes the match case-insensitive: a stored "Blue Theme"
					// matches a Name of "blue theme", while the ID test excludes the entity's own
					// row.
					sbCommand.Append(" AND LOWER(");
					sbCommand.AppendFormat("[{0}]", "NAME");
					sbCommand.Append(") = LOWER(@Name)");
				
					EntityQuery entityQuery = new EntityQuery();
					entityQuery.CustomWhereCondition = sbCommand.ToString();
	
					// The two-argument GetReader passes 30 as the timeout; the parameters must
					// already be bound when it executes, which is why they are added above.
					reader = GetReader(loadSpan, entityQuery);
	
					if (null != reader && reader.Read())
					{
						// Only the first matching row is returned, even if several rows share the
						// name.
						var dupItem = new EudTheme(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						return LoadFromReader(dupItem, reader);
					}
					else
					{
						return null;
					}
				}
				finally
				{
					// This inner finally runs before the outer one, so the parameters are cleared
					// before the reader is closed.
					DataAccessService.ClearParameters();
				}
			}
			finally
			{
				// Closes the reader on every exit path, including when the inner block has already
				// returned a loaded entity.
				if (null != reader)
				{
					reader.Close();
				}
			}
		}
	}
}
