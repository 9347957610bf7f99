using System;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Codes carried by FenvoliaException so that callers can tell failures apart without
	/// parsing messages. GeneralError is the default of an exception built without a code.
	/// </summary>
	[Serializable]
	public enum ExceptionCodes
	{
		GeneralError,
		ApplicationError,
		DatabaseError,
		SystemConfigurationError,
		InvalidOperation,
		EntryNotFound,
		DeleteNotAllowed,
		ContainsPrimaryMembers,
		GroupIsLocked,
		EmailDeliveryError,
		EmailSendError,
		SendEmailError,
		EmailSendFailure_NoRecipients,
		EmailServerNotSpecified,
		SendMailError_CannotFindAddress,
		MAIL_DELIVERY_FAILURE,
		GmailEmailAddressUsed,
		NoNotificationsGenerated,
		NotificationFailureNotImportant,
		WarningInformationNotSavedOrSent
	}
}
