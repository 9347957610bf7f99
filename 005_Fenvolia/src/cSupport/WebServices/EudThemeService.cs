/*
 * Looks up end-user desktop themes by name and returns them to SOAP callers as web-service
 * entities. GetTheme calls a private lookup that queries the theme collection for an exact name
 * match. When there is no single match, the lookup falls back to a new unsaved theme carrying only
 * that name, and GetTheme converts the result explicitly. The component container follows the
 * standard dispose pattern.
 */
namespace Fenvolia.cSupport.WebServices
{
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Xml.Serialization;

    /// <summary>
    ///  Provides methods to manipulate <see cref="EudTheme"/> instances through a web service.
    /// </summary>
    [WebService(Description="Web Service for accessing EudTheme.", Namespace="http://webservices.vendor.example")]
    public class EudThemeService : WebService
    {
        /// <summary>
        /// Disposed together with the service, but only when disposing is true and the container is
        /// not null; base disposal runs in every case.
        /// </summary>
        private IContainer components;

        /// <summary>
        ///  Initializes a new instance of the <see cref="EudThemeService"/> class.
        /// </summary>
        public EudThemeService()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        ///  Releases the resources used by this <see cref="EudThemeService"/> instance.
        /// </summary>
        /// <param name="disposing">
        ///  Whether or not we are currently disposing ourselves.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Framework to Web Service Transformations
        #endregion
        #region Web Service Support

        #region Internal Functions to Find Records

        /// <summary>
        /// Returns the one theme whose Name equals themeName. With no match, or with two or more,
        /// it returns a new EudTheme that has only Name set and has not been saved. For example,
        /// two stored themes with the same name give the caller a blank theme rather than either of
        /// them.
        /// </summary>
        private EudTheme FindTheme(string themeName)
        {

            EudTheme record = null;

            // The query holds only the exact name filter, and its load span is constructed with
            // true.
            EudThemeCollection records = EudThemeCollectionService.Get(new EntityQuery()
            {
                SearchFilters = 
				{                    
					new EntityQuery.SearchFilterCriteria(
						"Name",
						EntityQuery.SearchFilterCondition.Is,
						themeName)
				}
            }, new EudThemeLoadSpan(true));

            if (records.Count == 1)
            {
                return records[0];
            }

            record = new EudTheme();
            record.Name = themeName;
            return record;
        }
        #endregion

        #region Web Methods

        /// <summary>
        /// Returns a EudTheme instance for use by a web service consumer.
        /// </summary>
        /// <param name="theme">The unique identifier for the EudTheme to return.</param>
        /// <returns>
        /// Returns a cSupport.WebServices.Entities.EudTheme instance for use by a web service consumer.
        /// </returns>
        [WebMethod(Description = "Returns a EudTheme instance for use by a web service consumer.")]
        public cSupport.WebServices.Entities.EudTheme GetTheme(string theme)
        {
            // An unknown name still produces a theme, the fresh one named after the argument,
            // rather than an error.
            EudTheme record = this.FindTheme(theme);
            return (cSupport.WebServices.Entities.EudTheme)record;
        }
        #endregion
        #endregion
    }
}
