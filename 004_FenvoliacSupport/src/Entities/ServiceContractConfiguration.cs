/*
 * Configuration entity for service contracts. Its one addition to the generated base is the custom
 * number flag, kept in an internal field and exposed publicly as read-only.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Summary description for ServiceContractConfiguration.
	/// </summary>
	public class ServiceContractConfiguration : Generated.ServiceContractConfigurationBase
	{
        /// <summary>
        /// Internal, so code in this assembly can set it directly; callers outside it can only read
        /// it through CustomNumberEnabled.
        /// </summary>
        internal bool customNumberEnabled;

		public ServiceContractConfiguration() : base(0) { }
		
		public ServiceContractConfiguration(int identifier)
			: base(identifier, new ServiceContractConfigurationLoadSpan(false))
		{
		}
		
		public ServiceContractConfiguration(int identifier, ServiceContractConfigurationLoadSpan serviceContractConfigurationLoadSpan)
			: base(identifier, serviceContractConfigurationLoadSpan)
		{
		}

		#region Methods

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion
		
		
		#region Properties

        public bool CustomNumberEnabled
        {
            get { return customNumberEnabled; }
        }

		#endregion
	}
}
