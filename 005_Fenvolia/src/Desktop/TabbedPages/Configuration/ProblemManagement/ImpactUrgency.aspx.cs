/*
 * Code-behind holding only the impact and urgency configuration control, with no page logic.
 */
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ProblemManagement
{
    public class ImpactUrgency : LicensedPageBase
    {
        protected global::Fenvolia.Desktop.UserControls.Configuration.ImpactUrgency uxImpactUrgency;
    }
}
