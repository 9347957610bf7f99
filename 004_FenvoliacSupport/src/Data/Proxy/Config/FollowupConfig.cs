/*
 * Holds follow-up settings, read-only to callers: disabled by default, with the message "Please
 * followup" and Days set to 1 until assigned.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class FollowupConfig
	{
		internal bool enabled;
		internal string message = "Please followup";
		internal int days = 1;

		#region Configurable Members

		public bool Enabled
		{
			get { return this.enabled; }
		}

		public string Message
		{
			get { return this.message; }
		}

		public int Days
		{
			get { return this.days; }
		}

		#endregion
	}
}
