/*
 * Runs a user control with three drop-down lists for impact, urgency and priority, and keeps them
 * consistent with the configured urgency/impact mappings. HandleLoad fills the impact and urgency
 * lists from every mapping and preselects the entries of the default mapping chosen by the work
 * item's type. When either list changes, HandleMappingListChange narrows the other list to the
 * values mapped to the chosen one, and once both are chosen it sets the priority from their
 * mapping. Index 0 of the impact and urgency lists is always a "Select" entry with value "0", and
 * the helpers read that index as "nothing chosen". The public properties read and write the
 * selections as entity objects or enum values.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Common.userControls
{
    public partial class UrgencyImpactPrioritySelect : System.Web.UI.UserControl
    {
        /// <summary>
        /// Read only in Page_Load to set the placeholder's visibility, so a change made after
        /// Page_Load takes effect on the next request.
        /// </summary>
        private bool _showImpactUrgencyFields = true;

        public Urgency UrgencyValue
        {
            // Builds a new Urgency from the selected value without loading its other properties;
            // with "Select" chosen this gives identifier 0.
            get 
            {
                return new Urgency(int.Parse(uxDropDownList_Urgency.SelectedValue)
                    ,new UrgencyLoadSpan(loadAllProperties: false));
            }
            // If the identifier is not in the list, for example a pending-deletion entry that
            // LoadUrgencies dropped, an item is appended from the value's Name so the selection
            // can still be shown.
            set
            {
                uxDropDownList_Urgency.ClearSelection();
                ListItem item = uxDropDownList_Urgency.Items.FindByValue(value.Identifier.ToString());
                if (item == null)
                {
                    item = new ListItem(value.Name, value.Identifier.ToString());
                    uxDropDownList_Urgency.Items.Add(item);
                }
                item.Selected = true;
            }
        }

        public Impact ImpactValue
        {
            // Same as UrgencyValue: a new Impact with only the identifier, and 0 when "Select" is
            // chosen.
            get 
            {
                return new Impact(int.Parse(uxDropDownList_Impact.SelectedValue)
                    , new ImpactLoadSpan(loadAllProperties: false)); 
            }
            // A missing identifier is appended as a new item, so the current impact is shown even
            // if the list was built without it.
            set
            {
                uxDropDownList_Impact.ClearSelection();
                ListItem item = uxDropDownList_Impact.Items.FindByValue(value.Identifier.ToString());
                if (item == null)
                {
                    item = new ListItem(value.Name, value.Identifier.ToString());
                    uxDropDownList_Impact.Items.Add(item);
                }
                item.Selected = true;
            }
        }

        public IncidentPriority PriorityValue
        {
            get 
            {
                //Priority in the list must match enums starting at 1
                return (IncidentPriority)uxDropDownList_Priority.SelectedIndex; 
            }
            // The setter finds the item by value while the getter reads the index, so each item's
            // value must equal its index, e.g. the third item has value "2".
            set
            {
                uxDropDownList_Priority.ClearSelection();
                // FindByValue returns null when no item has this value, so the value must already
                // be in the list or this line throws.
                uxDropDownList_Priority.Items.FindByValue(((int)value).ToString()).Selected = true;
            }
        }

        /// <summary>
        /// These three Enabled flags pass straight through to the lists and do not affect the
        /// placeholder that ShowImpactUrgencyFields controls.
        /// </summary>
        public bool UrgencyEnabled
        {
            get { return uxDropDownList_Urgency.Enabled; }
            set { uxDropDownList_Urgency.Enabled = value; }
        }

        public bool ImpactEnabled
        {
            get { return uxDropDownList_Impact.Enabled; }
            set { uxDropDownList_Impact.Enabled = value; }
        }

        public bool PriorityEnabled
        {
            get { return uxDropDownList_Priority.Enabled; }
            set { uxDropDownList_Priority.Enabled = value; }
        }

        public bool ShowImpactUrgencyFields
        {
            get { return _showImpactUrgencyFields; }
            set { _showImpactUrgencyFields = value; }
        }

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // The include key is shared by every instance, so a page with several of these
            // controls references the script file once.
            if (!this.Page.ClientScript.IsClientScriptIncludeRegistered("UrgencyImpactPrioritySelectJavascript"))
            {
                this.Page.ClientScript.RegisterClientScriptInclude("UrgencyImpactPrioritySelectJavascript",
                    ResolveClientUrl("~/Common/userControls/UrgencyImpactPrioritySelect.ascx.js"));
            }
            
            // The block key is per type, so on a page with several instances only the ClientID of
            // the first one to load is written.
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "UrgencyImpactPrioritySelectClientIdScript"))
            {
                // This is written on every request. It gives the client script this
                // control's ClientID plus an underscore, as a prefix for child element ids.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "UrgencyImpactPrioritySelectClientIdScript",
                    string.Format("var UIPS_ClientId = '{0}_';", this.ClientID), true);
            }

            // Hides or shows the impact and urgency fields together, while the priority list stays
            // outside this placeholder.
            uxPlaceHolder_ImpactUrgencyFields.Visible = ShowImpactUrgencyFields;
        }

        /// <summary>
        /// Call this to fill the impact and urgency lists for a work item. Problem, Change and
        /// Incident each take their default mapping from their own configuration section. For any
        /// other type the default mapping is a new empty one, and the current values are new empty
        /// entities.
        /// </summary>
        public void HandleLoad(EntityBase workItem)
        {
            // Name is needed for the item text, Position for the sorting in LoadUrgencies and
            // LoadImpacts, and PendingDeletion for filtering.
            UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan();
            loadSpan.Impact.Name.Load = true;
            loadSpan.Urgency.Name.Load = true;
            loadSpan.Priority.Load = true;
            loadSpan.Impact.PendingDeletion.Load = true;
            loadSpan.Urgency.PendingDeletion.Load = true;
            loadSpan.Impact.Position.Load = true;
            loadSpan.Urgency.Position.Load = true;

            // Get the mappings
            UrgencyImpactMappingCollection mappings = UrgencyImpactMappingCollectionService.Get(loadSpan);

            // Get the default mapping
            UrgencyImpactMapping defaultMapping = new UrgencyImpactMapping();

            Urgency defaultUrgency = new Urgency();
            Impact defaultImpact = new Impact();

            if (workItem is Problem)
            {
                defaultMapping = UrgencyImpactMappingService.Get(SysConfig.Problem.DefaultMapping.Identifier, loadSpan);
                // The work item's current urgency and impact only decide which pending-deletion
                // entries are kept. The selection comes from the default mapping.
                defaultUrgency = new Urgency((workItem as Problem).Urgency.Identifier);
                defaultImpact = new Impact((workItem as Problem).Impact.Identifier);
            }
            else if (workItem is Change)
            {
                defaultMapping = UrgencyImpactMappingService.Get(SysConfig.Change.DefaultMapping.Identifier, loadSpan);
                defaultUrgency = new Urgency((workItem as Change).Urgency.Identifier);
                defaultImpact = new Impact((workItem as Change).Impact.Identifier);
            }
            else if (workItem is Incident)
            {
                defaultMapping = UrgencyImpactMappingService.Get(SysConfig.Incident.Features.DefaultMapping.Identifier, loadSpan);
                defaultUrgency = new Urgency((workItem as Incident).Urgency.Identifier);
                defaultImpact = new Impact((workItem as Incident).Impact.Identifier);
            }

            // Both calls sort the same mappings collection in place, so LoadImpacts re-sorts it
            // after LoadUrgencies has ordered it by urgency.
            LoadUrgencies(mappings, defaultMapping, workItem.IsNew, defaultUrgency);

            LoadImpacts(mappings, defaultMapping, workItem.IsNew, defaultImpact);
        }

        /// <summary>
        /// Many mappings share an impact, so an impact is added only the first time it appears. An
        /// entry is appended first and then removed again if it is pending deletion and should not
        /// be offered.
        /// </summary>
        private void LoadImpacts(UrgencyImpactMappingCollection mappings, UrgencyImpactMapping defaultMapping, bool isNew, Impact currentImpact)
        {
            uxDropDownList_Impact.Items.Clear();
            uxDropDownList_Impact.Items.Add(new ListItem("Select", "0"));

            // Sorts the caller's collection in place, so the collection's order afterwards is by
            // impact position.
            mappings.Sort("Impact.Position ASC");
            foreach (UrgencyImpactMapping map in mappings)
            {
                // The check builds a new ListItem with the same text and value, so two impacts
                // with the same identifier but different names would both be added.
                if (!uxDropDownList_Impact.Items.Contains(new ListItem(map.Impact.Name, map.Impact.Identifier.ToString())))
                {
                    uxDropDownList_Impact.Items.Add(new ListItem(map.Impact.Name, map.Impact.Identifier.ToString()));

                    // The default impact is selected even when it is pending deletion, because
                    // this branch is tested before that one.
                    if (map.Impact == defaultMapping.Impact)
                    {
                        uxDropDownList_Impact.ClearSelection();
                        uxDropDownList_Impact.SelectedIndex = uxDropDownList_Impact.Items.Count - 1;
                    }
                    else if (map.Impact.PendingDeletion)
                    {
                        // && binds tighter than ||, and this branch runs only when the entry
                        // differs from the default (with == and != as opposites). So the entry is
                        // removed for a new work item, or when it is not the current impact.
                        // Example: an existing item whose impact is 7, with impact 7 pending
                        // deletion, keeps 7, while a new item drops it.
                        if (isNew && defaultMapping.Impact != map.Impact || currentImpact != map.Impact)
                        {
                            uxDropDownList_Impact.Items.RemoveAt(uxDropDownList_Impact.Items.Count - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors LoadImpacts for urgencies: same "Select" entry, dedup, default selection and
        /// pending-deletion rule, keyed on urgency position.
        /// </summary>
        private void LoadUrgencies(UrgencyImpactMappingCollection mappings, UrgencyImpactMapping defaultMapping, bool isNew, Urgency currentUrgency)
        {
            uxDropDownList_Urgency.Items.Clear();
            uxDropDownList_Urgency.Items.Add(new ListItem("Select", "0"));

            mappings.Sort("Urgency.Position ASC");
            foreach (UrgencyImpactMapping map in mappings)
            {
                if (!uxDropDownList_Urgency.Items.Contains(new ListItem(map.Urgency.Name, map.Urgency.Identifier.ToString())))
                {
                    uxDropDownList_Urgency.Items.Add(new ListItem(map.Urgency.Name, map.Urgency.Identifier.ToString()));

                    if (map.Urgency == defaultMapping.Urgency)
                    {
                        uxDropDownList_Urgency.ClearSelection();
                        uxDropDownList_Urgency.SelectedIndex = uxDropDownList_Urgency.Items.Count - 1;
                    }
                    else if (map.Urgency.PendingDeletion)
                    {
                        if (isNew && defaultMapping.Urgency != map.Urgency || currentUrgency != map.Urgency)
                        {
                            uxDropDownList_Urgency.Items.RemoveAt(uxDropDownList_Urgency.Items.Count - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both handlers pass the lists in the same order, and only the flag says which one
        /// changed.
        /// </summary>
        protected void uxDropDownList_Impact_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleMappingListChange(uxDropDownList_Impact, uxDropDownList_Urgency, true);
        }

        protected void uxDropDownList_Urgency_SelectedIndexChanged(object sender, EventArgs e)
        {
            HandleMappingListChange(uxDropDownList_Impact, uxDropDownList_Urgency, false);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Resets both lists to every impact and urgency that is not pending deletion, in position
        /// order, with nothing chosen. Unlike LoadImpacts, this keeps no pending-deletion entry for
        /// the current work item.
        /// </summary>
        private void PopulateMappingDropDownLists(DropDownList impactList, DropDownList urgencyList)
        {
            UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan();
            loadSpan.Impact.Name.Load = true;
            loadSpan.Urgency.Name.Load = true;
            loadSpan.Priority.Load = true;
            loadSpan.Impact.PendingDeletion.Load = true;
            loadSpan.Urgency.PendingDeletion.Load = true;
            loadSpan.Impact.Position.Load = true;
            loadSpan.Urgency.Position.Load = true;

            // Get the mappings
            UrgencyImpactMappingCollection mappings = UrgencyImpactMappingCollectionService.Get(loadSpan);
            
            impactList.Items.Clear();
            urgencyList.Items.Clear();

            impactList.Items.Add(new ListItem("Select", "0"));
            urgencyList.Items.Add(new ListItem("Select", "0"));

            mappings.Sort("Impact.Position ASC");
            foreach (UrgencyImpactMapping map in mappings)
            {
                ListItem impactItem = new ListItem(map.Impact.Name, map.Impact.Identifier.ToString());
                if (!impactList.Items.Contains(impactItem) && !map.Impact.PendingDeletion)
                {
                    impactList.Items.Add(impactItem);
                }
            }
            mappings.Sort("Urgency.Position ASC");
            foreach (UrgencyImpactMapping map in mappings)
            {
                ListItem urgencyItem = new ListItem(map.Urgency.Name, map.Urgency.Identifier.ToString());
                if (!urgencyList.Items.Contains(urgencyItem) && !map.Urgency.PendingDeletion)
                {
                    urgencyList.Items.Add(urgencyItem);
                }
            }
        }

        /// <summary>
        /// Index 0 is the "Select" entry. With both chosen, the list opposite the changed one is
        /// narrowed to values mapped to the changed value. With only one chosen, the other list is
        /// narrowed, whichever list raised the event. With neither chosen, both are rebuilt in
        /// full.
        /// </summary>
        private void HandleMappingListChange(DropDownList impactList, DropDownList urgencyList, bool isImpactChanging)
        {
            if (urgencyList.SelectedIndex != 0 && impactList.SelectedIndex != 0)
            {
                if (isImpactChanging)
                {
                    AddValidUrgencyOptions(impactList, urgencyList);
                }
                else
                {
                    AddValidImpactOptions(impactList, urgencyList);
                }

                // Narrowing can drop the previous choice and leave the list on "Select". For
                // example, with urgency 2 selected and impact changed to 3, which maps only to
                // urgencies 1 and 4, the urgency list becomes Select, 1, 4 and the priority is
                // left unchanged.
                if (urgencyList.SelectedIndex != 0 && impactList.SelectedIndex != 0)
                {
                    ApplyMappingPriority(impactList, urgencyList, uxDropDownList_Priority);
                }
            }
            else if (urgencyList.SelectedIndex != 0)
            {
                AddValidImpactOptions(impactList, urgencyList);
            }
            else if (impactList.SelectedIndex != 0)
            {
                AddValidUrgencyOptions(impactList, urgencyList);
            }
            else
            {
                PopulateMappingDropDownLists(impactList, urgencyList);
            }
        }

        /// <summary>
        /// Called only when an urgency other than "Select" is chosen, so the parse gets a real
        /// identifier.
        /// </summary>
        private void AddValidImpactOptions(DropDownList impactList, DropDownList urgencyList)
        {
            int urgencyValue = int.Parse(urgencyList.SelectedValue);
            // The current impact is captured before Clear, because clearing the items loses the
            // selection.
            String impactItemValue = impactList.SelectedValue;
            impactList.Items.Clear();
            impactList.Items.Add(new ListItem("Select", "0"));

            UrgencyLoadSpan loadSpan = new UrgencyLoadSpan(false);
            loadSpan.Mappings.Impact.Name.Load = true;
            loadSpan.Mappings.Impact.PendingDeletion.Load = true;
            loadSpan.Mappings.Impact.Position.Load = true;

            Urgency urgency = UrgencyService.Get(urgencyValue, loadSpan);
            urgency.Mappings.Sort("Impact.Position ASC");
            foreach (UrgencyImpactMapping map in urgency.Mappings)
            {
                // A pending-deletion impact is skipped unless it is the one already selected, so
                // an existing choice survives narrowing.
                if (map.Impact.PendingDeletion)
                {
                    int mapId = map.Impact.Identifier;
                    if (mapId.ToString() != impactItemValue) continue;
                }
                impactList.Items.Add(new ListItem(map.Impact.Name, map.Impact.Identifier.ToString()));
            }

            // If the old impact is not among the new options, nothing is selected here and the
            // list falls back to the "Select" entry at index 0.
            ListItem matchingItem = impactList.Items.FindByValue(impactItemValue);
            if (matchingItem != null)
            {
                impactList.ClearSelection();
                matchingItem.Selected = true;
            }
        }

        /// <summary>
        /// Mirrors AddValidImpactOptions with the roles swapped: it narrows the urgencies to those
        /// mapped to the selected impact and keeps the old urgency if it is still offered.
        /// </summary>
        private void AddValidUrgencyOptions(DropDownList impactList, DropDownList urgencyList)
        {
            int impactValue = int.Parse(impactList.SelectedValue);
            String urgencyItemValue = urgencyList.SelectedValue;
            urgencyList.Items.Clear();
            urgencyList.Items.Add(new ListItem("Select", "0"));

            ImpactLoadSpan loadSpan = new ImpactLoadSpan(false);
            loadSpan.Mappings.Urgency.Name.Load = true;
            loadSpan.Mappings.Urgency.PendingDeletion.Load = true;
            loadSpan.Mappings.Urgency.Position.Load = true;

            Impact impact = ImpactService.Get(impactValue, loadSpan);           
            impact.Mappings.Sort("Urgency.Position ASC");
            foreach (UrgencyImpactMapping map in impact.Mappings)
            {
                if (map.Urgency.PendingDeletion)
                {
                    int mapId = map.Urgency.Identifier;
                    if (mapId.ToString() != urgencyItemValue) continue;
                }
                urgencyList.Items.Add(new ListItem(map.Urgency.Name, map.Urgency.Identifier.ToString()));
            }
            ListItem matchingItem = urgencyList.Items.FindByValue(urgencyItemValue);
            if (matchingItem != null)
            {
                urgencyList.ClearSelection();
                matchingItem.Selected = true;
            }
        }

        /// <summary>
        /// Loads only the priority of the mappings for the selected urgency and impact pair. It
        /// assumes at least one mapping exists and uses only the first.
        /// </summary>
        private void ApplyMappingPriority(DropDownList impactList, DropDownList urgencyList, DropDownList priorityList)
        {
            UrgencyImpactMappingLoadSpan loadSpan = new UrgencyImpactMappingLoadSpan(false);
            loadSpan.Priority.Load = true;
            UrgencyImpactMappingCollection mappings = UrgencyImpactMappingCollectionService.Get(loadSpan
                , new Urgency(int.Parse(urgencyList.SelectedValue))
                , new Impact(int.Parse(impactList.SelectedValue)));

            priorityList.ClearSelection();
            // The priority list must contain an item whose value is the priority's integer,
            // otherwise FindByValue returns null and this line throws.
            priorityList.Items.FindByValue(((int)mappings[0].Priority).ToString()).Selected = true;
        }

        #endregion
    }
}
