/*
 * Holds one integer weight per priority level, defaulting to 20, 15, 10, 5 and 1 from Emergency
 * down to Suspend; code in the assembly may overwrite them.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class LoadBalanceWeightConfig
	{
		internal int emergency =	20;
		internal int high =			15;
		internal int medium =		10;
		internal int low =			 5;
		internal int suspended =			 1;

		public int Emergency
		{
			get
			{
				return emergency;
			}
		}

		public int High
		{
			get
			{
				return high;
			}
		}

		public int Medium
		{
			get
			{
				return medium;
			}
		}

		public int Low
		{
			get
			{
				return low;
			}
		}

		public int Suspend
		{
			get
			{
				return suspended;
			}
		}
	}
}
