/*
 * Maps ActiveDirectoryDefinition entities to rows of the CONFIG_AD_DEFINITIONS table by building
 * parameterized SQL text for insert, update, single-row and paged collection reads, row counts and
 * a duplicate-label check. The entity's load span decides which columns are touched: INSERT and
 * UPDATE list only Dirty properties, while SELECT lists and LoadFromReader take properties marked
 * to load that are not Dirty, so unsaved edits survive a reload. Parameters are staged on the
 * inherited DataAccessService before a statement runs and cleared in finally blocks, so each
 * statement starts from an empty parameter set. Insert, Update, the Load and LoadCollection paths
 * and GetCollectionCount catch SqlException number 1205 and re-run themselves once with retry
 * turned off. Property names in sort and filter expressions are turned into qualified column names
 * by ResolvePropertyName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using System.Transactions;
using System.Data;
using Fenvolia.LoggingManagement;
using System.Data.SqlClient;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is the base class for the ActiveDirectoryDefinitionProvider class.  This class provides the basic implementations
	/// of the Insert, Load, and Update methods.  You should not edit this file directly, but write your
	/// own class that inherits this one. 
	/// </summary>
	internal abstract class ActiveDirectoryDefinitionProviderBase : Fenvolia.cSupport.Providers.ProviderBase
	{
		#region " Data Definitions - Table: CONFIG_AD_DEFINITIONS, Columns: ID, LABEL, SEARCH_ROOT, SEARCH_FILTER, USERNAME, PASSWORD, APPROVED, ACTIVE, AGENT_THRESHOLD, DATE_LAST_RUN, OVERRIDE_SCHEDULE, PENDING_DELETION, SYNC_GROUPS "
		/// <summary>
		/// Holds the table name, the column name for each entity property and the typed ColumnInfo
		/// descriptors passed to AddParameter. Several property names differ from their columns:
		/// Identifier maps to ID, User to USERNAME, EudEnabled to APPROVED, DateTimeLastSync to
		/// DATE_LAST_RUN and SynchronizeGroups to SYNC_GROUPS, so SQL text must use these constants
		/// rather than property names.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CONFIG_AD_DEFINITIONS";
			public const string Identifier = "ID";
			public const string Label = "LABEL";
			public const string SearchRoot = "SEARCH_ROOT";
			public const string SearchFilter = "SEARCH_FILTER";
			public const string User = "USERNAME";
			public const string Password = "PASSWORD";
			public const string EudEnabled = "APPROVED";
			public const string Active = "ACTIVE";
			public const string AgentThreshold = "AGENT_THRESHOLD";
			public const string DateTimeLastSync = "DATE_LAST_RUN";
			public const string OverrideSchedule = "OVERRIDE_SCHEDULE";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string SynchronizeGroups = "SYNC_GROUPS";

			/// <summary>
			/// Each descriptor pairs a column name with its ParameterType; string descriptors also
			/// carry a length, 255 for the label, root and filter and 50 for user and password.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(DataDefinitionsBase.Identifier, ParameterType.Int32);
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(DataDefinitionsBase.Label, ParameterType.String, 255);
			public static readonly ColumnInfo SearchRootColumn = new ColumnInfo(DataDefinitionsBase.SearchRoot, ParameterType.String, 255);
			public static readonly ColumnInfo SearchFilterColumn = new ColumnInfo(DataDefinitionsBase.SearchFilter, ParameterType.String, 255);
			public static readonly ColumnInfo UserColumn = new ColumnInfo(DataDefinitionsBase.User, ParameterType.String, 50);
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo(DataDefinitionsBase.Password, ParameterType.String, 50);
			public static readonly ColumnInfo EudEnabledColumn = new ColumnInfo(DataDefinitionsBase.EudEnabled, ParameterType.Boolean);
			public static readonly ColumnInfo ActiveColumn = new ColumnInfo(DataDefinitionsBase.Active, ParameterType.Boolean);
			public static readonly ColumnInfo AgentThresholdColumn = new ColumnInfo(DataDefinitionsBase.AgentThreshold, ParameterType.Int32);
			public static readonly ColumnInfo DateTimeLastSyncColumn = new ColumnInfo(DataDefinitionsBase.DateTimeLastSync, ParameterType.DateTime);
			public static readonly ColumnInfo OverrideScheduleColumn = new ColumnInfo(DataDefinitionsBase.OverrideSchedule, ParameterType.Boolean);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(DataDefinitionsBase.PendingDeletion, ParameterType.Boolean, 1);
			public static readonly ColumnInfo SynchronizeGroupsColumn = new ColumnInfo(DataDefinitionsBase.SynchronizeGroups, ParameterType.Boolean, 1);

			/// <summary>
			/// Rewrites a property-based expression, such as a sort or filter term, into SQL by
			/// swapping the property name for alias.COLUMN. The value must equal a property name or
			/// begin with it followed by a space; for example "Label DESC" with no alias gives
			/// "CONFIG_AD_DEFINITIONS.LABEL DESC". String.Replace swaps every occurrence in the
			/// value, not only the leading one. A null value throws NullReferenceException from
			/// Equals.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which matches the FROM
				// clause and the paging subquery alias built in GetSelectStatement.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string aliasWithSeparator = tableAlias + ".";

				// Requiring a space after the prefix keeps a longer word from matching a shorter
				// name, so "Identifier2" does not resolve as Identifier.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", aliasWithSeparator + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", aliasWithSeparator + DataDefinitionsBase.Label);
				}
				else if (valueContainingPropertyName.Equals("SearchRoot") || valueContainingPropertyName.StartsWith("SearchRoot "))
				{
					return valueContainingPropertyName.Replace("SearchRoot", aliasWithSeparator + DataDefinitionsBase.SearchRoot);
				}
				else if (valueContainingPropertyName.Equals("SearchFilter") || valueContainingPropertyName.StartsWith("SearchFilter "))
				{
					return valueContainingPropertyName.Replace("SearchFilter", aliasWithSeparator + DataDefinitionsBase.SearchFilter);
				}
				else if (valueContainingPropertyName.Equals("User") || valueContainingPropertyName.StartsWith("User "))
				{
					return valueContainingPropertyName.Replace("User", aliasWithSeparator + DataDefinitionsBase.User);
				}
				else if (valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
				{
					return valueContainingPropertyName.Replace("Password", aliasWithSeparator + DataDefinitionsBase.Password);
				}
				else if (valueContainingPropertyName.Equals("EudEnabled") || valueContainingPropertyName.StartsWith("EudEnabled "))
				{
					return valueContainingPropertyName.Replace("EudEnabled", aliasWithSeparator + DataDefinitionsBase.EudEnabled);
				}
				else if (valueContainingPropertyName.Equals("Active") || valueContainingPropertyName.StartsWith("Active "))
				{
					return valueContainingPropertyName.Replace("Active", aliasWithSeparator + DataDefinitionsBase.Active);
				}
				else if (valueContainingPropertyName.Equals("AgentThreshold") || valueContainingPropertyName.StartsWith("AgentThreshold "))
				{
					return valueContainingPropertyName.Replace("AgentThreshold", aliasWithSeparator + DataDefinitionsBase.AgentThreshold);
				}
				else if (valueContainingPropertyName.Equals("DateTimeLastSync") || valueContainingPropertyName.StartsWith("DateTimeLastSync "))
				{
					return valueContainingPropertyName.Replace("DateTimeLastSync", aliasWithSeparator + DataDefinitionsBase.DateTimeLastSync);
				}
				else if (valueContainingPropertyName.Equals("OverrideSchedule") || valueContainingPropertyName.StartsWith("OverrideSchedule "))
				{
					return valueContainingPropertyName.Replace("OverrideSchedule", aliasWithSeparator + DataDefinitionsBase.OverrideSchedule);
				}
				else if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", aliasWithSeparator + DataDefinitionsBase.PendingDeletion);
				}
				else if (valueContainingPropertyName.Equals("SynchronizeGroups") || valueContainingPropertyName.StartsWith("SynchronizeGroups "))
				{
					return valueContainingPropertyName.Replace("SynchronizeGroups", aliasWithSeparator + DataDefinitionsBase.SynchronizeGroups);
				}
				// Reached when no known property prefix matches; the message quotes the whole
				// input.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion

		#region " Get "
		/// <summary>
		/// Returns an ActiveDirectoryDefinition entity instance given the supplied parameters.
		/// </summary>
		internal virtual ActiveDirectoryDefinition Get(Int32 identifier, ActiveDirectoryDefinitionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Builds a fresh entity carrying only the identifier and load span, then Load fills it
			// by ID; the returned object is that same instance, and a missing row raises
			// EntryNotFoundException from the private Load.
			ActiveDirectoryDefinition activeDirectoryDefinition = new ActiveDirectoryDefinition(identifier, loadSpan);
			return this.Load(activeDirectoryDefinition);
		}
		#endregion

		#region " Fill "
		/// <summary>
		/// Fills the supplied ActiveDirectoryDefinition entity instance from the database.
		/// </summary>
		internal virtual void Fill(ActiveDirectoryDefinitionBase activeDirectoryDefinition)
		{
			// Loads into the caller's instance by its Identifier and discards the returned
			// reference; the argument must be an ActiveDirectoryDefinition at runtime because the
			// private Load casts it.
			this.Load(activeDirectoryDefinition);
		}
		#endregion

		#region " Insert "
		/// <summary>
		/// Persists an ActiveDirectoryDefinition entity instance to the database.
		/// </summary>
		internal virtual void Insert(ActiveDirectoryDefinition activeDirectoryDefinition)
		{
			// Starts with retry enabled, so one retry on error 1205 is allowed.
			Insert(activeDirectoryDefinition, true);
		}

		private void Insert(ActiveDirectoryDefinition activeDirectoryDefinition, bool reTryOnSqlException)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition", false);
			ValidateLoadSpan(activeDirectoryDefinition.LoadSpan, "activeDirectoryDefinition.LoadSpan");

			Int32 identifier = 0;
			try
			{
				StringBuilder insertStatment = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				// When nothing is dirty the statement becomes INSERT INTO CONFIG_AD_DEFINITIONS
				// DEFAULT VALUES, so a row is still created and gets an identity.
				if (activeDirectoryDefinition.LoadSpan.IsDirty)
				{
					insertStatment.Append(" (");
					StringBuilder insertValuesStatment = new StringBuilder(" VALUES (");

					if (activeDirectoryDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so the column stores NULL; the
						// same swap is repeated for each string column below.
						if (activeDirectoryDefinition.Label == null)
						{
							this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, activeDirectoryDefinition.Label);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						insertValuesStatment.Append("@Label,");
					}

					if (activeDirectoryDefinition.LoadSpan.SearchRoot.State == LoadSpanState.Dirty)
					{
						if (activeDirectoryDefinition.SearchRoot == null)
						{
							this.DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, activeDirectoryDefinition.SearchRoot);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.SearchRoot);
						insertValuesStatment.Append("@SearchRoot,");
					}

					if (activeDirectoryDefinition.LoadSpan.SearchFilter.State == LoadSpanState.Dirty)
					{
						if (activeDirectoryDefinition.SearchFilter == null)
						{
							this.DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, activeDirectoryDefinition.SearchFilter);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.SearchFilter);
						insertValuesStatment.Append("@SearchFilter,");
					}

					if (activeDirectoryDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
					{
						if (activeDirectoryDefinition.User == null)
						{
							this.DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, activeDirectoryDefinition.User);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.User);
						insertValuesStatment.Append("@User,");
					}

					if (activeDirectoryDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
					{
						if (activeDirectoryDefinition.Password == null)
						{
							this.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, activeDirectoryDefinition.Password);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.Password);
						insertValuesStatment.Append("@Password,");
					}

					if (activeDirectoryDefinition.LoadSpan.EudEnabled.State == LoadSpanState.Dirty)
					{
						// Boolean and integer properties are value types and are written as they
						// stand, with no NULL mapping.
						this.DataAccessService.AddParameter("@EudEnabled", DataDefinitionsBase.EudEnabledColumn, activeDirectoryDefinition.EudEnabled);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.EudEnabled);
						insertValuesStatment.Append("@EudEnabled,");
					}

					if (activeDirectoryDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, activeDirectoryDefinition.Active);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.Active);
						insertValuesStatment.Append("@Active,");
					}

					if (activeDirectoryDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, activeDirectoryDefinition.AgentThreshold);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.AgentThreshold);
						insertValuesStatment.Append("@AgentThreshold,");
					}

					if (activeDirectoryDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for no value and is stored as NULL;
						// LoadFromReader passes the same MinValue as its fallback for this column,
						// so the two sides agree.
						if (activeDirectoryDefinition.DateTimeLastSync == DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, activeDirectoryDefinition.DateTimeLastSync);
						}
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.DateTimeLastSync);
						insertValuesStatment.Append("@DateTimeLastSync,");
					}

					if (activeDirectoryDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, activeDirectoryDefinition.OverrideSchedule);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.OverrideSchedule);
						insertValuesStatment.Append("@OverrideSchedule,");
					}

					if (activeDirectoryDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, activeDirectoryDefinition.PendingDeletion);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						insertValuesStatment.Append("@PendingDeletion,");
					}

					if (activeDirectoryDefinition.LoadSpan.SynchronizeGroups.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@SynchronizeGroups", DataDefinitionsBase.SynchronizeGroupsColumn, activeDirectoryDefinition.SynchronizeGroups);
						insertStatment.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizeGroups);
						insertValuesStatment.Append("@SynchronizeGroups,");
					}

					// Every column and parameter was appended with a trailing comma; removing the
					// last character of both builders drops the final one before the lists are
					// closed.
					insertStatment.Remove(insertStatment.Length - 1, 1);
					insertValuesStatment.Remove(insertValuesStatment.Length - 1, 1);
					insertValuesStatment.Append(")");
					insertStatment.Append(")");
					// Joining the two closed lists yields ([col],...) VALUES (@p,...) after the
					// table name.
					insertStatment.Append(insertValuesStatment.ToString());
				}
				else
				{
					insertStatment.Append(" DEFAULT VALUES");
				}

				// SCOPE_IDENTITY() returns the identity generated by this INSERT within the same
				// batch, and the four-byte output parameter carries it back once Execute
				// completes.
				this.DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatment.Append(" SET @identifier = SCOPE_IDENTITY()");

				this.DataAccessService.Execute(System.Data.CommandType.Text, insertStatment.ToString());
				// identifier stays 0 if execution throws before this line.
				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// Only SqlException number 1205, SQL Server's deadlock-victim error, is retried,
				// and only once: the recursive call passes false, so a second failure is rethrown
				// to the caller.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// Parameters are cleared before the retry because the recursive call adds
					// every parameter again under the same names.
					this.DataAccessService.ClearParameters();
					Insert(activeDirectoryDefinition, false);
					// The recursive call has already set the identifier on the entity; returning
					// here skips SetIdentifier below, which would otherwise overwrite it with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after the retry, leaving the shared parameter
				// collection empty for the next statement.
				this.DataAccessService.ClearParameters();
			}

			// Set the Identifier on the Entity
			activeDirectoryDefinition.SetIdentifier(identifier);
		}
		#endregion

		#region " Update "
		/// <summary>
		/// Updates an ActiveDirectoryDefinition entity instance to the database.
		/// </summary>
		internal virtual void Update(ActiveDirectoryDefinition activeDirectoryDefinition)
		{
			// Starts with retry enabled, so one retry on error 1205 is allowed.
			Update(activeDirectoryDefinition, true);
		}

		private void Update(ActiveDirectoryDefinition activeDirectoryDefinition, bool reTryOnSqlException)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");
			ValidateLoadSpan(activeDirectoryDefinition.LoadSpan, "activeDirectoryDefinition.LoadSpan");

			// With no base changes reported by the load span the method returns without touching
			// the database; this checks IsBaseDirty, where Insert checks IsDirty.
			if (!activeDirectoryDefinition.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Construct the Update Statement
			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (activeDirectoryDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					// Unlike Insert, string values here are passed as they stand, without swapping
					// null for DBNull.Value.
					this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, activeDirectoryDefinition.Label);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}

				if (activeDirectoryDefinition.LoadSpan.SearchRoot.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SearchRoot", DataDefinitionsBase.SearchRootColumn, activeDirectoryDefinition.SearchRoot);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SearchRoot, " = @SearchRoot,");
				}

				if (activeDirectoryDefinition.LoadSpan.SearchFilter.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SearchFilter", DataDefinitionsBase.SearchFilterColumn, activeDirectoryDefinition.SearchFilter);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SearchFilter, " = @SearchFilter,");
				}

				if (activeDirectoryDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@User", DataDefinitionsBase.UserColumn, activeDirectoryDefinition.User);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.User, " = @User,");
				}

				if (activeDirectoryDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, activeDirectoryDefinition.Password);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Password, " = @Password,");
				}

				if (activeDirectoryDefinition.LoadSpan.EudEnabled.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@EudEnabled", DataDefinitionsBase.EudEnabledColumn, activeDirectoryDefinition.EudEnabled);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudEnabled, " = @EudEnabled,");
				}

				if (activeDirectoryDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, activeDirectoryDefinition.Active);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Active, " = @Active,");
				}

				if (activeDirectoryDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AgentThreshold", DataDefinitionsBase.AgentThresholdColumn, activeDirectoryDefinition.AgentThreshold);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AgentThreshold, " = @AgentThreshold,");
				}

				if (activeDirectoryDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as NULL, matching Insert and the fallback
					// LoadFromReader uses.
					if (activeDirectoryDefinition.DateTimeLastSync == DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@DateTimeLastSync", DataDefinitionsBase.DateTimeLastSyncColumn, activeDirectoryDefinition.DateTimeLastSync);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateTimeLastSync, " = @DateTimeLastSync,");
				}

				if (activeDirectoryDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@OverrideSchedule", DataDefinitionsBase.OverrideScheduleColumn, activeDirectoryDefinition.OverrideSchedule);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OverrideSchedule, " = @OverrideSchedule,");
				}

				if (activeDirectoryDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, activeDirectoryDefinition.PendingDeletion);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if (activeDirectoryDefinition.LoadSpan.SynchronizeGroups.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@SynchronizeGroups", DataDefinitionsBase.SynchronizeGroupsColumn, activeDirectoryDefinition.SynchronizeGroups);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizeGroups, " = @SynchronizeGroups,");
				}

				// Drops the trailing comma of the last SET item before the WHERE clause is added.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, activeDirectoryDefinition.Identifier);

				this.DataAccessService.Execute(System.Data.CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				// Same single retry on error 1205 as Insert; nothing follows the try block, so the
				// method ends once the retried call completes.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The update statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// Cleared so the retried call can add every parameter again without duplicate
					// names.
					this.DataAccessService.ClearParameters();
					Update(activeDirectoryDefinition, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region " Load "
		protected ActiveDirectoryDefinition Load(ActiveDirectoryDefinitionBase activeDirectoryDefinition)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name, giving CONFIG_AD_DEFINITIONS.ID =
			// @identifier.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, activeDirectoryDefinition.Identifier);

				return this.Load(activeDirectoryDefinition, entityQuery);
			}
			finally
			{
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Runs a caller-supplied query; any parameters its condition refers to must already be on
		/// DataAccessService, and this path does not clear them.
		/// </summary>
		protected ActiveDirectoryDefinition Load(ActiveDirectoryDefinitionBase activeDirectoryDefinition, EntityQuery entityQuery)
		{
			return this.Load(activeDirectoryDefinition, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row into the supplied entity and throws EntryNotFoundException, with the
		/// Identifier in AdditionalInformation, when the reader is null or has no row. The cast
		/// requires the argument to be an ActiveDirectoryDefinition at runtime; any further rows
		/// are ignored.
		/// </summary>
		private ActiveDirectoryDefinition Load(ActiveDirectoryDefinitionBase activeDirectoryDefinition, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(activeDirectoryDefinition.LoadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					return LoadFromReader((ActiveDirectoryDefinition)activeDirectoryDefinition, reader);
				}
				else
				{
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", activeDirectoryDefinition.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the recursive call opens
					// a new one.
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(activeDirectoryDefinition, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Closes the reader on every exit, including after the entity has been read and
				// returned.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Starts with retry enabled, for callers that have a load span and query but no entity
		/// yet.
		/// </summary>
		protected ActiveDirectoryDefinition Load(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, returns null when no row matches instead of throwing. The
		/// new entity takes its identifier from the ID column, with 0 as the fallback, and only the
		/// first row is used.
		/// </summary>
		private ActiveDirectoryDefinition Load(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					ActiveDirectoryDefinition activeDirectoryDefinition = new ActiveDirectoryDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(activeDirectoryDefinition, reader);
				}
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					if (reader != null)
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region " LoadCollection "
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is supplied.
		/// </summary>
		protected virtual ActiveDirectoryDefinitionCollection LoadCollection(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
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

		protected virtual ActiveDirectoryDefinitionCollection LoadCollection(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds one entity per row, each constructed with the same loadSpan argument, and returns
		/// an empty collection rather than null when the reader is null or has no rows.
		/// </summary>
		private ActiveDirectoryDefinitionCollection LoadCollection(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ActiveDirectoryDefinitionCollection activeDirectoryDefinitionCollection = new ActiveDirectoryDefinitionCollection();
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				// IsLoading is set only when at least one row exists and stays true just while
				// rows are added.
				if ((reader != null) && (reader.Read()))
				{
					// Put the ActiveDirectoryDefinitionCollection collection in a loading state.
					activeDirectoryDefinitionCollection.IsLoading = true;

					ActiveDirectoryDefinition activeDirectoryDefinition = null;
					// do-while because the first Read already moved onto row one; a plain while
					// loop would skip it.
					do
					{
						// Build the entity.
						activeDirectoryDefinition = new ActiveDirectoryDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						// Add the instance to the collection.
						activeDirectoryDefinitionCollection.Add(LoadFromReader(activeDirectoryDefinition, reader));
					}
					while (reader.Read());

					// Release the ActiveDirectoryDefinitionCollection collection from the loading state.
					activeDirectoryDefinitionCollection.IsLoading = false;
				}
				return activeDirectoryDefinitionCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					// Retries once with the same timeout after closing the failed reader.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		/// Counts matching rows, using the query's SqlTimeout or 30 when the query is null. Passing
		/// includePendingDeletion false adds a filter that excludes rows whose PENDING_DELETION
		/// equals 1.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// The statement is plain text and this method adds no parameters, so any parameters a
		/// query's condition refers to must be staged by the caller.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();

			// Construct the select statement
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Saved so the caller's CustomWhereCondition can be restored after the filter is
			// temporarily merged into it.
			string originalWhereCondition = (entityQuery != null) ? entityQuery.CustomWhereCondition : null;
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// With a query, the pending-deletion filter is joined to the caller's
					// CustomWhereCondition while the statement is built, then the original is restored.
					string pendingDeletionFilter = String.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, ActiveDirectoryDefinitionProviderBase.DataDefinitionsBase.PendingDeletion);
					// With an original condition of X = 1 this becomes (X = 1) AND
					// CONFIG_AD_DEFINITIONS.PENDING_DELETION != 1 ; the parentheses keep an OR
					// inside the original from escaping the filter.
					entityQuery.CustomWhereCondition = String.IsNullOrEmpty(originalWhereCondition) ? pendingDeletionFilter : String.Format("({0}) AND{1}", originalWhereCondition, pendingDeletionFilter);
				}
				else
				{
					// With no query there is no condition to merge into, so the filter is appended
					// to the statement directly.
					selectStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, ActiveDirectoryDefinitionProviderBase.DataDefinitionsBase.PendingDeletion);
				}
			}

			if (entityQuery != null)
			{
				try
				{
					selectStatement.Append(entityQuery.GetJoinStatement(null));
					selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				}
				finally
				{
					// Restoring in finally leaves the caller's query unchanged even if resolving
					// throws, and lets the retry below rebuild the filter from the original rather
					// than nest it twice.
					entityQuery.CustomWhereCondition = originalWhereCondition;
				}
			}

			try
			{
				// COUNT yields an int on SQL Server, which is what the unboxing cast expects.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish("A SQL deadlock or connection error occurred. The select statment will be executed one more time." + Environment.NewLine + ExceptionManager.BuildMessage(ex), LogEntryLevel.Warning);
					// The retry reruns the whole method, including building the statement, with
					// retry off.
					return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region " GetReader "
		/// <summary>
		/// Always uses a timeout of 30, ignoring the query's SqlTimeout; LoadCollection is the path
		/// that passes SqlTimeout through.
		/// </summary>
		protected IDataReader GetReader(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Executes the built SELECT and returns an open reader; closing it is the caller's job, as
		/// Load, LoadCollection and GetDuplicateEntity do in their finally blocks.
		/// </summary>
		protected IDataReader GetReader(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Construct the select statement
			IDataReader reader = null;
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// Execute the Query
			this.DataAccessService.Execute(System.Data.CommandType.Text, selectStatement, out reader, commandTimeout);

			// Return the reader
			return reader;
		}
		#endregion

		#region " LoadFromReader "
		/// <summary>
		/// Copies reader columns onto the entity for each property the load span marks to load and
		/// that is not Dirty, the same test GetColumnsToSelect uses, so the two must change
		/// together or a column that was never selected gets read. Fallbacks are String.Empty for
		/// strings, false for flags, 0 for AgentThreshold and DateTime.MinValue for the date.
		/// Returns the same instance it received.
		/// </summary>
		protected ActiveDirectoryDefinition LoadFromReader(ActiveDirectoryDefinition activeDirectoryDefinition, IDataReader reader)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			// When LoadProperties is false the entity comes back with only its identifier and
			// nothing is read from the row.
			if (activeDirectoryDefinition.LoadSpan.LoadProperties)
			{
				// Put the ActiveDirectoryDefinition instance in a load mode.
				activeDirectoryDefinition.SetLoadingStatus(true);

				// Load the values from the reader parameter only if the LoadSpanState is not Dirty (or else we overwrite the value).
				if (activeDirectoryDefinition.LoadSpan.Label.Load && activeDirectoryDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, String.Empty);
				}

				if (activeDirectoryDefinition.LoadSpan.SearchRoot.Load && activeDirectoryDefinition.LoadSpan.SearchRoot.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.SearchRoot = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SearchRoot, String.Empty);
				}

				if (activeDirectoryDefinition.LoadSpan.SearchFilter.Load && activeDirectoryDefinition.LoadSpan.SearchFilter.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.SearchFilter = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SearchFilter, String.Empty);
				}

				if (activeDirectoryDefinition.LoadSpan.User.Load && activeDirectoryDefinition.LoadSpan.User.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.User = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.User, String.Empty);
				}

				if (activeDirectoryDefinition.LoadSpan.Password.Load && activeDirectoryDefinition.LoadSpan.Password.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.Password = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Password, String.Empty);
				}

				if (activeDirectoryDefinition.LoadSpan.EudEnabled.Load && activeDirectoryDefinition.LoadSpan.EudEnabled.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.EudEnabled = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudEnabled, false);
				}

				if (activeDirectoryDefinition.LoadSpan.Active.Load && activeDirectoryDefinition.LoadSpan.Active.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.Active = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Active, false);
				}

				if (activeDirectoryDefinition.LoadSpan.AgentThreshold.Load && activeDirectoryDefinition.LoadSpan.AgentThreshold.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.AgentThreshold = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AgentThreshold, 0);
				}

				if (activeDirectoryDefinition.LoadSpan.DateTimeLastSync.Load && activeDirectoryDefinition.LoadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.DateTimeLastSync = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateTimeLastSync, DateTime.MinValue);
				}

				if (activeDirectoryDefinition.LoadSpan.OverrideSchedule.Load && activeDirectoryDefinition.LoadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.OverrideSchedule = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OverrideSchedule, false);
				}

				if (activeDirectoryDefinition.LoadSpan.PendingDeletion.Load && activeDirectoryDefinition.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}

				if (activeDirectoryDefinition.LoadSpan.SynchronizeGroups.Load && activeDirectoryDefinition.LoadSpan.SynchronizeGroups.State != LoadSpanState.Dirty)
				{
					activeDirectoryDefinition.SynchronizeGroups = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SynchronizeGroups, false);
				}

				// Release the ActiveDirectoryDefinition from the load mode.
				activeDirectoryDefinition.SetLoadingStatus(false);
			}

			return activeDirectoryDefinition;
		}
		#endregion

		#region " GetSelectStatement "
		/// <summary>
		/// Builds SELECT columns FROM table, then the query's joins and resolved WHERE clause, then
		/// ORDER BY. With paging, a ROW_NUMBER column is added and the statement is wrapped so only
		/// one page of rows comes back.
		/// </summary>
		protected string GetSelectStatement(ActiveDirectoryDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The ROW_NUMBER ordering follows SortExpression, or ID when none is given, so
				// page boundaries stay stable for a fixed sort.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				// Joins come before the WHERE clause, whose property names ResolvePropertyName
				// turns into qualified columns; when paging, this whole part ends up inside the
				// subquery.
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is left off when paging because the sort is carried by ROW_NUMBER and the
			// outer query orders by RowNum; SQL Server rejects ORDER BY inside a derived table
			// without TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// If requested, use row_number select statement
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer query reuses the same column list, and the subquery is aliased with
				// the table name so references such as CONFIG_AD_DEFINITIONS.ID still resolve
				// outside it. StartRowIndex is zero-based: StartRowIndex 20 with MaximumRows 10
				// gives RowNum BETWEEN 21 AND 30.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// ID is always selected first because Load and LoadCollection read it to construct
		/// entities; other columns are added, bracketed and table-qualified, only when marked to
		/// load and not Dirty. Loading just Label and Active gives CONFIG_AD_DEFINITIONS.ID,
		/// CONFIG_AD_DEFINITIONS.[LABEL], CONFIG_AD_DEFINITIONS.[ACTIVE].
		/// </summary>
		protected string GetColumnsToSelect(ActiveDirectoryDefinitionLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}

			if (loadSpan.SearchRoot.Load && loadSpan.SearchRoot.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SearchRoot);
			}

			if (loadSpan.SearchFilter.Load && loadSpan.SearchFilter.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SearchFilter);
			}

			if (loadSpan.User.Load && loadSpan.User.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.User);
			}

			if (loadSpan.Password.Load && loadSpan.Password.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Password);
			}

			if (loadSpan.EudEnabled.Load && loadSpan.EudEnabled.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudEnabled);
			}

			if (loadSpan.Active.Load && loadSpan.Active.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Active);
			}

			if (loadSpan.AgentThreshold.Load && loadSpan.AgentThreshold.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AgentThreshold);
			}

			if (loadSpan.DateTimeLastSync.Load && loadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateTimeLastSync);
			}

			if (loadSpan.OverrideSchedule.Load && loadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OverrideSchedule);
			}

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (loadSpan.SynchronizeGroups.Load && loadSpan.SynchronizeGroups.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizeGroups);
			}

			return columnsToSelect.ToString();
		}
		#endregion

		#region " GetDuplicateEntity "
		/// <summary>
		/// Finds another row whose label equals the entity's label ignoring case, excluding the
		/// entity's own ID and rows pending deletion, and returns the first match loaded per
		/// loadSpan, or null. Unlike the load paths, it has no retry on error 1205.
		/// </summary>
		internal virtual ActiveDirectoryDefinition GetDuplicateEntity(ActiveDirectoryDefinition activeDirectoryDefinition, ActiveDirectoryDefinitionLoadSpan loadSpan)
		{
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Construct the select statement
			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, activeDirectoryDefinition.Identifier);

				this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, activeDirectoryDefinition.Label);
				// LOWER on both sides makes the comparison case-insensitive whatever the column's
				// collation, so "Sales" matches "SALES".
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");
				// Rows flagged PENDING_DELETION = 1 are skipped, so a label held only by such rows
				// does not count as a duplicate.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				reader = this.GetReader(loadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					ActiveDirectoryDefinition duplicateActiveDirectoryDefinition = new ActiveDirectoryDefinition(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(duplicateActiveDirectoryDefinition, reader);
				}
				return null;
			}
			finally
			{
				// Parameters are cleared before the reader is closed; both run whether or not a
				// match was found.
				this.DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
	}
}
