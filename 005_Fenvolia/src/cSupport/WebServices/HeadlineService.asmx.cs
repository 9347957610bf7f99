/*
 * Exposes headline data as ASMX web methods, fetching internal entities through the service layer
 * and returning web-facing copies of them. Each method builds a load span that sets what the fetch
 * pulls in, queries the service, then casts every internal headline to the web entity type. The
 * group-access method first loads the customer and its groups, and that group list narrows the
 * headline query.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.WebServices
{
    /// <summary>
    /// Summary description for HeadlineService.
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.example", Description = "Web Service for accessing headlines.")]
    public class HeadlineService : System.Web.Services.WebService
    {

        public HeadlineService()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
        }

        #region Component Designer generated code

        //Required by the Web Services Designer 
        private IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Always reached, so the base WebService cleanup runs whether or not the container
            // exists.
            base.Dispose(disposing);
        }

        #endregion

        [WebMethod(Description = "Returns a Headline instance for use by a web service consumer.")]
        public WebServices.Entities.Headline GetHeadline(int id)
        {
            // The span passed here sets how much of the headline is loaded, and the explicit cast
            // turns the internal entity into the type this method exposes.
            Fenvolia.cSupport.Entities.Headline value = Services.HeadlineService.Get(id, new HeadlineLoadSpan(true));
            return (WebServices.Entities.Headline)value;
        }

        [WebMethod(Description = "Returns a HeadlineCollection instance for use by a web service consumer.")]
        public WebServices.Entities.Collections.HeadlineCollection GetHeadlineCollection()
        {
            HeadlineLoadSpan ls = new HeadlineLoadSpan(true);
            // Applied before the query so that the widened span takes effect in this fetch.
            ls.LoadGroupAccessProperties();

            Fenvolia.cSupport.Entities.Collections.HeadlineCollection list = Services.HeadlineCollectionService.Get(ls, HeadlineAudience.Customers);
            // A fresh web collection is always returned, so an empty result gives an empty
            // collection rather than null.
            WebServices.Entities.Collections.HeadlineCollection webList = new WebServices.Entities.Collections.HeadlineCollection();

            // Elements are cast one at a time because the internal collection cannot be returned
            // as the web collection type.
            foreach (Fenvolia.cSupport.Entities.Headline value in list)
            {
                webList.Add((WebServices.Entities.Headline)value);
            }

            return webList;
        }

        [WebMethod(Description = "Returns a HeadlineCollection instance accessible to the specified user for use by a web service consumer.")]
        public WebServices.Entities.Collections.HeadlineCollection GetHeadlineCollectionByGroupAccess(int userID)
        {
            CustomerLoadSpan cls = new CustomerLoadSpan(true);
            // Both nested flags are set so that the customer's groups and their group types are
            // loaded before the groups are passed to the headline query below.
            cls.Groups.Load = true;
            cls.Groups.GroupType.Load = true;

            Customer customer = new Customer(userID, cls);

            HeadlineLoadSpan hls = new HeadlineLoadSpan(true);
            hls.LoadGroupAccessProperties();

            // The customer's groups filter the customer-audience headlines, and the GroupTypes
            // value is passed as it stands.
            Fenvolia.cSupport.Entities.Collections.HeadlineCollection list = Services.HeadlineCollectionService.Get(hls, HeadlineAudience.Customers, customer.Groups, GroupTypes.Null);
            WebServices.Entities.Collections.HeadlineCollection webList = new WebServices.Entities.Collections.HeadlineCollection();

            foreach (Fenvolia.cSupport.Entities.Headline value in list)
            {
                webList.Add((WebServices.Entities.Headline)value);
            }

            return webList;
        }
    }
}
