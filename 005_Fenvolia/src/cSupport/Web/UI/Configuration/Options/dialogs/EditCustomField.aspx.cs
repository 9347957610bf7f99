/*
 * Code-behind for a dialog that adds, edits or deletes one custom field through
 * CustomFieldProxyService. On the first request, Page_Load reads TYPE, COLLECTION_ID, ID and
 * IsForIncident from the query string. It then fills the row list and the EUD checkbox list, and
 * for an existing field it loads the stored values into the controls. The field ID goes into the
 * hidden txtID, so on postback Page_Load restores m_intID before the click handlers read it.
 * Submit_OnClick turns the controls back into a CustomFieldData and saves it, and
 * btnDeleteEntry_OnClick deletes by that ID.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	public partial class EditCustomField : LicensedPageBase
	{
		/// <summary>
		/// ID of the field being edited, where 0 means a new field; it is rebuilt on every request,
		/// from the query string on first load and from txtID on postback.
		/// </summary>
		private int m_intID;
		/// <summary>
		/// Taken from COLLECTION_ID, but replaced by the service's default collection for the
		/// collection types listed in Page_Load and Submit_OnClick.
		/// </summary>
		private int m_CollectionID;
		/// <summary>
		/// Stays NONE when TYPE is absent; the cast does not check that the parsed number is a
		/// defined enum value.
		/// </summary>
		private CustomCollectionType m_collectionType = CustomCollectionType.NONE;

		protected void Page_Load(object sender, EventArgs e)
		{
			lblCurrencySymbol.Text = NumberFormatInfo.CurrentInfo.CurrencySymbol;

			// Int32.Parse throws FormatException if TYPE or COLLECTION_ID is present but not a
			// whole number.
			if (Request.QueryString["TYPE"] != null)
			{
				m_collectionType = (CustomCollectionType)Int32.Parse(Request.QueryString["TYPE"]);
			}

			if (Request.QueryString["COLLECTION_ID"] != null)
			{
				m_CollectionID = Int32.Parse(Request.QueryString["COLLECTION_ID"]);
			}

			// Only the presence of IsForIncident matters, not its value; it also decides whether
			// Submit_OnClick reads the Required on Close choice.
			if (Request.QueryString["IsForIncident"] != null)
			{
				lblRequiredOnSave.Text = "Required on Save:";

				phRequiredOnClose.Visible = true;
			}

			if (this.Page.IsPostBack)
			{
				if (txtID.Value != "")
				{
					m_intID = Int32.Parse(txtID.Value);
				}
			}
			else
			{
                using (CustomFieldProxyService dataProxy = new CustomFieldProxyService())
				{
					// For these collection types the service's default collection ID overrides any
					// COLLECTION_ID from the query string.
					if ((m_collectionType == CustomCollectionType.INCIDENTS ||
						m_collectionType == CustomCollectionType.CUSTOMERS ||
						m_collectionType == CustomCollectionType.KNOWLEDGE_ENTRY ||
						m_collectionType == CustomCollectionType.ASSETS ||
						m_collectionType == CustomCollectionType.COMPANIES ||
						m_collectionType == CustomCollectionType.PROBLEMS ||
						m_collectionType == CustomCollectionType.CHANGES ||
						m_collectionType == CustomCollectionType.PURCHASES ||
						m_collectionType == CustomCollectionType.SERVICE_CONTRACTS ||
						m_collectionType == CustomCollectionType.CONFIGURATION_ITEMS))
					{
						m_CollectionID = dataProxy.GetDefaultCustomFieldCollectionID(m_collectionType);
					}

					using (ConfigEUDProxyService eudProxy = new ConfigEUDProxyService())
					{
						uxCheckBoxList_EudAccess.DataSource = eudProxy.GetConfigView();
						uxCheckBoxList_EudAccess.DataBind();
					}
					// The count sizes the row list: a new field gets count + 1 positions so it can
					// go after every existing field, while an edited one gets count positions.
					int fieldsInCollection = dataProxy.GetCountOfCustomFieldsInCollectionID(m_CollectionID);
					
					string fieldID = Request.QueryString["ID"];
					if (fieldID == null || fieldID == "0")
					{
						//
						// No field specified, we are adding a new field.
						// Fill in the ddlRow Combo.
						// 
						PopulateRowsList(fieldsInCollection + 1);

						// A new field starts with every EUD checked; an edited field starts with
						// none, and LoadFieldValues checks only those with stored access.
						foreach (ListItem itemToCheck in uxCheckBoxList_EudAccess.Items) {
							itemToCheck.Selected = true;
						}
					}
					else
					{
						//
						// Fill in the fields for the current CustomField we are editing.
						// Fill in rows as well.
						//

						// ID = 0 for Add.
						if (fieldID != "0")
						{
							// Rows must exist before LoadFieldValues, which selects the stored POS
							// among them.
							PopulateRowsList(fieldsInCollection);

							txtID.Value = fieldID;
							m_intID = Int32.Parse(fieldID);
							LoadFieldValues(dataProxy);
							idDeleteButton.Visible = true;
						}
					}

					//
					// Check if we're supposed to show the panel for EUD access.
					// This is the only time.
					//
					if (SysConfig.Global.EUDEnabled)
					{
						// The customer access panel is shown only when EUD is enabled and the
						// field is for knowledge entries or assets, or for incidents opened with
						// IsForIncident.
						if ((m_collectionType == CustomCollectionType.KNOWLEDGE_ENTRY ||
							 m_collectionType == CustomCollectionType.ASSETS) ||
							(m_collectionType == CustomCollectionType.INCIDENTS && Request.QueryString["IsForIncident"] != null))
						{
							uxPlaceHolder_AvailableToCustomers.Visible = true;
						}
					}
                }
			}
		}

		//
		// Populate the Row Specifier List with maxNumberOfRows rows.
		//
		private void PopulateRowsList(int maxNumberOfRows)
		{
			// Adds items 1 to maxNumberOfRows and selects the last; for example, 3 gives 1, 2, 3
			// with 3 selected, and 0 adds nothing and selects nothing.
			ListItem sel = null;
			for (int i = 1; i <= maxNumberOfRows; i++)
			{
				sel = new ListItem(i.ToString(), i.ToString());
				ddlRow.Items.Add(sel);
			}
			if (sel != null)
			{
				sel.Selected = true;
			}
		}

		//
		// Fill in ALL of our data fields with the specified CustomField's data.
		//
		private void LoadFieldValues(CustomFieldProxyService dataProxy)
		{
			if (m_intID != 0)
			{
				System.Data.DataSet dataSet = dataProxy.GetCustomFieldByID(m_intID);

				// If no row comes back the controls stay blank, but the EUD checkboxes below are
				// still set from the stored access list.
				if (dataSet.Tables[0].Rows.Count > 0)
				{
					//
					// Fill in the explicit fields.
					//
					System.Data.DataRow row = dataSet.Tables[0].Rows[0];

					SetSelectedListItem(ddlRow, row["POS"].ToString());

					txtLabel.Text = row["LABEL"].ToString();
					// ddlType is set first because FillDefaultFieldControl and
					// SetDefaultValueForCustomField both branch on its selected value.
					SetSelectedListItem(ddlType, row["TYPE"].ToString());
					txtOptions.Text = row["OPTIONS"].ToString();
					// A space is added after each comma for display, and Submit_OnClick strips it
					// again; for example, "A,B" shows as "A, B".
					txtOptions.Text = txtOptions.Text.Replace(",", ", ");
					rbRequiredOnSave.SelectedIndex = ((bool)row["REQUIRED"]) ? 0 : 1;
					rbRequiredOnClose.SelectedIndex = ((bool)row["REQUIRED_ON_CLOSE"]) ? 0 : 1;
					uxRadioButtonList_AvailableToCustomers.SelectedIndex = ((bool)row["AVAILABLE_TO_CUSTOMERS"]) ? 0 : 1;

					// Items are built from the spaced text, so "A, B" yields "A" and " B", which
					// is why matching and saving use TrimStart; the list must be filled before the
					// default is selected in it.
					FillDefaultFieldControl(txtOptions.Text);
					SetDefaultValueForCustomField(row["DEFAULT_VALUE"].ToString().TrimEnd());
				}

				// Set EUD Checkboxes
				dataSet = dataProxy.GetEudsWithAccess(m_intID);
				foreach (System.Data.DataRow row in dataSet.Tables[0].Rows)
				{
					ListItem eudRow = uxCheckBoxList_EudAccess.Items.FindByValue(row["ID_CONFIG_EUD"].ToString());
					if (eudRow != null) {
						eudRow.Selected = true;
					}
				}
			}
		}

		private void FillDefaultFieldControl(string options)
		{
			char[] delimiter = new char[] { ',' };
			// Splits on commas only, and entries that are empty or only spaces are skipped; for
			// example, "A, ,B" gives "A" and "B".
			string[] optionsValues = options.Split(delimiter);

			if (ddlType.SelectedValue == "2" || ddlType.SelectedValue == "5")//Selection, State select 
			{
				// "Select" stands for no default; GetDefaultValueForCustomField turns it back into
				// an empty string.
				ddlDefaultValue.Items.Add("Select");
				for (int option = 0; option < optionsValues.Length; option++)
				{
					if (optionsValues[option].TrimStart().Length > 0)
						ddlDefaultValue.Items.Add(optionsValues[option]);
				}
			}
			else if (ddlType.SelectedValue == "3" || ddlType.SelectedValue == "4")//Multi-selection, Muli-state
			{
				for (int option = 0; option < optionsValues.Length; option++)
				{
					if (optionsValues[option].TrimStart().Length > 0)
						lbDefaultValue.Items.Add(optionsValues[option]);
				}
			}
		}

		/// <summary>
		/// Helper function to set an item in a list box as selected, dependent upon its value.
		/// </summary>
		/// <param name="itemValueToSelect"></param>
		private void SetSelectedListItem(ListControl control, string itemValueToSelect)
		{
			ListItem foundItem;

			foundItem = control.Items.FindByValue(itemValueToSelect);

			// Clears the current selection first so that only the found item ends up selected;
			// when no item has the value, none is marked selected.
			control.SelectedItem.Selected = false;

			if (foundItem != null)
			{
				foundItem.Selected = true;
			}
		}

		private void SetDefaultValueForCustomField(string defaultValue)
		{
			if (defaultValue.Equals(String.Empty))
				return;

			if (ddlType.SelectedValue == "0")///Text
				txtDefaultValue.Text = defaultValue;
			if (ddlType.SelectedValue == "1")//Text Area
				txtAreaDefaultValue.Text = defaultValue;
			if (ddlType.SelectedValue == "8")//Number Only
				txtNumberOnlyDefaultValue.Text = defaultValue;
			// Only the checks from "9" on form one if-else chain; "0", "1" and "8" match none of
			// its branches, so each type fills at most one control.
			if (ddlType.SelectedValue == "9")//Currency
				txtCurrencyDefaultValue.Text = defaultValue;
			else if (ddlType.SelectedValue == "6" || ddlType.SelectedValue == "7")//Date & Date-Time
				txtDateTimeDefaultValue.Text = defaultValue;
			else if (ddlType.SelectedValue == "2" || ddlType.SelectedValue == "5")//Selection, State select 
			{
				// Every item that matches after TrimStart is selected, so a stored "B" or " B"
				// selects the item " B".
				for (int index = 0; index < ddlDefaultValue.Items.Count; index++)
				{
					if(ddlDefaultValue.Items[index].Text.TrimStart().Equals(defaultValue.TrimStart()))
						ddlDefaultValue.Items[index].Selected = true;
				}
			}
			else if (ddlType.SelectedValue == "3" || ddlType.SelectedValue == "4")//Multi-Selections, Multi-state
			{
				char[] delimiter = new char[] { ',' };
				// A multi-selection default is stored comma separated; for example, "A, B" splits
				// into "A" and " B", and each list item matching any part is selected.
				string[] defaultValues = defaultValue.Split(delimiter);
				
				for (int item = 0; item < lbDefaultValue.Items.Count; item++)
				{
					for(int defaultItem = 0; defaultItem  < defaultValues.Length; defaultItem++)
					{	
						if(lbDefaultValue.Items[item].Text.TrimStart().Equals(defaultValues[defaultItem].TrimStart()))
							lbDefaultValue.Items[item].Selected = true;
					}
				}
			}
			else if (ddlType.SelectedValue == "10") //Hyperlink
			{
				// Reverses the anchor built in GetDefaultValueForCustomField. For <a href="u"
				// target="_blank">t</a>, the URL is "u", read between href=" and the next quote,
				// and the text is "t", read between the first > and the next <; both are
				// HTML-decoded.
				int startIndex = defaultValue.IndexOf("href=\"") + 6;
				int endIndex = defaultValue.IndexOf("\"", startIndex);
				string url = defaultValue.Substring(startIndex, endIndex - startIndex);

				startIndex = defaultValue.IndexOf(">") + 1;
				endIndex = defaultValue.IndexOf("<", startIndex);
				string text = defaultValue.Substring(startIndex, endIndex - startIndex);

				txtDefaultUrlValue.Text = HttpUtility.HtmlDecode(url);
				txtDefaultTextValue.Text = HttpUtility.HtmlDecode(text);
			}
		}

		private string GetDefaultValueForCustomField()
		{
			string defaultValue = "";

			if (ddlType.SelectedValue == "0")//Text
				defaultValue = txtDefaultValue.Text;
			else if (ddlType.SelectedValue == "1")//Text Area
				defaultValue = txtAreaDefaultValue.Text;
			else if (ddlType.SelectedValue == "8")//Number Only
				defaultValue = txtNumberOnlyDefaultValue.Text;
			else if (ddlType.SelectedValue == "9")//Currency
				defaultValue = txtCurrencyDefaultValue.Text;
			else if (ddlType.SelectedValue == "2" || ddlType.SelectedValue == "5")//Selection, State select
			{
				// Reads the posted value by control name; apart from the "Select" placeholder,
				// carriage returns and the leading space left by the spaced option text are
				// removed.
				defaultValue = Request["ddlDefaultValue"];
				if (defaultValue.Equals("Select"))
					defaultValue = null;
				else
					defaultValue = defaultValue.Replace("\r", "").TrimStart();
			}
			else if (ddlType.SelectedValue == "3" || ddlType.SelectedValue == "4")//Multi Selections, Multi-state
			{
				// For a multi-select list the form collection joins the selected values with
				// commas, so "A" and " B" give "A, B"; the value is null when nothing is selected.
				defaultValue = Request["lbDefaultValue"];
				if (defaultValue != null)
				{
					defaultValue = defaultValue.Replace("\r", "");
				}
			}
			else if (ddlType.SelectedValue == "6" || ddlType.SelectedValue == "7")//Date & Date-Time
				defaultValue = txtDateTimeDefaultValue.Text;
			else if (ddlType.SelectedValue == "10")//Hyperlink
				defaultValue = "<a href=\"" + HttpUtility.HtmlEncode(txtDefaultUrlValue.Text) + "\" target=\"_blank\">" + HttpUtility.HtmlEncode(txtDefaultTextValue.Text) + "</a>";

			// Null from a placeholder or an empty selection becomes an empty string, so the caller
			// can call Trim on the result.
			if (defaultValue == null)
			{
				defaultValue = "";
			}

			return defaultValue;
		}

		/// <summary>
		/// Called when the submit button in the form is clicked.
		/// </summary>
		protected void Submit_OnClick(object sender, EventArgs e)
		{
			//
			// Set up a new CustomField data object for its data to get put into the system.
			//
			CustomFieldData data = new CustomFieldData();

            using (CustomFieldProxyService dataProxy = new CustomFieldProxyService())
            {
                data.Type = (CustomFieldType)Int32.Parse(ddlType.SelectedItem.Value);
                data.DefaultValue = GetDefaultValueForCustomField();

                // A non-empty date default must parse with DateTime.Parse under the current
                // culture; otherwise an alert is registered and nothing is saved.
                if (data.Type == CustomFieldType.DATE || data.Type == CustomFieldType.DATETIME)
                {
                    if (data.DefaultValue.Trim() != string.Empty)
                    {
                        try
                        {
                            DateTime.Parse(data.DefaultValue);
                        }
                        catch
                        {
                            string javascript = "<script type=\"text/javascript\" language=\"JavaScript\">alert(\'Default Value must be a valid ";
                            if (data.Type == CustomFieldType.DATE)
                            {
                                javascript += "Date.\')</script>";
                            }
                            else
                            {
                                javascript += "Date Time.\')</script>";
                            }
                            Page.ClientScript.RegisterClientScriptBlock(GetType(), "invalidDateJS", javascript);
                            return;
                        }
                    }
                }

                if (txtID.Value != "" || txtID.Value != "0")
                {
                    data.ID = m_intID;
                }
                data.Label = txtLabel.Text;
                data.RequiredOnSave = (rbRequiredOnSave.SelectedItem.Value == "1");
                // Required on Close is read only when its panel is shown, that is when
                // IsForIncident was in the query string.
                if (phRequiredOnClose.Visible)
                {
                    data.RequiredOnClose = (rbRequiredOnClose.SelectedItem.Value == "1");
                }
                else
                {
                    data.RequiredOnClose = false;
                }

                data.Row = Int32.Parse(ddlRow.SelectedItem.Value);

                //Set up EUDS with access.
                foreach (ListItem listItem in uxCheckBoxList_EudAccess.Items)
                {
                    if (listItem.Selected)
                    {
                        data.EudsWithAccessIds.Add(Int32.Parse(listItem.Value));
                    }
                }

                // Available to customers.
                data.AvailableToCustomers = (uxRadioButtonList_AvailableToCustomers.SelectedIndex == 0) && (data.EudsWithAccessIds.Count > 0);

                //
                // Set our Options for this data object if we're using them.
                //
                // The types whose default is chosen from the options (FillDefaultFieldControl).
                if
                (
                    data.Type == CustomFieldType.LISTBOX ||
                    data.Type == CustomFieldType.DROPDOWN ||
                    data.Type == CustomFieldType.CHECKBOX
                    ||
                    data.Type == CustomFieldType.RADIO
                )
                {
                    string optionsValues;

                    // Normalising "A\r\nB, C,,D," goes like this: each \r\n pair becomes a comma
                    // ("A,B, C,,D,"), spaces beside commas go ("A,B,C,,D,"), doubled commas
                    // collapse ("A,B,C,D,"), and the trailing comma is dropped, giving "A,B,C,D".
                    optionsValues = txtOptions.Text;
                    //
                    // First, take out any newline entries.
                    //
                    if (optionsValues.IndexOf("\n") >= 0)
                    {
                        optionsValues = optionsValues.Replace("\r\n", ",");
                    }

                    //
                    // Reset if there was one value before the newline ie, "") Empty, "Test", "Test1\r\nTest2"
                    //
                    while (optionsValues.Contains(", "))
                    {
                        // Loops because one pass can leave a new match; for example, a comma
                        // followed by two spaces still holds ", " after one Replace.
                        optionsValues = optionsValues.Replace(", ", ",");
                    }
                    //
                    // Check for leading and trailing spaces
                    // Check for two adjacent delimiters eg: "Test,,Test1"
                    //
                    while (optionsValues.Contains(" ,"))
                    {
                        optionsValues = optionsValues.Replace(" ,", ",");
                    }
                    while (optionsValues.Contains(",,"))
                    {
                        optionsValues = optionsValues.Replace(",,", ",");
                    }

                    //
                    // Check if we're leaving a trailing delimiter.( INC-3441 )
                    //
                    if (optionsValues.Length > 0 && optionsValues[optionsValues.Length - 1] == ',')
                    {
                        // A single removal is enough here because doubled commas have already
                        // collapsed.
                        optionsValues = optionsValues.Remove(optionsValues.Length - 1, 1);
                    }

                    data.Options = optionsValues;
                }
                else
                {
                    data.Options = String.Empty;
                }
                
                try
                {
                    // The collection is resolved again because fields set during the first load
                    // are gone on this postback's new page instance; other types keep the
                    // COLLECTION_ID value, or 0.
                    if (m_collectionType == CustomCollectionType.INCIDENTS ||
                        m_collectionType == CustomCollectionType.CUSTOMERS ||
                        m_collectionType == CustomCollectionType.KNOWLEDGE_ENTRY ||
                        m_collectionType == CustomCollectionType.ASSETS ||
                        m_collectionType == CustomCollectionType.COMPANIES ||
                        m_collectionType == CustomCollectionType.PROBLEMS ||
                        m_collectionType == CustomCollectionType.CHANGES ||
                        m_collectionType == CustomCollectionType.PURCHASES ||
                        m_collectionType == CustomCollectionType.SERVICE_CONTRACTS ||
                        m_collectionType == CustomCollectionType.CONFIGURATION_ITEMS)
                    {
                        m_CollectionID = dataProxy.GetDefaultCustomFieldCollectionID(m_collectionType);
                    }
                    data.CollectionID = m_CollectionID;
                    // The value SaveCustomField returns goes into the hidden txtCustFieldCollID so
                    // it reaches the page rendered after the postback.
                    txtCustFieldCollID.Value = dataProxy.SaveCustomField(data, m_collectionType).ToString();
                }
                catch (DuplicateEntryException exc)
                {
                    // Apostrophes become %27 so they cannot end the single-quoted script string,
                    // and unescape restores them for the alert; for example, it's becomes it%27s.
                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "duplicateEntryJS",
                        "<script type=\"text/javascript\" language=\"JavaScript\">alert(unescape(\'" + exc.Message.Replace("'", "%27") + "\'))</script>");
                    return;
                }
            }

			// Registered only after a save that passed date validation and hit no duplicate, since
			// both failure paths return first.
			Page.ClientScript.RegisterStartupScript(GetType(), "finishOK",
				"<script type=\"text/javascript\" language=\"JavaScript\">finishOK();</script>");
		}

		protected void btnDeleteEntry_OnClick(object Source, EventArgs e)
		{
            using (CustomFieldProxyService dataProxy = new CustomFieldProxyService())
            {
                // m_intID comes from txtID during Page_Load on this postback; when it is 0,
                // nothing is deleted and finishDelete is not registered.
                if (m_intID != 0)
                {
                    dataProxy.DeleteCustomField(m_intID);
                    Page.ClientScript.RegisterStartupScript(GetType(), "finishDelete",
                        "<script type=\"text/javascript\" language=\"JavaScript\">finishDelete();</script>");
                }
            }
		}
	}
}
