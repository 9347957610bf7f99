namespace Fenvolia.cSupport.Utilities
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Data.Proxy.Config;

    /// <summary>
    /// Creates standardized URL's for reporting and user clients for cSupport
    /// </summary>
	public class UriProvider
	{
        #region Private Constructor --- UriProvider()
        /// <summary>
		/// Default Constructor
		/// </summary>
		private UriProvider()
		{
		}//UriProvider
		#endregion

        #region Public Class Helper Methods

		#region Assets
        /// <summary>
        /// Produces a link to the content Page for an Asset for a Reporting/Technician.
        /// </summary>
        /// <param name="asset"></param>
        /// <returns></returns>
        public static string GetRepAssetUrl(Asset asset)
        {
            // Every base URL from SysConfig.Global is joined by plain concatenation, so it must
            // end with a path separator for the result to be a valid path. A null asset throws
            // NullReferenceException here. Unlike the other technician pages, this one is
            // Asset.aspx rather than Default.aspx.
            return string.Format("{0}Asset/Asset.aspx?ID={1}",
                SysConfig.Global.TechClientURL, asset.Identifier);
        }//GetRepAssetUrl
        #endregion

        #region Incidents
        /// <summary>
        /// Produces a link to the content Page for an Incident for a Reporting/Technician.
        /// </summary>
        /// <param name="incidentIdentifier"></param>
        /// <returns></returns>
        public static string GetRepIncidentUrl(string incidentIdentifier)
        {
            // A null identifier concatenates as an empty string, giving a link that ends in "ID=".
            // The identifier is appended as given, so it must already be safe to place in a query
            // string.
            return SysConfig.Global.TechClientURL 
                + "Incident/Default.aspx?ID=" + incidentIdentifier;
        }//GetReportingIncidentUrl
        #endregion

        #region Mobile Incident
        /// <summary>
        /// Produces a link to the content Page for an Incident for a Reporting/Technician.
        /// </summary>
        /// <param name="incidentIdentifier"></param>
        /// <returns></returns>
        public static string GetMobileRepIncidentUrl(string incidentIdentifier)
        {
            // Built on MobileDesktopURL, not TechClientURL. For example, identifier "42" gives
            // MobileDesktopURL + "View/Incident.aspx?ID=42".
            return SysConfig.Global.MobileDesktopURL
                + "View/Incident.aspx?ID=" + incidentIdentifier;
        }//GetMobileRepIncidentUrl


        /// <summary>
        /// Produces a link to the content Page for an Incident for a User.
        /// </summary>
        /// <param name="incidentIdentifier"></param>
        /// <param name="incidentNumber"></param>
        /// <returns></returns>
        public static string GetUserIncidentUrl(string incidentIdentifier, string incidentNumber)
        {
            // The read-only user page takes the identifier as "i" and the number as "n".
            // "lnk=True" is always appended.
            return SysConfig.Global.UserClientURL
                + string.Format("ContentPages/IncidentReadOnly.aspx?i={0}&n={1}&lnk=True", incidentIdentifier, incidentNumber);
        }//GetUserIncidentUrl
        #endregion

        #region Problems
        /// <summary>
        /// Produces a link to the content Page for a Problem for a Reporting/Technician.
        /// </summary>
        /// <param name="problem"></param>
        /// <returns></returns>
        public static string GetRepProblemUrl(Problem problem)
        {
            return SysConfig.Global.TechClientURL 
                + "Problem/Default.aspx?ID=" + problem.Identifier;
        }//GetReportingProblemUrl


        /// <summary>
        /// Produces a link to the content Page for a Problem for a User.
        /// </summary>
        /// <param name="problem"></param>
        /// <returns></returns>
        public static string GetUserProblemUrl(Problem problem)
        {
            // The problem page names its identifier "p", not "i", so query names cannot be shared
            // across entity types.
            return SysConfig.Global.UserClientURL 
                + string.Format("ContentPages/ProblemReadOnly.aspx?p={0}&n={1}&lnk=True", problem.Identifier, problem.Number);
        }//GetUserProblemUrl
        #endregion

        #region Purchase
        /// <summary>
        /// Produces a link to the content Page for a Purchase for a Reporting/Technician.
        /// </summary>
        /// <param name="purchase"></param>
        /// <returns></returns>
        public static string GetRepPurchaseUrl(Purchase purchase)
        {
            return SysConfig.Global.TechClientURL + "Purchase/Default.aspx?ID=" + purchase.Identifier;
        }//GetReportingPurchaseUrl


        /// <summary>
        /// Produces a link to the content Page for a Purchase for a User.
        /// </summary>
        /// <param name="purchase"></param>
        /// <returns></returns>
        public static string GetUserPurchaseUrl(Purchase purchase)
        {
            // Same i/n/lnk shape as the incident user link.
            return SysConfig.Global.UserClientURL + string.Format("ContentPages/PurchaseReadOnly.aspx?i={0}&n={1}&lnk=True", purchase.Identifier, purchase.Number);
        }//GetUserPurchaseUrl
        #endregion

        #region Change
        /// <summary>
        /// Produces a link to the content Page for a Change for a Reporting/Technician.
        /// </summary>
        /// <param name="change"></param>
        /// <returns></returns>
        public static string GetRepChangeUrl(Change change)
        {
            return SysConfig.Global.TechClientURL + "Change/Default.aspx?ID=" + change.Identifier;
        }//GetReportingChangeUrl


        /// <summary>
        /// Produces a link to the content Page for a Change for a User.
        /// </summary>
        /// <param name="change"></param>
        /// <returns></returns>
        public static string GetUserChangeUrl(Change change)
        {
            return SysConfig.Global.UserClientURL + string.Format("ContentPages/ChangeReadOnly.aspx?i={0}&n={1}&lnk=True", change.Identifier, change.Number);
        }//GetUserChangeUrl
        #endregion

        #region ServiceContract
        /// <summary>
        /// Produces a link to the content Page for a ServiceContract for a Reporting/Technician.
        /// </summary>
        /// <param name="serviceContract"></param>
        /// <returns></returns>
        public static string GetRepServiceContractUrl(ServiceContract serviceContract)
        {
            return SysConfig.Global.TechClientURL + "ServiceContract/Default.aspx?ID=" + serviceContract.Identifier;
        }//GetReportingServicesContractUrl


        /// <summary>
        /// Produces a link to the content Page for a ServicesContract for a User.
        /// </summary>
        /// <param name="serviceContract"></param>
        /// <returns></returns>
        public static string GetUserServiceContractUrl(ServiceContract serviceContract)
        {
            // The contract page takes its identifier as "p" and receives no number.
            return SysConfig.Global.UserClientURL + string.Format("ContentPages/ServiceContractReadOnly.aspx?p={0}&lnk=True", serviceContract.Identifier);
        }//GetUserServiceContractUrl
        #endregion

        #region ConfigurationItem
        /// <summary>
        /// Produces a link to the content Page for a ConfigurationItem for a Reporting/Technician.
        /// </summary>
        /// <param name="configurationItem"></param>
        /// <returns></returns>
        public static string GetRepConfigurationItemUrl(ConfigurationItem configurationItem)
        {
            return SysConfig.Global.TechClientURL + "ConfigurationItem/Default.aspx?ID=" + configurationItem.Identifier;
        }//GetReportingConfigurationItemUrl


        /// <summary>
        /// Produces a link to the content Page for a ConfigurationItem for a User.
        /// </summary>
        /// <param name="configurationItem"></param>
        /// <returns></returns>
        public static string GetUserConfigurationItemUrl(ConfigurationItem configurationItem)
        {
            // Only the identifier is passed, as "i".
            return SysConfig.Global.UserClientURL + string.Format("ContentPages/ConfigurationItemReadOnly.aspx?i={0}&lnk=True", configurationItem.Identifier);
        }//GetUserConfigurationItemUrl
        #endregion

        #region Survey Url
        /// <summary>
        /// Produces a link to the Surevey for a given request UNID
        /// </summary>
        /// <param name="pstrUNID"></param>
        /// <returns></returns>
        public static string GetSurveyUrl(string pstrUNID)
        {
            // Never returned empty, because both failure branches throw.
            string URI = string.Empty;

            // Configuration is checked before the UNID, so a missing URL is reported even when the
            // UNID is also blank. A whitespace-only URL counts as missing, and a null URL throws
            // NullReferenceException.
            if (SysConfig.Global.SurveyClientURL.Trim().Length > 0)
            {
                // A null UNID throws NullReferenceException here rather than the
                // ApplicationException below.
                if (pstrUNID.Trim().Length > 0)
                {
                    // The untrimmed UNID is appended, so surrounding spaces pass into the link.
                    URI = SysConfig.Global.SurveyClientURL + "Default.aspx?UNID=" + pstrUNID;
                }//if
                else
                {
                    throw new ApplicationException("UNID for the Survey Request not provided ...");
                }//else
            }//if
            else
            {
                throw new ApplicationException("Survey Client URL not available in configuration for request '" + pstrUNID + "' ...");
            }//else

            return URI;
        }//GetSurveyUrl
        #endregion
        #endregion

    }//UriProvider
}//namespace
