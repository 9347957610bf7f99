using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the ConfigurationItemType structure
	/// </summary>
    public abstract class ConfigurationItemTypeBase
	{
		/// <summary>
		/// Field containing the value for the Identifier property
		/// </summary>
		public System.Int32 Identifier;
  
		/// <summary>
		/// Field containing the value for the Name property
		/// </summary>
		public System.String Name = null;

	}

}
