namespace Fenvolia.cSupport.Providers
{
    using System;
    using System.Data;
    using System.Text;

    using Fenvolia.Data.Access;
    using Fenvolia.Exceptions;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Providers.Generated;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.Collections;

	/// <summary>
	/// Provides the dataLayer for Urgency entities.
	/// </summary>
	internal partial class UrgencyProvider : UrgencyProviderBase
	{
        #region Methods

        #region Delete

        /// <summary>
        /// Delete.
        /// </summary>
        /// <param name="urgency">Urgency instance.</param>
        internal void Delete(Urgency urgency)
        {
            ValidateEntity(urgency, "urgency");

            //  Load states are used in the update logic.
            //  Loading these causes no performance degredation as these are
            //  being downloaded anyway by the initial select for the entity.
            //  NOTE: in the case of a bulk delete or flagging deletion, we dont have to run an update for the position
            //      because future queries and procs will account for the position field values of pending deletion fields
            urgency.LoadSpan.PendingDeletion.Load = true;
            // DeletePosition below needs Position, and the check that follows reads the
            // PendingDeletion state.
            urgency.LoadSpan.Position.Load = true;
           
            // True only when the row still holds a live place in the stored order. A row already
            // flagged for deletion had its gap closed when Update flagged it, so shifting again
            // would move the others down twice.
            bool updatePositionField = false;
            
            // If we are flagging the object for pending deletion and the object itself is not already flagged AND is not already dirty then we can update its position field
            if (urgency.PendingDeletion == false && urgency.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
            {
                // A flag that is false and not dirty means the stored value is false too.
                updatePositionField = true;
            }
            // Otherwise, we load up it's PendingDeletion field to check if it was dirty or previously flagged as deletion pending
            // If itw as previously not flagged for deletion, we need to update its position field
            else
            {
                // Load/get the before-update version of the same object from the database
                UrgencyLoadSpan oldUrgencySpan = new UrgencyLoadSpan(false);
                oldUrgencySpan.PendingDeletion.Load = true;
                // The in-memory flag is either true or changed but unsaved, so it cannot show what
                // is stored. Only the stored flag decides.
                Urgency oldUrgency = Get(urgency.Identifier, oldUrgencySpan);
                
                // If the object was not already dirty but was already not flagged for pending deletion, we can update its position field
                if (oldUrgency.PendingDeletion == false)
                {
                    updatePositionField = true;
                }
            }
            
            try
            {
                // Shifting the others and deleting the row commit or roll back together, so
                // positions stay gap-free.
                TransactionManager.BeginTransaction();

                //  Only update the position fields for the instances if this instance had its position field changed or is not being deleted.
                //  Otherwise, if this instance had its PendingDeletion field set to true we dont need to change the other objects' position fields
                if (updatePositionField)
                {
                    // Example: with positions 1 to 5, deleting 3 moves 4 and 5 to 3 and 4. The row
                    // itself is at 3 and is not matched, so the shift can run before the DELETE.
                    DeletePosition(urgency);

                    DataAccessService.ClearParameters();
                }

                StringBuilder sb = new StringBuilder("DELETE FROM ");
                sb.Append(cSupport.Providers.UrgencyProvider.TABLE_NAME);
                sb.Append(" WHERE ");
                sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.IdentifierColumn);
                sb.Append(" = ");
                sb.Append("@identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, urgency.Identifier);

                DataAccessService.Execute(CommandType.Text, sb.ToString());

                TransactionManager.ActiveTransaction.Commit();
            }
            //  Catch any constraint exceptions and just deliver an exception with a more friendly message.
            catch (FenvoliaConstraintException)
            {
                // Inside a nested transaction a constraint failure is only rethrown. Only the
                // outermost transaction is rolled back here.
                if (TransactionManager.InTransaction == true && TransactionManager.ActiveTransaction.IsOuterTransaction() == true)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }

                throw;
            }
            //  Rollback the transaction if we encounter any other errors before re-throwing the exception
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
            finally
            {
                // Clears @identifier so it does not carry over to the next command.
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region Insert

        /// <summary>
		/// Insert. Overriden by concrete provider.
		/// </summary>
        /// <param name="urgency">Urgency instance.</param>
        internal override void Insert(Urgency urgency)
        {
            // Read before the new row exists, so Count + 1 is the position the new row would take
            // at the end.
            UrgencyCollection urgencyCollection = UrgencyCollectionService.Get(new UrgencyLoadSpan(false));

            try
            {
                TransactionManager.BeginTransaction();

                base.Insert(urgency);

                //  Only update the position field for the other items if it was
                //  necessary to place in a position other than last.
                //  Otherwise, the position fields were not changed and need not be updated
                //  NOTE: this will be true if and only if the current instance is the instance with the last position
                if (urgency.Position <= urgencyCollection.Count)
                {
                    // Example: with 4 rows, inserting at 2 moves the old rows 2 to 4 up to 3 to 5.
                    // The new row already holds 2 and is skipped by identifier.
                    UpdatePosition(urgency, urgencyCollection.Count + 1);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
        }

        #endregion

        #region Update

        /// <summary>
		/// Update. Overriden by concrete provider.
		/// </summary>
        /// <param name="urgency">Urgency instance.</param>
        internal override void Update(Urgency urgency)
        {
            //  Load states are used in the update logic.
            //  Loading these causes no performance degredation as these are
            //  being downloaded anyway by the initial select for the entity.
            UrgencyLoadSpan urgencyLoadSpan = new UrgencyLoadSpan(false);
            urgencyLoadSpan.PendingDeletion.Load = true;
            urgencyLoadSpan.Position.Load = true;
            // Holds the stored flag and position from before base.Update overwrites them.
            Urgency originalUrgency = base.Get(urgency.Identifier, urgencyLoadSpan);

            urgency.LoadSpan.PendingDeletion.Load = true;
            urgency.LoadSpan.Position.Load = true;

            try
            {
                TransactionManager.BeginTransaction();

                base.Update(urgency);

                //  Update positions if necessary.

                //  Just flagged for deletion
                if (urgency.PendingDeletion == true && originalUrgency.PendingDeletion == false)
                {
                    // Only one branch runs, so a flag change wins over a position change made in
                    // the same update. Flagging closes the gap above the row's position.
                    DeletePosition(urgency);
                }
                //  Just unflagged for deletion
                else if (urgency.PendingDeletion == false && originalUrgency.PendingDeletion == true)
                {
                    // Unflagging puts the row back into the order the way an insert does. Count +
                    // 1 stands for the end of the order.
                    UrgencyCollection urgencyCollection = UrgencyCollectionService.Get(new UrgencyLoadSpan(false));

                    //  Only update the position field for the other items if it was
                    //  necessary to place in a position other than last.
                    //  Otherwise, the position fields were not changed and need not be updated
                    //  NOTE: this will be true if and only if the current instance is the instance with the last position
                    if (urgency.Position <= urgencyCollection.Count)
                    {
                        UpdatePosition(urgency, urgencyCollection.Count + 1);
                    }
                }
                //  Position changed
                else if (urgency.Position != originalUrgency.Position)
                {
                    // Example: moving from 5 to 2 shifts rows 2 to 4 up by one. Moving from 2 to 5
                    // shifts rows 3 to 5 down by one.
                    UpdatePosition(urgency, originalUrgency.Position);
                }

                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (TransactionManager.InTransaction == true)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
        }

        #endregion

        #region UpdatePosition

        /// <summary>
        /// Update instance positions if needed
        /// </summary>
        /// <param name="urgency">Urgency instance.</param>
        /// <param name="oldPosition">Old position.</param>
        private void UpdatePosition(Urgency urgency, Int32 oldPosition)
        {
            StringBuilder sb = new StringBuilder("UPDATE ");
            sb.Append(cSupport.Providers.UrgencyProvider.TABLE_NAME);
            sb.Append(" SET ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
            sb.Append(" = ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);

            // Moving towards the front: rows in [new, old) get +1. Otherwise rows in (old, new]
            // get -1, and equal positions match no rows.
            if (urgency.Position < oldPosition)
            {
                sb.Append(" + 1 WHERE ");
                sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
                sb.Append(" >= @newPosition AND ");
                sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
                sb.Append(" < @oldPosition");
            }
            else
            {
                sb.Append(" - 1 WHERE ");
                sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
                sb.Append(" <= @newPosition AND ");
                sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
                sb.Append(" > @oldPosition");
            }
            
            sb.Append(" AND ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.IdentifierColumn);
            // The moved row already holds its new position, so it is left out by identifier.
            sb.Append(" != @identifier");

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.PositionColumn, urgency.Identifier);
                DataAccessService.AddParameter("@newPosition", DataDefinitions.PositionColumn, urgency.Position);
                DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, oldPosition);

                DataAccessService.Execute(CommandType.Text, sb.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #region DeletePosition

        /// <summary>
        /// Delete instance position values.
        /// </summary>
        /// <param name="urgency">Urgency instance.</param>
        private void DeletePosition(Urgency urgency)
        {
            StringBuilder sb = new StringBuilder("UPDATE ");
            sb.Append(cSupport.Providers.UrgencyProvider.TABLE_NAME);
            sb.Append(" SET ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
            sb.Append(" = ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
            sb.Append(" - 1 WHERE ");
            sb.Append(cSupport.Providers.UrgencyProvider.DataDefinitions.PositionColumn);
            // No identifier filter is needed because the row at @oldPosition is not greater than
            // itself.
            sb.Append(" > @oldPosition");

            try
            {
                DataAccessService.AddParameter("@oldPosition", DataDefinitions.PositionColumn, urgency.Position);

                DataAccessService.Execute(CommandType.Text, sb.ToString());
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        #endregion

        #endregion
	} // End of Class
} // End of Namespace
