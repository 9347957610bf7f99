using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Lists the purchases associated with a work item (incident, problem or change) and lets one
    /// be selected, as the work history dialog does to charge time against a purchase line item.
    /// The work item is kept in hidden fields, so it survives postbacks.
    /// </summary>
    public partial class AssociatedPurchasesViewer : UserControl
    {
        /// <summary>
        /// Raised when the user selects another purchase.
        /// </summary>
        public event EventHandler SelectionChanged;

        #region Public Properties

        /// <summary>
        /// The type of the work item: EntityTypes.Incident, EntityTypes.Problem or EntityTypes.Change.
        /// </summary>
        public EntityTypes EntityType
        {
            get { return int.Parse(uxHiddenField_EntityType.Value); }
            set { uxHiddenField_EntityType.Value = ((int)value).ToString(); }
        }

        /// <summary>
        /// The identifier of the work item.
        /// </summary>
        public int EntityId
        {
            get { return int.Parse(uxHiddenField_EntityId.Value); }
            set { uxHiddenField_EntityId.Value = value.ToString(); }
        }

        /// <summary>
        /// The number of the work item.
        /// </summary>
        public string EntityNumber
        {
            get { return uxHiddenField_EntityNumber.Value; }
            set { uxHiddenField_EntityNumber.Value = value; }
        }

        /// <summary>
        /// The work item whose purchases are listed; null when the type is none of the three.
        /// </summary>
        public EntityBase Entity
        {
            get
            {
                switch ((int)EntityType)
                {
                    case EntityTypes.Incident:
                        return new Incident(EntityId);
                    case EntityTypes.Problem:
                        return new Problem(EntityId);
                    case EntityTypes.Change:
                        return new Change(EntityId);
                }
                return null;
            }
        }

        /// <summary>
        /// The selected purchase; an unsaved purchase when none is selected.
        /// </summary>
        public Purchase SelectedPurchase
        {
            get
            {
                return uxGridView_Purchases.SelectedDataKey == null
                    ? new Purchase()
                    : new Purchase((int)uxGridView_Purchases.SelectedDataKey.Value);
            }
        }

        #endregion

        #region Page Events

        /// <summary>
        /// Lists the work item's purchases the rep may see, leaving out those pending approval.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (uxGridView_Purchases.Rows.Count > 0 || String.IsNullOrEmpty(uxHiddenField_EntityId.Value))
            {
                return;
            }

            PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
            loadSpan.Number.Load = true;
            loadSpan.IsPendingApproval.Load = true;
            loadSpan.ApprovalState.Load = true;
            loadSpan.Status.Label.Load = true;
            uxGridView_Purchases.DataSource = PurchaseCollectionService.GetEntityAssociatedPurchases(Entity, loadSpan, new EntityQuery(), true, true);
            uxGridView_Purchases.DataBind();
        }

        protected void uxGridView_Purchases_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(this, e);
            }
        }

        #endregion
    }
}
