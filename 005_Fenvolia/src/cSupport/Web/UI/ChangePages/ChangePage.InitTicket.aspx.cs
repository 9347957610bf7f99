using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Telerik.Web.UI;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
	///<summary>
	/// Page for editing or inserting changes into the system
	///</summary>
	public partial class ChangePage : LicensedPageBase
	{
		/// <summary>
		/// Initialize the screen for a new ticket.
		/// </summary>
		private void InitNewTicket()
		{
			// make sure the user has permission to create a change
			if( !CurrentRepProxyService.IsInRole( PermissionRoleTypes.Change_Create_New ) )
			{
				DenyPermission();
			}

			// Check the change custom number config settings
			if( customNumberConfig.Enable && customNumberConfig.AutoGenerate )
			{
				// A custom number is generated only when the feature is both enabled and set to
				// auto-generate.
				uxLabelAlternateNumberReadOnly.Text = Fenvolia.cSupport.Services.ChangeCustomNumberConfigService.GetChangeCustomNumber();
			}

			// set number
			CurrentChange.Number = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();
			// The same number goes to the hidden field, the category selector and the label so all
			// three agree.
			uxHiddenField_Number.Value = CurrentChange.Number;
			uxcs_Categories.SourceEntityNumber = CurrentChange.Number;
			uxLabel_ChangeNumber.Text = CurrentChange.Number;

			// set default status
			PreviousStatus = Config.SysConfig.Change.DefaultStatus;

			// set defaults
			uxUIP_Select.PriorityValue = Config.SysConfig.Change.DefaultMapping.Priority;

			// Hidden fields carry these starting values across postbacks.
			uxHiddenField_PreviousStatusId.Value	= PreviousStatus.Identifier.ToString();
			CurrentChange.CreatedDate				= DateTime.Now;
			uxDateInfo.DateOpened					= CurrentChange.CreatedDate;
			// The created date is stored using the current culture's date format.
			uxHiddenField_CreatedDate.Value			= CurrentChange.CreatedDate.ToString();
			// Escalation timing starts from the creation time.
			uxHiddenField_LastEscDate.Value			= uxHiddenField_CreatedDate.Value;

			// related incidents
			uxLinkButton_RemoveRelatedIncidents.Visible = false;

			// author
			CurrentChange.Author = new SupportRepresentative( CurrentRepProxyService.SupportRepresentative.Identifier );
			uxHiddenField_AuthorId.Value = CurrentChange.Author.Identifier.ToString();

			// assignee and previous assignee
			if( Config.SysConfig.Change.SetAssigneeAsAuthor )
			{
				// Here assignee and previous assignee share the author instance. In the default
				// branch each gets its own instance.
				CurrentChange.Assignee			= CurrentChange.Author;
				CurrentChange.PreviousAssignee	= CurrentChange.Author;
			}
			else
			{
				CurrentChange.Assignee			= new SupportRepresentative( Config.SysConfig.Change.DefaultAssignee.Identifier );
				CurrentChange.PreviousAssignee	= new SupportRepresentative( Config.SysConfig.Change.DefaultAssignee.Identifier );
			}

			// only one assignee
			uxAssigneeInfo.EmailLinksEnabled = !CurrentChange.IsNew;
			uxAssigneeInfo.Assignee = CurrentChange.Assignee;

			// service contract
			if( Config.SysConfig.Global.UseServiceContracts && Config.SysConfig.ServiceContract.UseWithChanges )
			{
				uxServiceContractInfo.WorkItem = CurrentChange;
			}

			// This is read whether or not service contracts are in use.
			uxHiddenField_ServiceContractId.Value = CurrentChange.ServiceContract.Identifier.ToString();

			// customer info sent via the request
			LoadCustomerFieldValues();

			// setting hidden fields in AssigneePanel
			uxHiddenField_AssigneeId.Value = CurrentChange.Assignee.Identifier.ToString();
			uxHiddenField_PreviousAssigneeId.Value = CurrentChange.PreviousAssignee.Identifier.ToString();

			// group
			if( Config.SysConfig.Change.SetAssigneeAsAuthor )
			{
				// Here the assignee is the author, so the group is the author's default group.
				CurrentChange.Group = new Group( CurrentChange.Assignee.DefaultGroup.Identifier );
			}
			else
			{
				CurrentChange.Group = new Group( Config.SysConfig.Change.DefaultAssignee.DefaultGroup.Identifier );
			}
			uxHiddenField_GroupId.Value = CurrentChange.Group.Identifier.ToString();

			// calculate due date
			if( Config.SysConfig.Change.DefaultDueInterval > 0 )
			{
				// The interval counts from midnight today, so an interval of 3 at 15:20 gives
				// midnight three days later. Zero or negative leaves the due date unset here.
				CurrentChange.DueDate = DateTime.Now.Date.AddDays( Config.SysConfig.Change.DefaultDueInterval );
			}

			// calculate review date
			if( Config.SysConfig.Change.DefaultReviewInterval > 0 )
			{
				CurrentChange.ReviewDate = DateTime.Now.Date.AddDays( Config.SysConfig.Change.DefaultReviewInterval );
			}

			// calculate scheduled implementation
			if( Config.SysConfig.Change.DefaultScheduledImplementationInterval > 0 )
			{
				CurrentChange.ScheduleImplementationDate = DateTime.Now.Date.AddDays( Config.SysConfig.Change.DefaultScheduledImplementationInterval );
			}

			SetRadDate( uxdp_Due, CurrentChange.DueDate );
			SetRadDate( uxdp_Review, CurrentChange.ReviewDate );
			SetRadDate( uxdp_ScheduledImplementation, CurrentChange.ScheduleImplementationDate );

			// Nomal check, these data will only be passed when opening a new tecket
			// created from an Incident, Problem, or Purchase
			if( SourceIncident.IsNew && SourceProblem.IsNew && SourcePurchase.IsNew )
			{
				// set audit historical information
				ChangeAuditHistory historyLog = new ChangeAuditHistory();
				// Only a change with no source incident, problem or purchase gets the customer
				// work history entry and the create notification. A sourced change gets just an
				// audit entry.
				PopulateCommonHistoryProperties( historyLog, DateTime.Now, HISTORY_CHANGE_CREATED );
				historyLog.ChangeNumber = CurrentChange.Number;
				ChangeAuditHistoryService.Save( historyLog );

				// set customer work history storage
				ChangeCustomerWorkHistory custWorkHistoryLog = new ChangeCustomerWorkHistory();
				PopulateCommonHistoryProperties( custWorkHistoryLog, DateTime.Now, HISTORY_CHANGE_CREATED );
				custWorkHistoryLog.ChangeNumber = CurrentChange.Number;
				ChangeCustomerWorkHistoryService.Save( custWorkHistoryLog, true );

				// Create notifications for create change
				PlaceCWHNotificationsInQueue( ChangeNotificationEvent.CreateChange, custWorkHistoryLog );
			}
			// Handle the source of the ticket being a New Incident
			else if( !SourceIncident.IsNew )
			{
				// Add Incident history
				ChangeAuditHistory historyLog = new ChangeAuditHistory();
				// Sources are checked in order incident, problem, purchase, so if more than one is
				// supplied only the first is used.
				PopulateCommonHistoryProperties( historyLog, DateTime.Now, String.Format( HISTORY_CHANGE_CREATED_FROM_INCIDENT, IncidentService.GetIncidentLink( SourceIncident ) ) );
				historyLog.ChangeNumber = CurrentChange.Number;
				ChangeAuditHistoryService.Save( historyLog );

				// grab Incident field values
				LoadFieldValuesFromSourceIncident();
			}
			// Handle the source of the ticket being a New Problem
			else if( !SourceProblem.IsNew )
			{
				ChangeAuditHistory historyLog = new ChangeAuditHistory();
				PopulateCommonHistoryProperties( historyLog, DateTime.Now, String.Format( HISTORY_CHANGE_CREATED_FROM_PROBLEM, ProblemService.GetProblemLink( SourceProblem ) ) );
				historyLog.ChangeNumber = CurrentChange.Number;
				ChangeAuditHistoryService.Save( historyLog );

				// grab Problem field values
				LoadFieldValuesFromSourceProblem();
			}
			else if( !SourcePurchase.IsNew )
			{
				// history item for new Change
				ChangeAuditHistory historyLog = new ChangeAuditHistory();
				PopulateCommonHistoryProperties( historyLog, DateTime.Now, String.Format( HISTORY_CHANGE_CREATED_FROM_PURCHASE, SourcePurchase.Title, PurchaseService.GetPurchaseLink( SourcePurchase ) ) );
				historyLog.ChangeNumber = CurrentChange.Number;
				ChangeAuditHistoryService.Save( historyLog );

				// grab Purchase field values
				LoadFieldValuesFromSourcePurchase();
			}

			// Customer ID passed in on the request
			int custID = 0;
			// A missing or non-numeric CustomerID skips this whole block. A value of 0 reloads the
			// customer already on the change, for example the one taken from a source incident.
			if( int.TryParse( Request.QueryString[ "CustomerID" ], out custID ) )
			{
				if( custID == 0 )
				{
					custID = CurrentChange.Customer.Identifier;
				}

				// foreign key user load
				CurrentChange.Customer = CustomerService.Get( custID, CurrentChange.Customer.LoadSpan );

				// set hidden value
				uxHiddenField_CustomerId.Value = CurrentChange.Customer.Identifier.ToString();

				// The company is replaced only when the customer has one; otherwise the change
				// keeps its current company.
				if( !CurrentChange.Customer.Company.IsNew )
				{
					CurrentChange.Company = new Company( CurrentChange.Customer.Company.Identifier, CurrentChange.LoadSpan.Company );
				}

				// load all customer information
				LoadCustomerFieldValues();

				if( Config.SysConfig.Global.UseServiceContracts && Config.SysConfig.ServiceContract.UseWithChanges )
				{
					// Make sure that a service contract is selected
					string src = string.Format( "WorkItem.selectNewServiceContract({0});", (int)EntityTypes.Change );
					// This runs in the browser after the page loads and asks the user to pick a
					// service contract for the newly set customer.
					ScriptManager.RegisterStartupScript( Page, Page.GetType(), "promptForServiceContract", src, true );
					uxServiceContractInfo.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Loads the field values from the source incident.
		/// </summary>
		private void LoadFieldValuesFromSourceIncident()
		{
			// foreign key load
			CurrentChange.SourceIncident = new Incident( SourceIncident.Identifier );
			uxHiddenField_SourceIncidentId.Value = CurrentChange.SourceIncident.Identifier.ToString();

			// The hidden field holds only the source incident as the related incident list.
			CurrentChange.AssociatedIncidents.Add( SourceIncident );
			uxHiddenField_RelatedIncidentIds.Value = SourceIncident.Identifier.ToString();
			uxGridView_RelatedIncidents.DataBind();

			// category
			CurrentChange.Category = new Category( SourceIncident.Category.Identifier );
			uxcs_Categories.CategoryID = CurrentChange.Category.Identifier;
			uxcs_Categories.SourceEntityID = CurrentChange.Identifier;

			// customer
			CurrentChange.Customer = new Customer( SourceIncident.Customer.Identifier, CurrentChange.Customer.LoadSpan );
			uxHiddenField_CustomerId.Value = CurrentChange.Customer.Identifier.ToString();

			LoadCustomerFieldValues();

			// description
			CurrentChange.Description = SourceIncident.IssueDescription;

			uxFenvoliaEditor_Description.Html = SourceIncident.IssueDescription;

			// assets
			CurrentChange.Assets.Merge( SourceIncident.Assets );
			uxAssetViewer.AssetContainer = CurrentChange;

			// set the last esc date based off of the created time for use
			// by the ticket escalation
			LoadLastEscDate();
		}

		/// <summary>
		/// Loads the field values from the source problem.
		/// </summary>
		private void LoadFieldValuesFromSourceProblem()
		{
			// foreign key load
			CurrentChange.SourceProblem = new Problem( SourceProblem.Identifier );
			uxHiddenField_SourceProblemId.Value = CurrentChange.SourceProblem.Identifier.ToString();

			CurrentChange.AssociatedProblems.Add( SourceProblem );
			uxHiddenField_RelatedProblemId.Value = SourceProblem.Identifier.ToString();

			uxLabel_SourceProblem.Visible = uxLinkButton_SourceProblem.Visible = true;
			uxLabel_SourceProblem.Text = "Source Problem:";
			uxLabel_SourceProblem.CssClass = "fieldlabel sourceProblem";
			uxLinkButton_SourceProblem.Text = CurrentChange.SourceProblem.Number;
			// The problem opens in a new window, and returning false stops the postback.
			uxLinkButton_SourceProblem.OnClientClick = string.Format( @"javascript:window.open( '../Problem/Default.aspx?ID={0}' ); return false;", CurrentChange.SourceProblem.Identifier );

			// category
			CurrentChange.Category = new Category( SourceProblem.Category.Identifier );
			uxcs_Categories.CategoryID = CurrentChange.Category.Identifier;
			uxcs_Categories.SourceEntityID = CurrentChange.Identifier;

			// description
			CurrentChange.Description = SourceProblem.ShortDescription;

			// This is compared to String.Empty only. A null value still passes and yields the
			// short description followed by two line breaks.
			if( SourceProblem.LongDescription != String.Empty )
			{
				// "Printer down" and "Toner low" become "Printer down<br /><br />Toner low".
				CurrentChange.Description = String.Format( "{0}<br /><br />{1}", CurrentChange.Description, SourceProblem.LongDescription );
			}

			uxFenvoliaEditor_Description.Html = CurrentChange.Description;

			// assets
			CurrentChange.Assets.Merge( SourceProblem.Assets );
			uxAssetViewer.AssetContainer = CurrentChange;

			// set the last esc date based off of the created time for use
			// by the ticket escalation
			LoadLastEscDate();
		}

		/// <summary>
		/// Loads the field values from source purchase.
		/// </summary>
		private void LoadFieldValuesFromSourcePurchase()
		{
			CurrentChange.SourcePurchase = new Purchase( SourcePurchase.Identifier );

			uxHiddenField_SourcePurchaseId.Value = CurrentChange.SourcePurchase.Identifier.ToString();

			CurrentChange.AssociatedPurchases.Add( SourcePurchase );
			uxHiddenField_AssociatedPurchaseIds.Value = SourcePurchase.Identifier.ToString();

			uxGridView_RelatedIncidents.DataBind();

			// formulate a description
			CurrentChange.Description = SourcePurchase.ShortDescription;

			if( SourcePurchase.Comments != String.Empty )
			{
				CurrentChange.Description = String.Format( "{0}<br /><br />{1}", CurrentChange.Description, SourcePurchase.Comments );
			}

			uxFenvoliaEditor_Description.Html = CurrentChange.Description;
		}

		/// <summary>
		/// Grab all the common Customer fields and format them accordingly and assign the values.
		/// </summary>
		private void LoadCustomerFieldValues()
		{
			// Customer details are filled only for a loaded customer. For an unset customer, the
			// email visibility lines below still run.
			if( !CurrentChange.Customer.IsNew )
			{
				uxHiddenField_CustomerSource.Value = ((int)CurrentChange.Customer.Source).ToString();
				uxHiddenField_CustomerSyncKey.Value = CurrentChange.Customer.SynchronizationKey;

				// set company
				uxHiddenField_CompanyId.Value = CurrentChange.Company.Identifier.ToString();

				uxLabel_CustomerCompany.Text = CurrentChange.Company.Name;
				uxLabel_CustomerCompany.ToolTip = CurrentChange.Company.Name;

				// Customer information
				uxLinkButton_CustomerName.Text = CurrentChange.Customer.DisplayName;
				uxLabel_CustomerPhone.Text = CurrentChange.Customer.Phone;
				uxLabel_CustomerLocation.Text = CurrentChange.Customer.Location;
				uxLabel_CustomerId.Text = CurrentChange.Customer.CustomerID;
				uxLabel_CustomerDepartment.Text = CurrentChange.Customer.Department;
				uxLinkButton_CustomerEmail.Text = uxLabel_CustomerEmail.Text = CurrentChange.Customer.EmailAddress;

				// show the labels
				uxLabel_CustomerCompany.Visible = !String.IsNullOrEmpty( uxLabel_CustomerCompany.Text );
				// Each detail is hidden when its value is empty.
				uxLinkButton_CustomerName.Visible = !String.IsNullOrEmpty( uxLinkButton_CustomerName.Text );
				uxLabel_CustomerPhone.Visible = !String.IsNullOrEmpty( uxLabel_CustomerPhone.Text );
				uxLabel_CustomerLocation.Visible = !String.IsNullOrEmpty( uxLabel_CustomerLocation.Text );
				uxLabel_CustomerId.Visible = !String.IsNullOrEmpty( uxLabel_CustomerId.Text );
				uxLabel_CustomerDepartment.Visible = !String.IsNullOrEmpty( uxLabel_CustomerDepartment.Text );
				uxLinkButton_CustomerEmail.Visible = ( uxLabel_CustomerEmail.Visible = !String.IsNullOrEmpty( uxLinkButton_CustomerEmail.Text ) );

				uxImageButton_Customer.ImageUrl = "images/bg_customer_heading.png";
			}

			// This overrides the visibility set above. The email link shows only on a saved change
			// that has a customer and an address.
			uxLinkButton_CustomerEmail.Visible = !CurrentChange.IsNew && !CurrentChange.Customer.IsNew && !String.IsNullOrEmpty( uxLinkButton_CustomerEmail.Text );
			// On a new change the plain email label shows instead of the link.
			uxLabel_CustomerEmail.Visible = CurrentChange.IsNew || ( CurrentChange.Customer.IsNew && !String.IsNullOrEmpty( uxLinkButton_CustomerEmail.Text ) );
		}

		/// <summary>
		/// The values that all histories have in common are set here.
		/// </summary>
		private void PopulateCommonHistoryProperties( IHistoryContainer historyEntry, DateTime timeStamp, string entry )
		{
			// Every history entry is owned by the rep making the request.
			historyEntry.Owner = new SupportRepresentative( CurrentRepProxyService.SupportRepresentative.Identifier );
			historyEntry.CreatedDate = timeStamp;
			historyEntry.Entry = entry;
		}

		/// <summary>
		/// Initializes the exisiting Tickets (generally called on PageLoad()).
		/// </summary>
		private void InitExistingTicket()
		{
			// Load the value from the database
			LoadFieldValues();

			// permission checking
			if( !m_ViewAllChanges )
			{
				// Access is granted as soon as any one view right matches: all changes, assigned
				// to me, authored by me, my group's, or my location's. Only when every test fails
				// is permission denied.
				if( !m_ViewMyAssignedChanges || !( CurrentChange.Assignee == CurrentRepProxyService.SupportRepresentative ) )
				{
					if( !m_ViewMyAuthoredChanges || !( this.CurrentChange.Author == CurrentRepProxyService.SupportRepresentative ) )
					{
						if( !m_ViewMyGroupsChanges || !CurrentRepProxyService.SupportRepresentative.Groups.Contains( CurrentChange.Group ) )
						{
							// The location test passes only when both the assignee and the current
							// rep have a location set and the two are equal. Two unset locations
							// never count as a match.
							if( !m_ViewMyLocationChanges ||
								CurrentChange.Assignee.Location.IsNew ||
								CurrentRepProxyService.SupportRepresentative.Location.IsNew ||
								CurrentChange.Assignee.Location != CurrentRepProxyService.SupportRepresentative.Location )
							{
								DenyPermission();
							}
						}
					}
				}
			}

			// Validate category
			if( Config.SysConfig.Incident.Categories.Enabled
					&& !CategoryService.CanGroupsAccessCategory( CurrentChange.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative )
					&& CurrentChange.Assignee.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier )
			{
				// The category check is skipped when the current rep is the change's assignee.
				DenyCategoryAccess();
			}
		}
	}
}
