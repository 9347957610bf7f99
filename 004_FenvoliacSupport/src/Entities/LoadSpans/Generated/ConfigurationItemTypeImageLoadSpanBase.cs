using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Loadspan for the ConfigurationItemTypeImage entity and other entities related to ConfigurationItemTypeImage.
	/// </summary>
	public abstract class ConfigurationItemTypeImageLoadSpanBase : LoadSpanBase
	{
		/// <summary>
		/// The three fields are created lazily by their properties and stay null until first read.
		/// Use Name, ImageData and IsDefault instead of the fields.
		/// </summary>
		private LoadSpanProperty name; 
		private LoadSpanProperty imageData; 
		private LoadSpanProperty isDefault; 
		
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemTypeImage loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		protected ConfigurationItemTypeImageLoadSpanBase( ConfigurationItemTypeImageLoadSpanBase loadSpan ) : this (false, null ) 
		{
			// The copy starts with no instantiating loadspan and takes only the Load flags.
			// Property states are not copied.
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			this.ImageData.Load = loadSpan.ImageData.Load;
			IsDefault.Load = loadSpan.IsDefault.Load;
		}
		
		/// <summary>
		/// Create a new ConfigurationItemTypeImage loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeImage properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		protected ConfigurationItemTypeImageLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}

		#region Load Span Properties
		
		/// <summary>
        /// The ConfigurationItemTypeImage.Name.
		/// </summary>
		public LoadSpanProperty Name
		{
            get
            {
                if( name == null )
                {
                    name = new LoadSpanProperty( this );
                }

                return name;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemTypeImage.ImageData.
		/// </summary>
		public LoadSpanProperty ImageData
		{
            get
            {
                if( imageData == null )
                {
                    imageData = new LoadSpanProperty( this );
                }

                return imageData;
            }
        }
		
		/// <summary>
        /// The ConfigurationItemTypeImage.IsDefault.
		/// </summary>
		public LoadSpanProperty IsDefault
		{
            get
            {
                if( isDefault == null )
                {
                    isDefault = new LoadSpanProperty( this );
                }

                return isDefault;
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
            	// True when any one property is requested. The entity-level Load flag is not part
            	// of this test.
            	return ( this.Name.Load ||  
                         this.ImageData.Load ||  
                         this.IsDefault.Load ||  
                         false );
			}
        }
        
        internal bool IsBaseDirty
        {
            get 
            {
                // A Dirty state on any of the three properties makes the base dirty.
                return ( Name.State.Equals( LoadSpanState.Dirty ) ||
                         ImageData.State.Equals( LoadSpanState.Dirty ) ||
                         IsDefault.State.Equals( LoadSpanState.Dirty ) ||
                         false );
            }
        }

		internal virtual void Merge( ConfigurationItemTypeImageLoadSpan loadSpan )
		{
			// The OR can only widen the request. For example, ImageData false here and true
			// incoming becomes true and is never cleared by a merge.
			this.Name.Load = this.Name.Load || loadSpan.Name.Load;
			this.ImageData.Load = this.ImageData.Load || loadSpan.ImageData.Load;
			this.IsDefault.Load = this.IsDefault.Load || loadSpan.IsDefault.Load;
			// States are applied after the flags and overwrite the current ones, so the incoming
			// state replaces a Dirty state held here.
			this.Name.SetState(loadSpan.Name.State);
			this.ImageData.SetState(loadSpan.ImageData.State);
			this.IsDefault.SetState(loadSpan.IsDefault.State);
		}
        #endregion
		
		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
        public override void LoadAllProperties() 
        {
			// Only property flags are set. The entity-level Load flag is not changed.
			this.Name.Load = true; 
			this.ImageData.Load = true; 
			this.IsDefault.Load = true; 
        }
		#endregion
	}
}
