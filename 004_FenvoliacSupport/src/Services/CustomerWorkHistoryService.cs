using System;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using FenvoliaCommon=Fenvolia;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// A typed service class for working with instances of the <see cref="CustomerWorkHistory"/> class. Consumers of the libraries
	/// should use this class when retrieving, inserting, updating, saving and deleting instances of
	/// <see cref="CustomerWorkHistory"/>.
	/// </summary>
	/// <remarks>
	/// This is a service class used to work with CustomerWorkHistory objects.
	/// </remarks>
	public class CustomerWorkHistoryService : ServiceBase
	{
		#region Constructor(s) ====================================
    
		/// <summary>
		/// Prevents direct instantiation of the <see cref="CustomerWorkHistoryService"/>. You should directly call
		/// this class shared "Get", and "Save" methods.
		/// </summary>
		private CustomerWorkHistoryService() { }

		#endregion
	
	
		#region Get Methods (retrieval) ===========================
		/// <summary>
		/// Retrieves an instance of the <see cref="CustomerWorkHistory"/> class by the specified
		/// identifier/lookup keys. The load span will be loaded according to the specified
		/// <see cref="CustomerWorkHistoryLoadSpan"/> object.
		/// </summary>
		/// <param name="identifier">The identifier of the object to be retrieved.</param>
		/// <param name="loadSpan">The <see cref="CustomerWorkHistoryLoadSpan"/> which specifies which properties of the object should be loaded.</param>
		/// <remarks>
		/// <note type="note">Load spans are used to control which properties of an object are loaded when working with various layers of an application.
		/// Using an AutoForm object via a web page is ideal for using a load span over the data layer.</note>
		/// Use a load span for all retrieval operations against the database.
		/// When using Update, Save, or Delete operations whole entity objects are passed utilizing it's 
		/// corresponding load span.
		/// For more on load spans see the <see cref="Fenvolia.cSupport.Entities.LoadSpans.CustomerWorkHistoryLoadSpan">related class</see> and 
		/// <see cref="Fenvolia.Data.Access.LoadSpans.LoadSpanBase">Add LoadSpan Documentation (wiki link).</see>
		/// </remarks>
		/// <returns>Returns an instance of <see cref="CustomerWorkHistory"/>.</returns>
		public static CustomerWorkHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.CustomerWorkHistoryLoadSpan loadSpan)
		{
			// parameter validations
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened, so a bad identifier or load span never
			// reaches the data store.
			ValidateLoadSpan(loadSpan, "loadSpan");

			CustomerWorkHistory customerWorkHistory = null;
			using(Fenvolia.cSupport.Providers.CustomerWorkHistoryProvider customerWorkHistoryProvider = new Fenvolia.cSupport.Providers.CustomerWorkHistoryProvider())
			{
				// The provider reads only the properties flagged in loadSpan. It is disposed
				// before the owner is filled, so the owner fill opens its own provider.
				customerWorkHistory = customerWorkHistoryProvider.Get(identifier, loadSpan);			
			}

			// The owner is filled only when all three hold: its span was loaded, it maps to a
			// stored row rather than a new one, and its span asks for properties. If any is false,
			// Owner stays as the provider returned it.
			if (customerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded
			&& ! customerWorkHistory.Owner.IsNew
			&& customerWorkHistory.LoadSpan.Owner.LoadProperties)
			{
				// Owner is filled through SupportRepresentativeService, which applies the owner's
				// own load span.
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(customerWorkHistory.Owner);
			}

			// return the object
			return customerWorkHistory;
		}
		#endregion
		
		#region Supporting Methods (Fill)==========================
		
		/// <summary>
		/// Populates an existing instance of <see cref="CustomerWorkHistory"/> with
		/// information retrieved from the data store. This method uses the existing <see cref="CustomerWorkHistoryLoadSpan"/>
		/// to determine which properties to load.
		/// </summary>
		/// <remarks>
		/// This method differs from the <see cref="Get"/> methods in that it requires a preexisting
		/// <see cref="CustomerWorkHistory"/> instance. This method should only be used after obtaining an instance of
		/// <see cref="CustomerWorkHistory"/> via some other means such as deserializing an object,
		/// or when using more advanced architectural patterns such as Lazy Loading.
		/// <note type="tip">For more information on properties, go the class and method level documentation
		/// for this class and review the <see cref="CustomerWorkHistory"/> class documentation.</note>
		/// </remarks>
		/// <param name="customerWorkHistory">The <see cref="CustomerWorkHistory"/> to populate. The 
		/// <see cref="CustomerWorkHistoryLoadSpan"/> object of this instance is used and respected when retrieving the
		/// information from the data store.</param>
		internal static void Fill(CustomerWorkHistory customerWorkHistory)
		{
			// parameter validations
			ValidateEntity(customerWorkHistory, "customerWorkHistory");
			
			// With LoadProperties off, the entity is returned untouched and no provider is opened.
			if (customerWorkHistory.LoadSpan.LoadProperties == false)
			{
				return;
			}
						
			using(CustomerWorkHistoryProvider provider = new CustomerWorkHistoryProvider())
			{
				// The entity's own load span, not a passed-in one, decides which columns are read.
				provider.Fill( customerWorkHistory );
			}
		}
        #endregion
	}
}
