/*
 * Maps the Query entity's property names onto columns of the QUERIES table for the SQL that the
 * provider builds. Each property gets a ColumnInfo holding the column name, the parameter type
 * and, for most, a size. Insert, Update and Load pass it when they add a parameter, and a matching
 * string constant holds the bare column name. ResolvePropertyName turns a property reference in a
 * sort or filter term into an alias-qualified column. AddJoinsForPropertyName adds the join that
 * an "Author."-prefixed reference needs. Both are handed to EntityQuery as delegates, and both
 * pass the rest of an Author path to the SupportRepresentative definitions under the same join
 * alias, so the join and the column reference agree.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class QueryProviderBase
	{
		/// <summary>
		/// Holds only static, read-only or constant members. Each property is described twice: as a
		/// ColumnInfo used when adding typed parameters, and as a plain column-name string used in
		/// string replacement and join text.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Web DataSource Control Columns

			#region Identifier

			/// <summary>
			/// Used as the default table alias when a caller passes a null or empty alias. This
			/// keeps resolved columns qualified as QUERIES.&lt;column&gt;, matching the FROM clause
			/// the provider writes.
			/// </summary>
			public const string Table = "QUERIES";
			/// <summary>
			/// No size is given for the Int32 key; the string columns below carry lengths such as
			/// 50 or 200, the Boolean columns 1 and the DateTime column 8.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string Identifier = "ID";

			#endregion

			#region ViewName

			public static readonly ColumnInfo ViewNameColumn = new ColumnInfo("VIEW_NAME", ParameterType.String, 50);
			public const string ViewName = "VIEW_NAME";

			#endregion

			#region BaseViewName

			public static readonly ColumnInfo BaseViewNameColumn = new ColumnInfo("BASE_VIEW_NAME", ParameterType.String, 50);
			public const string BaseViewName = "BASE_VIEW_NAME";

			#endregion

			#region DisplayName

			public static readonly ColumnInfo DisplayNameColumn = new ColumnInfo("NAME", ParameterType.String, 200);
			public const string DisplayName = "NAME";

			#endregion

			#region Query

			/// <summary>
			/// Unlike the other string columns, the serialized query column is declared without a
			/// length.
			/// </summary>
			public static readonly ColumnInfo QueryColumn = new ColumnInfo("SERIALIZED_QUERY", ParameterType.String);
			public const string Query = "SERIALIZED_QUERY";

			#endregion

			#region Categorized

			public static readonly ColumnInfo CategorizedColumn = new ColumnInfo("CATEGORIZED", ParameterType.Boolean, 1);
			public const string Categorized = "CATEGORIZED";

			#endregion

			#region TeamQuery

			public static readonly ColumnInfo TeamQueryColumn = new ColumnInfo("TEAM_QUERY", ParameterType.Boolean, 1);
			public const string TeamQuery = "TEAM_QUERY";

			#endregion

			#region PermissionsAssigneeColumnName

			public static readonly ColumnInfo PermissionsAssigneeColumnNameColumn = new ColumnInfo("PERMISSIONS_ASSIGNEE_COLUMN_NAME", ParameterType.String, 50);
			public const string PermissionsAssigneeColumnName = "PERMISSIONS_ASSIGNEE_COLUMN_NAME";

			#endregion

			#region PermissionsAuthorColumnName

			public static readonly ColumnInfo PermissionsAuthorColumnNameColumn = new ColumnInfo("PERMISSIONS_AUTHOR_COLUMN_NAME", ParameterType.String, 50);
			public const string PermissionsAuthorColumnName = "PERMISSIONS_AUTHOR_COLUMN_NAME";

			#endregion

			#region PermissionsGroupColumnName

			public static readonly ColumnInfo PermissionsGroupColumnNameColumn = new ColumnInfo("PERMISSIONS_GROUP_COLUMN_NAME", ParameterType.String, 50);
			public const string PermissionsGroupColumnName = "PERMISSIONS_GROUP_COLUMN_NAME";

			#endregion

			#region PermissionsLocationColumnName

			public static readonly ColumnInfo PermissionsLocationColumnNameColumn = new ColumnInfo("PERMISSIONS_LOCATION_COLUMN_NAME", ParameterType.String, 50);
			public const string PermissionsLocationColumnName = "PERMISSIONS_LOCATION_COLUMN_NAME";

			#endregion

			#region IsCustom

			public static readonly ColumnInfo IsCustomColumn = new ColumnInfo("IS_CUSTOM", ParameterType.Boolean, 1);
			public const string IsCustom = "IS_CUSTOM";

			#endregion

			#region RowHighlightColumn

			public static readonly ColumnInfo RowHighlightColumnColumn = new ColumnInfo("ROW_HIGHLIGHT_COLUMN", ParameterType.String, 200);
			public const string RowHighlightColumn = "ROW_HIGHLIGHT_COLUMN";

			#endregion

			#region RowHighlightCondition

			public static readonly ColumnInfo RowHighlightConditionColumn = new ColumnInfo("ROW_HIGHLIGHT_CONDITION", ParameterType.String, 200);
			public const string RowHighlightCondition = "ROW_HIGHLIGHT_CONDITION";

			#endregion

			#region RowHighlightColor

			public static readonly ColumnInfo RowHighlightColorColumn = new ColumnInfo("ROW_HIGHLIGHT_COLOR", ParameterType.String, 10);
			public const string RowHighlightColor = "ROW_HIGHLIGHT_COLOR";

			#endregion

			#region StaticQuickSearchFields

			public static readonly ColumnInfo StaticQuickSearchFieldsColumn = new ColumnInfo("STATIC_QUICK_SEARCH_FIELDS", ParameterType.String, 255);
			public const string StaticQuickSearchFields = "STATIC_QUICK_SEARCH_FIELDS";

			#endregion

			#region Enabled

			public static readonly ColumnInfo EnabledColumn = new ColumnInfo("ENABLED", ParameterType.Boolean, 1);
			public const string Enabled = "ENABLED";

			#endregion

			#region RepGroupAccessTable

			public static readonly ColumnInfo RepGroupAccessTableColumn = new ColumnInfo("REP_GROUP_ACCESS_TABLE", ParameterType.String, 255);
			public const string RepGroupAccessTable = "REP_GROUP_ACCESS_TABLE";

			#endregion

			#region CategoryGroupAccessColumnName

			public static readonly ColumnInfo CategoryGroupAccessColumnNameColumn = new ColumnInfo("CATEGORY_GROUP_ACCESS_COLUMN_NAME", ParameterType.String, 255);
			public const string CategoryGroupAccessColumnName = "CATEGORY_GROUP_ACCESS_COLUMN_NAME";

			#endregion

			#region ModifiedDate

			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo("DT_MODIFIED", ParameterType.DateTime, 8);
			public const string ModifiedDate = "DT_MODIFIED";

			#endregion

			#region Subfolder

			public static readonly ColumnInfo SubfolderColumn = new ColumnInfo("SUBFOLDER", ParameterType.String, 50);
			public const string Subfolder = "SUBFOLDER";

			#endregion

			#region Module

			/// <summary>
			/// Stored as an Int32; the provider casts the entity's Module enum to int when writing
			/// it and casts back when reading.
			/// </summary>
			public static readonly ColumnInfo ModuleColumn = new ColumnInfo("MODULE", ParameterType.Int32);
			public const string Module = "MODULE";

			#endregion

			#region AuthorIdentifier

			/// <summary>
			/// Besides naming the foreign-key column, this constant forms the join alias
			/// "REPS__ID_AUTHOR" in both methods below, so the two must keep building it the same
			/// way.
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int32);
			public const string AuthorIdentifier = "ID_AUTHOR";

			#endregion

			#endregion

			#region Methods

			/// <summary>
			/// Rewrites the first property name in valueContainingPropertyName into a qualified
			/// column and keeps any trailing text such as a sort direction. For example,
			/// ("DisplayName DESC", null) becomes "QUERIES.NAME DESC". Each test requires either
			/// the whole value or the name followed by a space, so "ViewName" cannot match the test
			/// for "BaseViewName". A name matching none of the tests raises NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Without this default, aliasWithDot would be just "." and the result would be an
				// unqualified ".COLUMN".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string aliasWithDot = tableAlias + ".";

				#region Author

				// The Author prefix is tested before the plain names. For example,
				// "Author.Identifier" must resolve against the joined representative table and not
				// against this table's own ID.
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);

					// After the prefix is stripped, the remainder, such as "Identifier ASC", is
					// resolved by the representative definitions under the alias
					// "REPS__ID_AUTHOR". That is the same alias AddJoinsForPropertyName uses for
					// the join.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName,
																	 							string.Format("{0}__{1}", "REPS", AuthorIdentifier));
				}

				#endregion
				#region Identifier

				if (valueContainingPropertyName.Equals("Identifier")
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the property name in the string, not just
					// the leading one. With an alias of "q", "Identifier ASC" becomes "q.ID ASC".
					return valueContainingPropertyName.Replace("Identifier",
						aliasWithDot + Identifier);
				}

				#endregion
				#region ViewName

				if (valueContainingPropertyName.Equals("ViewName")
					|| valueContainingPropertyName.StartsWith("ViewName "))
				{
					return valueContainingPropertyName.Replace("ViewName",
						aliasWithDot + ViewName);
				}

				#endregion
				#region BaseViewName

				if (valueContainingPropertyName.Equals("BaseViewName")
					|| valueContainingPropertyName.StartsWith("BaseViewName "))
				{
					return valueContainingPropertyName.Replace("BaseViewName",
						aliasWithDot + BaseViewName);
				}

				#endregion
				#region DisplayName

				if (valueContainingPropertyName.Equals("DisplayName")
					|| valueContainingPropertyName.StartsWith("DisplayName "))
				{
					return valueContainingPropertyName.Replace("DisplayName",
						aliasWithDot + DisplayName);
				}

				#endregion
				#region Query

				if (valueContainingPropertyName.Equals("Query")
					|| valueContainingPropertyName.StartsWith("Query "))
				{
					// "Query ASC" becomes "QUERIES.SERIALIZED_QUERY ASC" with the default alias;
					// only the property token is rewritten.
					return valueContainingPropertyName.Replace("Query",
						aliasWithDot + Query);
				}

				#endregion
				#region Categorized

				if (valueContainingPropertyName.Equals("Categorized")
					|| valueContainingPropertyName.StartsWith("Categorized "))
				{
					return valueContainingPropertyName.Replace("Categorized",
						aliasWithDot + Categorized);
				}

				#endregion
				#region TeamQuery

				if (valueContainingPropertyName.Equals("TeamQuery")
					|| valueContainingPropertyName.StartsWith("TeamQuery "))
				{
					return valueContainingPropertyName.Replace("TeamQuery",
						aliasWithDot + TeamQuery);
				}

				#endregion
				#region PermissionsAssigneeColumnName

				if (valueContainingPropertyName.Equals("PermissionsAssigneeColumnName")
					|| valueContainingPropertyName.StartsWith("PermissionsAssigneeColumnName "))
				{
					return valueContainingPropertyName.Replace("PermissionsAssigneeColumnName",
						aliasWithDot + PermissionsAssigneeColumnName);
				}

				#endregion
				#region PermissionsAuthorColumnName

				if (valueContainingPropertyName.Equals("PermissionsAuthorColumnName")
					|| valueContainingPropertyName.StartsWith("PermissionsAuthorColumnName "))
				{
					return valueContainingPropertyName.Replace("PermissionsAuthorColumnName",
						aliasWithDot + PermissionsAuthorColumnName);
				}

				#endregion
				#region PermissionsGroupColumnName

				if (valueContainingPropertyName.Equals("PermissionsGroupColumnName")
					|| valueContainingPropertyName.StartsWith("PermissionsGroupColumnName "))
				{
					return valueContainingPropertyName.Replace("PermissionsGroupColumnName",
						aliasWithDot + PermissionsGroupColumnName);
				}

				#endregion
				#region PermissionsLocationColumnName

				if (valueContainingPropertyName.Equals("PermissionsLocationColumnName")
					|| valueContainingPropertyName.StartsWith("PermissionsLocationColumnName "))
				{
					return valueContainingPropertyName.Replace("PermissionsLocationColumnName",
						aliasWithDot + PermissionsLocationColumnName);
				}

				#endregion
				#region IsCustom

				if (valueContainingPropertyName.Equals("IsCustom")
					|| valueContainingPropertyName.StartsWith("IsCustom "))
				{
					return valueContainingPropertyName.Replace("IsCustom",
						aliasWithDot + IsCustom);
				}

				#endregion
				#region RowHighlightColumn

				if (valueContainingPropertyName.Equals("RowHighlightColumn")
					|| valueContainingPropertyName.StartsWith("RowHighlightColumn "))
				{
					return valueContainingPropertyName.Replace("RowHighlightColumn",
						aliasWithDot + RowHighlightColumn);
				}

				#endregion
				#region RowHighlightCondition

				if (valueContainingPropertyName.Equals("RowHighlightCondition")
					|| valueContainingPropertyName.StartsWith("RowHighlightCondition "))
				{
					return valueContainingPropertyName.Replace("RowHighlightCondition",
						aliasWithDot + RowHighlightCondition);
				}

				#endregion
				#region RowHighlightColor

				if (valueContainingPropertyName.Equals("RowHighlightColor")
					|| valueContainingPropertyName.StartsWith("RowHighlightColor "))
				{
					return valueContainingPropertyName.Replace("RowHighlightColor",
						aliasWithDot + RowHighlightColor);
				}

				#endregion
				#region StaticQuickSearchFields

				if (valueContainingPropertyName.Equals("StaticQuickSearchFields")
					|| valueContainingPropertyName.StartsWith("StaticQuickSearchFields "))
				{
					return valueContainingPropertyName.Replace("StaticQuickSearchFields",
						aliasWithDot + StaticQuickSearchFields);
				}

				#endregion
				#region Enabled

				if (valueContainingPropertyName.Equals("Enabled")
					|| valueContainingPropertyName.StartsWith("Enabled "))
				{
					return valueContainingPropertyName.Replace("Enabled",
						aliasWithDot + Enabled);
				}

				#endregion
				#region RepGroupAccessTable

				if (valueContainingPropertyName.Equals("RepGroupAccessTable")
					|| valueContainingPropertyName.StartsWith("RepGroupAccessTable "))
				{
					return valueContainingPropertyName.Replace("RepGroupAccessTable",
						aliasWithDot + RepGroupAccessTable);
				}

				#endregion
				#region CategoryGroupAccessColumnName

				if (valueContainingPropertyName.Equals("CategoryGroupAccessColumnName")
					|| valueContainingPropertyName.StartsWith("CategoryGroupAccessColumnName "))
				{
					return valueContainingPropertyName.Replace("CategoryGroupAccessColumnName",
						aliasWithDot + CategoryGroupAccessColumnName);
				}

				#endregion
				#region ModifiedDate

				if (valueContainingPropertyName.Equals("ModifiedDate")
					|| valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate",
						aliasWithDot + ModifiedDate);
				}

				#endregion
				#region Subfolder

				if (valueContainingPropertyName.Equals("Subfolder")
					|| valueContainingPropertyName.StartsWith("Subfolder "))
				{
					return valueContainingPropertyName.Replace("Subfolder",
						aliasWithDot + Subfolder);
				}

				#endregion
				#region Module

				if (valueContainingPropertyName.Equals("Module")
					|| valueContainingPropertyName.StartsWith("Module "))
				{
					return valueContainingPropertyName.Replace("Module",
						aliasWithDot + Module);
				}

				#endregion

				// Reached when no property test matches, including an empty string or a name with
				// a different case, because Equals and StartsWith here compare ordinally.
				throw new NotSupportedException(string.Format(
					"A supported property name was not found in \"{0}\".",
					valueContainingPropertyName));
			}

			#region AuthorIdentifier

			/// <summary>
			/// Adds to joins the SQL needed by a property path and changes nothing for names
			/// without the "Author." prefix. The list is shared across calls, so several sort or
			/// filter terms that use Author produce a single join. innerJoin selects INNER versus
			/// LEFT OUTER, and tableAlias is the alias of this table on the left side of the join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					// The alias must equal the one ResolvePropertyName passes down, or the
					// resolved column would reference a table that was never joined.
					string joinTableAlias = string.Format("{0}__{1}", "REPS", AuthorIdentifier);

					// Skips adding the join when any existing entry already mentions the alias,
					// which prevents a duplicate alias error in the final statement.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// With innerJoin false and the default alias, this produces " LEFT OUTER
						// JOIN REPS AS REPS__ID_AUTHOR ON QUERIES.ID_AUTHOR = REPS__ID_AUTHOR.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AuthorIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);

					// Handles deeper paths such as "Author.X.Y": the representative definitions
					// add their own joins, starting from the representative alias instead of this
					// table.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion

			#endregion
		}
	}
}
