/*
 * Drives the dialog that creates or edits one email message rule. A rule has a name, a
 * description, an active flag, a position among all rules, a single action that points at an
 * incident or workflow template, and a list of match conditions. On the first request the ID query
 * value decides the path: loadData then loadCollection copy a stored rule into the form and the
 * selector control, while a missing ID prepares a blank rule. Conditions are then edited in the
 * selector across postbacks. On submit, getCollection copies them back, one action is rebuilt from
 * hidden fields and the rule is saved through EmailMessageRuleService. The hidden inputs ruleID,
 * actionID and actionGuid carry identifiers between postbacks because a page instance lives for
 * one request only.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.WebControls;
using IncidentTemplate = Fenvolia.cSupport.Entities.IncidentTemplate;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	/// <summary>
	/// Summary description for EditEmailRule.
	/// </summary>
	public class EditEmailRule : LicensedPageBase
	{
		#region Fields

		Guid guid = Guid.Empty;

		#endregion

		#region HTML Elements

		protected HtmlInputButton btnSubmit;
		protected HtmlGenericControl idDeleteButton;
		protected HtmlInputHidden ruleID;
		protected HtmlInputHidden actionID;
		protected HtmlInputHidden actionGuid;
		protected Label lblEmailAddress;
		protected TextBox txtName, txtDescription;
		protected RadioButtonList templateChoices, ruleActive;
		protected DropDownList ruleOrderList;
		protected Label lblTemplate;
		protected ListBox ddlTemplates;
		protected HtmlInputButton Submit;
		protected FenvoliaDataGrid conditionList;
		protected RuleConditionSelector selector;
		protected Button btnAdd, btnClear;
		protected TextBox tbValue;
		protected RadioButton rbAnd, rbOr;
		protected DropDownList ddlFieldType, ddlMatchingType, ddlOrder;
		/// <summary>
		/// Filled by loadData from the stored rule and read by loadCollection in the same request,
		/// or rebuilt from the selector by getCollection on submit; it is not kept across
		/// postbacks.
		/// </summary>
		EmailMessageConditionCollection emailMessageConditions;
		/// <summary>
		/// Taken from the stored rule in loadData, or replaced on submit by a one-item collection
		/// built from actionID, actionGuid and templateChoices.
		/// </summary>
		EmailMessageActionCollection actions;

		#endregion

		#region Events

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			if (!this.Page.IsPostBack)
			{
				// A missing ID query value becomes "0", and "0" marks a new rule throughout the
				// page.
				ruleID.Value = Request.QueryString["ID"] != null ? Request.QueryString["ID"] : "0";

				if (ruleID.Value != "0")
				{
					ruleID.Value = Request.QueryString["ID"];
					// loadData must run first because it fills emailMessageConditions, which
					// loadCollection walks.
					loadData();
					loadCollection();
				}
				else
				{
					loadTemplateList(TemplateTypes.Incident);
					// The list's selected value is kept in actionGuid, which submit parses into
					// the action's template guid.
					actionGuid.Value = ddlTemplates.SelectedValue.ToString();
					// Passing 0 makes loadRuleOrderList offer one extra position after the last
					// stored rule and select it.
					loadRuleOrderList(0);
				}

				// Runs on both paths so ddlOrder is built from the selector's condition count,
				// which for an existing rule is known only after loadCollection.
				ClearInput();
			}
		}

		/// <summary>
		/// Offers positions 1..count, where count is the number of stored rules, and picks the
		/// current one by index. Example: 3 stored rules and currentOrder 0 give items 1,2,3,4 with
		/// 4 selected; currentOrder 2 selects index 1; currentOrder 5 is clamped to index 2, the
		/// last item.
		/// </summary>
		private void loadRuleOrderList(int currentOrder)
		{
			ruleOrderList.Items.Clear();
			// Only the number of stored rules is used from this call.
			int count = EmailMessageRuleCollectionService.Get(new EmailMessageRuleLoadSpan(false)).Count;

			// The first position is added before the loop, so the loop starts at 1 and adds labels
			// i+1.
			ruleOrderList.Items.Add(new ListItem("1"));

			for(int i = 1; i < count; i++)
			{
				ruleOrderList.Items.Add(new ListItem((i + 1).ToString()));
			}

			// This is the case of a new rule
			if (currentOrder == 0)
			{
				ruleOrderList.Items.Add(new ListItem((count + 1).ToString()));
				ruleOrderList.SelectedIndex = count;
			}
			else
			{
				if (currentOrder <= count)
					ruleOrderList.SelectedIndex = currentOrder - 1;
				else
					ruleOrderList.SelectedIndex = count - 1;
			}
		}

		/// <summary>
		/// Load the ddlTemplates drop down list.
		/// </summary>
		/// <param name="templateType">TemplateTypes.Incident is used for an Incident Template.
		/// TemplateTypes.Workflow is used for a Workflow Template.</param>
		private void loadTemplateList(TemplateTypes templateType)
		{
			// Clears the list first so switching template type replaces the entries instead of
			// appending to them.
			ddlTemplates.Items.Clear();
			IncidentTemplateLoadSpan incidentTemplateLoadSpan = new IncidentTemplateLoadSpan(false);
			// The load span enables Name and Guid, the two properties read when building list
			// items.
			incidentTemplateLoadSpan.Name.Load = true;
			incidentTemplateLoadSpan.Guid.Load = true;
			IncidentTemplateCollection incidentTemplates = new IncidentTemplateCollection();

			if (templateType == TemplateTypes.Workflow)
			{
				incidentTemplates = IncidentTemplateCollectionService.GetIncidentWorkflowTemplates(incidentTemplateLoadSpan);
			}
			else
			{
				incidentTemplates = IncidentTemplateCollectionService.GetIncidentTemplates(incidentTemplateLoadSpan);
			}
			foreach (IncidentTemplate incidentTemplate in incidentTemplates)
			{
				// The item value is the template guid; loadData matches the stored action's
				// ActionGuid against it, and actionGuid copies it.
				ListItem templateItem = new ListItem(incidentTemplate.Name.ToString(), incidentTemplate.Guid.ToString());
				ddlTemplates.Items.Add(templateItem);
			}
			if (templateType == TemplateTypes.Workflow)
			{
				// Index 1 is the workflow choice; for incident lists the radio selection is left
				// as it was.
				templateChoices.SelectedIndex = 1;
			}
		}

		private void loadData()
		{			
			try
			{
				

				// Conditions and actions are loaded with all their properties because both are
				// copied into the form.
				EmailMessageRuleLoadSpan emailMessageRuleLoadSpan = new	Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan(true);
				emailMessageRuleLoadSpan.EmailMessageConditions.LoadAllProperties();
				emailMessageRuleLoadSpan.Actions.LoadAllProperties();

				EmailMessageRule emailRule = EmailMessageRuleService.Get(int.Parse(ruleID.Value), emailMessageRuleLoadSpan);

				txtName.Text = emailRule.Name;
				txtDescription.Text = emailRule.Description;
				ruleID.Value = emailRule.Identifier.ToString();

				loadRuleOrderList(emailRule.Ordering);

				emailMessageConditions = emailRule.EmailMessageConditions;
				actions = emailRule.Actions;

				// Only the first action is used; its identifier goes to actionID so submit
				// rebuilds the action with the same identifier.
				actionID.Value = emailRule.Actions[0].Identifier.ToString(); 

				// The template list type follows the stored action type, and for workflow
				// loadTemplateList also selects the workflow radio choice.
				if (actions[0].Type == ActionType.CreateWorkflowTemplate)
				{
					loadTemplateList(TemplateTypes.Workflow);
				}
				else
				{
					loadTemplateList(TemplateTypes.Incident);
				}

				if (emailRule.Active)
				{
					// Index 0 is active and index 1 inactive; submit treats the selected value "1"
					// as active, so the first item's value is expected to be "1".
					ruleActive.SelectedIndex = 0;
				}
				else
				{
					ruleActive.SelectedIndex = 1;
				}

				// When the stored template guid is no longer in the list, actionGuid falls back to
				// the list's current selection.
				ListItem item = ddlTemplates.Items.FindByValue(actions[0].ActionGuid.ToString());

				if (item != null)
				{
					item.Selected = true;
					actionGuid.Value = actions[0].ActionGuid.ToString();
				}
				else
				{
					actionGuid.Value = ddlTemplates.SelectedValue.ToString();
				}
			}
			catch (EntryNotFoundException)
			{
				// Passing true ends the response, so no later page code runs for a rule that does
				// not exist.
				Page.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
			}

		}

		/// <summary>
		/// Converts each stored condition into the selector's RuleCondition. Field and Matching are
		/// cast through int, so the web-control and entity enums must share numeric values. The
		/// AND/OR operator is kept in the entity's Position field.
		/// </summary>
		private void loadCollection()
		{
			foreach (EmailMessageCondition condition in emailMessageConditions)
			{
				RuleCondition ruleCondition = new RuleCondition();
				ruleCondition.Identifier = condition.Identifier;
				ruleCondition.RuleID = condition.RuleID;
				ruleCondition.Field = (Fenvolia.cSupport.Web.UI.WebControls.FieldType)(int)condition.Field;
				ruleCondition.Matching = (Fenvolia.cSupport.Web.UI.WebControls.MatchingType)(int)condition.Matching;
				ruleCondition.Search = (int)condition.Search;
				ruleCondition.Value = condition.Value;
				ruleCondition.LogicalOperator = (LogicalOperatorType)condition.Position;
				ruleCondition.Ordering = condition.Ordering;
				selector.Conditions.Add(ruleCondition);
			}

			// Sort is called once, after every condition has been added.
			selector.Conditions.Sort();
		}

		/// <summary>
		/// Reverses loadCollection, building a fresh entity collection from the selector's current
		/// conditions on each submit.
		/// </summary>
		private void getCollection()
		{
			emailMessageConditions = new EmailMessageConditionCollection();

			foreach (RuleCondition selectorCondition in selector.Conditions)
			{
				EmailMessageCondition emailCondition = new EmailMessageCondition(selectorCondition.Identifier);
				// RuleID is copied only when positive, so a condition added in this dialog keeps
				// the entity's own value.
				if (selectorCondition.RuleID > 0) emailCondition.RuleID = selectorCondition.RuleID;
				emailCondition.Field = (Fenvolia.cSupport.Entities.FieldType)(int)selectorCondition.Field;
				emailCondition.Matching = (Fenvolia.cSupport.Entities.MatchingType)(int)selectorCondition.Matching;
				emailCondition.Search = (Fenvolia.cSupport.Entities.SearchType)selectorCondition.Search;
				emailCondition.Value = selectorCondition.Value;
				emailCondition.Position = (int)selectorCondition.LogicalOperator;
				emailCondition.Ordering = selectorCondition.Ordering;
				emailMessageConditions.Add(emailCondition);
			}
		}

		/// <summary>
		/// Builds the rule, refuses to save it without at least one condition, then registers a
		/// startup script. The script is UpdateParent() on success or an alert when the save
		/// throws.
		/// </summary>
		private void btnSubmit_ServerClick(object sender, System.EventArgs e)
		{
			getCollection();

			// Set Action, no matter what, there is at least 1 action.
			actions = new EmailMessageActionCollection();
			// actionID is "0" unless loadData stored an existing action's identifier.
			EmailMessageAction action = new EmailMessageAction(int.Parse(actionID.Value.ToString()));
			action.ActionGuid = new Guid(actionGuid.Value.ToString());
			// The radio value is parsed as the ActionType number, so templateChoices values must
			// be numeric ActionType values.
			action.Type = (ActionType)int.Parse(templateChoices.SelectedValue);
			// RuleID is set on the action only for an existing rule.
			if (int.Parse(ruleID.Value) > 0) action.RuleID = int.Parse(ruleID.Value);
			actions.Add(action);

			// Save the rule
			EmailMessageRuleLoadSpan emailMessageRuleLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan(true);
			// The load span marks actions and conditions as loaded so the assigned collections are
			// part of the rule passed to Save.
			emailMessageRuleLoadSpan.Actions.Load = true;
			emailMessageRuleLoadSpan.EmailMessageConditions.Load = true;

			EmailMessageRule emailRule = new Fenvolia.cSupport.Entities.EmailMessageRule(int.Parse(ruleID.Value), emailMessageRuleLoadSpan);
			emailRule.Name = txtName.Text;
			emailRule.Description = txtDescription.Text;
			// The position text chosen in ruleOrderList, such as "4", becomes the rule's Ordering.
			emailRule.Ordering = int.Parse(ruleOrderList.SelectedValue.ToString());
			emailRule.Active = ruleActive.SelectedValue == "1" ? true : false;
			emailRule.Actions = actions;
			emailRule.EmailMessageConditions = emailMessageConditions;

			// Do a check to make sure at least 1 condition was specified
			if (emailRule.EmailMessageConditions.Count <= 0)
			{
				// Without any conditions the save is skipped and the parent window is not updated.
				Page.ClientScript.RegisterStartupScript(this.GetType(), "selectRouteKeyJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('A condition must be specified for this rule.');</script>");
				return;
			}

			string onLoadScript = "UpdateParent();";

			// Try to do a save and throw exceptions depending on what happens,
			// if exception is thrown don't update the parent.
			try
			{
				EmailMessageRuleService.Save(emailRule);
			}
			catch (Fenvolia.Exceptions.DuplicateEntryException)
			{
				// JavaScriptStringEncode escapes quotes in the rule name so the alert's string
				// literal stays intact.
				onLoadScript = "alert('A rule with the name \"" + HttpUtility.JavaScriptStringEncode(emailRule.Name) + "\" already exists.')";
			}
			catch (Exception ex)
			{
				onLoadScript = "alert('An error has occured, verify the ordering of the rule you requested." + HttpUtility.JavaScriptStringEncode(ex.ToString()) + "')";
			}
			
			// Success and failure register the same script key, so only one of the two scripts is
			// emitted.
			Page.ClientScript.RegisterStartupScript(this.GetType(), "UpdateParent", "<script type=\"text/javascript\" language='javascript'>" + onLoadScript + "</script>");
		}

		/// <summary>
		/// Reloads the template list for the chosen type and, when the list has entries, selects
		/// the first one and copies its value into actionGuid.
		/// </summary>
		private void templateChoices_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (templateChoices.SelectedValue)
			{
				case "0":
					loadTemplateList(TemplateTypes.Incident);
					break;
				case "1":
					loadTemplateList(TemplateTypes.Workflow);
					break;
			}
			if (ddlTemplates.Items.Count > 0) ddlTemplates.SelectedIndex = 0;
			actionGuid.Value = ddlTemplates.SelectedValue.ToString();
		}

		private void template_Select(object sender, System.EventArgs e)
		{
			// Keeps actionGuid in step with the user's template choice for the next submit.
			actionGuid.Value = ddlTemplates.SelectedValue.ToString();
		}

		/// <summary>
		/// Every input must be filled; otherwise the click does nothing. A duplicate is reported by
		/// Add returning false, and in either case the list is re-sorted and the inputs are reset.
		/// </summary>
		private void btnAdd_Click(object sender, EventArgs e)
		{
			if (tbValue.Text == string.Empty) return;
			if ((!rbAnd.Checked) && (!rbOr.Checked)) return;
			if (ddlFieldType.SelectedIndex < 0) return;
			if (ddlMatchingType.SelectedIndex < 0) return;
			if (ddlOrder.SelectedIndex < 0) return;

			RuleCondition condition = new RuleCondition();
			condition.Value = tbValue.Text;
			condition.LogicalOperator = rbAnd.Checked ? LogicalOperatorType.AND : LogicalOperatorType.OR;
			// Enum.Parse accepts the dropdown's value text, which selector_ConditionClick looks up
			// by the enum's numeric value.
			condition.Field = (Fenvolia.cSupport.Web.UI.WebControls.FieldType)Enum.Parse(typeof(Fenvolia.cSupport.Web.UI.WebControls.FieldType), ddlFieldType.SelectedValue);
			condition.Matching = (Fenvolia.cSupport.Web.UI.WebControls.MatchingType)Enum.Parse(typeof(Fenvolia.cSupport.Web.UI.WebControls.MatchingType), ddlMatchingType.SelectedValue);
			condition.Ordering = int.Parse(ddlOrder.SelectedValue);

			if (!selector.Conditions.Add(condition))
			{
				Page.ClientScript.RegisterStartupScript(this.GetType(), "DuplicateCondition", "<script type=\"text/javascript\" language='javascript'>alert('A condition with these properties already exists.')</script>");
			}

			selector.Conditions.Sort();
			ClearInput();
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			ClearInput();
		}

		/// <summary>
		/// Resets the inputs and button labels and rebuilds ddlOrder with positions 1..n+1 for n
		/// conditions, selecting the last one. Example: 2 conditions give items 1,2,3 with 3
		/// selected, so a new condition defaults to the end.
		/// </summary>
		private void ClearInput()
		{
			tbValue.Text = string.Empty;
			rbAnd.Checked = true;
			rbOr.Checked = false;
			ddlFieldType.ClearSelection();
			ddlMatchingType.ClearSelection();
			ddlOrder.ClearSelection();

			ddlOrder.Items.Clear();
			btnAdd.Text = "Add";
			btnClear.Text = "Clear";

			ddlOrder.Items.Add(new ListItem("1"));
			for (int i = 1; i <= selector.Conditions.Count; i++)
			{
				ddlOrder.Items.Add(new ListItem((i + 1).ToString()));
			}

			ddlOrder.SelectedIndex = ddlOrder.Items.Count - 1;
		}

		/// <summary>
		/// Loads the clicked condition into the inputs and relabels the buttons Save and Delete.
		/// </summary>
		private void selector_ConditionClick(object sender, System.EventArgs e)
		{
			RuleConditionSelector ruleConditionSelector = (RuleConditionSelector)sender;
			RuleCondition ruleCondition = ruleConditionSelector.SelectedCondition;

			// ClearInput runs first so ddlOrder is rebuilt before the condition's ordering is
			// looked up in it.
			ClearInput();

			tbValue.Text = ruleCondition.Value;
			rbAnd.Checked = ruleCondition.LogicalOperator == LogicalOperatorType.AND ? true : false;
			rbOr.Checked = (ruleCondition.LogicalOperator == LogicalOperatorType.OR) ? true : false;
			ddlFieldType.SelectedIndex = ddlFieldType.Items.IndexOf(ddlFieldType.Items.FindByValue(((int)ruleCondition.Field).ToString()));
			ddlMatchingType.SelectedIndex = ddlMatchingType.Items.IndexOf(ddlMatchingType.Items.FindByValue(((int)ruleCondition.Matching).ToString()));
			ddlOrder.SelectedIndex = ddlOrder.Items.IndexOf(ddlOrder.Items.FindByValue(ruleCondition.Ordering.ToString()));
			btnAdd.Text = "Save";
			btnClear.Text = "Delete";
		}

		private void selector_DeleteClick(object sender, System.EventArgs e)
		{
			RuleConditionSelector ruleConditionSelector = (RuleConditionSelector)sender;
			RuleCondition ruleCondition = ruleConditionSelector.SelectedCondition;
			// Resets the input controls and button labels after the selector raises its delete
			// event.
			ClearInput();
		}

		private void selector_SelectAllClick(object sender, EventArgs e)
		{
			RuleConditionSelector ruleConditionSelector = (RuleConditionSelector)sender;
			RuleCondition ruleCondition = ruleConditionSelector.SelectedCondition;
		}

		#endregion

        #region Web Form Designer generated code
         override protected void OnInit(EventArgs e)
          {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            // Handlers are attached before base.OnInit, so Page_Load is wired before the page
            // raises Load.
            base.OnInit(e);
           }
        
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.btnSubmit.ServerClick += new System.EventHandler(this.btnSubmit_ServerClick);
			this.templateChoices.SelectedIndexChanged += new System.EventHandler(this.templateChoices_SelectedIndexChanged);
			this.ddlTemplates.SelectedIndexChanged += new System.EventHandler(this.template_Select);
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			this.selector.DeleteClick += new System.EventHandler(this.selector_DeleteClick);
			this.selector.ConditionClick += new System.EventHandler(this.selector_ConditionClick);
			this.selector.SelectAllClick += new System.EventHandler(this.selector_SelectAllClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}
}
