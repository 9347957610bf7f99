/*
 * Each value is a boxed integer that accepts only the constants listed here, so an unknown number
 * fails as soon as it is converted. An int becomes this struct through the implicit conversion,
 * which calls the validating constructor. The struct converts back to an int or a display string,
 * and it compares equal to ints and to other instances by that number. A default instance has no
 * boxed value and reads as Null throughout. Alias constants share numbers with the main modules,
 * so they behave as the same module everywhere.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	#region QueryEngineModule

	/// <summary>
	/// Struct modeling QueryEngine Module Enumerations is used so that we can use Flag style enumerations
	/// with switch statement. C# unfortunately does not allow switching on "enum flags" - therefore
	/// allowing exhaustive switches and switches with a breadth-first pattern when they should be
	/// depth-first.
	/// </summary>
	public struct QueryEngineModule
	{
		#region Public Fields

		/// <summary>
		/// Null (-1) sits outside the module range 0 to 24. A default(QueryEngineModule) also reads
		/// as Null, because its value field is null. None (0) is a separate valid value, so it is
		/// not the same as an unset instance.
		/// </summary>
		public const int Null = -1;
		public const int None = 0;
		public const int Incidents = 1;
		public const int Customers = 2;
		public const int Companies = 3;
		public const int Problems = 4;
		public const int Changes = 5;
		public const int Purchases = 6;
		public const int Products = 7;
		public const int ArchivedIncidents = 8;
		public const int Assets = 9;
		public const int Correspondence = 10;
		public const int FAQs = 11;
		public const int Headlines = 12;
		public const int KnowledgeEntries = 13;
		public const int SurveyResponses = 14;
		public const int SurveyRequests = 15;
		public const int Config = 16;
		public const int SoftwareLicenseProfile = 17;
		public const int AssetScanComparison = 18;
		public const int DynamicAssetScan = 19;
		public const int InventoryAssetScan = 20;
		public const int WorkItems = 21;
		public const int DesktopContent = 22;
		public const int ServiceContracts = 23;
		/// <summary>
		/// ConfigurationItems is the highest value. A new module needs a constant here, a check in
		/// ValueIsValid and a case in ToString. Without the check, the implicit conversion throws
		/// for it. Without the case, ToString returns NullStringValue.
		/// </summary>
		public const int ConfigurationItems = 24;
		/// <summary>
		/// The names the services also use for the modules above.
		/// </summary>
		public const int Incident = Incidents;
		public const int Customer = Customers;
		public const int Company = Companies;
		public const int Problem = Problems;
		public const int Change = Changes;
		public const int Purchase = Purchases;
		public const int Product = Products;
		public const int ArchivedIncident = ArchivedIncidents;
		public const int Asset = Assets;
		public const int Headline = Headlines;
		public const int FrequentlyAskedQuestion = FAQs;
		public const int KnowledgeEntry = KnowledgeEntries;
		public const int ServiceContract = ServiceContracts;
		/// <summary>
		/// From here on, aliases point at modules with different names, for example Defects is 4
		/// like Problems and PurchaseRequests is 7 like Products. Because they are the same int,
		/// they compare equal, and a switch cannot list an alias and its target as two cases; the
		/// compiler rejects the duplicate label.
		/// </summary>
		public const int Defects = Problems;
		public const int PurchaseOrders = Purchases;
		public const int PurchaseRequests = Products;
		public const int ServiceRequests = Incidents;
		public const int SRDiscussion = Correspondence;
		public const int Components = SoftwareLicenseProfile;
		public const int Knowledgebase = KnowledgeEntries;
		public const int User = Customers;
		public const int DashboardOrders = Headlines;
		public const int Projects = ArchivedIncidents;
		public const int Leases = SurveyResponses;
		public const int Forms = SurveyRequests;
		public const int CMDBViews = WorkItems;
		public const int CMDBClasses = AssetScanComparison;
		public const int RelationshipTypes = DynamicAssetScan;
		public const int RelationshipRules = InventoryAssetScan;
		public const int AD_Ldap = Config;
		public const int Reports = DesktopContent;

		/// <summary>
		/// These are the texts ToString returns. Some are shared: SurveyResponses and
		/// SurveyRequests both give "Surveys", and Assets plus the three scan modules all give
		/// "Assets". A text therefore does not identify a single value.
		/// </summary>
		public const string NullStringValue = "";
		public const string NoneStringValue = "None";
		public const string IncidentsStringValue = "Incidents";
		public const string CustomersStringValue = "Customers";
		public const string CompaniesStringValue = "Companies";
		public const string ProblemsStringValue = "Problems";
		public const string ChangesStringValue = "Changes";
		public const string PurchasesStringValue = "Purchases";
		public const string ProductsStringValue = "Products";
		public const string ArchivedIncidentsStringValue = "Archived Incidents";
		public const string AssetsStringValue = "Assets";
		public const string CorrespondenceStringValue = "Correspondence";
		public const string FAQsStringValue = "FAQs";
		public const string HeadlinesStringValue = "Headlines";
		public const string KnowledgeEntriesStringValue = "Knowledge Entries";
		public const string SurveyResponsesStringValue = "Surveys";
		public const string SurveyRequestsStringValue = "Surveys";
		public const string ConfigStringValue = "Configuration";
		public const string SoftwareLicenseProfileStringValue = "License Profiles";
		public const string AssetScanComparisonStringValue = "Assets";
		public const string DynamicAssetScanStringValue = "Assets";
		public const string InventoryAssetScanStringValue = "Assets";
		public const string WorkItemsStringValue = "Work Items";
		public const string DesktopContentStringValue = "Desktop Content";
		public const string ServiceContractsStringValue = "Service Contracts";
		public const string ConfigurationItemsStringValue = "Configuration Items";

		#endregion

		#region Private Fields

		/// <summary>
		/// The number is held boxed as an Object, so a struct that never went through the
		/// constructor has null here. IntValue turns that null into Null.
		/// </summary>
		private Object value;

		#endregion

		#region Public Properties

		/// <summary>
		/// Every operator, Equals and ToString read the number through this getter. A null field
		/// yields -1; otherwise the boxed Int32 is unboxed.
		/// </summary>
		private Int32 IntValue
		{
			get
			{
				if (this.value == null) return QueryEngineModule.Null;
				return (Int32)this.value;
			}
		}

		#endregion

		#region Private Constructors

		/// <summary>
		/// The constructor is reached only through the implicit conversion from Int32. It stores
		/// the number only when ValueIsValid accepts it; otherwise it throws
		/// ArgumentOutOfRangeException, for example for 25 or -2.
		/// </summary>
		private QueryEngineModule( Int32 value )
		{
			if (ValueIsValid( value ))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException( "value", value,
					"The specified value is not a valid QueryEngineModule value." );
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// ValueIsValid accepts exactly -1 through 24 by testing one constant at a time. Aliases
		/// need no check of their own, since they share these numbers.
		/// </summary>
		private static Boolean ValueIsValid( Int32 value )
		{
			if (value == QueryEngineModule.Null) return true;
			if (value == QueryEngineModule.None) return true;
			if (value == QueryEngineModule.Incidents) return true;
			if (value == QueryEngineModule.Customers) return true;
			if (value == QueryEngineModule.Companies) return true;
			if (value == QueryEngineModule.Problems) return true;
			if (value == QueryEngineModule.Changes) return true;
			if (value == QueryEngineModule.Purchases) return true;
			if (value == QueryEngineModule.Products) return true;
			if (value == QueryEngineModule.ArchivedIncidents) return true;
			if (value == QueryEngineModule.Assets) return true;
			if (value == QueryEngineModule.Correspondence) return true;
			if (value == QueryEngineModule.FAQs) return true;
			if (value == QueryEngineModule.Headlines) return true;
			if (value == QueryEngineModule.KnowledgeEntries) return true;
			if (value == QueryEngineModule.SurveyResponses) return true;
			if (value == QueryEngineModule.SurveyRequests) return true;
			if (value == QueryEngineModule.Config) return true;
			if (value == QueryEngineModule.SoftwareLicenseProfile) return true;
			if (value == QueryEngineModule.AssetScanComparison) return true;
			if (value == QueryEngineModule.DynamicAssetScan) return true;
			if (value == QueryEngineModule.InventoryAssetScan) return true;
			if (value == QueryEngineModule.WorkItems) return true;
			if (value == QueryEngineModule.DesktopContent) return true;
			if (value == QueryEngineModule.ServiceContracts) return true;
			if (value == QueryEngineModule.ConfigurationItems) return true;

			return false;
		}

		#endregion

		#region Public (Native) Operators

		/// <summary>
		/// This conversion lets a module appear wherever an int is expected, such as arithmetic or
		/// a comparison with the constants. A default instance gives -1.
		/// </summary>
		public static implicit operator Int32( QueryEngineModule queryEngineModule )
		{
			return queryEngineModule.IntValue;
		}

		/// <summary>
		/// Assigning an int creates and validates a new instance, for example 3 becomes Companies
		/// while 30 throws.
		/// </summary>
		public static implicit operator QueryEngineModule( Int32 i )
		{
			return new QueryEngineModule( i );
		}

		/// <summary>
		/// The string conversion goes through ToString, so an alias gives its target's text:
		/// Defects converts to "Problems".
		/// </summary>
		public static implicit operator String( QueryEngineModule queryEngineModule )
		{
			return queryEngineModule.ToString();
		}

		#endregion

		#region Public (Comparison) Operators

		/// <summary>
		/// Equality compares only IntValue. A default instance therefore equals one built from
		/// Null, since both read as -1.
		/// </summary>
		public static bool operator ==( QueryEngineModule queryEngineModuleA, QueryEngineModule queryEngineModuleB )
		{
			return queryEngineModuleA.IntValue == queryEngineModuleB.IntValue;
		}
		public static bool operator ==( QueryEngineModule queryEngineModule, Int32 i )
		{
			return queryEngineModule.IntValue == i;
		}
		public static bool operator ==( Int32 i, QueryEngineModule queryEngineModule )
		{
			return i == queryEngineModule.IntValue;
		}

		public static bool operator !=( QueryEngineModule queryEngineModuleA, QueryEngineModule queryEngineModuleB )
		{
			return queryEngineModuleA.IntValue != queryEngineModuleB.IntValue;
		}
		public static bool operator !=( QueryEngineModule queryEngineModule, Int32 i )
		{
			return queryEngineModule.IntValue != i;
		}
		public static bool operator !=( Int32 i, QueryEngineModule queryEngineModule )
		{
			return i != queryEngineModule.IntValue;
		}

		#endregion

		#region Public Function Overrides

		/// <summary>
		/// Equals also accepts a boxed Int32, so Problems.Equals(4) is true. Any other type,
		/// including a string, gives false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if (obj is QueryEngineModule)
			{
				return this.IntValue == ((QueryEngineModule)obj).IntValue;
			}
			else if (obj is Int32)
			{
				return this.IntValue == (Int32)obj;
			}
			else
				return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of QueryEngineModule.
		/// </summary>
		/// <returns>The string representation of QueryEngineModule.</returns>
		public override String ToString()
		{
			// Only the main constants appear as cases, because aliases would be duplicate labels.
			// Null, or any value that skipped validation, falls to default and returns
			// NullStringValue.
			switch (this.IntValue)
			{
				case QueryEngineModule.None:
					return QueryEngineModule.NoneStringValue;

				case QueryEngineModule.Incidents:
					return QueryEngineModule.IncidentsStringValue;

				case QueryEngineModule.Customers:
					return QueryEngineModule.CustomersStringValue;

				case QueryEngineModule.Companies:
					return QueryEngineModule.CompaniesStringValue;

				case QueryEngineModule.Problems:
					return QueryEngineModule.ProblemsStringValue;

				case QueryEngineModule.Changes:
					return QueryEngineModule.ChangesStringValue;

				case QueryEngineModule.Purchases:
					return QueryEngineModule.PurchasesStringValue;

				case QueryEngineModule.Products:
					return QueryEngineModule.ProductsStringValue;

				case QueryEngineModule.ArchivedIncidents:
					return QueryEngineModule.ArchivedIncidentsStringValue;

				case QueryEngineModule.Assets:
					return QueryEngineModule.AssetsStringValue;

				case QueryEngineModule.Correspondence:
					return QueryEngineModule.CorrespondenceStringValue;

				case QueryEngineModule.FAQs:
					return QueryEngineModule.FAQsStringValue;

				case QueryEngineModule.Headlines:
					return QueryEngineModule.HeadlinesStringValue;

				case QueryEngineModule.KnowledgeEntries:
					return QueryEngineModule.KnowledgeEntriesStringValue;

				case QueryEngineModule.SurveyResponses:
					return QueryEngineModule.SurveyResponsesStringValue;

				case QueryEngineModule.SurveyRequests:
					return QueryEngineModule.SurveyRequestsStringValue;

				case QueryEngineModule.Config:
					return QueryEngineModule.ConfigStringValue;

				case QueryEngineModule.SoftwareLicenseProfile:
					return QueryEngineModule.SoftwareLicenseProfileStringValue;

				case QueryEngineModule.AssetScanComparison:
					return QueryEngineModule.AssetScanComparisonStringValue;

				case QueryEngineModule.DynamicAssetScan:
					return QueryEngineModule.DynamicAssetScanStringValue;

				case QueryEngineModule.InventoryAssetScan:
					return QueryEngineModule.InventoryAssetScanStringValue;

				case QueryEngineModule.WorkItems:
					return QueryEngineModule.WorkItemsStringValue;

				case QueryEngineModule.DesktopContent:
					return QueryEngineModule.DesktopContentStringValue;

				case QueryEngineModule.ServiceContracts:
					return QueryEngineModule.ServiceContractsStringValue;

				case QueryEngineModule.ConfigurationItems:
					return QueryEngineModule.ConfigurationItemsStringValue;

				default:
					return QueryEngineModule.NullStringValue;
			}
		}

		#endregion
	}

	#endregion
}
