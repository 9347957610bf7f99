using System;
using Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the Company structure
	/// </summary>
    public abstract class CompanyBase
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
		/// Field containing the value for the CompanyRelationshipLabel property
		/// </summary>
		public System.String CompanyRelationshipLabel = null;

		/// <summary>
		/// Field containing a collection of the ServiceContract objects
		/// </summary>
		public ServiceContractCollection ServiceContracts;

	}

}
