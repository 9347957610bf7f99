using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to access the load span state of a single element.
	/// </summary>
	public interface ILoadSpanElement
	{
		/// <summary>
		/// Gets the state of the load span element.
		/// </summary>
		LoadSpanState State { get;}

		/// <summary>
		/// Sets the state of the load span element.
		/// </summary>
		/// <param name="state">The state to set.</param>
		void SetState(LoadSpanState state);
	}
}
