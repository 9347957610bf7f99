/*
 * Reads and writes Correspondence entities in the EMAIL_MESSAGE table by building SQL text at run
 * time and sending values as named parameters through the shared DataAccessService. Insert and
 * Update name only the columns whose load-span entry is Dirty. GetSelectStatement and
 * LoadFromReader use the same test, requested and not Dirty, so the SELECT always has every column
 * the reader copies back. Insert, Update, the three loads and the count each retry once on
 * SqlException number 1205 after logging a warning. The nested DataDefinitionsBase maps property
 * names to columns and adds the joins needed for related-entity paths such as "Customer.Name".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated {

	/// <summary>
	/// Abstract base for the Correspondence provider; concrete providers derive from it and may
	/// override the virtual members. It declares no instance fields. Shared state lives in the
	/// inherited DataAccessService, whose parameter list is filled by AddParameter and used by the
	/// next Execute, which is why the methods that add parameters call ClearParameters in a finally
	/// block.
	/// </summary>
	internal abstract class CorrespondenceProviderBase : ProviderBase {

		#region Get Method

		/// <summary>
		/// Gets a Correspondence by its Identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the Correspondence.</param>
		/// <param name="loadSpan">The load span for the Correspondence.</param>
		/// <returns>The Correspondence.</returns>
		internal virtual Correspondence Get(int identifier,
			CorrespondenceLoadSpan loadSpan) {
			// The identifier and the load span are both checked before an entity is built or any
			// SQL runs.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity holds only the identifier and the load span. Load turns the
			// identifier into the @identifier parameter, reads the matching row and fills the
			// properties the span asks for; if no row matches, it throws EntryNotFoundException
			// rather than returning null.
			Correspondence correspondence = new Correspondence(identifier, loadSpan);

			return this.Load(correspondence);

		}

		#endregion

		#region Fill Method

		/// <summary>
		/// Fills a entity with data from the database.
		/// </summary>
		/// <param name="correspondence">The correspondence to load with data.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.CorrespondenceBase correspondence) {
			// Fills the passed entity in place. The value Load returns is that same object cast to
			// Correspondence, so discarding it loses nothing. A missing row throws the same
			// EntryNotFoundException as Get.
			this.Load(correspondence);
		}

		#endregion

		#region Insert Method

		/// <summary>
		/// Inserts a new Correspondence.
		/// </summary>
		/// <param name="correspondence">The Correspondence being inserted.</param>
		internal virtual void Insert(Correspondence correspondence) {
			// Entry point for inserts: passes true so that one retry is allowed after a
			// SqlException with number 1205.
			this.Insert(correspondence, true);
		}

		/// <summary>
		/// Inserts a new Correspondence.
		/// </summary>
		/// <param name="correspondence">The Correspondence being inserted.
		/// </param><param name="reTryOnSqlException">True if we should reTry the insert
		/// statement on SQL exception. False otherwise.</param>
		private void Insert(Correspondence correspondence,
			bool reTryOnSqlException) {

			// Validation runs before the try block and before any parameter is added, so a failure
			// here leaves DataAccessService untouched.
			this.ValidateEntity(correspondence, "correspondence", false);
			this.ValidateLoadSpan(correspondence.LoadSpan, "correspondence.LoadSpan");

			// Stays 0 until the output parameter is read back after a successful execute; it is
			// copied onto the entity only at the end of the method.
			int identifier = 0;

			try {
				// The column list and the values list are built side by side. Each dirty property
				// appends its bracketed column name and a comma here, and its parameter name and a
				// comma to valuesStatement, so the nth column always lines up with the nth value.
				StringBuilder insertStatement = new StringBuilder(
					"INSERT INTO EMAIL_MESSAGE");

				// When the load span is not dirty, the row is inserted with DEFAULT VALUES and
				// every column takes the table default. Otherwise only the dirty columns are
				// named, and every column left out also falls back to its default.
				if (correspondence.LoadSpan.IsDirty) {

					insertStatement.Append(" (");
					// Holds the parameter names in the same order as the bracketed column names
					// added to insertStatement.
					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					#region Sent
					// DateTime.MinValue is written as NULL; any other Sent value goes to
					// DT_MESSAGE as it stands. LoadFromReader uses MinValue as its fallback for
					// this column.
					if (correspondence.LoadSpan.Sent.State == LoadSpanState.Dirty) {
						if (correspondence.Sent == DateTime.MinValue) {
							this.DataAccessService.AddParameter("@Sent",
								DataDefinitionsBase.SentColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@Sent",
								DataDefinitionsBase.SentColumn, correspondence.Sent);
						}
						// Column names are bracketed so that names which are SQL keywords, such as
						// FROM further down, are accepted as identifiers.
						insertStatement.AppendFormat("[{0}],", "DT_MESSAGE");
						valuesStatement.Append("@Sent,");
					}
					#endregion

					#region Subject
					// A null Subject is sent as DBNull.Value, which sets SUBJECT to NULL; a
					// non-null string is passed as it stands.
					if (correspondence.LoadSpan.Subject.State == LoadSpanState.Dirty) {
						if (correspondence.Subject == null) {
							this.DataAccessService.AddParameter("@Subject",
								DataDefinitionsBase.SubjectColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@Subject",
								DataDefinitionsBase.SubjectColumn, correspondence.Subject);
						}
						insertStatement.AppendFormat("[{0}],", "SUBJECT");
						valuesStatement.Append("@Subject,");
					}
					#endregion

					#region Priority
					// Priority has no null branch; whenever its span entry is Dirty its value is
					// sent.
					if (correspondence.LoadSpan.Priority.State == LoadSpanState.Dirty) {
						this.DataAccessService.AddParameter("@Priority",
							DataDefinitionsBase.PriorityColumn, correspondence.Priority);
						insertStatement.AppendFormat("[{0}],", "PRIORITY");
						valuesStatement.Append("@Priority,");
					}
					#endregion

					#region Body
					// Body uses the same null-to-DBNull rule as Subject, through BodyColumn, which
					// is declared as ParameterType.Text.
					if (correspondence.LoadSpan.Body.State == LoadSpanState.Dirty) {
						if (correspondence.Body == null) {
							this.DataAccessService.AddParameter("@Body",
								DataDefinitionsBase.BodyColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@Body",
								DataDefinitionsBase.BodyColumn, correspondence.Body);
						}
						insertStatement.AppendFormat("[{0}],", "BODY");
						valuesStatement.Append("@Body,");
					}
					#endregion

					#region From
					// From is stored in a column literally named FROM, which only works because
					// the column is written in brackets below.
					if (correspondence.LoadSpan.From.State == LoadSpanState.Dirty) {
						if (correspondence.From == null) {
							this.DataAccessService.AddParameter("@From",
								DataDefinitionsBase.FromColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@From",
								DataDefinitionsBase.FromColumn, correspondence.From);
						}
						insertStatement.AppendFormat("[{0}],", "FROM");
						valuesStatement.Append("@From,");
					}
					#endregion

					#region Guid
					// Guid.Empty is written as NULL, mirroring the MinValue rule for Sent;
					// LoadFromReader uses Guid.Empty as its fallback for GUID.
					if (correspondence.LoadSpan.Guid.State == LoadSpanState.Dirty) {
						if (correspondence.Guid == Guid.Empty) {
							this.DataAccessService.AddParameter("@Guid",
								DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@Guid",
								DataDefinitionsBase.GuidColumn, correspondence.Guid);
						}
						insertStatement.AppendFormat("[{0}],", "GUID");
						valuesStatement.Append("@Guid,");
					}
					#endregion

					#region Type
					// The enum is cast to Int32 to match TypeColumn, which is declared as
					// ParameterType.Int32.
					if (correspondence.LoadSpan.Type.State == LoadSpanState.Dirty) {
						this.DataAccessService.AddParameter("@Type",
							DataDefinitionsBase.TypeColumn, (Int32)correspondence.Type);
						insertStatement.AppendFormat("[{0}],", "TYPE");
						valuesStatement.Append("@Type,");
					}
					#endregion

					#region IncidentIdentifier
					// A related entity is stored only by its key. When Incident is null, or its
					// IsNew is true, ID_INCIDENT is written as NULL; otherwise Incident.Identifier
					// is stored. A related entity that is still new when this runs therefore
					// leaves the link empty.
					if (correspondence.LoadSpan.Incident.State == LoadSpanState.Dirty) {
						if (correspondence.Incident == null || correspondence.Incident.IsNew) {
							this.DataAccessService.AddParameter("@IncidentIdentifier",
								DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@IncidentIdentifier",
								DataDefinitionsBase.IncidentIdentifierColumn, correspondence.Incident.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_INCIDENT");
						valuesStatement.Append("@IncidentIdentifier,");
					}
					#endregion

					#region SupportRepresentativeIdentifier
					// From here to ConfigurationItem, seven blocks repeat the Incident rule (null
					// or IsNew gives NULL, otherwise the related Identifier), each writing its own
					// foreign-key column, starting with ID_REP.
					if (correspondence.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty) {
						if (correspondence.SupportRepresentative == null || correspondence.SupportRepresentative.IsNew) {
							this.DataAccessService.AddParameter("@SupportRepresentativeIdentifier",
								DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@SupportRepresentativeIdentifier",
								DataDefinitionsBase.SupportRepresentativeIdentifierColumn, correspondence.SupportRepresentative.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_REP");
						valuesStatement.Append("@SupportRepresentativeIdentifier,");
					}
					#endregion

					#region CustomerIdentifier
					if (correspondence.LoadSpan.Customer.State == LoadSpanState.Dirty) {
						if (correspondence.Customer == null || correspondence.Customer.IsNew) {
							this.DataAccessService.AddParameter("@CustomerIdentifier",
								DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@CustomerIdentifier",
								DataDefinitionsBase.CustomerIdentifierColumn, correspondence.Customer.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CUSTOMER");
						valuesStatement.Append("@CustomerIdentifier,");
					}
					#endregion

					#region ProblemIdentifier
					if (correspondence.LoadSpan.Problem.State == LoadSpanState.Dirty) {
						if (correspondence.Problem == null || correspondence.Problem.IsNew) {
							this.DataAccessService.AddParameter("@ProblemIdentifier",
								DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@ProblemIdentifier",
								DataDefinitionsBase.ProblemIdentifierColumn, correspondence.Problem.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_PROBLEM");
						valuesStatement.Append("@ProblemIdentifier,");
					}
					#endregion

					#region ChangeIdentifier
					if (correspondence.LoadSpan.Change.State == LoadSpanState.Dirty) {
						if (correspondence.Change == null || correspondence.Change.IsNew) {
							this.DataAccessService.AddParameter("@ChangeIdentifier",
								DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@ChangeIdentifier",
								DataDefinitionsBase.ChangeIdentifierColumn, correspondence.Change.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CHANGE");
						valuesStatement.Append("@ChangeIdentifier,");
					}
					#endregion

					#region PurchaseIdentifier
					if (correspondence.LoadSpan.Purchase.State == LoadSpanState.Dirty) {
						if (correspondence.Purchase == null || correspondence.Purchase.IsNew) {
							this.DataAccessService.AddParameter("@PurchaseIdentifier",
								DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@PurchaseIdentifier",
								DataDefinitionsBase.PurchaseIdentifierColumn, correspondence.Purchase.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_PURCHASE");
						valuesStatement.Append("@PurchaseIdentifier,");
					}
					#endregion

					#region ServiceContractIdentifier
					if (correspondence.LoadSpan.ServiceContract.State == LoadSpanState.Dirty) {
						if (correspondence.ServiceContract == null || correspondence.ServiceContract.IsNew) {
							this.DataAccessService.AddParameter("@ServiceContractIdentifier",
								DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@ServiceContractIdentifier",
								DataDefinitionsBase.ServiceContractIdentifierColumn, correspondence.ServiceContract.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_SERVICE_CONTRACT");
						valuesStatement.Append("@ServiceContractIdentifier,");
					}
					#endregion

					#region ConfigurationItemIdentifier
					if (correspondence.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty) {
						if (correspondence.ConfigurationItem == null || correspondence.ConfigurationItem.IsNew) {
							this.DataAccessService.AddParameter("@ConfigurationItemIdentifier",
								DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@ConfigurationItemIdentifier",
								DataDefinitionsBase.ConfigurationItemIdentifierColumn, correspondence.ConfigurationItem.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", "ID_CONFIGURATION_ITEM");
						valuesStatement.Append("@ConfigurationItemIdentifier,");
					}
					#endregion

					// Strips the trailing comma from both lists. For example, with Sent and
					// Subject dirty, "([DT_MESSAGE],[SUBJECT]," loses its last comma, and " VALUES
					// (@Sent,@Subject," becomes " VALUES (@Sent,@Subject)" once the closing
					// parenthesis is added.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);
					valuesStatement.Append(")");

					// Closes the column list and joins the two parts. The example gives "INSERT
					// INTO EMAIL_MESSAGE ([DT_MESSAGE],[SUBJECT]) VALUES (@Sent,@Subject)".
					insertStatement.Append(")");
					insertStatement.Append(valuesStatement.ToString());
				}
				else {
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is added on both paths, dirty or DEFAULT VALUES, and
				// receives the new key once the batch has run.
				this.DataAccessService.AddParameter("@identifier", 
					ParameterDirection.Output, ParameterType.Int32, 0x04);

				// A second statement in the same command text. SCOPE_IDENTITY() returns the
				// identity value last generated in the current scope, which is the INSERT just
				// before it, so identity values produced by triggers on other tables do not change
				// it.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// Both statements go to the server as one command, so they share the scope that
				// SCOPE_IDENTITY depends on.
				this.DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// The new key must be read here, before the finally block clears the parameters
				// and the output value with them.
				this.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			// If a SQL deadlock occured, log it and try
			// the insert once more.
			catch (SqlException exception) {
				// A retry happens only for SQL error number 1205 and only when retrying is still
				// allowed. Any other error, or a 1205 during the retry itself, where the flag is
				// false, is rethrown to the caller.
				if (reTryOnSqlException && exception.Number == 1205) {
					// The warning carries the text built by ExceptionManager.BuildMessage, so the
					// first failure is recorded even when the retry succeeds.
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// The retry adds every parameter again from scratch, so the current list is
					// emptied first.
					this.DataAccessService.ClearParameters();
					// Runs the whole insert again, statement building included, with retrying
					// switched off so that there can be at most two attempts.
					this.Insert(correspondence, false);
					// The retry has already called SetIdentifier with its own key. Returning here
					// skips the SetIdentifier below, which would otherwise apply this attempt's
					// unread identifier.
					return;
				}
				else {
					// Rethrows with the original stack trace kept.
					throw;
				}
			}
			finally {
				// Runs after success, after a rethrow and after the retry returns, so no parameter
				// from this insert reaches the next command.
				this.DataAccessService.ClearParameters();
			}

			// Reached only when this attempt succeeded without a retry; it copies the database key
			// onto the entity, and later Update and Load calls use it as @identifier.
			correspondence.SetIdentifier(identifier);

		}

		#endregion

		#region Update Method

		/// <summary>
		/// Updates a Correspondence.
		/// </summary>
		/// <param name="correspondence">The Correspondence being updated.</param>
		internal virtual void Update(Correspondence correspondence) {
			// Entry point for updates; like Insert, it allows one retry after error 1205.
			this.Update(correspondence, true);
		}

		/// <summary>
		/// Updates a Correspondence.
		/// </summary>
		/// <param name="correspondence">The Correspondence being updated.
		/// </param><param name="reTryOnSqlException">True if we should reTry the update
		/// statement on SQL exception. False otherwise.</param>
		private void Update(Correspondence correspondence,
			bool reTryOnSqlException) {

			// Validation happens before the dirty check, so an invalid entity throws even when
			// there is nothing to save.
			this.ValidateEntity(correspondence, "correspondence");
			this.ValidateLoadSpan(correspondence.LoadSpan, "correspondence.LoadSpan");

			//
			// Only execute the update if we have any dirty values.
			//
			if (!correspondence.LoadSpan.IsBaseDirty)
				return;

			// Each dirty property appends "[COLUMN] = @Param," after SET; the WHERE clause is
			// added once all assignments are in.
			StringBuilder updateStatement = new StringBuilder(
				"UPDATE EMAIL_MESSAGE SET ");

			try {

				#region Sent

				// Sent uses the same MinValue-to-NULL rule as Insert.
				if (correspondence.LoadSpan.Sent.State == LoadSpanState.Dirty) {

					if (correspondence.Sent == DateTime.MinValue) {
						this.DataAccessService.AddParameter("@Sent",
							DataDefinitionsBase.SentColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@Sent",
							DataDefinitionsBase.SentColumn, correspondence.Sent);
					}
					// Appends "[DT_MESSAGE] = @Sent,"; the comma after the last assignment is
					// removed once the list is complete.
					updateStatement.AppendFormat("[{0}]{1}", "DT_MESSAGE", " = @Sent,");
				}
				#endregion

				#region Subject

				// Subject, Body and From are sent here as they stand, with no branch of their own
				// for null.
				if (correspondence.LoadSpan.Subject.State == LoadSpanState.Dirty) {

					this.DataAccessService.AddParameter("@Subject",
						DataDefinitionsBase.SubjectColumn, correspondence.Subject);
					updateStatement.AppendFormat("[{0}]{1}", "SUBJECT", " = @Subject,");
				}
				#endregion

				#region Priority

				if (correspondence.LoadSpan.Priority.State == LoadSpanState.Dirty) {

					this.DataAccessService.AddParameter("@Priority",
						DataDefinitionsBase.PriorityColumn, correspondence.Priority);
					updateStatement.AppendFormat("[{0}]{1}", "PRIORITY", " = @Priority,");
				}
				#endregion

				#region Body

				if (correspondence.LoadSpan.Body.State == LoadSpanState.Dirty) {

					this.DataAccessService.AddParameter("@Body",
						DataDefinitionsBase.BodyColumn, correspondence.Body);
					updateStatement.AppendFormat("[{0}]{1}", "BODY", " = @Body,");
				}
				#endregion

				#region From

				if (correspondence.LoadSpan.From.State == LoadSpanState.Dirty) {

					this.DataAccessService.AddParameter("@From",
						DataDefinitionsBase.FromColumn, correspondence.From);
					updateStatement.AppendFormat("[{0}]{1}", "FROM", " = @From,");
				}
				#endregion

				#region Guid

				// Guid.Empty is written as NULL, as on insert.
				if (correspondence.LoadSpan.Guid.State == LoadSpanState.Dirty) {

					if (correspondence.Guid == Guid.Empty) {
						this.DataAccessService.AddParameter("@Guid",
							DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@Guid",
							DataDefinitionsBase.GuidColumn, correspondence.Guid);
					}
					updateStatement.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}
				#endregion

				#region Type

				// The enum is cast to Int32 to match TypeColumn.
				if (correspondence.LoadSpan.Type.State == LoadSpanState.Dirty) {

					this.DataAccessService.AddParameter("@Type",
						DataDefinitionsBase.TypeColumn, (Int32)correspondence.Type);
					updateStatement.AppendFormat("[{0}]{1}", "TYPE", " = @Type,");
				}
				#endregion

				#region IncidentIdentifier
				// When the related Incident's IsNew is true, ID_INCIDENT is set to NULL; otherwise
				// its Identifier is stored. The seven foreign-key blocks after this one follow the
				// same pattern, each with its own column.
				if (correspondence.LoadSpan.Incident.State == LoadSpanState.Dirty) {
					if (correspondence.Incident.IsNew) {
						this.DataAccessService.AddParameter("@IncidentIdentifier",
							DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@IncidentIdentifier",
							DataDefinitionsBase.IncidentIdentifierColumn, correspondence.Incident.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_INCIDENT", " = @IncidentIdentifier,");
				}
				#endregion

				#region SupportRepresentativeIdentifier
				if (correspondence.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty) {
					if (correspondence.SupportRepresentative.IsNew) {
						this.DataAccessService.AddParameter("@SupportRepresentativeIdentifier",
							DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@SupportRepresentativeIdentifier",
							DataDefinitionsBase.SupportRepresentativeIdentifierColumn, correspondence.SupportRepresentative.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_REP", " = @SupportRepresentativeIdentifier,");
				}
				#endregion

				#region CustomerIdentifier
				if (correspondence.LoadSpan.Customer.State == LoadSpanState.Dirty) {
					if (correspondence.Customer.IsNew) {
						this.DataAccessService.AddParameter("@CustomerIdentifier",
							DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@CustomerIdentifier",
							DataDefinitionsBase.CustomerIdentifierColumn, correspondence.Customer.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_CUSTOMER", " = @CustomerIdentifier,");
				}
				#endregion

				#region ProblemIdentifier
				if (correspondence.LoadSpan.Problem.State == LoadSpanState.Dirty) {
					if (correspondence.Problem.IsNew) {
						this.DataAccessService.AddParameter("@ProblemIdentifier",
							DataDefinitionsBase.ProblemIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@ProblemIdentifier",
							DataDefinitionsBase.ProblemIdentifierColumn, correspondence.Problem.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_PROBLEM", " = @ProblemIdentifier,");
				}
				#endregion

				#region ChangeIdentifier
				if (correspondence.LoadSpan.Change.State == LoadSpanState.Dirty) {
					if (correspondence.Change.IsNew) {
						this.DataAccessService.AddParameter("@ChangeIdentifier",
							DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@ChangeIdentifier",
							DataDefinitionsBase.ChangeIdentifierColumn, correspondence.Change.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_CHANGE", " = @ChangeIdentifier,");
				}
				#endregion

				#region PurchaseIdentifier
				if (correspondence.LoadSpan.Purchase.State == LoadSpanState.Dirty) {
					if (correspondence.Purchase.IsNew) {
						this.DataAccessService.AddParameter("@PurchaseIdentifier",
							DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@PurchaseIdentifier",
							DataDefinitionsBase.PurchaseIdentifierColumn, correspondence.Purchase.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_PURCHASE", " = @PurchaseIdentifier,");
				}
				#endregion

				#region ServiceContractIdentifier
				if (correspondence.LoadSpan.ServiceContract.State == LoadSpanState.Dirty) {
					if (correspondence.ServiceContract.IsNew) {
						this.DataAccessService.AddParameter("@ServiceContractIdentifier",
							DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@ServiceContractIdentifier",
							DataDefinitionsBase.ServiceContractIdentifierColumn, correspondence.ServiceContract.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_SERVICE_CONTRACT", " = @ServiceContractIdentifier,");
				}
				#endregion

				#region ConfigurationItemIdentifier
				if (correspondence.LoadSpan.ConfigurationItem.State == LoadSpanState.Dirty) {
					if (correspondence.ConfigurationItem.IsNew) {
						this.DataAccessService.AddParameter("@ConfigurationItemIdentifier",
							DataDefinitionsBase.ConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else {
						this.DataAccessService.AddParameter("@ConfigurationItemIdentifier",
							DataDefinitionsBase.ConfigurationItemIdentifierColumn, correspondence.ConfigurationItem.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", "ID_CONFIGURATION_ITEM", " = @ConfigurationItemIdentifier,");
				}
				#endregion

				// Removes the comma after the last assignment. With Subject and Priority dirty,
				// the text becomes "UPDATE EMAIL_MESSAGE SET [SUBJECT] = @Subject,[PRIORITY] =
				// @Priority", and the next line adds " WHERE ID = @identifier".
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// The row is matched on the entity's own Identifier, which Insert set from
				// SCOPE_IDENTITY.
				this.DataAccessService.AddParameter("@identifier",
					DataDefinitionsBase.IdentifierColumn, correspondence.Identifier);

				// Runs the statement; nothing is read back from the update.
				this.DataAccessService.Execute(
					CommandType.Text, updateStatement.ToString());
			}
			// If a SQL deadlock occured, log it and try
			// the update once more.
			catch (SqlException exception) {

				// Same single-retry rule as Insert: only error 1205, and only while retrying is
				// still allowed.
				if (reTryOnSqlException && exception.Number == 1205) {
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// Emptied so that the retried Update can add its parameters again.
					this.DataAccessService.ClearParameters();
					// No return is needed after the retry, because nothing follows the try
					// statement; control passes through finally and the method ends.
					this.Update(correspondence, false);
				}
				else {
					throw;
				}
			}
			finally {
				// Clears the parameters on every exit path, including the early return at the
				// dirty check, since the return happens before the try and adds nothing.
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load Method & Overloads

		/// <summary>
		/// Performs all load operations on the supplied correspondence.
		/// </summary>
		/// <param name="correspondence">The correspondence to load.</param>
		protected Correspondence Load(Fenvolia.cSupport.Entities.Generated.CorrespondenceBase correspondence) {

			// Single-row load by key: builds a filter on ID, adds the key parameter and hands off
			// to the EntityQuery overload.
			this.ValidateEntity(correspondence, "correspondence");

			// A fresh query with no joins, sort or paging, so the SELECT carries only this filter.
			EntityQuery entityQuery = new EntityQuery();

			// Produces "EMAIL_MESSAGE.ID = @identifier". The column is qualified with the table
			// name because joined tables are matched on their own ID columns too.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier",
					"EMAIL_MESSAGE", "ID");

			try {
				// The parameter must be present before GetReader executes the SELECT. It is
				// removed in finally only after the inner Load has read the row and closed the
				// reader.
				this.DataAccessService.AddParameter("@identifier",
					DataDefinitionsBase.IdentifierColumn, correspondence.Identifier);

				return this.Load(
					correspondence, entityQuery);
			}
			finally {
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Performs all load operations on the supplied correspondence.
		/// </summary>
		/// <param name="correspondence">The correspondence to load.</param>
		/// <param name="entityQuery">The entity query used to help load the correspondence.</param>
		protected Correspondence Load(
			Fenvolia.cSupport.Entities.Generated.CorrespondenceBase correspondence,
			EntityQuery entityQuery) {

			// Passes true so that the select may be retried once after error 1205.
			return this.Load(correspondence, entityQuery, true);
		}

		private Correspondence Load(
			Fenvolia.cSupport.Entities.Generated.CorrespondenceBase correspondence,
			EntityQuery entityQuery, bool reTryOnSqlException) {

			// The entity is checked again because this overload can be called directly by derived
			// providers.
			this.ValidateEntity(correspondence, "correspondence");

			IDataReader reader = null;
			try {
				// GetReader builds the SELECT from the entity's own load span and the query. Any
				// parameter used by the query text must already be in DataAccessService.
				reader = this.GetReader(correspondence.LoadSpan, entityQuery);

				// Only the first row is read; a null reader and an empty result are both treated
				// as not found.
				if (reader != null && reader.Read()) {
					return this.LoadFromReader(
						(Correspondence)correspondence, reader);
				}
				else {
					// A miss throws here, and the identifier that was asked for is added to
					// AdditionalInformation. The load-span overload further down returns null
					// instead.
					EntryNotFoundException ex = new EntryNotFoundException(
						"No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier",
						correspondence.Identifier.ToString());
					throw ex;
				}
			}
			// If a SQL deadlock occured, log it and try
			// the select once more.
			catch (SqlException exception) {
				// Single retry on error 1205, as in the write methods; the parameters stay in
				// place because the retry reuses them.
				if (reTryOnSqlException && exception.Number == 1205) {
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// The failed reader is closed before the retry opens a new one; the finally
					// block of this call closes it again afterwards.
					if (reader != null)
						reader.Close();

					// The retry repeats the whole read with retrying switched off, so there can be
					// at most two attempts.
					return this.Load(correspondence, entityQuery, false);
				}
				else {
					throw;
				}
			}
			finally {
				// Closes the reader on every exit path, including the return after LoadFromReader,
				// since the row has been fully copied by then.
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads a Correspondence by its Identifier.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <returns>The Correspondence.</returns>
		protected Correspondence Load(
			CorrespondenceLoadSpan loadSpan,
			EntityQuery entityQuery) {

			// Loads the first row matching the query into a new entity; unlike the overload that
			// takes an entity, a miss gives null here.
			return this.Load(loadSpan, entityQuery, true);
		}

		private Correspondence Load(
			CorrespondenceLoadSpan loadSpan,
			EntityQuery entityQuery, bool reTryOnSqlException) {

			// Only the span is checked; there is no entity to validate yet.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try {
				// Passes the caller's load span, which decides the selected columns and, through
				// LoadFromReader, the properties that get filled.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read()) {
					// The entity is built from the row's ID column, with 0 as the helper's
					// fallback, together with the caller's load span, and then filled from the
					// same row.
					return this.LoadFromReader(
						new Correspondence(DataAccessHelper.GetValueFromReader(reader,
							"ID", 0), loadSpan),
						reader);
				}
			}
			// If a SQL deadlock occured, log it and try
			// the select once more.
			catch (SqlException exception) {
				// Retries once on error 1205, closing the failed reader first.
				if (reTryOnSqlException && exception.Number == 1205) {
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					return this.Load(loadSpan, entityQuery, false);
				}
				else {
					throw;
				}
			}
			finally {
				if (reader != null)
					reader.Close();
			}
			// Reached when the reader is null or has no rows.
			return null;
		}

		#endregion

		#region LoadCollection Method & Overloads

		/// <summary>
		/// Loads a collection of Correspondence objects.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <returns>A collection of Correspondence objects.</returns>
		protected virtual CorrespondenceCollection LoadCollection(
			CorrespondenceLoadSpan loadSpan,
			EntityQuery entityQuery) {

			// The timeout comes from the query when there is one, otherwise 30 seconds.
			if (entityQuery != null) {
				return this.LoadCollection(loadSpan, entityQuery,
					entityQuery.SqlTimeout);
			}
			return this.LoadCollection(loadSpan, entityQuery, 30); // Use default SQL timeout of 30 seconds.
		}

		/// <summary>
		/// Loads a collection of Correspondence objects.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>A collection of Correspondence objects.</returns>
		protected virtual CorrespondenceCollection LoadCollection(
			CorrespondenceLoadSpan loadSpan,
			EntityQuery entityQuery, Int32 commandTimeout) {
			// Passes true so that one retry is allowed after error 1205.
			return this.LoadCollection(loadSpan, entityQuery,
				commandTimeout, true);
		}

		private CorrespondenceCollection LoadCollection(
			CorrespondenceLoadSpan loadSpan,
			EntityQuery entityQuery, Int32 commandTimeout, bool reTryOnSqlException) {

			// Checked before the collection is created or any SQL runs.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so an empty result gives an empty collection rather
			// than null.
			CorrespondenceCollection correspondences = new CorrespondenceCollection();

			try {
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read()) {
					// IsLoading is true while the rows are added and is switched back to false
					// after the last one.
					correspondences.IsLoading = true;

					Correspondence correspondenceEntity = null;

					// A do/while loop because the first Read already happened in the if. Every row
					// gets its own entity, but all of them share the same loadSpan object.
					do {
						correspondenceEntity =
							new Correspondence(DataAccessHelper.GetValueFromReader(reader,
								"ID", 0), loadSpan);

						// LoadFromReader returns the entity it filled, so the entity is added
						// already populated.
						correspondences.Add(this.LoadFromReader(correspondenceEntity, reader));

					} while (reader.Read());

					correspondences.IsLoading = false;
				}
			}
			// If a SQL deadlock occured, log it and try
			// the select once more.
			catch (SqlException exception) {
				if (reTryOnSqlException && exception.Number == 1205) {
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					if (reader != null)
						reader.Close();

					// The retry starts with a new, empty collection; rows added before the failure
					// are discarded along with this call's collection.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else {
					throw;
				}
			}
			finally {
				if (reader != null)
					reader.Close();
			}

			// Returns the filled collection, or an empty one when there were no rows.
			return correspondences;
		}

		/// <summary>
		/// Gets the number of records that will be returned using the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <returns>The total number of Correspondence objects.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
			Justification = "This method is called by generated code that is expecting an instance method.")]
		internal Int32 GetCollectionCount(EntityQuery entityQuery) {
			// The timeout is taken from the query when there is one, otherwise 30 seconds.
			if (entityQuery != null) {
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return this.GetCollectionCount(entityQuery, 30); // Use default SQL timeout of 30 seconds.
		}

		/// <summary>
		/// Gets the number of records that will be returned using the supplied EntityQuery.
		/// </summary>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>The total number of Correspondence objects.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
			Justification = "This method is called by generated code that is expecting an instance method.")]
		internal Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout) {
			// Passes true so that one retry is allowed after error 1205.
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private Int32 GetCollectionCount(EntityQuery entityQuery, Int32 commandTimeout, bool reTryOnSqlException) {
			// Without a query the text is "SELECT COUNT(EMAIL_MESSAGE.ID) FROM EMAIL_MESSAGE".
			StringBuilder selectStatement = new StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "EMAIL_MESSAGE", "ID");

			// The query's joins and WHERE clause are added, but not its sort or paging, so the
			// count covers every matching row, not one page.
			if (entityQuery != null) {
				// Append join text
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));

				// Append where clause text
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try {
				// The scalar result is cast straight to Int32.
				return (Int32)this.DataAccessService.ExecuteScalar(
					CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException exception) {
				if (reTryOnSqlException && exception.Number == 1205) {
					LoggingManager.Publish(
						String.Format(
						"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(exception)),
						LogEntryLevel.Warning);

					// No parameters are added in this method, so nothing has to be cleared before
					// the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else {
					throw;
				}
			}
		}

		#endregion

		#region GetReader Method & Overloads

		/// <summary>
		/// Gets a reader for reading Correspondence data.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <returns>A reader for Correspondence data.</returns>
		protected IDataReader GetReader(CorrespondenceLoadSpan loadSpan, EntityQuery entityQuery) {
			// This overload uses 30 seconds whatever entityQuery.SqlTimeout says; LoadCollection
			// passes the query's timeout through the overload below.
			return this.GetReader(loadSpan, entityQuery, 30); // Use default SQL timeout of 30 seconds.
		}

		/// <summary>
		/// Gets a reader for reading Correspondence data.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <param name="commandTimeout">The SQL command timeout.</param>
		/// <returns>A reader for Correspondence data.</returns>
		protected IDataReader GetReader(CorrespondenceLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout) {
			// Checked before the statement is built.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The text comes from GetSelectStatement. Execution uses whatever parameters callers
			// have placed in DataAccessService.
			string sqlStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// Opens the reader through the out argument.
			this.DataAccessService.Execute(CommandType.Text,
				sqlStatement, out reader, commandTimeout);

			// The caller gets an open reader and must close it, as the Load and LoadCollection
			// methods do in their finally blocks.
			return reader;
		}

		#endregion

		#region LoadFromReader Method

		/// <summary>
		/// Loads properties from the supplied correspondence according to the supplied load span.
		/// </summary>
		/// <param name="correspondence">The Correspondence being loaded.</param>
		/// <param name="reader">The reader with the data.</param>
		protected Correspondence LoadFromReader(Correspondence correspondence, IDataReader reader) {

			// The entity must pass validation before any property is touched.
			this.ValidateEntity(correspondence, "correspondence");

			// When LoadProperties is false, nothing is copied and the entity is returned
			// unchanged.
			if (correspondence.LoadSpan.LoadProperties) {
				// Every assignment below is made while the loading status is on; it is switched
				// off again after the last related entity.
				correspondence.SetLoadingStatus(true);

				// A property is read only if its span entry asks for it and it is not Dirty, so
				// unsaved edits survive a reload. GetColumnsToSelect applies the same two
				// conditions, which guarantees that every column read here is in the SELECT.
				if (correspondence.LoadSpan.Sent.Load
					&& correspondence.LoadSpan.Sent.State != LoadSpanState.Dirty)
					correspondence.Sent = DataAccessHelper.GetValueFromReader(reader, "DT_MESSAGE", System.DateTime.MinValue);

				// The fallback is String.Empty, whereas Insert writes a null Subject as NULL.
				if (correspondence.LoadSpan.Subject.Load
					&& correspondence.LoadSpan.Subject.State != LoadSpanState.Dirty)
					correspondence.Subject = DataAccessHelper.GetValueFromReader(reader, "SUBJECT", String.Empty);

				// The helper is given an int fallback of 0, and the result is then cast to Byte
				// for Priority.
				if (correspondence.LoadSpan.Priority.Load
					&& correspondence.LoadSpan.Priority.State != LoadSpanState.Dirty)
					correspondence.Priority = (System.Byte)DataAccessHelper.GetValueFromReader(reader, "PRIORITY", 0);

				if (correspondence.LoadSpan.Body.Load
					&& correspondence.LoadSpan.Body.State != LoadSpanState.Dirty)
					correspondence.Body = DataAccessHelper.GetValueFromReader(reader, "BODY", String.Empty);

				if (correspondence.LoadSpan.From.Load
					&& correspondence.LoadSpan.From.State != LoadSpanState.Dirty)
					correspondence.From = DataAccessHelper.GetValueFromReader(reader, "FROM", String.Empty);

				if (correspondence.LoadSpan.Guid.Load
					&& correspondence.LoadSpan.Guid.State != LoadSpanState.Dirty)
					correspondence.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", Guid.Empty);

				// TYPE is read as an int with a fallback of -1 and cast to CorrespondenceType.
				if (correspondence.LoadSpan.Type.Load
					&& correspondence.LoadSpan.Type.State != LoadSpanState.Dirty)
					correspondence.Type = (CorrespondenceType)DataAccessHelper.GetValueFromReader(reader, "TYPE", -1);

				// Reused for each foreign key read below.
				Int32 identifier = 0;

				#region Incident
				if (correspondence.LoadSpan.Incident.Load
					&& correspondence.LoadSpan.Incident.State != LoadSpanState.Dirty) {

					// A key above 0 replaces Incident only when it differs from the current one,
					// so an existing object with the same key is kept along with whatever it
					// holds. For example, with a current Incident.Identifier of 7, a stored 7
					// leaves it alone, 9 gives new Incident(9), and 0 gives a parameterless
					// Incident.
					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_INCIDENT", 0);
					if (identifier > 0) {
						if (identifier != correspondence.Incident.Identifier)
							correspondence.Incident = new Incident(identifier);
					}
					else {
						correspondence.Incident = new Incident();
					}
				}
				#endregion

				#region SupportRepresentative
				// Each remaining related entity follows the same keep, replace or reset rule as
				// Incident, using its own column, here ID_REP.
				if (correspondence.LoadSpan.SupportRepresentative.Load
					&& correspondence.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_REP", 0);
					if (identifier > 0) {
						if (identifier != correspondence.SupportRepresentative.Identifier)
							correspondence.SupportRepresentative = new SupportRepresentative(identifier);
					}
					else {
						correspondence.SupportRepresentative = new SupportRepresentative();
					}
				}
				#endregion

				#region Customer
				if (correspondence.LoadSpan.Customer.Load
					&& correspondence.LoadSpan.Customer.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_CUSTOMER", 0);
					if (identifier > 0) {
						if (identifier != correspondence.Customer.Identifier)
							correspondence.Customer = new Customer(identifier);
					}
					else {
						correspondence.Customer = new Customer();
					}
				}
				#endregion

				#region Problem
				if (correspondence.LoadSpan.Problem.Load
					&& correspondence.LoadSpan.Problem.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_PROBLEM", 0);
					if (identifier > 0) {
						if (identifier != correspondence.Problem.Identifier)
							correspondence.Problem = new Problem(identifier);
					}
					else {
						correspondence.Problem = new Problem();
					}
				}
				#endregion

				#region Change
				if (correspondence.LoadSpan.Change.Load
					&& correspondence.LoadSpan.Change.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_CHANGE", 0);
					if (identifier > 0) {
						if (identifier != correspondence.Change.Identifier)
							correspondence.Change = new Change(identifier);
					}
					else {
						correspondence.Change = new Change();
					}
				}
				#endregion

				#region Purchase
				if (correspondence.LoadSpan.Purchase.Load
					&& correspondence.LoadSpan.Purchase.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_PURCHASE", 0);
					if (identifier > 0) {
						if (identifier != correspondence.Purchase.Identifier)
							correspondence.Purchase = new Purchase(identifier);
					}
					else {
						correspondence.Purchase = new Purchase();
					}
				}
				#endregion

				#region ServiceContract
				if (correspondence.LoadSpan.ServiceContract.Load
					&& correspondence.LoadSpan.ServiceContract.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_SERVICE_CONTRACT", 0);
					if (identifier > 0) {
						if (identifier != correspondence.ServiceContract.Identifier)
							correspondence.ServiceContract = new ServiceContract(identifier);
					}
					else {
						correspondence.ServiceContract = new ServiceContract();
					}
				}
				#endregion

				#region ConfigurationItem
				if (correspondence.LoadSpan.ConfigurationItem.Load
					&& correspondence.LoadSpan.ConfigurationItem.State != LoadSpanState.Dirty) {

					identifier = DataAccessHelper.GetValueFromReader(reader,
						"ID_CONFIGURATION_ITEM", 0);
					if (identifier > 0) {
						if (identifier != correspondence.ConfigurationItem.Identifier)
							correspondence.ConfigurationItem = new ConfigurationItem(identifier);
					}
					else {
						correspondence.ConfigurationItem = new ConfigurationItem();
					}
				}
				#endregion

				// Ends the loading period begun before the first assignment.
				correspondence.SetLoadingStatus(false);
			}

			// Returns the same object that was passed in.
			return correspondence;
		}

		#endregion

		#region GetSelectStatement Method

		/// <summary>
		/// Builds a select statment used to return rows from 
		/// the EMAIL_MESSAGE table.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <param name="entityQuery">The entity query used to help filter the result.</param>
		/// <returns>A SQL select statement string.</returns>
		protected string GetSelectStatement(
			CorrespondenceLoadSpan loadSpan, EntityQuery entityQuery) {

			// Checked before any text is built.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			// The column list is kept in a variable because the paging wrapper repeats it in the
			// outer SELECT.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// Only append the ROW_NUMBER() column if we are paging...
			if (entityQuery != null && entityQuery.EnablePaging) {
				// ROW_NUMBER numbers the filtered rows in sort order so that the outer query can
				// pick out one page.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// If no sort expression is supplied, make one up on the spot.
				if (String.IsNullOrEmpty(entityQuery.SortExpression)) {
					// With no sort expression, the numbering falls back to EMAIL_MESSAGE.ID,
					// because OVER needs an ORDER BY.
					selectStatement.Append(String.Format("{0}.{1}",
						"EMAIL_MESSAGE", "ID"));
				}
				else {
					// ResolvePropertyName is passed as the resolver; on its own it turns "Sent
					// DESC" into "EMAIL_MESSAGE.DT_MESSAGE DESC".
					selectStatement.Append(
						entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				// The RowNum alias is what the outer WHERE and ORDER BY of the paging wrapper
				// refer to.
				selectStatement.Append(") as RowNum");
			}

			// Without a query the statement stops here and selects every row in the table.
			selectStatement.AppendFormat(" FROM {0} ", "EMAIL_MESSAGE");

			// Joins come before the WHERE clause because resolved conditions can refer to join
			// aliases such as the one built for ID_CUSTOMER.
			if (entityQuery != null) {
				// Append join text
				selectStatement.Append(entityQuery.GetJoinStatement(
					new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));

				// Append where clause text
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// If not using paging, just append the sort expression.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) &&
				!entityQuery.EnablePaging) {

				// An ORDER BY is added here only without paging; when paging, the order sits in
				// OVER(...) and in the outer ORDER BY RowNum.
				selectStatement.AppendFormat(" ORDER BY {0}",
					entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//
			// Wrap the SELECT statement if we are paging.
			//
			if (entityQuery != null && entityQuery.EnablePaging) {
				// Wraps the statement as a derived table aliased EMAIL_MESSAGE, so the outer
				// column list, which is qualified with EMAIL_MESSAGE, still resolves against it.
				selectStatement.Insert(0, 
					string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex counts from zero and RowNum from one. For example, StartRowIndex
				// 20 with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30 ORDER BY RowNum",
				// which is the 21st to the 30th rows.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					"EMAIL_MESSAGE", (entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			// Returns the finished text; nothing in it is executed here.
			return selectStatement.ToString();
		}

		/// <summary>
		/// Gets column string for use in select and reader.
		/// </summary>
		/// <param name="loadSpan">The load span for the Correspondence entities.</param>
		/// <returns>A string containing the columns to select.</returns>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic",
			Justification = "This method is called by generated code that is expecting an instance method.")]
		protected string GetColumnsToSelect(CorrespondenceLoadSpan loadSpan) {
			// The result is placed straight after "SELECT", and again in the outer query when
			// paging.
			StringBuilder columnStatement = new StringBuilder();

			// ID is selected first and without brackets; the load-span overloads read it to
			// construct each entity.
			columnStatement.Append(String.Format("{0}.{1}",
				"EMAIL_MESSAGE", "ID"));

			// Every other column uses LoadFromReader's rule, requested and not Dirty, and is
			// qualified and bracketed, as in ", EMAIL_MESSAGE.[DT_MESSAGE]".
			if (loadSpan.Sent.Load
				&& loadSpan.Sent.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "DT_MESSAGE"));

			if (loadSpan.Subject.Load
				&& loadSpan.Subject.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "SUBJECT"));

			if (loadSpan.Priority.Load
				&& loadSpan.Priority.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "PRIORITY"));

			if (loadSpan.Body.Load
				&& loadSpan.Body.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "BODY"));

			// The brackets let the keyword FROM be used as a column name.
			if (loadSpan.From.Load
				&& loadSpan.From.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "FROM"));

			if (loadSpan.Guid.Load
				&& loadSpan.Guid.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "GUID"));

			if (loadSpan.Type.Load
				&& loadSpan.Type.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "TYPE"));

			#region Incident
			// Foreign keys are selected as plain values; no related table is joined for loading,
			// and LoadFromReader builds the related entities from these keys alone.
			if (loadSpan.Incident.Load
				&& loadSpan.Incident.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_INCIDENT"));
			#endregion

			#region SupportRepresentative
			if (loadSpan.SupportRepresentative.Load
				&& loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_REP"));
			#endregion

			#region Customer
			if (loadSpan.Customer.Load
				&& loadSpan.Customer.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_CUSTOMER"));
			#endregion

			#region Problem
			if (loadSpan.Problem.Load
				&& loadSpan.Problem.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_PROBLEM"));
			#endregion

			#region Change
			if (loadSpan.Change.Load
				&& loadSpan.Change.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_CHANGE"));
			#endregion

			#region Purchase
			if (loadSpan.Purchase.Load
				&& loadSpan.Purchase.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_PURCHASE"));
			#endregion

			#region ServiceContract
			if (loadSpan.ServiceContract.Load
				&& loadSpan.ServiceContract.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_SERVICE_CONTRACT"));
			#endregion

			#region ConfigurationItem
			if (loadSpan.ConfigurationItem.Load
				&& loadSpan.ConfigurationItem.State != LoadSpanState.Dirty)
				columnStatement.Append(String.Format(", {0}.[{1}]",
					"EMAIL_MESSAGE", "ID_CONFIGURATION_ITEM"));
			#endregion

			// With only Subject requested, the result is "EMAIL_MESSAGE.ID,
			// EMAIL_MESSAGE.[SUBJECT]".
			return columnStatement.ToString();
		}

		#endregion

        #region DataDefinitionsBase Class

        /// <summary>
        /// Container class for database specific metadata.
        /// <remarks>This is done to remove the hardcoding of database field names from 
        /// the generated provider and service code.</remarks>
        /// </summary>
        internal class DataDefinitionsBase {
            #region Table
            /// <summary>The table in the database that the definitions are building metadata for.</summary>
            public const string Table = "EMAIL_MESSAGE";
            #endregion

            #region Table Columns

            #region Identifier
            /// <summary>The Correspondence Identifier.</summary>
            public const string Identifier = "ID";
            #endregion

            #region Sent
            /// <summary>The Correspondence Sent.</summary>
            public const string Sent = "DT_MESSAGE";
            #endregion

            #region Subject
            /// <summary>The Correspondence Subject.</summary>
            public const string Subject = "SUBJECT";
            #endregion

            #region Priority
            /// <summary>The Correspondence Priority.</summary>
            public const string Priority = "PRIORITY";
            #endregion

            #region Body
            /// <summary>The Correspondence Body.</summary>
            public const string Body = "BODY";
            #endregion

            #region From
            /// <summary>The Correspondence From.</summary>
            public const string From = "FROM";
            #endregion

            #region Guid
            /// <summary>The Correspondence Guid.</summary>
            public const string Guid = "GUID";
            #endregion

            #region Type
            /// <summary>The Correspondence Type.</summary>
            public const string Type = "TYPE";
            #endregion

            #region IncidentIdentifier
            /// <summary>The Correspondence IncidentIdentifier.</summary>
            public const string IncidentIdentifier = "ID_INCIDENT";
            #endregion

            #region SupportRepresentativeIdentifier
            /// <summary>The Correspondence SupportRepresentativeIdentifier.</summary>
            public const string SupportRepresentativeIdentifier = "ID_REP";
            #endregion

            #region CustomerIdentifier
            /// <summary>The Correspondence CustomerIdentifier.</summary>
            public const string CustomerIdentifier = "ID_CUSTOMER";
            #endregion

            #region ProblemIdentifier
            /// <summary>The Correspondence ProblemIdentifier.</summary>
            public const string ProblemIdentifier = "ID_PROBLEM";
            #endregion

            #region ChangeIdentifier
            /// <summary>The Correspondence ChangeIdentifier.</summary>
            public const string ChangeIdentifier = "ID_CHANGE";
            #endregion

            #region PurchaseIdentifier
            /// <summary>The Correspondence PurchaseIdentifier.</summary>
            public const string PurchaseIdentifier = "ID_PURCHASE";
            #endregion

            #region ServiceContractIdentifier
            /// <summary>The Correspondence ServiceContractIdentifier.</summary>
            public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";
            #endregion

            #region ConfigurationItemIdentifier
            /// <summary>The Correspondence ConfigurationItemIdentifier.</summary>
            public const string ConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";
            #endregion
            #endregion

            #region Columns

            #region IdentifierColumn
            /// <summary>
            /// The Identifier column represents the primary key 
            /// for the email_message table.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn =
                new ColumnInfo("ID", ParameterType.Int32);
            #endregion

            #region SentColumn
            /// <summary>
            /// The Sent column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo SentColumn =
                new ColumnInfo("DT_MESSAGE", ParameterType.DateTime, 8);
            #endregion

            #region SubjectColumn
            /// <summary>
            /// The Subject column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo SubjectColumn =
                new ColumnInfo("SUBJECT", ParameterType.String, 255);
            #endregion

            #region PriorityColumn
            /// <summary>
            /// The Priority column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo PriorityColumn =
                new ColumnInfo("PRIORITY", ParameterType.Byte, 1);
            #endregion

            #region BodyColumn
            /// <summary>
            /// The Body column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo BodyColumn =
                new ColumnInfo("BODY", ParameterType.Text);
            #endregion

            #region FromColumn
            /// <summary>
            /// The From column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo FromColumn =
                new ColumnInfo("FROM", ParameterType.String, 100);
            #endregion

            #region GuidColumn
            /// <summary>
            /// The Guid column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo GuidColumn =
                new ColumnInfo("GUID", ParameterType.Guid, 0x10);
            #endregion

            #region TypeColumn
            /// <summary>
            /// The Type column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo TypeColumn =
                new ColumnInfo("TYPE", ParameterType.Int32);
            #endregion

            #region IncidentIdentifierColumn
            /// <summary>
            /// The IncidentIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo IncidentIdentifierColumn =
                new ColumnInfo("ID_INCIDENT", ParameterType.Int32);
            #endregion

            #region SupportRepresentativeIdentifierColumn
            /// <summary>
            /// The SupportRepresentativeIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo SupportRepresentativeIdentifierColumn =
                new ColumnInfo("ID_REP", ParameterType.Int32);
            #endregion

            #region CustomerIdentifierColumn
            /// <summary>
            /// The CustomerIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo CustomerIdentifierColumn =
                new ColumnInfo("ID_CUSTOMER", ParameterType.Int32);
            #endregion

            #region ProblemIdentifierColumn
            /// <summary>
            /// The ProblemIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo ProblemIdentifierColumn =
                new ColumnInfo("ID_PROBLEM", ParameterType.Int32);
            #endregion

            #region ChangeIdentifierColumn
            /// <summary>
            /// The ChangeIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo ChangeIdentifierColumn =
                new ColumnInfo("ID_CHANGE", ParameterType.Int32);
            #endregion

            #region PurchaseIdentifierColumn
            /// <summary>
            /// The PurchaseIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo PurchaseIdentifierColumn =
                new ColumnInfo("ID_PURCHASE", ParameterType.Int32);
            #endregion

            #region ServiceContractIdentifierColumn
            /// <summary>
            /// The ServiceContractIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo ServiceContractIdentifierColumn =
                new ColumnInfo("ID_SERVICE_CONTRACT", ParameterType.Int32);
            #endregion

            #region ConfigurationItemIdentifierColumn
            /// <summary>
            /// The ConfigurationItemIdentifier column of 
            /// the email_message table.
            /// </summary>
            public static readonly ColumnInfo ConfigurationItemIdentifierColumn =
                new ColumnInfo("ID_CONFIGURATION_ITEM", ParameterType.Int32);
            #endregion
            #endregion

            #region ResolvePropertyName
            /// <summary>
            /// Resolves the property name in the supplied value with the appropriate delimited table and column names.
            /// </summary>
            /// <param name="valueContainingPropertyName">The string that contains the property names(s).</param>
            /// <param name="tableAlias">The table alias.</param>
            /// <returns>A new string with the valueContainingPropertyName property name(s) replaced with the delimited table and column name(s).</returns>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias) {

                // If the table alias is not supplied, use the table name.
                if (String.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                // Prefix for this table's own columns; the related-entity branches below do not
                // use it and hand off to the other provider's definitions instead.
                string resolvedValue = tableAlias + ".";

                #region Incident
                // A path such as "Incident.X" loses its prefix and is resolved by the Incident
                // definitions against the alias formed from their Table, two underscores and
                // ID_INCIDENT. AddJoinsForPropertyName gives the join the same alias, so the two
                // formats must stay identical.
                if (valueContainingPropertyName.StartsWith("Incident.")) {
                    // Replace removes every occurrence of "Incident." in the string, not only the
                    // leading one.
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Incident.", String.Empty);
                    return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        IncidentProviderBase.DataDefinitionsBase.Table,
                        IncidentIdentifier));
                }
                #endregion

                #region SupportRepresentative
                // Same hand-off for "SupportRepresentative." paths, with ID_REP in the alias.
                if (valueContainingPropertyName.StartsWith("SupportRepresentative.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "SupportRepresentative.", String.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
                        SupportRepresentativeIdentifier));
                }
                #endregion

                #region Customer
                // Same hand-off for "Customer." paths, with ID_CUSTOMER in the alias.
                if (valueContainingPropertyName.StartsWith("Customer.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Customer.", String.Empty);
                    return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        CustomerProviderBase.DataDefinitionsBase.Table,
                        CustomerIdentifier));
                }
                #endregion

                #region Problem
                // Same hand-off for "Problem." paths, with ID_PROBLEM in the alias.
                if (valueContainingPropertyName.StartsWith("Problem.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Problem.", String.Empty);
                    return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        ProblemProviderBase.DataDefinitionsBase.Table,
                        ProblemIdentifier));
                }
                #endregion

                #region Change
                // Same hand-off for "Change." paths, with ID_CHANGE in the alias.
                if (valueContainingPropertyName.StartsWith("Change.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Change.", String.Empty);
                    return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        ChangeProviderBase.DataDefinitionsBase.Table,
                        ChangeIdentifier));
                }
                #endregion

                #region Purchase
                // Same hand-off for "Purchase." paths, with ID_PURCHASE in the alias.
                if (valueContainingPropertyName.StartsWith("Purchase.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Purchase.", String.Empty);
                    return PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        PurchaseProviderBase.DataDefinitionsBase.Table,
                        PurchaseIdentifier));
                }
                #endregion

                #region ServiceContract
                // Same hand-off for "ServiceContract." paths, with ID_SERVICE_CONTRACT in the
                // alias.
                if (valueContainingPropertyName.StartsWith("ServiceContract.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "ServiceContract.", String.Empty);
                    return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        ServiceContractProviderBase.DataDefinitionsBase.Table,
                        ServiceContractIdentifier));
                }
                #endregion

                #region ConfigurationItem
                // Same hand-off for "ConfigurationItem." paths, with ID_CONFIGURATION_ITEM in the
                // alias.
                if (valueContainingPropertyName.StartsWith("ConfigurationItem.")) {
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "ConfigurationItem.", String.Empty);
                    return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(
                        valueContainingPropertyName, string.Format("{0}__{1}",
                        ConfigurationItemProviderBase.DataDefinitionsBase.Table,
                        ConfigurationItemIdentifier));
                }
                #endregion

                // An own property matches either its bare name or its name followed by a space,
                // which lets a sort direction through. For example, "Sent DESC" becomes
                // "EMAIL_MESSAGE.DT_MESSAGE DESC", and "Identifier" with tableAlias "m" becomes
                // "m.ID".
                if (valueContainingPropertyName.Equals("Identifier")
                    || valueContainingPropertyName.StartsWith("Identifier ")) {
                    // Replace swaps every occurrence of the property name in the string, not only
                    // the first.
                    return valueContainingPropertyName.Replace("Identifier",
                        resolvedValue + Identifier);
                }
                else if (valueContainingPropertyName.Equals("Sent")
                    || valueContainingPropertyName.StartsWith("Sent ")) {
                    return valueContainingPropertyName.Replace("Sent",
                        resolvedValue + Sent);
                }
                else if (valueContainingPropertyName.Equals("Subject")
                    || valueContainingPropertyName.StartsWith("Subject ")) {
                    return valueContainingPropertyName.Replace("Subject",
                        resolvedValue + Subject);
                }
                else if (valueContainingPropertyName.Equals("Priority")
                    || valueContainingPropertyName.StartsWith("Priority ")) {
                    return valueContainingPropertyName.Replace("Priority",
                        resolvedValue + Priority);
                }
                else if (valueContainingPropertyName.Equals("Body")
                    || valueContainingPropertyName.StartsWith("Body ")) {
                    return valueContainingPropertyName.Replace("Body",
                        resolvedValue + Body);
                }
                else if (valueContainingPropertyName.Equals("From")
                    || valueContainingPropertyName.StartsWith("From ")) {
                    return valueContainingPropertyName.Replace("From",
                        resolvedValue + From);
                }
                else if (valueContainingPropertyName.Equals("Guid")
                    || valueContainingPropertyName.StartsWith("Guid ")) {
                    return valueContainingPropertyName.Replace("Guid",
                        resolvedValue + Guid);
                }
                else if (valueContainingPropertyName.Equals("Type")
                    || valueContainingPropertyName.StartsWith("Type ")) {
                    return valueContainingPropertyName.Replace("Type",
                        resolvedValue + Type);
                }

                // A name that matches no branch, such as "Incident" without a dot, throws
                // NotSupportedException.
                throw new NotSupportedException(String.Format(
                    "A supported property name was not found in \"{0}\".",
                    valueContainingPropertyName));
            }
            #endregion

            #region AddJoinsForPropertyName
            /// <summary>
            /// Adds any necessary SQL joins for the supplied property name.
            /// </summary>
            /// <param name="valueContainingPropertyName">A string containing a property name.</param>
            /// <param name="joins">A modifiable list of join commands.</param>
            /// <param name="innerJoin">True if join should be an inner join, false otherwise.</param>
            /// <param name="tableAlias">If specified, the table alias should be the first 
            /// tableAlias variable to be used when creating table.column clauses.</param>
            public static void AddJoinsForPropertyName(
                string valueContainingPropertyName, List<string> joins,
                bool innerJoin, string tableAlias) {

                // If the table alias is not supplied, use the table name.
                if (String.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                #region Incident
                // A path that starts with "Incident." needs a join to the Incident table under an
                // alias made of that table's name, two underscores and ID_INCIDENT.
                if (valueContainingPropertyName.StartsWith("Incident.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        IncidentProviderBase.DataDefinitionsBase.Table,
                        IncidentIdentifier);
                    // TrueForAll with Contains skips the join when any existing join text already
                    // mentions the alias, so several conditions on Incident share one join.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        // For a top-level call with T standing for
                        // IncidentProviderBase.DataDefinitionsBase.Table, this adds " LEFT OUTER
                        // JOIN T AS T__ID_INCIDENT ON EMAIL_MESSAGE.ID_INCIDENT =
                        // T__ID_INCIDENT.ID". LEFT OUTER keeps messages that have no incident;
                        // innerJoin set to true drops them.
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            IncidentProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, IncidentIdentifier, Identifier));
                    }
                    // The join is added before the nested call, so a deeper join whose ON clause
                    // uses this alias comes later in the list, after the table it refers to.
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Incident.", String.Empty);
                    // For example, "Incident.Customer.Name" becomes "Customer.Name", and the
                    // Incident definitions add their own joins, with this alias as the left-hand
                    // table.
                    IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region SupportRepresentative
                // Same join logic for SupportRepresentative, joined on ID_REP.
                if (valueContainingPropertyName.StartsWith("SupportRepresentative.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
                        SupportRepresentativeIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, SupportRepresentativeIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "SupportRepresentative.", String.Empty);
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region Customer
                // Same join logic for Customer, joined on ID_CUSTOMER.
                if (valueContainingPropertyName.StartsWith("Customer.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        CustomerProviderBase.DataDefinitionsBase.Table,
                        CustomerIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            CustomerProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, CustomerIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Customer.", String.Empty);
                    CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region Problem
                // Same join logic for Problem, joined on ID_PROBLEM.
                if (valueContainingPropertyName.StartsWith("Problem.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        ProblemProviderBase.DataDefinitionsBase.Table,
                        ProblemIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            ProblemProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, ProblemIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Problem.", String.Empty);
                    ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region Change
                // Same join logic for Change, joined on ID_CHANGE.
                if (valueContainingPropertyName.StartsWith("Change.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        ChangeProviderBase.DataDefinitionsBase.Table,
                        ChangeIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            ChangeProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, ChangeIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Change.", String.Empty);
                    ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region Purchase
                // Same join logic for Purchase, joined on ID_PURCHASE.
                if (valueContainingPropertyName.StartsWith("Purchase.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        PurchaseProviderBase.DataDefinitionsBase.Table,
                        PurchaseIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            PurchaseProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, PurchaseIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "Purchase.", String.Empty);
                    PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region ServiceContract
                // Same join logic for ServiceContract, joined on ID_SERVICE_CONTRACT.
                if (valueContainingPropertyName.StartsWith("ServiceContract.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        ServiceContractProviderBase.DataDefinitionsBase.Table,
                        ServiceContractIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            ServiceContractProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, ServiceContractIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "ServiceContract.", String.Empty);
                    ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion

                #region ConfigurationItem
                // Same join logic for ConfigurationItem, joined on ID_CONFIGURATION_ITEM. A plain
                // property name such as "Subject" matches none of these branches and adds no join.
                if (valueContainingPropertyName.StartsWith("ConfigurationItem.")) {
                    string joinTableAlias = string.Format("{0}__{1}",
                        ConfigurationItemProviderBase.DataDefinitionsBase.Table,
                        ConfigurationItemIdentifier);
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias))) {
                        joins.Add(
                            string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
                            innerJoin ? "INNER" : "LEFT OUTER",
                            ConfigurationItemProviderBase.DataDefinitionsBase.Table,
                            joinTableAlias, tableAlias, ConfigurationItemIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace(
                        "ConfigurationItem.", String.Empty);
                    ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(
                        valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
                #endregion
            }
            #endregion
        }
        #endregion    
	}
}
