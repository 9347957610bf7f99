/*
 * Holds two survey flags, enabled and question editing, set within the assembly and read-only
 * outside it.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class SurveyConfig
	{
		#region Private Members
		internal bool enabled;
		internal bool questionEditEnabled;
		#endregion

		#region Public Accessors
		public bool Enabled
		{
			get
			{
				return enabled;
			}
		}

		public bool QuestionEditEnabled
		{
			get
			{
				return questionEditEnabled;
			}
		}
		#endregion
	}
}
