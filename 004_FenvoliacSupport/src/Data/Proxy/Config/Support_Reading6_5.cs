using System;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	#region enum ApplicationStateError

	/// <summary>
	/// Represents the various ways in which the Application State may become corrupt.
	/// </summary>
	[Flags]
	public enum ApplicationStateError
	{
		/// <summary>
		/// No error has occurred.
		/// </summary>
		None							= 0,
		/// <summary>
		/// The Asset database is missing.
		/// </summary>
		MissingAssetDatabase			= 1,
		/// <summary>
		/// The Support database is missing.
		/// </summary>
		MissingSupportDatabase			= 2,
		/// <summary>
		/// The Support Archive database is missing.
		/// </summary>
		MissingSupportArchiveDatabase	= 4,
		/// <summary>
		/// The Survey database is missing.
		/// </summary>
		MissingSurveyDatabase			= 8,
		/// <summary>
		/// The Workflow database is missing.
		/// </summary>
		MissingSupportWorkflowDatabase	= 16,
		/// <summary>
		/// The Reporting database is missing.
		/// </summary>
		MissingSupportReportingDatabase	= 32,
		/// <summary>
		/// The Asset database is the wrong version.
		/// </summary>
		IncorrectAssetVersion			= 64,
		/// <summary>
		/// The Support database is the wrong version.
		/// </summary>
		IncorrectSupportVersion			= 128,
		/// <summary>
		/// The Support Archive database is the wrong version.
		/// </summary>
		IncorrectSupportArchiveVersion	= 256,
		/// <summary>
		/// The Survey database is the wrong version.
		/// </summary>
		IncorrectSurveyVersion			= 512,
		/// <summary>
		/// An unknown error occured.
		/// </summary>
		Unknown							= 1024,
		/// <summary>
		/// The names SysConfig and the web application also use for the states above.
		/// </summary>
		NoError							= None,
		AssetDatabaseNotFound			= MissingAssetDatabase,
		SupportDatabaseNotFound			= MissingSupportDatabase,
		SupportArchiveDatabaseNotFound	= MissingSupportArchiveDatabase,
		SurveyDatabaseNotFound			= MissingSurveyDatabase,
		WorkflowDatabaseNotFound		= MissingSupportWorkflowDatabase,
		ReportingDatabaseNotFound		= MissingSupportReportingDatabase,
		AssetDatabaseVersionMismatch	= IncorrectAssetVersion,
		SupportDatabaseVersionMismatch	= IncorrectSupportVersion,
		SupportArchiveDatabaseVersionMismatch = IncorrectSupportArchiveVersion,
		SurveyDatabaseVersionMismatch	= IncorrectSurveyVersion
	}

	#endregion

	#region enum CustWHPostMethod

	/// <summary>
	/// Determines the method by which the user requires posting accrual
	/// </summary>
	public enum CustWHPostMethod
	{
		/// <summary>
		/// Customer work history does not post at all
		/// </summary>
		Disabled		= 0,

		/// <summary>
		/// Customer work history automatically posts all new entries
		/// </summary>
		Automatically	= 1,

		/// <summary>
		/// Customer work history requires a posting session to view new entries
		/// </summary>
		WithReview		= 2
	}

	#endregion

	#region enum OwnerType

	/// <summary>
	/// Represents the possible person/owner types for select customer.
	/// </summary>
	public enum OwnerType
	{
		/// <summary>
		/// The person is the author of the ticket.
		/// </summary>
		Author,
		/// <summary>
		/// The person is someone else.
		/// </summary>
		Other,
	}
	#endregion

	#region enum RightAnswersSearchOption

	/// <summary>
	/// Determines the way Right Answers are searched
	/// </summary>
	public enum RightAnswersSearchOption
	{
		/// <summary>
		/// Search for document with similar text
		/// </summary>
		None,
		/// <summary>
		/// Search for documents with same description
		/// </summary>
		Description,
		/// <summary>
		/// Search for documents with same categories
		/// </summary>
		Categories
	}

	#endregion

	#region enum RoutingMethod

	/// <summary>
	/// Determines the method by which help desk representatives are assigned to new tickets.
	/// </summary>
	public enum RoutingMethod
	{
		/// <summary>
		/// No routing is performed by the system when the ticket is created.
		/// The system assigns the ticket to whoever created it.
		/// </summary>
		None			= 0,
		/// <summary>
		/// The ticket is routed based on skills and availability, with no balancing of workloads.
		/// </summary>
		Standard		= 1,
		/// <summary>
		/// The ticket is assigned to the available help desk representative with the lightest workload.
		/// </summary>
		LoadBalanced	= 2,
		/// <summary>
		/// The ticket is assigned to the available help desk representative with the lightest workload, furthermore, skills are taken into account when determining that representative's workload.
		/// </summary>
		Both			= 3
	}

	#endregion

	#region enum SelectCustomerSearchOption

	/// <summary>
	/// Determines the available conditions for the customer search.
	/// </summary>
	public enum SelectCustomerSearchOption
	{
		/// <summary>
		/// Customer contains namefragment.
		/// </summary>
		Contains		= 0,
		/// <summary>
		/// Customer starts with namefragment.
		/// </summary>
		StartsWith		= 1,
		/// <summary>
		/// Customer ends with namfragment.
		/// </summary>
		EndsWith		= 2,
		/// <summary>
		/// Customer is namefragment.
		/// </summary>
		Is				= 3
	}
	#endregion
}
