using System;
using System.Collections.Generic;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Provides methods to convert type int <i>IncidentViewerQueryType</i> values to and from strings.
    /// </summary>
    public struct IncidentViewerQueryType
    {
        #region Values

        /// <summary>
        /// -1 means "no value". A zero-initialised instance holds a null field, which IntValue also
        /// reports as -1. So a default instance behaves as Null, not as None (0).
        /// </summary>
        public const int Null = -1;

        /// <summary>
        /// Used to represent No Portal Source
        /// </summary>
        public const Int32 None = 0;

        /// <summary>
        /// Used to represent the cSupport Open portal
        /// </summary>
        public const Int32 Open = 1;

        /// <summary>
        /// Used to represent the cSupport My Assigned portal
        /// </summary>
        public const Int32 MyAssigned = 2;

        /// <summary>
        /// Used to represent the cSupport Group portal
        /// </summary>
        public const Int32 MyGroups = 3;

        /// <summary>
        /// Used to represent the cSupport Authored portal
        /// </summary>
        public const Int32 MyAuthored = 4;

        /// <summary>
        /// Used to represent the cSupport Location portal
        /// </summary>
        public const Int32 MyLocation = 5;
        /// <summary>
        /// The names the incident and work item providers also use for the values above.
        /// </summary>
        public const Int32 All = None;
        public const Int32 AllOpen = Open;
        public const Int32 AssignedToMe = MyAssigned;
        public const Int32 MyGroup = MyGroups;
        public const Int32 CreateByMe = MyAuthored;
        public const Int32 SubmittedByMe = MyAuthored;
        public const Int32 SameLocation = MyLocation;
        public const Int32 AssignedMyLocation = MyLocation;

        #endregion

        #region String Representations

        /// <summary>
        /// Display text for each code. Null maps to the empty string, and ToString also returns
        /// that for any code without a case.
        /// </summary>
        public const String NullStringValue = "";
        public const String NoneStringValue = "None";
        public const String OpenStringValue = "Open";
        public const String MyAssignedStringValue = "My Assigned";
        public const String MyGroupsStringValue = "My Group's";
        public const String MyAuthoredStringValue = "My Authored";
        public const String MyLocationStringValue = "My Location's";

        #endregion

        #region Members

        /// <summary>
        /// The code is stored boxed, so a zero-initialised struct holds null here instead of 0.
        /// That null is what keeps a default instance apart from None.
        /// </summary>
        private Object value;
        private int IntValue
        {
            get
            {
                // Reached by default(IncidentViewerQueryType) and by uninitialised fields. They
                // read as Null (-1).
                if (value == null) { return Null; }
                return (int)this.value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The contructor is private; use the static implicit converters to instantiate.
        /// </summary>
        private IncidentViewerQueryType(int value)
        {
            // Every implicit conversion from int passes through this check. An unlisted code
            // therefore throws instead of producing an instance.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                // For example, converting 6 or -2 to IncidentViewerQueryType throws here.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentViewerQueryType value.");
            }
        }

        /// <summary>
        /// A new constant must be listed here and given a case in ToString. If it is missing here,
        /// converting it throws. If it is missing in ToString, it displays as empty text.
        /// </summary>
        private static Boolean ValueIsValid(int value)
        {
            if (value == Null) { return true; }
            else if (value == None) { return true; }
            else if (value == Open) { return true; }
            else if (value == MyAssigned) { return true; }
            else if (value == MyGroups) { return true; }
            else if (value == MyAuthored) { return true; }
            else if (value == MyLocation) { return true; }
            return false;
        }

        #endregion

        #region Operators

        /// <summary>
        /// A default instance converts to -1, not 0.
        /// </summary>
        public static implicit operator int(IncidentViewerQueryType incidentViewerQueryType) { return incidentViewerQueryType.IntValue; }

        /// <summary>
        /// Because this conversion is implicit, an invalid int is only caught at run time. For
        /// example, IncidentViewerQueryType t = 9; compiles and then throws.
        /// </summary>
        public static implicit operator IncidentViewerQueryType(int i) { return new IncidentViewerQueryType(i); }

        /// <summary>
        /// Lets an instance be used wherever a string is expected. Null (-1) becomes "".
        /// </summary>
        public static implicit operator String(IncidentViewerQueryType incidentViewerQueryType) { return incidentViewerQueryType.ToString(); }

        /// <summary>
        /// Comparison is by code only, so a default instance and one built from -1 compare equal.
        /// </summary>
        public static bool operator ==(IncidentViewerQueryType incidentViewerQueryTypeA, IncidentViewerQueryType incidentViewerQueryTypeB) { return (incidentViewerQueryTypeA.IntValue == incidentViewerQueryTypeB.IntValue); }
        public static bool operator ==(IncidentViewerQueryType incidentViewerQueryType, int i) { return (incidentViewerQueryType.IntValue == i); }
        public static bool operator ==(int i, IncidentViewerQueryType incidentViewerQueryType) { return (i == incidentViewerQueryType.IntValue); }
        public static bool operator !=(IncidentViewerQueryType incidentViewerQueryTypeA, IncidentViewerQueryType incidentViewerQueryTypeB) { return !(incidentViewerQueryTypeA.IntValue == incidentViewerQueryTypeB.IntValue); }
        public static bool operator !=(IncidentViewerQueryType incidentViewerQueryType, int i) { return !(incidentViewerQueryType.IntValue == i); }
        public static bool operator !=(int i, IncidentViewerQueryType incidentViewerQueryType) { return !(i == incidentViewerQueryType.IntValue); }

        #endregion

        #region Standard Overrides

        /// <summary>
        /// Indicates whether this instance and the specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns><b>True</b> if obj is an instance of Int32 and equals the value of this instance; otherwise, false.</returns>
        public override Boolean Equals(Object obj)
        {
            // A boxed int is accepted as well as the struct, so MyAssigned.Equals(2) is true. The
            // reverse, ((object)2).Equals(instance), is false, because Int32.Equals requires
            // another Int32.
            if (obj is IncidentViewerQueryType) { return this.IntValue == ((IncidentViewerQueryType)obj).IntValue; }
            else if (obj is Int32) { return this.IntValue == (int)obj; }
            else { return false; }
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Inherited from ValueType, so it is computed from the stored field rather than from
            // IntValue.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the Incident Viewer Query Type represented by this instance.
        /// </summary>
        /// <returns>The Incident Viewer Query Type name of this instance.</returns>
        public override String ToString()
        {
            // Null (-1) takes the default branch and returns the empty string.
            switch (this.IntValue)
            {
                case None: { return NoneStringValue; }
                case Open: { return OpenStringValue; }
                case MyAssigned: { return MyAssignedStringValue; }
                case MyGroups: { return MyGroupsStringValue; }
                case MyAuthored: { return MyAuthoredStringValue; }
                case MyLocation: { return MyLocationStringValue; }
                default: { return NullStringValue; }
            }
        }

        #endregion
    }
    /// <summary>
    /// Provides methods to convert type int <i>PortalComponentType</i> values to and from strings.
    /// </summary>
    public struct PortalComponentType
    {
        #region Values

        /// <summary>
        /// Same pattern as IncidentViewerQueryType. -1 means "no value", and zero-initialised
        /// instances read as -1.
        /// </summary>
        public const int Null = -1;
        /// <summary>
        /// This a constant refering to no component
        /// </summary>
        public const Int32 None = 0;

        /// <summary>
        /// This a constant refering to the cSupport Blog
        /// </summary>
        public const Int32 cSupportBlog = 1;

        /// <summary>
        /// This a constant refering to the Incident Viewer
        /// </summary>
        public const Int32 IncidentViewer = 2;

        /// <summary>
        /// This a constant refering to the Headlines
        /// </summary>
        public const Int32 Headlines = 3;

        /// <summary>
        /// This a constant refering to the URL Viewer
        /// </summary>
        public const Int32 URLViewer = 4;

        /// <summary>
        /// This a constant refering to the RSS Viewer
        /// </summary>
        public const Int32 RSSViewer = 5;

        /// <summary>
        /// This a constant refering to the Report Viewer
        /// </summary>
        public const Int32 ReportViewer = 6;

        /// <summary>
        /// This a constant refering to the Knowledge Search
        /// </summary>
        public const Int32 KnowledgeSearch = 7;

        /// <summary>
        /// This a constant refering to the Weather Component
        /// </summary>
        public const Int32 Weather = 8;

        /// <summary>
        /// This a constant refering to the To Do List
        /// </summary>
        public const Int32 RepGoals = 9;

        /// <summary>
        /// This constant refers to the favorite queries widget
        /// </summary>
        public const Int32 FavoriteQueries = 10;

        /// <summary>
        /// This constant refers to the Chart Viewer widget
        /// </summary>
        public const Int32 ChartViewer = 11;

        /// <summary>
        /// This constant refers to the Query Chart Viewer widget
        /// </summary>
        public const Int32 QueryChartViewer = 12;

        /// <summary>
        /// This constant refers to the Query Viewer widget
        /// </summary>
        public const Int32 QueryViewer = 13;

        /// <summary>
        /// This constant refers to the CI Relationship Viewer widget
        /// </summary>
        public const Int32 ConfigurationItemRelationshipViewer = 14;

        /// <summary>
        /// This constant refers to the Twitter Viewer Widget
        /// </summary>
        public const Int32 TwitterViewer = 15;

        #endregion

        #region String Representations

        /// <summary>
        /// Null and any code without a case in ToString display as the empty string.
        /// </summary>
        public const String NullStringValue = "";
        public const string NoneStringValue = "None";
        public const string cSupportBlogStringValue = "iSupport Blog";
        public const String IncidentViewerStringValue = "Incident Viewer";
        public const String HeadlinesStringValue = "Headlines";
        public const String URLViewerStringValue = "URL Viewer";
        public const String RSSViewerStringValue = "RSS Viewer";
        public const String ReportViewerStringValue = "Report Viewer";
        public const String KnowledgeSearchStringValue = "Knowledge Search";
        public const String WeatherStringValue = "Weather";
        public const String RepGoalsStringValue = "To Do List";
        /// <summary>
        /// Display text does not always follow the constant name. FavoriteQueries shows "Favorite
        /// Views" and RepGoals shows "To Do List".
        /// </summary>
        public const String FavoriteQueriesStringValue = "Favorite Views";
        public const String ChartViewerStringValue = "Chart Viewer";
        /// <summary>
        /// ChartViewer (11) and QueryChartViewer (12) share the text "Chart Viewer", so the text
        /// alone cannot tell them apart.
        /// </summary>
        public const String QueryChartViewerStringValue = "Chart Viewer";
        public const String QueryViewerStringValue = "View";
        public const String ConfigurationItemRelationshipViewerStringValue = "Configuration Item Relationship Viewer";
        public const String TwitterViewerStringValue = "Twitter Viewer";

        #endregion

        #region Members

        /// <summary>
        /// Boxed so a zero-initialised struct holds null, which IntValue reports as Null (-1).
        /// </summary>
        private Object value;
        private int IntValue
        {
            get
            {
                if (value == null) { return Null; }
                return (int)this.value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The contructor is private; use the static implicit converters to instantiate.
        /// </summary>
        private PortalComponentType(int value)
        {
            // Runs on every implicit conversion from int. Unlisted codes throw.
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid PortalComponentType value.");
            }
        }

        /// <summary>
        /// Accepts -1 and 0 through 15. Any new constant must be added here and to ToString, or
        /// converting it throws.
        /// </summary>
        private static Boolean ValueIsValid(int value)
        {
            if (value == Null) { return true; }
            else if (value == None) { return true; }
            else if (value == cSupportBlog) { return true; }
            else if (value == IncidentViewer) { return true; }
            else if (value == Headlines) { return true; }
            else if (value == URLViewer) { return true; }
            else if (value == RSSViewer) { return true; }
            else if (value == ReportViewer) { return true; }
            else if (value == KnowledgeSearch) { return true; }
            else if (value == Weather) { return true; }
            else if (value == RepGoals) { return true; }
            else if (value == FavoriteQueries) { return true; }
            else if (value == ChartViewer) { return true; }
            else if (value == QueryChartViewer) { return true; }
            else if (value == QueryViewer) { return true; }
            else if (value == ConfigurationItemRelationshipViewer) { return true; }
            else if (value == TwitterViewer) { return true; }
            return false;
        }

        #endregion

        #region Operators

        public static implicit operator int(PortalComponentType portalComponentType) { return portalComponentType.IntValue; }
        /// <summary>
        /// For example, converting 16 throws ArgumentOutOfRangeException.
        /// </summary>
        public static implicit operator PortalComponentType(int i) { return new PortalComponentType(i); }
        public static implicit operator String(PortalComponentType portalComponentType) { return portalComponentType.ToString(); }
        /// <summary>
        /// Compares by code only. A default instance equals one built from -1.
        /// </summary>
        public static bool operator ==(PortalComponentType portalComponentTypeA, PortalComponentType portalComponentTypeB) { return (portalComponentTypeA.IntValue == portalComponentTypeB.IntValue); }
        public static bool operator ==(PortalComponentType portalComponentType, int i) { return (portalComponentType.IntValue == i); }
        public static bool operator ==(int i, PortalComponentType portalComponentType) { return (i == portalComponentType.IntValue); }
        public static bool operator !=(PortalComponentType portalComponentTypeA, PortalComponentType portalComponentTypeB) { return !(portalComponentTypeA.IntValue == portalComponentTypeB.IntValue); }
        public static bool operator !=(PortalComponentType portalComponentType, int i) { return !(portalComponentType.IntValue == i); }
        public static bool operator !=(int i, PortalComponentType portalComponentType) { return !(i == portalComponentType.IntValue); }

        #endregion

        #region Standard Overrides

        /// <summary>
        /// Indicates whether this instance and the specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns><b>True</b> if obj is an instance of Int32 and equals the value of this instance; otherwise, false.</returns>
        public override Boolean Equals(Object obj)
        {
            // Also accepts a boxed int, so IncidentViewer.Equals(2) is true. The reverse call on
            // the int is false.
            if (obj is PortalComponentType) { return this.IntValue == ((PortalComponentType)obj).IntValue; }
            else if (obj is Int32) { return this.IntValue == (int)obj; }
            else { return false; }
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the portal component type represented by this instance.
        /// </summary>
        /// <returns>The PortalComponentType name of this instance.</returns>
        public override String ToString()
        {
            // Null (-1) falls to the default branch and returns "".
            switch (this.IntValue)
            {
                case None: { return NoneStringValue; }
                case cSupportBlog: { return cSupportBlogStringValue; }
                case IncidentViewer: { return IncidentViewerStringValue; }
                case Headlines: { return HeadlinesStringValue; }
                case URLViewer: { return URLViewerStringValue; }
                case RSSViewer: { return RSSViewerStringValue; }
                case ReportViewer: { return ReportViewerStringValue; }
                case KnowledgeSearch: { return KnowledgeSearchStringValue; }
                case Weather: { return WeatherStringValue; }
                case RepGoals: { return RepGoalsStringValue; }
                case FavoriteQueries: { return FavoriteQueriesStringValue; }
                case ChartViewer: { return ChartViewerStringValue; }
                case QueryChartViewer: { return QueryChartViewerStringValue; }
                case QueryViewer: { return QueryViewerStringValue; }
                case ConfigurationItemRelationshipViewer: { return ConfigurationItemRelationshipViewerStringValue; }
                case TwitterViewer: { return TwitterViewerStringValue; }
                default: { return NullStringValue; }
            }
        }

        #endregion
    }
    /// <summary>
    /// Provides methods to convert type int <i>EmailPriority</i> values to and from strings.
    /// </summary>
    public struct EmailPriority
    {
        #region Values

        /// <summary>
        /// There is no zero code. Converting 0 throws, while a zero-initialised instance still
        /// reads as Null (-1).
        /// </summary>
        public const int Null = -1;
        public const int Low = 1;
        public const int Normal = 2;
        public const int High = 3;

        #endregion

        #region String Representations

        /// <summary>
        /// Null displays as the empty string, as does any code without a case.
        /// </summary>
        public const String NullStringValue = "";
        public const String LowStringValue = "Low";
        public const String NormalStringValue = "Normal";
        public const String HighStringValue = "High";

        #endregion

        #region Members

        /// <summary>
        /// Boxed so the zero-initialised struct holds null, which IntValue maps to -1 rather than
        /// 0.
        /// </summary>
        private Object value;
        private int IntValue
        {
            get
            {
                if (value == null) { return Null; }
                return (int)this.value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The contructor is private; use the static implicit converters to instantiate.
        /// </summary>
        private EmailPriority(int value)
        {
            if (ValueIsValid(value))
            {
                this.value = value;
            }
            else
            {
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid EmailPriority value.");
            }
        }

        /// <summary>
        /// Valid codes are exactly -1, 1, 2 and 3.
        /// </summary>
        private static Boolean ValueIsValid(int value)
        {
            if (value == Null) { return true; }
            else if (value == Low) { return true; }
            else if (value == Normal) { return true; }
            else if (value == High) { return true; }
            return false;
        }

        #endregion

        #region Operators

        public static implicit operator int(EmailPriority emailPriority) { return emailPriority.IntValue; }

        /// <summary>
        /// For example, converting 0 or 4 throws ArgumentOutOfRangeException.
        /// </summary>
        public static implicit operator EmailPriority(int i) { return new EmailPriority(i); }

        public static implicit operator String(EmailPriority emailPriority) { return emailPriority.ToString(); }

        public static bool operator ==(EmailPriority emailPriorityA, EmailPriority emailPriorityB) { return (emailPriorityA.IntValue == emailPriorityB.IntValue); }
        public static bool operator ==(EmailPriority emailPriority, int i) { return (emailPriority.IntValue == i); }
        public static bool operator ==(int i, EmailPriority emailPriority) { return (i == emailPriority.IntValue); }
        public static bool operator !=(EmailPriority emailPriorityA, EmailPriority emailPriorityB) { return !(emailPriorityA.IntValue == emailPriorityB.IntValue); }
        public static bool operator !=(EmailPriority emailPriority, int i) { return !(emailPriority.IntValue == i); }
        public static bool operator !=(int i, EmailPriority emailPriority) { return !(i == emailPriority.IntValue); }

        #endregion

        #region Standard Overrides

        /// <summary>
        /// Indicates whether this instance and the specified object are equal.
        /// </summary>
        /// <param name="obj">The object to compare to this instance.</param>
        /// <returns><b>True</b> if obj is an instance of Int32 and equals the value of this instance; otherwise, false.</returns>
        public override Boolean Equals(Object obj)
        {
            // Also accepts a boxed int, so High.Equals(3) is true.
            if (obj is EmailPriority) { return this.IntValue == ((EmailPriority)obj).IntValue; }
            else if (obj is Int32) { return this.IntValue == (int)obj; }
            else { return false; }
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns the Priority represented by this instance.
        /// </summary>
        /// <returns>The EmailPriority name of this instance.</returns>
        public override String ToString()
        {
            // Null (-1) takes the default branch and returns "".
            switch (this.IntValue)
            {
                case Low: { return LowStringValue; }
                case Normal: { return NormalStringValue; }
                case High: { return HighStringValue; }
                default: { return NullStringValue; }
            }
        }

        #endregion
    }
}
