using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Loadspan for the ConfigurationItemTypeImage entity and other entities related to ConfigurationItemTypeImage.
	/// </summary>
	public class ConfigurationItemTypeImageLoadSpan : Generated.ConfigurationItemTypeImageLoadSpanBase
	{
		/// <summary>
		/// Create a new ConfigurationItemTypeImage loadspan.
		/// </summary>
		public ConfigurationItemTypeImageLoadSpan() : this( false, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemTypeImage loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeImage properties in the load.</param> 
		public ConfigurationItemTypeImageLoadSpan( bool loadAllProperties ) : this( loadAllProperties, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemTypeImage loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeImage properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		internal ConfigurationItemTypeImageLoadSpan( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}
	
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemTypeImage loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		internal ConfigurationItemTypeImageLoadSpan( ConfigurationItemTypeImageLoadSpan loadSpan ) : base( loadSpan ) {}
		
		#region Load Span Properties
		#region Extensions
		#endregion
		#endregion
		
		#region Generated Code
		#region Implementation

		/// <summary>
		/// This class adds no properties, so the result equals the base check.
		/// </summary>
		internal override bool LoadProperties 
		{
            get 
			{
            	return base.LoadProperties ||  
                         false;
			}
        }

        public bool IsDirty
        {
            get 
            {
                // This is dirty exactly when one of the base properties has a Dirty state.
                return base.IsBaseDirty ||                          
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

		internal override void Merge( ConfigurationItemTypeImageLoadSpan loadSpan )
		{
			// Flag widening and state copying all happen in the base merge.
			base.Merge( loadSpan );
		}
		
		#endregion
		

		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
			
        public override void LoadAllProperties() 
        {
			// There are no extra properties here, so the base sets all three flags.
			base.LoadAllProperties();
        }
		#endregion
	}
}
