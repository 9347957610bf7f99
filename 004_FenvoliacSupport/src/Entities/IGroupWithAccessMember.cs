using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to an entity that can become a member of a group that has access to the work item.
	/// </summary>
	public interface IGroupWithAccessMember
	{
		#region Properties
		/// <summary>
		/// Gets a value indicating the unique identifier of this entity.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets a value indicating the display name.
		/// </summary>
		string DisplayName { get;}
		/// <summary>
		/// Gets or sets the groups this entity is currently associated with.
		/// </summary>
		GroupCollection GroupsWithAccess { get; set;}
		#endregion
	}
}
