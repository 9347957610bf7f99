/*
 * Abstract field-only base for an FAQ entry: question and answer text, rep and customer flags, a
 * short position, a creation date and a topic.
 */
#region

using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class FrequentlyAskedQuestionBase
	{
		public int Identifier;

		public string Question;

		public string Answer;

		public bool AvailableToReps;

		public bool AvailableToCustomers;

		public short Position;

		public DateTime DateCreated = DateTime.MinValue;

		public FrequentlyAskedQuestionTopic Topic;
	}
}
