/*
 * Serves frequently asked questions and their topics to customers. Each method builds load spans
 * that choose which related data the domain services fetch, then calls an entity or collection
 * service. It converts every domain object to its web-service counterpart with an explicit cast,
 * copying them one by one into a new web collection. The topic-based method and the topic list
 * first load the customer with groups and group types, and pass that customer to the query along
 * with the Customers audience.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.Services;

namespace Fenvolia.cSupport.WebServices
{
    /// <summary>
    /// Provides access to frequently asked questions.
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.com", Description="Web Service for accessing FAQs.")]
	public class FaqService : System.Web.Services.WebService
	{
        /// <summary>
        /// Nothing assigns this container, so it stays null and Dispose has nothing extra to
        /// release.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region FaqService() Constructor
        /// <summary>
        /// Constructs a new instance of <see cref="FaqService"/>.
        /// </summary>
        public FaqService()
        {
            InitializeComponent();
        }
        #endregion

        #region Dispose()
        /// <summary>
        /// Cleans up the component and any other resources used.
        /// </summary>
        /// <param name="disposing">True if this method is being called from a managed environment.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on a managed dispose where it exists; the base class
            // is always disposed.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent()
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        #region GetFaq()
        /// <summary>
        /// Returns a Faq instance for use by a web service consumer.
        /// </summary>
        /// <param name="id">The id of a Faq instance.</param>
        /// <returns>A Faq instance.</returns>
        [WebMethod(Description = "Returns a FrequentlyAskedQuestion instance for use by a web service consumer.")]
        public WebServices.Entities.FrequentlyAskedQuestion GetFaq(int id)
        {
            // The span is widened to every property of the topic, so the returned FAQ carries its
            // topic as well.
            FrequentlyAskedQuestionLoadSpan loadSpan = new FrequentlyAskedQuestionLoadSpan(true);
            loadSpan.Topic.LoadAllProperties();
            Fenvolia.cSupport.Entities.FrequentlyAskedQuestion
                faq = FrequentlyAskedQuestionService.Get(id, loadSpan);
            // An explicit conversion turns the domain FAQ into the web entity returned to the
            // caller.
            return (Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestion)faq;
        }
        #endregion

        #region GetFaqs()
        /// <summary>
        /// Returns a list of Faq instances for use by a web service consumer.
        /// </summary>
        /// <returns>A list of Faqs instance.</returns>
        [WebMethod(Description = "Returns a FrequentlyAskedQuestion instance collection for use by a web service consumer.")]
        public WebServices.Entities.Collections.FrequentlyAskedQuestionCollection GetFaqs()
        {
            FrequentlyAskedQuestionLoadSpan loadSpan = new FrequentlyAskedQuestionLoadSpan(true);
            // This query is limited to the Customers audience, so no other audience is returned
            // here.
            Fenvolia.cSupport.Entities.Collections.FrequentlyAskedQuestionCollection
                faqs = FrequentlyAskedQuestionCollectionService.Get(loadSpan, FAQAudience.Customers);

            Fenvolia.cSupport.WebServices.Entities.Collections.FrequentlyAskedQuestionCollection
                resultCollection = new WebServices.Entities.Collections.FrequentlyAskedQuestionCollection();

            // The domain collection is a different type from the web collection, so elements are
            // converted one at a time, keeping their order.
            foreach (Fenvolia.cSupport.Entities.FrequentlyAskedQuestion faq in faqs)
                resultCollection.Add((Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestion)faq);

            return resultCollection;
        }
        #endregion
        #region GetFaqsByTopic()
        /// <summary>
        /// Returns a list of Faq instances for a topic for use by a web service consumer.
        /// </summary>
        /// <returns>A list of Faqs instance.</returns>
        [WebMethod(Description = "Returns a FrequentlyAskedQuestion instance collection for specified topic for use by a web service consumer.")]
        public WebServices.Entities.Collections.FrequentlyAskedQuestionCollection GetFaqsByTopic(int topicID, int userID)
        {

            // The customer's groups and their group types are loaded so that the FAQ query
            // receives them with the customer.
            CustomerLoadSpan loadSpan = new CustomerLoadSpan(true);
            loadSpan.Groups.Load = true;
            loadSpan.Groups.GroupType.Load = true;

            Fenvolia.cSupport.Entities.Customer aCustomer = new Fenvolia.cSupport.Entities.Customer(userID, loadSpan);

            Fenvolia.cSupport.Entities.FrequentlyAskedQuestionTopic topic = new Fenvolia.cSupport.Entities.FrequentlyAskedQuestionTopic();
            // A topicID of zero passes a newly constructed, unloaded topic instead of fetching
            // one.
            if (topicID != 0)
            {
                FrequentlyAskedQuestionTopicLoadSpan topicLoadSpan = new FrequentlyAskedQuestionTopicLoadSpan(true);
                topic = FrequentlyAskedQuestionTopicService.Get(topicID, topicLoadSpan);
            }

            FrequentlyAskedQuestionLoadSpan faqLoadSpan = new FrequentlyAskedQuestionLoadSpan(true);
            // Adds topic labels and group access properties to each FAQ, on top of what the span
            // constructor requests.
            faqLoadSpan.Topic.Label.Load = true;
            faqLoadSpan.LoadGroupAccessProperties();

            // Topic, audience and customer all go to the collection service, which selects the
            // FAQs.
            Fenvolia.cSupport.Entities.Collections.FrequentlyAskedQuestionCollection faqs =
                FrequentlyAskedQuestionCollectionService.Get(faqLoadSpan, topic, FAQAudience.Customers, aCustomer);

            Fenvolia.cSupport.WebServices.Entities.Collections.FrequentlyAskedQuestionCollection
                resultCollection = new WebServices.Entities.Collections.FrequentlyAskedQuestionCollection();

            foreach (Fenvolia.cSupport.Entities.FrequentlyAskedQuestion faq in faqs)
                resultCollection.Add((Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestion)faq);


            return resultCollection;
        }
        #endregion

        #region GetFaqTopics()
        /// <summary>
        /// Returns a list of FaqTopic instances for use by a web service consumer.
        /// </summary>
        /// <returns>A list of FaqTopics instance.</returns>
        [WebMethod(Description = "Returns a FrequentlyAskedQuestionTopic instance collection for use by a web service consumer.")]
        public WebServices.Entities.Collections.FrequentlyAskedQuestionTopicCollection GetFaqTopics(int userID)
        {
            // Same customer load as GetFaqsByTopic, with groups and group types.
            CustomerLoadSpan loadSpan = new CustomerLoadSpan(true);
            loadSpan.Groups.Load = true;
            loadSpan.Groups.GroupType.Load = true;

            Fenvolia.cSupport.Entities.Customer aCustomer = new Fenvolia.cSupport.Entities.Customer(userID, loadSpan);

            FrequentlyAskedQuestionTopicLoadSpan topicLoadSpan = new FrequentlyAskedQuestionTopicLoadSpan(true);

            // Topics are selected by the Customers audience and by the loaded customer.
            Fenvolia.cSupport.Entities.Collections.FrequentlyAskedQuestionTopicCollection
                topics = FrequentlyAskedQuestionTopicCollectionService.Get(topicLoadSpan, FAQAudience.Customers, aCustomer);

            Fenvolia.cSupport.WebServices.Entities.Collections.FrequentlyAskedQuestionTopicCollection
                resultCollection = new WebServices.Entities.Collections.FrequentlyAskedQuestionTopicCollection();

            foreach (Fenvolia.cSupport.Entities.FrequentlyAskedQuestionTopic topic in topics)
                resultCollection.Add((Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestionTopic)topic);

            return resultCollection;
        }
        #endregion
	}
}
