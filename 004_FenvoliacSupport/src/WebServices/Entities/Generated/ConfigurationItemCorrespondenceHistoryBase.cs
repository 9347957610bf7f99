using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the ConfigurationItemCorrespondenceHistory structure
	/// </summary>
    public abstract class ConfigurationItemCorrespondenceHistoryBase
	{
		/// <summary>
		/// Field containing the value for the Identifier property
		/// </summary>
		public System.Int32 Identifier;
  
		/// <summary>
		/// Field containing the value for the Entry property
		/// </summary>
		public System.String Entry = null;
        
		/// <summary>
		/// Field containing the value for the CreatedDate property
		/// </summary>
		public System.DateTime CreatedDate = DateTime.MinValue;

	}

}
