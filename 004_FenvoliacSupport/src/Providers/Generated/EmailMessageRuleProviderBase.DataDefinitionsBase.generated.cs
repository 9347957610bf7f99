#region Using Directives

using System;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// ProviderBase for EmailMessageRule.
	/// </summary>
	internal abstract partial class EmailMessageRuleProviderBase : ProviderBase
	{
		#region Nested DataDefinitionsBase Class

		/// <summary>
		/// Inner datadefinition containing const strings for searching on database fields.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "RULES";
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string Description = "DESCRIPTION";
			public const string Ordering = "ORDERING";
			public const string Active = "ACTIVE";

            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
            /// <summary>
            /// Parameters for NAME and DESCRIPTION are sized 100 and 250.
            /// </summary>
            public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.StringFixedLength, 100);
            public static readonly ColumnInfo DescriptionColumn = new ColumnInfo(Description, ParameterType.StringFixedLength, 250);
            public static readonly ColumnInfo OrderingColumn = new ColumnInfo(Ordering, ParameterType.Int32, 4);
            public static readonly ColumnInfo ActiveColumn = new ColumnInfo(Active, ParameterType.Boolean, 1);

			/// <summary>
			/// Resolve a property name to a column name using a string containing the property name.
			/// For use mostly internally, but could be used oppotunistically.
			/// You are encouraged to use the type safe constants when possible to build entity queries.
			/// </summary>
			/// <param name="valueContainingPropertyName">Any string containing a supported property name.</param>
			/// <returns>The valueContainingPropertyName parameter with the property name replaced with the corresponding column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name RULES.
				if (string.IsNullOrEmpty(tableAlias))
				    tableAlias = Table;

                string tablePrefix = tableAlias + ".";
				// A property matches only as the whole string or when followed by a space, so
				// "Name DESC" becomes "RULES.NAME DESC". Matching is case-sensitive, and an
				// unrecognised name throws NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tablePrefix + Identifier);
    
                else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
					return valueContainingPropertyName.Replace("Name", tablePrefix + Name);
    
                else if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
					return valueContainingPropertyName.Replace("Description", tablePrefix + Description);
    
                else if (valueContainingPropertyName.Equals("Ordering") || valueContainingPropertyName.StartsWith("Ordering "))
					return valueContainingPropertyName.Replace("Ordering", tablePrefix + Ordering);
    
                else if (valueContainingPropertyName.Equals("Active") || valueContainingPropertyName.StartsWith("Active "))
					return valueContainingPropertyName.Replace("Active", tablePrefix + Active);
    
				else
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion
	}
}
