using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// SupportCenters Service responsible for managing support centers.
	/// </summary>
	public class SupportCentersService
	{
        #region Constructor
        /// <summary>
		/// Default constructor.
		/// </summary>
		private SupportCentersService()
		{
		}
		#endregion // Constructor
		
		#region Public Methods


		/// <summary>
		/// This method will return an identifiable support center collection.
		/// </summary>
		/// <returns>an identifiable support center collection.</returns>
		public static SupportCenterCollection Get()
		{
			// The class has only static members, and the private constructor prevents instances.
			// Each call opens its own proxy, and the using block disposes it even when returning
			// from inside.
			using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
			{
				return supportCenterProxy.Get();
			}
		}


		/// <summary>
		/// This method will return a support center.
		/// </summary>
		/// <param name="identifier">the identifier of the support center.</param>
		/// <returns>the support center for the supplied identifier.</returns>
		public static SupportCenter Get(int identifier)
		{
			using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
			{
				return supportCenterProxy.Get(identifier);
			}
		}

		/// <summary>
		/// This method will return a support center.
		/// </summary>
		/// <param name="repIdentifier">the identifier of the rep for which you need a support center.</param>
		/// <returns>the support center for the supplied rep identifier.</returns>
		public static SupportCenter GetForSupportRepresentative(int repIdentifier)
		{
			using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
			{
				return supportCenterProxy.GetForSupportRepresentative(repIdentifier);
			}
		}

		/// <summary>
		/// This method will return the default support center.
		/// </summary>
		/// <returns>the default support center.</returns>
		public static SupportCenter GetDefault()
		{
			using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
			{
				return supportCenterProxy.GetDefault();
			}
		}

		/// <summary>
		/// This method will save a support center.
		/// </summary>
		/// <param name="supportCenter">the support center to save.</param>
		/// <param name="members">the members of the support center.</param>
		public static void Save(SupportCenter supportCenter, int[] members)
		{
			using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
			{
				supportCenterProxy.Save(supportCenter, members);
			}
		}

        /// <summary>
        /// This method will delete a support center.
		/// </summary>
		/// <param name="supportCenter">the support center to delete.</param>
		public static void Delete(SupportCenter supportCenter)
		{
			// A null support center throws NullReferenceException here, before any proxy is
			// opened.
			Delete(supportCenter.Identifier);
		}

		/// <summary>
		/// This method will delete a support center.
		/// </summary>
		/// <param name="identifier">the support center to delete.</param>
        public static void Delete(int identifier)
        {
            using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
            {
                supportCenterProxy.Delete(identifier);
            }
        }
		#endregion
	}
}
