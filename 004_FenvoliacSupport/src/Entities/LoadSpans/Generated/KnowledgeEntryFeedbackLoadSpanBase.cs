/*
 * Tells the loader which KnowledgeEntryFeedback columns to read and whether to follow its three
 * related entities, KnowledgeEntry, Customer and SupportRepresentative, each described by its own
 * nested load span. Column flags and child spans alike are built on first access through their
 * getters. Copying, merging and the load-all switch handle the three columns first and then the
 * three children.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Contains information about what data to load when retrieving a <see cref="KnowledgeEntryFeedback"/> instance from
	/// the database.
	/// </summary>
	public abstract class KnowledgeEntryFeedbackLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty entry;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty rating;
		private KnowledgeEntryLoadSpan knowledgeEntry;
		private CustomerLoadSpan customer;
		private SupportRepresentativeLoadSpan supportRepresentative;

		/// <summary>
		/// Copies Load flags only. Each child span is deep-copied through its own copy constructor,
		/// but only when the source enables it. The other children stay null here and are created
		/// empty, tied to this instance, when first read. Checking a child on the source creates it
		/// there if missing.
		/// </summary>
		protected KnowledgeEntryFeedbackLoadSpanBase(KnowledgeEntryFeedbackLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;
			Entry.Load = loadSpan.Entry.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Rating.Load = loadSpan.Rating.Load;
			if (loadSpan.KnowledgeEntry.Load)
				knowledgeEntry = new KnowledgeEntryLoadSpan(loadSpan.KnowledgeEntry);
			if (loadSpan.Customer.Load)
				customer = new CustomerLoadSpan(loadSpan.Customer);
			if (loadSpan.SupportRepresentative.Load)
				supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
		}

		protected KnowledgeEntryFeedbackLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		public LoadSpanProperty Entry
		{
			get
			{
				if (entry == null)
					entry = new LoadSpanProperty(this);
				return entry;
			}
		}

		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
					createdDate = new LoadSpanProperty(this);
				return createdDate;
			}
		}

		public LoadSpanProperty Rating
		{
			get
			{
				if (rating == null)
					rating = new LoadSpanProperty(this);
				return rating;
			}
		}

		public KnowledgeEntryLoadSpan KnowledgeEntry
		{
			get 
			{
				if (knowledgeEntry == null)
					knowledgeEntry = new KnowledgeEntryLoadSpan(false, this);
				return knowledgeEntry;
			}
		}

		public CustomerLoadSpan Customer
		{
			get 
			{
				if (customer == null)
					customer = new CustomerLoadSpan(false, this);
				return customer;
			}
		}

		/// <summary>
		/// Each child span is created with loadAllProperties false and with this instance passed as
		/// its instantiating span.
		/// </summary>
		public SupportRepresentativeLoadSpan SupportRepresentative
		{
			get 
			{
				if (supportRepresentative == null)
					supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
				return supportRepresentative;
			}
		}

		/// <summary>
		/// Short-circuit OR: for the three children it checks only each child's span-level Load,
		/// never the child's own column flags.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return
					Entry.Load
					|| CreatedDate.Load
					|| Rating.Load
					|| KnowledgeEntry.Load
					|| Customer.Load
					|| SupportRepresentative.Load
				;
			}
		}

		internal bool IsBaseDirty
		{
			get 
			{
				return
					Entry.State.Equals(LoadSpanState.Dirty)
					|| CreatedDate.State.Equals(LoadSpanState.Dirty)
					|| Rating.State.Equals(LoadSpanState.Dirty)
					|| KnowledgeEntry.State.Equals(LoadSpanState.Dirty)
					|| Customer.State.Equals(LoadSpanState.Dirty)
					|| SupportRepresentative.State.Equals(LoadSpanState.Dirty)
				;
			}
		}

		/// <summary>
		/// Column flags are ORed, so requests accumulate. A child is merged only when the argument
		/// wants it loaded; otherwise the child this span already has keeps its flags. States for
		/// all six members are then copied from the argument.
		/// </summary>
		internal virtual void Merge(KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Rating.Load = Rating.Load || loadSpan.Rating.Load;
			if (loadSpan.KnowledgeEntry.Load)
				KnowledgeEntry.Merge(loadSpan.KnowledgeEntry);
			if (loadSpan.Customer.Load)
				Customer.Merge(loadSpan.Customer);
			if (loadSpan.SupportRepresentative.Load)
				SupportRepresentative.Merge(loadSpan.SupportRepresentative);

			Entry.SetState(loadSpan.Entry.State);
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			Rating.SetState(loadSpan.Rating.State);
			KnowledgeEntry.SetState(loadSpan.KnowledgeEntry.State);
			Customer.SetState(loadSpan.Customer.State);
			SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
		}

		/// <summary>
		/// Setting a child's Load creates that child if needed, but this method does not set the
		/// child's own column flags.
		/// </summary>
		public override void LoadAllProperties()
		{
			Entry.Load = true;
			CreatedDate.Load = true;
			Rating.Load = true;
			KnowledgeEntry.Load = true;
			Customer.Load = true;
			SupportRepresentative.Load = true;
		}
	}
}
