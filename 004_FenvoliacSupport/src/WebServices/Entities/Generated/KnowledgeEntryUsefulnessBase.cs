/*
 * Abstract field-only base for a knowledge entry usefulness record: an identifier, comments,
 * separate IsUseful and IsNotUseful flags, and a creation date.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class KnowledgeEntryUsefulnessBase
	{
		public int Identifier;

		public string Comments;

		public bool IsUseful;

		public bool IsNotUseful;

		public DateTime CreatedDate = DateTime.MinValue;
	}
}
