namespace Fenvolia.Common.userControls
{
    public partial class CustomerOrCompanyOrRepInfo
    {
        protected AssigneeInfo uxAssigneeInfo;

        protected CustomerInfo uxCustomerInfo;

        protected CompanyInfo uxCompanyInfo;
    }
}
