/*
 * Reads, fills, saves and deletes change configuration records through
 * ChangeConfigurationProvider, opening and disposing a provider for each call. After loading, Get
 * fills up to five references, each through its own service: the default assignee, the default
 * mapping, the default status, and the incident and problem closure statuses. Save does no field
 * validation, so any dirty record is inserted or updated as given.
 */
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeConfigurationService : ServiceBase
	{
	// Constructors

		private ChangeConfigurationService()
		{
		
		}

	// Public methods

		public static ChangeConfiguration Get(int identifier, ChangeConfigurationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeConfiguration changeConfiguration = null;
			using(ChangeConfigurationProvider provider = new ChangeConfigurationProvider())
			{
				changeConfiguration = provider.Get(identifier, loadSpan);
			}

			// Each block follows one pattern: fill only when the reference was loaded, is not new,
			// and its span sets LoadProperties. The five blocks are independent, so any subset of
			// the references may be filled.
			if(changeConfiguration.LoadSpan.DefaultAssignee.State == LoadSpanState.Loaded)
			{
				if(changeConfiguration.DefaultAssignee.IsNew == false)
				{
					if(changeConfiguration.LoadSpan.DefaultAssignee.LoadProperties)
					{
						SupportRepresentativeService.Fill(changeConfiguration.DefaultAssignee);
					}
				}
			}

			if(changeConfiguration.LoadSpan.DefaultMapping.State == LoadSpanState.Loaded)
			{
				if(changeConfiguration.DefaultMapping.IsNew == false)
				{
					if(changeConfiguration.LoadSpan.DefaultMapping.LoadProperties)
					{
						UrgencyImpactMappingService.Fill(changeConfiguration.DefaultMapping);
					}
				}
			}

			if(changeConfiguration.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded)
			{
				if(changeConfiguration.DefaultStatus.IsNew == false)
				{
					if(changeConfiguration.LoadSpan.DefaultStatus.LoadProperties)
					{
						ChangeStatusService.Fill(changeConfiguration.DefaultStatus);
					}
				}
			}

			// The incident and problem closure statuses each go to their own status service,
			// separate from the ChangeStatusService used for DefaultStatus.
			if(changeConfiguration.LoadSpan.IncidentClosureStatus.State == LoadSpanState.Loaded)
			{
				if(changeConfiguration.IncidentClosureStatus.IsNew == false)
				{
					if(changeConfiguration.LoadSpan.IncidentClosureStatus.LoadProperties)
					{
						IncidentStatusService.Fill(changeConfiguration.IncidentClosureStatus);
					}
				}
			}

			if(changeConfiguration.LoadSpan.ProblemClosureStatus.State == LoadSpanState.Loaded)
			{
				if(changeConfiguration.ProblemClosureStatus.IsNew == false)
				{
					if(changeConfiguration.LoadSpan.ProblemClosureStatus.LoadProperties)
					{
						ProblemStatusService.Fill(changeConfiguration.ProblemClosureStatus);
					}
				}
			}

			return changeConfiguration;
		}

		internal static void Fill(ChangeConfiguration changeConfiguration)
		{
			ValidateEntity(changeConfiguration, "changeConfiguration");

			// With LoadProperties off, the configuration is left untouched and no provider is
			// opened.
			if(changeConfiguration.LoadSpan.LoadProperties == true)
			{
				using(ChangeConfigurationProvider provider = new ChangeConfigurationProvider())
				{
					provider.Fill(changeConfiguration);
				}
			}
		}

		public static void Save(ChangeConfiguration changeConfiguration)
		{
			ValidateEntity(changeConfiguration, "changeConfiguration", false);

			// An unchanged configuration returns here, before any provider is created.
			if(changeConfiguration.LoadSpan.IsDirty == false)
			{
				return;
			}

			// No required-field or value checks come before this write; whatever fields are dirty
			// are passed to Insert or Update.
			using(ChangeConfigurationProvider changeConfigurationProvider = new ChangeConfigurationProvider())
			{
				if(changeConfiguration.IsNew == true)
				{
					changeConfigurationProvider.Insert(changeConfiguration);
				}
				else
				{
					changeConfigurationProvider.Update(changeConfiguration);
				}
			}

			// Skipped if the write throws, so the span keeps its dirty states.
			UpdateDirtyLoadSpanStatuses(changeConfiguration.LoadSpan);
		}

		public static void Delete(ChangeConfiguration changeConfiguration)
		{
			ValidateEntity(changeConfiguration, "changeConfiguration");

			using(ChangeConfigurationProvider provider = new ChangeConfigurationProvider())
			{
				provider.Delete(changeConfiguration);
			}
		}
	}
}
