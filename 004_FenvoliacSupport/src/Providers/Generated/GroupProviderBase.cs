/*
 * Maps the Group entity to the GROUPS table by building SQL text at run time and running it
 * through DataAccessService. DataDefinitionsBase holds the table and column names, plus the two
 * callbacks that EntityQuery uses to turn property paths into qualified columns and joins. Reads
 * run from Get or Fill through Load and GetReader to GetSelectStatement and GetColumnsToSelect,
 * and end in LoadFromReader. Insert and Update write only the properties whose load span state is
 * Dirty. Parameters build up on DataAccessService between AddParameter and Execute, so each path
 * clears them in a finally block, and each statement is retried once on SQL Server error 1205.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides a base class with the logic used to access and manipulate rows for 
	/// the <see cref="Group"/> class from the <b>GROUPS</b> table
	/// within the <b>cSupport</b> database.
	/// </summary>
	internal abstract class GroupProviderBase 	: ProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Holds the database names for GROUPS and its columns, and the typed ColumnInfo
		/// definitions used when parameters are added. Every SQL statement in this provider is
		/// built from these constants rather than from literal column names, so renaming a column
		/// here changes all generated statements at once.
		/// </summary>
		internal class DataDefinitionsBase
		{
			// table name
			public const string Table = "GROUPS";

			// primary key
			public const string Identifier = "ID";

			// column list
			public const string Name = "GROUP_NAME";
			public const string Description = "DESCRIPTION";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string GroupType = "GROUP_TYPE";
			public const string Source = "SOURCE";

			// foreign keys
			public const string LocationIdentifier = "ID_LOCATION";
			/// <summary>
			/// The two foreign key column names also form part of the join aliases, for example the
			/// ConfigurationItem table name followed by "__ID_CONFIGURATION_ITEM", so
			/// ResolvePropertyName and AddJoinsForPropertyName must build the alias the same way.
			/// </summary>
			public const string AssociatedConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";

			// column definitions
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>
			/// Both string columns are declared with length 255 and the identifier and enum-backed
			/// columns as Int32; these types are what the parameters added in Insert, Update, Load
			/// and GetDuplicateEntity are sent as.
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.String, 255);
			public static readonly ColumnInfo DescriptionColumn = new ColumnInfo(Description, ParameterType.String, 255);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);
			public static readonly ColumnInfo GroupTypeColumn = new ColumnInfo(GroupType, ParameterType.Int32);
			public static readonly ColumnInfo SourceColumn = new ColumnInfo(Source, ParameterType.Int32);
			public static readonly ColumnInfo LocationIdentifierColumn = new ColumnInfo(LocationIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo AssociatedConfigurationItemIdentifierColumn = new ColumnInfo(AssociatedConfigurationItemIdentifier, ParameterType.Int32);

			/// <summary>
			/// Turns a property path, optionally followed by a space and more text such as a sort
			/// direction or comparison, into a column reference qualified by tableAlias. Paths into
			/// Location or AssociatedConfigurationItem are handed to that entity's own resolver
			/// together with the join alias, so they resolve against the joined table instead of
			/// GROUPS.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the GROUPS table name, so top-level callers
				// get columns such as "GROUPS.GROUP_NAME".
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;
				string tableName = tableAlias + ".";

				// Only the first prefix is stripped before delegating, so "Location.Name" becomes
				// "Name" resolved against the alias formed from the Location table name, "__" and
				// ID_LOCATION.
				if (valueContainingPropertyName.StartsWith("Location."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Location.", String.Empty);
					return LocationProviderBase.DataDefinitionsBase.ResolvePropertyName(
						valueContainingPropertyName,
						String.Format("{0}__{1}", LocationProviderBase.DataDefinitionsBase.Table, LocationIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", String.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(
						valueContainingPropertyName, 
						String.Format("{0}__{1}", ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier));
				}
				// A property is matched only when the text equals the property name or starts with
				// it followed by a space, so "Name DESC" becomes "GROUPS.GROUP_NAME DESC", while
				// "NameX" matches nothing and reaches the exception. String.Replace swaps every
				// occurrence of the name in the text, not only the leading one.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableName + Identifier);
				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
					return valueContainingPropertyName.Replace("Name", tableName + Name);
				if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
					return valueContainingPropertyName.Replace("Description", tableName + Description);
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", tableName + PendingDeletion);
				if (valueContainingPropertyName.Equals("GroupType") || valueContainingPropertyName.StartsWith("GroupType "))
					return valueContainingPropertyName.Replace("GroupType", tableName + GroupType);
				if (valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
					return valueContainingPropertyName.Replace("Source", tableName + Source);
				
				// Any path that is not one of the six mapped properties or the two navigation
				// prefixes throws, so a sort or filter on an unmapped property fails before any
				// SQL runs.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <param name="tableAlias">The table that should be used on the right hand side of the on clause when referenceing columns.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// tableAlias names the table on the left side of the ON clause; it is GROUPS at
				// top level and the parent's join alias when this is called recursively from
				// another provider.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = DataDefinitionsBase.Table;

				if (valueContainingPropertyName.StartsWith("Location."))
				{
					string joinTableAlias = String.Format("{0}__{1}", LocationProviderBase.DataDefinitionsBase.Table, LocationIdentifier);
					// A join is added only if no existing join text already contains its alias, so
					// several filters or sorts on Location properties produce a single join.
					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
							// With innerJoin false and the default alias, this yields " LEFT OUTER
							// JOIN <Location table> AS <Location table>__ID_LOCATION ON
							// GROUPS.ID_LOCATION = <Location table>__ID_LOCATION.<Location
							// identifier>".
							joins.Add(String.Format(
								" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
								innerJoin ? "INNER" : "LEFT OUTER",
								LocationProviderBase.DataDefinitionsBase.Table,
								joinTableAlias,
								tableAlias,
								LocationIdentifier,
								LocationProviderBase.DataDefinitionsBase.Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					string joinTableAlias = String.Format("{0}__{1}", ConfigurationItemProviderBase.DataDefinitionsBase.Table, AssociatedConfigurationItemIdentifier);
					if (joins.TrueForAll(delegate(string value)
					{
						return !value.Contains(joinTableAlias);
					}))
					{
						joins.Add(String.Format(
							" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							ConfigurationItemProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							AssociatedConfigurationItemIdentifier, 
							ConfigurationItemProviderBase.DataDefinitionsBase.Identifier));
					}
					// After the configuration item join is present, the rest of the path is passed
					// to the ConfigurationItem provider with the join alias as its left-hand
					// table. This lets a path such as "AssociatedConfigurationItem.X.Y" add the
					// further joins it needs beyond the first hop.
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", String.Empty);
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}

		#endregion

		#region Get

		#region overloads

		/// <summary>
		/// Creates a Group carrying only the identifier and the requested load span, then fills it
		/// through Load. It therefore throws EntryNotFoundException instead of returning null when
		/// no row has that ID.
		/// </summary>
		internal virtual Group Get(int identifier, GroupLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Group group = new Group(identifier, loadSpan);
			return Load(group);
		}

		#endregion

		#endregion

		#region Fill

		/// <summary>
		/// Loads into an existing instance by its identifier; Load casts the instance to Group, so
		/// it must be a Group and not only a GroupBase.
		/// </summary>
		internal virtual void Fill(GroupBase group)
		{
			Load(group);
		}

		#endregion        

		#region Insert

		internal virtual void Insert(Group group)
		{
			Insert(group, true);
		}

		#region implementation

		/// <summary>
		/// Builds an INSERT that lists only the Dirty properties and reads back the identity value
		/// the database generates. The identity is passed to the entity only after the statement
		/// succeeds.
		/// </summary>
		private void Insert(Group group, bool reTryOnSqlException)
		{
			ValidateEntity(group, "group", false);
			ValidateLoadSpan(group.LoadSpan, "group.LoadSpan");

            // Stays 0 unless GetParameterValue runs, which happens only after Execute returns
            // without an exception.
            int identifier = 0;

			try
			{
				StringBuilder sqlStatement = new StringBuilder(String.Format("INSERT INTO {0}", DataDefinitionsBase.Table));
				// When no property is dirty, no column list is built and the row is created from
				// the table's defaults by the else branch.
				if (group.LoadSpan.IsDirty)
				{

					sqlStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					// set the insert parameters to the property values if the property was set for this entity
					if (group.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so that the column is stored as
						// NULL rather than failing parameter conversion.
						if (group.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, group.Name);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						values.Append("@Name,");
					}
					if (group.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						if (group.Description == null)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, group.Description);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Description);
						values.Append("@Description,");
					}
					if (group.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, group.PendingDeletion);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						values.Append("@PendingDeletion,");
					}
					if (group.LoadSpan.GroupType.State == LoadSpanState.Dirty)
					{
						// Enum values are stored as their Int32 value; LoadFromReader casts them
						// back to GroupTypes and GroupSource.
						DataAccessService.AddParameter("@GroupType", DataDefinitionsBase.GroupTypeColumn, (int)group.GroupType);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.GroupType);
						values.Append("@GroupType,");
					}
					if (group.LoadSpan.Source.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)group.Source);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.Source);
						values.Append("@Source,");
					}
					if (group.LoadSpan.Location.State == LoadSpanState.Dirty)
					{
						// A related Location that is null or still new has no stored identifier to
						// reference, so the foreign key is written as NULL rather than as an
						// unsaved ID.
						if ((group.Location == null) || (group.Location.IsNew))
						{
							DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, group.Location.Identifier);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.LocationIdentifier);
						values.Append("@LocationIdentifier,");
					}
					if (group.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
					{
						if ((group.AssociatedConfigurationItem == null) || (group.AssociatedConfigurationItem.IsNew))
						{
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, group.AssociatedConfigurationItem.Identifier);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
						values.Append("@AssociatedConfigurationItemIdentifier,");
					}
					// remove the trailing commas
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);

					// close the parens
					values.Append(")");
					sqlStatement.Append(")");

					// concat the sql statement tokens
					sqlStatement.Append(values.ToString());
				}
				else
				{
					// With no dirty columns, for example a freshly created Group with nothing set,
					// the statement becomes "INSERT INTO GROUPS DEFAULT VALUES" followed by the
					// identity assignment.
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// add the output parameter
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, sizeof(int));
				// SCOPE_IDENTITY returns the identity created in the same scope by the INSERT just
				// before it in the batch, and its value is written into the output parameter
				// declared above.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
				// The output value is read after execution and before the finally block clears the
				// parameters, which would otherwise discard it.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				#region handle a possible deadlock

				// 1205 is the SQL Server error number for a transaction chosen as a deadlock
				// victim. Only that number is retried, and only once, because the nested call
				// passes false; any other SqlException is rethrown unchanged.
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// release all resources
					DataAccessService.ClearParameters();

					// insert entity, no longer try to re-insert if still failing
					Insert(group, false);
					// The nested Insert has already set the identifier when it succeeds, so
					// returning here avoids running SetIdentifier a second time with this call's
					// identifier, which is still 0.
					return;
				}
				else
					throw;

				#endregion
			}
			finally
			{
				// release all resources
				DataAccessService.ClearParameters();
			}

			// Passes the new database ID to the entity; a later Update depends on it in its WHERE
			// clause.
			group.SetIdentifier(identifier);
		}

		#endregion

		#endregion

		#region Update

		internal virtual void Update(Group group)
		{
			Update(group, true);
		}

		#region implementation

		/// <summary>
		/// Writes the Dirty properties back to the row with the group's ID, and does nothing when
		/// IsBaseDirty is false. A deadlock is retried once in the same way as in Insert.
		/// </summary>
		private void Update(Group group, bool reTryOnSqlException)
		{
			ValidateEntity(group, "group");
			ValidateLoadSpan(group.LoadSpan, "group.LoadSpan");

			// Returning before any parameter is added means no SQL runs and nothing needs clearing
			// when there is nothing to save.
			if (!group.LoadSpan.IsBaseDirty)
				return;

			StringBuilder sqlStatement = new StringBuilder(String.Format("UPDATE {0} SET ", DataDefinitionsBase.Table));

			try
			{
				if (group.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					// Unlike Insert, Name and Description are passed as they are here, with no
					// DBNull substitution.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, group.Name);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (group.LoadSpan.Description.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, group.Description);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
				}
				if (group.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, group.PendingDeletion);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}
				if (group.LoadSpan.GroupType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@GroupType", DataDefinitionsBase.GroupTypeColumn, (int)group.GroupType);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GroupType, " = @GroupType,");
				}
				if (group.LoadSpan.Source.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)group.Source);
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Source, " = @Source,");
				}
				if (group.LoadSpan.Location.State == LoadSpanState.Dirty)
				{
					if ((group.Location == null) || group.Location.IsNew)
					{
						DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LocationIdentifier", DataDefinitionsBase.LocationIdentifierColumn, group.Location.Identifier);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LocationIdentifier, " = @LocationIdentifier,");
				}
				if (group.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
				{
					if ((group.AssociatedConfigurationItem == null) || group.AssociatedConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, group.AssociatedConfigurationItem.Identifier);
					}
					sqlStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedConfigurationItemIdentifier, " = @AssociatedConfigurationItemIdentifier,");
				}

				// remove the trailing comma
				sqlStatement.Remove(sqlStatement.Length - 1, 1);

				// The trailing comma was removed just above, so the statement reads "UPDATE GROUPS
				// SET [col] = @col, ... WHERE ID = @identifier".
				sqlStatement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, group.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException ex)
			{
				#region handle a possible deadlock

				// On the retry path the parameters are cleared before the nested Update adds them
				// again, so the second attempt does not see duplicate parameter names; this call
				// then falls through to its own finally block.
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// release all resources
					DataAccessService.ClearParameters();

					// update entity, no longer try to update if still failing
					Update(group, false);
				}
				else
					throw;

				#endregion
			}
			finally
			{
				// release all resources
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region Load

		#region Overloads

		protected Group Load(GroupBase group)
		{
			ValidateEntity(group, "group");

			EntityQuery query = new EntityQuery();
			// Qualifying the column with the table name keeps the condition unambiguous when the
			// EntityQuery adds joins to other tables.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, group.Identifier);

				return Load(group, query);
			}
			finally
			{
				// release all resources
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Used to load by the specified IEntityTreeNode.  Any non-dirty properties will be
		/// loaded and non-entity properties specified will be set to their default values if
		/// required and not supplied by the database.
		/// </summary>
		/// <param name="group">The instance to fill.</param>
		/// <param name="entityQuery">Defines the entities that should be loaded.</param>
		/// <exception cref="EntryNotFoundException">If no entry was found with the corresponding identifier.</exception>
		protected Group Load(GroupBase group, EntityQuery entityQuery)
		{
			return Load(group, entityQuery, true);
		}

		/// <summary>
		/// The group passed in is filled in place and returned. When there is no row this method
		/// throws instead of returning null, unlike the overload that takes a load span.
		/// </summary>
		private Group Load(GroupBase group, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(group, "group");

			IDataReader reader = null;

			try
			{
				reader = GetReader(group.LoadSpan, entityQuery);

				// Only the first row is used, and the GroupBase is cast to Group because
				// LoadFromReader takes a Group.
				if ((reader != null) && reader.Read())
					return LoadFromReader((Group)group, reader);
				
				// The missing identifier is attached to the exception's additional information for
				// diagnostics.
				EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", group.Identifier.ToString());

				throw ex;
			}
			catch (SqlException ex)
			{
				#region handle a SQL exception

				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// release the datareader
					if (reader != null)
						reader.Close();

					// The retry reuses the same query object and whatever parameters are still
					// added, because this method never clears parameters itself; the caller's
					// finally block does.
					return Load(group, entityQuery, false);
				}
				else
					throw;

				#endregion
			}
			finally
			{
				// The reader is closed on every path, including after a successful read and on the
				// retry path, so the connection is not left holding an open result set.
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Gets the first Group object that matches the specified query.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>
		/// <param name="entityQuery">The custom query to use to get the Group object.</param>
		/// <returns>A Group object or a null reference if an Group object was not found that matched the specified query.</returns>
		protected Group Load(GroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Runs the query and builds a new Group from the first row, using the ID column read from
		/// the reader with 0 as the fallback. It returns null when no row matches.
		/// </summary>
		private Group Load(GroupLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					return LoadFromReader(
						new Group(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan),
						reader);
				}

				// A missing row is not an error here, which differs from Load(GroupBase,
				// EntityQuery, bool).
				return null;
			}
			catch (SqlException ex)
			{
				#region handle a SQL exception

				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// release the datareader
					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
				else
					throw;

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Gets the collection of Group objects.  Use this method with caution since it will cause a
		/// SQL statement to get built with a dynamic set of joins and all specified columns.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>
		/// <returns>A Group object collection.</returns>
		protected virtual GroupCollection LoadCollection(GroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With a query present its SqlTimeout is used; without one the command timeout
			// defaults to 30 seconds.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual GroupCollection LoadCollection(GroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row of the query into a new GroupCollection, each as a new Group built from
		/// the row's ID and the shared load span. An empty result returns an empty collection,
		/// never null.
		/// </summary>
		private GroupCollection LoadCollection(GroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			GroupCollection collection = new GroupCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && reader.Read())
				{
					// IsLoading is set to true only around the Add calls and only when at least
					// one row exists; it is not reset if LoadFromReader throws partway through.
					collection.IsLoading = true;

					Group Group = null;
					do
					{
						Group = 
							new Group(DataAccessHelper.GetValueFromReader(
							reader, 
							DataDefinitionsBase.Identifier, 
							0), 
							loadSpan);
						collection.Add(
							LoadFromReader(Group, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				// Returned after the loop, so the reader is closed by the finally block before the
				// caller receives the collection.
				return collection;
			}
			catch (SqlException ex)
			{
				#region handle a SQL exception

				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// release the datareader
					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
					throw;

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Counts matching rows with SELECT COUNT on GROUPS.ID, using the same join and where
		/// resolution as GetSelectStatement. Rows marked PENDING_DELETION = 1 are excluded unless
		/// includePendingDeletion is true.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			#region Build the count SQL statement

			StringBuilder sqlStatement = new StringBuilder();

			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					// When a query is supplied, the exclusion is appended to the caller's own
					// CustomWhereCondition, joined with " AND " if a condition already exists, so
					// the EntityQuery object is changed by this call.
					entityQuery.CustomWhereCondition += String.Format("{0}{1}.{2} != 1 ", String.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else
				{
					// With no query there is nothing else to filter on, so the WHERE clause is
					// written directly into the statement text.
					sqlStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			// build additional joins and where clause filters
			if (entityQuery != null)
			{
				// Joins are appended before the where clause because a filter on a Location or
				// configuration item property references the join alias.
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			#endregion
			try
			{
				#region Execute the count SQL statement

				// ExecuteScalar returns the single COUNT value as an object, which is unboxed to
				// int here.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);

				#endregion
			}
			catch (SqlException ex)
			{
				#region handle a SQL exception

				// Unlike the read paths, no reader or parameters need releasing here before the
				// single retry.
				if (reTryOnSqlException && (ex.Number == 1205))
				{
					// log that the deadlock and retry
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Debug);

					// rety executing the select statement
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
					throw;

				#endregion
			}
		}

		#region GetReader

		/// <summary>
		/// Gets the <see cref="System.Data.IDataReader"/> of <see cref="Group"/> entities objects that
		/// match the specified query and sets the corresponding load span.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>
		/// <param name="entityQuery">The specified dynamic SQL query.</param>
		/// <returns>A <see cref="System.Data.IDataReader"/> of <see cref="Group"/> entities objects that
		/// match the specified query and sets the corresponding load span.</returns>
		protected IDataReader GetReader(GroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30-second timeout; the query's SqlTimeout is applied
			// only when a caller uses the overload that takes a timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets the <see cref="System.Data.IDataReader"/> of <see cref="Group"/> entities objects that
		/// match the specified query and sets the corresponding load span.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>
		/// <param name="entityQuery">The specified dynamic SQL query.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
		/// <returns>A <see cref="System.Data.IDataReader"/> of <see cref="Group"/> entities objects that
		/// match the specified query and sets the corresponding load span.</returns>
		protected IDataReader GetReader(GroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open; each caller closes it, so every caller in this provider
			// does so in a finally block.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);

			return reader;
		}

		#endregion

		/// <summary>
		/// Copies column values from the reader's current row into the group, but only for
		/// properties the load span asks to load and that are not Dirty. Pending edits on the
		/// entity are therefore kept. It reads exactly the columns GetColumnsToSelect selects under
		/// the same conditions, so the two must change together.
		/// </summary>
		protected Group LoadFromReader(Group group, IDataReader reader)
		{
			ValidateEntity(group, "group");

			#region set property values

			if (group.LoadSpan.LoadProperties)
			{
				// The loading status is set on before and off after the property assignments, and
				// both calls happen only when LoadProperties is true.
				group.SetLoadingStatus(true);

				// A NULL or missing name becomes String.Empty instead of null.
				if (group.LoadSpan.Name.Load && (group.LoadSpan.Name.State != LoadSpanState.Dirty))
				group.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, String.Empty);
				

				if (group.LoadSpan.Description.Load && (group.LoadSpan.Description.State != LoadSpanState.Dirty))
				group.Description = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Description, String.Empty);
				

				if (group.LoadSpan.PendingDeletion.Load && (group.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty))
				group.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				

				// A NULL GroupType is read as -1 and cast to GroupTypes, so the entity holds -1
				// instead of a null value.
				if (group.LoadSpan.GroupType.Load && (group.LoadSpan.GroupType.State != LoadSpanState.Dirty))
				group.GroupType = (GroupTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GroupType, -1);
				

				if (group.LoadSpan.Source.Load && (group.LoadSpan.Source.State != LoadSpanState.Dirty))
				group.Source = (GroupSource)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, -1);
				

				int foreignIdentifier = 0;

				if (group.LoadSpan.Location.Load && (group.LoadSpan.Location.State != LoadSpanState.Dirty))
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LocationIdentifier, 0);

  					// A positive ID that matches the current Location's ID keeps the existing
  					// instance; a different ID replaces it with a new Location holding just that
  					// identifier.
  					if (foreignIdentifier > 0)
  					{
						if (foreignIdentifier != group.Location.Identifier)
							group.Location = new Location(foreignIdentifier);
  					}
					else
					{
						// An ID of 0 or less, including NULL read as the default 0, replaces the
						// reference with a parameterless new Location, the same IsNew kind of
						// object that Insert and Update write as NULL.
						group.Location = new Location();
					}
				}

				if (group.LoadSpan.AssociatedConfigurationItem.Load && (group.LoadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty))
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedConfigurationItemIdentifier, 0);

  					if (foreignIdentifier > 0)
  					{
						if (foreignIdentifier != group.AssociatedConfigurationItem.Identifier)
							group.AssociatedConfigurationItem = new ConfigurationItem(foreignIdentifier);
  					}
					else
					{
						group.AssociatedConfigurationItem = new ConfigurationItem();
					}
				}

				// This line is reached only when the load span loads properties. When
				// LoadProperties is false, the group is returned with only the identifier it was
				// built with.
				group.SetLoadingStatus(false);
			}

			#endregion

			return group;
		}

		#region GetSelectStatement

		/// <summary>
		/// Builds a dynamic SQL statement.  It includes only the specified columns in the column list.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>		
		/// <returns>A dynamic SQL statement.</returns>
		protected string GetSelectStatement(GroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds the SELECT for a load span and an optional query. In order it adds the
			// columns, an optional ROW_NUMBER for paging, FROM GROUPS, the joins, the where clause
			// and then either an ORDER BY or the paging wrapper.
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");

			string selectColumns = GetColumnsToSelect(loadSpan);
			sqlStatement.Append(selectColumns);

			// For paging, the row number is ordered by the resolved sort expression, or by
			// GROUPS.ID when no sort is given, so page boundaries stay stable between calls.
			if ((entityQuery != null) && entityQuery.EnablePaging)
			{
				// there will be a limit, add the row number
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sqlStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sqlStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlStatement.Append(") as RowNum");
			}

			// The trailing space separates the table name from the joins or where text appended
			// next.
			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// build additional joins and where clause filters
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only without paging. A paged query gets its order from
			// RowNum in the outer query, since SQL Server does not allow ORDER BY inside the
			// derived table without TOP.
			if ((entityQuery != null)
			    && !String.IsNullOrEmpty(entityQuery.SortExpression)
				&& !entityQuery.EnablePaging)
			{
				// there is no paging but a custom sort..add it
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// The whole inner statement is wrapped in an outer SELECT over a derived table aliased
			// as GROUPS, so the same "GROUPS."-qualified column list works again in the outer
			// select.
			if ((entityQuery != null) && entityQuery.EnablePaging)
			{
				// it is a paged query, add the paging clauses
				sqlStatement.Insert(0, String.Format("SELECT {0} FROM (", selectColumns));
				// StartRowIndex is zero-based and RowNum is one-based: StartRowIndex 20 with
				// MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum".
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sqlStatement.ToString();
		}

		/// <summary>
		/// Gets a string containing all the columns to select based on the given load span.
		/// </summary>
		/// <param name="loadSpan">Used to specify what portions to load.</param>
		/// <returns>A string containing all the columns to select based on the given load span.</returns>
		protected string GetColumnsToSelect(GroupLoadSpan loadSpan)
		{
			// Builds the comma-separated column list, always starting with the ID column. A span
			// that loads only Name gives "GROUPS.ID, GROUPS.[GROUP_NAME]".
			StringBuilder columnsToSelect = new StringBuilder();

			// The ID is always selected because the loaders build each Group from it before
			// calling LoadFromReader.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Name.Load && (loadSpan.Name.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			

			if (loadSpan.Description.Load && (loadSpan.Description.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			

			if (loadSpan.PendingDeletion.Load && (loadSpan.PendingDeletion.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			

			if (loadSpan.GroupType.Load && (loadSpan.GroupType.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GroupType);
			

			if (loadSpan.Source.Load && (loadSpan.Source.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			

			if (loadSpan.Location.Load && (loadSpan.Location.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LocationIdentifier);
			

			if (loadSpan.AssociatedConfigurationItem.Load && (loadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty))
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
			

			return columnsToSelect.ToString();
		}

		#endregion

		#region Duplicate Name

		/// <summary>
		/// Looks for another GROUPS row with a different ID, the same name ignoring case, and the
		/// same GroupType. It returns the first such row loaded with the given span, or null when
		/// there is none.
		/// </summary>
		internal virtual Group GetDuplicateEntity(Group group, GroupLoadSpan loadSpan)
		{
			ValidateEntity(group, "group", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region Create the sql to be used

			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();

			// The columns in this condition are not table-qualified, since the query sent through
			// GetReader adds no joins.
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, group.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, group.Name);
				// Comparing LOWER on both sides makes "Admins" and "ADMINS" count as duplicates,
				// whatever the column's collation.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				whereClause.Append(") = LOWER(@Name)");
				DataAccessService.AddParameter("@GroupType", DataDefinitionsBase.GroupTypeColumn, (int)group.GroupType);
				whereClause.Append(" AND ");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.GroupType);
				whereClause.Append(" = @GroupType");

				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = whereClause.ToString();
				#endregion

				try
				{
					#region Execute the select sql statement
					// The parameters added above must still be on DataAccessService when the
					// reader executes; the inner finally closes the reader before the outer
					// finally clears them.
					reader = GetReader(loadSpan, query);

					if ((reader != null) && reader.Read())
					{
						Group foundGroup = new Group(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						return LoadFromReader(foundGroup, reader);
					}
					#endregion
				}
				finally
				{
					if (reader != null)
						reader.Close();
				}

				// Reached when the reader is null or has no row, meaning no conflicting group
				// exists.
				return null;
			}
			finally
			{
				// release all resources
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		#endregion
		#endregion
	} // end of class
} // end of namespace
