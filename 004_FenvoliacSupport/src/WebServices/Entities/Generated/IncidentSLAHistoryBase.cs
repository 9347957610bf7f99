/*
 * Abstract field-only base for one incident SLA history record: an identifier, entry text, and a
 * creation date defaulting to DateTime.MinValue.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class IncidentSLAHistoryBase
	{
		public int Identifier;

		public string Entry;

		public DateTime CreatedDate = DateTime.MinValue;
	}
}
