using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The Entity Object used to represent a FrequentlyAskedQuestion
	/// </summary>
	/// <remarks>
	/// Inherits Generated Entity layer class.
	/// </remarks>
	public class FrequentlyAskedQuestion : FrequentlyAskedQuestionBase, IGroupWithAccessMember
	{
		#region "  Constructors  "

		/// <summary>
		/// Simple no-arg Constructor.
		/// </summary>
		public FrequentlyAskedQuestion() : base(0) {}

		/// <summary>
		/// Construct a new FrequentlyAskedQuestion with the specified identifier.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		public FrequentlyAskedQuestion(int identifier) : base(identifier, new LoadSpans.FrequentlyAskedQuestionLoadSpan(false)) {}

		/// <summary>
		/// Construct a new FrequentlyAskedQuestion providing an identifier and an entity load span.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		/// <param name="frequentlyAskedQuestionLoadSpan"></param>
		public FrequentlyAskedQuestion(int identifier, FrequentlyAskedQuestionLoadSpan frequentlyAskedQuestionLoadSpan) : base(identifier, frequentlyAskedQuestionLoadSpan) {}
		#endregion

		#region "  State Variables  "

		/// <summary></summary>
		protected GroupCollection groupsWithAccess;
		#endregion

		/// <summary>
		/// Gets and sets a collection of groups that have access to this instance.
		/// </summary>
		[Auditable("Group Access", true, false, false, true, 7)]
		public GroupCollection GroupsWithAccess
		{
			// Lazy load follows the same rules as the generated fields. No cast is needed because
			// this is already the concrete class.
			get
			{
				if(!IsLoading && !IsNew && LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded)
				{
					if(!LoadSpan.GroupsWithAccess.Load)
					{
						LogLazyLoad();
						LoadSpan.GroupsWithAccess.Load = true;
					}

					FrequentlyAskedQuestionService.Fill(this);
				}
				// Never returns null. The empty placeholder is not marked Dirty. Its items are
				// always read-only, but the collection is locked only when the FAQ already is, so
				// an editable FAQ can add groups to it.
				if(groupsWithAccess == null)
				{
					groupsWithAccess = new GroupCollection();
					LoadSpan.GroupsWithAccess.Merge(groupsWithAccess.LoadSpan);
					groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					groupsWithAccess.IsListItemsReadOnly = true;

					// Checked only when the collection is created. A FAQ locked later locks the
					// collection in SetReadOnly.
					if(IsReadOnly)
						groupsWithAccess.IsReadOnly = true;
				}

				return groupsWithAccess;
			}
			set
			{
				VerifyIsEditable();

				GroupCollection newValue = value;

				if(IsLoading)
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Loaded);
				else if(LoadSpan.GroupsWithAccess.State == LoadSpanState.Unloaded || groupsWithAccess != newValue)
					LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);

				groupsWithAccess = newValue;

				if(groupsWithAccess != null)
				{
					// The assigned collection is moved onto this FAQ's GroupsWithAccess sub-span.
					// Its items are made read-only, and the collection is locked too if the FAQ
					// is.
					if(groupsWithAccess.LoadSpan != LoadSpan.GroupsWithAccess)
					{
						LoadSpan.GroupsWithAccess.Merge(groupsWithAccess.LoadSpan);
						groupsWithAccess.LoadSpan = LoadSpan.GroupsWithAccess;
					}
					groupsWithAccess.IsListItemsReadOnly = true;
				
					if(IsReadOnly)
						groupsWithAccess.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// Gets a collection of customer groups that have access to this instance.
		/// </summary>
		public GroupCollection CustomerGroupsWithAccess
		{
			// Filters again on every read, going through GroupsWithAccess, which may trigger its
			// lazy load.
			get	{return Fenvolia.cSupport.Services.GroupCollectionService.GetGroupsByType(GroupsWithAccess, GroupTypes.Customer);}
		}

		/// <summary>
		/// Gets a collection of rep groups that have access to this instance.
		/// </summary>
		public GroupCollection RepGroupsWithAccess
		{
			get	{return Fenvolia.cSupport.Services.GroupCollectionService.GetGroupsByType(GroupsWithAccess, GroupTypes.Representative);}
		}
		
		/// <summary>
		/// Readable audience for the FAQ
		/// </summary>
		public string Audience
		{
			get
			{
				// Reads both flags, which may cost up to two lazy loads. If neither flag is set
				// the result is "None".
				if (AvailableToCustomers && AvailableToReps)
					return "Support Representatives and Customers";

				if (AvailableToCustomers && !AvailableToReps)
					return "Customers";

				if (AvailableToReps && !AvailableToCustomers)
					return "Support Representatives";

				return "None";
			}
		}

		/// <summary>
		/// The label of the topic - "None" if the topic is new (not available in the database)
		/// </summary>
		public string TopicLabel
		{
			// The Topic getter never returns null, so this never throws for a FAQ without a topic.
			get {return (this.Topic.IsNew) ? "None" : this.Topic.Label;}
		}

		/// <summary>
		/// Gets FrequentlyAskedQuestion.Question
		/// </summary>
		/// <returns>FrequentlyAskedQuestion.Question</returns>
		public string DisplayName
		{
			get {return Question;}
		}
		
		/// <summary>
		/// Convert Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestion to FrequentlyAskedQuestion
		/// </summary>
		/// <remarks>
		/// This operator is generic to the application and can be overridden, if needed.
		/// </remarks>
		/// <param name="webServiceFrequentlyAskedQuestion"></param>
		public static explicit operator FrequentlyAskedQuestion(WebServices.Entities.FrequentlyAskedQuestion webServiceFrequentlyAskedQuestion)
		{
			// The identifier constructor gives a span built with false. Each field below goes
			// through its setter; outside a load, a field still Unloaded is marked Dirty even if
			// the value equals the default.
			FrequentlyAskedQuestion frequentlyAskedQuestion = new FrequentlyAskedQuestion(webServiceFrequentlyAskedQuestion.Identifier);

			frequentlyAskedQuestion.Question = webServiceFrequentlyAskedQuestion.Question;
			frequentlyAskedQuestion.Answer = webServiceFrequentlyAskedQuestion.Answer;
			frequentlyAskedQuestion.DateCreated = webServiceFrequentlyAskedQuestion.DateCreated;
			frequentlyAskedQuestion.AvailableToReps = webServiceFrequentlyAskedQuestion.AvailableToReps;
			frequentlyAskedQuestion.AvailableToCustomers = webServiceFrequentlyAskedQuestion.AvailableToCustomers;
			frequentlyAskedQuestion.Position = webServiceFrequentlyAskedQuestion.Position;

			// Only an identifier above zero is copied. Otherwise Topic stays unset and its getter
			// returns a placeholder. The topic is built from the identifier alone, with only Label
			// and Position flagged for loading; the web copy's other topic values are not used.
			if(webServiceFrequentlyAskedQuestion.Topic != null && webServiceFrequentlyAskedQuestion.Topic.Identifier > 0)
			{
				FrequentlyAskedQuestionTopicLoadSpan frequentlyAskedQuestionTopicLoadSpan = new FrequentlyAskedQuestionTopicLoadSpan(false);
				frequentlyAskedQuestionTopicLoadSpan.Label.Load = true;
				frequentlyAskedQuestionTopicLoadSpan.Position.Load = true;
				frequentlyAskedQuestion.Topic = new FrequentlyAskedQuestionTopic(webServiceFrequentlyAskedQuestion.Topic.Identifier, frequentlyAskedQuestionTopicLoadSpan);
			}

			return frequentlyAskedQuestion;
		}

		/// <summary>
		/// Checks to see if there are access restrictions on this FAQ
		/// </summary>
		/// <param name="groupType">GroupTypes value (Customer, Rep)</param>
		/// <returns>true or false</returns>
		public bool HasGroupAccessRestrictions(GroupTypes groupType)
		{
			// Any group type other than Customer is checked against representative groups. An
			// empty list of that type means no restriction, so the result is false.
			if(groupType == GroupTypes.Customer)
			{
				if(this.CustomerGroupsWithAccess.Count < 1)
					return false;
			}
			else
			{
				if(this.RepGroupsWithAccess.Count < 1)
					return false;
			}

			return true;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			
			// Locks the collection only if it already exists. A collection created later is locked
			// by the getter when the FAQ is read-only.
			if(groupsWithAccess != null)
				groupsWithAccess.IsReadOnly = true;
		}
	}
}
