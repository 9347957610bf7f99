using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.Data;
using System.Workflow.Activities ;
using System.Resources;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Keeps track of which business object properties need to be included in a read operation as well as child relationships.
	/// </summary>
	public class KnowledgeEntryLoadSpan : KnowledgeEntryLoadSpanBase
	{
		private KnowledgeEntryFeedbackLoadSpan feedback;
		private KnowledgeEntryUsefulnessLoadSpan usefulness;

		public KnowledgeEntryLoadSpan() : this(false, null)
		{
		}

		public KnowledgeEntryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal KnowledgeEntryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Feedback and Usefulness are copied only when the source selects them. Otherwise the field stays null until
		/// the getter creates an empty one.
		/// </summary>
		internal KnowledgeEntryLoadSpan(KnowledgeEntryLoadSpan loadSpan) : base(loadSpan)
		{
			if (loadSpan.Feedback.Load)
			{
				feedback = new KnowledgeEntryFeedbackLoadSpan(loadSpan.Feedback);
			}
			if (loadSpan.Usefulness.Load)
			{
				usefulness = new KnowledgeEntryUsefulnessLoadSpan(loadSpan.Usefulness);
			}
		}

		internal override bool LoadProperties
		{
			get
			{
				// A selected Feedback or Usefulness child is enough for this span to report properties to load,
				// even when no base property is chosen.
				return base.LoadProperties || Feedback.Load || Usefulness.Load;
			}
		}

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty || Feedback.State == LoadSpanState.Dirty;
			}
		}

		internal override void Merge(KnowledgeEntryLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
			// Feedback and Usefulness are merged only when the other span selects them, but their state is always
			// taken from loadSpan afterwards.
			if (loadSpan.Feedback.Load)
			{
				Feedback.Merge(loadSpan.Feedback);
			}
			Feedback.SetState(loadSpan.Feedback.State);
			if (loadSpan.Usefulness.Load)
			{
				Usefulness.Merge(loadSpan.Usefulness);
			}
			Usefulness.SetState(loadSpan.Usefulness.State);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			Feedback.Load = true;
			Usefulness.Load = true;
		}

		/// <summary>
		/// A collection of properties that tells the reader of the given entity which properties of that entity to load.
		/// </summary>
		public new KnowledgeEntryFeedbackLoadSpan Feedback
		{
			// Created on first read with this span as its instantiating span, so Feedback and
			// Usefulness never return null.
			get
			{
				if (feedback == null)
				{
					feedback = new KnowledgeEntryFeedbackLoadSpan(false, this);
				}
				return feedback;
			}
		}

		public new KnowledgeEntryUsefulnessLoadSpan Usefulness
		{
			get
			{
				if (usefulness == null)
				{
					usefulness = new KnowledgeEntryUsefulnessLoadSpan(false, this);
				}
				return usefulness;
			}
		}
	}
}
