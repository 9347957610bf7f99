using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;

using Fenvolia.Web;


namespace Fenvolia.cSupport.Web.WebServices
{
    [WebService(Namespace = "http://webservices.vendor.example", Description="Web Service for accessing knowledge.")]
    public class KnowledgeService : System.Web.Services.WebService
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructors

        /// <summary>
        /// No argument default constructor.
        /// </summary>
        public KnowledgeService()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            this.InitializeComponent();
        }

        #endregion

        private void InitializeComponent()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [WebMethod(Description="Returns a KnowledgeEntryCollection of knowledge entries that user can access.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection GetKnowledgeByCategoryAccess(
            Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection allEntries, int userId)
        {
            //if we don't have categories turned on, then we don't need to do this, so return allEntries
            if (!SysConfig.Incident.Categories.Enabled)
            {
                return allEntries;
            }
            else
            {
                //return value
                Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection accessibleEntries = new Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection();

                CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(true);
                customerLoadSpan.Groups.Load = true;
                customerLoadSpan.Groups.GroupType.Load = true;

                //grab this users groups
                Customer customer = new Customer(userId, customerLoadSpan);

                //set-up load-span for category and its groups with access
                CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(true);
                categoryLoadSpan.GroupsWithAccess.Load = true;
                categoryLoadSpan.GroupsWithAccess.GroupType.Load = true;
                categoryLoadSpan.Parent.LoadAllProperties();

                //loop through each knowledge entry and grab its category id. Then we check to see if 
                //the currently selected user's group has access to this category. If so, 
                //add it to our retVal collection.
                foreach(Fenvolia.cSupport.WebServices.Entities.KnowledgeEntry k in allEntries)
                {
                    Fenvolia.cSupport.Entities.Category category;
                    
                    //if the category is null, then it is open to every group, and we just want to 
                    //add it to the accessibleEntries collection, since there is no substantial security.
                    if(k.Category != null)
                    {
                        category = new Fenvolia.cSupport.Entities.Category(k.Category.Identifier, categoryLoadSpan);

                        if (CategoryService.CanGroupsAccessCategory(category, customer.Groups, GroupTypes.Customer))
                        {
                            accessibleEntries.Add(k);
                        }
                    }
                    else
                    {
                        accessibleEntries.Add(k);
                    }
                }
                //return the collection
                return accessibleEntries;
            }
        }

        /// <summary>
        /// Returns a KnowledgeDataCollection object respective of the specified parameters
        /// </summary>
        [WebMethod(Description="Returns a KnowledgeDataCollection object respective of the specified parameters.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection GetKnowledge(
            KnowledgeSearchTargetTypes[] searchTarget, int[] categoryId, string searchString, int userId)
        {
            KnowledgeEntryLoadSpan loadSpan = new KnowledgeEntryLoadSpan(false);
            loadSpan.Number.Load = true;
            loadSpan.Problem.Load = true;
            loadSpan.Resolution.Load = true;
            loadSpan.Cause.Load = true;
            loadSpan.ErrorMessage.Load = true;
            loadSpan.SolutionSteps.Load = true;
            loadSpan.Feedback.Load = true;
            loadSpan.Feedback.Rating.Load = true;
            loadSpan.Category.LoadAllProperties();

            Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection entityCollection = new Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection();

            //if the length of categoryId is 1, then we just need to run the search, and return the 
            //collection, which will be sorted by rating
            if (categoryId.Length == 1)
            {
                //get the entries, and filter them by the ones that are approved for EUD
                entityCollection = KnowledgeEntryCollectionService.GetEntriesForEud(
                    loadSpan, 
                    Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes.ApprovedExternal,  
                    searchTarget, 
                    new Fenvolia.cSupport.Entities.Category(categoryId[0]),
                    searchString);
            }
            //else if length of category id is greater than 1, then we have to run the search
            //multiple times, add each result to the collection, and it will be sorted at the end
            else if (categoryId.Length > 1)
            {
                Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection tempCollection = new Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection();

                foreach(int id in categoryId)
                {
                    tempCollection = KnowledgeEntryCollectionService.GetEntriesForEud(
                        loadSpan, 
                        Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes.ApprovedExternal,  
                        searchTarget, 
                        new Fenvolia.cSupport.Entities.Category(id),
                        searchString);

                    foreach (Fenvolia.cSupport.Entities.KnowledgeEntry entry in tempCollection)
                    {
                        entityCollection.Add(entry);
                    }
                }
            }
            //sort the resulting collection by AverageRating DESC
            entityCollection.Sort("AverageRating DESC");

            //we have to make a temporary collection of WebService.Entities.KnowledgeEntry to pass into
            //the service method that checks category access levels
            Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection web_entityCollection = new Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection();

            foreach (Fenvolia.cSupport.Entities.KnowledgeEntry entry in entityCollection)
            {
                web_entityCollection.Add((Fenvolia.cSupport.WebServices.Entities.KnowledgeEntry)entry);
            }

            return GetKnowledgeByCategoryAccess(web_entityCollection, userId);
        }

        /// <summary>
        /// Returns a KnowledgeDataCollection object respective of the lowest-level category specified
        /// </summary>
        [WebMethod(Description="Returns a KnowledgeDataCollection object for the lowest level category specified.")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection GetKnowledgeForCategory(int[] categoryId, int userId)
        {
            KnowledgeEntryLoadSpan loadSpan = new KnowledgeEntryLoadSpan(false);
            loadSpan.Number.Load = true;
            loadSpan.Problem.Load = true;
            loadSpan.Resolution.Load = true;
            loadSpan.Cause.Load = true;
            loadSpan.ErrorMessage.Load = true;
            loadSpan.SolutionSteps.Load = true;
            loadSpan.Feedback.Load = true;
            loadSpan.Feedback.Rating.Load = true;
            loadSpan.Category.LoadAllProperties();

            Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection entityCollection = new Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection();
            if (categoryId.Length == 1)
            {
                entityCollection = KnowledgeEntryCollectionService.GetEntriesForEudByCategory(loadSpan, new Fenvolia.cSupport.Entities.Category(categoryId[0]));
            }
            //else if length of category id is greater than 1, then we have to run the search
            //multiple times, add each result to the collection, and it will be sorted at the end
            else if (categoryId.Length > 1)
            {
                Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection tempCollection = new Fenvolia.cSupport.Entities.Collections.KnowledgeEntryCollection();

                foreach (int id in categoryId)
                {
                    tempCollection = KnowledgeEntryCollectionService.GetEntriesForEudByCategory(loadSpan, new Fenvolia.cSupport.Entities.Category(id));

                    foreach (Fenvolia.cSupport.Entities.KnowledgeEntry entry in tempCollection)
                    {
                        entityCollection.Add(entry);
                    }
                    if (entityCollection.Count > 0)
                        break;
                }
            }
            //sort the resulting collection by AverageRating DESC
            entityCollection.Sort("AverageRating DESC");

            //we have to make a temporary collection of WebService.Entities.KnowledgeEntry to pass into
            //the service method that checks category access levels
            Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection web_entityCollection = new Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryCollection();

            foreach (Fenvolia.cSupport.Entities.KnowledgeEntry entry in entityCollection)
            {
                web_entityCollection.Add((Fenvolia.cSupport.WebServices.Entities.KnowledgeEntry)entry);
            }

            return GetKnowledgeByCategoryAccess(web_entityCollection, userId);
        }

        /// <summary>
        /// Returns a KnowledgeData object respective of the specified id parameter
        /// </summary>
        /// <param name="id"></param>
        [WebMethod(Description = "Returns a KnowledgeData object respective of the specified id parameter. Only Knowledge entries that are approved for external use are returned.")]
        public EUDKnowledgeEntry GetKnowledgeEntry(int id)
        {
            using (KnowledgeProxyService service = new KnowledgeProxyService())
            {
                EUDKnowledgeEntry entry = new EUDKnowledgeEntry(service.GetEntry(id));
                if (entry.ApprovalStatus == Fenvolia.cSupport.Data.Proxy.KnowledgeApprovalStatusTypes.ApprovedExternal)
                    return entry;
            }
            return null;
        }

        [WebMethod(Description="Returns a collection of feedback entries for the specified Knowledge entry")]
        public Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryFeedbackCollection GetFeedbackForEntry(int id)
        {
            KnowledgeEntryFeedbackLoadSpan loadSpan = new KnowledgeEntryFeedbackLoadSpan(false);
            loadSpan.CreatedDate.Load = true;
            loadSpan.Customer.DisplayName.Load = true;
            loadSpan.SupportRepresentative.DisplayName.Load = true;
            loadSpan.Entry.Load = true;
            loadSpan.Rating.Load = true;

            Fenvolia.cSupport.Entities.Collections.KnowledgeEntryFeedbackCollection list = Fenvolia.cSupport.Services.KnowledgeEntryFeedbackCollectionService.GetAllFeedbackForEntry(new Fenvolia.cSupport.Entities.KnowledgeEntry(id), loadSpan);

            Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryFeedbackCollection lst = new Fenvolia.cSupport.WebServices.Entities.Collections.KnowledgeEntryFeedbackCollection();

            foreach(Fenvolia.cSupport.Entities.KnowledgeEntryFeedback feedback in list)
            {
                lst.Add((Fenvolia.cSupport.WebServices.Entities.KnowledgeEntryFeedback)feedback);
            }

            return lst;
        }


        /// <summary>
        /// Saves a new feedback entry for the specified Knowledge entry
        /// </summary>
        [WebMethod(Description="Saves a new feedback entry for the specified Knowledge entry")]
        public void SaveFeedbackForEntry(int id, Fenvolia.cSupport.WebServices.Entities.KnowledgeEntryFeedback feedback, int customerId)
        {
            Fenvolia.cSupport.Entities.KnowledgeEntryFeedback newFeedback= new Fenvolia.cSupport.Entities.KnowledgeEntryFeedback();
            if (feedback.Entry != string.Empty)
                newFeedback.Entry = feedback.Entry;
            newFeedback.CreatedDate = feedback.CreatedDate;
            if (feedback.Rating != 0)
                newFeedback.Rating = feedback.Rating;
            newFeedback.SupportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative();  
            newFeedback.Customer = new Fenvolia.cSupport.Entities.Customer(customerId);
            newFeedback.KnowledgeEntry = new Fenvolia.cSupport.Entities.KnowledgeEntry(id);

            Fenvolia.cSupport.Services.KnowledgeEntryFeedbackService.Save(newFeedback);
        }

        /// <summary>
        /// Saves a new usefulness entry for the specified Knowledge entry
        /// </summary>
        [WebMethod(Description="Saves a new usefulness entry for the specified Knowledge entry")]
        public void SaveUsefulnessForEntry(int id, Fenvolia.cSupport.WebServices.Entities.KnowledgeEntryUsefulness usefulness, int customerId)
        {
            Fenvolia.cSupport.Entities.KnowledgeEntryUsefulness newUsefulness = new Fenvolia.cSupport.Entities.KnowledgeEntryUsefulness();
            if (usefulness.Comments != string.Empty)
                newUsefulness.Comments = usefulness.Comments;
            newUsefulness.CreatedDate = usefulness.CreatedDate;
            newUsefulness.IsUseful = usefulness.IsUseful;
            newUsefulness.IsNotUseful = usefulness.IsNotUseful;
            newUsefulness.SupportRepresentative = new Fenvolia.cSupport.Entities.SupportRepresentative();  
            newUsefulness.Customer = new Fenvolia.cSupport.Entities.Customer(customerId);
            newUsefulness.KnowledgeEntry = new Fenvolia.cSupport.Entities.KnowledgeEntry(id);

            Fenvolia.cSupport.Services.KnowledgeEntryUsefulnessService.Save(newUsefulness);
        }

        [WebMethod(Description="Retreives a file attachment form the specified id.")]
        public KnowledgeAttachment GetKnowledgeAttachment(int id)
        {
            DataSet ds = null;
            using (KBaseProxyService proxy = new KBaseProxyService())
            {
                ds = proxy.GetAttachmentFromKBEntryForDownload(id);
            }

            if (ds == null || ds.Tables == null || ds.Tables.Count < 1 || ds.Tables[0].Rows == null || ds.Tables[0].Rows.Count < 1)
            {
                return null;
            }

            DataRow row = ds.Tables[0].Rows[0];

            //as GetKnowledgeEntry does for the entry, only the attachments of an entry that is approved
            //for external use are returned
            EntityQuery query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Number", EntityQuery.SearchFilterCondition.Is, row["KB_NUMBER"].ToString()));
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("ApprovalStatus", EntityQuery.SearchFilterCondition.Is, Fenvolia.cSupport.Entities.KnowledgeApprovalStatusTypes.ApprovedExternal));
            if (KnowledgeEntryCollectionService.Get(query, new KnowledgeEntryLoadSpan(false)).Count < 1)
            {
                return null;
            }

            KnowledgeAttachment att = new KnowledgeAttachment();
            att.FileBytes = (byte[])row["FILE_DATA"];
            att.FileName = (string)row["FILE_NAME"];
            att.FileSize = (int)row["FILE_SIZE"];
            att.FileType = (string)row["FILE_TYPE"];

            ds = null;

            return att;
        }
    }
}
