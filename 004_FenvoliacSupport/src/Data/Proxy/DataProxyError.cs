
/*
 * Lists negative integer codes for data-layer errors as an internal enum, visible only inside its
 * own assembly.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	internal enum DataProxyError 
	{ 
		DuplicateEntry = -10001,
		IncidentConstraintViolated = -10002,
		CustomerConstraintViolated = -10003,
		CategoryConstraintViolated = -10004,
		AssetConstraintViolated = -10005,
		KnowledgeConstraintViolated = -10006,
		RepSkillsConstraintViolated = -10007,
		IncidentTemplateConstraintViolated = -10008,
		RepConstraintViolated = -10009,
		/// <summary>
		/// The first nine members run from -10001 to -10009; from here on the values have six
		/// digits, so a range check such as -10009 to -10001 leaves out every later member.
		/// </summary>
		ConfigConstraintViolated = -100010,
		ConfigEUDConstraintViolated = -100011,
		IncidentHistoryConstraintViolated = -100012,
		DiagnosisRPTConstraintViolated = -100013,
		CustomerDuplicateLoginException = -100014,
		CustomerDuplicateSecondaryLoginException = -100015,
		LastcSupportAdmin = -100016,
		ApprovalCycleConstraintViolated = -100017,
		CategoryMaximumDepthReached = -100018
	}
}
