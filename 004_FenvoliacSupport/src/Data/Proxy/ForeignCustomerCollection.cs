/*
 * Typed list of ForeignCustomerData built on CollectionBase, with a linear search by email and
 * name.
 */
namespace Fenvolia.cSupport.Data.Proxy
{
	public class ForeignCustomerCollection : System.Collections.CollectionBase
	{
		public virtual void Add( ForeignCustomerData customer )
		{
			List.Add( customer );
		}
		
		public virtual bool ContainsKey( string email, string firstName, string lastName )
		{
			foreach( ForeignCustomerData customer in List )
			{
				// All three strings must match exactly, with a case-sensitive ordinal comparison,
				// and a null field matches only another null.
				if( customer.Email == email && customer.FirstName == firstName && customer.LastName == lastName )
					return true;
			}
			return false;
		}

		/// <summary>Gets customers by index</summary>
		public virtual ForeignCustomerData this[int index]
		{
			get { return (ForeignCustomerData)List[index]; }
		}
	}
}
