/*
 * Reads and writes rows of the PURCHASE_TEMPLATES_ATTACHMENTS table for PurchaseTemplateAttachment
 * entities by building SQL text at run time and running it through the shared DataAccessService.
 * The entity's load span decides which columns are read (GetColumnsToSelect and LoadFromReader
 * must agree) and which are written (only dirty columns in Insert and Update). Query parameters
 * live on DataAccessService between calls, so they are added before a statement runs and cleared
 * afterwards. Insert, Update, the Load overloads, LoadCollection and GetCollectionCount each retry
 * once on SQL Server error 1205 (deadlock victim) by calling themselves again with the retry flag
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class provides data access methods for objects based on <see cref="PurchaseTemplateAttachment"/>.
	/// </summary>
	internal abstract class PurchaseTemplateAttachmentProviderBase : ProviderBase
	{
		#region DataDefinitions
		/// <summary>
		/// Holds the table and column names used to build SQL text, plus typed column descriptions
		/// used when adding parameters, and maps entity property names in caller-supplied filter or
		/// sort text to qualified column names.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "PURCHASE_TEMPLATES_ATTACHMENTS";
			public const string Identifier = "ID";
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string Guid = "GUID";
			
			/// <summary>
			/// Parameter types and sizes for each column: the names and types take 255 characters,
			/// the size is a 4-byte int, the GUID is 16 bytes, and the binary data column is given
			/// no size.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(FileName, ParameterType.NVarChar, 255);
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(FileType, ParameterType.NVarChar, 255);
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(FileSize, ParameterType.Int, 4);
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(FileData, ParameterType.Binary);
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.UniqueIdentifier, 16);
			
			/// <summary>
			/// Takes a value containing a property name and it's potential table alias and resolves it against
			///	PurchaseTemplateAttachment.
			/// </summary>
			/// <param name="valueContainingPropertyName">valueContainingPropertyName</param>
			/// <param name="tableAlias">tableAlias</param>
			/// <returns>A value that can be passed to the database.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias, names are qualified with the table name itself, which is also the
				// alias that GetSelectStatement gives the paged derived table.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				string tableAliasWithDot = tableAlias + ".";
				
				// A value matches a property when it is exactly the name or the name followed by a
				// space, so "FileSize DESC" with no alias becomes
				// "PURCHASE_TEMPLATES_ATTACHMENTS.FILE_SIZE DESC", while "FileSizeX" matches
				// nothing. Replace swaps every occurrence of the name in the value, not only the
				// first.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + Identifier);
				
				if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
					return valueContainingPropertyName.Replace("FileName", tableAliasWithDot + FileName);
				
				if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
					return valueContainingPropertyName.Replace("FileType", tableAliasWithDot + FileType);
				
				if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
					return valueContainingPropertyName.Replace("FileSize", tableAliasWithDot + FileSize);
				
				if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
					return valueContainingPropertyName.Replace("FileData", tableAliasWithDot + FileData);
				
				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
					return valueContainingPropertyName.Replace("Guid", tableAliasWithDot + Guid);
				
				// Any text that starts with none of the six property names fails here, so callers
				// passing filter or sort text can only refer to these properties.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
		
		#region Data Access Methods

		/// <summary>
		/// Creates a fresh entity carrying the identifier and load span, then loads it by
		/// identifier; a missing row raises EntryNotFoundException rather than returning null.
		/// </summary>
		internal virtual PurchaseTemplateAttachment Get(int identifier, PurchaseTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			PurchaseTemplateAttachment newEntity = new PurchaseTemplateAttachment(identifier, loadSpan);
			return this.Load(newEntity);
		}
		
		/// <summary>
		/// Loads into the given entity in place; the returned reference is the same object cast, so
		/// it is discarded.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.PurchaseTemplateAttachmentBase purchaseTemplateAttachment)
		{
			this.Load(purchaseTemplateAttachment);
		}

		internal virtual void Insert(PurchaseTemplateAttachment purchaseTemplateAttachment)
		{
			this.Insert(purchaseTemplateAttachment, true);
		}

		/// <summary>
		/// The public overload passes true so a deadlock gets one retry; the retry itself passes
		/// false so a second deadlock is rethrown.
		/// </summary>
		private void Insert(PurchaseTemplateAttachment purchaseTemplateAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment", false);
			ValidateLoadSpan(purchaseTemplateAttachment.LoadSpan, "purchaseTemplateAttachment.LoadSpan");
			
			// Stays 0 unless the output parameter is read after a successful execute.
			int identifier = 0;

			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// Only columns whose load span state is Dirty appear in the column and VALUES
				// lists; a clean span inserts a row of column defaults.
				if (purchaseTemplateAttachment.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");

					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					if (purchaseTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull so the column gets NULL rather than an
						// error from a null parameter value.
						if (purchaseTemplateAttachment.FileName == null)
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseTemplateAttachment.FileName);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileName);
						valuesStatement.Append("@FileName,");
					}

					if (purchaseTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (purchaseTemplateAttachment.FileType == null)
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseTemplateAttachment.FileType);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileType);
						valuesStatement.Append("@FileType,");
					}

					// The size is an int, so it is always sent as a value, including 0.
					if (purchaseTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseTemplateAttachment.FileSize);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);
						valuesStatement.Append("@FileSize,");
					}

					if (purchaseTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (purchaseTemplateAttachment.FileData == null)
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseTemplateAttachment.FileData);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FileData);
						valuesStatement.Append("@FileData,");
					}

					if (purchaseTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as NULL, which LoadFromReader reads back as
						// Guid.Empty.
						if (purchaseTemplateAttachment.Guid == Guid.Empty)
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseTemplateAttachment.Guid);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						valuesStatement.Append("@Guid,");
					}

					// Each column and parameter was appended with a trailing comma; removing the
					// last one closes both lists, for example "([FILE_NAME],[FILE_SIZE]) VALUES
					// (@FileName,@FileSize)".
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);

					valuesStatement.Append(")");

					insertStatement.Append(")");

					insertStatement.Append(valuesStatement.ToString());
				}
				else
				{
					// Produces "INSERT INTO PURCHASE_TEMPLATES_ATTACHMENTS DEFAULT VALUES".
					insertStatement.Append(" DEFAULT VALUES");
				}

				// Output parameter that receives the new identity value from the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);

				// SCOPE_IDENTITY is evaluated in the same batch as the INSERT, so it returns the
				// identity of this row and not one created by a trigger in another scope.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 means SQL Server chose this statement as a deadlock victim; only that
				// number is retried, and only once.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// Parameters added for the failed attempt are removed so the retry can add the
					// same names again.
					DataAccessService.ClearParameters();
					
					this.Insert(purchaseTemplateAttachment, false);
					// The retry already set the identifier; returning here keeps the outer call
					// from overwriting it with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, failure and after a retry, so no parameter from this insert is
				// left for the next statement.
				DataAccessService.ClearParameters();
			}

			// Stores the identity read from @identifier on the entity, so a following Update can
			// target the new row.
			purchaseTemplateAttachment.SetIdentifier(identifier);
		}

		internal virtual void Update(PurchaseTemplateAttachment purchaseTemplateAttachment)
		{
			this.Update(purchaseTemplateAttachment, true);
		}

		/// <summary>
		/// Same one-retry pattern as Insert.
		/// </summary>
		private void Update(PurchaseTemplateAttachment purchaseTemplateAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");
			ValidateLoadSpan(purchaseTemplateAttachment.LoadSpan, "purchaseTemplateAttachment.LoadSpan");
			
			// Nothing is written when the span reports no dirty base properties, so no statement
			// or parameters are created.
			if (purchaseTemplateAttachment.LoadSpan.IsBaseDirty == false)
				return;
			
			StringBuilder updateStatement = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				// Unlike Insert, the name, type and size values are passed without a DBNull
				// conversion; only the binary data and GUID map null or Guid.Empty to DBNull.
				if (purchaseTemplateAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, purchaseTemplateAttachment.FileName);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");
				}

				if (purchaseTemplateAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, purchaseTemplateAttachment.FileType);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");
				}

				if (purchaseTemplateAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, purchaseTemplateAttachment.FileSize);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");
				}

				if (purchaseTemplateAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (purchaseTemplateAttachment.FileData == null)
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, purchaseTemplateAttachment.FileData);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");
				}

				if (purchaseTemplateAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (purchaseTemplateAttachment.Guid == Guid.Empty)
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseTemplateAttachment.Guid);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				// Drops the trailing comma left by the last SET assignment before the WHERE clause
				// is added.
				updateStatement.Remove(updateStatement.Length - 1, 1);

				// The row is matched by the entity's identifier, for example "UPDATE
				// PURCHASE_TEMPLATES_ATTACHMENTS SET [FILE_NAME] = @FileName WHERE ID =
				// @identifier".
				updateStatement.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseTemplateAttachment.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
			
					DataAccessService.ClearParameters();
					
					// No return is needed after the retry because only the finally block follows.
					this.Update(purchaseTemplateAttachment, false);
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
		/// Loads one entity by its identifier by adding a WHERE condition on the qualified ID
		/// column and delegating to the query-based overload.
		/// </summary>
		protected PurchaseTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseTemplateAttachmentBase purchaseTemplateAttachment)
		{
			ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must be added before the query runs; the overloads below do not
				// clear parameters on retry, so @identifier survives a deadlock retry and is
				// cleared only in this finally.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseTemplateAttachment.Identifier);
				return this.Load(purchaseTemplateAttachment, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected PurchaseTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseTemplateAttachmentBase purchaseTemplateAttachment, EntityQuery entityQuery)
		{
			return this.Load(purchaseTemplateAttachment, entityQuery, true);
		}
		
		/// <summary>
		/// Reads only the first row of the result; later rows are ignored.
		/// </summary>
		private PurchaseTemplateAttachment Load(Fenvolia.cSupport.Entities.Generated.PurchaseTemplateAttachmentBase purchaseTemplateAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");
			
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(purchaseTemplateAttachment.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The base-typed entity is cast to PurchaseTemplateAttachment, so passing an
					// object of another derived type throws InvalidCastException.
					return this.LoadFromReader((PurchaseTemplateAttachment)purchaseTemplateAttachment, reader);
				}
				else
				{
					// No row raises EntryNotFoundException with the identifier attached; this is
					// thrown inside the try but is not a SqlException, so it passes straight out
					// after the finally closes the reader.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", purchaseTemplateAttachment.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// The reader is closed before the retry opens a new one on the same data
					// service.
					if (reader != null)
						reader.Close();
					
					return this.Load(purchaseTemplateAttachment, entityQuery, false);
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

		protected PurchaseTemplateAttachment Load(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Unlike the entity overload, no row returns null instead of throwing, and the identifier
		/// comes from the ID column of the first row, with 0 when it is null.
		/// </summary>
		private PurchaseTemplateAttachment Load(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			try
			{
			
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return this.LoadFromReader(new PurchaseTemplateAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();
					
					return this.Load(loadSpan, entityQuery, false);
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
		/// Uses the query's SqlTimeout, or 30 seconds when there is no query.
		/// </summary>
		protected virtual PurchaseTemplateAttachmentCollection LoadCollection(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return this.LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual PurchaseTemplateAttachmentCollection LoadCollection(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// An empty result yields an empty collection, never null.
		/// </summary>
		private PurchaseTemplateAttachmentCollection LoadCollection(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
                   PurchaseTemplateAttachmentCollection entityCollection = new PurchaseTemplateAttachmentCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true while rows are added and set back to false after the last
					// row; it stays true only if an exception leaves the loop.
					entityCollection.IsLoading = true;

					PurchaseTemplateAttachment item = null;
					do
					{
						// Each row gets its own entity built from its ID column and sharing the
						// same load span.
						item = new PurchaseTemplateAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						entityCollection.Add(this.LoadFromReader(item, reader));
					}
					while (reader.Read());
					
					entityCollection.IsLoading = false;
				}

				return entityCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if (reader != null)
						reader.Close();
					
					// The retry builds a new collection, so rows added before the deadlock are not
					// duplicated.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		/// Uses the query's SqlTimeout, or 30 seconds when there is no query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return this.GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Counts rows with the same join and resolved WHERE text that GetSelectStatement uses, so
		/// the count matches an unpaged load of the same query.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int in SQL Server, which is why the scalar is cast directly to
				// int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// Parameters are not cleared here, so any the caller added stay in place for
					// the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Always uses 30 seconds and ignores the query's SqlTimeout, which is the path the
		/// single-entity Load overloads take.
		/// </summary>
		protected IDataReader GetReader(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open; the Load methods close it in their finally blocks.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}

		protected PurchaseTemplateAttachment LoadFromReader(PurchaseTemplateAttachment purchaseTemplateAttachment, IDataReader reader)
		{
			ValidateEntity(purchaseTemplateAttachment, "purchaseTemplateAttachment");
			// When the span does not ask for properties, the entity is returned with only its
			// identifier set.
			if (purchaseTemplateAttachment.LoadSpan.LoadProperties)
			{
				// The loading status wraps the assignments below so they are made as a load rather
				// than as user edits.
				purchaseTemplateAttachment.SetLoadingStatus(true);

				// Dirty properties are skipped so unsaved changes are not overwritten; the same
				// Load-and-not-Dirty test in GetColumnsToSelect ensures every column read here was
				// selected.
				if (purchaseTemplateAttachment.LoadSpan.FileName.Load && purchaseTemplateAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
					purchaseTemplateAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileName, string.Empty);

				if (purchaseTemplateAttachment.LoadSpan.FileType.Load && purchaseTemplateAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
					purchaseTemplateAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileType, string.Empty);

				if (purchaseTemplateAttachment.LoadSpan.FileSize.Load && purchaseTemplateAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
					purchaseTemplateAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileSize, 0);

				if (purchaseTemplateAttachment.LoadSpan.FileData.Load && purchaseTemplateAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
					purchaseTemplateAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FileData, null);

				if (purchaseTemplateAttachment.LoadSpan.Guid.Load && purchaseTemplateAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
					purchaseTemplateAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);

				purchaseTemplateAttachment.SetLoadingStatus(false);
			}
			
			return purchaseTemplateAttachment;
		}

		protected string GetSelectStatement(PurchaseTemplateAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			string columnsToRetrieve = this.GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToRetrieve);

			// With paging on, a row number is added to the inner select, ordered by the resolved
			// sort expression or by the ID column when none is given.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// An ORDER BY is added only without paging; with paging the order comes from RowNum,
			// and SQL Server does not allow ORDER BY inside a derived table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the query as a derived table aliased with the table name, so the
				// same qualified column list works in the outer select.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToRetrieve));
				// Row numbers start at 1, so StartRowIndex 20 and MaximumRows 10 give "RowNum
				// BETWEEN 21 AND 30".
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}
		
		protected string GetColumnsToSelect(PurchaseTemplateAttachmentLoadSpan loadSpan)
		{
			StringBuilder columnsToRetrieve = new StringBuilder();
			// The ID column is always first, since the Load methods read it from every row to
			// construct the entity even when no other property is requested.
			columnsToRetrieve.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
				columnsToRetrieve.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);

			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
				columnsToRetrieve.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);

			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
				columnsToRetrieve.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);

			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
				columnsToRetrieve.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
				columnsToRetrieve.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);

			return columnsToRetrieve.ToString();
		}
		#endregion
	}
}
