/*
 * Imports configuration items from an external database query into the support system. For each
 * integration definition due to run, the query runs through a customer proxy, and every row with a
 * non-empty name is matched against items this definition created before. A single match is
 * updated and anything else creates a new item. Type, status and owner are resolved with fallbacks
 * to the definition's defaults, then mapped fields and custom fields are filled. The item is
 * saved, renamed with a numeric suffix on duplicates, and an audit entry is written. Failures and
 * skipped-row notes collect in one shared text buffer that is raised through the
 * ConfigurationItemImportProcessError event.
 */
using System;
using System.Data;
using System.Text;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services.AgentServices
{
	/// <summary>
	/// Service that handles the inbound technical import proxy data.
	/// </summary>
	public class ConfigurationItemImportService
	{
		/// <summary>
		/// Audit entry text for rows that create a new item. The text below it is used when an
		/// existing match is updated.
		/// </summary>
		private const string AUDIT_HISTORY_NEW = "Record created via Configuration Item Integration.";
		private const string AUDIT_HISTORY_UPDATE = "Record updated via Configuration Item Integration.";

		/// <summary>
		/// Backing field for the error buffer. It lives for the whole instance, so text appended
		/// while processing one definition is still present when a later definition reports an
		/// error.
		/// </summary>
		private StringBuilder innerErrorMessage;
		/// <summary>
		/// The getter creates the buffer on first read, so callers can append without a null check.
		/// Setting it to null makes the next read start with a fresh, empty buffer.
		/// </summary>
		private StringBuilder InnerErrorMessage
		{
			get
			{
				if (innerErrorMessage == null)
				{
					innerErrorMessage = new StringBuilder();
				}

				return innerErrorMessage;
			}
			set
			{
				innerErrorMessage = value;
			}
		}

		#region Public Methods
		/// <summary>
		/// Processes each definition returned by GetDefinitionsToRun on its own. An exception from
		/// one definition is caught and reported, and the loop continues with the next definition.
		/// </summary>
		public void PerformConfigurationItemImport()
		{
			// Taken once before the loop, so every definition that succeeds in this run is stamped
			// with the run's start time, not with the time its own import finished.
			DateTime transactionDateTime = DateTime.Now;
			// Requests the defaults' status label, type name and owner display names and emails
			// along with each definition. The import falls back to these values when a source
			// column is empty.
			ConfigurationItemIntegrationDefinitionLoadSpan ls = new ConfigurationItemIntegrationDefinitionLoadSpan(true);
			ls.DefaultConfigurationItemStatus.Label.Load = true;
			ls.DefaultConfigurationItemType.Name.Load = true;
			ls.DefaultCustomerOwner.DisplayName.Load = true;
			ls.DefaultCustomerOwner.EmailAddress.Load = true;
			ls.DefaultRepOwner.DisplayName.Load = true;
			ls.DefaultRepOwner.EmailAddress.Load = true;

			ConfigurationItemIntegrationDefinitionCollection definitions = ConfigurationItemIntegrationDefinitionCollectionService.GetDefinitionsToRun(ls);
			foreach (ConfigurationItemIntegrationDefinition definition in definitions)
			{
				try
				{
					// If DoImport throws, the save below is skipped. The definition then keeps its
					// OverrideSchedule flag and its previous DateTimeLastSync.
					DoImport(definition);

					definition.OverrideSchedule = false;
					definition.DateTimeLastSync = transactionDateTime;

					ConfigurationItemIntegrationDefinitionService.Save(definition);
				}
				catch (Exception e)
				{
					// Appends this failure and its inner-exception chain to the shared buffer. The
					// event then carries the whole buffer, including messages and skipped-row
					// notes left there by earlier definitions.
					GetExceptionMessage(e, "Error occurred performing ConfigurationItem Import");

					if (this.InnerErrorMessage.Length > 0)
					{
						OnConfigurationItemImportError(new ConfigurationItemImportErrorEventArgs(new FenvoliaException(this.InnerErrorMessage.ToString())));
					}
				}
			}
		}

		/// <summary>
		/// Performs the ConfigurationItem import.
		/// </summary>
		/// <param name="definition">The definition.</param>
		public void DoImport(ConfigurationItemIntegrationDefinition definition)
		{
			// The proxy is disposed as soon as the query returns. The result set is held in memory
			// and processed row by row after the connection work is done.
			DataSet rdbData = null;
			using (CustomerProxyService proxy = new CustomerProxyService())
			{
				rdbData = proxy.GetRdbColumns(this.GetConnectionString(definition), definition.SQLQuery);
			}

			// Only the first table of the result is read. A null result or an empty first table
			// makes the import do nothing for this definition.
			if (rdbData != null && rdbData.Tables[0].Rows.Count > 0)
			{
				// One two-column table (field id, value) is reused for every row. It is cleared
				// before each row, so only that row's custom values are sent to the proxy.
				DataSet customFieldDataSet = new DataSet();
				customFieldDataSet.Tables.Add(new DataTable());
				customFieldDataSet.Tables[0].Columns.Add("ID_FIELD");
				customFieldDataSet.Tables[0].Columns.Add("DATA");

				int ignoredRecordCount = 0;
				foreach (DataRow dr in rdbData.Tables[0].Rows)
				{
					// The name column is the required key. A row whose name is DBNull or empty
					// text is not imported and only adds to the skipped count.
					if (!(dr[definition.ConfigurationItemNameColumn] is DBNull)
						&& dr[definition.ConfigurationItemNameColumn].ToString() != String.Empty)
					{
						// This ConfigurationItem was imported from this definition, so grab it if it exists
						ConfigurationItem configurationItem = this.GetConfigurationItemMatch(definition, dr);

						// If record is not found create one, otherwise update data
						if (configurationItem != null)
						{
							// An item found again in the source loses its pending-deletion flag,
							// so it stays active after this run.
							configurationItem.PendingDeletion = false;

							configurationItem.Name = dr[definition.ConfigurationItemNameColumn].ToString();

							// On update, type, status and owner are overwritten only when the
							// definition maps them. Otherwise the values already stored on the
							// item are kept.
							if (definition.MapConfigurationItemType)
							{
								configurationItem.Type = this.GetImportConfigurationItemType(dr, definition);
							}

							if (definition.MapConfigurationItemStatus)
							{
								configurationItem.Status = this.GetImportConfigurationItemStatus(dr, definition);
							}

							if (definition.MapOwner)
							{
								// Owners
								if (definition.MapOwnerType == EntityTypes.Customer)
								{
									configurationItem.PrimaryCustomerOwner = this.GetImportCustomerOwner(dr, definition);
									configurationItem.PrimaryRepOwner = new SupportRepresentative();
								}
								else
								{
									configurationItem.PrimaryRepOwner = this.GetImportRepOwner(dr, definition);
									configurationItem.PrimaryCustomerOwner = new Customer();
								}
							}

							// Source values that are DBNull do not overwrite the existing field
							// values here, so an updated item keeps its earlier location, key or
							// dates in that case.
							this.FillMappedValues(configurationItem, dr, definition.MappedColumns);

							// DataSet.Clear removes the rows but keeps the two columns, so the
							// table can be refilled for this row.
							customFieldDataSet.Clear();
							this.FillMappedCustomFieldValues(configurationItem, dr, customFieldDataSet, definition.MappedCustomFieldColumns);

							// Save runs before the custom-field update because those values are
							// sent keyed on the item's Identifier. Save may also change the item's
							// name to resolve a duplicate.
							this.Save(configurationItem);
							using (CustomFieldProxyService proxy = new CustomFieldProxyService())
							{
								proxy.UpdateCustomFieldValues(
									configurationItem.Identifier.ToString(),
									CustomCollectionType.CONFIGURATION_ITEMS,
									customFieldDataSet);
							}

							// The audit entry uses a new empty SupportRepresentative as its owner
							// and the local time when the row finished.
							ConfigurationItemAuditHistoryService.Save(new ConfigurationItemAuditHistory
							{
								Owner = new SupportRepresentative(),
								ConfigurationItem = configurationItem,
								CreatedDate = DateTime.Now,
								Entry = AUDIT_HISTORY_UPDATE
							});
						}
						else
						{
							// A new Guid and the Integration source are set here. Together with
							// the definition link set below, the source is what
							// GetConfigurationItemMatch filters on, so later runs can find this
							// item again.
							configurationItem = new ConfigurationItem();
							configurationItem.Guid = Guid.NewGuid();
							configurationItem.Source = ConfigurationItemSource.Integration;

							configurationItem.Name = dr[definition.ConfigurationItemNameColumn].ToString();

							// New items always get a type and status, even when mapping is off.
							// The helpers then return the definition's defaults.
							configurationItem.Type = this.GetImportConfigurationItemType(dr, definition);
							configurationItem.Status = this.GetImportConfigurationItemStatus(dr, definition);

							// Any owner type other than Customer takes the support-representative
							// path. Unlike the update branch, the owner is set here even when
							// MapOwner is false, and the helper then returns the default owner.
							if (definition.MapOwnerType == EntityTypes.Customer)
							{
								configurationItem.PrimaryCustomerOwner = this.GetImportCustomerOwner(dr, definition);
							}
							else
							{
								configurationItem.PrimaryRepOwner = this.GetImportRepOwner(dr, definition);
							}

							this.FillMappedValues(configurationItem, dr, definition.MappedColumns);

							customFieldDataSet.Clear();
							this.FillMappedCustomFieldValues(configurationItem, dr, customFieldDataSet, definition.MappedCustomFieldColumns);

							// Links the item to the definition through a fresh object built from
							// its Identifier, with a span that loads only the Label, instead of
							// attaching the fully loaded definition.
							ConfigurationItemIntegrationDefinitionLoadSpan defLS = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
							defLS.Label.Load = true;
							configurationItem.IntegrationDefinition = new ConfigurationItemIntegrationDefinition(definition.Identifier, defLS);

							this.Save(configurationItem);
							using (CustomFieldProxyService proxy = new CustomFieldProxyService())
							{
								proxy.UpdateCustomFieldValues(
									configurationItem.Identifier.ToString(),
									CustomCollectionType.CONFIGURATION_ITEMS,
									customFieldDataSet);
							}

							ConfigurationItemAuditHistoryService.Save(new ConfigurationItemAuditHistory
							{
								Owner = new SupportRepresentative(),
								ConfigurationItem = configurationItem,
								CreatedDate = DateTime.Now,
								Entry = AUDIT_HISTORY_NEW
							});
						}
					}
					else
					{
						// Rows skipped for a missing name are only counted. The total is appended
						// to the buffer once, after all rows are processed.
						ignoredRecordCount++;
					}
				}
				if (ignoredRecordCount > 0)
				{
					// The note goes into the shared buffer and becomes visible only when that
					// buffer is raised through the error event.
					InnerErrorMessage.AppendFormat("{0} records were skiped because the column mapped for name did not contain a valid value.{1}", ignoredRecordCount, Environment.NewLine);
				}
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Gets the connection string.
		/// </summary>
		/// <param name="definition">The definition.</param>
		/// <returns></returns>
		private string GetConnectionString(ConfigurationItemIntegrationDefinition definition)
		{
			// Adds a trailing semicolon when one is missing, so the pairs appended below stay
			// separate. For example, "Server=s;Database=d" becomes "Server=s;Database=d;User
			// Id=u;Password=p;".
			StringBuilder connectionStringBuilder = new StringBuilder(definition.ConnectionString);
			connectionStringBuilder.Append(connectionStringBuilder.ToString().EndsWith(";") ? String.Empty : ";");
			// The stored password is Base64 and decoded as UTF-8. It is decoded before the
			// authentication branch, so an invalid Base64 value throws even when Windows
			// authentication is used.
			string passwordDecoded = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(definition.Password));

			if (definition.WindowsAuthentication)
			{
				// The check ignores case, so a stored string that already contains any casing of
				// trusted_connection does not get a second key.
				if (!connectionStringBuilder.ToString().ToLower().Contains("trusted_connection"))
				{
					connectionStringBuilder.Append("Trusted_Connection=True;");
				}
			}
			else
			{
				// An empty user name or an empty decoded password is left out instead of being
				// appended as an empty key.
				connectionStringBuilder.Append(definition.User == String.Empty ? String.Empty : string.Format("User Id={0};", definition.User));
				connectionStringBuilder.Append(passwordDecoded == String.Empty ? String.Empty : string.Format("Password={0};", passwordDecoded));
			}

			return connectionStringBuilder.ToString();
		}

		/// <summary>
		/// Gets the matching ConfigurationItem
		/// </summary>
		/// <param name="definition"></param>
		/// <param name="drConfigurationItem"></param>
		/// <returns></returns>
		private ConfigurationItem GetConfigurationItemMatch(ConfigurationItemIntegrationDefinition definition, DataRow drConfigurationItem)
		{
			// All filters are AND filters. The first two always restrict candidates to items whose
			// source is Integration and that are linked to this definition, so items created
			// elsewhere are never updated.
			EntityQuery searchFilters = new EntityQuery();
			EntityQuery.SearchFilterCriteria searchFilter = new EntityQuery.SearchFilterCriteria();

			// This is an import from this IntegrationDefinition
			searchFilter.IsAndFilter = true;
			searchFilter.PropertyName = "Source";
			searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
			searchFilter.Value = ConfigurationItemSource.Integration;
			searchFilters.SearchFilters.Add(searchFilter);
			searchFilter = new EntityQuery.SearchFilterCriteria();
			searchFilter.IsAndFilter = true;
			searchFilter.PropertyName = "IntegrationDefinition.Identifier";
			searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
			searchFilter.Value = definition.Identifier;
			searchFilters.SearchFilters.Add(searchFilter);

			string validatedFieldValue = null;

			// SyncFields is a bit mask, and each enabled flag adds one more equality filter. For
			// example, with only the Name and Type flags set, a candidate must match both the
			// row's name and its type name.
			if ((definition.SyncFields & ConfigurationItemIntegrationFields.Name) > 0)
			{
				searchFilter = new EntityQuery.SearchFilterCriteria();
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "Name";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = drConfigurationItem[definition.ConfigurationItemNameColumn].ToString();
				searchFilters.SearchFilters.Add(searchFilter);
			}

			if ((definition.SyncFields & ConfigurationItemIntegrationFields.Type) > 0)
			{
				searchFilter = new EntityQuery.SearchFilterCriteria();
				// A DBNull or empty type value falls back to the default type name. That is the
				// name GetImportConfigurationItemType looks up for such rows when type mapping is
				// on.
				validatedFieldValue = drConfigurationItem[definition.ConfigurationItemTypeColumn] is DBNull ? string.Empty : drConfigurationItem[definition.ConfigurationItemTypeColumn].ToString();
				if (validatedFieldValue == string.Empty)
				{
					validatedFieldValue = definition.DefaultConfigurationItemType.Name;
				}
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "Type.Name";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = validatedFieldValue;
				searchFilters.SearchFilters.Add(searchFilter);
			}

			if ((definition.SyncFields & ConfigurationItemIntegrationFields.Status) > 0)
			{
				searchFilter = new EntityQuery.SearchFilterCriteria();
				// Same fallback for status: a missing value is compared against the default status
				// label.
				validatedFieldValue = drConfigurationItem[definition.ConfigurationItemStatusColumn] is DBNull ? string.Empty : drConfigurationItem[definition.ConfigurationItemStatusColumn].ToString();
				if (validatedFieldValue == string.Empty)
				{
					validatedFieldValue = definition.DefaultConfigurationItemStatus.Label;
				}
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "Status.Label";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = validatedFieldValue;
				searchFilters.SearchFilters.Add(searchFilter);
			}

			if ((definition.SyncFields & ConfigurationItemIntegrationFields.Owner) > 0)
			{
				// If any one of first name, last name or email is missing, all three filter values
				// come from the default owner instead of mixing row and default values.
				bool usingDefaultOwner = false;
				if (drConfigurationItem[definition.OwnerFirstNameColumn] is DBNull || drConfigurationItem[definition.OwnerFirstNameColumn].ToString() == string.Empty
				 || drConfigurationItem[definition.OwnerLastNameColumn] is DBNull || drConfigurationItem[definition.OwnerLastNameColumn].ToString() == string.Empty
				 || drConfigurationItem[definition.OwnerEmailColumn] is DBNull || drConfigurationItem[definition.OwnerEmailColumn].ToString() == string.Empty)
				{
					usingDefaultOwner = true;
				}

				// Owner types other than Customer and SupportRepresentative add no owner filters,
				// even when the Owner flag is set.
				if (definition.MapOwnerType == EntityTypes.Customer)
				{
					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryCustomerOwner.FirstName";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultCustomerOwner.FirstName : drConfigurationItem[definition.OwnerFirstNameColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);

					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryCustomerOwner.LastName";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultCustomerOwner.LastName : drConfigurationItem[definition.OwnerLastNameColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);

					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryCustomerOwner.EmailAddress";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultCustomerOwner.EmailAddress : drConfigurationItem[definition.OwnerEmailColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);
				}
				else if (definition.MapOwnerType == EntityTypes.SupportRepresentative)
				{
					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryRepOwner.FirstName";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultRepOwner.FirstName : drConfigurationItem[definition.OwnerFirstNameColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);

					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryRepOwner.LastName";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultRepOwner.LastName : drConfigurationItem[definition.OwnerLastNameColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);

					searchFilter = new EntityQuery.SearchFilterCriteria();
					searchFilter.IsAndFilter = true;
					searchFilter.PropertyName = "PrimaryRepOwner.EmailAddress";
					searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
					searchFilter.Value = usingDefaultOwner ? definition.DefaultRepOwner.EmailAddress : drConfigurationItem[definition.OwnerEmailColumn].ToString();
					searchFilters.SearchFilters.Add(searchFilter);
				}
			}

			// MappedColumns holds "column,code" pairs separated by semicolons, and the code is
			// matched against the field constants. An entry without a comma, or a code that is not
			// an integer, throws here and aborts this definition's import.
			string[] mappedColumnSets = definition.MappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string colSet in mappedColumnSets)
			{
				string[] cols = colSet.Split(',');
				string colName = cols[0];

				switch (int.Parse(cols[1]))
				{
					case ConfigurationItemIntegrationFields.Location:
						{
							if ((definition.SyncFields & ConfigurationItemIntegrationFields.Location) > 0)
							{
								searchFilter = new EntityQuery.SearchFilterCriteria();
								searchFilter.IsAndFilter = true;
								searchFilter.PropertyName = "Location";
								// A DBNull source value matches items whose property is null,
								// using the IsDBNull condition rather than an empty string.
								if (drConfigurationItem[colName] is DBNull)
								{
									searchFilter.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
									searchFilter.Value = null;
								}
								else
								{
									searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
									searchFilter.Value = drConfigurationItem[colName].ToString();
								}
								searchFilters.SearchFilters.Add(searchFilter);
							}

							break;
						}
					case ConfigurationItemIntegrationFields.SynchronizationKey:
						{
							if ((definition.SyncFields & ConfigurationItemIntegrationFields.SynchronizationKey) > 0)
							{
								searchFilter = new EntityQuery.SearchFilterCriteria();
								searchFilter.IsAndFilter = true;
								searchFilter.PropertyName = "SynchronizationKey";
								if (drConfigurationItem[colName] is DBNull)
								{
									searchFilter.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
									searchFilter.Value = null;
								}
								else
								{
									searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
									searchFilter.Value = drConfigurationItem[colName].ToString();
								}
								searchFilters.SearchFilters.Add(searchFilter);
							}

							break;
						}
					case ConfigurationItemIntegrationFields.WarrantyEndDate:
						{
							// Date filters compare against the source value's string text, not a
							// parsed date. An exception inside this block, such as a column
							// missing from the row, drops only this filter.
							try
							{
								if ((definition.SyncFields & ConfigurationItemIntegrationFields.WarrantyEndDate) > 0)
								{
									searchFilter = new EntityQuery.SearchFilterCriteria();
									searchFilter.IsAndFilter = true;
									searchFilter.PropertyName = "WarrantyEndDate";
									if (drConfigurationItem[colName] is DBNull)
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
										searchFilter.Value = null;
									}
									else
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
										searchFilter.Value = drConfigurationItem[colName].ToString();
									}
									searchFilters.SearchFilters.Add(searchFilter);
								}
							}
							catch
							{
								// No system logging usage defined yet
							}

							break;
						}
					case ConfigurationItemIntegrationFields.MaintenanceEndDate:
						{
							try
							{
								if ((definition.SyncFields & ConfigurationItemIntegrationFields.MaintenanceEndDate) > 0)
								{
									searchFilter = new EntityQuery.SearchFilterCriteria();
									searchFilter.IsAndFilter = true;
									searchFilter.PropertyName = "MaintenanceEndDate";
									if (drConfigurationItem[colName] is DBNull)
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
										searchFilter.Value = null;
									}
									else
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
										searchFilter.Value = drConfigurationItem[colName].ToString();
									}
									searchFilters.SearchFilters.Add(searchFilter);
								}
							}
							catch
							{
								// No system logging usage defined yet
							}

							break;
						}
					case ConfigurationItemIntegrationFields.LeaseEndDate:
						{
							try
							{
								if ((definition.SyncFields & ConfigurationItemIntegrationFields.LeaseEndDate) > 0)
								{
									searchFilter = new EntityQuery.SearchFilterCriteria();
									searchFilter.IsAndFilter = true;
									searchFilter.PropertyName = "LeaseEndDate";
									if (drConfigurationItem[colName] is DBNull)
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
										searchFilter.Value = null;
									}
									else
									{
										searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
										searchFilter.Value = drConfigurationItem[colName].ToString();
									}
									searchFilters.SearchFilters.Add(searchFilter);
								}
							}
							catch
							{
								// No system logging usage defined yet
							}
							break;
						}
				}
			}

			ConfigurationItem configurationItem = null;

			// The span loads only the listed fields of each candidate. Those are the values
			// present on the item that DoImport then updates.
			ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan(false);
			configurationItemLoadSpan.Name.Load = true;
			configurationItemLoadSpan.Type.Name.Load = true;
			configurationItemLoadSpan.PrimaryOwnerDisplayName.Load = true;
			configurationItemLoadSpan.Location.Load = true;
			configurationItemLoadSpan.WarrantyEndDate.Load = true;
			configurationItemLoadSpan.PendingDeletion.Load = true;
			configurationItemLoadSpan.MaintenanceEndDate.Load = true;

			ConfigurationItemCollection configurationItems;
			configurationItems = ConfigurationItemCollectionService.Get(searchFilters, configurationItemLoadSpan);

			// Exactly one result is required. With two or more matches the method returns null,
			// just as it does with none.
			if (configurationItems.Count == 1)
			{
				configurationItem = configurationItems[0];
			}

			return configurationItem;
		}

		/// <summary>
		/// Fills the mapped values.
		/// </summary>
		/// <param name="importedConfigurationItem">The imported configuration item.</param>
		/// <param name="row">The row.</param>
		/// <param name="mappedColumns">The mapped columns.</param>
		private void FillMappedValues(ConfigurationItem importedConfigurationItem, DataRow row, string mappedColumns)
		{
			// Uses the same "column,code" format as the matching step. Codes that match none of
			// the five cases are ignored.
			string[] mappedColumnSets = mappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string colSet in mappedColumnSets)
			{
				string[] cols = colSet.Split(',');
				string colName = cols[0];

				switch (int.Parse(cols[1]))
				{
					case ConfigurationItemIntegrationFields.Location:
						{
							if (!(row[colName] is DBNull))
							{
								importedConfigurationItem.Location = row[colName].ToString();
							}

							break;
						}

					case ConfigurationItemIntegrationFields.SynchronizationKey:
						{

							if (!(row[colName] is DBNull))
							{
								importedConfigurationItem.SynchronizationKey = row[colName].ToString();
							}

							break;
						}
					case ConfigurationItemIntegrationFields.WarrantyEndDate:
						{
							if (!(row[colName] is DBNull))
							{
								try
								{
									// DateTime.Parse uses the current culture. Text it cannot
									// parse is swallowed, and the item keeps its previous date.
									importedConfigurationItem.WarrantyEndDate = DateTime.Parse(row[colName].ToString());
								}
								catch
								{
									// No system logging usage defined yet.  If this error is not handeld then the configuration item will fail to import so let it slide for now.
								}
							}

							break;
						}
					case ConfigurationItemIntegrationFields.MaintenanceEndDate:
						{
							if (!(row[colName] is DBNull))
							{
								try
								{
									importedConfigurationItem.MaintenanceEndDate = DateTime.Parse(row[colName].ToString());
								}
								catch
								{
									// No system logging usage defined yet.  If this error is not handeld then the configuration item will fail to import so let it slide for now.
								}
							}

							break;
						}
					case ConfigurationItemIntegrationFields.LeaseEndDate:
						{
							if (!(row[colName] is DBNull))
							{
								try
								{
									importedConfigurationItem.LeaseEndDate = DateTime.Parse(row[colName].ToString());
								}
								catch
								{
									// No system logging usage defined yet.  If this error is not handeld then the configuration item will fail to import so let it slide for now.
								}
							}

							break;
						}
				}
			}
		}

		/// <summary>
		/// Fills the mapped custom field values.
		/// </summary>
		/// <param name="importedConfigurationItem">The imported configuration item.</param>
		/// <param name="row">The row.</param>
		/// <param name="customFields">The custom fields.</param>
		/// <param name="mappedColumns">The mapped columns.</param>
		private void FillMappedCustomFieldValues(ConfigurationItem importedConfigurationItem, DataRow row, DataSet customFields, string mappedColumns)
		{
			// the dataset will just be sent to the proxy and inserted if the values dont yet exist
			// It will update as long as the custom fields are mapped, otherwise nothing will be touched on an update

			string[] mappedColumnSets = mappedColumns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			// Entries are "column,fieldId" or "column,fieldId,collectionId". Any exception, such
			// as a one-part entry or a column missing from the row, skips only that entry.
			foreach (string colSet in mappedColumnSets)
			{
				string[] cols = colSet.Split(',');
				string colName = cols[0];
				try
				{
					// testing to ensure mapped column is correct type
					// nameCol,FieldID,CollectionID
					if (cols.Length > 2)
					{
						// A three-part entry is added only when its collection id equals the item
						// type's custom field collection. For example, "Serial,12,3" sends field
						// 12 only for a type whose CustomFieldCollectionIdentifier is 3.
						int customFieldID = 0;
						int colTypeID = 0;
						// check to ensure custom field belongs to the configurationItem's type collection
						if (!string.IsNullOrEmpty(cols[1])
							&& int.TryParse(cols[1], out customFieldID)
							&& int.TryParse(cols[2], out colTypeID)
							&& customFieldID > 0
							&& colTypeID > 0
							&& importedConfigurationItem.Type.CustomFieldCollectionIdentifier == colTypeID)
						{
							DataRow customFieldRow = customFields.Tables[0].NewRow();
							customFieldRow["ID_FIELD"] = cols[1];
							// The value is stored as text, so a DBNull source value is sent as an
							// empty string.
							customFieldRow["DATA"] = row[colName].ToString();
							customFields.Tables[0].Rows.Add(customFieldRow);
						}
					}
					else
					{
						// A two-part entry is added for any type, provided the field id parses to
						// a positive integer.
						int customFieldID = 0;
						if (!string.IsNullOrEmpty(cols[1])
							&& int.TryParse(cols[1], out customFieldID)
							&& customFieldID > 0)
						{
							DataRow customFieldRow = customFields.Tables[0].NewRow();
							customFieldRow["ID_FIELD"] = cols[1];
							customFieldRow["DATA"] = row[colName].ToString();
							customFields.Tables[0].Rows.Add(customFieldRow);
						}
					}
				}
				catch
				{
					// No system logging usage defined yet
				}
			}
		}

		/// <summary>
		/// Gets the import type.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="definition">The definition.</param>
		/// <returns></returns>
		private ConfigurationItemType GetImportConfigurationItemType(DataRow row, ConfigurationItemIntegrationDefinition definition)
		{
			// Resolves the type in order: look it up by name (the row value or the default name);
			// otherwise create it when CreateType is set and the row has a value; otherwise fall
			// back to the default type's Identifier.
			ConfigurationItemTypeLoadSpan typeLoadSpan = new ConfigurationItemTypeLoadSpan();
			typeLoadSpan.Name.Load = true;
			typeLoadSpan.PendingDeletion.Load = true;
			typeLoadSpan.CustomFieldCollectionIdentifier.Load = true;

			ConfigurationItemType configurationType = null;

			if (definition.MapConfigurationItemType)
			{
				string typeName;

				if (row[definition.ConfigurationItemTypeColumn] is DBNull || row[definition.ConfigurationItemTypeColumn].ToString() == String.Empty)
				{
					typeName = definition.DefaultConfigurationItemType.Name;
				}
				else
				{
					typeName = row[definition.ConfigurationItemTypeColumn].ToString();
				}

				EntityQuery searchFilters = new EntityQuery
				{
					SearchFilters = 
					{
						new EntityQuery.SearchFilterCriteria(
						"Name", EntityQuery.SearchFilterCondition.Is, typeName)
					}
				};

				ConfigurationItemTypeCollection types;

				types = ConfigurationItemTypeCollectionService.Get(searchFilters, typeLoadSpan, true);

				if (types.Count > 0)
				{
					// When several types share the name, the first result is used.
					configurationType = types[0];

					// A matched type flagged for deletion has the flag cleared and is saved right
					// away.
					if (configurationType.PendingDeletion)
					{
						configurationType.PendingDeletion = false;
						ConfigurationItemTypeService.Save(configurationType);
					}
				}
				else if (definition.CreateType
					&& !(row[definition.ConfigurationItemTypeColumn] is DBNull)
					&& row[definition.ConfigurationItemTypeColumn].ToString() != String.Empty)
				{
					ConfigurationItemType newType = new ConfigurationItemType();
					newType.Name = row[definition.ConfigurationItemTypeColumn].ToString();

					// A new type gets the first image flagged IsDefault, if one exists. Otherwise
					// its relationship image is left unset.
					ConfigurationItemTypeImageCollection images = ConfigurationItemTypeImageCollectionService.Get(
						new EntityQuery
						{
							SearchFilters =
							{
								new EntityQuery.SearchFilterCriteria("IsDefault", EntityQuery.SearchFilterCondition.IsTrue, null)
							}
						},
						new ConfigurationItemTypeImageLoadSpan());

					if (images.Count > 0)
					{
						newType.DefaultRelationshipImage = images[0];
					}

					ConfigurationItemTypeService.Save(newType);
					configurationType = newType;
				}
				else
				{
					configurationType = new ConfigurationItemType(definition.DefaultConfigurationItemType.Identifier, typeLoadSpan);
				}
			}
			else
			{
				// With type mapping off, the default type is built from its Identifier, and the
				// row's type column is not read at all.
				configurationType = new ConfigurationItemType(definition.DefaultConfigurationItemType.Identifier, typeLoadSpan);
			}

			return configurationType;
		}

		/// <summary>
		/// Gets the import configuration item status.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="definition">The definition.</param>
		/// <returns></returns>
		private ConfigurationItemStatus GetImportConfigurationItemStatus(DataRow row, ConfigurationItemIntegrationDefinition definition)
		{
			// Resolves the status with the same order as the type: match by label, then create
			// when allowed, then use the default.
			ConfigurationItemStatusLoadSpan statusLoadSpan = new ConfigurationItemStatusLoadSpan();
			statusLoadSpan.Label.Load = true;

			ConfigurationItemStatus status = null;

			if (definition.MapConfigurationItemStatus)
			{
				string statusLabel;

				if (row[definition.ConfigurationItemStatusColumn] is DBNull || row[definition.ConfigurationItemStatusColumn].ToString() == String.Empty)
				{
					statusLabel = definition.DefaultConfigurationItemStatus.Label;
				}
				else
				{
					statusLabel = row[definition.ConfigurationItemStatusColumn].ToString();
				}

				EntityQuery searchFilters = new EntityQuery
				{
					SearchFilters = 
					{
						new EntityQuery.SearchFilterCriteria(
						"Label", EntityQuery.SearchFilterCondition.Is, statusLabel)
					}
				};

				ConfigurationItemStatusCollection statuses;

				statuses = ConfigurationItemStatusCollectionService.Get(searchFilters, statusLoadSpan, true);

				if (statuses.Count > 0)
				{
					status = statuses[0];

					// A matched status flagged for deletion has the flag cleared and is saved
					// before it is used.
					if (status.PendingDeletion)
					{
						status.PendingDeletion = false;
						ConfigurationItemStatusService.Save(status);
					}
				}
				else if (definition.CreateStatus
					&& !(row[definition.ConfigurationItemStatusColumn] is DBNull)
					&& row[definition.ConfigurationItemStatusColumn].ToString() != String.Empty)
				{
					// The new status gets only the row's label before it is saved.
					ConfigurationItemStatus newStatus = new ConfigurationItemStatus();
					newStatus.Label = row[definition.ConfigurationItemStatusColumn].ToString();
					ConfigurationItemStatusService.Save(newStatus);
					status = newStatus;
				}
				else
				{
					status = new ConfigurationItemStatus(definition.DefaultConfigurationItemStatus.Identifier, statusLoadSpan);
				}
			}
			else
			{
				status = new ConfigurationItemStatus(definition.DefaultConfigurationItemStatus.Identifier, statusLoadSpan);
			}

			return status;
		}

		/// <summary>
		/// Gets the import customer owner.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="definition">The definition.</param>
		/// <returns>The Customer</returns>
		private Customer GetImportCustomerOwner(DataRow row, ConfigurationItemIntegrationDefinition definition)
		{
			Customer customer = null;

			if (definition.MapOwner)
			{
				// DBNull name or email columns are passed as empty strings. The
				// CreateCustomerOwner flag is passed to the lookup as well.
				customer = CustomerService.GetCustomerByFirstLastEmail(new Customer
				{
					FirstName = row[definition.OwnerFirstNameColumn] is DBNull ? string.Empty : row[definition.OwnerFirstNameColumn].ToString(),
					LastName = row[definition.OwnerLastNameColumn] is DBNull ? string.Empty : row[definition.OwnerLastNameColumn].ToString(),
					EmailAddress = row[definition.OwnerEmailColumn] is DBNull ? string.Empty : row[definition.OwnerEmailColumn].ToString(),
					Source = Fenvolia.cSupport.Entities.CustomerSource.Integration,
					ApprovedToAccessEUD = false
				},
				definition.CreateCustomerOwner);

				// A result marked IsNew counts as no existing customer when creation is not
				// allowed, and the default customer owner is used instead.
				if (customer.IsNew && !definition.CreateCustomerOwner)
				{
					customer = new Customer(definition.DefaultCustomerOwner.Identifier);
				}
			}
			else
			{
				customer = new Customer(definition.DefaultCustomerOwner.Identifier);
			}

			return customer;
		}

		/// <summary>
		/// Gets the import rep owner.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="definition">The definition.</param>
		/// <returns></returns>
		private SupportRepresentative GetImportRepOwner(DataRow row, ConfigurationItemIntegrationDefinition definition)
		{
			SupportRepresentative supportRep = null;

			if (definition.MapOwner)
			{
				// Looks for a representative whose first name, last name and email all equal the
				// row values and who is not pending deletion. A DBNull column is compared as empty
				// text.
				EntityQuery searchFilters = new EntityQuery();
				EntityQuery.SearchFilterCriteria searchFilter = new EntityQuery.SearchFilterCriteria();

				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "FirstName";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = row[definition.OwnerFirstNameColumn].ToString();
				searchFilters.SearchFilters.Add(searchFilter);

				searchFilter = new EntityQuery.SearchFilterCriteria();
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "LastName";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = row[definition.OwnerLastNameColumn].ToString();
				searchFilters.SearchFilters.Add(searchFilter);

				searchFilter = new EntityQuery.SearchFilterCriteria();
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "EmailAddress";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.Is;
				searchFilter.Value = row[definition.OwnerEmailColumn].ToString();
				searchFilters.SearchFilters.Add(searchFilter);

				searchFilter = new EntityQuery.SearchFilterCriteria();
				searchFilter.IsAndFilter = true;
				searchFilter.PropertyName = "PendingDeletion";
				searchFilter.Condition = EntityQuery.SearchFilterCondition.IsFalse;
				searchFilters.SearchFilters.Add(searchFilter);

				SupportRepresentativeLoadSpan repLoadSpan = new SupportRepresentativeLoadSpan();
				repLoadSpan.DisplayName.Load = true;
				repLoadSpan.EmailAddress.Load = true;

				SupportRepresentativeCollection supportReps;
				supportReps = SupportRepresentativeCollectionService.Get(searchFilters, repLoadSpan);

				// The first of several matches is used. No representative is ever created here;
				// when nothing matches, the default rep owner is used.
				if (supportReps.Count > 0)
				{
					supportRep = supportReps[0];
				}
				else
				{
					supportRep = new SupportRepresentative(definition.DefaultRepOwner.Identifier);
				}
			}
			else
			{
				supportRep = new SupportRepresentative(definition.DefaultRepOwner.Identifier);
			}

			return supportRep;
		}

		/// <summary>
		/// Saves the configuration item.
		/// </summary>
		/// <param name="configurationItem">The configurationItem.</param>
		private void Save(ConfigurationItem configurationItem)
		{
			// Retries the save after each DuplicateEntryException, suffixing the original name
			// with a counter. For example, "Router" becomes "Router (1)", then "Router (2)".
			// Suffixes do not stack because each one is built from the original name. Other
			// exceptions propagate to the caller.
			int i = 0;
			bool notSaved = false;
			string originalName = configurationItem.Name;
			do
			{
				try
				{
					ConfigurationItemService.Save(configurationItem);
					notSaved = false;
				}
				catch (DuplicateEntryException)
				{
					i++;
					notSaved = true;
					configurationItem.Name = string.Format("{0} ({1})", originalName, i);
				}
			}
			while (notSaved == true);
		}
		#endregion

		#region EventHander
		public event ConfigurationItemImportErrorHandler ConfigurationItemImportProcessError;
		/// <summary>
		/// Raises the event only when there is at least one subscriber.
		/// </summary>
		private void OnConfigurationItemImportError(ConfigurationItemImportErrorEventArgs e)
		{
			if (ConfigurationItemImportProcessError != null)
			{
				ConfigurationItemImportProcessError(this, e);
			}
		}
		#endregion

		#region Helper Methods
		/// <summary>
		/// Writes the byline and the top-level message, then a blank line. Each inner exception is
		/// added with its full ToString text, which includes its type and stack trace, followed by
		/// a blank line.
		/// </summary>
		private void GetExceptionMessage(Exception ex, string byline)
		{
			this.InnerErrorMessage.AppendFormat("{0}: {1}", byline, ex.Message);
			this.InnerErrorMessage.Append(Environment.NewLine);
			this.InnerErrorMessage.Append(Environment.NewLine);
			for (Exception subEx = ex.InnerException; subEx != null; subEx = subEx.InnerException)
			{
				this.InnerErrorMessage.Append(subEx.ToString());
				this.InnerErrorMessage.Append(Environment.NewLine);
				this.InnerErrorMessage.Append(Environment.NewLine);
			}
		}
		#endregion
	}
}
