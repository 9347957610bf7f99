using System;
using Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the Customer structure
	/// </summary>
    public abstract class CustomerBase
	{
		/// <summary>
		/// Field containing the value for the Identifier property
		/// </summary>
		public System.Int32 Identifier;
  
		/// <summary>
		/// Field containing the value for the FirstName property
		/// </summary>
		public System.String FirstName = null;
        
		/// <summary>
		/// Field containing the value for the LastName property
		/// </summary>
		public System.String LastName = null;
  
		/// <summary>
		/// Field containing the value for the EmailAddress property
		/// </summary>
		public System.String EmailAddress = null;
  
		/// <summary>
		/// Field containing the value for the Location property
		/// </summary>
		public System.String Location = null;
  
		/// <summary>
		/// Field containing the value for the Department property
		/// </summary>
		public System.String Department = null;
  
		/// <summary>
		/// Field containing the value for the Phone property
		/// </summary>
		public System.String Phone = null;
  
		/// <summary>
		/// Field containing the value for the IsVendor property
		/// </summary>
		public System.Boolean IsVendor;
  
		/// <summary>
		/// Field containing the value for the AllowedToSubmitPurchase property
		/// </summary>
		public System.Boolean AllowedToSubmitPurchase;
  
		/// <summary>
		/// Field containing the value for the AllowedToSelectVendor property
		/// </summary>
		public System.Boolean AllowedToSelectVendor;
  
		/// <summary>
		/// Field containing the value for the AllowedToEditRate property
		/// </summary>
		public System.Boolean AllowedToEditRate;

		/// <summary>
		/// Field containing the value for the CanViewServiceCost property
		/// </summary>
		public System.Boolean CanViewServiceCost;

		/// <summary>
		/// Field containing a collection of the Company objects
		/// </summary>
		public CompanyCollection Companies;

	}

}
