using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	/// <summary>
	/// Loadspan for the ConfigurationItemTypeCustomNotificationMap entity and other entities related to ConfigurationItemTypeCustomNotificationMap.
	/// </summary>
	public class ConfigurationItemTypeCustomNotificationMapLoadSpan : Generated.ConfigurationItemTypeCustomNotificationMapLoadSpanBase
	{
		/// <summary>
		/// Create a new ConfigurationItemTypeCustomNotificationMap loadspan.
		/// </summary>
		public ConfigurationItemTypeCustomNotificationMapLoadSpan() : this( false, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemTypeCustomNotificationMap loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeCustomNotificationMap properties in the load.</param> 
		public ConfigurationItemTypeCustomNotificationMapLoadSpan( bool loadAllProperties ) : this( loadAllProperties, null ) {}

		/// <summary>
		/// Create a new ConfigurationItemTypeCustomNotificationMap loadspan.
		/// </summary>
		/// <param name="loadAllProperties">Include all ConfigurationItemTypeCustomNotificationMap properties in the load.</param> 
		/// <param name="instantiatingLoadSpan">The currently bound loadspan instance.</param> 
		internal ConfigurationItemTypeCustomNotificationMapLoadSpan( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan ) {}
	
		/// <summary>
		/// Create a loadspan by passing in an instance of the ConfigurationItemTypeCustomNotificationMap loadspan.
		/// This constructor is used to copy an instance of the loadspan to enable changes without
		/// propagating the changes back to the original loadspan instance.
		/// </summary>
		internal ConfigurationItemTypeCustomNotificationMapLoadSpan( ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan ) : base( loadSpan ) {}
		
		#region Load Span Properties
		#region Extensions
		#endregion
		#endregion
		
		#region Generated Code
		#region Implementation

		/// <summary>
		/// This class adds no properties, so the result is the same as the base class.
		/// </summary>
		internal override bool LoadProperties 
		{
            get 
			{
            	return base.LoadProperties ||  
                         false;
			}
        }

        /// <summary>
        /// This is dirty exactly when the base properties or related spans report Dirty.
        /// </summary>
        public bool IsDirty
        {
            get 
            {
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

		/// <summary>
		/// Everything, including the nested merges and state copying, is done by the base. Any
		/// property added here would need its own merge after this call.
		/// </summary>
		internal override void Merge( ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan )
		{
			base.Merge( loadSpan );
		}
		
		#endregion
		

		/// <summary>
		/// Set all load properties for the loadspan to true.
		/// </summary>
			
        public override void LoadAllProperties() 
        {
			// No extra properties exist here, so the base sets every flag.
			base.LoadAllProperties();
        }
		#endregion
	}
}
