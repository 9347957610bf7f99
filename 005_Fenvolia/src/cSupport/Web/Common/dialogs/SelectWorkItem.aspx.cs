/*
 * Configures a work item picker dialog from query string values and returns the chosen item
 * identifiers to client script. Each property reads one query string key and falls back to a
 * default when the key is missing or empty. Page_Load pushes these values into the picker control,
 * sets the titles and marks any pre-selected items. The OK handler joins the selected identifiers
 * into a comma-separated list and emits a doReturn call that also carries both entity types as
 * numbers.
 */
#region Using Directives

using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;

#endregion Using Directives

namespace Fenvolia.cSupport.Web.Common.dialogs
{
    public class SelectWorkItem : LicensedPageBase
    {
        protected WorkItemSelect uxWorkItemSelect;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager;
        protected HtmlGenericControl uxDiv_Header;
        protected UpdatePanel UpdatePanel;
        protected Panel uxPanel_ExistingServiceContract;
        protected Button uxButton_OK;
        protected Button uxButton_Cancel;

        #region Properties

        /// <summary>
        /// A missing or empty value gives EntityTypes.None, and a non-numeric one makes int.Parse
        /// throw. The cast does not check that the number matches a defined member.
        /// </summary>
        public EntityTypes ParentEntityType
        {
            get
            {
                EntityTypes returnEntity = EntityTypes.None;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["ParentEntityType"]))
                {
                    returnEntity = (EntityTypes)int.Parse(Page.Request.QueryString["ParentEntityType"]);
                }
                return returnEntity;
            }
        }

        public EntityTypes ChildrenEntityType
        {
            get
            {
                EntityTypes returnEntity = EntityTypes.None;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["ChildrenEntityType"]))
                {
                    returnEntity = (EntityTypes)int.Parse(Page.Request.QueryString["ChildrenEntityType"]);
                }
                return returnEntity;
            }
        }

        /// <summary>
        /// Unlike the filter flags below, this defaults to true. Boolean.Parse accepts "true" or
        /// "false" in any letter case and throws on anything else.
        /// </summary>
        public bool IsMultiSelect
        {
            get
            {
                bool returnMultiSelect = true;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["IsMultiSelect"]))
                {
                    returnMultiSelect = Boolean.Parse(Page.Request.QueryString["IsMultiSelect"]);
                }
                return returnMultiSelect;
            }
        }

        /// <summary>
        /// The Filter flags each default to false when their key is absent. They and the key values
        /// below are passed through to the picker unchanged.
        /// </summary>
        public bool FilterStatus
        {
            get
            {
                bool returnMultiSelect = false;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterStatus"]))
                {
                    returnMultiSelect = Boolean.Parse(Page.Request.QueryString["FilterStatus"]);
                }
                return returnMultiSelect;
            }
        }

        public bool FilterCustomer
        {
            get
            {
                bool returnMultiSelect = false;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterCustomer"]))
                {
                    returnMultiSelect = Boolean.Parse(Page.Request.QueryString["FilterCustomer"]);
                }
                return returnMultiSelect;
            }
        }

        public bool FilterCompany
        {
            get
            {
                bool returnMultiSelect = false;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterCompany"]))
                {
                    returnMultiSelect = Boolean.Parse(Page.Request.QueryString["FilterCompany"]);
                }
                return returnMultiSelect;
            }
        }

        public bool FilterCategory
        {
            get
            {
                bool returnMultiSelect = false;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterCategory"]))
                {
                    returnMultiSelect = Boolean.Parse(Page.Request.QueryString["FilterCategory"]);
                }
                return returnMultiSelect;
            }
        }

        /// <summary>
        /// Returns 0 when the key is absent, and throws on a non-numeric value.
        /// </summary>
        public int FilterStatusKey
        {
            get
            {
                int status = 0;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterStatusKey"]))
                {
                    status = Int32.Parse(Page.Request.QueryString["FilterStatusKey"]);
                }
                return status;
            }
        }

        public int FilterKey
        {
            get
            {
                int status = 0;
                if (!String.IsNullOrEmpty(Page.Request.QueryString["FilterKey"]))
                {
                    status = Int32.Parse(Page.Request.QueryString["FilterKey"]);
                }
                return status;
            }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Runs on every request, postbacks included, so the picker is configured again before
        /// button events read its selection.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            uxWorkItemSelect.ParentEntityType = ParentEntityType;
            uxWorkItemSelect.ChildrenEntityType = ChildrenEntityType;
            uxWorkItemSelect.MultipleSelect = IsMultiSelect;
            uxWorkItemSelect.FilterStatus = FilterStatus;
            uxWorkItemSelect.FilterCustomer = FilterCustomer;
            uxWorkItemSelect.FilterCompany = FilterCompany;
            uxWorkItemSelect.FilterCategory = FilterCategory;
            uxWorkItemSelect.FilterStatusKey = FilterStatusKey;
            uxWorkItemSelect.FilterKey = FilterKey;

            // The title is the enum name plus "s". A value with no named member prints as its
            // number, giving for example "Select 5s".
            Title = String.Format("Dialog - Select {0}s", ChildrenEntityType.ToString());
            uxDiv_Header.InnerText = String.Format("Select {0}s", ChildrenEntityType.ToString());

            // Empty entries are skipped, so "12,,15," marks only "12" and "15" as pre-selected.
            if (Page.Request.QueryString["PreSelectedIDs"] != null && Page.Request.QueryString["PreSelectedIDs"] != "")
            {
                String[] preSelectedIDs = Page.Request.QueryString["PreSelectedIDs"].Split(',');
                foreach (String id in preSelectedIDs)
                {
                    if (id != "")
                    {
                        uxWorkItemSelect.InsertPreSelectedWorkItem(id);
                    }
                }
            }
        }

        /// <summary>
        /// Each identifier is written with a trailing comma, and the last one is trimmed. Items 3
        /// and 7 with parent type 2 and child type 4 give doReturn('3,7', 2, 4). With nothing
        /// selected the first argument is ''.
        /// </summary>
        protected void uxButton_OK_Click(object sender, EventArgs e)
        {
            StringBuilder workItemIDs = new StringBuilder();
            foreach (IWorkItem workItem in uxWorkItemSelect.SelectedWorkItems)
            {
                workItemIDs.AppendFormat("{0},", workItem.Identifier.ToString());
            }

            // Registering through ScriptManager lets the script run even when the click is a
            // partial postback from inside the UpdatePanel.
            ScriptManager.RegisterClientScriptBlock(
                Page,
                GetType(),
                "doReturnFunction",
                String.Format("doReturn('{0}', {1}, {2});",
                    workItemIDs.ToString().TrimEnd(','),
                    (int)ParentEntityType,
                    (int)ChildrenEntityType),
                true);
        }

        #endregion Events

    }
}
