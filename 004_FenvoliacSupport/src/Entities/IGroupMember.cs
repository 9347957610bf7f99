using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to an entity that can become a member of a group.
	/// </summary>
	public interface IGroupMember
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
		/// Gets or sets the groups this entity is currently a member of.
		/// </summary>
		GroupCollection Groups { get; set;}
		#endregion
	}
}
