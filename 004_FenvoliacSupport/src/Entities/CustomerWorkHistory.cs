using System;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents a CustomerWorkHistory object.
    /// </summary>
	public class CustomerWorkHistory : CustomerWorkHistoryBase, IHistoryContainer
	{
		//--------------------------------------------------------------------------------------------------
		// CustomerWorkHistory() Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerWorkHistory"/> class.
		/// </summary>
		public CustomerWorkHistory() : base( default( int ) )
		{

		}

		//--------------------------------------------------------------------------------------------------
		// CustomerWorkHistory( int identifier ) Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerWorkHistory"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		public CustomerWorkHistory( int identifier ) : base( identifier, new CustomerWorkHistoryLoadSpan( false ) )
		{
		}

		//--------------------------------------------------------------------------------------------------
		// CustomerWorkHistory( int identifier, CustomerWorkHistoryLoadSpan customerWorkHistoryLoadSpan )
		// Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomerWorkHistory"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		/// <param name="customerWorkHistoryLoadSpan">A CustomerWorkHistoryLoadSpan object that 
		/// identifies the members of the CustomerWorkHistory object to load on demand.</param>
		public CustomerWorkHistory( int identifier, CustomerWorkHistoryLoadSpan customerWorkHistoryLoadSpan )
			: base( identifier, customerWorkHistoryLoadSpan )
		{ }


		/// <summary>
		/// The same value for every instance; it never depends on the entry's data.
		/// </summary>
		public int HistoryType
		{
			get { return 4; }
		}

		/// <summary>
		/// Always 0. The setter discards its value, so nothing written here is read back or saved.
		/// </summary>
		public int TimeWorked
		{
			get
			{
				return 0;
			}
			set
			{
				//do nothing
			}
		}

		/// <summary>
		/// Builds a local entity from the API object; a null argument fails on the first member
		/// access. Each assignment runs while not loading on NotLoaded fields, so every copied
		/// field ends up Dirty.
		/// </summary>
		public static explicit operator CustomerWorkHistory( Fenvolia.cSupport.Api.Entities.CustomerWorkHistory apiCustomerWorkHistory )
		{
			CustomerWorkHistory customerWorkHistory = new CustomerWorkHistory( apiCustomerWorkHistory.Identifier );

			customerWorkHistory.CreatedDate = apiCustomerWorkHistory.CreatedDate;
            customerWorkHistory.Entry = apiCustomerWorkHistory.Entry;
            // IsSystemCreated is not copied and keeps its default.
            customerWorkHistory.IncidentNumber = apiCustomerWorkHistory.IncidentNumber;


			// Only a positive owner identifier is kept, as a reference by identifier alone. Null
			// or non-positive owners become null, which still marks Owner Dirty.
			if( apiCustomerWorkHistory.Owner != null && apiCustomerWorkHistory.Owner.Identifier > 0 )
				customerWorkHistory.Owner = new SupportRepresentative( apiCustomerWorkHistory.Owner.Identifier );
			else
				customerWorkHistory.Owner = null;
			

			return customerWorkHistory;
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetReadOnly Method
		//--------------------------------------------------------------------------------------------------
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

		}


		//--------------------------------------------------------------------------------------------------
		// ToString Method
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Returns the CustomerWorkHistory object as a String.
		/// </summary>
		/// <returns>This CustomerWorkHistory object as a String.</returns>
		public override string ToString()
		{
			// Reading Entry may fill the object from storage.
			return Entry;
		}

	}
}
