/*
 * Holds an enabled flag and three rights lists. The properties return the live ArrayList
 * instances, so callers that add or remove items change this configuration directly.
 */
using System.Collections;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class GroupSecurityConfig
	{
		internal bool enabled;

		public bool Enabled
		{
			get
			{
				return enabled;
			}
		}

		internal ArrayList closeRights = new ArrayList();
		internal ArrayList changeRights = new ArrayList();
		internal ArrayList routeRights = new ArrayList();

		public ArrayList CloseRights
		{
			get
			{
				return closeRights;
			}
		}

		public ArrayList ChangeRights
		{
			get
			{
				return changeRights;
			}
		}

		public ArrayList RouteRights
		{
			get
			{
				return routeRights;
			}
		}
	}
}
