using System;
using System.Collections.Generic;
using System.ServiceModel;
using Fenvolia.cSupport.Api.Entities;


namespace Fenvolia.cSupport.Api.Contracts
{
	/// <summary>
	/// Each method here becomes a separate SOAP operation. Its default action is built from this
	/// Namespace, the contract name IApiService and the method name. For example, Login's action is
	/// the namespace followed by IApiService/Login, and its reply action is the same text ending in
	/// LoginResponse. Renaming the interface or any method, or changing the Namespace, changes what
	/// already-built clients send and expect, and their calls stop matching.
	/// </summary>
	[ServiceContract(Namespace = "http://fenvolia.com/")]
	[ServiceKnownType(typeof(int[]))]
	public interface IApiService
	{
		

		/// <summary>
		/// Returns the ChangeAuditHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeAuditHistory GetChangeAuditHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ChangeAuditHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChangeAuditHistory> GetChangeAuditHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of ChangeAuditHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangeAuditHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="changeAuditHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveChangeAuditHistory(ChangeAuditHistory changeAuditHistory);
		

		/// <summary>
		/// Returns the ChangeCustomerWorkHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeCustomerWorkHistory GetChangeCustomerWorkHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ChangeCustomerWorkHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChangeCustomerWorkHistory> GetChangeCustomerWorkHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of ChangeCustomerWorkHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangeCustomerWorkHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="changeCustomerWorkHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveChangeCustomerWorkHistory(ChangeCustomerWorkHistory changeCustomerWorkHistory);
		

		/// <summary>
		/// Returns the ChangeCustomNumberConfig item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeCustomNumberConfig GetChangeCustomNumberConfig(int identifier, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the Change item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Change GetChange(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Change items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Change> GetChangeCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of Change items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangeCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="change"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveChange(Change change);
		
		
		/// <summary>
		/// Deletes the specified Entity Object
		/// </summary>
		/// <param name="change"></param>
		/// <param name="deleteChildTickets"></param>
		/// <param name="rep"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void DeleteChange(Change change, bool deleteChildTickets, SupportRepresentative rep);
		
		
		/// <summary>
		/// Gets the Change Collection
		/// </summary>
		/// <param name="repId"></param>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Change> GetChangesPendingRepsApproval(int repId, EntityQuery query, List<String> propertiesToLoad);
		
		
		/// <summary>
		/// Gets the number of Change items pending the rep's approval
		/// </summary>
		/// <param name="repId"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangesPendingRepsApprovalCount(int repId, EntityQuery query);
		
		
		/// <summary>
		/// Clears the route history of the passed in change
		/// </summary>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void ClearChangeRouteHistory(Change change);
		
		
		/// <summary>
		/// Gets whether the passed in rep is a current approver of the change
		/// </summary>
		/// <returns>System.Boolean</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		bool IsCurrentChangeApprover(Change change, SupportRepresentative supportRep);
		
		
		/// <summary>
		/// Approves the change approval
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void ApproveChangeApproval(Change change, SupportRepresentative approver, String comment);
		/// <summary>
		/// Declines the change approval
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void DeclineChangeApproval(Change change, SupportRepresentative approver, String comment);
		/// <summary>
		/// Comments on the change approval
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void CommentOnChangeApproval(Change change, SupportRepresentative approver, String comment);
		/// <summary>
		/// Cancels the change approval
		/// </summary>
		/// <param name="change"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void CancelChangeApproval(Change change, SupportRepresentative approver, String comment);

		/// <summary>
		/// Returns the ChangeStatus item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeStatus GetChangeStatus(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ChangeStatus items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChangeStatus> GetChangeStatusCollection(EntityQuery query, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the ChangeWorkHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeWorkHistory GetChangeWorkHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ChangeWorkHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChangeWorkHistory> GetChangeWorkHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of ChangeWorkHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangeWorkHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="changeWorkHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveChangeWorkHistory(ChangeWorkHistory changeWorkHistory);
		

		/// <summary>
		/// Returns the CustomChangeType item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		CustomChangeType GetCustomChangeType(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the CustomChangeType items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<CustomChangeType> GetCustomChangeTypeCollection(EntityQuery query, List<String> propertiesToLoad);
		
		

		/// <summary>
		/// Gets the GetXmlForWorkItem
		/// </summary>
		/// <returns>System.String</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		String GetXmlForWorkItem(int id, String number, int entityType, int historyTypes, int timelineDisplayInt, int supportRepresentativeId);
		
		/// <summary>
		/// Acknowledges an incident
		/// </summary>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void AcknowledgeIncident(Acknowledgment acknowledgment);

		/// <summary>
		/// Returns the ApprovalCycle item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ApprovalCycle GetApprovalCycle(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ApprovalCycle items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ApprovalCycle> GetApprovalCycleCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of ApprovalCycle items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetApprovalCycleCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="approvalCycle"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveApprovalCycle(ApprovalCycle approvalCycle);
		
		/// <summary>
		/// Used to verify a support login
		/// </summary>
		/// <returns></returns>
		[FaultContract(typeof(FenvoliaApiServiceException))]
		[OperationContract]
		AuthenticationLoginResult Login(Guid licenseSessionGuid, String userName, String password);

		/// <summary>
		/// Used to end a support session.
		/// </summary>
		/// <param name="licenseSessionGuid"></param>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void Logout(Guid licenseSessionGuid);

		/// <summary>
		/// Returns the Category item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Category GetCategory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Category items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Category> GetCategoryCollection(EntityQuery query, List<String> propertiesToLoad);
		
		/// <summary>
		/// Get the Hierarchy string that represents this category and its ancestor hierarchy
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		String GetCategoryHierarchyString(Category category, String separator);

		/// <summary>
		/// Gets the Root categories based on the current rep group configuration 
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Category> GetRootCategoryCollection(List<Group> repGroups);

		/// <summary>
		/// Gets the Children categories based on the current rep group configuration 
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Category> GetCategoryChildrenCollection(Category category, List<Group> repGroups);
		
		/// <summary>
		/// Returns the categories allowed for the rep in a flat collection
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Category> GetAllowedCagetoriesForRep(List<Category> allCategories, List<Group> repGroups);
		
		

		/// <summary>
		/// Returns the ChangeApprovalHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ChangeApprovalHistory GetChangeApprovalHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ChangeApprovalHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChangeApprovalHistory> GetChangeApprovalHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of ChangeApprovalHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetChangeApprovalHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="changeApprovalHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveChangeApprovalHistory(ChangeApprovalHistory changeApprovalHistory);
		

		/// <summary>
		/// Returns the Company item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Company GetCompany(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Company items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Company> GetCompanyCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of Company items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetCompanyCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="company"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveCompany(Company company);
		
		/// <summary>
		/// Returns the cSupport configuration
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Configuration GetConfiguration();

		/// <summary>
		/// Returns the Customer item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Customer GetCustomer(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Customer items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Customer> GetCustomerCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of Customer items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetCustomerCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="customer"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveCustomer(Customer customer);
		

		/// <summary>
		/// Returns the CustomerWorkHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		CustomerWorkHistory GetCustomerWorkHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the CustomerWorkHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<CustomerWorkHistory> GetCustomerWorkHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of CustomerWorkHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetCustomerWorkHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="customerWorkHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveCustomerWorkHistory(CustomerWorkHistory customerWorkHistory);
		

		/// <summary>
		/// Return the CustomFieldDefinition items meeting the passed in criteria
		/// </summary>
		/// <param name="collectionType"></param>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<CustomFieldDefinition> GetCustomFieldDefinitionCollectionByType(CustomFieldCollectionTypes collectionType, EntityQuery query, List<String> propertiesToLoad);
		
		/// <summary>
		/// Return the CustomFieldDefinition items meeting the passed in criteria
		/// </summary>
		/// <param name="collectionIdentifier"></param>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<CustomFieldDefinition> GetCustomFieldDefinitionCollectionById(int collectionIdentifier, EntityQuery query, List<String> propertiesToLoad);
		
		/// <summary>
		/// Return the CustomFieldDefinition items meeting the passed in criteria
		/// </summary>
		/// <param name="category"></param>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<CustomFieldDefinition> GetCustomFieldDefinitionCollectionByCategory(Category category, EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Returns the Group item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Group GetGroup(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Group items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Group> GetGroupCollection(EntityQuery query, List<String> propertiesToLoad);
		
		
		/// <summary>
		/// Gets the groups that have reps available for routing
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Group> GetGroupsWithRepsAvailableForRouting(SupportRepresentative currentRep);

		/// <summary>
		/// Returns the Impact item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Impact GetImpact(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Impact items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Impact> GetImpactCollection(EntityQuery query, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the IncidentApprovalHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		IncidentApprovalHistory GetIncidentApprovalHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the IncidentApprovalHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<IncidentApprovalHistory> GetIncidentApprovalHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of IncidentApprovalHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetIncidentApprovalHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="incidentApprovalHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveIncidentApprovalHistory(IncidentApprovalHistory incidentApprovalHistory);
		

		/// <summary>
		/// Returns the IncidentCustomNumberConfig item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		IncidentCustomNumberConfig GetIncidentCustomNumberConfig(int identifier, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the Incident item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Incident GetIncident(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Incident items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Incident> GetIncidentCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of Incident items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetIncidentCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="incident"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveIncident(Incident incident);
		
		
		/// <summary>
		/// Deletes the specified Entity Object
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="deleteChildTickets"></param>
		/// <param name="rep"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void DeleteIncident(Incident incident, bool deleteChildTickets, SupportRepresentative rep);
		
		
		/// <summary>
		/// Gets the Incident Collection
		/// </summary>
		/// <param name="repId"></param>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Incident> GetIncidentsPendingRepsApproval(int repId, EntityQuery query, List<String> propertiesToLoad);
		
		
		/// <summary>
		/// Gets the number of Incident items pending the rep's approval
		/// </summary>
		/// <param name="repId"></param>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetIncidentsPendingRepsApprovalCount(int repId, EntityQuery query);
		
		
		/// <summary>
		/// Clears the route history of the passed in incident
		/// </summary>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void ClearIncidentRouteHistory(Incident incident);
		
		
		/// <summary>
		/// Gets whether the passed in rep is a current approver of the incident
		/// </summary>
		/// <returns>System.Boolean</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		bool IsCurrentIncidentApprover(Incident incident, SupportRepresentative supportRep);
		
		
		/// <summary>
		/// Approves the incident approval
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void ApproveIncidentApproval(Incident incident, SupportRepresentative approver, String comment);
		/// <summary>
		/// Declines the incident approval
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void DeclineIncidentApproval(Incident incident, SupportRepresentative approver, String comment);
		/// <summary>
		/// Comments on the incident approval
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void CommentOnIncidentApproval(Incident incident, SupportRepresentative approver, String comment);
		/// <summary>
		/// Cancels the incident approval
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="approver"></param>
		/// <param name="comment"></param>
		/// <returns>System.Void</returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void CancelIncidentApproval(Incident incident, SupportRepresentative approver, String comment);

		/// <summary>
		/// Returns the IncidentAuditHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		IncidentAuditHistory GetIncidentAuditHistory(int identifier, List<String> propertiesToLoad);
		

		/// <summary>
		/// Return the IncidentAuditHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<IncidentAuditHistory> GetIncidentAuditHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of IncidentAuditHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetIncidentAuditHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="incidentAuditHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveIncidentAuditHistory(IncidentAuditHistory incidentAuditHistory);
		

		/// <summary>
		/// Returns the IncidentStatus item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		IncidentStatus GetIncidentStatus(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the IncidentStatus items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<IncidentStatus> GetIncidentStatusCollection(EntityQuery query, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the Location item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Location GetLocation(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Location items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Location> GetLocationCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of Location items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetLocationCollectionCount(EntityQuery query);
		

		/// <summary>
		/// Gets the locations that have reps available for routing
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Location> GetLocationsWithRepsAvailableForRouting(SupportRepresentative currentRep);
		

		/// <summary>
		/// Returns the MobileSearch item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		MobileSearch GetMobileSearch(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the MobileSearch items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<MobileSearch> GetMobileSearchCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of MobileSearch items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetMobileSearchCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="mobileSearch"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveMobileSearch(MobileSearch mobileSearch);
		

		/// <summary>
		/// Returns the PurchaseApprovalHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		PurchaseApprovalHistory GetPurchaseApprovalHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the PurchaseApprovalHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<PurchaseApprovalHistory> GetPurchaseApprovalHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of PurchaseApprovalHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetPurchaseApprovalHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="purchaseApprovalHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SavePurchaseApprovalHistory(PurchaseApprovalHistory purchaseApprovalHistory);
		
		
		/// <summary>
		/// Gets the ZetChartItems
		/// </summary>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ChartItem> ZetChartItems(int queryIdentifier, String columnName, String orderBy, DatePart chartDate, int topValue, SupportRepresentative rep, ChartSortDirection sortDirection, int takeValue);

		/// <summary>
		/// Returns the RepWorkHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		RepWorkHistory GetRepWorkHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the RepWorkHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<RepWorkHistory> GetRepWorkHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of RepWorkHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetRepWorkHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="repWorkHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveRepWorkHistory(RepWorkHistory repWorkHistory);
		

		/// <summary>
		/// Returns the ServiceLevelAgreement item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		ServiceLevelAgreement GetServiceLevelAgreement(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the ServiceLevelAgreement items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<ServiceLevelAgreement> GetServiceLevelAgreementCollection(EntityQuery query, List<String> propertiesToLoad);
		

		/// <summary>
		/// Returns the SupportRepresentative item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		SupportRepresentative GetSupportRepresentative(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the SupportRepresentative items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<SupportRepresentative> GetSupportRepresentativeCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of SupportRepresentative items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetSupportRepresentativeCollectionCount(EntityQuery query);
		
		
		/// <summary>
		/// Gets the Rep Collection
		/// </summary>
		/// <param name="routeMethod"></param>
		/// <param name="loadBalancedRoute"></param>
		/// <param name="routeMethodIdentifier"></param>
		/// <param name="entityIdentifier"></param>
		/// <param name="entityType"></param>
		/// <param name="currentRep"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<SupportRepresentative> GetSupportRepresentativesAvailableForRouting(IncidentRouteMethod routeMethod, bool loadBalancedRoute, int routeMethodIdentifier, int entityIdentifier, EntityTypes entityType, SupportRepresentative currentRep);
		

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="supportRepresentative"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		void SaveSupportRepresentativeMobilePreferences(SupportRepresentative supportRepresentative);

		/// <summary>
		/// Returns the UrgencyImpactMapping item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		UrgencyImpactMapping GetUrgencyImpactMapping(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the UrgencyImpactMapping items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<UrgencyImpactMapping> GetUrgencyImpactMappingCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of UrgencyImpactMapping items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetUrgencyImpactMappingCollectionCount(EntityQuery query);
		

		/// <summary>
		/// Returns the Urgency item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		Urgency GetUrgency(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the Urgency items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<Urgency> GetUrgencyCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Returns the UserAvatarImage item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		UserAvatarImage GetUserAvatarImage(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the UserAvatarImage items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<UserAvatarImage> GetUserAvatarImageCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of UserAvatarImage items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetUserAvatarImageCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="userAvatarImage"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveUserAvatarImage(UserAvatarImage userAvatarImage);
		

		/// <summary>
		/// Returns the WorkflowApprovalCycleHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		WorkflowApprovalCycleHistory GetWorkflowApprovalCycleHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the WorkflowApprovalCycleHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<WorkflowApprovalCycleHistory> GetWorkflowApprovalCycleHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of WorkflowApprovalCycleHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetWorkflowApprovalCycleHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="workflowApprovalCycleHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveWorkflowApprovalCycleHistory(WorkflowApprovalCycleHistory workflowApprovalCycleHistory);
		

		/// <summary>
		/// Returns the WorkflowApprovalCycle item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		WorkflowApprovalCycle GetWorkflowApprovalCycle(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the WorkflowApprovalCycle items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<WorkflowApprovalCycle> GetWorkflowApprovalCycleCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of WorkflowApprovalCycle items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetWorkflowApprovalCycleCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="workflowApprovalCycle"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveWorkflowApprovalCycle(WorkflowApprovalCycle workflowApprovalCycle);
		

		/// <summary>
		/// Returns the WorkflowCycleApproverHistory item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		WorkflowCycleApproverHistory GetWorkflowCycleApproverHistory(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the WorkflowCycleApproverHistory items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<WorkflowCycleApproverHistory> GetWorkflowCycleApproverHistoryCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of WorkflowCycleApproverHistory items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetWorkflowCycleApproverHistoryCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="workflowCycleApproverHistory"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveWorkflowCycleApproverHistory(WorkflowCycleApproverHistory workflowCycleApproverHistory);
		

		/// <summary>
		/// Returns the WorkflowCycleApprover item specified by the passed in object Id
		/// </summary>
		/// <param name="identifier"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		WorkflowCycleApprover GetWorkflowCycleApprover(int identifier, List<String> propertiesToLoad);

		/// <summary>
		/// Return the WorkflowCycleApprover items meeting the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <param name="propertiesToLoad"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		List<WorkflowCycleApprover> GetWorkflowCycleApproverCollection(EntityQuery query, List<String> propertiesToLoad);

		/// <summary>
		/// Gets the number of WorkflowCycleApprover items that meet the passed in criteria
		/// </summary>
		/// <param name="query"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int GetWorkflowCycleApproverCollectionCount(EntityQuery query);

		/// <summary>
		/// Saves the passed in item
		/// </summary>
		/// <param name="workflowCycleApprover"></param>
		/// <returns></returns>
		[OperationContract]
		[FaultContract(typeof(FenvoliaApiServiceException))]
		int SaveWorkflowCycleApprover(WorkflowCycleApprover workflowCycleApprover);

	}
}
