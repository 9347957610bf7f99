using System;
using System.Collections.Generic;

using Fenvolia.cSupport.AgentManager;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Facade.AgentServices.Survey;

namespace Fenvolia.cSupport.SurveyAgentManager
{
	/// <summary>
	/// "c.Survey Agent Manager" (cSurveyAgentMgr): the survey agent of the agents page. While
	/// surveys are in use it sends the requests that are due on the survey agent's interval, or
	/// daily at its start time. The handler has no error event: a failed run is published whole.
	/// </summary>
	public class SurveyAgentService : AgentServiceBase
	{
		public const string Name = "cSurveyAgentMgr";

		public SurveyAgentService()
			: base(Name)
		{
		}

		protected override IList<AgentJob> CreateJobs()
		{
			return new List<AgentJob>
			{
				new AgentJob("Survey", () => SysConfig.Survey.Enabled, () => SysConfig.Agent.SurveyAgentThreshold, () => SysConfig.Agent.SurveyAgentStartTime, SurveySender.Execute),
			};
		}
	}
}
