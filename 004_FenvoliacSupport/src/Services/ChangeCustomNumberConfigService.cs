/*
 * Reads, fills, saves and deletes ChangeCustomNumberConfig records and exposes the provider's
 * change custom number, opening a ChangeCustomNumberConfigProvider for each call and disposing it
 * when the call ends. Save writes only when the load span is dirty, inserting or updating by
 * IsNew, then resets the dirty states. Fill reaches the provider only when the load span asks for
 * properties.
 */
using System.Transactions;

using Fenvolia.Data;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeCustomNumberConfigService : ServiceBase
	{
		
		#region Constructor(s)
		
		
		private ChangeCustomNumberConfigService()
		{
		}

		
		#endregion

	
		#region CRUD
		
		
		public static ChangeCustomNumberConfig Get(int identifier, ChangeCustomNumberConfigLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			ChangeCustomNumberConfig changeCustomNumberConfig = null;
			
			using(ChangeCustomNumberConfigProvider provider = new ChangeCustomNumberConfigProvider())
			{
				changeCustomNumberConfig = provider.Get(identifier, loadSpan);
			}

		
			return changeCustomNumberConfig;
		}
		
		
		internal static void Fill(ChangeCustomNumberConfig changeCustomNumberConfig)
		{
			ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");
			
			// With LoadProperties false, the call returns without touching the entity.
			if (changeCustomNumberConfig.LoadSpan.LoadProperties)
			{
				using(ChangeCustomNumberConfigProvider provider = new ChangeCustomNumberConfigProvider())
				{
					provider.Fill(changeCustomNumberConfig);
				}
			}
		}

		
		public static void Save(ChangeCustomNumberConfig changeCustomNumberConfig)
		{
			ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig", false);
			
			// If none of the properties have been changed, then just return
            if (!changeCustomNumberConfig.LoadSpan.IsDirty) {
			    return;
			}
			
			using(ChangeCustomNumberConfigProvider provider = new ChangeCustomNumberConfigProvider())
			{
				// New objects are inserted and existing ones updated; no field validation runs
				// before either.
				if (changeCustomNumberConfig.IsNew)
				{
					provider.Insert(changeCustomNumberConfig);
				}
				else 
				{
					provider.Update(changeCustomNumberConfig);
				}
			}
			
			// Update the LoadSpan statuses so the object can be saved again without
			// requireldy having an new or modified instance fetched from the database
		    UpdateDirtyLoadSpanStatuses(changeCustomNumberConfig.LoadSpan);
		}
		
		
		/// <summary>
		/// The result is the provider's GetChangeCustomNumber value; the string.Empty initial value
		/// is always overwritten before return, since a throwing provider call leaves the method
		/// without returning.
		/// </summary>
		public static string GetChangeCustomNumber()
		{
			string retVal = string.Empty;
			
			using(ChangeCustomNumberConfigProvider provider = new ChangeCustomNumberConfigProvider())
			{
				retVal = provider.GetChangeCustomNumber();
			}
			
			return retVal;
		}

		
		public static void Delete(ChangeCustomNumberConfig changeCustomNumberConfig)
		{
			ValidateEntity(changeCustomNumberConfig, "changeCustomNumberConfig");
					
			// Delete validates the entity first and passes it straight to the provider, with no
			// dirty check.
			using (ChangeCustomNumberConfigProvider provider = new ChangeCustomNumberConfigProvider())
			{
				provider.Delete(changeCustomNumberConfig);
			}
		}
		
		
		#endregion

	}
}
