/*
 * Maintains the Position ordering of service catalog rows as rows are deleted, inserted and
 * updated. Each of the three operations opens a transaction and does its own write: Insert and
 * Update use the base class, and Delete runs its own DELETE statement. Each then runs one UPDATE
 * that shifts the positions of the other rows, and finally commits or rolls back. Insert and
 * Update read the current state (the row count, or the stored position) before the transaction
 * begins, and pass it to UpdatePosition as the old position. The shared DataAccessService
 * parameter list is cleared after each statement, so parameters from one call do not carry into
 * the next.
 */
using System;
using System.Data;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// This type implements the ServiceCatalog provider.
	/// </summary>
	internal class ServiceCatalogProvider : ServiceCatalogProviderBase
	{	
		#region Public methods
		#region Delete
		/// <summary>
		/// Deletes an entry in the database, according to the supplied <see cref="ServiceCatalog.Identifier"/>.
		/// </summary>
		/// <param name="serviceCatalog">The <see cref="ServiceCatalog"/> to delete.</param>
		internal void Delete(ServiceCatalog serviceCatalog)
		{
			// Validation runs before BeginTransaction, so a rejected argument throws with no
			// transaction to roll back.
			ValidateEntity(serviceCatalog, "serviceCatalog");

			try
			{
				TransactionManager.BeginTransaction();

				serviceCatalog.LoadSpan.Position.Load = true;
				// Positions are closed up before the row itself is removed. The row's own position
				// is not greater than itself, so DeletePosition leaves that row untouched.
				DeletePosition(serviceCatalog);

				// Delete the entity
				DataAccessService.ClearParameters();

				StringBuilder deleteStatement = new StringBuilder("DELETE FROM " + DataDefinitions.Table + " WHERE " +
					DataDefinitions.Identifier + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, serviceCatalog.Identifier);
				DataAccessService.Execute(CommandType.Text, deleteStatement.ToString());

				// Commit the changes
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (FenvoliaConstraintException)
			{
				// A constraint violation is rolled back only when
				// ActiveTransaction.IsOuterTransaction() is true. Otherwise it is rethrown and the
				// active transaction is left to the code that opened it.
				if(TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction())
				{
					TransactionManager.ActiveTransaction.Rollback();
				}

				throw;
			}
			catch (Exception exception)
			{
				// Any other failure rolls back whatever transaction is active, passing the
				// exception to Rollback.
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}

				throw;
			}
			finally
			{
				// Runs on success and on failure, so no parameter from this delete is left on the
				// shared DataAccessService.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region Insert
		/// <summary>
		/// Inserts the provided <see cref="ServiceCatalog"/> into the database.
		/// </summary>
		/// <param name="serviceCatalog">The <see cref="ServiceCatalog"/> to insert.</param>
		internal override void Insert(ServiceCatalog serviceCatalog)
		{
			// The collection is loaded before the new row exists and outside the transaction, so
			// its Count is the number of rows already stored.
			ServiceCatalogCollection serviceCatalogs = ServiceCatalogCollectionService.Get(new ServiceCatalogLoadSpan(false));

			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(serviceCatalog);

				// A position inside the existing range is treated as a move from one past the end.
				// For example, with 3 rows at 1..3 and a new row at 2, UpdatePosition(row, 4) adds
				// 1 to the rows at 2 and 3, giving 3 and 4. A position greater than the count
				// leaves the other rows unchanged.
				if (serviceCatalog.Position <= serviceCatalogs.Count)
				{
					UpdatePosition(serviceCatalog, serviceCatalogs.Count + 1);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception exception)
			{
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}

				throw;
			}
		}
		#endregion
		
		#region Update
		/// <summary>
		/// Updates the provided <see cref="ServiceCatalog"/> as an entry in the database.
		/// </summary>
		/// <param name="serviceCatalog">The <see cref="ServiceCatalog"/> to update.</param>
		internal override void Update(ServiceCatalog serviceCatalog)
		{
			ServiceCatalogLoadSpan loadSpan = new ServiceCatalogLoadSpan(false);
			loadSpan.Position.Load = true;
			// The stored position is read before base.Update overwrites it, using a load span that
			// loads Position.
			ServiceCatalog oldServiceCatalog = Get(serviceCatalog.Identifier, loadSpan);

			serviceCatalog.LoadSpan.Position.Load = true;

			try
			{
				TransactionManager.BeginTransaction();

				base.Update(serviceCatalog);

				// Positions shift only when the row moved. For equal positions, UpdatePosition's
				// second branch would match no rows anyway.
				if (serviceCatalog.Position != oldServiceCatalog.Position)
				{
					UpdatePosition(serviceCatalog, oldServiceCatalog.Position);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception exception)
			{
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}

				throw;
			}
		}
		#endregion

		#region UpdatePosition
		/// <summary>
		/// Shifts the rows between the old and the new slot by one, excluding the moved row by
		/// identifier. For example, moving from 5 to 2 adds 1 to the rows at 2..4, which become
		/// 3..5. Moving from 2 to 5 subtracts 1 from the rows at 3..5, which become 2..4.
		/// </summary>
		private void UpdatePosition(ServiceCatalog serviceCatalog, int oldPosition)
		{
			StringBuilder statement = new StringBuilder("UPDATE ");
			
			statement.Append(DataDefinitions.Table);
			statement.Append(" SET ");
			statement.Append(DataDefinitions.Position);
			statement.Append(" = ");
			statement.Append(DataDefinitions.Position);

			if (serviceCatalog.Position < oldPosition)
			{
				statement.Append(" + 1 WHERE ");
				statement.Append(DataDefinitions.Position);
				statement.Append(" >= @newPosition AND ");
				statement.Append(DataDefinitions.Position);
				statement.Append(" < @oldPosition");
			}
			else
			{
				statement.Append(" - 1 WHERE ");
				statement.Append(DataDefinitions.Position);
				statement.Append(" <= @newPosition AND ");
				statement.Append(DataDefinitions.Position);
				statement.Append(" > @oldPosition");
			}
			
			statement.Append(" AND ");
			statement.Append(DataDefinitions.Identifier);
			statement.Append(" != @identifier");

			try
			{
				// Update the corresponding entries in the database
				DataAccessService.AddParameter("@identifier", DataDefinitions.PositionColumn, serviceCatalog.Identifier);
				DataAccessService.AddParameter("@newPosition", DataDefinitions.PositionColumn, serviceCatalog.Position);
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, oldPosition);
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Closes the gap a removed row leaves. For example, with rows at 1..4 and a delete at 2,
		/// the rows at 3 and 4 become 2 and 3.
		/// </summary>
		private void DeletePosition(ServiceCatalog serviceCatalog)
		{
			StringBuilder statement = new StringBuilder("UPDATE ");
			
			statement.Append(DataDefinitions.Table);
			statement.Append(" SET ");
			statement.Append(DataDefinitions.Position);
			statement.Append(" = ");
			statement.Append(DataDefinitions.Position);
			statement.Append(" - 1 WHERE ");
			statement.Append(DataDefinitions.Position);
			statement.Append(" > @oldPosition");

			try
			{
				// Update the corresponding entries in the database
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, serviceCatalog.Position);
				DataAccessService.Execute(CommandType.Text, statement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		#endregion
		
		#region DataDefinitions class
		/// <summary>
		/// Adds to the shared definitions the table name and the two integer column descriptors of
		/// the SERVICE_CATALOG_GROUPS_WITH_ACCESS table.
		/// </summary>
		internal class DataDefinitions : DataDefinitionsBase
		{
			#region GroupServiceCatalogs
			public const string GroupServiceCatalogsTable = "SERVICE_CATALOG_GROUPS_WITH_ACCESS";
			public const string GroupServiceCatalogsGroupIdentifier = "ID_GROUP_WITH_ACCESS";
			public const string GroupServiceCatalogsServiceCatalogIdentifier = "ID_SERVICE_CATALOG";
			public static readonly ColumnInfo GroupServiceCatalogsGroupIdentifierColumn = new ColumnInfo("ID_GROUP_WITH_ACCESS", ParameterType.Int);
			public static readonly ColumnInfo GroupServiceCatalogsServiceCatalogIdentifierColumn = new ColumnInfo("ID_SERVICE_CATALOG", ParameterType.Int);
			#endregion
		}
		#endregion
	}
}
