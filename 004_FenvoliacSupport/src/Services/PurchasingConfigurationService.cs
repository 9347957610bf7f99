#region Using Directives

using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

#endregion

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents PurchasingConfiguration service operations.
	/// </summary>
	public class PurchasingConfigurationService : ServiceBase
	{
		#region Class Constructor

		/// <summary>
		/// All members are static; the private constructor keeps the class from being instantiated.
		/// </summary>
		private PurchasingConfigurationService() {}

		#endregion

		#region Methods
			
		/// <summary>
		/// Gets a PurchasingConfiguration by its identifier.
		/// </summary>
		/// <param name="identifier">Identifier of the PurchasingConfiguration to retrieve.</param>
		/// <param name="loadSpan">Load span for the PurchasingConfiguration.</param>
		/// <returns><see cref="PurchasingConfiguration"/> PurchasingConfiguration with the specified identifier. If no PurchasingConfiguration is found, value will be returned.</returns>
		public static PurchasingConfiguration Get(Int32 identifier, PurchasingConfigurationLoadSpan loadSpan)
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			PurchasingConfiguration purchasingConfiguration = null;

			using ( PurchasingConfigurationProvider dataProvider = new PurchasingConfigurationProvider() )
			{
				purchasingConfiguration = dataProvider.Get( identifier, loadSpan );
			}


			// The default status, default closed status and default approval cycle are each filled
			// through their own service. This happens only when the value came back loaded, is not
			// new, and its span asks for properties.
			if(purchasingConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded && !purchasingConfiguration.DefaultStatus.IsNew && purchasingConfiguration.LoadSpan.DefaultStatus.LoadProperties)
			{
				PurchaseStatusService.Fill(purchasingConfiguration.DefaultStatus);
			}
			if(purchasingConfiguration.LoadSpan.DefaultClosedStatus.State == LoadSpanState.Loaded && !purchasingConfiguration.DefaultClosedStatus.IsNew && purchasingConfiguration.LoadSpan.DefaultClosedStatus.LoadProperties)
			{
				PurchaseStatusService.Fill(purchasingConfiguration.DefaultClosedStatus);
			}
			if(purchasingConfiguration.LoadSpan.DefaultApprovalCycle.State == LoadSpanState.Loaded && !purchasingConfiguration.DefaultApprovalCycle.IsNew && purchasingConfiguration.LoadSpan.DefaultApprovalCycle.LoadProperties)
			{
				ApprovalCycleService.Fill(purchasingConfiguration.DefaultApprovalCycle);
			}			
			
			return purchasingConfiguration;
		}

		/// <summary>
		/// Fills a PurchasingConfiguration.
		/// </summary>
		/// <param name="purchasingConfiguration">The PurchasingConfiguration to fill.</param>
		internal static void Fill( PurchasingConfiguration purchasingConfiguration )
		{
			ValidateEntity( purchasingConfiguration, "purchasingConfiguration" );

			// Without LoadProperties the configuration is left untouched and no provider is
			// opened.
			if ( purchasingConfiguration.LoadSpan.LoadProperties )
			{
				using ( PurchasingConfigurationProvider dataProvider = new PurchasingConfigurationProvider() )
				{
					dataProvider.Fill( purchasingConfiguration );
				}
			}
		}

		/// <summary>
		/// Saves and commits changes on an PurchasingConfiguration.
		/// </summary>
		/// <param name="purchasingConfiguration">The PurchasingConfiguration to save and commit.</param>
		public static void Save( PurchasingConfiguration purchasingConfiguration )
		{
			ValidateEntity( purchasingConfiguration, "purchasingConfiguration", false );

			// An unchanged configuration is not written.
			if ( !purchasingConfiguration.LoadSpan.IsDirty )
			{
				return;
			}			

			// There are no required fields and no duplicate check, so any dirty configuration is
			// inserted or updated as it stands.
			using ( PurchasingConfigurationProvider dataProvider = new PurchasingConfigurationProvider() )
			{
				
				if( purchasingConfiguration.IsNew )
				{
					dataProvider.Insert( purchasingConfiguration );
				}
				else
				{
					dataProvider.Update( purchasingConfiguration );
				}
			}

			// Reached only after a successful write; if the provider throws, the spans stay dirty.
			UpdateDirtyLoadSpanStatuses( purchasingConfiguration.LoadSpan );
		}

		/// <summary>
		/// Deletes a PurchasingConfiguration.
		/// </summary>
		/// <param name="purchasingConfiguration">PurchasingConfiguration to delete.</param>
		public static void Delete( PurchasingConfiguration purchasingConfiguration )
		{
			ValidateEntity( purchasingConfiguration, "purchasingConfiguration" );
			
			// There is no guard or constraint fallback, so a provider exception reaches the
			// caller.
			using ( PurchasingConfigurationProvider dataProvider = new PurchasingConfigurationProvider() )
			{
				dataProvider.Delete( purchasingConfiguration );
			}
		}


		#endregion
	}
}
