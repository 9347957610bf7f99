/*
 * Holds the enabled flag and routing method for location-based routing, both set internally.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class LocationBasedRoutingConfig
	{
		internal bool enabled;
		internal RoutingMethod method;
		
		public bool Enabled
		{
			get
			{
				return enabled;
			}
		}
		
		public RoutingMethod Method
		{
			get
			{
				return method;
			}
		}
	}
}
