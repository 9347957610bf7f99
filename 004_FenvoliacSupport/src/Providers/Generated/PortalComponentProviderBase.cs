/*
 * Maps PortalComponent entities to the PORTAL_COMPONENTS table by building SQL text at run time
 * and running it through the inherited DataAccessService. The nested DataDefinitionsBase holds the
 * column names and parameter metadata, and it turns property names in sort and filter expressions
 * into qualified columns and joins to the REPS table. Reads run from Get or Fill to Load, then
 * GetReader, which uses GetSelectStatement and GetColumnsToSelect, and then LoadFromReader. The
 * column list and the reader code use the same load-span test, so the two must change together.
 * Insert and Update write only columns whose load-span state is Dirty. Parameters are added to the
 * shared DataAccessService before a statement runs and are cleared after it, and the insert,
 * update, load and count paths each try once more when SQL Server reports error 1205.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Abstract provider for PortalComponent persistence; DataAccessService, LoggingManager and the
	/// Validate helpers come from ProviderBase or other libraries, and every statement here is
	/// parameterised through that one shared DataAccessService.
	/// </summary>
	internal abstract class PortalComponentProviderBase : ProviderBase
	{				
		#region Table definition
		/// <summary>
		/// Column metadata for PORTAL_COMPONENTS plus the two callbacks that EntityQuery uses to
		/// turn property-based sort, filter and join expressions into SQL for this table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The INSERT and UPDATE statements spell this table name out literally instead of
			/// using the constant, so renaming the table means changing those strings too.
			/// </summary>
			public const string Table = "PORTAL_COMPONENTS";
			
			public const string Identifier = "ID";
			public const string Position = "POSITION";
			public const string Width = "WIDTH";
			public const string Height = "HEIGHT";
			public const string RefreshInterval = "REFRESH_INTERVAL";
			public const string Display = "DISPLAY";
			public const string Name = "NAME";
			public const string Parameter_1 = "PARAM_1";
			public const string Parameter_2 = "PARAM_2";
			public const string Type = "TYPE";
			/// <summary>
			/// Foreign-key column to the representative; LoadFromReader reads it by the literal
			/// "ID_REP", which must stay equal to this value.
			/// </summary>
			public const string SupportRepresentativeIdentifier = "ID_REP";
			
			/// <summary>
			/// Each ColumnInfo pairs a column name with the parameter type, and for some columns a
			/// size, that AddParameter uses when binding; the Int32 columns pass 4, Name 50 and
			/// Parameter_1 250, while the others pass no size.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(Position, ParameterType.Int32, 4);
			public static readonly ColumnInfo WidthColumn = new ColumnInfo(Width, ParameterType.Decimal);
			public static readonly ColumnInfo HeightColumn = new ColumnInfo(Height, ParameterType.Int32, 4);
			public static readonly ColumnInfo RefreshIntervalColumn = new ColumnInfo(RefreshInterval, ParameterType.Int32, 4);
			public static readonly ColumnInfo DisplayColumn = new ColumnInfo(Display, ParameterType.Boolean);
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.String, 50);
			public static readonly ColumnInfo Parameter_1Column = new ColumnInfo(Parameter_1, ParameterType.String, 250);
			public static readonly ColumnInfo Parameter_2Column = new ColumnInfo(Parameter_2, ParameterType.String);
			public static readonly ColumnInfo TypeColumn = new ColumnInfo(Type, ParameterType.Int32);
			public static readonly ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo(SupportRepresentativeIdentifier, ParameterType.Int32);
			
			/// <summary>
			/// Turns a property-based fragment such as "Position DESC" into
			/// "PORTAL_COMPONENTS.POSITION DESC", or into "X.POSITION DESC" when tableAlias is "X";
			/// a null or empty alias falls back to the table name.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				string tableAndSeparator = tableAlias + ".";
				
				// A "SupportRepresentative." prefix is stripped and the rest is resolved by the
				// representative's definitions against the alias "REPS__ID_REP", which is the same
				// alias AddJoinsForPropertyName gives the join, so "SupportRepresentative.Name"
				// resolves to a column of that joined table.
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", DataDefinitionsBase.SupportRepresentativeIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAndSeparator + Identifier);
				} 
				else if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", tableAndSeparator + Position);
				} 
				else if (valueContainingPropertyName.Equals("Width") || valueContainingPropertyName.StartsWith("Width "))
				{
					return valueContainingPropertyName.Replace("Width", tableAndSeparator + Width);
				} 
				else if (valueContainingPropertyName.Equals("Height") || valueContainingPropertyName.StartsWith("Height "))
				{
					return valueContainingPropertyName.Replace("Height", tableAndSeparator + Height);
				} 
				else if (valueContainingPropertyName.Equals("RefreshInterval") || valueContainingPropertyName.StartsWith("RefreshInterval "))
				{
					return valueContainingPropertyName.Replace("RefreshInterval", tableAndSeparator + RefreshInterval);
				} 
				else if (valueContainingPropertyName.Equals("Display") || valueContainingPropertyName.StartsWith("Display "))
				{
					return valueContainingPropertyName.Replace("Display", tableAndSeparator + Display);
				} 
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", tableAndSeparator + Name);
				} 
				else if (valueContainingPropertyName.Equals("Parameter_1") || valueContainingPropertyName.StartsWith("Parameter_1 "))
				{
					return valueContainingPropertyName.Replace("Parameter_1", tableAndSeparator + Parameter_1);
				} 
				else if (valueContainingPropertyName.Equals("Parameter_2") || valueContainingPropertyName.StartsWith("Parameter_2 "))
				{
					return valueContainingPropertyName.Replace("Parameter_2", tableAndSeparator + Parameter_2);
				} 
				else if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
				{
					return valueContainingPropertyName.Replace("Type", tableAndSeparator + Type);
				} 
				else 
				{
					// Any other text, including an empty string, ends up here and throws
					// NotSupportedException; a null value fails earlier, at the StartsWith call.
					throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
			
			/// <summary>
			/// Adds the JOIN clauses that a property path needs to the shared joins list; only
			/// paths under "SupportRepresentative." need one, so any other name leaves the list
			/// unchanged.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					string joinTableAlias = String.Format("{0}__{1}", "REPS", DataDefinitionsBase.SupportRepresentativeIdentifier);
					
					// The join is added only if no existing entry mentions the alias, so several
					// sort or filter terms on the representative share one join; an empty list
					// passes the test.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// With no alias and innerJoin false this yields " LEFT OUTER JOIN REPS AS
						// REPS__ID_REP ON PORTAL_COMPONENTS.ID_REP = REPS__ID_REP.ID".
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", 
							innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, 
							DataDefinitionsBase.SupportRepresentativeIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", String.Empty);
					// Passing the join alias on lets the representative's definitions add their
					// own joins from that alias when the path goes deeper.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
					
					return;
				}

			}
			
		}
		#endregion
		
		#region Get methods

		#region Get(Int32 identifier, PortalComponentLoadSpan loadSpan)
		/// <summary>
		/// Gets an instance of <see cref="PortalComponent"/> class.
		/// </summary>
		/// <param name="identifier">An <see cref="Int32"/> instance that represents the identifier of the <b>PortalComponent</b> to load.</param>
		/// <param name="loadSpan">A <see cref="PortalComponentLoadSpan"/> instance to indicate what should be loaded off the database.</param>
		/// <returns>An instance of <see cref="PortalComponent"/> class.</returns>
		internal virtual PortalComponent Get(int identifier, PortalComponentLoadSpan loadSpan)
		{
			#region Argument Validation
			// Both arguments are checked before the entity is created; Load then fills it or
			// throws EntryNotFoundException when no row has this identifier.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			PortalComponent portalComponent = new PortalComponent(identifier, loadSpan);
			return Load(portalComponent);
		}
		#endregion
		#endregion
	
		#region Fill Methods
		
		/// <summary>
		/// Loads into the caller's own instance; the return value of Load is that same object, so
		/// ignoring it loses nothing, but the argument must really be a PortalComponent because
		/// LoadFromReader casts to it.
		/// </summary>
		internal virtual void Fill(PortalComponentBase portalComponent)
		{
			Load(portalComponent);
		}


		#endregion
	
		#region Insert methods
		
		/// <summary>
		/// Public entry point that allows one retry on error 1205.
		/// </summary>
		internal virtual void Insert(PortalComponent portalComponent)
		{
			Insert(portalComponent, true);
		}
		
		private void Insert(PortalComponent portalComponent, bool reTryOnSqlException)
		{
			#region Argument Validation
			ValidateEntity(portalComponent, "portalComponent", false);
			ValidateLoadSpan(portalComponent.LoadSpan, "portalComponent.LoadSpan");
			#endregion
			
			// Overwritten from the output parameter after a successful execute; an exception
			// leaves the method before the identifier is ever set on the entity.
			int identifier = 0;
			
			try
			{
				StringBuilder insert = new StringBuilder("INSERT INTO PORTAL_COMPONENTS");
				// When nothing in the load span is dirty the row is created with " DEFAULT
				// VALUES", so the database fills every column.
				if (portalComponent.LoadSpan.IsDirty)
				{
					insert.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					// Each dirty column adds its parameter, a bracketed column name and a
					// placeholder, each ending in a comma that is trimmed after the last column.
					if (portalComponent.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, portalComponent.Position);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						values.Append("@Position,");
					}
					if (portalComponent.LoadSpan.Width.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Width", DataDefinitionsBase.WidthColumn, portalComponent.Width);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Width);
						values.Append("@Width,");
					}
					if (portalComponent.LoadSpan.Height.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Height", DataDefinitionsBase.HeightColumn, portalComponent.Height);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Height);
						values.Append("@Height,");
					}
					if (portalComponent.LoadSpan.RefreshInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@RefreshInterval", DataDefinitionsBase.RefreshIntervalColumn, portalComponent.RefreshInterval);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.RefreshInterval);
						values.Append("@RefreshInterval,");
					}
					if (portalComponent.LoadSpan.Display.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Display", DataDefinitionsBase.DisplayColumn, portalComponent.Display);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Display);
						values.Append("@Display,");
					}
					if (portalComponent.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						// A null string is bound as DBNull.Value so the column stores NULL.
						if (portalComponent.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, portalComponent.Name);
						}
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						values.Append("@Name,");
					}
					if (portalComponent.LoadSpan.Parameter_1.State == LoadSpanState.Dirty)
					{
						if (portalComponent.Parameter_1 == null)
						{
							DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, portalComponent.Parameter_1);
						}
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Parameter_1);
						values.Append("@Parameter_1,");
					}
					if (portalComponent.LoadSpan.Parameter_2.State == LoadSpanState.Dirty)
					{
						if (portalComponent.Parameter_2 == null)
						{
							DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, System.DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, portalComponent.Parameter_2);
						}
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Parameter_2);
						values.Append("@Parameter_2,");
					}
					if (portalComponent.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its int value; LoadFromReader casts it back.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)portalComponent.Type);
						insert.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						values.Append("@Type,");
					}
					if (portalComponent.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
					{
						// A representative that is null, or whose IsNew is true, is written as a
						// NULL foreign key; otherwise its Identifier is stored.
						if (portalComponent.SupportRepresentative != null && !portalComponent.SupportRepresentative.IsNew)
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, portalComponent.SupportRepresentative.Identifier);
						}
						else
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, System.DBNull.Value);
						}
						insert.AppendFormat("[{0}],", DataDefinitionsBase.SupportRepresentativeIdentifier);
						values.Append("@SupportRepresentativeIdentifier,");
					}
					// Trims the trailing commas; with only Position and Name dirty the text
					// becomes "INSERT INTO PORTAL_COMPONENTS ([POSITION],[NAME]) VALUES
					// (@Position,@Name)".
					insert.Remove(insert.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					insert.Append(")");
					insert.Append(values.ToString());
				}
				else
				{
					insert.Append(" DEFAULT VALUES");
				}

				// The output parameter and the SET after the INSERT run in one batch, so
				// SCOPE_IDENTITY() returns the identity created by this insert and not by any
				// other scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insert.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insert.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlError)
			{
				// Only error number 1205, the case the log text calls a deadlock, is retried, and
				// only while reTryOnSqlException is true, so there are at most two attempts; any
				// other SqlException is rethrown as is.
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					// Clears the parameters of the failed attempt so the nested call can add its
					// own without clashing names.
					DataAccessService.ClearParameters();
					Insert(portalComponent, false);
					// The nested call has already set the identifier, so this frame returns
					// instead of reaching SetIdentifier with its own identifier still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so the shared DataAccessService
				// never carries these parameters into the next statement.
				DataAccessService.ClearParameters();
			}
  			// The new identifier is given to the entity only after the insert succeeded.
  			portalComponent.SetIdentifier(identifier);
		}
  
		#endregion
	
		#region Update methods
		
		/// <summary>
		/// Public entry point that allows one retry on error 1205.
		/// </summary>
		internal virtual void Update(PortalComponent portalComponent)
		{
			Update(portalComponent, true);
		}

		private void Update(PortalComponent portalComponent, bool reTryOnSqlException)
		{
			#region Argument Validation
			ValidateEntity(portalComponent, "portalComponent");
			ValidateLoadSpan(portalComponent.LoadSpan, "portalComponent.LoadSpan");
			#endregion
			
			// No need to persist if none of the columns loaded are dirty
			if (!portalComponent.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			// With only Width dirty the finished text is "UPDATE PORTAL_COMPONENTS SET [WIDTH] =
			// @Width WHERE ID = @identifier".
			StringBuilder update = new StringBuilder("UPDATE PORTAL_COMPONENTS SET ");
			try
			{
				if (portalComponent.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, portalComponent.Position);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				if (portalComponent.LoadSpan.Width.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Width", DataDefinitionsBase.WidthColumn, portalComponent.Width);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Width, " = @Width,");
				}
				if (portalComponent.LoadSpan.Height.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Height", DataDefinitionsBase.HeightColumn, portalComponent.Height);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Height, " = @Height,");
				}
				if (portalComponent.LoadSpan.RefreshInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RefreshInterval", DataDefinitionsBase.RefreshIntervalColumn, portalComponent.RefreshInterval);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.RefreshInterval, " = @RefreshInterval,");
				}
				if (portalComponent.LoadSpan.Display.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Display", DataDefinitionsBase.DisplayColumn, portalComponent.Display);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Display, " = @Display,");
				}
				if (portalComponent.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, portalComponent.Name);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				if (portalComponent.LoadSpan.Parameter_1.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Parameter_1", DataDefinitionsBase.Parameter_1Column, portalComponent.Parameter_1);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Parameter_1, " = @Parameter_1,");
				}
				if (portalComponent.LoadSpan.Parameter_2.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Parameter_2", DataDefinitionsBase.Parameter_2Column, portalComponent.Parameter_2);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Parameter_2, " = @Parameter_2,");
				}
				if (portalComponent.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)portalComponent.Type);
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}
				if (portalComponent.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
				{
					if (portalComponent.SupportRepresentative != null && !portalComponent.SupportRepresentative.IsNew)
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, portalComponent.SupportRepresentative.Identifier);
					}
					else
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, System.DBNull.Value);
					}
					update.AppendFormat("[{0}]{1}", DataDefinitionsBase.SupportRepresentativeIdentifier, " = @SupportRepresentativeIdentifier,");
				}
				// Trims the comma after the last SET assignment.
				update.Remove(update.Length - 1, 1);
				
				update.Append(" WHERE ID = @identifier");
				// The row is chosen by the entity's Identifier, bound under the same @identifier
				// name that the WHERE text uses.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, portalComponent.Identifier);
				
				DataAccessService.Execute(CommandType.Text, update.ToString());
			}
			catch (SqlException sqlError)
			{
				// Same single retry as in Insert; nothing follows the nested call, so no return is
				// needed.
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(portalComponent, false);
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
		
		#region Load methods

		#region Load(PortalComponent portalComponent)
		/// <summary>
		/// Loads the single row whose ID equals the entity's Identifier into that entity.
		/// </summary>
		protected PortalComponent Load(PortalComponentBase portalComponent)
		{
			#region Argument Validation
			ValidateEntity(portalComponent, "portalComponent");
			#endregion

			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, so the parameter has to be bound before Load
			// builds and runs the SELECT; the finally block removes it afterwards.
			query.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, portalComponent.Identifier);
				return Load(portalComponent, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion
		
		#region Load(PortalComponent portalComponent, EntityQuery entityQuery)		
		protected PortalComponent Load(PortalComponentBase portalComponent, EntityQuery entityQuery)
		{
			return Load(portalComponent, entityQuery, true);
		}
		
		/// <summary>
		/// Shared by Get and Fill; when no row matches it throws instead of returning null.
		/// </summary>
		private PortalComponent Load(PortalComponentBase portalComponent, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Argument Validation
			ValidateEntity(portalComponent, "portalComponent");
			#endregion
			
			IDataReader reader = null;
			try
			{
				reader = this.GetReader(portalComponent.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The first row fills the caller's instance, which must really be a
					// PortalComponent for this cast to work; any further rows are ignored.
					return LoadFromReader((PortalComponent)portalComponent, reader);
				}
				else
				{
					EntryNotFoundException expt = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					// The identifier is attached to the exception so whoever catches it can see
					// which entry was missing.
					expt.AdditionalInformation.Add("Identifier", portalComponent.Identifier.ToString());
					throw expt;
				}
			}
			catch (SqlException sqlError)
			{
				// The reader is closed before the second attempt, but parameters are not cleared,
				// so an @identifier bound by the caller is still there when the query is built
				// again.
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return Load(portalComponent, entityQuery, false);									
				}
				else
				{
					throw;
				}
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
	
		#region Load(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		/// <summary>
		/// Returns a new entity built from the first row the query returns, or null when there is
		/// none, unlike the entity-based overload, which throws.
		/// </summary>
		protected PortalComponent Load(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private PortalComponent Load(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Argument Validation
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier comes from the ID column, or 0 if it is NULL, and the
					// caller's load span is attached to the new entity.
					return LoadFromReader(new PortalComponent(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlError)
			{
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					if (reader != null)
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
		#endregion
		
		#region GetCollection Methods
		
		#region GetPortalComponentCollection

		/// <summary>
		/// Uses the query's SqlTimeout, or 30 when no query is given, as the command timeout.
		/// </summary>
		protected virtual PortalComponentCollection LoadCollection(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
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
		
		protected virtual PortalComponentCollection LoadCollection(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Runs the SELECT and turns every returned row into an entity of the collection.
		/// </summary>
		private PortalComponentCollection LoadCollection(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			#region Argument Validation
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			IDataReader reader = null;
			PortalComponentCollection portalComponentCollection = new PortalComponentCollection();
			
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				// With no rows the method returns an empty collection, never null.
				if (reader != null && reader.Read()) 
				{
					// IsLoading is raised while rows are added and lowered after the last one.
					portalComponentCollection.IsLoading = true;
					PortalComponent portalComponent = null;						
					do 
					{
						// Every entity gets its identifier from the row and shares the same
						// loadSpan instance.
						portalComponent = new PortalComponent(DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						portalComponentCollection.Add(LoadFromReader(portalComponent, reader));
					} while (reader.Read());
					portalComponentCollection.IsLoading = false;
				}
				return portalComponentCollection;
			}
			catch (SqlException sqlError)
			{
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					if (reader != null)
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion
		#region GetCollectionCount
		/// <summary>
		/// Counts the rows that match the query's joins and filter; the timeout is the query's
		/// SqlTimeout, or 30 when no query is given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}		
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectCount = new StringBuilder();
			// Only joins and the WHERE clause are appended; sorting and paging do not change a
			// count, so they are left out.
			selectCount.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				selectCount.Append
				(
					entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName)
				);
				
				selectCount.Append
				(
					entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName)
				);
			}

			try
			{
				// The single COUNT value is unboxed as int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectCount.ToString(), commandTimeout);
			}
			catch (SqlException sqlError)
			{
				if (reTryOnSqlException && sqlError.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlError)), LogEntryLevel.Warning);
					// Retries once without clearing parameters, so values bound by the caller for
					// the filter are still there.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion
		#endregion

		#region Helper methods
		
		/// <summary>
		/// Always uses a timeout of 30, whatever SqlTimeout the query holds; the Load overloads
		/// read through this overload.
		/// </summary>
		protected IDataReader GetReader(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			#region Argument Validation
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			IDataReader reader = null;
			string select = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open; each caller closes it in its own finally block.
			DataAccessService.Execute(CommandType.Text, select, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// This method fills in the <see cref="PortalComponent"/> instance with the information in the <see cref="IDataReader"/> instance supplied.
		/// </summary>
		/// <param name="portalComponent">The <see cref="PortalComponent"/> instance that should be loaded.</param>
		/// <param name="reader">The <see cref="IDataReader"/> instance that contains the information for the entity.</param>
		/// <returns>An instance of <see cref="PortalComponent"/> class with all properties loaded, based in the <see cref="PortalComponentLoadSpan"/> instance
		/// contained in the <see cref="PortalComponent"/> entity.</returns>
		protected PortalComponent LoadFromReader(PortalComponent portalComponent, IDataReader reader)
		{
			#region Argument Validation
			ValidateEntity(portalComponent, "portalComponent");
			#endregion
			
			// When LoadProperties is false the entity comes back unchanged, with only the
			// identifier it was created with.
			if (portalComponent.LoadSpan.LoadProperties)
			{
				portalComponent.SetLoadingStatus(true);
				// Each property is read under the same Load-and-not-Dirty test that
				// GetColumnsToSelect uses, so every column read here is in the SELECT, and values
				// the caller has changed but not saved are not overwritten by stored ones.
				if (portalComponent.LoadSpan.Position.Load && portalComponent.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					// NULL columns come back as the given default: 0, 0.0M, false or String.Empty.
					portalComponent.Position = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Position, 0);
				}
				if (portalComponent.LoadSpan.Width.Load && portalComponent.LoadSpan.Width.State != LoadSpanState.Dirty)
				{
					portalComponent.Width = DataAccessHelper.GetValueFromReader<decimal>(reader, DataDefinitionsBase.Width, 0.0M);
				}
				if (portalComponent.LoadSpan.Height.Load && portalComponent.LoadSpan.Height.State != LoadSpanState.Dirty)
				{
					portalComponent.Height = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Height, 0);
				}
				if (portalComponent.LoadSpan.RefreshInterval.Load && portalComponent.LoadSpan.RefreshInterval.State != LoadSpanState.Dirty)
				{
					portalComponent.RefreshInterval = DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.RefreshInterval, 0);
				}
				if (portalComponent.LoadSpan.Display.Load && portalComponent.LoadSpan.Display.State != LoadSpanState.Dirty)
				{
					portalComponent.Display = DataAccessHelper.GetValueFromReader<bool>(reader, DataDefinitionsBase.Display, false);
				}
				if (portalComponent.LoadSpan.Name.Load && portalComponent.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					portalComponent.Name = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Name, String.Empty);
				}
				if (portalComponent.LoadSpan.Parameter_1.Load && portalComponent.LoadSpan.Parameter_1.State != LoadSpanState.Dirty)
				{
					portalComponent.Parameter_1 = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Parameter_1, String.Empty);
				}
				if (portalComponent.LoadSpan.Parameter_2.Load && portalComponent.LoadSpan.Parameter_2.State != LoadSpanState.Dirty)
				{
					portalComponent.Parameter_2 = DataAccessHelper.GetValueFromReader<string>(reader, DataDefinitionsBase.Parameter_2, String.Empty);
				}
				if (portalComponent.LoadSpan.Type.Load && portalComponent.LoadSpan.Type.State != LoadSpanState.Dirty)
				{
					// A NULL type column becomes -1 cast to PortalComponentType.
					portalComponent.Type = (PortalComponentType)DataAccessHelper.GetValueFromReader<int>(reader, DataDefinitionsBase.Type, -1);
				}
				int suppRepIdSupportRepresentative = 0;
				if (portalComponent.LoadSpan.SupportRepresentative.Load && portalComponent.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
				{
					// A positive ID_REP different from the current representative's Identifier
					// replaces it with a new SupportRepresentative holding only that identifier;
					// an equal one keeps the existing instance and whatever it has loaded.
					suppRepIdSupportRepresentative = DataAccessHelper.GetValueFromReader<int>(reader, "ID_REP", 0);
					if (suppRepIdSupportRepresentative > 0)
					{
						if (suppRepIdSupportRepresentative != portalComponent.SupportRepresentative.Identifier)
						{
							portalComponent.SupportRepresentative = new SupportRepresentative(suppRepIdSupportRepresentative);
						}
					}
					else
					{
						// A NULL or zero ID_REP gives the entity a new SupportRepresentative
						// created without an identifier.
						portalComponent.SupportRepresentative = new SupportRepresentative();
					}
				}
				portalComponent.SetLoadingStatus(false);
			}
			return portalComponent;
		}
		
		/// <summary>
		/// Builds the full SELECT: the columns, an optional ROW_NUMBER for paging, the FROM clause,
		/// the joins and WHERE from the query, and then either ORDER BY or the paging wrapper.
		/// </summary>
		protected string GetSelectStatement(PortalComponentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			#region Argument Validation
			ValidateLoadSpan(loadSpan, "loadSpan");
			#endregion
			
			StringBuilder select = new StringBuilder("SELECT ");
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			select.Append(columnsToSelect);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging numbers the rows by the resolved sort expression, or by
				// PORTAL_COMPONENTS.ID when there is none, so a page always has a defined order.
				select.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					select.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					select.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));	
				}
				
				select.Append(") as RowNum");
			}
			
			select.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				// Joins are collected first with AddJoinsForPropertyName, then the WHERE clause is
				// resolved with ResolvePropertyName, so the join aliases that resolved names use
				// are in place.
				select.Append
				(
					entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName)
				);
				
				select.Append
				(
					entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName)
				);
			}

			// ORDER BY is added only without paging; when paging, the order comes from ROW_NUMBER
			// and the outer ORDER BY RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				select.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is wrapped in an outer SELECT aliased as PORTAL_COMPONENTS,
				// which lets the same table-qualified column list work against the derived table.
				select.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based: with StartRowIndex 20 and MaximumRows 10 the filter
				// is "RowNum BETWEEN 21 AND 30".
				select.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return select.ToString();
		}
		
		/// <summary>
		/// Lists the columns to read as a comma-separated list qualified with the table name.
		/// </summary>
		protected string GetColumnsToSelect(PortalComponentLoadSpan loadSpan)
		{
			StringBuilder selectColumns = new StringBuilder();
			// ID is always selected first, because the Load and LoadCollection overloads build
			// entities from it even when no other column is loaded.
			selectColumns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if (loadSpan.Width.Load && loadSpan.Width.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Width);
			}
			if (loadSpan.Height.Load && loadSpan.Height.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Height);
			}
			if (loadSpan.RefreshInterval.Load && loadSpan.RefreshInterval.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RefreshInterval);
			}
			if (loadSpan.Display.Load && loadSpan.Display.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Display);
			}
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.Parameter_1.Load && loadSpan.Parameter_1.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Parameter_1);
			}
			if (loadSpan.Parameter_2.Load && loadSpan.Parameter_2.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Parameter_2);
			}
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}
			// Only the ID_REP key is selected; the representative's own columns are not read here.
			if (loadSpan.SupportRepresentative.Load && loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
			{
				selectColumns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SupportRepresentativeIdentifier);
			}
			return selectColumns.ToString();
		}
		#endregion
	}
}
