using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Globalization;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.DomainObjects
{
    /// <summary>
    /// Contact details, login, permissions and group membership for one support staff member.
    /// String members have no initializers and start null, identifiers start at zero, and flags
    /// start false.
    /// </summary>
    public class SupportRepresentative : EntityBase {
        #region Private Members

        /// <summary>
        /// Holds the value for the Guid property.
        /// </summary>
        private Guid _guid;

        /// <summary>
        /// Holds the value for the FirstName property.
        /// </summary>
        private String _fname;

        /// <summary>
        /// Holds the value for the LastName property.
        /// </summary>
        private String _lname;

        /// <summary>
        /// Holds the value for the Phone property.
        /// </summary>
        private String _phone;

        /// <summary>
        /// Holds the value for the Fax property.
        /// </summary>
        private String _fax;

        /// <summary>
        /// Holds the value for the Cellular property.
        /// </summary>
        private String _cellular;

        /// <summary>
        /// Holds the value for the Pager property.
        /// </summary>
        private String _pager;

        /// <summary>
        /// Holds the value for the Email property.
        /// </summary>
        private String _email;

        /// <summary>
        /// Holds the value for the IMAddress property.
        /// </summary>
        private String _im;

        /// <summary>
        /// Holds the value for the LocationIdentifier property.
        /// </summary>
        private Int32 _locationID;

        /// <summary>
        /// Holds the value for the SupportCenterIdentifier property.
        /// </summary>
        private Int32 _supportCenterID;

        /// <summary>
        /// Holds the value for the IsAdmin property.
        /// </summary>
        private Boolean _isAdmin;

        /// <summary>
        /// Holds the value for the IsAvailable property.
        /// </summary>
        private Boolean _isAvailable;

        /// <summary>
        /// Holds the value for the IsVendor property.
        /// </summary>
        private Boolean _isVendor;

        /// <summary>
        /// These two flags have no summary of their own. Both start false.
        /// </summary>
        private Boolean _showConfigTab;

        private Boolean _useSilverlightCharts;

        /// <summary>
        /// Holds the value for the AllowMobileAccess property.
        /// </summary>
        private Boolean _allowMobileAccess;

        /// <summary>
        /// Holds the value for the AllowIncidentDataOverride property.
        /// </summary>
        private Boolean _allowIncDataOverride;

        /// <summary>
        /// Holds the value for the AllowApproverOverride property.
        /// </summary>
        private Boolean _allowApproverOverride;

        /// <summary>
        /// Holds the value for the IsKBAdmin property.
        /// </summary>
        private Boolean _isKBAdmin;

        /// <summary>
        /// Holds the value for the LoginName property.
        /// </summary>
        private String _login;

        /// <summary>
        /// Holds the value for the Password property.
        /// </summary>
        private String _password;

        /// <summary>
        /// Holds the value for the HomeView property.
        /// </summary>
        private String _homeView;

        /// <summary>
        /// Holds the value for the FirstPersonToNotifyName property.
        /// </summary>
        private String _mgr1FullName;

        /// <summary>
        /// Holds the value for the FirstPersonToNotifyIdentifier property.
        /// </summary>
        private Int32 _mgr1Id;

        /// <summary>
        /// Holds the value for the SecondPersonToNotifyName property.
        /// </summary>
        private String _mgr2FullName;

        /// <summary>
        /// Holds the value for the SecondPersonToNotifyIdentifier property.
        /// </summary>
        private Int32 _mgr2Id;

        /// <summary>
        /// Holds the value for the PrimaryGroupIdentifier property.
        /// </summary>
        private Int32 _primaryGroupId;

        /// <summary>
        /// Holds the value for the PrimaryGroupName property.
        /// </summary>
        private String _primaryGroupName;

        /// <summary>
        /// Holds the value for the Managers property.
        /// </summary>
        private DataTable _managers;

        /// <summary>
        /// Holds the value for the Skills property.
        /// </summary>
        private DataTable _skills;

        /// <summary>
        /// Holds the value for the Roles property.
        /// </summary>
        private AuthorizationRoles _roles;

        /// <summary>
        /// Holds the value for the Groups property.
        /// </summary>
        private GroupCollection _groups;

        /// <summary>
        /// Holds the value for the TimeZone property.
        /// </summary>
        private WorldTimeZoneInfo _timeZone;

        /// <summary>
        /// This starts at zero until assigned.
        /// </summary>
        private int avatarImageId;

        #endregion

        #region Constructors

        #region public SupportRepresentative()
        /// <summary>
        /// Instantiate a new SupportRepresentative object.
        /// </summary>
        public SupportRepresentative() : this(0) {
        } // SupportRepresentative()
        #endregion

        #region public SupportRepresentative(Int32 eid)
        /// <summary>
        /// Instantiate a new SupportRepresentative object, loaded with the
        /// data from the database.
        /// </summary>
        public SupportRepresentative(Int32 identifier) : base(identifier) {

            // instantiate private members
            _managers = new DataTable("MANAGERS");
            // The parameterless constructor chains here with identifier 0, so Managers, Roles and
            // Skills are always created. Groups and TimeZone are created lazily in their getters
            // instead.
            _roles = new AuthorizationRoles();
            // The table names MANAGERS and SKILLS are fixed here. Code that finds or merges these
            // tables by name depends on these exact strings.
            _skills = new DataTable("SKILLS");

        } // SupportRepresentative(Int32 eid)
        #endregion

        #endregion

        #region Public Properties

        #region public Guid Guid { get; set; }
        /// <summary>
        /// Gets and sets the Guid property.
        /// </summary>
        public Guid Guid {
            get { return _guid; }
            set { _guid = value; }
        }  // Guid property
        #endregion

        #region public string FirstName { get; set; }
        /// <summary>
        /// Gets and sets the FirstName property.
        /// </summary>
        public String FirstName {
            get { return _fname; }
            set { _fname = value; }
        }  // FirstName property
        #endregion

        #region public string LastName { get; set; }
        /// <summary>
        /// Gets and sets the LastName property.
        /// </summary>
        public String LastName {
            get { return _lname; }
            set { _lname = value; }
        }  // LastName property
        #endregion

        #region public string Phone { get; set; }
        /// <summary>
        /// Gets and sets the Phone property.
        /// </summary>
        public String Phone {
            get { return _phone; }
            set { _phone = value; }
        }  // Phone property
        #endregion

        #region public string Fax { get; set; }
        /// <summary>
        /// Gets and sets the Fax property.
        /// </summary>
        public String Fax {
            get { return _fax; }
            set { _fax = value; }
        }  // Fax property
        #endregion

        #region public string Cellular { get; set; }
        /// <summary>
        /// Gets and sets the Cellular property.
        /// </summary>
        public String Cellular {
            get { return _cellular; }
            set { _cellular = value; }
        }  // Cellular property
        #endregion

        #region public string Pager { get; set; }
        /// <summary>
        /// Gets and sets the Pager property.
        /// </summary>
        public String Pager {
            get { return _pager; }
            set { _pager = value; }
        }  // Pager property
        #endregion

        #region public string Email { get; set; }
        /// <summary>
        /// Gets and sets the Email property.
        /// </summary>
        public String Email {
            get { return _email; }
            set { _email = value; }
        }  // Email property
        #endregion

        #region public string IMAddress { get; set; }
        /// <summary>
        /// Gets and sets the IMAddress property.
        /// </summary>
        public String IMAddress {
            get { return _im; }
            set { _im = value; }
        }  // IMAddress property
        #endregion

        #region public Int32 LocationIdentifier { get; set; }
        /// <summary>
        /// Gets and sets the LocationIdentifier property.
        /// </summary>
        public Int32 LocationIdentifier {
            // LocationIdentifier and SupportCenterIdentifier hold only the numbers. No Location or
            // SupportCenter object is loaded or checked here, and both start at zero.
            get { return _locationID; }
            set { _locationID = value; }
        }  // LocationIdentifier property
        #endregion

        #region public Int32 SupportCenterIdentifier { get; set; }
        /// <summary>
        /// Gets and sets the SupportCenterIdentifier property.
        /// </summary>
        public Int32 SupportCenterIdentifier
        {
            get { return _supportCenterID; }
            set { _supportCenterID = value; }
        }  // SupportCenterIdentifier property
        #endregion

        #region public bool IsAdmin { get; set; }
        /// <summary>
        /// Gets and sets the IsAdmin property.
        /// </summary>
        public Boolean IsAdmin {
            // IsAdmin and IsKBAdmin are independent flags, and nothing in this class makes one
            // imply the other.
            get { return _isAdmin; }
            set { _isAdmin = value; }
        }  // IsAdmin property
        #endregion
        
        #region public bool IsAvailable { get; set; }
        /// <summary>
        /// Gets and sets the IsAvailable property.
        /// </summary>
        public Boolean IsAvailable {
            // This class never changes IsAvailable on its own. It keeps whatever value was last
            // assigned.
            get { return _isAvailable; }
            set { _isAvailable = value; }
        }  // IsAvailable property
        #endregion

        #region public bool AllowMobileAccess { get; set; }
        /// <summary>
        /// Gets and sets the AllowMobileAccess property.
        /// </summary>
        public Boolean AllowMobileAccess {
            get { return _allowMobileAccess; }
            set { _allowMobileAccess = value; }
        }  // AllowMobileAccess property
        #endregion

        #region public bool IsVendor { get; set; }
        /// <summary>
        /// Gets and sets the IsVendor property.
        /// </summary>
        public Boolean IsVendor {
            get { return _isVendor; }
            set { _isVendor = value; }
        }  // IsVendor property

        /// <summary>
        /// ShowConfigTab and UseSilverlightCharts are plain flags with no summary. Both start
        /// false.
        /// </summary>
        public Boolean ShowConfigTab {
            get { return _showConfigTab; }
            set { _showConfigTab = value; }
        }

        public Boolean UseSilverlightCharts {
            get { return _useSilverlightCharts; }
            set { _useSilverlightCharts = value; }
        } 
        #endregion

        #region public bool AllowIncidentDataOverride { get; set; }
        /// <summary>
        /// Gets and sets the AllowIncidentDataOverride property.
        /// </summary>
        public Boolean AllowIncidentDataOverride {
            // Neither override flag is tied to IsAdmin in this class. Both start false until
            // assigned.
            get { return _allowIncDataOverride; }
            set { _allowIncDataOverride = value; }
        }  // AllowIncidentDataOverride property
        #endregion

        #region public bool AllowApproverOverride { get; set; }
        /// <summary>
        /// Gets and sets the AllowApproverOverride property.
        /// </summary>
        public Boolean AllowApproverOverride {
            get { return _allowApproverOverride; }
            set { _allowApproverOverride = value; }
        }  // AllowApproverOverride property
        #endregion

        #region public bool IsKBAdmin { get; set; }
        /// <summary>
        /// Gets and sets the IsKBAdmin property.
        /// </summary>
        public Boolean IsKBAdmin {
            get { return _isKBAdmin; }
            set { _isKBAdmin = value; }
        }  // IsKBAdmin property
        #endregion

        #region public string LoginName { get; set; }
        /// <summary>
        /// Gets and sets the LoginName property.
        /// </summary>
        public String LoginName {
            get { return _login; }
            set { _login = value; }
        }  // LoginName property
        #endregion

        #region public string Password { get; set; }
        /// <summary>
        /// Gets and sets the Password property.
        /// </summary>
        public String Password {
            // Holds the string exactly as assigned, because this class applies no transformation
            // to it.
            get { return _password; }
            set { _password = value; }
        }  // Password property
        #endregion

        #region public string HomeView { get; set; }
        /// <summary>
        /// Gets and sets the HomeView property.
        /// </summary>
        public String HomeView {
            get { return _homeView; }
            set { _homeView = value; }
        }  // HomeView property
        #endregion

        #region public string FirstPersonToNotifyName { get; set; }
        /// <summary>
        /// Gets and sets the FirstPersonToNotifyName property.
        /// </summary>
        public String FirstPersonToNotifyName {
            // The name and the identifier of the first person to notify are stored separately.
            // Setting one does not update the other, so callers must keep the pair in step. The
            // same holds for the second person.
            get { return _mgr1FullName; }
            set { _mgr1FullName = value; }
        }  // FirstPersonToNotifyName property
        #endregion

        #region public Int32 FirstPersonToNotifyIdentifier { get; set; }
        /// <summary>
        /// Gets and sets the FirstPersonToNotifyIdentifier property.
        /// </summary>
        public Int32 FirstPersonToNotifyIdentifier {
            get { return _mgr1Id; }
            set { _mgr1Id = value; }
        }  // FirstPersonToNotifyIdentifier property
        #endregion

        #region public string SecondPersonToNotifyName { get; set; }
        /// <summary>
        /// Gets and sets the SecondPersonToNotifyName property.
        /// </summary>
        public String SecondPersonToNotifyName {
            get { return _mgr2FullName; }
            set { _mgr2FullName = value; }
        }  // SecondPersonToNotifyName property
        #endregion

        #region public Int32 SecondPersonToNotifyIdentifier { get; set; }
        /// <summary>
        /// Gets and sets the SecondPersonToNotifyIdentifier property.
        /// </summary>
        public Int32 SecondPersonToNotifyIdentifier {
            get { return _mgr2Id; }
            set { _mgr2Id = value; }
        }  // SecondPersonToNotifyIdentifier property
        #endregion

        #region public Int32 PrimaryGroupIdentifier { get; set; }
        /// <summary>
        /// Gets and sets the PrimaryGroupIdentifier property.
        /// </summary>
        public Int32 PrimaryGroupIdentifier {
            // PrimaryGroupIdentifier and PrimaryGroupName are independent fields. Neither is
            // derived from the other or from Groups, so callers must keep them consistent.
            get { return _primaryGroupId; }
            set { _primaryGroupId = value; }
        }  // PrimaryGroupIdentifier property

        /// <summary>
        /// Gets and sets the PrimaryGroupName property.
        /// </summary>
        public String PrimaryGroupName {
            get { return _primaryGroupName; }
            set { _primaryGroupName = value; }
        }  // PrimaryGroupName property
        #endregion

        #region public GroupCollection Groups { get; set; }
        /// <summary>
        /// Gets and sets the Groups property.
        /// </summary>
        public GroupCollection Groups {
            get {
                // The collection is created on first read, so Groups never returns null. Assigning
                // null gives a fresh empty collection on the next read.
                if (_groups == null) {
                    _groups = new GroupCollection();
                }

                return _groups;
            }
            set { _groups = value; }
        }  // Groups property
        #endregion

        #region public DataTable Managers { get; set; }
        /// <summary>
        /// Gets and sets the Managers property.
        /// </summary>
        public DataTable Managers {
            // Unlike Groups, the Managers, Skills and Roles properties accept null and return it.
            // After null is assigned, the constructor's empty instance does not come back.
            get { return _managers; }
            set { _managers = value; }
        }  // Managers property
        #endregion

        #region public DataTable Skills { get; set; }
        /// <summary>
        /// Gets and sets the Skills property.
        /// </summary>
        public DataTable Skills {
            get { return _skills; }
            set { _skills = value; }
        }  // Skills property
        #endregion

        #region public AuthorizationRoles Roles { get; set; }
        /// <summary>
        /// Gets and sets the Roles property.
        /// </summary>
        public AuthorizationRoles Roles {
            get { return _roles; }
            set { _roles = value; }
        }  // Roles property
        #endregion

        #region public WorldTimeZoneInfo TimeZone { get; set; }
        /// <summary>
        /// Gets and sets the TimeZone property.
        /// </summary>
        public WorldTimeZoneInfo TimeZone {
            get {
                // When no zone has been assigned, the first read stores
                // WorldTimeZone.LocalTimeZone, and later reads return that same object. Assigning
                // null restores this default on the next read.
                if (_timeZone == null) {
                    _timeZone = WorldTimeZone.LocalTimeZone;
                }
                return _timeZone;
            }
            set { _timeZone = value; }
        }  // TimeZone property
        #endregion        
        
        public int AvatarImageId {
            get { return avatarImageId; }
            set { avatarImageId = value; }
        }

        #endregion
    }
}
