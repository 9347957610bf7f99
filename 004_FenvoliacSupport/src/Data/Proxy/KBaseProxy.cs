/*
 * Defines enums for choosing a knowledge search target and an approval status, and the KBASE
 * table's column names.
 */
using System;

namespace Fenvolia.cSupport.Data.Proxy
{
	#region Enums

	/// <summary>
	/// All, at 0, stands apart from the six single targets numbered 1 to 6.
	/// </summary>
	public enum KnowledgeSearchTargetTypes
	{
		All = 0,
		ProblemDescription = 1,
		ProblemResolution = 2,
		Cause = 3,
		ErrorMessage = 4,
		SolutionSteps = 5,
		WebLink = 6
	}

	[Serializable]
	public enum KnowledgeApprovalStatusTypes
	{
		/// <summary>
		/// AnyStatus is -1, below every other member, so it never equals a named status;
		/// Unspecified takes 0, the default value of any field of this enum type.
		/// </summary>
		AnyStatus = -1,
		Unspecified = 0,
		InProgress = 1,
		PendingApproval = 2,
		ApprovedExternal = 3,
		ApprovedInternal = 4,
		Declined = 5
	}

	#endregion

	public struct KBaseDataDefinitions
	{
		public const string TABLE = "KBASE";
		public const string FIELD_ID = "ID";
		public const string FIELD_ID_CATEGORY = "ID_CATEGORY";
		public const string FIELD_PROBLEM = "PROBLEM";
		public const string FIELD_RESOLUTION = "RESOLUTION";
		public const string FIELD_DT_CREATED = "DT_CREATED";
		public const string FIELD_NUMBER = "NUMBER";
		public const string FIELD_APPROVAL_STATUS = "APPROVAL_STATUS";
		public const string FIELD_SOURCE = "SOURCE";
		public const string FIELD_ID_AUTHOR = "ID_AUTHOR";
		public const string FIELD_DECLINE_COMMENT = "DECLINE_COMMENT";
		/// <summary>
		/// ATTACHMENTS is a column of KBASE itself, separate from the KBASE_ATTACHMENTS table.
		/// </summary>
		public const string FIELD_ATTACHMENTS = "ATTACHMENTS";
		public const string FIELD_ERROR_MESSAGE = "ERROR_MESSAGE";
		public const string FIELD_SOLUTION_STEPS = "SOLUTION_STEPS";
		public const string FIELD_CAUSE = "CAUSE";
		public const string FIELD_WEBLINK = "WEBLINK";
	}
}
