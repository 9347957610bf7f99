/*
 * Describes which parts of a customer record should be loaded, extending the generated customer
 * span with a display name and six child spans: groups, other customers to notify, other
 * representatives to notify, assets, service contracts and companies. Each child span is built on
 * first access with this span as its instantiator, so reading LoadProperties or IsDirty, or
 * calling Merge, instantiates every child. Copy constructors clone a child only when its Load flag
 * is set, and Merge folds another span's requests into this one. Requesting DisplayName also pulls
 * in FirstName and LastName through its LoadSetTrue handler.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CustomerLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.CustomerLoadSpanBase, IApproverLoadSpan
    {
        #region - Public Members -
        public CustomerLoadSpan() : this(false, null)
        {
        }

        public CustomerLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
        }

        internal CustomerLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Builds a customer span from any approver span, carrying over only the DisplayName and
        /// Guid flags; every other flag starts as the parameterless constructor leaves it.
        /// </summary>
        internal CustomerLoadSpan(IApproverLoadSpan loadSpan) : this(false, null)
        {
            DisplayName.Load = loadSpan.DisplayName.Load;
            Guid.Load = loadSpan.Guid.Load;
        }

        /// <summary>
        /// Deep copy: the base constructor copies the generated flags, then each child span is
        /// cloned only when the source requested it. An unrequested child stays null here and is
        /// created empty on first access. Reading loadSpan.Groups and the others creates those
        /// children on the source span as a side effect.
        /// </summary>
        internal CustomerLoadSpan(CustomerLoadSpan loadSpan) : base(loadSpan)
        {
            DisplayName.Load = loadSpan.DisplayName.Load;
            if (loadSpan.Groups.Load)
            {
                groups = new GroupLoadSpan(loadSpan.Groups);
            }
            if (loadSpan.OtherCustomersToNotify.Load)
            {
                // OtherCustomersToNotify is itself a CustomerLoadSpan, so this recurses one level
                // for each requested nesting and stops at the first nested span whose Load is
                // false.
                otherCustomersToNotify = new CustomerLoadSpan(loadSpan.OtherCustomersToNotify);
            }
            if (loadSpan.OtherRepsToNotify.Load)
            {
                otherRepsToNotify = new SupportRepresentativeLoadSpan(loadSpan.OtherRepsToNotify);
            }
            if (loadSpan.Assets.Load)
            {
                assets = new AssetLoadSpan(loadSpan.Assets);
            }
            if (loadSpan.ServiceContracts.Load)
            {
                serviceContracts = new ServiceContractLoadSpan(loadSpan.ServiceContracts);
            }
            if (loadSpan.Companies.Load)
            {
                companies = new CompanyLoadSpan(loadSpan.Companies);
            }
        }

        #endregion

        #region - Properties -

        /// <summary>
        /// Created on first access and hooked to DisplayName_LoadSetTrue, so when this property
        /// raises LoadSetTrue, FirstName and LastName are requested too.
        /// </summary>
        public LoadSpanProperty DisplayName
        {
            get
            {
                if (displayName == null)
                {
                    displayName = new LoadSpanProperty(this);
                    displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
                }
                return displayName;
            }
        }

        private LoadSpanProperty displayName;

        /// <summary>
        /// This and the other child spans follow one pattern: the child is created unrequested
        /// (false) on first read, with this span as its instantiator, so after its getter runs a
        /// span never holds a null child.
        /// </summary>
        public GroupLoadSpan Groups
        {
            get
            {
                if (groups == null)
                {
                    groups = new GroupLoadSpan(false, this);
                }
                return groups;
            }
        }

        private GroupLoadSpan groups;

        /// <summary>
        /// A CustomerLoadSpan nested inside a CustomerLoadSpan has to stay lazy; building it in the
        /// constructor would construct nested spans without end.
        /// </summary>
        public CustomerLoadSpan OtherCustomersToNotify
        {
            get
            {
                if (otherCustomersToNotify == null)
                {
                    otherCustomersToNotify = new CustomerLoadSpan(false, this);
                }
                return otherCustomersToNotify;
            }
        }

        private CustomerLoadSpan otherCustomersToNotify;

        public SupportRepresentativeLoadSpan OtherRepsToNotify
        {
            get
            {
                if (otherRepsToNotify == null)
                {
                    otherRepsToNotify = new SupportRepresentativeLoadSpan(false, this);
                }
                return otherRepsToNotify;
            }
        }

        private SupportRepresentativeLoadSpan otherRepsToNotify;

        public AssetLoadSpan Assets
        {
            get
            {
                if (assets == null)
                {
                    assets = new AssetLoadSpan(false, this);
                }
                return assets;
            }
        }

        private AssetLoadSpan assets;

        public ServiceContractLoadSpan ServiceContracts
        {
            get
            {
                if (serviceContracts == null)
                {
                    serviceContracts = new ServiceContractLoadSpan(false, this);
                }
                return serviceContracts;
            }
        }

        private ServiceContractLoadSpan serviceContracts;

        public CompanyLoadSpan Companies
        {
            get
            {
                if (companies == null)
                {
                    companies = new CompanyLoadSpan(false, this);
                }
                return companies;
            }
        }

        private CompanyLoadSpan companies;

        /// <summary>
        /// Returns whatever the generated AdditionalEmailAddresses property returns, under a second
        /// name.
        /// </summary>
        public LoadSpanProperty AdditionalEmailAddressesForAudit
        {
            get { return AdditionalEmailAddresses; }
        }

        #endregion

        #region - Internal Members -

        /// <summary>
        /// True when the generated base wants any property or when any member added here is
        /// requested. Each child is checked through its getter, which creates it if absent.
        /// Example: a span with only Assets.Load set returns true even though base.LoadProperties
        /// is false.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return
                    base.LoadProperties ||
                    DisplayName.Load ||
                    Groups.Load ||
                    OtherCustomersToNotify.Load ||
                    OtherRepsToNotify.Load ||
                    Assets.Load ||
                    ServiceContracts.Load ||
                    Companies.Load;
            }
        }

        #endregion

        #region - Private Members -

        /// <summary>
        /// True when any generated property is Dirty (base.IsBaseDirty) or when DisplayName or any
        /// of the six child spans reports LoadSpanState.Dirty; the first Dirty found ends the
        /// check.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    base.IsBaseDirty ||
                    (DisplayName.State.Equals(LoadSpanState.Dirty)) ||
                    (Groups.State.Equals(LoadSpanState.Dirty)) ||
                    (OtherCustomersToNotify.State.Equals(LoadSpanState.Dirty)) ||
                    (OtherRepsToNotify.State.Equals(LoadSpanState.Dirty)) ||
                    (Assets.State.Equals(LoadSpanState.Dirty)) ||
                    (ServiceContracts.State.Equals(LoadSpanState.Dirty)) ||
                    (Companies.State.Equals(LoadSpanState.Dirty));
            }
        }
        private bool IsBaseDirty
        {
            get { return true; }
        }
        /// <summary>
        /// Folds another customer span into this one after the base merge. DisplayName's flag is
        /// ORed, so a request on either side survives. A child span is merged only when the other
        /// side requested it. Example: if only the other span has Groups.Load set, Groups.Merge
        /// runs with it, while a child the other span never requested is left unmerged.
        /// </summary>
        internal override void Merge(CustomerLoadSpan loadSpan)
        {
            base.Merge(loadSpan);

            DisplayName.Load = DisplayName.Load || loadSpan.DisplayName.Load;
            if (loadSpan.Groups.Load)
            {
                Groups.Merge(loadSpan.Groups);
            }
            if (loadSpan.OtherCustomersToNotify.Load)
            {
                OtherCustomersToNotify.Merge(loadSpan.OtherCustomersToNotify);
            }
            if (loadSpan.OtherRepsToNotify.Load)
            {
                OtherRepsToNotify.Merge(loadSpan.OtherRepsToNotify);
            }
            if (loadSpan.Assets.Load)
            {
                Assets.Merge(loadSpan.Assets);
            }
            if (loadSpan.ServiceContracts.Load)
            {
                ServiceContracts.Merge(loadSpan.ServiceContracts);
            }
            if (loadSpan.Companies.Load)
            {
                Companies.Merge(loadSpan.Companies);
            }

            // Applies the other span's state to every member, including children the other span
            // never requested; this runs after all flag and child merges.
            DisplayName.SetState(loadSpan.DisplayName.State);
            Groups.SetState(loadSpan.Groups.State);
            OtherCustomersToNotify.SetState(loadSpan.OtherCustomersToNotify.State);
            OtherRepsToNotify.SetState(loadSpan.OtherRepsToNotify.State);
            Assets.SetState(loadSpan.Assets.State);
            ServiceContracts.SetState(loadSpan.ServiceContracts.State);
            Companies.SetState(loadSpan.Companies.State);
        }

        /// <summary>
        /// Requests every generated property through the base call, then sets Load on DisplayName
        /// and each child span; LoadAllProperties is not called on the children themselves.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            DisplayName.Load = true;
            Groups.Load = true;
            OtherCustomersToNotify.Load = true;
            OtherRepsToNotify.Load = true;
            Assets.Load = true;
            ServiceContracts.Load = true;
            Companies.Load = true;
        }

        /// <summary>
        /// Handler attached in the DisplayName getter, so requesting the display name also requests
        /// FirstName and LastName.
        /// </summary>
        void DisplayName_LoadSetTrue()
        {
            FirstName.Load = true;
            LastName.Load = true;
        }

        /// <summary>
        /// Requests the customer's own address fields and the company's mailing address fields in
        /// one chained assignment, which sets all fourteen flags to true and leaves every other
        /// flag as it was.
        /// </summary>
        public void LoadAddress()
        {
            Address1.Load =
            Address2.Load =
            Address3.Load =
            AddressState.Load =
            City.Load =
            Country.Load =
            PostalCode.Load =

            Company.MailingAddress1.Load =
            Company.MailingAddress2.Load =
            Company.MailingAddress3.Load =
            Company.MailingAddressCity.Load =
            Company.MailingAddressCountry.Load =
            Company.MailingAddressPostalCode.Load =
            Company.MailingAddressState.Load =
            true;
        }
        #endregion
    }
}
