/*
 * Keeps purchase statuses in a gap-free order held in the Position column as rows are deleted,
 * inserted and updated. Delete, Insert and Update each open a transaction through
 * TransactionManager, write the row itself, then call UpdatePosition or DeletePosition to shift
 * the positions of the other rows by one. All SQL goes through the shared DataAccessService
 * parameter list, which is cleared after each statement so parameters from one command do not
 * carry into the next. A row that becomes pending deletion leaves the ordering and closes its gap,
 * and a row that stops being pending deletion is placed back into it.
 */
using System;
using System.Data;
using System.Text;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provider Class for PurchaseStatus Entities.
	/// </summary>
	internal class PurchaseStatusProvider : PurchaseStatusProviderBase
	{
		#region Class DataDefinitions

		/// <summary>
		/// Defines database schema details for the PurchaseStatus provider.
		/// </summary>
		internal new class DataDefinitions : PurchaseStatusProviderBase.DataDefinitionsBase
		{
			#region Constants

			public const String EudStatusToDisplayTable = "EUD_PURCHASE_STATUSES_TO_DISPLAY";
			public const String EudStatusToDisplayStatusColumn = "ID_STATUS";
			public const String EUDStatusToDisplayEudColumn = "ID_CONFIG_EUD";

			#endregion Constants
		}

		#endregion Class DataDefinitions

		#region Delete Method

		/// <summary>
		/// Deletes a PurchaseStatus object.
		/// </summary>
		internal new void Delete(PurchaseStatus purchaseStatus)
		{
			ValidateEntity(purchaseStatus, "purchaseStatus");

			// Check to see whether we need to touch position or not
			purchaseStatus.LoadSpan.PendingDeletion.Load = true;
			purchaseStatus.LoadSpan.Position.Load = true;
			Boolean shouldUpdatePosition = false;

			// If not dirty, use that info, otherwise load from provider
			if ((purchaseStatus.PendingDeletion == false) &&
					(purchaseStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty))
			{
				// A row that is not pending deletion still holds a place in the ordering, so
				// removing it must close the gap; the in-memory flag is used here because it has
				// not been changed.
				shouldUpdatePosition = true;
			}
			else
			{
				// Otherwise the flag was changed in memory or reads as pending, so the stored
				// value decides: only a row saved as not pending deletion holds a position.
				PurchaseStatusLoadSpan loadSpan = new PurchaseStatusLoadSpan(false);
				loadSpan.PendingDeletion.Load = true;
				PurchaseStatus savedPurchaseStatus = Get(purchaseStatus.Identifier, loadSpan);
				shouldUpdatePosition = (savedPurchaseStatus.PendingDeletion == false);
			}

			try
			{
				TransactionManager.BeginTransaction();

				if (shouldUpdatePosition)
				{
					// Moves every row above this one's position down by one, e.g. deleting
					// position 3 of 5 turns positions 4 and 5 into 3 and 4.
					DeletePosition(purchaseStatus);
					DataAccessService.ClearParameters();
				}

				// Remove this object
				String deleteParameter = "@identifier";
				String deleteSql = String.Format("DELETE FROM {0} WHERE {1} = {2}",
					DataDefinitions.Table,
					DataDefinitions.Identifier,
					deleteParameter);

				DataAccessService.AddParameter(deleteParameter, DataDefinitions.IdentifierColumn,
					purchaseStatus.Identifier);
				DataAccessService.Execute(CommandType.Text,
					deleteSql.ToString());

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (FenvoliaConstraintException)
			{
				// A constraint failure is rolled back here only when this call owns the outermost
				// transaction, leaving an enclosing caller's transaction for that caller to
				// handle; the exception is rethrown either way.
				if ((TransactionManager.InTransaction == true) &&
					(TransactionManager.ActiveTransaction.IsOuterTransaction() == true))
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
				throw;
			}
			catch (Exception exception)
			{
				// A non-constraint exception occurred, so rollback database changes and forward error
				if (TransactionManager.InTransaction == true)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}
				throw;
			}
			finally
			{
				// Runs on success and failure alike because the parameter list is shared by later
				// commands.
				DataAccessService.ClearParameters();
			}
		}

		#endregion Delete Method

		#region Insert Method

		/// <summary>
		/// Save a PurchaseStatus object.
		/// </summary>
		internal override void Insert(PurchaseStatus purchaseStatus)
		{
			// Load how many purchaseStatuss there are which is effectively the max(position)
			PurchaseStatusCollection purchaseStatusCollection = PurchaseStatusCollectionService.Get(
				new PurchaseStatusLoadSpan(false));

			try
			{
				TransactionManager.BeginTransaction();

				base.Insert(purchaseStatus);

				// Update positions if need be
				if (purchaseStatus.Position <= purchaseStatusCollection.Count)
				{
					// The count is read before the insert, so Count + 1 stands for the slot at the
					// end. UpdatePosition then moves up every row at or after the new position,
					// e.g. with 4 rows and a new row at 2, rows at 2, 3 and 4 become 3, 4 and 5.
					UpdatePosition(purchaseStatus, purchaseStatusCollection.Count + 1);
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception exception)
			{
				if (TransactionManager.InTransaction == true)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}
				throw;
			}
		}
		#endregion Insert Method

		#region Update Method

		/// <summary>
		/// Update a PurchaseStatus object
		/// </summary>
		internal override void Update(PurchaseStatus purchaseStatus)
		{
			// Loads the saved purchaseStatus to compare changes for position
			PurchaseStatusLoadSpan loadSpan = new PurchaseStatusLoadSpan(false);
			loadSpan.PendingDeletion.Load = true;
			loadSpan.Position.Load = true;
			// The stored row is read before saving, so its old Position and PendingDeletion can be
			// compared with the new values.
			PurchaseStatus savedPurchaseStatus = base.Get(purchaseStatus.Identifier, loadSpan);

			// Determine if we are going to update this purchaseStatus's position
			purchaseStatus.LoadSpan.PendingDeletion.Load = true;
			purchaseStatus.LoadSpan.Position.Load = true;

			try
			{
				TransactionManager.BeginTransaction();

				// Save this object
				base.Update(purchaseStatus);

				if ((purchaseStatus.PendingDeletion == true) &&
						(savedPurchaseStatus.PendingDeletion == false))
				{
					// Newly marked pending deletion: the row leaves the ordering and the rows
					// above it move down.
					DeletePosition(purchaseStatus);
				}
				else if ((purchaseStatus.PendingDeletion == false) &&
						(savedPurchaseStatus.PendingDeletion == true))
				{
					// Load how many purchaseStatus's there are which is effectively the max(position)
					PurchaseStatusCollection purchaseStatusCollection = PurchaseStatusCollectionService.Get(
						new PurchaseStatusLoadSpan(false));

					if (purchaseStatus.Position <= purchaseStatusCollection.Count)
					{
						// Newly restored: handled like an insert at the end, moving rows from its
						// position onward up by one.
						UpdatePosition(purchaseStatus, purchaseStatusCollection.Count + 1);
					}
				}
				else if (purchaseStatus.Position != savedPurchaseStatus.Position)
				{
					// Moved within the ordering: the rows between the old and new position each
					// shift one step toward the old slot.
					UpdatePosition(purchaseStatus, savedPurchaseStatus.Position);
				}

				// Commit the Transaction
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception exception)
			{
				if (TransactionManager.InTransaction == true)
				{
					TransactionManager.ActiveTransaction.Rollback(exception);
				}
				throw;
			}
		}
		#endregion Update Method

		#region Positioning Logic

		/// <summary>
		/// Moves the rows between a new and an old position one step, so the entity can take its
		/// new position. If new is less than old, rows in [new, old) go up by one; otherwise rows
		/// in (old, new] go down by one. Moving from 5 to 2 turns 2, 3 and 4 into 3, 4 and 5, and
		/// moving from 2 to 5 turns 3, 4 and 5 into 2, 3 and 4. The entity's own row is left out by
		/// its identifier because it already holds the new position when this runs.
		/// </summary>
		private void UpdatePosition(PurchaseStatus purchaseStatus, Int32 oldPosition)
		{
			StringBuilder sqlStatement = new StringBuilder("UPDATE ");
			sqlStatement.Append(DataDefinitions.Table);
			sqlStatement.Append(" SET ");
			sqlStatement.Append(DataDefinitions.Position);
			sqlStatement.Append(" = ");
			sqlStatement.Append(DataDefinitions.Position);

			if (purchaseStatus.Position < oldPosition)
			{
				sqlStatement.Append(" + 1 WHERE ");
				sqlStatement.Append(DataDefinitions.Position);
				sqlStatement.Append(" >= @newPosition AND ");
				sqlStatement.Append(DataDefinitions.Position);
				sqlStatement.Append(" < @oldPosition");
			}
			else
			{
				sqlStatement.Append(" - 1 WHERE ");
				sqlStatement.Append(DataDefinitions.Position);
				sqlStatement.Append(" <= @newPosition AND ");
				sqlStatement.Append(DataDefinitions.Position);
				sqlStatement.Append(" > @oldPosition");
			}

			// Leave this object out of the shift
			sqlStatement.Append(" AND ");
			sqlStatement.Append(DataDefinitions.Identifier);
			sqlStatement.Append(" != @identifier");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitions.PositionColumn,
					purchaseStatus.Identifier);
				DataAccessService.AddParameter("@newPosition", DataDefinitions.PositionColumn,
					purchaseStatus.Position);
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn,
					oldPosition);
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Closes the gap left by an entity leaving the ordering by moving every row above its
		/// position down by one.
		/// </summary>
		private void DeletePosition(PurchaseStatus purchaseStatus)
		{
			StringBuilder sqlStatement = new StringBuilder("UPDATE ");
			sqlStatement.Append(DataDefinitions.Table);
			sqlStatement.Append(" SET ");
			sqlStatement.Append(DataDefinitions.Position);
			sqlStatement.Append(" = ");
			sqlStatement.Append(DataDefinitions.Position);
			sqlStatement.Append(" - 1 WHERE ");
			sqlStatement.Append(DataDefinitions.Position);
			sqlStatement.Append(" > @oldPosition");

			try
			{
				DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn,
						purchaseStatus.Position);
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion Positioning Logic

	}
}
