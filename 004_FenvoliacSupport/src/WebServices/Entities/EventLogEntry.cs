using System;

using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class EventLogEntry : EventLogEntryBase
	{
		#region Operators (1) 

		/// <summary>
		/// Copies all six fields one to one; the entity's explicit conversion back does the same.
		/// </summary>
		public static explicit operator EventLogEntry(Fenvolia.cSupport.Entities.EventLogEntry eventLogEntryEntity)
		{
			return new EventLogEntry
			       	{
			       		Identifier = eventLogEntryEntity.Identifier,
			       		Date = eventLogEntryEntity.Date,
			       		Type = eventLogEntryEntity.Type,
			       		Source = eventLogEntryEntity.Source,
			       		EventID = eventLogEntryEntity.EventID,
			       		Entry = eventLogEntryEntity.Entry
			       	};
		}
		#endregion
	}
}
