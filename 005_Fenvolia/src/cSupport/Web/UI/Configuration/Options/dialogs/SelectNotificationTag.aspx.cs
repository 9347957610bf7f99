/*
 * Builds the pick list for a dialog in which the user chooses merge tags for notification and
 * correspondence text. Page_Load reads boolean Show... flags and a Source value from the query
 * string and passes them to LoadTagList. LoadTagList asks GetNotificationTags for a tree of
 * NotificationTagSection nodes holding NotificationTag leaves, then writes that tree into the
 * tagList table. GetNotificationTags picks sections by the flags and adds or drops single tags by
 * SysConfig switches and the custom-number configs, filling custom-field subsections through the
 * Get...CustomFieldsSection helpers, which read labels from CustomFieldProxyService.
 * OutputTagSection walks the tree depth first, OutputTag turns each leaf into a link that calls
 * the client-side handleTagSelection with the tag's TagName, and OutputTableRow stripes each row
 * as it is appended.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
    /// <summary>
    /// Besides tagList, the class keeps no state of its own. Each Load rebuilds the whole list from
    /// the query string and the current configuration, and the tag tree is built fresh for every
    /// request rather than cached.
    /// </summary>
    public class SelectNotificationTag : LicensedPageBase
    {
        #region Controls

        /// <summary>
        /// Table declared in the page markup that receives one row per section heading and one per
        /// tag. OutputTableRow is the only place rows are added, and its row count drives the zebra
        /// striping.
        /// </summary>
        protected HtmlTable tagList;

        #endregion

        #region private enum

        /// <summary>
        /// Where the dialog was opened from, parsed from the Source query value.
        /// GetNotificationTags compares it only with CustomNotification, which adds the Previous
        /// Assignee tags, so None and CorrespondenceTemplate yield the same list.
        /// </summary>
        private enum RequestSource
        {
            /// <summary>
            /// Used when Source is missing, empty or not one of the recognised values.
            /// </summary>
            None,
            CustomNotification,
            CorrespondenceTemplate
        }

        #endregion

        #region private classes

        /// <summary>
        /// Node of the tag tree: a heading Name, its own leaf tags and nested child sections. The
        /// lists are untyped ArrayLists and the render loops cast each element, so Tags must hold
        /// only NotificationTag and Sections only NotificationTagSection, or the foreach casts in
        /// LoadTagList and OutputTagSection throw InvalidCastException.
        /// </summary>
        private class NotificationTagSection
        {
            #region private variables

            /// <summary>
            /// Heading text, printed in bold by OutputTagSection.
            /// </summary>
            private string _name;
            /// <summary>
            /// Leaf tags, rendered directly under the heading and before any child section.
            /// </summary>
            private ArrayList _tags;
            /// <summary>
            /// Child sections, rendered recursively after this node's own tags.
            /// </summary>
            private ArrayList _sections;

            #endregion

            #region constructor

            /// <summary>
            /// Starts both lists empty so callers can Add straight away. A section that never gets
            /// tags or subsections still renders as a lone bold heading.
            /// </summary>
            public NotificationTagSection(string name)
            {
                _name = name;
                _tags = new ArrayList();
                _sections = new ArrayList();
            }

            #endregion

            #region public properties

            /// <summary>
            /// Get or set the name of this tag section.
            /// </summary>
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// Get or set a list of tags inside this tag section.
            /// </summary>
            public ArrayList Tags
            {
                get
                {
                    return _tags;
                }
                set
                {
                    _tags = value;
                }
            }

            /// <summary>
            /// Get or set a list of sections inside this tag section.
            /// </summary>
            public ArrayList Sections
            {
                get
                {
                    return _sections;
                }
                set
                {
                    _sections = value;
                }
            }

            #endregion
        }

        /// <summary>
        /// Leaf entry: Name is the text shown to the user, and TagName is the string handed to the
        /// client script when the link is clicked. The two differ where several sections share a
        /// label; for example, the display name Assignee maps to Problem Assignee or Change
        /// Assignee so that each section's tag stays distinct.
        /// </summary>
        private class NotificationTag
        {
            #region private variables

            private string _name;
            /// <summary>
            /// Backing field for TagName.
            /// </summary>
            private string _tag;

            #endregion

            #region constructor

            /// <summary>
            /// Takes the display text first and the tag string second; swapping the arguments would
            /// show the tag string and insert the label.
            /// </summary>
            public NotificationTag(string name, string tag)
            {
                _name = name;
                _tag = tag;
            }

            #endregion

            #region public properties

            /// <summary>
            /// Get or set the name of the tag.
            /// </summary>
            public string Name
            {
                get
                {
                    return _name;
                }
                set
                {
                    _name = value;
                }
            }

            /// <summary>
            /// Get or set the name of a tag.  This is the value used in a template.
            /// </summary>
            public string TagName
            {
                get
                {
                    return _tag;
                }
                set
                {
                    _tag = value;
                }
            }

            #endregion
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Load handler wired in InitializeComponent. Reads eleven Show... flags and the Source
        /// value, then builds the list. None of the query values is required, and a missing flag
        /// counts as false.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // Every flag starts false; only a query value equal to true, in any letter case, turns
            // one on.
            bool showIncidentTags = false;
            bool showCustomerTags = false;
            bool showSurveyUrlTag = false;
            bool showProblemTags = false;
            bool showChangeTags = false;
            bool showPurchaseTags = false;
            bool showServiceContractTags = false;
            bool showUpdateDataTag = false;
            bool showConfigurationItemTags = false;
            bool showAssetTags = false;
            bool showAlertTags = false;

            //get the request source.  This is used for custom notifications and will determine if this tag list is being shown 
            //when creating a custom notification.
            string req = Request.QueryString["Source"];
            // Defaults to None, so a missing Source behaves like an unrecognised one.
            RequestSource source = RequestSource.None;

            //handle multiple tag options
            string opt = Request.QueryString["ShowIncidentTags"];
            // The null check has to come before ToLower, which would throw on a missing key. The
            // comparison ignores case, so ShowIncidentTags=TRUE and ShowIncidentTags=True both
            // count, while values such as 1 or yes leave the flag false.
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showIncidentTags = true;
            }
            // Update Data is not a section of its own. This flag adds an Update Data tag inside
            // the incident, problem, change, purchase and configuration item Details sections.
            opt = Request.QueryString["ShowUpdateDataTag"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showUpdateDataTag = true;
            }

            // The survey link is added as a top-level tag. Unlike the section flags, it does not
            // count when GetNotificationTags decides whether to show every section.
            opt = Request.QueryString["ShowSurveyUrlTag"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showSurveyUrlTag = true;
            }

            opt = Request.QueryString["ShowCustomerTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showCustomerTags = true;
            }

            opt = Request.QueryString["ShowProblemTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showProblemTags = true;
            }

            opt = Request.QueryString["ShowChangeTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showChangeTags = true;
            }

            opt = Request.QueryString["ShowPurchaseTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showPurchaseTags = true;
            }

            opt = Request.QueryString["ShowServiceContractTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showServiceContractTags = true;
            }

            opt = Request.QueryString["ShowConfigurationItemTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showConfigurationItemTags = true;
            }

            opt = Request.QueryString["ShowAssetTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showAssetTags = true;
            }
            // Alert is the last section flag. Together with the eight other section flags, and
            // without the update-data and survey flags, it feeds the show-all decision in
            // GetNotificationTags.
            opt = Request.QueryString["ShowAlertTags"];
            if (opt != null && opt.Length > 0 && opt.ToLower() == "true")
            {
                showAlertTags = true;
            }
            // Source is trimmed and lowercased before matching, so " CustomNotification " matches.
            // A missing or empty value skips the switch and keeps None.
            if (req != null && req.Length > 0)
            {
                switch (req.ToLower().Trim())
                {
                    // This is the only value that changes the output: it adds Previous Assignee
                    // tags to the incident, problem and change details.
                    case ("customnotification"):
                        source = RequestSource.CustomNotification;
                        break;
                    case ("corresptemplate"):
                        source = RequestSource.CorrespondenceTemplate;
                        break;
                    default:
                        source = RequestSource.None;
                        break;
                }
            }

            //Output the list of merge field that are available.  By default all fields are included.
            LoadTagList(showIncidentTags, showCustomerTags, showSurveyUrlTag, showProblemTags, showChangeTags, showPurchaseTags, showServiceContractTags, source, showUpdateDataTag, showConfigurationItemTags, showAssetTags, showAlertTags);
        }

        /// <summary>
        /// Renders the tree from GetNotificationTags. Top-level tags (the optional Survey URL Link
        /// and Current Date) are written first at indent 0, then each section at level 0. The
        /// root's own name, All Tags, is never written as a heading.
        /// </summary>
        private void LoadTagList(bool showIncidentTags, bool showCustomerTags, bool showSurveyUrlTag, bool showProblemTags, bool showChangeTags, bool showPurchaseTags, bool showServiceContractTags, RequestSource source, bool showUpdateDataTag, bool showConfigurationItemTags, bool showAssetTags, bool showAlertTags)
        {
            NotificationTagSection allTags = GetNotificationTags(showIncidentTags, showCustomerTags, showSurveyUrlTag, showProblemTags, showChangeTags, showPurchaseTags, showServiceContractTags, source, showUpdateDataTag, showConfigurationItemTags, showAssetTags, showAlertTags);

            // Top-level tags come before the sections in the table, even though
            // GetNotificationTags adds them last, because this loop runs first.
            foreach (NotificationTag tag in allTags.Tags)
            {
                OutputTag(tag, 0);
            }

            // Sections appear in the order GetNotificationTags appended them: Incident, Customer,
            // Problem, Change, Purchase, Service Contract, Configuration Item, Asset, Alert, each
            // one only when selected.
            foreach (NotificationTagSection sec in allTags.Sections)
            {
                OutputTagSection(sec, 0);
            }
        }

        /// <summary>
        /// Builds the tag tree for the requested sections. A section flag or showAllTags decides
        /// whether a section is built at all; inside it, SysConfig switches, the custom-number
        /// configs, showUpdateDataTag and source decide single tags. List order is display order,
        /// so the position of each Add, including the conditional ones, sets where that tag shows
        /// up.
        /// </summary>
        private NotificationTagSection GetNotificationTags(bool showIncidentTags, bool showCustomerTags, bool showSurveyUrlTag, bool showProblemTags, bool showChangeTags, bool showPurchaseTags, bool showServiceContractTags, RequestSource source, bool showUpdateDataTag, bool showConfigurationItemTags, bool showAssetTags, bool showAlertTags)
        {
            // Root node; its name is never rendered because LoadTagList writes only its children.
            NotificationTagSection allTags = new NotificationTagSection("All Tags");

            NotificationTagSection incidentSection = null;
            NotificationTagSection customerSection = null;
            NotificationTagSection problemSection = null;
            NotificationTagSection changeSection = null;
            NotificationTagSection purchaseSection = null;
            NotificationTagSection serviceContractSection = null;
            NotificationTagSection configurationItemSection = null;
            NotificationTagSection assetSection = null;
            NotificationTagSection alertSection = null;
            var showAllTags = false;

            // The five custom-number configurations are loaded with key 1 up front, whether or not
            // their sections end up shown. Each one's Enable flag decides only whether the Alt ...
            // Number tag is added to that section's Details. Customer, configuration item, asset
            // and alert have no such config here.
            IncidentCustomNumberConfig incCustomNumberConfig = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));
            ProblemCustomNumberConfig probCustomNumberConfig = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));
            ChangeCustomNumberConfig changeCustomNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
            PurchaseCustomNumberConfig purchaseCustomNumberConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
            ServiceContractCustomNumberConfig serviceContractCustomNumberConfig = ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));

            // Show everything when no section was asked for. Only the nine section flags take
            // part, so a request with just ShowSurveyUrlTag=true or ShowUpdateDataTag=true still
            // gets every section, plus the survey link or the Update Data tags.
            if (!showIncidentTags && !showCustomerTags && !showProblemTags && !showChangeTags && !showPurchaseTags && !showServiceContractTags && !showConfigurationItemTags && !showAssetTags && !showAlertTags)
            {
                showAllTags = true;
            }

            #region Incident

            // Incident layout: URL and asset tags sit on the section itself, followed by the
            // subsections Custom Fields (when enabled), Customer and Details. They render in that
            // order, after the section's own tags.
            if (showIncidentTags || showAllTags)
            {
                incidentSection = new NotificationTagSection("Incident");

                // Display name and tag name are the same here; the TagName is what the client
                // receives.
                incidentSection.Tags.Add(new NotificationTag("URL to Desktop Incident", "URL to Desktop Incident"));
                if (SysConfig.Global.MobileDesktopEnabled)
                {
                    incidentSection.Tags.Add(new NotificationTag("URL to Mobile Desktop Incident", "URL to Mobile Desktop Incident"));
                }

                if (SysConfig.Global.EUDEnabled)
                {
                    incidentSection.Tags.Add(new NotificationTag("URL to EUD Incident", "URL to EUD Incident"));
                }

                if (SysConfig.Asset.Enabled)
                {
                    incidentSection.Tags.Add(new NotificationTag("Asset Details", "Asset Details"));
                }

                // Unlike the customer, configuration item and asset blocks, this custom fields
                // section is added whenever the feature is enabled. If the lookup returns no
                // labels, only its heading is shown.
                if (SysConfig.Incident.CustomFields.Enabled)
                {
                    //Incident Custom Fields
                    NotificationTagSection incidentCustomFields = GetIncidentCustomFieldsSection();

                    incidentSection.Sections.Add(incidentCustomFields);
                }

                //Customer
                NotificationTagSection customerFields = new NotificationTagSection("Customer");

                // The customer subsection reuses the unprefixed tag names of the standalone
                // Customer section, such as First Name, so the same tag string serves both places.
                customerFields.Tags.Add(new NotificationTag("Company", "Company"));
                customerFields.Tags.Add(new NotificationTag("Customer ID", "Customer ID"));
                customerFields.Tags.Add(new NotificationTag("First Name", "First Name"));
                customerFields.Tags.Add(new NotificationTag("Last Name", "Last Name"));
                customerFields.Tags.Add(new NotificationTag("Customer Name", "Customer Name"));

                // The work history tags here depend on the incident setting. The Change block uses
                // SysConfig.Change.IncludeCustomerWorkHistory for the same two tags.
                if (SysConfig.Incident.CustWorkHistory.Enabled)
                {
                    customerFields.Tags.Add(new NotificationTag("Customer Work History", "Customer Work History"));
                    customerFields.Tags.Add(new NotificationTag("Customer Work History latest entry", "Customer Work History latest entry"));
                }

                customerFields.Tags.Add(new NotificationTag("Department", "Department"));
                customerFields.Tags.Add(new NotificationTag("Email", "Email"));
                customerFields.Tags.Add(new NotificationTag("Location", "Location"));
                customerFields.Tags.Add(new NotificationTag("Phone", "Phone"));

                incidentSection.Sections.Add(customerFields);

                //Incident Details
                NotificationTagSection incidentFields = new NotificationTagSection("Details");


                // Details tags appear in insertion order. Each conditional tag is added at the
                // point where it should appear, so moving an if block moves the tag in the list.
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Approval History", "Approval History"));
                }

                // AddRange keeps the array order, so these tags go in exactly as written.
                incidentFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Assignee", "Assignee"),
                    new NotificationTag("Audit History", "Audit History")
                });

                if (SysConfig.Incident.Categories.Enabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Category", "Category"));
                }

                // Display name and tag differ: the user sees Conversion Date, but selecting it
                // inserts Incident Conversion Date.
                incidentFields.Tags.Add(new NotificationTag("Conversion Date", "Incident Conversion Date"));
                incidentFields.Tags.Add(new NotificationTag("Correspondence History", "Correspondence History"));

                incidentFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Date Closed", "Date Closed"),
                    new NotificationTag("Date Opened", "Date Opened")
                });

                if (SysConfig.Incident.Followup.Enabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Followup Date", "Followup Date"));
                }
                incidentFields.Tags.Add(new NotificationTag("Group", "Group"));

                // Impact and Urgency both depend on MappingEnabled but are added at different
                // points, so each keeps its own place in the list.
                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Impact", "Impact"));
                }

                incidentFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Issue Description", "Issue Description"),
                    new NotificationTag("Issue Resolution", "Issue Resolution"),
                    new NotificationTag("Next Escalation", "Next Escalation"),
                    new NotificationTag("Priority", "Priority")
                });

                if (source == RequestSource.CustomNotification)
                {
                    //previous assignee can only be used during a custom notification because it
                    //prevents the ability to create a correspondence attachment.
                    incidentFields.Tags.Add(new NotificationTag("Previous Assignee", "Previous Assignee"));
                }

                // Needs both the global service-contract switch and the incident-specific one; if
                // either is off, the tag is hidden.
                if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
                {
                    incidentFields.Tags.Add(new NotificationTag("Service Contract", "Incident Service Contract"));
                }

                if (SysConfig.Incident.Features.ShortDescriptionEnabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Short Description", "Short Description"));
                }

                incidentFields.Tags.AddRange(new[]
                {
                    new NotificationTag("SLA History", "SLA History"),
                    new NotificationTag("Status", "Status"),
                    new NotificationTag("Ticket Number", "Ticket Number")

                });

                // Enable comes from the incident custom-number config loaded at the top. Alt
                // Ticket Number is therefore listed right after Ticket Number, and only when
                // custom numbering is on.
                if (incCustomNumberConfig.Enable)
                {
                    incidentFields.Tags.Add(new NotificationTag("Alt Ticket Number", "Alt Ticket Number"));
                }

                incidentFields.Tags.Add(new NotificationTag("Total Time Worked", "Total Time Worked"));

                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    incidentFields.Tags.Add(new NotificationTag("Urgency", "Urgency"));
                }

                // Every section that offers Update Data uses the same tag string, and unlike most
                // tags it carries no section prefix.
                if (showUpdateDataTag)
                {
                    incidentFields.Tags.Add(new NotificationTag("Update Data", "Update Data"));
                }

                incidentFields.Tags.Add(new NotificationTag("Work History", "Work History"));

                // Details is the last incident subsection, after any custom fields and Customer.
                incidentSection.Sections.Add(incidentFields);


                // The incident section joins the root only after all its subsections are filled,
                // and it is listed first among the sections.
                allTags.Sections.Add(incidentSection);
            }

            #endregion

            #region Customer

            // Standalone customer section: a Details subsection first, then Custom Fields only
            // when at least one labelled field exists, so an empty lookup adds no heading.
            if (showCustomerTags || showAllTags)
            {
                customerSection = new NotificationTagSection("Customer");

                // These customer fields sit under the heading Details, in a different order from
                // the Customer subsection inside Incident and Change, and add Title, Manager,
                // Custom SLA and Comments.
                NotificationTagSection customerFields = new NotificationTagSection("Details");
                customerFields.Tags.AddRange(new[]
                {
                    new NotificationTag("First Name", "First Name"),
                    new NotificationTag("Last Name", "Last Name"),
                    new NotificationTag("Customer ID", "Customer ID"),
                    new NotificationTag("Title", "Title"),
                    new NotificationTag("Email", "Email"),
                    new NotificationTag("Phone", "Phone"),
                    new NotificationTag("Company", "Company"),
                    new NotificationTag("Location", "Location"),
                    new NotificationTag("Manager", "Manager"),
                    new NotificationTag("Department", "Department"),
                    new NotificationTag("Custom SLA", "Custom SLA"),
                    new NotificationTag("Comments", "Comments")
                });

                customerSection.Sections.Add(customerFields);

                //Customer Custom Fields
                NotificationTagSection customCustomerFields = GetCustomerCustomFieldsSection();

                // Only here and in the configuration item and asset blocks is an empty custom
                // section dropped.
                if (customCustomerFields.Tags.Count > 0)
                {
                    customerSection.Sections.Add(customCustomerFields);
                }

                allTags.Sections.Add(customerSection);
            }

            #endregion

            #region Problem

            // Problem follows the incident pattern, but most tag names carry a Problem prefix to
            // keep them apart from incident tags with the same label.
            if (showProblemTags || showAllTags)
            {
                problemSection = new NotificationTagSection("Problem");

                problemSection.Tags.Add(new NotificationTag("URL to Desktop Problem", "URL to Desktop Problem"));

                if (SysConfig.Global.EUDEnabled)
                {
                    problemSection.Tags.Add(new NotificationTag("URL to EUD Problem", "URL to EUD Problem"));
                }

                if (SysConfig.Asset.Enabled)
                {
                    // Shown as Assets Details but inserts Problem Assets Details, a different
                    // string from the incident's Asset Details.
                    problemSection.Tags.Add(new NotificationTag("Assets Details", "Problem Assets Details"));
                }

                if (SysConfig.Problem.UseCustomFields)
                {
                    //Problem Custom Fields
                    NotificationTagSection problemCustomFields = GetProblemCustomFieldsSection();

                    problemSection.Sections.Add(problemCustomFields);
                }

                // Problem has no Customer subsection; its Details follow the optional Custom
                // Fields.
                NotificationTagSection problemFields = new NotificationTagSection("Details");

                // When problem custom numbering is on, Alt Problem Number is the first Details
                // tag, placed before Assignee.
                if (probCustomNumberConfig.Enable)
                {
                    problemFields.Tags.Add(new NotificationTag("Alt Problem Number", "Alt Problem Number"));
                }

                problemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Assignee", "Problem Assignee"),
                    new NotificationTag("Audit History", "Problem Audit History"),
                    new NotificationTag("Correspondence History", "Problem Correspondence History")
                });
                // Problem Category is controlled by the incident category setting, so the incident
                // and problem lists both change when that setting is toggled.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    problemFields.Tags.Add(new NotificationTag("Category", "Problem Category"));
                }

                problemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Date Closed", "Problem Date Closed"),
                    new NotificationTag("Date Opened", "Problem Date Opened"),
                    new NotificationTag("Group", "Problem Group"),
                    new NotificationTag("Impact", "Problem Impact"),
                    new NotificationTag("Long Description", "Long Description")
                });
                if (source == RequestSource.CustomNotification)
                {
                    //previous assignee can only be used during a custom notification because it
                    //prevents the ability to create a correspondence attachment.
                    problemFields.Tags.Add(new NotificationTag("Previous Assignee", "Problem Previous Assignee"));
                }

                // Short Description here uses the unprefixed tag, the same string the incident
                // Details section uses.
                problemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Priority", "Problem Priority"),
                    new NotificationTag("Problem Number", "Problem Number"),
                    new NotificationTag("Resolution", "Problem Resolution"),
                    new NotificationTag("Root Cause", "Root Cause"),
                    new NotificationTag("Short Description", "Short Description"),
                    new NotificationTag("Status", "Problem Status"),
                    new NotificationTag("Total Time Worked", "Problem Total Time Worked"),
                    new NotificationTag("Urgency", "Problem Urgency")
                });

                if (showUpdateDataTag)
                {
                    problemFields.Tags.Add(new NotificationTag("Update Data", "Update Data"));
                }
                problemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Work History", "Problem Work History"),
                    new NotificationTag("Workaround", "Workaround")
                });

                problemSection.Sections.Add(problemFields);

                allTags.Sections.Add(problemSection);
            }

            #endregion

            #region Change

            // Change mirrors the incident layout, with its own Customer subsection. Its detail
            // tags carry a Change prefix, so they differ from incident and problem tags with the
            // same label.
            if (showChangeTags || showAllTags)
            {
                changeSection = new NotificationTagSection("Change");

                changeSection.Tags.Add(new NotificationTag("URL to Desktop Change", "URL to Desktop Change"));

                if (SysConfig.Global.EUDEnabled)
                {
                    changeSection.Tags.Add(new NotificationTag("URL to EUD Change", "URL to EUD Change"));
                }

                if (SysConfig.Asset.Enabled)
                {
                    changeSection.Tags.Add(new NotificationTag("Assets Details", "Change Assets Details"));
                }

                if (SysConfig.Change.UseCustomFields)
                {
                    //Change Custom Fields
                    NotificationTagSection changeCustomFields = GetChangeCustomFieldsSection();

                    changeSection.Sections.Add(changeCustomFields);
                }

                //Customer
                NotificationTagSection customerFields = new NotificationTagSection("Customer");

                customerFields.Tags.Add(new NotificationTag("Company", "Company"));
                customerFields.Tags.Add(new NotificationTag("Customer ID", "Customer ID"));
                customerFields.Tags.Add(new NotificationTag("First Name", "First Name"));
                customerFields.Tags.Add(new NotificationTag("Last Name", "Last Name"));
                customerFields.Tags.Add(new NotificationTag("Customer Name", "Customer Name"));

                // Here the work-history tags follow the change setting rather than the incident
                // one used in the incident block.
                if (SysConfig.Change.IncludeCustomerWorkHistory)
                {
                    customerFields.Tags.Add(new NotificationTag("Customer Work History", "Customer Work History"));
                    customerFields.Tags.Add(new NotificationTag("Customer Work History latest entry", "Customer Work History latest entry"));
                }

                customerFields.Tags.Add(new NotificationTag("Department", "Department"));
                customerFields.Tags.Add(new NotificationTag("Email", "Email"));
                customerFields.Tags.Add(new NotificationTag("Location", "Location"));
                customerFields.Tags.Add(new NotificationTag("Phone", "Phone"));

                changeSection.Sections.Add(customerFields);

                //Change Details
                NotificationTagSection changeFields = new NotificationTagSection("Details");

                // Change details start with Actual Implementation Date, so Alt Change Number, when
                // enabled, comes second rather than first as in problem and purchase.
                changeFields.Tags.Add(new NotificationTag("Actual Implementation Date", "Change Actual Implementation Date"));

                if (changeCustomNumberConfig.Enable)
                {
                    changeFields.Tags.Add(new NotificationTag("Alt Change Number", "Alt Change Number"));
                }

                // Change Approval History is controlled by the incident approvals setting.
                if (SysConfig.Incident.Approvals.Enabled)
                {
                    changeFields.Tags.Add(new NotificationTag("Approval History", "Change Approval History"));
                }

                changeFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Assignee", "Change Assignee"),
                    new NotificationTag("Audit History", "Change Audit History"),
                    new NotificationTag("Authorization Date", "Change Authorization Date")
                });

                if (SysConfig.Incident.Categories.Enabled)
                {
                    changeFields.Tags.Add(new NotificationTag("Category", "Change Category"));
                }

                changeFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Change Number", "Change Number"),
                    new NotificationTag("Change Type", "Change Type"),
                    new NotificationTag("Correspondence History", "Change Correspondence History"),
                    new NotificationTag("Conversion Date", "Change Conversion Date"),
                    new NotificationTag("Date Closed", "Change Date Closed"),
                    new NotificationTag("Date Opened", "Change Date Opened"),
                    new NotificationTag("Description", "Change Description"),
                    new NotificationTag("Due Date", "Due Date"),
                    new NotificationTag("Group", "Change Group"),
                    new NotificationTag("Impact", "Change Impact")
                });

                if (source == RequestSource.CustomNotification)
                {
                    //previous assignee can only be used during a custom notification because it
                    //prevents the ability to create a correspondence attachment.
                    changeFields.Tags.Add(new NotificationTag("Previous Assignee", "Change Previous Assignee"));
                }

                changeFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Priority", "Change Priority"),
                    new NotificationTag("Reason", "Change Reason"),
                    new NotificationTag("Results", "Change Results"),
                    new NotificationTag("Review Date", "Change Review Date"),
                    new NotificationTag("Scheduled Implementation Date", "Scheduled Implementation Date")
                });

                // As in the incident block, this needs the global switch plus the change-specific
                // UseWithChanges.
                if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges)
                {
                    changeFields.Tags.Add(new NotificationTag("Service Contract", "Change Service Contract"));
                }


                changeFields.Tags.AddRange(new[]
                {
                    new NotificationTag("SLA History", "Change SLA History"),
                    new NotificationTag("Status", "Change Status"),
                    new NotificationTag("Total Time Worked", "Change Total Time Worked"),
                    new NotificationTag("Urgency", "Change Urgency")
                });

                if (showUpdateDataTag)
                {
                    changeFields.Tags.Add(new NotificationTag("Update Data", "Update Data"));
                }

                changeFields.Tags.Add(new NotificationTag("Work History", "Change Work History"));

                changeSection.Sections.Add(changeFields);

                allTags.Sections.Add(changeSection);
            }

            #endregion

            #region Purchase

            // Purchase has no Customer subsection; the customer work-history tags sit directly in
            // its Details list instead.
            if (showPurchaseTags || showAllTags)
            {
                purchaseSection = new NotificationTagSection("Purchase");

                purchaseSection.Tags.Add(new NotificationTag("URL to Desktop Purchase", "URL to Desktop Purchase"));

                if (SysConfig.Global.EUDEnabled)
                {
                    purchaseSection.Tags.Add(new NotificationTag("URL to EUD Purchase", "URL to EUD Purchase"));
                }

                if (SysConfig.Asset.Enabled)
                {
                    purchaseSection.Tags.Add(new NotificationTag("Assets Details", "Purchase Assets Details"));
                }

                // The purchase custom fields section is added whenever purchasing custom fields
                // are enabled, even if it is empty.
                if (SysConfig.Purchasing.UseCustomFields)
                {
                    //Purchase Custom Fields
                    NotificationTagSection purchaseCustomFields = GetPurchaseCustomFieldsSection();

                    purchaseSection.Sections.Add(purchaseCustomFields);
                }

                NotificationTagSection purchaseFields = new NotificationTagSection("Details");
                if (purchaseCustomNumberConfig.Enable)
                {
                    purchaseFields.Tags.Add(new NotificationTag("Alt Purchase Number", "Alt Purchase Number"));
                }

                purchaseFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Approval History", "Purchase Approval History"),
                    new NotificationTag("Audit History", "Purchase Audit History"),
                    new NotificationTag("Author", "Purchase Author"),
                    new NotificationTag("Bill To", "Bill To"),
                    new NotificationTag("Comments", "Purchase Comments"),
                    new NotificationTag("Correspondence History", "Purchase Correspondence History")
                });

                // Same unprefixed tag strings as the incident and change customer subsections,
                // controlled here by the purchasing setting.
                if (SysConfig.Purchasing.IncludeCustomerWorkHistory)
                {
                    purchaseFields.Tags.Add(new NotificationTag("Customer Work History", "Customer Work History"));
                    purchaseFields.Tags.Add(new NotificationTag("Customer Work History latest entry", "Customer Work History latest entry"));
                }

                purchaseFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Date Created", "Purchase Date Created"),
                    new NotificationTag("Line Items", "Purchase Line Items"),
                    new NotificationTag("Purchase Number", "Purchase Number"),
                    new NotificationTag("Purchase Request Number", "Purchase Request Number"),
                    new NotificationTag("Recipient", "Recipient"),
                    new NotificationTag("Requested By", "Requested By"),
                    new NotificationTag("Short Description", "Purchase Short Description"),
                    new NotificationTag("Status", "Purchase Status")
                });

                if (showUpdateDataTag)
                {
                    purchaseFields.Tags.Add(new NotificationTag("Update Data", "Update Data"));
                }

                purchaseFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Vendors", "Vendors"),
                    new NotificationTag("Work History", "Purchase Work History")
                });
                purchaseSection.Sections.Add(purchaseFields);

                allTags.Sections.Add(purchaseSection);
            }

            #endregion

            #region SErvice Contract

            // Service contract details have no Update Data tag, and Assets Details sits inside
            // Details rather than on the section, unlike problem, change and purchase.
            if (showServiceContractTags || showAllTags)
            {
                serviceContractSection = new NotificationTagSection("Service Contract");

                serviceContractSection.Tags.Add(new NotificationTag("URL to Desktop Service Contract", "URL to Desktop Service Contract"));

                if (SysConfig.Global.EUDEnabled)
                {
                    serviceContractSection.Tags.Add(new NotificationTag("URL to EUD Service Contract",
                                                                        "URL to EUD Service Contract"));
                }

                if (SysConfig.ServiceContract.UseCustomFields)
                {
                    //Service Contract Custom Fields
                    NotificationTagSection serviceContractCustomFields = GetServiceContractCustomFieldsSection();

                    serviceContractSection.Sections.Add(serviceContractCustomFields);
                }

                NotificationTagSection serviceContractFields = new NotificationTagSection("Details");

                // When that custom numbering is on, Alt Service Contract Number leads the Details
                // list.
                if (serviceContractCustomNumberConfig.Enable)
                {
                    serviceContractFields.Tags.Add(new NotificationTag("Alt Service Contract Number", "Alt Service Contract Number"));
                }

                if (SysConfig.Asset.Enabled)
                {
                    serviceContractFields.Tags.Add(new NotificationTag("Assets Details", "Service Contract Assets Details"));
                }

                serviceContractFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Audit History", "Service Contract Audit History"),
                    new NotificationTag("Author", "Service Contract Author"),
                    new NotificationTag("Comments", "Service Contract Comments"),
                    new NotificationTag("Companies", "Service Contract Companies"),
                    new NotificationTag("Contract ID", "Service Contract ID"),
                    new NotificationTag("Contract Name", "Service Contract Name"),
                    new NotificationTag("Contract Type", "Service Contract Type"),
                    new NotificationTag("Correspondence History", "Service Contract Correspondence History"),
                    new NotificationTag("Customers", "Service Contract Customers"),
                    new NotificationTag("Date Created", "Service Contract Date Created"),
                    new NotificationTag("Date Expired", "Service Contract Date Expired"),
                    new NotificationTag("Duration Count", "Service Contract Duration Count"),
                    new NotificationTag("Duration Count Type", "Service Contract Duration Count Type"),
                    new NotificationTag("Duration End", "Service Contract Duration End"),
                    new NotificationTag("Duration Start", "Service Contract Duration Start"),
                    new NotificationTag("Expiration Reminder Enabled", "Service Contract Expiration Reminder Enabled"),
                    new NotificationTag("External Contacts", "Service Contract External Contacts"),
                    new NotificationTag("Internal Contacts", "Service Contract Internal Contacts"),
                    new NotificationTag("Number", "Service Contract Number"),
                    new NotificationTag("Status", "Service Contract Status")
                });

                serviceContractSection.Sections.Add(serviceContractFields);

                allTags.Sections.Add(serviceContractSection);
            }

            #endregion

            #region Configuration Item

            // Configuration item custom fields are always fetched, with no feature switch checked
            // here, and the subsection is kept only when at least one labelled field comes back.
            if (showConfigurationItemTags || showAllTags)
            {
                configurationItemSection = new NotificationTagSection("Configuration Item");

                // Only the desktop URL is offered; there is no EUD variant for configuration
                // items.
                configurationItemSection.Tags.Add(new NotificationTag("URL to Desktop Configuration Item", "URL to Desktop Configuration Item"));

                NotificationTagSection configurationItemCustomFields = GetConfigurationItemCustomFieldsSection();

                if (configurationItemCustomFields.Tags.Count > 0)
                {
                    configurationItemSection.Sections.Add(configurationItemCustomFields);
                }

                // All Details tags carry the Configuration Item prefix, and Update Data is placed
                // between Type and Vendor.
                NotificationTagSection configurationItemFields = new NotificationTagSection("Details");

                configurationItemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Associated Item", "Configuration Item Associated Item"),
                    new NotificationTag("Audit History", "Configuration Item Audit History"),
                    new NotificationTag("Comments", "Configuration Item Comments"),
                    new NotificationTag("Correspondence History", "Configuration Item Correspondence History"),
                    new NotificationTag("Description", "Configuration Item Description"),
                    new NotificationTag("Hours of Operation", "Configuration Item Hours of Operation"),
                    new NotificationTag("Lease", "Configuration Item Lease"),
                    new NotificationTag("Location", "Configuration Item Location"),
                    new NotificationTag("Maintenance", "Configuration Item Maintenance"),
                    new NotificationTag("Name", "Configuration Item Name"),
                    new NotificationTag("Owner", "Configuration Item Owner"),
                    new NotificationTag("Source", "Configuration Item Source"),
                    new NotificationTag("Status", "Configuration Item Status"),
                    new NotificationTag("Type", "Configuration Item Type")
                });
                
                if (showUpdateDataTag)
                {
                    configurationItemFields.Tags.Add(new NotificationTag("Update Data", "Update Data"));
                }

                configurationItemFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Vendor", "Configuration Item Vendor"),
                    new NotificationTag("Warranty", "Configuration Item Warranty"),
                    new NotificationTag("Work History", "Configuration Item Work History")
                });

                configurationItemSection.Sections.Add(configurationItemFields);

                allTags.Sections.Add(configurationItemSection);
            }
            #endregion

            #region Asset

            // The asset custom-field subsection is always kept: GetAssetCustomFieldsSection always
            // adds its Asset Type Custom Fields tag, so the Count check below passes whenever that
            // method returns normally.
            if (showAssetTags || showAllTags)
            {
                assetSection = new NotificationTagSection("Asset");

                // Only the desktop URL is offered for assets.
                assetSection.Tags.Add(new NotificationTag("URL to Desktop Asset", "URL to Desktop Asset"));

                NotificationTagSection assetCustomFields = GetAssetCustomFieldsSection();

                if (assetCustomFields.Tags.Count > 0)
                {
                    assetSection.Sections.Add(assetCustomFields);
                }

                NotificationTagSection assetFields = new NotificationTagSection("Details");

                // Associated Configuration Item is listed only when UseCMDB is set.
                if (SysConfig.Global.UseCMDB)
                {
                    assetFields.Tags.Add(new NotificationTag("Associated Configuration Item", "Asset Associated Configuration Item"));
                }

                assetFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Audit History", "Asset Audit History"),
                    new NotificationTag("Comments", "Asset Comments"),
                    new NotificationTag("Company", "Asset Company"),
                    new NotificationTag("Location", "Asset Location"),
                    new NotificationTag("Maintenance Expiration Date", "Maintenance Expiration Date"),
                    new NotificationTag("Manufacturer", "Manufacturer"),
                    new NotificationTag("Model", "Model"),
                    new NotificationTag("Name", "Asset Name"),
                    new NotificationTag("Owners", "Asset Owners"),
                    new NotificationTag("Unit Count", "Unit Count"),
                    new NotificationTag("Unit Label", "Unit Label"),
                    new NotificationTag("Unit Cost", "Unit Cost"),
                    new NotificationTag("Unit List Price", "Unit List Price"),
                    new NotificationTag("Purchase Date", "Asset Purchase Date"),
                    new NotificationTag("Serial Number", "Serial Number")
                });

                // Needs only the global service-contract switch; no asset-specific one is checked
                // here.
                if (SysConfig.Global.UseServiceContracts)
                {
                    assetFields.Tags.Add(new NotificationTag("Service Contracts", "Asset Service Contracts"));
                }

                assetFields.Tags.AddRange(new[]
                {
                    new NotificationTag("Source", "Asset Source"),
                    new NotificationTag("Tag Number", "Tag Number"),
                    new NotificationTag("Type", "Asset Type"),
                    new NotificationTag("Warranty Expiration Date", "Warranty Expiration Date")
                });


                assetSection.Sections.Add(assetFields);

                allTags.Sections.Add(assetSection);
            }
            #endregion

            #region Alert

            // Alert has only flat tags and no subsections, and no SysConfig switch or custom
            // fields affect it.
            if (showAlertTags || showAllTags)
            {
                alertSection = new NotificationTagSection("Alert");

                // Each alert tag string equals its display name and carries no Alert prefix.
                alertSection.Tags.AddRange(new[] {
                    new NotificationTag("Comparison Column", "Comparison Column"),
                    new NotificationTag("Comparison Entity", "Comparison Entity"),
                    new NotificationTag("Comparison Type", "Comparison Type"),
                    new NotificationTag("Comparison Value", "Comparison Value"),
                    new NotificationTag("Threshold", "Threshold"),
                    new NotificationTag("Value When Met","Value When Met"),
                });
                
                // Alert is appended last among the sections.
                allTags.Sections.Add(alertSection);
            }

            #endregion


            //Add the survey url if it has been requested.
            if (showSurveyUrlTag)
            {
                // The survey link uses the short tag string surveylink, unlike the other tags,
                // whose TagName reads like a label.
                allTags.Tags.Add(new NotificationTag("Survey URL Link", "surveylink"));
            }

            // Current Date is always added last to the root, so every list holds it whatever the
            // flags.
            allTags.Tags.Add(new NotificationTag("Current Date", "Current Date"));
            return allTags;
        }

        /// <summary>
        /// Reads incident custom field labels and turns each one into a tag whose TagName is the
        /// label with an Incident Custom Field prefix. For example, a field labelled Cost Center
        /// becomes a link showing Cost Center that inserts Incident Custom Field Cost Center. The
        /// proxy is disposed in finally, so it is released both after the return and when the
        /// lookup throws.
        /// </summary>
        private NotificationTagSection GetIncidentCustomFieldsSection()
        {
            NotificationTagSection incidentCustomFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                // Only the first table of the returned DataSet is read. Rows keep the order the
                // service returns them in, and duplicate labels give duplicate tags.
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.INCIDENTS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    // Rows with a database-null LABEL are skipped rather than producing a link
                    // with no text.
                    if (!row.IsNull("LABEL"))
                    {
                        // The LABEL value is concatenated as an object, which uses its string form
                        // and so matches the ToString used for the display name.
                        incidentCustomFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Incident Custom Field " + row["LABEL"]));
                    }
                }

                return incidentCustomFields;
            }
            finally
            {
                // The null check covers a constructor that throws before proxySvc is assigned.
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }

            }
        }

        /// <summary>
        /// Same pattern as the incident helper, for problem custom fields with the Problem Custom
        /// Field prefix. GetNotificationTags adds the result even when it has no tags.
        /// </summary>
        private NotificationTagSection GetProblemCustomFieldsSection()
        {
            NotificationTagSection problemCustomFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.PROBLEMS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        problemCustomFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Problem Custom Field " + row["LABEL"]));
                    }
                }

                return problemCustomFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }
            }
        }

        /// <summary>
        /// Change custom fields with the Change Custom Field prefix, using the same read, filter
        /// and dispose steps as the incident helper.
        /// </summary>
        private NotificationTagSection GetChangeCustomFieldsSection()
        {
            NotificationTagSection customFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CHANGES);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        customFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Change Custom Field " + row["LABEL"]));
                    }
                }

                return customFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }
            }
        }

        /// <summary>
        /// Purchase custom fields with the Purchase Custom Field prefix; the caller adds the
        /// section even when it is empty.
        /// </summary>
        private NotificationTagSection GetPurchaseCustomFieldsSection()
        {
            NotificationTagSection customFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.PURCHASES);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        customFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Purchase Custom Field " + row["LABEL"]));
                    }
                }

                return customFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }
            }
        }

        /// <summary>
        /// Service contract custom fields with the Service Contract Custom Field prefix; the caller
        /// adds the section even when it is empty.
        /// </summary>
        private NotificationTagSection GetServiceContractCustomFieldsSection()
        {
            NotificationTagSection customFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.SERVICE_CONTRACTS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        customFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Service Contract Custom Field " + row["LABEL"]));
                    }
                }

                return customFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }
            }
        }


        /// <summary>
        /// Customer custom fields with the Customer Custom Field prefix. The customer block drops
        /// the result when no labelled rows come back.
        /// </summary>
        private NotificationTagSection GetCustomerCustomFieldsSection()
        {
            NotificationTagSection customerCustomFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CUSTOMERS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        customerCustomFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Customer Custom Field " + row["LABEL"]));
                    }
                }

                return customerCustomFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }

            }
        }

        /// <summary>
        /// Configuration item custom fields with the Configuration Item Custom Field prefix. The
        /// local customerCustomFields holds configuration item tags here, and the caller drops the
        /// section when it is empty.
        /// </summary>
        private NotificationTagSection GetConfigurationItemCustomFieldsSection()
        {
            NotificationTagSection customerCustomFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.CONFIGURATION_ITEMS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        customerCustomFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Configuration Item Custom Field " + row["LABEL"]));
                    }
                }

                return customerCustomFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }

            }
        }

        /// <summary>
        /// Builds the asset custom fields: a fixed Asset Type Custom Fields tag first, then one tag
        /// per labelled asset field with the Asset Custom Field prefix. For example, the label Rack
        /// gives the display text Rack and the tag Asset Custom Field Rack.
        /// </summary>
        private NotificationTagSection GetAssetCustomFieldsSection()
        {
            //Asset type and Global custom fields 
            NotificationTagSection assetCustomFields = new NotificationTagSection("Custom Fields");

            CustomFieldProxyService proxySvc = null;
            try
            {
                // Added before the proxy is created, so the section is never empty when the method
                // returns; this is why the asset block's Count check always keeps it.
                assetCustomFields.Tags.Add(new NotificationTag("Asset Type Custom Fields", "Asset Type Custom Fields"));

                proxySvc = new CustomFieldProxyService();
                DataSet tags = proxySvc.GetCustomFieldsInCollectionForDisplay(CustomCollectionType.ASSETS);

                foreach (DataRow row in tags.Tables[0].Rows)
                {
                    if (!row.IsNull("LABEL"))
                    {
                        assetCustomFields.Tags.Add(new NotificationTag(row["LABEL"].ToString(), "Asset Custom Field " + row["LABEL"]));
                    }
                }

                return assetCustomFields;
            }
            finally
            {
                if (proxySvc != null)
                {
                    proxySvc.Dispose();
                }
            }
        }


        /// <summary>
        /// With an empty table the first row gets #F5F5F5, the second #FFFFFF and the third #F5F5F5
        /// again. Headings and tags both pass through here, so the stripes alternate over the whole
        /// table regardless of nesting.
        /// </summary>
        private void OutputTableRow(HtmlTableRow row)
        {
            // NOTE: Use count before we add this row, then zebra goes opposite way if we count after
            if (tagList.Rows.Count % 2 == 0)
            {
                row.BgColor = "#F5F5F5";
            }
            else
            {
                row.BgColor = "#FFFFFF";
            }
            tagList.Rows.Add(row);
        }

        /// <summary>
        /// Writes a bold heading row for the section, then its tags, then its subsections
        /// recursively, depth first. The heading uses level * 15 as its spacer width, and
        /// everything below it uses the next level. For example, a top-level section at level 0
        /// gets a spacer of 0 and its tags 15; its Details subsection heading gets 15 and the
        /// Details tags 30.
        /// </summary>
        private void OutputTagSection(NotificationTagSection section, int level)
        {
            HtmlTableRow row = new HtmlTableRow();

            HtmlTableCell cell = new HtmlTableCell();
            // The empty span provides the indent, and the section name goes inside bold tags.
            cell.InnerHtml = string.Format("<span style=\"width:{0}\"></span><b>{1}</b>", level * 15, section.Name);

            row.Cells.Add(cell);

            // Incremented after the heading is built, so the heading itself stays at the caller's
            // level while tags and child sections move one step in.
            level++;

            OutputTableRow(row);

            // Null or empty lists are tolerated; a section with neither tags nor subsections still
            // yields its heading row.
            if (section.Tags != null && section.Tags.Count > 0)
            {
                int indent = level * 15;
                foreach (NotificationTag tag in section.Tags)
                {
                    OutputTag(tag, indent);
                }
            }

            if (section.Sections == null || section.Sections.Count <= 0)
            {
                return;
            }

            // GetNotificationTags nests at most two levels of sections under the root, so this
            // recursion stays shallow.
            foreach (NotificationTagSection sec in section.Sections)
            {
                OutputTagSection(sec, level);
            }
        }

        /// <summary>
        /// Writes one tag as a single-cell link row. indent is the spacer width itself, not a
        /// level: LoadTagList passes 0 and OutputTagSection passes level * 15.
        /// </summary>
        private void OutputTag(NotificationTag tag, int indent)
        {
            HtmlTableRow row = new HtmlTableRow();

            HtmlTableCell cell = new HtmlTableCell();
            // TagName is JavaScript-string-encoded first, so quotes and backslashes stay inside
            // the handleTagSelection argument. It is then attribute-encoded, because the browser
            // decodes the href attribute before running the script. The visible Name is
            // HTML-encoded, so a custom field label containing < or & shows literally.
            cell.InnerHtml = string.Format("<span style=\"width:{0}\"></span><a href=\"javascript:handleTagSelection('{1}')\">{2}</a>", indent, HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(tag.TagName)), HttpUtility.HtmlEncode(tag.Name));

            row.Cells.Add(cell);

            OutputTableRow(row);
        }

        #endregion

        #region Web Form Designer generated code
        /// <summary>
        /// Attaches Page_Load through InitializeComponent before calling base.OnInit, so the
        /// handler is in place when the page raises Load.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The Page method is required to support the Designer.
        /// It contains the primary
        /// application initialization code.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
