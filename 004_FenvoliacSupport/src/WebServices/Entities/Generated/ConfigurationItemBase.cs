using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the ConfigurationItem structure
	/// </summary>
    public abstract class ConfigurationItemBase
	{
		/// <summary>
		/// Field containing the value for the Identifier property
		/// </summary>
		public System.Int32 Identifier;
  
		/// <summary>
		/// Field containing the value for the Name property
		/// </summary>
		public System.String Name = null;
        
		/// <summary>
		/// Field containing the value for the Description property
		/// </summary>
		public System.String Description = null;
        
        /// <summary>
		/// Field containing the value for the Type property
		/// </summary>
		public ConfigurationItemType Type;

	}

}
