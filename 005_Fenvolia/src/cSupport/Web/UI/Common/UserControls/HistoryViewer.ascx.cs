/*
 * Shows a paged grid of history entries for one incident, problem, change or other supported
 * entity, and offers helpers that format owner names, worked time and note links. The entity's
 * identifier, number, type, history kind and edit flag sit in nullable fields backed by ViewState,
 * so values set on the first request still hold on postbacks. LoadHistory binds the grid to the
 * object data source, whose Selecting handler copies those settings into the parameters of Select
 * and SelectCount.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Services;
using System.Collections.Generic;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public class HistoryViewer : System.Web.UI.UserControl
    {
        private int? _entityIdentifier=null;
        private string _entityNumber=null;
        private SupportedHistoryEntities? _entityType=null;
        private HistoryTypes? _historyType=null;
        private bool? _editWorkHistory;
        private int? _serviceContractIdentifier = null;

        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxFenvoliaGridView_History;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSourceHistory;

        /// <summary>
        /// The field caches the ViewState value after the first read, and an unset identifier reads
        /// as 0. The setter writes the field and ViewState together.
        /// </summary>
        public int EntityIdentifier
        {
            get
            {
                if (!_entityIdentifier.HasValue && this.ViewState["EntityIdentifier"]!=null)
                {
                    _entityIdentifier = (int)this.ViewState["EntityIdentifier"];
                }
                return _entityIdentifier ?? 0;
            }
            set
            {
                this.ViewState["EntityIdentifier"] = _entityIdentifier = value; 
            }
        }

        public string EntityNumber
        {
            get
            {
                if (_entityNumber == null && this.ViewState["EntityNumber"] != null)
                {
                    _entityNumber = (string)this.ViewState["EntityNumber"];
                }
                return _entityNumber; 
            }
            set 
            {
                this.ViewState["EntityNumber"] = value;
                _entityNumber = value; 
            }
        }

        /// <summary>
        /// Stored in ViewState as an int and cast back. With nothing stored, the getter returns the
        /// enum value 0.
        /// </summary>
        public SupportedHistoryEntities EntityType
        {
            get
            {
                if (!_entityType.HasValue && this.ViewState["EntityType"] != null)
                {
                    _entityType = (SupportedHistoryEntities) (int) this.ViewState["EntityType"];
                }
                return _entityType?? 0;
            }
            set
            {
                _entityType = value;
                this.ViewState["EntityType"]=(int)_entityType.Value; 
            }
        }

        public HistoryTypes HistoryType
        {
            get
            {
                if (!_historyType.HasValue && this.ViewState["HistoryType"] != null)
                {
                    _historyType = (HistoryTypes)(int)this.ViewState["HistoryType"];
                }
                return _historyType ?? 0;
            }
            set
            {
                _historyType = value;
                this.ViewState["HistoryType"] = (int)_historyType.Value; 
            }
        }

        /// <summary>
        /// Reads as false when never set.
        /// </summary>
        public bool EditWorkHistory
        {
            get 
            {
                if (!_editWorkHistory.HasValue && this.ViewState["EditWorkHistory"] != null)
                {
                    _editWorkHistory = (bool)this.ViewState["EditWorkHistory"];
                }
                return _editWorkHistory ?? false;
            }
            set
            {
                this.ViewState["EditWorkHistory"] = _editWorkHistory = value;
            }
        }

        public int ServiceContractEntityIdentifier
        {
            get
            {
                if (!_serviceContractIdentifier.HasValue && this.ViewState["ServiceContractEntityIdentifier"] != null)
                {
                    _serviceContractIdentifier = (int)this.ViewState["ServiceContractEntityIdentifier"];
                }
                return _serviceContractIdentifier ?? 0;
            }
            set
            {
                this.ViewState["ServiceContractEntityIdentifier"] = _serviceContractIdentifier = value;
            }
        }


        protected override void OnInit(EventArgs e)
        {
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            LiteralControl styleInclude = new LiteralControl(string.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>", this.ResolveUrl("HistoryViewer.ascx.css"), Environment.NewLine));
            // Inserted at the start of the head, so stylesheets later in the head come after it
            // and can override its rules at equal specificity.
            this.Page.Header.Controls.AddAt(0, styleInclude);

            base.OnInit(e);
        }

        public void LoadHistory()
        {
            // Binds when either key is set. EntityNumber is compared only with the empty string,
            // so a null number counts as set even when the identifier is 0.
            if (EntityIdentifier!=0 || EntityNumber != string.Empty)
            {
                uxFenvoliaGridView_History.DataSourceID = "uxObjectDataSourceHistory";
                uxFenvoliaGridView_History.DataBind();
            }
        }

        #region Select Methods

        public List<IHistoryContainer> Select(int startRowIndex, int maximumRows, int entryID, string entityNumber, int entityType, int historyType)
        {
            // Paging arguments pass straight to the service. The int type codes are cast to the
            // enums without a range check.
            return HistoryCollectionService.Get(entryID, entityNumber, (SupportedHistoryEntities)entityType, (HistoryTypes)historyType, startRowIndex, maximumRows);
        }

        public int SelectCount(int entryID, string entityNumber, int entityType, int historyType)
        {
            return HistoryCollectionService.GetCount(entryID, entityNumber, (SupportedHistoryEntities)entityType, (HistoryTypes)historyType);
        }

        public string GetOwnerName(string ownerName, bool isNew)
        {
            // An empty owner name and a new entry both show as "System". A null name is not equal
            // to the empty string and is returned as null.
            if (ownerName == string.Empty || isNew)
            {
                return "System";
            }
            return ownerName;
        }

        /// <summary>
        /// Example: 135 gives "2 Hr(s)  15 Min(s)", 45 gives "0 Hr(s)  45 Min(s)" and 0 gives an
        /// empty string. Integer division truncates toward zero, so -75 gives "-1 Hr(s)  -15
        /// Min(s)".
        /// </summary>
        public string ProcessTimeWorked(int timeWorked)
        {
            System.Text.StringBuilder output = new System.Text.StringBuilder();
            if (timeWorked == 0)
            {
                return "";
            }
            output.Append((timeWorked / 60).ToString() + " Hr(s)");
            output.Append("  ");
            output.Append((timeWorked % 60).ToString() + " Min(s)");
            return output.ToString();
        }

        #endregion

        public string GetHistoryNoteLink()
        {
            if (this.EditWorkHistory)
            {
                // Reads the backing field, not the EntityType property, so EntityType must have
                // been set or read earlier in this request. If the field is still null, Value
                // throws InvalidOperationException.
                switch (this._entityType.Value)
                {
                    case SupportedHistoryEntities.Incident:
                        return string.Format("~/Incident/dialogs/EditWorkHistoryNote.aspx?IncidentNumber={0}&ServiceContractIdentifier={1}&Type=",this.EntityNumber, this.ServiceContractEntityIdentifier);
                    case SupportedHistoryEntities.Problem:
                        // Unlike the incident and change pages, the problem page gets no service
                        // contract identifier.
                        return string.Format("~/Problem/dialogs/EditWorkHistoryNote.aspx?ProblemNumber={0}&Type=",this.EntityNumber);
                    case SupportedHistoryEntities.Change:
                        return string.Format("~/Change/dialogs/EditWorkHistoryNote.aspx?ChangeNumber={0}&ServiceContractIdentifier={1}&Type=",this.EntityNumber, this.ServiceContractEntityIdentifier);
                }
            }
            // Reached when editing is off or the entity type has no edit page. Every link returned
            // here ends with an empty Type= value.
            return "~/Common/dialogs/ViewHistoryNote.aspx?Type=";
        }

        protected void uxObjectDataSourceHistory_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Assigned through the indexer, so these values replace any parameter values the data
            // source already holds.
            e.InputParameters["entryID"] = EntityIdentifier;
            e.InputParameters["entityNumber"] = EntityNumber;
            e.InputParameters["entityType"] = (int)EntityType;
            e.InputParameters["historyType"] = (int)HistoryType;
        }
    }
}
