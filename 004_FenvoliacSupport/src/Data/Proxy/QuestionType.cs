/*
 * Question kinds with fixed integer values from 0 to 7.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public enum QuestionType
	{
		TEXT = 0,
		TEXTAREA = 1,
		RADIO = 2,
		CHECKBOX = 3,
		LISTBOX = 4,
		DROPDOWN = 5,
		DATE = 6,
		SECTIONHEADER = 7
	}
}
