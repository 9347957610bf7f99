namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Text;
	using Fenvolia.Data;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Entities.Collections;


	/// <summary>
	/// The base class which contains the generated functionality for the <see cref="Fenvolia.cSupport.Providers.CustomChangeTypeProvider"/> class.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Inheriting classes are intended to contain all (if any) customized logic for this particular data provider. The main reason 
	/// for putting all customized logic/functionality in an inheriting class is to minimize the amount of work necessary to
	/// fully re-generate this class if/when future changes are made to the database schema and associated data access layers.
	/// </para>
	/// <para>
	/// Also, because this base class contains the generated functionality, and this functionality should not be changed in any way,
	/// a modified instance of this class should not be checked back into codebase. If this does happen, it will be important to
	/// take note of the changes and re-apply them to the newly generated base class.
	/// </para>
	/// </remarks>
	internal abstract class CustomChangeTypeProviderBase : ProviderBase
	{
		#region DataDefinitions
		#region DataDefinitionsBase Inner Class

		/// <summary>
		/// This inner class holds the table name, the column names and the parameter metadata used
		/// when building SQL for this entity. It also maps property names used in sort and filter
		/// expressions to column names.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants

			/// <summary>The name of the database table containing the data for this entity type.</summary>
			public const string Table = "CHANGE_TYPES";
			/// <summary>This type's unique entity identifier.</summary>
			public const string Identifier = "ID";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string Label = "LABEL";
			public const string Position = "POSITION";
			public const string EudLabel = "LABEL_EUD";
			public const string Type = "TYPE";

			#endregion // Constants

			#region ColumnInfo Definitions

			/// <summary>Column information related to this type's <c>Identifier</c> property.</summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			/// <summary>Column information related to this type's <c>PendingDeletion</c> property.</summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Bit, 1);
			/// <summary>Column information related to this type's <c>Label</c> property.</summary>
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.Text, 20);
			/// <summary>Column information related to this type's <c>Position</c> property.</summary>
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(Position, ParameterType.Int32);
			/// <summary>Column information related to this type's <c>EudLabel</c> property.</summary>
			public static readonly ColumnInfo EudLabelColumn = new ColumnInfo(EudLabel, ParameterType.Text, 20);
			/// <summary>Column information related to this type's <c>Type</c> property.</summary>
			public static readonly ColumnInfo TypeColumn = new ColumnInfo(Type, ParameterType.Int32);

			#endregion // ColumnInfo Definitions

			#region ResolvePropertyName

			/// <summary>
			/// Resolves a readable property name to the required/correct column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing the property name (typically extracted from an <see cref="EntityQueryPropertyExpression" />).</param>
			/// <param name="tableAlias">The table alias that should relate to the column (should be blank or null if a table alias should not be used).</param>
			/// <returns>The appropriate column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A blank or null alias falls back to the table name, so columns are always
				// qualified.
				if( string.IsNullOrEmpty(tableAlias) )
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string tableAliasWithDot = tableAlias + ".";

				// Each name matches either exactly or when followed by a space, which allows a
				// direction suffix. For example, "Label DESC" with alias "t" becomes "t.LABEL
				// DESC".
				if( valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + DataDefinitionsBase.Identifier);
				}

				if( valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("PendingDeletion", tableAliasWithDot + DataDefinitionsBase.PendingDeletion);
				}

				// Because the check needs an exact match or a trailing space, "EudLabel DESC" is
				// not taken for Label. It is handled further down.
				if( valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("Label", tableAliasWithDot + DataDefinitionsBase.Label);
				}

				if( valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("Position", tableAliasWithDot + DataDefinitionsBase.Position);
				}

				if( valueContainingPropertyName.Equals("EudLabel") || valueContainingPropertyName.StartsWith("EudLabel ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("EudLabel", tableAliasWithDot + DataDefinitionsBase.EudLabel);
				}

				if( valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type ") )
				{
					// NOTE: Replacing the type name with the fully qualified column name (including table prefix) ... which needs to be done for SQL statements.
					return valueContainingPropertyName.Replace("Type", tableAliasWithDot + DataDefinitionsBase.Type);
				}

				// Any name not listed above is rejected, so only these six properties can be used
				// in sort or filter expressions.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			#endregion // ResolvePropertyName
		}

		#endregion // DataDefinitionsBase Inner Class
		#endregion // DataDefinitions

		#region Get Entity Methods

		/// <summary>
		/// Gets a <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="identifier">The requested <see cref="CustomChangeType"/>'s unique identifier.</param>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		internal virtual Fenvolia.cSupport.Entities.CustomChangeType Get(int identifier, CustomChangeTypeLoadSpan loadSpan)
		{
			// Inputs are validated before the entity is built, so an invalid identifier never
			// reaches the query.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			CustomChangeType customChangeType = new CustomChangeType(identifier, loadSpan);
			// Load throws EntryNotFoundException when no row has this identifier.
			return Load(customChangeType);
		}

		/// <summary>
		/// Fills the specified <see cref="CustomChangeTypeBase"/> instance with data.
		/// </summary>
		/// <param name="customChangeType">The <see cref="CustomChangeTypeBase"/> instance that needs to be filled with data.</param>
		/// <remarks>The <see cref="CustomChangeTypeBase"/> instance that is passed in must already have the identifier field(s) populated, which will be used to lookup the values for the other columns.</remarks>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.CustomChangeTypeBase customChangeType)
		{
			// The passed instance is filled in place, and the returned reference is not needed.
			Load(customChangeType);
		}

		#endregion // Get Entity Methods

		#region Save/Insert Methods

		#region Insert Methods

		/// <summary>
		/// Inserts the specified <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="customChangeType">The <see cref="CustomChangeType"/> to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.CustomChangeType customChangeType)
		{
			// The public entry point always allows one retry after a deadlock.
			Insert(customChangeType, true);
		}

		/// <summary>
		/// Inserts the specified <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="customChangeType">The <see cref="CustomChangeType"/> to insert.</param>
		private void Insert(Fenvolia.cSupport.Entities.CustomChangeType customChangeType, bool reTryOnSqlException)
		{
			ValidateEntity(customChangeType, "customChangeType", false);
			ValidateLoadSpan(customChangeType.LoadSpan, "customChangeType.LoadSpan");

			#region Insert the Entity

			int newIdentifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO CHANGE_TYPES");

				if( customChangeType.LoadSpan.IsDirty )
				{
					insertStatement.Append(" (");

					StringBuilder values = new StringBuilder(" VALUES (");

					if( customChangeType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customChangeType.PendingDeletion);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						values.Append("@PendingDeletion,");
					}

					if( customChangeType.LoadSpan.Label.State == LoadSpanState.Dirty )
					{
						if( null == customChangeType.Label )
						{
							// A null label is sent as DBNull.Value so the column is written as SQL
							// NULL.
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, customChangeType.Label);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						values.Append("@Label,");
					}

					if( customChangeType.LoadSpan.Position.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, customChangeType.Position);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						values.Append("@Position,");
					}

					if( customChangeType.LoadSpan.EudLabel.State == LoadSpanState.Dirty )
					{
						if( null == customChangeType.EudLabel )
						{
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, customChangeType.EudLabel);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EudLabel);
						values.Append("@EudLabel,");
					}

					if( customChangeType.LoadSpan.Type.State == LoadSpanState.Dirty )
					{
						// The enum is stored as its integer value, and LoadFromReader casts it
						// back to ChangeType.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)customChangeType.Type);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						values.Append("@Type,");
					}

					// This removes the trailing comma after the last column name. The VALUES list
					// below gets the same treatment.
					insertStatement.Remove(insertStatement.Length - 1, 1);

					values.Remove(values.Length - 1, 1);
					values.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(values.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				// The output parameter is a 4-byte Int32 that receives the new identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// The new identity value is read in the same batch into the output parameter.
				// SCOPE_IDENTITY returns only the identity generated in this scope, not one
				// generated by a trigger.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// Parameters are cleared before the retry because the recursive call adds the
					// same parameter names again.
					DataAccessService.ClearParameters();
					// Passing false limits the retry to one attempt. A second deadlock is rethrown
					// to the caller.
					Insert(customChangeType, false);
					// The return skips SetIdentifier here because the recursive call has already
					// set the identifier. Without it, the identifier would be overwritten with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs after both success and the retry path, so no parameters remain for the
				// next command.
				DataAccessService.ClearParameters();
			}

			#endregion // Insert the Entity

			// The identifier is only assigned after the insert succeeds. Any exception other than
			// the retried deadlock leaves the entity without a new identifier.
			customChangeType.SetIdentifier(newIdentifier);
		}

		#endregion // Insert Methods

		#region Update Methods

		/// <summary>
		/// Updates the specified <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="customChangeType">The instance to update in the database.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.CustomChangeType customChangeType)
		{
			// The public entry point always allows one retry after a deadlock.
			Update(customChangeType, true);
		}

		/// <summary>
		/// Updates the specified <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="customChangeType">The instance to update in the database.</param>
		private void Update(Fenvolia.cSupport.Entities.CustomChangeType customChangeType, bool reTryOnSqlException)
		{
			ValidateEntity(customChangeType, "customChangeType");
			ValidateLoadSpan(customChangeType.LoadSpan, "customChangeType.LoadSpan");

			#region Update the Entity

			// Check to see if anything other than the identifier column needs to be updated.
			if( !customChangeType.LoadSpan.IsBaseDirty )
			{
				// When only the identifier is dirty, no statement is sent and no parameters are
				// added.
				return;
			}

			StringBuilder updateStatement = new StringBuilder("UPDATE CHANGE_TYPES SET ");

			try
			{
				if( customChangeType.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customChangeType.PendingDeletion);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}

				if( customChangeType.LoadSpan.Label.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, customChangeType.Label);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}

				if( customChangeType.LoadSpan.Position.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, customChangeType.Position);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}

				if( customChangeType.LoadSpan.EudLabel.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, customChangeType.EudLabel);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudLabel, " = @EudLabel,");
				}

				if( customChangeType.LoadSpan.Type.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)customChangeType.Type);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}

				// This removes the trailing comma after the last SET assignment.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customChangeType.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					Update(customChangeType, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This runs after both success and the retry path, so no parameters remain for the
				// next command.
				DataAccessService.ClearParameters();
			}

			#endregion // Update the Entity
		}

		#endregion // Update Methods

		#endregion // Save/Insert Methods

		#region Load/LoadCollection/LoadFromReader Methods

		#region Load Methods

		/// <summary>
		/// Loads the <see cref="CustomChangeTypeBase"/> instance with data from the data store.
		/// </summary>
		/// <param name="customChangeType">The instance that needs additional data.</param>
		/// <returns>The <see cref="CustomChangeType"/> instance.</returns>
		protected Fenvolia.cSupport.Entities.CustomChangeType Load(Fenvolia.cSupport.Entities.Generated.CustomChangeTypeBase customChangeType)
		{
			ValidateEntity(customChangeType, "customChangeType");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier, which must be in the shared parameter list
			// before GetReader executes the query. It is added inside the try so the finally
			// always clears it.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customChangeType.Identifier);
				return Load(customChangeType, entityQuery);
			}
			finally
			{
				// Parameters are cleared even when Load throws, so they do not leak into the next
				// command on the shared DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the <see cref="CustomChangeTypeBase"/> instance with data from the data store.
		/// </summary>
		/// <param name="customChangeType">The instance that needs additional data.</param>
		/// <param name="entityQuery">The instance containing custom query settings.</param>
		/// <returns>The <see cref="CustomChangeType"/> instance.</returns>
		protected Fenvolia.cSupport.Entities.CustomChangeType Load(Fenvolia.cSupport.Entities.Generated.CustomChangeTypeBase customChangeType, EntityQuery entityQuery)
		{
			return Load(customChangeType, entityQuery, true);
		}

		/// <summary>
		/// Loads the <see cref="CustomChangeTypeBase"/> instance with data from the data store.
		/// </summary>
		/// <param name="customChangeType">The instance that needs additional data.</param>
		/// <param name="entityQuery">The instance containing custom query settings.</param>
		/// <param name="reTryOnSqlException">Specifies if the load should be retried in the event of a SQL deadlock or connectivity issue.</param>
		/// <returns>The <see cref="CustomChangeType"/> instance.</returns>
		private Fenvolia.cSupport.Entities.CustomChangeType Load(Fenvolia.cSupport.Entities.Generated.CustomChangeTypeBase customChangeType, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(customChangeType, "customChangeType");

			IDataReader reader = null;

			try
			{
				reader = GetReader(customChangeType.LoadSpan, entityQuery);

				if( null != reader && reader.Read() )
				{
					// The instance must actually be a CustomChangeType, or this cast throws. It is
					// filled in place and then returned.
					return LoadFromReader((Fenvolia.cSupport.Entities.CustomChangeType)customChangeType, reader);
				}
				else
				{
					// A missing row is an error here. The load-span overload of Load returns null
					// instead.
					EntryNotFoundException e2 = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					e2.AdditionalInformation.Add("Identifier", customChangeType.Identifier.ToString());
					throw e2;
				}
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if( null != reader )
					{
						// The reader from the failed attempt is closed before the query runs
						// again. The finally block below calls Close on it once more.
						reader.Close();
					}

					// This retry does not clear parameters, so the @identifier added by the caller
					// is still in place for the second attempt.
					return Load(customChangeType, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if( null != reader )
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads a <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="CustomChangeTypeLoadSpan"/> instance associated with the <see cref="CustomChangeType"/> being loaded.</param>
		/// <param name="entityQuery">The <see cref="Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection"/> custom query parameters.</param>
		/// <returns>The <see cref="CustomChangeType"/> instance.</returns>
		protected Fenvolia.cSupport.Entities.CustomChangeType Load(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="loadSpan">The <see cref="CustomChangeTypeLoadSpan"/> instance associated with the <see cref="CustomChangeType"/> being loaded.</param>
		/// <param name="entityQuery">The <see cref="Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection"/> custom query parameters.</param>
		/// <param name="reTryOnSqlException">Specifies if the load should be retried in the event of a SQL deadlock or connectivity issue.</param>
		/// <returns>The <see cref="CustomChangeType"/> instance.</returns>
		private Fenvolia.cSupport.Entities.CustomChangeType Load(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if( null != reader && reader.Read() )
				{
					// The identifier comes from the ID column, and a NULL value becomes 0.
					return LoadFromReader(new CustomChangeType(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// An empty result gives null, not an exception.
					return null;
				}
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if( null != reader )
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
				if( null != reader )
				{
					reader.Close();
				}
			}
		}
		#endregion // Load Methods

		#region LoadCollection Methods

		/// <summary>
		/// Loads an <see cref="CustomChangeTypeCollection"/> instance.
		/// </summary>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if( entityQuery == null )
			{
				// Without a query, the command timeout defaults to 30 seconds.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
		}

		/// <summary>
		/// Loads an <see cref="CustomChangeTypeCollection"/> instance.
		/// </summary>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="commandTimeout">The SQL command timeout override, in seconds.</param>
		protected virtual Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads an <see cref="CustomChangeTypeCollection"/> instance.
		/// </summary>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="commandTimeout">The SQL command timeout override, in seconds.</param>
		/// <param name="reTryOnSqlException">Specifies if the load should be retried in the event of a SQL deadlock or connectivity issue.</param>
		private Fenvolia.cSupport.Entities.Collections.CustomChangeTypeCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CustomChangeTypeCollection customChangeTypeCollection = new CustomChangeTypeCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if( null != reader && reader.Read() )
				{
					// IsLoading is set for the whole time rows are being added, and reset once the
					// last row is read.
					customChangeTypeCollection.IsLoading = true;
					CustomChangeType customChangeType = null;

					do
					{
						customChangeType = new CustomChangeType(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						customChangeTypeCollection.Add(LoadFromReader(customChangeType, reader));
					} while( reader.Read() );

					customChangeTypeCollection.IsLoading = false;
				}

				// When no rows match, an empty collection is returned, never null.
				return customChangeTypeCollection;
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					if( null != reader )
					{
						reader.Close();
					}

					// The retry builds its own new collection. Anything added before the deadlock
					// is discarded.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if( null != reader )
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Gets the number of <see cref="CustomChangeType"/> instances.
		/// </summary>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities pending deletion in the operation</param>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if( entityQuery == null )
			{
				// Without a query, the command timeout defaults to 30 seconds.
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
		}

		/// <summary>
		/// Gets the number of <see cref="CustomChangeType"/> instances.
		/// </summary>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities pending deletion in the operation</param>
		/// <param name="commandTimeout">The SQL command timeout override, in seconds.</param>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// Gets the number of <see cref="CustomChangeType"/> instances.
		/// </summary>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="includePendingDeletion">Whether or not to include entities pending deletion in the operation</param>
		/// <param name="commandTimeout">The SQL command timeout override, in seconds.</param>
		/// <param name="reTryOnSqlException">Specifies if the load should be retried in the event of a SQL deadlock or connectivity issue.</param>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			string originalWhereCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;

			if( ! includePendingDeletion )
			{
				if( entityQuery != null )
				{
					string pendingDeletionFilter = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(originalWhereCondition) ? pendingDeletionFilter : "(" + originalWhereCondition + ") AND" + pendingDeletionFilter;
				}
				else
				{
					// With no query object, this filter is the only WHERE clause and excludes rows
					// flagged for deletion.
					stringBuilder.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if( entityQuery != null )
			{
				try
				{
					stringBuilder.Append(entityQuery.GetJoinStatement(null));
					stringBuilder.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				finally
				{
					entityQuery.CustomWhereCondition = originalWhereCondition;
				}
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is unboxed straight to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, stringBuilder.ToString(), commandTimeout);
			}
			catch( System.Data.SqlClient.SqlException ex )
			{
				// Check to see if this exception represents a SQL deadlock condition.
				if( reTryOnSqlException && ex.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);

					// This statement uses no parameters, so nothing needs clearing before the
					// retry.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion // LoadCollection Methods

		#region Reader Methods

		/// <summary>
		/// Gets a database reader for a <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The command timeout defaults to 30 seconds.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets a database reader for a <see cref="CustomChangeType"/> instance.
		/// </summary>
		/// <param name="loadSpan">The CustomChangeTypeLoadSpan instance which tracks which properties have been loaded for this instance.</param>
		/// <param name="entityQuery">The CustomChangeTypeCollection custom query parameters.</param>
		/// <param name="commandTimeout">The SQL command timeout override, in seconds.</param>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open, and the caller is responsible for closing it.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		#endregion Reader Methods

		#region Load From Reader Methods

		/// <summary>
		/// Loads a <see cref="CustomChangeType"/> instance from a database reader.
		/// </summary>
		/// <param name="customChangeType">The instance that will have it's values loaded from the reader.</param>
		/// <param name="reader">The <see cref="IDataReader"/> instance to load the <see cref="CustomChangeType"/> from.</param>
		protected Fenvolia.cSupport.Entities.CustomChangeType LoadFromReader(Fenvolia.cSupport.Entities.CustomChangeType customChangeType, IDataReader reader)
		{
			ValidateEntity(customChangeType, "customChangeType");

			#region Load the Properties from the Reader
			// When LoadProperties is false, only the identifier set at construction is present,
			// and the entity is returned as is.
			if( customChangeType.LoadSpan.LoadProperties )
			{
				customChangeType.SetLoadingStatus(true);

				// A property marked Dirty is never overwritten from the reader, so unsaved
				// in-memory changes survive a load. This condition must match the one in
				// GetColumnsToSelect exactly, or the reader would be asked for a column the SELECT
				// never returned.
				if( customChangeType.LoadSpan.PendingDeletion.Load && customChangeType.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty )
				{
					customChangeType.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				if( customChangeType.LoadSpan.Label.Load && customChangeType.LoadSpan.Label.State != LoadSpanState.Dirty )
				{
					// A NULL label is read back as an empty string, not null. EudLabel below
					// behaves the same way.
					customChangeType.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
				}
				if( customChangeType.LoadSpan.Position.Load && customChangeType.LoadSpan.Position.State != LoadSpanState.Dirty )
				{
					customChangeType.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}
				if( customChangeType.LoadSpan.EudLabel.Load && customChangeType.LoadSpan.EudLabel.State != LoadSpanState.Dirty )
				{
					customChangeType.EudLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudLabel, string.Empty);
				}
				if( customChangeType.LoadSpan.Type.Load && customChangeType.LoadSpan.Type.State != LoadSpanState.Dirty )
				{
					// A NULL type becomes enum value 0.
					customChangeType.Type = (ChangeType)(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, 0));
				}

				customChangeType.SetLoadingStatus(false);
			}
			#endregion Load the Properties from the Reader

			return customChangeType;
		}

		#endregion Load From Reader Methods
		#endregion // Load/LoadCollection/LoadFromReader Methods

		#region SQL Generation

		/// <summary>
		/// Gets the select statement.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// When paging, the row number is computed in the inner query so the outer query can
			// filter on it.
			if( entityQuery != null && entityQuery.EnablePaging == true )
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if( string.IsNullOrEmpty(entityQuery.SortExpression) == true )
				{
					// With no sort expression, rows are numbered by identifier, so each page is
					// taken from a defined order.
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				selectStatement.Append(") as RowNum");
			}


			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if( entityQuery != null )
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}


			// ORDER BY is only added when paging is off. When paging, the sort expression goes
			// into ROW_NUMBER() OVER(...) instead, because SQL Server rejects ORDER BY inside a
			// derived table unless TOP or similar is used.
			if( entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false )
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if( entityQuery != null && entityQuery.EnablePaging == true )
			{
				// The inner query is wrapped in an outer SELECT that reuses the same column list.
				// Those columns are prefixed with the table name, so the derived table is given
				// the alias CHANGE_TYPES; if that alias changed, the outer column references would
				// no longer resolve.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Rows are numbered from 1 by ROW_NUMBER, while StartRowIndex counts from 0. With
				// StartRowIndex 20 and MaximumRows 10, this keeps RowNum 21 through 30, which is
				// ten rows. Both bounds are inclusive.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets the columns to select statement.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// The identifier column is always selected, even when nothing else is loaded, because
			// every load path reads ID to build the entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty properties are left out of the SELECT to match LoadFromReader, which skips
			// them. Keep the two conditions in step.
			if( loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty )
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if( loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty )
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if( loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty )
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if( loadSpan.EudLabel.Load && loadSpan.EudLabel.State != LoadSpanState.Dirty )
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudLabel);
			}
			if( loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty )
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}

			return columnsToSelect.ToString();
		}
		#endregion GetSelectStatement

		#region GetDuplicateEntity
		/// <summary>
		/// Attempts to find an entity which has duplicate characteristics to the one passed in.
		/// </summary>
		/// <remarks>
		/// This method will return the duplicate entity with it's identifier.
		/// </remarks>
		internal virtual Fenvolia.cSupport.Entities.CustomChangeType GetDuplicateEntity(Fenvolia.cSupport.Entities.CustomChangeType customChangeType, Fenvolia.cSupport.Entities.LoadSpans.CustomChangeTypeLoadSpan loadSpan)
		{
			ValidateEntity(customChangeType, "customChangeType", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();

			// The entity's own row is excluded, so an existing record is not reported as a
			// duplicate of itself.
			whereClause.Append("ID");
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customChangeType.Identifier);

				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, customChangeType.Label);
				// LOWER on both sides makes the label match case-insensitive. For example,
				// "Urgent" matches "URGENT".
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClause.Append(") = LOWER(@Label)");
				// Rows flagged for deletion are not counted as duplicates.
				whereClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();
				reader = GetReader(loadSpan, entityQuery);

				// Only the first matching row is returned, even if several rows share the label.
				// Null is returned when none match.
				if( null != reader && reader.Read() )
				{
					// The duplicate is built with its own identifier from the row and the caller's
					// load span.
					CustomChangeType tempCustomChangeType = new CustomChangeType(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(tempCustomChangeType, reader);
				}

				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();

				if( null != reader )
				{
					reader.Close();
				}
			}
		}
		#endregion // GetDuplicateEntity
	}
}
