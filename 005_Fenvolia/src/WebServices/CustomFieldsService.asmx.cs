/*
 * Exposes custom fields to web service callers. It reads field definitions and stored values from
 * proxy and domain services as DataSets, then turns the table rows into CustomField objects
 * gathered in a CustomFieldCollection. Every read method keeps only rows whose
 * AVAILABLE_TO_CUSTOMERS column is true, and returns an empty collection rather than null when no
 * rows come back. Saving runs the other way, packing field ids and values into a two-column table
 * for the proxy service. CustomFieldCollection and CustomField carry their own ISerializable
 * logic, storing entries under string keys that their matching constructors read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using System.Runtime.Serialization;

namespace Fenvolia.WebServices
{
	/// <summary>
	/// Provides access to custom fields.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
    public class CustomFieldsService : System.Web.Services.WebService
	{
		#region Methods
		
		#region GetCustomFieldsForWorkItem
		/// <summary>
		/// Picks the data source by collection type, and each branch asks a different service for
		/// the work item's custom field values with the caller's eudId. A collection type with no
		/// case leaves data null, which falls through to the empty result below.
		/// </summary>
		[WebMethod(Description="Obtains a collection of custom fields containing values on the specified change.")]
		public Fenvolia.WebServices.CustomFieldCollection GetCustomFieldsForWorkItem(int workItemID, CustomCollectionType customCollectionType, int eudId)
		{
			DataSet data = null;
			switch (customCollectionType)
			{
				case CustomCollectionType.CHANGES :
					data = Fenvolia.cSupport.Services.ChangeService.GetCustomFieldsForChange(new Change(workItemID), eudId);
					break;

				case CustomCollectionType.INCIDENTS :
                    // The incident proxy is created for this one call and disposed right after the
                    // query, so it does not outlive the branch.
                    IncidentProxyService incidentService = new IncidentProxyService();
					data = incidentService.GetCustomFieldsForIncident(workItemID, eudId);
                    incidentService.Dispose();
					break;

				case CustomCollectionType.PROBLEMS :
					data = Fenvolia.cSupport.Services.ProblemService.GetCustomFieldsForProblem(new Problem(workItemID), eudId);
					break;

				case CustomCollectionType.PURCHASES :
					data = Fenvolia.cSupport.Services.PurchaseService.GetCustomFieldsForPurchase(new Purchase(workItemID), eudId);
					break;

				case CustomCollectionType.SERVICE_CONTRACTS :
					data = Fenvolia.cSupport.Services.ServiceContractService.GetCustomFieldsForServiceContract(new ServiceContract(workItemID), eudId);
					break;
					
				case CustomCollectionType.KNOWLEDGE_ENTRY :
					data = Fenvolia.cSupport.Services.KnowledgeEntryService.GetCustomFieldsForKnowledgeEntry(new KnowledgeEntry(workItemID), eudId);
					break;
			}
            Fenvolia.WebServices.CustomFieldCollection cstFlds = new Fenvolia.WebServices.CustomFieldCollection();
            // Any missing level, from a null DataSet down to a first table with no rows, yields an
            // empty collection; only the first table is ever read.
            if (data == null || data.Tables == null || data.Tables.Count < 1 || data.Tables[0].Rows == null || data.Tables[0].Rows.Count < 1)
			{
				return cstFlds;
			}

            Fenvolia.WebServices.CustomField cfld = null;
			foreach (DataRow row in data.Tables[0].Rows)
			{
				// The unboxing casts need a non-null boolean here, strings in DATA and LABEL and
				// an int in ID; a DBNull in any of them throws InvalidCastException.
				if ((bool)row["AVAILABLE_TO_CUSTOMERS"])
				{
					cfld = new Fenvolia.WebServices.CustomField();
					// Only the stored value, id and label are filled; Options, Type and the other
					// definition properties keep their defaults in this method.
					cfld.DataValue = (string)row["DATA"];
					cfld.Id = (int)row["ID"];
					cfld.Label = (string)row["LABEL"];
					cstFlds.Add(cfld);
				}
			}
			return cstFlds;
		}
		#endregion

		#region Methods that get custom field data

		#region GetCustomFieldDefinitions
		/// <summary>
		/// Returns every customer-visible field definition in a collection type, with options,
		/// required flag, type and default value, but without stored values.
		/// </summary>
		[WebMethod(Description="Obtains a collection of custom fields.")]
		public Fenvolia.WebServices.CustomFieldCollection GetCustomFieldDefinitions (CustomCollectionType customCollectionType, int eudId)
		{
            CustomFieldProxyService service = new CustomFieldProxyService();
			DataSet data = service.GetCustomFieldsInCollection(customCollectionType, eudId);
            service.Dispose();
            Fenvolia.WebServices.CustomFieldCollection cstFlds = new Fenvolia.WebServices.CustomFieldCollection();
            if (data.Tables == null || data.Tables.Count < 1 || data.Tables[0].Rows == null || data.Tables[0].Rows.Count < 1)
			{
				return cstFlds;
			}
			Fenvolia.WebServices.CustomField cfld;
			
			foreach (DataRow row in data.Tables[0].Rows)
			{
				if ((bool)row["AVAILABLE_TO_CUSTOMERS"])
				{
					cfld = new Fenvolia.WebServices.CustomField();
					// OPTIONS is a comma-separated list split twice, so Options and DisplayValue
					// hold equal but separate arrays; for example "Low,Medium,High" gives three
					// elements in each, and an empty string gives one empty element.
					cfld.Options = ((string)row["OPTIONS"]).Split(',');
					cfld.DisplayValue = ((string)row["OPTIONS"]).Split(',');
					cfld.Id = (int)row["ID"];
					cfld.IsRequired = (bool)row["REQUIRED"];
					cfld.Label = (string)row["LABEL"];
					// TYPE is unboxed as a short before the enum cast, so the column must hold a
					// 16-bit integer; any other stored type throws InvalidCastException.
					cfld.Type = (CustomFieldType)(short)row["TYPE"];
					// A null default in the database becomes an empty string, so DefaultValue is
					// never null for fields built here.
					cfld.DefaultValue = row["DEFAULT_VALUE"] == System.DBNull.Value ? string.Empty : (string)row["DEFAULT_VALUE"];
					cstFlds.Add(cfld);
				}
			}
			return cstFlds;
		}
		#endregion

		#region GetCustomFieldsForCategory
		/// <summary>
		/// This overload always includes the category's ancestors by passing true to the
		/// three-argument version.
		/// </summary>
		[WebMethod(Description="Obtains a collection of custom fields associated with a category.")]
		public Fenvolia.WebServices.CustomFieldCollection GetCustomFieldsForCategory (int categoryIdentifier, int eudId)
		{
			return GetCustomFieldsForCategory(categoryIdentifier, eudId, true);
		}

		/// <summary>
		/// MessageName gives this overload its own SOAP operation name, because two web methods
		/// cannot be exposed under the same name.
		/// </summary>
		[WebMethod(Description="Obtains a collection of custom fields associated with a category.", MessageName="GetCustomFieldsForCategoryAndAncestors")]
		public Fenvolia.WebServices.CustomFieldCollection GetCustomFieldsForCategory (int categoryIdentifier, int eudId, bool includeAncestors)
		{
			DataSet dataSet = new DataSet();
            using (CustomFieldProxyService customFieldService = new CustomFieldProxyService())
            {
                // With ancestors requested, a category id of zero skips every lookup and leaves
                // dataSet without tables, so an empty collection comes back.
                if (includeAncestors)
                {
                    if (categoryIdentifier != 0)
                    {
                        DataSet ancestory;
                        using (CategoryProxyService categoryService = new CategoryProxyService())
                        {
                            ancestory = categoryService.GetCategoryAncestory(categoryIdentifier);
                        }
                        if (ancestory != null && ancestory.Tables["CATEGORIES"].Rows.Count > 0)
                        {
                            DataSet currentSet;
                            foreach (DataRow row in ancestory.Tables["CATEGORIES"].Rows)
                            {
                                // Runs one query per category in the ancestry rows, in row order,
                                // so fields from every level end up in one DataSet.
                                currentSet = customFieldService.GetCustomFieldsForCategory((int)row["ID"], eudId);
                                // Tables in one DataSet need distinct names, so each table is
                                // named after the current table count; three ancestry rows give
                                // Table_0, Table_1 and Table_2.
                                currentSet.Tables[0].TableName = "Table_" + dataSet.Tables.Count.ToString();
                                // A DataTable can belong to only one DataSet, so a copy is added
                                // instead of the table that currentSet still owns.
                                dataSet.Tables.Add(currentSet.Tables[0].Copy());
                            }
                        }
                    }
                }
                else
                {
                    // Without ancestors, the service result replaces the empty DataSet created
                    // above.
                    dataSet = customFieldService.GetCustomFieldsForCategory(categoryIdentifier, eudId);
                }
            }
            Fenvolia.WebServices.CustomFieldCollection cfc = new Fenvolia.WebServices.CustomFieldCollection();

            if (dataSet.Tables == null || dataSet.Tables.Count < 1)
			{
				return cfc;
			}
			Fenvolia.WebServices.CustomField cfld;
			
			// Unlike the other read methods, every table is walked, so fields from all ancestor
			// categories are merged in table order.
			foreach (DataTable table in dataSet.Tables)
			{
				foreach (DataRow row in table.Rows)
				{
					if ((bool)row["AVAILABLE_TO_CUSTOMERS"])
					{
						cfld = new Fenvolia.WebServices.CustomField();
						cfld.Options = ((string)row["OPTIONS"]).Split(',');
						cfld.DisplayValue = ((string)row["OPTIONS"]).Split(',');
						cfld.Id = (int)row["ID"];
						cfld.IsRequired = (bool)row["REQUIRED"];
						cfld.Label = (string)row["LABEL"];
						cfld.Type = (CustomFieldType)(short)row["TYPE"];
						cfld.DefaultValue = row["DEFAULT_VALUE"] == DBNull.Value ? string.Empty : (string)row["DEFAULT_VALUE"];

						cfc.Add(cfld);
					}
				}
			}
			return cfc;
		}
		#endregion
		#endregion
		#region Methods that save custom field data

		/// <summary>
		/// Writes field values for a work item; the fields are filtered first and the survivors go
		/// to the proxy as one table.
		/// </summary>
		[WebMethod(Description="Saves custom field values for the specified workitem.")]
		public void SaveCustomFieldsForWorkItem(Fenvolia.WebServices.CustomField[] fields, string workItemNumber, int workItemID, CustomCollectionType customCollectionType)
		{
			DataSet dataSet = new DataSet();
			DataTable dataTable = new DataTable();
			DataRow newrow = null;

			// These column names and types are the shape UpdateCustomFieldValues receives:
			// ID_FIELD as Int32 and DATA as String.
			dataTable.Columns.Add("ID_FIELD",System.Type.GetType("System.Int32"));
			dataTable.Columns.Add("DATA",System.Type.GetType("System.String"));

			foreach(Fenvolia.WebServices.CustomField cfield in fields)
			{
				// Fields with a null value are dropped entirely. For example, field 5 with "abc",
				// field 6 with "  " and radio field 7 with "-1" leave a single row holding 5 and
				// "abc".
				if (cfield.DataValue != null)
				{
					// catch and remove all '-1' values for radio buttons
					if ((cfield.Type == CustomFieldType.RADIO) && (cfield.DataValue == "-1"))
					{
						//do nothing
					}
						// don't add '' data to the queue. If it's an update, we set the value to '' which overwrites stuff in the database
					else if (cfield.DataValue.Trim()!="")
					{
						
						newrow = dataTable.NewRow();
						newrow["ID_FIELD"] = cfield.Id;
						newrow["DATA"] = cfield.DataValue;
						dataTable.Rows.Add(newrow);
					}
				}
			}
			// The table is attached even when it has no rows, so the service is always called with
			// exactly one table.
			dataSet.Tables.Add(dataTable);
            // The proxy is created and disposed around the single update call.
            CustomFieldProxyService service = new CustomFieldProxyService();
			service.UpdateCustomFieldValues(workItemNumber, customCollectionType, dataSet,workItemID); 
            service.Dispose();


		}
		#endregion

		#endregion
	}

    //Support classes

    /// <summary>
    /// Provides a collection of <see cref="CustomField"/> objects.
    /// </summary>
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class CustomFieldCollection : CollectionBase, ISerializable
    {
        #region Methods

        #region CustomFieldCollection() Constructors

        /// <summary>
        /// Constructs an instance of <see cref="CustomFieldCollection"/> that is empty.
        /// </summary>
        public CustomFieldCollection()
        {
        }


        /// <summary>
        /// Constructs an instance of <see cref="CustomFieldCollection"/> that is initialized with an object.
        /// </summary>
        /// <param name="c">An instance of <see cref="CustomField"/> to be initially added to this collection.</param>
        public CustomFieldCollection(CustomField c)
        {
            this.Add(c);
        }
        #endregion

        #region CustomFieldCollection(SerializationInfo, StreamingContent) Constructor 
        /// <summary>
        /// Constructs an instance of <see cref="CustomFieldCollection"/> from serialization.
        /// </summary>
        /// <param name="info">Contains the data necessary to serialize this instance.</param>
        /// <param name="ctxt">Describes the source and destination of this serialized object.</param>
        public CustomFieldCollection(SerializationInfo info, StreamingContext ctxt)
        {
            // Reads as many entries as the SerializationInfo holds, under the keys CustomField0,
            // CustomField1 and so on that GetObjectData writes; the keys must run from zero
            // without gaps, or GetValue throws SerializationException.
            for (int i=0; i<info.MemberCount; i++)
            {
                this.List.Add((CustomField)info.GetValue("CustomField" + i, typeof(CustomField)));
            }
        }
        #endregion

        #region Add(CustomField)
        /// <summary>
        /// Adds an instance of <see cref="CustomField"/> to the end of this collection.
        /// </summary>
        /// <param name="obj">An instance of <see cref="CustomField"/> to be added to the end of this collection.</param>
        public virtual void Add(CustomField obj)
        {
            // Appending through List runs CollectionBase validation, which rejects a null element
            // with ArgumentNullException.
            this.List.Add(obj);
        }
        #endregion

        #region "this" Index Accessor
        /// <summary>
        /// Provides typed one-dimensional array access to this collection.
        /// </summary>
        public virtual CustomField this[int index]
        {
            get
            {
                // Casts the stored object back to CustomField; an index outside 0 to Count-1
                // throws ArgumentOutOfRangeException.
                return (CustomField)this.List[index];
            }
        }
        #endregion
        #endregion

        #region ISerializable Members

        #region GetObjectData()
        /// <summary>
        /// Provides serialization of object goes here.
        /// </summary>
        /// <param name="info">Contains the data needed to serialize this instance.</param>
        /// <param name="ctxt">Describes the source and destination of this serialized object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            for (int i=0; i<this.List.Count; i++)
            {
                // Each element is stored under its index, so three fields become CustomField0,
                // CustomField1 and CustomField2, which the serialization constructor reads back in
                // the same order.
                info.AddValue("CustomField" + i, (CustomField)this.List[i], typeof(CustomField));
            }
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Provides the fields for custom field attributes.
    /// </summary>
    [Serializable]
    [WebService(Namespace = "http://webservices.fenvolia.com")]
    public class CustomField : ISerializable
    {
        #region Fields
        private int id;
        private string label;
        private CustomFieldType type;
        private bool isRequired;
        /// <summary>
        /// The definition readers fill this from the same OPTIONS text as options.
        /// </summary>
        private string[] displayValue;
        private string[] options;
        /// <summary>
        /// The value saved on a work item; SaveCustomFieldsForWorkItem sends only non-blank values.
        /// </summary>
        private string dataValue;
        /// <summary>
        /// Set to an empty string rather than null when read from a database row without a default.
        /// </summary>
        private string defaultValue;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public CustomFieldType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Gets or sets the isRequired flag.
        /// </summary>
        public bool IsRequired
        {
            get { return isRequired; }
            set { isRequired = value; }
        }

        /// <summary>
        /// Gets or sets the display value.
        /// </summary>
        public string[] DisplayValue
        {
            get { return displayValue; }
            set { displayValue = value; }
        }

        /// <summary>
        /// Gets or sets the options.
        /// </summary>
        public string[] Options
        {
            get { return options; }
            set { options = value; }
        }

        /// <summary>
        /// Gets or sets the data value.
        /// </summary>
        public string DataValue
        {
            get { return dataValue; }
            set { dataValue = value; }
        }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public string DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }
        #endregion

        #region Methods

        #region CustomField() Constructor
        /// <summary>
        /// Constructs a new instance of <see cref="CustomField"/>.
        /// </summary>
        public CustomField()
        {
        }
        #endregion

        #region CustomField(SerializationInfo, StreamingContext) Constructor
        /// <summary>
        /// Constructs a new instance of <see cref="CustomField"/> using serialization.
        /// </summary>
        /// <param name="info">Contains the data necessary to serialize this instance.</param>
        /// <param name="ctxt">Describes the source and destination of this serialized object.</param>
        public CustomField(SerializationInfo info, StreamingContext ctxt)
        {
            // Each field is read by the key GetObjectData used. Lookup is by name, so the order of
            // calls need not match, but renaming a key on only one side breaks deserialization.
            this.id = (int)info.GetValue("Id", typeof(int));
            this.label = (string)info.GetValue("Label", typeof(string));
            this.type = (CustomFieldType)info.GetValue("Type", typeof(CustomFieldType));
            this.isRequired = (bool)info.GetValue("IsRequired", typeof(bool));
            this.displayValue = (string[])info.GetValue("DisplayValue", typeof(string[]));
            this.dataValue = (string)info.GetValue("DataValue", typeof(string));
            this.defaultValue = (string)info.GetValue("DefaultValue", typeof(string));
            this.options = (string[])info.GetValue("Options", typeof(string[]));
        }
        #endregion

        #region GetObjectData()
        /// <summary>
        /// Provides serialization of this instance.
        /// </summary>
        /// <param name="info">Contains the data necessary to serialize this instance.</param>
        /// <param name="ctxt">Describes the source and destination of this serialized object.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // The keys written here must stay in step with the serialization constructor.
            info.AddValue("Id", this.id);
            info.AddValue("Label", this.label);
            info.AddValue("Type", this.type);
            info.AddValue("IsRequired", this.isRequired);
            info.AddValue("DisplayValue", this.displayValue);
            info.AddValue("DataValue", this.dataValue);
            info.AddValue("Options", this.options);
            info.AddValue("DefaultValue", this.defaultValue);
        }
        #endregion
        #endregion
    }
}
