/*
 * Loads collections of support representatives by building an EntityQuery, which holds a custom
 * WHERE condition and sometimes extra JOIN clauses, and passing it with a load span to the
 * inherited LoadCollection. The filters select by pending deletion, explicit identifiers, group
 * membership, current approvers, others to notify, access members, service contract contacts and
 * vendor links. Methods that bind named parameters add them to the shared DataAccessService before
 * loading and clear them in a finally block, whether the load returns or throws.
 * GetRepVendorsForAssetType instead wraps the generated select in a SELECT DISTINCT, runs it
 * itself and reads the rows into the collection.
 */
#region Using Directives
using System;
using System.Text;
using System.Data;
using System.Globalization;
using System.Collections.Generic;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using GroupType = Fenvolia.cSupport.Entities.GroupTypes;

#endregion

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides data access methods for <see cref="Fenvolia.cSupport.Entities.Collections.SupportRepresentativeCollection"/> instances.
	/// </summary>
    internal class SupportRepresentativeCollectionProvider : SupportRepresentativeProviderBase
	{
        /// <summary>
        /// Inherits Table, IdentifierColumn, PendingDeletionColumn and the other rep-table names
        /// from SupportRepresentativeProvider.DataDefinitions, and adds the group, approver and
        /// contact names that the queries below join or filter on.
        /// </summary>
        private class DataDefinitions: SupportRepresentativeProvider.DataDefinitions
        {
            #region fields

            /// <summary>
            /// Links reps to groups; GetGroupMembers selects ID_MEMBER from this table where
            /// ID_GROUP matches the requested group.
            /// </summary>
            public const string GroupMembersTable = "REP_GROUPS";
            public const string GroupMembersMemberIdentifier = "REP_GROUPS.ID_MEMBER";
            public const string GroupMembersGroupIdentifier = "REP_GROUPS.ID_GROUP";
            /// <summary>
            /// Unqualified column on the rep table itself; GetPrimaryGroupMembers compares it with
            /// the group identifier instead of going through REP_GROUPS.
            /// </summary>
            public const string RepDefaultGroupIdentifier = "ID_DEFAULT_GROUP";

            public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo(GroupMembersGroupIdentifier, ParameterType.Int32);

            public static readonly ColumnInfo RepDefaultGroupIdentifierColumn = new ColumnInfo(RepDefaultGroupIdentifier, ParameterType.Int32);

            #endregion

            #region current approvers

            /// <summary>
            /// The representatives currently asked to approve a work item: one row per rep
            /// (ID_REP) and work item in the *_CURRENT_REP_APPROVERS table of its kind. The
            /// purchase table's key is ID_PURCHASE, whatever the constant's name says.
            /// </summary>
            public const string IncidentCurrentApproversTable = "INCIDENT_CURRENT_REP_APPROVERS";
            public const string IncidentCurrentApproversReps = "ID_REP";
            public const string IncidentCurrentApproversIncidentIdentifier = "ID_INCIDENT";

            /// <summary>
            /// Same shape as the incident table, joined and filtered the same way by
            /// GetCurrentApprovers(Change).
            /// </summary>
            public const string ChangeCurrentApproversTable = "CHANGE_CURRENT_REP_APPROVERS";
            public const string ChangeCurrentApproversReps = "ID_REP";
            public const string ChangeCurrentApproversChangeIdentifier = "ID_CHANGE";

            public const string PurchaseCurrentApproversTable = "PURCHASE_CURRENT_REP_APPROVERS";
            public const string PurchaseCurrentApproversReps = "ID_REP";
            public const string PurchaseCurrentApproversIncidentIdentifier = "ID_PURCHASE";

            #endregion

            #region others to notify and service contract contacts

            /// <summary>
            /// The notified rep's column (ID_REP_OTN) of every *_OTHERS_TO_NOTIFY_REPS table.
            /// </summary>
            public static readonly ColumnInfo OtherToNotifySupportRepresentativeIdentifierColumn = OtherToNotifyRepIdentifierColumn;

            /// <summary>
            /// The rep contact tables of contracts and contract templates, with the names that
            /// ServiceContractProvider.DataDefinitions gives their columns.
            /// </summary>
            public const string ServiceContractRepContactsTable = ServiceContractProvider.DataDefinitions.ServiceContractRepContactsTable;
            /// <summary>
            /// The rep column is joined to the rep table's identifier, and the contract and
            /// contact-type columns are filtered, in GetServiceContractRepContacts.
            /// </summary>
            public const string ServiceContractRepContactsRepIdentifier = ServiceContractProvider.DataDefinitions.ServiceContractRepContactsRepIdentifier;
            public const string ServiceContractRepContactsServiceContractIdentifier = ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifier;
            public const string ServiceContractRepContactsContactType = ServiceContractProvider.DataDefinitions.ServiceContractContactsContactType;

            /// <summary>
            /// Template counterparts, used in the same way by
            /// GetServiceContractTemplateRepContacts.
            /// </summary>
            public const string ServiceContractTemplateRepContactsTable = ServiceContractProvider.DataDefinitions.ServiceContractTemplateRepContactsTable;
            public const string ServiceContractTemplateRepContactsRepIdentifier = ServiceContractProvider.DataDefinitions.ServiceContractTemplateRepContactsRepIdentifier;
            public const string ServiceContractTemplateRepContactsServiceContractIdentifier = ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifier;
            public const string ServiceContractTemplateRepContactsContactType = ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactType;

            #endregion
        }

		#region Instance Methods

		/// <summary>
		/// Loads every rep the load span asks for. When includePendingDeletion is true, the query
		/// stays null and LoadCollection receives no condition at all.
		/// </summary>
		internal SupportRepresentativeCollection Get(SupportRepresentativeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// validate the spans
			ValidateLoadSpan(loadSpan, "loadSpan");

			// create a new query
			EntityQuery query = null;

			if (includePendingDeletion == false)
			{
				query = new EntityQuery();
				// The table-qualified test " T.P != 1 " drops rows whose pending-deletion flag is
				// 1 and keeps every other value.
				query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, " {0}.{1} != 1 ", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn);
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Adds the pending-deletion filter to the caller's own query object, so the caller's
		/// CustomWhereCondition is changed. A condition "X" becomes "(X) AND  T.P != 1 ", where T and
		/// P are the table and pending-deletion column.
		/// </summary>
		internal SupportRepresentativeCollection Get(EntityQuery query,  SupportRepresentativeLoadSpan loadSpan, bool includePendingDeletion)
		{
			// check the query
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			// validate the spans
			ValidateLoadSpan(loadSpan, "loadSpan");

			// When pending-deletion rows are included, the caller's query reaches LoadCollection
			// unchanged.
			if (includePendingDeletion == false)
			{
				string pendingDeletionCriteria = string.Format(CultureInfo.InvariantCulture, " {0}.{1} != 1 ", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn);
				if (query.CustomWhereCondition.Length > 0)
				{
					// The parentheses keep an OR in the caller's condition together: "A OR B"
					// becomes "(A OR B) AND  T.P != 1 ", so the filter applies to both branches
					// rather than only to B.
					query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "({0}) AND {1}", query.CustomWhereCondition, pendingDeletionCriteria);
				}
				else
				{
					query.CustomWhereCondition = pendingDeletionCriteria;
				}
			}

			return LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Selects reps by an explicit identifier list written straight into an IN condition. For
		/// example, {4, 7} gives "ID IN (4,7," and then, once the trailing comma is removed, "ID IN
		/// (4,7)".
		/// </summary>
		internal SupportRepresentativeCollection Get(int[] identifiers, SupportRepresentativeLoadSpan loadSpan)
		{
			// validate the spans
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder customWhereCondition = new StringBuilder();
			customWhereCondition.Append(DataDefinitions.IdentifierColumn);
			customWhereCondition.Append(" IN (");
			foreach (Int32 identifier in identifiers)
			{
				customWhereCondition.Append(identifier.ToString());
				customWhereCondition.Append(",");
			}

			// remove the last comma
			if (identifiers.Length > 0)
				customWhereCondition.Remove(customWhereCondition.Length - 1, 1);
			else
				customWhereCondition.Append("NULL");
			// For an empty array the list reads "IN (NULL)", which SQL treats as true for no row,
			// so the result is an empty collection rather than the invalid "IN ()".
			customWhereCondition.Append(")");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = customWhereCondition.ToString();
			return LoadCollection(loadSpan, query);
		}

        /// <summary>
        /// Finds vendor reps that are not pending deletion and are not yet linked to the product,
        /// loading only the display name. A saved product is checked against the vendor-product
        /// table through a parameter. A new product has no such rows yet, so the identifiers in
        /// preInsertIds are excluded instead.
        /// </summary>
        internal SupportRepresentativeCollection GetRepVendors(Product product, List<Int32> preInsertIds)
        {
            // The finally block clears @productId even if LoadCollection throws.
            try 
            {
                SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
                loadSpan.DisplayName.Load = true;

                EntityQuery query = new EntityQuery();
                // Here the pending-deletion test requires the value 0, and IsVendorColumn must be
                // 1.
                query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = 0 AND {0}.{2} = 1", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn, DataDefinitions.IsVendorColumn);
				if (product.IsNew == false)
				{
					// The subquery skips NULL rep identifiers because, in SQL, NOT IN against a
					// list that contains NULL is never true, and every rep would then be excluded.
					query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0} AND {1} NOT IN (SELECT {2} FROM {3} WHERE {4} = @productId AND {2} IS NOT NULL)", query.CustomWhereCondition, DataDefinitions.IdentifierColumn, VendorProductProvider.DataDefinitions.SupportRepresentativeIdentifierColumn, VendorProductProvider.DataDefinitions.Table, VendorProductProvider.DataDefinitions.ProductIdentifierColumn);
					// The parameter must be added before LoadCollection runs the query that names
					// @productId.
					DataAccessService.AddParameter("@productId", VendorProductProviderBase.DataDefinitionsBase.ProductIdentifierColumn, product.Identifier);
				}
				else if (preInsertIds.Count > 0)
				{
					// For example, preInsertIds [3, 8, 12] gives "3, 8, 12" and then "... AND ID
					// NOT IN (3, 8, 12)". When the product is new and the list is empty, only the
					// vendor and pending-deletion filter applies.
					StringBuilder repIds = new StringBuilder(string.Empty);
					for (Int32 i = 0; i < preInsertIds.Count; i++)
					{
						repIds.Append(preInsertIds[i].ToString());
						if (i != preInsertIds.Count - 1) 
						{
							repIds.Append(", ");
						}
					}

					query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0} AND {1} NOT IN ({2})", query.CustomWhereCondition, DataDefinitions.IdentifierColumn, repIds.ToString());
				}
                
                return LoadCollection(loadSpan, query);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the reps listed in REP_GROUPS for a group. Groups of any other type are rejected
        /// with an ArgumentException that names both the expected and the actual group type.
        /// </summary>
        internal SupportRepresentativeCollection GetGroupMembers(Group group, SupportRepresentativeLoadSpan loadSpan)
		{
			// validate the input
			ValidateEntity(group, "group");
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (group.GroupType != GroupType.SupportRepresentativeGroup)
			{
                throw new ArgumentException(string.Format("The Specified Group is not a {0} Group it's a {1} Group.", GroupType.SupportRepresentativeGroup, group.GroupType), "group");
			}
	
			// Builds "RepTable.ID IN ( SELECT REP_GROUPS.ID_MEMBER FROM REP_GROUPS WHERE P != 1
			// AND REP_GROUPS.ID_GROUP = @groupIdentifier)", with the pending-deletion test
			// written, unqualified, inside the subquery.
			StringBuilder query = new StringBuilder();
			query.Append(DataDefinitions.Table);
			query.Append(".");
			query.Append(DataDefinitions.IdentifierColumn);
			query.Append(" IN ( SELECT ");
			query.Append(DataDefinitions.GroupMembersMemberIdentifier);
			query.Append(" FROM ");
			query.Append(DataDefinitions.GroupMembersTable);
			query.Append(" WHERE ");
			query.Append(DataDefinitions.PendingDeletionColumn);
			query.Append(" != 1 AND ");
			query.Append(DataDefinitions.GroupMembersGroupIdentifier);
			query.Append(" = @groupIdentifier)");
						
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = query.ToString();

			try
			{
                // The group identifier is bound as a parameter and cleared in finally once the
                // load has returned or thrown.
                DataAccessService.AddParameter("@groupIdentifier", DataDefinitions.GroupIdentifierColumn, group.Identifier);
				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Loads the reps whose default group is the given group, read from the rep's own
        /// ID_DEFAULT_GROUP column rather than from REP_GROUPS membership.
        /// </summary>
        internal SupportRepresentativeCollection GetPrimaryGroupMembers(Group group, SupportRepresentativeLoadSpan loadSpan, Boolean includePendingDeletion)
        {
            // validate the input
            ValidateEntity(group, "group");
            ValidateLoadSpan(loadSpan, "loadSpan");
            if (group.GroupType != GroupType.SupportRepresentativeGroup)
            {
                throw new ArgumentException(string.Format("The Specified Group is not a {0} Group it's a {1} Group.", GroupType.SupportRepresentativeGroup, group.GroupType), "group");
            }

            StringBuilder query = new StringBuilder();
            // With includePendingDeletion false, the condition is "P != 1 AND ID_DEFAULT_GROUP =
            // @groupIdentifier"; with true, only the group comparison remains.
            if (includePendingDeletion == false)
            {
                query.AppendFormat("{0} != 1 AND ", DataDefinitions.PendingDeletionColumn);                
            }

            query.AppendFormat("{0} = @groupIdentifier", DataDefinitions.RepDefaultGroupIdentifier);

            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = query.ToString();
            
            try
            {
                DataAccessService.AddParameter("@groupIdentifier", DataDefinitions.RepDefaultGroupIdentifierColumn, group.Identifier);
                return LoadCollection(loadSpan, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the reps in the incident's current-approver table by inner join on ID_REP. The
        /// incident identifier is written into the condition as text, so no parameter is bound or
        /// cleared. Incident 42, for example, gives "INCIDENT_CURRENT_REP_APPROVERS.ID_INCIDENT =
        /// 42".
        /// </summary>
        internal SupportRepresentativeCollection GetCurrentApprovers(Incident incident, SupportRepresentativeLoadSpan loadSpan)
        {
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.Joins.Add(string.Format(CultureInfo.InvariantCulture, "INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.IncidentCurrentApproversTable, DataDefinitions.IncidentCurrentApproversReps, DataDefinitions.Table, DataDefinitions.IdentifierColumn));
			entityQuery.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = {2}", DataDefinitions.IncidentCurrentApproversTable, DataDefinitions.IncidentCurrentApproversIncidentIdentifier, incident.Identifier.ToString());

			return LoadCollection(loadSpan, entityQuery);
        }

		/// <summary>
		/// Same join-and-filter pattern on the change approver table, keyed by ID_CHANGE.
		/// </summary>
		internal SupportRepresentativeCollection GetCurrentApprovers(Change change, SupportRepresentativeLoadSpan loadSpan)
		{
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.Joins.Add(string.Format(CultureInfo.InvariantCulture, "INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.ChangeCurrentApproversTable, DataDefinitions.ChangeCurrentApproversReps, DataDefinitions.Table, DataDefinitions.IdentifierColumn));
			entityQuery.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = {2}", DataDefinitions.ChangeCurrentApproversTable, DataDefinitions.ChangeCurrentApproversChangeIdentifier, change.Identifier.ToString());

			return LoadCollection(loadSpan, entityQuery);
		}

		/// <summary>
		/// Same pattern on the purchase approver table, keyed by ID_PURCHASE.
		/// </summary>
		internal SupportRepresentativeCollection GetCurrentApprovers(Purchase purchase, SupportRepresentativeLoadSpan loadSpan)
		{
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.Joins.Add(string.Format(CultureInfo.InvariantCulture, "INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.PurchaseCurrentApproversTable, DataDefinitions.PurchaseCurrentApproversReps, DataDefinitions.Table, DataDefinitions.IdentifierColumn));
			entityQuery.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = {2}", DataDefinitions.PurchaseCurrentApproversTable, DataDefinitions.PurchaseCurrentApproversIncidentIdentifier, purchase.Identifier.ToString());

			return LoadCollection(loadSpan, entityQuery);
		}

        /// <summary>
        /// Finds vendor reps that supply at least one product of the given asset type. The chain
        /// runs from the rep to the vendor-product link, then to the product, then to the asset
        /// type. When getAvailableToEud is true, the product must also be flagged as available to
        /// EUD.
        /// </summary>
        internal SupportRepresentativeCollection GetRepVendorsForAssetType(AssetType assetType, bool getAvailableToEud)
        {
            SupportRepresentativeCollection collection = new SupportRepresentativeCollection();

            try 
            {
                EntityQuery query = new EntityQuery();
                // These inner joins are appended after the left outer join below, so the product
                // and asset type are reached through the vendor-product row.
                string finalJoins = string.Format(CultureInfo.InvariantCulture, @" INNER JOIN {0} ON {0}.{1} = {2}.{3}
                                                INNER JOIN {4} ON {4}.{5} = {0}.{6}", 
                                                                                  ProductProvider.DataDefinitions.Table, 
                                                                                  ProductProvider.DataDefinitions.IdentifierColumn, 
                                                                                  VendorProductProvider.DataDefinitions.Table, 
                                                                                  VendorProductProvider.DataDefinitions.ProductIdentifierColumn, 
                                                                                  AssetTypeProvider.DataDefinitions.Table, 
                                                                                  AssetTypeProvider.DataDefinitions.IdentifierColumn, 
                                                                                  ProductProvider.DataDefinitions.AssetTypeIdentifierColumn);
                query.Joins.Add(string.Format(CultureInfo.InvariantCulture, " LEFT OUTER JOIN {2} ON {0}.{1} = {2}.{3} {4}", SupportRepresentativeProvider.DataDefinitions.Table, SupportRepresentativeProvider.DataDefinitions.IdentifierColumn, VendorProductProvider.DataDefinitions.Table, VendorProductProvider.DataDefinitions.SupportRepresentativeIdentifierColumn, finalJoins));
                // The asset type must match @assetTypeId, and the rep must have an identifier and
                // be flagged as a vendor.
                query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, " {0}.{1} = @assetTypeId AND ({2}.{3} IS NOT NULL) AND {2}.{4} = 1", AssetTypeProvider.DataDefinitions.Table, AssetTypeProvider.DataDefinitions.IdentifierColumn, SupportRepresentativeProvider.DataDefinitions.Table, SupportRepresentativeProvider.DataDefinitions.IdentifierColumn, SupportRepresentativeProvider.DataDefinitions.IsVendorColumn);

                DataAccessService.AddParameter("@assetTypeId", AssetTypeProviderBase.DataDefinitionsBase.IdentifierColumn, assetType.Identifier);

                // Extends the condition with the product's AvailableToEudColumn = 1 test.
                if (getAvailableToEud == true)
                {
                    query.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, " {0} AND {1}.{2} = 1", query.CustomWhereCondition, ProductProvider.DataDefinitions.Table, ProductProvider.DataDefinitions.AvailableToEudColumn);
                }

                // don't need the members collection, we are only interested in the reps
                SupportRepresentativeLoadSpan supportReps = new SupportRepresentativeLoadSpan(false);
                supportReps.DisplayName.Load = true;

                // The joins yield one row per matching product, so a rep with three such products
                // appears three times. SELECT DISTINCT over the derived table vendorTable, keeping
                // only identifier, first name and last name, reduces this to one row per rep.
                string sql = string.Format(CultureInfo.InvariantCulture, "SELECT DISTINCT vendorTable.{0}, vendorTable.{1}, vendorTable.{2} FROM ({3}) AS vendorTable", DataDefinitions.IdentifierColumn, DataDefinitions.FirstNameColumn, DataDefinitions.LastNameColumn, GetSelectStatement(supportReps, query));

                IDataReader reader = null;
                // Runs the SQL directly instead of through LoadCollection and returns the reader
                // through the out parameter; @assetTypeId must already be bound at this point.
                DataAccessService.Execute(CommandType.Text, sql, out reader);
                try
                {
                    // With a null reader or no rows, the collection is returned empty and
                    // IsLoading is never touched.
                    if (reader != null && reader.Read())
                    {
                        // IsLoading is set while rows are added and reset after the last row has
                        // been read.
                        collection.IsLoading = true;

                        SupportRepresentative supportRep = null;
                        do
                        {
                            // Each row becomes a SupportRepresentative built from the identifier
                            // value read from the row, with supportReps as its span, and
                            // LoadFromReader then fills it before it is added.
                            supportRep = new SupportRepresentative(DataAccessHelper.GetValueFromReader(reader, SupportRepresentativeProvider.DataDefinitions.Identifier, 0), supportReps);
                            collection.Add(LoadFromReader(supportRep, reader));
                        } while (reader.Read());

                        collection.IsLoading = false;
                    }
                }
                finally
                {
                    // The reader is closed in the inner finally, before the outer finally clears
                    // @assetTypeId.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }        
            finally
            {
                DataAccessService.ClearParameters();
            }

			return collection;
        }

        /// <summary>
        /// Loads the reps recorded as others to notify for a container. The container's type
        /// selects both the OTN table and its identifier column through the Resolve helpers, so one
        /// method serves every container kind.
        /// </summary>
        internal SupportRepresentativeCollection GetOthersToNotify(IOthersToNotifyContainer othersToNotifyContainer, SupportRepresentativeLoadSpan loadSpan)
        {
			// validate the input
			ValidateEntity(othersToNotifyContainer as EntityBase, "othersToNotifyContainer");
            ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder query = new StringBuilder();
			query.Append(DataDefinitions.Table);
			query.Append(".");
			query.Append(DataDefinitions.IdentifierColumn);
			query.Append(" IN ( SELECT ");
			// StringBuilder.Append(object) writes the ColumnInfo's ToString() text into the
			// subquery.
			query.Append(DataDefinitions.OtherToNotifySupportRepresentativeIdentifierColumn);
			query.Append(" FROM ");
            query.Append(SupportRepresentativeProvider.DataDefinitions.ResolveOtnTableName(othersToNotifyContainer));
			query.Append(" WHERE ");
            query.Append(SupportRepresentativeProvider.DataDefinitions.ResolveOtnIdentifierColumnName(othersToNotifyContainer));
			// The result has the form "RepTable.ID IN ( SELECT <otn rep column> FROM <otn table>
			// WHERE <container column> = @otherToNotifyContainerIdentifier)".
			query.Append(" = @otherToNotifyContainerIdentifier)");
						
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = query.ToString();

			try
			{
                // The parameter's column info is also resolved from the container, so its type
                // matches that container's identifier column.
                DataAccessService.AddParameter("@otherToNotifyContainerIdentifier", SupportRepresentativeProvider.DataDefinitions.ResolveOtnColumnInfo(othersToNotifyContainer), othersToNotifyContainer.Identifier);
				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
        }

		internal SupportRepresentativeCollection GetSupportRepresentativesWithAccessForMember(ISupportRepresentativeWithAccessMember member, SupportRepresentativeLoadSpan loadSpan)
		{
			// validate the input
			ValidateEntity(member as EntityBase, "member");
			ValidateLoadSpan(loadSpan, "loadSpan");

			// get some metadata for this member type
			string memberTableName = SupportRepresentativeProvider.DataDefinitions.ResolveTableName(member);
			
			StringBuilder query = new StringBuilder();
			query.Append(DataDefinitions.IdentifierColumn);
			query.Append(" IN (SELECT ");
			query.Append(SupportRepresentativeProvider.DataDefinitions.ResolveRepIdentifierColumnName(member));
			query.Append(" FROM ");
			query.Append(memberTableName);
			query.Append(" WHERE ");
			query.Append(SupportRepresentativeProvider.DataDefinitions.ResolveMemberIdentifierColumnName(member));
			query.Append(" = @memberIdentifier)");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = query.ToString();

			try
			{
				// No predefined ColumnInfo exists for the resolved member column, so an Int32 one
				// is built from its name for this parameter.
				DataAccessService.AddParameter("@memberIdentifier", new ColumnInfo(SupportRepresentativeProvider.DataDefinitions.ResolveMemberIdentifierColumnName(member), ParameterType.Int32), member.Identifier);
				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

        /// <summary>
        /// Loads the reps linked to a service contract as contacts of one contact type, by inner
        /// join on the contact table's rep column, with both the contract and the type bound as
        /// parameters.
        /// </summary>
        internal SupportRepresentativeCollection GetServiceContractRepContacts(ServiceContract serviceContract, SupportRepresentativeLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
        {
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.Joins.Add(string.Format(CultureInfo.InvariantCulture, "INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.ServiceContractRepContactsTable, DataDefinitions.ServiceContractRepContactsRepIdentifier, DataDefinitions.Table, DataDefinitions.IdentifierColumn));
			entityQuery.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = @serviceContractIdentifier AND {0}.{2} = @serviceContractContactType", DataDefinitions.ServiceContractRepContactsTable, DataDefinitions.ServiceContractRepContactsServiceContractIdentifier, DataDefinitions.ServiceContractRepContactsContactType);
			try
			{
				DataAccessService.AddParameter("@serviceContractIdentifier", ServiceContractProvider.DataDefinitions.ServiceContractContactsServiceContractIdentifierColumn, serviceContract.Identifier);
				// The contact type enum is bound as its Int32 value, because the condition
				// compares it with the stored contact-type column.
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractContactsContactTypeColumn, (Int32)serviceContractContactType);

				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
        }

        internal SupportRepresentativeCollection GetServiceContractTemplateRepContacts(ServiceContractTemplate serviceContractTemplate, SupportRepresentativeLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
        {
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.Joins.Add(string.Format(CultureInfo.InvariantCulture, "INNER JOIN {0} ON {0}.{1} = {2}.{3}", DataDefinitions.ServiceContractTemplateRepContactsTable, DataDefinitions.ServiceContractTemplateRepContactsRepIdentifier, DataDefinitions.Table, DataDefinitions.IdentifierColumn));
			entityQuery.CustomWhereCondition = string.Format(CultureInfo.InvariantCulture, "{0}.{1} = @serviceContractTemplateIdentifier AND {0}.{2} = @serviceContractContactType", DataDefinitions.ServiceContractTemplateRepContactsTable, DataDefinitions.ServiceContractTemplateRepContactsServiceContractIdentifier, DataDefinitions.ServiceContractTemplateRepContactsContactType);
			try
			{
				DataAccessService.AddParameter("@serviceContractTemplateIdentifier", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsServiceContractIdentifierColumn, serviceContractTemplate.Identifier);
				DataAccessService.AddParameter("@serviceContractContactType", ServiceContractProvider.DataDefinitions.ServiceContractTemplateContactsContactTypeColumn, (Int32)serviceContractContactType);

				return LoadCollection(loadSpan, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
        }

		#endregion
	}
}
