using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides an interface to the custom field container.
	/// </summary>
	public interface ICustomFieldContainer
	{
		#region Properties

		/// <summary>
		/// Gets a value indicating the ID of this container.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets or sets a value indicating the number of this container.
		/// </summary>
		/// <remarks>Not all containers will be able to set this</remarks>
		string Number { get; set;}
		/// <summary>
		/// Gets or sets the custom fields associated with this container.
		/// </summary>
		CustomFieldValueCollection CustomFields { get; set;}

		#endregion
	}
}
