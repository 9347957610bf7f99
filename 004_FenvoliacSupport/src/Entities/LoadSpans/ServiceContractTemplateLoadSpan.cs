/*
 * Describes which parts of a service contract template to load. On top of the base span it adds
 * six nested spans for customer, company and support representative contact lists, plus three
 * flags: AdjustedDurationCount, AdjustedRemainderValueOne and BlockedDates. Each member is created
 * on first read. Requesting either adjusted flag also requests the base members it is tied to,
 * through a LoadSetTrue handler. The copy constructor, Merge, LoadAllProperties, LoadProperties
 * and IsDirty all walk the same nine members after handling the base.
 */
#region usings

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ServiceContractTemplateLoadSpan : ServiceContractTemplateLoadSpanBase 
	{
		/// <summary>
		/// These stay null until a getter runs, or until the copy constructor finds that the
		/// matching span on the source is requested.
		/// </summary>
		private CustomerLoadSpan customerInternalContacts;
		private CustomerLoadSpan customerExternalContacts;
		private CompanyLoadSpan companyInternalContacts;
		private CompanyLoadSpan companyExternalContacts;
		private SupportRepresentativeLoadSpan supportRepresentativeInternalContacts;
		private SupportRepresentativeLoadSpan supportRepresentativeExternalContacts;
		/// <summary>
		/// Created lazily by their getters; the first two get a LoadSetTrue handler when created.
		/// </summary>
		private LoadSpanProperty adjustedDurationCount;
		private LoadSpanProperty adjustedRemainderValueOne;
		private LoadSpanProperty blockedDates;
		#region Constructors / Deconstructor
		
		public ServiceContractTemplateLoadSpan() : this(false, null)
		{
		}

		public ServiceContractTemplateLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal ServiceContractTemplateLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal ServiceContractTemplateLoadSpan(ServiceContractTemplateLoadSpan loadSpan) : base(loadSpan)
		{
// A nested span is copied only when the source requests it. Otherwise the field stays null and the
// getter later builds a fresh unrequested span. Reading the source's getter creates that span on
// the source if it was missing.
if (loadSpan.CustomerInternalContacts.Load) { customerInternalContacts = new CustomerLoadSpan(loadSpan.CustomerInternalContacts); }
if (loadSpan.CustomerExternalContacts.Load) { customerExternalContacts = new CustomerLoadSpan(loadSpan.CustomerExternalContacts); }
if (loadSpan.CompanyInternalContacts.Load) { companyInternalContacts = new CompanyLoadSpan(loadSpan.CompanyInternalContacts); }
if (loadSpan.CompanyExternalContacts.Load) { companyExternalContacts = new CompanyLoadSpan(loadSpan.CompanyExternalContacts); }
if (loadSpan.SupportRepresentativeInternalContacts.Load) { supportRepresentativeInternalContacts = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativeInternalContacts); }
if (loadSpan.SupportRepresentativeExternalContacts.Load) { supportRepresentativeExternalContacts = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentativeExternalContacts); }
// The getter creates this span's property with its handler first, so a true value copied here
// lands on a property that can cascade.
AdjustedDurationCount.Load = loadSpan.AdjustedDurationCount.Load;
AdjustedRemainderValueOne.Load = loadSpan.AdjustedRemainderValueOne.Load;
BlockedDates.Load = loadSpan.BlockedDates.Load;
		}

		#endregion

		public CustomerLoadSpan CustomerInternalContacts
	   {
			get	
			{ 
				if ( customerInternalContacts == null )
				{
					// Passing this records the owner as the instantiating span, whereas the public
					// constructors pass null.
					customerInternalContacts = new CustomerLoadSpan(false, this);
				}
				return customerInternalContacts; 
			}
		}

		public CustomerLoadSpan CustomerExternalContacts
	   {
			get	
			{ 
				if ( customerExternalContacts == null )
				{
					customerExternalContacts = new CustomerLoadSpan(false, this);
				}
				return customerExternalContacts; 
			}
		}

		public CompanyLoadSpan CompanyInternalContacts
	   {
			get	
			{ 
				if ( companyInternalContacts == null )
				{
					companyInternalContacts = new CompanyLoadSpan(false, this);
				}
				return companyInternalContacts; 
			}
		}

		public CompanyLoadSpan CompanyExternalContacts
	   {
			get	
			{ 
				if ( companyExternalContacts == null )
				{
					companyExternalContacts = new CompanyLoadSpan(false, this);
				}
				return companyExternalContacts; 
			}
		}

		public SupportRepresentativeLoadSpan SupportRepresentativeInternalContacts
	   {
			get	
			{ 
				if ( supportRepresentativeInternalContacts == null )
				{
					supportRepresentativeInternalContacts = new SupportRepresentativeLoadSpan(false, this);
				}
				return supportRepresentativeInternalContacts; 
			}
		}

		public SupportRepresentativeLoadSpan SupportRepresentativeExternalContacts
	   {
			get	
			{ 
				if ( supportRepresentativeExternalContacts == null )
				{
					supportRepresentativeExternalContacts = new SupportRepresentativeLoadSpan(false, this);
				}
				return supportRepresentativeExternalContacts; 
			}
		}

        public LoadSpanProperty AdjustedDurationCount
        {
            get
            {
                if (adjustedDurationCount == null)
                {
                    adjustedDurationCount = new LoadSpanProperty(this);
                    // Subscribed once per instance, at creation, so later reads do not add
                    // duplicate handlers.
                    adjustedDurationCount.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AdjustedDurationCount_LoadSetTrue);
                }
                return adjustedDurationCount;
            }
        }		

        public LoadSpanProperty AdjustedRemainderValueOne
        {
            get
            {
                if (adjustedRemainderValueOne == null)
                {
                    adjustedRemainderValueOne = new LoadSpanProperty(this);
                    adjustedRemainderValueOne.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(AdjustedRemainderValueOne_LoadSetTrue);
                }
                return adjustedRemainderValueOne;
            }
        }		

        public LoadSpanProperty BlockedDates
        {
            get
            {
				// No handler is attached, so requesting BlockedDates pulls in nothing else.
				if (blockedDates == null)
				{
					blockedDates = new LoadSpanProperty(this);
				} 
                return blockedDates;
            }
        }		

		internal override bool LoadProperties
		{			
			get 
			{ 
				// Stops at the first true term. Terms it does reach create any missing member
				// through its getter.
				return base.LoadProperties || CustomerInternalContacts.Load || CustomerExternalContacts.Load || CompanyInternalContacts.Load || CompanyExternalContacts.Load || SupportRepresentativeInternalContacts.Load || SupportRepresentativeExternalContacts.Load || AdjustedDurationCount.Load || AdjustedRemainderValueOne.Load || BlockedDates.Load; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				// Every member the check reaches is created if absent. The result is true if the
				// base reports dirty or any one member's state is Dirty.
				return 
					base.IsBaseDirty ||
					CustomerInternalContacts.State.Equals(LoadSpanState.Dirty) ||
					CustomerExternalContacts.State.Equals(LoadSpanState.Dirty) ||
					CompanyInternalContacts.State.Equals(LoadSpanState.Dirty) ||
					CompanyExternalContacts.State.Equals(LoadSpanState.Dirty) ||
					SupportRepresentativeInternalContacts.State.Equals(LoadSpanState.Dirty) ||
					SupportRepresentativeExternalContacts.State.Equals(LoadSpanState.Dirty) ||
					AdjustedDurationCount.State.Equals(LoadSpanState.Dirty) ||
					AdjustedRemainderValueOne.State.Equals(LoadSpanState.Dirty) ||
					BlockedDates.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(ServiceContractTemplateLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			// A nested span is merged only when the other side requests it, so an unrequested span
			// there leaves this one's load flags as they were.
			if (loadSpan.CustomerInternalContacts.Load) { CustomerInternalContacts.Merge(loadSpan.CustomerInternalContacts); }
			if (loadSpan.CustomerExternalContacts.Load) { CustomerExternalContacts.Merge(loadSpan.CustomerExternalContacts); }
			if (loadSpan.CompanyInternalContacts.Load) { CompanyInternalContacts.Merge(loadSpan.CompanyInternalContacts); }
			if (loadSpan.CompanyExternalContacts.Load) { CompanyExternalContacts.Merge(loadSpan.CompanyExternalContacts); }
			if (loadSpan.SupportRepresentativeInternalContacts.Load) { SupportRepresentativeInternalContacts.Merge(loadSpan.SupportRepresentativeInternalContacts); }
			if (loadSpan.SupportRepresentativeExternalContacts.Load) { SupportRepresentativeExternalContacts.Merge(loadSpan.SupportRepresentativeExternalContacts); }
// OR means a merge can switch a flag on but never off. For example, false here and true there
// gives true. If that change raises LoadSetTrue, DurationCount and DurationCountType are requested
// too.
AdjustedDurationCount.Load = AdjustedDurationCount.Load || loadSpan.AdjustedDurationCount.Load;
AdjustedRemainderValueOne.Load = AdjustedRemainderValueOne.Load || loadSpan.AdjustedRemainderValueOne.Load;
BlockedDates.Load = BlockedDates.Load || loadSpan.BlockedDates.Load;

// States are copied after the load flags, for every member regardless of Load, so the other span's
// state replaces this one's.
CustomerInternalContacts.SetState(loadSpan.CustomerInternalContacts.State);
CustomerExternalContacts.SetState(loadSpan.CustomerExternalContacts.State);
CompanyInternalContacts.SetState(loadSpan.CompanyInternalContacts.State);
CompanyExternalContacts.SetState(loadSpan.CompanyExternalContacts.State);
SupportRepresentativeInternalContacts.SetState(loadSpan.SupportRepresentativeInternalContacts.State);
SupportRepresentativeExternalContacts.SetState(loadSpan.SupportRepresentativeExternalContacts.State);
AdjustedDurationCount.SetState(loadSpan.AdjustedDurationCount.State);
AdjustedRemainderValueOne.SetState(loadSpan.AdjustedRemainderValueOne.State);
BlockedDates.SetState(loadSpan.BlockedDates.State);
		}
		
		public override void LoadAllProperties()
		{
			// The base members are set first, then each added member. The two adjusted flags may,
			// through their handlers, set base members that are already requested.
			base.LoadAllProperties();
			
			CustomerInternalContacts.Load = true;
			CustomerExternalContacts.Load = true;
			CompanyInternalContacts.Load = true;
			CompanyExternalContacts.Load = true;
			SupportRepresentativeInternalContacts.Load = true;
			SupportRepresentativeExternalContacts.Load = true;
			AdjustedDurationCount.Load = true;
			AdjustedRemainderValueOne.Load = true;
			BlockedDates.Load = true;
		}

        /// <summary>
        /// Anyone who requests AdjustedDurationCount also gets DurationCount and DurationCountType
        /// loaded, without asking for them.
        /// </summary>
        private void AdjustedDurationCount_LoadSetTrue()
        {
            DurationCount.Load = true;
            DurationCountType.Load = true;
        }

        /// <summary>
        /// DurationCountType is also requested by the other handler, so requesting either adjusted
        /// flag is enough to load it.
        /// </summary>
        private void AdjustedRemainderValueOne_LoadSetTrue()
        {
            ReminderValueOne.Load = true;
            ContractType.Load = true;
            DurationCountType.Load = true;
        }
	}
}
