/*
 * Holds the QUESTION table name and its column names as const strings, so queries and row readers
 * share one spelling; C# compiles each const value into every caller.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public struct QuestionDataDefinitions
	{
		public const string TABLE = "QUESTION";

		public const string FIELD_ID = "ID";
		public const string FIELD_TYPE = "TYPE";
		public const string FIELD_LABEL = "LABEL";
		public const string FIELD_DESCRIPTION = "DESCRIPTION";
		public const string FIELD_REQUIRED = "REQUIRED";
		public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
		public const string FIELD_IMAGE = "IMAGE";
		public const string FIELD_IMAGE_TYPE = "IMAGE_TYPE";
		public const string FIELD_CHOICES = "CHOICES";
	}
}
