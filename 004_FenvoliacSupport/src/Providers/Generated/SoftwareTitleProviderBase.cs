/*
 * Reads and writes rows of the SOFTWARE_TITLES table for SoftwareTitle entities, building SQL text
 * from the entity's load span so that only selected or changed columns take part. Insert and
 * Update send only the columns whose load-span state is Dirty. The Load overloads, LoadCollection
 * and GetCollectionCount build their SELECT through GetSelectStatement and GetColumnsToSelect, and
 * LoadFromReader turns each row into an entity. All of them share the parameter list on
 * DataAccessService: parameters are added before Execute and cleared in a finally block, so one
 * call must finish before the next adds its own. Each database call is retried once when SQL
 * Server reports error 1205, the deadlock-victim error, and the nested DataDefinitionsBase maps
 * property names and joins onto table columns.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract class SoftwareTitleProviderBase : ProviderBase
	{
		#region Constructors

		protected SoftwareTitleProviderBase()
		{
		}

		#endregion

		#region Access Methods

		/// <summary>
		/// Validates both arguments, then builds an entity that holds only the identifier and span
		/// and fills it through Load, so a missing row ends in EntryNotFoundException rather than a
		/// null result.
		/// </summary>
		internal virtual SoftwareTitle Get(int identifier, SoftwareTitleLoadSpan loadSpan)
		{
			// Pre-Custom Logic
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			var entity = new SoftwareTitle(identifier, loadSpan);
			return Load(entity);
		}

		/// <summary>
		/// Refreshes an existing entity in place; the value Load returns is dropped because Load
		/// hands back the same object it was given.
		/// </summary>
		internal virtual void Fill(SoftwareTitleBase softwareTitle)
		{
			// Pre-Custom Logic
			Load(softwareTitle);

		}

		internal virtual void Insert(SoftwareTitle softwareTitle)
		{
			Insert(softwareTitle, true);
		}

		/// <summary>
		/// The flag allows exactly one retry: the public overload passes true and the retry passes
		/// false, so a second deadlock is rethrown to the caller.
		/// </summary>
		private void Insert(SoftwareTitle softwareTitle, bool reTryOnSqlException)
		{
			ValidateEntity(softwareTitle, "softwareTitle", false);
			ValidateLoadSpan(softwareTitle.LoadSpan, "softwareTitle.LoadSpan");
			// Stays 0 unless the output parameter is read, and is copied onto the entity only
			// after the try block completes.
			var newIdentifier = 0;

			try
			{
				var query = new StringBuilder("INSERT INTO SOFTWARE_TITLES");

				// With no dirty field the statement becomes INSERT INTO SOFTWARE_TITLES DEFAULT
				// VALUES, so every column takes its database default.
				if (softwareTitle.LoadSpan.IsDirty)
				{
					query.Append(" (");
					var valuesClause = new StringBuilder(" VALUES (");

					// Title
					if (softwareTitle.LoadSpan.Title.State == LoadSpanState.Dirty)
					{
						// A null property is sent as DBNull.Value so the column is written as SQL
						// NULL.
						if (softwareTitle.Title == null)
						{
							DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, softwareTitle.Title);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.Title);
						valuesClause.Append("@Title,");
					}

					// Publisher
					if (softwareTitle.LoadSpan.Publisher.State == LoadSpanState.Dirty)
					{
						if (softwareTitle.Publisher == null)
						{
							DataAccessService.AddParameter("@Publisher", DataDefinitionsBase.PublisherColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Publisher", DataDefinitionsBase.PublisherColumn, softwareTitle.Publisher);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.Publisher);
						valuesClause.Append("@Publisher,");
					}

					// Version
					if (softwareTitle.LoadSpan.Version.State == LoadSpanState.Dirty)
					{
						if (softwareTitle.Version == null)
						{
							DataAccessService.AddParameter("@Version", DataDefinitionsBase.VersionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Version", DataDefinitionsBase.VersionColumn, softwareTitle.Version);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.Version);
						valuesClause.Append("@Version,");
					}

					// License
					if (softwareTitle.LoadSpan.License.State == LoadSpanState.Dirty)
					{
						// A license that is null or not yet saved has no usable key, so the
						// foreign key is stored as NULL; otherwise the license's Identifier is
						// stored.
						if (softwareTitle.License == null || softwareTitle.License.IsNew)
						{
							DataAccessService.AddParameter("@LicenseIdentifier", DataDefinitionsBase.LicenseIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LicenseIdentifier", DataDefinitionsBase.LicenseIdentifierColumn, softwareTitle.License.Identifier);
						}
						query.AppendFormat("[{0}],", DataDefinitionsBase.LicenseIdentifier);
						valuesClause.Append("@LicenseIdentifier,");
					}

					// Drops the trailing comma from both lists; with Title and Version dirty the
					// text reads INSERT INTO SOFTWARE_TITLES ([TITLE],[VERSION]) VALUES
					// (@Title,@Version).
					query.Remove(query.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);
					valuesClause.Append(")");

					query.Append(")");
					query.Append(valuesClause.ToString());
				}
				else
				{
					query.Append(" DEFAULT VALUES");
				}

				// Appending SET @identifier = SCOPE_IDENTITY() to the same batch returns the
				// identity created in this INSERT's scope through a four-byte Int32 output
				// parameter.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				query.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, query.ToString());

				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
				
			}
			catch (SqlException sqlException)
			{
				// Only error 1205 on the first attempt is retried; the parameters are cleared
				// first because the retry adds them all again.
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(softwareTitle, false);
					// Returning here skips SetIdentifier below, which would otherwise overwrite
					// the identifier the retry already set with 0.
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
			// Assigning after the finally leaves the entity unchanged whenever the insert throws.
			softwareTitle.SetIdentifier(newIdentifier);

		}

		internal virtual void Update(SoftwareTitle softwareTitle)
		{
			Update(softwareTitle, true);
		}

		private void Update(SoftwareTitle softwareTitle, bool reTryOnSqlException)
		{
			ValidateEntity(softwareTitle, "softwareTitle");
			ValidateLoadSpan(softwareTitle.LoadSpan, "softwareTitle.LoadSpan");

			// Nothing is sent when no mapped column changed, so no parameters are added and none
			// need clearing.
			if (!((SoftwareTitleLoadSpanBase)softwareTitle.LoadSpan).IsBaseDirty)
			{
				return;
			}

			var query = new StringBuilder("UPDATE SOFTWARE_TITLES SET ");

			try
			{
				// Title
				if( softwareTitle.LoadSpan.Title.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, softwareTitle.Title);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Title, " = @Title,");
				}

				// Publisher
				if( softwareTitle.LoadSpan.Publisher.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Publisher", DataDefinitionsBase.PublisherColumn, softwareTitle.Publisher);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Publisher, " = @Publisher,");
				}

				// Version
				if( softwareTitle.LoadSpan.Version.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Version", DataDefinitionsBase.VersionColumn, softwareTitle.Version);
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Version, " = @Version,");
				}

				// License
				if( softwareTitle.LoadSpan.License.State == LoadSpanState.Dirty )
				{
					if (softwareTitle.License == null || softwareTitle.License.IsNew)
					{
						DataAccessService.AddParameter("@LicenseIdentifier", DataDefinitionsBase.LicenseIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LicenseIdentifier", DataDefinitionsBase.LicenseIdentifierColumn, softwareTitle.License.Identifier);
					}
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.LicenseIdentifier, " = @LicenseIdentifier,");
				}

				// Removes the last comma before the WHERE, giving for example UPDATE
				// SOFTWARE_TITLES SET [TITLE] = @Title,[VERSION] = @Version WHERE ID =
				// @identifier.
				query.Remove(query.Length - 1, 1);
				query.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, softwareTitle.Identifier);
				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlException)
			{
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					// The retry rebuilds its own query and parameters; this call's finally then
					// clears the list once more.
					Update(softwareTitle, false);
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

		protected SoftwareTitle Load(SoftwareTitleBase softwareTitle)
		{
			ValidateEntity(softwareTitle, "softwareTitle");

			var entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, softwareTitle.Identifier);

				return Load(softwareTitle, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected SoftwareTitle Load(SoftwareTitleBase softwareTitle, EntityQuery entityQuery)
		{
			return Load(softwareTitle, entityQuery, true);
		}

		/// <summary>
		/// Fills the passed entity from the first row and returns it; the cast requires the runtime
		/// instance to be a SoftwareTitle. Further rows are ignored, and no row leads to
		/// EntryNotFoundException carrying the identifier.
		/// </summary>
		private SoftwareTitle Load(SoftwareTitleBase softwareTitle, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(softwareTitle, "softwareTitle");

			IDataReader reader = null;
			try
			{
				reader = GetReader(softwareTitle.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader((SoftwareTitle)softwareTitle, reader);
				}
				
				var e = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				e.AdditionalInformation.Add("Identifier", softwareTitle.Identifier.ToString());
				throw(e);
			}
			catch (SqlException sqlException)
			{
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The open reader is closed before the retry opens a new one.
					if ( reader != null)
					{
						reader.Close();
					}
					return Load(softwareTitle, entityQuery, false);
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

		protected SoftwareTitle Load(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Builds a new entity from the first row, taking its identifier from the ID column with 0
		/// as the default; unlike the entity overload it returns null when no row matches.
		/// </summary>
		private SoftwareTitle Load(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
							var e = new SoftwareTitle(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
							return LoadFromReader(e, reader);
				}
				return null;
			}
			catch (SqlException sqlException)
			{
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if ( reader != null)
					{
						reader.Close();
					}
					return Load(loadSpan, entityQuery, false);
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
		/// A null query falls back to a 30-second command timeout; otherwise the query's SqlTimeout
		/// is used.
		/// </summary>
		protected virtual SoftwareTitleCollection LoadCollection(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual SoftwareTitleCollection LoadCollection(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new entity sharing the same load span; a null reader or an empty
		/// result yields an empty collection, never null.
		/// </summary>
		private SoftwareTitleCollection LoadCollection(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			var collection = new SoftwareTitleCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null)
				{	
					if (reader.Read())
					{
						// IsLoading is set before the first Add and reset after the last row is
						// read.
						collection.IsLoading = true;
						SoftwareTitle softwareTitle;
						do
						{
							softwareTitle = new SoftwareTitle(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
							var addSoftwareTitle = LoadFromReader(softwareTitle, reader);
							collection.Add(addSoftwareTitle);
						}
						while (reader.Read());
						collection.IsLoading = false;
					}
				}
				return collection;
			}
			catch (SqlException sqlException)
			{
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if ( reader != null)
					{
						reader.Close();
					}

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts ID values using the same join and where text that GetSelectStatement adds, so the
		/// number matches the unpaged rows a collection load with this query would read.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			var query = new StringBuilder();
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}

		protected IDataReader GetReader(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Runs the SELECT and returns an open reader; the caller owns it and must close it, as the
		/// Load methods do in their finally blocks.
		/// </summary>
		protected IDataReader GetReader(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			var query = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout);

			return reader;
		}

		protected SoftwareTitle LoadFromReader(SoftwareTitle softwareTitle, IDataReader reader)
		{
			ValidateEntity(softwareTitle, "softwareTitle");

			// When LoadProperties is false the entity is returned with only the values it already
			// held.
			if (softwareTitle.LoadSpan.LoadProperties)
			{
				softwareTitle.SetLoadingStatus(true);

				// Dirty fields are skipped so unsaved changes are not overwritten; this test
				// matches the one in GetColumnsToSelect, so every column read here was selected.
				if ( softwareTitle.LoadSpan.Title.Load && softwareTitle.LoadSpan.Title.State != LoadSpanState.Dirty)
				{
					softwareTitle.Title = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Title, string.Empty);
				}
				if ( softwareTitle.LoadSpan.Publisher.Load && softwareTitle.LoadSpan.Publisher.State != LoadSpanState.Dirty)
				{
					softwareTitle.Publisher = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Publisher, string.Empty);
				}
				if ( softwareTitle.LoadSpan.Version.Load && softwareTitle.LoadSpan.Version.State != LoadSpanState.Dirty)
				{
					softwareTitle.Version = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Version, string.Empty);
				}
				if ( softwareTitle.LoadSpan.License.Load && softwareTitle.LoadSpan.License.State != LoadSpanState.Dirty)
				{
					// A key of 0 or below gives an empty SoftwareLicense; a key equal to the
					// current license's Identifier keeps the existing object, and any other key
					// replaces it with a license holding only that identifier.
					var licenseIdentifier = (int) DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LicenseIdentifier, 0);
					if (licenseIdentifier > 0)
					{
						if (licenseIdentifier != softwareTitle.License.Identifier)
						{
							softwareTitle.License = new SoftwareLicense(licenseIdentifier);
						}
					}
					else
					{
						softwareTitle.License = new SoftwareLicense();
					}
				}

				softwareTitle.SetLoadingStatus(false);
			}

			return softwareTitle;
		}

		protected string GetSelectStatement(SoftwareTitleLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			var query = new StringBuilder("SELECT ");

			var columns = GetColumnsToSelect(loadSpan);
			query.Append(columns);

			// ROW_NUMBER numbers the rows by the resolved sort expression, or by ID when none is
			// given, so pages follow a fixed order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				query.Append(") as RowNum");
			}

			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging; when paging, the order travels in RowNum,
			// since SQL Server rejects ORDER BY inside the derived table built below.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the query as a derived table: StartRowIndex 20 and MaximumRows 10 give
				// WHERE RowNum BETWEEN 21 AND 30. The derived table takes the table name as its
				// alias so the same column list, prefixed SOFTWARE_TITLES., still resolves in the
				// outer SELECT.
				query.Insert(0, string.Format("SELECT {0} FROM (", columns));
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
				                   (entityQuery.StartRowIndex + 1).ToString(),
				                   (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// ID is always selected because the loaders build entities from it; each other column only
		/// when the span asks for it and its state is not Dirty.
		/// </summary>
		protected string GetColumnsToSelect(SoftwareTitleLoadSpan loadSpan)
		{
			var columns = new StringBuilder();

			// Identifier
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if ( loadSpan.Title.Load && loadSpan.Title.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Title);
			
			if ( loadSpan.Publisher.Load && loadSpan.Publisher.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Publisher);
			
			if ( loadSpan.Version.Load && loadSpan.Version.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Version);
			
			if ( loadSpan.License.Load && loadSpan.License.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LicenseIdentifier);

			return columns.ToString();
		}

		#endregion

		#region Private Classes

		internal class DataDefinitionsBase
		{
			#region Table Name

			public const string Table = "SOFTWARE_TITLES";

			#endregion

			#region Column Names

			public const string Identifier = "ID";
			public const string Title = "TITLE";
			public const string Publisher = "PUBLISHER";
			public const string Version = "VERSION";
			public const string LicenseIdentifier = "ID_SOFTWARE_LICENSE";

			#endregion

			#region Column Info

			/// <summary>
			/// The lengths 200, 200 and 100 set the declared size of the string parameters built
			/// from these definitions.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo TitleColumn = new ColumnInfo(Title, ParameterType.String, 200);
			public static readonly ColumnInfo PublisherColumn = new ColumnInfo(Publisher, ParameterType.String, 200);
			public static readonly ColumnInfo VersionColumn = new ColumnInfo(Version, ParameterType.String, 100);
			public static readonly ColumnInfo LicenseIdentifierColumn = new ColumnInfo(LicenseIdentifier, ParameterType.Int32);

			#endregion

			#region Resolve Property Name

			#region Delegates

			/// <summary>
			/// Rewrites a property expression into a column reference, so "Title DESC" with no
			/// alias becomes "SOFTWARE_TITLES.TITLE DESC". Names starting with License. go to the
			/// license definitions under the alias SOFTWARE_LICENSES__ID_SOFTWARE_LICENSE, which
			/// must match the alias AddJoinsForPropertyName gives the join; any unknown name throws
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Parameter value
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// Name of table to prefix
				string table = tableAlias + ".";

				// Properties of the license
				if (valueContainingPropertyName.StartsWith("License."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("License.", string.Empty);
					return SoftwareLicenseProvider.DataDefinitions.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SOFTWARE_LICENSES", LicenseIdentifier));
				}
				// Properties for this biz object
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", table + Identifier);
				}
				if (valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
				{
					return valueContainingPropertyName.Replace("Title", table + Title);
				}
				if (valueContainingPropertyName.Equals("Publisher") || valueContainingPropertyName.StartsWith("Publisher "))
				{
					return valueContainingPropertyName.Replace("Publisher", table + Publisher);
				}
				if (valueContainingPropertyName.Equals("Version") || valueContainingPropertyName.StartsWith("Version "))
				{
					return valueContainingPropertyName.Replace("Version", table + Version);
				}

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// For License. names adds one join to SOFTWARE_LICENSES, inner or left outer per
			/// innerJoin and linking ID_SOFTWARE_LICENSE to the license ID; it is skipped when an
			/// entry already contains the alias, and other names add no join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				if (valueContainingPropertyName.StartsWith("License."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "SOFTWARE_LICENSES", LicenseIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SOFTWARE_LICENSES", joinTableAlias, tableAlias, LicenseIdentifier, Identifier));
					}
					return;
				}
			}

			#endregion

			#endregion
		}

		#endregion
		
	}
}
