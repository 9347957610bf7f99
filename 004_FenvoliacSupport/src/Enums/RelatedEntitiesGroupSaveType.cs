namespace Fenvolia.cSupport.Enums
{
	/// <summary>
	/// What CategoryService.Save does with the child categories when a category's groups with
	/// access changed: nothing, replace theirs with the parent's (Push), or add the parent's to
	/// theirs (Merge).
	/// </summary>
	public enum RelatedEntitiesGroupSaveType
	{
		None = 0,
		Push = 1,
		Merge = 2,

		/// <summary>The category page's name for Merge.</summary>
		AddOnly = Merge,
		/// <summary>The category page's name for Push.</summary>
		ReplaceAll = Push
	}
}
