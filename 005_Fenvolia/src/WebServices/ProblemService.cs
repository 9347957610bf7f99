/*
 * Exposes problem records to web-service callers as API-facing Problem and ProblemAttachment
 * objects. GetProblem and GetProblemsForEud both build their fetch request from
 * GetProblemLoadSpan, so they return the same set of fields. GetProblemsForEud strips HTML from
 * the text fields and shortens long ones. It then passes its results to
 * GetProblemsByCategoryAccess, which drops problems whose category the user's customer groups may
 * not see. The category filter only runs when category access control is enabled in the system
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using Fenvolia.Web;
using Problem = Fenvolia.cSupport.WebServices.Entities.Problem;
using ProblemAttachment = Fenvolia.cSupport.WebServices.Entities.ProblemAttachment;
using Customer = Fenvolia.cSupport.Entities.Customer;

/// <summary>
/// Service for manipulating problems.
/// </summary>
namespace Fenvolia.WebServices
{
    /// <summary>
    /// Web service class whose public WebMethods are the callable operations;
    /// GetProblemsByCategoryAccess and GetProblemLoadSpan are public but carry no WebMethod
    /// attribute.
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class ProblemService : System.Web.Services.WebService
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// InitializeComponent is empty, so construction sets up nothing beyond the base
        /// WebService.
        /// </summary>
        public ProblemService()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
        }

        #region Component Designer generated code

        //Required by the Web Services Designer 
        private void InitializeComponent()

        {
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer container only when disposing is true and a container exists;
        /// components is never assigned here, so it stays null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
        }

        #endregion

        #region Problem

        /// <summary>
        /// Gets a problem by Id
        /// </summary>
        /// <param name="id">Id to fetch (int)</param>
        /// <param name="problemNumber">The unique problem identifier.</param>
        [WebMethod(Description = "Returns a problem object from the specified id and number.")]
        public Problem GetProblem(int id, String problemNumber)
        {
            // Uses the same span as GetProblemsForEud, so a single problem carries the same fields
            // as a listed one.
            ProblemLoadSpan loadSpan = GetProblemLoadSpan();
            Fenvolia.cSupport.Entities.Problem problem = Fenvolia.cSupport.Services.ProblemService.Get( id, loadSpan);

            // Returns null unless the stored Number equals problemNumber exactly, using
            // case-sensitive string equality, so a caller must supply both the id and its matching
            // number.
            return ( (problem.Number == problemNumber) ? (Problem)problem : null );
        }

        /// <summary>
        /// Gets all problems for a given end user desktop.
        /// </summary>
        /// <param name="getKnownIssues">Controls if only known issues should be fetched.</param>
        /// <param name="userId">The id of the user who's problem should be filtered.</param>
        /// <param name="eudURL">The url of the eud used to filter problems.</param>
        [WebMethod(Description = "Returns a problem object from the specified id and number.")]
        public ProblemCollection GetProblemsForEud(bool getKnownIssues, int userId, String eudURL)
        {
            //get all requested problems.
            ProblemLoadSpan loadSpan = GetProblemLoadSpan();
            // Collection of API-typed problems, filled in the loop below and then passed to the
            // category filter.
            ProblemCollection apiProblems = new ProblemCollection();
            // The end user desktop is first resolved from eudURL, and its problems are then
            // fetched with the shared span and the known-issues flag.
            cSupport.Entities.Collections.ProblemCollection problems =
                  ProblemCollectionService.GetProblemsForEud(loadSpan, getKnownIssues, EndUserDesktopService.FindByURL(eudURL));

            //clean up the data and remove html.
            Problem apiProblem = null;
            // These working strings are declared once and overwritten for each problem in the
            // loop.
            string resolution = string.Empty;
            string workAround = string.Empty;
            string longDescription = string.Empty;
            string rootCause = string.Empty;
            string shortDescription = string.Empty;

            //now strip out html and trim all blob columns longer than 500 chars.
            foreach (Fenvolia.cSupport.Entities.Problem problem in problems)
            {
                // All edits below are made on the cast apiProblem object, which is the object
                // added to the result.
                apiProblem = (Problem)problem;

                // HTML is removed before the length test, so the limit applies to the remaining
                // plain text; the service's Server object is passed to the stripping helper.
                resolution = HtmlUtility.RemoveHtmlFromText(apiProblem.Resolution, Server);
                if (resolution.Length > 500)
                {
                    // Remove(499) keeps characters 0 to 498. A 600-character text becomes 499
                    // characters, while a text of exactly 500 is left whole because the test is
                    // greater than 500.
                    resolution = resolution.Remove(499);
                }
                apiProblem.Resolution = resolution;

                workAround = HtmlUtility.RemoveHtmlFromText(apiProblem.WorkAround, Server);
                if (workAround.Length > 500)
                {
                    workAround = workAround.Remove(499);
                }
                apiProblem.WorkAround = workAround;

                longDescription = HtmlUtility.RemoveHtmlFromText(apiProblem.LongDescription, Server);
                if (longDescription.Length > 500)
                {
                    longDescription = longDescription.Remove(499);
                }
                apiProblem.LongDescription = longDescription;

                rootCause = HtmlUtility.RemoveHtmlFromText(apiProblem.RootCause, Server);
                if (rootCause.Length > 500)
                {
                    rootCause = rootCause.Remove(499);
                }
                apiProblem.RootCause = rootCause;

                // ShortDescription only goes through the same length rule; it is not passed
                // through RemoveHtmlFromText.
                shortDescription = apiProblem.ShortDescription;
                if (shortDescription.Length > 500)
                {
                    shortDescription = shortDescription.Remove(499);
                }
                apiProblem.ShortDescription = shortDescription;

                // Every fetched problem is added here; filtering by category happens only after
                // the loop.
                apiProblems.Add(apiProblem);
            }

            //if any categories require access control, then resolve.
            return GetProblemsByCategoryAccess(apiProblems, userId);

        }

        /// <summary>
        /// Filters problems down to those whose category the user may access.
        /// </summary>
        /// <param name="allProblems">The list of all problems to filter.</param>
        /// <param name="userId">The id of the user who's problem should be filtered.</param>
        public ProblemCollection GetProblemsByCategoryAccess(ProblemCollection allProblems, int userId)
        {
            //if no access control, just return the same collection.
            if (!cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
            {
                // With category access control disabled, the same collection instance is returned
                // unfiltered.
                return allProblems;
            }

            //if we are here, perform the access control logic.
            ProblemCollection apiProblems = new ProblemCollection();

            //load all groups this user belongs to.
            CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(true);
            // The user's groups and each group's type are loaded because user.Groups is what the
            // access check receives.
            customerLoadSpan.Groups.Load = true;
            customerLoadSpan.Groups.GroupType.Load = true;
            Customer user = new Customer(userId, customerLoadSpan);

            //load up all group access for categories.
            CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(true);
            categoryLoadSpan.GroupsWithAccess.Load = true;
            categoryLoadSpan.GroupsWithAccess.GroupType.Load = true;
            // Parent category properties and the groups with access are both requested in this
            // span, which is used to build every Category below.
            categoryLoadSpan.Parent.LoadAllProperties();

            //loop thru all problems, see which ones should be displayed.
            cSupport.Entities.Category category;
            // Problems are visited in input order, so the result keeps that order.
            foreach (Problem problem in allProblems)
            {
                if (problem.Category != null)
                {
                    // Each problem's category is loaded again by its Identifier using the access
                    // span, with one load per problem even when several problems share a category.
                    category = new cSupport.Entities.Category(problem.Category.Identifier, categoryLoadSpan);
                    // A problem is kept only when the user's groups, checked as
                    // GroupTypes.Customer, may access its category; otherwise it is left out.
                    if (CategoryService.CanGroupsAccessCategory(category, user.Groups, cSupport.Entities.GroupTypes.Customer))
                    {
                        apiProblems.Add(problem);
                    }
                }
                else
                {
                    //no category assigned to this problem.
                    apiProblems.Add(problem);
                }
            }

            // Returns a new collection, even when every problem passed the check.
            return apiProblems;
        }

        #endregion

        #region ProblemAttachment

        /// <summary>
        /// Retrieves a file atachment for the specific problem.
        /// </summary>
        /// <param name="id">The problem attachment id.</param>
        [WebMethod(Description = "Retreives a file attachment for the specified problem id.")]
        public ProblemAttachment GetProblemAttachment(int id)
        {
            // This attachment span is constructed with true, whereas the problem span is
            // constructed with false and its fields are then switched on one by one.
            cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan loadSpan =
                    new cSupport.Entities.LoadSpans.ProblemAttachmentLoadSpan(true);
            // The id here is the attachment's own id, passed straight to the attachment service.
            cSupport.Entities.ProblemAttachment attachment = Fenvolia.cSupport.Services.ProblemAttachmentService.Get(id, loadSpan);
            // Unlike GetProblem, no problem number is checked, so any attachment id returns its
            // attachment.
            return (ProblemAttachment)attachment;
        }

        #endregion

        #region Load Spans

        /// <summary>
        /// Returns a load span for the API Problem class.
        /// </summary>
        public ProblemLoadSpan GetProblemLoadSpan()
        {
            // Each field the API Problem exposes is switched on below, including the text fields
            // that GetProblemsForEud strips and shortens.
            ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.ClosedDate.Load = true;
            loadSpan.Category.Load = true;
            // Besides loading the category, all of its properties are requested, so the category
            // filter has the Identifier it reloads by.
            loadSpan.Category.LoadAllProperties();
            loadSpan.CustomNumber.Load = true;
            loadSpan.ShortDescription.Load = true;
            loadSpan.LongDescription.Load = true;
            loadSpan.WorkAround.Load = true;
            loadSpan.RootCause.Load = true;
            loadSpan.Resolution.Load = true;
            loadSpan.Priority.Load = true;
            loadSpan.Status.EudLabel.Load = true;
            loadSpan.Status.Label.Load = true;
            loadSpan.Number.Load = true;
            loadSpan.Impact.Name.Load = true;
            loadSpan.Urgency.Name.Load = true;
            loadSpan.Assignee.Load = true;
            // File data is requested along with the name, size and type, so each fetched problem's
            // attachments include their contents.
            loadSpan.Attachments.FileData.Load = true;
            loadSpan.Attachments.FileName.Load = true;
            loadSpan.Attachments.FileSize.Load = true;
            loadSpan.Attachments.FileType.Load = true;

            return loadSpan;
        }

        #endregion
    }
}
