namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to the status of a work item (incident, change, problem, purchase or
	/// service contract status).
	/// </summary>
	public interface IStatus
	{
		/// <summary>
		/// Gets the identifier of the status.
		/// </summary>
		int Identifier { get; }
		/// <summary>
		/// Gets the text shown for the status: its label, followed by its type when the two differ.
		/// </summary>
		string Display { get; }
	}
}
