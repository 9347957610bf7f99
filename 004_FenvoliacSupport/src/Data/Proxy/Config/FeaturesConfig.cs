/*
 * Holds incident feature settings, mostly flags and defaults returned as stored, plus two lazily
 * loaded entities. DefaultIncidentStatus and DefaultMapping each pair an internal identifier with
 * a private cached object. On read, the object is reloaded only when the cache is empty or its
 * Identifier no longer matches the stored identifier. A positive identifier loads through the
 * matching service with a narrow load span, while zero or a negative identifier yields a new empty
 * entity. Changing the identifier field therefore takes effect on the next read with no explicit
 * cache reset.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	/// <summary>
	/// Summary description for FeaturesConfig.
	/// </summary>
	public class FeaturesConfig
	{
		// Members
		private IncidentStatus defaultIncidentStatus;
		internal int defaultIncidentStatusID;
		internal ServiceLevelAgreement defaultSla;
		/// <summary>
		/// Starts at IncidentPriority.Medium; the flags below start false.
		/// </summary>
		internal IncidentPriority defaultPriority = IncidentPriority.Medium;
		internal bool autoCustomerPrompt;
		internal bool customerSLASettingsWin;
		internal bool displayTicketCloseKBPrompt;
		internal bool displayOpenTicketCustPrompt;
		internal bool acknowledgementEnabled;
    internal int defaultMappingId;
    private UrgencyImpactMapping defaultMapping;
		internal bool mappingEnabled;
		internal bool shortDescriptionEnabled;
		internal bool shortDescriptionRequired;
		internal bool autoAssetPrompt;
		internal bool displayAssetsTab;
		internal bool displayScansTab;
		internal bool displayConfigurationItemsTab;
    internal bool customNumberEnabled;

		#region Configurable Members

		public IncidentStatus DefaultIncidentStatus
		{
			get
			{
				// Example: with the ID set to 5 and a cached status whose Identifier is 5, the
				// cached status is returned untouched; setting the ID to 7 makes the next read
				// load status 7.
				if (this.defaultIncidentStatus == null || this.defaultIncidentStatusID != this.defaultIncidentStatus.Identifier)
				{
					if (this.defaultIncidentStatusID > 0)
					{
					  // The span is built with false, and only Label and Type are switched on
					  // before the service call.
					  IncidentStatusLoadSpan loadSpan = new IncidentStatusLoadSpan(false);
						loadSpan.Label.Load = true;
						loadSpan.Type.Load = true;

						this.defaultIncidentStatus = IncidentStatusService.Get(this.defaultIncidentStatusID,
                                                                   loadSpan);
					}
					else
					{
						// A non-positive ID yields a new empty status rather than null on this
						// branch.
						this.defaultIncidentStatus = new IncidentStatus();
					}
				}

				return this.defaultIncidentStatus;
			}
		}

    public UrgencyImpactMapping DefaultMapping
    {
      get
      {
        // Uses the same cache check as DefaultIncidentStatus: reload only when nothing is cached
        // or the cached Identifier differs from defaultMappingId.
        if (this.defaultMapping == null || this.defaultMappingId != this.defaultMapping.Identifier)
        {
          if (this.defaultMappingId > 0)
          {
            // Requests only the impact name, urgency name and priority for the mapping.
            UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan(false);
            loadSpan.Impact.Name.Load = true;
            loadSpan.Urgency.Name.Load = true;
            loadSpan.Priority.Load = true;

            this.defaultMapping = UrgencyImpactMappingService.Get(this.defaultMappingId, loadSpan);
          }
          else
          {
            // A non-positive ID yields a new empty mapping rather than null.
            this.defaultMapping = new UrgencyImpactMapping();
          }
        }

        return this.defaultMapping;
      }
    }

		/// <summary>
		/// Unlike the two properties above, the default SLA is returned as stored and is null until
		/// assigned.
		/// </summary>
		public ServiceLevelAgreement DefaultSla
		{
			get { return this.defaultSla; }
		}

		public IncidentPriority DefaultPriority
		{
			get { return this.defaultPriority; }
		}

		public bool AutoCustomerPrompt
		{
			get { return this.autoCustomerPrompt; }
		}

		public bool CustomerSLASettingsWin
		{
			get { return this.customerSLASettingsWin; }
		}

		public bool DisplayTicketCloseKBPrompt
		{
			get { return this.displayTicketCloseKBPrompt; }
		}

		public bool DisplayOpenTicketCustPrompt
		{
			get { return this.displayOpenTicketCustPrompt; }
		}

		public bool AcknowledgementEnabled
		{
			get { return this.acknowledgementEnabled; }
		}

		public bool MappingEnabled
		{
			get { return this.mappingEnabled; }
		}

		public bool ShortDescriptionEnabled
		{
			get { return this.shortDescriptionEnabled; }
		}

		public bool ShortDescriptionRequired
		{
			get { return this.shortDescriptionRequired; }
		}

		public bool AutoAssetPrompt
		{
			get { return this.autoAssetPrompt; }
		}

		public bool DisplayAssetsTab
		{
			get { return this.displayAssetsTab; }
		}

		public bool DisplayScansTab
		{
		  get { return this.displayScansTab; }
		}

		public bool DisplayConfigurationItemsTab
		{
      get { return this.displayConfigurationItemsTab; }
		}

    public bool CustomNumberEnabled
    {
      get { return this.customNumberEnabled; }
    }

		#endregion
	}
}
