using System;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Web form of Fenvolia.cSupport.Entities.CustomFieldsDialogOpenAction (what opened the
	/// custom-fields dialog); the pages cast it through int, so the values are those of the entity.
	/// </summary>
	public enum CustomFieldsDialogOpenAction
	{
		Null = -1,
		NodeChecked = 0,
		Preview = 1,
		Submit = 2
	}
}
