/*
 * Status of a service contract, converted from its web service form and rendered as text. The cast
 * copies label, position, EudLabel and type. ToString and Display both show the label alone when
 * it already matches the type name, and otherwise the label followed by the type in brackets.
 */
using System;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractStatus.
	/// </summary>
	public class ServiceContractStatus : Generated.ServiceContractStatusBase, IStatus
	{
		public ServiceContractStatus() : base(0) { }
		
		public ServiceContractStatus(int identifier)
			: base(identifier, new ServiceContractStatusLoadSpan(false))
		{
		}
		
		public ServiceContractStatus(int identifier, ServiceContractStatusLoadSpan serviceContractStatusLoadSpan)
			: base(identifier, serviceContractStatusLoadSpan)
		{
		}

		#region Operator Overloads
		/// <summary>
		/// Cast a web service ServiceContractStatus to a peristance layer ServiceContractStatus.
		/// </summary>
		/// <param name="webServiceServiceContractStatus">The target ServiceContractStatus.</param>
		/// <returns>The resultant ServiceContractStatus.</returns>
		public static explicit operator ServiceContractStatus(WebServices.Entities.ServiceContractStatus webServiceServiceContractStatus)
		{
			ServiceContractStatus serviceContractStatus = new ServiceContractStatus(webServiceServiceContractStatus.Identifier);
			
			serviceContractStatus.Label						= webServiceServiceContractStatus.Label;
			serviceContractStatus.Position					= webServiceServiceContractStatus.Position;
			serviceContractStatus.EudLabel					= webServiceServiceContractStatus.EudLabel;
			// The two enum types are converted through their integer value, so members are matched
			// by number, not by name.
			serviceContractStatus.Type						= (ServiceContractStatusTypes)(int) webServiceServiceContractStatus.Type;


			return serviceContractStatus;
		}
		#endregion
		
		
		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		/// <summary>
		/// Returns a string representation of ServiceContractStatus.
		/// </summary>
		/// <returns>A string representation of ServiceContractStatus</returns>
		public override string ToString()
		{
			// Both parts are marked for loading before Label and Type are read below; Display does
			// not do this.
			LoadSpan.Label.Load = true;
			LoadSpan.Type.Load = true;

			// Only the label is trimmed, and both sides are lowercased. With a Type named Open,
			// Label "Open " returns "Open " unchanged, while Label "Pending" returns "Pending
			// (Open)". A null Label throws here.
			if (Label.ToLower().Trim() == Type.ToString().ToLower())
				return Label;
			else
				return Label + " (" + Type.ToString() + ")";
		}
		#endregion

		#region Properties

		/// <summary>
		/// Uses the same rule as ToString, but does not first mark Label or Type for loading.
		/// </summary>
		public string Display
		{
			get 
			{
				string ret = string.Empty;

				if (Label.ToLower().Trim() == Type.ToString().ToLower())
					ret = Label;
				else
					ret = Label + " (" + Type.ToString() + ")";

				return ret;
			}
		}

		#endregion
	}
}
