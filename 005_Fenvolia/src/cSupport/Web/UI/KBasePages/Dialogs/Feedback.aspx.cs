/*
 * Shows a knowledge entry's feedback with its vote count and average rating, and lets a
 * representative add feedback; knowledge approvers can also edit or delete it. CurrentEntry lazily
 * loads the entry named by the Id query string together with its feedback, and every handler works
 * on that shared collection. The two grids are toggled by SwitchGrids and filled through an
 * ObjectDataSource whose Selecting event passes the collection and a showAll flag to the static
 * Select, which sorts and filters it. After any change, the handlers rebind the visible grid and
 * call UpdateRating so the totals stay current.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.KBasePages.Dialogs
{
	public partial class Feedback : LicensedPageBase
	{
		#region Private Properties
		// Heights of this dialogs inner div
		private const string SmallDivHeight = "333px";
		/// <summary>
		/// The smaller height is applied while the add-feedback panel is open and the larger one
		/// when it is closed, so the grid frame and the panel share the dialog's space.
		/// </summary>
		private const string BigDivHeight = "440px";
		/// <summary>
		/// Cache for CurrentEntry; a page instance is created per request, so the entry is reloaded
		/// on each postback.
		/// </summary>
		private KnowledgeEntry _entry = null;
		#endregion

		#region protected Properties
		public KnowledgeEntry CurrentEntry
		{
			get
			{
				if (_entry == null)
				{
					// The load span requests the feedback's created date, text, rating, author and
					// owning entry, which the grids and the rating summary read.
					KnowledgeEntryLoadSpan knowledgeLS = new KnowledgeEntryLoadSpan(false);
					knowledgeLS.Feedback.CreatedDate.Load = true;
					knowledgeLS.Feedback.Entry.Load = true;
					knowledgeLS.Feedback.Rating.Load = true;
					knowledgeLS.Feedback.Author.Load = true;
					knowledgeLS.Feedback.KnowledgeEntry.Load = true;
					if (Request.QueryString["Id"] != null)
					{
						this._entry = Fenvolia.cSupport.Services.KnowledgeEntryService.Get(int.Parse(Request.QueryString["Id"]), knowledgeLS);
					}
					else
					{
						// Without an Id, an entry with identifier 0 is created using the same span
						// instead of being fetched.
						this._entry = new KnowledgeEntry(0, knowledgeLS);
					}
				}
				return _entry;
			}
			set
			{ this._entry = value; }
		}
		#endregion

		#region Page Methods

		#region protected void Page_Load(object sender, EventArgs e)
		/// <summary>
		/// On page load determine if we need to be displaying the manage feedback link
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, EventArgs e)
		{	// Do this stuff on Load only
			// The rating and the manage link's visibility are set only on the first request; later
			// handlers call UpdateRating themselves after each change.
			if (!this.IsPostBack)
			{
				// Update our rating display
				this.UpdateRating();
				// Only show the Manage Feedback link for certain users
                this.uxLinkButton_ManageFeedback.Visible = CurrentRepProxyService.SupportRepresentative.IsKnowledgeApprover;
			}
		}
		#endregion

		#region protected void uxLinkButton_AddFeedback_Click(object sender, EventArgs e)
		/// <summary>
		/// When the add link is clicked show the add feedback panel and adjust the div height
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxLinkButton_AddFeedback_Click(object sender, EventArgs e)
		{
			// Resets the form to rating 0 and empty text, which is exactly the combination
			// uxButton_AddFeedback_Click rejects until one of them is changed.
			this.uxRating_Kbase.CurrentRating = 0;
			this.uxTextBox_Feedback.Text = string.Empty;
			this.uxPanel_Feedback.Visible = true;
			this.uxDiv_GridFrame.Style[System.Web.UI.HtmlTextWriterStyle.Height] = SmallDivHeight;
		}
		#endregion

		#region protected void uxLinkButton_DeleteFeedback_Click(object sender, EventArgs e)
		protected void uxLinkButton_DeleteFeedback_Click( object sender, EventArgs e )
		{
			// Get a feedback <COLLECTION>
			KnowledgeEntryFeedbackCollection newFeedback = new KnowledgeEntryFeedbackCollection();
			// Copy our current feedback to our <COLLECTION>
			newFeedback.Merge( CurrentEntry.Feedback );
			// Journey the selected rows
			foreach ( string identifier in uxGridView_ManageFeedBack.RowSelector.SelectedValues )
			{
				// Each selected row value is parsed as an identifier, deleted through the service,
				// then removed from the copy via a new instance holding only that identifier.
				KnowledgeEntryFeedbackService.Delete( new KnowledgeEntryFeedback( int.Parse( identifier ),  CurrentEntry.Feedback.LoadSpan ) );
				// Remove the deleted items from the datasource
				newFeedback.Remove( new KnowledgeEntryFeedback( int.Parse( identifier ) ) );
			}
			// Clear all the checkboxes
			this.uxGridView_ManageFeedBack.RowSelector.ClearSelectedRows( uxGridView_ManageFeedBack );
			// Update our current Entry
			this.CurrentEntry.Feedback = newFeedback;
			// Rebind the active datagrid
			this.BindVisibleGrid();
			// Update our <COLLECTION>
			UpdateRating();
		}
		#endregion

		#region protected void uxLinkButton_ManageFeedback_Click(object sender, EventArgs e)
		/// <summary>
		///  User clicked manage feedback, add delete and finish button
		///	Switch to the manage feedback table hide add button 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxLinkButton_ManageFeedback_Click( object sender, EventArgs e )
		{	// Show our delete link
			this.uxLinkButton_DeleteFeedback.Visible = true;
			// Show our finish link
			this.uxLinkButton_Finish.Visible = true;
			// Hide our Manage link
			this.uxLinkButton_ManageFeedback.Visible = false;
			// Switch our grids
			this.SwitchGrids();
			// Bind our gridview
			this.BindVisibleGrid();
		}
		#endregion

		#region protected void uxLinkButton_Finish_Click(object sender, EventArgs e)
		/// <summary>
		/// User is done managing feedback, switch back to regular view
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxLinkButton_Finish_Click(object sender, EventArgs e)
		{	// Hide our delete link
			this.uxLinkButton_DeleteFeedback.Visible = false;
			// Hide our finish link
			this.uxLinkButton_Finish.Visible = false;
			// Show our Manage link
			this.uxLinkButton_ManageFeedback.Visible = true;
			// Switch our grids
			this.SwitchGrids();
			// Bind our gridview
			this.BindVisibleGrid();
		}
		#endregion

		#region protected void uxButton_AddFeedback_Click(object sender, EventArgs e)
		/// <summary>
		/// Validate that somethig has been entered, create a new comment and update the ratings
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxButton_AddFeedback_Click(object sender, EventArgs e)
		{
			// Either a nonzero rating or non-blank text is enough; for example, rating 3 with
			// empty text passes, and the trimmed empty Entry then keeps it out of the default
			// grid.
			if (this.uxRating_Kbase.CurrentRating == 0 && this.uxTextBox_Feedback.Text.Trim() == string.Empty)
			{
				ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "feedbackRequired", "alert('A comment or rating is required before continuing.');", true);
				return;
			}
			KnowledgeEntryFeedback entry = new KnowledgeEntryFeedback();
			entry.Entry = this.uxTextBox_Feedback.Text.Trim();
			entry.Rating = this.uxRating_Kbase.CurrentRating;
			entry.CreatedDate = DateTime.Now;
			entry.SupportRepresentative = new SupportRepresentative( CurrentRepProxyService.SupportRepresentative.Identifier );
			entry.KnowledgeEntry = new KnowledgeEntry( CurrentEntry.Identifier );
			entry.Customer = new Customer();
			KnowledgeEntryFeedbackService.Save( entry );
			// The saved item is added to the cached collection, so the rebind and UpdateRating
			// reflect it without reloading the entry.
			this.CurrentEntry.Feedback.Add( entry );
			this.BindVisibleGrid();
			this.uxPanel_Feedback.Visible = false;
			this.UpdateRating();
			this.uxDiv_GridFrame.Style[System.Web.UI.HtmlTextWriterStyle.Height] = BigDivHeight;
		}
		#endregion

		#region protected void uxButton_CancelFeedback_Click(object sender, EventArgs e)
		/// <summary>
		/// Closing the panel without saving restores the larger grid height.
		/// </summary>
		protected void uxButton_CancelFeedback_Click(object sender, EventArgs e)
		{
			this.uxPanel_Feedback.Visible = false;
			this.uxDiv_GridFrame.Style[System.Web.UI.HtmlTextWriterStyle.Height] = BigDivHeight;
		}

		#endregion

		#region protected void uxObjectDataSource_FeedBack_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		/// <summary>
		/// When we are selecting objects provide the Select method with a reference to the feedback for this entry
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxObjectDataSource_FeedBack_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Provide a reference to this entry's collection of feedback
			e.InputParameters.Add("feedback", CurrentEntry.Feedback);
			// showAll follows the manage grid's visibility, so the manage view also lists
			// rating-only feedback while the normal view hides it.
			e.InputParameters.Add("showAll", this.uxGridView_ManageFeedBack.Visible);
		}
		/// <summary>
		/// Method for ObjectDataSource to pass on to the service 
		/// </summary>
		/// <param name="feedback">A feedback collection</param>
		/// <param name="sortExpression">Sort order</param>
		/// <param name="showAll">Whether entries without text are included</param>
		/// <returns>A sorted feedback collection</returns>
		public static KnowledgeEntryFeedbackCollection Select(KnowledgeEntryFeedbackCollection feedback, string sortExpression, bool showAll)
		{
            if (sortExpression != null && sortExpression != string.Empty)
            {
                // A null or empty sort expression leaves the order unchanged; otherwise Sort is
                // applied to the passed collection before filtering.
                feedback.Sort(sortExpression);
            }

            if (showAll) return feedback;

			// Only rows whose Entry is not empty are kept; for example, of three rows where one
			// has no text, two remain.
			KnowledgeEntryFeedbackCollection filtered = new KnowledgeEntryFeedbackCollection();
			foreach (KnowledgeEntryFeedback row in feedback)
				if (row.Entry != string.Empty)
					filtered.Add(row);
			return filtered;
		}
		#endregion

		#region public static void Update(int identifier, string Entry)
		/// <summary>
		/// Update method is left blank because we already manupulated the collection directly
		/// </summary>
		/// <param name="Identifier"></param>
		/// <param name="Entry"></param>
		public static void Update(int Identifier, string Entry)
		{
		}
		#endregion
		
		#region protected void uxGridView_ManageFeedBack_RowUpdating(object sender, GridViewUpdateEventArgs e)
		/// <summary>
		/// Handle the row updating event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void uxGridView_ManageFeedBack_RowUpdating(object sender, System.Web.UI.WebControls.GridViewUpdateEventArgs e)
		{
			// Find the corresponding item in our CurrentEntry->feedback<COLLECTION>
			foreach (KnowledgeEntryFeedback kef in CurrentEntry.Feedback)
			{	// Once we find the match update
				// The key is parsed on every iteration, and nothing is saved when no row matches;
				// a null new Entry also ends the loop without saving, so the old text stays.
				if (kef.Identifier == int.Parse(e.Keys["Identifier"].ToString()))
				{
					// We will offer users the chance to "blank" out some items
					if (e.NewValues["Entry"] == null) break;
					// Assign the new value
					kef.Entry = e.NewValues["Entry"].ToString();
					// Save to the database
					KnowledgeEntryFeedbackService.Save( kef );
					// Don't continue on in our loop, finish updating
					break;
				}
			}
		}
		#endregion

		#endregion

		#region Private Methods

		#region private void UpdateRating()
		/// <summary>
		/// Update the rating and display it to the user
		/// </summary>
		private void UpdateRating()
		{
			// A TotalVotes of 0 shows the unrated block; otherwise 1 vote gives "vote" and 4 give
			// "votes", and an average of 3.5 renders as 3.50 through the N2 format.
			if (CurrentEntry.TotalVotes == 0)
			{
				this.uxDiv_Unrated.Visible = true;
				this.uxDiv_Rated.Visible = false;
			}
			else
			{
				this.uxDiv_Unrated.Visible = false;
				this.uxDiv_Rated.Visible = true;
				if (CurrentEntry.TotalVotes == 1)
				{
					this.uxLabel_Votes.Text = "vote";
				}
				else
				{
					this.uxLabel_Votes.Text = "votes";
				}
				this.uxLabel_Total.Text = CurrentEntry.TotalVotes.ToString();
				this.uxLabel_Average.Text = CurrentEntry.AverageRating.ToString("N2");
			}
		}
		#endregion
		
		#region private void SwitchGrids()
		/// <summary>
		/// Toggle the manage grid and the manage-free grid
		/// </summary>
		private void SwitchGrids()
		{
			this.uxGridView_FeedBack.Visible = !this.uxGridView_FeedBack.Visible;
			// The manage grid is set from the already toggled feedback grid, so the two always end
			// up opposite: a visible normal grid becomes hidden and the manage grid is shown.
			this.uxGridView_ManageFeedBack.Visible = !this.uxGridView_FeedBack.Visible;
		}
		#endregion

		#region private void BindVisibleGrid()
		/// <summary>
		/// Bind the visible grid
		/// </summary>
		private void BindVisibleGrid()
		{
			// Only the visible grid is rebound, because a control with Visible false is not
			// rendered.
			if (this.uxGridView_FeedBack.Visible)
			{
				this.uxGridView_FeedBack.DataBind();
			}
			else
			{
				this.uxGridView_ManageFeedBack.DataBind();
			}
		}
		#endregion

		#endregion
	}
}
