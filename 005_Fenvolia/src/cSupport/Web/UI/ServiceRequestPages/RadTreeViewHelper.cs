/*
 * Computes and displays cost totals for a Telerik RadTreeView of service catalog entries and their
 * products. Each node's Category string holds fields separated by ":|:" and read by position:
 * index 0 marks the kind, 1 the name, 4 an additional cost, 5 an entry id and 6 a highlight flag.
 * SetRootText walks the whole tree from a root through GetTotalCost, which adds into one shared
 * TotalCost object, then writes the sum into the root's Text and its "textLabel" Label.
 * PreviewItem separately holds one priced line with its own total rule.
 */
using System;
using System.Collections.Generic;
using Telerik.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI;
using static Fenvolia.cSupport.Entities.ServiceCatalogEntry;

namespace Fenvolia.cSupport.Web.UI.ServiceRequestPages
{
    public static class RadTreeViewHelper
    {
        /// <summary>
        /// Follows ParentNode links recursively until it reaches a node with no parent, so a node
        /// that is already a root returns itself.
        /// </summary>
        public static RadTreeNode GetRootNode(RadTreeNode node)
        {
            if (node.ParentNode == null)
                return node;

            return GetRootNode(node.ParentNode);
        }

        /// <summary>
        /// Depth-first sum that changes and returns the same totalCost instance, so callers start
        /// from a new TotalCost. Product nodes are treated as leaves and their children are not
        /// visited.
        /// </summary>
        public static TotalCost GetTotalCost(RadTreeNode node, TotalCost totalCost, List<ServiceCatalogEntryProduct> serviceCatalogEntryProducts)
        {
            string[] category = node.Category.Split(new string[] { ":|:" }, StringSplitOptions.None);
            bool isProduct = category[0] == "IsProduct";

            if (isProduct)
            {
                if (node.Checked)
                {
                    // A product's parent must be an entry node whose category has at least six
                    // fields, because index 5 supplies the entry id used with the node's Value to
                    // find the product.
                    var parentCategory = node.ParentNode.Category.Split(new string[] { ":|:" }, StringSplitOptions.None);
                    var scEntryId = Int32.Parse(parentCategory[5]);
                    int tpId = Int32.Parse(node.Value);
                    ServiceCatalogEntryProduct serviceCatalogEntryProduct = serviceCatalogEntryProducts.Find(s => (s.ServiceCatalogEntryId == scEntryId) && (s.TemplateProductId == tpId));
                    // The quantity is stored as text and is parsed here; only product nodes add to
                    // itemCount.
                    totalCost.itemCount += double.Parse(serviceCatalogEntryProduct.QuantityConverted);
                    totalCost.Cost += (double)serviceCatalogEntryProduct.TotalAmount;
                }
            }
            else
            {
                // Children are visited even when this node is unchecked, so checked descendants
                // still count. For example, an unchecked parent costing 10 with a checked child
                // costing 5 adds 5.
                if (node.Checked)
                    totalCost.Cost += double.Parse(category[4]);

                foreach (RadTreeNode t in node.Nodes)
                    GetTotalCost(t, totalCost, serviceCatalogEntryProducts);
            }

            return totalCost;
        }

        public static void SetRootText(RadTreeNode rootNode, List<ServiceCatalogEntryProduct> serviceCatalogEntryProducts)
        {
            var totalCost = GetTotalCost(rootNode, new TotalCost(), serviceCatalogEntryProducts);
            var category = rootNode.Category.Split(new string[] { ":|:" }, StringSplitOptions.None);
            // The fourth and sixth fields must parse as a decimal and a bool, or Parse throws.
            decimal additionalCost = decimal.Parse(category[4]);
            bool isHighlight = bool.Parse(category[6]);
            // For example, highlight true, name "Laptop", additional cost 25 and total 40 give "*
            // Laptop ($25.00) (Total Cost: $40.00)", with the currency format taken from the
            // current culture.
            rootNode.Text = string.Format("{0}{1}{2}(Total Cost: {3:C})", isHighlight ? "* " : string.Empty
                                             , category[1], additionalCost > 0 ? string.Format(" ({0:C}) ", additionalCost) : " ", totalCost.Cost);

            var rootNodeLabel = (Label)rootNode.FindControl("textLabel");

            // For link roots, the label leaves out the highlight marker and the name, and shows
            // only the costs.
            if (category[0] == "IsLink")
                rootNodeLabel.Text = string.Format("{0}(Total Cost: {1:C})", additionalCost > 0 ? string.Format(" ({0:C}) ", additionalCost) : " ", totalCost.Cost);
            else
                rootNodeLabel.Text = rootNode.Text;
        }

        /// <summary>
        /// When showCustomFields is true, appends an indicator image with a fixed ID to the node's
        /// controls. Otherwise the node is left unchanged.
        /// </summary>
        public static void AddToolTip(Control node, string name, string description, bool hasToolTipImage, int entryIdentifier, int entryImageIdentifier, bool showCustomFields, bool isFirefoxOrSafari, List<string> dependencies)
        {
            if (showCustomFields)
            {
                Image customFieldsImage = new Image()
                {
                    ID = "customFieldsImage",
                    ImageAlign = isFirefoxOrSafari ? ImageAlign.AbsMiddle : ImageAlign.Middle,
                    ImageUrl = "Images/CustomFieldsNotFinished.png",
                    AlternateText = "Required custom fields not completed",
                    ToolTip = "Required custom fields not completed"
                };
                customFieldsImage.Style.Add(HtmlTextWriterStyle.PaddingLeft, "5px");
                customFieldsImage.Style.Add(HtmlTextWriterStyle.Cursor, "pointer");
                node.Controls.Add(customFieldsImage);
            }
        }
    }

    /// <summary>
    /// Accumulator passed through GetTotalCost: Cost sums money and itemCount sums product
    /// quantities.
    /// </summary>
    public class TotalCost
    {
        public double Cost { get; set; }
        public double itemCount { get; set; }

        public TotalCost()
        {
            Cost = 0.0;
            itemCount = 0.0;
        }
    }

    public class PreviewItem
    {
        private string _name = String.Empty;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _serviceType = String.Empty;
        public string ServiceType
        {
            get { return _serviceType; }
            set { _serviceType = value; }
        }
        private double _associatedCost = 0.0;
        public double AssociatedCost
        {
            get { return _associatedCost; }
            set { _associatedCost = value; }
        }

        private double _quantity;
        public double Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private double _rate;
        public double Rate
        {
            get { return _rate; }
            set { _rate = value; }
        }

        /// <summary>
        /// Product lines are priced as Quantity times Rate, so 3 at 2.5 gives 7.5. Any other
        /// service type uses AssociatedCost.
        /// </summary>
        public double Total
        { get { return ServiceType == "Product" ? (Quantity * Rate) : AssociatedCost; } }

        public PreviewItem()
        {
            //empty constructor for serialization to work
        }

        public PreviewItem(string name, string serviceType, double associatedCost, double quantity, double rate)
        {
            Name = name;
            AssociatedCost = associatedCost;
            ServiceType = serviceType;
            Quantity = quantity;
            Rate = rate;
        }
    }
}
