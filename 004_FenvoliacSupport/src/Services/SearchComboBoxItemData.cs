/*
 * Plain data holder of four settable string properties, with no validation or behavior.
 */
namespace Fenvolia.cSupport.Services {
    public class SearchComboBoxItemData {
        public string Text { get; set; }
        public string Value { get; set; }
        public string ToolTip { get; set; }
        public string CssClass { get; set; }
    }
}
