using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to an object that is shared with chosen support representatives
	/// (queries, charts, dashboards).
	/// </summary>
	public interface ISupportRepresentativeWithAccessMember
	{
		/// <summary>
		/// Gets the identifier of the shared object.
		/// </summary>
		int Identifier { get; }
		/// <summary>
		/// Gets the support representatives the object is shared with.
		/// </summary>
		SupportRepresentativeCollection SupportRepresentativesWithAccess { get; }
	}
}
