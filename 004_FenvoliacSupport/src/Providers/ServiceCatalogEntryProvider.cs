/*
 * Deletes, inserts and updates service catalog entries, and adds or removes rows in the
 * dependencies table. Along the way it shifts the Position numbers of a catalog's parentless
 * entries to open or close slots. Insert and Update wrap the base write and any renumbering in one
 * transaction that rolls back and rethrows on failure, while Delete renumbers first and then
 * removes the row. Each SQL command is assembled with StringBuilder and gets its values through
 * DataAccessService parameters. These are cleared in finally blocks so they do not leak into the
 * next command.
 */
using System;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using ColumnInfo = Fenvolia.Data.Access.ColumnInfo;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides services for loading and modifying <see cref="ServiceCatalogEntry"/> entities.
	/// </summary>
	internal class ServiceCatalogEntryProvider : Generated.ServiceCatalogEntryProviderBase
	{
		internal void Delete(ServiceCatalogEntry serviceCatalogEntry)
		{
			ValidateEntity(serviceCatalogEntry, "serviceCatalogEntry");

			// Marks Parent for loading before Parent.IsNew is read below.
			serviceCatalogEntry.LoadSpan.Parent.Load = true;

			// Renumbering happens only when Parent reports IsNew. The SQL in DeletePosition
			// likewise limits itself to rows whose parent identifier is null.
			if (serviceCatalogEntry.Parent.IsNew)
			{
				// Position and ServiceCatalog are loaded so DeletePosition closes the gap at the
				// stored position in the entry's catalog before the row itself is removed.
				serviceCatalogEntry.LoadSpan.Position.Load = true;
				serviceCatalogEntry.LoadSpan.ServiceCatalog.Load = true;

				DeletePosition(serviceCatalogEntry);

				DataAccessService.ClearParameters();
			}

			StringBuilder deleteCommandBuilder = new StringBuilder("DELETE FROM ");
			deleteCommandBuilder.Append(DataDefinitions.Table);
			deleteCommandBuilder.Append(" WHERE ");
			deleteCommandBuilder.Append(DataDefinitions.Identifier);
			deleteCommandBuilder.Append(" = @identifier");

			try
			{
				// The parameters are cleared in finally, so they are dropped even if Execute
				// throws.
				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceCatalogEntry.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, deleteCommandBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal override void Insert(ServiceCatalogEntry serviceCatalogEntry)
		{
			// RootServices is marked for loading so its Count is available for the position check
			// after the base insert.
			serviceCatalogEntry.LoadSpan.ServiceCatalog.RootServices.Load = true;

			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(serviceCatalogEntry);

				// Example: with a Count of 3 and a new Position of 2, UpdatePosition gets an old
				// position of 4. It shifts the entries at positions 2 and 3 to 3 and 4, leaving
				// slot 2 for the new entry. A Position greater than Count needs no shift.
				if (serviceCatalogEntry.Parent.IsNew && 
					(serviceCatalogEntry.Position <= serviceCatalogEntry.ServiceCatalog.RootServices.Count))
				{
					UpdatePosition(serviceCatalogEntry, serviceCatalogEntry.ServiceCatalog.RootServices.Count + 1);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				// BeginTransaction itself may have failed, so rollback is attempted only when a
				// transaction is active. The caught exception is rethrown in every case.
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				throw;
			}
		}

		internal override void Update(ServiceCatalogEntry serviceCatalogEntry)
		{
			// A separate load span with only Position enabled reads the stored position before the
			// base update overwrites it.
			ServiceCatalogEntryLoadSpan positionLoadSpan = new ServiceCatalogEntryLoadSpan(false);
			positionLoadSpan.Position.Load = true;

			ServiceCatalogEntry existingServiceCatalogEntry = Get(serviceCatalogEntry.Identifier, positionLoadSpan);

			// The IsNew check below needs Parent. UpdatePosition needs Position and
			// ServiceCatalog, from which it reads the catalog identifier.
			serviceCatalogEntry.LoadSpan.Position.Load = true;
			serviceCatalogEntry.LoadSpan.ServiceCatalog.Load = true;
			serviceCatalogEntry.LoadSpan.Parent.Load = true;

			try
			{
				TransactionManager.BeginTransaction();

				base.Update(serviceCatalogEntry);

				// Example: moving from 5 to 2 shifts positions 2 to 4 up by one. Moving from 2 to
				// 5 shifts positions 3 to 5 down by one. In both cases the target slot is freed
				// and the old slot is closed.
				if (serviceCatalogEntry.Parent.IsNew && 
				    (serviceCatalogEntry.Position != existingServiceCatalogEntry.Position))
				{
					UpdatePosition(serviceCatalogEntry, existingServiceCatalogEntry.Position);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception ex)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				throw;
			}
		}

		internal void AddDependency(ServiceCatalogEntry dependent, ServiceCatalogEntry dependee)
		{
			ValidateEntity(dependent, "dependent");
			ValidateEntity(dependee, "dependee");

			StringBuilder insertBuilder = new StringBuilder();
			// The insert runs only when the pair is not already present, so adding the same
			// dependency twice leaves a single row.
			insertBuilder.Append("IF((SELECT COUNT(*) FROM ");
			insertBuilder.Append(DataDefinitions.DependenciesTable);
			insertBuilder.Append(" WHERE ");
			insertBuilder.Append(DataDefinitions.DependentIdentifier);
			insertBuilder.Append(" = @dependentIdentifier AND ");
			insertBuilder.Append(DataDefinitions.DependeeIdentifier);
			insertBuilder.Append(" = @dependeeIdentifier) = 0)");
			insertBuilder.Append("INSERT INTO ");
			insertBuilder.Append(DataDefinitions.DependenciesTable);
			insertBuilder.Append(" ( ");
			insertBuilder.Append(DataDefinitions.DependentIdentifier);
			insertBuilder.Append(", ");
			insertBuilder.Append(DataDefinitions.DependeeIdentifier);
			insertBuilder.Append(" ) VALUES ( @dependentIdentifier, @dependeeIdentifier )");

			try
			{
				DataAccessService.AddParameter("@dependentIdentifier", DataDefinitions.DependentIdentifierColumn, dependent.Identifier);
				DataAccessService.AddParameter("@dependeeIdentifier", DataDefinitions.DependeeIdentifierColumn, dependee.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, insertBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		internal void RemoveDependency(ServiceCatalogEntry dependent, ServiceCatalogEntry dependee)
		{
			ValidateEntity(dependent, "dependent");
			ValidateEntity(dependee, "dependee");

			// Deleting a pair that is not stored matches no rows.
			StringBuilder deleteBuilder = new StringBuilder("DELETE FROM ");
			deleteBuilder.Append(DataDefinitions.DependenciesTable);
			deleteBuilder.Append(" WHERE ");
			deleteBuilder.Append(DataDefinitions.DependentIdentifier);
			deleteBuilder.Append(" = @dependentIdentifier AND ");
			deleteBuilder.Append(DataDefinitions.DependeeIdentifier);
			deleteBuilder.Append(" = @dependeeIdentifier");

			try
			{
				DataAccessService.AddParameter("@dependentIdentifier", DataDefinitions.DependentIdentifierColumn, dependent.Identifier);
				DataAccessService.AddParameter("@dependeeIdentifier", DataDefinitions.DependeeIdentifierColumn, dependee.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, deleteBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		private void UpdatePosition(ServiceCatalogEntry serviceCatalogEntry, int oldPosition)
		{
			StringBuilder updateBuilder = new StringBuilder("UPDATE ");
			updateBuilder.Append(DataDefinitions.Table);
			updateBuilder.Append(" SET ");
			updateBuilder.Append(DataDefinitions.Position);
			updateBuilder.Append(" = ");
			updateBuilder.Append(DataDefinitions.Position);

			// A new position below the old one means the entry moved toward the front, so entries
			// from new up to but not including old get plus one. Otherwise entries above old up to
			// and including new get minus one.
			if (serviceCatalogEntry.Position < oldPosition)
			{
				updateBuilder.Append(" + 1 WHERE ");
				updateBuilder.Append(DataDefinitions.Position);
				updateBuilder.Append(" >= @newPosition AND ");
				updateBuilder.Append(DataDefinitions.Position);
				updateBuilder.Append(" < @oldPosition");
			}
			else
			{
				updateBuilder.Append(" - 1 WHERE ");
				updateBuilder.Append(DataDefinitions.Position);
				updateBuilder.Append(" <= @newPosition AND ");
				updateBuilder.Append(DataDefinitions.Position);
				updateBuilder.Append(" > @oldPosition");
			}

			// Excluding the entry itself keeps its freshly written Position from being shifted
			// along with its neighbours.
			updateBuilder.Append(" AND ");
			updateBuilder.Append(DataDefinitions.Identifier);
			updateBuilder.Append(" != @identifier");

			// Only parentless entries of the same catalog are renumbered, so entries with a parent
			// keep their positions.
			updateBuilder.AppendFormat(" AND {0} = @serviceCatalogID", DataDefinitionsBase.ServiceCatalogIdentifier);
			updateBuilder.AppendFormat(" AND {0} IS NULL", DataDefinitionsBase.ParentIdentifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.PositionColumn, serviceCatalogEntry.Identifier);
				DataAccessService.AddParameter("@newPosition", DataDefinitions.PositionColumn, serviceCatalogEntry.Position);
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, oldPosition);
				DataAccessService.AddParameter("@serviceCatalogID", DataDefinitions.ServiceCatalogIdentifierColumn, serviceCatalogEntry.ServiceCatalog.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, updateBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		private void DeletePosition(ServiceCatalogEntry serviceCatalogEntry)
		{
			StringBuilder updateBuilder = new StringBuilder("UPDATE ");
			updateBuilder.Append(DataDefinitions.Table);
			updateBuilder.Append(" SET ");
			updateBuilder.Append(DataDefinitions.Position);
			updateBuilder.Append(" = ");
			updateBuilder.Append(DataDefinitions.Position);
			updateBuilder.Append(" - 1 WHERE ");
			updateBuilder.Append(DataDefinitions.Position);
			updateBuilder.Append(" > @oldPosition");

			updateBuilder.AppendFormat(" AND {0} = @serviceCatalogID", DataDefinitionsBase.ServiceCatalogIdentifier);
			updateBuilder.AppendFormat(" AND {0} IS NULL", DataDefinitionsBase.ParentIdentifier);

			try
			{
				// The entry's stored Position is the gap to close, and each later parentless entry
				// in the catalog moves down by one. For example, deleting position 3 of 5 turns 4
				// and 5 into 3 and 4.
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, serviceCatalogEntry.Position);
				DataAccessService.AddParameter("@serviceCatalogID", DataDefinitions.ServiceCatalogIdentifierColumn, serviceCatalogEntry.ServiceCatalog.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, updateBuilder.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Extends the generated names with the group-access and dependency tables. The collection
		/// provider's private DataDefinitions inherits these names.
		/// </summary>
		internal class DataDefinitions : Generated.ServiceCatalogEntryProviderBase.DataDefinitionsBase
		{
			public const string GroupServiceCatalogEntriesTable = "SERVICE_CATALOG_ENTRY_GROUPS_WITH_ACCESS";
			public const string GroupServiceCatalogEntriesGroupIdentifier = "ID_GROUP_WITH_ACCESS";
			public const string GroupServiceCatalogEntriesServiceCatalogEntryIdentifier = "ID_SERVICE_CATALOG_ENTRY";
			public const string DependenciesTable = "SERVICE_CATALOG_ENTRY_DEPENDENCIES";
			public const string DependentIdentifier = "ID_DEPENDENT";
			public const string DependeeIdentifier = "ID_DEPENDEE";

			public static readonly ColumnInfo GroupServiceCatalogEntriesGroupIdentifierColumn = new ColumnInfo(GroupServiceCatalogEntriesGroupIdentifier, ParameterType.UInt64);

			public static readonly ColumnInfo GroupServiceCatalogEntriesServiceCatalogEntryIdentifierColumn = new ColumnInfo(GroupServiceCatalogEntriesServiceCatalogEntryIdentifier, ParameterType.UInt64);

			/// <summary>
			/// Both dependency columns are bound as UInt64 values that carry entry identifiers.
			/// </summary>
			public static readonly ColumnInfo DependentIdentifierColumn = new ColumnInfo(DependentIdentifier, ParameterType.UInt64);
			public static readonly ColumnInfo DependeeIdentifierColumn = new ColumnInfo(DependeeIdentifier, ParameterType.UInt64);
		}
	}
}
