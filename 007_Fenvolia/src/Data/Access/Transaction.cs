using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using Fenvolia.LoggingManagement;
using Fenvolia.Util;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// A database transaction spanning one transacted connection per connection string.
	/// </summary>
	public class Transaction : IDisposable
	{
        #region Private Properties

        //HybridDictionary gets converted to a ListDictionary when it only contains a very few items
        private HybridDictionary transactedConnections = new HybridDictionary();
        /// <summary>
        /// This is a default only; the constructor sets the level passed to BeginTransaction.
        /// </summary>
        private IsolationLevel isolationLevel = IsolationLevel.ReadCommitted;
        /// <summary>
        /// The stack captured at creation, which Dispose prints to show where an unfinished
        /// transaction began.
        /// </summary>
        private System.Diagnostics.StackTrace breadCrumb;

        //Used to track internal transactions for local outer transactions... transactions that use no remote connections.
        //Internal transactions do not manage the commit or rollback of transactions and return immediately once called.
        //Only the outer transaction will do this.
        private int innerTransactionCount;

        //Inner transactions that have committed but have not yet been disposed.
        private int committedInnerCount;

        const string TEXT_SEPARATOR = "*********************************************";

        #endregion

		internal IsolationLevel IsolationLevel
		{
			get {return this.isolationLevel;}
		}

		internal Transaction(IsolationLevel isolationLevel)
		{
			this.isolationLevel = isolationLevel;
            breadCrumb = new System.Diagnostics.StackTrace(true);
		}

		internal void BeginInnerTransaction(IsolationLevel isolationLevel)
		{
			// Nested begins share this object. The count records how many commits must pass before
			// the outer one writes.
			this.innerTransactionCount++;
			this.isolationLevel = isolationLevel;
		}

		public void Commit()
		{
			if (TransactionManager.InTransaction)
			{
				//Only do commit if you're in the outer transaction (inner transactions will call
				//commit but will immediately return since they do not have the ability to actually
				//commit down to the database.

				if(innerTransactionCount > 0)
				{
					// For example, Begin, Begin, Commit drops the count from 1 to 0 and writes
					// nothing; the next Commit commits every connection and clears the active
					// slot.
					innerTransactionCount--;
					committedInnerCount++;
				}
				else
				{
					//loop thru each connection in the hashtable, start a commit, and close the connection
					foreach (DictionaryEntry entry in this.transactedConnections)
						{
							TransactedConnection tc = entry.Value as TransactedConnection;
							if (tc != null)
							{
								// Each connection string's transaction commits separately, in
								// dictionary order. A failure partway through leaves the earlier
								// ones committed.
								tc.Transaction.Commit();
								tc.Connection.Close();
							}
						}
					// Clearing the slot lets the next BeginTransaction start a new outer
					// transaction.
					TransactionManager.EndTransaction();
				}
			}
		}

		public void Rollback()
		{
			this.Rollback(null);
		}

		public void Rollback(Exception ex)
		{
			if (TransactionManager.InTransaction)
			{
				//Collect the names of the databases that are rolled back
				StringCollection closedDatabases = new StringCollection();
                TransactedConnection tc;
				foreach (DictionaryEntry entry in this.transactedConnections)
				{
					tc = entry.Value as TransactedConnection;
					if (tc.Connection != null)
					{
						// Closed or broken connections are skipped. Only open ones are closed and
						// listed in the log.
						if (tc.Connection.State != ConnectionState.Closed && (tc.Connection.State & ConnectionState.Broken) == 0)
						{
							//rollback the transaction
							tc.Connection.Close();
							closedDatabases.Add(tc.Connection.Database);
						}
					}
				}
				TransactionManager.EndTransaction();

				//If the request for a rollback is due to an exception, format a new message to
				//contain the exception information, stack trace, and connections rolled back.
				if (ex != null)
                {
					// A message is logged only when an exception is passed; Rollback() with no
					// argument logs nothing.
					StringBuilder rollbackMessage = new StringBuilder("Database Transaction Rollback Occurred.");
					rollbackMessage.AppendFormat("{0}{1}{0}{0}The rollback occurred due to the following exception:"
                        , Environment.NewLine, TEXT_SEPARATOR);

					rollbackMessage.AppendFormat("{0}{1}{0}Message:{0}{2}"
                        , Environment.NewLine, ex.GetType(), ex.Message);

					rollbackMessage.AppendFormat("{0}{0}Stack Trace:{0}{1}{0}{2}"
                        , Environment.NewLine, TEXT_SEPARATOR, ex.StackTrace);

                    rollbackMessage.AppendFormat("{0}{0}Connections to the following databases were rolled back:{0}"
                        , Environment.NewLine);

					foreach (string database in closedDatabases)
					{
						rollbackMessage.AppendFormat("Database: {1}{0}", Environment.NewLine, database);
					}
		
					LoggingManager.Publish(rollbackMessage.ToString(), LogEntryLevel.Error);
				}
			}
		}
		
		public void Dispose()
		{
			//If begin transaction, but neither commit or rollback has been called
			if (!TransactionManager.InTransaction)
			{
				// After the outer Commit or any Rollback the slot is empty, so Dispose does
				// nothing.
				return;
			}

			// A committed inner transaction leaves the outer one active and untouched.
			if (committedInnerCount > 0)
			{
				committedInnerCount--;
				return;
			}

            // A transaction still active here was never finished. It is rolled back and logged
            // with both the current stack and the stack from where it began.
            Rollback();

            StringBuilder message = new StringBuilder("A Database Transaction Internal Error Occurred.");
            message.AppendFormat("{0}{0}PLEASE SEND THIS ERROR TO FENVOLIA SOFTWARE mailTo:support@vendor.example", Environment.NewLine);

            message.AppendFormat("{0}{1}{0}The Dispose method of the transaction was called before the Commit or Rollback methods."
                , Environment.NewLine, TEXT_SEPARATOR);

            message.AppendFormat("{0}{0}Current Stack Trace:{0}{1}{0}", Environment.NewLine, TEXT_SEPARATOR);
            message.Append(StackTraceUtil.GetCurrentStackTraceString());

            if (this.breadCrumb.FrameCount > 0)
            {
                message.AppendFormat("{0}{0}Begin Transaction Stack Trace:{0}{1}{0}", Environment.NewLine, TEXT_SEPARATOR);
                message.Append(StackTraceUtil.GetStackTraceString(this.breadCrumb));
            }

            LoggingManager.Publish(message.ToString(), LogEntryLevel.Error);
		}

		/// <summary>
		/// True while no nested begin is outstanding.
		/// </summary>
		public bool IsOuterTransaction()
		{
			//check if this is the Outer Transaction
			if(innerTransactionCount == 0)
				return true;
			return false;
		}

		/// <summary>
		/// Keyed by the connection string's builder text, so a connection is shared only when that
		/// text matches exactly. The first request for a key opens a connection and starts a
		/// transaction at the current isolation level.
		/// </summary>
		internal TransactedConnection GetTransactedConnection(ConnectionString connectionString)
		{
			//check for an existing TransactedConnection
			if(transactedConnections.Contains(connectionString.ToString()))
			{
				return transactedConnections[connectionString.ToString()] as TransactedConnection;
			}

            //create new TransactedConnection and add it to the hashtable
            TransactedConnection tc = new TransactedConnection(connectionString, this.isolationLevel);
            transactedConnections.Add(connectionString.ToString(), tc);

            return tc;
		}
	}
}
