/*
 * Maps a fixed set of entity property names to the TEMPLATE_PRODUCTS table, its column names and
 * typed column descriptors, so that query text can be built from property paths.
 * ResolvePropertyName rewrites a property reference such as "Rate DESC" into a table-qualified
 * column. AddJoinsForPropertyName adds the JOIN clauses that a dotted path such as "Template.X" or
 * "VendorProduct.X" needs. For dotted paths, both methods strip the prefix and hand the rest to
 * the related provider's definitions, using the same alias of the form TABLE__FKCOLUMN. Because
 * the resolver and the join builder build that alias the same way, resolved column references
 * always point at a joined table.
 */
using System;
using System.Collections.Generic;
using Fenvolia.Data;

using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class TemplateProductProviderBase
	{
		#region Nested Type Definitions
		/// <summary>
		/// Holds only static members, so it is used through the type and never needs an instance;
		/// the provider passes its two resolver methods as delegates when it builds WHERE, ORDER BY
		/// and JOIN text.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Fields
			#region Table
			public const String Table = "TEMPLATE_PRODUCTS";
			#endregion

			#region ColumnNames
			/// <summary>
			/// These raw column names are wrapped in square brackets in the SQL that the provider
			/// builds; the two identifier columns ending in _TEMPLATE and _VENDOR_PRODUCT also form
			/// part of the join aliases.
			/// </summary>
			public const String Identifier = "ID";
			public const String Rate = "RATE";
			public const String Quantity = "QUANTITY";
			public const String CreateAssetRecordUponReceipt = "CREATE_ASSET_RECORD_UPON_RECEIPT";
			public const String DeliveryDateInterval = "DELIVERY_DATE_INTERVAL";
			public const String ExpectedDateInterval = "EXPECTED_DATE_INTERVAL";
			public const String Comments = "COMMENTS";
			public const String TemplateIdentifier = "ID_TEMPLATE";
			public const String VendorProductIdentifier = "ID_VENDOR_PRODUCT";
			#endregion
			#endregion

			#region PropertyNameResolver
			/// <summary>
			/// Turns a property reference, optionally followed by a space and more text, into SQL
			/// text with the column qualified by the alias. For example, "Quantity DESC" with a
			/// null alias becomes "TEMPLATE_PRODUCTS.QUANTITY DESC". A reference "Template.Rate" is
			/// passed on with the alias "PURCHASE_TEMPLATES__ID_TEMPLATE".
			/// </summary>
			public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias)
			{
				// A null or empty alias falls back to the table name, which is how the top-level
				// query refers to this table.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				String tableAliasIdentifierPrefixed = tableAlias + ".";
				// Dotted prefixes are checked before the plain names, so a path is sent to the
				// related table's resolver instead of matching a local name.
				if (valueContainingPropertyName.StartsWith("Template."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", String.Empty);
					return PurchaseTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.TemplateIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("VendorProduct."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("VendorProduct.", String.Empty);
					return VendorProductProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "VENDOR_PRODUCTS", DataDefinitionsBase.VendorProductIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier" + " "))
				{
				    // Replace changes every occurrence of the name in the value, not only the
				    // first one.
				    return valueContainingPropertyName.Replace("Identifier", tableAliasIdentifierPrefixed + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Rate") || valueContainingPropertyName.StartsWith("Rate" + " "))
				{
				    return valueContainingPropertyName.Replace("Rate", tableAliasIdentifierPrefixed + DataDefinitionsBase.Rate);
				}
				else if (valueContainingPropertyName.Equals("Quantity") || valueContainingPropertyName.StartsWith("Quantity" + " "))
				{
				    return valueContainingPropertyName.Replace("Quantity", tableAliasIdentifierPrefixed + DataDefinitionsBase.Quantity);
				}
				else if (valueContainingPropertyName.Equals("CreateAssetRecordUponReceipt") || valueContainingPropertyName.StartsWith("CreateAssetRecordUponReceipt" + " "))
				{
				    return valueContainingPropertyName.Replace("CreateAssetRecordUponReceipt", tableAliasIdentifierPrefixed + DataDefinitionsBase.CreateAssetRecordUponReceipt);
				}
				else if (valueContainingPropertyName.Equals("DeliveryDateInterval") || valueContainingPropertyName.StartsWith("DeliveryDateInterval" + " "))
				{
				    return valueContainingPropertyName.Replace("DeliveryDateInterval", tableAliasIdentifierPrefixed + DataDefinitionsBase.DeliveryDateInterval);
				}
				else if (valueContainingPropertyName.Equals("ExpectedDateInterval") || valueContainingPropertyName.StartsWith("ExpectedDateInterval" + " "))
				{
				    return valueContainingPropertyName.Replace("ExpectedDateInterval", tableAliasIdentifierPrefixed + DataDefinitionsBase.ExpectedDateInterval);
				}
				else if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments" + " "))
				{
				    return valueContainingPropertyName.Replace("Comments", tableAliasIdentifierPrefixed + DataDefinitionsBase.Comments);
				}
				// Any reference that matches neither a known prefix nor a known name ends here,
				// and nothing is returned in that case.
				throw new System.NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion

			#region JoinResolver
			/// <summary>
			/// Adds to the shared joins list every JOIN that a dotted property path needs, and
			/// recurses into the related table's definitions for deeper paths. For "Template.X"
			/// with a null alias and innerJoin false, it adds " LEFT OUTER JOIN PURCHASE_TEMPLATES
			/// AS PURCHASE_TEMPLATES__ID_TEMPLATE ON TEMPLATE_PRODUCTS.ID_TEMPLATE =
			/// PURCHASE_TEMPLATES__ID_TEMPLATE.ID". A path with no dotted prefix adds nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(String valueContainingPropertyName, List<String> joins, Boolean innerJoin, String tableAlias)
		    {
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
				if (valueContainingPropertyName.StartsWith("Template."))
				{
					String joinTableAlias = String.Format("{0}__{1}", "PURCHASE_TEMPLATES", DataDefinitionsBase.TemplateIdentifier);
					// A join is skipped when any existing entry already contains its alias, so
					// several properties on the same related table share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASE_TEMPLATES", joinTableAlias, tableAlias, DataDefinitionsBase.TemplateIdentifier, Identifier));
					}
					// The rest of the path is resolved against the joined alias, so a further
					// dotted segment adds a join that is chained from this one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", String.Empty);
					PurchaseTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("VendorProduct."))
				{
					String joinTableAlias = String.Format("{0}__{1}", "VENDOR_PRODUCTS", DataDefinitionsBase.VendorProductIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "VENDOR_PRODUCTS", joinTableAlias, tableAlias, DataDefinitionsBase.VendorProductIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("VendorProduct.", String.Empty);
					VendorProductProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
            }
			#endregion

			#region Table Schema Objects
			#region ColumnInfos
			/// <summary>
			/// These typed descriptors go with each parameter value when it is added; the size 4
			/// given for some Int32 columns matches the four bytes of a 32-bit integer.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public static readonly ColumnInfo RateColumn = new ColumnInfo(DataDefinitionsBase.Rate, ParameterType.Decimal);
			public static readonly ColumnInfo QuantityColumn = new ColumnInfo(DataDefinitionsBase.Quantity, ParameterType.Int32, 4);
			public static readonly ColumnInfo CreateAssetRecordUponReceiptColumn = new ColumnInfo(DataDefinitionsBase.CreateAssetRecordUponReceipt, ParameterType.Boolean);
			public static readonly ColumnInfo DeliveryDateIntervalColumn = new ColumnInfo(DataDefinitionsBase.DeliveryDateInterval, ParameterType.Int32, 4);
			public static readonly ColumnInfo ExpectedDateIntervalColumn = new ColumnInfo(DataDefinitionsBase.ExpectedDateInterval, ParameterType.Int32, 4);
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo(DataDefinitionsBase.Comments, ParameterType.String);
			public static readonly ColumnInfo TemplateIdentifierColumn = new ColumnInfo(DataDefinitionsBase.TemplateIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo VendorProductIdentifierColumn = new ColumnInfo(DataDefinitionsBase.VendorProductIdentifier, ParameterType.Int32);
			#endregion
			#endregion
		}
		#endregion
	}
}
