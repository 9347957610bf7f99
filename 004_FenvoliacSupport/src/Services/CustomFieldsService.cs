/*
 * Reads and writes user-defined custom fields for work items and turns provider DataSets into
 * lists of CustomField. To read the values of one work item, it picks the matching entity service
 * or the incident proxy by collection type. Field definitions come from a custom field proxy,
 * either for a whole collection or for a category and each of its ancestors. Saving runs the other
 * way: it packs values into a two-column DataTable, sends them through the proxy and returns an
 * HTML-encoded summary of changed values. ServiceCatalogCustomField groups a list of fields with a
 * catalog entry and its category.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Services
{
    public class CustomFieldsService
    {
        public CustomFieldsService()
        {
        }

        /// <summary>
        /// Returns one work item's stored values as fields with only Id, Label and DataValue set;
        /// Type, Options and DefaultValue stay unset.
        /// </summary>
        public static List<CustomField> GetCustomFieldsForWorkItem(int workItemID, CustomCollectionType customCollectionType)
        {
            DataSet dsCustomFields = null;
            // Each case builds an entity from the id, or asks the incident proxy, to get the
            // DataSet. A collection type that sets no DataSet leaves it null, and the check below
            // turns that into an empty list.
            switch (customCollectionType)
            {
                case CustomCollectionType.CHANGES:
                    dsCustomFields = ChangeService.GetCustomFieldsForChange(new Change(workItemID));
                    break;
                case CustomCollectionType.KNOWLEDGE_ENTRY:
                    dsCustomFields = KnowledgeEntryService.GetCustomFieldsForKnowledgeEntry(new KnowledgeEntry(workItemID));
                    break;
                case CustomCollectionType.INCIDENTS:
                    using (IncidentProxyService proxy = new IncidentProxyService())
                    {
                        dsCustomFields = proxy.GetCustomFieldsForIncident(workItemID);
                    }
                    break;
                case CustomCollectionType.PROBLEMS:
                    dsCustomFields = ProblemService.GetCustomFieldsForProblem(new Problem(workItemID));
                    break;
                case CustomCollectionType.PURCHASES:
                    dsCustomFields = PurchaseService.GetCustomFieldsForPurchase(new Purchase(workItemID));
                    break;
                case CustomCollectionType.SERVICE_CONTRACTS:
                    dsCustomFields = ServiceContractService.GetCustomFieldsForServiceContract(new ServiceContract(workItemID));
                    break;
                case CustomCollectionType.CONFIGURATION_ITEMS:
                    // Not implemented
                    break;
            }

            var fields = new List<CustomField>();

            if (dsCustomFields == null) return fields;
            // Only the first table is read, and a missing or empty table also yields an empty list
            // rather than null.
            if ((dsCustomFields.Tables == null) || (dsCustomFields.Tables.Count < 1) || (dsCustomFields.Tables[0].Rows == null) || (dsCustomFields.Tables[0].Rows.Count < 1))
                return fields;

            //Else add it
            foreach (DataRow row in dsCustomFields.Tables[0].Rows)
            {
                var field = new CustomField();
                // The casts need DATA and LABEL to be non-null strings and ID an int; a DBNull in
                // any of them throws InvalidCastException.
                field.DataValue = (string)row["DATA"];
                field.Id = (int)row["ID"];
                field.Label = (string)row["LABEL"];
                fields.Add(field);
            }
            return fields;
        }

        /// <summary>
        /// Returns every field definition in the collection, with DataValue left unset.
        /// </summary>
        public static List<CustomField> GetCustomFieldDefinitions(CustomCollectionType customCollectionType)
        {
            DataSet dsFields;
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                dsFields = proxy.GetCustomFieldsInCollection(customCollectionType);
            }

            var fields = new List<CustomField>();

            if ((dsFields.Tables == null) || (dsFields.Tables.Count < 1) || (dsFields.Tables[0].Rows == null) || (dsFields.Tables[0].Rows.Count < 1))
                return fields;

            //Else add it
            foreach (DataRow row in dsFields.Tables[0].Rows)
            {
                var field = new CustomField();
                // Options and DisplayValue get separate arrays from the same comma split, so
                // changing one does not change the other. For example, "Low,Medium,High" gives
                // three entries in each, and an empty string gives one empty entry.
                field.Options = ((string)row["OPTIONS"]).Split(',');
                field.DisplayValue = ((string)row["OPTIONS"]).Split(',');
                field.Id = (int)row["ID"];
                field.IsRequired = (bool)row["REQUIRED"];
                field.Label = (string)row["LABEL"];
                // TYPE is unboxed as a short before the enum cast, so the column must come back as
                // a 16-bit integer or the unboxing throws.
                field.Type = (CustomFieldType)((short)row["TYPE"]);

                // DEFAULT_VALUE is the only column allowed to be DBNull; it becomes an empty
                // string, which SaveCustomFieldsForWorkItem later compares against.
                if (row["DEFAULT_VALUE"] == System.DBNull.Value)
                {
                    field.DefaultValue = String.Empty;
                }
                else
                {
                    field.DefaultValue = (string)row["DEFAULT_VALUE"];
                }


                fields.Add(field);
            }

            return fields;
        }

        /// <summary>
        /// Collects the definitions of a category and of each category in its ancestry, in the
        /// order the ancestry rows come back. Identifier 0 skips both lookups and yields an empty
        /// list.
        /// </summary>
        public static List<CustomField> GetCustomFieldsForCategory(int categoryIdentifier)
        {
            DataSet dsCustomFields = new DataSet();
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                if (categoryIdentifier != 0)
                {
                    //get the ancestry
                    DataSet categoryAncestory = null;
                    using (CategoryProxyService proxyCategory = new CategoryProxyService())
                    {
                        categoryAncestory = proxyCategory.GetCategoryAncestory(categoryIdentifier);
                    }

                    if (categoryAncestory != null && categoryAncestory.Tables["CATEGORIES"].Rows.Count > 0)
                    {

                        foreach (DataRow row in categoryAncestory.Tables["CATEGORIES"].Rows)
                        {
                            DataSet ds = proxy.GetCustomFieldsForCategory((int)row["ID"]);

                            // Each copy is named from the current table count because a DataSet
                            // refuses two tables with the same name. Copy is needed because the
                            // table already belongs to the proxy's DataSet. Three ancestors
                            // produce Table_0, Table_1 and Table_2.
                            ds.Tables[0].TableName = "Table_" + dsCustomFields.Tables.Count.ToString();
                            dsCustomFields.Tables.Add(ds.Tables[0].Copy());
                        }
                    }
                }              
            }

             var fields = new List<CustomField>();

            // Tables is never null on a new DataSet, so this returns early only when no table was
            // added.
            if ((dsCustomFields.Tables == null) || (dsCustomFields.Tables.Count < 1))
                return fields;

            //Else add it
            foreach (DataTable dt in dsCustomFields.Tables)
            {
                // Rows from every table go into one flat list with no check for repeated ids.
                foreach (DataRow row in dt.Rows)
                {
                    var field = new CustomField();
                    field.Options = ((string)row["OPTIONS"]).Split(',');
                    field.DisplayValue = ((string)row["OPTIONS"]).Split(',');
                    field.Id = (int)row["ID"];
                    field.IsRequired = (bool)row["REQUIRED"];
                    field.Label = (string)row["LABEL"];
                    field.Type = (CustomFieldType)((short)row["TYPE"]);

                    if (row["DEFAULT_VALUE"] == System.DBNull.Value)
                    {
                        field.DefaultValue = String.Empty;
                    }
                    else
                    {
                        field.DefaultValue = (string)row["DEFAULT_VALUE"];
                    }


                    fields.Add(field);
                }
            }

            return fields;
        }


        /// <summary>
        /// Saves the non-empty values of the given fields for one work item and returns a summary
        /// of those that differ from their DefaultValue. Null values, whitespace-only values and
        /// the dropdown value "-1" stay out of the table, so they are neither saved nor reported.
        /// </summary>
        public static string SaveCustomFieldsForWorkItem(List<CustomField> fields, string workItemNumber, int workItemID, CustomCollectionType customCollectionType)
        {
            DataSet ds = new DataSet();

            DataTable dt = new DataTable();
            DataRow dr = null;
            StringBuilder sbChanges = new StringBuilder();

            dt.Columns.Add("ID_FIELD", Type.GetType("System.Int32"));
            dt.Columns.Add("DATA", Type.GetType("System.String"));
            int customFieldCounter = 0;
            foreach (CustomField field in fields)
            {
                // The counter goes up before the skip checks so it always equals the field's
                // position in the list, which the newline test below relies on.
                customFieldCounter++;
                if (field.DataValue == null) continue;
                if (field.Type == CustomFieldType.DROPDOWN &&
                    field.DataValue == "-1") continue;
                if (field.DataValue.Trim() == "") continue;

                dr = dt.NewRow();
                dr["ID_FIELD"] = field.Id;
                dr["DATA"] = field.DataValue;
                // DefaultValue serves as the earlier value, so a default that came from DBNull
                // shows as an empty From. The label and both values are HTML-encoded because the
                // summary contains bold tags. Each entry ends in a newline unless it belongs to
                // the last field: with three changed fields, entries one and two end in a newline
                // and the third does not.
                if (field.DataValue != field.DefaultValue)
                {
                    sbChanges.AppendFormat("Changed custom field {0} <b>From:</b> {1} <b>To:</b> {2}.{3}", System.Net.WebUtility.HtmlEncode(field.Label), System.Net.WebUtility.HtmlEncode(field.DefaultValue), System.Net.WebUtility.HtmlEncode(field.DataValue), customFieldCounter == fields.Count ? string.Empty : Environment.NewLine);
                }
                dt.Rows.Add(dr);
            }

            ds.Tables.Add(dt);

            // The summary is returned only after UpdateCustomFieldValues completes, so a failing
            // update throws instead of returning it.
            using (CustomFieldProxyService proxy = new CustomFieldProxyService())
            {
                proxy.UpdateCustomFieldValues(workItemNumber, customCollectionType, ds, workItemID);
                return sbChanges.ToString();
            }
        }
    }

    /// <summary>
    /// Serializable holder for one custom field. GetCustomFieldsForWorkItem fills it as a value;
    /// the definition reads fill Options, Type, IsRequired and DefaultValue.
    /// </summary>
    [Serializable()]
    public class CustomField
    {
        private int id;
        private string label;
        private CustomFieldType type;
        private bool isRequired;
        private string[] displayValue;
        private string[] options;
        private string dataValue;
        private string defaultValue;

        public CustomField()
        {

        }

        public int Id { get { return id; } set { id = value; } }
        public string Label { get { return label; } set { label = value; } }
        public CustomFieldType Type { get { return type; } set { type = value; } }
        public bool IsRequired { get { return isRequired; } set { isRequired = value; } }
        public string[] DisplayValue { get { return displayValue; } set { displayValue = value; } }
        public string[] Options { get { return options; } set { options = value; } }
        public string DataValue { get { return dataValue; } set { dataValue = value; } }
        public string DefaultValue { get { return defaultValue; } set { defaultValue = value; } }
    }

    [Serializable()]
    public class ServiceCatalogCustomField
    {
        private int _entryIdentifier;
        private int _categoryIdentifier;
        private bool _isChange;
        private bool _isPurchase;
        private bool _requiredCompleted;


        public int EntryIdentifier { get { return _entryIdentifier; } set { _entryIdentifier = value; } }
        public int CategoryIdentifier { get { return _categoryIdentifier; } set { _categoryIdentifier = value; } }
        public string CategoryString { get { return _categoryString; } set { _categoryString = value; } }
        public List<CustomField> CustomFields { get { return _customFields; } set { _customFields = value; } }
        public bool IsChange { get { return _isChange; } set { _isChange = value; } }
        public bool IsPurchase { get { return _isPurchase; } set { _isPurchase = value; } }
        public bool RequiredCompleted { get { return _requiredCompleted; } set { _requiredCompleted = value; } }

        /// <summary>
        /// Field initializers give CategoryString an empty string and CustomFields an empty list
        /// when the parameterless constructor is used; the other constructors overwrite both with
        /// whatever they receive, null included.
        /// </summary>
        private string _categoryString = string.Empty;
        private List<CustomField> _customFields = new List<CustomField>();
        public ServiceCatalogCustomField()
        {
        }

        public ServiceCatalogCustomField(int entryIdentifier, int categoryIdentifier, string categoryString, List<CustomField> customFields, bool isChange, bool isPurchase, bool requiredCompleted)
        {
            this.EntryIdentifier = entryIdentifier;
            this.CategoryIdentifier = categoryIdentifier;
            this.CategoryString = categoryString;
            this.CustomFields = customFields;
            this.IsChange = isChange;
            this.IsPurchase = isPurchase;
            this.RequiredCompleted = requiredCompleted;
        }

        /// <summary>
        /// Copies another instance's values, but CustomFields is assigned by reference, so both
        /// instances share one list and its CustomField objects.
        /// </summary>
        public ServiceCatalogCustomField(ServiceCatalogCustomField sccf)
        {
            this.EntryIdentifier = sccf.EntryIdentifier;
            this.CategoryIdentifier = sccf.CategoryIdentifier;
            this.CategoryString = sccf.CategoryString;
            this.CustomFields = sccf.CustomFields;
            this.IsChange = sccf.IsChange;
            this.IsPurchase = sccf.IsPurchase;
            this.RequiredCompleted = sccf.RequiredCompleted;
        }
    }
}
