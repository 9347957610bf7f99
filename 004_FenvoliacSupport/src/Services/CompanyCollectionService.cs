using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Web.Services;
using System.Web.Services.Protocols;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Sevice which provides methods for retrieving <see cref="CompanyCollection"/> objects.
	/// </summary>
	public class CompanyCollectionService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// For internal use only.
		/// </summary>
		private CompanyCollectionService()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(CompanyLoadSpan loadSpan)
		{
			// By default, companies pending deletion are left out.
			return Get(loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <param name="includePendingDeletion">A <see cref="System.Boolean"/> which specifies
		/// whether objects pending deletion should be included in the collection.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(CompanyLoadSpan loadSpan, bool includePendingDeletion)
		{
			// The load span is validated before a provider is created, so an invalid span never
			// opens a provider.
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The using block disposes the provider after the returned collection has been
			// produced.
			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.Get(loadSpan, includePendingDeletion);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> which specifies which
		/// <see cref="Company"/>s should be part of the collection.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(EntityQuery query, CompanyLoadSpan loadSpan)
		{
			// The bool literal picks the includePendingDeletion overload, not the commandTimeout
			// overload. Passing an int here would change the meaning.
			return Get(query, loadSpan, false);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> which specifies which
		/// <see cref="Company"/>s should be part of the collection.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <param name="commandTimeout">An <see cref="System.Int32"/> specifying the amount of 
		/// time, in seconds, the database should wait for this command to execute.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(EntityQuery query, CompanyLoadSpan loadSpan, int commandTimeout)
		{
			// The query is checked before the load span, so when both are missing, the reported
			// parameter is "query".
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			// This overload always excludes objects pending deletion. No public overload combines
			// a command timeout with includePendingDeletion.
			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.Get(query, loadSpan, false, commandTimeout);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> which specifies which
		/// <see cref="Company"/>s should be part of the collection.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <param name="includePendingDeletion">A <see cref="System.Boolean"/> which specifies
		/// whether objects pending deletion should be included in the collection.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(EntityQuery query, CompanyLoadSpan loadSpan, bool includePendingDeletion)
		{
			// Unlike GetCount, the Get overloads reject a null query instead of passing it on.
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.Get(query, loadSpan, includePendingDeletion);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="identifiers">An <see cref="Int32"/> array of identifiers.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(int[] identifiers, CompanyLoadSpan loadSpan)
		{
			// Only the load span is validated. The identifiers array goes to the provider
			// unchecked, whether it is null, empty or holds duplicates.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.Get(identifiers, loadSpan);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s.
		/// </summary>
		/// <param name="approvalCycle">A <see cref="Fenvolia.cSupport.Entities.ApprovalCycle"/>
		/// defining which companies to return members for.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection Get(ApprovalCycle approvalCycle, CompanyLoadSpan loadSpan)
		{
			// The approval cycle is not validated here and is passed to the provider as given.
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.Get(approvalCycle, loadSpan);
		}

		/// <summary>
		/// Gets the number of <see cref="Company"/>s in the database.
		/// </summary>
		/// <returns>An <see cref="System.Int32"/> indicating the number of <see cref="Company"/>s in the database.</returns>
		public static int GetCount()
		{
			// A null query is deliberate here: the count covers all companies, not just a filtered
			// set.
			return GetCount(null, false);
		}

		/// <summary>
		/// Gets the number of <see cref="Company"/>s in the database.
		/// </summary>
		/// <param name="includePendingDeletion">A <see cref="System.Boolean"/> which, if set to true, 
		/// specifies that deleted <see cref="Company"/>s should be included.</param>
		/// <returns>An <see cref="System.Int32"/> indicating the number of <see cref="Company"/>s in the database.</returns>
		public static int GetCount(bool includePendingDeletion)
		{
			return GetCount(null, includePendingDeletion);
		}

		/// <summary>
		/// Gets the number of <see cref="Company"/>s in the database which meet the criteria of the query.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> which specifies which <see cref="Company"/>s to 
		/// take into account when counting.</param>
		/// <returns>An <see cref="System.Int32"/> indicating the number of <see cref="Company"/>s which
		/// match the query in the database.</returns>
		public static int GetCount(EntityQuery query)
		{
			return GetCount(query, false);
		}

		/// <summary>
		/// Gets the number of <see cref="Company"/>s in the database which meet the criteria of the query.
		/// </summary>
		/// <param name="query">An <see cref="EntityQuery"/> which specifies which <see cref="Company"/>s to 
		/// take into account when counting.</param>
		/// <param name="includePendingDeletion">A <see cref="System.Boolean"/> which, if set to true, 
		/// specifies that deleted <see cref="Company"/>s should be included.</param>
		/// <returns>An <see cref="System.Int32"/> indicating the number of <see cref="Company"/>s which
		/// match the query in the database.</returns>
		public static int GetCount(EntityQuery query, bool includePendingDeletion)
		{
			// The query is not null-checked, because the parameterless counts pass null on
			// purpose. Whatever null means is decided by the provider.
			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.GetCollectionCount(query, includePendingDeletion);
		}

		/// <summary>
		/// Gets the members of a group.
		/// </summary>
		/// <param name="group">A <see cref="Fenvolia.cSupport.Entities.Group"/>.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection GetGroupMembers(Group group, CompanyLoadSpan loadSpan)
		{
			// The group is validated as well as the load span, unlike most overloads here that
			// pass their entity through unchecked.
			ValidateEntity(group, "group");
			ValidateLoadSpan(loadSpan, "loadSpan");

			using (CompanyCollectionProvider provider = new CompanyCollectionProvider())
				return provider.GetGroupMembers(group, loadSpan);
		}

		/// <summary>
		/// Gets a <see cref="CompanyCollection"/> of companies to be displayed in a dropdown list of vendors from a given product.
		/// </summary>
		/// <param name="product">A <see cref="Fenvolia.cSupport.Entities.Product"/> whose relevant vendors are to be retrieved.</param>
		/// <param name="preInsertIds">A <see cref="List{T}"/>, where T is <see cref="Int32"/>, of company id's to return
		/// in efect an 'include this vendor even though it's company type is junk'.</param>
		/// <returns>A <see cref="CompanyCollection"/>.</returns>
		public static CompanyCollection GetCompanyVendors(Product product, List<int> preInsertIds)
		{
			// No argument is validated here. The product and the preInsertIds list go to the
			// provider as given.
			using (CompanyCollectionProvider poCompanyCollection = new CompanyCollectionProvider())
				return poCompanyCollection.GetCompanyVendors(product, preInsertIds);
		}

		/// <summary>
		/// Gets a <see cref="CompanyCollection"/> of companies which are children of the 
		/// junk vendors for PO's, and which are therefore relevant for a dropdown list
		/// of options for which VQ a PO will be raised against.
		/// </summary>
		/// <param name="assetType">A <see cref="Fenvolia.cSupport.Entities.AssetType"/> ( comms or it )
		/// which will determine the company type which the junk vendor is classed as.</param>
		/// <returns>A <see cref="CompanyCollection"/>.</returns>
		public static CompanyCollection GetCompanyVendorsForAssetType(AssetType assetType)
		{
			// By default, getAvailableToEud is false, so the provider's customer-based filtering
			// applies.
			return GetCompanyVendorsForAssetType(assetType, false);
		}

		/// <summary>
		/// Gets a <see cref="CompanyCollection"/> of companies which are children of the 
		/// junk vendors for PO's, and which are therefore relevant for a dropdown list
		/// of options for which VQ a PO will be raised against.
		/// </summary>
		/// <param name="assetType">A <see cref="Fenvolia.cSupport.Entities.AssetType"/> ( comms or it )
		/// which will determine the company type which the junk vendor is classed as.</param>
		/// <param name="getAvailableToEud">A <see cref="Boolean"/> which will affect filtering,
		/// if true then userCustomerIds will not be used to filter companies.</param>
		/// <returns>A <see cref="CompanyCollection"/>.</returns>
		public static CompanyCollection GetCompanyVendorsForAssetType(AssetType assetType, bool getAvailableToEud)
		{
			// No argument is validated here.
			using (CompanyCollectionProvider poCompanyCollection = new CompanyCollectionProvider())
				return poCompanyCollection.GetCompanyVendorsForAssetType(assetType, getAvailableToEud);
		}

		/// <summary>
		/// Gets the collection of <see cref="Company"/>'s (normally comms providers) who are linked to an asset.
		/// </summary>
		/// <param name="asset">A <see cref="Fenvolia.cSupport.Entities.Asset"/> to find the <see cref="Company"/>'s for.</param>
		/// <param name="companyLoadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>.</param>
		/// <returns>A <see cref="CompanyCollection"/>.</returns>
		internal static CompanyCollection GetCompanyForAsset(Asset asset, CompanyLoadSpan companyLoadSpan)
		{
			// Neither the asset nor the load span is validated before reaching the provider.
			using (CompanyCollectionProvider compnayCollectionProvider = new CompanyCollectionProvider())
				return compnayCollectionProvider.GetCompanyForAsset(asset, companyLoadSpan);
		}

		/// <summary>
		/// Gets the stock standard collection of companies for the <see cref="Employee" />, customer and vendor contacts
		/// </summary>
		/// <param name="serviceContract">A <see cref="Fenvolia.cSupport.Entities.ServiceContract" /> to retrieve the companies for</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="CompanyCollection" /></returns>
		public static CompanyCollection GetServiceContractCompanies(ServiceContract serviceContract, CompanyLoadSpan loadSpan)
		{
			// No argument is validated here.
			using (CompanyCollectionProvider compnayCollectionProvider = new CompanyCollectionProvider())
				return compnayCollectionProvider.GetServiceContractCompanies(serviceContract, loadSpan);
		}

		/// <summary>
		/// Gets the contact types for the relevent service contract contact type given the service contracts company contact type
		/// </summary>
		/// <param name="serviceContract"> A <see cref="Fenvolia.cSupport.Entities.ServiceContract" /> to retrieve the company contact types for</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <param name="serviceContractContactType">A <see cref="Fenvolia.cSupport.Entities.ServiceContractContactType" /> To retreive the contact types for</param>
		/// <returns>A <see cref="CompanyCollection" /></returns>
		public static CompanyCollection GetServiceContractCompanyContacts(ServiceContract serviceContract, CompanyLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
		{
			// No argument is validated here. The contact type is forwarded as given.
			using (CompanyCollectionProvider compnayCollectionProvider = new CompanyCollectionProvider())
				return compnayCollectionProvider.GetServiceContractCompanyContacts(serviceContract, loadSpan, serviceContractContactType);
		}

		/// <summary>
		/// Gets the contact types for the relevent service contract template contact type
		/// </summary>
		/// <param name="serviceContractTemplate"> A <see cref="Fenvolia.cSupport.Entities.ServiceContractTemplate" /> to retrieve the company contact types for</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <param name="serviceContractContactType">A <see cref="Fenvolia.cSupport.Entities.ServiceContractContactType" /> To retreive the contact types for</param>
		/// <returns>A <see cref="CompanyCollection" /></returns>
		public static CompanyCollection GetServiceContractTemplateCompanyContacts(ServiceContractTemplate serviceContractTemplate, CompanyLoadSpan loadSpan, ServiceContractContactType serviceContractContactType)
		{
			// No argument is validated here. The template and contact type are forwarded as given.
			using (CompanyCollectionProvider compnayCollectionProvider = new CompanyCollectionProvider())
				return compnayCollectionProvider.GetServiceContractTemplateCompanyContacts(serviceContractTemplate, loadSpan, serviceContractContactType);
		}

		/// <summary>
		/// Gets a collection of <see cref="Company"/>s within a customer based on CompanyRelationshipLabel information on the relationship label, can also include parent company
		/// </summary>
		/// <param name="customer">A <see cref="Customer"/> to retrieve companies for</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.CompanyLoadSpan"/>
		/// which specifies which properties should be loaded when the <see cref="Company"/> objects
		/// are created.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Collections.CompanyCollection"/>.</returns>
		public static CompanyCollection GetCustomersCompanies(Customer customer, CompanyLoadSpan loadSpan)
		{
			// No argument is validated here.
			using (CompanyCollectionProvider compnayCollectionProvider = new CompanyCollectionProvider())
				return compnayCollectionProvider.GetCustomersCompanies(customer, loadSpan);
		}

		/// <summary>
		/// Will return a collection that includes the given company and any parent companies within that company's hierarchy
		/// </summary>
		/// <param name="company">A <see cref="Company"/> to base results on</param>
		/// <returns>A <see cref="CompanyCollection"/></returns>
		public static CompanyCollection GetCompaniesForCompany(Company company)
		{
			// A new (unsaved) company has no stored hierarchy, so it returns an empty collection
			// and the passed company is never added. A null company throws a
			// NullReferenceException here.
			if (!company.IsNew)
			{
				// The parent ID must be flagged for loading before Parent is read below. This
				// change goes to the caller's company's load span, so the caller sees it
				// afterwards.
				company.LoadSpan.ParentID.Load = true;
				// This climbs one level per pass until it reaches a company whose Parent is new,
				// which is taken as the top of the hierarchy. Each ancestor is reloaded by
				// identifier with the current load span. For example, with a chain C → B → A, it
				// loads B, then A, and stops at A.
				while (!company.Parent.IsNew)
					company = new Company(company.Parent.Identifier, company.LoadSpan);
				// The walk down starts from the top ancestor, not from the company passed in. The
				// result is therefore the whole tree under that root, including siblings and
				// cousins of the original company.
				return GetCompaniesForParentCompany(company);
			}
			return new CompanyCollection();
		}

		/// <summary>
		/// Will start at the parent company given recursively finding all child companies returning them within a given collection
		/// </summary>
		/// <param name="company">A <see cref="Company"/> to base results on</param>
		/// <returns>A <see cref="CompanyCollection"/></returns>
		public static CompanyCollection GetCompaniesForParentCompany(Company company)
		{
			CompanyCollection companies = new CompanyCollection();
			// The collection is filled in place by the recursive walk, and the starting company
			// comes first.
			GetCompaniesRecursive(companies, company);
			return companies;
		}

		/// <summary>
		/// Recusively finds all child companies for a company, result returned in a companycollection object that will have been passed in
		/// </summary>
		/// <param name="companies">A <see cref="CompanyCollection"/> to be used to keep track of companies within the hierarchy</param>
		/// <param name="company">A <see cref="Company"/> to base results on</param>
		public static void GetCompaniesRecursive(CompanyCollection companies, Company company)
		{
			// These flags are set on each company's own load span before Children is read on the
			// next line. That way the children, and the fields callers of the hierarchy methods
			// rely on, are loaded at every level, because each child gets the same flags when it
			// is visited.
			company.LoadSpan.Children.Load = true;
			company.LoadSpan.DisplayName.Load = true;
			company.LoadSpan.ParentID.Load = true;
			company.LoadSpan.CompanyRelationshipLabel.Load = true;
			// The company is added before its children, so the collection comes out in depth-first
			// pre-order: a parent always comes before its descendants. For a root R with children
			// X (child Y) and Z, the order is R, X, Y, Z.
			companies.Add(company);

			// A company with no children ends the recursion after adding itself.
			foreach (Company child in company.Children)
				GetCompaniesRecursive(companies, child);
		}

		/// <summary>
		/// Gets a <see cref="CompanyCollection"/> of companies which use
		/// the passed <see cref="CompanyRelationshipLabel"/>.
		/// </summary>
		/// <param name="relationshipLabel">The <see cref="CompanyRelationshipLabel"/> containing information about the various companies that use it</param>
		/// <param name="loadSpan">The <see cref="CompanyLoadSpan"/>.</param>
		/// <returns>A <see cref="CompanyCollection"/>.</returns>
		public static CompanyCollection GetCompaniesWithRelationshipLabel(CompanyRelationshipLabel relationshipLabel, CompanyLoadSpan loadSpan)
		{
			// No argument is validated here.
			using (CompanyCollectionProvider companyCollectionProvider = new CompanyCollectionProvider())
				return companyCollectionProvider.GetCompaniesWithRelationshipLabel(relationshipLabel, loadSpan);
		}
		#endregion
	}
}
