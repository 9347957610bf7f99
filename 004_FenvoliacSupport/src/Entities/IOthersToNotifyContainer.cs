using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface for any entity that supports Others To Notify functionality.
	/// </summary>
	public interface IOthersToNotifyContainer
	{
		#region Properties
		/// <summary>
		/// Gets or sets the other customers to notify collection.
		/// </summary>
		CustomerCollection OtherCustomersToNotify {get;set;}

		/// <summary>
		/// Gets or sets the other reps to notify collection.
		/// </summary>
		SupportRepresentativeCollection OtherRepsToNotify {get;set;}

		/// <summary>
		/// Gets the identifier for this container.
		/// </summary>
		int Identifier {get;}
		#endregion
	}
}
