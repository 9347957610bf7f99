/*
 * Maps attachment entities to the SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS table and
 * builds its SQL text: single-row inserts and updates that touch only dirty columns, by-identifier
 * loads, collection loads with optional paging, and row counts. Every method shares the inherited
 * DataAccessService, so parameters are added to it first, the command is run, and ClearParameters
 * runs in a finally block so later commands start empty. A load span chooses which columns the
 * SELECT fetches and LoadFromReader fills, and the two checks must stay identical. On SQL Server
 * deadlock error 1205, each operation runs once more with retrying turned off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract class ServiceContractCustomNotificationAttachmentProviderBase.
	/// </summary>
	internal abstract class ServiceContractCustomNotificationAttachmentProviderBase : ProviderBase
	{
		#region DATA DEFINITIONS
	
		/// <summary>
		/// Holds the column names, parameter metadata and the property-to-column translation that
		/// the query builders below pass to EntityQuery.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region CONSTANTS
		
			/// <summary>
			/// Used as the table name and also as the qualifier in column lists, WHERE and ORDER BY
			/// text, and as the alias of the paging subquery. The INSERT and UPDATE statements
			/// spell the name out literally instead, so a rename must change both.
			/// </summary>
			public const string Table	= "SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS";
    	 
			/// <summary>
			/// Bare column names. Callers wrap them in square brackets or qualify them with Table
			/// when they build SQL.
			/// </summary>
			public const string Identifier	= "ID";
			public const string FileName	= "FILE_NAME";
			public const string FileType	= "FILE_TYPE";
			public const string FileSize	= "FILE_SIZE";
			public const string FileData	= "FILE_DATA";
			public const string Guid	= "GUID";
			#endregion
			#region COLUMN INFO
 
#region IDENTIFIER

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(
					"ID",
					ParameterType.Int32);           
#endregion			

#region FILE NAME

			public static readonly ColumnInfo FileNameColumn = new ColumnInfo(
					"FILE_NAME",
					ParameterType.String,
					255);           
#endregion			

#region FILE TYPE

			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo(
					"FILE_TYPE",
					ParameterType.String,
					255);           
#endregion			

#region FILE SIZE

			/// <summary>
			/// Int32 with a size of 4, the byte width of a 32-bit integer.
			/// </summary>
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo(
					"FILE_SIZE",
					ParameterType.Int32,
					4);           
#endregion			

#region FILE DATA

			public static readonly ColumnInfo FileDataColumn = new ColumnInfo(
					"FILE_DATA",
					ParameterType.Binary);           
#endregion			

#region GUID

			/// <summary>
			/// Guid with a size of 16, the byte width of a GUID.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(
					"GUID",
					ParameterType.Guid,
					16);           
#endregion			 
			#endregion 		
			#region RESOLVE PROPERTY NAME DELEGATE

			/// <summary>
			/// Rewrites an entity property name as a qualified column, for use by where clauses and
			/// sort expressions. The value must equal a property name exactly or be that name
			/// followed by a space and more text, such as a sort direction; anything else throws
			/// NotSupportedException. The value must be non-null, because Equals is called on it.
			/// Replace swaps every occurrence of the name, so "FileSize DESC" with no alias would
			/// become "SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.FILE_SIZE DESC", assuming
			/// the property name is FileSize.
			/// </summary>
			public static string ResolvePropertyName(
				string valueContainingPropertyName,
				string tableAlias)
			{
				// A null or empty alias falls back to the table name, so the resolved column
				// matches the unaliased FROM clause built by GetSelectStatement.
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string aliasWithDot = tableAlias + ".";

				// The checks run in the order below and the first match returns. Requiring a
				// trailing space in the StartsWith test keeps a property name from matching a
				// longer name that merely begins with it.
				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Identifier)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Identifier + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Identifier, aliasWithDot + Identifier);
				}

				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileName)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileName + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileName, aliasWithDot + FileName);
				}

				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileType)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileType + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileType, aliasWithDot + FileType);
				}

				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileSize)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileSize + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileSize, aliasWithDot + FileSize);
				}

				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileData)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileData + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.FileData, aliasWithDot + FileData);
				}

				if (
					valueContainingPropertyName.Equals(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Guid)
					||
					valueContainingPropertyName.StartsWith(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Guid + " ")
					)
				{
					return valueContainingPropertyName.Replace(Entities.ServiceContractCustomNotificationAttachment.PropertyNames.Guid, aliasWithDot + Guid);
				}

				// Reached when no property name matched, for example an unknown column or a name
				// in a different case, since Equals and StartsWith here are case-sensitive.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			#endregion
		}

		#endregion

		#region GENERATED		
			
		#region Get(int identifier, ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		/// <summary>
		/// Builds a fresh entity around the identifier and load span, then fills it through the
		/// by-identifier Load. If no row has that identifier, EntryNotFoundException propagates to
		/// the caller.
		/// </summary>
		internal virtual ServiceContractCustomNotificationAttachment Get(int identifier, ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
          
			ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment = new ServiceContractCustomNotificationAttachment(identifier, loadSpan);
			return Load(serviceContractCustomNotificationAttachment);
		}
		#endregion

		#region Fill(Entities.Generated.ServiceContractCustomNotificationAttachmentBase serviceContractCustomNotificationAttachment)
		/// <summary>
		/// Reloads an existing entity in place, using its own identifier and load span. The entity
		/// returned by Load is discarded, because the values are written onto the object that was
		/// passed in.
		/// </summary>
		internal virtual void Fill(Entities.Generated.ServiceContractCustomNotificationAttachmentBase serviceContractCustomNotificationAttachment)
		{
			Load(serviceContractCustomNotificationAttachment);
		}
		#endregion
			
		#region INSERT

		/// <summary>
		/// Public entry point. It allows one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{																										
			Insert(serviceContractCustomNotificationAttachment, true);
		}

		private void Insert(ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment", false);
			ValidateLoadSpan(serviceContractCustomNotificationAttachment.LoadSpan, "serviceContractCustomNotificationAttachment.LoadSpan");
          
			// Stays 0 unless GetParameterValue reads the output parameter after a successful
			// Execute.
			int newIdentifier = 0;

			try
			{
				StringBuilder commandText = new StringBuilder("INSERT INTO SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS");
          
				// The column list and the VALUES list are built side by side in the same order, so
				// each bracketed column lines up with its parameter.
				if(serviceContractCustomNotificationAttachment.LoadSpan.IsDirty)
				{
					commandText.Append(" (");

					StringBuilder commandTextValues = new StringBuilder(" VALUES (");
            
					#region IF FILENAME IS DIRTY
                        
					if(serviceContractCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						// Null strings, null byte arrays and Guid.Empty are sent as DBNull, so
						// they are stored as NULL rather than as an empty value.
						if(serviceContractCustomNotificationAttachment.FileName == null)
						{
                           	
							DataAccessService.AddParameter("@FileName",
								DataDefinitionsBase.FileNameColumn,
								DBNull.Value);
						}
						else
						{                     
							DataAccessService.AddParameter("@FileName",
								DataDefinitionsBase.FileNameColumn,
								serviceContractCustomNotificationAttachment.FileName);
						}

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileName);

						commandTextValues.Append("@FileName,");
                                 
					}
					#endregion

					#region IF FILETYPE IS DIRTY
                        
					if(serviceContractCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if(serviceContractCustomNotificationAttachment.FileType == null)
						{
                           	
							DataAccessService.AddParameter("@FileType",
								DataDefinitionsBase.FileTypeColumn,
								DBNull.Value);
						}
						else
						{                     
							DataAccessService.AddParameter("@FileType",
								DataDefinitionsBase.FileTypeColumn,
								serviceContractCustomNotificationAttachment.FileType);
						}

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileType);

						commandTextValues.Append("@FileType,");
                                 
					}
					#endregion

					#region IF FILESIZE IS DIRTY
                        
					if(serviceContractCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FileSize",
							DataDefinitionsBase.FileSizeColumn,
							serviceContractCustomNotificationAttachment.FileSize);

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileSize);

						commandTextValues.Append("@FileSize,");
                                 
					}
					#endregion

					#region IF FILEDATA IS DIRTY
                        
					if(serviceContractCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if(serviceContractCustomNotificationAttachment.FileData == null)
						{
                           	
							DataAccessService.AddParameter("@FileData",
								DataDefinitionsBase.FileDataColumn,
								DBNull.Value);
						}
						else
						{                     
							DataAccessService.AddParameter("@FileData",
								DataDefinitionsBase.FileDataColumn,
								serviceContractCustomNotificationAttachment.FileData);
						}

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.FileData);

						commandTextValues.Append("@FileData,");
                                 
					}
					#endregion

					#region IF GUID IS DIRTY
                        
					if(serviceContractCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty stands in for "no value" here, mirroring LoadFromReader,
						// which reads a NULL GUID back as Guid.Empty.
						if(serviceContractCustomNotificationAttachment.Guid == System.Guid.Empty)
						{
                           	
							DataAccessService.AddParameter("@Guid",
								DataDefinitionsBase.GuidColumn,
								DBNull.Value);
						}
						else
						{                     
							DataAccessService.AddParameter("@Guid",
								DataDefinitionsBase.GuidColumn,
								serviceContractCustomNotificationAttachment.Guid);
						}

						commandText.AppendFormat("[{0}],", DataDefinitionsBase.Guid);

						commandTextValues.Append("@Guid,");
                                 
					}
					#endregion	
				
					// Drops the trailing comma left by the last dirty column. The same is done for
					// the VALUES list on the next lines before both parentheses are closed.
					commandText.Remove(commandText.Length - 1, 1);

					commandTextValues.Remove(commandTextValues.Length - 1, 1);
					commandTextValues.Append(")");

					commandText.Append(")");															
					commandText.Append(commandTextValues.ToString());          
				}
				else
				{
					// With no dirty properties, the row is created from the table's column
					// defaults and still receives an identity value.
					commandText.Append(" DEFAULT VALUES");
				}									

				// An Int32 output parameter of size 4. It is declared separately from the
				// IdentifierColumn metadata because its direction is Output.
				DataAccessService.AddParameter("@identifier",
                	ParameterDirection.Output,
                	ParameterType.Int32,
                	4);             

				// SCOPE_IDENTITY returns the identity created in this batch's scope, so identities
				// created by triggers or by other sessions are not picked up.
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, commandText.ToString());

				DataAccessService.GetParameterValue("@identifier", out newIdentifier);						
			}
			catch (SqlException sqlException)
			{
				// Only SQL Server error 1205, a deadlock victim, triggers a retry, and only on the
				// first attempt; every other SqlException, or a second deadlock, is rethrown
				// unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Parameters from the failed attempt are cleared first; otherwise the retry
					// would add @FileName and the others a second time to the shared service.
					DataAccessService.ClearParameters();

					Insert(serviceContractCustomNotificationAttachment, false);

					// The nested call has already set the identifier on the entity. Returning here
					// skips the SetIdentifier below, which would otherwise overwrite it with the 0
					// still held in this frame.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so the shared service never keeps
				// this command's parameters.
				DataAccessService.ClearParameters();
			}
          
			// Only reached when the first attempt succeeded. Rethrown exceptions leave the
			// entity's identifier unchanged.
			serviceContractCustomNotificationAttachment.SetIdentifier(newIdentifier);
		}
         
		#endregion

		#region UPDATE

		/// <summary>
		/// Public entry point. It allows one retry after a deadlock.
		/// </summary>
		internal virtual void Update(ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment)
		{
			Update(serviceContractCustomNotificationAttachment, true);
		}

		/// <summary>
		/// Builds UPDATE ... SET with one assignment per dirty property and a WHERE on the entity's
		/// identifier. Exactly one row is targeted; if the identifier matches no row, nothing is
		/// reported here.
		/// </summary>
		private void Update(ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");
			ValidateLoadSpan(serviceContractCustomNotificationAttachment.LoadSpan, "serviceContractCustomNotificationAttachment.LoadSpan");
          
			#region See if there is anything to update

			// Returns before any SQL or parameter is built when IsBaseDirty is false. Without this
			// check, an empty SET list would be produced.
			if (!serviceContractCustomNotificationAttachment.LoadSpan.IsBaseDirty)
			{
				return;
			}

			#endregion

			StringBuilder commandText = new StringBuilder("UPDATE SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS SET ");

			try
			{
				#region IF FILENAME IS DIRTY
                        
				if(serviceContractCustomNotificationAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
     
					// Unlike Insert, the string and size values are passed to AddParameter as they
					// are, with no DBNull substitution. Only FileData and Guid are mapped to
					// DBNull below.
					DataAccessService.AddParameter("@FileName",
						DataDefinitionsBase.FileNameColumn,
						serviceContractCustomNotificationAttachment.FileName);

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileName, " = @FileName,");

				}
				#endregion

				#region IF FILETYPE IS DIRTY
                        
				if(serviceContractCustomNotificationAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
     
					DataAccessService.AddParameter("@FileType",
						DataDefinitionsBase.FileTypeColumn,
						serviceContractCustomNotificationAttachment.FileType);

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileType, " = @FileType,");

				}
				#endregion

				#region IF FILESIZE IS DIRTY
                        
				if(serviceContractCustomNotificationAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FileSize",
						DataDefinitionsBase.FileSizeColumn,
						serviceContractCustomNotificationAttachment.FileSize);

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileSize, " = @FileSize,");

				}
				#endregion

				#region IF FILEDATA IS DIRTY
                        
				if(serviceContractCustomNotificationAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if(serviceContractCustomNotificationAttachment.FileData == null)
					{
						// Sets the value of a parameter when it is undetermined whether a valid value will be passed in at runtime
  
						DataAccessService.AddParameter("@FileData",
							DataDefinitionsBase.FileDataColumn,
							DBNull.Value);
					}
					else
					{
  
						DataAccessService.AddParameter("@FileData",
							DataDefinitionsBase.FileDataColumn,
							serviceContractCustomNotificationAttachment.FileData);
					}

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.FileData, " = @FileData,");

				}
				#endregion

				#region IF GUID IS DIRTY
                        
				if(serviceContractCustomNotificationAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if(serviceContractCustomNotificationAttachment.Guid == System.Guid.Empty)
					{
						// Sets the value of a parameter when it is undetermined whether a valid value will be passed in at runtime
  
						DataAccessService.AddParameter("@Guid",
							DataDefinitionsBase.GuidColumn,
							DBNull.Value);
					}
					else
					{
  
						DataAccessService.AddParameter("@Guid",
							DataDefinitionsBase.GuidColumn,
							serviceContractCustomNotificationAttachment.Guid);
					}

					commandText.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");

				}
				#endregion
                
				// Removes the trailing comma after the last assignment, for example "[FILE_SIZE] =
				// @FileSize," becomes "[FILE_SIZE] = @FileSize".
				commandText.Remove(commandText.Length - 1, 1);

				commandText.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters. The name @identifier is the
				// one referenced by the WHERE clause appended above.
				DataAccessService.AddParameter("@identifier"
					, DataDefinitionsBase.IdentifierColumn
					, serviceContractCustomNotificationAttachment.Identifier);                
				
				DataAccessService.Execute(CommandType.Text, commandText.ToString());						
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					// The retry runs inside this catch block, and the outer finally then clears
					// the parameters once more, so the nested call's parameters do not outlive it.
					Update(serviceContractCustomNotificationAttachment, false);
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
		
		#endregion

		#region LOADERS

		protected ServiceContractCustomNotificationAttachment Load(Entities.Generated.ServiceContractCustomNotificationAttachmentBase serviceContractCustomNotificationAttachment)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");
          
			#region BUILD ENTITY QUERY

			EntityQuery entityQuery = new EntityQuery();
			// Produces SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID = @identifier,
			// qualified so that a join added by the query cannot make ID ambiguous.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			#endregion

			try
			{
				// Added before the reader is opened, because GetReader executes the SELECT
				// immediately and the statement references @identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractCustomNotificationAttachment.Identifier);

				return Load(serviceContractCustomNotificationAttachment, entityQuery);
			}
			finally
			{
				// Clears @identifier even when EntryNotFoundException or a SqlException leaves the
				// method.
				DataAccessService.ClearParameters();
			}
		}

		protected ServiceContractCustomNotificationAttachment Load(Entities.Generated.ServiceContractCustomNotificationAttachmentBase serviceContractCustomNotificationAttachment, EntityQuery entityQuery)
		{
			return Load(serviceContractCustomNotificationAttachment, entityQuery, true);
		}

		/// <summary>
		/// Reads only the first row returned. If there is no row, it throws EntryNotFoundException
		/// naming the identifier rather than returning null.
		/// </summary>
		private ServiceContractCustomNotificationAttachment Load(Entities.Generated.ServiceContractCustomNotificationAttachmentBase serviceContractCustomNotificationAttachment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");

			IDataReader reader = null;

			try
			{				
				reader = this.GetReader(serviceContractCustomNotificationAttachment.LoadSpan, entityQuery);

				// GetReader runs the query with the 30-second default timeout, whatever SqlTimeout
				// the entity query holds.
				if (null != reader && reader.Read())
				{
					// The base-typed argument is cast with as, so the same object is filled and
					// returned rather than a copy.
					return LoadFromReader(serviceContractCustomNotificationAttachment as ServiceContractCustomNotificationAttachment, reader);
				}

				// This exception is not a SqlException, so it leaves the method without any retry;
				// the reader is still closed by finally.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", serviceContractCustomNotificationAttachment.Identifier.ToString());
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (null != reader)
					{
						// Closed before the retry so the new reader can be opened while the nested
						// call runs; finally closes it again afterwards.
						reader.Close();
					}

					return Load(serviceContractCustomNotificationAttachment, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}

		protected ServiceContractCustomNotificationAttachment Load(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first row matched by the query. Unlike the entity-based
		/// overload, it returns null when nothing matches.
		/// </summary>
		private ServiceContractCustomNotificationAttachment Load(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (null != reader && reader.Read())
				{
					// The ID column is always selected by GetColumnsToSelect, so it is present
					// here. A NULL ID would fall back to 0.
					ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment = new ServiceContractCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

					return LoadFromReader(serviceContractCustomNotificationAttachment, reader);
				}

				// No row is not an error here, so callers must check the result for null.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (null != reader)
					{
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Uses the query's SqlTimeout, or 30 seconds when the query is null. A null query selects
		/// every row with no filter, sort or paging.
		/// </summary>
		protected virtual ServiceContractCustomNotificationAttachmentCollection LoadCollection(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (null != entityQuery)						
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);			
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual ServiceContractCustomNotificationAttachmentCollection LoadCollection(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Creates one entity per row, each with the same load span, and returns an empty
		/// collection rather than null when nothing matches.
		/// </summary>
		private ServiceContractCustomNotificationAttachmentCollection LoadCollection(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
          
			IDataReader reader = null;

			// Created before the try, but a retry builds its own collection in the nested call, so
			// rows read before a deadlock are not carried into the result.
			ServiceContractCustomNotificationAttachmentCollection serviceContractCustomNotificationAttachmentCollection = new ServiceContractCustomNotificationAttachmentCollection();
          
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				if (null != reader && reader.Read())
				{
					// IsLoading is set to true only while rows are being added. It stays true if
					// LoadFromReader throws partway, because no finally block resets it.
					serviceContractCustomNotificationAttachmentCollection.IsLoading = true;

					ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment = null;

					do
					{
						serviceContractCustomNotificationAttachment = new ServiceContractCustomNotificationAttachment(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

						serviceContractCustomNotificationAttachmentCollection.Add(LoadFromReader(serviceContractCustomNotificationAttachment, reader));
					} while (reader.Read());

					serviceContractCustomNotificationAttachmentCollection.IsLoading = false;
				}
			
				// Returned in the order the reader produced the rows, which follows the sort
				// expression, or RowNum when paging is on.
				return serviceContractCustomNotificationAttachmentCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (null != reader)
					{
						reader.Close();
					}

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}          
		}

		#endregion
		#region COUNTERS

		/// <summary>
		/// Counts the rows matched by the query's joins and where clause, ignoring its sort and
		/// paging. It uses the query's SqlTimeout, or 30 seconds when the query is null.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (null != entityQuery)						
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);			
			else
				return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder commandText = new StringBuilder();

			// COUNT of the ID column, for example SELECT
			// COUNT(SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS.ID) FROM
			// SERVICE_CONTRACT_CUSTOM_NOTIFICATIONS_ATTACHMENTS, with no space added before the
			// join text.
			commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (null != entityQuery)
			{	
				commandText.Append(entityQuery.GetJoinStatement(null));
				// Property names in the where clause are translated by ResolvePropertyName.
				// Parameters are not cleared here, so any parameters the where clause needs must
				// already be on the shared service.
				commandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns a SQL int, which comes back boxed and can be unboxed directly to
				// int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText.ToString(), commandTimeout);
			}
			catch(SqlException sqlException)
			{				
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// No reader or parameter state to reset, so the retry simply reruns the same
					// text with retrying turned off.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region READ HELPER

		// LOADS an entity from the current position of a DataReader
  
		protected ServiceContractCustomNotificationAttachment LoadFromReader(ServiceContractCustomNotificationAttachment serviceContractCustomNotificationAttachment, IDataReader reader)
		{
			// The properties below are filled only if the entity's load span allows it. The same
			// Load and non-Dirty tests decide which columns GetColumnsToSelect requested, so every
			// column read here is in the result set.
			ValidateEntity(serviceContractCustomNotificationAttachment, "serviceContractCustomNotificationAttachment");

			//
			// If LoadProperties is true, load the properties from the reader. Otherwise,
			// ignore the reader.
			//

			if (serviceContractCustomNotificationAttachment.LoadSpan.LoadProperties)
			{
				//
				// This will prevent the CommandBuilder from identifiying the properties as dirty. Without this,
				// the object loaded from the database will be considered modified after load. And could 
				// resave the same information back to the database unnecessarily.
				//

				serviceContractCustomNotificationAttachment.SetLoadingStatus(true);

				//
				// Load the properties from the reader. Any properties already marked dirty are skipped.
				//

				if (serviceContractCustomNotificationAttachment.LoadSpan.FileName.Load && serviceContractCustomNotificationAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
				{					
					// A NULL name or type comes back as an empty string, so a loaded entity cannot
					// tell NULL apart from an empty string.
					serviceContractCustomNotificationAttachment.FileName = DataAccessHelper.GetValueFromReader(reader, "FILE_NAME", string.Empty);
				}

				if (serviceContractCustomNotificationAttachment.LoadSpan.FileType.Load && serviceContractCustomNotificationAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
				{					
					serviceContractCustomNotificationAttachment.FileType = DataAccessHelper.GetValueFromReader(reader, "FILE_TYPE", string.Empty);
				}

				if (serviceContractCustomNotificationAttachment.LoadSpan.FileSize.Load && serviceContractCustomNotificationAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
				{					
					serviceContractCustomNotificationAttachment.FileSize = DataAccessHelper.GetValueFromReader(reader, "FILE_SIZE", 0);
				}

				if (serviceContractCustomNotificationAttachment.LoadSpan.FileData.Load && serviceContractCustomNotificationAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
				{					
					// A NULL data column gives a null array; otherwise the reader's value is cast
					// to byte[].
					serviceContractCustomNotificationAttachment.FileData = (byte[])DataAccessHelper.GetValueFromReader(reader, "FILE_DATA", null);
				}

				if (serviceContractCustomNotificationAttachment.LoadSpan.Guid.Load && serviceContractCustomNotificationAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{					
					// A NULL GUID becomes Guid.Empty, which Insert and Update send back as NULL,
					// so the value round-trips.
					serviceContractCustomNotificationAttachment.Guid = DataAccessHelper.GetValueFromReader(reader, "GUID", System.Guid.Empty);
				}

				//
				// Flag the object as having completed loading
				//

				serviceContractCustomNotificationAttachment.SetLoadingStatus(false);
			}

			//
			// Return the ServiceContractCustomNotificationAttachment object
			//
          
			return serviceContractCustomNotificationAttachment;
		}

		#endregion

		#region QUERY HELPERS

		protected IDataReader GetReader(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixes the timeout at 30 seconds. The single-entity Load methods reach the database
			// through this overload.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			// Returns an open reader. The caller owns it and must close it, which every Load and
			// LoadCollection does in its finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		protected string GetSelectStatement(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			#region SELECT			

			// The column list is built once and stored in columns, because paging reuses the same
			// text in the outer SELECT.
			StringBuilder commandText = new StringBuilder("SELECT ");

			#region Columns

			string columns = GetColumnsToSelect(loadSpan);

			commandText.Append(columns);

			#endregion

			#region Row_Number

			// When paging, rows are numbered in sort order inside the query, using the resolved
			// sort expression or the ID column when no sort is given.
			if (null != entityQuery && entityQuery.EnablePaging)
			{
				commandText.Append(", ROW_NUMBER() OVER(ORDER BY ");				

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					commandText.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					commandText.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				commandText.Append(") as RowNum");
			}

			#endregion

			#region From

			commandText.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			#endregion

			if (null != entityQuery)
			{
				#region Join Statement			
			
				commandText.Append(entityQuery.GetJoinStatement(null));

				#endregion
				#region WHERE Statement
				
				commandText.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));				

				#endregion		
			}

			#region ORDER BY Statement

			// When paging, the final order comes from ORDER BY RowNum instead. A separate ORDER BY
			// inside the derived table would not be allowed there without TOP.
			if (null != entityQuery && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				commandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			#endregion

			#region PAGING

			if (null != entityQuery && entityQuery.EnablePaging)
			{
				// Wraps the query as a derived table aliased with the table name, so the qualified
				// column names in columns also resolve against the subquery.
				commandText.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and RowNum is one-based. For example, StartRowIndex
				// 20 with MaximumRows 10 selects RowNum BETWEEN 21 AND 30.
				commandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table, 
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			#endregion
			
			#endregion 

			return commandText.ToString();
		}

		protected string GetColumnsToSelect(ServiceContractCustomNotificationAttachmentLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();

			// ID is always selected, because the entity constructors read it from the reader and
			// paging numbers rows by it when no sort is given.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
         
			// A Dirty property is left out, so LoadFromReader keeps the unsaved in-memory value
			// and the column is never fetched.
			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileName);
			}

			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileType);
			}

			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileSize);
			}

			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FileData);
			}

			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}

			return columns.ToString();
		}
		#endregion
  	#endregion CODE GENERATION GENERATED
	}
}
