//===============================================================================
// Fenvolia.cSupport.Providers.Generated.SkillProviderBase
// - Do not apply source control to source code that inherits from this class. -
//===============================================================================

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides functionality for the <see cref="Skill"/> entity type.
	/// </summary>
	internal abstract class SkillProviderBase : ProviderBase
	{
		#region Methods : Public

		#region Get

		/// <summary>
		/// Gets a single <see cref="Skill"/> entity.
		/// </summary>
		/// <param name="identifier">The identifier of the entity.</param>
		/// <param name="loadSpan">An object that specifies the loading behavior of the entity.</param>
		/// <returns>A <see cref="Skill"/> entity.</returns>
		internal virtual Skill Get(int identifier, SkillLoadSpan loadSpan)
		{
			//validate parameters
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//instantiate entity and send it to Load
			Skill skill = new Skill(identifier, loadSpan);
			return this.Load(skill);
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the supplied <see cref="SkillBase"/> with the properties not yet loaded
		/// according to the supplied load span.
		/// </summary>
		/// <param name="skill">The entity to fill.</param>
		/// <remarks>
		/// Only the properties that are not already loaded will be loaded. If the load span
		/// requires a property on the entity to load and it's already loaded, then that property
		/// will not be reloaded via the load span. If that behavior is required, dispose of the entity
		/// and fetch a new one using this entity's one-off Get method; or simply create a new instance
		/// of loadspan and use a one-off Get method of the GenericEntityAssembler.
		/// </remarks>
		internal virtual void Fill(SkillBase skill)
		{
			this.Load(skill);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Adds a new instance of the <see cref="Skill"/> entity
		/// to the <see cref="DataAccessService"/>.
		/// </summary>
		/// <param name="skill">The entity to insert.</param>
		internal virtual void Insert(Skill skill)
		{
			this.Insert(skill, true);
		}

		private void Insert(Skill skill, bool reTryOnSqlException)
		{
			//validate parameters
			this.ValidateEntity(skill, "skill", false);
			// The load span decides which columns are written. Properties not marked Dirty are
			// left out of the INSERT.
			this.ValidateLoadSpan(skill.LoadSpan, "skill.LoadSpan");

			#region try..catch for SqlExceptions to circumvent Deadlock with retry on fail (Set false to prevent deadlocks)

			//holds newly assigned identifier for supplied entity
			int identifier = 0;

			// Parameters are added to the shared DataAccessService, so the finally block must
			// clear them even on failure. Otherwise they would carry over into the next command.
			try
			{
				// The new key is read back through an output parameter set by SCOPE_IDENTITY(),
				// which returns the identity from this statement's scope only.
				StringBuilder sql = new StringBuilder("INSERT INTO REP_SKILLS");

				//is load span populated?
				if (skill.LoadSpan.IsDirty)
				{
					//append base column and value delimiters
					sql.Append(" (");
					// Columns and values are built side by side. Each list must receive the same
					// entries in the same order.
					StringBuilder values = new StringBuilder(" VALUES (");

					//only update entity properties
					if (skill.LoadSpan.Level.State == LoadSpanState.Dirty)
					{
						//add parameter and update sql code
						DataAccessService.AddParameter("@Level", DataDefinitionsBase.LevelColumn, (object)skill.Level);
						sql.Append(String.Format("[{0}],", DataDefinitionsBase.Level));
						values.Append("@Level,");
					}

					//only update entity properties
					if (skill.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
					{
						//supplied entity reference exist?
						if ((skill.SupportRepresentative == null) || skill.SupportRepresentative.IsNew)
						{
							//add null parameter and update sql code
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
						}
						else
						{
							//add identifier parameter and update sql code
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, skill.SupportRepresentative.Identifier);
						}

						// The column is listed even when its value is DBNull. A cleared or unsaved
						// reference is then stored as NULL rather than left to a column default.
						sql.Append(String.Format("[{0}],", DataDefinitionsBase.SupportRepresentativeIdentifier));
						values.Append("@SupportRepresentativeIdentifier,");
					}

					//only update entity properties
					if (skill.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						//supplied entity reference exist?
						if ((skill.Category == null) || skill.Category.IsNew)
						{
							//add null parameter and update sql code
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
						}
						else
						{
							//add identifier parameter and update sql code
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, skill.Category.Identifier);
						}

						// A null category, or one not yet saved, has no usable identifier, so NULL
						// is written instead.
						sql.Append(String.Format("[{0}],", DataDefinitionsBase.CategoryIdentifier));
						values.Append("@CategoryIdentifier,");
					}

					//remove the trailing delimiter
					sql.Remove(sql.Length - 1, 1);
					// Each column and value is appended with a trailing comma, and the last one is
					// cut here. For example, "[SKILL_LEVEL],[ID_CATEGORY]," becomes
					// "[SKILL_LEVEL],[ID_CATEGORY]".
					values.Remove(values.Length - 1, 1);

					//close base column list and open values list
					values.Append(")");
					// The result reads like "INSERT INTO REP_SKILLS ([SKILL_LEVEL]) VALUES
					// (@Level)", followed by the SCOPE_IDENTITY assignment appended below.
					sql.Append(")");

					//join small and large strings together
					sql.Append(values.ToString());
				}
				else
				{
					//insert a new record with default values (ID column is an Identity column)
					sql.Append(" DEFAULT VALUES");
				}

				//add a parameter that will contain the newly assigned identifier (primary key)
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				//set the new identifier to the out parameter
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				//execute the insert
				DataAccessService.Execute(CommandType.Text, sql.ToString());

				//look up the newly entered identifier
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				//SQL Deadlock or connection failed and re-try is just 1 chance
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					// 1205 is the SQL Server deadlock-victim error. The statement is rebuilt and
					// run once more with retry switched off, so a second deadlock is rethrown
					// instead of retried again.
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//clear the parameters from execute call that just thew exception because we re-prepare the parameters
					DataAccessService.ClearParameters();

					//recall this method and pass false so that is doesn't loop forever and ever
					this.Insert(skill, false);

					//the re-try has already applied the new identifier
					return;
				}
				else
				{
					// Any other SQL error, or a deadlock on the retry, propagates unchanged.
					throw;
				}
			}
			finally
			{
				//clear execute parameters
				DataAccessService.ClearParameters();
			}
			#endregion

			//apply the newly assigned identifier to the supplied entity
			skill.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates an existing instance of the <see cref="Skill"/> entity
		/// in the <see cref="DataAccessService"/>.
		/// </summary>
		/// <param name="skill">The entity to update.</param>
		internal virtual void Update(Skill skill)
		{
			this.Update(skill, true);
		}

		private void Update(Skill skill, bool reTryOnSqlException)
		{
			//validate parameters
			this.ValidateEntity(skill, "skill");
			this.ValidateLoadSpan(skill.LoadSpan, "skill.LoadSpan");

			//is based data dirty?
			if (!((SkillLoadSpanBase)skill.LoadSpan).IsBaseDirty)
			{
				//no, so no need to connect to the database
				return;
			}

			// Only properties in the Dirty state are written. A method that returns early when
			// nothing is dirty never opens a connection.
			StringBuilder sql = new StringBuilder("UPDATE REP_SKILLS SET ");

			try
			{
				#region only update dirty properties

				//only update entity property
				if (skill.LoadSpan.Level.State == LoadSpanState.Dirty)
				{
					//add parameter and update sql code
					DataAccessService.AddParameter("@Level", DataDefinitionsBase.LevelColumn, (object)skill.Level);
					// Each SET item ends with a comma, and the last one is removed below. For
					// example: "UPDATE REP_SKILLS SET [SKILL_LEVEL] = @Level WHERE ID =
					// @identifier".
					sql.Append(String.Format("[{0}]{1}", DataDefinitionsBase.Level, " = @Level,"));
				}


				//only update entity property
				if (skill.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
				{
					//supplied entity is new?
					if ((skill.SupportRepresentative == null) || skill.SupportRepresentative.IsNew)
					{
						//add null parameter and update sql code
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
					}
					else
					{
						//add identifier parameter and update sql code
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, skill.SupportRepresentative.Identifier);
					}

					// A null or unsaved representative clears the foreign key to NULL.
					sql.Append(String.Format("[{0}]{1}", DataDefinitionsBase.SupportRepresentativeIdentifier, " = @SupportRepresentativeIdentifier,"));
				}

				//only update entity property
				if (skill.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					//supplied entity is new?
					if ((skill.Category == null) || skill.Category.IsNew)
					{
						//add null parameter and update sql code
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
					}
					else
					{
						//add identifier parameter and update sql code
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, skill.Category.Identifier);
					}

					// A null or unsaved category clears the foreign key to NULL.
					sql.Append(String.Format("[{0}]{1}", DataDefinitionsBase.CategoryIdentifier, " = @CategoryIdentifier,"));
				}

				#endregion

				//remove the trailing delimiter
				sql.Remove(sql.Length - 1, 1);

				// The WHERE clause is appended only after the trailing comma has been removed from
				// the SET list.
				sql.Append(" WHERE ID = @identifier");
				// The row is matched by the entity's identifier. An update on an identifier with
				// no row is not reported here.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, skill.Identifier);

				//exceute the update
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException ex)
			{
				//SQL Deadlock or connection failed and re-try is just 1 chance
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					// On a deadlock the parameters are cleared and the whole statement is rebuilt
					// once, with retry switched off.
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//clear the parameters from execute call that just thew exception because we re-prepare the parameters
					DataAccessService.ClearParameters();

					//recall this method and pass false so that is doesn't loop forever and ever
					this.Update(skill, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//clear execute parameters
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load

		/// <summary>
		/// Loads the specified <see cref="SkillBase"/> by
		/// querying the <see cref="DataAccessService"/>
		/// for the supplied entity's <see cref="SkillBase.Identifier"/> value.
		/// </summary>
		/// <param name="skill">The entity to load fresh values into.</param>
		/// <returns>An reference to the loaded entity.</returns>
		/// <exception cref="EntryNotFoundException">The supplied entity was not found by the <see cref="DataAccessService"/>.</exception>
		protected Skill Load(SkillBase skill)
		{
			//validate parameters
			this.ValidateEntity(skill, "skill");

			//instantiate query
			EntityQuery query = new EntityQuery();
			// The condition is qualified with the table name so that it stays unambiguous when the
			// query adds joins.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// The parameter must be present when GetReader executes the command. It stays in place
			// through a deadlock retry and is cleared only after the load finishes.
			try
			{
				//add parameters
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, skill.Identifier);

				//load using parameters and query
				return this.Load(skill, query);
			}
			finally
			{
				//clear parameters
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied <see cref="SkillBase"/> by
		/// executing the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="skill">The entity to load fresh values into.</param>
		/// <param name="entityQuery">A query to control the reading of fresh values into the supplied entity.</param>
		/// <returns>An reference to the loaded entity.</returns>
		/// <exception cref="EntryNotFoundException">The supplied entity was not found by the <see cref="DataAccessService"/>.</exception>
		protected Skill Load(SkillBase skill, EntityQuery entityQuery)
		{
			return this.Load(skill, entityQuery, true);
		}

		private Skill Load(SkillBase skill, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			//validate parameters
			this.ValidateEntity(skill, "skill");

			#region try..catch for SqlExceptions to circumvent Deadlock with retry on fail  (Set false to prevent deadlocks)

			//initialize the reader prior to the try..catch so that we can close it in one place (finally)
			IDataReader reader = null;
			try
			{
				//fetch a reader
				reader = this.GetReader(skill.LoadSpan, entityQuery);

				//did we get a row
				if ((reader != null) && reader.Read())
				{
					//load the output
					return this.LoadFromReader((Skill)skill, reader);

				}

				//the supplied identifier doesn't exist, so that means we aren't found
				EntryNotFoundException nex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				// The missing identifier is attached to the exception for diagnostics. This is not
				// a SqlException, so it is never retried.
				nex.AdditionalInformation.Add("Identifier", skill.Identifier.ToString());
				throw nex;
			}
			catch (SqlException ex)
			{
				//select failed due to deadlock or connection error, so log, close reader, and re-try
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//ensure the reader is closed
					if (reader != null)
					{
						// The failed reader is closed before the retry opens a new one. The
						// finally block still runs after the retry returns.
						reader.Close();
					}

					//recall this method and 
					return this.Load(skill, entityQuery, false);
				}

				//rethrow
				throw;
			}
			finally
			{
				//need to ensure the reader is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
			#endregion
		}

		/// <summary>
		/// Loads the specifed <see cref="Skill"/> by
		/// querying the <see cref="DataAccessService"/>
		/// for the supplied entity's <see cref="SkillBase.Identifier"/> value.
		/// </summary>
		/// <param name="loadSpan">The object that specifies the loading behavior of the entity.</param>
		/// <param name="entityQuery">A query to control the reading of fresh values into the supplied entity.</param>
		/// <returns>A reference to the entity when found; otherwise a null value.</returns>
		protected Skill Load(SkillLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Unlike the entity overload, this reports "not found" by returning null rather than
			// throwing.
			return this.Load(loadSpan, entityQuery, true);
		}

		private Skill Load(SkillLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			//validate parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			#region try..catch for SqlExceptions to circumvent Deadlock with retry on fail  (Set false to prevent deadlocks)

			//initialize the reader prior to the try..catch so that we can close it in one place (finally)
			IDataReader reader = null;
			try
			{
				//fetch a reader
				reader = this.GetReader(loadSpan, entityQuery);

				//did we get a row
				if ((reader != null) && reader.Read())
				{
					//extract the identifier (and the load span so we know what to load from the reader)
					return this.LoadFromReader(new Skill(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				//not found; indicated with a null reference
				return null;
			}
			catch (SqlException ex)
			{
				//select failed due to deadlock or connection error, so log, close reader, and re-try
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//ensure the reader is closed
					if (reader != null)
					{
						// The first reader is closed before the single retry reads again.
						reader.Close();
					}

					//recall this method and 
					return this.Load(loadSpan, entityQuery, false);
				}

				//rethrow
				throw;
			}
			finally
			{
				//need to ensure the reader is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
			#endregion
		}

		#endregion

		#region LoadCollection

		/// <summary>
		/// Loads a collection of <see cref="Skill"/>
		/// queried via the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <returns>A <see cref="SkillCollection"/> instance.</returns>
		protected virtual SkillCollection LoadCollection(SkillLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query the command timeout falls back to 30 seconds. Otherwise the query's
			// SqlTimeout is used.
			return entityQuery == null ? LoadCollection(loadSpan, entityQuery, 30) : LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
		}

		/// <summary>
		/// Loads a collection of <see cref="Skill"/>
		/// queried via the supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <returns>A <see cref="SkillCollection"/> instance.</returns>
		protected virtual SkillCollection LoadCollection(SkillLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private SkillCollection LoadCollection(SkillLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			//validate parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			#region try..catch for SqlExceptions to circumvent Deadlock with retry on fail (Set false to prevent deadlocks)

			//initialize the reader prior to the try..catch so that we can close it in one place (finally)
			IDataReader reader = null;
			// The collection is created before the try block, so a query with no rows returns an
			// empty collection, never null.
			SkillCollection collection = new SkillCollection();
			try
			{
				//fetch a reader
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				//did we get a row
				if ((reader != null) && reader.Read())
				{
					// IsLoading is true only while rows are being added and is reset after the
					// last one.
					collection.IsLoading = true;

					Skill skill = null;
					// A do-while is used because the first Read() has already positioned the
					// reader on the first row.
					do
					{
						//create a new entity and pass the request identifier to the constructor
						skill = new Skill(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						//load the output
						collection.Add(this.LoadFromReader(skill, reader));
					}
					while (reader.Read()); // readout all results

					//turn off the flag indicating that the collection is loading
					collection.IsLoading = false;
				}

				// With no rows, this is the empty collection created above.
				return collection;
			}
			catch (SqlException ex)
			{
				//select failed due to deadlock or connection error, so log, close reader, and re-try
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//ensure the reader is closed
					if (reader != null)
					{
						reader.Close();
					}

					//recall this method and 
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}

				//rethrow
				throw;
			}
			finally
			{
				//need to ensure the reader is closed
				if (reader != null)
				{
					reader.Close();
				}
			}
			#endregion
		}

		#endregion

		#region GetCollectionCount

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// A null query counts all rows with the 30-second default timeout.
			return entityQuery == null ? GetCollectionCount(entityQuery, 30) : GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			//prepare select statement
			StringBuilder sql = new StringBuilder();
			// For example, with no query this produces "SELECT COUNT(REP_SKILLS.ID) FROM
			// REP_SKILLS". Paging and sorting are ignored for counts.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			//handle supplied entity query
			if (entityQuery != null)
			{
				// Joins must come before the WHERE clause, because the clause may refer to the
				// joined aliases.
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar unboxes directly. Parameters
				// supplied by the caller are not cleared here.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				//select failed due to deadlock or connection error, so log and re-try
				if (reTryOnSqlException && ((ex.Number == 1205)))
				{
					// A count holds no reader, so a retry needs no cleanup.
					LoggingManager.Publish(
						(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(ex))), LogEntryLevel.Warning);

					//recall this method and 
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}

				//rethrow
				throw;
			}
		}

		#endregion

		#region GetReader

		/// <summary>
		/// Gets a data reader based on the supplied load span and query.
		/// The reader is already opened and contains one or more rows of data.
		/// </summary>
		/// <param name="loadSpan">An object that specifies which entity properties to load.</param>
		/// <param name="entityQuery">An object that controls how data is queried.</param>
		/// <returns>A populated <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(SkillLoadSpan loadSpan, EntityQuery entityQuery)
		{
			//execute
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a data reader based on the supplied load span and query.
		/// The reader is already opened and contains one or more rows of data.
		/// </summary>
		/// <param name="loadSpan">An object that specifies which entity properties to load.</param>
		/// <param name="entityQuery">An object that controls how data is queried.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute.</param>
		/// <returns>A populated <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(SkillLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			//validate parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			//prepare output
			IDataReader reader = null;

			//build output
			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			//execute
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			//output
			return reader;
		}

		#endregion

		#region LoadFromReader

		/// <summary>
		/// Loads the supplied entity with values drawn from the supplied reader.
		/// </summary>
		/// <param name="skill">The entity to load fresh values into.</param>
		/// <param name="reader">The reader from which to draw values.</param>
		/// <returns>A reference to the entity instance passed to the method (agnostic).</returns>
		protected Skill LoadFromReader(Skill skill, IDataReader reader)
		{
			//validate entity (must have identifier, and if here, must have be supporting IsBaseDirty)
			this.ValidateEntity(skill, "skill");
			// When the load span does not ask for properties, the entity is returned with only its
			// identifier set.
			if (skill.LoadSpan.LoadProperties)
			{
				// Loading status is switched on only around the property assignments below and
				// switched off again after them.
				skill.SetLoadingStatus(true);

				//LoadFromReader non-foreign key columns
				if (skill.LoadSpan.Level.Load && (skill.LoadSpan.Level.State != LoadSpanState.Dirty))
				{
					// Properties in the Dirty state are never overwritten from the reader, so
					// unsaved changes survive a Fill. GetColumnsToSelect uses the same Load and
					// not-Dirty test, so every column read here has been selected. The two
					// conditions must stay in step, or the read fails on a missing column.
					skill.Level = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Level, 0);
				}

				// One variable is reused for both foreign keys. Each branch assigns it before
				// reading it.
				int foriegnKeyIdentifier = 0;
				//process foreign key properties
				if (skill.LoadSpan.SupportRepresentative.Load && (skill.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty))
				{
					foriegnKeyIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SupportRepresentativeIdentifier, 0);
					// A database NULL comes back as the default 0, so zero or less means "no
					// representative". The property then gets a new, unsaved instance instead of a
					// null reference.
					if (foriegnKeyIdentifier > 0)
					{
						//did we get a different reference?
						if (foriegnKeyIdentifier != skill.SupportRepresentative.Identifier)
						{
							// An existing reference is kept when it already points at the same
							// identifier. A new instance replaces it only when the key has
							// changed.
							skill.SupportRepresentative = new SupportRepresentative(foriegnKeyIdentifier);
						}
					}
					else
					{
						skill.SupportRepresentative = new SupportRepresentative();
					}
				}

				//process foreign key properties
				if (skill.LoadSpan.Category.Load && (skill.LoadSpan.Category.State != LoadSpanState.Dirty))
				{
					foriegnKeyIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);
					if (foriegnKeyIdentifier > 0)
					{
						//did we get a different reference?
						if (foriegnKeyIdentifier != skill.Category.Identifier)
						{
							// Same rule as for the representative: the existing reference is kept
							// when the identifier matches and replaced only when the key differs.
							skill.Category = new Category(foriegnKeyIdentifier);
						}
					}
					else
					{
						// A NULL or zero category key becomes a new, unsaved Category rather than
						// null.
						skill.Category = new Category();
					}
				}

				skill.SetLoadingStatus(false);
			}

			return skill;
		}

		#endregion

		#endregion

		#region Methods : Public : SQL

		/// <summary>
		/// Builds a custom SQL statement for a SELECT on the <see cref="REP_SKILLS"/> table.
		/// </summary>
		/// <param name="loadSpan">An object that specifies which entity properties to load.</param>
		/// <param name="entityQuery">An object that controls how data is queried.</param>
		/// <returns>A custom SQL statement string.</returns>
		/// <remarks>Caller should check the length and content of the returned string; this method doesn't perform validation.</remarks>
		protected string GetSelectStatement(SkillLoadSpan loadSpan, EntityQuery entityQuery)
		{
			//validate parameters
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The statement is built in this order: SELECT list, optional ROW_NUMBER, FROM, joins,
			// WHERE, then either ORDER BY or the paging wrapper.
			StringBuilder sql = new StringBuilder("SELECT ");

			//get fields
			string fields = this.GetColumnsToSelect(loadSpan);

			//add basic fields
			sql.Append(fields);

			//did caller want to paginate?
			if ((entityQuery != null) && (entityQuery.EnablePaging))
			{
				// ROW_NUMBER() numbers the rows from 1 in the sort order. The outer wrapper added
				// below filters on this RowNum column, so this must come before the FROM clause.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				//did caller supply sort?
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					//default to identifier
					sql.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// An explicit sort expression is resolved to column names. Without one, rows
					// are numbered by identifier so that paging is deterministic.
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				//close ROW NUMBER()
				sql.Append(") as RowNum");
			}

			//add FROM
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			//build additional clauses from query (if supplied) [note: order of statements is important]
			if (entityQuery != null)
			{
				//add basic joins
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));

				//add basic where statements
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//append sort statement
			if ((entityQuery != null) && !String.IsNullOrEmpty(entityQuery.SortExpression) && (!entityQuery.EnablePaging))
			{
				// ORDER BY is only appended without paging. With paging the order goes into
				// ROW_NUMBER() instead, because SQL Server does not accept a plain ORDER BY inside
				// the derived table that the paging wrapper builds.
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//was paging enabled?
			if ((entityQuery != null) && entityQuery.EnablePaging)
			{
				//wrap around for paging
				sql.Insert(0, String.Format("SELECT {0} FROM (", fields));
				// Paging wraps the inner query and keeps rows whose RowNum falls within a 1-based
				// inclusive range, while StartRowIndex is zero-based. For example, StartRowIndex
				// 20 and MaximumRows 10 give "BETWEEN 21 AND 30". The derived table takes the base
				// table name as its alias so that the qualified column names in the outer SELECT,
				// such as REP_SKILLS.ID, still resolve.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					/* new alias */ DataDefinitionsBase.Table,
					/* begin     */ ((entityQuery.StartRowIndex + 1)).ToString(),
					/* end       */ ((entityQuery.StartRowIndex + (entityQuery.MaximumRows))).ToString());

			}

			//return
			return sql.ToString();
		}

		/// <summary>
		/// Builds the fields for the SELECT FROM portion of the SQL string based on the supplied load span object.
		/// </summary>
		/// <param name="loadSpan">An object that specifies which entity properties to load.</param>
		/// <returns>A portion of an SQL string.</returns>
		protected string GetColumnsToSelect(SkillLoadSpan loadSpan)
		{
			//build fields
			StringBuilder fields = new StringBuilder();
			// The identifier column is always selected first, because every loader reads it to
			// build the entity, even when no other property is requested.
			fields.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			///process: Level
			if (loadSpan.Level.Load && (loadSpan.Level.State != LoadSpanState.Dirty))
			{
				// Column names are bracketed and qualified with the table name, so joins added by
				// a query cannot make them ambiguous.
				fields.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Level);
			}

			/// we have to account for foreign key properties during the load

			///process: SupportRepresentative
			if (loadSpan.SupportRepresentative.Load && (loadSpan.SupportRepresentative.State != LoadSpanState.Dirty))
			{
				fields.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SupportRepresentativeIdentifier);
			}

			///process: Category
			if (loadSpan.Category.Load && (loadSpan.Category.State != LoadSpanState.Dirty))
			{
				fields.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
			}


			//output fields
			return fields.ToString();
		}

		#endregion

		#region Inner Types : Data Definitions

		/// <summary>
		/// Provides quick references to database table and column names
		/// for the <see cref="Skill"/> entity.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants

			/// <summary>
			/// The name of the table in the <see cref="DataAccessService"/>.
			/// </summary>
			public const string Table = "REP_SKILLS";

			/// <summary>
			/// The name of the Identifier column in the <see cref="DataAccessService"/>.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// The name of the Level column in the <see cref="DataAccessService"/>.
			/// </summary>
			public const string Level = "SKILL_LEVEL";

			/// <summary>
			/// The name of the SupportRepresentative foreign key column in the <see cref="DataAccessService"/>.
			/// </summary>
			public const string SupportRepresentativeIdentifier = "ID_REP";

			/// <summary>
			/// The name of the Category column in the <see cref="DataAccessService"/>.
			/// </summary>
			public const string CategoryIdentifier = "ID_CATEGORY";

			#endregion

			#region Fields

			/// <summary>
			/// The <see cref="DataAccessService"/> column information for the Identifier column.
			/// </summary>
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="DataAccessService"/> column information for the Level column.
			/// </summary>
			public readonly static ColumnInfo LevelColumn = new ColumnInfo(Level, ParameterType.Int32, 4);

			/// <summary>
			/// The <see cref="DataAccessService"/> column information for the SupportRepresentative foreign key column.
			/// </summary>
			public readonly static ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo(SupportRepresentativeIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="DataAccessService"/> column information for the Category column.
			/// </summary>
			public readonly static ColumnInfo CategoryIdentifierColumn = new ColumnInfo(CategoryIdentifier, ParameterType.Int32);

			#endregion

			#region Methods

			/// <summary>
			/// Resolves a property name in the supplied text to a SQL statement
			/// using the supplied table alias. Normally I wouldn't make a method
			/// static within a non-static context (called from synch methods), but
			/// this method makes use of the mapping instance available without it.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value possibly containing a property name.</param>
			/// <param name="tableAlias">The database table alias.</param>
			/// <returns>A value where the occurances of property names have been resolved to column names.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				//handle initial condition
				if (String.IsNullOrEmpty(tableAlias))
				{
					// With no alias, names resolve against the table itself. For example, "Level"
					// becomes "REP_SKILLS.SKILL_LEVEL" and "Identifier DESC" becomes
					// "REP_SKILLS.ID DESC".
					tableAlias = Table;
				}

				//create a temporary reference for readability
				string alias = tableAlias + ".";

				//-------------------------------------------------------------------------
				//REMOTE PROPERTY METHOD SCOPE
				//-------------------------------------------------------------------------

				///attempt to match: SupportRepresentative.
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					//strip the delimited property name identifier
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", String.Empty);
					// The alias must match the one AddJoinsForPropertyName gives the REPS join,
					// "REPS__ID_REP". For example, "SupportRepresentative.X" is resolved by the
					// representative definitions as X against that alias.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName,
						String.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier));
				}

				///attempt to match: Category.
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					//strip the delimited property name identifier
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", String.Empty);
					// The alias must match the CATEGORIES join alias, "CATEGORIES__ID_CATEGORY".
					// The rest of the path is resolved by the category definitions.
					return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName,
						String.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier));
				}

				//-------------------------------------------------------------------------
				//FILTER
				//-------------------------------------------------------------------------

				///attempt to match: Identifier or Identifier<space>
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					//substitute the property name identifier with the sql to store normally
					return valueContainingPropertyName.Replace("Identifier", alias + Identifier);
				}

				///attempt to match: Level or Level<space>
				if (valueContainingPropertyName.Equals("Level") || valueContainingPropertyName.StartsWith("Level "))
				{
					//substitute the property name identifier with the sql to store normally
					return valueContainingPropertyName.Replace("Level", alias + Level);
				}

				//throw an exception if we found no match (for safety)
				throw new System.NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds the JOINs required by a property name in the supplied text
			/// using the supplied table alias. Normally I wouldn't make a method
			/// static within a non-static context (called from synch methods), but
			/// this method makes use of the mapping instance available without it.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value possibly containing a property name.</param>
			/// <param name="joins">The list to add JOINs to.</param>
			/// <param name="innerJoin">True if joins should be INNER; otherwise false for LEFT OUTER.</param>
			/// <param name="tableAlias">The table alias.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				//variables to ease line lengths
				string joinTableAlias = null;

				//initial condition: default to the table name when there is no explicit table alias
				if (String.IsNullOrEmpty(tableAlias))
				{
					// With no alias, joins are made from the base table, matching the default used
					// by ResolvePropertyName.
					tableAlias = Table;
				}

				//-------------------------------------------------------------------------
				//REMOTE PROPERTY METHOD SCOPE
				//-------------------------------------------------------------------------

				///attempt to match: SupportRepresentative.
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					//calculate localized table alias to handle multiple joins to the same table
					joinTableAlias = String.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier);

					//add joins for properties of SupportRepresentative (should always be added first)
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// The join is added only if no existing join already contains this alias,
						// so repeated references to the same path produce one join. For example,
						// with the default alias this gives " LEFT OUTER JOIN REPS AS REPS__ID_REP
						// ON REP_SKILLS.ID_REP = REPS__ID_REP.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							/* (join type)    */ (innerJoin ? "INNER" : "LEFT OUTER"),
							/* table name     */ "REPS",
							/* table alias    */ joinTableAlias,
							/* current alias  */ tableAlias,
							/* id of loading  */ SupportRepresentativeIdentifier,
							/* id of loadee */ Identifier));
					}

					//strip the delimited property name identifier
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", String.Empty);
					// The remaining path is handed on with the join alias, so nested paths add
					// their own joins after this one.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				///attempt to match: Category.
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					//calculate localized table alias to handle multiple joins to the same table
					joinTableAlias = String.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier);

					//add joins for properties of Category (should always be added first)
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// The join is added once per alias. For example: " INNER JOIN CATEGORIES
						// AS CATEGORIES__ID_CATEGORY ON REP_SKILLS.ID_CATEGORY =
						// CATEGORIES__ID_CATEGORY.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							/* (join type)    */ (innerJoin ? "INNER" : "LEFT OUTER"),
							/* table name     */ "CATEGORIES",
							/* table alias    */ joinTableAlias,
							/* current alias  */ tableAlias,
							/* id of loading  */ CategoryIdentifier,
							/* id of loadee */ Identifier));
					}

					//strip the delimited property name identifier
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", String.Empty);
					// Names that match neither prefix add no join and raise no error here.
					// ResolvePropertyName is where unknown names throw.
					CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion
		}

		#endregion
	}
}
