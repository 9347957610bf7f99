/*
 * Abstract field-only base for an FAQ topic, holding an integer identifier, a label and an integer
 * position.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class FrequentlyAskedQuestionTopicBase
	{
		public int Identifier;

		public string Label;

		public int Position;
	}
}
