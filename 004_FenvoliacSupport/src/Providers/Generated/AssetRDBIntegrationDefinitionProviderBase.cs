#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for the <see cref="AssetRDBIntegrationDefinitionProvider"/>,
	/// used for accessing AssetRDBIntegrationDefinition information in a Microsoft Sql Server database.
	/// </summary>
	internal abstract class AssetRDBIntegrationDefinitionProviderBase : ProviderBase
	{
		#region Public Get Methods

		/// <summary>
		/// Gets an entity from the database that matches the <see cref="AssetRDBIntegrationDefinition"/>.<see cref="AssetRDBIntegrationDefinition.Identifier">Identifier</see>
		/// </summary>
		/// <param name="identifier">Used to load the entity with a matching id</param>
		/// <param name="loadSpan"><see cref="AssetRDBIntegrationDefinitionLoadSpan"/> to use in this retrieval.</param>
		/// <exception cref="ArgumentOutOfRangeException">When identifier is less than or equal to 0</exception>
		/// <exception cref="ArgumentNullException">When loadSpan is null</exception>
		/// <exception cref="EntryNotFoundException">An entry is not found in the database for the provided identifier.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data.</returns>
		internal virtual AssetRDBIntegrationDefinition Get(
			int identifier, AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			// The identifier and load span are checked before any SQL is built, so invalid input
			// never reaches the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new instance carries only the identifier and load span. Load fills it from the
			// database and returns that same instance.
			AssetRDBIntegrationDefinition assetRDBIntegrationDefinition =
				new AssetRDBIntegrationDefinition(identifier, loadSpan);
			return Load(assetRDBIntegrationDefinition);
		}

		/// <summary>
		/// Fill in the AssetRDBIntegrationDefinition using the existing identifier and load span.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">assetRDBIntegrationDefinition to be filled.  
		/// Identifier and loadspan must be valid.</param>
		/// <exception cref="ArgumentOutOfRangeException">When assetRDBIntegrationDefinition.Identifier is less than or equal to 0</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="EntryNotFoundException">An entry is not found in the database for the provided identifier.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		internal virtual void Fill(AssetRDBIntegrationDefinitionBase assetRDBIntegrationDefinition)
		{
			// Fill loads into the caller's instance and ignores the returned reference. A missing
			// row throws EntryNotFoundException.
			Load(assetRDBIntegrationDefinition);
		}

		#endregion

		#region Public Insert, Update Methods

		/// <summary>
		/// Inserts a new <see cref="AssetRDBIntegrationDefinition"/> within the database.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The instance of <see cref="AssetRDBIntegrationDefinition"/> to insert within the database.</param>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		internal virtual void Insert(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			// The public entry point always allows one retry on deadlock.
			Insert(assetRDBIntegrationDefinition, true);
		}

		/// <summary>
		/// Inserts a new <see cref="AssetRDBIntegrationDefinition"/> within the database.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The instance of <see cref="AssetRDBIntegrationDefinition"/> to insert within the database.</param>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		private void Insert(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition, bool reTryOnSqlException)
		{
			// This is the worker for the public Insert. It runs the checks, then builds "INSERT
			// INTO <table> (cols) VALUES (params)" from the dirty properties, or DEFAULT VALUES
			// when none are dirty. reTryOnSqlException controls the single deadlock retry.
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition", false);
			ValidateLoadSpan(assetRDBIntegrationDefinition.LoadSpan, "assetRDBIntegrationDefinition.LoadSpan");
			int outputIdentifier = 0;

			try
			{
				// The builder holds an INSERT statement despite its name.
				StringBuilder updateStatement = new StringBuilder("INSERT INTO ");
				updateStatement.Append(DataDefinitionsBase.Table);

				// Only properties whose span state is Dirty are written. Columns that are never
				// set are left to their database defaults.
				if (assetRDBIntegrationDefinition.LoadSpan.IsDirty)
				{
					updateStatement.Append(" (");
					// The column list and the VALUES list are built side by side. Each dirty
					// property appends to both in the same order, so column N always lines up with
					// parameter N. Keep that pairing when adding a property.
					StringBuilder values = new StringBuilder(" VALUES (");

					if (assetRDBIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// Insert stores a null reference as SQL NULL through DBNull.Value. The
						// same null mapping is used for every reference-type column below.
						if (assetRDBIntegrationDefinition.Label == null)
							DataAccessService.AddParameter(
								"@Label",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.LabelColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@Label",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.LabelColumn,
								assetRDBIntegrationDefinition.Label);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.LabelColumn.ColumnName);
						values.Append("@Label,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.ConnectionString.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.ConnectionString == null)
							DataAccessService.AddParameter(
								"@ConnectionString",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ConnectionStringColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@ConnectionString",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ConnectionStringColumn,
								assetRDBIntegrationDefinition.ConnectionString);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.ConnectionStringColumn.ColumnName);
						values.Append("@ConnectionString,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.WindowsAuthentication.State == LoadSpanState.Dirty)
					{
						// Boolean and integer properties cannot be null, so they are always
						// written as they are when dirty.
						DataAccessService.AddParameter(
							"@WindowsAuthentication",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.WindowsAuthenticationColumn,
							assetRDBIntegrationDefinition.WindowsAuthentication);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.WindowsAuthenticationColumn.ColumnName);
						values.Append("@WindowsAuthentication,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.SQLQuery.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.SQLQuery == null)
							DataAccessService.AddParameter(
								"@SQLQuery",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SQLQueryColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@SQLQuery",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SQLQueryColumn,
								assetRDBIntegrationDefinition.SQLQuery);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.SQLQueryColumn.ColumnName);
						values.Append("@SQLQuery,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.User == null)
							DataAccessService.AddParameter(
								"@User",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.UserColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@User",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.UserColumn,
								assetRDBIntegrationDefinition.User);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.UserColumn.ColumnName);
						values.Append("@User,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.Password == null)
							DataAccessService.AddParameter(
								"@Password",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PasswordColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@Password",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PasswordColumn,
								assetRDBIntegrationDefinition.Password);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.PasswordColumn.ColumnName);
						values.Append("@Password,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.AssetNameColumn.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.AssetNameColumn == null)
							DataAccessService.AddParameter(
								"@AssetNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetNameColumnColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@AssetNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetNameColumnColumn,
								assetRDBIntegrationDefinition.AssetNameColumn);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssetNameColumnColumn.ColumnName);
						values.Append("@AssetNameColumn,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.MapAssetType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@MapAssetType",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetTypeColumn,
							assetRDBIntegrationDefinition.MapAssetType);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.MapAssetTypeColumn.ColumnName);
						values.Append("@MapAssetType,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.AssetTypeColumn.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.AssetTypeColumn == null)
							DataAccessService.AddParameter(
								"@AssetTypeColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetTypeColumnColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@AssetTypeColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetTypeColumnColumn,
								assetRDBIntegrationDefinition.AssetTypeColumn);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssetTypeColumnColumn.ColumnName);
						values.Append("@AssetTypeColumn,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.MapAssetOwner.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@MapAssetOwner",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetOwnerColumn,
							assetRDBIntegrationDefinition.MapAssetOwner);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.MapAssetOwnerColumn.ColumnName);
						values.Append("@MapAssetOwner,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.OwnerFirstNameColumn == null)
							DataAccessService.AddParameter(
								"@OwnerFirstNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerFirstNameColumnColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@OwnerFirstNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerFirstNameColumnColumn,
								assetRDBIntegrationDefinition.OwnerFirstNameColumn);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerFirstNameColumnColumn.ColumnName);
						values.Append("@OwnerFirstNameColumn,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.OwnerLastNameColumn == null)
							DataAccessService.AddParameter(
								"@OwnerLastNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerLastNameColumnColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@OwnerLastNameColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerLastNameColumnColumn,
								assetRDBIntegrationDefinition.OwnerLastNameColumn);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerLastNameColumnColumn.ColumnName);
						values.Append("@OwnerLastNameColumn,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.OwnerEmailColumn.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.OwnerEmailColumn == null)
							DataAccessService.AddParameter(
								"@OwnerEmailColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerEmailColumnColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@OwnerEmailColumn",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerEmailColumnColumn,
								assetRDBIntegrationDefinition.OwnerEmailColumn);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerEmailColumnColumn.ColumnName);
						values.Append("@OwnerEmailColumn,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.CreateOwner.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@CreateOwner",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.CreateOwnerColumn,
							assetRDBIntegrationDefinition.CreateOwner);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreateOwnerColumn.ColumnName);
						values.Append("@CreateOwner,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.MappedColumns.State == LoadSpanState.Dirty)
					{
						if (assetRDBIntegrationDefinition.MappedColumns == null)
							DataAccessService.AddParameter(
								"@MappedColumns",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MappedColumnsColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@MappedColumns",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MappedColumnsColumn,
								assetRDBIntegrationDefinition.MappedColumns);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.MappedColumnsColumn.ColumnName);
						values.Append("@MappedColumns,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@Active",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ActiveColumn,
							assetRDBIntegrationDefinition.Active);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.ActiveColumn.ColumnName);
						values.Append("@Active,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@AgentThreshold",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AgentThresholdColumn,
							assetRDBIntegrationDefinition.AgentThreshold);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.AgentThresholdColumn.ColumnName);
						values.Append("@AgentThreshold,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue means no sync time and is stored as NULL.
						// LoadFromReader uses the same MinValue as its fallback when reading
						// DATE_LAST_RUN.
						if (assetRDBIntegrationDefinition.DateTimeLastSync == DateTime.MinValue)
							DataAccessService.AddParameter(
								"@DateTimeLastSync",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DateTimeLastSyncColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@DateTimeLastSync",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DateTimeLastSyncColumn,
								assetRDBIntegrationDefinition.DateTimeLastSync);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.DateTimeLastSyncColumn.ColumnName);
						values.Append("@DateTimeLastSync,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@OverrideSchedule",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OverrideScheduleColumn,
							assetRDBIntegrationDefinition.OverrideSchedule);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.OverrideScheduleColumn.ColumnName);
						values.Append("@OverrideSchedule,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@PendingDeletion",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PendingDeletionColumn,
							assetRDBIntegrationDefinition.PendingDeletion);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletionColumn.ColumnName);
						values.Append("@PendingDeletion,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.SyncFields.State == LoadSpanState.Dirty)
					{
						// SyncFields is an AssetImportSynchronizationFields enum stored in an
						// Int32 column. It is written as its integer value, and LoadFromReader
						// casts it back.
						DataAccessService.AddParameter(
							"@SyncFields",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SyncFieldsColumn,
							(int) assetRDBIntegrationDefinition.SyncFields);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.SyncFieldsColumn.ColumnName);
						values.Append("@SyncFields,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.State == LoadSpanState.Dirty)
					{
						// A missing default owner, or one that is still new and so has no stored
						// identifier, is written as a NULL foreign key. Otherwise the owner's
						// Identifier is written.
						if (assetRDBIntegrationDefinition.DefaultOwner == null ||
							assetRDBIntegrationDefinition.DefaultOwner.IsNew)
							DataAccessService.AddParameter(
								"@DefaultOwnerIdentifier",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultOwnerIdentifierColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@DefaultOwnerIdentifier",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultOwnerIdentifierColumn,
								assetRDBIntegrationDefinition.DefaultOwner.Identifier);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultOwnerIdentifierColumn.ColumnName);
						values.Append("@DefaultOwnerIdentifier,");
					}
					if (assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.State == LoadSpanState.Dirty)
					{
						// The default asset type follows the same rule as DefaultOwner: null or
						// IsNew is stored as NULL, otherwise its Identifier is stored.
						if (assetRDBIntegrationDefinition.DefaultAssetType == null ||
							assetRDBIntegrationDefinition.DefaultAssetType.IsNew)
							DataAccessService.AddParameter(
								"@DefaultAssetTypeIdentifier",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultAssetTypeIdentifierColumn,
								System.DBNull.Value);
						else
							DataAccessService.AddParameter(
								"@DefaultAssetTypeIdentifier",
								AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultAssetTypeIdentifierColumn,
								assetRDBIntegrationDefinition.DefaultAssetType.Identifier);

						updateStatement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultAssetTypeIdentifierColumn.ColumnName);
						values.Append("@DefaultAssetTypeIdentifier,");
					}
					// Each branch leaves a trailing comma. One character is dropped from each list
					// before the closing parentheses are added. For example,
					// "([LABEL],[IS_ACTIVE]," becomes "([LABEL],[IS_ACTIVE])".
					updateStatement.Remove(updateStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");

					updateStatement.Append(")");
					updateStatement.Append(values.ToString());
				}
				else
				{
					// When no property is dirty, the row is created from the table's column
					// defaults. The identity is still captured below.
					updateStatement.Append(" DEFAULT VALUES");
				}

				// Insert the row
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// The identity is read in the same batch as the INSERT. SCOPE_IDENTITY() returns
				// the identity created in this scope, so identities produced by triggers on the
				// table are not picked up. The output parameter is declared as a 4-byte Int32 to
				// match the ID column.
				updateStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out outputIdentifier);
			}
			catch (SqlException sqlException)
			{
				// Only SqlException number 1205, the SQL Server deadlock-victim error, gets a
				// second attempt. Every other SqlException, and a second 1205, is rethrown to the
				// caller.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					// The retry adds every parameter again under the same names, so the list is
					// emptied first. The recursive call passes false, so the statement runs at
					// most twice.
					DataAccessService.ClearParameters();
					Insert(assetRDBIntegrationDefinition, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// DataAccessService keeps parameters between calls. They are cleared on success
				// and on failure so that none leak into the next statement built on the same
				// service.
				DataAccessService.ClearParameters();
			}

			// Set the entities identifier only after its been inserted
			assetRDBIntegrationDefinition.SetIdentifier(outputIdentifier);
		}

		/// <summary>
		/// Updates an existing <see cref="AssetRDBIntegrationDefinition"/> within the database to the provided data.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The instance of <see cref="AssetRDBIntegrationDefinition"/>
		/// to persist within the database.</param>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		internal virtual void Update(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition)
		{
			// The public entry point always allows one retry on deadlock.
			Update(assetRDBIntegrationDefinition, true);
		}

		/// <summary>
		/// Updates an existing <see cref="AssetRDBIntegrationDefinition"/> within the database to the provided data.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The instance of <see cref="AssetRDBIntegrationDefinition"/>
		/// to persist within the database.</param>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		private void Update(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition,
			bool reTryOnSqlException)
		{
			// This is the worker for the public Update. It builds "UPDATE <table> SET ... WHERE ID
			// = @identifier" from the dirty base properties.
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");
			ValidateLoadSpan(assetRDBIntegrationDefinition.LoadSpan, "assetRDBIntegrationDefinition.LoadSpan");

			// When no base property is dirty, nothing is sent to the database. Update checks
			// IsBaseDirty, while Insert checks IsDirty.
			if (assetRDBIntegrationDefinition.LoadSpan.IsBaseDirty == false)
				return;

			StringBuilder updateStatement = new StringBuilder("UPDATE ");
			updateStatement.AppendFormat(
				"{0} SET ", DataDefinitionsBase.Table);

			try
			{
				// Only dirty properties appear in the SET list. Unlike Insert, string values are
				// passed as they are, with no null-to-DBNull step.
				if (assetRDBIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Label",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.LabelColumn,
						assetRDBIntegrationDefinition.Label);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LabelColumn.ColumnName, " = @Label,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.ConnectionString.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@ConnectionString",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ConnectionStringColumn,
						assetRDBIntegrationDefinition.ConnectionString);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConnectionStringColumn.ColumnName, " = @ConnectionString,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.WindowsAuthentication.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@WindowsAuthentication",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.WindowsAuthenticationColumn,
						assetRDBIntegrationDefinition.WindowsAuthentication);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.WindowsAuthenticationColumn.ColumnName, " = @WindowsAuthentication,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.SQLQuery.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@SQLQuery",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SQLQueryColumn,
						assetRDBIntegrationDefinition.SQLQuery);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SQLQueryColumn.ColumnName, " = @SQLQuery,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.User.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@User",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.UserColumn,
						assetRDBIntegrationDefinition.User);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UserColumn.ColumnName, " = @User,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.Password.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Password",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PasswordColumn,
						assetRDBIntegrationDefinition.Password);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PasswordColumn.ColumnName, " = @Password,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.AssetNameColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@AssetNameColumn",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetNameColumnColumn,
						assetRDBIntegrationDefinition.AssetNameColumn);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssetNameColumnColumn.ColumnName, " = @AssetNameColumn,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.MapAssetType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@MapAssetType",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetTypeColumn,
						assetRDBIntegrationDefinition.MapAssetType);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapAssetTypeColumn.ColumnName, " = @MapAssetType,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.AssetTypeColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@AssetTypeColumn",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetTypeColumnColumn,
						assetRDBIntegrationDefinition.AssetTypeColumn);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssetTypeColumnColumn.ColumnName, " = @AssetTypeColumn,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.MapAssetOwner.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@MapAssetOwner",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetOwnerColumn,
						assetRDBIntegrationDefinition.MapAssetOwner);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MapAssetOwnerColumn.ColumnName, " = @MapAssetOwner,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@OwnerFirstNameColumn",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerFirstNameColumnColumn,
						assetRDBIntegrationDefinition.OwnerFirstNameColumn);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerFirstNameColumnColumn.ColumnName, " = @OwnerFirstNameColumn,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@OwnerLastNameColumn",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerLastNameColumnColumn,
						assetRDBIntegrationDefinition.OwnerLastNameColumn);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerLastNameColumnColumn.ColumnName, " = @OwnerLastNameColumn,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerEmailColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@OwnerEmailColumn",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerEmailColumnColumn,
						assetRDBIntegrationDefinition.OwnerEmailColumn);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerEmailColumnColumn.ColumnName, " = @OwnerEmailColumn,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.CreateOwner.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@CreateOwner",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.CreateOwnerColumn,
						assetRDBIntegrationDefinition.CreateOwner);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreateOwnerColumn.ColumnName, " = @CreateOwner,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.MappedColumns.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@MappedColumns",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MappedColumnsColumn,
						assetRDBIntegrationDefinition.MappedColumns);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MappedColumnsColumn.ColumnName, " = @MappedColumns,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.Active.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@Active",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ActiveColumn,
						assetRDBIntegrationDefinition.Active);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ActiveColumn.ColumnName, " = @Active,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.AgentThreshold.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@AgentThreshold",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AgentThresholdColumn,
						assetRDBIntegrationDefinition.AgentThreshold);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AgentThresholdColumn.ColumnName, " = @AgentThreshold,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.DateTimeLastSync.State == LoadSpanState.Dirty)
				{
					// As in Insert, DateTime.MinValue is written as NULL.
					if (assetRDBIntegrationDefinition.DateTimeLastSync == DateTime.MinValue)
						DataAccessService.AddParameter(
							"@DateTimeLastSync",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DateTimeLastSyncColumn,
							System.DBNull.Value);
					else
						DataAccessService.AddParameter(
							"@DateTimeLastSync",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DateTimeLastSyncColumn,
							assetRDBIntegrationDefinition.DateTimeLastSync);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateTimeLastSyncColumn.ColumnName, " = @DateTimeLastSync,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.OverrideSchedule.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@OverrideSchedule",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OverrideScheduleColumn,
						assetRDBIntegrationDefinition.OverrideSchedule);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OverrideScheduleColumn.ColumnName, " = @OverrideSchedule,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@PendingDeletion",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PendingDeletionColumn,
						assetRDBIntegrationDefinition.PendingDeletion);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletionColumn.ColumnName, " = @PendingDeletion,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.SyncFields.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@SyncFields",
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SyncFieldsColumn,
						(int) assetRDBIntegrationDefinition.SyncFields);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SyncFieldsColumn.ColumnName, " = @SyncFields,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.State == LoadSpanState.Dirty)
				{
					// DefaultOwner must be non-null whenever its span is Dirty, because it is
					// dereferenced without a null check. A new owner is written as NULL.
					if (assetRDBIntegrationDefinition.DefaultOwner.IsNew)
						DataAccessService.AddParameter(
							"@DefaultOwnerIdentifier",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultOwnerIdentifierColumn,
							System.DBNull.Value);
					else
						DataAccessService.AddParameter(
							"@DefaultOwnerIdentifier",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultOwnerIdentifierColumn,
							assetRDBIntegrationDefinition.DefaultOwner.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultOwnerIdentifierColumn.ColumnName, " = @DefaultOwnerIdentifier,");
				}
				if (assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.State == LoadSpanState.Dirty)
				{
					// The same precondition applies to DefaultAssetType: non-null when Dirty, and
					// written as NULL while IsNew.
					if (assetRDBIntegrationDefinition.DefaultAssetType.IsNew)
						DataAccessService.AddParameter(
							"@DefaultAssetTypeIdentifier",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultAssetTypeIdentifierColumn,
							System.DBNull.Value);
					else
						DataAccessService.AddParameter(
							"@DefaultAssetTypeIdentifier",
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultAssetTypeIdentifierColumn,
							assetRDBIntegrationDefinition.DefaultAssetType.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultAssetTypeIdentifierColumn.ColumnName, " = @DefaultAssetTypeIdentifier,");
				}

				// The trailing comma after the last "[col] = @param" pair is removed before the
				// WHERE clause is added.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				// The literal ID must stay in step with DataDefinitionsBase.Identifier.
				updateStatement.Append(" WHERE ID = @identifier");

				// The row is matched on the entity's stored Identifier, so Update is meant for
				// entities that have already been inserted.
				DataAccessService.AddParameter(
					"@identifier", AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.IdentifierColumn, assetRDBIntegrationDefinition.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Update uses the same single retry as Insert: error 1205 only, with the
				// parameters cleared first.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					Update(assetRDBIntegrationDefinition, false);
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

		#endregion
		#region Protected Load Methods

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> from the database using its load span
		/// and the universal identifier.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The entity in which to load properties into.</param>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data.</returns>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="EntryNotFoundException">An entry is not found in the database for the provided identifier.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		protected AssetRDBIntegrationDefinition Load(AssetRDBIntegrationDefinitionBase assetRDBIntegrationDefinition)
		{
			// Load fetches one row whose ID equals the entity's Identifier. The properties are
			// read into the same instance, which is also returned.
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");
			EntityQuery entityQuery = new EntityQuery();
            // The WHERE condition qualifies ID with the table name, so it still refers to this
            // table if joins are added.
            entityQuery.CustomWhereCondition = 
                 String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Identifier);
			try
			{
				// @identifier is added here and cleared only in the finally below. A deadlock
				// retry inside Load(entity, query, true) therefore still finds the parameter in
				// place.
				DataAccessService.AddParameter(
					"@identifier", AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.IdentifierColumn, assetRDBIntegrationDefinition.Identifier);
				return Load(assetRDBIntegrationDefinition, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> from the database's AssetRDBIntegrationDefinitions table 
		/// using its <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> and input <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition"> The entity in which to load properties into.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data.</returns>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="EntryNotFoundException">An entry is not found in the database for the provided identifier.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		protected AssetRDBIntegrationDefinition Load(AssetRDBIntegrationDefinitionBase assetRDBIntegrationDefinition, EntityQuery entityQuery)
		{
			return Load(assetRDBIntegrationDefinition, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> from the database's AssetRDBIntegrationDefinitions table 
		/// using its <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> and input <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition"> The entity in which to load properties into.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data.</returns>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		/// <exception cref="EntryNotFoundException">An entry is not found in the database for the provided identifier.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		private AssetRDBIntegrationDefinition Load(AssetRDBIntegrationDefinitionBase assetRDBIntegrationDefinition, EntityQuery entityQuery,
			bool reTryOnSqlException)
		{
			// This overload reports a missing row as an exception. The load-span overload below
			// returns null for the same case instead.
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");

			IDataReader reader = null;
			try
			{
				reader = GetReader(
					assetRDBIntegrationDefinition.LoadSpan, entityQuery);
				// Only the first row is read. When there is no row at all, an
				// EntryNotFoundException is thrown, with the identifier added to
				// AdditionalInformation.
				if (reader != null && reader.Read())
				{
					// The cast requires the instance to be an AssetRDBIntegrationDefinition at run
					// time. Passing any other AssetRDBIntegrationDefinitionBase subtype throws
					// InvalidCastException.
					return LoadFromReader((AssetRDBIntegrationDefinition) assetRDBIntegrationDefinition, reader);
				}
				else
				{
					EntryNotFoundException entryNotFound =
						new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFound.AdditionalInformation.Add(
						"Identifier", assetRDBIntegrationDefinition.Identifier.ToString());

					throw entryNotFound;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					// The first reader is closed before the retry opens a second one, so two
					// readers are not held at once. The finally block calls Close on the first
					// reader again.
					if (reader != null)
						reader.Close();
					return Load(
						assetRDBIntegrationDefinition, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> from the database's AssetRDBIntegrationDefinitions table 
		/// using its <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> and input <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data or Null if no result is found.</returns>
		/// <exception cref="ArgumentNullException">When loadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		protected AssetRDBIntegrationDefinition Load(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> from the database's AssetRDBIntegrationDefinitions table 
		/// using its <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> and input <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <returns>Returns loaded AssetRDBIntegrationDefinition data or Null if no result is found.</returns>
		/// <exception cref="ArgumentNullException">When loadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		private AssetRDBIntegrationDefinition Load(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery,
			bool reTryOnSqlException)
		{
			// This version needs no existing entity. The load span alone decides which columns are
			// read into a new instance.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				// Only the first matching row is loaded, and the entity is built from that row's
				// ID. No row gives null, not an exception.
				if (reader != null && reader.Read())
					return LoadFromReader(
						new AssetRDBIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				else
					return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinitionCollection"/> from the database based 
		/// on the provided <paramref name="loadSpan"/> and <paramref name="entityQuery" />.
		/// </summary>
		/// <param name="loadSpan">Used to determine which properties for each item in the collection get loaded.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <exception cref="ArgumentNullException">When loadSpan is Null.</exception>
		/// <exception cref="ArgumentException">When a valid property name is not found in entityQuery's
		/// resolve property name delegate.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		/// <returns>Returns a collection of AssetRDBIntegrationDefinition objects.</returns>
		protected virtual AssetRDBIntegrationDefinitionCollection LoadCollection(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to 30 seconds, the same as the default SqlCommand timeout.
			// Otherwise the query's own SqlTimeout is used.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinitionCollection"/> from the database based 
		/// on the provided <paramref name="loadSpan"/> and <paramref name="entityQuery" />.
		/// </summary>
		/// <param name="loadSpan">Used to determine which properties for each item in the collection get loaded.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <param name="commandTimeout">Timeout in seconds of the sqlcommand</param>
		/// <exception cref="ArgumentNullException">When loadSpan is Null.</exception>
		/// <exception cref="ArgumentException">When a valid property name is not found in entityQuery's
		/// resolve property name delegate.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		/// <returns>Returns a collection of AssetRDBIntegrationDefinition objects.</returns>
		protected virtual AssetRDBIntegrationDefinitionCollection LoadCollection(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery,
			int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinitionCollection"/> from the database based 
		/// on the provided <paramref name="loadSpan"/> and <paramref name="entityQuery" />.
		/// </summary>
		/// <param name="loadSpan">Used to determine which properties for each item in the collection get loaded.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <param name="commandTimeout">Timeout in seconds of the sqlcommand</param>
		/// <exception cref="ArgumentNullException">When loadSpan is Null.</exception>
		/// <exception cref="ArgumentException">When a valid property name is not found in entityQuery's
		/// resolve property name delegate.</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		/// <returns>Returns a collection of AssetRDBIntegrationDefinition objects.</returns>
		private AssetRDBIntegrationDefinitionCollection LoadCollection(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery,
			int commandTimeout, bool reTryOnSqlException)
		{
			// LoadCollection reads every matching row in reader order. Paging and sorting come
			// from entityQuery through GetSelectStatement.
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			AssetRDBIntegrationDefinitionCollection assetRDBIntegrationDefinitionCollection = new AssetRDBIntegrationDefinitionCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading stays true while rows are added and is reset after the last row.
					// For an empty result the collection is returned empty and IsLoading is never
					// touched.
					assetRDBIntegrationDefinitionCollection.IsLoading = true;
					AssetRDBIntegrationDefinition assetRDBIntegrationDefinition = null;
					do
					{
						// Each row gets a new entity built from its own ID and the shared load
						// span.
						assetRDBIntegrationDefinition = new AssetRDBIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						assetRDBIntegrationDefinitionCollection.Add(LoadFromReader(assetRDBIntegrationDefinition, reader));
					}
					while (reader.Read());

					assetRDBIntegrationDefinitionCollection.IsLoading = false;
				}

				return assetRDBIntegrationDefinitionCollection;
			}
			catch (SqlException sqlException)
			{
				// A deadlock retry reruns the whole query into a new collection. The partly filled
				// one from the failed attempt is discarded.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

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
					reader.Close();
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// A null query counts every row in the table, with a 30-second timeout.
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// This produces "SELECT COUNT(<table>.ID) FROM <table>" followed by any joins and
			// WHERE clause from the query. Paging and sorting are not applied to the count.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
                DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.ColumnName);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(
					new EntityQuery.AddJoinsForPropertyNameDelegate(
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is cast straight to int.
				return (int) DataAccessService.ExecuteScalar(
					CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(
						String.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
							Environment.NewLine,
							ExceptionManager.BuildMessage(sqlException)),
						LogEntryLevel.Warning);

					// This method adds no parameters, so the retry needs no ClearParameters before
					// it.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Gets an <see cref="IDataReader"/> containing the data dictated by the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/>.
		/// </summary>
		/// <remarks>
		/// You must close the data reader's connection when you are finished using it to conserve database connections.
		/// Failure to do this could lead to database connection starvation.
		/// </remarks>
		/// <param name="loadSpan">Used to determine what data to select from the database.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <returns>An <see cref="IDataReader"/> containing the data dictated by the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/>.</returns>
		/// <exception cref="ArgumentNullException">When loadSpan is Null</exception>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		protected IDataReader GetReader(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds and ignores entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Gets an <see cref="IDataReader"/> containing the data dictated by the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/>.
		/// </summary>
		/// <remarks>
		/// You must close the data reader's connection when you are finished using it to conserve database connections.
		/// Failure to do this could lead to database connection starvation.
		/// </remarks>
		/// <param name="loadSpan">Used to determine what data to select from the database.</param>
		/// <param name="entityQuery">EntityQuery used to filter the data returned by the database.</param>
		/// <param name="commandTimeout">Timeout in seconds of the sqlcommand</param>
		/// <exception cref="ArgumentNullException">When loadSpan is Null</exception>
		/// <returns>An <see cref="IDataReader"/> containing the data dictated by the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/>.</returns>
		/// <exception cref="FenvoliaException">An error occured in the data access.</exception>
		protected IDataReader GetReader(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The caller becomes the owner of the returned reader and must close it.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The statement's columns, joins, filter, order and paging all come from loadSpan and
			// entityQuery.
			string statement = GetSelectStatement(loadSpan, entityQuery);
            DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
            return reader;
		}

		/// <summary>
		/// Loads a <see cref="AssetRDBIntegrationDefinition"/> object using its <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> 
		/// and a provided <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">The <see cref="AssetRDBIntegrationDefinition"/> to load the data for.</param>
		/// <param name="reader">The <see cref="IDataReader"/> containing the data to read.</param>
		/// <returns>Returns the reader's associated <see cref="AssetRDBIntegrationDefinition"/>.</returns>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition is null</exception>
		/// <exception cref="ArgumentNullException">When assetRDBIntegrationDefinition.LoadSpan is Null</exception>
		protected AssetRDBIntegrationDefinition LoadFromReader(AssetRDBIntegrationDefinition assetRDBIntegrationDefinition, IDataReader reader)
		{
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition");

			// When LoadProperties is false, the entity comes back untouched, carrying only what it
			// was constructed with.
			if (assetRDBIntegrationDefinition.LoadSpan.LoadProperties)
			{
				// The two SetLoadingStatus calls bracket every assignment made from reader values.
				assetRDBIntegrationDefinition.SetLoadingStatus(true);

				// A property is read only if the span loads it and it is not Dirty. Unsaved edits
				// on the entity are never overwritten by database values. GetColumnsToSelect
				// applies the same test, so the reader only holds these columns.
				if (assetRDBIntegrationDefinition.LoadSpan.Label.Load && assetRDBIntegrationDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.Label = DataAccessHelper.GetValueFromReader(reader, "LABEL", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.ConnectionString.Load && assetRDBIntegrationDefinition.LoadSpan.ConnectionString.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.ConnectionString = DataAccessHelper.GetValueFromReader(reader, "CONNECTION_STRING", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.WindowsAuthentication.Load && assetRDBIntegrationDefinition.LoadSpan.WindowsAuthentication.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.WindowsAuthentication = DataAccessHelper.GetValueFromReader(reader, "IS_WINDOWS_AUTH", false);
				if (assetRDBIntegrationDefinition.LoadSpan.SQLQuery.Load && assetRDBIntegrationDefinition.LoadSpan.SQLQuery.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.SQLQuery = DataAccessHelper.GetValueFromReader(reader, "SQL_QUERY", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.User.Load && assetRDBIntegrationDefinition.LoadSpan.User.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.User = DataAccessHelper.GetValueFromReader(reader, "USERNAME", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.Password.Load && assetRDBIntegrationDefinition.LoadSpan.Password.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.Password = DataAccessHelper.GetValueFromReader(reader, "PASSWORD", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.AssetNameColumn.Load && assetRDBIntegrationDefinition.LoadSpan.AssetNameColumn.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.AssetNameColumn = DataAccessHelper.GetValueFromReader(reader, "ASSET_NAME_COLUMN", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.MapAssetType.Load && assetRDBIntegrationDefinition.LoadSpan.MapAssetType.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.MapAssetType = DataAccessHelper.GetValueFromReader(reader, "MAP_ASSET_TYPE", false);
				if (assetRDBIntegrationDefinition.LoadSpan.AssetTypeColumn.Load && assetRDBIntegrationDefinition.LoadSpan.AssetTypeColumn.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.AssetTypeColumn = DataAccessHelper.GetValueFromReader(reader, "ASSET_TYPE_COLUMN", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.MapAssetOwner.Load && assetRDBIntegrationDefinition.LoadSpan.MapAssetOwner.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.MapAssetOwner = DataAccessHelper.GetValueFromReader(reader, "MAP_OWNER", false);
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.Load && assetRDBIntegrationDefinition.LoadSpan.OwnerFirstNameColumn.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.OwnerFirstNameColumn = DataAccessHelper.GetValueFromReader(reader, "OWNER_FNAME_COLUMN", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerLastNameColumn.Load && assetRDBIntegrationDefinition.LoadSpan.OwnerLastNameColumn.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.OwnerLastNameColumn = DataAccessHelper.GetValueFromReader(reader, "OWNER_LNAME_COLUMN", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.OwnerEmailColumn.Load && assetRDBIntegrationDefinition.LoadSpan.OwnerEmailColumn.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.OwnerEmailColumn = DataAccessHelper.GetValueFromReader(reader, "OWNER_EMAIL_COLUMN", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.CreateOwner.Load && assetRDBIntegrationDefinition.LoadSpan.CreateOwner.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.CreateOwner = DataAccessHelper.GetValueFromReader(reader, "CREATE_OWNER", false);
				if (assetRDBIntegrationDefinition.LoadSpan.MappedColumns.Load && assetRDBIntegrationDefinition.LoadSpan.MappedColumns.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.MappedColumns = DataAccessHelper.GetValueFromReader(reader, "MAPPED_COLUMNS", string.Empty);
				if (assetRDBIntegrationDefinition.LoadSpan.Active.Load && assetRDBIntegrationDefinition.LoadSpan.Active.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.Active = DataAccessHelper.GetValueFromReader(reader, "IS_ACTIVE", false);
				if (assetRDBIntegrationDefinition.LoadSpan.AgentThreshold.Load && assetRDBIntegrationDefinition.LoadSpan.AgentThreshold.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.AgentThreshold = DataAccessHelper.GetValueFromReader(reader, "AGENT_THRESHOLD", 0);
				if (assetRDBIntegrationDefinition.LoadSpan.DateTimeLastSync.Load && assetRDBIntegrationDefinition.LoadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.DateTimeLastSync = DataAccessHelper.GetValueFromReader(reader, "DATE_LAST_RUN", DateTime.MinValue);
				if (assetRDBIntegrationDefinition.LoadSpan.OverrideSchedule.Load && assetRDBIntegrationDefinition.LoadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.OverrideSchedule = DataAccessHelper.GetValueFromReader(reader, "OVERRIDE_SCHEDULE", false);
				if (assetRDBIntegrationDefinition.LoadSpan.PendingDeletion.Load && assetRDBIntegrationDefinition.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, "PENDING_DELETION", false);
				if (assetRDBIntegrationDefinition.LoadSpan.SyncFields.Load && assetRDBIntegrationDefinition.LoadSpan.SyncFields.State != LoadSpanState.Dirty)
					assetRDBIntegrationDefinition.SyncFields = (AssetImportSynchronizationFields) DataAccessHelper.GetValueFromReader(reader, "SYNC_FIELDS", 0);

				// The same variable holds the DEFAULT_OWNER value first and the DEFAULT_ASSET_TYPE
				// value after it.
				Int32 relationshipIdentifier = 0;

				if (assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.Load && assetRDBIntegrationDefinition.LoadSpan.DefaultOwner.State != LoadSpanState.Dirty)
				{
					relationshipIdentifier = DataAccessHelper.GetValueFromReader(reader, "DEFAULT_OWNER", 0);

					// A value of 0 or less means there is no default owner. The property is then
					// set to a new Customer() rather than to null.
					if (relationshipIdentifier > 0)
					{
						// Only instantiate the object if its not already set with the same identifier
						if (relationshipIdentifier != assetRDBIntegrationDefinition.DefaultOwner.Identifier)
							assetRDBIntegrationDefinition.DefaultOwner =
								new Customer(
									relationshipIdentifier);
					}
					else
					{
						assetRDBIntegrationDefinition.DefaultOwner = new Customer();
					}
				}
				if (assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.Load && assetRDBIntegrationDefinition.LoadSpan.DefaultAssetType.State != LoadSpanState.Dirty)
				{
					relationshipIdentifier = DataAccessHelper.GetValueFromReader(reader, "DEFAULT_ASSET_TYPE", 0);

					// The asset type follows the same rule: 0 or less gives a new AssetType(), an
					// unchanged identifier keeps the existing object, and anything else builds a
					// new AssetType with that id.
					if (relationshipIdentifier > 0)
					{
						// Only instantiate the object if its not already set with the same identifier
						if (relationshipIdentifier != assetRDBIntegrationDefinition.DefaultAssetType.Identifier)
							assetRDBIntegrationDefinition.DefaultAssetType =
								new AssetType(
									relationshipIdentifier);
					}
					else
					{
						assetRDBIntegrationDefinition.DefaultAssetType = new AssetType();
					}
				}

				assetRDBIntegrationDefinition.SetLoadingStatus(false);
			}

			return assetRDBIntegrationDefinition;
		}

		/// <summary>
		/// Gets the SQL Select statement associated with the entity based on the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> provided.
		/// </summary>
		/// <param name="loadSpan"><see cref="AssetRDBIntegrationDefinitionLoadSpan"/> to use in the generation of the select statement.</param>
		/// <param name="entityQuery">EntityQuery used to generate the select statement</param>
		/// <returns>Returns SELECT statement for the <see cref="AssetRDBIntegrationDefinitionLoadSpan"/> provided.</returns>
		/// <exception cref="ArgumentNullException">When loadSpan is Null</exception>
		protected string GetSelectStatement(AssetRDBIntegrationDefinitionLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			// The column list is kept in its own variable because the paging wrapper below uses it
			// a second time for the outer SELECT.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// With paging on, a ROW_NUMBER() column named RowNum is added to the inner SELECT so
			// the outer query can filter on it.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// With no SortExpression, rows are numbered by the table's ID column, which gives
				// paging a fixed order.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.ColumnName));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));

				selectStatement.Append(") as RowNum");
			}

			// The trailing space lets the join and WHERE text from entityQuery follow directly.
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(
					new EntityQuery.AddJoinsForPropertyNameDelegate(
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AddJoinsForPropertyName)));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(
						AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			// A separate ORDER BY is added only when paging is off. With paging on, the sort
			// expression is already inside ROW_NUMBER() OVER(...), and the outer query adds no
			// ORDER BY of its own.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}",
					entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(
							AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName)));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// For paging, the whole statement built so far becomes a derived table. The outer
				// SELECT repeats the same column list, so the RowNum helper column is not returned
				// to the reader.
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));

				// The paged query keeps only rows whose RowNum falls between StartRowIndex + 1 and
				// StartRowIndex + MaximumRows, both ends included. For example, StartRowIndex 20
				// and MaximumRows 10 give BETWEEN 21 AND 30, which is the third page of ten. The
				// derived table is aliased with the table's own name, so the table-qualified names
				// in columnsToSelect still resolve in the outer SELECT.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, entityQuery.StartRowIndex + 1, entityQuery.StartRowIndex + entityQuery.MaximumRows);
			}
			return selectStatement.ToString();
		}

		/// <summary>
		/// Generates a string formatted as TableName.[ColumnNameOne], TableName.[ColumnNameTwo], etc., using the loadSpan. 
	    /// </summary>
	    /// <param name="loadSpan"><see cref="AssetRDBIntegrationDefinitionLoadSpan"/> to use in the generation of column names to select.</param>
	    /// <returns>Returns a string formatted as TableName.[ColumnNameOne], TableName.[ColumnNameTwo], etc., using the loadSpan.</returns>
		protected string GetColumnsToSelect(AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// ID is always selected first and without brackets, because every loader reads "ID"
			// from each row to build or identify the entity. The other columns are bracketed.
			columnsToSelect.AppendFormat(
				"{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.IdentifierColumn.ColumnName);

			// Dirty properties are left out of the SELECT so their in-memory values survive a
			// reload. For example, a span loading only Label selects
			// "CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS.ID,
			// CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS.[LABEL]".
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LabelColumn.ColumnName);
			if (loadSpan.ConnectionString.Load && loadSpan.ConnectionString.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConnectionStringColumn.ColumnName);
			if (loadSpan.WindowsAuthentication.Load && loadSpan.WindowsAuthentication.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WindowsAuthenticationColumn.ColumnName);
			if (loadSpan.SQLQuery.Load && loadSpan.SQLQuery.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SQLQueryColumn.ColumnName);
			if (loadSpan.User.Load && loadSpan.User.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UserColumn.ColumnName);
			if (loadSpan.Password.Load && loadSpan.Password.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PasswordColumn.ColumnName);
			if (loadSpan.AssetNameColumn.Load && loadSpan.AssetNameColumn.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssetNameColumnColumn.ColumnName);
			if (loadSpan.MapAssetType.Load && loadSpan.MapAssetType.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MapAssetTypeColumn.ColumnName);
			if (loadSpan.AssetTypeColumn.Load && loadSpan.AssetTypeColumn.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssetTypeColumnColumn.ColumnName);
			if (loadSpan.MapAssetOwner.Load && loadSpan.MapAssetOwner.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MapAssetOwnerColumn.ColumnName);
			if (loadSpan.OwnerFirstNameColumn.Load && loadSpan.OwnerFirstNameColumn.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerFirstNameColumnColumn.ColumnName);
			if (loadSpan.OwnerLastNameColumn.Load && loadSpan.OwnerLastNameColumn.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerLastNameColumnColumn.ColumnName);
			if (loadSpan.OwnerEmailColumn.Load && loadSpan.OwnerEmailColumn.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerEmailColumnColumn.ColumnName);
			if (loadSpan.CreateOwner.Load && loadSpan.CreateOwner.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreateOwnerColumn.ColumnName);
			if (loadSpan.MappedColumns.Load && loadSpan.MappedColumns.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MappedColumnsColumn.ColumnName);
			if (loadSpan.Active.Load && loadSpan.Active.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ActiveColumn.ColumnName);
			if (loadSpan.AgentThreshold.Load && loadSpan.AgentThreshold.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AgentThresholdColumn.ColumnName);
			if (loadSpan.DateTimeLastSync.Load && loadSpan.DateTimeLastSync.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateTimeLastSyncColumn.ColumnName);
			if (loadSpan.OverrideSchedule.Load && loadSpan.OverrideSchedule.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OverrideScheduleColumn.ColumnName);
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletionColumn.ColumnName);
			if (loadSpan.SyncFields.Load && loadSpan.SyncFields.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SyncFieldsColumn.ColumnName);
			if (loadSpan.DefaultOwner.Load && loadSpan.DefaultOwner.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultOwnerIdentifierColumn.ColumnName);
			if (loadSpan.DefaultAssetType.Load && loadSpan.DefaultAssetType.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(
					", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultAssetTypeIdentifierColumn.ColumnName);			
			return columnsToSelect.ToString();
		}

		/// <summary>
		/// Gets a duplicate <see cref="AssetRDBIntegrationDefinition" /> found in the database or null if no duplicate is found.
		/// </summary>
		/// <param name="assetRDBIntegrationDefinition">Entity instance to compare with the database</param>
		/// <param name="loadSpan"><see cref="AssetRDBIntegrationDefinitionLoadSpan" /> to use in this retrieval.</param>
		/// <returns>Returns duplocate entity if found othewise null.</returns>
		/// <exception cref="ArgumentNullException">
		/// When assetRDBIntegrationDefinition is null
		/// or assetRDBIntegrationDefinitionLoadSpan is null.
		/// </exception>
		internal virtual AssetRDBIntegrationDefinition GetDuplicateEntity(
			AssetRDBIntegrationDefinition assetRDBIntegrationDefinition, AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			// The duplicate check runs on a possibly unsaved entity. ValidateEntity is called with
			// false here, as in Insert.
			ValidateEntity(assetRDBIntegrationDefinition, "assetRDBIntegrationDefinition", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			StringBuilder whereClause = new StringBuilder();
			// "ID != @identifier" keeps the entity itself out of the result when it has already
			// been saved.
			whereClause.Append(DataDefinitionsBase.IdentifierColumn.ColumnName);
			whereClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter(
					"@identifier", AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.IdentifierColumn, assetRDBIntegrationDefinition.Identifier);
				DataAccessService.AddParameter(
					"@Label", AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.LabelColumn, assetRDBIntegrationDefinition.Label);

				// Both sides are lowercased, so labels that differ only in letter case count as
				// duplicates whatever the column collation is.
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.LabelColumn.ColumnName);
				whereClause.Append(") = LOWER(@Label)");
                EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first duplicate row found is loaded and returned. Any others are
				// ignored.
				if (reader != null && reader.Read())
				{
					AssetRDBIntegrationDefinition returnDefinition = new AssetRDBIntegrationDefinition(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(returnDefinition, reader);
				}

				return null;
			}
			finally
			{
				// This method has no deadlock retry, so a 1205 error reaches the caller.
				// Parameters are cleared and the reader is closed on every path.
				DataAccessService.ClearParameters();
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region Nested Classes
		/// <summary>
		/// Contains the table and column information for the data definitions associated with the entity.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>	Name of the table within the database. </summary>
			public const string Table = "CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS";
			/// <summary>	Column Name of the Identifier in the database. </summary>
			public const string Identifier = "ID";
			/// <summary>	Column Name of the Label in the database. </summary>
			public const string Label = "LABEL";
			/// <summary>	Column Name of the ConnectionString in the database. </summary>
			public const string ConnectionString = "CONNECTION_STRING";
			/// <summary>	Column Name of the WindowsAuthentication in the database. </summary>
			public const string WindowsAuthentication = "IS_WINDOWS_AUTH";
			/// <summary>	Column Name of the SQLQuery in the database. </summary>
			public const string SQLQuery = "SQL_QUERY";
			/// <summary>	Column Name of the User in the database. </summary>
			public const string User = "USERNAME";
			/// <summary>	Column Name of the Password in the database. </summary>
			public const string Password = "PASSWORD";
			/// <summary>	Column Name of the AssetNameColumn in the database. </summary>
			public const string AssetNameColumn = "ASSET_NAME_COLUMN";
			/// <summary>	Column Name of the MapAssetType in the database. </summary>
			public const string MapAssetType = "MAP_ASSET_TYPE";
			/// <summary>	Column Name of the AssetTypeColumn in the database. </summary>
			public const string AssetTypeColumn = "ASSET_TYPE_COLUMN";
			/// <summary>	Column Name of the MapAssetOwner in the database. </summary>
			public const string MapAssetOwner = "MAP_OWNER";
			/// <summary>	Column Name of the OwnerFirstNameColumn in the database. </summary>
			public const string OwnerFirstNameColumn = "OWNER_FNAME_COLUMN";
			/// <summary>	Column Name of the OwnerLastNameColumn in the database. </summary>
			public const string OwnerLastNameColumn = "OWNER_LNAME_COLUMN";
			/// <summary>	Column Name of the OwnerEmailColumn in the database. </summary>
			public const string OwnerEmailColumn = "OWNER_EMAIL_COLUMN";
			/// <summary>	Column Name of the CreateOwner in the database. </summary>
			public const string CreateOwner = "CREATE_OWNER";
			/// <summary>	Column Name of the MappedColumns in the database. </summary>
			public const string MappedColumns = "MAPPED_COLUMNS";
			/// <summary>	Column Name of the Active in the database. </summary>
			public const string Active = "IS_ACTIVE";
			/// <summary>	Column Name of the AgentThreshold in the database. </summary>
			public const string AgentThreshold = "AGENT_THRESHOLD";
			/// <summary>	Column Name of the DateTimeLastSync in the database. </summary>
			public const string DateTimeLastSync = "DATE_LAST_RUN";
			/// <summary>	Column Name of the OverrideSchedule in the database. </summary>
			public const string OverrideSchedule = "OVERRIDE_SCHEDULE";
			/// <summary>	Column Name of the PendingDeletion in the database. </summary>
			public const string PendingDeletion = "PENDING_DELETION";
			/// <summary>	Column Name of the SyncFields in the database. </summary>
			public const string SyncFields = "SYNC_FIELDS";
			/// <summary>	Column Name of the DefaultOwnerIdentifier in the database. </summary>
			public const string DefaultOwnerIdentifier = "DEFAULT_OWNER";
			/// <summary>	Column Name of the DefaultAssetTypeIdentifier in the database. </summary>
			public const string DefaultAssetTypeIdentifier = "DEFAULT_ASSET_TYPE";

			/// <summary>
			/// Used to resolve a property name to its associated database column.  Optionally a table alias is the resolved column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">Contains the property name being resolved.</param>
			/// <param name="tableAlias">Table Alias to use instead of the actual table name.</param>
			/// <returns>Database column name associated with the property name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, columns are qualified with the table name itself.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Table;
				string tableColumnFormatString = tableAlias + ".";
		
				// Paths through DefaultOwner are resolved by the Customer definitions under the
				// alias "<Customer table>__DEFAULT_OWNER". This is the same alias that
				// AddJoinsForPropertyName gives the joined table, so the column and the join refer
				// to one alias.
				if (valueContainingPropertyName.StartsWith("DefaultOwner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwner.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(
						valueContainingPropertyName,
						String.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, DefaultOwnerIdentifier));
				}
				// Paths through DefaultAssetType are resolved the same way under the alias
				// "<AssetType table>__DEFAULT_ASSET_TYPE".
				if (valueContainingPropertyName.StartsWith("DefaultAssetType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultAssetType.", string.Empty);
					return AssetTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(
						valueContainingPropertyName,
						String.Format("{0}__{1}", AssetTypeProviderBase.DataDefinitionsBase.Table, DefaultAssetTypeIdentifier));
				}

				// A property matches only as the exact name or the name followed by a space, so a
				// trailing sort direction passes through. For example, "Label DESC" becomes
				// "CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS.LABEL DESC". A longer name that only
				// begins with a listed one, such as "UserX", does not match "User".
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableColumnFormatString + Identifier);
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
					return valueContainingPropertyName.Replace("Label", tableColumnFormatString + Label);
				if (valueContainingPropertyName.Equals("ConnectionString") || valueContainingPropertyName.StartsWith("ConnectionString "))
					return valueContainingPropertyName.Replace("ConnectionString", tableColumnFormatString + ConnectionString);
				if (valueContainingPropertyName.Equals("WindowsAuthentication") || valueContainingPropertyName.StartsWith("WindowsAuthentication "))
					return valueContainingPropertyName.Replace("WindowsAuthentication", tableColumnFormatString + WindowsAuthentication);
				if (valueContainingPropertyName.Equals("SQLQuery") || valueContainingPropertyName.StartsWith("SQLQuery "))
					return valueContainingPropertyName.Replace("SQLQuery", tableColumnFormatString + SQLQuery);
				if (valueContainingPropertyName.Equals("User") || valueContainingPropertyName.StartsWith("User "))
					return valueContainingPropertyName.Replace("User", tableColumnFormatString + User);
				if (valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
					return valueContainingPropertyName.Replace("Password", tableColumnFormatString + Password);
				if (valueContainingPropertyName.Equals("AssetNameColumn") || valueContainingPropertyName.StartsWith("AssetNameColumn "))
					return valueContainingPropertyName.Replace("AssetNameColumn", tableColumnFormatString + AssetNameColumn);
				if (valueContainingPropertyName.Equals("MapAssetType") || valueContainingPropertyName.StartsWith("MapAssetType "))
					return valueContainingPropertyName.Replace("MapAssetType", tableColumnFormatString + MapAssetType);
				if (valueContainingPropertyName.Equals("AssetTypeColumn") || valueContainingPropertyName.StartsWith("AssetTypeColumn "))
					return valueContainingPropertyName.Replace("AssetTypeColumn", tableColumnFormatString + AssetTypeColumn);
				if (valueContainingPropertyName.Equals("MapAssetOwner") || valueContainingPropertyName.StartsWith("MapAssetOwner "))
					return valueContainingPropertyName.Replace("MapAssetOwner", tableColumnFormatString + MapAssetOwner);
				if (valueContainingPropertyName.Equals("OwnerFirstNameColumn") || valueContainingPropertyName.StartsWith("OwnerFirstNameColumn "))
					return valueContainingPropertyName.Replace("OwnerFirstNameColumn", tableColumnFormatString + OwnerFirstNameColumn);
				if (valueContainingPropertyName.Equals("OwnerLastNameColumn") || valueContainingPropertyName.StartsWith("OwnerLastNameColumn "))
					return valueContainingPropertyName.Replace("OwnerLastNameColumn", tableColumnFormatString + OwnerLastNameColumn);
				if (valueContainingPropertyName.Equals("OwnerEmailColumn") || valueContainingPropertyName.StartsWith("OwnerEmailColumn "))
					return valueContainingPropertyName.Replace("OwnerEmailColumn", tableColumnFormatString + OwnerEmailColumn);
				if (valueContainingPropertyName.Equals("CreateOwner") || valueContainingPropertyName.StartsWith("CreateOwner "))
					return valueContainingPropertyName.Replace("CreateOwner", tableColumnFormatString + CreateOwner);
				if (valueContainingPropertyName.Equals("MappedColumns") || valueContainingPropertyName.StartsWith("MappedColumns "))
					return valueContainingPropertyName.Replace("MappedColumns", tableColumnFormatString + MappedColumns);
				if (valueContainingPropertyName.Equals("Active") || valueContainingPropertyName.StartsWith("Active "))
					return valueContainingPropertyName.Replace("Active", tableColumnFormatString + Active);
				if (valueContainingPropertyName.Equals("AgentThreshold") || valueContainingPropertyName.StartsWith("AgentThreshold "))
					return valueContainingPropertyName.Replace("AgentThreshold", tableColumnFormatString + AgentThreshold);
				if (valueContainingPropertyName.Equals("DateTimeLastSync") || valueContainingPropertyName.StartsWith("DateTimeLastSync "))
					return valueContainingPropertyName.Replace("DateTimeLastSync", tableColumnFormatString + DateTimeLastSync);
				if (valueContainingPropertyName.Equals("OverrideSchedule") || valueContainingPropertyName.StartsWith("OverrideSchedule "))
					return valueContainingPropertyName.Replace("OverrideSchedule", tableColumnFormatString + OverrideSchedule);
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", tableColumnFormatString + PendingDeletion);
				if (valueContainingPropertyName.Equals("SyncFields") || valueContainingPropertyName.StartsWith("SyncFields "))
					return valueContainingPropertyName.Replace("SyncFields", tableColumnFormatString + SyncFields);

				// Any property name not listed above raises NotSupportedException. The SQL text is
				// never built from an unknown name.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Used to determine joins that are required to join the tableName associated with the property name
			/// </summary>
			/// <param name="valueContainingPropertyName">The property name.</param>
			/// <param name="joins">Joins required to join the tableName associated with the property name</param>
			/// <param name="innerJoin">Determines if join should be an inner join or outer join</param>
			/// <param name="tableAlias">Alias of the table aliasing actual table name.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// With no alias given, the join's ON clause refers to this table by its own name.
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Table;
				string joinTableAlias = null;

				// innerJoin chooses INNER or LEFT OUTER. With LEFT OUTER, definitions whose
				// DEFAULT_OWNER is NULL stay in the result.
				if (valueContainingPropertyName.StartsWith("DefaultOwner."))
				{
					joinTableAlias = String.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, DefaultOwnerIdentifier);
					// A join is added only if no existing join string already contains this alias.
					// Several DefaultOwner properties in one query therefore share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// This produces, for example, " LEFT OUTER JOIN <Customer table> AS
						// <Customer table>__DEFAULT_OWNER ON <alias>.DEFAULT_OWNER = <Customer
						// table>__DEFAULT_OWNER.ID". The joined table's key is written with this
						// class's Identifier constant, "ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
						             (innerJoin ? "INNER" : "LEFT OUTER"),
                                     CustomerProviderBase.DataDefinitionsBase.Table,
						             joinTableAlias,
						             tableAlias,
						             DefaultOwnerIdentifier,
						             Identifier));
					}
					// The remaining path after "DefaultOwner." is passed to the Customer
					// definitions with the new alias. Joins for deeper properties are then chained
					// from that alias.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultOwner.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("DefaultAssetType."))
				{
					// The alias string here must match the one ResolvePropertyName uses for
					// DefaultAssetType.
					joinTableAlias = String.Format("{0}__{1}", AssetTypeProviderBase.DataDefinitionsBase.Table, DefaultAssetTypeIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
						             (innerJoin ? "INNER" : "LEFT OUTER"),
						             AssetTypeProviderBase.DataDefinitionsBase.Table,
						             joinTableAlias,
						             tableAlias,
						             DefaultAssetTypeIdentifier,
						             Identifier));
					}
				}
	
			}

			#region Identifier
			/// <summary>
			/// Identifier column in the database.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Identifier, ParameterType.Int32);
			#endregion
			#region Label
			/// <summary>
			/// Label column in the database.
			/// </summary>
			public static readonly ColumnInfo LabelColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Label, ParameterType.String, 255);
			#endregion
			#region ConnectionString
			/// <summary>
			/// ConnectionString column in the database.
			/// </summary>
			public static readonly ColumnInfo ConnectionStringColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.ConnectionString, ParameterType.String, 255);
			#endregion
			#region WindowsAuthentication
			/// <summary>
			/// WindowsAuthentication column in the database.
			/// </summary>
			public static readonly ColumnInfo WindowsAuthenticationColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.WindowsAuthentication, ParameterType.Boolean);
			#endregion
			#region SQLQuery
			/// <summary>
			/// SQLQuery column in the database.
			/// </summary>
			public static readonly ColumnInfo SQLQueryColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SQLQuery, ParameterType.String);
			#endregion
			#region User
			/// <summary>
			/// User column in the database.
			/// </summary>
			public static readonly ColumnInfo UserColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.User, ParameterType.String, 255);
			#endregion
			#region Password
			/// <summary>
			/// Password column in the database.
			/// </summary>
			public static readonly ColumnInfo PasswordColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Password, ParameterType.String, 255);
			#endregion
			#region AssetNameColumn
			/// <summary>
			/// AssetNameColumn column in the database.
			/// </summary>
			public static readonly ColumnInfo AssetNameColumnColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetNameColumn, ParameterType.String, 50);
			#endregion
			#region MapAssetType
			/// <summary>
			/// MapAssetType column in the database.
			/// </summary>
			public static readonly ColumnInfo MapAssetTypeColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetType, ParameterType.Boolean);
			#endregion
			#region AssetTypeColumn
			/// <summary>
			/// AssetTypeColumn column in the database.
			/// </summary>
			public static readonly ColumnInfo AssetTypeColumnColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AssetTypeColumn, ParameterType.String, 50);
			#endregion
			#region MapAssetOwner
			/// <summary>
			/// MapAssetOwner column in the database.
			/// </summary>
			public static readonly ColumnInfo MapAssetOwnerColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MapAssetOwner, ParameterType.Boolean);
			#endregion
			#region OwnerFirstNameColumn
			/// <summary>
			/// OwnerFirstNameColumn column in the database.
			/// </summary>
			public static readonly ColumnInfo OwnerFirstNameColumnColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerFirstNameColumn, ParameterType.String, 50);
			#endregion
			#region OwnerLastNameColumn
			/// <summary>
			/// OwnerLastNameColumn column in the database.
			/// </summary>
			public static readonly ColumnInfo OwnerLastNameColumnColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerLastNameColumn, ParameterType.String, 50);
			#endregion
			#region OwnerEmailColumn
			/// <summary>
			/// OwnerEmailColumn column in the database.
			/// </summary>
			public static readonly ColumnInfo OwnerEmailColumnColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OwnerEmailColumn, ParameterType.String, 50);
			#endregion
			#region CreateOwner
			/// <summary>
			/// CreateOwner column in the database.
			/// </summary>
			public static readonly ColumnInfo CreateOwnerColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.CreateOwner, ParameterType.Boolean);
			#endregion
			#region MappedColumns
			/// <summary>
			/// MappedColumns column in the database.
			/// </summary>
			public static readonly ColumnInfo MappedColumnsColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.MappedColumns, ParameterType.Xml);
			#endregion
			#region Active
			/// <summary>
			/// Active column in the database.
			/// </summary>
			public static readonly ColumnInfo ActiveColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.Active, ParameterType.Boolean);
			#endregion
			#region AgentThreshold
			/// <summary>
			/// AgentThreshold column in the database.
			/// </summary>
			public static readonly ColumnInfo AgentThresholdColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.AgentThreshold, ParameterType.Int32);
			#endregion
			#region DateTimeLastSync
			/// <summary>
			/// DateTimeLastSync column in the database.
			/// </summary>
			public static readonly ColumnInfo DateTimeLastSyncColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DateTimeLastSync, ParameterType.DateTime);
			#endregion
			#region OverrideSchedule
			/// <summary>
			/// OverrideSchedule column in the database.
			/// </summary>
			public static readonly ColumnInfo OverrideScheduleColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.OverrideSchedule, ParameterType.Boolean);
			#endregion
			#region PendingDeletion
			/// <summary>
			/// PendingDeletion column in the database.
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.PendingDeletion, ParameterType.Boolean);
			#endregion
			#region SyncFields
			/// <summary>
			/// SyncFields column in the database.
			/// </summary>
			public static readonly ColumnInfo SyncFieldsColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.SyncFields, ParameterType.Int32);
			#endregion
			#region DefaultOwnerIdentifier
			/// <summary>
			/// Customer entity's identifier is stored in this column.
			/// </summary>
			public static readonly ColumnInfo DefaultOwnerIdentifierColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultOwnerIdentifier, ParameterType.Int32);
			#endregion
			#region DefaultAssetTypeIdentifier
			/// <summary>
			/// AssetType entity's identifier is stored in this column.
			/// </summary>
			public static readonly ColumnInfo DefaultAssetTypeIdentifierColumn =
				new ColumnInfo(AssetRDBIntegrationDefinitionProviderBase.DataDefinitionsBase.DefaultAssetTypeIdentifier, ParameterType.Int32);
			#endregion
		}
		#endregion
	}
}
