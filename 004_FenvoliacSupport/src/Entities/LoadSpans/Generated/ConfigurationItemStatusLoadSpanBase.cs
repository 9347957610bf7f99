using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Loadspan for the ConfigurationItemStatus entity and other entities related to ConfigurationItemStatus.
	/// </summary>
	public abstract class ConfigurationItemStatusLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// The three fields are created lazily by their properties and stay null until first read.
		/// Code in this class should go through Label, LabelOnEud and PendingDeletion rather than
		/// these fields.
		/// </summary>
		private LoadSpanProperty label; 
		private LoadSpanProperty labelOnEud; 
		private LoadSpanProperty pendingDeletion; 
		
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemStatus loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		protected ConfigurationItemStatusLoadSpanBase( ConfigurationItemStatusLoadSpanBase loadSpan ) : this (false, null ) 
		{
			// The copy starts with no instantiating loadspan and takes only the Load flags from
			// the source. Property states are not copied, so the copy begins with whatever state a
			// new LoadSpanProperty has.
			Load = loadSpan.Load;
			Label.Load = loadSpan.Label.Load;
			LabelOnEud.Load = loadSpan.LabelOnEud.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
		}
		
		/// <summary>
		/// Create a new ConfigurationItemStatus loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemStatus properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		protected ConfigurationItemStatusLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}

		#region Load Span Properties
		
		/// <summary>
        /// The ConfigurationItemStatus.Label.
		/// </summary>
		public LoadSpanProperty Label
		{
            get
            {
                if( label == null )
                {
                    label = new LoadSpanProperty( this );
                }

                return label;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemStatus.LabelOnEud.
		/// </summary>
		public LoadSpanProperty LabelOnEud
		{
            get
            {
                if( labelOnEud == null )
                {
                    labelOnEud = new LoadSpanProperty( this );
                }

                return labelOnEud;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemStatus.PendingDeletion.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
            get
            {
                if( pendingDeletion == null )
                {
                    pendingDeletion = new LoadSpanProperty( this );
                }

                return pendingDeletion;
            }
        }
		
		#region Extensions
		#endregion
		#endregion
		
		#region Generated Code
		#region Implementation

		internal virtual bool LoadProperties 
		{
            get 
			{
            	// True when any single property is requested. The entity-level Load flag is not
            	// part of this test.
            	return ( this.Label.Load ||  
                         this.LabelOnEud.Load ||  
                         this.PendingDeletion.Load ||  
                         false );
			}
        }
        
        internal bool IsBaseDirty
        {
            get 
            {
                // Only property states are checked. A Dirty state on any one of the three makes
                // the whole base dirty.
                return ( Label.State.Equals( LoadSpanState.Dirty ) ||
                         LabelOnEud.State.Equals( LoadSpanState.Dirty ) ||
                         PendingDeletion.State.Equals( LoadSpanState.Dirty ) ||
                         false );
            }
        }

		internal virtual void Merge( ConfigurationItemStatusLoadSpan loadSpan )
		{
			// Load flags are OR-ed, so a merge can only widen the request and never clears a flag.
			// For example, Label false here and true on the incoming span gives true.
			this.Label.Load = this.Label.Load || loadSpan.Label.Load;
			this.LabelOnEud.Load = this.LabelOnEud.Load || loadSpan.LabelOnEud.Load;
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			// These run after the Load assignments. Unlike the flags, states are overwritten, so
			// the incoming state replaces a Dirty state held here.
			this.Label.SetState(loadSpan.Label.State);
			this.LabelOnEud.SetState(loadSpan.LabelOnEud.State);
			this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
		}
        #endregion
		
		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
        public override void LoadAllProperties() 
        {
			// Only the property flags are set. The entity-level Load flag is left as it was.
			this.Label.Load = true; 
			this.LabelOnEud.Load = true; 
			this.PendingDeletion.Load = true; 
        }
		#endregion
	}
}
