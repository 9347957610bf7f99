/*
 * Lazily loads and caches three entities for the problem page: the problem being edited, an
 * incident it may come from, and a change it may come from. Each getter builds a load span that
 * selects the related values to fetch. It then reads an identifier from a hidden field on
 * postback, or from the query string on the first request. It fetches through the matching
 * service, or creates a new entity with identifier 0. The identifier is written back to the hidden
 * field so later postbacks reload the same record, and any failure is published and redirected to
 * an error page.
 */
namespace Fenvolia.cSupport.Web.UI.ProblemPages
{
    #region Namespace Imports

    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using Entities;
    using Entities.LoadSpans;
    using Entities.LoadSpans.Generated;

    using Exceptions;

    using Properties;

    using Services;

    #endregion

    /// <summary>
    ///   Summary description for ProblemPage
    /// </summary>
    public partial class ProblemPage : LicensedPageBase
    {
        /// <summary>
        /// The problem shown by the page, loaded with its associated incidents, changes and
        /// purchases. Reading it can end the request through a redirect, either when problem
        /// management is switched off or when loading fails.
        /// </summary>
        private Problem CurrentProblem
        {
            get
            {
                // This check runs on every read, before the cached value is consulted, so a cached
                // problem is never returned while the feature is off.
                if (!Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseProblemManagement)
                {
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Problem", true);
                }

                // Loading happens only while the backing field is null, so repeated reads reuse
                // the object loaded the first time.
                if (_currentProblem == null)
                {
                    try
                    {
                        // The nested initializers mark which fields of each associated incident,
                        // change and purchase are fetched along with the problem. Any field not
                        // marked here is not requested by this span.
                        var ls = new ProblemLoadSpan(true)
                        {
                            AssociatedIncidents =
                            {
                                Status =
                                {
                                    Load = true,
                                    Type = { Load = true },
                                    Label = { Load = true }
                                },
                                Customer =
                                {
                                    DisplayName = { Load = true }
                                },
                                Assignee =
                                {
                                    DisplayName = { Load = true }
                                },
                                Number = { Load = true },
                                CreatedDate = { Load = true },
                                Priority = { Load = true },
                                IssueResolution = { Load = true },
                                CurrentSlaMatrix = { Load = true },
                                Author = { Load = true },
                                Category =
                                    {
                                        Load = true
                                    },
                                IssueDescription = { Load = true },
                                PreviousAssignee = { Load = true },
                                IsPendingApproval = { Load = true },
                                ServiceContract =
                                    {
                                        UsedCount =
                                            {
                                                Load = true
                                            }
                                    },
                                StatusTimelineEvents = { Load = true }
                            },
                            AssociatedChanges =
                            {
                                Status =
                                {
                                    Load = true,
                                    Type = { Load = true },
                                    Label = { Load = true }
                                },
                                Customer =
                                {
                                    DisplayName = { Load = true }
                                },
                                Assignee =
                                {
                                    DisplayName = { Load = true }
                                },
                                Number = { Load = true },
                                CreatedDate = { Load = true },
                                Priority = { Load = true },
                                SourceIncident = { Load = true },
                                SourcePurchase = { Load = true }
                            },
                            SourceIncident = { Load = true },
                            SourcePurchase = { Load = true },
                            AssociatedPurchases =
                            {
                                Status =
                                {
                                    Load = true,
                                    Type = { Load = true },
                                    Label = { Load = true }
                                },
                                Number = { Load = true },
                                CreatedDate = { Load = true },
                                IsPendingApproval = { Load = true },
                                SourceIncident = { Load = true },
                                ApprovalState = { Load = true },
                                CustomerRecipient =
                                {
                                    DisplayName = { Load = true }
                                },
                            },
                        };

                        // These fields belong to the problem itself rather than its associations,
                        // and are set after the initializer on the same span object.
                        ls.Category.LoadGroupAccessProperties();
                        ls.Status.Type.Load = true;
                        ls.Status.Label.Load = true;
                        ls.Assignee.DefaultGroup.Name.Load = true;
                        ls.Assignee.DisplayName.Load = true;
                        ls.Assignee.Phone.Load = true;
                        ls.Assignee.EmailAddress.Load = true;
                        ls.Assignee.PagerAddress.Load = true;
                        ls.Group.Name.Load = true;
                        ls.Impact.Name.Load = true;
                        ls.Urgency.Name.Load = true;
                        ls.Assets.Name.Load = true;
                        ls.AssociatedConfigurationItems.Name.Load = true;
                        ls.AssociatedConfigurationItems.Type.Name.Load = true;

                        // On postback the identifier comes from the hidden field written on the
                        // earlier request, not from the query string.
                        if (Page.IsPostBack)
                        {
                            // int.Parse throws on an empty or non-numeric value; that exception is
                            // caught below and turns into the not-found redirect.
                            var currentProblemId = int.Parse(uxHiddenField_Identifier.Value);
                            // Identifier 0 marks a problem that has not been saved, so it is built
                            // locally with the span rather than fetched.
                            if (currentProblemId == 0)
                            {
                                _currentProblem = new Problem(currentProblemId, ls);
                            }
                            else
                            {
                                _currentProblem = ProblemService.Get(currentProblemId, ls);
                            }
                        }
                        else
                        {
                            if (Request.QueryString["ID"] != null)
                            {
                                // For example, a query of ID=42 calls ProblemService.Get(42, ls).
                                // A value that is present but not numeric throws inside int.Parse
                                // and goes to the catch block.
                                _currentProblem = ProblemService.Get(int.Parse(Request.QueryString["ID"]), ls);
                            }
                            else
                            {
                                // With no ID in the query, the page works on a new problem with
                                // identifier 0.
                                _currentProblem = new Problem(0, ls);
                            }
                        }

                        // Storing the identifier keeps the page on the same record across
                        // postbacks. For example, loading problem 42 writes "42", and the next
                        // postback parses 42 and fetches it again.
                        uxHiddenField_Identifier.Value = _currentProblem.Identifier.ToString();
                    }
                    catch(Exception ex)
                    {
                        // The original exception is kept as the inner exception. The added entries
                        // record whether this was a postback and which identifier was attempted.
                        var exception = new FenvoliaException("Unable to get the specified Problem", ex);
                        exception.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        // The logged identifier is taken from the same source the try block read,
                        // either the hidden field or the query string.
                        if (Page.IsPostBack)
                        {
                            exception.AdditionalInformation.Add("Problem Identifier", uxHiddenField_Identifier.Value);
                        }
                        else
                        {
                            exception.AdditionalInformation.Add("Problem Identifier", Request.QueryString["ID"]);
                        }

                        // Publishing comes before the redirect because Redirect with endResponse
                        // set to true stops the request, so nothing after it runs.
                        ExceptionManager.Publish(exception);

                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _currentProblem;
            }
            set
            {
                // Setting null clears the cache but leaves the hidden field as it was, so the next
                // read reloads from the last stored identifier.
                _currentProblem = value;
                if (_currentProblem != null)
                {
                    uxHiddenField_Identifier.Value = _currentProblem.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// The incident a problem may be created from, loaded by the same pattern as
        /// CurrentProblem. The identifier comes from the IncidentID query value and is kept in its
        /// own hidden field. Unlike CurrentProblem, there is no problem-management check before the
        /// cache.
        /// </summary>
        private Incident SourceIncident
        {
            get
            {
                if (_sourceIncident == null)
                {
                    try
                    {
                        // The span is built with false, unlike the problem's true, and only the
                        // fields marked in the initializer are requested for the incident.
                        var ls = new IncidentLoadSpan(false)
                        {
                            Number = { Load = true },
                            Category = { Load = true },
                            Assets =
                            {
                                Load = true
                            },
                            IssueDescription = { Load = true },
                            Priority = { Load = true },
                            Customer =
                            {
                                DisplayName = { Load = true }
                            },
                            Assignee =
                            {
                                DisplayName = { Load = true }
                            },
                            CreatedDate = { Load = true },
                            Status =
                            {
                                Load = true,
                                Type = { Load = true },
                                Label = { Load = true }
                            },
                            IssueResolution = { Load = true },
                            CurrentSlaMatrix = { Load = true },
                            Author = { Load = true },
                            PreviousAssignee = { Load = true },
                        };

                        if (Page.IsPostBack)
                        {
                            // A missing or non-numeric hidden value throws here and is handled by
                            // the catch block below.
                            var sourceIncidentId = int.Parse(uxHiddenField_SourceIncidentId.Value);
                            // Zero means there is no source incident, so an unsaved placeholder
                            // with identifier 0 is used instead of a service call.
                            if (sourceIncidentId == 0)
                            {
                                _sourceIncident = new Incident(sourceIncidentId, ls);
                            }
                            else
                            {
                                _sourceIncident = IncidentService.Get(sourceIncidentId, ls);
                            }
                        }
                        else
                        {
                            if (Request.QueryString["IncidentID"] != null)
                            {
                                // For example, IncidentID=7 fetches incident 7 with the span
                                // above.
                                _sourceIncident = IncidentService.Get(int.Parse(Request.QueryString["IncidentID"]), ls);
                            }
                            else
                            {
                                // Without IncidentID in the query, a placeholder incident with
                                // identifier 0 stands in. Its 0 is stored below, so later
                                // postbacks take the zero branch.
                                _sourceIncident = new Incident(0, ls);
                            }
                        }

                        // The hidden field carries the incident identifier between requests, just
                        // as the problem's does for CurrentProblem.
                        uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();
                    }
                    catch(Exception ex)
                    {
                        // Failures are logged with the attempted incident identifier and end in
                        // the same not-found redirect used for problems.
                        var exception = new FenvoliaException("Unable to get the specified Incident", ex);
                        exception.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if(Page.IsPostBack)
                        {
                            exception.AdditionalInformation.Add("Source Incident Identifier", uxHiddenField_SourceIncidentId.Value);
                        }
                        else
                        {
                            exception.AdditionalInformation.Add("Source Incident Identifier", Request.QueryString["IncidentID"]);
                        }

                        ExceptionManager.Publish(exception);

                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _sourceIncident;
            }
            set
            {
                // As with the problem, assigning null only clears the cache and leaves the stored
                // identifier in place.
                _sourceIncident = value;
                if (_sourceIncident != null)
                {
                    uxHiddenField_SourceIncidentId.Value = _sourceIncident.Identifier.ToString();
                }
            }
        }

        /// <summary>
        /// The change a problem may be created from, loaded like SourceIncident. It uses the
        /// ChangeID query value and its own hidden field, and a change's own source incident and
        /// purchase are also marked for loading.
        /// </summary>
        private Change SourceChange
        {
            get
            {
                if (_sourceChange == null)
                {
                    try
                    {
                        // Reason, Description and Results are requested in place of the
                        // incident-specific fields, alongside the shared number, status, people
                        // and dates.
                        var ls = new ChangeLoadSpan(false)
                        {
                            Number = { Load = true },
                            Category = { Load = true },
                            Assets =
                            {
                                Load = true
                            },
                            Reason = { Load = true },
                            Description = { Load = true },
                            Priority = { Load = true },
                            Customer =
                            {
                                DisplayName = { Load = true }
                            },
                            Assignee =
                            {
                                DisplayName = { Load = true }
                            },
                            CreatedDate = { Load = true },
                            Status =
                            {
                                Load = true,
                                Type = { Load = true },
                                Label = { Load = true }
                            },
                            Results = { Load = true },
                            Author = { Load = true },
                            PreviousAssignee = { Load = true },
                            SourceIncident = { Load = true },
                            SourcePurchase = { Load = true },
                        };

                        if (Page.IsPostBack)
                        {
                            // A non-numeric hidden value throws and ends in the error redirect
                            // below.
                            var sourceChangeId = int.Parse(uxHiddenField_SourceChangeId.Value);
                            if (sourceChangeId == 0)
                            {
                                // Identifier 0 means no source change, so a placeholder is created
                                // instead of calling ChangeService.
                                _sourceChange = new Change(sourceChangeId, ls);
                            }
                            else
                            {
                                _sourceChange = ChangeService.Get(sourceChangeId, ls);
                            }
                        }
                        else
                        {
                            if (Request.QueryString["ChangeID"] != null)
                            {
                                // For example, ChangeID=15 fetches change 15. Without ChangeID,
                                // the placeholder below is used and 0 is stored.
                                _sourceChange = ChangeService.Get(int.Parse(Request.QueryString["ChangeID"]), ls);
                            }
                            else
                            {
                                _sourceChange = new Change(0, ls);
                            }
                        }

                        // Keeping the identifier in the hidden field lets each postback rebuild
                        // the same change.
                        uxHiddenField_SourceChangeId.Value = _sourceChange.Identifier.ToString();
                    }
                    catch(Exception ex)
                    {
                        // The published exception records the postback state and whichever change
                        // identifier was attempted.
                        var exception = new FenvoliaException("Unable to get the specified Change", ex);
                        exception.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if(Page.IsPostBack)
                        {
                            exception.AdditionalInformation.Add("Source Change Identifier", uxHiddenField_SourceChangeId.Value);
                        }
                        else
                        {
                            exception.AdditionalInformation.Add("Source Change Identifier", Request.QueryString["ChangeID"]);
                        }

                        ExceptionManager.Publish(exception);

                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }

                return _sourceChange;
            }
            set
            {
                // Assigning a non-null change also updates the hidden field, so the next postback
                // loads the assigned change.
                _sourceChange = value;
                if (_sourceChange != null)
                {
                    uxHiddenField_SourceChangeId.Value = _sourceChange.Identifier.ToString();
                }
            }
        }
    }
}
