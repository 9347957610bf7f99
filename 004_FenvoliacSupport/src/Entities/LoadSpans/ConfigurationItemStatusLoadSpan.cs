using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Loadspan for the ConfigurationItemStatus entity and other entities related to ConfigurationItemStatus.
	/// </summary>
	public class ConfigurationItemStatusLoadSpan : Generated.ConfigurationItemStatusLoadSpanBase
	{
		/// <summary>
		/// This is the nested loadspan for the related ConfigurationItemType records. It stays null
		/// until Members is read or the copy constructor brings it over.
		/// </summary>
		private ConfigurationItemTypeLoadSpan members;
		
		/// <summary>
		/// Create a new ConfigurationItemStatus loadspan.
		/// </summary>
		public ConfigurationItemStatusLoadSpan() : this( false, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemStatus loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemStatus properties in the load.</param> 
		public ConfigurationItemStatusLoadSpan( bool loadAllProperties ) : this( loadAllProperties, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemStatus loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemStatus properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		internal ConfigurationItemStatusLoadSpan( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}
	
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemStatus loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		internal ConfigurationItemStatusLoadSpan( ConfigurationItemStatusLoadSpan loadSpan ) : base( loadSpan ) 
		{
			// Reading loadSpan.Members creates an empty nested span on the source if it had none.
			// Only a requested Members span is deep-copied. Otherwise the getter later creates a
			// fresh, unrequested one bound to this copy.
			if( loadSpan.Members.Load )
			{
				members = new ConfigurationItemTypeLoadSpan( loadSpan.Members );
			}
		}
		
		#region Load Span Properties
		
        /// <summary>
        /// The ConfigurationItemStatus.Members.
        /// </summary>
        public ConfigurationItemTypeLoadSpan Members
        {
            get
            {
                if( members == null )
                {
                    // Passing this makes the current loadspan the instantiating loadspan of the
                    // nested one.
                    members = new ConfigurationItemTypeLoadSpan( false, this );
                }

                return members;
            }
        }
		#region Extensions
		#endregion
		#endregion
		
		#region Generated Code
		#region Implementation

		internal override bool LoadProperties 
		{
            get 
			{
            	// Also true when Members is requested and none of the base properties are.
            	return base.LoadProperties ||  
                         this.Members.Load ||  
                         false;
			}
        }

        public bool IsDirty
        {
            get 
            {
                // This is the base property check plus the State of the Members span itself, not
                // the dirtiness of its inner properties.
                return base.IsBaseDirty ||
                       this.Members.State.Equals( LoadSpanState.Dirty ) ||                         
                       false;
            }
        }
        
        private bool IsBaseDirty
        {
            get 
            {
                return true;
            }
        }

		internal override void Merge( ConfigurationItemStatusLoadSpan loadSpan )
		{
			base.Merge( loadSpan );
			
			// The nested merge happens only when the incoming span requested Members. The state is
			// then copied either way, after the nested merge, so the incoming state wins.
			if( loadSpan.Members.Load )
			{
				Members.Merge( loadSpan.Members );
			}
			Members.SetState(loadSpan.Members.State);
		}
		
		#endregion
		

		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
			
        public override void LoadAllProperties() 
        {
			base.LoadAllProperties();
			// This sets only the Members flag. LoadAllProperties is not called on the nested span,
			// so its own property flags stay as they were.
			this.Members.Load = true; 
        }
		#endregion
	}
}
