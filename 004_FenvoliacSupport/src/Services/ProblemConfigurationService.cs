/*
 * Loads, fills, saves and deletes problem configurations through ProblemConfigurationProvider,
 * opening one provider per call. Save applies no field checks of its own. After the entity check
 * it returns if the span is unchanged; otherwise it inserts a new configuration or updates an
 * existing one, then marks the dirty load-span parts.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class ProblemConfigurationService : ServiceBase
	{
		private ProblemConfigurationService() { }
		
		public static ProblemConfiguration Get(int identifier, ProblemConfigurationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ProblemConfiguration problemConfiguration = null;

			using(ProblemConfigurationProvider problemConfigurationProvider = new ProblemConfigurationProvider())
			{
				problemConfiguration = problemConfigurationProvider.Get(identifier, loadSpan);
			}

			return problemConfiguration;
		}
		
		internal static void Fill(ProblemConfiguration problemConfiguration)
		{
			ValidateEntity(problemConfiguration, "problemConfiguration");

			// Properties are read only when the span asks for them.
			if(problemConfiguration.LoadSpan.LoadProperties)
			{
				using(ProblemConfigurationProvider problemConfigurationProvider = new ProblemConfigurationProvider())
				{
					problemConfigurationProvider.Fill(problemConfiguration);
				}
			}
		}
		
		public static void Save(ProblemConfiguration problemConfiguration)
		{
			ValidateEntity(problemConfiguration, "problemConfiguration", false);

			// An unchanged configuration causes no provider call.
			if(!problemConfiguration.LoadSpan.IsDirty)
				return;
			

			using(ProblemConfigurationProvider problemConfigurationProvider = new ProblemConfigurationProvider())
			{
				if(problemConfiguration.IsNew)
					problemConfigurationProvider.Insert(problemConfiguration);
				else
					problemConfigurationProvider.Update(problemConfiguration);
			}

			// Runs only once the write returned without throwing.
			UpdateDirtyLoadSpanStatuses(problemConfiguration.LoadSpan);
		}

		public static void Delete(ProblemConfiguration problemConfiguration)
		{
			ValidateEntity(problemConfiguration, "problemConfiguration");
			
			using(ProblemConfigurationProvider problemConfigurationProvider = new ProblemConfigurationProvider())
			{
				// Provider exceptions reach the caller uncaught.
				problemConfigurationProvider.Delete(problemConfiguration);
			}
		}
	}
}
