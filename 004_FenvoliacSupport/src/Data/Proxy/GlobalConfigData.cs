/*
 * Holds application-wide settings as public fields, most wrapped in Property<T> and the rest plain
 * values, and writes the whole object back through ConfigProxyService when Save is called. Every
 * Property<T> field gets a new instance at construction, so none is null on a fresh object, while
 * plain strings such as SurveyEndUserURL and CategorizationDepth start null.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class GlobalConfigData
    {
        #region Client Identity
        public Property<string> TechURL = new Property<string>();
        public Property<string> EndUserURL = new Property<string>();
        public string SurveyEndUserURL;
        public Property<string> MobileURL = new Property<string>();
        #endregion

        #region Email Settings
        public Property<string> EmailReplyTo = new Property<string>();

        #endregion

        #region Client Settings
        /// <summary>
        /// Stored as a string, not a number, and nothing here converts or range-checks it.
        /// </summary>
        public string CategorizationDepth;
        public bool AssetEnabled;
        public bool PermissionsEnabled;
        public Property<bool> CategoriesEnabled = new Property<bool>();
        public bool SurveyEnabled;
        public bool SurveyQuestionEditEnabled;
        public Property<bool> MobileEnabled = new Property<bool>();
        /// <summary>
        /// A plain int with no unit or range check in this class.
        /// </summary>
        public int LoginTimeOut;
        public Property<bool> EUDEnabled = new Property<bool>();
        public bool OthersToNotifyEnabled;
        public bool AllowImageUploads;
        #endregion

        #region Outbound Email Settings
        public Property<string> OutboundMailServer = new Property<string>();
        public Property<string> OutboundMailUserName = new Property<string>();
        public Property<string> OutboundMailPassword = new Property<string>();
        public Property<bool> OutboundMailUseSMTPAuthentication = new Property<bool>();
        public Property<OutboundEmailConnectionEncryptionTypes> OutboundMailConnectionEncryptionType = new Property<OutboundEmailConnectionEncryptionTypes>();
        public Property<int> OutboundMailPortNumber = new Property<int>();
        #endregion

        #region Other Settings
        public Property<bool> ApprovalsEnabled = new Property<bool>();
        public Property<bool> UseProblemManagement = new Property<bool>();
        public Property<bool> UseChangeManagement = new Property<bool>();
        public Property<bool> UsePurchasing = new Property<bool>();

		public Property<bool> UseSilverlightCharts = new Property<bool>();
		
        public Property<bool> UseServiceContracts = new Property<bool>();
		
        public Property<bool> UseServiceCatalogs = new Property<bool>();
       
        public Property<bool> UseMultiLevelCompanies = new Property<bool>();
		public Property<bool> UseCMDB = new Property<bool>();
        #endregion

		#region Public Operations
		/// <summary>
		/// Opens a ConfigProxyService for this one call and passes the whole object, so every field
		/// is sent together; the using block disposes the service whether Save returns or throws,
		/// and any exception reaches the caller.
		/// </summary>
		public void Save()
		{
			using( ConfigProxyService configService = new ConfigProxyService() )
			{
				configService.Save( this );
			}
		}
		#endregion
	}
}
