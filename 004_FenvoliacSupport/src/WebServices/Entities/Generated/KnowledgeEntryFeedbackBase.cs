/*
 * Abstract field-only base for knowledge entry feedback: an identifier, entry text, an integer
 * rating and a creation date defaulting to MinValue.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class KnowledgeEntryFeedbackBase
	{
		public int Identifier;

		public string Entry;

		public int Rating;

		public DateTime CreatedDate = DateTime.MinValue;
	}
}
