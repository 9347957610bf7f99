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

        protected void uxButton_DurationCount_Click(object sender, EventArgs e)
        {
        }
}
}
