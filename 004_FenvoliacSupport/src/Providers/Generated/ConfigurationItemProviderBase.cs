using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    /// Class that encapsulates all data logic necessary to retrieve, insert,
    /// update and duplicate check the <see cref="ConfigurationItem"/> entities.
    /// </summary>
    internal abstract class ConfigurationItemProviderBase : ProviderBase
    {
        #region Provider methods

        /// <summary>
        /// Gets the identified <see cref="ConfigurationItem">ConfigurationItem</see>.
        /// </summary>
        /// <param name="identifier">
        /// The unique identifier of the entity record with which to
        /// populate the entity. Must be a value greater then 0.
        /// </param>
        /// <param name="loadSpan">Defines the load span of properties that are to be loaded into the entity.</param>
        /// <returns>The identified <see cref="ConfigurationItem">ConfigurationItem</see> entity.</returns>
        internal virtual ConfigurationItem Get(int identifier, ConfigurationItemLoadSpan loadSpan)
        {
            // The identifier and the load span are both checked before any entity is created or
            // any SQL is sent, so a bad argument fails here rather than surfacing later as a
            // database error or an empty result.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The new entity holds only the identifier and the load span. Load fills it through
            // the identifier-filtered overload, which throws EntryNotFoundException when no row
            // matches, so Get returns either a populated entity or throws, and never returns null
            // on its normal path.
            ConfigurationItem configurationItem = new ConfigurationItem(identifier, loadSpan);

            return Load(configurationItem);
        }

        /// <summary>
        /// Fills the supplied <paramref name="configurationItem"/> with its persisted values.
        /// </summary>
        /// <param name="configurationItem">
        /// The entity to fill with persisted information. The <see cref="ConfigurationItemBase.Identifier"/> property must be set.
        /// </param>
        /// <exception cref="ArgumentNullException">If the <paramref name="configurationItem"/> parameters are null.</exception>
        /// <exception cref="EntryNotFoundException">If the item could not be found in the database.</exception>
        /// <exception cref="ArgumentException">If the <see cref="ConfigurationItemBase.Identifier"/> property is not greater than 0.</exception>
        internal virtual void Fill( Fenvolia.cSupport.Entities.Generated.ConfigurationItemBase configurationItem )
        {
            // The returned entity is ignored because LoadFromReader writes the values into the
            // very object passed in. The argument must be a ConfigurationItem at run time, since
            // the private Load casts it to that type before reading, and its Identifier is the
            // value the WHERE condition matches.
            Load( configurationItem );
        }

        /// <summary>
        /// Inserts the supplied <paramref name="configurationItem"/> into the persistence layer.
        /// </summary>
        /// <param name="configurationItem">The <see cref="ConfigurationItem">ConfigurationItem</see> to insert.</param>
        internal virtual void Insert(ConfigurationItem configurationItem)
        {
            // The public entry always allows one retry. The private overload passes false when it
            // calls itself, so a second failure with the same error number is rethrown instead of
            // looping.
            this.Insert(configurationItem, true);
        }

        private void Insert(ConfigurationItem configurationItem, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItem, "configurationItem", false);
            ValidateLoadSpan(configurationItem.LoadSpan, "configurationItem.LoadSpan");

            // Stays 0 until the output parameter is read after a successful Execute. It reaches
            // SetIdentifier only on the path that leaves the try block without taking a retry.
            int identifier = 0;

            try
            {
                StringBuilder insertSql = new StringBuilder("INSERT INTO ");
                insertSql.Append(DataDefinitionsBase.Table);

                // When the load span has no dirty property, the column list is skipped and the
                // DEFAULT VALUES branch is taken, so the database supplies every column of the new
                // row.
                if ( configurationItem.LoadSpan.IsDirty )
                {
                    insertSql.Append(" (");

                    // Kept apart from insertSql and appended only after the column list is closed,
                    // so both lists can grow in a single pass over the properties.
                    StringBuilder values = new StringBuilder(" VALUES (");


		            // Each dirty property adds three things together: a parameter, a bracketed
		            // column name with a trailing comma, and the matching placeholder with a
		            // trailing comma. A property whose load span state is not Dirty is left out of
		            // the statement, so its column gets whatever the table supplies for it.
		            if (configurationItem.LoadSpan.Name.State == LoadSpanState.Dirty)
		            {
                        // A null string is sent as DBNull.Value, so the column is stored as NULL.
                        // LoadFromReader later turns that NULL into string.Empty, so a null Name
                        // comes back as an empty string after a reload.
                        if (configurationItem.Name == null)
                        {
                            DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Name",  DataDefinitionsBase.NameColumn, configurationItem.Name);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Name);
			            values.Append("@Name,");
		            }

		            if (configurationItem.LoadSpan.Guid.State == LoadSpanState.Dirty)
		            {
                        // Guid.Empty counts as no value and is stored as NULL. LoadFromReader uses
                        // Guid.Empty as its default for a NULL column, so the empty Guid
                        // round-trips unchanged.
                        if (configurationItem.Guid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid",  DataDefinitionsBase.GuidColumn, configurationItem.Guid);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
			            values.Append("@Guid,");
		            }

		            // Description and Location follow the same null-to-NULL rule. Their
		            // descriptors differ: Description is an NString with no size, and Location is
		            // a String of length 50.
		            if (configurationItem.LoadSpan.Description.State == LoadSpanState.Dirty)
		            {
                        if (configurationItem.Description == null)
                        {
                            DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Description",  DataDefinitionsBase.DescriptionColumn, configurationItem.Description);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Description);
			            values.Append("@Description,");
		            }

		            if (configurationItem.LoadSpan.Location.State == LoadSpanState.Dirty)
		            {
                        if (configurationItem.Location == null)
                        {
                            DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Location",  DataDefinitionsBase.LocationColumn, configurationItem.Location);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Location);
			            values.Append("@Location,");
		            }

		            if (configurationItem.LoadSpan.WarrantyEndDate.State == LoadSpanState.Dirty)
		            {
                        // DateTime.MinValue marks an unset date and is stored as NULL.
                        // LoadFromReader reads a NULL back as DateTime.MinValue, so an unset
                        // warranty, maintenance or lease end date survives a save and reload
                        // unchanged.
                        if (configurationItem.WarrantyEndDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@WarrantyEndDate",  DataDefinitionsBase.WarrantyEndDateColumn, configurationItem.WarrantyEndDate);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.WarrantyEndDate);
			            values.Append("@WarrantyEndDate,");
		            }

		            if (configurationItem.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Dirty)
		            {
                        if (configurationItem.MaintenanceEndDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@MaintenanceEndDate",  DataDefinitionsBase.MaintenanceEndDateColumn, configurationItem.MaintenanceEndDate);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.MaintenanceEndDate);
			            values.Append("@MaintenanceEndDate,");
		            }

		            if (configurationItem.LoadSpan.LeaseEndDate.State == LoadSpanState.Dirty)
		            {
                        if (configurationItem.LeaseEndDate == DateTime.MinValue)
                        {
                            DataAccessService.AddParameter("@LeaseEndDate", DataDefinitionsBase.LeaseEndDateColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LeaseEndDate",  DataDefinitionsBase.LeaseEndDateColumn, configurationItem.LeaseEndDate);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.LeaseEndDate);
			            values.Append("@LeaseEndDate,");
		            }

		            // Comments, like Description, goes out through an NString descriptor with no
		            // size, and a null value becomes NULL.
		            if (configurationItem.LoadSpan.Comments.State == LoadSpanState.Dirty)
		            {
                        if (configurationItem.Comments == null)
                        {
                            DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Comments",  DataDefinitionsBase.CommentsColumn, configurationItem.Comments);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
			            values.Append("@Comments,");
		            }

		            // The weekday start and end times are plain integers with no sentinel test, so
		            // 0 is written as 0, not NULL. Each has an Int32 descriptor of size 4, and
		            // LoadFromReader also uses 0 when the column holds NULL.
		            if (configurationItem.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@SundayStartTime",  DataDefinitionsBase.SundayStartTimeColumn, configurationItem.SundayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.SundayStartTime);
			            values.Append("@SundayStartTime,");
		            }

		            if (configurationItem.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@SundayEndTime",  DataDefinitionsBase.SundayEndTimeColumn, configurationItem.SundayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.SundayEndTime);
			            values.Append("@SundayEndTime,");
		            }

		            if (configurationItem.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@MondayStartTime",  DataDefinitionsBase.MondayStartTimeColumn, configurationItem.MondayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.MondayStartTime);
			            values.Append("@MondayStartTime,");
		            }

		            if (configurationItem.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@MondayEndTime",  DataDefinitionsBase.MondayEndTimeColumn, configurationItem.MondayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.MondayEndTime);
			            values.Append("@MondayEndTime,");
		            }

		            if (configurationItem.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@TuesdayStartTime",  DataDefinitionsBase.TuesdayStartTimeColumn, configurationItem.TuesdayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.TuesdayStartTime);
			            values.Append("@TuesdayStartTime,");
		            }

		            if (configurationItem.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@TuesdayEndTime",  DataDefinitionsBase.TuesdayEndTimeColumn, configurationItem.TuesdayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.TuesdayEndTime);
			            values.Append("@TuesdayEndTime,");
		            }

		            if (configurationItem.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@WednesdayStartTime",  DataDefinitionsBase.WednesdayStartTimeColumn, configurationItem.WednesdayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.WednesdayStartTime);
			            values.Append("@WednesdayStartTime,");
		            }

		            if (configurationItem.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@WednesdayEndTime",  DataDefinitionsBase.WednesdayEndTimeColumn, configurationItem.WednesdayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.WednesdayEndTime);
			            values.Append("@WednesdayEndTime,");
		            }

		            if (configurationItem.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@ThursdayStartTime",  DataDefinitionsBase.ThursdayStartTimeColumn, configurationItem.ThursdayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.ThursdayStartTime);
			            values.Append("@ThursdayStartTime,");
		            }

		            if (configurationItem.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@ThursdayEndTime",  DataDefinitionsBase.ThursdayEndTimeColumn, configurationItem.ThursdayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.ThursdayEndTime);
			            values.Append("@ThursdayEndTime,");
		            }

		            if (configurationItem.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@FridayStartTime",  DataDefinitionsBase.FridayStartTimeColumn, configurationItem.FridayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.FridayStartTime);
			            values.Append("@FridayStartTime,");
		            }

		            if (configurationItem.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@FridayEndTime",  DataDefinitionsBase.FridayEndTimeColumn, configurationItem.FridayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.FridayEndTime);
			            values.Append("@FridayEndTime,");
		            }

		            if (configurationItem.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@SaturdayStartTime",  DataDefinitionsBase.SaturdayStartTimeColumn, configurationItem.SaturdayStartTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.SaturdayStartTime);
			            values.Append("@SaturdayStartTime,");
		            }

		            if (configurationItem.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
		            {
                        DataAccessService.AddParameter("@SaturdayEndTime",  DataDefinitionsBase.SaturdayEndTimeColumn, configurationItem.SaturdayEndTime);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.SaturdayEndTime);
			            values.Append("@SaturdayEndTime,");
		            }

		            if (configurationItem.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty)
		            {
                        // A null key is stored as NULL. A non-null key goes out through
                        // SynchronizationKeyColumn, which declares a String parameter of length
                        // 100.
                        if (configurationItem.SynchronizationKey == null)
                        {
                            DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@SynchronizationKey",  DataDefinitionsBase.SynchronizationKeyColumn, configurationItem.SynchronizationKey);
                        }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizationKey);
			            values.Append("@SynchronizationKey,");
		            }

		            if (configurationItem.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
		            {
                        // The flag is written as given. GetCollectionCount and GetDuplicateEntity
                        // later leave out rows whose PENDING_DELETION is 1, so setting it here
                        // hides the row from those two queries.
                        DataAccessService.AddParameter("@PendingDeletion",  DataDefinitionsBase.PendingDeletionColumn, configurationItem.PendingDeletion);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
			            values.Append("@PendingDeletion,");
		            }

		            if (configurationItem.LoadSpan.CriticalDaysOfOperation.State == LoadSpanState.Dirty)
		            {
                        // The WeekDays value is cast to int because CriticalDaysOfOperationColumn
                        // is declared Int32. LoadFromReader casts the stored integer back to
                        // WeekDays, using 0 when the column is NULL.
                        DataAccessService.AddParameter("@CriticalDaysOfOperation",  DataDefinitionsBase.CriticalDaysOfOperationColumn, (int)configurationItem.CriticalDaysOfOperation);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.CriticalDaysOfOperation);
			            values.Append("@CriticalDaysOfOperation,");
		            }

		            if (configurationItem.LoadSpan.Source.State == LoadSpanState.Dirty)
		            {
                        // Source is stored as its integer value. A NULL column later loads as -1
                        // cast to ConfigurationItemSource.
                        DataAccessService.AddParameter("@Source",  DataDefinitionsBase.SourceColumn, (int)configurationItem.Source);

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.Source);
			            values.Append("@Source,");
		            }

		            if (configurationItem.LoadSpan.Type.State == LoadSpanState.Dirty)
		            {
			            // A reference is stored as the related entity's Identifier. A null
			            // reference, or one whose IsNew is true, becomes NULL, because an unsaved
			            // related entity has no row identifier to point to; this method does not
			            // insert the related entity itself. Every reference below follows the same
			            // rule.
			            if (configurationItem.Type == null || configurationItem.Type.IsNew )
			            {
                            DataAccessService.AddParameter("@TypeIdentifier", DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@TypeIdentifier",  DataDefinitionsBase.TypeIdentifierColumn, configurationItem.Type.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.TypeIdentifier);
			            values.Append("@TypeIdentifier,");
		            }

		            // Status is a ConfigurationItemStatus reference. Its ID_CMDB_STATUS column is
		            // the one GetColumnsToSelect selects and LoadFromReader reads back into a new
		            // or kept status object.
		            if (configurationItem.LoadSpan.Status.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.Status == null || configurationItem.Status.IsNew )
			            {
                            DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@StatusIdentifier",  DataDefinitionsBase.StatusIdentifierColumn, configurationItem.Status.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.StatusIdentifier);
			            values.Append("@StatusIdentifier,");
		            }

		            // The owner and vendor references point at customers, companies or
		            // representatives. Each has its own foreign key column, even where two of them
		            // point to the same kind of entity.
		            if (configurationItem.LoadSpan.PrimaryCustomerOwner.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.PrimaryCustomerOwner == null || configurationItem.PrimaryCustomerOwner.IsNew )
			            {
                            DataAccessService.AddParameter("@PrimaryCustomerOwnerIdentifier", DataDefinitionsBase.PrimaryCustomerOwnerIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@PrimaryCustomerOwnerIdentifier",  DataDefinitionsBase.PrimaryCustomerOwnerIdentifierColumn, configurationItem.PrimaryCustomerOwner.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.PrimaryCustomerOwnerIdentifier);
			            values.Append("@PrimaryCustomerOwnerIdentifier,");
		            }

		            if (configurationItem.LoadSpan.PrimaryRepOwner.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.PrimaryRepOwner == null || configurationItem.PrimaryRepOwner.IsNew )
			            {
                            DataAccessService.AddParameter("@PrimaryRepOwnerIdentifier", DataDefinitionsBase.PrimaryRepOwnerIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@PrimaryRepOwnerIdentifier",  DataDefinitionsBase.PrimaryRepOwnerIdentifierColumn, configurationItem.PrimaryRepOwner.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.PrimaryRepOwnerIdentifier);
			            values.Append("@PrimaryRepOwnerIdentifier,");
		            }

		            if (configurationItem.LoadSpan.CustomerVendor.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.CustomerVendor == null || configurationItem.CustomerVendor.IsNew )
			            {
                            DataAccessService.AddParameter("@CustomerVendorIdentifier", DataDefinitionsBase.CustomerVendorIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@CustomerVendorIdentifier",  DataDefinitionsBase.CustomerVendorIdentifierColumn, configurationItem.CustomerVendor.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerVendorIdentifier);
			            values.Append("@CustomerVendorIdentifier,");
		            }

		            if (configurationItem.LoadSpan.CompanyVendor.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.CompanyVendor == null || configurationItem.CompanyVendor.IsNew )
			            {
                            DataAccessService.AddParameter("@CompanyVendorIdentifier", DataDefinitionsBase.CompanyVendorIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@CompanyVendorIdentifier",  DataDefinitionsBase.CompanyVendorIdentifierColumn, configurationItem.CompanyVendor.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.CompanyVendorIdentifier);
			            values.Append("@CompanyVendorIdentifier,");
		            }

		            if (configurationItem.LoadSpan.RepVendor.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.RepVendor == null || configurationItem.RepVendor.IsNew )
			            {
                            DataAccessService.AddParameter("@RepVendorIdentifier", DataDefinitionsBase.RepVendorIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@RepVendorIdentifier",  DataDefinitionsBase.RepVendorIdentifierColumn, configurationItem.RepVendor.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.RepVendorIdentifier);
			            values.Append("@RepVendorIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedAsset.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedAsset == null || configurationItem.AssociatedAsset.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedAssetIdentifier", DataDefinitionsBase.AssociatedAssetIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedAssetIdentifier",  DataDefinitionsBase.AssociatedAssetIdentifierColumn, configurationItem.AssociatedAsset.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedAssetIdentifier);
			            values.Append("@AssociatedAssetIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedCustomer.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedCustomer == null || configurationItem.AssociatedCustomer.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedCustomerIdentifier", DataDefinitionsBase.AssociatedCustomerIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedCustomerIdentifier",  DataDefinitionsBase.AssociatedCustomerIdentifierColumn, configurationItem.AssociatedCustomer.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCustomerIdentifier);
			            values.Append("@AssociatedCustomerIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedCompany.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedCompany == null || configurationItem.AssociatedCompany.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedCompanyIdentifier", DataDefinitionsBase.AssociatedCompanyIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedCompanyIdentifier",  DataDefinitionsBase.AssociatedCompanyIdentifierColumn, configurationItem.AssociatedCompany.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCompanyIdentifier);
			            values.Append("@AssociatedCompanyIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedRep.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedRep == null || configurationItem.AssociatedRep.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedRepIdentifier", DataDefinitionsBase.AssociatedRepIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedRepIdentifier",  DataDefinitionsBase.AssociatedRepIdentifierColumn, configurationItem.AssociatedRep.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedRepIdentifier);
			            values.Append("@AssociatedRepIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedCustomerGroup.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedCustomerGroup == null || configurationItem.AssociatedCustomerGroup.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedCustomerGroupIdentifier", DataDefinitionsBase.AssociatedCustomerGroupIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedCustomerGroupIdentifier",  DataDefinitionsBase.AssociatedCustomerGroupIdentifierColumn, configurationItem.AssociatedCustomerGroup.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCustomerGroupIdentifier);
			            values.Append("@AssociatedCustomerGroupIdentifier,");
		            }

		            if (configurationItem.LoadSpan.AssociatedRepGroup.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.AssociatedRepGroup == null || configurationItem.AssociatedRepGroup.IsNew )
			            {
                            DataAccessService.AddParameter("@AssociatedRepGroupIdentifier", DataDefinitionsBase.AssociatedRepGroupIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@AssociatedRepGroupIdentifier",  DataDefinitionsBase.AssociatedRepGroupIdentifierColumn, configurationItem.AssociatedRepGroup.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedRepGroupIdentifier);
			            values.Append("@AssociatedRepGroupIdentifier,");
		            }

		            // IntegrationDefinition is the last property checked. When it is dirty, its
		            // comma is the one the trims below remove.
		            if (configurationItem.LoadSpan.IntegrationDefinition.State == LoadSpanState.Dirty)
		            {
			            if (configurationItem.IntegrationDefinition == null || configurationItem.IntegrationDefinition.IsNew )
			            {
                            DataAccessService.AddParameter("@IntegrationDefinitionIdentifier", DataDefinitionsBase.IntegrationDefinitionIdentifierColumn, DBNull.Value);
			            }
			            else
			            {
                            DataAccessService.AddParameter("@IntegrationDefinitionIdentifier",  DataDefinitionsBase.IntegrationDefinitionIdentifierColumn, configurationItem.IntegrationDefinition.Identifier);
			            }

			            insertSql.AppendFormat("[{0}],", DataDefinitionsBase.IntegrationDefinitionIdentifier);
			            values.Append("@IntegrationDefinitionIdentifier,");
		            }

		            // Every appended property leaves a trailing comma in both builders, so one
		            // character is cut from each before the closing parentheses. Example: "
		            // ([NAME],[GUID]," becomes " ([NAME],[GUID])", and " VALUES (@Name,@Guid,"
		            // becomes " VALUES (@Name,@Guid)".
		            insertSql.Remove(insertSql.Length - 1, 1);
		            values.Remove(values.Length - 1, 1);

		            values.Append(")");
		            insertSql.Append(")");

		            // Appending the closed VALUES list after the closed column list gives INSERT
		            // INTO table (columns) VALUES (placeholders) as one string.
		            insertSql.Append(values.ToString());
                }
                else
                {
                    // Only @identifier is registered on this path, since no property parameter was
                    // added.
                    insertSql.Append(" DEFAULT VALUES");
                }

                // The output parameter is a 4-byte Int32. SCOPE_IDENTITY() runs in the same batch
                // as the INSERT, so it returns the identity value created in this statement's
                // scope, not one produced by another session or by a trigger.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insertSql.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, insertSql.ToString());
                // The value is read only when Execute returned without throwing. On a
                // SqlException, control jumps to the catch and identifier stays 0.
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // Only error number 1205 is retried, and only while reTryOnSqlException is true.
                // Any other SqlException, or a 1205 during the retry, is rethrown unchanged with
                // its original stack.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The recursive call registers every parameter again from scratch, so the set
                    // left by the failed attempt is cleared first.
                    DataAccessService.ClearParameters();
                    Insert(configurationItem, false);
                    // The retry call has already set the identifier on success, so returning here
                    // skips the SetIdentifier below. This method's finally block still runs after
                    // the return.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, on rethrow and after a retry alike, so no parameter from this
                // command is left on DataAccessService for the next command.
                DataAccessService.ClearParameters();
            }

            // Reached only when this attempt's batch succeeded. The entity now holds the
            // database-generated identifier, which Update, Load and GetDuplicateEntity later bind
            // as @identifier.
            configurationItem.SetIdentifier(identifier);
        }

        /// <summary>
        /// Updates the supplied <paramref name="configurationItem"/>.
        /// </summary>
        /// <param name="configurationItem">The entity to update.</param>
        internal virtual void Update(ConfigurationItem configurationItem)
        {
            // The same one-retry entry as Insert; the private overload passes false on its own
            // retry.
            this.Update(configurationItem, true);
        }

        private void Update(ConfigurationItem configurationItem, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItem, "configurationItem");
            ValidateLoadSpan(configurationItem.LoadSpan, "configurationItem.LoadSpan");

            // A clean entity returns before any text is built or any parameter registered, so no
            // round trip happens and nothing needs clearing.
            if (!configurationItem.LoadSpan.IsBaseDirty)
            {
                return;
            }

            StringBuilder updateSql = new StringBuilder("UPDATE ");

            // Each dirty property below appends "[COLUMN] = @Param," after this prefix, in the
            // fixed order the properties are listed.
            updateSql.Append(DataDefinitionsBase.Table + " SET ");

            try
            {
		        // Properties whose state is not Dirty are left out of the SET list, so their
		        // stored values stay as they are.
		        if (configurationItem.LoadSpan.Name.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@Name",  DataDefinitionsBase.NameColumn, configurationItem.Name);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
		        }

		        if (configurationItem.LoadSpan.Guid.State == LoadSpanState.Dirty)
		        {
                    // As in Insert, Guid.Empty is written as NULL, which LoadFromReader reads back
                    // as Guid.Empty.
                    if (configurationItem.Guid == Guid.Empty)
                    {
                        DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@Guid",  DataDefinitionsBase.GuidColumn, configurationItem.Guid);
                    }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
		        }

		        if (configurationItem.LoadSpan.Description.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@Description",  DataDefinitionsBase.DescriptionColumn, configurationItem.Description);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Description, " = @Description,");
		        }

		        if (configurationItem.LoadSpan.Location.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@Location",  DataDefinitionsBase.LocationColumn, configurationItem.Location);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Location, " = @Location,");
		        }

		        if (configurationItem.LoadSpan.WarrantyEndDate.State == LoadSpanState.Dirty)
		        {
                    // DateTime.MinValue clears the date to NULL. The maintenance and lease end
                    // dates below do the same, matching the MinValue default LoadFromReader uses
                    // for a NULL date.
                    if (configurationItem.WarrantyEndDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@WarrantyEndDate", DataDefinitionsBase.WarrantyEndDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@WarrantyEndDate",  DataDefinitionsBase.WarrantyEndDateColumn, configurationItem.WarrantyEndDate);
                    }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WarrantyEndDate, " = @WarrantyEndDate,");
		        }

		        if (configurationItem.LoadSpan.MaintenanceEndDate.State == LoadSpanState.Dirty)
		        {
                    if (configurationItem.MaintenanceEndDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@MaintenanceEndDate", DataDefinitionsBase.MaintenanceEndDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@MaintenanceEndDate",  DataDefinitionsBase.MaintenanceEndDateColumn, configurationItem.MaintenanceEndDate);
                    }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MaintenanceEndDate, " = @MaintenanceEndDate,");
		        }

		        if (configurationItem.LoadSpan.LeaseEndDate.State == LoadSpanState.Dirty)
		        {
                    if (configurationItem.LeaseEndDate == DateTime.MinValue)
                    {
                        DataAccessService.AddParameter("@LeaseEndDate", DataDefinitionsBase.LeaseEndDateColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@LeaseEndDate",  DataDefinitionsBase.LeaseEndDateColumn, configurationItem.LeaseEndDate);
                    }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LeaseEndDate, " = @LeaseEndDate,");
		        }

		        if (configurationItem.LoadSpan.Comments.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@Comments",  DataDefinitionsBase.CommentsColumn, configurationItem.Comments);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
		        }

		        // The weekday times, the pending-deletion flag and the two enums go out as their
		        // values with no NULL mapping. The enums are cast to int for their Int32 columns.
		        if (configurationItem.LoadSpan.SundayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@SundayStartTime",  DataDefinitionsBase.SundayStartTimeColumn, configurationItem.SundayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SundayStartTime, " = @SundayStartTime,");
		        }

		        if (configurationItem.LoadSpan.SundayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@SundayEndTime",  DataDefinitionsBase.SundayEndTimeColumn, configurationItem.SundayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SundayEndTime, " = @SundayEndTime,");
		        }

		        if (configurationItem.LoadSpan.MondayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@MondayStartTime",  DataDefinitionsBase.MondayStartTimeColumn, configurationItem.MondayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MondayStartTime, " = @MondayStartTime,");
		        }

		        if (configurationItem.LoadSpan.MondayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@MondayEndTime",  DataDefinitionsBase.MondayEndTimeColumn, configurationItem.MondayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MondayEndTime, " = @MondayEndTime,");
		        }

		        if (configurationItem.LoadSpan.TuesdayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@TuesdayStartTime",  DataDefinitionsBase.TuesdayStartTimeColumn, configurationItem.TuesdayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TuesdayStartTime, " = @TuesdayStartTime,");
		        }

		        if (configurationItem.LoadSpan.TuesdayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@TuesdayEndTime",  DataDefinitionsBase.TuesdayEndTimeColumn, configurationItem.TuesdayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TuesdayEndTime, " = @TuesdayEndTime,");
		        }

		        if (configurationItem.LoadSpan.WednesdayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@WednesdayStartTime",  DataDefinitionsBase.WednesdayStartTimeColumn, configurationItem.WednesdayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WednesdayStartTime, " = @WednesdayStartTime,");
		        }

		        if (configurationItem.LoadSpan.WednesdayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@WednesdayEndTime",  DataDefinitionsBase.WednesdayEndTimeColumn, configurationItem.WednesdayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WednesdayEndTime, " = @WednesdayEndTime,");
		        }

		        if (configurationItem.LoadSpan.ThursdayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@ThursdayStartTime",  DataDefinitionsBase.ThursdayStartTimeColumn, configurationItem.ThursdayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThursdayStartTime, " = @ThursdayStartTime,");
		        }

		        if (configurationItem.LoadSpan.ThursdayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@ThursdayEndTime",  DataDefinitionsBase.ThursdayEndTimeColumn, configurationItem.ThursdayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThursdayEndTime, " = @ThursdayEndTime,");
		        }

		        if (configurationItem.LoadSpan.FridayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@FridayStartTime",  DataDefinitionsBase.FridayStartTimeColumn, configurationItem.FridayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FridayStartTime, " = @FridayStartTime,");
		        }

		        if (configurationItem.LoadSpan.FridayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@FridayEndTime",  DataDefinitionsBase.FridayEndTimeColumn, configurationItem.FridayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FridayEndTime, " = @FridayEndTime,");
		        }

		        if (configurationItem.LoadSpan.SaturdayStartTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@SaturdayStartTime",  DataDefinitionsBase.SaturdayStartTimeColumn, configurationItem.SaturdayStartTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SaturdayStartTime, " = @SaturdayStartTime,");
		        }

		        if (configurationItem.LoadSpan.SaturdayEndTime.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@SaturdayEndTime",  DataDefinitionsBase.SaturdayEndTimeColumn, configurationItem.SaturdayEndTime);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SaturdayEndTime, " = @SaturdayEndTime,");
		        }

		        // SynchronizationKey is bound through its String descriptor of length 100.
		        if (configurationItem.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@SynchronizationKey",  DataDefinitionsBase.SynchronizationKeyColumn, configurationItem.SynchronizationKey);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizationKey, " = @SynchronizationKey,");
		        }

		        if (configurationItem.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@PendingDeletion",  DataDefinitionsBase.PendingDeletionColumn, configurationItem.PendingDeletion);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
		        }

		        if (configurationItem.LoadSpan.CriticalDaysOfOperation.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@CriticalDaysOfOperation",  DataDefinitionsBase.CriticalDaysOfOperationColumn, (int)configurationItem.CriticalDaysOfOperation);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CriticalDaysOfOperation, " = @CriticalDaysOfOperation,");
		        }

		        if (configurationItem.LoadSpan.Source.State == LoadSpanState.Dirty)
		        {
                    DataAccessService.AddParameter("@Source",  DataDefinitionsBase.SourceColumn, (int)configurationItem.Source);

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Source, " = @Source,");
		        }

		        if (configurationItem.LoadSpan.Type.State == LoadSpanState.Dirty)
		        {
			        // A dirty reference whose IsNew is true sets the foreign key to NULL.
			        // Otherwise the related entity's Identifier is written, which points this row
			        // at that entity. Each reference below follows this rule.
			        if (configurationItem.Type.IsNew )
			        {
                        DataAccessService.AddParameter("@TypeIdentifier", DataDefinitionsBase.TypeIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@TypeIdentifier",  DataDefinitionsBase.TypeIdentifierColumn, configurationItem.Type.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TypeIdentifier, " = @TypeIdentifier,");
		        }

		        if (configurationItem.LoadSpan.Status.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.Status.IsNew )
			        {
                        DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@StatusIdentifier",  DataDefinitionsBase.StatusIdentifierColumn, configurationItem.Status.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.StatusIdentifier, " = @StatusIdentifier,");
		        }

		        if (configurationItem.LoadSpan.PrimaryCustomerOwner.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.PrimaryCustomerOwner.IsNew )
			        {
                        DataAccessService.AddParameter("@PrimaryCustomerOwnerIdentifier", DataDefinitionsBase.PrimaryCustomerOwnerIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@PrimaryCustomerOwnerIdentifier",  DataDefinitionsBase.PrimaryCustomerOwnerIdentifierColumn, configurationItem.PrimaryCustomerOwner.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrimaryCustomerOwnerIdentifier, " = @PrimaryCustomerOwnerIdentifier,");
		        }

		        if (configurationItem.LoadSpan.PrimaryRepOwner.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.PrimaryRepOwner.IsNew )
			        {
                        DataAccessService.AddParameter("@PrimaryRepOwnerIdentifier", DataDefinitionsBase.PrimaryRepOwnerIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@PrimaryRepOwnerIdentifier",  DataDefinitionsBase.PrimaryRepOwnerIdentifierColumn, configurationItem.PrimaryRepOwner.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrimaryRepOwnerIdentifier, " = @PrimaryRepOwnerIdentifier,");
		        }

		        if (configurationItem.LoadSpan.CustomerVendor.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.CustomerVendor.IsNew )
			        {
                        DataAccessService.AddParameter("@CustomerVendorIdentifier", DataDefinitionsBase.CustomerVendorIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@CustomerVendorIdentifier",  DataDefinitionsBase.CustomerVendorIdentifierColumn, configurationItem.CustomerVendor.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerVendorIdentifier, " = @CustomerVendorIdentifier,");
		        }

		        if (configurationItem.LoadSpan.CompanyVendor.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.CompanyVendor.IsNew )
			        {
                        DataAccessService.AddParameter("@CompanyVendorIdentifier", DataDefinitionsBase.CompanyVendorIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@CompanyVendorIdentifier",  DataDefinitionsBase.CompanyVendorIdentifierColumn, configurationItem.CompanyVendor.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompanyVendorIdentifier, " = @CompanyVendorIdentifier,");
		        }

		        if (configurationItem.LoadSpan.RepVendor.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.RepVendor.IsNew )
			        {
                        DataAccessService.AddParameter("@RepVendorIdentifier", DataDefinitionsBase.RepVendorIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@RepVendorIdentifier",  DataDefinitionsBase.RepVendorIdentifierColumn, configurationItem.RepVendor.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepVendorIdentifier, " = @RepVendorIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedAsset.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedAsset.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedAssetIdentifier", DataDefinitionsBase.AssociatedAssetIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedAssetIdentifier",  DataDefinitionsBase.AssociatedAssetIdentifierColumn, configurationItem.AssociatedAsset.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedAssetIdentifier, " = @AssociatedAssetIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedCustomer.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedCustomer.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedCustomerIdentifier", DataDefinitionsBase.AssociatedCustomerIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedCustomerIdentifier",  DataDefinitionsBase.AssociatedCustomerIdentifierColumn, configurationItem.AssociatedCustomer.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedCustomerIdentifier, " = @AssociatedCustomerIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedCompany.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedCompany.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedCompanyIdentifier", DataDefinitionsBase.AssociatedCompanyIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedCompanyIdentifier",  DataDefinitionsBase.AssociatedCompanyIdentifierColumn, configurationItem.AssociatedCompany.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedCompanyIdentifier, " = @AssociatedCompanyIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedRep.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedRep.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedRepIdentifier", DataDefinitionsBase.AssociatedRepIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedRepIdentifier",  DataDefinitionsBase.AssociatedRepIdentifierColumn, configurationItem.AssociatedRep.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedRepIdentifier, " = @AssociatedRepIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedCustomerGroup.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedCustomerGroup.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedCustomerGroupIdentifier", DataDefinitionsBase.AssociatedCustomerGroupIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedCustomerGroupIdentifier",  DataDefinitionsBase.AssociatedCustomerGroupIdentifierColumn, configurationItem.AssociatedCustomerGroup.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedCustomerGroupIdentifier, " = @AssociatedCustomerGroupIdentifier,");
		        }

		        if (configurationItem.LoadSpan.AssociatedRepGroup.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.AssociatedRepGroup.IsNew )
			        {
                        DataAccessService.AddParameter("@AssociatedRepGroupIdentifier", DataDefinitionsBase.AssociatedRepGroupIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@AssociatedRepGroupIdentifier",  DataDefinitionsBase.AssociatedRepGroupIdentifierColumn, configurationItem.AssociatedRepGroup.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedRepGroupIdentifier, " = @AssociatedRepGroupIdentifier,");
		        }

		        if (configurationItem.LoadSpan.IntegrationDefinition.State == LoadSpanState.Dirty)
		        {
			        if (configurationItem.IntegrationDefinition.IsNew )
			        {
                        DataAccessService.AddParameter("@IntegrationDefinitionIdentifier", DataDefinitionsBase.IntegrationDefinitionIdentifierColumn, DBNull.Value);
			        }
			        else
			        {
                        DataAccessService.AddParameter("@IntegrationDefinitionIdentifier",  DataDefinitionsBase.IntegrationDefinitionIdentifierColumn, configurationItem.IntegrationDefinition.Identifier);
			        }

			        updateSql.AppendFormat("[{0}]{1}", DataDefinitionsBase.IntegrationDefinitionIdentifier, " = @IntegrationDefinitionIdentifier,");
		        }

                // Cuts the comma left by the last SET item. Example: "SET [NAME] =
                // @Name,[LOCATION] = @Location," ends as "SET [NAME] = @Name,[LOCATION] =
                // @Location".
                updateSql.Remove(updateSql.Length - 1, 1);

                // The WHERE clause confines the statement to this entity's row. @identifier is
                // bound only after all SET parameters.
                updateSql.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItem.Identifier);

                DataAccessService.Execute(CommandType.Text, updateSql.ToString());
            }
            catch (SqlException sqlException)
            {
                // The same single retry as Insert: only number 1205 on the first attempt is
                // retried, and the parameters are cleared so the second call can register them
                // again.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    DataAccessService.ClearParameters();
                    // No return is needed after the retry, because nothing follows the try
                    // statement.
                    Update(configurationItem, false);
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
        /// Load method used to fill the <see cref="ConfigurationItem">ConfigurationItem</see> entity.
        /// </summary>
        /// <param name="configurationItem">The entity to fill; its identifier must be set.</param>
        /// <returns>The fully populated <see cref="ConfigurationItem">ConfigurationItem</see> entity.</returns>
        protected ConfigurationItem Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemBase configurationItem)
        {
            // Matches one row by identifier through a custom WHERE condition that names the
            // @identifier parameter, registered just before the shared Load runs. Example:
            // Identifier 42 gives CONFIGURATION_ITEMS.ID = @identifier with @identifier bound to
            // 42.
            ValidateEntity(configurationItem, "configurationItem");

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // Registered inside the try so the finally clears it even when the load throws
                // EntryNotFoundException. It stays registered through the inner retry, because
                // only this finally removes it and the retry reuses the same condition text.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItem.Identifier);

                return Load(configurationItem, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Load method used to fill the <see cref="ConfigurationItem">ConfigurationItem</see> entity.
        /// </summary>
        /// <param name="configurationItem">The entity to fill.</param>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <returns>The fully populated <see cref="ConfigurationItem">ConfigurationItem</see> entity.</returns>
        protected ConfigurationItem Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemBase configurationItem, EntityQuery entityQuery)
        {
            // Starts the first attempt with a retry allowed.
            return Load(configurationItem, entityQuery, true);
        }

        /// <summary>
        /// Reads the first row of the query into the given entity and ignores any further rows. A
        /// null reader or no row throws EntryNotFoundException, with the entity's identifier
        /// attached as additional information, so this overload never returns null.
        /// </summary>
        private ConfigurationItem Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemBase configurationItem, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(configurationItem, "configurationItem");

            IDataReader reader = null;

            try
            {
                // The SELECT columns come from the entity's own load span, so LoadFromReader finds
                // exactly the columns its tests ask for.
                reader = GetReader(configurationItem.LoadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The cast requires the ConfigurationItemBase to be a ConfigurationItem at run
                    // time. Any other subtype fails with InvalidCastException before a value is
                    // read.
                    return LoadFromReader((ConfigurationItem)configurationItem, reader);
                }
                else
                {
                    // The message is fixed; the missing identifier is attached separately on the
                    // next line.
                    EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                    // The identifier is stored as text under the key "Identifier", so code that
                    // handles the exception can see which row was missing.
                    entryNotFoundException.AdditionalInformation.Add("Identifier", configurationItem.Identifier.ToString());

                    throw entryNotFoundException;
                }
            }
            catch (SqlException sqlException)
            {
                // The EntryNotFoundException thrown above is not a SqlException, so a missing row
                // is never retried; only error number 1205 on the first attempt is.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The failed attempt's reader is closed before the retry opens its own. The
                    // finally below tests the same variable once more on the way out.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    return Load(configurationItem, entityQuery, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs after the return as well, so the reader is closed only once LoadFromReader
                // has copied every value.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Load method used to fill the <see cref="ConfigurationItem">ConfigurationItem</see> entity.
        /// </summary>
        /// <param name="loadSpan">Defines the load span of properties that are to be loaded into the entity.</param>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <returns>The fully populated <see cref="ConfigurationItem">ConfigurationItem</see> entity, or null if none was found.</returns>
        protected ConfigurationItem Load(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Starts the first attempt with a retry allowed. This overload returns null rather
            // than throwing when nothing matches.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Builds a new entity from the first matching row instead of filling a given one; a null
        /// reader or no row returns null. Example: a query whose rows come back with ID 5 then ID 9
        /// returns an entity with identifier 5, and row 9 is never read.
        /// </summary>
        private ConfigurationItem Load(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                // A null reader is handled like an empty result rather than dereferenced.
                if (reader != null && reader.Read())
                {
                    // The ID column is always in the select list, so the entity can be created
                    // with its identifier before the other columns are copied. A NULL ID would
                    // give 0.
                    return LoadFromReader(new ConfigurationItem(reader.GetValueFromReader(DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }
                else
                {
                    // Null is how this overload reports no match, so callers must test the result.
                    return null;
                }
            }
            catch (SqlException sqlException)
            {
                // The same single retry as the entity-filling load: the first reader is closed and
                // the query is run again once.
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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

        /// <summary>
        /// The LoadCollection method that fills a <see cref="ConfigurationItemCollection">ConfigurationItemCollection</see>
        /// using the specified arguments.
        /// </summary>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <param name="loadSpan">Defines the load span of properties that are to be loaded into the entities.</param>
        protected virtual ConfigurationItemCollection LoadCollection(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // A query supplies its own SqlTimeout. With no query, the fixed 30 is used, the same
            // value the two-argument GetReader passes.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// The LoadCollection method that fills a <see cref="ConfigurationItemCollection">ConfigurationItemCollection</see>
        /// using the specified arguments.
        /// </summary>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <param name="loadSpan">Defines the load span of properties that are to be loaded into the entities.</param>
        /// <param name="commandTimeout">The SQL command timeout duration.</param>
        protected virtual ConfigurationItemCollection LoadCollection(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Returns an empty collection, not null, when no row matches. Otherwise it returns one new
        /// entity per row, each created with the given load span, in the order the reader returns
        /// them.
        /// </summary>
        private ConfigurationItemCollection LoadCollection(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader dataReader = null;
            // Created before the try, so on a retry the recursive call builds and returns its own
            // collection, and any rows already added here are dropped.
            ConfigurationItemCollection configurationItems = new ConfigurationItemCollection();

            try
            {
                // The commandTimeout is passed through to Execute; the single-entity loads instead
                // use the two-argument GetReader with its fixed value.
                dataReader = GetReader(loadSpan, entityQuery, commandTimeout);

                // The first Read also serves as the empty test. When it fails, the collection is
                // returned as created and IsLoading is never touched.
                if (dataReader != null && dataReader.Read())
                {
                    // IsLoading is true only while rows are being added and is set back to false
                    // after the last one.
                    configurationItems.IsLoading = true;
                    ConfigurationItem configurationItem = null;

                    // A do-while is used because the test above has already read the first row; a
                    // plain while loop would skip it.
                    do
                    {
                        configurationItem = new ConfigurationItem(dataReader.GetValueFromReader(DataDefinitionsBase.Identifier, 0), loadSpan);

                        // LoadFromReader returns the same instance it fills, so the added item is
                        // the entity just created.
                        configurationItems.Add(LoadFromReader(configurationItem, dataReader));
                    }
                    while (dataReader.Read());

                    configurationItems.IsLoading = false;
                }

                // On success the filled collection is returned before the finally closes the
                // reader. The entities already hold their copied values at that point.
                return configurationItems;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    if (dataReader != null)
                    {
                        dataReader.Close();
                    }

                    // The retry keeps the same timeout and query and starts over with a fresh
                    // reader and a fresh collection.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                if (dataReader != null)
                {
                    dataReader.Close();
                }
            }
        }

        /// <summary>
        /// Counts matching rows. With includePendingDeletion false, rows whose PENDING_DELETION is
        /// 1 are left out. A query supplies its own SqlTimeout; otherwise 30 is used.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
        {
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, includePendingDeletion, 30);
        }

        internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
        {
            return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
        }

        /// <summary>
        /// Builds SELECT COUNT(CONFIGURATION_ITEMS.ID) FROM CONFIGURATION_ITEMS, followed by the
        /// query's joins and WHERE clause, and returns the scalar. Example: no query and
        /// includePendingDeletion false give SELECT COUNT(CONFIGURATION_ITEMS.ID) FROM
        /// CONFIGURATION_ITEMS WHERE CONFIGURATION_ITEMS.PENDING_DELETION != 1.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder selectSql = new StringBuilder();

            selectSql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Saved before any change, so the finally below can put back exactly what the caller
            // set, including null.
            string originalWhereCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;

            // The pending-deletion filter goes either through the caller's query or, when there is
            // no query, straight into the statement.
            if (!includePendingDeletion)
            {
                if (entityQuery != null)
                {
                    // The predicate is added to the caller's EntityQuery only while the SQL is
                    // built; its original CustomWhereCondition is restored below.
                    string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                    // Example: an existing condition "X = 1" becomes "X = 1 AND
                    // CONFIGURATION_ITEMS.PENDING_DELETION != 1 ". An empty or null condition
                    // becomes only the pending-deletion test, so no leading AND is produced.
                    entityQuery.CustomWhereCondition = string.IsNullOrEmpty(originalWhereCondition) ? pendingDeletionCondition : originalWhereCondition + " AND" + pendingDeletionCondition;
                }
                else
                {
                    // Without a query there is no other source of WHERE text, so the
                    // pending-deletion test is written directly after the FROM.
                    selectSql.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
                }
            }

            // A null query adds no joins and no further WHERE text, leaving only the COUNT and any
            // pending-deletion test.
            if (entityQuery != null)
            {
                try
                {
                    // Joins come before the WHERE clause because resolved conditions can name the
                    // aliases that AddJoinsForPropertyName adds. Both callbacks belong to
                    // DataDefinitionsBase.
                    selectSql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                    selectSql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
                }
                finally
                {
                    // Because the condition is restored before execution, the retry call below
                    // starts from the caller's original text and adds the pending-deletion
                    // predicate once, not twice.
                    entityQuery.CustomWhereCondition = originalWhereCondition;
                }
            }

            try
            {
                // COUNT yields an int in SQL Server, which the direct cast relies on. The timeout
                // is passed through to ExecuteScalar.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectSql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205)
                {
                    LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

                    // The retry rebuilds the whole statement from the same arguments, with no
                    // further retry allowed.
                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns a data reader that is ready to load data.
        /// </summary>
        /// <param name="loadSpan">Defines the load span of properties that are to be selected.</param>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <returns>A data reader that contains the data relevant to the ConfigurationItem.</returns>
        protected IDataReader GetReader(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // This fixed 30 applies to the single-entity loads and to GetDuplicateEntity.
            // LoadCollection passes its own timeout through the three-argument overload.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Returns a data reader that is ready to load data.
        /// </summary>
        /// <param name="loadSpan">Defines the load span of properties that are to be selected.</param>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <param name="commandTimeout">The SQL command timeout duration.</param>
        /// <returns>A data reader that contains the data relevant to the ConfigurationItem.</returns>
        protected IDataReader GetReader(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // The span is validated before GetSelectStatement and GetColumnsToSelect read its
            // members.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            // GetSelectStatement takes joins, filtering, sorting and paging from entityQuery; a
            // null query selects every row.
            string selectStatement = GetSelectStatement(loadSpan, entityQuery);

            // Execute hands back an open reader through the out parameter. The caller owns it, and
            // every caller in this class closes it in a finally block.
            DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

            return reader;
        }

        /// <summary>
        /// Loads a <see cref="ConfigurationItem">ConfigurationItem</see> entity from the current record of a DataReader.
        /// </summary>
        /// <param name="reader">The reader positioned on the record to load.</param>
        /// <param name="configurationItem">The <see cref="ConfigurationItem">ConfigurationItem</see> to fill with data.</param>
        /// <returns>A <see cref="ConfigurationItem">ConfigurationItem</see> entity.</returns>
        protected ConfigurationItem LoadFromReader(ConfigurationItem configurationItem, IDataReader reader)
        {
            // Copies the current row onto the entity for each property that the load span marks to
            // Load and that is not Dirty, which is the same test GetColumnsToSelect applies.
            // Keeping the two tests identical means every column read here was selected. The
            // reader must already be on a row, which each caller ensures with Read.
            ValidateEntity(configurationItem, "configurationItem");

            // With LoadProperties false, nothing is copied and the entity keeps only its
            // identifier and whatever values it already held.
            if (configurationItem.LoadSpan.LoadProperties)
            {
                // The loading status is on while the setters run and is switched off after the
                // last property below.
                configurationItem.SetLoadingStatus(true);

                // A Dirty property keeps its unsaved in-memory value instead of being overwritten
                // by the stored one; its column was not selected either.
                if (configurationItem.LoadSpan.Name.Load && configurationItem.LoadSpan.Name.State != LoadSpanState.Dirty)
                {
                    // A NULL column yields the string.Empty default; the other text properties
                    // below use the same default.
                    configurationItem.Name = reader.GetValueFromReader(DataDefinitionsBase.Name, string.Empty);
                }

                if (configurationItem.LoadSpan.Guid.Load && configurationItem.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
                    configurationItem.Guid = reader.GetValueFromReader(DataDefinitionsBase.Guid, Guid.Empty);
                }

                if (configurationItem.LoadSpan.Description.Load && configurationItem.LoadSpan.Description.State != LoadSpanState.Dirty)
                {
                    configurationItem.Description = reader.GetValueFromReader(DataDefinitionsBase.Description, string.Empty);
                }

                if (configurationItem.LoadSpan.Location.Load && configurationItem.LoadSpan.Location.State != LoadSpanState.Dirty)
                {
                    configurationItem.Location = reader.GetValueFromReader(DataDefinitionsBase.Location, string.Empty);
                }

                if (configurationItem.LoadSpan.WarrantyEndDate.Load && configurationItem.LoadSpan.WarrantyEndDate.State != LoadSpanState.Dirty)
                {
                    configurationItem.WarrantyEndDate = reader.GetValueFromReader(DataDefinitionsBase.WarrantyEndDate, DateTime.MinValue);
                }

                if (configurationItem.LoadSpan.MaintenanceEndDate.Load && configurationItem.LoadSpan.MaintenanceEndDate.State != LoadSpanState.Dirty)
                {
                    configurationItem.MaintenanceEndDate = reader.GetValueFromReader(DataDefinitionsBase.MaintenanceEndDate, DateTime.MinValue);
                }

                if (configurationItem.LoadSpan.LeaseEndDate.Load && configurationItem.LoadSpan.LeaseEndDate.State != LoadSpanState.Dirty)
                {
                    configurationItem.LeaseEndDate = reader.GetValueFromReader(DataDefinitionsBase.LeaseEndDate, DateTime.MinValue);
                }

                if (configurationItem.LoadSpan.Comments.Load && configurationItem.LoadSpan.Comments.State != LoadSpanState.Dirty)
                {
                    configurationItem.Comments = reader.GetValueFromReader(DataDefinitionsBase.Comments, string.Empty);
                }

                if (configurationItem.LoadSpan.SundayStartTime.Load && configurationItem.LoadSpan.SundayStartTime.State != LoadSpanState.Dirty)
                {
                    // The weekday times default to 0 for a NULL column, the same value Insert and
                    // Update write without any NULL mapping.
                    configurationItem.SundayStartTime = reader.GetValueFromReader(DataDefinitionsBase.SundayStartTime, 0);
                }

                if (configurationItem.LoadSpan.SundayEndTime.Load && configurationItem.LoadSpan.SundayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.SundayEndTime = reader.GetValueFromReader(DataDefinitionsBase.SundayEndTime, 0);
                }

                if (configurationItem.LoadSpan.MondayStartTime.Load && configurationItem.LoadSpan.MondayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.MondayStartTime = reader.GetValueFromReader(DataDefinitionsBase.MondayStartTime, 0);
                }

                if (configurationItem.LoadSpan.MondayEndTime.Load && configurationItem.LoadSpan.MondayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.MondayEndTime = reader.GetValueFromReader(DataDefinitionsBase.MondayEndTime, 0);
                }

                if (configurationItem.LoadSpan.TuesdayStartTime.Load && configurationItem.LoadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.TuesdayStartTime = reader.GetValueFromReader(DataDefinitionsBase.TuesdayStartTime, 0);
                }

                if (configurationItem.LoadSpan.TuesdayEndTime.Load && configurationItem.LoadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.TuesdayEndTime = reader.GetValueFromReader(DataDefinitionsBase.TuesdayEndTime, 0);
                }

                if (configurationItem.LoadSpan.WednesdayStartTime.Load && configurationItem.LoadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.WednesdayStartTime = reader.GetValueFromReader(DataDefinitionsBase.WednesdayStartTime, 0);
                }

                if (configurationItem.LoadSpan.WednesdayEndTime.Load && configurationItem.LoadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.WednesdayEndTime = reader.GetValueFromReader(DataDefinitionsBase.WednesdayEndTime, 0);
                }

                if (configurationItem.LoadSpan.ThursdayStartTime.Load && configurationItem.LoadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.ThursdayStartTime = reader.GetValueFromReader(DataDefinitionsBase.ThursdayStartTime, 0);
                }

                if (configurationItem.LoadSpan.ThursdayEndTime.Load && configurationItem.LoadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.ThursdayEndTime = reader.GetValueFromReader(DataDefinitionsBase.ThursdayEndTime, 0);
                }

                if (configurationItem.LoadSpan.FridayStartTime.Load && configurationItem.LoadSpan.FridayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.FridayStartTime = reader.GetValueFromReader(DataDefinitionsBase.FridayStartTime, 0);
                }

                if (configurationItem.LoadSpan.FridayEndTime.Load && configurationItem.LoadSpan.FridayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.FridayEndTime = reader.GetValueFromReader(DataDefinitionsBase.FridayEndTime, 0);
                }

                if (configurationItem.LoadSpan.SaturdayStartTime.Load && configurationItem.LoadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.SaturdayStartTime = reader.GetValueFromReader(DataDefinitionsBase.SaturdayStartTime, 0);
                }

                if (configurationItem.LoadSpan.SaturdayEndTime.Load && configurationItem.LoadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
                {
                    configurationItem.SaturdayEndTime = reader.GetValueFromReader(DataDefinitionsBase.SaturdayEndTime, 0);
                }

                if (configurationItem.LoadSpan.SynchronizationKey.Load && configurationItem.LoadSpan.SynchronizationKey.State != LoadSpanState.Dirty)
                {
                    configurationItem.SynchronizationKey = reader.GetValueFromReader(DataDefinitionsBase.SynchronizationKey, string.Empty);
                }

                if (configurationItem.LoadSpan.PendingDeletion.Load && configurationItem.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
                {
                    // A NULL flag loads as false.
                    configurationItem.PendingDeletion = reader.GetValueFromReader(DataDefinitionsBase.PendingDeletion, false);
                }

                if (configurationItem.LoadSpan.CriticalDaysOfOperation.Load && configurationItem.LoadSpan.CriticalDaysOfOperation.State != LoadSpanState.Dirty)
                {
                    // The stored integer is cast back to the WeekDays enum that Insert and Update
                    // cast to int; a NULL gives 0.
                    configurationItem.CriticalDaysOfOperation = (WeekDays)reader.GetValueFromReader(DataDefinitionsBase.CriticalDaysOfOperation, 0);
                }

                if (configurationItem.LoadSpan.Source.Load && configurationItem.LoadSpan.Source.State != LoadSpanState.Dirty)
                {
                    // A NULL source becomes -1 cast to ConfigurationItemSource. C# accepts the
                    // cast whether or not the enum names that value.
                    configurationItem.Source = (ConfigurationItemSource)reader.GetValueFromReader(DataDefinitionsBase.Source, -1);
                }

                // One variable is reused for every foreign key read below, and each block
                // overwrites it before use.
                int identifier = 0;

                if (configurationItem.LoadSpan.Type.Load && configurationItem.LoadSpan.Type.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.TypeIdentifier, 0);

                    // A positive key replaces the reference only when it names a different row. If
                    // the current Type already has that Identifier, the existing object is kept
                    // along with anything it has loaded. Example: Type.Identifier 3 and column 3
                    // leave Type alone, column 5 gives new ConfigurationItemType(5), and NULL or 0
                    // gives a new parameterless ConfigurationItemType.
                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.Type.Identifier)
                        {
                            configurationItem.Type = new ConfigurationItemType(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.Type = new ConfigurationItemType();
                    }
                }

                // Status follows the same keep-or-replace rule on ID_CMDB_STATUS.
                if (configurationItem.LoadSpan.Status.Load && configurationItem.LoadSpan.Status.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.StatusIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.Status.Identifier)
                        {
                            configurationItem.Status = new ConfigurationItemStatus(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.Status = new ConfigurationItemStatus();
                    }
                }

                if (configurationItem.LoadSpan.PrimaryCustomerOwner.Load && configurationItem.LoadSpan.PrimaryCustomerOwner.State != LoadSpanState.Dirty)
                {
                    // The same keep-or-replace rule as Type. Only the related entity's identifier
                    // comes from this row; its own properties are not read here.
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.PrimaryCustomerOwnerIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.PrimaryCustomerOwner.Identifier)
                        {
                            configurationItem.PrimaryCustomerOwner = new Customer(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.PrimaryCustomerOwner = new Customer();
                    }
                }

                if (configurationItem.LoadSpan.PrimaryRepOwner.Load && configurationItem.LoadSpan.PrimaryRepOwner.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.PrimaryRepOwnerIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.PrimaryRepOwner.Identifier)
                        {
                            configurationItem.PrimaryRepOwner = new SupportRepresentative(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.PrimaryRepOwner = new SupportRepresentative();
                    }
                }

                if (configurationItem.LoadSpan.CustomerVendor.Load && configurationItem.LoadSpan.CustomerVendor.State != LoadSpanState.Dirty)
                {
                    // CustomerVendor is a Customer reference and CompanyVendor below is a Company
                    // one, each read from its own foreign key column.
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.CustomerVendorIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.CustomerVendor.Identifier)
                        {
                            configurationItem.CustomerVendor = new Customer(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.CustomerVendor = new Customer();
                    }
                }

                if (configurationItem.LoadSpan.CompanyVendor.Load && configurationItem.LoadSpan.CompanyVendor.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.CompanyVendorIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.CompanyVendor.Identifier)
                        {
                            configurationItem.CompanyVendor = new Company(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.CompanyVendor = new Company();
                    }
                }

                if (configurationItem.LoadSpan.RepVendor.Load && configurationItem.LoadSpan.RepVendor.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.RepVendorIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.RepVendor.Identifier)
                        {
                            configurationItem.RepVendor = new SupportRepresentative(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.RepVendor = new SupportRepresentative();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedAsset.Load && configurationItem.LoadSpan.AssociatedAsset.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedAssetIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedAsset.Identifier)
                        {
                            configurationItem.AssociatedAsset = new Asset(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedAsset = new Asset();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedCustomer.Load && configurationItem.LoadSpan.AssociatedCustomer.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedCustomerIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedCustomer.Identifier)
                        {
                            configurationItem.AssociatedCustomer = new Customer(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedCustomer = new Customer();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedCompany.Load && configurationItem.LoadSpan.AssociatedCompany.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedCompanyIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedCompany.Identifier)
                        {
                            configurationItem.AssociatedCompany = new Company(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedCompany = new Company();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedRep.Load && configurationItem.LoadSpan.AssociatedRep.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedRepIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedRep.Identifier)
                        {
                            configurationItem.AssociatedRep = new SupportRepresentative(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedRep = new SupportRepresentative();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedCustomerGroup.Load && configurationItem.LoadSpan.AssociatedCustomerGroup.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedCustomerGroupIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedCustomerGroup.Identifier)
                        {
                            configurationItem.AssociatedCustomerGroup = new Group(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedCustomerGroup = new Group();
                    }
                }

                if (configurationItem.LoadSpan.AssociatedRepGroup.Load && configurationItem.LoadSpan.AssociatedRepGroup.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.AssociatedRepGroupIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.AssociatedRepGroup.Identifier)
                        {
                            configurationItem.AssociatedRepGroup = new Group(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.AssociatedRepGroup = new Group();
                    }
                }

                if (configurationItem.LoadSpan.IntegrationDefinition.Load && configurationItem.LoadSpan.IntegrationDefinition.State != LoadSpanState.Dirty)
                {
                    identifier = reader.GetValueFromReader(DataDefinitionsBase.IntegrationDefinitionIdentifier, 0);

                    if (identifier > 0)
                    {
                        if (identifier != configurationItem.IntegrationDefinition.Identifier)
                        {
                            configurationItem.IntegrationDefinition = new ConfigurationItemIntegrationDefinition(identifier);
                        }
                    }
                    else
                    {
                        configurationItem.IntegrationDefinition = new ConfigurationItemIntegrationDefinition();
                    }
                }

                // Switched off only after every selected property has been assigned.
                configurationItem.SetLoadingStatus(false);
            }

            // The instance passed in is returned, so callers can use the call directly in a return
            // or an Add.
            return configurationItem;
        }

        /// <summary>
        /// Select statement used to load the <see cref="ConfigurationItem">ConfigurationItem</see> entity.
        /// Also used for entity queries.
        /// </summary>
        /// <param name="loadSpan">Defines the load span of properties that are to be selected.</param>
        /// <param name="entityQuery">The entity search/filter to use.</param>
        /// <returns>The Select SQL Command to load a <see cref="ConfigurationItem">ConfigurationItem</see>.</returns>
        protected string GetSelectStatement(ConfigurationItemLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Without paging, the text is SELECT columns FROM CONFIGURATION_ITEMS, then joins,
            // WHERE and an optional ORDER BY. With paging, the same query gains a ROW_NUMBER
            // column named RowNum and is wrapped as a derived table called CONFIGURATION_ITEMS, so
            // the outer SELECT can reuse the same table-prefixed column list.
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder selectSql = new StringBuilder("SELECT ");

            // Built once and used twice when paging: inside the inner query and again in the outer
            // SELECT.
            string columnNames = GetColumnsToSelect(loadSpan);

            selectSql.Append(columnNames);

            // Paging adds a RowNum column computed by ROW_NUMBER over the requested sort; the
            // outer query later filters on it.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                selectSql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                // With no sort expression, the row numbers follow the ID column.
                if (string.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    selectSql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    selectSql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                }

                selectSql.Append(") as RowNum");
            }

            // append the FROM TABLE syntax
            selectSql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            // The WHERE clause may refer to aliases that the join callback adds, so the joins are
            // appended first.
            if (entityQuery != null)
            {
                selectSql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                selectSql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
            }

            // ORDER BY is added only without paging. With paging, the order comes from ROW_NUMBER
            // and the outer ORDER BY RowNum, and SQL Server rejects an ORDER BY inside a derived
            // table that has no TOP.
            if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                selectSql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // The outer SELECT is inserted at position 0 after the inner query is complete, so
                // the inner text needs no change.
                selectSql.Insert(0, string.Format("SELECT {0} FROM (", columnNames));

                // StartRowIndex is zero-based, while RowNum starts at 1. Example: StartRowIndex 20
                // and MaximumRows 10 give RowNum BETWEEN 21 AND 30, the 21st to 30th rows;
                // MaximumRows 0 gives BETWEEN 21 AND 20 and so no rows.
                selectSql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            return selectSql.ToString();
        }

        /// <summary>
        /// The string value specifying what columns should be retrieved with a select statement.
        /// </summary>
        /// <param name="loadSpan">Defines the load span of properties that are to be selected.</param>
        /// <returns>The columns that should be retrieved for this <see cref="ConfigurationItem">entity</see>.</returns>
        protected string GetColumnsToSelect(ConfigurationItemLoadSpan loadSpan)
        {
            // Returns the comma-separated, table-prefixed columns for a load span, with ID always
            // first. Example: a span loading only Name and Status gives CONFIGURATION_ITEMS.ID,
            // CONFIGURATION_ITEMS.[NAME], CONFIGURATION_ITEMS.[ID_CMDB_STATUS]. The span is
            // validated by the caller, as GetSelectStatement does.
            StringBuilder selectSql = new StringBuilder();

  	        // ID is selected whatever the span says, because the span-based Load, LoadCollection
  	        // and GetDuplicateEntity read it to create each entity. Every later column starts with
  	        // ", ", so no trailing comma ever needs removing.
  	        selectSql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

	        // A Dirty property is not selected, which matches LoadFromReader leaving its unsaved
	        // value alone.
	        if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
	        }

	        if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
	        }

	        if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
	        }

	        if (loadSpan.Location.Load && loadSpan.Location.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Location);
	        }

	        if (loadSpan.WarrantyEndDate.Load && loadSpan.WarrantyEndDate.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WarrantyEndDate);
	        }

	        if (loadSpan.MaintenanceEndDate.Load && loadSpan.MaintenanceEndDate.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MaintenanceEndDate);
	        }

	        if (loadSpan.LeaseEndDate.Load && loadSpan.LeaseEndDate.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LeaseEndDate);
	        }

	        if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
	        }

	        if (loadSpan.SundayStartTime.Load && loadSpan.SundayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayStartTime);
	        }

	        if (loadSpan.SundayEndTime.Load && loadSpan.SundayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayEndTime);
	        }

	        if (loadSpan.MondayStartTime.Load && loadSpan.MondayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayStartTime);
	        }

	        if (loadSpan.MondayEndTime.Load && loadSpan.MondayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayEndTime);
	        }

	        if (loadSpan.TuesdayStartTime.Load && loadSpan.TuesdayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayStartTime);
	        }

	        if (loadSpan.TuesdayEndTime.Load && loadSpan.TuesdayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayEndTime);
	        }

	        if (loadSpan.WednesdayStartTime.Load && loadSpan.WednesdayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayStartTime);
	        }

	        if (loadSpan.WednesdayEndTime.Load && loadSpan.WednesdayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayEndTime);
	        }

	        if (loadSpan.ThursdayStartTime.Load && loadSpan.ThursdayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayStartTime);
	        }

	        if (loadSpan.ThursdayEndTime.Load && loadSpan.ThursdayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayEndTime);
	        }

	        if (loadSpan.FridayStartTime.Load && loadSpan.FridayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayStartTime);
	        }

	        if (loadSpan.FridayEndTime.Load && loadSpan.FridayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayEndTime);
	        }

	        if (loadSpan.SaturdayStartTime.Load && loadSpan.SaturdayStartTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayStartTime);
	        }

	        if (loadSpan.SaturdayEndTime.Load && loadSpan.SaturdayEndTime.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayEndTime);
	        }

	        if (loadSpan.SynchronizationKey.Load && loadSpan.SynchronizationKey.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizationKey);
	        }

	        if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
	        }

	        if (loadSpan.CriticalDaysOfOperation.Load && loadSpan.CriticalDaysOfOperation.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CriticalDaysOfOperation);
	        }

	        if (loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
	        {
	 	        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
	        }

	        // For references, only the foreign key column is selected. No related table is joined
	        // here, and LoadFromReader builds the related entity from that key alone.
	        if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TypeIdentifier);
	        }

	        if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifier);
	        }

	        if (loadSpan.PrimaryCustomerOwner.Load && loadSpan.PrimaryCustomerOwner.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrimaryCustomerOwnerIdentifier);
	        }

	        if (loadSpan.PrimaryRepOwner.Load && loadSpan.PrimaryRepOwner.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrimaryRepOwnerIdentifier);
	        }

	        if (loadSpan.CustomerVendor.Load && loadSpan.CustomerVendor.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerVendorIdentifier);
	        }

	        if (loadSpan.CompanyVendor.Load && loadSpan.CompanyVendor.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyVendorIdentifier);
	        }

	        if (loadSpan.RepVendor.Load && loadSpan.RepVendor.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RepVendorIdentifier);
	        }

	        if (loadSpan.AssociatedAsset.Load && loadSpan.AssociatedAsset.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedAssetIdentifier);
	        }

	        if (loadSpan.AssociatedCustomer.Load && loadSpan.AssociatedCustomer.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCustomerIdentifier);
	        }

	        if (loadSpan.AssociatedCompany.Load && loadSpan.AssociatedCompany.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCompanyIdentifier);
	        }

	        if (loadSpan.AssociatedRep.Load && loadSpan.AssociatedRep.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedRepIdentifier);
	        }

	        if (loadSpan.AssociatedCustomerGroup.Load && loadSpan.AssociatedCustomerGroup.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCustomerGroupIdentifier);
	        }

	        if (loadSpan.AssociatedRepGroup.Load && loadSpan.AssociatedRepGroup.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedRepGroupIdentifier);
	        }

	        if (loadSpan.IntegrationDefinition.Load && loadSpan.IntegrationDefinition.State != LoadSpanState.Dirty)
	        {
		        selectSql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IntegrationDefinitionIdentifier);
	        }

            // The result begins with the ID column and has no trailing comma.
            return selectSql.ToString();

        }

        /// <summary>
        /// Looks for another row, not marked for pending deletion, whose NAME equals this entity's
        /// Name ignoring case, and returns the first one loaded with loadSpan, or null if there is
        /// none. Example: entity 12 named "Router" matches row 30 named "ROUTER", but not row 12
        /// itself and not a row whose PENDING_DELETION is 1.
        /// </summary>
        internal virtual ConfigurationItem GetDuplicateEntity(ConfigurationItem configurationItem, ConfigurationItemLoadSpan loadSpan)
        {
            // The entity and span are checked before any parameter is registered, so a failed
            // check leaves DataAccessService untouched.
            ValidateEntity(configurationItem, "configurationItem", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            StringBuilder duplicatedFilter = new StringBuilder();
            duplicatedFilter.Append(DataDefinitionsBase.Identifier);
            duplicatedFilter.Append(" != @identifier ");

            try
            {
                // Binding the entity's own Identifier excludes its row, so a saved entity is not
                // reported as its own duplicate.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItem.Identifier);

                DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, configurationItem.Name);
                // LOWER on both sides makes the comparison case-insensitive whatever the column's
                // collation. Example: "Router" and "ROUTER" both compare as "router".
                duplicatedFilter.Append(" AND LOWER(");
                duplicatedFilter.AppendFormat("[{0}]", DataDefinitionsBase.Name);
                duplicatedFilter.Append(") = LOWER(@Name)");

                // Rows marked for pending deletion are ignored, so a name held only by such rows
                // does not count as taken.
                duplicatedFilter.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

                EntityQuery entityQuery = new EntityQuery();
                entityQuery.CustomWhereCondition = duplicatedFilter.ToString();

                // The two-argument GetReader applies the fixed 30 timeout. This method has no
                // retry, so any SqlException goes straight to the caller.
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
					// Only the first matching row is loaded; further duplicates are not read.
					ConfigurationItem duplicatedConfigurationItem = new ConfigurationItem(reader.GetValueFromReader(DataDefinitionsBase.Identifier, 0), loadSpan);

                    return LoadFromReader(duplicatedConfigurationItem, reader);
                }
                else
                {
                    return null;
                }
            }
            finally
            {
                // Runs on both the found and not-found returns and on exceptions. It clears
                // @identifier and @Name and then closes the reader.
                DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Holds the table and column names as constants, one ColumnInfo per column with its
        /// parameter type and size, and the two callbacks that turn EntityQuery property paths into
        /// columns and joins. The SQL builders above read it, and dotted paths are handed on to the
        /// DataDefinitionsBase of the related provider.
        /// </summary>
        internal class DataDefinitionsBase
	        {
        		
		        /// <summary>
		        /// Also used as the default table alias and as the alias of the derived table in
		        /// paged selects.
		        /// </summary>
		        public const string Table = "CONFIGURATION_ITEMS";
		        public const string Identifier = "ID";
		        public const string Name = "NAME";
		        public const string Guid = "GUID";
		        public const string Description = "DESCRIPTION";
		        public const string Location = "LOCATION";
		        public const string WarrantyEndDate = "DT_WARRANTY_END";
		        public const string MaintenanceEndDate = "DT_MAINTENANCE_END";
		        public const string LeaseEndDate = "DT_LEASE_END";
		        public const string Comments = "COMMENTS";
		        public const string SundayStartTime = "SUN_TIME_START";
		        public const string SundayEndTime = "SUN_TIME_END";
		        public const string MondayStartTime = "MON_TIME_START";
		        public const string MondayEndTime = "MON_TIME_END";
		        public const string TuesdayStartTime = "TUE_TIME_START";
		        public const string TuesdayEndTime = "TUE_TIME_END";
		        public const string WednesdayStartTime = "WED_TIME_START";
		        public const string WednesdayEndTime = "WED_TIME_END";
		        public const string ThursdayStartTime = "THU_TIME_START";
		        public const string ThursdayEndTime = "THU_TIME_END";
		        public const string FridayStartTime = "FRI_TIME_START";
		        public const string FridayEndTime = "FRI_TIME_END";
		        public const string SaturdayStartTime = "SAT_TIME_START";
		        public const string SaturdayEndTime = "SAT_TIME_END";
		        public const string SynchronizationKey = "SYNC_KEY";
		        /// <summary>
		        /// The column behind the "!= 1" filters in GetCollectionCount and
		        /// GetDuplicateEntity.
		        /// </summary>
		        public const string PendingDeletion = "PENDING_DELETION";
		        public const string CriticalDaysOfOperation = "DAYS_ENABLED";
		        public const string Source = "SOURCE";
		        /// <summary>
		        /// Foreign key columns. Each also forms the join alias suffix, as &lt;related
		        /// table&gt;__&lt;column&gt;, in both ResolvePropertyName and
		        /// AddJoinsForPropertyName, so the two stay in step because they share these
		        /// constants.
		        /// </summary>
		        public const string TypeIdentifier = "ID_CONFIGURATION_ITEM_TYPE";
		        public const string StatusIdentifier = "ID_CMDB_STATUS";
		        public const string PrimaryCustomerOwnerIdentifier = "ID_CUSTOMER_OWNER";
		        public const string PrimaryRepOwnerIdentifier = "ID_REP_OWNER";
		        public const string CustomerVendorIdentifier = "ID_CUSTOMER_VENDOR";
		        public const string CompanyVendorIdentifier = "ID_COMPANY_VENDOR";
		        public const string RepVendorIdentifier = "ID_REP_VENDOR";
		        public const string AssociatedAssetIdentifier = "ID_ASSOCIATED_ASSET";
		        public const string AssociatedCustomerIdentifier = "ID_ASSOCIATED_CUSTOMER";
		        public const string AssociatedCompanyIdentifier = "ID_ASSOCIATED_COMPANY";
		        public const string AssociatedRepIdentifier = "ID_ASSOCIATED_REP";
		        public const string AssociatedCustomerGroupIdentifier = "ID_ASSOCIATED_CUSTOMER_GROUP";
		        public const string AssociatedRepGroupIdentifier = "ID_ASSOCIATED_REP_GROUP";
		        public const string IntegrationDefinitionIdentifier = "ID_CONFIGURATION_ITEM_INTEGRATION_DEFINITION";

	            /// <summary>
	            /// These descriptors are passed to AddParameter by Insert, Update, Load and
	            /// GetDuplicateEntity, so each parameter carries its column's declared type and,
	            /// where given, its size.
	            /// </summary>
	            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
	            public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.String, 50);
	            public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
	            public static readonly ColumnInfo DescriptionColumn = new ColumnInfo(Description,  ParameterType.NString);
	            public static readonly ColumnInfo LocationColumn = new ColumnInfo(Location, ParameterType.String, 50);
	            public static readonly ColumnInfo WarrantyEndDateColumn = new ColumnInfo(WarrantyEndDate, ParameterType.DateTime, 8);
	            public static readonly ColumnInfo MaintenanceEndDateColumn = new ColumnInfo(MaintenanceEndDate, ParameterType.DateTime, 8);
	            public static readonly ColumnInfo LeaseEndDateColumn = new ColumnInfo(LeaseEndDate, ParameterType.DateTime, 8);
	            public static readonly ColumnInfo CommentsColumn = new ColumnInfo(Comments,  ParameterType.NString);
	            public static readonly ColumnInfo SundayStartTimeColumn = new ColumnInfo(SundayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo SundayEndTimeColumn = new ColumnInfo(SundayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo MondayStartTimeColumn = new ColumnInfo(MondayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo MondayEndTimeColumn = new ColumnInfo(MondayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo TuesdayStartTimeColumn = new ColumnInfo(TuesdayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo TuesdayEndTimeColumn = new ColumnInfo(TuesdayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo WednesdayStartTimeColumn = new ColumnInfo(WednesdayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo WednesdayEndTimeColumn = new ColumnInfo(WednesdayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo ThursdayStartTimeColumn = new ColumnInfo(ThursdayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo ThursdayEndTimeColumn = new ColumnInfo(ThursdayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo FridayStartTimeColumn = new ColumnInfo(FridayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo FridayEndTimeColumn = new ColumnInfo(FridayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo SaturdayStartTimeColumn = new ColumnInfo(SaturdayStartTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo SaturdayEndTimeColumn = new ColumnInfo(SaturdayEndTime, ParameterType.Int32, 4);
	            public static readonly ColumnInfo SynchronizationKeyColumn = new ColumnInfo(SynchronizationKey, ParameterType.String, 100);
	            public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);
	            public static readonly ColumnInfo CriticalDaysOfOperationColumn = new ColumnInfo(CriticalDaysOfOperation, ParameterType.Int32);
	            public static readonly ColumnInfo SourceColumn = new ColumnInfo(Source, ParameterType.Int32);
	            public static readonly ColumnInfo TypeIdentifierColumn = new ColumnInfo(TypeIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo StatusIdentifierColumn = new ColumnInfo(StatusIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo PrimaryCustomerOwnerIdentifierColumn = new ColumnInfo(PrimaryCustomerOwnerIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo PrimaryRepOwnerIdentifierColumn = new ColumnInfo(PrimaryRepOwnerIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo CustomerVendorIdentifierColumn = new ColumnInfo(CustomerVendorIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo CompanyVendorIdentifierColumn = new ColumnInfo(CompanyVendorIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo RepVendorIdentifierColumn = new ColumnInfo(RepVendorIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedAssetIdentifierColumn = new ColumnInfo(AssociatedAssetIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedCustomerIdentifierColumn = new ColumnInfo(AssociatedCustomerIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedCompanyIdentifierColumn = new ColumnInfo(AssociatedCompanyIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedRepIdentifierColumn = new ColumnInfo(AssociatedRepIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedCustomerGroupIdentifierColumn = new ColumnInfo(AssociatedCustomerGroupIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo AssociatedRepGroupIdentifierColumn = new ColumnInfo(AssociatedRepGroupIdentifier, ParameterType.Int32);
	            public static readonly ColumnInfo IntegrationDefinitionIdentifierColumn = new ColumnInfo(IntegrationDefinitionIdentifier, ParameterType.Int32);

                /// <summary>
                /// Turns a property path, optionally followed by a space and more text such as a
                /// sort direction, into a column reference. Dotted paths go to the related provider
                /// with the same alias AddJoinsForPropertyName gives its join. Example: "Name DESC"
                /// with no alias gives "CONFIGURATION_ITEMS.NAME DESC"; any unmatched text throws
                /// NotSupportedException.
                /// </summary>
                public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
                {
                    // default the prefix
                    if(string.IsNullOrEmpty(tableAlias))
                    {
                        // Inside a nested resolution, tableAlias is the join alias handed down by
                        // the caller; at top level it falls back to the table name.
                        tableAlias = Table;
                    }

                    string defaultPrefix = tableAlias + ".";

                    // Example: "Type.Name" becomes "Name" and is resolved by the type provider
                    // against the alias <type table>__ID_CONFIGURATION_ITEM_TYPE, the same alias
                    // the Type join receives.
                    if (valueContainingPropertyName.StartsWith("Type."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("Type.", string.Empty);

	                    return ConfigurationItemTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, "__", TypeIdentifier));
                    }

                    // Status paths resolve against <status table>__ID_CMDB_STATUS, the alias its
                    // join is given.
                    if (valueContainingPropertyName.StartsWith("Status."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);

	                    return ConfigurationItemStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, "__", StatusIdentifier));
                    }

                    // PrimaryCustomerOwner, CustomerVendor and AssociatedCustomer all resolve
                    // through the customer definitions, but each alias ends with its own foreign
                    // key column, so three joins to the same table stay apart.
                    if (valueContainingPropertyName.StartsWith("PrimaryCustomerOwner."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryCustomerOwner.", string.Empty);

	                    return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", PrimaryCustomerOwnerIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("PrimaryRepOwner."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryRepOwner.", string.Empty);

	                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", PrimaryRepOwnerIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("CustomerVendor."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerVendor.", string.Empty);

	                    return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", CustomerVendorIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("CompanyVendor."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("CompanyVendor.", string.Empty);

	                    return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", CompanyProviderBase.DataDefinitionsBase.Table, "__", CompanyVendorIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("RepVendor."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("RepVendor.", string.Empty);

	                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", RepVendorIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedAsset."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedAsset.", string.Empty);

	                    return AssetProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", AssetProviderBase.DataDefinitionsBase.Table, "__", AssociatedAssetIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedCustomer."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCustomer.", string.Empty);

	                    return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", AssociatedCustomerIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedCompany."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCompany.", string.Empty);

	                    return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", CompanyProviderBase.DataDefinitionsBase.Table, "__", AssociatedCompanyIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedRep."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedRep.", string.Empty);

	                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", AssociatedRepIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedCustomerGroup."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCustomerGroup.", string.Empty);

	                    return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", GroupProviderBase.DataDefinitionsBase.Table, "__", AssociatedCustomerGroupIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedRepGroup."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedRepGroup.", string.Empty);

	                    return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", GroupProviderBase.DataDefinitionsBase.Table, "__", AssociatedRepGroupIdentifier));
                    }

                    if (valueContainingPropertyName.StartsWith("IntegrationDefinition."))
                    {
                        valueContainingPropertyName = valueContainingPropertyName.Replace("IntegrationDefinition.", string.Empty);

	                    return ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}{1}{2}", ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, "__", IntegrationDefinitionIdentifier));
                    }

			        // Plain properties match only the exact name or the name followed by a space,
			        // so "Name DESC" resolves while "NameX" falls through. Replace then swaps the
			        // property name for the prefixed column; for example, "Identifier" becomes
			        // "CONFIGURATION_ITEMS.ID" when no alias is given.
			        if( valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
			        {
				        return valueContainingPropertyName.Replace("Identifier", defaultPrefix + Identifier);
			        }

			        // The checks run in a fixed order and the first match returns. Since each
			        // needs the whole name or the name plus a space, no two plain properties can
			        // match the same input.
			        if( valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
			        {
				        return valueContainingPropertyName.Replace("Name", defaultPrefix + Name);
			        }

			        if( valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
			        {
				        return valueContainingPropertyName.Replace("Guid", defaultPrefix + Guid);
			        }

			        if( valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
			        {
				        return valueContainingPropertyName.Replace("Description", defaultPrefix + Description);
			        }

			        if( valueContainingPropertyName.Equals("Location") || valueContainingPropertyName.StartsWith("Location "))
			        {
				        return valueContainingPropertyName.Replace("Location", defaultPrefix + Location);
			        }

			        if( valueContainingPropertyName.Equals("WarrantyEndDate") || valueContainingPropertyName.StartsWith("WarrantyEndDate "))
			        {
				        return valueContainingPropertyName.Replace("WarrantyEndDate", defaultPrefix + WarrantyEndDate);
			        }

			        if( valueContainingPropertyName.Equals("MaintenanceEndDate") || valueContainingPropertyName.StartsWith("MaintenanceEndDate "))
			        {
				        return valueContainingPropertyName.Replace("MaintenanceEndDate", defaultPrefix + MaintenanceEndDate);
			        }

			        if( valueContainingPropertyName.Equals("LeaseEndDate") || valueContainingPropertyName.StartsWith("LeaseEndDate "))
			        {
				        return valueContainingPropertyName.Replace("LeaseEndDate", defaultPrefix + LeaseEndDate);
			        }

			        if( valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
			        {
				        return valueContainingPropertyName.Replace("Comments", defaultPrefix + Comments);
			        }

			        if( valueContainingPropertyName.Equals("SundayStartTime") || valueContainingPropertyName.StartsWith("SundayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("SundayStartTime", defaultPrefix + SundayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("SundayEndTime") || valueContainingPropertyName.StartsWith("SundayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("SundayEndTime", defaultPrefix + SundayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("MondayStartTime") || valueContainingPropertyName.StartsWith("MondayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("MondayStartTime", defaultPrefix + MondayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("MondayEndTime") || valueContainingPropertyName.StartsWith("MondayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("MondayEndTime", defaultPrefix + MondayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("TuesdayStartTime") || valueContainingPropertyName.StartsWith("TuesdayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("TuesdayStartTime", defaultPrefix + TuesdayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("TuesdayEndTime") || valueContainingPropertyName.StartsWith("TuesdayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("TuesdayEndTime", defaultPrefix + TuesdayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("WednesdayStartTime") || valueContainingPropertyName.StartsWith("WednesdayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("WednesdayStartTime", defaultPrefix + WednesdayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("WednesdayEndTime") || valueContainingPropertyName.StartsWith("WednesdayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("WednesdayEndTime", defaultPrefix + WednesdayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("ThursdayStartTime") || valueContainingPropertyName.StartsWith("ThursdayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("ThursdayStartTime", defaultPrefix + ThursdayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("ThursdayEndTime") || valueContainingPropertyName.StartsWith("ThursdayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("ThursdayEndTime", defaultPrefix + ThursdayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("FridayStartTime") || valueContainingPropertyName.StartsWith("FridayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("FridayStartTime", defaultPrefix + FridayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("FridayEndTime") || valueContainingPropertyName.StartsWith("FridayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("FridayEndTime", defaultPrefix + FridayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("SaturdayStartTime") || valueContainingPropertyName.StartsWith("SaturdayStartTime "))
			        {
				        return valueContainingPropertyName.Replace("SaturdayStartTime", defaultPrefix + SaturdayStartTime);
			        }

			        if( valueContainingPropertyName.Equals("SaturdayEndTime") || valueContainingPropertyName.StartsWith("SaturdayEndTime "))
			        {
				        return valueContainingPropertyName.Replace("SaturdayEndTime", defaultPrefix + SaturdayEndTime);
			        }

			        if( valueContainingPropertyName.Equals("SynchronizationKey") || valueContainingPropertyName.StartsWith("SynchronizationKey "))
			        {
				        return valueContainingPropertyName.Replace("SynchronizationKey", defaultPrefix + SynchronizationKey);
			        }

			        if( valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
			        {
				        return valueContainingPropertyName.Replace("PendingDeletion", defaultPrefix + PendingDeletion);
			        }

			        if( valueContainingPropertyName.Equals("CriticalDaysOfOperation") || valueContainingPropertyName.StartsWith("CriticalDaysOfOperation "))
			        {
				        return valueContainingPropertyName.Replace("CriticalDaysOfOperation", defaultPrefix + CriticalDaysOfOperation);
			        }

			        if( valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
			        {
				        return valueContainingPropertyName.Replace("Source", defaultPrefix + Source);
			        }

			        // A reference name with no dotted suffix, such as "Type" alone, also ends
			        // here, because only its "Type." form is handled above.
			        throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
                }

                /// <summary>
                /// Adds to joins the JOIN clauses a property path needs before
                /// ResolvePropertyName's column can be used, then lets the related provider add
                /// deeper joins from the new alias; plain properties add nothing. Example:
                /// "PrimaryCustomerOwner.Name" with no alias and innerJoin false adds " LEFT OUTER
                /// JOIN &lt;customer table&gt; AS &lt;customer table&gt;__ID_CUSTOMER_OWNER ON
                /// CONFIGURATION_ITEMS.ID_CUSTOMER_OWNER = &lt;alias&gt;.&lt;customer ID
                /// column&gt;".
                /// </summary>
                public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
                {
                    // default the prefix
                    if(string.IsNullOrEmpty(tableAlias))
                    {
                        // As in ResolvePropertyName, a missing alias means the join starts from
                        // CONFIGURATION_ITEMS itself.
                        tableAlias = Table;
                    }

                    string joinTableAlias = null;

                    // The alias is <type table>__ID_CONFIGURATION_ITEM_TYPE. Its join is added if
                    // absent, and the prefix is then stripped so the type provider can add joins
                    // for deeper paths.
                    if(valueContainingPropertyName.StartsWith("Type."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, "__", TypeIdentifier);

	                    // The alias is searched for in every existing join string, and a join is
	                    // added only when none contains it, so several paths through the same
	                    // reference produce one join.
	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    // innerJoin chooses INNER or LEFT OUTER. With LEFT OUTER, a NULL
		                    // foreign key keeps the configuration item in the result.
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemTypeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, TypeIdentifier, ConfigurationItemTypeProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                // The remainder is passed on with the new alias, so a deeper path joins
		                // from this alias rather than from CONFIGURATION_ITEMS.
		                valueContainingPropertyName = valueContainingPropertyName.Replace("Type.", string.Empty);

		                ConfigurationItemTypeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("Status."))
                    {
	                    // Status is joined through ID_CMDB_STATUS to the status table's identifier
	                    // column.
	                    joinTableAlias = string.Format("{0}{1}{2}", ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, "__", StatusIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, StatusIdentifier, ConfigurationItemStatusProviderBase.DataDefinitionsBase.Identifier));
	                    }
                    }

                    if (valueContainingPropertyName.StartsWith("PrimaryCustomerOwner."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", PrimaryCustomerOwnerIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PrimaryCustomerOwnerIdentifier, CustomerProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryCustomerOwner.", string.Empty);

		                CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    // The representative table can be joined three times, for PrimaryRepOwner,
                    // RepVendor and AssociatedRep, each under an alias ending in its own foreign
                    // key column.
                    if (valueContainingPropertyName.StartsWith("PrimaryRepOwner."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", PrimaryRepOwnerIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PrimaryRepOwnerIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryRepOwner.", string.Empty);

		                SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    // CustomerVendor joins the customer table again under its own alias, separate
                    // from the PrimaryCustomerOwner and AssociatedCustomer joins.
                    if (valueContainingPropertyName.StartsWith("CustomerVendor."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", CustomerVendorIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerVendorIdentifier, CustomerProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerVendor.", string.Empty);

		                CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("CompanyVendor."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", CompanyProviderBase.DataDefinitionsBase.Table, "__", CompanyVendorIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CompanyVendorIdentifier, CompanyProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("CompanyVendor.", string.Empty);

		                CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("RepVendor."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", RepVendorIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, RepVendorIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("RepVendor.", string.Empty);

		                SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedAsset."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", AssetProviderBase.DataDefinitionsBase.Table, "__", AssociatedAssetIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", AssetProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedAssetIdentifier, AssetProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedAsset.", string.Empty);

		                AssetProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedCustomer."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", CustomerProviderBase.DataDefinitionsBase.Table, "__", AssociatedCustomerIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedCustomerIdentifier, CustomerProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCustomer.", string.Empty);

		                CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedCompany."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", CompanyProviderBase.DataDefinitionsBase.Table, "__", AssociatedCompanyIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedCompanyIdentifier, CompanyProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCompany.", string.Empty);

		                CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedRep."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, "__", AssociatedRepIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedRepIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedRep.", string.Empty);

		                SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    // The customer-group and rep-group references both join the group table and
                    // are told apart by their foreign key suffixes.
                    if (valueContainingPropertyName.StartsWith("AssociatedCustomerGroup."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", GroupProviderBase.DataDefinitionsBase.Table, "__", AssociatedCustomerGroupIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedCustomerGroupIdentifier, GroupProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedCustomerGroup.", string.Empty);

		                GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("AssociatedRepGroup."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", GroupProviderBase.DataDefinitionsBase.Table, "__", AssociatedRepGroupIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssociatedRepGroupIdentifier, GroupProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedRepGroup.", string.Empty);

		                GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }

                    if (valueContainingPropertyName.StartsWith("IntegrationDefinition."))
                    {
	                    joinTableAlias = string.Format("{0}{1}{2}", ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, "__", IntegrationDefinitionIdentifier);

	                    if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
	                    {
		                    joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, IntegrationDefinitionIdentifier, ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.Identifier));
	                    }

		                valueContainingPropertyName = valueContainingPropertyName.Replace("IntegrationDefinition.", string.Empty);

		                // This is the last reference handled; a path that matches none of the
		                // prefixes leaves joins unchanged.
		                ConfigurationItemIntegrationDefinitionProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                    }
                }
	        }
    }
}
