/*
 * Reads and writes rows of the CONFIG_PROBLEM_CUSTOM_NUMBER table for ProblemCustomNumberConfig
 * entities, building SQL text at run time from each entity's load span. The nested
 * DataDefinitionsBase supplies column names, parameter types and a resolver that turns entity
 * property names in where and sort expressions into table-qualified column names. Inserts and
 * updates send only the properties whose load span state is Dirty, while selects fetch only
 * properties marked to load and not dirty; LoadFromReader then copies those columns back, so the
 * column list and the reader code must stay in step. Every database call shares the inherited
 * DataAccessService parameter list: parameters are added before Execute and cleared in a finally
 * block. Each operation retries itself once when a SqlException with number 1205 occurs.
 */
using System;
using System.Data;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using System.Data.SqlClient;


namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This provider class contains common methods use to retrieve and save data related to the ProblemCustomNumberConfig domain object.
	/// </summary>
	internal abstract class ProblemCustomNumberConfigProviderBase : ProviderBase
	{
		/// <summary>
		/// Holds the column metadata for the table: ColumnInfo objects pair each column with its
		/// parameter type and, for strings, a length, and the string constants give the same bare
		/// column names for building SQL text.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo EnableColumn = new ColumnInfo("ENABLE", ParameterType.Boolean);
			public static readonly ColumnInfo AutoGenerateColumn = new ColumnInfo("AUTO_GENERATE", ParameterType.Boolean);
			public static readonly ColumnInfo RequireOnSaveColumn = new ColumnInfo("REQUIRE_ON_SAVE", ParameterType.Boolean);
			public static readonly ColumnInfo ReadOnlyOnceSavedColumn = new ColumnInfo("READ_ONLY_ONCE_SAVED", ParameterType.Boolean);
			/// <summary>
			/// The length arguments bound the string parameters: 7 characters for prefix and
			/// suffix, 1 for each separator and 15 for the label.
			/// </summary>
			public static readonly ColumnInfo CustomPrefixColumn = new ColumnInfo("CUSTOM_PREFIX", ParameterType.String, 7);
			public static readonly ColumnInfo CustomSuffixColumn = new ColumnInfo("CUSTOM_SUFFIX", ParameterType.String, 7);
			public static readonly ColumnInfo PrefixSeparatorColumn = new ColumnInfo("PREFIX_SEPARATOR", ParameterType.String, 1);
			public static readonly ColumnInfo SuffixSeparatorColumn = new ColumnInfo("SUFFIX_SEPARATOR", ParameterType.String, 1);
			public static readonly ColumnInfo SequenceStartColumn = new ColumnInfo("SEQ_START", ParameterType.Int32);
			public static readonly ColumnInfo SequenceEndColumn = new ColumnInfo("SEQ_END", ParameterType.Int32);
			public static readonly ColumnInfo LastSequenceDateColumn = new ColumnInfo("LAST_SEQ_DATE", ParameterType.DateTime);
			public static readonly ColumnInfo LastSequenceNumberColumn = new ColumnInfo("LAST_SEQ_NUMBER", ParameterType.Int32);
			public static readonly ColumnInfo RestartSequenceColumn = new ColumnInfo("RESTART_SEQUENCE", ParameterType.Boolean);
			public static readonly ColumnInfo CustomLabelColumn = new ColumnInfo("CUSTOM_NUMBER_LABEL", ParameterType.String, 15);
			public static readonly ColumnInfo PrefixTypeColumn = new ColumnInfo("PREFIX_TYPE", ParameterType.Int32);
			public static readonly ColumnInfo SuffixTypeColumn = new ColumnInfo("SUFFIX_TYPE", ParameterType.Int32);
			/// <summary>
			/// Table name used both to qualify columns and, in paged selects, as the alias of the
			/// derived table.
			/// </summary>
			public const string Table = "CONFIG_PROBLEM_CUSTOM_NUMBER";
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
			/// Maps an entity property name, alone or followed by a space and more text such as a
			/// sort direction, to a qualified column name, for example "Identifier DESC" becomes
			/// "CONFIG_PROBLEM_CUSTOM_NUMBER.ID DESC", or "p.ID DESC" when tableAlias is "p". Names
			/// are matched case-sensitively, and an unknown name throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, String tableAlias)
			{
				// A null or empty alias falls back to the table name itself, which matches the
				// FROM clause the select builders emit.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string tableIdentifier = tableAlias + ".";

				// Only an exact match or the name followed by a space counts, so "IdentifierX"
				// does not match here and falls through to the later checks.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// String.Replace swaps every occurrence of the property name within the value,
					// not just the leading one.
					return valueContainingPropertyName.Replace("Identifier", tableIdentifier + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Enable") || valueContainingPropertyName.StartsWith("Enable "))
				{
					// The order of these checks matters only when one name begins another followed
					// by a space; none of the listed names do, so each input reaches at most one
					// branch.
					return valueContainingPropertyName.Replace("Enable", tableIdentifier + Enable);
				}
				else if (valueContainingPropertyName.Equals("AutoGenerate") || valueContainingPropertyName.StartsWith("AutoGenerate "))
				{
					return valueContainingPropertyName.Replace("AutoGenerate", tableIdentifier + AutoGenerate);
				}
				else if (valueContainingPropertyName.Equals("RequireOnSave") || valueContainingPropertyName.StartsWith("RequireOnSave "))
				{
					return valueContainingPropertyName.Replace("RequireOnSave", tableIdentifier + RequireOnSave);
				}
				else if (valueContainingPropertyName.Equals("ReadOnlyOnceSaved") || valueContainingPropertyName.StartsWith("ReadOnlyOnceSaved "))
				{
					return valueContainingPropertyName.Replace("ReadOnlyOnceSaved", tableIdentifier + ReadOnlyOnceSaved);
				}
				else if (valueContainingPropertyName.Equals("CustomPrefix") || valueContainingPropertyName.StartsWith("CustomPrefix "))
				{
					return valueContainingPropertyName.Replace("CustomPrefix", tableIdentifier + CustomPrefix);
				}
				else if (valueContainingPropertyName.Equals("CustomSuffix") || valueContainingPropertyName.StartsWith("CustomSuffix "))
				{
					return valueContainingPropertyName.Replace("CustomSuffix", tableIdentifier + CustomSuffix);
				}
				else if (valueContainingPropertyName.Equals("PrefixSeparator") || valueContainingPropertyName.StartsWith("PrefixSeparator "))
				{
					return valueContainingPropertyName.Replace("PrefixSeparator", tableIdentifier + PrefixSeparator);
				}
				else if (valueContainingPropertyName.Equals("SuffixSeparator") || valueContainingPropertyName.StartsWith("SuffixSeparator "))
				{
					return valueContainingPropertyName.Replace("SuffixSeparator", tableIdentifier + SuffixSeparator);
				}
				else if (valueContainingPropertyName.Equals("SequenceStart") || valueContainingPropertyName.StartsWith("SequenceStart "))
				{
					return valueContainingPropertyName.Replace("SequenceStart", tableIdentifier + SequenceStart);
				}
				else if (valueContainingPropertyName.Equals("SequenceEnd") || valueContainingPropertyName.StartsWith("SequenceEnd "))
				{
					return valueContainingPropertyName.Replace("SequenceEnd", tableIdentifier + SequenceEnd);
				}
				else if (valueContainingPropertyName.Equals("LastSequenceDate") || valueContainingPropertyName.StartsWith("LastSequenceDate "))
				{
					return valueContainingPropertyName.Replace("LastSequenceDate", tableIdentifier + LastSequenceDate);
				}
				else if (valueContainingPropertyName.Equals("LastSequenceNumber") || valueContainingPropertyName.StartsWith("LastSequenceNumber "))
				{
					return valueContainingPropertyName.Replace("LastSequenceNumber", tableIdentifier + LastSequenceNumber);
				}
				else if (valueContainingPropertyName.Equals("RestartSequence") || valueContainingPropertyName.StartsWith("RestartSequence "))
				{
					return valueContainingPropertyName.Replace("RestartSequence", tableIdentifier + RestartSequence);
				}
				else if (valueContainingPropertyName.Equals("CustomLabel") || valueContainingPropertyName.StartsWith("CustomLabel "))
				{
					return valueContainingPropertyName.Replace("CustomLabel", tableIdentifier + CustomLabel);
				}
				else if (valueContainingPropertyName.Equals("PrefixType") || valueContainingPropertyName.StartsWith("PrefixType "))
				{
					return valueContainingPropertyName.Replace("PrefixType", tableIdentifier + PrefixType);
				}
				else if (valueContainingPropertyName.Equals("SuffixType") || valueContainingPropertyName.StartsWith("SuffixType "))
				{
					return valueContainingPropertyName.Replace("SuffixType", tableIdentifier + SuffixType);
				}
				// Reached when the text starts with no known property name, including an empty
				// string.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		/// <summary>
		/// Validates the identifier and load span, creates an entity carrying just that identifier
		/// and span, and fills it from the database; a missing row surfaces as
		/// EntryNotFoundException from Load.
		/// </summary>
		internal virtual ProblemCustomNumberConfig Get(int identifier, ProblemCustomNumberConfigLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ProblemCustomNumberConfig problemCustomNumberConfig = new ProblemCustomNumberConfig(identifier, loadSpan);
			return Load(problemCustomNumberConfig);
		}

		/// <summary>
		/// Refreshes an existing entity in place by its own identifier; the entity must actually be
		/// a ProblemCustomNumberConfig, because the loading path casts it to that type.
		/// </summary>
		internal virtual void Fill(cSupport.Entities.Generated.ProblemCustomNumberConfigBase problemCustomNumberConfig)
		{
			Load(problemCustomNumberConfig);
		}

		/// <summary>
		/// Entry point for inserts; the first attempt is allowed one retry.
		/// </summary>
		internal virtual void Insert(ProblemCustomNumberConfig problemCustomNumberConfig)
		{
			Insert(problemCustomNumberConfig, true);
		}

		private void Insert(ProblemCustomNumberConfig problemCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig", false);
			ValidateLoadSpan(problemCustomNumberConfig.LoadSpan, "problemCustomNumberConfig.LoadSpan");

			// Stays 0 unless the output parameter is read successfully.
			int problemCustomNumberConfigIdentifier = 0;
			try
			{
				// build the insert statement
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// When the load span reports nothing dirty, the column and values lists are
				// skipped and DEFAULT VALUES is used instead.
				if (problemCustomNumberConfig.LoadSpan.IsDirty == true)
				{
					// append a list of the comulns going into the insert
					insertStatement.Append(" (");

					// The values list is built in parallel with the column list so that each
					// column and its parameter keep the same position.
					StringBuilder valuesClause = new StringBuilder(" VALUES (");

					// Each property is included only when its load span state is Dirty; the
					// parameter, the column name and the placeholder are always added together.
					if (problemCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, problemCustomNumberConfig.Enable);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Enable);
						valuesClause.Append("@Enable,");
					}

					if (problemCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, problemCustomNumberConfig.AutoGenerate);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AutoGenerate);
						valuesClause.Append("@AutoGenerate,");
					}

					if (problemCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, problemCustomNumberConfig.RequireOnSave);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RequireOnSave);
						valuesClause.Append("@RequireOnSave,");
					}

					if (problemCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, problemCustomNumberConfig.ReadOnlyOnceSaved);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ReadOnlyOnceSaved);
						valuesClause.Append("@ReadOnlyOnceSaved,");
					}

					if (problemCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull so the column is stored as NULL; on
						// reading, LoadFromReader turns NULL back into string.Empty.
						if (problemCustomNumberConfig.CustomPrefix == null)
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, problemCustomNumberConfig.CustomPrefix);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomPrefix);
						valuesClause.Append("@CustomPrefix,");
					}

					if (problemCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
					{
						if (problemCustomNumberConfig.CustomSuffix == null)
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, problemCustomNumberConfig.CustomSuffix);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomSuffix);
						valuesClause.Append("@CustomSuffix,");
					}

					if (problemCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
					{
						if (problemCustomNumberConfig.PrefixSeparator == null)
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, problemCustomNumberConfig.PrefixSeparator);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PrefixSeparator);
						valuesClause.Append("@PrefixSeparator,");
					}

					if (problemCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
					{
						if (problemCustomNumberConfig.SuffixSeparator == null)
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, problemCustomNumberConfig.SuffixSeparator);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SuffixSeparator);
						valuesClause.Append("@SuffixSeparator,");
					}

					if (problemCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, problemCustomNumberConfig.SequenceStart);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SequenceStart);
						valuesClause.Append("@SequenceStart,");
					}

					if (problemCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, problemCustomNumberConfig.SequenceEnd);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SequenceEnd);
						valuesClause.Append("@SequenceEnd,");
					}

					if (problemCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" in the entity and is written as
						// NULL, which LoadFromReader maps back to DateTime.MinValue.
						if (problemCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, problemCustomNumberConfig.LastSequenceDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceDate);
						valuesClause.Append("@LastSequenceDate,");
					}

					if (problemCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, problemCustomNumberConfig.LastSequenceNumber);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LastSequenceNumber);
						valuesClause.Append("@LastSequenceNumber,");
					}

					if (problemCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, problemCustomNumberConfig.RestartSequence);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RestartSequence);
						valuesClause.Append("@RestartSequence,");
					}

					if (problemCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
					{
						if (problemCustomNumberConfig.CustomLabel == null)
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, problemCustomNumberConfig.CustomLabel);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomLabel);
						valuesClause.Append("@CustomLabel,");
					}

					if (problemCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its integer value, matching the Int32 column type.
						DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (int)problemCustomNumberConfig.PrefixType);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PrefixType);
						valuesClause.Append("@PrefixType,");
					}

					if (problemCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (int)problemCustomNumberConfig.SuffixType);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SuffixType);
						valuesClause.Append("@SuffixType,");
					}

					// Each appended item ends with a comma, so the last character of both lists is
					// removed before closing them.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);
					// end the column list
					valuesClause.Append(")");
					insertStatement.Append(")");

					insertStatement.Append(valuesClause.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter receives the identity produced by the insert within the
				// same command batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the last identity created in the current scope, so
				// identities produced elsewhere, for example by triggers, are not picked up.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				// insert the record
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// Must run after Execute and before the finally block clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out problemCustomNumberConfigIdentifier);
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					// Runs only for the first attempt and only for error number 1205; any other
					// SqlException, or a failure on the retry, is rethrown.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Parameters from the failed attempt are removed because the retried Insert
					// adds all of them again under the same names.
					DataAccessService.ClearParameters();
					// try the insert one more time
					Insert(problemCustomNumberConfig, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after the retry, so the shared parameter list is
				// always empty when this method leaves.
				DataAccessService.ClearParameters();
			}

			// Only reached when the first attempt succeeded.
			problemCustomNumberConfig.SetIdentifier(problemCustomNumberConfigIdentifier);
		}

		/// <summary>
		/// Entry point for updates; the first attempt is allowed one retry.
		/// </summary>
		internal virtual void Update(ProblemCustomNumberConfig problemCustomNumberConfig)
		{
			Update(problemCustomNumberConfig, true);
		}

		private void Update(ProblemCustomNumberConfig problemCustomNumberConfig, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");
			ValidateLoadSpan(problemCustomNumberConfig.LoadSpan, "problemCustomNumberConfig.LoadSpan");

			// With no dirty base properties the method returns before adding any parameters or
			// touching the database.
			if (problemCustomNumberConfig.LoadSpan.IsBaseDirty == false)
			{
				return;
			}

			// build the update statement
			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			try
			{
				// Each dirty property adds a parameter and a "[COLUMN] = @Name," fragment in the
				// same fixed order as the insert.
				if (problemCustomNumberConfig.LoadSpan.Enable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Enable", DataDefinitionsBase.EnableColumn, problemCustomNumberConfig.Enable);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Enable, " = @Enable,");
				}

				if (problemCustomNumberConfig.LoadSpan.AutoGenerate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AutoGenerate", DataDefinitionsBase.AutoGenerateColumn, problemCustomNumberConfig.AutoGenerate);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoGenerate, " = @AutoGenerate,");
				}

				if (problemCustomNumberConfig.LoadSpan.RequireOnSave.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RequireOnSave", DataDefinitionsBase.RequireOnSaveColumn, problemCustomNumberConfig.RequireOnSave);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequireOnSave, " = @RequireOnSave,");
				}

				if (problemCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReadOnlyOnceSaved", DataDefinitionsBase.ReadOnlyOnceSavedColumn, problemCustomNumberConfig.ReadOnlyOnceSaved);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReadOnlyOnceSaved, " = @ReadOnlyOnceSaved,");
				}

				if (problemCustomNumberConfig.LoadSpan.CustomPrefix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomPrefix", DataDefinitionsBase.CustomPrefixColumn, problemCustomNumberConfig.CustomPrefix);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomPrefix, " = @CustomPrefix,");
				}

				if (problemCustomNumberConfig.LoadSpan.CustomSuffix.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomSuffix", DataDefinitionsBase.CustomSuffixColumn, problemCustomNumberConfig.CustomSuffix);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomSuffix, " = @CustomSuffix,");
				}

				if (problemCustomNumberConfig.LoadSpan.PrefixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixSeparator", DataDefinitionsBase.PrefixSeparatorColumn, problemCustomNumberConfig.PrefixSeparator);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixSeparator, " = @PrefixSeparator,");
				}

				if (problemCustomNumberConfig.LoadSpan.SuffixSeparator.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixSeparator", DataDefinitionsBase.SuffixSeparatorColumn, problemCustomNumberConfig.SuffixSeparator);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixSeparator, " = @SuffixSeparator,");
				}

				if (problemCustomNumberConfig.LoadSpan.SequenceStart.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceStart", DataDefinitionsBase.SequenceStartColumn, problemCustomNumberConfig.SequenceStart);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceStart, " = @SequenceStart,");
				}

				if (problemCustomNumberConfig.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SequenceEnd", DataDefinitionsBase.SequenceEndColumn, problemCustomNumberConfig.SequenceEnd);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SequenceEnd, " = @SequenceEnd,");
				}

				if (problemCustomNumberConfig.LoadSpan.LastSequenceDate.State == LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as NULL, as in Insert.
					if (problemCustomNumberConfig.LastSequenceDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastSequenceDate", DataDefinitionsBase.LastSequenceDateColumn, problemCustomNumberConfig.LastSequenceDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceDate, " = @LastSequenceDate,");
				}

				if (problemCustomNumberConfig.LoadSpan.LastSequenceNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LastSequenceNumber", DataDefinitionsBase.LastSequenceNumberColumn, problemCustomNumberConfig.LastSequenceNumber);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastSequenceNumber, " = @LastSequenceNumber,");
				}

				if (problemCustomNumberConfig.LoadSpan.RestartSequence.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RestartSequence", DataDefinitionsBase.RestartSequenceColumn, problemCustomNumberConfig.RestartSequence);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RestartSequence, " = @RestartSequence,");
				}

				if (problemCustomNumberConfig.LoadSpan.CustomLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CustomLabel", DataDefinitionsBase.CustomLabelColumn, problemCustomNumberConfig.CustomLabel);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomLabel, " = @CustomLabel,");
				}

				if (problemCustomNumberConfig.LoadSpan.PrefixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PrefixType", DataDefinitionsBase.PrefixTypeColumn, (int)problemCustomNumberConfig.PrefixType);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrefixType, " = @PrefixType,");
				}

				if (problemCustomNumberConfig.LoadSpan.SuffixType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SuffixType", DataDefinitionsBase.SuffixTypeColumn, (int)problemCustomNumberConfig.SuffixType);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SuffixType, " = @SuffixType,");
				}

				// Drops the comma left by the last SET fragment.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// The identifier parameter is added last; the WHERE clause refers to it by name,
				// so its position does not matter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemCustomNumberConfig.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					// Retries once on error number 1205 after logging a warning; the nested call
					// rebuilds the statement and parameters from the entity.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Clears the failed attempt's parameters so the retry can add them again under
					// the same names.
					DataAccessService.ClearParameters();
					// try the update one more time
					Update(problemCustomNumberConfig, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Leaves the shared parameter list empty on every exit path, including after the
				// retry has already cleared it.
				DataAccessService.ClearParameters();
			}
		}

		protected ProblemCustomNumberConfig Load(cSupport.Entities.Generated.ProblemCustomNumberConfigBase problemCustomNumberConfig)
		{
			ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

			EntityQuery entityQuery = new EntityQuery();
			// Produces "CONFIG_PROBLEM_CUSTOM_NUMBER.ID = @identifier" as the where condition.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// Added before the query runs, and left in place during a retry inside the nested
				// Load, because clearing only happens in this method's finally block.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemCustomNumberConfig.Identifier);

				return Load(problemCustomNumberConfig, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the first row matched by the query into the given entity, allowing one retry.
		/// </summary>
		protected ProblemCustomNumberConfig Load(cSupport.Entities.Generated.ProblemCustomNumberConfigBase problemCustomNumberConfig, EntityQuery entityQuery)
		{
			return Load(problemCustomNumberConfig, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row of the query into the supplied entity and returns it as
		/// ProblemCustomNumberConfig; when no row matches it throws instead of returning null.
		/// </summary>
		private ProblemCustomNumberConfig Load(cSupport.Entities.Generated.ProblemCustomNumberConfigBase problemCustomNumberConfig, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

			IDataReader reader = null;
			try
			{
				// The reader comes from GetReader's two-argument overload, so this path always
				// uses a 30-second timeout regardless of the query's SqlTimeout.
				reader = GetReader(problemCustomNumberConfig.LoadSpan, entityQuery);
				// Only the first row is read; any further rows are ignored.
				if (reader != null && reader.Read())
				{
					// load the data into the entity
					return LoadFromReader((ProblemCustomNumberConfig)problemCustomNumberConfig, reader);
				}
				else
				{
					// The identifier is attached to the exception so the caller can see which
					// entry was missing.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", problemCustomNumberConfig.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
					{
						// close the reader before the try again
						reader.Close();
					}
					// try the select one more time
					return Load(problemCustomNumberConfig, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after a successful return from
				// LoadFromReader.
				if (reader != null)
				{
					reader.Close();
				}
			}

		}

		/// <summary>
		/// Loads the first matching row into a new entity, allowing one retry.
		/// </summary>
		protected ProblemCustomNumberConfig Load(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Like the entity-based Load, but builds a new entity from the row's ID and returns null
		/// rather than throwing when nothing matches.
		/// </summary>
		private ProblemCustomNumberConfig Load(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier is read from the ID column with 0 as the fallback, and the
					// new entity shares the caller's load span.
					return LoadFromReader(new ProblemCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// An empty result yields null for this overload.
					return null;
				}
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						// close the reader before the try again
						reader.Close();
					}
					// try the select one more time
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Uses the query's SqlTimeout as the command timeout, or 30 when no query is given.
		/// </summary>
		protected virtual ProblemCustomNumberConfigCollection LoadCollection(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads every matching row with an explicit command timeout, allowing one retry.
		/// </summary>
		protected virtual ProblemCustomNumberConfigCollection LoadCollection(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a collection with one entity per row; when no rows match the result is an empty
		/// collection, never null.
		/// </summary>
		private ProblemCustomNumberConfigCollection LoadCollection(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// get the data from the database
			IDataReader reader = null;
			// Created before the query so an empty result can be returned as is; a retry builds
			// its own collection, so rows added before a failure are not carried over.
			ProblemCustomNumberConfigCollection problemCustomNumberConfigCollection = new ProblemCustomNumberConfigCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// The collection is flagged as loading only while rows are being added.
					problemCustomNumberConfigCollection.IsLoading = true;

					ProblemCustomNumberConfig problemCustomNumberConfig = null;
					do
					{
						// Each row gets a new entity with the row's ID (0 if missing), and every
						// entity shares the same load span object.
						problemCustomNumberConfig = new ProblemCustomNumberConfig(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						problemCustomNumberConfigCollection.Add(LoadFromReader(problemCustomNumberConfig, reader));
					} while (reader.Read());

					// Not reset if an exception is thrown while rows are being added.
					problemCustomNumberConfigCollection.IsLoading = false;
				}

				// The finally block still runs after this return and closes the reader.
				return problemCustomNumberConfigCollection;
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					// The reader is closed before retrying once on error number 1205; other errors
					// are rethrown.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						// close the reader before the try again
						reader.Close();
					}
					// try the select one more time
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Counts matching rows using the query's SqlTimeout, or 30 seconds when no query is given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Counts with an explicit timeout, allowing one retry.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds "SELECT COUNT(CONFIG_PROBLEM_CUSTOM_NUMBER.ID) FROM CONFIG_PROBLEM_CUSTOM_NUMBER"
		/// plus the query's joins and where clause; sorting and paging settings are not applied.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// build select statement
			StringBuilder selectStatement = new StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins are appended before the where clause so conditions can refer to joined
				// tables.
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				// Property names in the where clause are turned into qualified columns by
				// ResolvePropertyName.
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// get the data from the database		
			try
			{
				// COUNT returns an int in SQL Server, so the scalar result can be cast directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				// Based on
				// http://msdn.microsoft.com/en-us/library/aa902687.aspx
				// and
				// http://msdn.microsoft.com/en-gb/library/aa902684.aspx
				if (reTryOnSqlException == true && ex.Number == 1205)
				{
					// Retries once on error number 1205; no parameters are cleared because this
					// method adds none itself.
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// try the select one more time
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a fixed 30-second command timeout.
		/// </summary>
		protected IDataReader GetReader(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the select for the load span and query, runs it and hands back the open reader;
		/// the caller must close it.
		/// </summary>
		protected IDataReader GetReader(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// Any parameters already added by the caller, such as @identifier, are used by this
			// command.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Copies the columns selected by GetColumnsToSelect from the current reader row into the
		/// entity and returns the same instance.
		/// </summary>
		protected ProblemCustomNumberConfig LoadFromReader(ProblemCustomNumberConfig problemCustomNumberConfig, IDataReader reader)
		{
			ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

			// When the load span does not ask for properties, the entity is returned unchanged
			// with only its identifier set.
			if (problemCustomNumberConfig.LoadSpan.LoadProperties == true)
			{
				// The entity is marked as loading while values are assigned and unmarked at the
				// end.
				problemCustomNumberConfig.SetLoadingStatus(true);

				// Each property is read only if it was selected, that is, marked to load and not
				// dirty; dirty properties are skipped so unsaved changes on the entity are not
				// overwritten by database values. The condition must match GetColumnsToSelect, or
				// the reader will not contain the column being read.
				if (problemCustomNumberConfig.LoadSpan.Enable.Load == true && problemCustomNumberConfig.LoadSpan.Enable.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.Enable = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Enable, false);
				}

				if (problemCustomNumberConfig.LoadSpan.AutoGenerate.Load == true && problemCustomNumberConfig.LoadSpan.AutoGenerate.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.AutoGenerate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoGenerate, false);
				}

				if (problemCustomNumberConfig.LoadSpan.RequireOnSave.Load == true && problemCustomNumberConfig.LoadSpan.RequireOnSave.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.RequireOnSave = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RequireOnSave, false);
				}

				if (problemCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.Load == true && problemCustomNumberConfig.LoadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.ReadOnlyOnceSaved = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReadOnlyOnceSaved, false);
				}

				if (problemCustomNumberConfig.LoadSpan.CustomPrefix.Load == true && problemCustomNumberConfig.LoadSpan.CustomPrefix.State != LoadSpanState.Dirty)
				{
					// A NULL column becomes string.Empty rather than null.
					problemCustomNumberConfig.CustomPrefix = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomPrefix, string.Empty);
				}

				if (problemCustomNumberConfig.LoadSpan.CustomSuffix.Load == true && problemCustomNumberConfig.LoadSpan.CustomSuffix.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.CustomSuffix = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomSuffix, string.Empty);
				}

				if (problemCustomNumberConfig.LoadSpan.PrefixSeparator.Load == true && problemCustomNumberConfig.LoadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.PrefixSeparator = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PrefixSeparator, string.Empty);
				}

				if (problemCustomNumberConfig.LoadSpan.SuffixSeparator.Load == true && problemCustomNumberConfig.LoadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.SuffixSeparator = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SuffixSeparator, string.Empty);
				}

				if (problemCustomNumberConfig.LoadSpan.SequenceStart.Load == true && problemCustomNumberConfig.LoadSpan.SequenceStart.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.SequenceStart = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SequenceStart, 0);
				}

				if (problemCustomNumberConfig.LoadSpan.SequenceEnd.Load == true && problemCustomNumberConfig.LoadSpan.SequenceEnd.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.SequenceEnd = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SequenceEnd, 0);
				}

				if (problemCustomNumberConfig.LoadSpan.LastSequenceDate.Load == true && problemCustomNumberConfig.LoadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
				{
					// A NULL date becomes DateTime.MinValue, which Insert and Update turn back
					// into NULL.
					problemCustomNumberConfig.LastSequenceDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastSequenceDate, DateTime.MinValue);
				}

				if (problemCustomNumberConfig.LoadSpan.LastSequenceNumber.Load == true && problemCustomNumberConfig.LoadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.LastSequenceNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastSequenceNumber, 0);
				}

				if (problemCustomNumberConfig.LoadSpan.RestartSequence.Load == true && problemCustomNumberConfig.LoadSpan.RestartSequence.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.RestartSequence = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RestartSequence, false);
				}

				if (problemCustomNumberConfig.LoadSpan.CustomLabel.Load == true && problemCustomNumberConfig.LoadSpan.CustomLabel.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.CustomLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomLabel, string.Empty);
				}

				if (problemCustomNumberConfig.LoadSpan.PrefixType.Load == true && problemCustomNumberConfig.LoadSpan.PrefixType.State != LoadSpanState.Dirty)
				{
					// A NULL column falls back to -1 before the cast, so the enum can hold -1 even
					// when it names no member.
					problemCustomNumberConfig.PrefixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PrefixType, -1);
				}

				if (problemCustomNumberConfig.LoadSpan.SuffixType.Load == true && problemCustomNumberConfig.LoadSpan.SuffixType.State != LoadSpanState.Dirty)
				{
					problemCustomNumberConfig.SuffixType = (CustomNumberFixTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SuffixType, -1);
				}

				problemCustomNumberConfig.SetLoadingStatus(false);
			}
			return problemCustomNumberConfig;
		}

		/// <summary>
		/// Builds the full SELECT for a load span and an optional query, adding joins, a resolved
		/// where clause, sorting and, when paging is on, a wrapping select over a ROW_NUMBER
		/// column.
		/// </summary>
		protected string GetSelectStatement(ProblemCustomNumberConfigLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// build select statement
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			// The column list is kept so the paging wrapper can select the same columns from the
			// derived table.
			string columnsClause = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsClause);

			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging == true)
				{
					// With paging, the sort order goes into ROW_NUMBER instead of an ORDER BY on
					// the inner select, because the outer query orders by RowNum.
					selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
					// Without a sort expression, rows are numbered by ID so pages stay stable.
					if (string.IsNullOrEmpty(entityQuery.SortExpression) == true)
					{
						selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
					}
					else
					{
						selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
					}
					selectStatement.Append(") as RowNum");
				}
			}

			// The trailing space separates the table name from the join text or where clause that
			// may follow.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// The where clause property names are resolved against the table name, since the
				// alias argument is not given here.
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only when paging is off; with paging on, ordering comes
			// from RowNum.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging == true)
				{
					// The inner query becomes a derived table aliased with the table name, so the
					// qualified column names in columnsClause still resolve in the outer SELECT.
					selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsClause));
					// The row window is one-based and inclusive: StartRowIndex 20 with MaximumRows
					// 10 gives "RowNum BETWEEN 21 AND 30".
					selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Returns a comma-separated list of qualified columns, always starting with the ID and
		/// then adding each property marked to load and not dirty, in the same order LoadFromReader
		/// reads them.
		/// </summary>
		protected string GetColumnsToSelect(ProblemCustomNumberConfigLoadSpan loadSpan)
		{
			// determine the columns to return
			StringBuilder selectClause = new StringBuilder();
			// ID is always selected, because new entities are built from this column.
			selectClause.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Column names are bracketed so that names which are also SQL keywords remain valid.
			if (loadSpan.Enable.Load == true && loadSpan.Enable.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Enable);
			}

			if (loadSpan.AutoGenerate.Load == true && loadSpan.AutoGenerate.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoGenerate);
			}

			if (loadSpan.RequireOnSave.Load == true && loadSpan.RequireOnSave.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequireOnSave);
			}

			if (loadSpan.ReadOnlyOnceSaved.Load == true && loadSpan.ReadOnlyOnceSaved.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReadOnlyOnceSaved);
			}

			if (loadSpan.CustomPrefix.Load == true && loadSpan.CustomPrefix.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomPrefix);
			}

			if (loadSpan.CustomSuffix.Load == true && loadSpan.CustomSuffix.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomSuffix);
			}

			if (loadSpan.PrefixSeparator.Load == true && loadSpan.PrefixSeparator.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixSeparator);
			}

			if (loadSpan.SuffixSeparator.Load == true && loadSpan.SuffixSeparator.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixSeparator);
			}

			if (loadSpan.SequenceStart.Load == true && loadSpan.SequenceStart.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceStart);
			}

			if (loadSpan.SequenceEnd.Load == true && loadSpan.SequenceEnd.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SequenceEnd);
			}

			if (loadSpan.LastSequenceDate.Load == true && loadSpan.LastSequenceDate.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceDate);
			}

			if (loadSpan.LastSequenceNumber.Load == true && loadSpan.LastSequenceNumber.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastSequenceNumber);
			}

			if (loadSpan.RestartSequence.Load == true && loadSpan.RestartSequence.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RestartSequence);
			}

			if (loadSpan.CustomLabel.Load == true && loadSpan.CustomLabel.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomLabel);
			}

			if (loadSpan.PrefixType.Load == true && loadSpan.PrefixType.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrefixType);
			}

			if (loadSpan.SuffixType.Load == true && loadSpan.SuffixType.State != LoadSpanState.Dirty)
			{
				selectClause.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SuffixType);
			}

			// With no property columns selected, the result is just
			// "CONFIG_PROBLEM_CUSTOM_NUMBER.ID".
			return selectClause.ToString();
		}

	}

}
