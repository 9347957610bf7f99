/*
 * Holds custom field settings as read-only properties: whether the feature is enabled, the tab
 * name, and whether values are inherited on hierarchies. Only the tab name has an initializer,
 * "Custom"; both flags start false.
 */
namespace Fenvolia.cSupport.Data.Proxy.Config
{
    /// <summary>
    /// Summary description for CustomFieldsConfig.
    /// </summary>
    public class CustomFieldsConfig
    {
        internal bool enabled;
        internal string tabName = "Custom";

        internal bool inheritCustomFieldValuesOnHierarchies;

        #region Configurable Members

        public bool Enabled
        {
            get { return this.enabled; }
        }

        public string TabName
        {
            get { return this.tabName; }
        }

        public bool InheritCustomFieldValuesOnHierarchies
        {
            get { return this.inheritCustomFieldValuesOnHierarchies; }
        }

        #endregion
    }
}
