#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The entry that EventLogEntryService.PublishDatabaseLogEntry receives; the base library's
	/// web reference (Fenvolia.EventLogEntryWebService) sends the same six members.
	/// </summary>
	public abstract class EventLogEntryBase
	{
		public int Identifier;

		public DateTime Date = DateTime.MinValue;

		public string Type;

		public string Source;

		public int EventID;

		public string Entry;
	}
}
