/*
 * Collects the table and column names the data proxy layer uses as string constants, mostly
 * grouped as one struct per table. Callers read them through the type name, for example
 * AssetDataDefinitions.TABLE, and none of the structs has instance state. The Arch* structs and
 * ArchiveDataDefinitions name tables and columns with an ARCH_ prefix; one enum,
 * AssetTypeOptionalFields, sits among them. Because these are const fields, each string is copied
 * into code that uses it when that code is built, so a renamed column only takes effect in a
 * caller after that caller is rebuilt.
 */
namespace Fenvolia.cSupport.Data.Proxy {
    /// <summary>
    /// This struct has no TABLE constant. The name ARCH_ASSET_FIELDS is held by
    /// ArchiveDataDefinitions.TABLE_ASSET_FIELDS, and that struct repeats these five ARCH_ASSET_*
    /// column strings.
    /// </summary>
    public struct ArchAssetFieldsDataDefinitions {
        public const string FIELD_ID = "ID";
        /// <summary>
        /// This member shares its name, but not its value, with
        /// ArchiveDataDefinitions.FIELD_INCIDENT_ID. Here it is "ARCH_INCIDENT_ID" and there it is
        /// "ID", so the two cannot stand in for each other in SQL text.
        /// </summary>
        public const string FIELD_INCIDENT_ID = "ARCH_INCIDENT_ID";
        public const string FIELD_ASSET_TAG_NUMBER = "ARCH_ASSET_TAG_NUMBER";
        public const string FIELD_ASSET_TYPE = "ARCH_ASSET_TYPE";
        public const string FIELD_ASSET_LOCATION = "ARCH_ASSET_LOCATION";
        public const string FIELD_ASSET_NAME = "ARCH_ASSET_NAME";
        public const string FIELD_ASSET_OWNER = "ARCH_ASSET_OWNER";
    }
    /// <summary>
    /// There is no TABLE constant. The member FIELD_ATTACHMENT_NAME leaves out the CORSP_ part that
    /// its siblings carry, but its value "ARCH_CORSP_ATTACHMENT_NAME" includes it.
    /// </summary>
    public struct ArchCorrespondenceAttachmentsDataDefinitions {
        public const string FIELD_ID = "ID";
        public const string FIELD_CORSP_ID = "ARCH_CORSP_ID";
        public const string FIELD_ATTACHMENT_NAME = "ARCH_CORSP_ATTACHMENT_NAME";
        public const string FIELD_CORSP_ATTACHMENT_DATA = "ARCH_CORSP_ATTACHMENT_DATA";
        public const string FIELD_CORSP_ATTACHMENT_TYPE = "ARCH_CORSP_ATTACHMENT_TYPE";
    }
    /// <summary>
    /// FIELD_INCIDENT_ID here uses the same "ARCH_INCIDENT_ID" string as the asset, custom field
    /// and incident attachment Arch* structs.
    /// </summary>
    public struct ArchCorrespondenceFieldsDataDefinitions {
        public const string TABLE = "ARCH_CORRESPONDENCE_FIELDS";

        public const string FIELD_ID = "ID";
        public const string FIELD_INCIDENT_ID = "ARCH_INCIDENT_ID";
        public const string FIELD_BODY = "ARCH_BODY";
        public const string FIELD_FROM = "ARCH_FROM";
        public const string FIELD_PRIORITY = "ARCH_PRIORITY";
        public const string FIELD_SUBJECT = "ARCH_SUBJECT";
        public const string FIELD_DT_MESSAGE = "ARCH_DT_MESSAGE";
        public const string FIELD_REP_ID = "ARCH_REP_ID";

    }
    /// <summary>
    /// As with ArchAssetFieldsDataDefinitions, the table name is held elsewhere, in
    /// ArchiveDataDefinitions.TABLE_CUSTOM_FIELDS. ArchiveDataDefinitions.FIELD_CUSTOM and
    /// FIELD_CUSTOM_VALUE hold these same two column strings.
    /// </summary>
    public struct ArchCustomFieldsDataDefinitions {
        public const string FIELD_ID = "ID";
        public const string FIELD_INCIDENT_ID = "ARCH_INCIDENT_ID";
        public const string FIELD_CUSTOM_FIELD = "ARCH_CUSTOM_FIELD";
        public const string FIELD_CUSTOM_FIELD_VALUE = "ARCH_CUSTOM_FIELD_VALUE";
    }
    /// <summary>
    /// FIELD_COMPANY here and ArchiveDataDefinitions.FIELD_CUSTOMER_COMPANY both resolve to
    /// "ARCH_COMPANY".
    /// </summary>
    public struct ArchCustomersDataDefinitions {
        public const string TABLE = "ARCH_CUSTOMERS";

        public const string FIELD_ID = "ID";
        public const string FIELD_FNAME = "ARCH_FNAME";
        public const string FIELD_LNAME = "ARCH_LNAME";
        public const string FIELD_EMAIL = "ARCH_EMAIL";
        public const string FIELD_COMPANY = "ARCH_COMPANY";

    }
    public struct ArchEmailRecipientsFieldsDataDefinitions {
        public const string TABLE = "ARCH_EMAIL_RECIPIENTS";

        public const string FIELD_ID = "ID";
        public const string FIELD_RECIPIENT = "ARCH_RECIPIENT";
        public const string FIELD_RECIPIENT_TYPE = "ARCH_RECIPIENT_TYPE";
        public const string FIELD_EMAIL_ID = "ARCH_EMAIL_ID";
    }
    /// <summary>
    /// There is no TABLE constant. Apart from ID and ARCH_INCIDENT_ID, every column carries the
    /// ARCH_INCIDENT_ATTACHMENT_ prefix, unlike the unprefixed FILE_* names in
    /// AttachmentDataDefinitions.
    /// </summary>
    public struct ArchIncidentAttachmentsDataDefinitions {
        public const string FIELD_ID = "ID";
        public const string FIELD_INCIDENT_ID = "ARCH_INCIDENT_ID";
        public const string FIELD_INCIDENT_ATTACHMENT_NAME = "ARCH_INCIDENT_ATTACHMENT_NAME";
        public const string FIELD_INCIDENT_ATTACHMENT_DATA = "ARCH_INCIDENT_ATTACHMENT_DATA";
        public const string FIELD_INCIDENT_ATTACHMENT_TYPE = "ARCH_INCIDENT_ATTACHMENT_TYPE";
    }
    /// <summary>
    /// Pairs three table names with one flat list of columns, and the constants do not record which
    /// table each column belongs to. The ARCH_ASSET_* and ARCH_CUSTOM_FIELD* strings repeat those
    /// in ArchAssetFieldsDataDefinitions and ArchCustomFieldsDataDefinitions.
    /// </summary>
    public struct ArchiveDataDefinitions {
        public const string TABLE_INCIDENT = "ARCH_INCIDENT";
        public const string TABLE_ASSET_FIELDS = "ARCH_ASSET_FIELDS";
        public const string TABLE_CUSTOM_FIELDS = "ARCH_CUSTOM_FIELDS";

        public const string FIELD_INCIDENT_ID = "ID";
        public const string FIELD_INCIDENT_DTOPEN = "ARCH_INCIDENT_DTOPEN";
        public const string FIELD_INCIDENT_DTCLOSED = "ARCH_INCIDENT_DTCLOSED";
        public const string FIELD_INCIDENT_SHORT_DESCRIPTION = "ARCH_SHORT_DESCRIPTION";
        public const string FIELD_INCIDENT_ISSUE = "ARCH_ISSUE";
        public const string FIELD_INCIDENT_RESOLUTION = "ARCH_RESOLUTION";
        public const string FIELD_INCIDENT_STATUS = "ARCH_INCIDENT_STATUS";
        public const string FIELD_INCIDENT_PRIORITY = "ARCH_INCIDENT_PRIORITY";
        /// <summary>
        /// The member name says DATE_FOLLOWUP, but the column string is ARCH_INCIDENT_FUD. SQL must
        /// use the value, not a name built from the member.
        /// </summary>
        public const string FIELD_INCIDENT_DATE_FOLLOWUP = "ARCH_INCIDENT_FUD";
        public const string FIELD_INCIDENT_SOURCE = "ARCH_INCIDENT_SOURCE";
        public const string FIELD_INCIDENT_AUTHOR = "ARCH_INCIDENT_AUTHOR";
        public const string FIELD_INCIDENT_WK_HISTORY = "ARCH_WK_HISTORY";
        public const string FIELD_INCIDENT_CUST_WK_HISTORY = "ARCH_CUST_WK_HISTORY";
        public const string FIELD_INCIDENT_AUDIT_HISTORY = "ARCH_AUDIT_HISTORY";
        public const string FIELD_INCIDENT_ROUTE_COUNT = "ARCH_ROUTE_COUNT";
        public const string FIELD_INCIDENT_ESC_COUNT = "ARCH_ESC_COUNT";
        public const string FIELD_INCIDENT_SLA = "ARCH_INCIDENT_SLA";
        public const string FIELD_INCIDENT_NUMBER = "ARCH_INCIDENT_NUMBER";
        public const string FIELD_INCIDENT_CATEGORY1 = "ARCH_CATEGORY1";
        public const string FIELD_INCIDENT_CATEGORY2 = "ARCH_CATEGORY2";
        public const string FIELD_INCIDENT_CATEGORY3 = "ARCH_CATEGORY3";
        public const string FIELD_INCIDENT_CATEGORY4 = "ARCH_CATEGORY4";
        public const string FIELD_INCIDENT_CATEGORY5 = "ARCH_CATEGORY5";
        public const string FIELD_INCIDENT_ASSIGNEE = "ARCH_INCIDENT_ASSIGNEE";
        public const string FIELD_INCIDENT_GROUP = "ARCH_INCIDENT_GROUP";
        public const string FIELD_INCIDENT_CLOSED_BY = "ARCH_INCIDENT_CLOSED_BY";

        /// <summary>
        /// Customer columns use mixed prefixes: ARCH_COMPANY, ARCH_CUSTOMER_LAST and
        /// ARCH_CUSTOMER_FIRST against ARCH_CUST_* for the rest. These names cannot be derived from
        /// one common stem.
        /// </summary>
        public const string FIELD_CUSTOMER_COMPANY = "ARCH_COMPANY";
        public const string FIELD_CUSTOMER_LAST = "ARCH_CUSTOMER_LAST";
        public const string FIELD_CUSTOMER_FIRST = "ARCH_CUSTOMER_FIRST";
        public const string FIELD_CUSTOMER_LOCATION = "ARCH_CUST_LOCATION";
        public const string FIELD_CUSTOMER_EMAIL = "ARCH_CUST_EMAIL";
        public const string FIELD_CUSTOMER_NUMBER = "ARCH_CUST_NUMBER";
        public const string FIELD_CUSTOMER_DEPT = "ARCH_CUST_DEPT";
        public const string FIELD_CUSTOMER_PHONE = "ARCH_CUST_PHONE";
        public const string FIELD_CUSTOMER_ADDRESS = "ARCH_CUST_ADDRESS";

        /// <summary>
        /// These two strings equal the column values in ArchCustomFieldsDataDefinitions. The five
        /// ARCH_ASSET_* strings below equal those in ArchAssetFieldsDataDefinitions.
        /// </summary>
        public const string FIELD_CUSTOM = "ARCH_CUSTOM_FIELD";
        public const string FIELD_CUSTOM_VALUE = "ARCH_CUSTOM_FIELD_VALUE";
        public const string FIELD_TIME_WORKED = "ARCH_TIME_WORKED";
        public const string FIELD_ASSET_TAG_NUMBER = "ARCH_ASSET_TAG_NUMBER";
        public const string FIELD_ASSET_TYPE = "ARCH_ASSET_TYPE";
        public const string FIELD_ASSET_LOCATION = "ARCH_ASSET_LOCATION";
        public const string FIELD_ASSET_NAME = "ARCH_ASSET_NAME";
        public const string FIELD_ASSET_OWNER = "ARCH_ASSET_OWNER";
        public const string FIELD_OTN = "ARCH_OTN";
        public const string FIELD_INCIDENT_SLA_HISTORY = "ARCH_INC_SLA_HISTORY";
        public const string FIELD_SLA_MATRIX = "ARCH_SLA_MATRIX";
        public const string FIELD_INCIDENT_APPROVAL_HISTORY = "ARCH_INC_APPROVAL_HISTORY";
    }
    /// <summary>
    /// Repeats the five column names of AttachmentDataDefinitions and adds ASSET_GUID.
    /// </summary>
    public struct AssetAttachmentDataDefinitions {

        public const string TABLE = "ASSET_ATTACHMENTS";

        public const string FIELD_ID = "ID";
        public const string FIELD_FILE_NAME = "FILE_NAME";
        public const string FIELD_FILE_TYPE = "FILE_TYPE";
        public const string FIELD_FILE_SIZE = "FILE_SIZE";
        public const string FIELD_FILE_DATA = "FILE_DATA";
        public const string FIELD_ASSET_GUID = "ASSET_GUID";
    }
    public struct AssetCustomFieldsDataDefinitions {

        public const string TABLE = "ASSET_CUSTOM_FIELDS";

        public const string FIELD_ID = "ID";
        /// <summary>
        /// FIELD_FIELD_ID maps to "ID_FIELD", which is distinct from FIELD_ID ("ID") in the same
        /// struct.
        /// </summary>
        public const string FIELD_FIELD_ID = "ID_FIELD";
        public const string FIELD_DATA = "DATA";
        public const string FIELD_ASSET_ID = "ID_ASSET";
    }
    /// <summary>
    /// Carries both FIELD_ID ("ID") and FIELD_GUID ("GUID"). AssetAttachmentDataDefinitions uses an
    /// ASSET_GUID column, while AssetCustomFieldsDataDefinitions and AssetOwnersDataDefinitions use
    /// ID_ASSET.
    /// </summary>
    public struct AssetDataDefinitions {
        public const string TABLE = "ASSET";
        
        public const string FIELD_ID = "ID";
        public const string FIELD_GUID = "GUID";
        public const string FIELD_ID_INVENTORY_ASSET = "ID_INVENTORY_ASSET";
        public const string FIELD_ID_TYPE = "ID_TYPE";
        public const string FIELD_MFG = "MFG";
        public const string FIELD_MODEL = "MODEL";
        public const string FIELD_LOCATION = "LOCATION";
        public const string FIELD_TAG_NUMBER = "TAG_NUMBER";
        public const string FIELD_SERIAL_NUMBER = "SERIAL_NUMBER";
        public const string FIELD_DT_PURCHASE = "DT_PURCHASE";
        public const string FIELD_DT_WAR_END = "DT_WAR_END";
        public const string FIELD_DT_MAINT_END = "DT_MAINT_END";
        public const string FIELD_COMMENTS = "COMMENTS";
        public const string FIELD_NAME = "NAME";
        public const string FIELD_SYNC_KEY = "SYNC_KEY";
        public const string FIELD_UNIT_COUNT = "UNIT_COUNT";
        public const string FIELD_ITEM_COST_PRICE = "ITEM_COST_PRICE";
        public const string FIELD_ITEM_LIST_PRICE = "ITEM_LIST_PRICE";
        public const string FIELD_UNIT_LABEL = "UNIT_LABEL";
    }
    /// <summary>
    /// This struct has no ID column and names only ID_ASSET and ID_ASSET_OWNERS, which differ by
    /// their suffix alone.
    /// </summary>
    public struct AssetOwnersDataDefinitions {
        public const string TABLE = "ASSET_OWNERS";
        
        public const string FIELD_ID_ASSET = "ID_ASSET";
        public const string FIELD_ID_ASSET_OWNERS = "ID_ASSET_OWNERS";
    }
    /// <summary>
    /// Warranty, maintenance and low-unit settings each come as a parallel set of WHO_TO_NOTIFY,
    /// OTHER_EMAIL and threshold columns. Warranty and maintenance also have a track flag and a
    /// default interval. Each value matches its member name character for character.
    /// </summary>
    public struct AssetTypeDataDefinitions {
        public const string TABLE = "ASSET_TYPES";

        public const string FIELD_ID = "ID";
        public const string FIELD_TYPE = "TYPE";
        public const string FIELD_IS_PC_ASSET = "IS_PC_ASSET";
        public const string FIELD_SCAN_ID = "SCAN_ID";
        public const string FIELD_SCAN_PASSWORD = "SCAN_PASSWORD";
        public const string FIELD_SNMP_COMMUNITY = "SNMP_COMMUNITY";
        public const string FIELD_OPTIONAL_FIELDS = "OPTIONAL_FIELDS";
        public const string FIELD_CUSTOM_FIELD_COLLECTION_ID = "CUSTOM_FIELD_COLLECTION_ID";
        public const string FIELD_WARRANTY_WHO_TO_NOTIFY = "WARRANTY_WHO_TO_NOTIFY";
        public const string FIELD_MAINT_WHO_TO_NOTIFY = "MAINT_WHO_TO_NOTIFY";
        public const string FIELD_WARRANTY_OTHER_EMAIL = "WARRANTY_OTHER_EMAIL";
        public const string FIELD_MAINT_OTHER_EMAIL = "MAINT_OTHER_EMAIL";
        public const string FIELD_DEF_WARRANTY_INTERVAL = "DEF_WARRANTY_INTERVAL";
        public const string FIELD_DEF_MAINT_INTERVAL = "DEF_MAINT_INTERVAL";
        public const string FIELD_WARRANTY_EXIPRY_THRESH = "WARRANTY_EXIPRY_THRESH";
        public const string FIELD_MAINT_EXPIRY_THRESH = "MAINT_EXPIRY_THRESH";
        public const string FIELD_TRACK_WARRANTY = "TRACK_WARRANTY";
        public const string FIELD_TRACK_MAINT = "TRACK_MAINT";
        public const string FIELD_IS_INVENTORY_TYPE = "IS_INVENTORY_TYPE";
        public const string FIELD_LOW_UNIT_WHO_TO_NOTIFY = "LOW_UNIT_WHO_TO_NOTIFY";
        public const string FIELD_LOW_UNIT_OTHER_EMAIL = "LOW_UNIT_OTHER_EMAIL";
        public const string FIELD_LOW_UNIT_THRESHOLD = "LOW_UNIT_THRESHOLD";
    }
    /// <summary>
    /// The values are powers of two, so they combine with | even without [Flags]: Owner | Model |
    /// Location = 1 + 2 + 128 = 131. Without [Flags], ToString on that combined value gives "131"
    /// rather than member names.
    /// </summary>
    public enum AssetTypeOptionalFields {
        None = 0,
        Owner=1,
        Model=2,
        Manufacturer=4,
        Tag_Number=8,
        Serial_Number=16,
        Purchase_Date=32,
        Comments=64,
        Location=128,
    }
    /// <summary>
    /// There is no TABLE constant and no owner column. It lists only the five file columns that
    /// AssetAttachmentDataDefinitions also names.
    /// </summary>
    public struct AttachmentDataDefinitions {

        public const string FIELD_ID = "ID";
        public const string FIELD_FILE_NAME = "FILE_NAME";
        public const string FIELD_FILE_TYPE = "FILE_TYPE";
        public const string FIELD_FILE_SIZE = "FILE_SIZE";
        public const string FIELD_FILE_DATA = "FILE_DATA";
    }
    /// <summary>
    /// The member FIELD_AVAILABLE_TO_EUD holds "AVAILABLE_TO_CUSTOMERS", so a search for the column
    /// must use the value, not the member name. ID_PARENT lives in this same table as ID.
    /// </summary>
    public struct CategoryDataDefinitions {

        public const string TABLE = "CATEGORIES";

        public const string FIELD_ID = "ID";
        public const string FIELD_ID_PARENT = "ID_PARENT";
        public const string FIELD_SCRIPT = "SCRIPT";
        public const string FIELD_AVAILABLE_TO_EUD = "AVAILABLE_TO_CUSTOMERS";
        public const string FIELD_ID_SLA = "ID_SLA";
        public const string FIELD_CAT_LEVEL = "CAT_LEVEL";
        public const string FIELD_CHILDREN = "CHILDREN";
        public const string FIELD_ENTRY = "ENTRY";
        public const string FIELD_ID_CUSTOM_FIELD_COLLECTION = "ID_CUSTOM_FIELD_COLLECTION";
        public const string FIELD_PENDING_DELETION = "PENDING_DELETION";
    }
    /// <summary>
    /// Names only ID_ASSET_TYPE and ID_CONFIGURATION_ITEM, with no FIELD_ID of its own.
    /// </summary>
    public struct ConfigAgentAssetTypeCITemplateMappingDataDefinitions {

        public const string TABLE = "CONFIG_AGENT_ASSET_TYPE_CI_TEMPLATE_MAPPING";

        public const string FIELD_ID_ASSET_TYPE = "ID_ASSET_TYPE";
        public const string FIELD_ID_CONFIGURATION_ITEM = "ID_CONFIGURATION_ITEM";
    }
}
