using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	/// <summary>
	/// The base object for the CustomChangeType structure
	/// </summary>
    public abstract class CustomChangeTypeBase
	{
		/// <summary>
		/// Field containing the value for the Identifier property
		/// </summary>
		public System.Int32 Identifier;
  
		/// <summary>
		/// Field containing the value for the Label property
		/// </summary>
		public System.String Label = null;
  
		/// <summary>
		/// Field containing the value for the Position property
		/// </summary>
		public System.Int32 Position;
  
		/// <summary>
		/// Field containing the value for the EudLabel property
		/// </summary>
		public System.String EudLabel = null;
  
		/// <summary>
		/// Field containing the value for the Type property
		/// </summary>
		public ChangeType Type;

	}

}
