using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to one event of a work item's timeline (a change of assignee,
	/// category, priority or status).
	/// </summary>
	public interface ITimelineEvent
	{
		/// <summary>
		/// Gets the date the event happened.
		/// </summary>
		DateTime CreatedDate { get; }
		/// <summary>
		/// Gets the title of the event.
		/// </summary>
		string Title { get; }
		/// <summary>
		/// Gets the text of the event, for the span that ends at endDate, in rep's time zone.
		/// </summary>
		string GetEntry(DateTime endDate, SupportRepresentative rep);
	}
}
