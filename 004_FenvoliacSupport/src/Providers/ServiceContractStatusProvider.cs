#region

using System;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;

#endregion

namespace Fenvolia.cSupport.Providers {
    /// <summary>
    ///   Provides ways to access, insert, update or delete the ServiceContractStatus information.
    ///   This will be a generated class that can be changed with custom logic to achieve the desired functionality.
    ///   This class will not be regenerated again once the file is present in the project and the following comment is not present.
    ///   This is a generated class that can not be changed, all modifications should be in ServiceContractStatusProvider.
    /// </summary>
    internal class ServiceContractStatusProvider : ServiceContractStatusProviderBase {
        #region Public Methods

        /// <summary>
        ///   Deletes the given ServiceContractStatus from the database.
        /// </summary>
        /// <param name="serviceContractStatus">
        ///   The ServiceContractStatus that contains the information to be deleted.
        /// </param>
        internal void Delete(ServiceContractStatus serviceContractStatus) {
            ValidateEntity(serviceContractStatus, "serviceContractStatus");

            serviceContractStatus.LoadSpan.PendingDeletion.Load = true;
            serviceContractStatus.LoadSpan.Position.Load = true;

            var handlePosition = false;

            // The in-memory flag may differ from the stored one. A status whose stored row is
            // already pending deletion had its position gap closed when it was flagged in Update.
            // Closing it again would shift the other statuses down twice.
            if (serviceContractStatus.PendingDeletion ||
                serviceContractStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty) {
                // need to get the database's version of pending deletion to see what our old factor was
                var loadSpan = new ServiceContractStatusLoadSpan(false);
                loadSpan.PendingDeletion.Load = true;
                var check = Get(serviceContractStatus.Identifier, loadSpan);
                handlePosition = !check.PendingDeletion;
            } else {
                // The status is not pending deletion in memory and the flag is unchanged, so its
                // position is still part of the sequence.
                handlePosition = true;
            }

            try {
                TransactionManager.BeginTransaction();

                // Statuses above the removed one move down one. With positions 1 to 5 and position
                // 3 deleted, 4 and 5 become 3 and 4. The in-memory Position is used, not the
                // stored one.
                if (handlePosition) {
                    DeletePosition(serviceContractStatus);
                    // This makes sure the delete statement starts with only its own parameter.
                    DataAccessService.ClearParameters();
                }

                const string deleteStoredProcedure = "DELETE FROM SERVICE_CONTRACT_STATUSES WHERE ID = @identifier";

                DataAccessService.AddParameter("@identifier", ServiceContractStatusProviderBase.DataDefinitionsBase.IdentifierColumn, serviceContractStatus.Identifier);
                DataAccessService.Execute(CommandType.Text, deleteStoredProcedure.ToString());

                TransactionManager.ActiveTransaction.Commit();
            } catch (FenvoliaConstraintException) {
                // A constraint violation is rolled back here only by the outermost transaction.
                // Inside a nested transaction it is rethrown without a rollback at this level.
                if (TransactionManager.InTransaction && TransactionManager.ActiveTransaction.IsOuterTransaction()) {
                    TransactionManager.ActiveTransaction.Rollback();
                }

                throw;
            } catch (Exception ex) {
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            } finally {
                // Parameters are cleared on every exit so no leftover ones reach the next command
                // on the shared data access service.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        ///   Writes a new record to the database.
        /// </summary>
        /// <param name="serviceContractStatus">
        ///   The ServiceContractStatus that contains the information to be inserted into the database.
        /// </param>
        internal override void Insert(ServiceContractStatus serviceContractStatus) {
            // The count is taken before the new row exists, so it covers only the earlier
            // statuses.
            var list = ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(false));

            try {
                TransactionManager.BeginTransaction();

                base.Insert(serviceContractStatus);

                // A position inside the existing range is handled as a move from one past the end.
                // With 4 statuses and a new one at 2, old position 5 shifts 2, 3, 4 up to 3, 4, 5.
                // A position beyond the count is appended with no shift.
                if (serviceContractStatus.Position <= list.Count) {
                    UpdatePosition(serviceContractStatus, list.Count + 1);
                }

                TransactionManager.ActiveTransaction.Commit();
            } catch (Exception ex) {
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
        }

        /// <summary>
        ///   Writes the changed information back to the database.
        /// </summary>
        /// <param name="serviceContractStatus">The ServiceContractStatus that contains the changed information.</param>
        internal override void Update(ServiceContractStatus serviceContractStatus) {
            var loadSpan = new ServiceContractStatusLoadSpan(false);
            loadSpan.PendingDeletion.Load = true;
            loadSpan.Position.Load = true;
            // The stored values are read before the write, so the old flag and position can be
            // compared afterwards.
            var oldValue = Get(serviceContractStatus.Identifier, loadSpan);

            serviceContractStatus.LoadSpan.PendingDeletion.Load = true;
            serviceContractStatus.LoadSpan.Position.Load = true;

            try {
                TransactionManager.BeginTransaction();

                base.Update(serviceContractStatus);

                // A status just marked pending deletion leaves the sequence, and the statuses
                // above it close the gap.
                if (serviceContractStatus.PendingDeletion && !oldValue.PendingDeletion) {
                    DeletePosition(serviceContractStatus);
                } else if (!serviceContractStatus.PendingDeletion && oldValue.PendingDeletion) {
                    var list = ServiceContractStatusCollectionService.Get(new ServiceContractStatusLoadSpan(false));

                    if (serviceContractStatus.Position <= list.Count) {
                        UpdatePosition(serviceContractStatus, list.Count + 1);
                    }
                } else if (serviceContractStatus.Position != oldValue.Position) {
                    // This runs only when the pending deletion state is unchanged. The row was
                    // written first, and UpdatePosition skips its own ID, so only the other rows
                    // shift.
                    UpdatePosition(serviceContractStatus, oldValue.Position);
                }

                TransactionManager.ActiveTransaction.Commit();
            } catch (Exception ex) {
                if (TransactionManager.InTransaction) {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///   Private helper method to update the skip component of the position
        /// </summary>
        /// <param name="serviceContractStatus">
        ///   The status to update
        /// </param>
        /// <param name="oldPosition">
        ///   The previous position of contractStatus
        /// </param>
        private void UpdatePosition(ServiceContractStatus serviceContractStatus, int oldPosition) {
            var updatePosition = new StringBuilder("UPDATE ");
            updatePosition.Append("SERVICE_CONTRACT_STATUSES");
            updatePosition.Append(" SET ");
            updatePosition.Append("POSITION");
            updatePosition.Append(" = ");
            updatePosition.Append("POSITION");

            // Moving up, from 5 to 2, makes rows 2 to 4 each go up one. Moving down, from 2 to 5,
            // makes rows 3 to 5 each go down one. Equal positions fall to the else branch, whose
            // range is empty, so no row changes.
            if (serviceContractStatus.Position < oldPosition) {
                updatePosition.Append(" + 1 WHERE ");
                updatePosition.Append("POSITION");
                updatePosition.Append(" >= @newPosition AND ");
                updatePosition.Append("POSITION");
                updatePosition.Append(" < @oldPosition");
            } else {
                updatePosition.Append(" - 1 WHERE ");
                updatePosition.Append("POSITION");
                updatePosition.Append(" <= @newPosition AND ");
                updatePosition.Append("POSITION");
                updatePosition.Append(" > @oldPosition");
            }
            updatePosition.Append(" AND ");
            updatePosition.Append("ID");
            // The moved row already holds its new position and must not be shifted with the
            // others.
            updatePosition.Append(" != @identifier");

            try {
                DataAccessService.AddParameter("@identifier", ServiceContractStatusProviderBase.DataDefinitionsBase.PositionColumn, serviceContractStatus.Identifier);
                DataAccessService.AddParameter("@newPosition", ServiceContractStatusProviderBase.DataDefinitionsBase.PositionColumn, serviceContractStatus.Position);
                DataAccessService.AddParameter("@oldPosition", ServiceContractStatusProviderBase.DataDefinitionsBase.PositionColumn, oldPosition);
                DataAccessService.Execute(CommandType.Text, updatePosition.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        ///   Private helper method to delete the component from the position
        /// </summary>
        /// <param name="serviceContractStatus">
        ///   The status to delete
        /// </param>
        private void DeletePosition(ServiceContractStatus serviceContractStatus) {
            var updatePosition = new StringBuilder("UPDATE ");
            updatePosition.Append("SERVICE_CONTRACT_STATUSES");
            updatePosition.Append(" SET ");
            updatePosition.Append("POSITION");
            updatePosition.Append(" = ");
            updatePosition.Append("POSITION");
            updatePosition.Append(" - 1 WHERE ");
            updatePosition.Append("POSITION");
            // Only rows above the removed position move, and the row itself keeps its number.
            updatePosition.Append(" > @oldPosition");

            try {
                DataAccessService.AddParameter("@oldPosition", ServiceContractStatusProviderBase.DataDefinitionsBase.PositionColumn, serviceContractStatus.Position);
                DataAccessService.Execute(CommandType.Text, updatePosition.ToString());
            } finally {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Data Definitions

        /// <summary>
        ///   This is a generated class that can not be changed, all modifications should be in ServiceContractStatusProviderBase.
        ///   Contains the database table and column definitions.
        /// </summary>
        internal new class DataDefinitions : DataDefinitionsBase {
            #region Fields

            /// <summary>
            ///   The name of the EUD_SERVICE_CONTRACT_STATUSSTODISPLAY database table.
            /// </summary>
            public const string EudStatusToDisplayTable = "EUD_SERVICE_CONTRACT_STATUSES_TO_DISPLAY";


            /// <summary>
            ///   The string containing the column name ID_STATUS of the StatusToDisplay Table
            /// </summary>
            public const string EudStatusToDisplayStatusColumn = "ID_STATUS";

            /// <summary>
            ///   The string containing the column name ID_CONFIG_EUD of the StatusToDisplay Table
            /// </summary>
            public const string EUDStatusToDisplayEudColumn = "ID_CONFIG_EUD";

            #endregion
        }

        #endregion
    }
}
