/*
 * Generated base for a recipient load span, with two property flags, Recipient and Type, and a
 * lazily created Correspondence child span. LoadProperties and IsBaseDirty OR the flags and dirty
 * states of the three members. Merge recurses into the child only when the argument's child is
 * loaded, and LoadAllProperties sets the child's Load without descending further.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class CorrespondenceRecipientLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty recipient;
		private LoadSpanProperty type;
		private CorrespondenceLoadSpan correspondence;

		protected CorrespondenceRecipientLoadSpanBase(CorrespondenceRecipientLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Recipient.Load = loadSpan.Recipient.Load;
			this.Type.Load = loadSpan.Type.Load;

			if (loadSpan.Correspondence.Load)	this.correspondence = new CorrespondenceLoadSpan(loadSpan.Correspondence);
		}

		protected CorrespondenceRecipientLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		public LoadSpanProperty Recipient
		{
			get
			{
				if (recipient == null)
				{
					recipient = new LoadSpanProperty(this);
				}
				
				return recipient;
			}
		}

		public LoadSpanProperty Type
		{
			get
			{
				if (type == null)
				{
					type = new LoadSpanProperty(this);
				}
				
				return type;
			}
		}

		/// <summary>
		/// The child is created only on first read. A recipient span and its correspondence span,
		/// which has its own lazy Recipients child, therefore do not build each other at
		/// construction.
		/// </summary>
		public CorrespondenceLoadSpan Correspondence
		{
			get
			{
				if (correspondence == null)
				{
					correspondence = new CorrespondenceLoadSpan(false, this);
				}
				
				return correspondence;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				return (Recipient.Load || Type.Load || this.Correspondence.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return
					(
						Recipient.State.Equals(LoadSpanState.Dirty)
						|| Type.State.Equals(LoadSpanState.Dirty)
						|| this.Correspondence.State.Equals(LoadSpanState.Dirty)
					);
			}
		}
		
		/// <summary>
		/// Flags are ORed before the child merge. The child's state is copied from the argument
		/// even when the child merge was skipped.
		/// </summary>
		internal virtual void Merge(CorrespondenceRecipientLoadSpan loadSpan)
		{
			
			Recipient.Load = Recipient.Load || loadSpan.Recipient.Load;
			Type.Load = Type.Load || loadSpan.Type.Load;
			
			if (loadSpan.Correspondence.Load) {
				this.Correspondence.Merge(loadSpan.Correspondence);
			}
			
			Recipient.SetState(loadSpan.Recipient.State);
			Type.SetState(loadSpan.Type.State);
			this.Correspondence.SetState(loadSpan.Correspondence.State);
		}

		public override void LoadAllProperties()
		{
			Recipient.Load = true;
			Type.Load = true;
			this.Correspondence.Load = true;
		}
	}
}
