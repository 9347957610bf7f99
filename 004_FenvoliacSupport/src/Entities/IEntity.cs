namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Provides a base interace for all entities.
	/// </summary>
	public interface IEntity
	{
		// Properties
		/// <summary>
		/// Gets a value to be used as a unique identifier for an instance of an entity.
		/// </summary>
		int Identifier { get;}
		
		/// <summary>
		/// Indicates this entity will never again save it's data.
		/// </summary>
		void SetReadOnly();
	}
}
