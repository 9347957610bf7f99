namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ICorrespondenceContainer.
	/// </summary>
	public interface ICorrespondenceContainer
	{
		#region Properties
		/// <summary>
		/// Gets the identifier of this container.
		/// </summary>
		int Identifier { get;}
		/// <summary>
		/// Gets the number of this container.
		/// </summary>
		string Number { get;}
		#endregion
	}
}
