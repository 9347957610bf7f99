namespace Fenvolia.cSupport.Providers.Generated
{
	#region Using Directives

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;

	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;

	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Entities.Collections;

	#endregion

	/// <summary>
	/// This class provides access to the Customer data store table.
	/// </summary>
	internal abstract class CustomerProviderBase : ProviderBase
	{

		#region DataDefinitions

		/// <summary>
		/// Defines column name and column type constants associated with the CUSTOMERS data table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The name of the database table associated with the customer entity.
			/// </summary>
			public const string Table = "CUSTOMERS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Identifier"/> property.
			/// </summary>		
			public const string Identifier = "ID";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Guid"/> property.
			/// </summary>		
			public const string Guid = "GUID";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.FirstName"/> property.
			/// </summary>		
			public const string FirstName = "FNAME";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.LastName"/> property.
			/// </summary>		
			public const string LastName = "LNAME";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.EmailAddress"/> property.
			/// </summary>		
			public const string EmailAddress = "EMAIL";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.CustomerID"/> property.
			/// </summary>		
			public const string CustomerID = "CUSTOMER_NUMBER";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (CustomerLocation) <see cref="Fenvolia.cSupport.Entities.Customer.Location"/> property.
			/// </summary>
			public const string Location = "LOCATION";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (CustomerLocation) <see cref="Fenvolia.cSupport.Entities.Customer.Department"/> property.
			/// </summary>
			public const string Department = "DEPT";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Phone"/> property.
			/// </summary>		
			public const string Phone = "PHONE";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Fax"/> property.
			/// </summary>		
			public const string Fax = "FAX";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Cellular"/> property.
			/// </summary>		
			public const string Cellular = "CELLULAR";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.SynchronizationKey"/> property.
			/// </summary>		
			public const string SynchronizationKey = "SYNC_KEY";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.SynchronizationTime"/> property.
			/// </summary>		
			public const string SynchronizationTime = "SYNC_TIME";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Manager"/> property.
			/// </summary>		
			public const string Manager = "MANAGER";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Title"/> property.
			/// </summary>		
			public const string Title = "TITLE";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Comments"/> property.
			/// </summary>		
			public const string Comments = "COMMENTS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.PendingDeletion"/> property.
			/// </summary>
			public const string PendingDeletion = "PENDING_DELETION";
			
			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressLine1) <see cref="Fenvolia.cSupport.Entities.Customer.Address1"/> property.
			/// </summary>
			public const string Address1 = "ADDRESS1";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressLine2) <see cref="Fenvolia.cSupport.Entities.Customer.Address2"/> property.
			/// </summary>
			public const string Address2 = "ADDRESS2";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressLine3) <see cref="Fenvolia.cSupport.Entities.Customer.Address3"/> property.
			/// </summary>
			public const string Address3 = "ADDRESS3";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressCity) <see cref="Fenvolia.cSupport.Entities.Customer.City"/> property.
			/// </summary>
			public const string City = "CITY";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressState) <see cref="Fenvolia.cSupport.Entities.Customer.AddressState"/> property.
			/// </summary>
			public const string AddressState = "STATE";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressPostalCode) <see cref="Fenvolia.cSupport.Entities.Customer.PostalCode"/> property.
			/// </summary>
			public const string PostalCode = "ZIP";

			/// <summary>
			/// The name of the database table column associated with the customer entity's (AddressCountry) <see cref="Fenvolia.cSupport.Entities.Customer.Country"/> property.
			/// </summary>
			public const string Country = "COUNTRY";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Login"/> property.
			/// </summary>		
			public const string Login = "LOGIN";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Password"/> property.
			/// </summary>		
			public const string Password = "PASSWORD";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.ApprovedToAccessEUD"/> property.
			/// </summary>		
			public const string ApprovedToAccessEUD = "IS_APPROVED";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToViewCompanyIncidents"/> property.
			/// </summary>		
			public const string AllowedToViewCompanyIncidents = "CAN_VIEW_COMPANY_INCIDENTS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToViewDepartmentIncidents"/> property.
			/// </summary>		
			public const string AllowedToViewDepartmentIncidents = "CAN_VIEW_DEPT_INCIDENTS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToViewLocationIncidents"/> property.
			/// </summary>		
			public const string AllowedToViewLocationIncidents = "CAN_VIEW_LOC_INCIDENTS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToViewAssociatedGroupsIncidents"/> property.
			/// </summary>		
			public const string AllowedToViewAssociatedGroupsIncidents = "CAN_VIEW_GROUP_INCIDENTS";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.SecondaryLogin"/> property.
			/// </summary>
			public const string SecondaryLogin = "SECONDARY_LOGIN";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.IsVendor"/> property.
			/// </summary>
			public const string IsVendor = "IS_VENDOR";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToSubmitPurchase"/> property.
			/// </summary>
			public const string AllowedToSubmitPurchase = "CAN_SUBMIT_PURCHASE";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToSelectVendor"/> property.
			/// </summary>
			public const string AllowedToSelectVendor = "CAN_SELECT_VENDOR";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AllowedToEditRate"/> property.
			/// </summary>
			public const string AllowedToEditRate = "CAN_EDIT_RATE";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.CanViewServiceCost"/> property.
			/// </summary>
			public const string CanViewServiceCost = "CAN_VIEW_SERVICE_COST";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.AdditionalEmailAddresses"/> property.
			/// </summary>		
			public const string AdditionalEmailAddresses = "ADDITIONAL_EMAIL_ADDRESSES";

			/// <summary>
			/// The name of the database table column associated with the customer entity's <see cref="Fenvolia.cSupport.Entities.Customer.Source"/> property.
			/// </summary>		
			public const string Source = "SOURCE";
			
			/// <summary>
			/// The name of the column referenced within the CompanyIdentifier property of the current entity.
			/// </summary>
			public const string CompanyIdentifier = "ID_COMPANY";

			/// <summary>
			/// The name of the column referenced within the ServiceLevelAgreementIdentifier property of the current entity.
			/// </summary>
			public const string ServiceLevelAgreementIdentifier = "ID_SLA";

			/// <summary>
			/// The name of the column referenced within the PrimaryGroupIdentifier property of the current entity.
			/// </summary>
			public const string PrimaryGroupIdentifier = "ID_PRIMARY_GROUP";

			/// <summary>
			/// The name of the column referenced within the ApprovalCycleIdentifier property of the current entity.
			/// </summary>
			public const string ApprovalCycleIdentifier = "ID_APPROVAL_CYCLE";

			/// <summary>
			/// The name of the column referenced within the PurchasingApprovalCycleIdentifier property of the current entity.
			/// </summary>
			public const string PurchasingApprovalCycleIdentifier = "ID_PURCHASING_APPROVAL_CYCLE";

			/// <summary>
			/// The name of the column referenced within the ADSyncSourceIdentifier property of the current entity.
			/// </summary>
			public const string ADSyncSourceIdentifier = "ID_AD_DEFINITION";

			/// <summary>
			/// The name of the column referenced within the LdapSyncSourceIdentifier property of the current entity.
			/// </summary>
			public const string LdapSyncSourceIdentifier = "ID_LDAP_DEFINITION";

			/// <summary>
			/// The name of the column referenced within the CostCenterIdentifier property of the current entity.
			/// </summary>
			public const string CostCenterIdentifier = "ID_COST_CENTER";

			/// <summary>
			/// The name of the column referenced within the JobFunctionIdentifier property of the current entity.
			/// </summary>
			public const string JobFunctionIdentifier = "ID_JOB_FUNCTION";

			/// <summary>
			/// The name of the column referenced within the AssociatedConfigurationItemIdentifier property of the current entity.
			/// </summary>
			public const string AssociatedConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM";

			/// <summary>
			/// The name of the column referenced within the AvatarImageIdentifier property of the current entity.
			/// </summary>
			public const string AvatarImageIdentifier = "ID_USER_AVATAR_IMAGE";
			
			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Identifier"/>.
			/// </summary>		
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Guid" />.
			/// </summary>		
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.UniqueIdentifier, 16);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="FirstName" />.
			/// </summary>		
			public static readonly ColumnInfo FirstNameColumn = new ColumnInfo(FirstName, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="LastName" />.
			/// </summary>		
			public static readonly ColumnInfo LastNameColumn = new ColumnInfo(LastName, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="EmailAddress" />.
			/// </summary>		
			public static readonly ColumnInfo EmailAddressColumn = new ColumnInfo(EmailAddress, ParameterType.StringVariable, 125);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="CustomerID" />.
			/// </summary>		
			public static readonly ColumnInfo CustomerIDColumn = new ColumnInfo(CustomerID, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Location" />.
			/// </summary>		
			public static readonly ColumnInfo LocationColumn = new ColumnInfo(Location, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Department" />.
			/// </summary>		
			public static readonly ColumnInfo DepartmentColumn = new ColumnInfo(Department, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Phone" />.
			/// </summary>		
			public static readonly ColumnInfo PhoneColumn = new ColumnInfo(Phone, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Fax" />.
			/// </summary>		
			public static readonly ColumnInfo FaxColumn = new ColumnInfo(Fax, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Cellular" />.
			/// </summary>		
			public static readonly ColumnInfo CellularColumn = new ColumnInfo(Cellular, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="SynchronizationKey" />.
			/// </summary>		
			public static readonly ColumnInfo SynchronizationKeyColumn = new ColumnInfo(SynchronizationKey, ParameterType.StringVariable, 100);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="SynchronizationTime" />.
			/// </summary>		
			public static readonly ColumnInfo SynchronizationTimeColumn = new ColumnInfo(SynchronizationTime, ParameterType.DateTime, 8);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Manager" />.
			/// </summary>		
			public static readonly ColumnInfo ManagerColumn = new ColumnInfo(Manager, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Title" />.
			/// </summary>		
			public static readonly ColumnInfo TitleColumn = new ColumnInfo(Title, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Comments" />.
			/// </summary>		
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo(Comments, ParameterType.StringFixed);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="PendingDeletion" />.
			/// </summary>		
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Address1" />.
			/// </summary>		
			public static readonly ColumnInfo Address1Column = new ColumnInfo(Address1, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Address2" />.
			/// </summary>		
			public static readonly ColumnInfo Address2Column = new ColumnInfo(Address2, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Address3" />.
			/// </summary>		
			public static readonly ColumnInfo Address3Column = new ColumnInfo(Address3, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="City" />.
			/// </summary>		
			public static readonly ColumnInfo CityColumn = new ColumnInfo(City, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AddressState" />.
			/// </summary>		
			public static readonly ColumnInfo AddressStateColumn = new ColumnInfo(AddressState, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="PostalCode" />.
			/// </summary>		
			public static readonly ColumnInfo PostalCodeColumn = new ColumnInfo(PostalCode, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Country" />.
			/// </summary>		
			public static readonly ColumnInfo CountryColumn = new ColumnInfo(Country, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Login" />.
			/// </summary>		
			public static readonly ColumnInfo LoginColumn = new ColumnInfo(Login, ParameterType.StringVariable, 125);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Password" />.
			/// </summary>		
			public static readonly ColumnInfo PasswordColumn = new ColumnInfo(Password, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="ApprovedToAccessEUD" />.
			/// </summary>		
			public static readonly ColumnInfo ApprovedToAccessEUDColumn = new ColumnInfo(ApprovedToAccessEUD, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToViewCompanyIncidents" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToViewCompanyIncidentsColumn = new ColumnInfo(AllowedToViewCompanyIncidents, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToViewDepartmentIncidents" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToViewDepartmentIncidentsColumn = new ColumnInfo(AllowedToViewDepartmentIncidents, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToViewLocationIncidents" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToViewLocationIncidentsColumn = new ColumnInfo(AllowedToViewLocationIncidents, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToViewAssociatedGroupsIncidents" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToViewAssociatedGroupsIncidentsColumn = new ColumnInfo(AllowedToViewAssociatedGroupsIncidents, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="SecondaryLogin" />.
			/// </summary>		
			public static readonly ColumnInfo SecondaryLoginColumn = new ColumnInfo(SecondaryLogin, ParameterType.StringVariable, 50);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="IsVendor" />.
			/// </summary>		
			public static readonly ColumnInfo IsVendorColumn = new ColumnInfo(IsVendor, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToSubmitPurchase" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToSubmitPurchaseColumn = new ColumnInfo(AllowedToSubmitPurchase, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToSelectVendor" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToSelectVendorColumn = new ColumnInfo(AllowedToSelectVendor, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AllowedToEditRate" />.
			/// </summary>		
			public static readonly ColumnInfo AllowedToEditRateColumn = new ColumnInfo(AllowedToEditRate, ParameterType.Boolean, 1);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="CanViewServiceCost" />.
			/// </summary>		
			public static readonly ColumnInfo CanViewServiceCostColumn = new ColumnInfo(CanViewServiceCost, ParameterType.Boolean);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AdditionalEmailAddresses" />.
			/// </summary>		
			public static readonly ColumnInfo AdditionalEmailAddressesColumn = new ColumnInfo(AdditionalEmailAddresses, ParameterType.StringFixed);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="Source" />.
			/// </summary>		
			public static readonly ColumnInfo SourceColumn = new ColumnInfo(Source, ParameterType.Int32);
			
			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="CompanyIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo CompanyIdentifierColumn = new ColumnInfo(CompanyIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="ServiceLevelAgreementIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo ServiceLevelAgreementIdentifierColumn = new ColumnInfo(ServiceLevelAgreementIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="PrimaryGroupIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo PrimaryGroupIdentifierColumn = new ColumnInfo(PrimaryGroupIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="ApprovalCycleIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo ApprovalCycleIdentifierColumn = new ColumnInfo(ApprovalCycleIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="PurchasingApprovalCycleIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo PurchasingApprovalCycleIdentifierColumn = new ColumnInfo(PurchasingApprovalCycleIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="ADSyncSourceIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo ADSyncSourceIdentifierColumn = new ColumnInfo(ADSyncSourceIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="LdapSyncSourceIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo LdapSyncSourceIdentifierColumn = new ColumnInfo(LdapSyncSourceIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="CostCenterIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo CostCenterIdentifierColumn = new ColumnInfo(CostCenterIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="JobFunctionIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo JobFunctionIdentifierColumn = new ColumnInfo(JobFunctionIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AssociatedConfigurationItemIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo AssociatedConfigurationItemIdentifierColumn = new ColumnInfo(AssociatedConfigurationItemIdentifier, ParameterType.Int32);

			/// <summary>
			/// The <see cref="ColumnInfo"/> definition for the database table column <see cref="AvatarImageIdentifier" />.
			/// </summary>
			public static readonly ColumnInfo AvatarImageIdentifierColumn = new ColumnInfo(AvatarImageIdentifier, ParameterType.Int32);
			
			/// <summary>
			/// Resolves the supplied <paramref name="valueContainingPropertyName"/> to a fully qualified database column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value that contains the property name to resolve.</param>
			/// <param name="tableAlias">The table or alias to use rather than the physical table name in the resolved database column name.  Specify <see cref="String.Empty"/> not to use any prefix.</param>
			/// <returns>The value with the property name replaced by the database column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Maps a property name, optionally followed by a space and more text such as a
				// sort direction, to a column qualified by the table or alias. A null or empty
				// alias falls back to CUSTOMERS. For example, ("LastName DESC", "") gives
				// "CUSTOMERS.LNAME DESC" and ("City", "C1") gives "C1.CITY". A null value throws
				// at the first StartsWith call.
				if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
			
				var tableColumnPrefix = tableAlias + ".";

				// Dotted paths into related entities are checked before plain names. The prefix is
				// stripped, and the related provider resolves the rest against the alias that
				// AddJoinsForPropertyName gives the joined table. For example,
				// "Company.<property>" is resolved as "<property>" against
				// "COMPANIES__ID_COMPANY".
				if(valueContainingPropertyName.StartsWith("Company."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);

					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "COMPANIES", CompanyIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);

					return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "SLA", ServiceLevelAgreementIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("PrimaryGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryGroup.", string.Empty);

					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "GROUPS", PrimaryGroupIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);

					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier));
				}

				// Both approval-cycle relations point at the APPROVAL_CYCLES table. The foreign
				// key column in the alias keeps them apart, as APPROVAL_CYCLES__ID_APPROVAL_CYCLE
				// and APPROVAL_CYCLES__ID_PURCHASING_APPROVAL_CYCLE, so one query can use both.
				if(valueContainingPropertyName.StartsWith("PurchasingApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchasingApprovalCycle.", string.Empty);

					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "APPROVAL_CYCLES", PurchasingApprovalCycleIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ADSyncSource."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ADSyncSource.", string.Empty);

					return ActiveDirectoryDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CONFIG_AD_DEFINITIONS", ADSyncSourceIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("LdapSyncSource."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("LdapSyncSource.", string.Empty);

					return LdapDefinitionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CONFIG_LDAP_DEFINITIONS", LdapSyncSourceIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CostCenter.", string.Empty);

					return CostCenterProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "COST_CENTERS", CostCenterIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("JobFunction.", string.Empty);

					return JobFunctionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "JOB_FUNCTIONS", JobFunctionIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);

					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "CONFIGURATION_ITEMS", AssociatedConfigurationItemIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("AvatarImage."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AvatarImage.", string.Empty);

					return UserAvatarImageProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "USER_AVATAR_IMAGES", AvatarImageIdentifier));
				}

				// A plain name must match exactly or be followed by a space. The space rule keeps
				// a name from matching a longer one that shares its start: "Address1" does not
				// catch "Address10". Replace swaps the name for the qualified column and keeps the
				// suffix, so "Identifier ASC" becomes "CUSTOMERS.ID ASC".
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableColumnPrefix + Identifier);
				}

				if(valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableColumnPrefix + Guid);
				}

				if(valueContainingPropertyName.Equals("FirstName") || valueContainingPropertyName.StartsWith("FirstName "))
				{
					return valueContainingPropertyName.Replace("FirstName", tableColumnPrefix + FirstName);
				}

				if(valueContainingPropertyName.Equals("LastName") || valueContainingPropertyName.StartsWith("LastName "))
				{
					return valueContainingPropertyName.Replace("LastName", tableColumnPrefix + LastName);
				}

				if(valueContainingPropertyName.Equals("EmailAddress") || valueContainingPropertyName.StartsWith("EmailAddress "))
				{
					return valueContainingPropertyName.Replace("EmailAddress", tableColumnPrefix + EmailAddress);
				}

				if(valueContainingPropertyName.Equals("CustomerID") || valueContainingPropertyName.StartsWith("CustomerID "))
				{
					// CustomerID maps to CUSTOMER_NUMBER, not to the ID primary key; Identifier is
					// the property for ID.
					return valueContainingPropertyName.Replace("CustomerID", tableColumnPrefix + CustomerID);
				}

				if(valueContainingPropertyName.Equals("Location") || valueContainingPropertyName.StartsWith("Location "))
				{
					return valueContainingPropertyName.Replace("Location", tableColumnPrefix + Location);
				}

				if(valueContainingPropertyName.Equals("Department") || valueContainingPropertyName.StartsWith("Department "))
				{
					return valueContainingPropertyName.Replace("Department", tableColumnPrefix + Department);
				}

				if(valueContainingPropertyName.Equals("Phone") || valueContainingPropertyName.StartsWith("Phone "))
				{
					return valueContainingPropertyName.Replace("Phone", tableColumnPrefix + Phone);
				}

				if(valueContainingPropertyName.Equals("Fax") || valueContainingPropertyName.StartsWith("Fax "))
				{
					return valueContainingPropertyName.Replace("Fax", tableColumnPrefix + Fax);
				}

				if(valueContainingPropertyName.Equals("Cellular") || valueContainingPropertyName.StartsWith("Cellular "))
				{
					return valueContainingPropertyName.Replace("Cellular", tableColumnPrefix + Cellular);
				}

				if(valueContainingPropertyName.Equals("SynchronizationKey") || valueContainingPropertyName.StartsWith("SynchronizationKey "))
				{
					return valueContainingPropertyName.Replace("SynchronizationKey", tableColumnPrefix + SynchronizationKey);
				}

				if(valueContainingPropertyName.Equals("SynchronizationTime") || valueContainingPropertyName.StartsWith("SynchronizationTime "))
				{
					return valueContainingPropertyName.Replace("SynchronizationTime", tableColumnPrefix + SynchronizationTime);
				}

				if(valueContainingPropertyName.Equals("Manager") || valueContainingPropertyName.StartsWith("Manager "))
				{
					return valueContainingPropertyName.Replace("Manager", tableColumnPrefix + Manager);
				}

				if(valueContainingPropertyName.Equals("Title") || valueContainingPropertyName.StartsWith("Title "))
				{
					return valueContainingPropertyName.Replace("Title", tableColumnPrefix + Title);
				}

				if(valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments", tableColumnPrefix + Comments);
				}

				if(valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", tableColumnPrefix + PendingDeletion);
				}

				if(valueContainingPropertyName.Equals("Address1") || valueContainingPropertyName.StartsWith("Address1 "))
				{
					return valueContainingPropertyName.Replace("Address1", tableColumnPrefix + Address1);
				}

				if(valueContainingPropertyName.Equals("Address2") || valueContainingPropertyName.StartsWith("Address2 "))
				{
					return valueContainingPropertyName.Replace("Address2", tableColumnPrefix + Address2);
				}

				if(valueContainingPropertyName.Equals("Address3") || valueContainingPropertyName.StartsWith("Address3 "))
				{
					return valueContainingPropertyName.Replace("Address3", tableColumnPrefix + Address3);
				}

				if(valueContainingPropertyName.Equals("City") || valueContainingPropertyName.StartsWith("City "))
				{
					return valueContainingPropertyName.Replace("City", tableColumnPrefix + City);
				}

				if(valueContainingPropertyName.Equals("AddressState") || valueContainingPropertyName.StartsWith("AddressState "))
				{
					return valueContainingPropertyName.Replace("AddressState", tableColumnPrefix + AddressState);
				}

				if(valueContainingPropertyName.Equals("PostalCode") || valueContainingPropertyName.StartsWith("PostalCode "))
				{
					return valueContainingPropertyName.Replace("PostalCode", tableColumnPrefix + PostalCode);
				}

				if(valueContainingPropertyName.Equals("Country") || valueContainingPropertyName.StartsWith("Country "))
				{
					return valueContainingPropertyName.Replace("Country", tableColumnPrefix + Country);
				}

				if(valueContainingPropertyName.Equals("Login") || valueContainingPropertyName.StartsWith("Login "))
				{
					return valueContainingPropertyName.Replace("Login", tableColumnPrefix + Login);
				}

				if(valueContainingPropertyName.Equals("Password") || valueContainingPropertyName.StartsWith("Password "))
				{
					return valueContainingPropertyName.Replace("Password", tableColumnPrefix + Password);
				}

				if(valueContainingPropertyName.Equals("ApprovedToAccessEUD") || valueContainingPropertyName.StartsWith("ApprovedToAccessEUD "))
				{
					return valueContainingPropertyName.Replace("ApprovedToAccessEUD", tableColumnPrefix + ApprovedToAccessEUD);
				}

				if(valueContainingPropertyName.Equals("AllowedToViewCompanyIncidents") || valueContainingPropertyName.StartsWith("AllowedToViewCompanyIncidents "))
				{
					return valueContainingPropertyName.Replace("AllowedToViewCompanyIncidents", tableColumnPrefix + AllowedToViewCompanyIncidents);
				}

				if(valueContainingPropertyName.Equals("AllowedToViewDepartmentIncidents") || valueContainingPropertyName.StartsWith("AllowedToViewDepartmentIncidents "))
				{
					return valueContainingPropertyName.Replace("AllowedToViewDepartmentIncidents", tableColumnPrefix + AllowedToViewDepartmentIncidents);
				}

				if(valueContainingPropertyName.Equals("AllowedToViewLocationIncidents") || valueContainingPropertyName.StartsWith("AllowedToViewLocationIncidents "))
				{
					return valueContainingPropertyName.Replace("AllowedToViewLocationIncidents", tableColumnPrefix + AllowedToViewLocationIncidents);
				}

				if(valueContainingPropertyName.Equals("AllowedToViewAssociatedGroupsIncidents") || valueContainingPropertyName.StartsWith("AllowedToViewAssociatedGroupsIncidents "))
				{
					return valueContainingPropertyName.Replace("AllowedToViewAssociatedGroupsIncidents", tableColumnPrefix + AllowedToViewAssociatedGroupsIncidents);
				}

				if(valueContainingPropertyName.Equals("SecondaryLogin") || valueContainingPropertyName.StartsWith("SecondaryLogin "))
				{
					return valueContainingPropertyName.Replace("SecondaryLogin", tableColumnPrefix + SecondaryLogin);
				}

				if(valueContainingPropertyName.Equals("IsVendor") || valueContainingPropertyName.StartsWith("IsVendor "))
				{
					return valueContainingPropertyName.Replace("IsVendor", tableColumnPrefix + IsVendor);
				}

				if(valueContainingPropertyName.Equals("AllowedToSubmitPurchase") || valueContainingPropertyName.StartsWith("AllowedToSubmitPurchase "))
				{
					return valueContainingPropertyName.Replace("AllowedToSubmitPurchase", tableColumnPrefix + AllowedToSubmitPurchase);
				}

				if(valueContainingPropertyName.Equals("AllowedToSelectVendor") || valueContainingPropertyName.StartsWith("AllowedToSelectVendor "))
				{
					return valueContainingPropertyName.Replace("AllowedToSelectVendor", tableColumnPrefix + AllowedToSelectVendor);
				}

				if(valueContainingPropertyName.Equals("AllowedToEditRate") || valueContainingPropertyName.StartsWith("AllowedToEditRate "))
				{
					return valueContainingPropertyName.Replace("AllowedToEditRate", tableColumnPrefix + AllowedToEditRate);
				}

				if(valueContainingPropertyName.Equals("CanViewServiceCost") || valueContainingPropertyName.StartsWith("CanViewServiceCost "))
				{
					return valueContainingPropertyName.Replace("CanViewServiceCost", tableColumnPrefix + CanViewServiceCost);
				}

				if(valueContainingPropertyName.Equals("AdditionalEmailAddresses") || valueContainingPropertyName.StartsWith("AdditionalEmailAddresses "))
				{
					return valueContainingPropertyName.Replace("AdditionalEmailAddresses", tableColumnPrefix + AdditionalEmailAddresses);
				}

				if(valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
				{
					return valueContainingPropertyName.Replace("Source", tableColumnPrefix + Source);
				}

				// Reached for any name not listed above, including a dotted path into a relation
				// this class does not handle.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>
			/// Adds the joins required by the property name within <paramref name="valueContainingPropertyName"/> to the supplied list of joins.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value that contains the property name.</param>
			/// <param name="joins">The list of join statements to add to.</param>
			/// <param name="innerJoin">Indicates whether an inner join rather than a left outer join is used.</param>
			/// <param name="tableAlias">The table or alias the joins are made from.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Adds at most one join per related alias for the path in the value, and nothing
				// for a plain column name. As in ResolvePropertyName, a null or empty alias falls
				// back to CUSTOMERS.
				string	joinTableAlias = null;

				if(String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if(valueContainingPropertyName.StartsWith("Company."))
				{
					// The alias is "<table>__<foreign key column>", for example
					// "COMPANIES__ID_COMPANY". ResolvePropertyName builds the same text. If one is
					// changed without the other, resolved columns point at an alias that is never
					// declared.
					joinTableAlias = String.Format("{0}__{1}", "COMPANIES", CompanyIdentifier);

					// The join is skipped when any existing entry already contains this alias, so
					// filtering and sorting on several Company properties still gives a single
					// join. The test is a substring match on the whole join text.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Produces, for example, " LEFT OUTER JOIN COMPANIES AS
						// COMPANIES__ID_COMPANY ON CUSTOMERS.ID_COMPANY =
						// COMPANIES__ID_COMPANY.ID". The target key is written with this class's
						// Identifier constant, ID. A left outer join keeps customers with no
						// company; innerJoin drops them.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"COMPANIES",
							joinTableAlias,
							tableAlias,
							CompanyIdentifier,
							Identifier));
					}

					// Strips the prefix and passes the rest to the related provider with the new
					// alias as its base. A path two levels deep is then joined from
					// COMPANIES__ID_COMPANY rather than from CUSTOMERS.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					joinTableAlias = String.Format("{0}__{1}", "SLA", ServiceLevelAgreementIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"SLA",
							joinTableAlias,
							tableAlias,
							ServiceLevelAgreementIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);
					ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("PrimaryGroup."))
				{
					joinTableAlias = String.Format("{0}__{1}", "GROUPS", PrimaryGroupIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"GROUPS",
							joinTableAlias,
							tableAlias,
							PrimaryGroupIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("PrimaryGroup.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ApprovalCycle."))
				{
					joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", ApprovalCycleIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"APPROVAL_CYCLES",
							joinTableAlias,
							tableAlias,
							ApprovalCycleIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("PurchasingApprovalCycle."))
				{
					joinTableAlias = String.Format("{0}__{1}", "APPROVAL_CYCLES", PurchasingApprovalCycleIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"APPROVAL_CYCLES",
							joinTableAlias,
							tableAlias,
							PurchasingApprovalCycleIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchasingApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				// For this relation only the direct join is added; the rest of the path is not
				// passed on. The same holds for LdapSyncSource, CostCenter, JobFunction and
				// AvatarImage below.
				if(valueContainingPropertyName.StartsWith("ADSyncSource."))
				{
					joinTableAlias = String.Format("{0}__{1}", "CONFIG_AD_DEFINITIONS", ADSyncSourceIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"CONFIG_AD_DEFINITIONS",
							joinTableAlias,
							tableAlias,
							ADSyncSourceIdentifier,
							Identifier));
					}

				}

				if(valueContainingPropertyName.StartsWith("LdapSyncSource."))
				{
					joinTableAlias = String.Format("{0}__{1}", "CONFIG_LDAP_DEFINITIONS", LdapSyncSourceIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"CONFIG_LDAP_DEFINITIONS",
							joinTableAlias,
							tableAlias,
							LdapSyncSourceIdentifier,
							Identifier));
					}

				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					joinTableAlias = String.Format("{0}__{1}", "COST_CENTERS", CostCenterIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"COST_CENTERS",
							joinTableAlias,
							tableAlias,
							CostCenterIdentifier,
							Identifier));
					}

				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					joinTableAlias = String.Format("{0}__{1}", "JOB_FUNCTIONS", JobFunctionIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"JOB_FUNCTIONS",
							joinTableAlias,
							tableAlias,
							JobFunctionIdentifier,
							Identifier));
					}

				}

				if(valueContainingPropertyName.StartsWith("AssociatedConfigurationItem."))
				{
					joinTableAlias = String.Format("{0}__{1}", "CONFIGURATION_ITEMS", AssociatedConfigurationItemIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"CONFIGURATION_ITEMS",
							joinTableAlias,
							tableAlias,
							AssociatedConfigurationItemIdentifier,
							Identifier));
					}

					// Unlike the relations just above, a configuration item path is passed on, so
					// deeper joins start from CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM.
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssociatedConfigurationItem.", string.Empty);
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("AvatarImage."))
				{
					joinTableAlias = String.Format("{0}__{1}", "USER_AVATAR_IMAGES", AvatarImageIdentifier);

					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							"USER_AVATAR_IMAGES",
							joinTableAlias,
							tableAlias,
							AvatarImageIdentifier,
							Identifier));
					}

				}
			}

		}

		#endregion DataDefinitions

		/// <summary>
		/// Returns a <see cref="Fenvolia.cSupport.Entities.Customer"/> object filled with the data taken from the CUSTOMERS table that matches the supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier for the data table row to be retrieved.</param>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Customer"/> entity.</returns>
		internal virtual Fenvolia.cSupport.Entities.Customer Get(int identifier, CustomerLoadSpan loadSpan) 
		{
			// Through Load, this throws EntryNotFoundException when no row has this identifier, so
			// the result is never null. The new entity carries the identifier and the load span
			// that decide which columns are read.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.Customer customer = new Fenvolia.cSupport.Entities.Customer(identifier, loadSpan);

			return Load(customer);
		}

		/// <summary>
		/// Attempts to fill the current <see cref="Fenvolia.cSupport.Entities.Customer"/> entity with the data taken from the CUSTOMERS table that matches the current primary key value stored within the current entity.
		/// </summary>
		/// <param name="customer">The current <see cref="Fenvolia.cSupport.Entities.Customer"/> entity that should be filled.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.CustomerBase customer) 
		{
			// Load fills and returns the same object passed in, so the result is not kept. A
			// missing row throws EntryNotFoundException rather than leaving the entity unchanged.
			Load(customer);
		}

		/// <summary>
		/// Inserts a new CUSTOMERS table row based on the supplied <paramref name="customer"/> object.
		/// </summary>
		/// <param name="customer">The <see cref="Fenvolia.cSupport.Entities.Customer"/> object to use when inserting the new table row.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.Customer customer)
		{
			Insert(customer, true);
		}
		
		/// <summary>
		/// Inserts a new CUSTOMERS table row based on the supplied <paramref name="customer"/> object.
		/// </summary>
		/// <param name="customer">The <see cref="Fenvolia.cSupport.Entities.Customer"/> object to use when inserting the new table row.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>
		private void Insert(Fenvolia.cSupport.Entities.Customer customer, bool reTryOnSqlException)
		{
			// Builds one INSERT listing only the columns whose load-span state is Dirty, so
			// columns never touched keep their database defaults. Each dirty property adds a
			// parameter, a bracketed column name and a matching placeholder in the same order, so
			// the column list and VALUES list line up. The identity value comes back through an
			// output parameter and is stored on the entity.
			ValidateEntity(customer, "customer", false);
			ValidateLoadSpan(customer.LoadSpan, "customer.LoadSpan");
			
			// Stays 0 unless the execute succeeds; SetIdentifier is reached only after a
			// successful execute.
			int identifier = 0;

			// Command building sits inside the try, so parameters already added are cleared by the
			// finally even if building throws.
			try
			{
			#region Create the SQL command.

			StringBuilder command = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
			
			// IsDirty false means no property was set. The else branch then uses DEFAULT VALUES
			// instead of an empty column list.
			if(customer.LoadSpan.IsDirty)
			{
				command.Append(" (");
				StringBuilder values = new StringBuilder(" VALUES (");

				if(customer.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					// Guid.Empty is written as NULL, and LoadFromReader reads a NULL GUID back as
					// Guid.Empty.
					if(customer.Guid == System.Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, customer.Guid);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Guid);		
	
					// The placeholder text must equal the parameter name added above.
					values.Append("@Guid,");
				}

				if(customer.LoadSpan.FirstName.State == LoadSpanState.Dirty)
				{
					// A null string becomes DBNull, and the column is still listed, so it is
					// stored as NULL. On load a NULL string column comes back as an empty string,
					// not null. The same holds for every string property below.
					if(customer.FirstName == null)
					{
						DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, customer.FirstName);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.FirstName);		
	
					values.Append("@FirstName,");
				}

				if(customer.LoadSpan.LastName.State == LoadSpanState.Dirty)
				{
					if(customer.LastName == null)
					{
						DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, customer.LastName);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.LastName);		
	
					values.Append("@LastName,");
				}
	
				if(customer.LoadSpan.EmailAddress.State == LoadSpanState.Dirty)
				{
					if(customer.EmailAddress == null)
					{
						DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, customer.EmailAddress);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.EmailAddress);		
	
					values.Append("@EmailAddress,");
				}

				if(customer.LoadSpan.CustomerID.State == LoadSpanState.Dirty)
				{
					if(customer.CustomerID == null)
					{
						DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, customer.CustomerID);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.CustomerID);		
	
					values.Append("@CustomerID,");
				}
				
				if(customer.LoadSpan.Location.State == LoadSpanState.Dirty)
				{
					if(customer.Location == null)
					{
						DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, customer.Location);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Location);		
	
					values.Append("@Location,");
				}
				
				if(customer.LoadSpan.Department.State == LoadSpanState.Dirty)
				{
					if(customer.Department == null)
					{
						DataAccessService.AddParameter("@Department", DataDefinitionsBase.DepartmentColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Department", DataDefinitionsBase.DepartmentColumn, customer.Department);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Department);		
	
					values.Append("@Department,");
				}

				if(customer.LoadSpan.Phone.State == LoadSpanState.Dirty)
				{
					if(customer.Phone == null)
					{
						DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, customer.Phone);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Phone);		
	
					values.Append("@Phone,");
				}

				if(customer.LoadSpan.Fax.State == LoadSpanState.Dirty)
				{
					if(customer.Fax == null)
					{
						DataAccessService.AddParameter("@Fax", DataDefinitionsBase.FaxColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Fax", DataDefinitionsBase.FaxColumn, customer.Fax);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Fax);		
	
					values.Append("@Fax,");
				}

				if(customer.LoadSpan.Cellular.State == LoadSpanState.Dirty)
				{
					if(customer.Cellular == null)
					{
						DataAccessService.AddParameter("@Cellular", DataDefinitionsBase.CellularColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Cellular", DataDefinitionsBase.CellularColumn, customer.Cellular);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Cellular);		
	
					values.Append("@Cellular,");
				}

				if(customer.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty)
				{
					if(customer.SynchronizationKey == null)
					{
						DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, customer.SynchronizationKey);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizationKey);		
	
					values.Append("@SynchronizationKey,");
				}

				if(customer.LoadSpan.SynchronizationTime.State == LoadSpanState.Dirty)
				{
					// DateTime.MinValue is written as NULL, and LoadFromReader reads NULL back as
					// DateTime.MinValue.
					if(customer.SynchronizationTime == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@SynchronizationTime", DataDefinitionsBase.SynchronizationTimeColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SynchronizationTime", DataDefinitionsBase.SynchronizationTimeColumn, customer.SynchronizationTime);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.SynchronizationTime);		
	
					values.Append("@SynchronizationTime,");
				}

				if(customer.LoadSpan.Manager.State == LoadSpanState.Dirty)
				{
					if(customer.Manager == null)
					{
						DataAccessService.AddParameter("@Manager", DataDefinitionsBase.ManagerColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Manager", DataDefinitionsBase.ManagerColumn, customer.Manager);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Manager);		
	
					values.Append("@Manager,");
				}

				if(customer.LoadSpan.Title.State == LoadSpanState.Dirty)
				{
					if(customer.Title == null)
					{
						DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, customer.Title);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Title);		
	
					values.Append("@Title,");
				}

				if(customer.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					if(customer.Comments == null)
					{
						DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, customer.Comments);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Comments);		
	
					values.Append("@Comments,");
				}

				if(customer.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					// Boolean properties cannot be null, so they are sent as they are.
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customer.PendingDeletion);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);		
	
					values.Append("@PendingDeletion,");
				}

				if(customer.LoadSpan.Address1.State == LoadSpanState.Dirty)
				{
					if(customer.Address1 == null)
					{
						DataAccessService.AddParameter("@Address1", DataDefinitionsBase.Address1Column, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Address1", DataDefinitionsBase.Address1Column, customer.Address1);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Address1);		
	
					values.Append("@Address1,");
				}
				
				if(customer.LoadSpan.Address2.State == LoadSpanState.Dirty)
				{
					if(customer.Address2 == null)
					{
						DataAccessService.AddParameter("@Address2", DataDefinitionsBase.Address2Column, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Address2", DataDefinitionsBase.Address2Column, customer.Address2);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Address2);		
	
					values.Append("@Address2,");
				}
				
				if(customer.LoadSpan.Address3.State == LoadSpanState.Dirty)
				{
					if(customer.Address3 == null)
					{
						DataAccessService.AddParameter("@Address3", DataDefinitionsBase.Address3Column, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Address3", DataDefinitionsBase.Address3Column, customer.Address3);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Address3);		
	
					values.Append("@Address3,");
				}
				
				if(customer.LoadSpan.City.State == LoadSpanState.Dirty)
				{
					if(customer.City == null)
					{
						DataAccessService.AddParameter("@City", DataDefinitionsBase.CityColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@City", DataDefinitionsBase.CityColumn, customer.City);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.City);		
	
					values.Append("@City,");
				}
				
				if(customer.LoadSpan.AddressState.State == LoadSpanState.Dirty)
				{
					if(customer.AddressState == null)
					{
						DataAccessService.AddParameter("@AddressState", DataDefinitionsBase.AddressStateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AddressState", DataDefinitionsBase.AddressStateColumn, customer.AddressState);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.AddressState);		
	
					values.Append("@AddressState,");
				}
				
				if(customer.LoadSpan.PostalCode.State == LoadSpanState.Dirty)
				{
					if(customer.PostalCode == null)
					{
						DataAccessService.AddParameter("@PostalCode", DataDefinitionsBase.PostalCodeColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PostalCode", DataDefinitionsBase.PostalCodeColumn, customer.PostalCode);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.PostalCode);		
	
					values.Append("@PostalCode,");
				}
				
				if(customer.LoadSpan.Country.State == LoadSpanState.Dirty)
				{
					if(customer.Country == null)
					{
						DataAccessService.AddParameter("@Country", DataDefinitionsBase.CountryColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Country", DataDefinitionsBase.CountryColumn, customer.Country);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Country);		
	
					values.Append("@Country,");
				}

				if(customer.LoadSpan.Login.State == LoadSpanState.Dirty)
				{
					if(customer.Login == null)
					{
						DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, customer.Login);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Login);		
	
					values.Append("@Login,");
				}

				if(customer.LoadSpan.Password.State == LoadSpanState.Dirty)
				{
					if(customer.Password == null)
					{
						DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, customer.Password);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.Password);		
	
					values.Append("@Password,");
				}

				if(customer.LoadSpan.ApprovedToAccessEUD.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ApprovedToAccessEUD", DataDefinitionsBase.ApprovedToAccessEUDColumn, customer.ApprovedToAccessEUD);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.ApprovedToAccessEUD);		
	
					values.Append("@ApprovedToAccessEUD,");
				}

				if(customer.LoadSpan.AllowedToViewCompanyIncidents.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToViewCompanyIncidents", DataDefinitionsBase.AllowedToViewCompanyIncidentsColumn, customer.AllowedToViewCompanyIncidents);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToViewCompanyIncidents);		
	
					values.Append("@AllowedToViewCompanyIncidents,");
				}

				if(customer.LoadSpan.AllowedToViewDepartmentIncidents.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToViewDepartmentIncidents", DataDefinitionsBase.AllowedToViewDepartmentIncidentsColumn, customer.AllowedToViewDepartmentIncidents);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToViewDepartmentIncidents);		
	
					values.Append("@AllowedToViewDepartmentIncidents,");
				}

				if(customer.LoadSpan.AllowedToViewLocationIncidents.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToViewLocationIncidents", DataDefinitionsBase.AllowedToViewLocationIncidentsColumn, customer.AllowedToViewLocationIncidents);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToViewLocationIncidents);		
	
					values.Append("@AllowedToViewLocationIncidents,");
				}

				if(customer.LoadSpan.AllowedToViewAssociatedGroupsIncidents.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToViewAssociatedGroupsIncidents", DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidentsColumn, customer.AllowedToViewAssociatedGroupsIncidents);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidents);		
	
					values.Append("@AllowedToViewAssociatedGroupsIncidents,");
				}

				if(customer.LoadSpan.SecondaryLogin.State == LoadSpanState.Dirty)
				{
					if(customer.SecondaryLogin == null)
					{
						DataAccessService.AddParameter("@SecondaryLogin", DataDefinitionsBase.SecondaryLoginColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SecondaryLogin", DataDefinitionsBase.SecondaryLoginColumn, customer.SecondaryLogin);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.SecondaryLogin);		
	
					values.Append("@SecondaryLogin,");
				}

				if(customer.LoadSpan.IsVendor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, customer.IsVendor);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.IsVendor);		
	
					values.Append("@IsVendor,");
				}

				if(customer.LoadSpan.AllowedToSubmitPurchase.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToSubmitPurchase", DataDefinitionsBase.AllowedToSubmitPurchaseColumn, customer.AllowedToSubmitPurchase);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToSubmitPurchase);		
	
					values.Append("@AllowedToSubmitPurchase,");
				}

				if(customer.LoadSpan.AllowedToSelectVendor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToSelectVendor", DataDefinitionsBase.AllowedToSelectVendorColumn, customer.AllowedToSelectVendor);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToSelectVendor);		
	
					values.Append("@AllowedToSelectVendor,");
				}

				if(customer.LoadSpan.AllowedToEditRate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AllowedToEditRate", DataDefinitionsBase.AllowedToEditRateColumn, customer.AllowedToEditRate);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.AllowedToEditRate);		
	
					values.Append("@AllowedToEditRate,");
				}

				if(customer.LoadSpan.CanViewServiceCost.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CanViewServiceCost", DataDefinitionsBase.CanViewServiceCostColumn, customer.CanViewServiceCost);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.CanViewServiceCost);		
	
					values.Append("@CanViewServiceCost,");
				}
				
				if(customer.LoadSpan.AdditionalEmailAddresses.State == LoadSpanState.Dirty)
				{
					if(customer.AdditionalEmailAddresses == null)
					{
						DataAccessService.AddParameter("@AdditionalEmailAddresses", DataDefinitionsBase.AdditionalEmailAddressesColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AdditionalEmailAddresses", DataDefinitionsBase.AdditionalEmailAddressesColumn, customer.AdditionalEmailAddresses);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.AdditionalEmailAddresses);		
	
					values.Append("@AdditionalEmailAddresses,");
				}

				if(customer.LoadSpan.Source.State == LoadSpanState.Dirty)
				{
					// The enum is sent as its integer value to match the Int32 column.
					DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)customer.Source);		

					command.AppendFormat("[{0}],", DataDefinitionsBase.Source);		
	
					values.Append("@Source,");
				}

				if(customer.LoadSpan.Company.State == LoadSpanState.Dirty)
				{
					// A related entity that is null or not yet saved has no row to point to, so
					// the foreign key is written as NULL. The related entity is not saved here; it
					// must be inserted first for its key to be stored.
					if(customer.Company == null || customer.Company.IsNew)
					{
						DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, customer.Company.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.CompanyIdentifier);		
	
					values.Append("@CompanyIdentifier,");
				}

				if(customer.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
				{
					if(customer.ServiceLevelAgreement == null || customer.ServiceLevelAgreement.IsNew)
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, customer.ServiceLevelAgreement.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.ServiceLevelAgreementIdentifier);		
	
					values.Append("@ServiceLevelAgreementIdentifier,");
				}

				if(customer.LoadSpan.PrimaryGroup.State == LoadSpanState.Dirty)
				{
					if(customer.PrimaryGroup == null || customer.PrimaryGroup.IsNew)
					{
						DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, customer.PrimaryGroup.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.PrimaryGroupIdentifier);		
	
					values.Append("@PrimaryGroupIdentifier,");
				}

				if(customer.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(customer.ApprovalCycle == null || customer.ApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, customer.ApprovalCycle.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalCycleIdentifier);		
	
					values.Append("@ApprovalCycleIdentifier,");
				}

				if(customer.LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(customer.PurchasingApprovalCycle == null || customer.PurchasingApprovalCycle.IsNew)
					{
						DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, customer.PurchasingApprovalCycle.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.PurchasingApprovalCycleIdentifier);		
	
					values.Append("@PurchasingApprovalCycleIdentifier,");
				}

				if(customer.LoadSpan.ADSyncSource.State == LoadSpanState.Dirty)
				{
					if(customer.ADSyncSource == null || customer.ADSyncSource.IsNew)
					{
						DataAccessService.AddParameter("@ADSyncSourceIdentifier", DataDefinitionsBase.ADSyncSourceIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ADSyncSourceIdentifier", DataDefinitionsBase.ADSyncSourceIdentifierColumn, customer.ADSyncSource.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.ADSyncSourceIdentifier);		
	
					values.Append("@ADSyncSourceIdentifier,");
				}

				if(customer.LoadSpan.LdapSyncSource.State == LoadSpanState.Dirty)
				{
					if(customer.LdapSyncSource == null || customer.LdapSyncSource.IsNew)
					{
						DataAccessService.AddParameter("@LdapSyncSourceIdentifier", DataDefinitionsBase.LdapSyncSourceIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LdapSyncSourceIdentifier", DataDefinitionsBase.LdapSyncSourceIdentifierColumn, customer.LdapSyncSource.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.LdapSyncSourceIdentifier);		
	
					values.Append("@LdapSyncSourceIdentifier,");
				}
				
				if(customer.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
				{
					if(customer.CostCenter == null || customer.CostCenter.IsNew)
					{
						DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, customer.CostCenter.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.CostCenterIdentifier);		
	
					values.Append("@CostCenterIdentifier,");
				}
				
				if(customer.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
				{
					if(customer.JobFunction == null || customer.JobFunction.IsNew)
					{
						DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, customer.JobFunction.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.JobFunctionIdentifier);		
	
					values.Append("@JobFunctionIdentifier,");
				}

				if(customer.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
				{
					if(customer.AssociatedConfigurationItem == null || customer.AssociatedConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, customer.AssociatedConfigurationItem.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedConfigurationItemIdentifier);		
	
					values.Append("@AssociatedConfigurationItemIdentifier,");
				}

				if(customer.LoadSpan.AvatarImage.State == LoadSpanState.Dirty)
				{
					if(customer.AvatarImage == null || customer.AvatarImage.IsNew)
					{
						DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, customer.AvatarImage.Identifier);
					}

					command.AppendFormat("[{0}],", DataDefinitionsBase.AvatarImageIdentifier);		
	
					values.Append("@AvatarImageIdentifier,");
				}

				// Each dirty property left a trailing comma. This drops the last one from the
				// column list, and the next line does the same for the values list.
				command.Remove(command.Length - 1, 1);
		
				values.Remove(values.Length - 1, 1);
				values.Append(")");
	
				// With FirstName and LastName dirty, the result is "INSERT INTO CUSTOMERS
				// ([FNAME],[LNAME]) VALUES (@FirstName,@LastName)".
				command.Append(")");
				command.Append(values.ToString());
			}
			else
			{
				// All of the entity's properties have their defaults.
				command.Append(" DEFAULT VALUES");
			}

			// A 4-byte output parameter receives the new key. The SET runs in the same batch as
			// the INSERT. SCOPE_IDENTITY returns the identity made in this scope, so identities
			// created by triggers or other sessions are not picked up.
			DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
			command.Append(" SET @identifier = SCOPE_IDENTITY()");
			
			#endregion Create the SQL command.
			
				DataAccessService.Execute(CommandType.Text, command.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException ex)
			{	
				// 1205 is the SQL Server error raised for the session chosen as deadlock victim,
				// whose transaction SQL Server rolls back. Only this error is retried, and only
				// once, because the nested call passes false.
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The retry adds every parameter again under the same names, so the shared
					// parameter list is emptied first.
					DataAccessService.ClearParameters();
					this.Insert(customer, false);
					// On success the nested call has already stored the identifier. Returning here
					// skips the SetIdentifier below, where identifier is still 0 from the failed
					// attempt.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The parameter list lives on the shared DataAccessService, so it is emptied here
				// on success, on failure and after the retry, ready for the next command.
				DataAccessService.ClearParameters();
			}

			// Set the identifier on the entity.
			customer.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates an existing CUSTOMERS table row using the supplied <paramref name="customer"/> object.
		/// </summary>
		/// <param name="customer">The <see cref="Fenvolia.cSupport.Entities.Customer"/> object to use when updating the table row.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.Customer customer) 
		{
			Update(customer, true);
		}
		
		/// <summary>
		/// Updates an existing CUSTOMERS table row using the supplied <paramref name="customer"/> object.
		/// </summary>
		/// <param name="customer">The <see cref="Fenvolia.cSupport.Entities.Customer"/> object to use when updating the table row.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>
		private void Update(Fenvolia.cSupport.Entities.Customer customer, bool reTryOnSqlException) 
		{
			// Writes only the properties whose load-span state is Dirty, as an UPDATE keyed on the
			// entity's identifier.
			ValidateEntity(customer, "customer");			
			ValidateLoadSpan(customer.LoadSpan, "customer.LoadSpan");

			// Before we go through the trouble of updating, see if it's even necessary.
			if(customer.LoadSpan.IsBaseDirty == false)
			{
				// Nothing in the base properties changed, so no statement is sent and no
				// parameters are added.
				return;
			}

			#region Create the SQL command.

			StringBuilder command = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
			if(customer.LoadSpan.Guid.State == LoadSpanState.Dirty)
			{
				if(customer.Guid == System.Guid.Empty)
				{
					DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, customer.Guid);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");			
			}

			if(customer.LoadSpan.FirstName.State == LoadSpanState.Dirty)
			{
				// Unlike Insert, string values here go to AddParameter with no null-to-DBNull
				// step.
				DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, customer.FirstName);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.FirstName, " = @FirstName,");			
			}

			if(customer.LoadSpan.LastName.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, customer.LastName);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastName, " = @LastName,");			
			}

			if(customer.LoadSpan.EmailAddress.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, customer.EmailAddress);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmailAddress, " = @EmailAddress,");			
			}

			if(customer.LoadSpan.CustomerID.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@CustomerID", DataDefinitionsBase.CustomerIDColumn, customer.CustomerID);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerID, " = @CustomerID,");			
			}

			if(customer.LoadSpan.Location.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Location", DataDefinitionsBase.LocationColumn, customer.Location);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Location, " = @Location,");			
			}

			if(customer.LoadSpan.Department.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Department", DataDefinitionsBase.DepartmentColumn, customer.Department);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Department, " = @Department,");			
			}

			if(customer.LoadSpan.Phone.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Phone", DataDefinitionsBase.PhoneColumn, customer.Phone);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Phone, " = @Phone,");			
			}

			if(customer.LoadSpan.Fax.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Fax", DataDefinitionsBase.FaxColumn, customer.Fax);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Fax, " = @Fax,");			
			}

			if(customer.LoadSpan.Cellular.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Cellular", DataDefinitionsBase.CellularColumn, customer.Cellular);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Cellular, " = @Cellular,");			
			}

			if(customer.LoadSpan.SynchronizationKey.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@SynchronizationKey", DataDefinitionsBase.SynchronizationKeyColumn, customer.SynchronizationKey);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizationKey, " = @SynchronizationKey,");			
			}

			if(customer.LoadSpan.SynchronizationTime.State == LoadSpanState.Dirty)
			{
				if(customer.SynchronizationTime == DateTime.MinValue)
				{
					DataAccessService.AddParameter("@SynchronizationTime", DataDefinitionsBase.SynchronizationTimeColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@SynchronizationTime", DataDefinitionsBase.SynchronizationTimeColumn, customer.SynchronizationTime);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.SynchronizationTime, " = @SynchronizationTime,");			
			}

			if(customer.LoadSpan.Manager.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Manager", DataDefinitionsBase.ManagerColumn, customer.Manager);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Manager, " = @Manager,");			
			}

			if(customer.LoadSpan.Title.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Title", DataDefinitionsBase.TitleColumn, customer.Title);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Title, " = @Title,");			
			}

			if(customer.LoadSpan.Comments.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, customer.Comments);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");			
			}

			if(customer.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, customer.PendingDeletion);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");			
			}

			if(customer.LoadSpan.Address1.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Address1", DataDefinitionsBase.Address1Column, customer.Address1);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Address1, " = @Address1,");			
			}

			if(customer.LoadSpan.Address2.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Address2", DataDefinitionsBase.Address2Column, customer.Address2);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Address2, " = @Address2,");			
			}

			if(customer.LoadSpan.Address3.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Address3", DataDefinitionsBase.Address3Column, customer.Address3);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Address3, " = @Address3,");			
			}

			if(customer.LoadSpan.City.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@City", DataDefinitionsBase.CityColumn, customer.City);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.City, " = @City,");			
			}

			if(customer.LoadSpan.AddressState.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AddressState", DataDefinitionsBase.AddressStateColumn, customer.AddressState);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AddressState, " = @AddressState,");			
			}

			if(customer.LoadSpan.PostalCode.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@PostalCode", DataDefinitionsBase.PostalCodeColumn, customer.PostalCode);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.PostalCode, " = @PostalCode,");			
			}

			if(customer.LoadSpan.Country.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Country", DataDefinitionsBase.CountryColumn, customer.Country);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Country, " = @Country,");			
			}

			if(customer.LoadSpan.Login.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Login", DataDefinitionsBase.LoginColumn, customer.Login);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Login, " = @Login,");			
			}

			if(customer.LoadSpan.Password.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Password", DataDefinitionsBase.PasswordColumn, customer.Password);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Password, " = @Password,");			
			}

			if(customer.LoadSpan.ApprovedToAccessEUD.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@ApprovedToAccessEUD", DataDefinitionsBase.ApprovedToAccessEUDColumn, customer.ApprovedToAccessEUD);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovedToAccessEUD, " = @ApprovedToAccessEUD,");			
			}

			if(customer.LoadSpan.AllowedToViewCompanyIncidents.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToViewCompanyIncidents", DataDefinitionsBase.AllowedToViewCompanyIncidentsColumn, customer.AllowedToViewCompanyIncidents);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToViewCompanyIncidents, " = @AllowedToViewCompanyIncidents,");			
			}

			if(customer.LoadSpan.AllowedToViewDepartmentIncidents.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToViewDepartmentIncidents", DataDefinitionsBase.AllowedToViewDepartmentIncidentsColumn, customer.AllowedToViewDepartmentIncidents);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToViewDepartmentIncidents, " = @AllowedToViewDepartmentIncidents,");			
			}

			if(customer.LoadSpan.AllowedToViewLocationIncidents.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToViewLocationIncidents", DataDefinitionsBase.AllowedToViewLocationIncidentsColumn, customer.AllowedToViewLocationIncidents);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToViewLocationIncidents, " = @AllowedToViewLocationIncidents,");			
			}

			if(customer.LoadSpan.AllowedToViewAssociatedGroupsIncidents.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToViewAssociatedGroupsIncidents", DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidentsColumn, customer.AllowedToViewAssociatedGroupsIncidents);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidents, " = @AllowedToViewAssociatedGroupsIncidents,");			
			}

			if(customer.LoadSpan.SecondaryLogin.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@SecondaryLogin", DataDefinitionsBase.SecondaryLoginColumn, customer.SecondaryLogin);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.SecondaryLogin, " = @SecondaryLogin,");			
			}

			if(customer.LoadSpan.IsVendor.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@IsVendor", DataDefinitionsBase.IsVendorColumn, customer.IsVendor);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsVendor, " = @IsVendor,");			
			}

			if(customer.LoadSpan.AllowedToSubmitPurchase.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToSubmitPurchase", DataDefinitionsBase.AllowedToSubmitPurchaseColumn, customer.AllowedToSubmitPurchase);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToSubmitPurchase, " = @AllowedToSubmitPurchase,");			
			}

			if(customer.LoadSpan.AllowedToSelectVendor.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToSelectVendor", DataDefinitionsBase.AllowedToSelectVendorColumn, customer.AllowedToSelectVendor);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToSelectVendor, " = @AllowedToSelectVendor,");			
			}

			if(customer.LoadSpan.AllowedToEditRate.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AllowedToEditRate", DataDefinitionsBase.AllowedToEditRateColumn, customer.AllowedToEditRate);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllowedToEditRate, " = @AllowedToEditRate,");			
			}

			if(customer.LoadSpan.CanViewServiceCost.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@CanViewServiceCost", DataDefinitionsBase.CanViewServiceCostColumn, customer.CanViewServiceCost);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CanViewServiceCost, " = @CanViewServiceCost,");			
			}

			if(customer.LoadSpan.AdditionalEmailAddresses.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@AdditionalEmailAddresses", DataDefinitionsBase.AdditionalEmailAddressesColumn, customer.AdditionalEmailAddresses);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AdditionalEmailAddresses, " = @AdditionalEmailAddresses,");			
			}

			if(customer.LoadSpan.Source.State == LoadSpanState.Dirty)
			{
				DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)customer.Source);

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.Source, " = @Source,");			
			}
			
			if(customer.LoadSpan.Company.State == LoadSpanState.Dirty)
			{
				// A dirty relation must hold an entity here. IsNew is read without a null check,
				// so a null relation throws NullReferenceException. A related entity that is not
				// yet saved sets the foreign key to NULL.
				if(customer.Company.IsNew)
				{
					DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, customer.Company.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompanyIdentifier, " = @CompanyIdentifier,");
			}

			if(customer.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
			{
				if(customer.ServiceLevelAgreement.IsNew)
				{
					DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, customer.ServiceLevelAgreement.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceLevelAgreementIdentifier, " = @ServiceLevelAgreementIdentifier,");
			}

			if(customer.LoadSpan.PrimaryGroup.State == LoadSpanState.Dirty)
			{
				if(customer.PrimaryGroup.IsNew)
				{
					DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@PrimaryGroupIdentifier", DataDefinitionsBase.PrimaryGroupIdentifierColumn, customer.PrimaryGroup.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.PrimaryGroupIdentifier, " = @PrimaryGroupIdentifier,");
			}

			if(customer.LoadSpan.ApprovalCycle.State == LoadSpanState.Dirty)
			{
				if(customer.ApprovalCycle.IsNew)
				{
					DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@ApprovalCycleIdentifier", DataDefinitionsBase.ApprovalCycleIdentifierColumn, customer.ApprovalCycle.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalCycleIdentifier, " = @ApprovalCycleIdentifier,");
			}

			if(customer.LoadSpan.PurchasingApprovalCycle.State == LoadSpanState.Dirty)
			{
				if(customer.PurchasingApprovalCycle.IsNew)
				{
					DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@PurchasingApprovalCycleIdentifier", DataDefinitionsBase.PurchasingApprovalCycleIdentifierColumn, customer.PurchasingApprovalCycle.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchasingApprovalCycleIdentifier, " = @PurchasingApprovalCycleIdentifier,");
			}

			if(customer.LoadSpan.ADSyncSource.State == LoadSpanState.Dirty)
			{
				if(customer.ADSyncSource.IsNew)
				{
					DataAccessService.AddParameter("@ADSyncSourceIdentifier", DataDefinitionsBase.ADSyncSourceIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@ADSyncSourceIdentifier", DataDefinitionsBase.ADSyncSourceIdentifierColumn, customer.ADSyncSource.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.ADSyncSourceIdentifier, " = @ADSyncSourceIdentifier,");
			}

			if(customer.LoadSpan.LdapSyncSource.State == LoadSpanState.Dirty)
			{
				if(customer.LdapSyncSource.IsNew)
				{
					DataAccessService.AddParameter("@LdapSyncSourceIdentifier", DataDefinitionsBase.LdapSyncSourceIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@LdapSyncSourceIdentifier", DataDefinitionsBase.LdapSyncSourceIdentifierColumn, customer.LdapSyncSource.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.LdapSyncSourceIdentifier, " = @LdapSyncSourceIdentifier,");
			}
				
			if(customer.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
			{
				if(customer.CostCenter.IsNew)
				{
					DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, customer.CostCenter.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.CostCenterIdentifier, " = @CostCenterIdentifier,");
			}
				
			if(customer.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
			{
				if(customer.JobFunction.IsNew)
				{
					DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, customer.JobFunction.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.JobFunctionIdentifier, " = @JobFunctionIdentifier,");
			}

			if(customer.LoadSpan.AssociatedConfigurationItem.State == LoadSpanState.Dirty)
			{
				if(customer.AssociatedConfigurationItem.IsNew)
				{
					DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@AssociatedConfigurationItemIdentifier", DataDefinitionsBase.AssociatedConfigurationItemIdentifierColumn, customer.AssociatedConfigurationItem.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedConfigurationItemIdentifier, " = @AssociatedConfigurationItemIdentifier,");
			}

			if(customer.LoadSpan.AvatarImage.State == LoadSpanState.Dirty)
			{
				if(customer.AvatarImage.IsNew)
				{
					DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, DBNull.Value);
				}
				else
				{
					DataAccessService.AddParameter("@AvatarImageIdentifier", DataDefinitionsBase.AvatarImageIdentifierColumn, customer.AvatarImage.Identifier);
				}

				command.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvatarImageIdentifier, " = @AvatarImageIdentifier,");
			}

			// Remove any trailing commas.
			command.Remove(command.Length - 1, 1);

			// Only the row whose ID equals the entity's identifier is targeted.
			command.Append(" WHERE ID = @identifier");

			DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customer.Identifier);

			#endregion Create the SQL command.

				DataAccessService.Execute(CommandType.Text, command.ToString());
			}
			catch(SqlException ex)
			{				
				// This is the same single deadlock retry as Insert. The nested call rebuilds the
				// command from the unchanged entity, so it sends the same statement.
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The retry adds the same parameter names again, so the list is emptied first.
					DataAccessService.ClearParameters();
					this.Update(customer, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Always emptied so the next command starts with no parameters.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the properties for the supplied <see cref="Fenvolia.cSupport.Entities.Customer"/> based on the current value of the customer's primary key.
		/// </summary>
		/// <param name="customer">The customer entity to load.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Customer"/></returns>
		protected Fenvolia.cSupport.Entities.Customer Load(Fenvolia.cSupport.Entities.Generated.CustomerBase customer) 
		{
			// Loads by primary key into the supplied entity and returns that same object.
			// @identifier is added here, outside the three-argument Load, and removed in this
			// finally. The retry inside that Load does not clear parameters, so @identifier is
			// still present for the second attempt.
			ValidateEntity(customer, "customer");
			
			// Prepare the data access.
			EntityQuery entityQuery = new EntityQuery();
			// Produces "CUSTOMERS.ID = @identifier", qualified with the table name.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// Add the current identifier as a parameter.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customer.Identifier);
				
				// Retrieve a data reader.
				return Load(customer, entityQuery);
			}
			finally
			{
				// Clear the parameters for the next time this method is used.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Loads the properties for the supplied <see cref="Fenvolia.cSupport.Entities.Customer"/> based on the current value of the customer's primary key.
		/// </summary>
		/// <param name="customer">The customer entity to load.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Customer"/></returns>
		protected Fenvolia.cSupport.Entities.Customer Load(Fenvolia.cSupport.Entities.Generated.CustomerBase customer, EntityQuery entityQuery) 
		{	
			return Load(customer, entityQuery, true);
		}
		
		/// <summary>
		/// Loads the properties for the supplied <see cref="Fenvolia.cSupport.Entities.Customer"/> based on the current value of the customer's primary key.
		/// </summary>
		/// <param name="customer">The customer entity to load.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Customer"/></returns>
		private Fenvolia.cSupport.Entities.Customer Load(Fenvolia.cSupport.Entities.Generated.CustomerBase customer, EntityQuery entityQuery, bool reTryOnSqlException) 
		{
			// The entity passed in must be a Customer at run time; it is cast before being filled.
			ValidateEntity(customer, "customer");
			
			IDataReader reader = null;
			
			try
			{
				// Retrieve a data reader.
				reader = GetReader(customer.LoadSpan, entityQuery);

				// Make sure the reader returned a row.
				if(reader != null && reader.Read())
				{
					// Retrieves the data and fills the current instance's properites.
					return LoadFromReader((Fenvolia.cSupport.Entities.Customer)customer, reader);
				}
				else
				{
					// A missing row is an error in this overload, unlike the load-span overload.
					// The identifier is attached for the log.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", customer.Identifier.ToString());
					throw ex;
				}
			}
			catch(SqlException ex)
			{
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The reader is closed before the second attempt so the new query does not
					// start while this one is still open.
					if(reader != null) { reader.Close(); }
					// The second attempt passes false, so a second deadlock propagates to the
					// caller.
					return Load(customer, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Close the reader.
				if(reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads the properties for a <see cref="Fenvolia.cSupport.Entities.Customer"/> entity based on the supplied LoadSpan and entity query.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Customer"/> object.</returns>
		protected Fenvolia.cSupport.Entities.Customer Load(CustomerLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Loads the properties for a <see cref="Fenvolia.cSupport.Entities.Customer"/> entity based on the supplied LoadSpan and entity query.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>		
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.Customer"/> object.</returns>
		private Fenvolia.cSupport.Entities.Customer Load(CustomerLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Returns the first row the query yields as a new Customer, or null when there is
			// none; further rows are ignored. No parameters are added or cleared here, so any the
			// query needs must already be on DataAccessService.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				// Retrieve a data reader.
				reader = GetReader(loadSpan, entityQuery);

				// Make sure the reader returned a row.
				if(reader != null && reader.Read())
				{
					// Retrieve a new object.
					Fenvolia.cSupport.Entities.Customer customer  = new Fenvolia.cSupport.Entities.Customer(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					// Retrieves the data and fills the current instance's properites.
					return LoadFromReader(customer, reader);
				}
				else
				{
					// In this overload, no row is not an error.
					return null;
				}
			}
			catch(SqlException ex)
			{
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if(reader != null) { reader.Close(); }
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
                
				// Close the reader.
				if(reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.Customer"/> objects filled with the LoadSpan supplied.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection" />.</returns>
		protected virtual CustomerCollection LoadCollection(CustomerLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query runs with a timeout of 30, the same default GetReader uses.
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.Customer"/> objects filled with the LoadSpan supplied.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <param name="commandTimeout">The amount of time to wait before a command execution attempt is canceled.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection" />.</returns>
		protected virtual CustomerCollection LoadCollection(CustomerLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.Customer"/> objects filled with the LoadSpan supplied.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <param name="commandTimeout">The amount of time to wait before a command execution attempt is canceled.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>
		/// <returns>A popuated <see cref="Fenvolia.cSupport.Entities.Collections.CustomerCollection" />.</returns>
		private CustomerCollection LoadCollection(CustomerLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// Returns every row as a Customer, in the order the select statement gives them. An
			// empty result yields an empty collection, never null.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			CustomerCollection customerCollection = new CustomerCollection();

			try
			{
				// Retrieve a data reader.
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// Make sure the reader returned a row.
				if(reader != null && reader.Read()) {

					// IsLoading is set only when at least one row exists. It is cleared after the
					// last row is added.
					customerCollection.IsLoading = true;

					// Retrieve as many rows as the reader has
					Fenvolia.cSupport.Entities.Customer customer  = null;
					do {

						// Retrieve a new object.
						customer = new Fenvolia.cSupport.Entities.Customer(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						// Retrieves the data and fills the current instance's properites.
						customerCollection.Add(LoadFromReader(customer, reader));
					}
					while(reader.Read());

					customerCollection.IsLoading = false;
				}

				return customerCollection;
			}
			catch(SqlException ex)
			{
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if(reader != null) { reader.Close(); }
					// The retry builds a fresh collection; the partly filled one from the failed
					// attempt is dropped.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{				
				// Close the reader.
				if(reader != null)
				{ 
					reader.Close(); 
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows within the Customer data store table.
		/// </summary>
		/// <param name="entityQuery">The query used to filter the rows.</param>
		/// <param name="includePendingDeletion">Indicates whether rows pending deletion are counted.</param>
		/// <returns>The total number of rows within the Customer data store table.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// A null query runs with a timeout of 30.
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		/// <summary>
		/// Returns the total number of rows within the Customer data store table.
		/// </summary>
		/// <param name="entityQuery">The query used to filter the rows.</param>
		/// <param name="includePendingDeletion">Indicates whether rows pending deletion are counted.</param>
		/// <param name="commandTimeout">The amount of time to wait before a command execution attempt is canceled.</param>
		/// <returns>The total number of rows within the Customer data store table.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}
		
		/// <summary>
		/// Returns the total number of rows within the Customer data store table.
		/// </summary>
		/// <param name="entityQuery">The query used to filter the rows.</param>
		/// <param name="includePendingDeletion">Indicates whether rows pending deletion are counted.</param>
		/// <param name="commandTimeout">The amount of time to wait before a command execution attempt is canceled.</param>
		/// <param name="reTryOnSqlException">Indicates whether or not a retry should occur if a SQL exception is encountered.</param>
		/// <returns>The total number of rows within the Customer data store table.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			// Counts customers matching the query, by default leaving out those pending deletion.
			// No parameters are added, so the retry needs no clearing.
			StringBuilder command = new StringBuilder();
			command.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			string originalWhereCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;

			if(includePendingDeletion == false)
			{
				if(entityQuery != null)
				{
					// The condition is joined to the caller's own condition with AND, and the
					// caller's condition is restored once the WHERE clause is built. Rows whose
					// PENDING_DELETION is NULL are also left out, because NULL != 1 is not true in
					// SQL.
					string pendingDeletionCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					entityQuery.CustomWhereCondition = String.IsNullOrEmpty(originalWhereCondition) ? pendingDeletionCondition : "(" + originalWhereCondition + ") AND" + pendingDeletionCondition;
				}
				else
				{
					// Without a query the filter is the whole WHERE clause: "SELECT
					// COUNT(CUSTOMERS.ID) FROM CUSTOMERS WHERE CUSTOMERS.PENDING_DELETION != 1 ".
					command.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if(entityQuery != null)
			{
				// Joins are added before the WHERE clause so filters on related properties can
				// refer to the joined aliases. Both steps use this class's resolvers, which must
				// agree on alias names.
				try
				{
					command.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
					command.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				}
				finally
				{
					entityQuery.CustomWhereCondition = originalWhereCondition;
				}
			}
			
			try
			{
				// COUNT returns int in SQL Server, so the unboxing cast matches.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, command.ToString(), commandTimeout);
			}
			catch(SqlException ex)
			{
				if(reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Returns a SQL data reader containing the Customer details.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <returns>A SqlDataReader</returns>
		protected IDataReader GetReader(CustomerLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a command timeout of 30.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns a data reader containing the Customer details.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to select the data.</param>
		/// <param name="commandTimeout">The amount of time to wait before a command execution attempt is canceled.</param>
		/// <returns>A IDataReader</returns>
		protected IDataReader GetReader(CustomerLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The returned reader is open; the caller must close it.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
	
			return reader;
		}

		/// <summary>
		/// Retrieves the customer data from the supplied reader and populates the supplied customer object with the data.
		/// </summary>
		/// <param name="customer">The customer object that should be populated.</param>
		/// <param name="reader">The reader that contains the data that should be loaded.</param>
		protected Fenvolia.cSupport.Entities.Customer LoadFromReader(Fenvolia.cSupport.Entities.Customer customer, IDataReader reader)
		{		
			// Copies the current reader row into the entity. Each property is read under the same
			// condition GetColumnsToSelect uses to select it: Load is set and the state is not
			// Dirty. Change the two methods together, or a read will ask for a column the query
			// did not return. Dirty properties are skipped so unsaved changes are not overwritten
			// by database values.
			ValidateEntity(customer, "customer");	

			// When LoadProperties is false, the entity keeps only the identifier it was built
			// with.
			if(customer.LoadSpan.LoadProperties == true) {

				// Marks the entity as loading while values are assigned; the mark is cleared at
				// the end.
				customer.SetLoadingStatus(true);

				// Fill Guid

				if(customer.LoadSpan.Guid.Load == true && customer.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					customer.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, System.Guid.Empty);
				}


				// Fill FirstName

				if(customer.LoadSpan.FirstName.Load == true && customer.LoadSpan.FirstName.State != LoadSpanState.Dirty)
				{
					// A NULL column becomes an empty string, not null.
					customer.FirstName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FirstName, string.Empty);
				}


				// Fill LastName

				if(customer.LoadSpan.LastName.Load == true && customer.LoadSpan.LastName.State != LoadSpanState.Dirty)
				{
					customer.LastName = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastName, string.Empty);
				}


				// Fill EmailAddress

				if(customer.LoadSpan.EmailAddress.Load == true && customer.LoadSpan.EmailAddress.State != LoadSpanState.Dirty)
				{
					customer.EmailAddress = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmailAddress, string.Empty);
				}


				// Fill CustomerID

				if(customer.LoadSpan.CustomerID.Load == true && customer.LoadSpan.CustomerID.State != LoadSpanState.Dirty)
				{
					customer.CustomerID = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerID, string.Empty);
				}


				// Fill Location

				if(customer.LoadSpan.Location.Load == true && customer.LoadSpan.Location.State != LoadSpanState.Dirty)
				{
					customer.Location = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Location, string.Empty);
				}


				// Fill Department

				if(customer.LoadSpan.Department.Load == true && customer.LoadSpan.Department.State != LoadSpanState.Dirty)
				{
					customer.Department = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Department, string.Empty);
				}


				// Fill Phone

				if(customer.LoadSpan.Phone.Load == true && customer.LoadSpan.Phone.State != LoadSpanState.Dirty)
				{
					customer.Phone = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Phone, string.Empty);
				}


				// Fill Fax

				if(customer.LoadSpan.Fax.Load == true && customer.LoadSpan.Fax.State != LoadSpanState.Dirty)
				{
					customer.Fax = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Fax, string.Empty);
				}


				// Fill Cellular

				if(customer.LoadSpan.Cellular.Load == true && customer.LoadSpan.Cellular.State != LoadSpanState.Dirty)
				{
					customer.Cellular = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Cellular, string.Empty);
				}


				// Fill SynchronizationKey

				if(customer.LoadSpan.SynchronizationKey.Load == true && customer.LoadSpan.SynchronizationKey.State != LoadSpanState.Dirty)
				{
					customer.SynchronizationKey = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SynchronizationKey, string.Empty);
				}


				// Fill SynchronizationTime

				if(customer.LoadSpan.SynchronizationTime.Load == true && customer.LoadSpan.SynchronizationTime.State != LoadSpanState.Dirty)
				{
					// A NULL column becomes DateTime.MinValue, which Insert and Update turn back
					// into NULL.
					customer.SynchronizationTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SynchronizationTime, DateTime.MinValue);
				}


				// Fill Manager

				if(customer.LoadSpan.Manager.Load == true && customer.LoadSpan.Manager.State != LoadSpanState.Dirty)
				{
					customer.Manager = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Manager, string.Empty);
				}


				// Fill Title

				if(customer.LoadSpan.Title.Load == true && customer.LoadSpan.Title.State != LoadSpanState.Dirty)
				{
					customer.Title = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Title, string.Empty);
				}


				// Fill Comments

				if(customer.LoadSpan.Comments.Load == true && customer.LoadSpan.Comments.State != LoadSpanState.Dirty)
				{
					customer.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
				}


				// Fill PendingDeletion

				if(customer.LoadSpan.PendingDeletion.Load == true && customer.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				{
					// A NULL boolean column reads as false.
					customer.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				}


				// Fill Address1

				if(customer.LoadSpan.Address1.Load == true && customer.LoadSpan.Address1.State != LoadSpanState.Dirty)
				{
					customer.Address1 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Address1, string.Empty);
				}


				// Fill Address2

				if(customer.LoadSpan.Address2.Load == true && customer.LoadSpan.Address2.State != LoadSpanState.Dirty)
				{
					customer.Address2 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Address2, string.Empty);
				}


				// Fill Address3

				if(customer.LoadSpan.Address3.Load == true && customer.LoadSpan.Address3.State != LoadSpanState.Dirty)
				{
					customer.Address3 = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Address3, string.Empty);
				}


				// Fill City

				if(customer.LoadSpan.City.Load == true && customer.LoadSpan.City.State != LoadSpanState.Dirty)
				{
					customer.City = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.City, string.Empty);
				}


				// Fill AddressState

				if(customer.LoadSpan.AddressState.Load == true && customer.LoadSpan.AddressState.State != LoadSpanState.Dirty)
				{
					customer.AddressState = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AddressState, string.Empty);
				}


				// Fill PostalCode

				if(customer.LoadSpan.PostalCode.Load == true && customer.LoadSpan.PostalCode.State != LoadSpanState.Dirty)
				{
					customer.PostalCode = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PostalCode, string.Empty);
				}


				// Fill Country

				if(customer.LoadSpan.Country.Load == true && customer.LoadSpan.Country.State != LoadSpanState.Dirty)
				{
					customer.Country = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Country, string.Empty);
				}


				// Fill Login

				if(customer.LoadSpan.Login.Load == true && customer.LoadSpan.Login.State != LoadSpanState.Dirty)
				{
					customer.Login = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Login, string.Empty);
				}


				// Fill Password

				if(customer.LoadSpan.Password.Load == true && customer.LoadSpan.Password.State != LoadSpanState.Dirty)
				{
					customer.Password = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Password, string.Empty);
				}


				// Fill ApprovedToAccessEUD

				if(customer.LoadSpan.ApprovedToAccessEUD.Load == true && customer.LoadSpan.ApprovedToAccessEUD.State != LoadSpanState.Dirty)
				{
					customer.ApprovedToAccessEUD = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ApprovedToAccessEUD, false);
				}


				// Fill AllowedToViewCompanyIncidents

				if(customer.LoadSpan.AllowedToViewCompanyIncidents.Load == true && customer.LoadSpan.AllowedToViewCompanyIncidents.State != LoadSpanState.Dirty)
				{
					customer.AllowedToViewCompanyIncidents = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToViewCompanyIncidents, false);
				}


				// Fill AllowedToViewDepartmentIncidents

				if(customer.LoadSpan.AllowedToViewDepartmentIncidents.Load == true && customer.LoadSpan.AllowedToViewDepartmentIncidents.State != LoadSpanState.Dirty)
				{
					customer.AllowedToViewDepartmentIncidents = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToViewDepartmentIncidents, false);
				}


				// Fill AllowedToViewLocationIncidents

				if(customer.LoadSpan.AllowedToViewLocationIncidents.Load == true && customer.LoadSpan.AllowedToViewLocationIncidents.State != LoadSpanState.Dirty)
				{
					customer.AllowedToViewLocationIncidents = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToViewLocationIncidents, false);
				}


				// Fill AllowedToViewAssociatedGroupsIncidents

				if(customer.LoadSpan.AllowedToViewAssociatedGroupsIncidents.Load == true && customer.LoadSpan.AllowedToViewAssociatedGroupsIncidents.State != LoadSpanState.Dirty)
				{
					customer.AllowedToViewAssociatedGroupsIncidents = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidents, false);
				}


				// Fill SecondaryLogin

				if(customer.LoadSpan.SecondaryLogin.Load == true && customer.LoadSpan.SecondaryLogin.State != LoadSpanState.Dirty)
				{
					customer.SecondaryLogin = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SecondaryLogin, string.Empty);
				}


				// Fill IsVendor

				if(customer.LoadSpan.IsVendor.Load == true && customer.LoadSpan.IsVendor.State != LoadSpanState.Dirty)
				{
					customer.IsVendor = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsVendor, false);
				}


				// Fill AllowedToSubmitPurchase

				if(customer.LoadSpan.AllowedToSubmitPurchase.Load == true && customer.LoadSpan.AllowedToSubmitPurchase.State != LoadSpanState.Dirty)
				{
					customer.AllowedToSubmitPurchase = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToSubmitPurchase, false);
				}


				// Fill AllowedToSelectVendor

				if(customer.LoadSpan.AllowedToSelectVendor.Load == true && customer.LoadSpan.AllowedToSelectVendor.State != LoadSpanState.Dirty)
				{
					customer.AllowedToSelectVendor = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToSelectVendor, false);
				}


				// Fill AllowedToEditRate

				if(customer.LoadSpan.AllowedToEditRate.Load == true && customer.LoadSpan.AllowedToEditRate.State != LoadSpanState.Dirty)
				{
					customer.AllowedToEditRate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllowedToEditRate, false);
				}


				// Fill CanViewServiceCost

				if(customer.LoadSpan.CanViewServiceCost.Load == true && customer.LoadSpan.CanViewServiceCost.State != LoadSpanState.Dirty)
				{
					customer.CanViewServiceCost = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CanViewServiceCost, false);
				}


				// Fill AdditionalEmailAddresses

				if(customer.LoadSpan.AdditionalEmailAddresses.Load == true && customer.LoadSpan.AdditionalEmailAddresses.State != LoadSpanState.Dirty)
				{
					customer.AdditionalEmailAddresses = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AdditionalEmailAddresses, string.Empty);
				}


				// Fill Source

				if(customer.LoadSpan.Source.Load == true && customer.LoadSpan.Source.State != LoadSpanState.Dirty)
				{
					// A NULL source reads as -1 cast to CustomerSource.
					customer.Source = (CustomerSource)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, -1);
				}


				// Fill the relationships.

				int foreignIdentifier = 0;
				

				// Fill Company

				if(customer.LoadSpan.Company.Load == true && customer.LoadSpan.Company.State != LoadSpanState.Dirty)
				{
					// A NULL or zero foreign key counts as no relation. With a positive key, an
					// entity already attached with the same identifier is kept as it is. Only a
					// different key replaces it with a new entity carrying that identifier.
					// customer.Company.Identifier is read here, so the property must not be null
					// at this point. The same pattern repeats for every relation below.
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CompanyIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.Company.Identifier)
						{
							customer.Company = new Fenvolia.cSupport.Entities.Company(foreignIdentifier);
						}
					}
					else
					{
						// With no relation, the property gets an empty entity rather than null.
						customer.Company = new Fenvolia.cSupport.Entities.Company();
					}
				}

				// Fill ServiceLevelAgreement

				if(customer.LoadSpan.ServiceLevelAgreement.Load == true && customer.LoadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceLevelAgreementIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.ServiceLevelAgreement.Identifier)
						{
							customer.ServiceLevelAgreement = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(foreignIdentifier);
						}
					}
					else
					{
						customer.ServiceLevelAgreement = new Fenvolia.cSupport.Entities.ServiceLevelAgreement();
					}
				}

				// Fill PrimaryGroup

				if(customer.LoadSpan.PrimaryGroup.Load == true && customer.LoadSpan.PrimaryGroup.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PrimaryGroupIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.PrimaryGroup.Identifier)
						{
							customer.PrimaryGroup = new Fenvolia.cSupport.Entities.Group(foreignIdentifier);
						}
					}
					else
					{
						customer.PrimaryGroup = new Fenvolia.cSupport.Entities.Group();
					}
				}

				// Fill ApprovalCycle

				if(customer.LoadSpan.ApprovalCycle.Load == true && customer.LoadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ApprovalCycleIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.ApprovalCycle.Identifier)
						{
							customer.ApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(foreignIdentifier);
						}
					}
					else
					{
						customer.ApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// Fill PurchasingApprovalCycle

				if(customer.LoadSpan.PurchasingApprovalCycle.Load == true && customer.LoadSpan.PurchasingApprovalCycle.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchasingApprovalCycleIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.PurchasingApprovalCycle.Identifier)
						{
							customer.PurchasingApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(foreignIdentifier);
						}
					}
					else
					{
						customer.PurchasingApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}

				// Fill ADSyncSource

				if(customer.LoadSpan.ADSyncSource.Load == true && customer.LoadSpan.ADSyncSource.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ADSyncSourceIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.ADSyncSource.Identifier)
						{
							customer.ADSyncSource = new Fenvolia.cSupport.Entities.ActiveDirectoryDefinition(foreignIdentifier);
						}
					}
					else
					{
						customer.ADSyncSource = new Fenvolia.cSupport.Entities.ActiveDirectoryDefinition();
					}
				}

				// Fill LdapSyncSource

				if(customer.LoadSpan.LdapSyncSource.Load == true && customer.LoadSpan.LdapSyncSource.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LdapSyncSourceIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.LdapSyncSource.Identifier)
						{
							customer.LdapSyncSource = new Fenvolia.cSupport.Entities.LdapDefinition(foreignIdentifier);
						}
					}
					else
					{
						customer.LdapSyncSource = new Fenvolia.cSupport.Entities.LdapDefinition();
					}
				}

				// Fill CostCenter

				if(customer.LoadSpan.CostCenter.Load == true && customer.LoadSpan.CostCenter.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CostCenterIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.CostCenter.Identifier)
						{
							customer.CostCenter = new Fenvolia.cSupport.Entities.CostCenter(foreignIdentifier);
						}
					}
					else
					{
						customer.CostCenter = new Fenvolia.cSupport.Entities.CostCenter();
					}
				}

				// Fill JobFunction

				if(customer.LoadSpan.JobFunction.Load == true && customer.LoadSpan.JobFunction.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.JobFunctionIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.JobFunction.Identifier)
						{
							customer.JobFunction = new Fenvolia.cSupport.Entities.JobFunction(foreignIdentifier);
						}
					}
					else
					{
						customer.JobFunction = new Fenvolia.cSupport.Entities.JobFunction();
					}
				}

				// Fill AssociatedConfigurationItem

				if(customer.LoadSpan.AssociatedConfigurationItem.Load == true && customer.LoadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedConfigurationItemIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.AssociatedConfigurationItem.Identifier)
						{
							customer.AssociatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem(foreignIdentifier);
						}
					}
					else
					{
						customer.AssociatedConfigurationItem = new Fenvolia.cSupport.Entities.ConfigurationItem();
					}
				}

				// Fill AvatarImage

				if(customer.LoadSpan.AvatarImage.Load == true && customer.LoadSpan.AvatarImage.State != LoadSpanState.Dirty)
				{
					foreignIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvatarImageIdentifier, 0);
					if(foreignIdentifier > 0) {

						if(foreignIdentifier != customer.AvatarImage.Identifier)
						{
							customer.AvatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage(foreignIdentifier);
						}
					}
					else
					{
						customer.AvatarImage = new Fenvolia.cSupport.Entities.UserAvatarImage();
					}
				}
				customer.SetLoadingStatus(false);
			}
			
			// Return the customer.
			return customer;
		}

		/// <summary>
		/// Create the select statement based on the criteria specified.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <param name="entityQuery">The query used to filter, sort and page the data.</param>
		/// <returns>SQL select statement.</returns>
		protected string GetSelectStatement(CustomerLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds one SELECT for the load span with the query's joins, WHERE clause, sort and
			// paging. Without paging the shape is "SELECT cols FROM CUSTOMERS joins where ORDER BY
			// sort".
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder columns = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);

			// Add all the columns.
			columns.Append(columnsToSelect);
						
			// Append the table.
			if(entityQuery != null && entityQuery.EnablePaging == true)
			{
				// Paging numbers the rows in an inner query, and the outer query keeps one page.
				// ROW_NUMBER needs an ORDER BY, so CUSTOMERS.ID is used when no sort expression is
				// given.
				columns.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				if(String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					columns.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// The sort is resolved through ResolvePropertyName, which accepts a property
					// name followed by a space and a direction. For example, "LastName DESC"
					// becomes "CUSTOMERS.LNAME DESC".
					columns.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				columns.Append(") as RowNum");
			}

			// The trailing space separates the table name from the join text appended next.
			columns.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			// Add the on clause and any joins that need to occur as a result of the entity query.
			if(entityQuery != null)
			{	
				columns.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				columns.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// With paging, the sort has already gone into ROW_NUMBER. SQL Server does not allow
			// ORDER BY inside the derived table built below, so ORDER BY is added only when paging
			// is off.
			if(entityQuery != null && String.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
			{	
				// Apply the custom sort expression if paging is not used.
				columns.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if(entityQuery != null && entityQuery.EnablePaging == true)
			{	
				// While combersome, it seemed to be the only viable option when attempting to use one generic method that should fill based on a supplied load span.
				columns.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// The inner query is aliased as CUSTOMERS so the same "CUSTOMERS.[column]" list
				// works in the outer select. RowNum starts at 1 while StartRowIndex counts from 0.
				// For example, StartRowIndex 20 with MaximumRows 10 gives "RowNum BETWEEN 21 AND
				// 30". The bounds are written into the text as numbers, not as parameters.
				columns.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return columns.ToString();
		}


		/// <summary>
		/// Builds the list of columns to select for the supplied load span.
		/// </summary>
		/// <param name="loadSpan">Represents the span of the object hierarchy to be loaded.</param>
		/// <returns>A Table.Column list string.</returns>
		protected string GetColumnsToSelect(CustomerLoadSpan loadSpan)
		{	
			// The identifier is always selected first, because every loader reads it to build the
			// entity. The other columns follow under the same condition LoadFromReader uses to
			// read them. Each is prefixed with CUSTOMERS so names stay unambiguous once joins are
			// added. For a span loading only FirstName and Company, the result is "CUSTOMERS.ID,
			// CUSTOMERS.[FNAME], CUSTOMERS.[ID_COMPANY]".
			StringBuilder columns = new StringBuilder();
			
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if(loadSpan.Guid.Load == true && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			if(loadSpan.FirstName.Load == true && loadSpan.FirstName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FirstName);
			}
			if(loadSpan.LastName.Load == true && loadSpan.LastName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastName);
			}
			if(loadSpan.EmailAddress.Load == true && loadSpan.EmailAddress.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmailAddress);
			}
			if(loadSpan.CustomerID.Load == true && loadSpan.CustomerID.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerID);
			}
			if(loadSpan.Location.Load == true && loadSpan.Location.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Location);
			}
			if(loadSpan.Department.Load == true && loadSpan.Department.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Department);
			}
			if(loadSpan.Phone.Load == true && loadSpan.Phone.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Phone);
			}
			if(loadSpan.Fax.Load == true && loadSpan.Fax.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Fax);
			}
			if(loadSpan.Cellular.Load == true && loadSpan.Cellular.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Cellular);
			}
			if(loadSpan.SynchronizationKey.Load == true && loadSpan.SynchronizationKey.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizationKey);
			}
			if(loadSpan.SynchronizationTime.Load == true && loadSpan.SynchronizationTime.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SynchronizationTime);
			}
			if(loadSpan.Manager.Load == true && loadSpan.Manager.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Manager);
			}
			if(loadSpan.Title.Load == true && loadSpan.Title.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Title);
			}
			if(loadSpan.Comments.Load == true && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			}
			if(loadSpan.PendingDeletion.Load == true && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if(loadSpan.Address1.Load == true && loadSpan.Address1.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Address1);
			}
			if(loadSpan.Address2.Load == true && loadSpan.Address2.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Address2);
			}
			if(loadSpan.Address3.Load == true && loadSpan.Address3.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Address3);
			}
			if(loadSpan.City.Load == true && loadSpan.City.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.City);
			}
			if(loadSpan.AddressState.Load == true && loadSpan.AddressState.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AddressState);
			}
			if(loadSpan.PostalCode.Load == true && loadSpan.PostalCode.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PostalCode);
			}
			if(loadSpan.Country.Load == true && loadSpan.Country.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Country);
			}
			if(loadSpan.Login.Load == true && loadSpan.Login.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Login);
			}
			if(loadSpan.Password.Load == true && loadSpan.Password.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Password);
			}
			if(loadSpan.ApprovedToAccessEUD.Load == true && loadSpan.ApprovedToAccessEUD.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovedToAccessEUD);
			}
			if(loadSpan.AllowedToViewCompanyIncidents.Load == true && loadSpan.AllowedToViewCompanyIncidents.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToViewCompanyIncidents);
			}
			if(loadSpan.AllowedToViewDepartmentIncidents.Load == true && loadSpan.AllowedToViewDepartmentIncidents.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToViewDepartmentIncidents);
			}
			if(loadSpan.AllowedToViewLocationIncidents.Load == true && loadSpan.AllowedToViewLocationIncidents.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToViewLocationIncidents);
			}
			if(loadSpan.AllowedToViewAssociatedGroupsIncidents.Load == true && loadSpan.AllowedToViewAssociatedGroupsIncidents.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToViewAssociatedGroupsIncidents);
			}
			if(loadSpan.SecondaryLogin.Load == true && loadSpan.SecondaryLogin.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SecondaryLogin);
			}
			if(loadSpan.IsVendor.Load == true && loadSpan.IsVendor.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsVendor);
			}
			if(loadSpan.AllowedToSubmitPurchase.Load == true && loadSpan.AllowedToSubmitPurchase.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToSubmitPurchase);
			}
			if(loadSpan.AllowedToSelectVendor.Load == true && loadSpan.AllowedToSelectVendor.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToSelectVendor);
			}
			if(loadSpan.AllowedToEditRate.Load == true && loadSpan.AllowedToEditRate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllowedToEditRate);
			}
			if(loadSpan.CanViewServiceCost.Load == true && loadSpan.CanViewServiceCost.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CanViewServiceCost);
			}
			if(loadSpan.AdditionalEmailAddresses.Load == true && loadSpan.AdditionalEmailAddresses.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AdditionalEmailAddresses);
			}
			if(loadSpan.Source.Load == true && loadSpan.Source.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			}
			// A relation is selected as its foreign key column only; the related row itself is not
			// read here.
			if(loadSpan.Company.Load == true && loadSpan.Company.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyIdentifier);
			}
			if(loadSpan.ServiceLevelAgreement.Load == true && loadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceLevelAgreementIdentifier);
			}
			if(loadSpan.PrimaryGroup.Load == true && loadSpan.PrimaryGroup.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PrimaryGroupIdentifier);
			}
			if(loadSpan.ApprovalCycle.Load == true && loadSpan.ApprovalCycle.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ApprovalCycleIdentifier);
			}
			if(loadSpan.PurchasingApprovalCycle.Load == true && loadSpan.PurchasingApprovalCycle.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchasingApprovalCycleIdentifier);
			}
			if(loadSpan.ADSyncSource.Load == true && loadSpan.ADSyncSource.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ADSyncSourceIdentifier);
			}
			if(loadSpan.LdapSyncSource.Load == true && loadSpan.LdapSyncSource.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LdapSyncSourceIdentifier);
			}
			if(loadSpan.CostCenter.Load == true && loadSpan.CostCenter.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CostCenterIdentifier);
			}
			if(loadSpan.JobFunction.Load == true && loadSpan.JobFunction.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.JobFunctionIdentifier);
			}
			if(loadSpan.AssociatedConfigurationItem.Load == true && loadSpan.AssociatedConfigurationItem.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedConfigurationItemIdentifier);
			}
			if(loadSpan.AvatarImage.Load == true && loadSpan.AvatarImage.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvatarImageIdentifier);
			}

			return columns.ToString();
		}

		#region Find
		internal virtual Fenvolia.cSupport.Entities.Customer GetDuplicateEntity(Fenvolia.cSupport.Entities.Customer customer, CustomerLoadSpan loadSpan)
		{
			// Looks for another customer whose first name, last name and email all match this
			// one's, ignoring case, and that is not pending deletion. Returns the first match
			// loaded with loadSpan, or null. Unlike the other reads, a deadlock here is not
			// retried.
			ValidateEntity(customer, "customer", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			StringBuilder findClause = new StringBuilder();
			findClause.Append(DataDefinitionsBase.Identifier);
			// Excludes the customer's own row, so a saved customer is not reported as its own
			// duplicate.
			findClause.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, customer.Identifier);
				
				DataAccessService.AddParameter("@FirstName", DataDefinitionsBase.FirstNameColumn, customer.FirstName);
				// LOWER on both sides makes the match case-insensitive whatever the column
				// collation. All three conditions are joined with AND, so all must match.
				findClause.Append(" AND LOWER(");
				findClause.AppendFormat("[{0}]", DataDefinitionsBase.FirstName);
				findClause.Append(") = LOWER(@FirstName)");

				DataAccessService.AddParameter("@LastName", DataDefinitionsBase.LastNameColumn, customer.LastName);
				findClause.Append(" AND LOWER(");
				findClause.AppendFormat("[{0}]", DataDefinitionsBase.LastName);
				findClause.Append(") = LOWER(@LastName)");

				DataAccessService.AddParameter("@EmailAddress", DataDefinitionsBase.EmailAddressColumn, customer.EmailAddress);
				findClause.Append(" AND LOWER(");
				findClause.AppendFormat("[{0}]", DataDefinitionsBase.EmailAddress);
				findClause.Append(") = LOWER(@EmailAddress)");

				// Rows with PENDING_DELETION NULL are also excluded, because NULL != 1 is not true
				// in SQL.
				findClause.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery customerQuery = new EntityQuery();
				customerQuery.CustomWhereCondition = findClause.ToString();

				reader = GetReader(loadSpan, customerQuery);
				if(reader != null && reader.Read())
				{	
					Fenvolia.cSupport.Entities.Customer loadedCustomer  = new Fenvolia.cSupport.Entities.Customer(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(loadedCustomer, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared before the reader is closed, since the query has already
				// run.
				DataAccessService.ClearParameters();

				// Close the reader.
				if(reader != null) { reader.Close(); }
			}
		}
		#endregion Find

	}
}
