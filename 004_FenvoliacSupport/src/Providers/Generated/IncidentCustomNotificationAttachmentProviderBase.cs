/*
 * Maps rows of the CUSTOM_NOTIFICATIONS_ATTACHMENTS table to IncidentCustomNotificationAttachment
 * entities by building SQL text by hand and binding values as named parameters. A load span on
 * each entity decides which columns move: reads select only columns marked to load that are not
 * dirty, while Insert and Update write only dirty columns. Single loads, collection loads and
 * counts pass an optional EntityQuery, whose property names are turned into qualified column names
 * by DataDefinitionsBase.ResolvePropertyName. Parameters are held on the shared DataAccessService,
 * so each operation adds them just before executing and clears them afterwards. Insert, Update,
 * the Load overloads, LoadCollection and GetCollectionCount each retry once when SQL Server raises
 * error 1205.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides centralized access for IncidentCustomNotificationAttachment related operations.
	/// </summary>
	internal abstract class IncidentCustomNotificationAttachmentProviderBase : ProviderBase
	{
		/// <summary>
		/// Holds the table name and, for each column, its name plus a ColumnInfo with the parameter
		/// type and size used when binding values for that column.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "CUSTOM_NOTIFICATIONS_ATTACHMENTS";

			public const string Identifier = "ID"; /// <remarks>Size = 4, Scale = 10, Precision = 0, IsNullable: false, IsPrimary: true, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			public const string FileName = "FILE_NAME"; /// <remarks>Size = 255, Scale = 0, Precision = 0, IsNullable: true, IsPrimary: false, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.NVarChar, 255);

			public const string FileType = "FILE_TYPE"; /// <remarks>Size = 255, Scale = 0, Precision = 0, IsNullable: true, IsPrimary: false, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.NVarChar, 255);

			public const string FileSize = "FILE_SIZE"; /// <remarks>Size = 4, Scale = 10, Precision = 0, IsNullable: false, IsPrimary: false, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int32, 4);

			public const string FileData = "FILE_DATA"; /// <remarks>Size = 2147483647, Scale = 0, Precision = 0, IsNullable: true, IsPrimary: false, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Image);

			public const string Guid = "GUID"; /// <remarks>Size = 16, Scale = 0, Precision = 0, IsNullable: false, IsPrimary: false, IsForeign: false, IsUnique: false</remarks>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.UniqueIdentifier, 16);


			/// <summary>
			/// Rewrites a property-name expression, as found in a where or sort clause, into a
			/// qualified column reference. For example, ("FileName DESC", null) becomes
			/// "CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_NAME DESC", and ("Guid", "a") becomes
			/// "a.GUID".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, the column is qualified with the table name itself, which
				// matches the FROM clause that GetSelectStatement builds.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableAliasAndPeriod = tableAlias + ".";

				// The name must either be the whole value or be followed by a space. This means
				// "FileNameX" matches no branch, while "FileName ASC" matches the FileName branch.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace acts on every occurrence of the property name in the value, not only
					// on the leading one.
					return valueContainingPropertyName.Replace("Identifier", tableAliasAndPeriod + Identifier);
				}
				else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", tableAliasAndPeriod + FileName);
				}
				else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", tableAliasAndPeriod + FileType);
				}
				else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", tableAliasAndPeriod + FileSize);
				}
				else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", tableAliasAndPeriod + FileData);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableAliasAndPeriod + Guid);
				}
				else
				{
					// Any name that is not one of the six properties ends here, so a query that
					// sorts or filters on an unknown property fails before any SQL is sent.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
		}
		
		/// <summary>
		/// Gets an instance of the IncidentCustomNotificationAttachment class using
		/// the supplied unique identifier.
		/// </summary>
		internal virtual IncidentCustomNotificationAttachment Get(int identifier, IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{
			// Both checks run before any database work, so an invalid identifier or span fails
			// without touching the shared parameters.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and the span until Load fills the
			// selected columns; if no row exists, Load throws EntryNotFoundException.
			IncidentCustomNotificationAttachment newEntity = new IncidentCustomNotificationAttachment(identifier, loadSpan);
			return this.Load(newEntity);
		}
		
		
		/// <summary>
		/// Fills the supplied incidentCustomNotificationAttachment with the latest data queried from the data source.
		/// </summary>
		internal virtual void Fill(IncidentCustomNotificationAttachmentBase incidentCustomNotificationAttachment)
		{
			// Refreshes the caller's object in place. The entity that Load returns is discarded
			// because the caller already holds the same instance.
			this.Load(incidentCustomNotificationAttachment);
		}

		/// <summary>
		/// Inserts the supplied incidentCustomNotificationAttachment into the data source.
		/// </summary>
		internal virtual void Insert(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			// The first attempt is allowed one retry on error 1205; the private overload passes
			// false when it calls itself, so a second failure is rethrown.
			this.Insert(incidentCustomNotificationAttachment, true);
		}
		
		private void Insert(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment", false);
			this.ValidateLoadSpan(incidentCustomNotificationAttachment.LoadSpan, "incidentCustomNotificationAttachment.LoadSpan");

			// Stays 0 unless the statement runs and the output parameter is read. The early return
			// after a retry means this method's own SetIdentifier call is skipped, and the retry
			// call sets the identifier instead.
			int identifier = default(int);

			try
			{
				StringBuilder commandText = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// IsDirty being true is relied on to mean at least one of the blocks below appends
				// a column, so the character removed after them is a comma and not the opening
				// parenthesis.
				if (incidentCustomNotificationAttachment.LoadSpan.IsDirty)
				{
					commandText.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					// The identity column is never written; only dirty data columns appear in the
					// column and VALUES lists. Null strings are bound as DBNull so the column gets
					// SQL NULL.
					if (incidentCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNotificationAttachment.FileName == null)
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentCustomNotificationAttachment.FileName);
						}
						// With FileName and FileSize dirty, the command becomes "INSERT INTO
						// CUSTOM_NOTIFICATIONS_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
						// (@FileName,@FileSize)".
						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						values.Append("@FileName,");
					}

					if (incidentCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNotificationAttachment.FileType == null)
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentCustomNotificationAttachment.FileType);
						}
						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						values.Append("@FileType,");
					}

					if (incidentCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						// FileSize is an int, so it has no null case and is bound directly.
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentCustomNotificationAttachment.FileSize);
						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						values.Append("@FileSize,");
					}

					if (incidentCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (incidentCustomNotificationAttachment.FileData == null)
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentCustomNotificationAttachment.FileData);
						}
						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						values.Append("@FileData,");
					}

					if (incidentCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty serves as the entity's "no value" marker and is stored as SQL
						// NULL rather than as the all-zero GUID.
						if (incidentCustomNotificationAttachment.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentCustomNotificationAttachment.Guid);
						}
						commandText.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						values.Append("@Guid,");
					}

					commandText.Remove(commandText.Length - 1, 1); // Remove last comma.
					values.Remove(values.Length - 1, 1); // Remove last comma.
					values.Append(")");
					commandText.Append(")");
					commandText.Append(values.ToString());
				}
				else
				{
					// When no column is dirty, the row is created from the table defaults alone,
					// and the identity is still read back below.
					commandText.Append(" DEFAULT VALUES");
				}

				// The output parameter and the appended SET statement run in the same batch, so
				// SCOPE_IDENTITY returns the identity produced by this INSERT and not one produced
				// in another scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
				// Must run before the finally block clears the parameters, because the output
				// value is read from the shared parameter collection.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException exc)
			{
				// Error number 1205 is SQL Server's deadlock-victim error. Only that error on the
				// first attempt leads to a retry; any other SqlException, or a second 1205,
				// propagates to the caller.
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);

					// The retry adds the same parameter names again, so the ones from the failed
					// attempt are cleared first.
					DataAccessService.ClearParameters();
					this.Insert(incidentCustomNotificationAttachment, false);
					return;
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

			incidentCustomNotificationAttachment.SetIdentifier(identifier);
		}

		/// <summary>
		/// Persists the supplied incidentCustomNotificationAttachment into the data source.
		/// </summary>
		internal virtual void Update(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment)
		{
			this.Update(incidentCustomNotificationAttachment, true);
		}
		
		private void Update(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");
			this.ValidateLoadSpan(incidentCustomNotificationAttachment.LoadSpan, "incidentCustomNotificationAttachment.LoadSpan");
			// IsBaseDirty is checked instead of IsDirty. If it is false the method returns before
			// building SQL or adding parameters, so an unchanged entity costs no round trip.
			if (!incidentCustomNotificationAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Only dirty columns go into the SET list, each followed by a comma that is trimmed
			// once all the columns are added.
			StringBuilder commandText = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (incidentCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					// FileName and FileType are bound as they are, without the DBNull substitution
					// that Insert performs for null strings.
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, incidentCustomNotificationAttachment.FileName);
					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				if (incidentCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, incidentCustomNotificationAttachment.FileType);
					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				if (incidentCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, incidentCustomNotificationAttachment.FileSize);
					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				if (incidentCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (incidentCustomNotificationAttachment.FileData == null)
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, incidentCustomNotificationAttachment.FileData);
					}
					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				if (incidentCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// As in Insert, Guid.Empty is written as SQL NULL.
					if (incidentCustomNotificationAttachment.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentCustomNotificationAttachment.Guid);
					}
					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				commandText.Remove(commandText.Length - 1, 1); // Remove last comma.
				// The row is matched by its identity, so the entity's Identifier must already be
				// set, for example by Insert or Get.
				commandText.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				// The identifier parameter is added after the SET parameters; the order does not
				// matter because the values are bound by name.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNotificationAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			catch (SqlException exc)
			{
				// A deadlock on the first attempt re-runs the whole update once, after the
				// parameters are cleared; the finally block then clears them again, which does no
				// harm because the retry has already finished with them.
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);

					DataAccessService.ClearParameters();
					this.Update(incidentCustomNotificationAttachment, false);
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
		
		/// <summary>
		/// Loads the single row whose identity equals the entity's Identifier, throwing
		/// EntryNotFoundException if no such row exists.
		/// </summary>
		protected IncidentCustomNotificationAttachment Load(IncidentCustomNotificationAttachmentBase incidentCustomNotificationAttachment)
		{
			this.ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");

			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, which is added to the shared parameters below
			// before the reader is executed.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentCustomNotificationAttachment.Identifier);
				// The parameter stays in place through the inner call, including its retry, and is
				// cleared only when this outer call finishes.
				return this.Load(incidentCustomNotificationAttachment, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected IncidentCustomNotificationAttachment Load(IncidentCustomNotificationAttachmentBase incidentCustomNotificationAttachment, EntityQuery entityQuery)
		{
			return this.Load(incidentCustomNotificationAttachment, entityQuery, true);
		}

		private IncidentCustomNotificationAttachment Load(IncidentCustomNotificationAttachmentBase incidentCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");

			IDataReader reader = null;
			
			try
			{
				// The columns are chosen from the entity's own load span, so the reader holds
				// exactly the columns that LoadFromReader will read.
				reader = this.GetReader(incidentCustomNotificationAttachment.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used; any further rows matched by the query are
					// ignored.
					return this.LoadFromReader((IncidentCustomNotificationAttachment)incidentCustomNotificationAttachment, reader);
				}
				else
				{
					// A missing row is an error in this overload; the identifier is added to the
					// exception's additional information so a log shows which row was requested.
					EntryNotFoundException notFound = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					notFound.AdditionalInformation.Add("Identifier", incidentCustomNotificationAttachment.Identifier.ToString());
					throw notFound;
				}
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);
					// The reader from the failed attempt is closed before the retry opens a new
					// one; the finally block closes it again after the retry returns.
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(incidentCustomNotificationAttachment, entityQuery, false);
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
		
		protected IncidentCustomNotificationAttachment Load(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the entity overload, this one builds a new entity from the first row's ID column
		/// and returns null when no row matches.
		/// </summary>
		private IncidentCustomNotificationAttachment Load(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// ID is always the first selected column, so the identity can be read here
					// even when the span loads no other property; the default 0 applies when the
					// value is DBNull.
					return LoadFromReader(new IncidentCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);
					if (reader != null)
					{
						reader.Close();
					}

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

		/// <summary>
		/// A null query means no join, filter, sort or paging, and a 30-second command timeout.
		/// </summary>
		protected virtual IncidentCustomNotificationAttachmentCollection LoadCollection(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual IncidentCustomNotificationAttachmentCollection LoadCollection(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns an empty collection, never null, when no row matches.
		/// </summary>
		private IncidentCustomNotificationAttachmentCollection LoadCollection(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			IncidentCustomNotificationAttachmentCollection incidentCustomNotificationAttachments = new IncidentCustomNotificationAttachmentCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and cleared after the last one, so the
					// collection can tell rows read from the database from rows the caller adds.
					incidentCustomNotificationAttachments.IsLoading = true;

					IncidentCustomNotificationAttachment incidentCustomNotificationAttachment = null;
					// The first Read has already happened in the if condition, so a do-while is
					// used to handle the current row before moving to the next.
					do
					{
						// Every entity in the collection shares the same load span instance.
						incidentCustomNotificationAttachment = new IncidentCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentCustomNotificationAttachments.Add(LoadFromReader(incidentCustomNotificationAttachment, reader));
					} while (reader.Read());

					incidentCustomNotificationAttachments.IsLoading = false;
				}

				return incidentCustomNotificationAttachments;
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);
					if (reader != null)
					{
						reader.Close();
					}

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
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Builds "SELECT COUNT(CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID) FROM
		/// CUSTOM_NOTIFICATIONS_ATTACHMENTS" plus the query's join and where clauses; sorting and
		/// paging are left out, so the count covers every matching row and not just one page.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder commandText = new StringBuilder();
			commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				commandText.Append(entityQuery.GetJoinStatement(null));
				commandText.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, which is what makes the direct cast of the
				// scalar valid.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText.ToString(), commandTimeout);
			}
			catch (SqlException exc)
			{
				if (reTryOnSqlException && exc.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exc)), LogEntryLevel.Debug);
					// There is no reader or parameter to clean up here, so the retry simply runs
					// the same statement again.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}

				throw;
			}
		}
		
		/// <summary>
		/// Uses the fixed 30-second timeout, not the query's SqlTimeout; the single-entity Load
		/// overloads read through this overload.
		/// </summary>
		protected IDataReader GetReader(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			// The caller owns the returned reader and must close it, as the Load and
			// LoadCollection methods do in their finally blocks.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		
		/// <summary>
		/// Copies the loaded columns from the reader's current row into the entity. It does not
		/// advance the reader, so the caller must call Read first.
		/// </summary>
		protected IncidentCustomNotificationAttachment LoadFromReader(IncidentCustomNotificationAttachment incidentCustomNotificationAttachment, IDataReader reader)
		{
			this.ValidateEntity(incidentCustomNotificationAttachment, "incidentCustomNotificationAttachment");

			// With LoadProperties false, the entity keeps only the identifier it was built with
			// and no columns are read.
			if (incidentCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				// Loading status brackets the assignments so the setters below can tell database
				// loading apart from user edits.
				incidentCustomNotificationAttachment.SetLoadingStatus(true);

				// This test must match the one in GetColumnsToSelect: a column that is not
				// selected is not read here, and a dirty property keeps the caller's unsaved
				// value.
				if (incidentCustomNotificationAttachment.LoadSpan.FileName.Load && (incidentCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty))
				{
					// A NULL FileName or FileType comes back as an empty string, not null, because
					// string.Empty is passed as the default.
					incidentCustomNotificationAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);
				}
				if (incidentCustomNotificationAttachment.LoadSpan.FileType.Load && (incidentCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty))
				{
					incidentCustomNotificationAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);
				}
				if (incidentCustomNotificationAttachment.LoadSpan.FileSize.Load && (incidentCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty))
				{
					incidentCustomNotificationAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);
				}
				if (incidentCustomNotificationAttachment.LoadSpan.FileData.Load && (incidentCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty))
				{
					// A NULL FileData stays null; the value is cast to byte[] because the default
					// passed is untyped null.
					incidentCustomNotificationAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);
				}
				if (incidentCustomNotificationAttachment.LoadSpan.Guid.Load && (incidentCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty))
				{
					// A NULL GUID becomes Guid.Empty, the same marker that Insert and Update write
					// back as NULL.
					incidentCustomNotificationAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

				incidentCustomNotificationAttachment.SetLoadingStatus(false);
			}

			return incidentCustomNotificationAttachment;
		}
		
		
		/// <summary>
		/// Produces the full SELECT: the selected columns, an optional ROW_NUMBER column for
		/// paging, the FROM clause, the query's join and where clauses, and then either an ORDER BY
		/// or a paging wrapper.
		/// </summary>
		protected string GetSelectStatement(IncidentCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatment = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			selectStatment.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging on, the sort order goes into ROW_NUMBER; it falls back to the ID
				// column when no sort is given, so row numbers are always assigned in a definite
				// order.
				selectStatment.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatment.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatment.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				selectStatment.Append(") as RowNum");
			}

			selectStatment.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatment.Append(entityQuery.GetJoinStatement(null));
				selectStatment.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only without paging, since ORDER BY is not allowed inside
			// the derived table that paging creates.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatment.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query as a derived table. That table is aliased with the table
				// name, so the table-qualified names in columnsToSelect still resolve in the outer
				// SELECT, and RowNum itself is not returned.
				selectStatment.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and ROW_NUMBER starts at 1. For example,
				// StartRowIndex 20 and MaximumRows 10 give "BETWEEN 21 AND 30", which is the third
				// page of ten rows.
				selectStatment.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatment.ToString();
		}
		
		/// <summary>
		/// Creates a comma delimited string containing all the columns that need to be selected, as specified in the IncidentCustomNotificationAttachmentLoadSpan.
		/// </summary>
		/// <remarks>The string does not contain a trailing comma.</remarks>
		protected string GetColumnsToSelect(IncidentCustomNotificationAttachmentLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// ID is always selected first and has no leading comma, so every later column can be
			// added with a ", " prefix. With only FileName to load, the result is
			// "CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID, CUSTOM_NOTIFICATIONS_ATTACHMENTS.[FILE_NAME]".
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Dirty properties are left out of the selection so that a reload does not fetch
			// values that LoadFromReader would skip anyway.
			if (loadSpan.FileName.Load && (loadSpan.FileName.State != LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load && (loadSpan.FileType.State != LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load && (loadSpan.FileSize.State != LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}

			// FileData is an image column of up to 2147483647 bytes, so leaving it out of the span
			// keeps large attachment contents out of lists and counts.
			if (loadSpan.FileData.Load && (loadSpan.FileData.State != LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}

			if (loadSpan.Guid.Load && (loadSpan.Guid.State != LoadSpanState.Dirty))
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			return columnsToSelect.ToString();
		}
	}
}
