/*
 * Holds the load plan for an incident correspondence history entry: three column properties plus a
 * nested SupportRepresentativeLoadSpan reached through Owner. Columns are copied and merged flag
 * by flag. Owner is copied or merged as a whole span, and only when the source span has Owner.Load
 * set. Every member is created on first read.
 */
using System;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class IncidentCorrespondenceHistoryLoadSpanBase : LoadSpanBase
	{
		#region fields
		
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty incidentNumber;
		/// <summary>
		/// Nested span for the related representative. When it is read while null, it is built with
		/// loadAllProperties false and this span as its instantiating span.
		/// </summary>
		private SupportRepresentativeLoadSpan owner;
		
		#endregion
		
		#region constructor
		protected IncidentCorrespondenceHistoryLoadSpanBase(IncidentCorrespondenceHistoryLoadSpanBase loadSpan)
			: this(false, null)
		{
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.IncidentNumber.Load = loadSpan.IncidentNumber.Load;
			// Reading loadSpan.Owner creates the source's nested span if it had none. When that
			// span is not loading, owner stays null here and is built lazily on first read.
			if (loadSpan.Owner.Load)
			{
				// Gives the copy its own nested span through the nested type's copy constructor,
				// rather than sharing the source's object.
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}
		
		protected IncidentCorrespondenceHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			:base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		
		#endregion
		
		#region public properties
		
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (this.createdDate == null)
				{
					this.createdDate = new LoadSpanProperty(this);
				}
				
				return this.createdDate;
			}
		}
		
		public LoadSpanProperty Entry
		{
			get
			{
				if (this.entry == null)
				{
					this.entry = new LoadSpanProperty(this);
				}
				
				return this.entry;
			}
		}
		
		public LoadSpanProperty IncidentNumber
		{
			get
			{
				if (this.incidentNumber == null)
				{
					this.incidentNumber = new LoadSpanProperty(this);
				}
				
				return this.incidentNumber;
			}
		}
		
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (this.owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}
				
				return this.owner;
			}
		}
		
		internal virtual bool LoadProperties
		{
			get
			{
				// A nested Owner that is set to load makes this true even when no column flag is
				// set.
				return (this.CreatedDate.Load || this.Entry.Load || this.IncidentNumber.Load ||
					this.Owner.Load);
			}
		}
		
		internal bool IsBaseDirty
		{
			get
			{
				return (this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
				        this.Entry.State.Equals(LoadSpanState.Dirty) ||
				        this.IncidentNumber.State.Equals(LoadSpanState.Dirty) ||
				        this.Owner.State.Equals(LoadSpanState.Dirty));
			}
		}
		
		#endregion
		
		#region internal functions
		
		internal virtual void Merge(IncidentCorrespondenceHistoryLoadSpan loadSpan)
		{
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.IncidentNumber.Load = this.IncidentNumber.Load || loadSpan.IncidentNumber.Load;
			// The nested merge runs only when the other span loads Owner. Its state is still
			// passed to SetState below in either case.
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}
			
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.IncidentNumber.SetState(loadSpan.IncidentNumber.State);
			this.Owner.SetState(loadSpan.Owner.State);
		}
		
		#endregion
		
		#region functions
		
		public override void LoadAllProperties()
		{
			this.CreatedDate.Load = true;
			this.Entry.Load = true;
			this.IncidentNumber.Load = true;
			// This sets only the nested span's own Load flag; LoadAllProperties is not called on
			// Owner here.
			this.Owner.Load = true;
		}
		
		#endregion
	} // end class IncidentCorrespondenceHistoryLoadSpanBase
} // end namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
