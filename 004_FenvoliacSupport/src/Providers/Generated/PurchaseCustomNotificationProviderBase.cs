namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Xml.Serialization;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
	/// intended to be used directly from your code.</para>
	/// <para>The <see cref="PurchaseCustomNotification"/> Entity.</para>
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MyGeneration", "1.0.0.0")]
	internal abstract class PurchaseCustomNotificationProviderBase : ProviderBase
	{
		#region DataDefinitionsBase
		/// <summary>
		/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
		/// intended to be used directly from your code.</para>
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCodeAttribute("MyGeneration", "1.0.0.0")]
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Table = "PURCHASE_CUSTOM_NOTIFICATIONS";

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn 
				= new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo SubjectColumn 
				= new ColumnInfo("SUBJECT", ParameterType.AnsiString, 255);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo MessageColumn 
				= new ColumnInfo("MESSAGE_TEXT", ParameterType.String);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo IncludeAttachmentsColumn 
				= new ColumnInfo("INCLUDE_ATTACHMENTS_FROM_PURCHASE", ParameterType.AnsiStringFixedLength, 1);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo GuidColumn 
				= new ColumnInfo("GUID", ParameterType.Guid, 16);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Identifier = "ID";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Subject = "SUBJECT";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Message = "MESSAGE_TEXT";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string IncludeAttachments = "INCLUDE_ATTACHMENTS_FROM_PURCHASE";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Guid = "GUID";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string NotificationEvent = "PURCHASE_EVENT_TYPE";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo NotificationEventColumn 
				= new ColumnInfo("PURCHASE_EVENT_TYPE", ParameterType.Int32);
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string Recipients = "RECIPIENTS";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo RecipientsColumn 
				= new ColumnInfo("RECIPIENTS", ParameterType.Int32);
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public const string DeliveryPriority = "DELIV_PRIORITY";
			
			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static readonly ColumnInfo DeliveryPriorityColumn 
				= new ColumnInfo("DELIV_PRIORITY", ParameterType.Int32);

			/// <summary>
			/// <para>This type supports the FENVOLIA.Framework infrastructure and is not 
			/// intended to be used directly from your code.</para>
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string tableAndDot = tableAlias + ".";
				if (valueContainingPropertyName.Equals("Identifier") 
					|| valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAndDot + Identifier);
				}
				if (valueContainingPropertyName.Equals("Subject") 
					|| valueContainingPropertyName.StartsWith("Subject "))
				{
					return valueContainingPropertyName.Replace("Subject", tableAndDot + Subject);
				}
				if (valueContainingPropertyName.Equals("Message") 
					|| valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", tableAndDot + Message);
				}
				if (valueContainingPropertyName.Equals("IncludeAttachments") 
					|| valueContainingPropertyName.StartsWith("IncludeAttachments "))
				{
					return valueContainingPropertyName.Replace("IncludeAttachments", tableAndDot + IncludeAttachments);
				}
				if (valueContainingPropertyName.Equals("Guid") 
					|| valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableAndDot + Guid);
				}
				if (valueContainingPropertyName.Equals("NotificationEvent") 
					|| valueContainingPropertyName.StartsWith("NotificationEvent "))
				{
					return valueContainingPropertyName.Replace("NotificationEvent", tableAndDot + NotificationEvent);
				}
				if (valueContainingPropertyName.Equals("Recipients") 
					|| valueContainingPropertyName.StartsWith("Recipients "))
				{
					return valueContainingPropertyName.Replace("Recipients", tableAndDot + Recipients);
				}
				if (valueContainingPropertyName.Equals("DeliveryPriority") 
					|| valueContainingPropertyName.StartsWith("DeliveryPriority "))
				{
					return valueContainingPropertyName.Replace("DeliveryPriority", tableAndDot + DeliveryPriority);
				}
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}			
		}
		#endregion
		
		#region DML API 
		
		internal virtual PurchaseCustomNotification Get(int identifier, PurchaseCustomNotificationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			PurchaseCustomNotification entity = new PurchaseCustomNotification(identifier, loadSpan);
			return Load(entity);
		}

		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationBase purchaseCustomNotification)
		{
			Load(purchaseCustomNotification);
		}

		internal virtual void Insert(PurchaseCustomNotification purchaseCustomNotification)
		{
			this.Insert(purchaseCustomNotification, true);
		}

		private void Insert(PurchaseCustomNotification purchaseCustomNotification, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotification, "purchaseCustomNotification", false);
			ValidateLoadSpan(purchaseCustomNotification.LoadSpan, "purchaseCustomNotification.LoadSpan");

			int identifier = 0;
			try 
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO PURCHASE_CUSTOM_NOTIFICATIONS");

				if (purchaseCustomNotification.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valueStatement = new StringBuilder(" VALUES (");

				    if (purchaseCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
					{
						if ( purchaseCustomNotification.Subject == null )
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, purchaseCustomNotification.Subject);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Subject);
						valueStatement.Append("@Subject,");
					}
				    if (purchaseCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						if ( purchaseCustomNotification.Message == null )
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, purchaseCustomNotification.Message);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						valueStatement.Append("@Message,");
					}
				    if (purchaseCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, purchaseCustomNotification.IncludeAttachments);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncludeAttachments);
						valueStatement.Append("@IncludeAttachments,");
					}
				    if (purchaseCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						if ( purchaseCustomNotification.Guid == Guid.Empty )
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseCustomNotification.Guid);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						valueStatement.Append("@Guid,");
					}
				    if (purchaseCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int)purchaseCustomNotification.NotificationEvent);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.NotificationEvent);
						valueStatement.Append("@NotificationEvent,");
					}
				    if (purchaseCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int)purchaseCustomNotification.Recipients);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Recipients);
						valueStatement.Append("@Recipients,");
					}
				    if (purchaseCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)purchaseCustomNotification.DeliveryPriority);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.DeliveryPriority);
						valueStatement.Append("@DeliveryPriority,");
					}

					insertStatement.Remove(insertStatement.Length - 1, 1);
					valueStatement.Remove(valueStatement.Length - 1, 1);
					valueStatement.Append(")");

					insertStatement.Append(")");
					insertStatement.Append(valueStatement.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}

				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					this.Insert(purchaseCustomNotification, false);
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

			purchaseCustomNotification.SetIdentifier(identifier);
		}

		internal virtual void Update(PurchaseCustomNotification purchaseCustomNotification)
		{
			this.Update(purchaseCustomNotification, true);
		}

		private void Update(PurchaseCustomNotification purchaseCustomNotification, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotification, "purchaseCustomNotification");
			ValidateLoadSpan(purchaseCustomNotification.LoadSpan, "purchaseCustomNotification.LoadSpan");

			if ( !purchaseCustomNotification.LoadSpan.IsBaseDirty )
			{
				return;
			}

	         
			StringBuilder updateStatement = new StringBuilder("UPDATE PURCHASE_CUSTOM_NOTIFICATIONS SET ");
			try 
			{
			    if (purchaseCustomNotification.LoadSpan.Subject.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Subject", DataDefinitionsBase.SubjectColumn, purchaseCustomNotification.Subject);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Subject, " = @Subject,");
				}
			    if (purchaseCustomNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, purchaseCustomNotification.Message);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}
			    if (purchaseCustomNotification.LoadSpan.IncludeAttachments.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncludeAttachments", DataDefinitionsBase.IncludeAttachmentsColumn, purchaseCustomNotification.IncludeAttachments);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncludeAttachments, " = @IncludeAttachments,");
				}
			    if (purchaseCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if ( purchaseCustomNotification.Guid == Guid.Empty )
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, System.DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, purchaseCustomNotification.Guid);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}
			    if (purchaseCustomNotification.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@NotificationEvent", DataDefinitionsBase.NotificationEventColumn, (int)purchaseCustomNotification.NotificationEvent);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.NotificationEvent, " = @NotificationEvent,");
				}
			    if (purchaseCustomNotification.LoadSpan.Recipients.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Recipients", DataDefinitionsBase.RecipientsColumn, (int)purchaseCustomNotification.Recipients);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Recipients, " = @Recipients,");
				}
			    if (purchaseCustomNotification.LoadSpan.DeliveryPriority.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DeliveryPriority", DataDefinitionsBase.DeliveryPriorityColumn, (int)purchaseCustomNotification.DeliveryPriority);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DeliveryPriority, " = @DeliveryPriority,");
				}

				updateStatement.Remove(updateStatement.Length - 1, 1);

				updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNotification.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					this.Update(purchaseCustomNotification, false);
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

		protected PurchaseCustomNotification Load(Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationBase purchaseCustomNotification)
		{
			ValidateEntity(purchaseCustomNotification, "purchaseCustomNotification");
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try 
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseCustomNotification.Identifier);

				return Load(purchaseCustomNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected PurchaseCustomNotification Load(Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationBase purchaseCustomNotification, EntityQuery entityQuery)
		{			
			return this.Load(purchaseCustomNotification, entityQuery, true);
		}

		private PurchaseCustomNotification Load(Fenvolia.cSupport.Entities.Generated.PurchaseCustomNotificationBase purchaseCustomNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseCustomNotification, "purchaseCustomNotification");

			IDataReader reader = null;
			try 
			{
				reader = GetReader(purchaseCustomNotification.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader((PurchaseCustomNotification)purchaseCustomNotification, reader);
				}

				EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				notFoundException.AdditionalInformation.Add("Identifier", purchaseCustomNotification.Identifier.ToString());
				throw notFoundException;
			}
			catch (SqlException sqlException)
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if ( reader != null )
                {
						reader.Close();
					}					

					return this.Load(purchaseCustomNotification, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
				}
			}
		}
		protected PurchaseCustomNotification Load(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		private PurchaseCustomNotification Load(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try 
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader(new PurchaseCustomNotification(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if ( reader != null )
                {
						reader.Close();
					}					

					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
				}
			}
		}

        protected virtual PurchaseCustomNotificationCollection LoadCollection(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{	
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return this.LoadCollection(loadSpan, entityQuery, 30);					
		}
        
		protected virtual PurchaseCustomNotificationCollection LoadCollection(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private PurchaseCustomNotificationCollection LoadCollection(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{	
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			IDataReader reader = null;
			PurchaseCustomNotificationCollection purchaseCustomNotificationCollection = new PurchaseCustomNotificationCollection();
			
			try 
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
                    purchaseCustomNotificationCollection.IsLoading = true;
					PurchaseCustomNotification purchaseCustomNotification = null;
					do
					{
						purchaseCustomNotification = new PurchaseCustomNotification(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						purchaseCustomNotificationCollection.Add( LoadFromReader(purchaseCustomNotification, reader) );
					}
					while (reader.Read());
                    purchaseCustomNotificationCollection.IsLoading = false;
				}

				return purchaseCustomNotificationCollection;
			}
			catch (SqlException sqlException)
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if ( reader != null )
                {
						reader.Close();
					}					

					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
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

			return this.GetCollectionCount(entityQuery, 30);	
		}
        
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
        
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();

            selectStatement.AppendFormat(
				"SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);


			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			try 
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if ( reTryOnSqlException == true
					 && sqlException.Number == 1205 )
				{
                    LoggingManager.Publish(
                        string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                        Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}			
		}

		protected IDataReader GetReader(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{	
			return GetReader(loadSpan, entityQuery, 30);					
		}
        
		protected IDataReader GetReader(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}		

		#endregion
		
		#region Reader Helpers
		protected PurchaseCustomNotification LoadFromReader(PurchaseCustomNotification purchaseCustomNotification, IDataReader reader)
		{
            ValidateEntity(purchaseCustomNotification, "purchaseCustomNotification");
			if (purchaseCustomNotification.LoadSpan.LoadProperties)
			{		
                purchaseCustomNotification.SetLoadingStatus(true);
			    if (purchaseCustomNotification.LoadSpan.Subject.Load && purchaseCustomNotification.LoadSpan.Subject.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.Subject = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Subject, string.Empty);
				}
			    if (purchaseCustomNotification.LoadSpan.Message.Load && purchaseCustomNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.Message = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Message, string.Empty);
				}
			    if (purchaseCustomNotification.LoadSpan.IncludeAttachments.Load && purchaseCustomNotification.LoadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.IncludeAttachments = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.IncludeAttachments, false);
				}
			    if (purchaseCustomNotification.LoadSpan.Guid.Load && purchaseCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.Guid = DataAccessHelper.GetValueFromReader<Guid>(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}
			    if (purchaseCustomNotification.LoadSpan.NotificationEvent.Load && purchaseCustomNotification.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.NotificationEvent = 
                        (Fenvolia.cSupport.Entities.PurchaseNotificationEvent)
                        DataAccessHelper.GetValueFromReader<int>(
                            reader, 
                            DataDefinitionsBase.NotificationEvent, 
                            0);
				}
			    if (purchaseCustomNotification.LoadSpan.Recipients.Load && purchaseCustomNotification.LoadSpan.Recipients.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.Recipients = 
                        (Fenvolia.cSupport.Entities.IncidentNotificationRecipient)
                        DataAccessHelper.GetValueFromReader<int>(
                            reader, 
                            DataDefinitionsBase.Recipients, 
                            0);
				}
			    if (purchaseCustomNotification.LoadSpan.DeliveryPriority.Load && purchaseCustomNotification.LoadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
				{
					purchaseCustomNotification.DeliveryPriority = 
                        (Fenvolia.cSupport.Entities.EmailPriority)
                        DataAccessHelper.GetValueFromReader<int>(
                            reader, 
                            DataDefinitionsBase.DeliveryPriority, 
                            -1);
				}
                purchaseCustomNotification.SetLoadingStatus(false);
			}
			return purchaseCustomNotification;
		}
		
		#endregion
		
        #region Private Methods

        protected string GetSelectStatement(PurchaseCustomNotificationLoadSpan loadSpan, EntityQuery entityQuery)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder sqlStatement = new StringBuilder("SELECT ");

            string columnsToSelect = GetColumnsToSelect(loadSpan);

            sqlStatement.Append(columnsToSelect);

            if ( entityQuery != null && entityQuery.EnablePaging )
            {
                sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
                if ( string.IsNullOrEmpty(entityQuery.SortExpression) )
                {
                    sqlStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    sqlStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }
                sqlStatement.Append(") as RowNum");
            }

			sqlStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

            if (entityQuery != null 
                && !string.IsNullOrEmpty(entityQuery.SortExpression)
                && !entityQuery.EnablePaging)
			{
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

            if (entityQuery != null 
                && entityQuery.EnablePaging)
            {
                sqlStatement.Insert(0, string.Format("SELECT {0} FROM (",columnsToSelect));
                sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
                    DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return sqlStatement.ToString();
        }

        protected string GetColumnsToSelect(PurchaseCustomNotificationLoadSpan loadSpan)
        {
            StringBuilder columnsToRead = new StringBuilder();

            columnsToRead.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
		    if (loadSpan.Subject.Load && loadSpan.Subject.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Subject);
			}
		    if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}
		    if (loadSpan.IncludeAttachments.Load && loadSpan.IncludeAttachments.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncludeAttachments);
			}
		    if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
		    if (loadSpan.NotificationEvent.Load && loadSpan.NotificationEvent.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NotificationEvent);
			}
		    if (loadSpan.Recipients.Load && loadSpan.Recipients.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Recipients);
			}
		    if (loadSpan.DeliveryPriority.Load && loadSpan.DeliveryPriority.State != LoadSpanState.Dirty)
			{
				columnsToRead.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DeliveryPriority);
			}
			return columnsToRead.ToString();
		}
        #endregion
	}
}
