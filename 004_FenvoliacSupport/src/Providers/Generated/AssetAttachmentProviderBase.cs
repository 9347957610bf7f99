/*
 * Builds and runs SQL text against the ASSET_ATTACHMENTS table to insert, update, load, page and
 * count attachment entities. The load span decides which columns are written and read: inserts and
 * updates send only dirty properties, and selects fetch only properties that are marked to load
 * and are not dirty. Every command stages its parameters on the shared DataAccessService and
 * clears them in a finally block, so each call starts with no parameters left over. Every database
 * call catches SqlException number 1205, the SQL Server deadlock-victim error, logs a warning and
 * runs itself once more with retrying turned off, so at most two attempts are made.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Data.SqlTypes;


using System.Data.SqlClient;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is used to fill and save <see cref="Fenvolia.cSupport.Entities.AssetAttachment"/> objects.
	/// </summary>
	internal abstract class AssetAttachmentProviderBase : ProviderBase {
		/// <summary>
		/// Holds the raw column names and ColumnInfo descriptors (column, parameter type, size)
		/// that the SQL builders below use to bind typed parameters.
		/// </summary>
		internal class DataDefinitionsBase {
			public const string Table = "ASSET_ATTACHMENTS";
			
			public const string Identifier = "ID";
			public const string FileName = "FILE_NAME";
			public const string FileType = "FILE_TYPE";
			public const string FileSize = "FILE_SIZE";
			public const string FileData = "FILE_DATA";
			public const string AssetGuid = "ASSET_GUID";
			
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo("FILE_NAME", ParameterType.NVarChar, 255);
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo("FILE_TYPE", ParameterType.NVarChar, 255);
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo("FILE_SIZE", ParameterType.Int, 4);
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo("FILE_DATA", ParameterType.Image);
			public static readonly ColumnInfo AssetGuidColumn = new ColumnInfo("ASSET_GUID", ParameterType.Guid, 16);
			
			/// <summary>
			/// Turns an entity property name at the start of a sort or filter fragment into a
			/// table-qualified column; for example "FileSize DESC" with a null alias becomes
			/// "ASSET_ATTACHMENTS.FILE_SIZE DESC". Names are tested in order and the first match
			/// wins, and Replace swaps every occurrence of the matched name in the string. Input
			/// that is neither the bare name nor the name followed by a space throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias) {
				if (string.IsNullOrEmpty(tableAlias)) {
					tableAlias = Table;
				}
				string aliasPrefix = tableAlias + ".";

				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) {
					return valueContainingPropertyName.Replace("Identifier", aliasPrefix + Identifier);
				} else if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName ")) {
					return valueContainingPropertyName.Replace("FileName", aliasPrefix + FileName);
				} else if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType ")) {
					return valueContainingPropertyName.Replace("FileType", aliasPrefix + FileType);
				} else if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize ")) {
					return valueContainingPropertyName.Replace("FileSize", aliasPrefix + FileSize);
				} else if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData ")) {
					return valueContainingPropertyName.Replace("FileData", aliasPrefix + FileData);
				} else if (valueContainingPropertyName.Equals("AssetGuid") || valueContainingPropertyName.StartsWith("AssetGuid ")) {
					return valueContainingPropertyName.Replace("AssetGuid", aliasPrefix + AssetGuid);
				}
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#region Methods: Saving

		/// <summary>
		/// Builds an entity holding just the identifier and span, then fills it from the database;
		/// a missing row surfaces as EntryNotFoundException from Load.
		/// </summary>
		internal virtual AssetAttachment Get(int identifier, AssetAttachmentLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			AssetAttachment assetAttachment = new AssetAttachment(identifier, loadSpan);
			return Load(assetAttachment);
		}

		/// <summary>
		/// Refills the given entity in place; the returned reference is discarded because
		/// LoadFromReader writes into and returns the same object.
		/// </summary>
		internal virtual void Fill(AssetAttachmentBase assetAttachment) {
			Load(assetAttachment);
		}

		internal virtual void Insert(AssetAttachment assetAttachment) {
			Insert(assetAttachment, true);
		}

		/// <summary>
		/// Public callers enter with reTryOnSqlException true, and the deadlock handler calls back
		/// in with false.
		/// </summary>
		private void Insert(AssetAttachment assetAttachment, bool reTryOnSqlException) {
			ValidateEntity(assetAttachment, "assetAttachment", false);
			ValidateLoadSpan(assetAttachment.LoadSpan, "assetAttachment.LoadSpan");
			int identifier = 0;

			try {
				StringBuilder sql = new StringBuilder("INSERT INTO ASSET_ATTACHMENTS");
				// With no dirty properties the statement becomes "INSERT INTO ASSET_ATTACHMENTS
				// DEFAULT VALUES", so the row takes only database defaults.
				if (assetAttachment.LoadSpan.IsDirty) {
					sql.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					// Each dirty property adds "[COLUMN]," to the column list and "@Name," to the
					// values list in the same order, so the two lists line up one for one.
					if (assetAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty) {
						if (assetAttachment.FileName == null) {
	 						DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, DBNull.Value);
	 					} else {
							DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, assetAttachment.FileName);
							
						}
						sql.AppendFormat("{0}{1}{2},","[",DataDefinitionsBase.FileName,"]");
						values.Append("@FileName,");
						
					}
					if (assetAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty) {
						if (assetAttachment.FileType == null) {
	 						DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, DBNull.Value);
	 					} else {
							DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, assetAttachment.FileType);
							
						}
						sql.AppendFormat("{0}{1}{2},","[",DataDefinitionsBase.FileType,"]");
						values.Append("@FileType,");
						
					}
					// FileSize is an int and cannot be null, so its value is always bound as
					// given.
					if (assetAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty) {
						
							DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, assetAttachment.FileSize);
							
							
						sql.AppendFormat("{0}{1}{2},","[",DataDefinitionsBase.FileSize,"]");
						values.Append("@FileSize,");
						
					}
					if (assetAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty) {
						if (assetAttachment.FileData == null) {
	 						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
	 					} else {
							DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, assetAttachment.FileData);
							
						}
						sql.AppendFormat("{0}{1}{2},","[",DataDefinitionsBase.FileData,"]");
						values.Append("@FileData,");
						
					}
					if (assetAttachment.LoadSpan.AssetGuid.State == LoadSpanState.Dirty) {
						// Guid.Empty is written as NULL, so an empty GUID comes back as Guid.Empty
						// on load, through the fallback value in LoadFromReader.
						if (assetAttachment.AssetGuid == Guid.Empty) {
	 						DataAccessService.AddParameter("@AssetGuid", DataDefinitionsBase.AssetGuidColumn, DBNull.Value);
	 					} else {
							DataAccessService.AddParameter("@AssetGuid", DataDefinitionsBase.AssetGuidColumn, assetAttachment.AssetGuid);
							
						}
						sql.AppendFormat("{0}{1}{2},","[",DataDefinitionsBase.AssetGuid,"]");
						values.Append("@AssetGuid,");
						
					}
					// Drops the trailing commas; with FileName and FileSize dirty the text becomes
					// "INSERT INTO ASSET_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
					// (@FileName,@FileSize)".
					sql.Remove(sql.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					sql.Append(")");
					sql.Append(values.ToString());
				} else {
					sql.Append(" DEFAULT VALUES");
				}
				// SCOPE_IDENTITY returns the identity generated in this scope, so an identity
				// created by a trigger in another scope is not picked up as the new ID.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			} catch (SqlException sqlException) {
				// Parameters are cleared before retrying because the second call stages them all
				// again. The return skips SetIdentifier here because the inner call has already
				// set it.
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(assetAttachment, false);
					return;
				} else {
					throw;
				}
			} finally {
				DataAccessService.ClearParameters();
			}
			// Reached only after a successful first attempt; the new ID is written back so later
			// Update and Delete calls can target this row.
			assetAttachment.SetIdentifier(identifier);
		}

		internal virtual void Update(AssetAttachment assetAttachment) {
			Update(assetAttachment, true);
		}

		private void Update(AssetAttachment assetAttachment, bool reTryOnSqlException) {
			ValidateEntity(assetAttachment, "assetAttachment");
			ValidateLoadSpan(assetAttachment.LoadSpan, "assetAttachment.LoadSpan");

			// Returns without touching the database when the span has no dirty base properties, so
			// no "SET" with an empty list is ever sent.
			if (!((AssetAttachmentLoadSpanBase)assetAttachment.LoadSpan).IsBaseDirty) {
				return;
			}

			StringBuilder sql = new StringBuilder("UPDATE ASSET_ATTACHMENTS SET ");
			try {
				if (assetAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty) {
					
					DataAccessService.AddParameter("@FileName", DataDefinitionsBase.FileNameColumn, assetAttachment.FileName);
					
					sql.AppendFormat("{0}{1}{2}{3}", "[", DataDefinitionsBase.FileName, "]", " = @FileName,");
					
				}
				if (assetAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty) {
					
					DataAccessService.AddParameter("@FileType", DataDefinitionsBase.FileTypeColumn, assetAttachment.FileType);
					
					sql.AppendFormat("{0}{1}{2}{3}", "[", DataDefinitionsBase.FileType, "]", " = @FileType,");
					
				}
				if (assetAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty) {
					
					DataAccessService.AddParameter("@FileSize", DataDefinitionsBase.FileSizeColumn, assetAttachment.FileSize);
					
					
					sql.AppendFormat("{0}{1}{2}{3}", "[", DataDefinitionsBase.FileSize, "]", " = @FileSize,");
					
				}
				if (assetAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty) {
					if (assetAttachment.FileData == null) {
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, DBNull.Value);
					} else {
						DataAccessService.AddParameter("@FileData", DataDefinitionsBase.FileDataColumn, assetAttachment.FileData);
						
					}
					sql.AppendFormat("{0}{1}{2}{3}", "[", DataDefinitionsBase.FileData, "]", " = @FileData,");
					
				}
				if (assetAttachment.LoadSpan.AssetGuid.State == LoadSpanState.Dirty) {
					if (assetAttachment.AssetGuid == Guid.Empty) {
						DataAccessService.AddParameter("@AssetGuid", DataDefinitionsBase.AssetGuidColumn, DBNull.Value);
					} else {
						DataAccessService.AddParameter("@AssetGuid", DataDefinitionsBase.AssetGuidColumn, assetAttachment.AssetGuid);
						
					}
					sql.AppendFormat("{0}{1}{2}{3}", "[", DataDefinitionsBase.AssetGuid, "]", " = @AssetGuid,");
					
				}
				// Removes the last comma; with only FileSize dirty the text is "UPDATE
				// ASSET_ATTACHMENTS SET [FILE_SIZE] = @FileSize WHERE ID = @identifier".
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, assetAttachment.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			} catch (SqlException sqlException) {
				// Nothing follows the catch, so the retry needs no return; the finally block still
				// clears parameters after the inner call.
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(assetAttachment, false);
				} else {
					throw;
				}
			} finally {
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		#region Methods: Loading

		
		protected AssetAttachment Load(AssetAttachmentBase assetAttachment) {
			ValidateEntity(assetAttachment, "assetAttachment");
			
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", AssetAttachmentProviderBase.DataDefinitionsBase.Table, AssetAttachmentProviderBase.DataDefinitionsBase.Identifier);
			try {
				DataAccessService.AddParameter("@identifier", AssetAttachmentProviderBase.DataDefinitionsBase.IdentifierColumn, assetAttachment.Identifier);
				return Load(assetAttachment, entityQuery);
			} finally {
				DataAccessService.ClearParameters();
			}
		}

		
			protected AssetAttachment Load(AssetAttachmentBase assetAttachment, EntityQuery entityQuery) {
				return Load(assetAttachment, entityQuery, true);
			}

			/// <summary>
			/// Reads only the first row. An empty result throws EntryNotFoundException carrying the
			/// identifier, and the cast assumes the entity passed in is an AssetAttachment.
			/// </summary>
			private AssetAttachment Load(AssetAttachmentBase assetAttachment, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateEntity(assetAttachment, "assetAttachment");

			IDataReader reader = null;
			try {
				reader = GetReader(assetAttachment.LoadSpan, entityQuery);
				if ((reader != null) && reader.Read()) {
					return LoadFromReader((AssetAttachment)assetAttachment, reader);
				} else {
					EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", assetAttachment.Identifier.ToString());
					throw entryNotFoundException;
				}
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The first reader is closed before a second one is opened by the retry.
					if (reader != null) {
						reader.Close();
					}
					return Load(assetAttachment, entityQuery, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
			
			
			

		
			protected AssetAttachment Load(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
				return Load(loadSpan, entityQuery, true);
			}

			/// <summary>
			/// Unlike the entity overload, this one builds a new entity from the row's ID, falling
			/// back to 0, and returns null when no row matches instead of throwing.
			/// </summary>
			private AssetAttachment Load(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try {
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null) && reader.Read()) {
					AssetAttachment returnValue = new AssetAttachment(DataAccessHelper.GetValueFromReader(reader, AssetAttachmentProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(returnValue, reader);
				} else {
					return null;
				}
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) {
						reader.Close();
					}
					return Load(loadSpan, entityQuery, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
			
			
			

		#endregion

		#region Methods: Loading Paged

		/// <summary>
		/// Takes the timeout from the query when one is given, otherwise falls back to 30.
		/// </summary>
		protected virtual AssetAttachmentCollection LoadCollection(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			if (entityQuery != null) {
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			} else {
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual AssetAttachmentCollection LoadCollection(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns an empty collection, not null, when no rows match.
		/// </summary>
		private AssetAttachmentCollection LoadCollection(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			AssetAttachmentCollection returnValue = new AssetAttachmentCollection();
			try {
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if ((reader != null) && reader.Read()) {
					// IsLoading stays true while rows are added and is reset after the last row is
					// read.
					returnValue.IsLoading = true;
					AssetAttachment assetAttachment = null;
					do {
						// Every entity in the collection is constructed with the same loadSpan
						// instance passed in here.
						assetAttachment = new AssetAttachment(DataAccessHelper.GetValueFromReader(reader, AssetAttachmentProviderBase.DataDefinitionsBase.Identifier, 0), loadSpan);
						returnValue.Add(LoadFromReader(assetAttachment, reader));
					} while (reader.Read());
					returnValue.IsLoading = false;
				}
				return returnValue;
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) {
						reader.Close();
					}
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				} else {
					throw;
				}
			} finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}
		#endregion

		#region Methods: Getting Count

		/// <summary>
		/// As with LoadCollection, a null query means no join or filter and a timeout of 30.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery) {
			if (entityQuery != null) {
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			} else {
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout) {
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException) {
			StringBuilder sql = new StringBuilder();

			// Produces "SELECT COUNT(ASSET_ATTACHMENTS.ID) FROM ASSET_ATTACHMENTS" plus any join
			// and where clause from the query; paging and sorting play no part in the count.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",AssetAttachmentProviderBase.DataDefinitionsBase.Table,AssetAttachmentProviderBase.DataDefinitionsBase.Identifier);

			if (entityQuery != null) {
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try {
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			} catch (SqlException sqlException) {
				if (reTryOnSqlException && sqlException.Number == 1205) {
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// No parameters or reader are held here, so the retry only reruns the same
					// text.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				} else {
					throw;
				}
			}
		}
		#endregion

		#region Methods: Loading Using Query
		/// <summary>
		/// Always uses 30 rather than the query's SqlTimeout, and both single-entity Load paths
		/// read through this overload.
		/// </summary>
		protected IDataReader GetReader(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// The caller owns the returned reader and must close it, as every Load method here does in
		/// its finally block.
		/// </summary>
		protected IDataReader GetReader(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout) {
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sql = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			return reader;
		}
		
		/// <summary>
		/// Does nothing unless the span sets LoadProperties. Dirty properties are skipped so
		/// unsaved changes on the entity are not overwritten by database values. A NULL column
		/// falls back to string.Empty, 0, null or Guid.Empty.
		/// </summary>
		protected AssetAttachment LoadFromReader(AssetAttachment assetAttachment, IDataReader reader) {
			ValidateEntity(assetAttachment, "assetAttachment");
			if (assetAttachment.LoadSpan.LoadProperties) {
				assetAttachment.SetLoadingStatus(true);
				
				if (assetAttachment.LoadSpan.FileName.Load) {
					if (assetAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty) {
							assetAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
						
					}
				}
				if (assetAttachment.LoadSpan.FileType.Load) {
					if (assetAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty) {
							assetAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
						
					}
				}
				if (assetAttachment.LoadSpan.FileSize.Load) {
					if (assetAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty) {
							assetAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
						
					}
				}
				if (assetAttachment.LoadSpan.FileData.Load) {
					if (assetAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty) {
							assetAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
						
					}
				}
				if (assetAttachment.LoadSpan.AssetGuid.Load) {
					if (assetAttachment.LoadSpan.AssetGuid.State != LoadSpanState.Dirty) {
							assetAttachment.AssetGuid = DataAccessHelper.GetValueFromReader(reader, "ASSET_GUID", Guid.Empty);
						
					}
				}
				assetAttachment.SetLoadingStatus(false);
			}
			return assetAttachment;
		}
			
		/// <summary>
		/// Without paging the text is "SELECT cols FROM ASSET_ATTACHMENTS" plus join, where and an
		/// optional ORDER BY. With paging it is wrapped as "SELECT cols FROM (SELECT cols,
		/// ROW_NUMBER() ... as RowNum FROM ...) as ASSET_ATTACHMENTS WHERE RowNum BETWEEN a AND b
		/// ORDER BY RowNum".
		/// </summary>
		protected string GetSelectStatement(AssetAttachmentLoadSpan loadSpan, EntityQuery entityQuery) {
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder sql = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging) {
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");//start brace must be put located right before the ORDER BY
				// Ordering by ID when no sort is given keeps RowNum numbering defined for every
				// paged request.
				if (string.IsNullOrEmpty(entityQuery.SortExpression)) {//if the sort expression is empty, then the primary key is used
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				} else {
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}

			//beings the query and tells it to get the records from this object's table
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			//join clauses will be included if the entityQuery is provided
			if (entityQuery != null) {
				sql.Append(entityQuery.GetJoinStatement(null));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			//adds the order by clause using the propertyName
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			//if entityQuery is provided and paging is enabled, wrap the sql with the outermost query
			if (entityQuery != null && entityQuery.EnablePaging) {
				// The derived table is aliased ASSET_ATTACHMENTS, so the table-qualified column
				// list can be reused unchanged in the outer select.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and RowNum starts at 1, so StartRowIndex 20 with
				// MaximumRows 10 selects RowNum 21 through 30.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>	
		/// For the Get or GetPaged selection it uses the load span to determine which columns to select, instead of selecting * from entity table
		/// </summary>	
		protected string GetColumnsToSelect(AssetAttachmentLoadSpan loadSpan) {
			// ID is always selected first because the entity is built from it. With only FileName
			// loaded and clean, the result is "ASSET_ATTACHMENTS.ID,
			// ASSET_ATTACHMENTS.[FILE_NAME]", and dirty columns are left out to match
			// LoadFromReader skipping them.
			StringBuilder columns = new StringBuilder();
			columns.AppendFormat("{0}.{1}",DataDefinitionsBase.Table,DataDefinitionsBase.Identifier);
			
			if (loadSpan.FileName.Load) {
				if (loadSpan.FileName.State != LoadSpanState.Dirty) {
					columns.AppendFormat(", {0}.{1}{2}{3}",DataDefinitionsBase.Table,"[",DataDefinitionsBase.FileName,"]");
				}
			}
			if (loadSpan.FileType.Load) {
				if (loadSpan.FileType.State != LoadSpanState.Dirty) {
					columns.AppendFormat(", {0}.{1}{2}{3}",DataDefinitionsBase.Table,"[",DataDefinitionsBase.FileType,"]");
				}
			}
			if (loadSpan.FileSize.Load) {
				if (loadSpan.FileSize.State != LoadSpanState.Dirty) {
					columns.AppendFormat(", {0}.{1}{2}{3}",DataDefinitionsBase.Table,"[",DataDefinitionsBase.FileSize,"]");
				}
			}
			if (loadSpan.FileData.Load) {
				if (loadSpan.FileData.State != LoadSpanState.Dirty) {
					columns.AppendFormat(", {0}.{1}{2}{3}",DataDefinitionsBase.Table,"[",DataDefinitionsBase.FileData,"]");
				}
			}
			if (loadSpan.AssetGuid.Load) {
				if (loadSpan.AssetGuid.State != LoadSpanState.Dirty) {
					columns.AppendFormat(", {0}.{1}{2}{3}",DataDefinitionsBase.Table,"[",DataDefinitionsBase.AssetGuid,"]");
				}
			}
			return columns.ToString();
		}
		#endregion

		#region Methods: Associate
			
		#endregion
	}
}
