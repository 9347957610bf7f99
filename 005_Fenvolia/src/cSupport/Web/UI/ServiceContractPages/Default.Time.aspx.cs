using System;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    public partial class Default : LicensedPageBase
    {
        private bool _allowEdit = true;
        private string previousDurationLabel = string.Empty;
        string statusIds = string.Empty;

        /// <summary>
        /// Builds a clock time on today's date by adding the hour and minute parts of time to
        /// midnight. A zero part is skipped, so a time with both parts zero returns midnight today.
        /// </summary>
        private DateTime GetTime(int time)
        {
            DateTime mytime = DateTime.Today;
            if (GetHours(time) != 0)
            {
                mytime = mytime.AddHours(GetHours(time));
            }

            if (GetMinutes(time) != 0)
            {
                mytime = mytime.AddMinutes(GetMinutes(time));
            }

            return mytime;
        }

        /// <summary>
        /// The hour part of a time of day kept as an HHMM number: 1730 gives 17.
        /// </summary>
        private int GetHours(int time)
        {
            return time / 100;
        }

        /// <summary>
        /// The minute part of a time of day kept as an HHMM number: 1730 gives 30.
        /// </summary>
        private int GetMinutes(int time)
        {
            return time % 100;
        }

        /// <summary>
        /// A clock time as the HHMM number the contract keeps: 17:30 gives 1730.
        /// </summary>
        private int SetHoursMinutes(DateTime time)
        {
            return time.Hour * 100 + time.Minute;
        }

        /// <summary>
        /// The post of a new contract type or duration count type (the lists post through this
        /// hidden button): Page_Load's InitializeUI, which runs on every post, shows the count, date
        /// and entity fields of the kind chosen, so the click itself has nothing more to do.
        /// </summary>
        protected void uxButton_DurationCount_Click(object sender, EventArgs e)
        {
        }
}
}
