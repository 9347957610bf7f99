using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This type supports the cSupport framework and is not intended to be used directly from your code.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors", Justification="This was auto-generated")]
	internal abstract class UrgencyImpactMappingProviderBase : ProviderBase
	{
		#region Common Provider Methods

		/// <summary>
		/// Gets an instance of the <see cref="UrgencyImpactMapping"/> type.
		/// </summary>
		/// <param name="identifier">The identifier of the <see cref="UrgencyImpactMapping"/>.</param>
		/// <param name="loadSpan">Provides the ability to control the default properties to load.</param>
		/// <returns>The queried item.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This was auto-generated")]
		internal virtual Fenvolia.cSupport.Entities.UrgencyImpactMapping Get(int identifier, UrgencyImpactMappingLoadSpan loadSpan)
		{
			// Loads by identifier. A missing row raises EntryNotFoundException rather than
			// returning null.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			UrgencyImpactMapping urgencyImpactMapping = new UrgencyImpactMapping(identifier, loadSpan);
			return this.Load(urgencyImpactMapping);
		}

		/// <summary>
		/// Fills the given <see cref="UrgencyImpactMapping"/> through querying against the database using the default loadSpan supplied to the constructor of the entity.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to fill.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.UrgencyImpactMappingBase urgencyImpactMapping)
		{
			// Uses the entity's own identifier and load span, and throws EntryNotFoundException
			// when no row matches.
			this.Load(urgencyImpactMapping);
		}

		/// <summary>
		/// Inserts the given <see cref="UrgencyImpactMapping"/>.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to insert.</param>
		internal virtual void Insert(UrgencyImpactMapping urgencyImpactMapping)
		{
			// Public entry point for inserting. It allows one retry after a deadlock.
			this.Insert(urgencyImpactMapping, true);
		}

		/// <summary>
		/// Inserts the given <see cref="UrgencyImpactMapping"/>.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to insert.</param>
		/// <param name="reTryOnSqlException">Indicates whether this method should reTry on a SqlException.</param>
		private void Insert(UrgencyImpactMapping urgencyImpactMapping, bool reTryOnSqlException)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping", false);
			ValidateLoadSpan(urgencyImpactMapping.LoadSpan, "urgencyImpactMapping.LoadSpan");

			int identifier = 0;

			try
			{
				#region Build Insert and Parameters
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO URGENCY_IMPACT_MAPPING");

				if (urgencyImpactMapping.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder sqlValues = new StringBuilder(" VALUES (");

					if (urgencyImpactMapping.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, urgencyImpactMapping.PendingDeletion);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletionColumn.Name);
						sqlValues.Append("@PendingDeletion,");
					}
					if (urgencyImpactMapping.LoadSpan.Priority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)urgencyImpactMapping.Priority);
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.PriorityColumn.Name);
						sqlValues.Append("@Priority,");
					}
					if (urgencyImpactMapping.LoadSpan.Urgency.State == LoadSpanState.Dirty)
					{
						// A missing or unsaved related urgency has no database identifier yet, so
						// NULL is written for it.
						if (urgencyImpactMapping.Urgency == null || (urgencyImpactMapping.Urgency != null && urgencyImpactMapping.Urgency.IsNew))
						{
							DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, urgencyImpactMapping.Urgency.Identifier);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.UrgencyIdentifierColumn.Name);
						sqlValues.Append("@UrgencyIdentifier,");
					}
					if (urgencyImpactMapping.LoadSpan.Impact.State == LoadSpanState.Dirty)
					{
						// A missing or unsaved related impact is written as NULL, for the same
						// reason as the urgency.
						if (urgencyImpactMapping.Impact == null || (urgencyImpactMapping.Impact != null && urgencyImpactMapping.Impact.IsNew))
						{
							DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, urgencyImpactMapping.Impact.Identifier);
						}
						sqlStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImpactIdentifierColumn.Name);
						sqlValues.Append("@ImpactIdentifier,");
					}

					// Strips the comma left after the last column, for example "[PRIORITY],"
					// becomes "[PRIORITY]". The VALUES list is trimmed the same way on the next
					// line.
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					sqlValues.Remove(sqlValues.Length - 1, 1);

					sqlValues.Append(")");

					sqlStatement.Append(")");
					sqlStatement.Append(sqlValues.ToString());
				}
				else
				{
					// When nothing is dirty, a row made only of column defaults is inserted, and
					// it still receives an identity.
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// This is a 4-byte integer output parameter that receives the new row's identity
				// once the batch has run.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Integer, 4);

				// SCOPE_IDENTITY returns the identity created in this statement's scope, so
				// identities generated by triggers in other scopes are not picked up.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				#endregion

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlex)
			{
				// Only SQL Server error 1205, where this session was chosen as a deadlock victim,
				// is retried. The nested call passes false, so there are at most two attempts. Any
				// other SqlException, or a second 1205, is rethrown.
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

					// The retry adds every parameter again under the same names, so the shared
					// parameter list is emptied first and each name is then registered once.
					DataAccessService.ClearParameters();
					this.Insert(urgencyImpactMapping, false);
					// The nested call has already set the identifier, so returning here skips the
					// SetIdentifier below. The finally block still clears parameters afterwards.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}

			// The identifier is assigned only after a successful insert. If an exception escapes,
			// the entity keeps its previous identifier.
			urgencyImpactMapping.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the given <see cref="UrgencyImpactMapping"/>.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to update.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="This was auto-generated")]
		internal virtual void Update(UrgencyImpactMapping urgencyImpactMapping)
		{
			// Public entry point for updating. It allows one retry after a deadlock.
			this.Update(urgencyImpactMapping, true);
		}

		/// <summary>
		/// Updates the given <see cref="UrgencyImpactMapping"/>.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to update.</param>
		/// <param name="reTryOnSqlException">Indicates whether this method should reTry on a SqlException.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="This was auto-generated")]
		private void Update(UrgencyImpactMapping urgencyImpactMapping, bool reTryOnSqlException)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping");
			ValidateLoadSpan(urgencyImpactMapping.LoadSpan, "urgencyImpactMapping.LoadSpan");

			// When no base property is dirty, nothing is executed, so no UPDATE is ever built with
			// an empty SET list.
			if (urgencyImpactMapping.LoadSpan.IsBaseDirty == false)
			{
				return;
			}

			#region Build Update
			StringBuilder sql = new StringBuilder("UPDATE URGENCY_IMPACT_MAPPING SET ");

			try
			{
				if (urgencyImpactMapping.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, urgencyImpactMapping.PendingDeletion);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletionColumn.Name, " = @PendingDeletion,");
				}
				if (urgencyImpactMapping.LoadSpan.Priority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)urgencyImpactMapping.Priority);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PriorityColumn.Name, " = @Priority,");
				}
				if (urgencyImpactMapping.LoadSpan.Urgency.State == LoadSpanState.Dirty)
				{
					// An unsaved urgency is written as NULL, because it has no stored identifier
					// yet.
					if (urgencyImpactMapping.Urgency.IsNew)
					{
						DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, urgencyImpactMapping.Urgency.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.UrgencyIdentifierColumn.Name, " = @UrgencyIdentifier,");
				}
				if (urgencyImpactMapping.LoadSpan.Impact.State == LoadSpanState.Dirty)
				{
					// An unsaved impact is written as NULL, because it has no stored identifier
					// yet.
					if (urgencyImpactMapping.Impact.IsNew)
					{
						DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, urgencyImpactMapping.Impact.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImpactIdentifierColumn.Name, " = @ImpactIdentifier,");
				}

				// Strips the comma after the last assignment before the WHERE clause is appended.
				sql.Remove(sql.Length - 1, 1);

			#endregion

				sql.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, urgencyImpactMapping.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					this.Update(urgencyImpactMapping, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the given <paramref name="urgencyImpactMapping"/> through querying against the database.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to load.</param>
		/// <returns>The queried instance.</returns>
		protected UrgencyImpactMapping Load(Fenvolia.cSupport.Entities.Generated.UrgencyImpactMappingBase urgencyImpactMapping)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);

			try
			{
				// The parameter must be registered before the nested Load runs its query. The
				// nested Load closes its reader before this finally clears the parameters.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, urgencyImpactMapping.Identifier);
				return this.Load(urgencyImpactMapping, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the given <paramref name="urgencyImpactMapping"/> through querying against the database.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <returns>The queried instance.</returns>
		protected UrgencyImpactMapping Load(Fenvolia.cSupport.Entities.Generated.UrgencyImpactMappingBase urgencyImpactMapping, EntityQuery entityQuery)
		{
			return this.Load(urgencyImpactMapping, entityQuery, true);
		}

		/// <summary>
		/// Loads the given <paramref name="urgencyImpactMapping"/> through querying against the database.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <param name="reTryOnSqlException">Indicates whether this method should reTry on a SqlException.</param>
		/// <returns>The queried instance.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This was auto-generated")]
		private UrgencyImpactMapping Load(Fenvolia.cSupport.Entities.Generated.UrgencyImpactMappingBase urgencyImpactMapping, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(urgencyImpactMapping.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is cast to UrgencyImpactMapping. An instance of any other type
					// derived from the base class raises InvalidCastException.
					return this.LoadFromReader((UrgencyImpactMapping)urgencyImpactMapping, reader);
				}
				else
				{
					// No matching row is reported as EntryNotFoundException carrying the
					// identifier. The overload that takes only a load span returns null instead.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", urgencyImpactMapping.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

					// The failed reader is closed before the retry opens its own. The finally
					// block of this call closes the same reader again.
					if (reader != null)
					{
						reader.Close();
					}

					// Parameters are not cleared before this retry. The second attempt still needs
					// the @identifier that the calling Load registered.
					return this.Load(urgencyImpactMapping, entityQuery, false);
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
		/// Loads the first <see cref="UrgencyImpactMapping"/> instance found through querying against the database using the
		/// given <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Provides the ability to control the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <returns>The <see cref="UrgencyImpactMapping"/> found in the database, or null if none was found.</returns>
		protected UrgencyImpactMapping Load(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first <see cref="UrgencyImpactMapping"/> instance found through querying against the database using the
		/// given <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Provides the ability to control the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <param name="reTryOnSqlException">Indicates whether this method should reTry on a SqlException.</param>
		/// <returns>The <see cref="UrgencyImpactMapping"/> found in the database, or null if none was found.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This was auto-generated")]
		private UrgencyImpactMapping Load(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The entity is built from the ID column of the row. A NULL value there falls
					// back to 0.
					return this.LoadFromReader(new UrgencyImpactMapping(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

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

		/// <summary>
		/// Loads a collection of <see cref="UrgencyImpactMapping"/> instances through querying against the database using the
		/// given <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Provides the ability to control the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <returns>The <see cref="UrgencyImpactMappingCollection"/> containing instances of <see cref="UrgencyImpactMapping"/> from the database.</returns>
		protected virtual UrgencyImpactMappingCollection LoadCollection(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			// Without a query, the command timeout defaults to 30 seconds.
			return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a collection of <see cref="UrgencyImpactMapping"/> instances through querying against the database using the
		/// given <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Provides the ability to control the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <param name="commandTimeout">The duration in seconds to allow the command to run.</param>
		/// <returns>The <see cref="UrgencyImpactMappingCollection"/> containing instances of <see cref="UrgencyImpactMapping"/> from the database.</returns>
		protected virtual UrgencyImpactMappingCollection LoadCollection(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of <see cref="UrgencyImpactMapping"/> instances through querying against the database using the
		/// given <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Provides the ability to control the properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to use when querying the database.</param>
		/// <param name="commandTimeout">The duration in seconds to allow the command to run.</param>
		/// <param name="reTryOnSqlException">Indicates whether this method should reTry on a SqlException.</param>
		/// <returns>The <see cref="UrgencyImpactMappingCollection"/> containing instances of <see cref="UrgencyImpactMapping"/> from the database.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This was auto-generated")]
		private UrgencyImpactMappingCollection LoadCollection(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			UrgencyImpactMappingCollection urgencyImpactMappingCollection = new UrgencyImpactMappingCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// The collection is flagged as loading while the rows are added, and the flag
					// is cleared after the last row.
					urgencyImpactMappingCollection.IsLoading = true;

					UrgencyImpactMapping urgencyImpactMapping = null;
					do
					{
						urgencyImpactMapping = new UrgencyImpactMapping(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						urgencyImpactMappingCollection.Add(this.LoadFromReader(urgencyImpactMapping, reader));
					}
					while (reader.Read());

					urgencyImpactMappingCollection.IsLoading = false;
				}

				// When there are no rows, an empty collection is returned, never null.
				return urgencyImpactMappingCollection;
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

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
		/// Without a query, all rows are counted with a 30-second timeout.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			// Without a query, the command timeout defaults to 30 seconds.
			return this.GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// Counts by the table's ID column. The joins and WHERE clause from the query are
			// applied, but paging and sorting are not.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlex)
			{
				if (reTryOnSqlException && sqlex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlex)), LogEntryLevel.Warning);

					// The count registers no parameters of its own, so nothing is cleared before
					// this retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		/// <summary>
		/// Gets an <see cref="IDataReader"/> containing the result of querying the database for the supplied arguments.
		/// </summary>
		/// <param name="loadSpan">Provides information as to which properties to load.</param>
		/// <param name="entityQuery">Provides the ability to customize query clauses such as where and sort.</param>
		/// <returns>An <see cref="IDataReader"/> containing the result.</returns>
		protected IDataReader GetReader(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a fixed 30-second timeout. The query's own SqlTimeout is not consulted on this
			// path.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an <see cref="IDataReader"/> containing the result of querying the database for the supplied arguments.
		/// </summary>
		/// <param name="loadSpan">Provides information as to which properties to load.</param>
		/// <param name="entityQuery">Provides the ability to customize query clauses such as where and sort.</param>
		/// <param name="commandTimeout">The duration in seconds to allow the command to run.</param>
		/// <returns>An <see cref="IDataReader"/> containing the result.</returns>
		protected IDataReader GetReader(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// GetReader neither adds nor clears parameters. Whatever the caller has registered
			// must still be present when the statement runs.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads the values of the current record of <paramref name="reader"/> into the given <paramref name="urgencyImpactMapping"/>.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping to fill.</param>
		/// <param name="reader">The <see cref="IDataReader"/> positioned on the record to read.</param>
		/// <returns>The filled <paramref name="urgencyImpactMapping"/>.</returns>
		protected UrgencyImpactMapping LoadFromReader(UrgencyImpactMapping urgencyImpactMapping, IDataReader reader)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping");

			// When LoadProperties is false, only the identifier passed to the constructor is set,
			// and the entity is returned untouched.
			if (urgencyImpactMapping.LoadSpan.LoadProperties)
			{
				urgencyImpactMapping.SetLoadingStatus(true);

				// These conditions must stay the same as those in GetColumnsToSelect, so that only
				// columns present in the select list are read. A property that is dirty in memory
				// is not overwritten with the stored value.
				if (urgencyImpactMapping.LoadSpan.PendingDeletion.Load && urgencyImpactMapping.LoadSpan.PendingDeletion.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					urgencyImpactMapping.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				if (urgencyImpactMapping.LoadSpan.Priority.Load && urgencyImpactMapping.LoadSpan.Priority.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL priority becomes -1 cast to IncidentPriority.
					urgencyImpactMapping.Priority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Priority, -1);
				}

				int urgencyIdentifier = 0;

				if (urgencyImpactMapping.LoadSpan.Urgency.Load && urgencyImpactMapping.LoadSpan.Urgency.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					urgencyIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UrgencyIdentifier, 0);

					// A positive identifier keeps the existing Urgency object when it already has
					// the same identifier. Otherwise a new one is created for that identifier.
					if (urgencyIdentifier > 0)
					{
						if (urgencyIdentifier != urgencyImpactMapping.Urgency.Identifier)
						{
							urgencyImpactMapping.Urgency = new Urgency(urgencyIdentifier);
						}
					}
					else
					{
						// A NULL or zero identifier leaves the mapping with a new, empty Urgency.
						urgencyImpactMapping.Urgency = new Urgency();
					}
				}
				int impactIdentifier = 0;

				if (urgencyImpactMapping.LoadSpan.Impact.Load && urgencyImpactMapping.LoadSpan.Impact.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					impactIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImpactIdentifier, 0);

					// A positive identifier keeps the existing Impact object when it already has
					// the same identifier. Otherwise a new one is created for that identifier.
					if (impactIdentifier > 0)
					{
						if (impactIdentifier != urgencyImpactMapping.Impact.Identifier)
						{
							urgencyImpactMapping.Impact = new Impact(impactIdentifier);
						}
					}
					else
					{
						// A NULL or zero identifier leaves the mapping with a new, empty Impact.
						urgencyImpactMapping.Impact = new Impact();
					}
				}

				urgencyImpactMapping.SetLoadingStatus(false);
			}

			return urgencyImpactMapping;
		}

		/// <summary>
		/// Gets a ready-to-use SQL select statement for the requested <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">Provides information as to which properties to load.</param>
		/// <param name="entityQuery">Provides the ability to customize query clauses such as where and sort.</param>
		/// <returns>Gets a ready-to-use SQL select statement for the requested <paramref name="loadSpan"/> and <paramref name="entityQuery"/>.</returns>
		protected string GetSelectStatement(UrgencyImpactMappingLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = this.GetColumnsToSelect(loadSpan);

			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// Without a sort expression, rows are numbered by identifier, so paging still has
				// a fixed order.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// While paging, the ordering lives inside ROW_NUMBER. SQL Server rejects an ORDER BY
			// inside the derived table that wraps this query, so ORDER BY is only added when
			// paging is off.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging == true)
			{
				// The outer select repeats the column list. The derived table is aliased with the
				// table name so that the "Table.Column" references still resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and ROW_NUMBER starts at 1. For example,
				// StartRowIndex 20 and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select for the given <paramref name="loadSpan"/>. This method also honors the PendingState of the individual properties.
		/// </summary>
		/// <param name="loadSpan">The <see cref="Fenvolia.cSupport.Entities.LoadSpans.MemberLoadSpan"/> of the <see cref="Entities.UrgencyImpactMapping"/> requested.</param>
		/// <returns>A string containing the SQL columns to select.</returns>
		protected string GetColumnsToSelect(UrgencyImpactMappingLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// The identifier is always selected first, because every loader reads it from the row
			// to construct the entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.Name);

			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletionColumn.Name);
			}
			if (loadSpan.Priority.Load && loadSpan.Priority.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PriorityColumn.Name);
			}
			if (loadSpan.Urgency.Load && loadSpan.Urgency.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UrgencyIdentifierColumn.Name);
			}
			if (loadSpan.Impact.Load && loadSpan.Impact.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImpactIdentifierColumn.Name);
			}

			return columnsToSelect.ToString();
		}

		/// <summary>
		/// Returns a <see cref="UrgencyImpactMapping"/> duplicate of <paramref name="urgencyImpactMapping"/> if one exists in the data source.
		/// </summary>
		/// <param name="urgencyImpactMapping">The urgencyImpactMapping.</param>
		/// <param name="loadSpan">The <see cref="UrgencyImpactMappingLoadSpan"/> used to indicate which properties to load.</param>
		/// <returns>A duplicate <see cref="UrgencyImpactMapping"/>.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="This was auto-generated")]
		internal virtual Fenvolia.cSupport.Entities.UrgencyImpactMapping GetDuplicateEntity(UrgencyImpactMapping urgencyImpactMapping, UrgencyImpactMappingLoadSpan loadSpan)
		{
			ValidateEntity(urgencyImpactMapping, "urgencyImpactMapping", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(DataDefinitionsBase.IdentifierColumn.Name);
			// Excludes the record being checked, so a stored mapping is never reported as its own
			// duplicate.
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, urgencyImpactMapping.Identifier);
				// A duplicate is any other row with the same urgency and impact identifiers.
				// Priority and pending deletion are not compared.
				DataAccessService.AddParameter("@Urgency", DataDefinitionsBase.UrgencyIdentifierColumn, urgencyImpactMapping.Urgency.Identifier);
				whereClause.Append(" AND ");
					whereClause.AppendFormat("[{0}]", DataDefinitionsBase.UrgencyIdentifierColumn.Name);
					whereClause.Append(" = @Urgency");
				DataAccessService.AddParameter("@Impact", DataDefinitionsBase.ImpactIdentifierColumn, urgencyImpactMapping.Impact.Identifier);
				whereClause.Append(" AND ");
					whereClause.AppendFormat("[{0}]", DataDefinitionsBase.ImpactIdentifierColumn.Name);
					whereClause.Append(" = @Impact");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				// Unlike the loaders above, this path has no deadlock retry, so any SqlException
				// propagates to the caller.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					UrgencyImpactMapping foundEntity = new UrgencyImpactMapping(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(foundEntity, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared whether a duplicate was found or not, so later commands
				// on the shared service start empty.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// This type supports the cSupport framework and is not intended to be used directly from your code.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants
			/// <summary>
			/// The table name that this entity type references
			/// </summary>
			public const string Table = "URGENCY_IMPACT_MAPPING";
			/// <summary>
			/// These names must match the names in the ColumnInfo fields below. Queries mix the
			/// constants with ColumnInfo.Name.
			/// </summary>
			public const string Identifier = "ID";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string Priority = "PRIORITY";
			public const string UrgencyIdentifier = "ID_URGENCY";
			public const string ImpactIdentifier = "ID_IMPACT";
			#endregion

			#region Columns
			/// <summary>
			/// <see cref="ColumnInfo"/> for the <see cref="Entities.UrgencyImpactMapping.Identifier"/> property. 
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Integer );
			/// <summary>
			/// <see cref="ColumnInfo"/> for the <see cref="Entities.UrgencyImpactMapping.PendingDeletion"/> property. 
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1 );
			/// <summary>
			/// <see cref="ColumnInfo"/> for the <see cref="Entities.UrgencyImpactMapping.Priority"/> property. 
			/// </summary>
			public static readonly ColumnInfo PriorityColumn = new ColumnInfo("PRIORITY", ParameterType.Integer );
			/// <summary>
			/// <see cref="ColumnInfo"/> for the <see cref="Entities.UrgencyImpactMapping.UrgencyIdentifier"/> property. 
			/// </summary>
			public static readonly ColumnInfo UrgencyIdentifierColumn = new ColumnInfo("ID_URGENCY", ParameterType.Integer );
			/// <summary>
			/// <see cref="ColumnInfo"/> for the <see cref="Entities.UrgencyImpactMapping.ImpactIdentifier"/> property. 
			/// </summary>
			public static readonly ColumnInfo ImpactIdentifierColumn = new ColumnInfo("ID_IMPACT", ParameterType.Integer );
			#endregion

			#region Methods used for building query
			/// <summary>
			/// Resolves a property name to a table alias and column name for use when building queries.
			/// </summary>
			/// <param name="valueContainingPropertyName">The property name to resolve.</param>
			/// <param name="tableAlias">The table alias to use for the property in cases where the default alias is not to be used.</param>
			/// <returns>A partial SQL where condition such as "[Last Modified] NOT IN (@1, @2, @3)".</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the column belongs to this table.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableAliasDot = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Urgency.", string.Empty);
					// The alias built here has the form "{UrgencyTable}__ID_URGENCY". It must
					// match the alias that AddJoinsForPropertyName gives the join, or the resolved
					// column refers to a table that is not in the query.
					return UrgencyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", UrgencyProviderBase.DataDefinitionsBase.Table, UrgencyIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Impact.", string.Empty);
					return ImpactProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ImpactProviderBase.DataDefinitionsBase.Table, ImpactIdentifier));
				}
				// Matches the bare name or the name followed by a space, so a sort such as
				// "Identifier DESC" becomes "URGENCY_IMPACT_MAPPING.ID DESC".
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier);
				}
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", tableAliasDot + PendingDeletion);
				}
				if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
				{
					return valueContainingPropertyName.Replace("Priority", tableAliasDot + Priority);
				}

				// Any property that none of the checks above resolves ends here, including a plain
				// "Urgency" or "Impact" without a dotted path.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds join entries for the given <paramref name="valueContainingPropertyName"/> to the given
			/// <paramref name="joins"/>.
			/// </summary>
			/// <param name="valueContainingPropertyName">The property name to resolve.</param>
			/// <param name="joins">The list of <see cref="String"/> containing all the SQL join statements.</param>
			/// <param name="innerJoin">Indicates whether joins should be inner joins.</param>
			/// <param name="tableAlias">The table alias to use for the property in cases where the default alias is not to be used.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// An empty alias means the join starts from this table.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					string joinTableAlias = string.Format("{0}__{1}", UrgencyProviderBase.DataDefinitionsBase.Table, UrgencyIdentifier);
					// A join is added once per alias, so several "Urgency." properties in one
					// query share one join. The check is a substring match against the joins
					// already listed.
					if (joins.TrueForAll(value => { return !value.Contains(joinTableAlias); }))
					{
						// For example: " LEFT OUTER JOIN {UrgencyTable} AS
						// {UrgencyTable}__ID_URGENCY ON URGENCY_IMPACT_MAPPING.ID_URGENCY =
						// {alias}.{UrgencyId}".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", UrgencyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, UrgencyIdentifier, UrgencyProviderBase.DataDefinitionsBase.Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ImpactProviderBase.DataDefinitionsBase.Table, ImpactIdentifier);
					if (joins.TrueForAll(value => { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ImpactProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ImpactIdentifier, ImpactProviderBase.DataDefinitionsBase.Identifier));
					}
				}
			}
			#endregion
		}
	}
}
