using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for IOwnersContainer.
	/// </summary>
	public interface IOwnersContainer
	{
		#region Properties
		/// <summary>
		/// Gets the identifier of this container.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets or sets the owners of this container.
		/// </summary>
		CustomerCollection Owners { get; set;}
		#endregion
	}
}
