using System.Web;
using System.Net.Mail;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Facade.AgentServices.Survey
{
    /// <summary>
    /// Checks incidents in the database for surveys waiting to be sent to the customer.
    /// </summary>
    public class SurveySender
    {
        /// <summary>
        /// 설문지 발송자 객체 초기화
        /// </summary>
        public SurveySender()
        {
        }

        /// <summary>
        /// Each run creates a fresh handler and disposes it as soon as Send returns or throws.
        /// </summary>
        public static void Execute()
        {
            using (SurveyRequestHandler serviceSimple = new SurveyRequestHandler())
            {
                serviceSimple.Send();
            }
        }
    }
}
