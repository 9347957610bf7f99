/*
 * Lets a rep with data-override rights edit or delete one customer or rep work-history entry of an
 * incident in a popup, and writes an incident audit entry for each change. Page_Load keeps the
 * query values in hidden fields and maps the numeric Type to m_incidentHistoryType on every
 * request; every later method reads that field. Update and delete re-read the stored row so the
 * audit text can quote the old values. For rep entries on an hours-counted contract, a change in
 * minutes can also be charged to or restored on the service contract. On success a startup script
 * refreshes the opener's history and closes the window.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;

using HistoryTypes = Fenvolia.cSupport.Data.Proxy.HistoryTypes;


namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	public class EditWorkHistoryNote : LicensedPageBase
	{
		protected Literal ltlTitle;
		protected HtmlForm frmEditHistoryNote;
		protected ScriptManager uxScriptManager;
		protected Label lblHistoryType;
		protected Telerik.Web.UI.RadSpell uxRadSpell_HistoryNote;
		protected HtmlTableRow trEditCustHistory;
		protected TextBox txtHistoryNote;
		protected Panel pnlTimeWorked;
		protected TextBox txtTimeWorkedHr;
		protected TextBox txtTimeWorkedMin;
		protected HtmlTableRow uxTableRow_ApplyToServiceContract;
		protected Label uxLabel_ApplyToServiceContract;
		protected CheckBox uxCheckBox_ApplyToServiceContract;
		protected HtmlInputButton btnUpdate;
		protected HtmlInputButton btnDelete;
		protected HtmlInputButton btnCancel;
		/// <summary>
		/// These hidden fields are filled from the query string only on first load; on postbacks
		/// the handlers read the values they post back.
		/// </summary>
		protected HtmlInputHidden txtHistoryType;
		protected HtmlInputHidden txtEntryID;
		protected HtmlInputHidden txtIncidentNumber;

/// <summary>
/// Holds None until Page_Load maps txtHistoryType, which it does again on every request.
/// </summary>
HistoryTypes m_incidentHistoryType = HistoryTypes.None;

		#region Constructor
		
		public EditWorkHistoryNote():base()
		{}

		#endregion

		#region Page_Load
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Without override rights the redirect ends the response, so nothing below runs.
			if( !CurrentRepProxyService.AllowDataOverride )
			{
				DenyPermission();
			}
			
			// Load the query string parameters...
			if( !this.Page.IsPostBack )
			{
				txtHistoryType.Value = Request.QueryString["Type"]!=null?Request.QueryString["Type"]:string.Empty;
				txtEntryID.Value = Request.QueryString["ID"]!=null?Request.QueryString["ID"]:string.Empty;
				txtIncidentNumber.Value = Request.QueryString["IncidentNumber"]!=null?Request.QueryString["IncidentNumber"]:string.Empty;
			}
			
			// This runs on every request, before any click handler, because UpdateUI, the loaders
			// and the handlers all depend on m_incidentHistoryType. Type must be a numeric string:
			// an empty or non-numeric value makes int.Parse throw. Any value other than customer
			// or rep work history maps to None.
			switch( (Fenvolia.cSupport.Enums.HistoryTypes)int.Parse( txtHistoryType.Value ) )
			{
				case Fenvolia.cSupport.Enums.HistoryTypes.CustomerWorkHistory :
					m_incidentHistoryType = HistoryTypes.IncidentCustomer;
					break;

				case Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory :
					m_incidentHistoryType = HistoryTypes.IncidentRep;
					break;

				case Fenvolia.cSupport.Enums.HistoryTypes.None : 
				default:
					m_incidentHistoryType = HistoryTypes.None;
					break;
			}

			// Load the text for the entry...
			if( !this.Page.IsPostBack )
			{
				// LoadValuesFromEntry uses the history type mapped just above to fetch the right
				// kind of entry.
				LoadValuesFromEntry();
				UpdateUI();
			}

			//set the apply to the service contract option visible to false by default
			uxTableRow_ApplyToServiceContract.Visible = false;

			//get the service contract identifier
			int serviceContractIdentifier = 0;
			// A missing or empty ServiceContractIdentifier leaves 0, which keeps the option
			// hidden; a non-numeric one makes Int32.Parse throw.
			if (!String.IsNullOrEmpty(Request.QueryString["ServiceContractIdentifier"]))
			{
				serviceContractIdentifier = Int32.Parse(Request.QueryString["ServiceContractIdentifier"]);
			}
			
			//only show the apply to service contract checkbox if the service contract concept is being used
			//with incidents and the incident is set to a service contract. Also, it must be a time used service contract
			if ( 
					SysConfig.Global.UseServiceContracts 
					&& 
					SysConfig.ServiceContract.UseWithIncidents
					&&
					(serviceContractIdentifier > 0)
				)
			{
				//get the service contract object for the identifier
				ServiceContractLoadSpan serviceContractLoadSpan = new ServiceContractLoadSpan();
				// Only the contract type and duration count type are loaded, since the visibility
				// test reads nothing else.
				serviceContractLoadSpan.ContractType.Load = true;
				serviceContractLoadSpan.DurationCountType.Load = true;

				ServiceContract serviceContract = ServiceContractService.Get(serviceContractIdentifier, serviceContractLoadSpan);

				//set the visible attribute of the options table row
				if( 
						serviceContract.ContractType != ServiceContractType.Null
						&& 
						serviceContract.ContractType != ServiceContractType.Duration
						&&
						(serviceContract.DurationCountType & DurationCountType.Hours) > 0
					)
				{
					// The option is shown only for a contract that is neither Null nor Duration
					// type and whose DurationCountType flags include Hours. Because this also runs
					// on postbacks, btnUpdate_Click sees the visibility for the contract's current
					// state.
					uxTableRow_ApplyToServiceContract.Visible = true;
				}
				else
				{
					uxTableRow_ApplyToServiceContract.Visible = false;
				}
			}
			else
			{
				uxTableRow_ApplyToServiceContract.Visible = false;
			}

		}
		#endregion

		#region Internal Helper Methods
			
		//---------------------------------------------------------------------------
		private void UpdateUI()
		{

			// For customer entries the time-worked panel is hidden, and for rep entries
			// trEditCustHistory is hidden. For None neither case matches, so the heading and title
			// are set to the empty string.
			string strUIHistoryText ="";
			
			switch( m_incidentHistoryType )
			{
				case HistoryTypes.IncidentCustomer :
					strUIHistoryText = "Edit Customer Work History";
					trEditCustHistory.Visible = true;
					pnlTimeWorked.Visible = false;
					break;

				case HistoryTypes.IncidentRep :
					trEditCustHistory.Visible = false;
					strUIHistoryText = "Edit Work History";
					break;
			}

			lblHistoryType.Text = strUIHistoryText;
			ltlTitle.Text = strUIHistoryText;
		}

		//---------------------------------------------------------------------------
		private void LoadValuesFromEntry()
		{
			// The boxes are filled from the first row returned. When there is no row, the controls
			// keep their markup defaults.
			DataSet dstHistoryEntry = GetHistroyEntryData();

			if( dstHistoryEntry != null
				&& dstHistoryEntry.Tables.Count >0 
				&& dstHistoryEntry.Tables[0].Rows.Count > 0)
			{
				int iTimeWorked = 0;
				DataRow drRow = dstHistoryEntry.Tables[0].Rows[0];
				// The stored text is HTML-decoded for editing, which reverses the bracket encoding
				// done in btnUpdate_Click.
				txtHistoryNote.Text = HttpUtility.HtmlDecode(drRow["ENTRY"].ToString());

				try
				{
					// A null or non-int TIME_WORKED fails the cast and counts as 0 minutes.
					iTimeWorked = (int)drRow["TIME_WORKED"];
				}
				catch
				{
					iTimeWorked = 0;
				}

				// Minutes are split into whole hours and the remainder; for example, 135 gives 2
				// and 15.
				txtTimeWorkedHr.Text = (iTimeWorked / 60).ToString();
				txtTimeWorkedMin.Text = (iTimeWorked % 60).ToString();
			}
		}

		//---------------------------------------------------------------------------
		private DataSet GetHistroyEntryData()
		{
			DataSet dstData = null;

			using( HistoryProxyService history = new HistoryProxyService() )
			{
				// The entry is looked up by the raw string in txtEntryID, using the history type
				// mapped in Page_Load.
				dstData = history.GetHistoryEntryByID( 
					m_incidentHistoryType, txtEntryID.Value);
			}

			return dstData;

		}


		//---------------------------------------------------------------------------
		protected void btnUpdate_Click(object Source, System.EventArgs e)
		{

			// The stored row is read again at click time, so the values compared and audited come
			// from the data source rather than from the form.
			DataSet dstHistoryEntry = GetHistroyEntryData();

			HistoryEntryData hedOldEntry = new HistoryEntryData();

			if( dstHistoryEntry != null
				&& dstHistoryEntry.Tables.Count >0 
				&& dstHistoryEntry.Tables[0].Rows.Count > 0)
			{

				DataRow drRow = dstHistoryEntry.Tables[0].Rows[0];

				hedOldEntry.Entry = drRow["ENTRY"].ToString();
				hedOldEntry.DateCreated = (System.DateTime)drRow["DT_CREATED"];

				hedOldEntry.RepID = 0;
				try
				{
					// A null or non-int owner leaves RepID at 0, which the audit text shows as
					// System.
					hedOldEntry.RepID = (int)drRow["ID_OWNER"];
				}
				catch
				{}

				hedOldEntry.TimeWorked = 0;
				try
				{
					hedOldEntry.TimeWorked = (int)drRow["TIME_WORKED"];
				}
				catch
				{}

			}

			HistoryEntryData hedEditEntry = new HistoryEntryData();
			
			hedEditEntry.DateCreated = DateTime.Now;
			hedEditEntry.IncidentNumber = txtIncidentNumber.Value;
			
			hedEditEntry.ID = 0;
			try
			{
				// A missing or non-numeric ID leaves 0, and the handler then returns without
				// saving, auditing or closing the dialog.
				hedEditEntry.ID = int.Parse( txtEntryID.Value );
			}
			catch{}
			if( hedEditEntry.ID == 0 )	return;

			// Angle brackets are encoded before the text is compared with the stored ENTRY and
			// saved; for example, a<b becomes a&lt;b.
			hedEditEntry.Entry = txtHistoryNote.Text.Replace("<", "&lt;").Replace(">", "&gt;").Trim();
			// The rep doing the edit becomes the RepID of the saved entry.
			hedEditEntry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
			
			using( HistoryProxyService history = new HistoryProxyService() )
			{
				switch( m_incidentHistoryType )
				{
					case HistoryTypes.IncidentCustomer :
						// Only override if there is a change...
						if( hedEditEntry.Entry != hedOldEntry.Entry )
						{
							// For customer entries, only a change in the note text causes a save
							// and audit; time worked plays no part.
							history.SaveEntryToHistory( HistoryTypes.IncidentCustomer, hedEditEntry );
							// Audit 
							CreateEditAuditHistory( hedEditEntry, hedOldEntry , false);
						}
						break;

					case HistoryTypes.IncidentRep :
						// For rep entries, either a changed note or changed minutes triggers a
						// save; for example, the same note with 90 minutes becoming 120.
						hedEditEntry.TimeWorked = GetTimeWorkedInMinutes();
						if( hedEditEntry.Entry != hedOldEntry.Entry 
							|| hedEditEntry.TimeWorked != hedOldEntry.TimeWorked)
						{
							// The checkbox counts only while its row is visible, and Page_Load
							// recomputed that visibility on this request.
							bool bolApplyToServiceContract = (uxTableRow_ApplyToServiceContract.Visible && uxCheckBox_ApplyToServiceContract.Checked);

							history.SaveEntryToHistory( HistoryTypes.IncidentRep, hedEditEntry);
							// Audit 
							CreateEditAuditHistory( hedEditEntry, hedOldEntry, bolApplyToServiceContract);
						}
						break;
				}
			}

			// Refresh the top frame...
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "parent.opener.WorkItem.refreshHistory(); self.close();", true);
		}

		/// <summary>
		/// Saves the adjusted contract first, then saves the given text as a contract audit entry
		/// dated now. The entry's owner is the current rep and it points at the contract; both are
		/// objects built from identifiers only.
		/// </summary>
		private void ApplyTimeWorkedChangesToServiceContract(ServiceContract contractToSave, string serviceContractAuditHistoryEntry)
		{
			//save the service contract
			ServiceContractService.Save(contractToSave);
			//create a new service contract audit history object
			ServiceContractAuditHistory newServiceContractAuditHistory = new ServiceContractAuditHistory();
			newServiceContractAuditHistory.CreatedDate = DateTime.Now;
			newServiceContractAuditHistory.Entry = serviceContractAuditHistoryEntry;
			newServiceContractAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			newServiceContractAuditHistory.ServiceContract = new ServiceContract(contractToSave.Identifier);
			//save the service contract audit history
			ServiceContractAuditHistoryService.Save(newServiceContractAuditHistory);
		}

		//---------------------------------------------------------------------------
		protected void btnDelete_Click(object sender, System.EventArgs e)
		{

			// The row is read before the delete because the audit text quotes its date, owner,
			// minutes and note.
			DataSet dstHistoryEntry = GetHistroyEntryData();

			DataRow drRow;
			string strEditEntryText;
			DateTime dteEntryCreated;
			int iRepID = 0;
			int iEditTimeWorked = 0;

			if( dstHistoryEntry != null
				&& dstHistoryEntry.Tables.Count >0 
				&& dstHistoryEntry.Tables[0].Rows.Count > 0)
			{

				// When no stored row is found, nothing is deleted or audited and no close script
				// is registered, so the dialog stays open.
				drRow = dstHistoryEntry.Tables[0].Rows[0];

				strEditEntryText = drRow["ENTRY"].ToString();
				dteEntryCreated = (System.DateTime)drRow["DT_CREATED"];

				iRepID = 0;
				try
				{
					iRepID = (int)drRow["ID_OWNER"];
				}
				catch
				{}

				iEditTimeWorked = 0;
				try
				{
					iEditTimeWorked = (int)drRow["TIME_WORKED"];
				}
				catch
				{}

				int iID = 0;
				try
				{
					iID = int.Parse( txtEntryID.Value );
				}
				catch{}

				using( HistoryProxyService history = new HistoryProxyService() )
				{
					history.DeleteWorkHistoryEntry( iID, m_incidentHistoryType );
					
					// audit  
					HistoryEntryData hedEntry = new HistoryEntryData();							

					hedEntry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
					hedEntry.IncidentNumber = txtIncidentNumber.Value;
					hedEntry.DateCreated = DateTime.Now;

					System.Text.StringBuilder sbEntry = new System.Text.StringBuilder();

					sbEntry.Append("Incident Data Override - " );
					if( m_incidentHistoryType == HistoryTypes.IncidentCustomer ) sbEntry.Append("Customer ");
					sbEntry.Append("Work History Deleted.\r\n \r\n--- Deleted History entry ---\r\n") ;
					// The creation time is written as day-month-year, then the long time, then the
					// UTC offset from the zzz specifier, such as +02:00.
					sbEntry.Append( dteEntryCreated.ToString("dd-MMM-yyyy "));
					sbEntry.Append( dteEntryCreated.ToLongTimeString());
					sbEntry.Append( dteEntryCreated.ToString(" (zzz UTC)"));
					sbEntry.Append( " - ");
					// An owner id of 0 is shown as System.
					if( iRepID != 0 ) sbEntry.Append( GetRepName(iRepID) );
					else sbEntry.Append( "System");

					if( m_incidentHistoryType == HistoryTypes.IncidentRep )
					{
						sbEntry.Append(" - ");
						// Only rep entries list their minutes, as hours and remainder; for
						// example, 75 gives 1 Hour(s) 15 Minute(s).
						sbEntry.Append( (iEditTimeWorked / 60).ToString() );
						sbEntry.Append(" Hour(s) ");
						sbEntry.Append( (iEditTimeWorked % 60).ToString() ); 
						sbEntry.Append(" Minute(s)");
					}
					
					sbEntry.Append("\r\n\r\n - " );
					sbEntry.Append( strEditEntryText );
					
					hedEntry.Entry = sbEntry.ToString();
					SaveAuditHistory( hedEntry );

					// Refresh the top fame...
					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "parent.opener.WorkItem.refreshHistory(); self.close();", true);

				}
			}

		}
	

		//---------------------------------------------------------------------------
		private void CreateEditAuditHistory(HistoryEntryData newHistoryData, HistoryEntryData curHistoryData, bool applyToServiceContract)
		{
		
			// Builds a single audit entry describing what changed between the stored entry
			// (curHistoryData) and the saved one (newHistoryData). When applyToServiceContract is
			// set and the minutes changed, it also moves the difference onto the service contract.
			HistoryEntryData hedEntry = new HistoryEntryData();							

			hedEntry.RepID = CurrentRepProxyService.SupportRepresentative.Identifier;
			hedEntry.DateCreated = DateTime.Now;
			hedEntry.IncidentNumber = txtIncidentNumber.Value;


			System.Text.StringBuilder sbEntry = new System.Text.StringBuilder("Incident Data Override");

			switch( m_incidentHistoryType )
			{
				case HistoryTypes.IncidentCustomer :
					sbEntry.Append(" - History note changed for Customer");
					break;

				case HistoryTypes.IncidentRep :
					// Callers reach here only when something changed, so the final else means only
					// the time worked changed.
					if( curHistoryData.Entry != newHistoryData.Entry
						&& curHistoryData.TimeWorked != newHistoryData.TimeWorked )
					{
						sbEntry.Append(" - History note and Time Worked changed for ");
					}
					else if( curHistoryData.Entry != newHistoryData.Entry )
					{
						sbEntry.Append(" - History note changed for ");
					}
					else
					{
						sbEntry.Append(" - Time Worked changed for ");
					}

					break;
			}

			// The heading names the original entry's creation time and author, not the rep making
			// the edit.
			sbEntry.Append(" Work History\r\nentry created on ");
			sbEntry.Append( curHistoryData.DateCreated.ToString("dd-MMM-yyyy "));
			sbEntry.Append( curHistoryData.DateCreated.ToLongTimeString());
			sbEntry.Append( curHistoryData.DateCreated.ToString(" (zzz UTC)"));
			sbEntry.Append( " by ");
			if( curHistoryData.RepID != 0 )  sbEntry.Append( GetRepName(curHistoryData.RepID) );
			else  sbEntry.Append( "System"); 
			sbEntry.Append("\r\n") ;
			// The note and time sections are added independently, so a change to both lists both
			// From/To pairs.
			if( curHistoryData.Entry != newHistoryData.Entry )
			{
				sbEntry.Append("\r\n- History Note changed <b>From:</b> ");
				sbEntry.Append( curHistoryData.Entry );
				sbEntry.Append(" <b>To:</b> ");
				sbEntry.Append(newHistoryData.Entry);
			}
			if( curHistoryData.TimeWorked != newHistoryData.TimeWorked )
			{
				sbEntry.Append("\r\n- Time Worked changed <b>From:</b> ");
				sbEntry.Append( (curHistoryData.TimeWorked / 60).ToString() );
				sbEntry.Append(" Hour(s) ");
				sbEntry.Append( (curHistoryData.TimeWorked % 60).ToString() ); 
				sbEntry.Append(" Minute(s)");
				sbEntry.Append(" <b>To:</b> ");
				sbEntry.Append( (newHistoryData.TimeWorked / 60).ToString() );
				sbEntry.Append(" Hour(s) ");
				sbEntry.Append( (newHistoryData.TimeWorked % 60).ToString() ); 
				sbEntry.Append(" Minute(s)");

				//if we are applying the changes to the service contract, then we need to adjust the
				//service contract time used hours
				if (applyToServiceContract)
				{					
					//GetServiceContract
					ServiceContractLoadSpan serviceContractLoadSpan = new ServiceContractLoadSpan();
					// This loads the used count to adjust, together with the modified-by,
					// modified-date, author and name fields.
					serviceContractLoadSpan.UsedCount.Load = true;
					serviceContractLoadSpan.ModifiedBy.Load = true;
					serviceContractLoadSpan.ModifiedDate.Load = true;
					serviceContractLoadSpan.Author.Load = true;
					serviceContractLoadSpan.Name.Load = true;


					// The identifier is parsed again from the query string. applyToServiceContract
					// can only be true when Page_Load found it positive and showed the option.
					ServiceContract sc = ServiceContractService.Get(Int32.Parse(Request.QueryString["ServiceContractIdentifier"]), serviceContractLoadSpan);

					//set the modified date
					sc.ModifiedDate = DateTime.Now;
					
					//set the modified by attribute
					sc.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

					//get the incident
					IncidentLoadSpan incidentLoadSpan =	new IncidentLoadSpan(false);
					// The incident is loaded with an empty load span and passed to the audit text
					// helpers below.
					Incident i = IncidentService.Get(newHistoryData.IncidentNumber, incidentLoadSpan);

					
					//we need to determine whether we are increasing or decreasing the used count
					bool increasingUsedCount = curHistoryData.TimeWorked < newHistoryData.TimeWorked;
					//now we need to adjust the used count and create a new audit entry detailing the changes
					int difference = 0;
					string contractAuditHistoryEntry = String.Empty;
					string workItemAuditHistoryEntry = String.Empty;

					if (increasingUsedCount)
					{
						// For example, a change from 90 to 120 minutes adds 30 to UsedCount.
						difference = (newHistoryData.TimeWorked - curHistoryData.TimeWorked);
						sc.UsedCount = sc.UsedCount + difference;

						contractAuditHistoryEntry = ServiceContractAuditHistoryService.AuditServiceContractTimeUsed(i, difference);
						workItemAuditHistoryEntry = ServiceContractAuditHistoryService.AuditWorkItemTimeUsed(i.ServiceContract, difference);						
					}
					else
					{
						// For example, a change from 120 to 45 minutes subtracts 75; a result
						// below zero is clamped to 0.
						difference = (curHistoryData.TimeWorked - newHistoryData.TimeWorked);
						sc.UsedCount = sc.UsedCount - difference;
						if (sc.UsedCount < 0)
						{
							sc.UsedCount = 0;
						}

						contractAuditHistoryEntry = ServiceContractAuditHistoryService.AuditServiceContractTimeRestored(i, difference);
						workItemAuditHistoryEntry = ServiceContractAuditHistoryService.AuditWorkItemTimeRestored(i.ServiceContract, difference);
					}

					// The contract and its audit entry are saved here, before the incident audit
					// entry below, which gets the work-item text appended.
					ApplyTimeWorkedChangesToServiceContract(sc, contractAuditHistoryEntry);
					sbEntry.Append("\r\n");
					sbEntry.Append(workItemAuditHistoryEntry);
				}
			}

			hedEntry.Entry = sbEntry.ToString();
			SaveAuditHistory( hedEntry );
		}

		//------------------------------------------------------------------------
		private void SaveAuditHistory( HistoryEntryData auditHistoryData )
		{
			using( HistoryProxyService history = new HistoryProxyService() )
			{
				// Audit entries are always saved under the incident audit type, whichever history
				// was edited.
				history.SaveEntryToHistory( HistoryTypes.IncidentAudit, auditHistoryData);
			}
		}

		//---------------------------------------------------------------------------
		private int GetTimeWorkedInMinutes()
		{
			// The hours and minutes boxes parse independently: 2 and 15 give 135. A bad hours box
			// counts as 0 hours, and a bad minutes box keeps just the hours, so 2 and x give 120.
			int iTimeWOrked = 0;
		
			try
			{
				iTimeWOrked = int.Parse(txtTimeWorkedHr.Text) * 60;
			}
			catch
			{
				iTimeWOrked = 0;
			}

			try
			{
				iTimeWOrked += int.Parse(txtTimeWorkedMin.Text);
			}
			catch
			{
				iTimeWOrked = iTimeWOrked;
			}

			return iTimeWOrked;
		}

		//---------------------------------------------------------------------------
		private string GetRepName( int RepID )
		{
			using( RepProxyService rep = new RepProxyService() )
			{
				// The name is read before the using block disposes the proxy on return.
				return rep.GetRepFullName( RepID );
			}
		}
		
		//---------------------------------------------------------------------------
		private void DenyPermission()
		{
			// Passing true ends the response after the redirect, so the calling code stops here.
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx",true);
		}

		#endregion

	}
}
