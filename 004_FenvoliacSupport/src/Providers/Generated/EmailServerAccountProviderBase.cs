/*
 * Reads and writes email server account rows by composing SQL text and running it through the
 * shared DataAccessService. A load span decides which columns take part. Dirty properties are
 * written by Insert and Update but left out of SELECT lists and reader loading, so pending edits
 * survive a reload. Parameters are bound on DataAccessService before a command runs and cleared in
 * finally blocks, so @identifier must be bound before a nested Load executes. Reads go through
 * GetSelectStatement, GetReader and LoadFromReader, with EntityQuery filters resolved through
 * DataDefinitionsBase callbacks. Insert, Update, the loads and the count retry once on deadlock
 * error 1205.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.cSupport;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class EmailServerAccountProviderBase : ProviderBase
	{
		#region Get Methods

		/// <summary>
		/// Gets a <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance.
		/// </summary>
		/// <param name="identifier">The identifier of the instance to get.</param>
		/// <param name="loadSpan">An <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance.</returns>
		internal virtual EmailServerAccount Get(int identifier, EmailServerAccountLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A fresh entity carries the requested id and span. Load fills it, and if no row has
			// that ID it throws EntryNotFoundException rather than returning null.
			EmailServerAccount emailServerAccount = new EmailServerAccount(identifier, loadSpan);

			return this.Load(emailServerAccount);
		}
		#endregion

		#region Fill Methods

		/// <summary>
		/// Loads a <see cref="EmailServerAccount"/> instance and fills any properties not set with existing values.
		/// </summary>
		/// <param name="emailServerAccount">An <see cref="EmailServerAccount"/> instance to load.</param>
		internal virtual void Fill(EmailServerAccountBase emailServerAccount)
		{
			// Loads into the caller's own instance. LoadFromReader skips Dirty properties, so
			// values the caller has already set stay as they are and only the rest come from the
			// row. Load casts the instance to EmailServerAccount, so it must actually be one.
			this.Load(emailServerAccount);
		}
		#endregion

		#region Insert Methods

		/// <summary>
		/// Saves a <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">An <see cref="EmailServerAccount"/> instance to save.</param>
		internal virtual void Insert(EmailServerAccount emailServerAccount)
		{
			// This public entry point enables the single deadlock retry. The private overload
			// calls itself with false so the retry cannot repeat.
			this.Insert(emailServerAccount, true);
		}

		/// <summary>
		/// Saves a <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">An <see cref="EmailServerAccount"/> instance to save.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		private void Insert(EmailServerAccount emailServerAccount, bool reTryOnSqlException)
		{
			// Validated with false as the third argument, whereas Update and Load use the
			// two-argument overload.
			ValidateEntity(emailServerAccount, "emailServerAccount", false);
			ValidateLoadSpan(emailServerAccount.LoadSpan, "emailServerAccount.LoadSpan");

			// Stays 0 until the output parameter is read back. It is assigned to the entity only
			// after the statement and the cleanup have succeeded.
			int identifier = 0;

			try
			{
				StringBuilder insertClause = new StringBuilder("INSERT INTO EMAIL_SERVER_ACCOUNTS");

				// If any property values have been set, insert only those values. If no properties have been set, insert defaults.
				if (emailServerAccount.LoadSpan.IsDirty)
				{
					// The column list and the values list are built in parallel. Each dirty
					// property appends "[COLUMN]," here and "@Param," to valuesClause, so both
					// lists keep the same order and the same length.
					insertClause.Append(" (");

					StringBuilder valuesClause = new StringBuilder(" VALUES (");

					if (emailServerAccount.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is bound as DBNull.Value so the column receives NULL.
						if (emailServerAccount.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, emailServerAccount.Name);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valuesClause.Append("@Name,");
					}

					if (emailServerAccount.LoadSpan.Active.State == LoadSpanState.Dirty)
					{
						// Value-type properties need no null check and are bound directly with
						// their ColumnInfo type.
						DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, emailServerAccount.Active);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.Active);
						valuesClause.Append("@Active,");
					}

					if (emailServerAccount.LoadSpan.UseSSL.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@UseSSL", DataDefinitionsBase.UseSSLColumn, emailServerAccount.UseSSL);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.UseSSL);
						valuesClause.Append("@UseSSL,");
					}

					if (emailServerAccount.LoadSpan.ServerName.State == LoadSpanState.Dirty)
					{
						// Same null-to-DBNull rule as Name; a non-null value is bound as an ANSI
						// string sized 50.
						if (emailServerAccount.ServerName == null)
						{
							DataAccessService.AddParameter("@ServerName", DataDefinitionsBase.ServerNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServerName", DataDefinitionsBase.ServerNameColumn, emailServerAccount.ServerName);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.ServerName);
						valuesClause.Append("@ServerName,");
					}

					if (emailServerAccount.LoadSpan.Username.State == LoadSpanState.Dirty)
					{
						if (emailServerAccount.Username == null)
						{
							DataAccessService.AddParameter("@Username", DataDefinitionsBase.UsernameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Username", DataDefinitionsBase.UsernameColumn, emailServerAccount.Username);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.Username);
						valuesClause.Append("@Username,");
					}

					if (emailServerAccount.LoadSpan.Password.State == LoadSpanState.Dirty)
					{
						if (emailServerAccount.Password == null)
						{
							// The password column follows the same rule: DBNull for null,
							// otherwise the value itself.
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, emailServerAccount.Password);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.Password);
						valuesClause.Append("@Password,");
					}

					if (emailServerAccount.LoadSpan.PortNumber.State == LoadSpanState.Dirty)
					{
						// Int32 properties are bound as is, so 0 is written as 0 and not as NULL.
						DataAccessService.AddParameter("@PortNumber", DataDefinitionsBase.PortNumberColumn, emailServerAccount.PortNumber);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.PortNumber);
						valuesClause.Append("@PortNumber,");
					}

					if (emailServerAccount.LoadSpan.ConnectionTimeout.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ConnectionTimeout", DataDefinitionsBase.ConnectionTimeoutColumn, emailServerAccount.ConnectionTimeout);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.ConnectionTimeout);
						valuesClause.Append("@ConnectionTimeout,");
					}

					if (emailServerAccount.LoadSpan.AttachAlternateVersion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AttachAlternateVersion", DataDefinitionsBase.AttachAlternateVersionColumn, emailServerAccount.AttachAlternateVersion);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.AttachAlternateVersion);
						valuesClause.Append("@AttachAlternateVersion,");
					}

					if (emailServerAccount.LoadSpan.IncludeSubject.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeSubject", DataDefinitionsBase.IncludeSubjectColumn, emailServerAccount.IncludeSubject);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.IncludeSubject);
						valuesClause.Append("@IncludeSubject,");
					}

					if (emailServerAccount.LoadSpan.IncludeBody.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeBody", DataDefinitionsBase.IncludeBodyColumn, emailServerAccount.IncludeBody);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.IncludeBody);
						valuesClause.Append("@IncludeBody,");
					}

					if (emailServerAccount.LoadSpan.EnableEUDAccess.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EnableEUDAccess", DataDefinitionsBase.EnableEUDAccessColumn, emailServerAccount.EnableEUDAccess);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.EnableEUDAccess);
						valuesClause.Append("@EnableEUDAccess,");
					}

					if (emailServerAccount.LoadSpan.UpdateHistoryOnExistingWorkItem.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@UpdateHistoryOnExistingWorkItem", DataDefinitionsBase.UpdateHistoryOnExistingWorkItemColumn, emailServerAccount.UpdateHistoryOnExistingWorkItem);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.UpdateHistoryOnExistingWorkItem);
						valuesClause.Append("@UpdateHistoryOnExistingWorkItem,");
					}

					if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToAssignee.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SendIncidentUpdateNotificationToAssignee", DataDefinitionsBase.SendIncidentUpdateNotificationToAssigneeColumn, emailServerAccount.SendIncidentUpdateNotificationToAssignee);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.SendIncidentUpdateNotificationToAssignee);
						valuesClause.Append("@SendIncidentUpdateNotificationToAssignee,");
					}

					if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToSender.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SendIncidentUpdateNotificationToSender", DataDefinitionsBase.SendIncidentUpdateNotificationToSenderColumn, emailServerAccount.SendIncidentUpdateNotificationToSender);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.SendIncidentUpdateNotificationToSender);
						valuesClause.Append("@SendIncidentUpdateNotificationToSender,");
					}

					if (emailServerAccount.LoadSpan.OutboundReplyToAddress.State == LoadSpanState.Dirty)
					{
						// The reply-to address uses the 125-size column but otherwise follows the
						// same null rule as the other strings.
						if (emailServerAccount.OutboundReplyToAddress == null)
						{
							DataAccessService.AddParameter("@OutboundReplyToAddress", DataDefinitionsBase.OutboundReplyToAddressColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OutboundReplyToAddress", DataDefinitionsBase.OutboundReplyToAddressColumn, emailServerAccount.OutboundReplyToAddress);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundReplyToAddress);
						valuesClause.Append("@OutboundReplyToAddress,");
					}

					if (emailServerAccount.LoadSpan.OutboundUseLocalSMTP.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OutboundUseLocalSMTP", DataDefinitionsBase.OutboundUseLocalSMTPColumn, emailServerAccount.OutboundUseLocalSMTP);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundUseLocalSMTP);
						valuesClause.Append("@OutboundUseLocalSMTP,");
					}

					if (emailServerAccount.LoadSpan.OutboundMailServer.State == LoadSpanState.Dirty)
					{
						if (emailServerAccount.OutboundMailServer == null)
						{
							DataAccessService.AddParameter("@OutboundMailServer", DataDefinitionsBase.OutboundMailServerColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OutboundMailServer", DataDefinitionsBase.OutboundMailServerColumn, emailServerAccount.OutboundMailServer);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundMailServer);
						valuesClause.Append("@OutboundMailServer,");
					}

					if (emailServerAccount.LoadSpan.OutboundUsername.State == LoadSpanState.Dirty)
					{
						if (emailServerAccount.OutboundUsername == null)
						{
							DataAccessService.AddParameter("@OutboundUsername", DataDefinitionsBase.OutboundUsernameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OutboundUsername", DataDefinitionsBase.OutboundUsernameColumn, emailServerAccount.OutboundUsername);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundUsername);
						valuesClause.Append("@OutboundUsername,");
					}

					if (emailServerAccount.LoadSpan.OutboundPassword.State == LoadSpanState.Dirty)
					{
						if (emailServerAccount.OutboundPassword == null)
						{
							DataAccessService.AddParameter("@OutboundPassword", DataDefinitionsBase.OutboundPasswordColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OutboundPassword", DataDefinitionsBase.OutboundPasswordColumn, emailServerAccount.OutboundPassword);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundPassword);
						valuesClause.Append("@OutboundPassword,");
					}

					if (emailServerAccount.LoadSpan.OutboundUseSMTPAuthentication.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OutboundUseSMTPAuthentication", DataDefinitionsBase.OutboundUseSMTPAuthenticationColumn, emailServerAccount.OutboundUseSMTPAuthentication);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundUseSMTPAuthentication);
						valuesClause.Append("@OutboundUseSMTPAuthentication,");
					}

					if (emailServerAccount.LoadSpan.OutboundPortNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OutboundPortNumber", DataDefinitionsBase.OutboundPortNumberColumn, emailServerAccount.OutboundPortNumber);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundPortNumber);
						valuesClause.Append("@OutboundPortNumber,");
					}

					if (emailServerAccount.LoadSpan.AppendAdditionalAddressesToOTN.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AppendAdditionalAddressesToOTN", DataDefinitionsBase.AppendAdditionalAddressesToOTNColumn, emailServerAccount.AppendAdditionalAddressesToOTN);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.AppendAdditionalAddressesToOTN);
						valuesClause.Append("@AppendAdditionalAddressesToOTN,");
					}

					if (emailServerAccount.LoadSpan.AccessProtocol.State == LoadSpanState.Dirty)
					{
						// The enum is cast to int to match the Int32 column. Reading it back in
						// LoadFromReader casts the int to EmailAccessProtocol again.
						DataAccessService.AddParameter("@AccessProtocol", DataDefinitionsBase.AccessProtocolColumn, (int)emailServerAccount.AccessProtocol);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.AccessProtocol);
						valuesClause.Append("@AccessProtocol,");
					}

					if (emailServerAccount.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)emailServerAccount.RouteMethod);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.RouteMethod);
						valuesClause.Append("@RouteMethod,");
					}

					if (emailServerAccount.LoadSpan.DefaultPriority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DefaultPriority", DataDefinitionsBase.DefaultPriorityColumn, (int)emailServerAccount.DefaultPriority);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.DefaultPriority);
						valuesClause.Append("@DefaultPriority,");
					}

					if (emailServerAccount.LoadSpan.OutboundMailConnectionEncryptionType.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@OutboundMailConnectionEncryptionType", DataDefinitionsBase.OutboundMailConnectionEncryptionTypeColumn, (int)emailServerAccount.OutboundMailConnectionEncryptionType);

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.OutboundMailConnectionEncryptionType);
						valuesClause.Append("@OutboundMailConnectionEncryptionType,");
					}

					if (emailServerAccount.LoadSpan.DefaultOwnerGroup.State == LoadSpanState.Dirty)
					{
						// A null or IsNew reference is written as NULL; otherwise the related
						// group's Identifier goes into ID_DEFAULT_OWNER_GROUP. LoadFromReader does
						// the reverse and sets a parameterless Group when the stored id is 0 or
						// less.
						if (emailServerAccount.DefaultOwnerGroup == null || emailServerAccount.DefaultOwnerGroup.IsNew)
						{
							DataAccessService.AddParameter("@DefaultOwnerGroupIdentifier", DataDefinitionsBase.DefaultOwnerGroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultOwnerGroupIdentifier", DataDefinitionsBase.DefaultOwnerGroupIdentifierColumn, emailServerAccount.DefaultOwnerGroup.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.DefaultOwnerGroupIdentifier);
						valuesClause.Append("@DefaultOwnerGroupIdentifier,");
					}

					if (emailServerAccount.LoadSpan.RouteGroup.State == LoadSpanState.Dirty)
					{
						// The route group uses the same null-or-IsNew test and writes to
						// ID_LOAD_BALANCED_ROUTE_GROUP.
						if (emailServerAccount.RouteGroup == null || emailServerAccount.RouteGroup.IsNew)
						{
							DataAccessService.AddParameter("@RouteGroupIdentifier", DataDefinitionsBase.RouteGroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RouteGroupIdentifier", DataDefinitionsBase.RouteGroupIdentifierColumn, emailServerAccount.RouteGroup.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.RouteGroupIdentifier);
						valuesClause.Append("@RouteGroupIdentifier,");
					}

					if (emailServerAccount.LoadSpan.RouteLocation.State == LoadSpanState.Dirty)
					{
						// The location link is written to ID_LOAD_BALANCED_ROUTE_LOCATION, with
						// NULL for a null or IsNew location.
						if (emailServerAccount.RouteLocation == null || emailServerAccount.RouteLocation.IsNew)
						{
							DataAccessService.AddParameter("@RouteLocationIdentifier", DataDefinitionsBase.RouteLocationIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RouteLocationIdentifier", DataDefinitionsBase.RouteLocationIdentifierColumn, emailServerAccount.RouteLocation.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.RouteLocationIdentifier);
						valuesClause.Append("@RouteLocationIdentifier,");
					}

					if (emailServerAccount.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
					{
						// The default status link follows the same rule, writing the status
						// Identifier or NULL.
						if (emailServerAccount.DefaultStatus == null || emailServerAccount.DefaultStatus.IsNew)
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, emailServerAccount.DefaultStatus.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.DefaultStatusIdentifier);
						valuesClause.Append("@DefaultStatusIdentifier,");
					}

					if (emailServerAccount.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
					{
						// The mapping link follows the same rule, writing the mapping Identifier
						// or NULL.
						if (emailServerAccount.DefaultMapping == null || emailServerAccount.DefaultMapping.IsNew)
						{
							DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, emailServerAccount.DefaultMapping.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.DefaultMappingIdentifier);
						valuesClause.Append("@DefaultMappingIdentifier,");
					}

					if (emailServerAccount.LoadSpan.DefaultOwner.State == LoadSpanState.Dirty)
					{
						// The owner link follows the same rule, writing the representative
						// Identifier or NULL into ID_DEFAULT_OWNER.
						if (emailServerAccount.DefaultOwner == null || emailServerAccount.DefaultOwner.IsNew)
						{
							DataAccessService.AddParameter("@DefaultOwnerIdentifier", DataDefinitionsBase.DefaultOwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultOwnerIdentifier", DataDefinitionsBase.DefaultOwnerIdentifierColumn, emailServerAccount.DefaultOwner.Identifier);
						}

						insertClause.AppendFormat("[{0}],", DataDefinitionsBase.DefaultOwnerIdentifier);
						valuesClause.Append("@DefaultOwnerIdentifier,");
					}

					// Each branch above ends its column and its value with a comma, so the last
					// character of both builders is dropped before the closing parentheses. With
					// Name and Active dirty the result is "INSERT INTO EMAIL_SERVER_ACCOUNTS
					// ([NAME],[ACTIVE]) VALUES (@Name,@Active)".
					insertClause.Remove(insertClause.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);

					valuesClause.Append(")");
					insertClause.Append(")");

					// The values list is appended right after the column list's closing
					// parenthesis, completing the INSERT before the identity assignment is added.
					insertClause.Append(valuesClause.ToString());
				}
				else
				{
					// With no dirty properties, the row is created entirely from the table's
					// column defaults.
					insertClause.Append(" DEFAULT VALUES");
				}

				// An output parameter of size 4 receives the new key. SCOPE_IDENTITY returns the
				// identity generated by this batch's insert, so the key comes back without a
				// second query.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertClause.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The whole batch runs as one text command, so the insert and the SET happen in a
				// single round trip.
				DataAccessService.Execute(CommandType.Text, insertClause.ToString());

				// The output value can only be read here, after Execute and before the finally
				// clears the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// A second attempt happens only for error number 1205, SQL Server's
				// deadlock-victim error, and only while retry is still allowed. Other
				// SqlExceptions, and a failure on the second attempt, are rethrown.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// Parameters from the failed attempt are cleared first, because the retry
					// binds the full set again from the start.
					DataAccessService.ClearParameters();

					// The nested call sets the identifier itself. The return that follows skips
					// the SetIdentifier below, and the finally still clears parameters.
					this.Insert(emailServerAccount, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, leaving DataAccessService with no
				// parameters for the next command.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful first attempt. The entity takes the key produced by
			// SCOPE_IDENTITY.
			emailServerAccount.SetIdentifier(identifier);
		}
		#endregion

		#region Update Methods
		/// <summary>
		/// Updates an existing <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="EmailServerAccount"/> instance to update.</param>
		internal virtual void Update(EmailServerAccount emailServerAccount)
		{
			// This public entry point enables the single deadlock retry. The private overload
			// passes false on its own retry.
			this.Update(emailServerAccount, true);
		}

		/// <summary>
		/// Updates an existing <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="EmailServerAccount"/> instance to update.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		private void Update(EmailServerAccount emailServerAccount, bool reTryOnSqlException)
		{
			ValidateEntity(emailServerAccount, "emailServerAccount");
			ValidateLoadSpan(emailServerAccount.LoadSpan, "emailServerAccount.LoadSpan");

			// If no base column is dirty, nothing is bound and no UPDATE is sent. The cast to
			// EmailServerAccountLoadSpanBase is needed to reach IsBaseDirty.
			if (!((EmailServerAccountLoadSpanBase)emailServerAccount.LoadSpan).IsBaseDirty)
			{
				return;
			}

			// Each dirty property appends "[COLUMN] = @Param,". With only UseSSL dirty, the final
			// text is "UPDATE EMAIL_SERVER_ACCOUNTS SET [USE_SSL] = @UseSSL WHERE ID =
			// @identifier".
			StringBuilder updateStatement = new StringBuilder("UPDATE EMAIL_SERVER_ACCOUNTS SET ");

			try
			{
				if (emailServerAccount.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					// The parameter names match those Insert uses, so both statements bind the
					// same ColumnInfo for each column.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, emailServerAccount.Name);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}

				if (emailServerAccount.LoadSpan.Active.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Active", DataDefinitionsBase.ActiveColumn, emailServerAccount.Active);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Active, " = @Active,");
				}

				if (emailServerAccount.LoadSpan.UseSSL.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@UseSSL", DataDefinitionsBase.UseSSLColumn, emailServerAccount.UseSSL);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UseSSL, " = @UseSSL,");
				}

				if (emailServerAccount.LoadSpan.ServerName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ServerName", DataDefinitionsBase.ServerNameColumn, emailServerAccount.ServerName);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServerName, " = @ServerName,");
				}

				if (emailServerAccount.LoadSpan.Username.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Username", DataDefinitionsBase.UsernameColumn, emailServerAccount.Username);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Username, " = @Username,");
				}

				if (emailServerAccount.LoadSpan.Password.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, emailServerAccount.Password);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Password, " = @Password,");
				}

				if (emailServerAccount.LoadSpan.PortNumber.State == LoadSpanState.Dirty)
				{
					// Numeric settings are written as stored on the entity, with no range check in
					// this method.
					DataAccessService.AddParameter("@PortNumber", DataDefinitionsBase.PortNumberColumn, emailServerAccount.PortNumber);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PortNumber, " = @PortNumber,");
				}

				if (emailServerAccount.LoadSpan.ConnectionTimeout.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ConnectionTimeout", DataDefinitionsBase.ConnectionTimeoutColumn, emailServerAccount.ConnectionTimeout);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConnectionTimeout, " = @ConnectionTimeout,");
				}

				if (emailServerAccount.LoadSpan.AttachAlternateVersion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AttachAlternateVersion", DataDefinitionsBase.AttachAlternateVersionColumn, emailServerAccount.AttachAlternateVersion);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AttachAlternateVersion, " = @AttachAlternateVersion,");
				}

				if (emailServerAccount.LoadSpan.IncludeSubject.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeSubject", DataDefinitionsBase.IncludeSubjectColumn, emailServerAccount.IncludeSubject);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeSubject, " = @IncludeSubject,");
				}

				if (emailServerAccount.LoadSpan.IncludeBody.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeBody", DataDefinitionsBase.IncludeBodyColumn, emailServerAccount.IncludeBody);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeBody, " = @IncludeBody,");
				}

				if (emailServerAccount.LoadSpan.EnableEUDAccess.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EnableEUDAccess", DataDefinitionsBase.EnableEUDAccessColumn, emailServerAccount.EnableEUDAccess);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EnableEUDAccess, " = @EnableEUDAccess,");
				}

				if (emailServerAccount.LoadSpan.UpdateHistoryOnExistingWorkItem.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@UpdateHistoryOnExistingWorkItem", DataDefinitionsBase.UpdateHistoryOnExistingWorkItemColumn, emailServerAccount.UpdateHistoryOnExistingWorkItem);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UpdateHistoryOnExistingWorkItem, " = @UpdateHistoryOnExistingWorkItem,");
				}

				if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToAssignee.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SendIncidentUpdateNotificationToAssignee", DataDefinitionsBase.SendIncidentUpdateNotificationToAssigneeColumn, emailServerAccount.SendIncidentUpdateNotificationToAssignee);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SendIncidentUpdateNotificationToAssignee, " = @SendIncidentUpdateNotificationToAssignee,");
				}

				if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToSender.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SendIncidentUpdateNotificationToSender", DataDefinitionsBase.SendIncidentUpdateNotificationToSenderColumn, emailServerAccount.SendIncidentUpdateNotificationToSender);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SendIncidentUpdateNotificationToSender, " = @SendIncidentUpdateNotificationToSender,");
				}

				if (emailServerAccount.LoadSpan.OutboundReplyToAddress.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundReplyToAddress", DataDefinitionsBase.OutboundReplyToAddressColumn, emailServerAccount.OutboundReplyToAddress);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundReplyToAddress, " = @OutboundReplyToAddress,");
				}

				if (emailServerAccount.LoadSpan.OutboundUseLocalSMTP.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundUseLocalSMTP", DataDefinitionsBase.OutboundUseLocalSMTPColumn, emailServerAccount.OutboundUseLocalSMTP);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundUseLocalSMTP, " = @OutboundUseLocalSMTP,");
				}

				if (emailServerAccount.LoadSpan.OutboundMailServer.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundMailServer", DataDefinitionsBase.OutboundMailServerColumn, emailServerAccount.OutboundMailServer);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundMailServer, " = @OutboundMailServer,");
				}

				if (emailServerAccount.LoadSpan.OutboundUsername.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundUsername", DataDefinitionsBase.OutboundUsernameColumn, emailServerAccount.OutboundUsername);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundUsername, " = @OutboundUsername,");
				}

				if (emailServerAccount.LoadSpan.OutboundPassword.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundPassword", DataDefinitionsBase.OutboundPasswordColumn, emailServerAccount.OutboundPassword);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundPassword, " = @OutboundPassword,");
				}

				if (emailServerAccount.LoadSpan.OutboundUseSMTPAuthentication.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundUseSMTPAuthentication", DataDefinitionsBase.OutboundUseSMTPAuthenticationColumn, emailServerAccount.OutboundUseSMTPAuthentication);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundUseSMTPAuthentication, " = @OutboundUseSMTPAuthentication,");
				}

				if (emailServerAccount.LoadSpan.OutboundPortNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundPortNumber", DataDefinitionsBase.OutboundPortNumberColumn, emailServerAccount.OutboundPortNumber);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundPortNumber, " = @OutboundPortNumber,");
				}

				if (emailServerAccount.LoadSpan.AppendAdditionalAddressesToOTN.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AppendAdditionalAddressesToOTN", DataDefinitionsBase.AppendAdditionalAddressesToOTNColumn, emailServerAccount.AppendAdditionalAddressesToOTN);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AppendAdditionalAddressesToOTN, " = @AppendAdditionalAddressesToOTN,");
				}

				if (emailServerAccount.LoadSpan.AccessProtocol.State == LoadSpanState.Dirty)
				{
					// Enums are cast to int for the Int32 columns, the same conversion Insert
					// uses.
					DataAccessService.AddParameter("@AccessProtocol", DataDefinitionsBase.AccessProtocolColumn, (int)emailServerAccount.AccessProtocol);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AccessProtocol, " = @AccessProtocol,");
				}

				if (emailServerAccount.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)emailServerAccount.RouteMethod);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteMethod, " = @RouteMethod,");
				}

				if (emailServerAccount.LoadSpan.DefaultPriority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultPriority", DataDefinitionsBase.DefaultPriorityColumn, (int)emailServerAccount.DefaultPriority);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultPriority, " = @DefaultPriority,");
				}

				if (emailServerAccount.LoadSpan.OutboundMailConnectionEncryptionType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@OutboundMailConnectionEncryptionType", DataDefinitionsBase.OutboundMailConnectionEncryptionTypeColumn, (int)emailServerAccount.OutboundMailConnectionEncryptionType);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OutboundMailConnectionEncryptionType, " = @OutboundMailConnectionEncryptionType,");
				}

				if (emailServerAccount.LoadSpan.DefaultOwnerGroup.State == LoadSpanState.Dirty)
				{
					// DefaultOwnerGroup is read without a null test, so a Dirty span state
					// requires a non-null instance. An IsNew group clears the link to NULL;
					// otherwise its Identifier is written.
					if (emailServerAccount.DefaultOwnerGroup.IsNew)
					{
						DataAccessService.AddParameter("@DefaultOwnerGroupIdentifier", DataDefinitionsBase.DefaultOwnerGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultOwnerGroupIdentifier", DataDefinitionsBase.DefaultOwnerGroupIdentifierColumn, emailServerAccount.DefaultOwnerGroup.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultOwnerGroupIdentifier, " = @DefaultOwnerGroupIdentifier,");
				}

				if (emailServerAccount.LoadSpan.RouteGroup.State == LoadSpanState.Dirty)
				{
					// The same rule applies to RouteGroup: it must be non-null when Dirty, and
					// IsNew maps to NULL.
					if (emailServerAccount.RouteGroup.IsNew)
					{
						DataAccessService.AddParameter("@RouteGroupIdentifier", DataDefinitionsBase.RouteGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@RouteGroupIdentifier", DataDefinitionsBase.RouteGroupIdentifierColumn, emailServerAccount.RouteGroup.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteGroupIdentifier, " = @RouteGroupIdentifier,");
				}

				if (emailServerAccount.LoadSpan.RouteLocation.State == LoadSpanState.Dirty)
				{
					// RouteLocation must be non-null when Dirty; an IsNew location writes NULL.
					if (emailServerAccount.RouteLocation.IsNew)
					{
						DataAccessService.AddParameter("@RouteLocationIdentifier", DataDefinitionsBase.RouteLocationIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@RouteLocationIdentifier", DataDefinitionsBase.RouteLocationIdentifierColumn, emailServerAccount.RouteLocation.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteLocationIdentifier, " = @RouteLocationIdentifier,");
				}

				if (emailServerAccount.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
				{
					// DefaultStatus must be non-null when Dirty; an IsNew status writes NULL.
					if (emailServerAccount.DefaultStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, emailServerAccount.DefaultStatus.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultStatusIdentifier, " = @DefaultStatusIdentifier,");
				}

				if (emailServerAccount.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
				{
					// DefaultMapping must be non-null when Dirty; an IsNew mapping writes NULL.
					if (emailServerAccount.DefaultMapping.IsNew)
					{
						DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, emailServerAccount.DefaultMapping.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultMappingIdentifier, " = @DefaultMappingIdentifier,");
				}

				if (emailServerAccount.LoadSpan.DefaultOwner.State == LoadSpanState.Dirty)
				{
					// DefaultOwner must be non-null when Dirty; an IsNew owner writes NULL.
					if (emailServerAccount.DefaultOwner.IsNew)
					{
						DataAccessService.AddParameter("@DefaultOwnerIdentifier", DataDefinitionsBase.DefaultOwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultOwnerIdentifier", DataDefinitionsBase.DefaultOwnerIdentifierColumn, emailServerAccount.DefaultOwner.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultOwnerIdentifier, " = @DefaultOwnerIdentifier,");
				}

				// Drops the trailing comma of the last assignment before the WHERE clause is
				// appended.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// @identifier is bound after the column parameters and limits the update to this
				// entity's row.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailServerAccount.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				// The retry test is the same as Insert's: error 1205 with retry still allowed,
				// otherwise rethrow.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();

					// Retries once with retry disabled. The nested call clears its own parameters,
					// and this method's finally clears them again afterwards.
					this.Update(emailServerAccount, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Cleanup runs whether the update succeeded, was retried or threw.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Load Methods

		/// <summary>
		/// Loads an existing <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance to load.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance.</returns>
		protected EmailServerAccount Load(EmailServerAccountBase emailServerAccount)
		{
			ValidateEntity(emailServerAccount, "emailServerAccount");

			EntityQuery entityQuery = new EntityQuery();
			// The condition qualifies ID with the table name, EMAIL_SERVER_ACCOUNTS.ID =
			// @identifier, so it stays unambiguous if the query is later combined with joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must be bound before the nested Load runs its SELECT. The finally
				// clears it once loading ends, including when EntryNotFoundException is thrown.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailServerAccount.Identifier);

				return this.Load(emailServerAccount, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an existing <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance.</returns>
		protected EmailServerAccount Load(EmailServerAccountBase emailServerAccount, EntityQuery entityQuery)
		{
			// Enables the single deadlock retry for the entity-based load.
			return this.Load(emailServerAccount, entityQuery, true);
		}

		/// <summary>
		/// Loads an existing <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/>.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance.</returns>
		private EmailServerAccount Load(EmailServerAccountBase emailServerAccount, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(emailServerAccount, "emailServerAccount");

			IDataReader reader = null;

			try
			{
				// GetReader is given the entity's own load span, so the columns it selects match
				// what LoadFromReader will read.
				reader = this.GetReader(emailServerAccount.LoadSpan, entityQuery);

				// Only the first row is used. The cast requires the instance to be an
				// EmailServerAccount and not just an EmailServerAccountBase.
				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((EmailServerAccount)emailServerAccount, reader);
				}

				// When no row is found, the identifier is attached to AdditionalInformation and
				// the exception is thrown. The load-span overload returns null in this case
				// instead.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", emailServerAccount.Identifier.ToString());
				throw exception;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// The first reader is closed before retrying so that the second attempt can
					// open its own. No parameters are cleared on this path, so the @identifier
					// bound by the caller is still in place for the retry.
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(emailServerAccount, entityQuery, false);
				}

				throw;
			}
			finally
			{
				// The reader is closed on every exit, including the normal return from
				// LoadFromReader.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the first <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> that matches a query.
		/// </summary>
		/// <param name="loadSpan">An <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance, or null if no entry matches.</returns>
		protected EmailServerAccount Load(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Enables the single deadlock retry for the query-based load.
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> that matches a query.
		/// </summary>
		/// <param name="loadSpan">An <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		/// <returns>An <see cref="Fenvolia.cSupport.Entities.EmailServerAccount"/> instance, or null if no entry matches.</returns>
		private EmailServerAccount Load(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				// The query must already have any parameters its where condition needs bound on
				// DataAccessService, because nothing is added here.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// A new entity is built from the row's ID column, with 0 passed as the
					// helper's fallback, and from the caller's load span. Only the first matching
					// row is used.
					return this.LoadFromReader(new EmailServerAccount(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				// No match returns null rather than throwing.
				return null;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}

					// The retry closes the first reader and reruns the same span and query with
					// retry disabled.
					return this.Load(loadSpan, entityQuery, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region LoadCollection Methods

		/// <summary>
		/// Returns a collection of <see cref="EmailServerAccountCollection"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpanBase"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading the collection.</param>
		/// <returns>A <see cref="EmailServerAccountCollection"/> instance.</returns>
		protected virtual EmailServerAccountCollection LoadCollection(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// When a query is given, its SqlTimeout is used; a null query falls back to a
			// 30-second command timeout.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Returns a collection of <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading the collection.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to finish. Zero will cause an infinite wait.</param>
		/// <returns>A <see cref="EmailServerAccountCollection"/> instance.</returns>
		protected virtual EmailServerAccountCollection LoadCollection(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Enables the single deadlock retry for collection loads.
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a collection of <see cref="EmailServerAccount"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when loading the collection.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to finish. Zero will cause an infinite wait.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		/// <returns>A <see cref="EmailServerAccountCollection"/> instance.</returns>
		private EmailServerAccountCollection LoadCollection(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created before the query, so an empty result returns an empty
			// collection, not null.
			EmailServerAccountCollection emailServerAccountCollection = new EmailServerAccountCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set to true while rows are added and reset after the last one.
					// It stays unchanged when the query returns no rows.
					emailServerAccountCollection.IsLoading = true;

					EmailServerAccount emailServerAccount = null;

					// A do-while is used because the first Read already happened in the condition
					// above. Each row becomes a new entity that shares the same loadSpan instance.
					do
					{
						emailServerAccount = new EmailServerAccount(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						emailServerAccountCollection.Add(this.LoadFromReader(emailServerAccount, reader));
					}
					while (reader.Read());

					emailServerAccountCollection.IsLoading = false;
				}

				return emailServerAccountCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null)
					{
						reader.Close();
					}

					// The retry reruns the query with the same timeout and a fresh empty
					// collection, so rows from the failed attempt are not kept.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}

				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region GetCollectionCount Methods
		/// <summary>
		/// Like LoadCollection, a count with a null query uses a 30-second timeout, and otherwise
		/// the query's SqlTimeout.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			// Enables the single deadlock retry for counts.
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a count of entries that match the filter of a specified <see cref="EntityQuery"/> instance.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that provides the filter to use when determining the count.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to finish. Zero will cause an infinite wait.</param>
		/// <param name="reTryOnSqlException">Specifies whether to re-try once if a SQL database connection cannot be established or if a possible deadlock occurred.</param>
		/// <returns>An integer containing the count.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// With no query this is "SELECT COUNT(EMAIL_SERVER_ACCOUNTS.ID) FROM
			// EMAIL_SERVER_ACCOUNTS". With a query, its joins and resolved where clause are
			// appended, so the count uses the same filter as GetSelectStatement.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				// The static resolvers are passed as callbacks so that EntityQuery can turn
				// property names into joins and column references. The join text is appended
				// before the where clause.
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// This method adds and clears no parameters of its own, so any parameters the
				// where clause names must already be bound by the caller. The scalar result is
				// cast straight to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// No reader is open here, so the retry only logs and recurses with retry
					// disabled.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}

				throw;
			}
		}
		#endregion

		#region GetReader Methods

		/// <summary>
		/// Creates and returns a <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpanBase"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when creating the <see cref="IDataReader"/>.</param>
		/// <returns>A <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// The overload without a timeout uses 30 seconds.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Creates and returns a <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpanBase"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when creating the <see cref="IDataReader"/>.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to finish. Zero will cause an infinite wait.</param>
		/// <returns>A <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Builds the full SELECT and executes it into the out reader. Closing the reader is
			// the caller's job, and each caller in this file does it in a finally.
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region LoadFromReader Methods

		/// <summary>
		/// Loads a <see cref="EmailServerAccount"/> instance from a <see cref="System.Data.IDataReader"/> instance.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="EmailServerAccount"/> instance to load.</param>
		/// <param name="reader">A <see cref="System.Data.IDataReader"/> instance to load the instance from.</param>
		/// <returns>A <see cref="EmailServerAccount"/> instance.</returns>
		protected EmailServerAccount LoadFromReader(EmailServerAccount emailServerAccount, IDataReader reader)
		{
			ValidateEntity(emailServerAccount, "emailServerAccount");

			// With LoadProperties false, the entity keeps only the identifier it was constructed
			// with and is returned untouched.
			if (emailServerAccount.LoadSpan.LoadProperties)
			{
				// All property assignments happen between SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				emailServerAccount.SetLoadingStatus(true);

				// A property is read only if the span asks for it and it is not Dirty, the same
				// test GetColumnsToSelect uses. So only selected columns are read, and pending
				// edits are not overwritten. string.Empty is the fallback passed to the helper.
				if (emailServerAccount.LoadSpan.Name.Load && emailServerAccount.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					emailServerAccount.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}

				if (emailServerAccount.LoadSpan.Active.Load && emailServerAccount.LoadSpan.Active.State != LoadSpanState.Dirty)
				{
					// For boolean columns, false is the fallback value passed to the helper.
					emailServerAccount.Active = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Active, false);
				}

				if (emailServerAccount.LoadSpan.UseSSL.Load && emailServerAccount.LoadSpan.UseSSL.State != LoadSpanState.Dirty)
				{
					emailServerAccount.UseSSL = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UseSSL, false);
				}

				if (emailServerAccount.LoadSpan.ServerName.Load && emailServerAccount.LoadSpan.ServerName.State != LoadSpanState.Dirty)
				{
					emailServerAccount.ServerName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServerName, string.Empty);
				}

				if (emailServerAccount.LoadSpan.Username.Load && emailServerAccount.LoadSpan.Username.State != LoadSpanState.Dirty)
				{
					emailServerAccount.Username = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Username, string.Empty);
				}

				if (emailServerAccount.LoadSpan.Password.Load && emailServerAccount.LoadSpan.Password.State != LoadSpanState.Dirty)
				{
					emailServerAccount.Password = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Password, string.Empty);
				}

				if (emailServerAccount.LoadSpan.PortNumber.Load && emailServerAccount.LoadSpan.PortNumber.State != LoadSpanState.Dirty)
				{
					// For integer columns, 0 is the fallback value passed to the helper.
					emailServerAccount.PortNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PortNumber, 0);
				}

				if (emailServerAccount.LoadSpan.ConnectionTimeout.Load && emailServerAccount.LoadSpan.ConnectionTimeout.State != LoadSpanState.Dirty)
				{
					emailServerAccount.ConnectionTimeout = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConnectionTimeout, 0);
				}

				if (emailServerAccount.LoadSpan.AttachAlternateVersion.Load && emailServerAccount.LoadSpan.AttachAlternateVersion.State != LoadSpanState.Dirty)
				{
					emailServerAccount.AttachAlternateVersion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AttachAlternateVersion, false);
				}

				if (emailServerAccount.LoadSpan.IncludeSubject.Load && emailServerAccount.LoadSpan.IncludeSubject.State != LoadSpanState.Dirty)
				{
					emailServerAccount.IncludeSubject = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncludeSubject, false);
				}

				if (emailServerAccount.LoadSpan.IncludeBody.Load && emailServerAccount.LoadSpan.IncludeBody.State != LoadSpanState.Dirty)
				{
					emailServerAccount.IncludeBody = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncludeBody, false);
				}

				if (emailServerAccount.LoadSpan.EnableEUDAccess.Load && emailServerAccount.LoadSpan.EnableEUDAccess.State != LoadSpanState.Dirty)
				{
					emailServerAccount.EnableEUDAccess = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EnableEUDAccess, false);
				}

				if (emailServerAccount.LoadSpan.UpdateHistoryOnExistingWorkItem.Load && emailServerAccount.LoadSpan.UpdateHistoryOnExistingWorkItem.State != LoadSpanState.Dirty)
				{
					emailServerAccount.UpdateHistoryOnExistingWorkItem = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UpdateHistoryOnExistingWorkItem, false);
				}

				if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToAssignee.Load && emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToAssignee.State != LoadSpanState.Dirty)
				{
					emailServerAccount.SendIncidentUpdateNotificationToAssignee = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SendIncidentUpdateNotificationToAssignee, false);
				}

				if (emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToSender.Load && emailServerAccount.LoadSpan.SendIncidentUpdateNotificationToSender.State != LoadSpanState.Dirty)
				{
					emailServerAccount.SendIncidentUpdateNotificationToSender = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SendIncidentUpdateNotificationToSender, false);
				}

				if (emailServerAccount.LoadSpan.OutboundReplyToAddress.Load && emailServerAccount.LoadSpan.OutboundReplyToAddress.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundReplyToAddress = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundReplyToAddress, string.Empty);
				}

				if (emailServerAccount.LoadSpan.OutboundUseLocalSMTP.Load && emailServerAccount.LoadSpan.OutboundUseLocalSMTP.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundUseLocalSMTP = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundUseLocalSMTP, false);
				}

				if (emailServerAccount.LoadSpan.OutboundMailServer.Load && emailServerAccount.LoadSpan.OutboundMailServer.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundMailServer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundMailServer, string.Empty);
				}

				if (emailServerAccount.LoadSpan.OutboundUsername.Load && emailServerAccount.LoadSpan.OutboundUsername.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundUsername = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundUsername, string.Empty);
				}

				if (emailServerAccount.LoadSpan.OutboundPassword.Load && emailServerAccount.LoadSpan.OutboundPassword.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundPassword = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundPassword, string.Empty);
				}

				if (emailServerAccount.LoadSpan.OutboundUseSMTPAuthentication.Load && emailServerAccount.LoadSpan.OutboundUseSMTPAuthentication.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundUseSMTPAuthentication = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundUseSMTPAuthentication, false);
				}

				if (emailServerAccount.LoadSpan.OutboundPortNumber.Load && emailServerAccount.LoadSpan.OutboundPortNumber.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundPortNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundPortNumber, 0);
				}

				if (emailServerAccount.LoadSpan.AppendAdditionalAddressesToOTN.Load && emailServerAccount.LoadSpan.AppendAdditionalAddressesToOTN.State != LoadSpanState.Dirty)
				{
					emailServerAccount.AppendAdditionalAddressesToOTN = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AppendAdditionalAddressesToOTN, false);
				}

				if (emailServerAccount.LoadSpan.AccessProtocol.Load && emailServerAccount.LoadSpan.AccessProtocol.State != LoadSpanState.Dirty)
				{
					// Enum columns are read as int, with -1 as the fallback, and then cast to the
					// enum type. A C# enum cast does not check that the value is a defined member.
					emailServerAccount.AccessProtocol = (EmailAccessProtocol)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AccessProtocol, -1);
				}

				if (emailServerAccount.LoadSpan.RouteMethod.Load && emailServerAccount.LoadSpan.RouteMethod.State != LoadSpanState.Dirty)
				{
					emailServerAccount.RouteMethod = (IncidentRouteMethod)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteMethod, -1);
				}

				if (emailServerAccount.LoadSpan.DefaultPriority.Load && emailServerAccount.LoadSpan.DefaultPriority.State != LoadSpanState.Dirty)
				{
					emailServerAccount.DefaultPriority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultPriority, -1);
				}

				if (emailServerAccount.LoadSpan.OutboundMailConnectionEncryptionType.Load && emailServerAccount.LoadSpan.OutboundMailConnectionEncryptionType.State != LoadSpanState.Dirty)
				{
					emailServerAccount.OutboundMailConnectionEncryptionType = (OutboundEmailConnectionEncryptionTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OutboundMailConnectionEncryptionType, -1);
				}

				// This variable is reused by the six reference blocks below, and each block
				// assigns it before use.
				int identifier = 0;

				if (emailServerAccount.LoadSpan.DefaultOwnerGroup.Load && emailServerAccount.LoadSpan.DefaultOwnerGroup.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultOwnerGroupIdentifier, 0);

					// Example: a stored 9 while DefaultOwnerGroup.Identifier is 7 replaces the
					// group with new Group(9). A stored 7 keeps the existing instance and whatever
					// it already holds. A value of 0 or less sets a parameterless Group. Reading
					// the current Identifier requires DefaultOwnerGroup to be non-null.
					if (identifier > 0)
					{
						if (identifier != emailServerAccount.DefaultOwnerGroup.Identifier)
						{
							emailServerAccount.DefaultOwnerGroup = new Group(identifier);
						}
					}
					else
					{
						emailServerAccount.DefaultOwnerGroup = new Group();
					}
				}

				if (emailServerAccount.LoadSpan.RouteGroup.Load && emailServerAccount.LoadSpan.RouteGroup.State != LoadSpanState.Dirty)
				{
					// The route group uses the same keep, replace or reset rule as the default
					// owner group.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteGroupIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != emailServerAccount.RouteGroup.Identifier)
						{
							emailServerAccount.RouteGroup = new Group(identifier);
						}
					}
					else
					{
						emailServerAccount.RouteGroup = new Group();
					}
				}

				if (emailServerAccount.LoadSpan.RouteLocation.Load && emailServerAccount.LoadSpan.RouteLocation.State != LoadSpanState.Dirty)
				{
					// The route location follows the same rule, building new Location(identifier)
					// only when the stored id differs from the current one.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteLocationIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != emailServerAccount.RouteLocation.Identifier)
						{
							emailServerAccount.RouteLocation = new Location(identifier);
						}
					}
					else
					{
						emailServerAccount.RouteLocation = new Location();
					}
				}

				if (emailServerAccount.LoadSpan.DefaultStatus.Load && emailServerAccount.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
				{
					// The default status follows the same rule with IncidentStatus.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultStatusIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != emailServerAccount.DefaultStatus.Identifier)
						{
							emailServerAccount.DefaultStatus = new IncidentStatus(identifier);
						}
					}
					else
					{
						emailServerAccount.DefaultStatus = new IncidentStatus();
					}
				}

				if (emailServerAccount.LoadSpan.DefaultMapping.Load && emailServerAccount.LoadSpan.DefaultMapping.State != LoadSpanState.Dirty)
				{
					// The default mapping follows the same rule with UrgencyImpactMapping.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultMappingIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != emailServerAccount.DefaultMapping.Identifier)
						{
							emailServerAccount.DefaultMapping = new UrgencyImpactMapping(identifier);
						}
					}
					else
					{
						emailServerAccount.DefaultMapping = new UrgencyImpactMapping();
					}
				}

				if (emailServerAccount.LoadSpan.DefaultOwner.Load && emailServerAccount.LoadSpan.DefaultOwner.State != LoadSpanState.Dirty)
				{
					// The default owner follows the same rule with SupportRepresentative.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultOwnerIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != emailServerAccount.DefaultOwner.Identifier)
						{
							emailServerAccount.DefaultOwner = new SupportRepresentative(identifier);
						}
					}
					else
					{
						emailServerAccount.DefaultOwner = new SupportRepresentative();
					}
				}

				// Ends the loading phase opened by SetLoadingStatus(true) above.
				emailServerAccount.SetLoadingStatus(false);
			}

			return emailServerAccount;
		}
		#endregion

		#region GetSelectStatement Methods

		/// <summary>
		/// Returns a <see cref="System.String"/> statment that can be used to select records.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpanBase"/> instance that specifies what properties to load.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance to use when creating the <see cref="string"/> statment.</param>
		/// <returns>A <see cref="System.String"/> instance.</returns>
		protected string GetSelectStatement(EmailServerAccountLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			// The column list is kept in a variable because paging reuses it for the outer SELECT.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			// Paging adds a RowNum column computed with ROW_NUMBER. It is ordered by the resolved
			// sort expression, or by EMAIL_SERVER_ACCOUNTS.ID when none is given, because
			// ROW_NUMBER requires an ORDER BY.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// Joins come before the where clause so that the aliases used in the resolved
			// conditions exist in the FROM.
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// A plain ORDER BY is added only without paging. When paging, the order comes from
			// RowNum in the outer query, since SQL Server rejects ORDER BY inside a derived table
			// unless something like TOP is used.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the statement as "SELECT cols FROM (inner) as EMAIL_SERVER_ACCOUNTS
				// WHERE RowNum BETWEEN ...". Aliasing the derived table with the table name lets
				// the outer column list keep its EMAIL_SERVER_ACCOUNTS. prefixes. StartRowIndex 20
				// with MaximumRows 10 gives BETWEEN 21 AND 30, because RowNum starts at 1.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}
		#endregion

		#region GetColumnsToSelect Methods With Load Span

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents a comma seperated list of columns to select (in a SELECT SQL statment). These columns are based on the supplied <see cref="EmailServerAccountLoadSpanBase"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="EmailServerAccountLoadSpanBase"/> instance that specifies what properties to load.</param>
		/// <returns>A comma seperated list of columns.</returns>
		protected string GetColumnsToSelect(EmailServerAccountLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			// ID is always selected first and without a leading comma, so each later column starts
			// with ", ". LoadCollection and the query-based Load read this column to construct
			// entities.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// This uses the same Load-and-not-Dirty test as LoadFromReader. Change the two
			// together so the selected columns and the columns read stay in step.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				// Column names are bracketed and prefixed with the table name. This keeps them
				// unambiguous next to joined tables that also have an ID column, and valid inside
				// the paging subquery.
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}

			if (loadSpan.Active.Load && loadSpan.Active.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Active);
			}

			if (loadSpan.UseSSL.Load && loadSpan.UseSSL.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UseSSL);
			}

			if (loadSpan.ServerName.Load && loadSpan.ServerName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServerName);
			}

			if (loadSpan.Username.Load && loadSpan.Username.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Username);
			}

			if (loadSpan.Password.Load && loadSpan.Password.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Password);
			}

			if (loadSpan.PortNumber.Load && loadSpan.PortNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PortNumber);
			}

			if (loadSpan.ConnectionTimeout.Load && loadSpan.ConnectionTimeout.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConnectionTimeout);
			}

			if (loadSpan.AttachAlternateVersion.Load && loadSpan.AttachAlternateVersion.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AttachAlternateVersion);
			}

			if (loadSpan.IncludeSubject.Load && loadSpan.IncludeSubject.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeSubject);
			}

			if (loadSpan.IncludeBody.Load && loadSpan.IncludeBody.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeBody);
			}

			if (loadSpan.EnableEUDAccess.Load && loadSpan.EnableEUDAccess.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableEUDAccess);
			}

			if (loadSpan.UpdateHistoryOnExistingWorkItem.Load && loadSpan.UpdateHistoryOnExistingWorkItem.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UpdateHistoryOnExistingWorkItem);
			}

			if (loadSpan.SendIncidentUpdateNotificationToAssignee.Load && loadSpan.SendIncidentUpdateNotificationToAssignee.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SendIncidentUpdateNotificationToAssignee);
			}

			if (loadSpan.SendIncidentUpdateNotificationToSender.Load && loadSpan.SendIncidentUpdateNotificationToSender.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SendIncidentUpdateNotificationToSender);
			}

			if (loadSpan.OutboundReplyToAddress.Load && loadSpan.OutboundReplyToAddress.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundReplyToAddress);
			}

			if (loadSpan.OutboundUseLocalSMTP.Load && loadSpan.OutboundUseLocalSMTP.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundUseLocalSMTP);
			}

			if (loadSpan.OutboundMailServer.Load && loadSpan.OutboundMailServer.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundMailServer);
			}

			if (loadSpan.OutboundUsername.Load && loadSpan.OutboundUsername.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundUsername);
			}

			if (loadSpan.OutboundPassword.Load && loadSpan.OutboundPassword.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundPassword);
			}

			if (loadSpan.OutboundUseSMTPAuthentication.Load && loadSpan.OutboundUseSMTPAuthentication.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundUseSMTPAuthentication);
			}

			if (loadSpan.OutboundPortNumber.Load && loadSpan.OutboundPortNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundPortNumber);
			}

			if (loadSpan.AppendAdditionalAddressesToOTN.Load && loadSpan.AppendAdditionalAddressesToOTN.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AppendAdditionalAddressesToOTN);
			}

			// Enum columns are selected like any other Int32 column; LoadFromReader does the
			// conversion.
			if (loadSpan.AccessProtocol.Load && loadSpan.AccessProtocol.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AccessProtocol);
			}

			if (loadSpan.RouteMethod.Load && loadSpan.RouteMethod.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteMethod);
			}

			if (loadSpan.DefaultPriority.Load && loadSpan.DefaultPriority.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultPriority);
			}

			if (loadSpan.OutboundMailConnectionEncryptionType.Load && loadSpan.OutboundMailConnectionEncryptionType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OutboundMailConnectionEncryptionType);
			}

			// For references, the foreign key column is selected, not the related table's columns.
			// LoadFromReader turns that key into a related instance built from the id.
			if (loadSpan.DefaultOwnerGroup.Load && loadSpan.DefaultOwnerGroup.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultOwnerGroupIdentifier);
			}

			if (loadSpan.RouteGroup.Load && loadSpan.RouteGroup.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteGroupIdentifier);
			}

			if (loadSpan.RouteLocation.Load && loadSpan.RouteLocation.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteLocationIdentifier);
			}

			if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
			}

			if (loadSpan.DefaultMapping.Load && loadSpan.DefaultMapping.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultMappingIdentifier);
			}

			if (loadSpan.DefaultOwner.Load && loadSpan.DefaultOwner.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultOwnerIdentifier);
			}

			return columns.ToString();
		}
		#endregion

		#region Finder Methods
		#region GetDuplicateEntity

		/// <summary>
		/// Returns a <see cref="EmailServerAccount"/> instance, if a duplicate entity can be found using the property values of the supplied <see cref="EmailServerAccount"/> instance.
		/// </summary>
		/// <param name="emailServerAccount">A <see cref="EmailServerAccount"/> instance to use when looking for a duplicate entity.</param>
		/// <param name="loadSpan">An <see cref="EmailServerAccountLoadSpan"/> instance that specifies what properties to load.</param>
		/// <returns>A <see cref="EmailServerAccount"/> instance, or null if no duplicate exists.</returns>
		internal virtual EmailServerAccount GetDuplicateEntity(EmailServerAccount emailServerAccount, EmailServerAccountLoadSpan loadSpan)
		{
			// Validated with false as the third argument, as in Insert.
			ValidateEntity(emailServerAccount, "emailServerAccount", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The finished condition is "ID != @identifier AND LOWER([NAME]) = LOWER(@Name)". It
			// looks for another row whose name matches regardless of case, excluding the entity's
			// own row.
			StringBuilder whereClause = new StringBuilder();
			whereClause.Append(DataDefinitionsBase.Identifier);
			whereClause.Append(" != @identifier ");

			try
			{
				// Both parameters are bound before GetReader runs the query, and the finally
				// clears them.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, emailServerAccount.Identifier);

				// Lowering both sides makes "Support" and "SUPPORT" count as duplicates.
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, emailServerAccount.Name);
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				whereClause.Append(") = LOWER(@Name)");

				// A bare EntityQuery carries only the custom condition, so no joins, sort or
				// paging are added.
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();
				reader = this.GetReader(loadSpan, entityQuery);

				// Only the first duplicate found is returned; if there is none, the method returns
				// null.
				if (reader != null && reader.Read())
				{
					EmailServerAccount duplicateEmailServerAccount = new EmailServerAccount(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return this.LoadFromReader(duplicateEmailServerAccount, reader);
				}

				return null;
			}
			finally
			{
				// Parameters are cleared and the reader closed whether a duplicate is found, none
				// is found, or the query throws. This finder has no deadlock retry.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
		#endregion
	}
}
