/*
 * Reads and writes rows of the CONFIG_LDAP_DEFINITIONS table for LdapDefinition entities by
 * building parameterised SQL text. Each entity's LoadSpan decides, field by field, which columns
 * are selected on read and which are written on insert or update. Parameters are staged on the
 * shared DataAccessService before a statement runs and cleared in a finally block afterwards, so
 * they never leak into the next statement. Every public path retries once after SQL Server error
 * 1205 (deadlock victim) and logs a warning. Row reads go through GetReader, GetSelectStatement
 * and GetColumnsToSelect, and then LoadFromReader copies the values into the entity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract base for the LDAP definition provider. All SQL goes through DataAccessService,
	/// which it inherits from ProviderBase along with the ValidateEntity, ValidateLoadSpan and
	/// ValidateIdentifier checks. Because staged parameters sit on that shared service, each method
	/// has to add its parameters, execute, and then clear them, in that order.
	/// </summary>
	internal abstract class LdapDefinitionProviderBase: ProviderBase
	{
		#region Data Definitions

		#region Class LdapDefinitionProviderBase.DataDefinitionsBase

		/// <summary>
		/// Maps each entity property to its database column name and to a ColumnInfo that carries
		/// the parameter type and, for strings, the maximum length used when binding. Several
		/// property names differ from their column names (User is USERNAME, EudEnabled is APPROVED,
		/// DateTimeLastSync is DATE_LAST_RUN, SynchronizationRunning is SYNC_RUNNING).
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Used as the default table alias in ResolvePropertyName and as the qualifier in the
			/// SELECT, COUNT and paging SQL. The INSERT and UPDATE statements spell the table name
			/// out literally.
			/// </summary>
			public const string Table = "CONFIG_LDAP_DEFINITIONS";

			public const string Identifier = "ID";
			/// <summary>
			/// The integer primary key. Insert reads it back through SCOPE_IDENTITY, and every
			/// select and update filters on it.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			public const string Label = "LABEL";
			/// <summary>
			/// The string columns LABEL, SEARCH_ROOT, SEARCH_FILTER and SERVER all bind with a
			/// length of 255.
			/// </summary>
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.String, 255);

			public const string SearchRoot = "SEARCH_ROOT";
			public static readonly ColumnInfo SearchRootColumn = new ColumnInfo(SearchRoot, ParameterType.String, 255);

			public const string SearchFilter = "SEARCH_FILTER";
			public static readonly ColumnInfo SearchFilterColumn = new ColumnInfo(SearchFilter, ParameterType.String, 255);

			public const string Server = "SERVER";
			public static readonly ColumnInfo ServerColumn = new ColumnInfo(Server, ParameterType.String, 255);

			/// <summary>
			/// USERNAME and PASSWORD bind with a length of 50. LoadFromReader reads these columns
			/// by their literal names, so a rename here needs the same edit there.
			/// </summary>
			public const string User = "USERNAME";
			public static readonly ColumnInfo UserColumn = new ColumnInfo(User, ParameterType.String, 50);

			public const string Password = "PASSWORD";
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo(Password, ParameterType.String, 50);

			/// <summary>
			/// The property is EudEnabled, but the column it stores to is APPROVED.
			/// </summary>
			public const string EudEnabled = "APPROVED";
			public static readonly ColumnInfo EudEnabledColumn = new ColumnInfo(EudEnabled, ParameterType.Boolean);

			public const string Active = "ACTIVE";
			public static readonly ColumnInfo ActiveColumn = new ColumnInfo(Active, ParameterType.Boolean);

			public const string AgentThreshold = "AGENT_THRESHOLD";
			public static readonly ColumnInfo AgentThresholdColumn = new ColumnInfo(AgentThreshold, ParameterType.Int32);

			/// <summary>
			/// DateTime.MinValue on the entity means "no value": Insert and Update write it as
			/// NULL, and LoadFromReader passes MinValue as the default when reading this column.
			/// </summary>
			public const string DateTimeLastSync = "DATE_LAST_RUN";
			public static readonly ColumnInfo DateTimeLastSyncColumn = new ColumnInfo(DateTimeLastSync, ParameterType.DateTime);

			public const string OverrideSchedule = "OVERRIDE_SCHEDULE";
			public static readonly ColumnInfo OverrideScheduleColumn = new ColumnInfo(OverrideSchedule, ParameterType.Boolean);

			public const string PendingDeletion = "PENDING_DELETION";
			/// <summary>
			/// The only Boolean column declared with a size of 1. GetCollectionCount and
			/// GetDuplicateEntity leave out rows where it equals 1.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

			public const string MappedColumns = "MAPPED_COLUMNS";
			/// <summary>
			/// Declared with the StringCompressed parameter type, unlike the plain String columns.
			/// How the value is encoded is left to the data access layer.
			/// </summary>
			public static readonly ColumnInfo MappedColumnsColumn = new ColumnInfo(MappedColumns, ParameterType.StringCompressed);

			public const string UseSsl = "USE_SSL";
			public static readonly ColumnInfo UseSslColumn = new ColumnInfo(UseSsl, ParameterType.Boolean);

			public const string SynchronizationRunning = "SYNC_RUNNING";
			public static readonly ColumnInfo SynchronizationRunningColumn = new ColumnInfo(SynchronizationRunning, ParameterType.Boolean);

			/// <summary>
			/// Turns a property-based sort or filter fragment into a column reference qualified by
			/// the table. For example, "Label DESC" with a null alias gives
			/// "CONFIG_LDAP_DEFINITIONS.LABEL DESC". The input must either equal a property name or
			/// start with that name followed by a space. The checks run in the order written and
			/// the first match returns. Replace swaps every occurrence of the name in the string,
			/// not only the leading one.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so the result is always
				// qualified.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = LdapDefinitionProviderBase.DataDefinitionsBase.Table;
				}

				// The trailing dot is added here once, so each branch only appends the column
				// constant.
				string identifierWithQualifier = tableAlias + ".";
				// Matching on the name plus a space means that "UseSsl DESC" does not match the
				// "User " check, and "Identifier" alone still matches without a direction.
				if (   valueContainingPropertyName.Equals("Identifier")
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", identifierWithQualifier+Identifier);
				}

				if (   valueContainingPropertyName.Equals("Label")
					|| valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", identifierWithQualifier+Label);
				}

				if (   valueContainingPropertyName.Equals("SearchRoot")
					|| valueContainingPropertyName.StartsWith("SearchRoot "))
				{
					return valueContainingPropertyName.Replace("SearchRoot", identifierWithQualifier+SearchRoot);
				}

				if (   valueContainingPropertyName.Equals("SearchFilter")
					|| valueContainingPropertyName.StartsWith("SearchFilter "))
				{
					return valueContainingPropertyName.Replace("SearchFilter", identifierWithQualifier+SearchFilter);
				}

				if (   valueContainingPropertyName.Equals("Server")
					|| valueContainingPropertyName.StartsWith("Server "))
				{
					return valueContainingPropertyName.Replace("Server", identifierWithQualifier+Server);
				}

				if (   valueContainingPropertyName.Equals("User")
					|| valueContainingPropertyName.StartsWith("User "))
				{
					return valueContainingPropertyName.Replace("User", identifierWithQualifier+User);
				}

				if (   valueContainingPropertyName.Equals("Password")
					|| valueContainingPropertyName.StartsWith("Password "))
				{
					return valueContainingPropertyName.Replace("Password", identifierWithQualifier+Password);
				}

				if (   valueContainingPropertyName.Equals("EudEnabled")
					|| valueContainingPropertyName.StartsWith("EudEnabled "))
				{
					return valueContainingPropertyName.Replace("EudEnabled", identifierWithQualifier+EudEnabled);
				}

				if (   valueContainingPropertyName.Equals("Active")
					|| valueContainingPropertyName.StartsWith("Active "))
				{
					return valueContainingPropertyName.Replace("Active", identifierWithQualifier+Active);
				}

				if (   valueContainingPropertyName.Equals("AgentThreshold")
					|| valueContainingPropertyName.StartsWith("AgentThreshold "))
				{
					return valueContainingPropertyName.Replace("AgentThreshold", identifierWithQualifier+AgentThreshold);
				}

				if (   valueContainingPropertyName.Equals("DateTimeLastSync")
					|| valueContainingPropertyName.StartsWith("DateTimeLastSync "))
				{
					return valueContainingPropertyName.Replace("DateTimeLastSync", identifierWithQualifier+DateTimeLastSync);
				}

				if (   valueContainingPropertyName.Equals("OverrideSchedule")
					|| valueContainingPropertyName.StartsWith("OverrideSchedule "))
				{
					return valueContainingPropertyName.Replace("OverrideSchedule", identifierWithQualifier+OverrideSchedule);
				}

				if (   valueContainingPropertyName.Equals("PendingDeletion")
					|| valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", identifierWithQualifier+PendingDeletion);
				}

				if (   valueContainingPropertyName.Equals("MappedColumns")
					|| valueContainingPropertyName.StartsWith("MappedColumns "))
				{
					return valueContainingPropertyName.Replace("MappedColumns", identifierWithQualifier+MappedColumns);
				}

				if (   valueContainingPropertyName.Equals("UseSsl")
					|| valueContainingPropertyName.StartsWith("UseSsl "))
				{
					return valueContainingPropertyName.Replace("UseSsl", identifierWithQualifier+UseSsl);
				}

				if (   valueContainingPropertyName.Equals("SynchronizationRunning")
					|| valueContainingPropertyName.StartsWith("SynchronizationRunning "))
				{
					return valueContainingPropertyName.Replace("SynchronizationRunning", identifierWithQualifier+SynchronizationRunning);
				}

				// Any fragment that starts with no known property name is rejected rather than
				// passed into the SQL unchanged.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion

		#endregion

		#region CRUD

		/// <summary>
		/// Checks the id and load span, creates an entity holding only that id and span, and fills
		/// it through Load. It throws EntryNotFoundException when no row has that id.
		/// </summary>
		internal virtual LdapDefinition Get(System.Int32 identifier, LdapDefinitionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries the requested span, so it decides which columns the read
			// selects and fills.
			LdapDefinition ldapDefinition = new LdapDefinition(identifier, loadSpan);
			return Load(ldapDefinition);
		}


		/// <summary>
		/// Refreshes an entity that already exists, using its own Identifier and LoadSpan. It
		/// throws EntryNotFoundException when the row is gone.
		/// </summary>
		internal virtual void Fill(LdapDefinitionBase ldapDefinition)
		{
			Load(ldapDefinition);
		}

		/// <summary>
		/// Public entry point. It allows one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(LdapDefinition ldapDefinition)
		{
			Insert(ldapDefinition, true);
		}

		/// <summary>
		/// Builds an INSERT that lists only the dirty fields and reads the new identity back into
		/// the entity. When reTryOnSqlException is true, error 1205 causes exactly one more attempt
		/// with the flag false, so a second deadlock is rethrown.
		/// </summary>
		private void Insert(LdapDefinition ldapDefinition, bool reTryOnSqlException)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition", false);

			ValidateLoadSpan(ldapDefinition.LoadSpan, "ldapDefinition.LoadSpan");

			// Stays 0 unless the output parameter is read. It is only assigned to the entity after
			// a successful run.
			int identifier = 0;
			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO CONFIG_LDAP_DEFINITIONS");


				// When fields are dirty, the column list and VALUES list are built side by side in
				// the same field order. When no field is dirty, DEFAULT VALUES lets the database
				// fill every column.
				if (ldapDefinition.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					// Built apart from the column list and joined on after the closing
					// parenthesis, so the final text is "INSERT INTO CONFIG_LDAP_DEFINITIONS
					// ([LABEL],[SERVER]) VALUES (@Label,@Server)".
					StringBuilder formattedColumnValues = new StringBuilder(" VALUES (");

					if (ldapDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// A null string is bound as DBNull.Value so the column is stored as SQL
						// NULL. The same pattern applies to every string field that follows.
						if (ldapDefinition.Label == null)
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, ldapDefinition.Label);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						formattedColumnValues.Append("@Label,");
					}

					if (ldapDefinition.LoadSpan.SearchRoot.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.SearchRoot == null)
						{
							DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, ldapDefinition.SearchRoot);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.SearchRoot);
						formattedColumnValues.Append("@SearchRoot,");
					}

					if (ldapDefinition.LoadSpan.SearchFilter.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.SearchFilter == null)
						{
							DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, ldapDefinition.SearchFilter);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.SearchFilter);
						formattedColumnValues.Append("@SearchFilter,");
					}

					if (ldapDefinition.LoadSpan.Server.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.Server == null)
						{
							DataAccessService.AddParameter("@Server", DataDefinitionsBase.ServerColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Server", DataDefinitionsBase.ServerColumn, ldapDefinition.Server);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Server);
						formattedColumnValues.Append("@Server,");
					}

					if (ldapDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.User == null)
						{
							DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, ldapDefinition.User);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.User);
						formattedColumnValues.Append("@User,");
					}

					if (ldapDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.Password == null)
						{
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, ldapDefinition.Password);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Password);
						formattedColumnValues.Append("@Password,");
					}

					// Boolean and integer fields are value types with no null case, so they are
					// bound directly.
					if (ldapDefinition.LoadSpan.EudEnabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EudEnabled", DataDefinitionsBase.EudEnabledColumn, ldapDefinition.EudEnabled);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.EudEnabled);
						formattedColumnValues.Append("@EudEnabled,");
					}

					if (ldapDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, ldapDefinition.Active);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Active);
						formattedColumnValues.Append("@Active,");
					}

					if (ldapDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, ldapDefinition.AgentThreshold);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.AgentThreshold);
						formattedColumnValues.Append("@AgentThreshold,");
					}

					if (ldapDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
					{
						// MinValue stands for an unset date and is written as NULL rather than as
						// a date value.
						if (ldapDefinition.DateTimeLastSync == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, ldapDefinition.DateTimeLastSync);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.DateTimeLastSync);
						formattedColumnValues.Append("@DateTimeLastSync,");
					}

					if (ldapDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, ldapDefinition.OverrideSchedule);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.OverrideSchedule);
						formattedColumnValues.Append("@OverrideSchedule,");
					}

					if (ldapDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, ldapDefinition.PendingDeletion);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						formattedColumnValues.Append("@PendingDeletion,");
					}

					if (ldapDefinition.LoadSpan.MappedColumns.State == LoadSpanState.Dirty)
					{
						if (ldapDefinition.MappedColumns == null)
						{
							DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, ldapDefinition.MappedColumns);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.MappedColumns);
						formattedColumnValues.Append("@MappedColumns,");
					}

					if (ldapDefinition.LoadSpan.UseSsl.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@UseSsl", DataDefinitionsBase.UseSslColumn, ldapDefinition.UseSsl);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.UseSsl);
						formattedColumnValues.Append("@UseSsl,");
					}

					if (ldapDefinition.LoadSpan.SynchronizationRunning.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SynchronizationRunning", DataDefinitionsBase.SynchronizationRunningColumn, ldapDefinition.SynchronizationRunning);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizationRunning);
						formattedColumnValues.Append("@SynchronizationRunning,");
					}

					// Each field appended a trailing comma. This drops the last one from both
					// lists before the closing parentheses are added.
					sqlStatement.Remove(sqlStatement.Length-1, 1);
					formattedColumnValues.Remove(formattedColumnValues.Length-1, 1);
					formattedColumnValues.Append(")");

					sqlStatement.Append(")");
					sqlStatement.Append(formattedColumnValues.ToString());
				}
				else
				{
					// Example statement: "INSERT INTO CONFIG_LDAP_DEFINITIONS DEFAULT VALUES SET
					// @identifier = SCOPE_IDENTITY()".
					sqlStatement.Append(" DEFAULT VALUES");
				}


				// An output Int32 parameter of size 4 that receives the new key. It is added after
				// the field parameters and before execution.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY returns the identity generated in the same scope, so the value
				// belongs to this INSERT.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Runs the INSERT and the identity assignment as a single batch of text.
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				// The value is copied into a local first. The entity only gets it at the end of
				// the method, after the finally block has cleared parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is SQL Server's deadlock-victim error, and only that error is
				// retried. Every other SqlException, and a second 1205, is rethrown.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Parameters from the failed attempt are cleared first, because the retry adds
					// the same names again.
					DataAccessService.ClearParameters();
					// The retry sets the identifier itself, so the return skips the SetIdentifier
					// call below and avoids setting it twice.
					Insert(ldapDefinition, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so no staged parameter is left on
				// the shared service.
				DataAccessService.ClearParameters();
			}

			// Only reached after the first attempt succeeds. The entity then gets its
			// database-generated key.
			ldapDefinition.SetIdentifier(identifier);
		}

		/// <summary>
		/// Public entry point. It allows one retry after a deadlock.
		/// </summary>
		internal virtual void Update(LdapDefinition ldapDefinition)
		{
			Update(ldapDefinition, true);
		}

		/// <summary>
		/// Writes the dirty fields of an existing row, matched by ID. Unlike Insert, string fields
		/// are bound as they are and are not turned into DBNull.Value first.
		/// </summary>
		private void Update(LdapDefinition ldapDefinition, bool reTryOnSqlException)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");

			ValidateLoadSpan(ldapDefinition.LoadSpan, "ldapDefinition.LoadSpan");

			// When no base field is dirty, no SQL is run and no parameters are touched.
			if (ldapDefinition.LoadSpan.IsBaseDirty == false)
			{
				return;
			}


			// SET clauses are appended as "[COLUMN] = @Name," for each dirty field, in the same
			// field order used by Insert.
			StringBuilder sqlStatement = new StringBuilder("UPDATE CONFIG_LDAP_DEFINITIONS SET ");

			try
			{

				if (ldapDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, ldapDefinition.Label);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}

				if (ldapDefinition.LoadSpan.SearchRoot.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, ldapDefinition.SearchRoot);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SearchRoot, " = @SearchRoot,");
				}

				if (ldapDefinition.LoadSpan.SearchFilter.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, ldapDefinition.SearchFilter);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SearchFilter, " = @SearchFilter,");
				}

				if (ldapDefinition.LoadSpan.Server.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Server", DataDefinitionsBase.ServerColumn, ldapDefinition.Server);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Server, " = @Server,");
				}

				if (ldapDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, ldapDefinition.User);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.User, " = @User,");
				}

				if (ldapDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, ldapDefinition.Password);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Password, " = @Password,");
				}

				if (ldapDefinition.LoadSpan.EudEnabled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EudEnabled", DataDefinitionsBase.EudEnabledColumn, ldapDefinition.EudEnabled);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudEnabled, " = @EudEnabled,");
				}

				if (ldapDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, ldapDefinition.Active);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Active, " = @Active,");
				}

				if (ldapDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, ldapDefinition.AgentThreshold);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AgentThreshold, " = @AgentThreshold,");
				}

				if (ldapDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
				{
					// Same MinValue-to-NULL mapping as Insert, so an unset date clears the column.
					if (ldapDefinition.DateTimeLastSync == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, ldapDefinition.DateTimeLastSync);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateTimeLastSync, " = @DateTimeLastSync,");
				}

				if (ldapDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, ldapDefinition.OverrideSchedule);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OverrideSchedule, " = @OverrideSchedule,");
				}

				if (ldapDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, ldapDefinition.PendingDeletion);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (ldapDefinition.LoadSpan.MappedColumns.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MappedColumns", DataDefinitionsBase.MappedColumnsColumn, ldapDefinition.MappedColumns);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MappedColumns, " = @MappedColumns,");
				}

				if (ldapDefinition.LoadSpan.UseSsl.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@UseSsl", DataDefinitionsBase.UseSslColumn, ldapDefinition.UseSsl);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseSsl, " = @UseSsl,");
				}

				if (ldapDefinition.LoadSpan.SynchronizationRunning.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SynchronizationRunning", DataDefinitionsBase.SynchronizationRunningColumn, ldapDefinition.SynchronizationRunning);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizationRunning, " = @SynchronizationRunning,");
				}
				// Removes the trailing comma left by the last SET clause. This relies on
				// IsBaseDirty having guaranteed at least one clause.
				sqlStatement.Remove(sqlStatement.Length-1, 1);

				// The WHERE clause uses the literal column name ID, which matches
				// DataDefinitionsBase.Identifier.
				sqlStatement.Append(" WHERE ID = @identifier");

				// Added after the field parameters, but the order does not matter because every
				// parameter is named.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, ldapDefinition.Identifier);

				// Example statement: "UPDATE CONFIG_LDAP_DEFINITIONS SET [LABEL] = @Label,[ACTIVE]
				// = @Active WHERE ID = @identifier".
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Retries once, only on error 1205. Once reTryOnSqlException is false, any
				// SqlException is rethrown.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Clears the failed attempt's parameters so the retry can add them again
					// without clashing names.
					DataAccessService.ClearParameters();
					Update(ldapDefinition, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The outer finally still clears parameters after a retry. The recursive call has
				// already cleared its own, so this has no further effect then.
				DataAccessService.ClearParameters();
			}
		}

		protected LdapDefinition Load(LdapDefinitionBase ldapDefinition)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name, which keeps it unambiguous if the
			// query carries joins.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must stay in place for the whole read, including a retry. It is
				// cleared only in this method's finally block, not in the inner overload.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, ldapDefinition.Identifier);

				return Load(ldapDefinition,
					entityQuery);
			}
			finally
			{
				// Runs after the reader has been consumed and closed by the inner overload, so the
				// staged @identifier cannot affect later statements.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Public overload. It allows one retry after a deadlock.
		/// </summary>
		protected LdapDefinition Load(LdapDefinitionBase ldapDefinition, EntityQuery entityQuery)
		{
			return Load(ldapDefinition, entityQuery, true);
		}

		/// <summary>
		/// Fills the given entity from the first row the query returns, using the entity's own
		/// LoadSpan. Any further rows are ignored. The cast to LdapDefinition means the object
		/// passed in must really be an LdapDefinition.
		/// </summary>
		private LdapDefinition Load(LdapDefinitionBase ldapDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");

			IDataReader reader = null;
			try
			{
				reader = GetReader(ldapDefinition.LoadSpan, entityQuery);

				// GetReader can hand back null. Both a null reader and an empty result fall
				// through to the not-found exception.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((LdapDefinition)ldapDefinition, reader);
				}

				// The identifier is added to AdditionalInformation so callers can tell which row
				// was missing.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", ldapDefinition.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				// Retries once, only on error 1205. Once reTryOnSqlException is false, the
				// exception is rethrown.
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Closes the reader before the retry opens a new one. The finally block closes
					// it again afterwards.
					if (reader != null)
					{
						reader.Close();
					}

					// Staged parameters are not cleared here, so the retry still sees @identifier
					// when it is called from the identifier-based Load.
					return Load(ldapDefinition, entityQuery, false);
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
		/// Public overload. It allows one retry after a deadlock.
		/// </summary>
		protected LdapDefinition Load(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Like the entity-based Load, but it builds a new entity from the first row and returns
		/// null when nothing matches, instead of throwing.
		/// </summary>
		private LdapDefinition Load(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The ID column is always selected by GetColumnsToSelect, so it can be read
					// here to build the entity before its other fields are filled.
					return LoadFromReader(new LdapDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				// A null reader or an empty result gives null here. The entity-based overload
				// throws in the same situation.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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
		/// Uses the query's SqlTimeout when a query is given. Otherwise the timeout is 30.
		/// </summary>
		protected virtual LdapDefinitionCollection LoadCollection(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			// With no query there is no WHERE clause or paging, so this reads every row in the
			// table.
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Public overload with an explicit timeout. It allows one retry after a deadlock.
		/// </summary>
		protected virtual LdapDefinitionCollection LoadCollection(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row the query returns into a new collection. Each entity gets the same load
		/// span and has its fields copied by LoadFromReader.
		/// </summary>
		private LdapDefinitionCollection LoadCollection(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the read, so the method returns an empty collection, not null, when
			// there are no rows or the reader is null.
			LdapDefinitionCollection ldapDefinitionCollection = new LdapDefinitionCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// The first Read is done here, and the do-while uses that row before calling Read
				// again, so no row is skipped.
				if ((reader != null) && (reader.Read()))
				{
					// IsLoading is raised while the rows are added and lowered once all rows are
					// in. It is not lowered if reading throws part way through.
					ldapDefinitionCollection.IsLoading = true;

					LdapDefinition ldapDefinition = null;
					do
					{
						// Each row gets its own entity, keyed by the row's ID, or 0 when that
						// column is absent.
						ldapDefinition = new LdapDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						ldapDefinitionCollection.Add(LoadFromReader(ldapDefinition, reader));
					}
					while (reader.Read());

					ldapDefinitionCollection.IsLoading = false;
				}

				// The retry builds its own collection, so rows loaded before a deadlock are not
				// carried over into it.
				return ldapDefinitionCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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
		/// Counts matching rows, and excludes rows marked for deletion unless
		/// includePendingDeletion is true. The timeout comes from the query, or is 30 when the
		/// query is null.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Builds "SELECT COUNT(CONFIG_LDAP_DEFINITIONS.ID) FROM CONFIG_LDAP_DEFINITIONS", then
		/// adds joins and the resolved WHERE clause from the query.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// The pending-deletion filter goes into the query's custom condition when a query
			// exists, so that GetResolvedWhereClause combines it with the caller's conditions.
			if (includePendingDeletion == false)
			{
				if (entityQuery != null)
				{
					// Joins with " AND " when a condition already exists, and with a space
					// otherwise. The filter is added to the passed EntityQuery object itself, so
					// it remains on that object after the call.
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// With no query, the filter is written straight after the FROM clause, because
					// no join or WHERE text follows.
					sqlStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause so that conditions can refer to
				// joined tables.
				sqlStatement.Append(entityQuery.GetJoinStatement(null));

				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(LdapDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar is cast directly to int. The statement is a COUNT, so it returns one
				// integer value.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}

		}

		/// <summary>
		/// Always uses a 30 timeout, even when the query has its own SqlTimeout. Load and the
		/// single-row overloads read through this path.
		/// </summary>
		protected IDataReader GetReader(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the SELECT for the span and query, then executes it. The open reader is returned,
		/// and the caller must close it.
		/// </summary>
		protected IDataReader GetReader(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is produced as an out value. The callers in this class close it in their
			// own finally blocks.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
			return reader;
		}

        /// <summary>
        /// Copies column values from the current reader row into the entity for each field the span
        /// loads. Fields already marked dirty are skipped so unsaved changes are not overwritten.
        /// It does nothing beyond validation when LoadProperties is false.
        /// </summary>
        protected LdapDefinition LoadFromReader(LdapDefinition ldapDefinition, IDataReader reader)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");

            // When LoadProperties is false, only the identifier set at construction is kept and
            // the entity is returned unchanged.
            if (ldapDefinition.LoadSpan.LoadProperties)
			{
				// The entity is flagged as loading while the field values are set, and the flag is
				// cleared after the last assignment.
				ldapDefinition.SetLoadingStatus(true);

                // The Load and not-dirty check matches the one in GetColumnsToSelect, so only
                // columns that were actually selected are read. The two methods must stay in step.
                if (ldapDefinition.LoadSpan.Label.Load == true && ldapDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
					ldapDefinition.Label = DataAccessHelper.GetValueFromReader(reader, "LABEL", string.Empty);
				}

                if (ldapDefinition.LoadSpan.SearchRoot.Load == true && ldapDefinition.LoadSpan.SearchRoot.State != LoadSpanState.Dirty)
				{
					ldapDefinition.SearchRoot = DataAccessHelper.GetValueFromReader(reader, "SEARCH_ROOT", string.Empty);
				}

                if (ldapDefinition.LoadSpan.SearchFilter.Load == true && ldapDefinition.LoadSpan.SearchFilter.State != LoadSpanState.Dirty)
				{
					ldapDefinition.SearchFilter = DataAccessHelper.GetValueFromReader(reader, "SEARCH_FILTER", string.Empty);
				}

                if (ldapDefinition.LoadSpan.Server.Load == true && ldapDefinition.LoadSpan.Server.State != LoadSpanState.Dirty)
				{
					ldapDefinition.Server = DataAccessHelper.GetValueFromReader(reader, "SERVER", string.Empty);
				}

                if (ldapDefinition.LoadSpan.User.Load == true && ldapDefinition.LoadSpan.User.State != LoadSpanState.Dirty)
				{
					ldapDefinition.User = DataAccessHelper.GetValueFromReader(reader, "USERNAME", string.Empty);
				}

                if (ldapDefinition.LoadSpan.Password.Load == true && ldapDefinition.LoadSpan.Password.State != LoadSpanState.Dirty)
				{
					ldapDefinition.Password = DataAccessHelper.GetValueFromReader(reader, "PASSWORD", string.Empty);
				}

                if (ldapDefinition.LoadSpan.EudEnabled.Load == true && ldapDefinition.LoadSpan.EudEnabled.State != LoadSpanState.Dirty)
				{
					ldapDefinition.EudEnabled = DataAccessHelper.GetValueFromReader(reader, "APPROVED", false);
				}

                if (ldapDefinition.LoadSpan.Active.Load == true && ldapDefinition.LoadSpan.Active.State != LoadSpanState.Dirty)
				{
					ldapDefinition.Active = DataAccessHelper.GetValueFromReader(reader, "ACTIVE", false);
				}

                if (ldapDefinition.LoadSpan.AgentThreshold.Load == true && ldapDefinition.LoadSpan.AgentThreshold.State != LoadSpanState.Dirty)
				{
					ldapDefinition.AgentThreshold = DataAccessHelper.GetValueFromReader(reader, "AGENT_THRESHOLD", 0);
				}

                if (ldapDefinition.LoadSpan.DateTimeLastSync.Load == true && ldapDefinition.LoadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
				{
					// DateTime.MinValue is the default passed for this column, which matches the
					// MinValue-as-NULL rule used when writing.
					ldapDefinition.DateTimeLastSync = DataAccessHelper.GetValueFromReader(reader, "DATE_LAST_RUN", DateTime.MinValue);
				}

                if (ldapDefinition.LoadSpan.OverrideSchedule.Load == true && ldapDefinition.LoadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
				{
					ldapDefinition.OverrideSchedule = DataAccessHelper.GetValueFromReader(reader, "OVERRIDE_SCHEDULE", false);
				}

                if (ldapDefinition.LoadSpan.PendingDeletion.Load == true && ldapDefinition.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					ldapDefinition.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				}

                if (ldapDefinition.LoadSpan.MappedColumns.Load == true && ldapDefinition.LoadSpan.MappedColumns.State != LoadSpanState.Dirty)
				{
					ldapDefinition.MappedColumns = DataAccessHelper.GetValueFromReader(reader, "MAPPED_COLUMNS", string.Empty);
				}

                if (ldapDefinition.LoadSpan.UseSsl.Load == true && ldapDefinition.LoadSpan.UseSsl.State != LoadSpanState.Dirty)
				{
					ldapDefinition.UseSsl = DataAccessHelper.GetValueFromReader(reader, "USE_SSL", false);
				}

                if (ldapDefinition.LoadSpan.SynchronizationRunning.Load == true && ldapDefinition.LoadSpan.SynchronizationRunning.State != LoadSpanState.Dirty)
				{
					ldapDefinition.SynchronizationRunning = DataAccessHelper.GetValueFromReader(reader, "SYNC_RUNNING", false);
				}


				// Not reached if an assignment above throws, because the flag is not reset in a
				// finally block.
				ldapDefinition.SetLoadingStatus(false);
			}

            return ldapDefinition;
		}

		/// <summary>
		/// Builds the SELECT text for a load span and an optional query. With paging on, the query
		/// is wrapped so that ROW_NUMBER can pick a window of rows. With paging off, it adds a
		/// normal ORDER BY when a sort expression is given.
		/// </summary>
		protected string GetSelectStatement(LdapDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			// Kept in a variable because the paging wrapper repeats the same column list in its
			// outer SELECT.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(columnsToSelect);

			// With paging on, each row is numbered by the sort expression, or by ID when there is
			// none, so the row window is deterministic.
			if ((entityQuery != null) && (entityQuery.EnablePaging == true))
			{
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// Sorting by ID gives a stable default order for the row numbers.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(string.Format("{0}.{1}"
						, DataDefinitionsBase.Table
						, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(LdapDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}

				sqlStatement.Append(") as RowNum");
			}

			// A trailing space is added so that join text appended next does not run into the
			// table name.
			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));

				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(LdapDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging is on, the ORDER BY lives inside ROW_NUMBER and the outer query orders
			// by RowNum, so a second ORDER BY is left out here.
			if ((entityQuery != null) && (string.IsNullOrEmpty(entityQuery.SortExpression) == false) && (entityQuery.EnablePaging == false))
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(LdapDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// With StartRowIndex 20 and MaximumRows 10 the window is RowNum BETWEEN 21 AND 30,
			// because StartRowIndex counts from zero and RowNum counts from one.
			if ((entityQuery != null) && (entityQuery.EnablePaging == true))
			{
				// The inner query is aliased as the table name, so the outer column list
				// "CONFIG_LDAP_DEFINITIONS.ID, ..." still resolves against it.
				sqlStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum"
					, DataDefinitionsBase.Table
					, (entityQuery.StartRowIndex + 1).ToString()
					, (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Lists the table-qualified columns to read. ID always comes first, followed by each field
		/// the span loads that is not dirty, in the order LoadFromReader reads them.
		/// </summary>
		protected string GetColumnsToSelect(LdapDefinitionLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// ID is always included so the row-based loaders can build an entity from it.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Column names are bracketed so that names such as USERNAME or PASSWORD are treated as
			// plain identifiers.
			if (loadSpan.Label.Load == true
				&& loadSpan.Label.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if (loadSpan.SearchRoot.Load == true
				&& loadSpan.SearchRoot.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SearchRoot);
			}
			if (loadSpan.SearchFilter.Load == true
				&& loadSpan.SearchFilter.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SearchFilter);
			}
			if (loadSpan.Server.Load == true
				&& loadSpan.Server.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Server);
			}
			if (loadSpan.User.Load == true
				&& loadSpan.User.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.User);
			}
			if (loadSpan.Password.Load == true
				&& loadSpan.Password.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Password);
			}
			if (loadSpan.EudEnabled.Load == true
				&& loadSpan.EudEnabled.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudEnabled);
			}
			if (loadSpan.Active.Load == true
				&& loadSpan.Active.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Active);
			}
			if (loadSpan.AgentThreshold.Load == true
				&& loadSpan.AgentThreshold.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AgentThreshold);
			}
			if (loadSpan.DateTimeLastSync.Load == true
				&& loadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateTimeLastSync);
			}
			if (loadSpan.OverrideSchedule.Load == true
				&& loadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OverrideSchedule);
			}
			if (loadSpan.PendingDeletion.Load == true
				&& loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.MappedColumns.Load == true
				&& loadSpan.MappedColumns.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MappedColumns);
			}
			if (loadSpan.UseSsl.Load == true
				&& loadSpan.UseSsl.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseSsl);
			}
			if (loadSpan.SynchronizationRunning.Load == true
				&& loadSpan.SynchronizationRunning.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizationRunning);
			}

			return columnsToSelect.ToString();
		}

		#endregion
		#region DuplicateEntity Validation

		/// <summary>
		/// Finds another row, not marked for deletion, whose LABEL matches this entity's Label
		/// regardless of case. It returns that row loaded with the given span, or null when there
		/// is none. Only the first matching row is returned.
		/// </summary>
		internal virtual LdapDefinition GetDuplicateEntity(LdapDefinition ldapDefinition, LdapDefinitionLoadSpan loadSpan)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();

			// Excludes the entity's own row, so a saved entity is not reported as a duplicate of
			// itself.
			whereClause.Append(String.Format("{0}", DataDefinitionsBase.Identifier));
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, ldapDefinition.Identifier);

				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, ldapDefinition.Label);

				// LOWER on both sides makes the label comparison case-insensitive. For example,
				// "Main" and "MAIN" count as duplicates.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");

				// Rows marked for deletion are ignored, so their labels can be reused.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				reader = GetReader(loadSpan, entityQuery);
				// The default 30 timeout applies because the GetReader overload without a timeout
				// is used.
				if (reader != null && reader.Read())
				{
					LdapDefinition duplicateEntity = new LdapDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(duplicateEntity, reader);
				}

				return null;
			}
			finally
			{
				// Parameters are cleared before the reader is closed. Both steps run whether a
				// duplicate was found, none was found, or an exception was thrown.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion
	}
}
