namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Provides an interface to the load span of a work item (see <see cref="IWorkItem"/>): the
	/// links that the work-item views load for any kind of work item.
	/// </summary>
	public interface IWorkItemLoadSpan
	{
		/// <summary>
		/// Gets whether the work item is to be loaded.
		/// </summary>
		bool Load { get; set; }
		/// <summary>
		/// Gets whether the work item's number is loaded.
		/// </summary>
		LoadSpanProperty Number { get; }
		/// <summary>
		/// Gets the load span of the customer.
		/// </summary>
		CustomerLoadSpan Customer { get; }
		/// <summary>
		/// Gets the load span of the company.
		/// </summary>
		CompanyLoadSpan Company { get; }
		/// <summary>
		/// Gets the load span of the associated incidents.
		/// </summary>
		IncidentLoadSpan AssociatedIncidents { get; }
	}
}
