/*
 * Translates a caller's list of change property names into a ChangeLoadSpan, the object passed to
 * the data services to say which parts of a change to fetch. Plain names switch on flags through
 * LoadChangeProperty. Dotted names such as "Assignee.Name" are grouped by their first segment and
 * passed to the builder for that related entity; several of those builders live in sibling
 * ApiService parts. Both passes read the same list, so one request can mix top-level and nested
 * names. The builders only set flags on the span they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Data.Proxy;


namespace Fenvolia.cSupport.Api.Services
{
    public partial class ApiService
    {
        /// <summary>
        /// Changes the given span in place and returns nothing, so the caller must supply the span
        /// it later hands to the service. The top-level pass runs first and the nested pass second,
        /// and neither uses the other's results.
        /// </summary>
        public void BuildChangeLoadSpan(ChangeLoadSpan loadspan, List<string> propertiesToLoad)
        {
            // With "ALL", every top-level flag listed here is set and all other names are skipped
            // by this pass. The nested pass below still runs, so ["ALL", "Assignee.Name"] loads
            // every direct property and also configures the Assignee span. The list includes
            // computed names such as HasOpenChildren, which switch on related data rather than a
            // flag of their own.
            if (propertiesToLoad.Contains("ALL"))
            {
                LoadChangeProperty(loadspan, "Number");
                LoadChangeProperty(loadspan, "CreatedDate");
                LoadChangeProperty(loadspan, "ModifiedDate");
                LoadChangeProperty(loadspan, "ClosedDate");
                LoadChangeProperty(loadspan, "AuthorizationDate");
                LoadChangeProperty(loadspan, "ScheduleImplementationDate");
                LoadChangeProperty(loadspan, "ActualImplementationDate");
                LoadChangeProperty(loadspan, "ReviewDate");
                LoadChangeProperty(loadspan, "DueDate");
                LoadChangeProperty(loadspan, "Reason");
                LoadChangeProperty(loadspan, "Description");
                LoadChangeProperty(loadspan, "Results");
                LoadChangeProperty(loadspan, "CustomNumber");
                LoadChangeProperty(loadspan, "Priority");
                LoadChangeProperty(loadspan, "Source");
                LoadChangeProperty(loadspan, "ChangeType");
                LoadChangeProperty(loadspan, "Assignee");
                LoadChangeProperty(loadspan, "PreviousAssignee");
                LoadChangeProperty(loadspan, "Author");
                LoadChangeProperty(loadspan, "ModifiedBy");
                LoadChangeProperty(loadspan, "ClosedBy");
                LoadChangeProperty(loadspan, "Authorizer");
                LoadChangeProperty(loadspan, "CustomerAuthorizer");
                LoadChangeProperty(loadspan, "Customer");
                LoadChangeProperty(loadspan, "Company");
                LoadChangeProperty(loadspan, "Category");
                LoadChangeProperty(loadspan, "Group");
                LoadChangeProperty(loadspan, "Status");
                LoadChangeProperty(loadspan, "Impact");
                LoadChangeProperty(loadspan, "Urgency");
                LoadChangeProperty(loadspan, "StaticEffectiveSla");
                LoadChangeProperty(loadspan, "IsPendingApproval");
                LoadChangeProperty(loadspan, "CustomFields");
                LoadChangeProperty(loadspan, "HasOpenChildren");
                LoadChangeProperty(loadspan, "IsWorkflowParent");
                LoadChangeProperty(loadspan, "HasOpenIncidents");
                LoadChangeProperty(loadspan, "HasOpenProblem");
                LoadChangeProperty(loadspan, "HasChildren");
            }
            else
            {
                // Without "ALL", dotted names like "Status.Label" also reach LoadChangeProperty,
                // but they match no case there and are ignored; they take effect only through the
                // prefix pass.
                foreach (string p in propertiesToLoad)
                {
                    LoadChangeProperty(loadspan, p);
                }
            }


            // Each list collects the remainder of the dotted names for one related entity. Every
            // prefix ends in a dot, which keeps similar names apart: "Authorizer.Name" does not
            // start with "Author.", and "CustomerAuthorizer.Name" does not start with "Customer.".
            List<string> changeTypeProperties = new List<string>();
            List<string> assigneeProperties = new List<string>();
            List<string> previousAssigneeProperties = new List<string>();
            List<string> authorProperties = new List<string>();
            List<string> modifiedByProperties = new List<string>();
            List<string> closedByProperties = new List<string>();
            List<string> authorizerProperties = new List<string>();
            List<string> customerAuthorizerProperties = new List<string>();
            List<string> customerProperties = new List<string>();
            List<string> companyProperties = new List<string>();
            List<string> categoryProperties = new List<string>();
            List<string> groupProperties = new List<string>();
            List<string> statusProperties = new List<string>();
            List<string> impactProperties = new List<string>();
            List<string> urgencyProperties = new List<string>();
            List<string> sleProperties = new List<string>();
            List<string> cfProperties = new List<string>();
            // Each name is tested against every prefix with independent if statements, but the
            // trailing dots mean a name lands in at most one list. The substring after the first
            // dot keeps any deeper path, so "Assignee.Group.Name" adds "Group.Name" to
            // assigneeProperties for the representative builder to split again.
            foreach (string p in propertiesToLoad)
            {
                if (p.StartsWith("ChangeType."))
                {
                    changeTypeProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Assignee."))
                {
                    assigneeProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("PreviousAssignee."))
                {
                    previousAssigneeProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Author."))
                {
                    authorProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("ModifiedBy."))
                {
                    modifiedByProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("ClosedBy."))
                {
                    closedByProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Authorizer."))
                {
                    authorizerProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("CustomerAuthorizer."))
                {
                    customerAuthorizerProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Customer."))
                {
                    customerProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Company."))
                {
                    companyProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Category."))
                {
                    categoryProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Group."))
                {
                    groupProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Status."))
                {
                    statusProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Impact."))
                {
                    impactProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("Urgency."))
                {
                    urgencyProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("StaticEffectiveSla."))
                {
                    sleProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
                if (p.StartsWith("CustomFields."))
                {
                    cfProperties.Add(p.Substring(p.IndexOf(".") + 1));
                }
            }

            // A builder runs only for a non-empty list, so a related span is configured only when
            // the caller named at least one of its properties. Listing "ChangeType" alone sets its
            // Load flag but leaves its own property flags as constructed.
            if (changeTypeProperties.Count > 0)
            {
                BuildCustomChangeTypeLoadSpan(loadspan.ChangeType, changeTypeProperties);
            }

            // Six people references (Assignee, PreviousAssignee, Author, ModifiedBy, ClosedBy and
            // Authorizer) share the support-representative builder, each on its own span.
            if (assigneeProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Assignee, assigneeProperties);
            }
            if (previousAssigneeProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.PreviousAssignee, previousAssigneeProperties);
            }
            if (authorProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Author, authorProperties);
            }
            if (modifiedByProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.ModifiedBy, modifiedByProperties);
            }
            if (closedByProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.ClosedBy, closedByProperties);
            }
            if (authorizerProperties.Count > 0)
            {
                BuildSupportRepresentativeLoadSpan(loadspan.Authorizer, authorizerProperties);
            }
            // CustomerAuthorizer goes through the customer builder, the same one used for
            // Customer, not the representative builder.
            if (customerAuthorizerProperties.Count > 0)
            {
                BuildCustomerLoadSpan(loadspan.CustomerAuthorizer, customerAuthorizerProperties);
            }

            if (customerProperties.Count > 0)
            {
                BuildCustomerLoadSpan(loadspan.Customer, customerProperties);
            }
            if (companyProperties.Count > 0)
            {
                BuildCompanyLoadSpan(loadspan.Company, companyProperties);
            }
            if (categoryProperties.Count > 0)
            {
                BuildCategoryLoadSpan(loadspan.Category, categoryProperties);
            }
            if (groupProperties.Count > 0)
            {
                BuildGroupLoadSpan(loadspan.Group, groupProperties);
            }
            if (statusProperties.Count > 0)
            {
                // Status reuses BuildChangeStatusLoadSpan, so "Status.ALL" in the request loads
                // the Label, Position and Type of the change's status.
                BuildChangeStatusLoadSpan(loadspan.Status, statusProperties);
            }
            if (impactProperties.Count > 0)
            {
                BuildImpactLoadSpan(loadspan.Impact, impactProperties);
            }
            if (urgencyProperties.Count > 0)
            {
                BuildUrgencyLoadSpan(loadspan.Urgency, urgencyProperties);
            }
            if (sleProperties.Count > 0)
            {
                // Names collected in sleProperties configure the StaticEffectiveSla span through
                // the service level agreement builder.
                BuildServiceLevelAgreementLoadSpan(loadspan.StaticEffectiveSla, sleProperties);
            }
            if (cfProperties.Count > 0)
            {
                // Custom field names go through their own builder. "CustomFields" on its own only
                // sets the collection's Load flag.
                BuildCustomFieldValueLoadSpan(loadspan.CustomFields, cfProperties);
            }
        }

        /// <summary>
        /// Maps one top-level name to the span flag it controls. Names must match exactly,
        /// including case; unknown or dotted names match no case and are silently ignored.
        /// </summary>
        private void LoadChangeProperty(ChangeLoadSpan loadspan, String propertyToLoad)
        {
            switch (propertyToLoad)
            {
                case "Number":
                    loadspan.Number.Load = true;
                    break;
                case "CreatedDate":
                    loadspan.CreatedDate.Load = true;
                    break;
                case "ModifiedDate":
                    loadspan.ModifiedDate.Load = true;
                    break;
                case "ClosedDate":
                    loadspan.ClosedDate.Load = true;
                    break;
                case "AuthorizationDate":
                    loadspan.AuthorizationDate.Load = true;
                    break;
                case "ScheduleImplementationDate":
                    loadspan.ScheduleImplementationDate.Load = true;
                    break;
                case "ActualImplementationDate":
                    loadspan.ActualImplementationDate.Load = true;
                    break;
                case "ReviewDate":
                    loadspan.ReviewDate.Load = true;
                    break;
                case "DueDate":
                    loadspan.DueDate.Load = true;
                    break;
                case "Reason":
                    loadspan.Reason.Load = true;
                    break;
                case "Description":
                // DescriptionTruncated shares the Description flag, so requesting either one loads
                // the description.
                case "DescriptionTruncated":
                    loadspan.Description.Load = true;
                    break;
                case "Results":
                    loadspan.Results.Load = true;
                    break;
                case "CustomNumber":
                    loadspan.CustomNumber.Load = true;
                    break;
                case "Priority":
                    loadspan.Priority.Load = true;
                    break;
                case "Source":
                    loadspan.Source.Load = true;
                    break;
                case "ChangeType":
                    loadspan.ChangeType.Load = true;
                    break;
                case "Assignee":
                    loadspan.Assignee.Load = true;
                    break;
                case "PreviousAssignee":
                    loadspan.PreviousAssignee.Load = true;
                    break;
                case "Author":
                    loadspan.Author.Load = true;
                    break;
                case "ModifiedBy":
                    loadspan.ModifiedBy.Load = true;
                    break;
                case "ClosedBy":
                    loadspan.ClosedBy.Load = true;
                    break;
                case "Authorizer":
                    loadspan.Authorizer.Load = true;
                    break;
                case "CustomerAuthorizer":
                    loadspan.CustomerAuthorizer.Load = true;
                    break;
                case "Customer":
                    loadspan.Customer.Load = true;
                    break;
                case "Company":
                    loadspan.Company.Load = true;
                    break;
                case "Category":
                    loadspan.Category.Load = true;
                    break;
                case "Group":
                    loadspan.Group.Load = true;
                    break;
                case "Status":
                    loadspan.Status.Load = true;
                    break;
                case "Impact":
                    loadspan.Impact.Load = true;
                    break;
                case "Urgency":
                    loadspan.Urgency.Load = true;
                    break;
                case "StaticEffectiveSla":
                    loadspan.StaticEffectiveSla.Load = true;
                    break;
                case "IsPendingApproval":
                    loadspan.IsPendingApproval.Load = true;
                    break;
                case "CustomFields":
                    loadspan.CustomFields.Load = true;
                    break;
                // HasOpenChildren, IsWorkflowParent and HasChildren have no flag of their own. All
                // three switch on the nested Workflow.Workflow span, so any one of them loads the
                // same workflow data.
                case "HasOpenChildren":
                    loadspan.Workflow.Workflow.Load = true;
                    break;
                case "IsWorkflowParent":
                    loadspan.Workflow.Workflow.Load = true;
                    break;
                // HasOpenIncidents and HasOpenProblem reach three levels down to the status type
                // of associated incidents or problems. They switch on that chain rather than a
                // flag on the change itself.
                case "HasOpenIncidents":
                    loadspan.AssociatedIncidents.Status.Type.Load = true;
                    break;
                case "HasOpenProblem":
                    loadspan.AssociatedProblems.Status.Type.Load = true;
                    break;
                case "HasChildren":
                    loadspan.Workflow.Workflow.Load = true;
                    break;
            }
        }
    }
}
