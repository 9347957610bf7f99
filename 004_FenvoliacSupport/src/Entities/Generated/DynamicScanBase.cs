/*
 * Base of the dynamic scan entity, with title, scan date, machine name, pending-deletion flag and
 * a support representative, each tracked by a DynamicScanLoadSpan. A getter on a saved entity
 * outside loading calls DynamicScanService.Fill while its entry is NotLoaded. A setter checks
 * editability, then marks the entry Loaded during loading, or Dirty when it was unloaded or
 * changed. The representative is a nested entity whose load span is this span's Rep entry, and it
 * is kept read-only.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class DynamicScanBase : EntityBase
	{
		protected string title = string.Empty;
		/// <summary>
		/// An unset scan date reads as DateTime.MinValue, not null.
		/// </summary>
		protected System.DateTime scanDate = System.DateTime.MinValue;
		protected string machineName = string.Empty;
		protected bool pendingDeletion = false;
		protected SupportRepresentative rep;

		private DynamicScanLoadSpan loadSpan;

		public DynamicScanBase()
			: this( 0 )
		{
		}

		public DynamicScanBase( int identifier )
			: this( identifier, null )
		{
		}

		public DynamicScanBase( int identifier, DynamicScanLoadSpan dynamicScanLoadSpan )
			: base( identifier )
		{
			if ( dynamicScanLoadSpan == null )
			{
				this.loadSpan = new DynamicScanLoadSpan( false );
			}
			else
			{
				// Builds a new DynamicScanLoadSpan from the supplied one; SetLoadSpan instead
				// keeps the given instance.
				this.loadSpan = new DynamicScanLoadSpan( dynamicScanLoadSpan );
			}
		}

		public DynamicScanLoadSpan LoadSpan
		{
			get
			{
				if ( this.loadSpan == null )
				{
					this.loadSpan = new DynamicScanLoadSpan( false );
				}
				return this.loadSpan;
			}
		}

		public virtual string Title
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Title.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Title.Load )
					{
						LogLazyLoad();
						this.loadSpan.Title.Load = true;
					}
					cSupport.Services.DynamicScanService.Fill( ( DynamicScan ) this );
				}
				return title;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes an empty string and text is trimmed before comparing, so " Scan1 "
				// assigned over a loaded "Scan1" leaves the state Loaded.
				string newValue = value == null ? string.Empty : value.Trim();
				if ( IsLoading )
				{
					this.LoadSpan.Title.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Title.State == LoadSpanState.NotLoaded ) ||
					 ( this.title != newValue ) )
				{
					this.LoadSpan.Title.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.title = newValue;
			}
		}

		public virtual System.DateTime ScanDate
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.ScanDate.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.ScanDate.Load )
					{
						LogLazyLoad();
						this.loadSpan.ScanDate.Load = true;
					}
					cSupport.Services.DynamicScanService.Fill( ( DynamicScan ) this );
				}
				return scanDate;
			}
			set
			{
				VerifyIsEditable();
				System.DateTime newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.ScanDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.ScanDate.State == LoadSpanState.NotLoaded ) ||
					 ( this.scanDate != newValue ) )
				{
					this.LoadSpan.ScanDate.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.scanDate = newValue;
			}
		}

		public virtual string MachineName
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.MachineName.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.MachineName.Load )
					{
						LogLazyLoad();
						this.loadSpan.MachineName.Load = true;
					}
					cSupport.Services.DynamicScanService.Fill( ( DynamicScan ) this );
				}
				return machineName;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if ( IsLoading )
				{
					this.LoadSpan.MachineName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.MachineName.State == LoadSpanState.NotLoaded ) ||
					 ( this.machineName != newValue ) )
				{
					this.LoadSpan.MachineName.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.machineName = newValue;
			}
		}

		public virtual bool PendingDeletion
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.PendingDeletion.Load )
					{
						LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					cSupport.Services.DynamicScanService.Fill( ( DynamicScan ) this );
				}
				return pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if ( IsLoading )
				{
					this.LoadSpan.PendingDeletion.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded ) ||
					 ( this.pendingDeletion != newValue ) )
				{
					this.LoadSpan.PendingDeletion.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}

				this.pendingDeletion = newValue;
			}
		}

		public virtual SupportRepresentative Rep
		{
			get
			{
				if ( ( !IsLoading ) &&
					( !IsNew ) &&
					( this.LoadSpan.Rep.State == LoadSpanState.NotLoaded ) )
				{
					if ( !this.LoadSpan.Rep.Load )
					{
						LogLazyLoad();
						this.LoadSpan.Rep.Load = true;
					}
					cSupport.Services.DynamicScanService.Fill( ( DynamicScan ) this );
				}
				// When Fill leaves no representative, an empty one is created, so the getter never
				// returns null.
				if ( this.rep == null )
				{
					this.rep = new SupportRepresentative();
					// The new object's span is merged into the Rep entry and then replaced by it,
					// so the nested entity's load state is read and written through this scan's
					// Rep entry.
					this.LoadSpan.Rep.Merge( this.rep.LoadSpan );
					this.rep.SetLoadSpan( this.LoadSpan.Rep );
					// The placeholder is marked read-only, like an assigned representative.
					this.rep.SetReadOnly();
				}
				return rep;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;
				// The change check uses !=, so a different instance counts as a change unless
				// SupportRepresentative overloads that operator.
				if ( IsLoading )
				{
					this.LoadSpan.Rep.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded );
				}
				else if
					( ( this.LoadSpan.Rep.State == LoadSpanState.NotLoaded ) ||
					 ( this.rep != newValue ) )
				{
					this.LoadSpan.Rep.SetState( Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty );
				}
				this.rep = newValue;

				// Null may be assigned and is stored as null; the next get then builds an empty
				// read-only representative.
				if ( this.rep != null )
				{
					// The merge runs only when the assigned representative does not already use
					// this scan's Rep entry, so reassigning the current representative does not
					// merge a span into itself.
					if ( this.rep.LoadSpan != this.LoadSpan.Rep )
					{
						this.LoadSpan.Rep.Merge( this.rep.LoadSpan );
						this.rep.SetLoadSpan( this.LoadSpan.Rep );
					}
					// Every assigned representative becomes read-only, including one the caller
					// still holds.
					this.rep.SetReadOnly();
				}
			}
		}

		internal void SetLoadSpan( Fenvolia.cSupport.Entities.LoadSpans.DynamicScanLoadSpan loadSpan )
		{
			if ( loadSpan == null )
			{
				throw new System.ArgumentNullException( "loadSpan" );
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			// Making the scan read-only also makes its representative read-only, if one is set.
			if ( this.rep != null )
			{
				this.rep.SetReadOnly();
			}
		}
	}
}
