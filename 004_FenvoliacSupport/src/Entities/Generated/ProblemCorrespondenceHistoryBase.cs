using System;
using System.Data.SqlClient;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// Tracks correspondence sent on problems.
	/// </summary>
	public abstract class ProblemCorrespondenceHistoryBase : EntityBase
	{
		/// <summary>
		/// Per-member load and dirty state; SetLoadSpan can replace it with a span shared with a
		/// parent entity.
		/// </summary>
		private ProblemCorrespondenceHistoryLoadSpan loadSpan;
		
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProblemCorrespondenceHistoryBase() : 
			this(0)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="identifier">The unique identifier of this object.</param>
		public ProblemCorrespondenceHistoryBase(int identifier) : 
			this(identifier, null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="identifier">The unique identifier of this object.</param>
		/// <param name="problemCorrespondenceHistoryLoadSpan">A structure that describes the state of the members of this instance.  Or <see langword="null"/> 
		/// to create a LoadSpan at the default state.</param>
		public ProblemCorrespondenceHistoryBase(int identifier, ProblemCorrespondenceHistoryLoadSpan problemCorrespondenceHistoryLoadSpan) : 
			base(identifier)
		{
			// A null span starts every member at the default state; a given span is passed to a
			// new ProblemCorrespondenceHistoryLoadSpan rather than kept.
			if (problemCorrespondenceHistoryLoadSpan == null)
			{
				this.loadSpan = new ProblemCorrespondenceHistoryLoadSpan(false);
			}
			else
			{
				this.loadSpan = new ProblemCorrespondenceHistoryLoadSpan(problemCorrespondenceHistoryLoadSpan);
			}
		}

		/// <summary>
		///  Contains lazy loading and dirty state data.
		/// </summary>
		public ProblemCorrespondenceHistoryLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					this.loadSpan = new ProblemCorrespondenceHistoryLoadSpan(false);
				}
				
				return loadSpan;
			}
		}
		
		/// <summary>
		/// The date the correspondence was created.
		/// </summary>
		/// <value>
		/// A <see cref="DateTime">DateTime</see>.
		/// </value>
		public virtual System.DateTime CreatedDate
		{
			get
			{
				// Fills from storage only for a persisted instance outside loading whose member is
				// still Clean. The cast throws InvalidCastException when the runtime type does not
				// derive from ProblemCorrespondenceHistory.
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Clean){
					if (!this.LoadSpan.CreatedDate.Load){
						this.LogLazyLoad();
						this.loadSpan.CreatedDate.Load = true;
					}
					ProblemCorrespondenceHistoryService.Fill((ProblemCorrespondenceHistory)this);
				}
				return createdDate;
			}
			set
			{
				VerifyIsEditable();
				
				System.DateTime newValue = value;
				
				if (IsLoading){
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Clean || this.createdDate != newValue){
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				
				this.createdDate = newValue;
			}
		}
		/// <summary>
		/// The text of the correspondence.
		/// </summary>
		public virtual string Entry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Clean){
					if (!this.LoadSpan.Entry.Load){
						this.LogLazyLoad();
						this.loadSpan.Entry.Load = true;
					}
					ProblemCorrespondenceHistoryService.Fill((ProblemCorrespondenceHistory)this);
				}
				return entry;
			}
			set
			{
				VerifyIsEditable();
				
				// Null becomes an empty string and text is trimmed, so leading or trailing
				// whitespace in the correspondence is not kept.
				string newValue = value == null ? String.Empty : value.Trim();
				
				if (IsLoading){
					this.LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Entry.State == LoadSpanState.Clean || this.entry != newValue){
					this.LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				
				this.entry = newValue;
			}
		}
		/// <summary>
		/// The unique identifier of the problem that the correspondence is being sent for.
		/// </summary>
		/// <value>
		/// A <see cref="String">String</see>.
		/// </value>
		public virtual string ProblemNumber
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ProblemNumber.State == LoadSpanState.Clean){
					if (!this.LoadSpan.ProblemNumber.Load){
						this.LogLazyLoad();
						this.loadSpan.ProblemNumber.Load = true;
					}
					ProblemCorrespondenceHistoryService.Fill((ProblemCorrespondenceHistory)this);
				}
				return problemNumber;
			}
			set
			{
				VerifyIsEditable();
				
				// Same normalisation as Entry: " P1 " is stored as "P1".
				string newValue = value == null ? String.Empty : value.Trim();
				
				if (IsLoading){
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ProblemNumber.State == LoadSpanState.Clean || this.problemNumber != newValue){
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Dirty);
				}
				
				this.problemNumber = newValue;
			}
		}
		/// <summary>
		/// Who created this correspondence.
		/// </summary>
		/// <value>
		/// A <see cref="SupportRepresentative"/>.
		/// </value>
		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Clean){
					if (!this.LoadSpan.Owner.Load){
						this.LogLazyLoad();
						this.LoadSpan.Owner.Load = true;
					}
					ProblemCorrespondenceHistoryService.Fill((ProblemCorrespondenceHistory)this);
				}
				// Never returns null. A missing owner reads as a new read-only
				// SupportRepresentative sharing this entity's Owner span, kept for later reads.
				if (owner == null){
					owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(owner.LoadSpan);
					owner.SetLoadSpan(this.LoadSpan.Owner);
					owner.SetReadOnly();
				}
				return owner;
			}
			set
			{
				VerifyIsEditable();
				
				SupportRepresentative newValue = value;
				
				if (IsLoading){
					this.LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Owner.State == LoadSpanState.Clean || this.owner != newValue){
					this.LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
				
				this.owner = newValue;
				
				// An assigned owner is rebound to the nested span, its own state merged in first,
				// and made read-only.
				if (this.owner != null){
					if (this.owner.LoadSpan != this.LoadSpan.Owner){
						this.LoadSpan.Owner.Merge(this.owner.LoadSpan);
						this.owner.SetLoadSpan(this.LoadSpan.Owner);
					}
					this.owner.SetReadOnly();
				}
			}
		}

		protected SupportRepresentative owner;
		/// <summary>
		/// A new instance reports DateTime.MinValue until a date is set.
		/// </summary>
		protected System.DateTime createdDate = System.DateTime.MinValue;
		protected string entry = String.Empty;
		protected string problemNumber = String.Empty;

		/// <summary>
		/// Sets the load span on this instance.
		/// </summary>
		/// <param name="loadSpan">Cannot be <see langword="null"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="loadSpan" /> is <see langword="null"/>.</exception>
		internal void SetLoadSpan(ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Keeps the given span itself, so it is shared with the caller.
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			
			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Marks this instance and its associated objects as non-editable.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Cascades to the owner only if it has already been created or assigned.
			base.SetReadOnly();
			if (owner != null)
			{
				owner.SetReadOnly();
			}
		}
	}
}
