/*
 * Holds the column vocabulary for the CONFIG_INCIDENT_CUSTOM_NUMBER table, which the provider code
 * in this class uses to build SQL. String constants give raw column names, and ColumnInfo fields
 * pair those names with the parameter types used when values are bound. ResolvePropertyName
 * rewrites where and sort fragments written in entity property names into table-qualified column
 * names. The provider passes it to EntityQuery as a ResolvePropertyNameDelegate.
 */
using System;

using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers.Generated 
{
	/// <summary>
	/// This class contains constants that are usefull for dynamically loading and saving data without using static objects. It also contains validation methods.
	/// </summary>
	internal abstract partial class IncidentCustomNumberConfigProviderBase : ProviderBase 
	{
		/// <summary>
		/// Nested type whose members are all static. The provider reaches them through
		/// DataDefinitionsBase.X, and each constant name matches the entity property name that
		/// ResolvePropertyName recognises.
		/// </summary>
		internal class DataDefinitionsBase
		{		
			/// <summary>
			/// Besides naming the table in FROM and INSERT text, this is the default qualifier in
			/// ResolvePropertyName. It is also the alias of the paging subquery built by the
			/// provider.
			/// </summary>
			public const string Table = "CONFIG_INCIDENT_CUSTOM_NUMBER";
			public const string Identifier = "ID";
			public const string Enable = "ENABLE";
			public const string AutoGenerate = "AUTO_GENERATE";
			public const string RequireOnSave = "REQUIRE_ON_SAVE";
			public const string ReadOnlyOnceSaved = "READ_ONLY_ONCE_SAVED";
			public const string CustomPrefix = "CUSTOM_PREFIX";
			public const string CustomSuffix = "CUSTOM_SUFFIX";
			public const string PrefixSeparator = "PREFIX_SEPARATOR";
			public const string SuffixSeparator = "SUFFIX_SEPARATOR";
			public const string SequenceStart = "SEQ_START";
			public const string SequenceEnd = "SEQ_END";
			public const string LastSequenceDate = "LAST_SEQ_DATE";
			public const string LastSequenceNumber = "LAST_SEQ_NUMBER";
			public const string RestartSequence = "RESTART_SEQUENCE";
			public const string CustomLabel = "CUSTOM_NUMBER_LABEL";
			public const string PrefixType = "PREFIX_TYPE";
			public const string SuffixType = "SUFFIX_TYPE";
		
			
		
			/// <summary>
			/// Each ColumnInfo repeats the matching string constant's column name literally, so
			/// renaming a column means changing both. The provider hands these to
			/// DataAccessService.AddParameter, which gives every bound value its column's parameter
			/// type.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);
			
			public static readonly ColumnInfo EnableColumn = new ColumnInfo("ENABLE", ParameterType.Boolean);
			
			public static readonly ColumnInfo AutoGenerateColumn = new ColumnInfo("AUTO_GENERATE", ParameterType.Boolean);
			
			public static readonly ColumnInfo RequireOnSaveColumn = new ColumnInfo("REQUIRE_ON_SAVE", ParameterType.Boolean);
			
			public static readonly ColumnInfo ReadOnlyOnceSavedColumn = new ColumnInfo("READ_ONLY_ONCE_SAVED", ParameterType.Boolean);
			
			/// <summary>
			/// The string columns carry an explicit fixed length as the third argument: 7 for
			/// prefix and suffix, 1 for the separators and 15 for the label.
			/// </summary>
			public static readonly ColumnInfo CustomPrefixColumn = new ColumnInfo("CUSTOM_PREFIX", ParameterType.StringFixedLength, 7);
			
			public static readonly ColumnInfo CustomSuffixColumn = new ColumnInfo("CUSTOM_SUFFIX", ParameterType.StringFixedLength, 7);
			
			public static readonly ColumnInfo PrefixSeparatorColumn = new ColumnInfo("PREFIX_SEPARATOR", ParameterType.StringFixedLength, 1);
			
			public static readonly ColumnInfo SuffixSeparatorColumn = new ColumnInfo("SUFFIX_SEPARATOR", ParameterType.StringFixedLength, 1);
			
			public static readonly ColumnInfo SequenceStartColumn = new ColumnInfo("SEQ_START", ParameterType.Int);
			
			public static readonly ColumnInfo SequenceEndColumn = new ColumnInfo("SEQ_END", ParameterType.Int);
			
			public static readonly ColumnInfo LastSequenceDateColumn = new ColumnInfo("LAST_SEQ_DATE", ParameterType.DateTime);
			
			public static readonly ColumnInfo LastSequenceNumberColumn = new ColumnInfo("LAST_SEQ_NUMBER", ParameterType.Int);
			
			public static readonly ColumnInfo RestartSequenceColumn = new ColumnInfo("RESTART_SEQUENCE", ParameterType.Boolean);
			
			public static readonly ColumnInfo CustomLabelColumn = new ColumnInfo("CUSTOM_NUMBER_LABEL", ParameterType.StringFixedLength, 15);
			
			public static readonly ColumnInfo PrefixTypeColumn = new ColumnInfo("PREFIX_TYPE", ParameterType.Int);
			
			public static readonly ColumnInfo SuffixTypeColumn = new ColumnInfo("SUFFIX_TYPE", ParameterType.Int);
			/// <summary>
			/// This function takes a value containing a property name followed by additional information and returns a value with the property name
			/// replaced by the actual database mapping. For instnace LastName LIKE 'S%' becomes [P].[LAST_NAME] LIKE 'S%'.
			/// </summary>
			/// <param name="valueContainingPropertyName">A string containing a property name and other elements of a where clause like 'LastName = @lastName'.</param>
			/// <param name="tableAlias">An optional alias for the table being referenced.</param>
			/// <returns>A string with the database mapping in place of the property name 'LAST_NAME = @lastName'.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so "Enable = 1" becomes
				// "CONFIG_INCIDENT_CUSTOM_NUMBER.ENABLE = 1".
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// The dot is appended once here, so each branch below only concatenates the column
				// constant.
				string resolvedTableReference = tableAlias + ".";
				
				
				// A match needs the exact name or the name followed by a space. "SequenceStart
				// DESC" matches, but "SequenceStart=1" or "SequenceStartX" does not, and the space
				// keeps names that share a start, such as PrefixSeparator and PrefixType, apart. A
				// null input fails at this first Equals call with a NullReferenceException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the property name anywhere in the string,
					// not only the leading token, and the first matching branch returns at once.
					return valueContainingPropertyName.Replace("Identifier", resolvedTableReference + Identifier);
				}
			
				if (valueContainingPropertyName.Equals("Enable") || valueContainingPropertyName.StartsWith("Enable "))
				{
					return valueContainingPropertyName.Replace("Enable", resolvedTableReference + Enable);
				}
			
				if (valueContainingPropertyName.Equals("AutoGenerate") || valueContainingPropertyName.StartsWith("AutoGenerate "))
				{
					return valueContainingPropertyName.Replace("AutoGenerate", resolvedTableReference + AutoGenerate);
				}
			
				if (valueContainingPropertyName.Equals("RequireOnSave") || valueContainingPropertyName.StartsWith("RequireOnSave "))
				{
					return valueContainingPropertyName.Replace("RequireOnSave", resolvedTableReference + RequireOnSave);
				}
			
				if (valueContainingPropertyName.Equals("ReadOnlyOnceSaved") || valueContainingPropertyName.StartsWith("ReadOnlyOnceSaved "))
				{
					return valueContainingPropertyName.Replace("ReadOnlyOnceSaved", resolvedTableReference + ReadOnlyOnceSaved);
				}
			
				if (valueContainingPropertyName.Equals("CustomPrefix") || valueContainingPropertyName.StartsWith("CustomPrefix "))
				{
					return valueContainingPropertyName.Replace("CustomPrefix", resolvedTableReference + CustomPrefix);
				}
			
				if (valueContainingPropertyName.Equals("CustomSuffix") || valueContainingPropertyName.StartsWith("CustomSuffix "))
				{
					return valueContainingPropertyName.Replace("CustomSuffix", resolvedTableReference + CustomSuffix);
				}
			
				if (valueContainingPropertyName.Equals("PrefixSeparator") || valueContainingPropertyName.StartsWith("PrefixSeparator "))
				{
					return valueContainingPropertyName.Replace("PrefixSeparator", resolvedTableReference + PrefixSeparator);
				}
			
				if (valueContainingPropertyName.Equals("SuffixSeparator") || valueContainingPropertyName.StartsWith("SuffixSeparator "))
				{
					return valueContainingPropertyName.Replace("SuffixSeparator", resolvedTableReference + SuffixSeparator);
				}
			
				// Example: "SequenceStart DESC" with alias "c" gives "c.SEQ_START DESC".
				if (valueContainingPropertyName.Equals("SequenceStart") || valueContainingPropertyName.StartsWith("SequenceStart "))
				{
					return valueContainingPropertyName.Replace("SequenceStart", resolvedTableReference + SequenceStart);
				}
			
				if (valueContainingPropertyName.Equals("SequenceEnd") || valueContainingPropertyName.StartsWith("SequenceEnd "))
				{
					return valueContainingPropertyName.Replace("SequenceEnd", resolvedTableReference + SequenceEnd);
				}
			
				if (valueContainingPropertyName.Equals("LastSequenceDate") || valueContainingPropertyName.StartsWith("LastSequenceDate "))
				{
					return valueContainingPropertyName.Replace("LastSequenceDate", resolvedTableReference + LastSequenceDate);
				}
			
				if (valueContainingPropertyName.Equals("LastSequenceNumber") || valueContainingPropertyName.StartsWith("LastSequenceNumber "))
				{
					return valueContainingPropertyName.Replace("LastSequenceNumber", resolvedTableReference + LastSequenceNumber);
				}
			
				if (valueContainingPropertyName.Equals("RestartSequence") || valueContainingPropertyName.StartsWith("RestartSequence "))
				{
					return valueContainingPropertyName.Replace("RestartSequence", resolvedTableReference + RestartSequence);
				}
			
				if (valueContainingPropertyName.Equals("CustomLabel") || valueContainingPropertyName.StartsWith("CustomLabel "))
				{
					return valueContainingPropertyName.Replace("CustomLabel", resolvedTableReference + CustomLabel);
				}
			
				if (valueContainingPropertyName.Equals("PrefixType") || valueContainingPropertyName.StartsWith("PrefixType "))
				{
					return valueContainingPropertyName.Replace("PrefixType", resolvedTableReference + PrefixType);
				}
			
				if (valueContainingPropertyName.Equals("SuffixType") || valueContainingPropertyName.StartsWith("SuffixType "))
				{
					return valueContainingPropertyName.Replace("SuffixType", resolvedTableReference + SuffixType);
				}
				
				// Reached when the leading token is none of the seventeen recognised property
				// names. Callers must therefore write fragments in property names, not column
				// names; "ENABLE = 1" lands here.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));	
			}
		}
	}
}
