/*
 * Lets the user search existing companies, create a new one or choose no company, and passes the
 * result to a client selectCompany function. The first load shows only the choice row and hides
 * OK. It shows the add-new option only if the current rep holds the create role that matches the
 * source query value. Radio changes call DisplayCurrentViewSelection to switch which row and the
 * OK button are visible. OK either reports an empty choice or validates and saves a new company;
 * on a duplicate it stores the existing identifier in a hidden field and calls a client handler.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class SelectCompany : LicensedPageBase
    {
        
        #region Event Handlers

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                btnOK.Visible = false;
                uxtr_AddNewCompany.Visible = false;
                uxtr_ViewSelection.Visible = true;

                // determine visibility of ViewSelection_AddNewCompany
                if (Request.QueryString["source"] != null)
                {
                    string source = Request.QueryString["source"];

                    // "incident" and "change" check different roles. Any other source value sets
                    // neither branch, so addNewCompany keeps its markup visibility.
                    if (source == "incident")
                    {
                        addNewCompany.Visible = CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Create_New_From_Incident);

                    }
                    else if (source == "change")
                    {
                        addNewCompany.Visible = CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Create_New_From_Change);

                    }

                }
                else
                {
                    addNewCompany.Visible = CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Customer_Create_New);
                }
            }


            // Checked on every request, so the choice row stays hidden on postbacks too, whatever
            // the first load set.
            if (Request.QueryString["noNewCompany"] != null)
            {
                uxtr_ViewSelection.Visible = false;
            }

            
        }

        #endregion

        #region Control Event Handlers

        private const string EMAIL_ADDRESS_INVALID_MSG = "The specified email address is already used by another customer.  You may select the customer from the list or enter a different email address for the new customer.";
       

        /// <summary>
        /// Reads the list from ViewState once per request and caches it in _previousSearchFilters.
        /// When nothing of the right type is stored, a new empty list is put into ViewState, so
        /// items added to it later are saved with the page state.
        /// </summary>
        public List<EntityQuery.SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    if (ViewState["PreviousSearchFilters"] is List<EntityQuery.SearchFilter>)
                    {
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<EntityQuery.SearchFilter>;
                    }
                    else
                    {
                        _previousSearchFilters = new List<EntityQuery.SearchFilter>();
                        ViewState["PreviousSearchFilters"] = _previousSearchFilters;
                    }
                }
                return _previousSearchFilters;
            }
            set
            {
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

		protected void ViewSelection_CheckedChanged(object sender, System.EventArgs e)
		{
			// Recomputes the visible rows and OK button from the current radio states after each
			// change.
			DisplayCurrentViewSelection();
		}

		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			//check for NoCompany option first
			if(noCompany.Checked)
			{
				//No company, send empty info up
                this.Page.ClientScript.RegisterStartupScript(GetType(), "selectCompanyJS", "<script type=\"text/javascript\" language=\"JavaScript\">selectCompany('', '');</script>");
				return;
			}

            // Only an empty or all-space name is rejected; number, location and phone may be
            // empty.
            if (txtCompanyName.Text.Trim().Length == 0)
            {
                this.Page.ClientScript.RegisterStartupScript(GetType(), "ValidateCustomerJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('The Company Name is required.');</script>");
                return;
            }

			//create new company
			Company company = new Company();
			// A fresh Guid is set before saving, and company.Identifier is read after Save to
			// report the new company.
			company.Guid = System.Guid.NewGuid();
			
			//co info
			company.Name		= txtCompanyName.Text;
			company.Number		= txtCompanyNumber.Text;
			company.Location	= txtCompanyLocation.Text;
			company.Phone		= txtCompanyPhone.Text;
			
			try 
			{
				
				CompanyService.Save(company);

                // The name goes through JavaScriptStringEncode so quotes or line breaks stay
                // inside the single-quoted argument; the numeric identifier is written unquoted.
                this.Page.ClientScript.RegisterStartupScript(GetType(), "selectCompanyJS", string.Format("<script type=\"text/javascript\" language=\"JavaScript\">selectCompany({0}, '{1}');</script>", company.Identifier, HttpUtility.JavaScriptStringEncode(company.Name)));
			}
			catch(Fenvolia.Exceptions.DuplicateEntryException ex)
			{
				// On a duplicate, the existing entry's identifier is posted back in the hidden
				// txtCompanyID field, then handleDuplicateCompany is called on the client.
				txtCompanyID.Value = ex.DuplicateIdentifier.ToString();
				
                this.Page.ClientScript.RegisterStartupScript(GetType(), "hadleDuplicateCompanyJS", "<script type=\"text/javascript\" language=\"JavaScript\">handleDuplicateCompany();</script>");
				
			}
		}


		/// <summary>
		/// Precedence is noCompany, then addNewCompany, then search. OK is visible in the first two
		/// views and hidden in the search view.
		/// </summary>
		private void DisplayCurrentViewSelection()
		{
			//no company option
			if(noCompany.Checked)
			{
				uxtr_SearchExistingCompanies1.Visible = false;
				uxtr_AddNewCompany.Visible = false;
				uxtr_NoCompany.Visible = true;
				
				btnOK.Visible = true;
				return;
			}
			
			//new company option
			if(addNewCompany.Checked)
			{
				uxtr_SearchExistingCompanies1.Visible = false;
				uxtr_AddNewCompany.Visible = true;
				uxtr_NoCompany.Visible = false;
				
				btnOK.Visible = true;

				return;
			}
			
			//existing company option
			uxtr_AddNewCompany.Visible = false;
			uxtr_SearchExistingCompanies1.Visible = true;
			uxtr_NoCompany.Visible = false;
			btnOK.Visible = false;
		}
        #endregion
        /// <summary>
        /// Per-request cache for PreviousSearchFilters; null until the property is first read or
        /// set.
        /// </summary>
        private List<EntityQuery.SearchFilter> _previousSearchFilters;
	
	}
	
}
