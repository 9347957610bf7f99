/*
 * Converts a core Company entity into the web-service Company by copying the identifier and name,
 * then the service contracts only if that span was loaded. Each contract goes through the
 * ServiceContract explicit conversion, and the display list of customers always starts empty.
 */
using Fenvolia.cSupport.WebServices.Entities.Generated;
using GE = Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.Collections.Generic;

namespace Fenvolia.cSupport.WebServices.Entities
{
	/// <summary>
	/// Company structure
	/// </summary>
	public class Company : CompanyBase
	{
		public static explicit operator Company(Fenvolia.cSupport.Entities.Company companyEntity)
		{
			// Simple Properties
			Company company = new Company();
			company.Identifier = companyEntity.Identifier;
			company.Name = companyEntity.Name;

			if (companyEntity.LoadSpan.ServiceContracts.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
			{
				// The collection is created only when at least one contract exists, so a loaded
				// but empty set leaves ServiceContracts null and the loop below runs zero times.
				if (companyEntity.ServiceContracts.Count > 0)
					company.ServiceContracts = new ServiceContractCollection();

				foreach (GE.ServiceContract tempServiceContractEntity in companyEntity.ServiceContracts)
					company.ServiceContracts.Add((ServiceContract)tempServiceContractEntity);
			}

			//Display Properties needed specially for Web Service DataGridView
			company.CustomersForDisplay = new List<Customer>();

			return company;
		}

		/// <summary>
		/// Starts as an empty list for display use, and the conversion assigns a fresh empty list
		/// again.
		/// </summary>
		public List<Customer> CustomersForDisplay = new List<Customer>();
	}
}
