using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using Fenvolia.Collections;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Data.Proxy
{
	/// <summary>
	/// Data proxy that archives incidents and reads or updates archived data.
	/// </summary>
	public class ArchiveProxyService : DataProxyService
	{
		#region Constants
		/// <summary>
		/// {0} is the scan title and {1} the scan date in default format.
		/// </summary>
		private const string SCAN_ATTACHMENT_NAME = "{0} scanned {1}";
		/// <summary>
		/// These values select the branch taken in ScrubAuditHistory.
		/// </summary>
		private const int SCRUB_CORRESPONDENCE_URL = 0;
		private const int SCRUB_INCIDENT_URL = 1;

		//New OTN Variables
		public struct OTNFields
		{
			/// <summary>
			/// Column names read from each OTN table.
			/// </summary>
			public const string FIELD_FNAME = "FNAME";
			public const string FIELD_LNAME = "LNAME";
			public const string FIELD_EMAIL = "EMAIL";
			public const string FIELD_COMPANY = "COMPANY";
		}

		/// <summary>
		/// These indexes follow ARCH_REPS (16) in the same result-set order. They are read in
		/// BuildOTNTable, which runs before the scan table is removed; after the removal they would
		/// be one too high.
		/// </summary>
		public enum OTNTableType
		{
			IncidentOTN = 17,					// Matches index of this table in the main dataset
			CategoryOTN = 18,					// Matches index of this table in the main dataset
			CustomerOTN = 19,					// Matches index of this table in the main dataset
			CompanyOTN = 20,					// Matches index of this table in the main dataset
		}

		/// <summary>
		/// Indexes of the result sets returned by GET_DATA_TO_ARCHIVE, in the order the procedure
		/// returns them. They are valid only until ARCH_DYNAMIC_ASSET_SCANS is removed.
		/// </summary>
		private struct TableNames 
		{
			public const int ARCH_INCIDENT = 0;
			public const int INCIDENT_AUDIT_HISTORY = 1;
			public const int CUSTOMER_WORK_HISTORY = 2;
			public const int REP_WORK_HISTORY = 3;
			public const int INCIDENT_SLA_HISTORY = 4;
			public const int INCIDENT_APPROVAL_HISTORY = 5;
			public const int ARCH_INCIDENT_ATTACHMENTS = 6;
			public const int ARCH_CUSTOM_FIELD_DEFS	= 7;
			public const int ARCH_CUSTOM_FIELDS = 8;
			public const int ARCH_ASSET_FIELDS = 9;
			public const int ARCH_CORRESPONDENCE_FIELDS = 10;
			public const int ARCH_EMAIL_RECIPIENTS = 11;
			public const int ARCH_CORRESPONDENCE_ATTACHMENTS = 12;
			public const int ARCH_STATS_SLA_COUNTERS = 13;
			/// <summary>
			/// This table is removed from the dataset in Archive before cloning. From then on
			/// ARCH_CUSTOMERS, ARCH_REPS and the OTN tables sit one index lower, so after that
			/// point tables must be reached by name, not by these constants.
			/// </summary>
			public const int ARCH_DYNAMIC_ASSET_SCANS = 14;
			public const int ARCH_CUSTOMERS = 15;
			public const int ARCH_REPS = 16;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public ArchiveProxyService()
		{
        }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="conString"></param>
		public ArchiveProxyService(string conString) : base(conString)
		{
		}
		#endregion

		#region External
		/// <summary>
		/// This method archives closed incidents
		/// </summary>
		/// <param name="archiveIncidentStatusesIds">List of Incident status identifiers</param>
		/// <param name="elapsedDays">The number of elapsed days since the last modified date (of incidents)</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] 
		public void Archive(string archiveIncidentStatusesIds, int elapsedDays)
		{
			// The method is marked Synchronized, which locks this instance only; two instances can
			// still archive at the same time.
			DataSet archiveData = null;

			try
			{
				// Each pass archives one batch in its own serializable transaction. The loop ends
				// only when GET_DATA_TO_ARCHIVE returns no rows, so every committed batch must
				// remove its incidents from what the procedure selects. The deletes at the end of
				// the pass do that.
				while(true)
				{
					// Begin a transaction
					TransactionManager.BeginTransaction(IsolationLevel.Serializable);

					// Prepare parameters
					das.AddParameter(	"@elapsedDaysForArchiving", ParameterDirection.Input,
										ParameterType.Int, 4,
										elapsedDays);
					das.AddParameter(	"@archiveIncidentStatusIds", ParameterDirection.Input,
										ParameterType.NVarChar,
										archiveIncidentStatusesIds);

					// Run the procedure to get data to archive
					das.Execute(CommandType.StoredProcedure, "GET_DATA_TO_ARCHIVE", "INCIDENTS", out archiveData);
					// Parameters stay on das until cleared; the calls below add their own.
					das.ClearParameters();

					// If no data then roll back the transaction and return
					if(DataProxyService.DataSetContainsRows(archiveData, true) == false)
					{
						// An empty result ends the run. The rollback closes the transaction opened
						// for this pass.
						TransactionManager.ActiveTransaction.Rollback();
						return;
					}

					// Set table names based on the data retrieved from the procedure
					PopulateTableNames(archiveData);

					//Create Additional Columns
					archiveData.Tables[TableNames.ARCH_INCIDENT].Columns.Add("ARCH_OTN");

					//Build Text Tables of New OTN's
					BuildOTNTable(archiveData);
					// This call and BuildOTNTable above both read the live incident ID, so they
					// must run before renumbering. ARCH_SLA_MATRIX must already exist in the
					// result set; only ARCH_OTN is added in code.
					BuildSlaMatrixTable(archiveData);

					// Get Incident IDs
					// --- this is used to mark certain incidents for deletion
					int incidentCount = archiveData.Tables[TableNames.ARCH_INCIDENT].Rows.Count;
					// Live incident IDs must be read here, before
					// FillArchiveIncidentIDInRelatedTables overwrites the ID column with archive
					// IDs. MarkIncidentsForDeletion needs the live values.
					int[] archiveIncidentIDs = new int[incidentCount];
					for(int count = 0; count < incidentCount; count++)
					{
						// Fetch the incident's ID
						archiveIncidentIDs[count] = (int)archiveData.Tables[TableNames.ARCH_INCIDENT].Rows[count]["ID"];
					}

					// Get Correspondence IDs
					// --- this is used to mark certain correspondence for deletion
					int correspondenceCount = archiveData.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Rows.Count;
					// Same rule for correspondence: FillCorrespondenceRelatedTables replaces ID
					// with archive IDs, and DeleteCorrespondence needs the live ones. Every
					// correspondence row in the batch is deleted, including rows that have no
					// incident number.
					int[] deletableCorrespondenceIds = new int[correspondenceCount];
					for(int count = 0; count < correspondenceCount; count++)
					{
						// Fetch the correspondence ID
						deletableCorrespondenceIds[count] = (int)archiveData.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Rows[count]["ID"];
					}

					// Prepare a unique ID for each item to be archived
					// --- source ID in the live table does not translate to archived ID
                    FillArchiveIncidentIDInRelatedTables(archiveData);
					// Must run before SetAuditHistory below, because link scrubbing maps each old
					// correspondence ID through OLD_EMAIL_ID to the new ID assigned here.
					FillCorrespondenceRelatedTables(archiveData);

					// Set history fields for each archived incident
					SetAuditHistory(archiveData);
					// Each history method adds a DataRelation with constraints on
					// ARCH_INCIDENT_NUMBER. Incident numbers must therefore be unique in the
					// batch, and every history row's INCIDENT_NUMBER must match an incident in the
					// batch. Otherwise Relations.Add throws and the batch rolls back.
					SetSlaHistory(archiveData);
					SetApprovalHistory(archiveData);
					SetCustomerHistory(archiveData);
					SetWorkHistory(archiveData);

					// Update custom field definition IDs in custom fields because during the archival 
					// process a new set of custom field definitions are created having unique ids
					UpdateCustomFieldReferences(archiveData);

					// Copy the dynamic asset scans to attachments because dynamic asset scans
					// won't be migrated to the archive database
					CopyDynamicScansToAttachments(archiveData);

					// Remove dynamic scans from the data set so that that don't need not be archived
					archiveData.Tables.Remove(archiveData.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS]);

					// Clone the data set and get rid of the old one because we need the full copy
					// even when one table gets updated. This is a lot less expensive that circular links.
					DataSet archiveDataset = GetDataSetClone(archiveData);

					// The original ataset can go now
					archiveData.Dispose();

					// Get the commands to be executed
					KeyedList archiveCommands = GetCommandsForArchiving();

					// Execute archive dataset
					das.Execute(archiveDataset, (IDictionary)archiveCommands);
					das.ClearParameters();

					// Insert unique customers found on incidents
					InsertUniqueCustomers(archiveDataset);

					// Move live incidents to the Deleted Incidents table,
					// removing from Live only, leaving the incidents in Archive intact.
					MarkIncidentsForDeletion(archiveIncidentIDs);
					// Deletes come last in the pass, so nothing is removed from live unless every
					// earlier step returned without throwing.
					DeleteCorrespondence(deletableCorrespondenceIds);

					// Commit the active transaction in the transactional archiving database 
					TransactionManager.ActiveTransaction.Commit();
				}// loop
			}
			catch(Exception ex)
			{
				// Only the current batch is rolled back. Batches committed by earlier passes stay
				// archived and deleted.
				if(TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(ex);
				}
				// throw; rethrows with the original stack trace.
				throw;
			}
		}

		/// <summary>
		/// This method concats the OTN's for an incident into an HTML table
		/// </summary>
		/// <param name="dataSet">DataSet that contains the incidents and the OTNs</param>
		public void BuildOTNTable(DataSet dataSet)
		{
			int incID;
			StringBuilder OTNHtml = new StringBuilder();

			// Runs while ID still holds the live incident ID; the OTN tables are filtered on that
			// value.
			foreach(DataRow incRow in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				incID = int.Parse(incRow["ID"].ToString());

				// Every incident gets all four sections in a fixed order (incident, category,
				// customer, company), with headers present even when a section has no rows.
				OTNHtml.Append("<table><tr><td valign=\"bottom\" width=\"100%\" colspan=\"5\" height=\"10\"><h2>Others to Notify</h2></td></tr><tr><td><table width=\"100%\" border=\"0\">");

				//Incident OTNs
				OTNHtml.Append("<tr><td><table id=\"tblIncidentOTN\" width=\"100%\"><tr><td width=\"100%\" valign=\"bottom\" height=\"10\" colspan=\"7\"><h2>Incident Others to Notify:</h2></td></tr><tr><td width=\"1%\" style=\"white-space: nowrap;\"><u>First Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Last Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Email Address</u></td><td width=\"1\">&nbsp;</td><td width=\"97%\" style=\"white-space: nowrap;\"><u>Company Name</u></td></tr>");
				//Call Method To Get Incident OTN's From Given Dataset


				OTNHtml.Append(FillOTNDetails(dataSet.Tables[(int) OTNTableType.IncidentOTN], incID));


				OTNHtml.Append("</table></td></tr><tr><td>&nbsp;</td></tr>");

				//Category OTNs
				OTNHtml.Append("<tr><td><table id=\"tblCategoryOTN\" width=\"100%\"><tr><td width=\"100%\" valign=\"bottom\" height=\"10\" colspan=\"7\"><h2>Category Others to Notify:</h2></td></tr><tr><td width=\"1%\" style=\"white-space: nowrap;\"><u>First Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Last Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Email Address</u></td><td width=\"1\">&nbsp;</td><td width=\"97%\" style=\"white-space: nowrap;\"><u>Company Name</u></td></tr>");
				//Call Method To Get Category OTN's From Given Dataset

				OTNHtml.Append(FillOTNDetails(dataSet.Tables[(int) OTNTableType.CategoryOTN], incID));

				OTNHtml.Append("</table></td></tr><tr><td>&nbsp;</td></tr>");

				//Customer OTNs
				OTNHtml.Append("<tr><td><table id=\"tblCustomerOTN\" width=\"100%\"><tr><td width=\"100%\" valign=\"bottom\" height=\"10\" colspan=\"7\"><h2>Customer Others to Notify:</h2></td></tr><tr><td width=\"1%\" style=\"white-space: nowrap;\"><u>First Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Last Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Email Address</u></td><td width=\"1\">&nbsp;</td><td width=\"97%\" style=\"white-space: nowrap;\"><u>Company Name</u></td></tr>");
				//Call Method To Get Customer OTN's From Given Dataset

				OTNHtml.Append(FillOTNDetails(dataSet.Tables[(int) OTNTableType.CustomerOTN], incID));

				OTNHtml.Append("</table></td></tr><tr><td>&nbsp;</td></tr>");

				//Organization OTNs
				OTNHtml.Append("<tr><td><table id=\"tblCompanyOTN\" width=\"100%\"><tr><td width=\"100%\" valign=\"bottom\" height=\"10\" colspan=\"7\"><h2>Company Others to Notify:</h2></td></tr><tr><td width=\"1%\" style=\"white-space: nowrap;\"><u>First Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Last Name</u></td><td width=\"1\">&nbsp;</td><td width=\"1%\" style=\"white-space: nowrap;\"><u>Email Address</u></td><td width=\"1\">&nbsp;</td><td width=\"97%\" style=\"white-space: nowrap;\"><u>Company Name</u></td></tr>");
				//Call Method To Get Organization OTN's From Given Dataset

				OTNHtml.Append(FillOTNDetails(dataSet.Tables[(int) OTNTableType.CompanyOTN], incID));

				OTNHtml.Append("</table></td></tr><tr><td>&nbsp;</td></tr></table></td></tr></table>");

				incRow["ARCH_OTN"] = OTNHtml.ToString();
				// The builder is reused across incidents, so it is emptied after each row's markup
				// is stored.
				OTNHtml.Remove(0, OTNHtml.Length);
			}
		}

		/// <summary>
		/// This method has been added since the SLA Matrix history is gone because of the adding of a composite (child) relationship
		/// of the SLA Matrix and it's history when it used to be one table inside the database.
		/// </summary>
		/// <param name="dataSet">The full dataset being archived</param>
		public void BuildSlaMatrixTable(DataSet dataSet)
		{
			ServiceLevelAgreementMatrixCollection matrices;
			// All properties of EffectiveSla and EmergencyEntries are loaded, because the summary
			// reads thresholds from EffectiveSla and iterates EmergencyEntries.
			ServiceLevelAgreementMatrixLoadSpan slaLoadSpan = new ServiceLevelAgreementMatrixLoadSpan(true);
			slaLoadSpan.EffectiveSla.LoadAllProperties();
			slaLoadSpan.EmergencyEntries.LoadAllProperties();

			foreach(DataRow incRow in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				// Fetch the incident matrices
				Incident incident = new Incident(int.Parse(incRow["ID"].ToString()));
				// One service call per incident, keyed by the live incident ID.
				matrices = ServiceLevelAgreementMatrixCollectionService.GetMatricesForIncident(slaLoadSpan, incident);

				// put together the matrix summary
				incRow["ARCH_SLA_MATRIX"] = PopulateSummary(matrices);
			}
		}

		/// <summary>
		/// This method populates the SLA Matrix Summary by looping through the SLA Matrix collection, building
		/// a table for each matrix with 3 columns as the data. 
		/// </summary>
		/// <param name="matrices"></param>
		/// <returns>HTML Matrix Table XML</returns>
		protected string PopulateSummary(ServiceLevelAgreementMatrixCollection matrices)
		{
			Table tblSummary = new Table();
			tblSummary.Width = Unit.Percentage(100);
			tblSummary = PopulateHeaderRow(tblSummary);

			// Matrices are walked from last to first. Each gets a dated heading row, and a
			// separator row follows every matrix except the one at index 0, which is rendered
			// last.
			ServiceLevelAgreementMatrix matrix;

			// Loop through all the matrices in the collection
			for (int i=matrices.Count-1; i >= 0; i--)
			{
				matrix = matrices[i];

				// Display the Date and description of the matrix change
				TableRow trDateRow = new TableRow();
				TableCell tcMatrixInfo = new TableCell();
				
				tcMatrixInfo.Text = string.Format("**{0} {1}", matrix.CreatedDate.ToString(), matrix.GenerationMessage);
				tcMatrixInfo.ColumnSpan = 3;
				trDateRow.Cells.Add(tcMatrixInfo);

				tblSummary.Rows.Add(trDateRow);

				// Populate the summary table with the proper escalations
				switch ((int)matrix.EscalationType)
				{
					// IncrementColor and Reassignment add their own levels before acknowledgment
					// and closure; ElapsedTime shows only acknowledgment and closure. Any other
					// escalation type gets the heading row only.
					case EscalationTypes.IncrementPriority:
						tblSummary = PopulateIncrementSummary(matrix, tblSummary);
						tblSummary = PopulateAcknowledgmentSummary(matrix, tblSummary);
						tblSummary = PopulateClosureSummary(matrix, tblSummary);
						break;

					case EscalationTypes.None:
						tblSummary = PopulateAcknowledgmentSummary(matrix, tblSummary);
						tblSummary = PopulateClosureSummary(matrix, tblSummary);
						break;

					case EscalationTypes.Reassignment:
						tblSummary = PopulateReassignmentSummary(matrix, tblSummary);
						tblSummary = PopulateAcknowledgmentSummary(matrix, tblSummary);
						tblSummary = PopulateClosureSummary(matrix, tblSummary);
						break;
				}

				// Since we are not iterating the first matrix, there is no need to place an <hr> after it
				if (i != 0)
				{
					TableRow hrTr = new TableRow();
					hrTr.Cells.Add(new TableCell());
					hrTr.Cells[0].ColumnSpan = 3;
					hrTr.Cells[0].Style.Add(HtmlTextWriterStyle.TextAlign, "center");
					hrTr.Cells[0].Style.Add(HtmlTextWriterStyle.FontSize, "1px");
					hrTr.Cells[0].Style.Add(HtmlTextWriterStyle.Height, "1px");
					hrTr.Cells[0].Style.Add(HtmlTextWriterStyle.BackgroundColor, "#444444");

					tblSummary.Rows.Add(hrTr);
				}
			}//end for

			StringWriter stringWriter = new StringWriter();
			HtmlTextWriter writer = new HtmlTextWriter(stringWriter);
			// The whole table is rendered to markup and stored as text in ARCH_SLA_MATRIX.
			tblSummary.RenderControl(writer);
			writer.Flush();

			return stringWriter.ToString();
		}

		/// <summary>
		/// This method adds the header row for the summary table.
		/// </summary>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		public Table PopulateHeaderRow(Table tblSummary)
		{
			TableRow trHeaderRow = new TableRow();
			TableCell tcHeaderTitle = new TableCell();
			TableCell tcHeaderExpected = new TableCell();
			TableCell tcHeaderActual = new TableCell();

			tcHeaderTitle.Text = "<u>Configured Levels</u>";
			tcHeaderTitle.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
			tcHeaderTitle.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");

			tcHeaderExpected.Text = "<u>Expected</u>";
			tcHeaderExpected.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
			tcHeaderTitle.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");

			tcHeaderActual.Text = "<u>Actual</u>";
			tcHeaderActual.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
			tcHeaderTitle.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");

			trHeaderRow.Cells.Add(tcHeaderTitle);
			trHeaderRow.Cells.Add(tcHeaderExpected);
			trHeaderRow.Cells.Add(tcHeaderActual);

			tblSummary.Rows.Add(trHeaderRow);

			return tblSummary;
		}

		/// <summary>
		/// This method populate all the (up to 8) Increment escalations into the summary table.
		/// Alternate row colors are available if needed.
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table PopulateIncrementSummary(ServiceLevelAgreementMatrix matrix, Table tblSummary)
		{
			// A non-empty ChangeMessage marks the matrix as closed. Only then are rows limited to
			// levels that actually fired.
			bool matrixClosed = false;
			DateTime ModifiedDate = DateTime.MinValue;

			// If the matrix was already closed...
			if (matrix.ChangeMessage != string.Empty)
			{
				matrixClosed = true;
				ModifiedDate = matrix.ModifiedDate;
			}		

			// ##### LOW #####
			if (matrix.LowWarningExpected!= DateTime.MinValue)
			{
				// DateTime.MinValue in an Expected field means the level was not scheduled, and no
				// row is produced. Warning rows show the threshold minus the warning interval, in
				// minutes. For example, a 240-minute threshold with a 30-minute interval gives
				// 210, shown as 3.5 hrs.
				tblSummary = CreateSummaryRow("Low Warning", matrix.EffectiveSla.LowPriorityThreshold - matrix.EffectiveSla.LowPriorityWarningInterval, matrix.LowWarningExpected, matrix.LowWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.LowExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Low", matrix.EffectiveSla.LowPriorityThreshold, matrix.LowExpected, matrix.LowActual, ModifiedDate, matrixClosed, tblSummary, false);
			}


			// ##### MEDIUM #####
			if (matrix.MediumWarningExpected!= DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Medium Warning", matrix.EffectiveSla.MediumPriorityThreshold - matrix.EffectiveSla.MediumPriorityWarningInterval, matrix.MediumWarningExpected, matrix.MediumWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.MediumExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Medium", matrix.EffectiveSla.MediumPriorityThreshold, matrix.MediumExpected, matrix.MediumActual, ModifiedDate, matrixClosed, tblSummary, false);
			}


			// ## HIGH ##
			if (matrix.HighWarningExpected!= DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("High Warning", matrix.EffectiveSla.HighPriorityThreshold - matrix.EffectiveSla.HighPriorityWarningInterval, matrix.HighWarningExpected, matrix.HighWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.HighExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("High", matrix.EffectiveSla.HighPriorityThreshold, matrix.HighExpected, matrix.HighActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			// ## EMERGENCY ##
			int count = 1;
			// count is the 1-based position in EmergencyEntries and advances even for entries that
			// are skipped. The "N out of M" text therefore reflects the entry's place in the full
			// list.
			foreach(ServiceLevelAgreementMatrixEmergencyEntry entry in matrix.EmergencyEntries)
			{
				if (entry.EmergencyExpected != DateTime.MinValue)
				{
					// A warning row is only considered for entries that have an emergency expected
					// time.
					if (entry.EmergencyWarningExpected!= DateTime.MinValue)
					{
						tblSummary =  CreateEmergencySummaryRow("Emergency Warning", matrix.EffectiveSla.EmergencyPriorityThreshold - matrix.EffectiveSla.EmergencyPriorityWarningInterval, entry.EmergencyWarningExpected, entry.EmergencyWarningActual, ModifiedDate, matrixClosed, matrix.EmergencyEntries.Count, count, true, tblSummary);
					}

					tblSummary = CreateEmergencySummaryRow("Emergency", matrix.EffectiveSla.EmergencyPriorityThreshold, entry.EmergencyExpected, entry.EmergencyActual, ModifiedDate, matrixClosed, matrix.EmergencyEntries.Count, count, false, tblSummary);
				}
				count++;
			}

			return tblSummary;
		}

		/// <summary>
		/// This method populate all the (up to 8) Reassignment escalations into the summary table.
		/// Alternate row colors are available if needed.
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table PopulateReassignmentSummary(ServiceLevelAgreementMatrix matrix, Table tblSummary)
		{
			bool matrixClosed = false;
			DateTime ModifiedDate = DateTime.MinValue;

			// If the matrix was already closed...
			if (matrix.ChangeMessage != string.Empty)
			{
				matrixClosed = true;
				ModifiedDate = matrix.ModifiedDate;
			}				

			// ################################################
			// ########## FIRST REASSIGNMENT THRESHOLD ########
			// ################################################
			if (matrix.FirstAutoRouteWarningExpected != DateTime.MinValue)
			{
				// Four fixed reassignment levels, each with an optional warning row computed the
				// same way as the priority levels.
				tblSummary = CreateSummaryRow("Reassignment 1 Warning", matrix.EffectiveSla.FirstAutoRouteThreshold - matrix.EffectiveSla.FirstAutoRouteWarningInterval, matrix.FirstAutoRouteWarningExpected, matrix.FirstAutoRouteWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.FirstAutoRouteExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Reassignment 1", matrix.EffectiveSla.FirstAutoRouteThreshold, matrix.FirstAutoRouteExpected, matrix.FirstAutoRouteActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			// #################################################
			// ########## SECOND REASSIGNMENT THRESHOLD ########
			// #################################################
			if (matrix.SecondAutoRouteWarningExpected != DateTime.MinValue)
			{
				tblSummary = CreateSummaryRow("Reassignment 2 Warning", matrix.EffectiveSla.SecondAutoRouteThreshold - matrix.EffectiveSla.SecondAutoRouteWarningInterval, matrix.SecondAutoRouteWarningExpected, matrix.SecondAutoRouteWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.SecondAutoRouteExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Reassignment 2", matrix.EffectiveSla.SecondAutoRouteThreshold, matrix.SecondAutoRouteExpected, matrix.SecondAutoRouteActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			// ################################################
			// ########## THIRD REASSIGNMENT THRESHOLD ########
			// ################################################
			if (matrix.ThirdAutoRouteWarningExpected != DateTime.MinValue)
			{
				tblSummary = CreateSummaryRow("Reassignment 3 Warning", matrix.EffectiveSla.ThirdAutoRouteThreshold - matrix.EffectiveSla.ThirdAutoRouteWarningInterval, matrix.ThirdAutoRouteWarningExpected, matrix.ThirdAutoRouteWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.ThirdAutoRouteExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Reassignment 3", matrix.EffectiveSla.ThirdAutoRouteThreshold, matrix.ThirdAutoRouteExpected, matrix.ThirdAutoRouteActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			// ################################################
			// ########## FOURTH REASSIGNMENT THRESHOLD #######
			// ################################################
			if (matrix.FourthAutoRouteWarningExpected != DateTime.MinValue)
			{
				tblSummary = CreateSummaryRow("Reassignment 4 Warning", matrix.EffectiveSla.FourthAutoRouteThreshold - matrix.EffectiveSla.FourthAutoRouteWarningInterval, matrix.FourthAutoRouteWarningExpected, matrix.FourthAutoRouteWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.FourthAutoRouteExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Reassignment 4", matrix.EffectiveSla.FourthAutoRouteThreshold, matrix.FourthAutoRouteExpected, matrix.FourthAutoRouteActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			return tblSummary;
		}

		/// <summary>
		/// This method populate all the Closure escalation into the summary table.
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table PopulateClosureSummary(ServiceLevelAgreementMatrix matrix, Table tblSummary)
		{
			bool matrixClosed = false;
			DateTime ModifiedDate = DateTime.MinValue;

			// If the matrix was already closed...
			if (matrix.ChangeMessage != string.Empty)
			{
				matrixClosed = true;
				ModifiedDate = matrix.ModifiedDate;
			}		

			// ##############################################
			// ########## CLOSURE THRESHOLD ##################
			// ##############################################
			if (matrix.ClosureWarningExpected!= DateTime.MinValue)
			{
				tblSummary = CreateSummaryRow("Closure Warning", matrix.EffectiveSla.ClosureExceededThreshold - matrix.EffectiveSla.ClosureWarningInterval, matrix.ClosureWarningExpected, matrix.ClosureWarningActual, ModifiedDate, matrixClosed, tblSummary, true);
			}
			if (matrix.ClosureExpected != DateTime.MinValue)
			{
				tblSummary =  CreateSummaryRow("Closure", matrix.EffectiveSla.ClosureExceededThreshold, matrix.ClosureExpected, matrix.ClosureActual, ModifiedDate, matrixClosed, tblSummary, false);
			}

			return tblSummary;
		}

		/// <summary>
		/// This method populate Acknowledgment escalation into the summary table.
		/// </summary>
		/// <param name="matrix"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table PopulateAcknowledgmentSummary(ServiceLevelAgreementMatrix matrix, Table tblSummary)
		{
			// Nothing is added when acknowledgement is disabled in configuration.
			if(SysConfig.Incident.Features.AcknowledgementEnabled)
			{
				bool matrixClosed = false;
				DateTime ModifiedDate = DateTime.MinValue;

				// If the matrix was already closed...
				if (matrix.ChangeMessage != string.Empty)
				{
					matrixClosed = true;
					ModifiedDate = matrix.ModifiedDate;
				}		

				// ################################################
				// ########## ACKNOWLEDGMENT THRESHOLD ############
				// ################################################
				if (matrix.AcknowledgmentExpected != DateTime.MinValue)
				{
					// This is the only call that passes allowMet as true, so acknowledgment is the
					// only level that can show Met. It has no warning row.
					tblSummary =  CreateSummaryRow("Acknowledgment", matrix.EffectiveSla.AcknowledgmentExceededThreshold, matrix.AcknowledgmentExpected, matrix.AcknowledgmentActual, ModifiedDate, matrixClosed, tblSummary, false, true);
				}
			}

			return tblSummary;
		}

		/// <summary>
		/// This method creates each row for the summary table
		/// </summary>
		/// <param name="escalation"></param>
		/// <param name="escalationDuration"></param>
		/// <param name="expected"></param>
		/// <param name="actual"></param>
		/// <param name="closedDate"></param>
		/// <param name="matrixClosed"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table CreateSummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual, DateTime closedDate, bool matrixClosed, Table tblSummary, bool isWarning)
		{
			// Defaults allowMet to false.
			return CreateSummaryRow(escalation,escalationDuration,expected,actual,closedDate,matrixClosed,tblSummary,isWarning,false);
		}

		/// <summary>
		/// This method creates each row for the summary table
		/// </summary>
		/// <param name="escalation"></param>
		/// <param name="escalationDuration"></param>
		/// <param name="expected"></param>
		/// <param name="actual"></param>
		/// <param name="closedDate"></param>
		/// <param name="matrixClosed"></param>
		/// <param name="tblSummary"></param>
		/// <param name="isWarning">detrmines if warning and not missed</param>
		/// <param name="allowMet">determines if the matrix allows for met escaltions</param>
		/// <returns></returns>
		protected Table CreateSummaryRow(string escalation,
			int escalationDuration,DateTime expected, 
			DateTime actual, 
			DateTime closedDate, 
			bool matrixClosed, 
			Table tblSummary, 
			bool isWarning,
			bool allowMet)
		{
			TableRow trRow = new TableRow();
			TableCell tcTitle = new TableCell();
			TableCell tcExpected = new TableCell();
			TableCell tcActual = new TableCell();

			// escalationDuration is in minutes; dividing by 60d gives hours rounded to two places,
			// so 90 shows as 1.5 hrs.
			tcTitle.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(escalationDuration/60d, 2));
			trRow.Style.Add(HtmlTextWriterStyle.BorderColor, "#transparent");
	
			// For a closed matrix, a level appears only if it has an actual time. For an open one,
			// it always appears, with an empty Actual cell until it fires.
			if (matrixClosed)
			{
				if (actual != DateTime.MinValue)
				{
					tcExpected.Text = expected.ToString();
					if (!isWarning)
					{
						if (allowMet) 
						{
							// Met only when actual is strictly earlier than expected; an equal
							// time counts as Missed.
							tcActual.Text = string.Format("{0} {1}", actual.ToString(), (actual < expected ? "Met" : "Missed"));
						}
						else 
						{
							// Without allowMet, any recorded actual time is reported as Missed.
							tcActual.Text = string.Format("{0} Missed", actual.ToString());
						}
					}
					else
					{
						// Warning rows show the time without a Met or Missed verdict.
						tcActual.Text = string.Format("{0}", actual.ToString());
					}

					trRow.Cells.Add(tcTitle);
					trRow.Cells.Add(tcExpected);
					trRow.Cells.Add(tcActual);

					tblSummary.Rows.Add(trRow);
				}
			}
			else
			{
					tcExpected.Text = expected.ToString();
					// If the escalation already happend
					if (actual > DateTime.MinValue)
					{
						if (!isWarning)
						{
							if (allowMet) 
							{
								tcActual.Text = string.Format("{0} {1}", actual.ToString(), (actual<expected ? "Met" : "Missed"));
							}
							else 
							{
								tcActual.Text = string.Format("{0} Missed", actual.ToString());
							}
						}
						else
						{
							tcActual.Text = string.Format("{0}", actual.ToString());
						}
					}

					trRow.Cells.Add(tcTitle);
					trRow.Cells.Add(tcExpected);
					trRow.Cells.Add(tcActual);

					tblSummary.Rows.Add(trRow);
			}

			return tblSummary;
		}


		/// <summary>
		/// This method populates each row for all the emegency escalations on the summary table
		/// </summary>
		/// <param name="escalation"></param>
		/// <param name="escalationDuration"></param>
		/// <param name="expected"></param>
		/// <param name="actual"></param>
		/// <param name="closedDate"></param>
		/// <param name="matrixClosed"></param>
		/// <param name="max"></param>
		/// <param name="occurrence"></param>
		/// <param name="tblSummary"></param>
		/// <returns></returns>
		protected Table CreateEmergencySummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual, DateTime closedDate, bool matrixClosed, int max, int occurrence, bool isWarning, Table tblSummary)
		{
			TableRow trRow = new TableRow();
			TableCell tcTitle = new TableCell();
			TableCell tcExpected = new TableCell();
			TableCell tcActual = new TableCell();

			tcTitle.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(escalationDuration/60d, 2));
			
			if (!isWarning)
			{
				// Only the non-warning row carries the occurrence line; occurrence 2 of max 3
				// gives "2 out of 3 occurrences".
				tcTitle.Text = string.Format("{0}<br />&nbsp;&nbsp;&nbsp;{1} out of {2} occurrences", 
												tcTitle.Text, occurrence, max);
			}

			trRow.Style.Add(HtmlTextWriterStyle.BorderColor, "#transparent");
	
			if (matrixClosed)
			{
				if (actual != DateTime.MinValue)
				{
					tcExpected.Text = expected.ToString();
					if (!isWarning)
					{
						tcActual.Text = string.Format("{0} Missed", actual.ToString());
					}
					else
					{
						tcActual.Text = string.Format("{0}", actual.ToString());
					}

					trRow.Cells.Add(tcTitle);
					trRow.Cells.Add(tcExpected);
					trRow.Cells.Add(tcActual);

					tblSummary.Rows.Add(trRow);
				}
			}
			else
			{
					tcExpected.Text = expected.ToString();
					if (actual > DateTime.MinValue)
					{
						if (!isWarning)
						{
							tcActual.Text = string.Format("{0} Missed", actual.ToString());
						}
						else
						{
							tcActual.Text = string.Format("{0}", actual.ToString());
						}
					}
					trRow.Cells.Add(tcTitle);
					trRow.Cells.Add(tcExpected);
					trRow.Cells.Add(tcActual);

					tblSummary.Rows.Add(trRow);
			}

			return tblSummary;
		}

		/// <summary>
		/// Helper method that builds the HTML rows for the OTN entries of an incident
		/// </summary>
		/// <param name="OTNTable">The OTN Table To Retrieve</param>
		/// <param name="id">Incident Identifier</param>
		/// <returns></returns>
		private string FillOTNDetails(DataTable OTNTable, int id)
		{
			StringBuilder localHtml = new StringBuilder();

			//Perform The Select
			string selectWhere = "ID = " + id.ToString();
			// OTN rows are matched on their ID column, which holds the live incident ID.
			DataRow[] rows = OTNTable.Select(selectWhere);

			if( OTNTable != null && OTNTable.Rows.Count > 0)
			{
				//Create Local Html

				foreach(DataRow row in rows)
				{
					localHtml.Append("<tr><td style=\"white-space: nowrap;\" width=\"1%\">");
					// Row values are HTML-encoded; the surrounding markup is fixed text.
					localHtml.Append(System.Web.HttpUtility.HtmlEncode(row[OTNFields.FIELD_FNAME].ToString()));
					localHtml.Append("</td><td width=\"1px\">&nbsp</td>");

					localHtml.Append("<td style=\"white-space: nowrap;\" width=\"1%\">");
					localHtml.Append(System.Web.HttpUtility.HtmlEncode(row[OTNFields.FIELD_LNAME].ToString()));
					localHtml.Append("</td><td width=\"1px\">&nbsp</td>");

					localHtml.Append("<td style=\"white-space: nowrap;\" width=\"1%\">");
					localHtml.Append(System.Web.HttpUtility.HtmlEncode(row[OTNFields.FIELD_EMAIL].ToString()));
					localHtml.Append("</td><td width=\"1px\">&nbsp</td>");

					localHtml.Append("<td style=\"white-space: nowrap;\" width=\"1%\">");
					localHtml.Append(System.Web.HttpUtility.HtmlEncode(row[OTNFields.FIELD_COMPANY].ToString()));
					localHtml.Append("</td></tr>");
				}

				// A table with no rows yields an empty string, leaving only the section header.
				return localHtml.ToString();
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// We do not want duplicate customers in our archive, so we need to check for them before
		/// inserting them into the customer table.
		/// </summary>
		/// <param name="customerDataSet"></param>
		/// <returns></returns>
		public void InsertUniqueCustomers(DataSet customerDataSet)
		{
			if (customerDataSet.Tables["ARCH_CUSTOMERS"].Rows.Count != 0)
			{
				foreach(DataRow Customers in customerDataSet.Tables["ARCH_CUSTOMERS"].Rows)
				{
					// Parameters are cleared even if the insert throws, so the next command starts
					// from an empty list. The exception still ends the loop.
					try
					{
						das.AddParameter("@fName", ParameterDirection.Input, ParameterType.NVarChar, Customers["ARCH_FNAME"].ToString());
						das.AddParameter("@lName", ParameterDirection.Input, ParameterType.NVarChar, Customers["ARCH_LNAME"].ToString());
						das.AddParameter("@email", ParameterDirection.Input, ParameterType.NVarChar, Customers["ARCH_EMAIL"].ToString());
						das.AddParameter("@company", ParameterDirection.Input, ParameterType.NVarChar, Customers["ARCH_COMPANY"].ToString());

						das.Execute(CommandType.Text, BuildInsertCommand(Customers));
					}
					finally
					{
						das.ClearParameters();
					}
				}
			}
		}

		/// <summary>
		/// This method is a helper for the InsertUniqueCustomers method and builds the parameterized insert command for the given row.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public string BuildInsertCommand(DataRow row)
		{
			// DBNull.ToString() yields an empty string, so a null company and an empty company are
			// both stored as NULL.
			string organization = row["ARCH_COMPANY"].ToString();

			//Check To See If Null Organization
			if (organization == "")
			{
				// The existence check uses IS NULL because a comparison with = never matches NULL
				// in SQL. @company is still added by the caller but is not referenced here.
				return
					@"IF NOT EXISTS(
                                    SELECT ARCH_FNAME, ARCH_LNAME, ARCH_EMAIL, ARCH_COMPANY 
                                    FROM cSupport_Archive.dbo.ARCH_CUSTOMERS 
                                    WHERE ARCH_FNAME = @fName 
                                    AND ARCH_LNAME = @lName 
                                    AND ARCH_EMAIL = @email 
                                    AND ARCH_COMPANY IS NULL)
                                    BEGIN
                                        INSERT INTO cSupport_Archive.dbo.ARCH_CUSTOMERS 
                                        (ARCH_FNAME, ARCH_LNAME, ARCH_EMAIL, ARCH_COMPANY) 
                                        VALUES (@fName,@lName,@email,NULL)
                                    END";
			}
			else
			{
				// A customer counts as already archived when first name, last name, email and
				// company all match.
				return
					@"IF NOT EXISTS(
                                    SELECT ARCH_FNAME, ARCH_LNAME, ARCH_EMAIL, ARCH_COMPANY 
                                    FROM cSupport_Archive.dbo.ARCH_CUSTOMERS 
                                    WHERE ARCH_FNAME = @fName 
                                    AND ARCH_LNAME = @lName 
                                    AND ARCH_EMAIL = @email 
                                    AND ARCH_COMPANY = @company)
                                    BEGIN
	                                    INSERT INTO cSupport_Archive.dbo.ARCH_CUSTOMERS 
                                        (ARCH_FNAME, ARCH_LNAME, ARCH_EMAIL, ARCH_COMPANY) 
                                        VALUES (@fName,@lName,@email,@company)
                                    END";
			}
		}

		/// <summary>
		/// Names must match the keys in GetCommandsForArchiving and the name used in
		/// InsertUniqueCustomers. Index 5 and the OTN tables are not renamed and are reached by
		/// index only.
		/// </summary>
		public void PopulateTableNames(DataSet sourceData)
		{
			sourceData.Tables[TableNames.ARCH_INCIDENT].TableName = "ARCH_INCIDENT";
			sourceData.Tables[TableNames.INCIDENT_AUDIT_HISTORY].TableName = "INCIDENT_AUDIT_HISTORY";
			sourceData.Tables[TableNames.ARCH_INCIDENT_ATTACHMENTS].TableName = "ARCH_INCIDENT_ATTACHMENTS";
			sourceData.Tables[TableNames.ARCH_ASSET_FIELDS].TableName = "ARCH_ASSET_FIELDS";
			sourceData.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].TableName = "ARCH_CORRESPONDENCE_FIELDS";
			sourceData.Tables[TableNames.ARCH_CORRESPONDENCE_ATTACHMENTS].TableName = "ARCH_CORRESPONDENCE_ATTACHMENTS";
			sourceData.Tables[TableNames.ARCH_CUSTOM_FIELD_DEFS].TableName = "ARCH_CUSTOM_FIELD_DEFS";
			sourceData.Tables[TableNames.ARCH_CUSTOM_FIELDS].TableName = "ARCH_CUSTOM_FIELDS";
			sourceData.Tables[TableNames.ARCH_CUSTOMERS].TableName = "ARCH_CUSTOMERS";
			sourceData.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS].TableName = "ARCH_DYNAMIC_ASSET_SCANS";
			sourceData.Tables[TableNames.ARCH_EMAIL_RECIPIENTS].TableName = "ARCH_EMAIL_RECIPIENTS";
			sourceData.Tables[TableNames.ARCH_REPS].TableName = "ARCH_REPS";
			sourceData.Tables[TableNames.ARCH_STATS_SLA_COUNTERS].TableName = "ARCH_STATS_SLA_COUNTERS";
			sourceData.Tables[TableNames.CUSTOMER_WORK_HISTORY].TableName = "CUSTOMER_WORK_HISTORY";
			sourceData.Tables[TableNames.REP_WORK_HISTORY].TableName = "REP_WORK_HISTORY";
			sourceData.Tables[TableNames.INCIDENT_SLA_HISTORY].TableName = "INCIDENT_SLA_HISTORY";
		}

		/// <summary>
		/// This method returns a dataset for the given archived incident
		/// </summary>
		/// <param name="id">The archived incident ID to retrieve</param>
		/// <param name="intNum">The incident number</param>
		/// <returns>The incident dataset containing the specified incident</returns>
		public DataSet GetArchivedIncidentDetails(int id, string intNum)
		{
			// Set Parameters
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, id);
			// @num is sized to 10 characters, the same length ScrubAuditHistory reads as an
			// incident number.
			das.AddParameter("@num", ParameterDirection.Input, ParameterType.VarChar, 10, intNum);

			DataSet ds;
			das.Execute(CommandType.StoredProcedure, "cSupport_Archive.dbo.ARCH_GET_INCIDENT", "ARCH_INCIDENT", out ds);
			das.ClearParameters();

			return ds;
		}

		/// <summary>
		/// Method to retrieve incident attachments from the Archive database
		/// </summary>
		/// <param name="identifier">Integer identifier for an archived incidents</param>
		/// <returns>DataSet containing attachment fields for an archived Incident</returns>
		public DataSet GetAttachmentsForArchivedIncident(int identifier)
		{
			// Identifiers below 1 return null rather than a DataSet, so callers must check for
			// null.
			if(identifier < 1)
			{
				return null;
			}

			string Sql = "SELECT ID,ARCH_INCIDENT_ATTACHMENT_NAME, " +
				"ARCH_INCIDENT_ATTACHMENT_TYPE " +
				"FROM cSupport_Archive.dbo.ARCH_INCIDENT_ATTACHMENTS " +
				"WHERE ARCH_INCIDENT_ID = " + identifier.ToString();

			DataSet IncidentAttachments;
			das.Execute(CommandType.Text, Sql, "ARCH_INCIDENT_ATTACHMENTS", out IncidentAttachments);

			return IncidentAttachments;
		}

		/// <summary>
		/// Method to retrieve an incident attachment's data
		/// </summary>
		/// <param name="attachmentID">Integer identifier for an incident attachment</param>
		/// <returns>DataSet containing all fields for an archived incident attachment</returns>
		public DataSet GetAttachmentFromArchivedIncidentForDownload(int attachmentID)
		{
			string Sql = "SELECT ID,ARCH_INCIDENT_ATTACHMENT_NAME, ARCH_INCIDENT_ATTACHMENT_TYPE, ARCH_INCIDENT_ATTACHMENT_DATA " +
				"FROM cSupport_Archive.dbo.ARCH_INCIDENT_ATTACHMENTS " +
				"WHERE ID = " + attachmentID.ToString();

			DataSet IncidentAttachments;
			das.Execute(CommandType.Text, Sql, "ARCH_INCIDENT_ATTACHMENT", out IncidentAttachments);

			return IncidentAttachments;
		}


		/// <summary>
		/// This Method is used to the retrieve the correspondence from the archive server
		/// </summary>
		/// <param name="identifier">Integer identifier of the requested message</param> 
		/// <returns>DataSet containing archived correspondence field data</returns>
		public DataSet GetArchivedCorrespondenceDetails(int identifier)
		{
			string Sql = "SELECT ID, ARCH_FROM, ARCH_DT_MESSAGE, ARCH_PRIORITY, " +
				"ARCH_SUBJECT, ARCH_BODY, ARCH_INCIDENT_ID " +
				"FROM cSupport_Archive.dbo.ARCH_CORRESPONDENCE_FIELDS " +
				"WHERE ID = @identifier";

			DataSet ArchivedCorrespondence = null;

			// Set Parameters
			das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int, 4, identifier);

			try
			{
				// The result table is named with the fully qualified table name, so callers must
				// use that exact string or index 0.
				das.Execute(CommandType.Text, Sql, "cSupport_Archive.dbo.ARCH_CORRESPONDENCE_FIELDS", out ArchivedCorrespondence);
			}
			finally
			{
				das.ClearParameters();
			}
			
			return ArchivedCorrespondence;
		}

		/// <summary>
		/// Method used to retrieve recipients for an archived correspondence email
		/// </summary>
		/// <param name="identifier">Integer identifier of an archived correspondence email</param> 
		/// <returns>DataSet containing list of recipients (TO & CC)</returns>
		public DataSet GetRecipientsForArchivedCorrespondence(int identifier)
		{
			string Sql = "SELECT ARCH_RECIPIENT, ARCH_RECIPIENT_TYPE, ARCH_EMAIL_ID " +
				"FROM cSupport_Archive.dbo.ARCH_EMAIL_RECIPIENTS " +
				"WHERE ARCH_EMAIL_ID = @identifier";

			// Identifiers of 0 or less return null before any parameter is added, leaving das
			// untouched.
			if(identifier <= 0)
			{
				return null;
			}

			DataSet ArchivedRecipients = null;
			
			try
			{
				// Add parameters
				das.AddParameter("@identifier", ParameterDirection.Input, ParameterType.Int, 4, identifier);

				das.Execute(CommandType.Text, Sql, "cSupport_Archive.dbo.ARCH_EMAIL_RECIPIENTS", out ArchivedRecipients);
			}
			finally
			{
				// Clear parameters
				das.ClearParameters();
			}

			return ArchivedRecipients;
		}

		/// <summary>
		/// Method to retrieve correspondence attachments from the Archive database
		/// </summary>
		/// <param name="identifier">Integer identifier for an archived correspondence</param>
		/// <returns>DataSet containing attachment fields for an archived correspondence</returns>
		public DataSet GetAttachmentsForArchivedCorrespondence(int identifier)
		{
			// Identifiers below 1 return null, as for incident attachments.
			if(identifier < 1)
			{
				return null;
			}

			string Sql = "SELECT ID,ARCH_CORSP_ATTACHMENT_NAME, " +
				"ARCH_CORSP_ATTACHMENT_TYPE " +
				"FROM cSupport_Archive.dbo.ARCH_CORRESPONDENCE_ATTACHMENTS " +
				"WHERE ARCH_CORSP_ID = " + identifier.ToString();

			DataSet CorrespondenceAttachments;
			das.Execute(CommandType.Text, Sql, "ARCH_CORRESPONDENCE_ATTACHMENTS", out CorrespondenceAttachments);

			return CorrespondenceAttachments;
		}

		/// <summary>
		/// Retrieves the Attachment for a archived correspondence message
		/// </summary>
		/// <param name="attachmentID">Int value specifying the correpondence attachment id</param>
		/// <returns>A DataSet containing the correspondence</returns>
		public DataSet GetAttachmentFromArchivedCorrespondenceForDownload(int attachmentID)
		{
			string Sql = "SELECT ID,ARCH_CORSP_ATTACHMENT_NAME, ARCH_CORSP_ATTACHMENT_TYPE, ARCH_CORSP_ATTACHMENT_DATA " +
				"FROM cSupport_Archive.dbo.ARCH_CORRESPONDENCE_ATTACHMENTS " +
				"WHERE ID = " + attachmentID.ToString();

			DataSet CorrespondenceAttachments;
			das.Execute(CommandType.Text, Sql, "ARCH_CORRESPONDENCE_ATTACHMENTS", out CorrespondenceAttachments);

			return CorrespondenceAttachments;
		}
		#endregion

		#region Internal
		/// <summary>
		/// Sets the value of the field ARCH_AUDIT_HISTORY in the 
		/// ARCH_INCIDENT table
		/// </summary>
		/// <param name="dataSet"></param>
		private void SetAuditHistory(DataSet dataSet)
		{
			string test;

			// Create a relation from incident audit history to get all the audit
			// history of the incident
			DataRelation relation = dataSet.Relations.Add("incidentToAuditHistory",
				dataSet.Tables[TableNames.ARCH_INCIDENT].Columns["ARCH_INCIDENT_NUMBER"],
				dataSet.Tables[TableNames.INCIDENT_AUDIT_HISTORY].Columns["INCIDENT_NUMBER"]);

			StringBuilder sb;
			DateTime dateCreated;

			foreach(DataRow dr in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				sb = new StringBuilder();
				foreach(DataRow chDr in dr.GetChildRows(relation))
				{
					// Each entry is written as the date in dd-MMM-yyyy, the long time, the offset
					// in parentheses, " - ", the owner ID, then the entry text and a blank line.
					// On a DateTime, zzz gives the machine's local offset, such as "(+02:00 UTC)",
					// not an offset stored with the value.
					dateCreated = (DateTime)chDr["DT_CREATED"];
					sb.Append(dateCreated.ToString("dd-MMM-yyyy "));
					sb.Append(dateCreated.ToLongTimeString());
					sb.Append(dateCreated.ToString(" (zzz UTC)"));
					sb.Append(" - ");
					sb.Append(chDr["ID_OWNER"].ToString());
					sb.Append("\n");
					sb.Append(chDr["ENTRY"].ToString());
					sb.Append("\n");
					sb.Append("\n");
				}
				// Only audit history is scrubbed; the SLA, approval and work histories keep their
				// links as written.
				test = sb.ToString();
				// detect and scrub links
				if(test.IndexOf(".openCorrespondence(") > -1)
				{
					// Correspondence links are rewritten first, then incident links. Each pass
					// runs only if its marker text is present.
					test = ScrubAuditHistory(dataSet, test, SCRUB_CORRESPONDENCE_URL);
				}
				if(test.IndexOf("/Incident/default.aspx?ID=") > -1)
				{
                    test = ScrubAuditHistory(dataSet, test, SCRUB_INCIDENT_URL);
				}
				dr["ARCH_AUDIT_HISTORY"] = test;
			}
		}

		/// <summary>
		/// Sets the value of the field ARCH_INC_SLA_HISTORY in the 
		/// ARCH_INCIDENT table
		/// </summary>
		/// <param name="dataSet"></param>
		private void SetSlaHistory(DataSet dataSet)
		{
			// Create a relation from incident SLA history to get
			// the SLA history of the incident
			DataRelation relation = dataSet.Relations.Add("incidentToSlaHistory",
				dataSet.Tables[TableNames.ARCH_INCIDENT].Columns["ARCH_INCIDENT_NUMBER"],
				dataSet.Tables[TableNames.INCIDENT_SLA_HISTORY].Columns["INCIDENT_NUMBER"]);

			StringBuilder sb;
			DateTime dateCreated;

			// Same entry layout and relation rules as SetAuditHistory, without link scrubbing.
			foreach(DataRow dr in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				sb = new StringBuilder();
				foreach(DataRow chDr in dr.GetChildRows(relation))
				{
					dateCreated = (DateTime)chDr["DT_CREATED"];
					sb.Append(dateCreated.ToString("dd-MMM-yyyy "));
					sb.Append(dateCreated.ToLongTimeString());
					sb.Append(dateCreated.ToString(" (zzz UTC)"));
					sb.Append(" - ");
					sb.Append(chDr["ID_OWNER"].ToString());
					sb.Append("\n");
					sb.Append(chDr["ENTRY"].ToString());
					sb.Append("\n");
					sb.Append("\n");
				}
				dr["ARCH_INC_SLA_HISTORY"] = sb.ToString();
			}
		}

		/// <summary>
		/// Sets the value of the field ARCH_INC_APPROVAL_HISTORY in the 
		/// ARCH_INCIDENT table
		/// </summary>
		/// <param name="dataSet"></param>
		private void SetApprovalHistory(DataSet dataSet)
		{
			// Create a relation from incident approval history to get
			// the approval history of the incident
			DataRelation relation = dataSet.Relations.Add("incidentToApprovalHistory",
				dataSet.Tables[TableNames.ARCH_INCIDENT].Columns["ARCH_INCIDENT_NUMBER"],
				dataSet.Tables[TableNames.INCIDENT_APPROVAL_HISTORY].Columns["INCIDENT_NUMBER"]);

			StringBuilder sb;
			DateTime dateCreated;

			foreach(DataRow dr in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				sb = new StringBuilder();
				foreach(DataRow chDr in dr.GetChildRows(relation))
				{
					dateCreated = (DateTime)chDr["DT_CREATED"];
					sb.Append(dateCreated.ToString("dd-MMM-yyyy "));
					sb.Append(dateCreated.ToLongTimeString());
					sb.Append(dateCreated.ToString(" (zzz UTC)"));
					sb.Append(" - ");
					sb.Append(chDr["ID_OWNER"].ToString());
					sb.Append("\n");
					sb.Append(chDr["ENTRY"].ToString());
					sb.Append("\n");
					sb.Append("\n");
				}
				dr["ARCH_INC_APPROVAL_HISTORY"] = sb.ToString();
			}
		}

		/// <summary>
		/// This code finds any URLs that reference system items
		/// (Correspondence, Incident, etc) and scrubs out the reference so that any
		/// archive viewer will be able to interpret the link.
		/// </summary>
		/// <param name="dataSet">The DataSet containing the archived elements</param>
		/// <param name="history">The string to scrub (either audit, wh, or issue)</param>
		/// <param name="scrubID">Scrub type (see constants in this class)</param>
		/// <returns>Scrubbed scrub string</returns>
		private string ScrubAuditHistory(DataSet dataSet, string history, int scrubID)
		{
			// This method was constructed utilizing substrings to help gain the
			// performance we need for the large amounts of data we are dealing with.
			// DO NOT attempt to 'redefine' this method without performance testing.

			// Declare variables
			StringBuilder finalSb = new StringBuilder();
			int pos = 0;		// initialize to 0 always
			int beginIdx = 0;	// index of the '(' character for correspondence
			int endIdx = 0;		// index of the ')' character for correspondence
			int quoteIdx = 0;	// index of quote character for incident
			int arrow = 0;		// index of the '>' character for incident
			// For correspondence:
			// The ID of the correspondence which is substringed from the index of the
			// '(' to the index of the ')'
			string correId = "";
			// For incidents:
			// The INCIDENT_NUMBER of the incident which is substringed from the index
			// after the '>' character
			string incidentNum = "";
			
			switch(scrubID)
			{
				case SCRUB_CORRESPONDENCE_URL:
					// Loop while there are still references to system items
					while(beginIdx > -1)
					{
						// get the inital index of the correspondence url
						beginIdx = history.IndexOf(".openCorrespondence(", pos);
						// if no '.openCorrespondence(' was found, add the remaining to scrubbed
						if(beginIdx == -1)
						{
							finalSb.Append(history.Substring(pos));
							break;
						}
						// otherwise append to the correspondence index
						finalSb.Append(history.Substring(pos, beginIdx-pos));
						// Now we have the beginning and the end of the string, we need the ')' character
						beginIdx = beginIdx+20;
						// 20 is the length of '.openCorrespondence(', so beginIdx now points at
						// the first character of the ID. pos is later set to the ')' itself, so
						// the next append copies the closing parenthesis.
						endIdx = history.IndexOf(')', beginIdx);
						// If we fail to find a closing tag, just return the original string
						if(endIdx == -1)
						{
							// With no closing parenthesis, the whole input is returned unchanged,
							// discarding anything already rewritten in this pass.
							finalSb = new StringBuilder(history);
							break;
						}
						// No error, so set position marker
						pos = endIdx;
						// Set the new link
						finalSb.Append(".openArchivedCorrespondence(");
						// Get the original id
						correId = history.Substring(beginIdx, endIdx-beginIdx);
						// No original correspondence?
						if(correId.Length == 0)
						{
							// An empty ID emits the new prefix with nothing inside; the ')' still
							// follows through the next append.
							continue;
						}
						// Parse the id; if it is an integer, look up its new value
						int test;
						// A non-numeric ID is kept as written. A numeric ID is mapped to its new
						// archive ID. If that correspondence is not in this batch, the lookup
						// returns null and the link is left with an empty argument. Example:
						// '.openCorrespondence(42)', where the row with OLD_EMAIL_ID 42 now has ID
						// 1005, becomes '.openArchivedCorrespondence(1005)'.
						if(int.TryParse(correId, out test))
						{
							// The ID is an integer, so assign the new Id after we look it up
							correId = this.GetNewIdForOldCorrespondenceId(dataSet, test);
						}
						// The new value has been looked up, append it
						if(correId != null)
						{
							finalSb.Append(correId);
						}
					}
					break;
				// Incident links are rewritten to the archive page by incident number, because
				// archive incident IDs are renumbered and do not match live IDs.
				case SCRUB_INCIDENT_URL:
					// Loop while there are still references to system items
					while(beginIdx > -1)
					{
						// get the inital index of the inciden url
						beginIdx = history.IndexOf("/Incident/default.aspx?ID=", pos);
						// if no incident url was found, add the remaining to scrubbed
						if(beginIdx == -1)
						{
							finalSb.Append(history.Substring(pos));
							break;
						}
						// find the > index
						arrow = history.IndexOf(">", beginIdx)+1;
						// otherwise append up to the incident url index
						finalSb.Append(history.Substring(pos, beginIdx-pos));
						// Now we have the beginning of the url, we need the closing quote character
						beginIdx = beginIdx+26;
						// 26 is the length of '/Incident/default.aspx?ID=', so beginIdx points at
						// the live ID. That ID is dropped up to the closing single quote, and the
						// link text after the first '>' supplies the incident number, read as
						// exactly 10 characters. Substring throws if fewer remain. Example:
						// href='/Incident/default.aspx?ID=77'>NNNNNNNNNN becomes
						// href='/Archive/dialogs/ArchivedIncident.aspx?ID=-3&IncNum=NNNNNNNNNN'>NNNNNNNNNN;
						// the quote and the link text are kept.
						quoteIdx = history.IndexOf('\'', beginIdx);
						// If we fail to find a closing tag, just return the original string
						if(quoteIdx == -1)
						{
							// As in the correspondence branch, a missing closing quote returns the
							// input unchanged.
							finalSb = new StringBuilder(history);
							break;
						}
						// No error, so set position marker
						pos = quoteIdx;
						// Set the new link
						finalSb.Append("/Archive/dialogs/ArchivedIncident.aspx?ID=-3&IncNum=");
						// Get the incident number
						incidentNum = history.Substring(arrow, 10);
						// append the incident number
						finalSb.Append(incidentNum.ToString());
					}
					break;
			}
			return finalSb.ToString();
		}

		/// <summary>
		/// Given an old identifier, returns the new identifier
		/// </summary>
		/// <param name="data">The data contaning the tables to peform the look up against</param>
		/// <param name="oldIdentifier">Int value specifying the OLD_EMAIL_ID</param>
		/// <returns>A string representing the new indentifier of the corres</returns>
		private string GetNewIdForOldCorrespondenceId(DataSet data, int oldIdentifier)
		{
			// By now ID holds the new archive ID, and OLD_EMAIL_ID the live one. The first match
			// wins. Null means the correspondence is not in this batch.
			string SearchExpression = "OLD_EMAIL_ID" + " = " + oldIdentifier.ToString();
			DataRow[] foundRows;
			foundRows = data.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Select(SearchExpression);
			// if array length is 0, there are no records in the result set.
			if(foundRows.Length > 0)
			{
				// there are records --> record != null
				return foundRows[0]["ID"].ToString();
			}

			return null;
		}

		/// <summary>
		/// Sets ARCH_WK_HISTORY from REP_WORK_HISTORY, with the same entry layout and relation
		/// rules as SetAuditHistory.
		/// </summary>
		private void SetWorkHistory(DataSet dataSet)
		{
			// Create a relation from rep work history to get
			// the rep work history of the incident
			DataRelation relation = dataSet.Relations.Add("incidentToWorkHistory",
				dataSet.Tables[TableNames.ARCH_INCIDENT].Columns["ARCH_INCIDENT_NUMBER"],
				dataSet.Tables[TableNames.REP_WORK_HISTORY].Columns["INCIDENT_NUMBER"]);

			StringBuilder sb;
			DateTime dateCreated;

			foreach(DataRow dr in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				sb = new StringBuilder();
				foreach(DataRow chDr in dr.GetChildRows(relation))
				{
					dateCreated = (DateTime)chDr["DT_CREATED"];
					sb.Append(dateCreated.ToString("dd-MMM-yyyy "));
					sb.Append(dateCreated.ToLongTimeString());
					sb.Append(dateCreated.ToString(" (zzz UTC)"));
					sb.Append(" - ");
					sb.Append(chDr["ID_OWNER"].ToString());
					sb.Append("\n");
					sb.Append(chDr["ENTRY"].ToString());
					sb.Append("\n");
					sb.Append("\n");
				}
				dr["ARCH_WK_HISTORY"] = sb.ToString();
			}
		}

		/// <summary>
		/// Sets the value of the field ARCH_CUST_WK_HISTORY in the 
		/// ARCH_INCIDENT table
		/// </summary>
		/// <param name="dataSet"></param>
		private void SetCustomerHistory(DataSet dataSet)
		{
			// Create a relation from customer work history to get
			// the customer work history of the incident
			DataRelation relation = dataSet.Relations.Add("incidentToCustomerHistory",
				dataSet.Tables[TableNames.ARCH_INCIDENT].Columns["ARCH_INCIDENT_NUMBER"],
				dataSet.Tables[TableNames.CUSTOMER_WORK_HISTORY].Columns["INCIDENT_NUMBER"]);

			StringBuilder sb;
			DateTime dateCreated;

			foreach(DataRow dr in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				sb = new StringBuilder();
				foreach(DataRow chDr in dr.GetChildRows(relation))
				{
					dateCreated = (DateTime)chDr["DT_CREATED"];
					sb.Append(dateCreated.ToString("dd-MMM-yyyy "));
					sb.Append(dateCreated.ToLongTimeString());
					sb.Append(dateCreated.ToString(" (zzz UTC)"));
					sb.Append(" - ");
					sb.Append(chDr["ID_OWNER"].ToString());
					sb.Append("\n");
					sb.Append(chDr["ENTRY"].ToString());
					sb.Append("\n");
					sb.Append("\n");
				}
				dr["ARCH_CUST_WK_HISTORY"] = sb.ToString();
			}
		}

		/// <summary>
		/// This method builds and returns a collection of archive commands to be executed
		/// </summary>
		/// <returns></returns>
		private KeyedList GetCommandsForArchiving()
		{
			// Keys must equal the dataset table names set in PopulateTableNames. Tables not listed
			// here, the history tables and ARCH_CUSTOMERS, are not part of this save. Histories
			// travel as text on ARCH_INCIDENT, and customers go through InsertUniqueCustomers.
			KeyedList commands = new KeyedList();
			commands.Add("ARCH_INCIDENT", "Select * from cSupport_Archive.dbo.ARCH_INCIDENT");
			commands.Add("ARCH_INCIDENT_ATTACHMENTS", "Select * from cSupport_Archive.dbo.ARCH_INCIDENT_ATTACHMENTS");
			commands.Add("ARCH_CUSTOM_FIELD_DEFS", "Select * from cSupport_Archive.dbo.ARCH_CUSTOM_FIELD_DEFS");
			commands.Add("ARCH_CUSTOM_FIELDS", "Select * from cSupport_Archive.dbo.ARCH_CUSTOM_FIELDS");
			commands.Add("ARCH_ASSET_FIELDS", "Select * from cSupport_Archive.dbo.ARCH_ASSET_FIELDS");
			commands.Add("ARCH_REPS", "Select * from cSupport_Archive.dbo.ARCH_REPS");
			commands.Add("ARCH_CORRESPONDENCE_FIELDS", "Select * from cSupport_Archive.dbo.ARCH_CORRESPONDENCE_FIELDS");
			commands.Add("ARCH_EMAIL_RECIPIENTS", "Select * from cSupport_Archive.dbo.ARCH_EMAIL_RECIPIENTS");
			commands.Add("ARCH_CORRESPONDENCE_ATTACHMENTS", "Select * from cSupport_Archive.dbo.ARCH_CORRESPONDENCE_ATTACHMENTS");
			commands.Add("ARCH_STATS_SLA_COUNTERS", "Select * from cSupport_Archive.dbo.ARCH_STATS_SLA_COUNTERS");

			return commands;
		}

		/// <summary>
		/// Builds a dataset that holds the same data as the (original) specified dataset but references many tables
		/// </summary>
		/// <param name="sourceDataSet">The non-clone (original) dataset to dublicate</param>
		/// <returns>A dataset that holds the same data as the original dataset but references many tables</returns>
		private DataSet GetDataSetClone(DataSet sourceDataSet)
		{
			// Clone the dataset
			DataSet clone;
			// Clone copies the schema, relations and constraints, but no rows.
			clone = sourceDataSet.Clone();

			// Get the data from the original dataset
			// Iterate, add one table at a time

			foreach(DataTable originalTable in sourceDataSet.Tables)
			{
				foreach(DataRow row in originalTable.Rows)
				{
					// LoadDataRow with false leaves each copied row in the Added state, whereas
					// the source rows were filled from a query and then edited in place. Tables
					// are copied in dataset order, and ARCH_INCIDENT comes first. The copied
					// history relations depend on that order, because a child row added before its
					// parent breaks the foreign-key constraint.
					clone.Tables[originalTable.TableName].LoadDataRow(row.ItemArray, false);
				}
			}

			return clone;
		}

		/// <summary>
		/// Moves incidents from Live to Deleted Incidents table
		/// </summary>
		/// <param name="archivedIncidentsIDs">Incident IDs to delete</param>
		private void MarkIncidentsForDeletion(Int32[] archivedIncidentsIDs)
		{
			// The IDs are the live ones captured in Archive before renumbering.
			for(int count = 0; count < archivedIncidentsIDs.Length; count++)
			{
				try
				{
					// Prepare parameters
					das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, archivedIncidentsIDs[count]);
					das.AddParameter("@removeChildren", ParameterDirection.Input, ParameterType.Bit, 1, false);
					das.AddParameter("@updateServiceContracts", ParameterDirection.Input, ParameterType.Bit, 1, false);
					das.AddParameter("@currentRep", ParameterDirection.Input, ParameterType.Int, 4, 0);
					das.Execute(CommandType.StoredProcedure, "DELETE_INCIDENT");
				}
				finally
				{
					if(das != null)
					{
						das.ClearParameters();
					}
				}// finally
			}
		}

		/// <summary>
		/// This method deletes the correspondence that was archived from the Live system.
		/// </summary>
		/// <param name="correspondenceIds">The array of ID's to delete</param>
		private void DeleteCorrespondence(Int32[] correspondenceIds)
		{
			for(int count = 0; count < correspondenceIds.Length; count++)
			{
				try
				{
					// Prepare parameters
					das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, correspondenceIds[count]);
					das.Execute(CommandType.StoredProcedure, "DELETE_CORRESPONDENCE_EMAIL");
				}
				finally
				{
					das.ClearParameters();
				}// finally
			}
		}

		/// <summary>
		/// Gets the max archive incident ID in the archive
		/// </summary>
		/// <returns>a value indicating the max archive incident id</returns>
		private int GetMaxArchIncidentID()
		{
			int maxID = 0;
			// The return value of ARCH_GET_INCIDENT called with @id -1 is read as the highest
			// archive incident ID. GetMaxCorrespondenceID calls the same procedure with -2.
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, -1);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "cSupport_Archive.dbo.ARCH_GET_INCIDENT");
			das.GetParameterValue("@return", out maxID);
			das.ClearParameters();

			return maxID;
		}

		/// <summary>
		/// Gets the max archive correspondence ID in the archive
		/// </summary>
		/// <returns>a value indicating the max archive correspondence id</returns>
		private int GetMaxCorrespondenceID()
		{
			int maxID = 0;
			das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, -2);
			das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

			das.Execute(CommandType.StoredProcedure, "cSupport_Archive.dbo.ARCH_GET_INCIDENT");
			das.GetParameterValue("@return", out maxID);
			das.ClearParameters();

			return maxID;
		}

		/// <summary>
		/// This method gets the largest custom field definition ID in the archive database
		/// </summary>
		/// <returns></returns>
		private int GetMaxCustomFieldDefID()
		{
			int result = -1;

			try
			{
				// Add parameters
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

				// Execute procedure
				das.Execute(CommandType.StoredProcedure, "cSupport_Archive.dbo.CUSTOM_FIELD_DEF_GET_MAX_ID");

				// Get the desirec value
				das.GetParameterValue("@return", out result);
			}
			finally
			{
				das.ClearParameters();
			}

			return result;
		}

		/// <summary>
		/// This method gets the largest rep ID in the archive database
		/// </summary>
		/// <returns></returns>
		private int GetMaxRepID()
		{
			int result = -1;

			try
			{
				// Add parameters
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Int, 4);

				// Execute procedure
				das.Execute(CommandType.StoredProcedure, "cSupport_Archive.dbo.REPS_GET_MAX_ID");

				// Get the desirec value
				das.GetParameterValue("@return", out result);
			}
			finally
			{
				das.ClearParameters();
			}

			return result;
		}

		/// <summary>
		/// This method sets the incident ID in the related tables using the incident number
		/// </summary>
		/// <param name="dataSet">The set of tables whose ID needs to be filled</param>
		private void FillArchiveIncidentIDInRelatedTables(DataSet dataSet)
		{
			int incidentID = GetMaxArchIncidentID();

			// Update the IDs in the incident table first
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_INCIDENT].Rows)
			{
				// New IDs continue after the archive maximum; for example, a maximum of 500 and
				// three incidents give 501, 502 and 503. Incident numbers stay unchanged and are
				// what links the child tables below.
				row["ID"] = ++incidentID;
			}
			string SearchExpression;
			DataRow[] foundRows;

			// Update the incident attachments table
			foreach (DataRow row in dataSet.Tables[TableNames.ARCH_INCIDENT_ATTACHMENTS].Rows)
			{
				// Every child row must carry an incident number present in this batch. Otherwise
				// foundRows is empty, indexing it throws, and the batch rolls back.
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
            // This is not needed anymore since all the rows 
			// has been populated and there is no use of this field
            dataSet.Tables[TableNames.ARCH_INCIDENT_ATTACHMENTS].Columns.Remove("INCIDENT_NUMBER");

			// Update the custom fields table
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_CUSTOM_FIELDS].Rows)
			{
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
            // This is not needed anymore since all the rows 
			// has been populated and there is no use of this field
            dataSet.Tables[TableNames.ARCH_CUSTOM_FIELDS].Columns.Remove("INCIDENT_NUMBER");

			// Update the correspondence table
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Rows)
			{
                // Skip correspondence that has no incident number
				if(row["INCIDENT_NUMBER"] == System.DBNull.Value) 
				{
					// Such rows keep whatever ARCH_INCIDENT_ID the query returned.
					continue;
				}
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
            // This is not needed anymore since all the rows 
			// has been populated and there is no use of this field
            dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Columns.Remove("INCIDENT_NUMBER");

			// Update the asset fields table
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_ASSET_FIELDS].Rows)
			{
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
            // This is not needed anymore since all the rows 
			// has been populated and there is no use of this field
            dataSet.Tables[TableNames.ARCH_ASSET_FIELDS].Columns.Remove("INCIDENT_NUMBER");

			// Update the SLA stats counters table
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_STATS_SLA_COUNTERS].Rows)
			{
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
			// This is not needed anymore since all the rows 
			// has been populated and there is no use of this field
			dataSet.Tables[TableNames.ARCH_STATS_SLA_COUNTERS].Columns.Remove("INCIDENT_NUMBER");

			// Update the dynamic asset scans table
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS].Rows)
			{
				SearchExpression = "ARCH_INCIDENT_NUMBER" + " = '" + row["INCIDENT_NUMBER"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_INCIDENT].Select(SearchExpression);
				// Scan rows need the archive incident ID here, because
				// CopyDynamicScansToAttachments copies it onto the new attachment rows.
				row["ARCH_INCIDENT_ID"] = foundRows[0]["ID"];
			}
			// It's ok to remove the incident number in the dynamic asset scan table
			dataSet.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS].Columns.Remove("INCIDENT_NUMBER");
		}

		/// <summary>
		/// This method sets the correspondence ID in the related tables using the OLD correspondence ID
		/// and assigned new sequential unique ids as well as the archive_rep_id's
		/// </summary>
		/// <param name="dataSet">The set of tables whose ID needs to be filled</param>
		private void FillCorrespondenceRelatedTables(DataSet dataSet)
		{
			// Must update rep to new ID's prior to updateing the correspondence
			// These ids are unique as well, but are not related to the correspondence
			int repId = GetMaxRepID();
			// Reps get new IDs first, because correspondence rows map ARCH_REP_ID from the live
			// rep ID in ID_REP to the new rep ID.
			foreach(DataRow row in dataSet.Tables[TableNames.ARCH_REPS].Rows)
			{
				row["ID"] = repId++;
			}
			int correspondenceID = GetMaxCorrespondenceID();
			string SearchExpression;
			DataRow[] foundRows;

			// Update the correspondence table
			foreach (DataRow row in dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Rows)
			{
				// Correspondence IDs continue after the archive maximum; for example, a maximum of
				// 1000 gives 1001, 1002 and so on.
				row["ID"] = ++correspondenceID;
				// A correspondence with no rep keeps a null ARCH_REP_ID. A rep ID with no match in
				// ARCH_REPS leaves foundRows empty, and indexing it throws.
				if (row.IsNull("ARCH_REP_ID") == false)
				{
					SearchExpression = "ID_REP" + " = " + row["ARCH_REP_ID"].ToString();
					foundRows = dataSet.Tables[TableNames.ARCH_REPS].Select(SearchExpression);
					// now ARCH_REP_ID == the new arch_rep.id (was == old id)
					row["ARCH_REP_ID"] = foundRows[0]["ID"];
				}
			}

			// Update the EMAIL_ID field in the attachments table using the OLD ID
			foreach (DataRow row in dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_ATTACHMENTS].Rows)
			{
				// Attachments and recipients are linked through the email GUID rather than an ID,
				// so they can still be matched after the IDs above were replaced. A GUID with no
				// matching correspondence leaves foundRows empty, and indexing it throws.
				SearchExpression = "ARCH_GUID" + " = '" + row["EMAIL_GUID"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Select(SearchExpression);
				row["ARCH_CORSP_ID"] = foundRows[0]["ID"];
			}

			// Update the EMAIL_ID field in the recipients table using the OLD ID
			foreach (DataRow row in dataSet.Tables[TableNames.ARCH_EMAIL_RECIPIENTS].Rows)
			{
				SearchExpression = "ARCH_GUID" + " = '" + row["EMAIL_GUID"] + "'";
				foundRows = dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Select(SearchExpression);
				row["ARCH_EMAIL_ID"] = foundRows[0]["ID"];
			}

			// The correspondence is all linked up, the old ID is no longer needed
            dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_FIELDS].Columns.Remove("ARCH_GUID");
			// The GUID columns and ID_REP are dropped once linking is done. OLD_EMAIL_ID stays,
			// because ScrubAuditHistory later maps old IDs through it.
			dataSet.Tables[TableNames.ARCH_CORRESPONDENCE_ATTACHMENTS].Columns.Remove("EMAIL_GUID");
			dataSet.Tables[TableNames.ARCH_EMAIL_RECIPIENTS].Columns.Remove("EMAIL_GUID");
			dataSet.Tables[TableNames.ARCH_REPS].Columns.Remove("ID_REP");
		}

		/// <summary>
		/// Updates the custom field definition ID references in the archive data
		/// </summary>
		/// <param name="archiveData">The DataSet containing the archive data</param>
		private void UpdateCustomFieldReferences(DataSet archiveData)
		{
			DataTable customFieldDefs = archiveData.Tables[TableNames.ARCH_CUSTOM_FIELD_DEFS];
			DataTable customFields = archiveData.Tables[TableNames.ARCH_CUSTOM_FIELDS];

			// With no definitions or no custom field rows, nothing is renumbered.
			if(customFieldDefs == null || customFieldDefs.Rows.Count == 0 ||
				customFields == null || customFields.Rows.Count == 0)
			{
				return;
			}

			// Get the maximum definition ID in the archive
			int maxArchiveFieldID = GetMaxCustomFieldDefID();
			// A result of -1 leaves all definition and field IDs as they are.
			if(maxArchiveFieldID == -1)
			{
				return;
			}

			// Update all definition references in custom field data and custom field definitions with unique IDs
			int live;
			DataRow[] customFieldRows;
			// The live ID is saved before it is overwritten, because the custom field rows still
			// refer to it.
			foreach(DataRow cfdRow in customFieldDefs.Rows)
			{
				// Save the live ID
				live = (int)cfdRow["ID"];
				// Update the CFD to have a unique archive ID
				cfdRow["ID"] = maxArchiveFieldID;

				// Find all CF data that references the specified CFD
				customFieldRows = customFields.Select("ARCH_CUSTOM_FIELD_DEF_ID = " + live);
				// Update the reference of all CF data to the new CFD ID (they are linked via 'ARCH_CUSTOM_FIELD_DEF_ID');
				foreach(DataRow cfRow in customFieldRows)
				{
					cfRow["ARCH_CUSTOM_FIELD_DEF_ID"] = maxArchiveFieldID;
				}

				// Increment archive ID for the next CFD ID
				maxArchiveFieldID++;
			}
		}

		/// <summary>
		/// Copies the dynamic asset scans from the source dataset to the attachments table since dynamic asset scans
		/// won't be migrated to the archive database
		/// </summary>
		/// <param name="archiveData">The dataset that contains the archive data</param>
		private void CopyDynamicScansToAttachments(DataSet archiveData)
		{
			// Fetch the attachment table
			DataTable newAttachments = archiveData.Tables[TableNames.ARCH_INCIDENT_ATTACHMENTS];

			// Must run after FillArchiveIncidentIDInRelatedTables, so that ARCH_INCIDENT_ID is
			// already the archive ID, and before the scan table is removed and the dataset cloned.
			if(archiveData.Tables.Count > 0 && archiveData.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS].Rows.Count > 0 && newAttachments != null)
			{
				// Iterate through the dynamic scan table and convert each entry to an attachment
				foreach(DataRow row in archiveData.Tables[TableNames.ARCH_DYNAMIC_ASSET_SCANS].Rows)
				{
					string scanTitle = row["ARCH_TITLE"].ToString();
					DateTime scanDate = (DateTime)row["ARCH_DT_SCAN"];
					// The date uses the current culture's default DateTime format. Any '/' it
					// produces is replaced below.
					string attachmentName = String.Format(SCAN_ATTACHMENT_NAME, scanTitle, scanDate);

					// Convert the serialized asset into a byte array
					byte[] assetByteCode = (byte[])row["ARCH_SCAN"];
					Fenvolia.cAsset.Facade.Schema.Asset scannedAsset = Fenvolia.cAsset.Facade.Schema.Asset.Deserialize(assetByteCode);

					// Render the asset object as an HTML attachment
					assetByteCode = ConvertAssetObjectToAttachment(scannedAsset, attachmentName, scanTitle, scanDate);

					DataRow newAttachment = newAttachments.NewRow();
					newAttachment["ARCH_INCIDENT_ID"] = row["ARCH_INCIDENT_ID"];
					newAttachment["ARCH_INCIDENT_ATTACHMENT_NAME"] = attachmentName.Replace('/', '-'); // Causes hang for Asset Load if kept
					newAttachment["ARCH_INCIDENT_ATTACHMENT_DATA"] = assetByteCode;
					newAttachment["ARCH_INCIDENT_ATTACHMENT_TYPE"] = "text/html";
					// New attachment rows are added to the working dataset and carried into the
					// clone with the rest.
					newAttachments.Rows.Add(newAttachment);
				}
			}
		}

		/// <summary>
		/// Converts an asset object to a byte array
		/// </summary>
		/// <param name="asset">The asset to convert</param>
		/// <param name="attachmentName">The attachment name of the asset</param>
		/// <param name="scanTitle">The title of the scan</param>
		/// <param name="scanDate">The date of the scan</param>
		/// <returns></returns>
		private byte[] ConvertAssetObjectToAttachment(Fenvolia.cAsset.Facade.Schema.Asset asset, string attachmentName, string scanTitle, DateTime scanDate)
		{
			byte[] assetByteCode = null;

			using(MemoryStream outputStream = new MemoryStream())
			{
				// StreamWriter with no encoding argument writes UTF-8 without a byte order mark.
				// Disposing the writer also closes the MemoryStream, so the bytes must be read
				// inside this block.
				using(HtmlTextWriter writer = new HtmlTextWriter(new StreamWriter(outputStream)))
				{
					writer.RenderBeginTag(HtmlTextWriterTag.Html);

					// Header with the attachment name as title
					writer.RenderBeginTag(HtmlTextWriterTag.Head);
					writer.RenderBeginTag(HtmlTextWriterTag.Title);
					writer.Write(attachmentName);
					writer.RenderEndTag();
					writer.RenderEndTag();

					writer.RenderBeginTag(HtmlTextWriterTag.Body);
					Fenvolia.cAsset.Web.UI.WebControls.Asset assetTag = new Fenvolia.cAsset.Web.UI.WebControls.Asset();
					assetTag.AssetATitle = scanTitle;
					assetTag.AssetAScanDate = scanDate;
					assetTag.PrintableDisplay = true;
					assetTag.BorderWidth = Unit.Pixel(0);
					assetTag.Height = Unit.Percentage(100);
					assetTag.Width = Unit.Percentage(100);
					assetTag.HeaderForeColor = System.Drawing.Color.White;
					assetTag.AssetA = asset;

					// Render the asset details
					assetTag.DataBind();
					assetTag.RenderControl(writer);

					writer.RenderEndTag();

					writer.RenderEndTag();
					// Flush pushes buffered text into the stream. Without it, the read below would
					// see a truncated document.
					writer.Flush();
					// The read starts from the beginning of the stream and copies its full length.
					outputStream.Seek(0, SeekOrigin.Begin);
					assetByteCode = new byte[outputStream.Length];
					int c = 0;
					while(c < outputStream.Length)
					{
						assetByteCode[c++] = Convert.ToByte(outputStream.ReadByte());
					}
				}
			}

			return assetByteCode;
		}

        /// <summary>
		/// Method to retrieve incident SLA stat counters from the Archive database
		/// </summary>
		/// <param name="incidentIdentifier">An archived incident's identifier</param>
		/// <returns>A dataset containing the SLA stat counters for an archived incident</returns>
		public DataSet GetSLAStatsForArchivedIncident(int incidentIdentifier)
		{
			// Aliases rename the archive columns to ID_INCIDENT, STATUS, PRIORITY, REP_NAME and
			// MINUTES, and the result table to STATS_SLA_COUNTERS. Readers use those names, not
			// the ARCH_ ones.
			string Sql = @"SELECT	ID, ARCH_INCIDENT_ID AS 'ID_INCIDENT', ARCH_STATUS_LABEL AS 'STATUS', ARCH_PRIORITY AS 'PRIORITY',
									ARCH_ASSIGNEE AS 'REP_NAME', ARCH_MINUTES AS 'MINUTES'
							FROM	cSupport_Archive.dbo.ARCH_STATS_SLA_COUNTERS AS STATS_SLA_COUNTERS
							WHERE	ARCH_INCIDENT_ID = " + incidentIdentifier.ToString();

			DataSet IncidentStatusCounters = null;
			das.Execute(CommandType.Text, Sql, "STATS_SLA_COUNTERS", out IncidentStatusCounters);            

			return IncidentStatusCounters;
		}

        /// <summary>
        /// Returns the archived Incident Identifier
        /// </summary>
        /// <param name="incidentNumber">A string value specifying the Incident Number</param>
        /// <returns>An int identifier for the archived incident</returns>
        public int GetArchivedIncidentID(string incidentNumber)
        {
            int archivedIncidentID = 0;
            // Passes -3 with the number, the same pair that rewritten incident links put in their
            // query string.
            DataSet ds = GetArchivedIncidentDetails(-3, incidentNumber);
			
            if (ds.Tables[0].Rows.Count > 0)
            {
				DataTable dataTable;

				dataTable = ds.Tables["ARCH_INCIDENT"];

				if(dataTable != null && dataTable.Rows.Count > 0)
				{
					DataRow row;
					row = dataTable.Rows[0];
	
					if(row != null)
					{
						if(row.IsNull("ID") == false)
						{
							archivedIncidentID = Convert.ToInt32(row["ID"].ToString());
						}
					}
				}
            }
			
            // 0 means no archived incident with that number was found.
            return archivedIncidentID;
        }

		/// <summary>
		/// Method to retrieve incidents from the archived database which contain inline images 
		/// in the issue description, as issues are all upgraded in 9.5
		/// </summary>
		/// <returns>Returns a collection of key-value pairs, where keys are the archived incident IDs and 
		/// the values are the issue descriptions</returns>
		public NameValueCollection GetIssueDescriptionsWithImagesFor95Upgrade()
		{
			NameValueCollection issueCollection = new NameValueCollection();

			DataSet IssueDescriptions;

			// The leading wildcard in LIKE rules out an index seek, so every row is scanned; the
			// extended 300 timeout allows for that.
			string Sql = "SELECT [ID],[ARCH_ISSUE] " +
				"FROM cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"WHERE [ARCH_ISSUE] LIKE '%ImageHandler.ashx?path=%'";
			// Retrieve incident issues which contain images, with a very extended timeout
			das.Execute(CommandType.Text, Sql, "ARCH_INCIDENT", 300, out IssueDescriptions);

			if(DataAccessHelper.DataSetContainsRows(IssueDescriptions))
			{
				foreach(DataRow Incident in IssueDescriptions.Tables[0].Rows)
				{
					// Keys are archive IDs as strings. NameValueCollection.Add appends to an
					// existing key with a comma instead of replacing it.
					issueCollection.Add(Incident["ID"].ToString(), Incident["ARCH_ISSUE"].ToString());
				}
			}

			return issueCollection;
		}

		/// <summary>
		/// Method to retrieve incidents from the archived database which contain inline images 
		/// in the resolution, as resolutions are all upgraded in 9.5
		/// </summary>
		/// <returns>Returns a collection of key-value pairs, where keys are the archived incident IDs and 
		/// the values are the resolutions</returns>
		public NameValueCollection GetResolutionsWithImagesFor95Upgrade()
		{
			NameValueCollection resolutionCollection = new NameValueCollection();

			DataSet IncidentResolutions;

			string Sql = "SELECT [ID],[ARCH_RESOLUTION] " +
				"FROM cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"WHERE [ARCH_RESOLUTION] LIKE '%ImageHandler.ashx?path=%'";
			// Retrieve incident resolutions which contain images, with a very extended timeout
			das.Execute(CommandType.Text, Sql, "ARCH_INCIDENT", 300, out IncidentResolutions);

			if(DataAccessHelper.DataSetContainsRows(IncidentResolutions))
			{
				foreach(DataRow Incident in IncidentResolutions.Tables[0].Rows)
				{
					resolutionCollection.Add(Incident["ID"].ToString(), Incident["ARCH_RESOLUTION"].ToString());
				}
			}

			return resolutionCollection;
		}

		/// <summary>
		/// Method to retrieve A/Hs from the archived database which contain inline images, 
		/// as audit histories are all upgraded in 9.5
		/// </summary>
		/// <returns>Returns a collection of key-value pairs, where keys are the archived incident IDs and 
		/// the values are the audit histories</returns>
		public NameValueCollection GetAuditHistoryEntriesWithImagesFor95Upgrade()
		{
			NameValueCollection ahCollection = new NameValueCollection();

			DataSet AuditHistoryEntries;

			string Sql = "SELECT [ID],[ARCH_AUDIT_HISTORY] " +
				"FROM cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"WHERE [ARCH_AUDIT_HISTORY] LIKE '%ImageHandler.ashx?path=%'";
			// Retrieve incident A/Hs which contain images, with a very extended timeout
			das.Execute(CommandType.Text, Sql, "ARCH_INCIDENT", 300, out AuditHistoryEntries);

			if(DataAccessHelper.DataSetContainsRows(AuditHistoryEntries))
			{
				foreach(DataRow Incident in AuditHistoryEntries.Tables[0].Rows)
				{
					ahCollection.Add(Incident["ID"].ToString(), Incident["ARCH_AUDIT_HISTORY"].ToString());
				}
			}

			return ahCollection;
		}

		/// <summary>
		/// Method to retrieve correspondence from the archived database which contains inline images, 
		/// as correspondence bodies are all upgraded in 9.5
		/// </summary>
		/// <returns>Returns a collection of key-value pairs, where keys are the archived correspondence IDs and 
		/// the values are the correspondence bodies</returns>
		public NameValueCollection GetCorrespondenceWithImagesFor95Upgrade()
		{
			NameValueCollection corrCollection = new NameValueCollection();

			DataSet CorrespondenceRecords;

			string Sql = "SELECT [ID],[ARCH_BODY] " +
				"FROM cSupport_Archive.dbo.[ARCH_CORRESPONDENCE_FIELDS] " +
				"WHERE [ARCH_BODY] LIKE '%ImageHandler.ashx?path=%'";
			// Retrieve correspondence records which contain images, with a very extended timeout
			das.Execute(CommandType.Text, Sql, "ARCH_CORRESPONDENCE_FIELDS", 300, out CorrespondenceRecords);

			if(DataAccessHelper.DataSetContainsRows(CorrespondenceRecords))
			{
				foreach(DataRow Incident in CorrespondenceRecords.Tables[0].Rows)
				{
					corrCollection.Add(Incident["ID"].ToString(), Incident["ARCH_BODY"].ToString());
				}
			}

			return corrCollection;
		}

		/// <summary>
		/// Method to update an archived incident issue description
		/// </summary>
		/// <param name="identifier">The archived incident ID</param>
		/// <param name="issueDescription">The full, converted description</param>
		public void UpdateIssueDescriptionFor95Upgrade(int identifier, string issueDescription)
		{
			string Sql = "UPDATE cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"SET [ARCH_ISSUE] = @issue " +
				"WHERE [ID] = @id";

			// Parameters are cleared in finally, so a failed update does not leave @id and @issue
			// on das for the next call. The scalar result is not used.
			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);
				das.AddParameter("@issue", ParameterDirection.Input, ParameterType.LongVarChar, 0, issueDescription);

				das.ExecuteScalar(CommandType.Text, Sql);
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Method to update an archived incident resolution
		/// </summary>
		/// <param name="identifier">The archived incident ID</param>
		/// <param name="resolution">The full, converted resolution</param>
		public void UpdateResolutionFor95Upgrade(int identifier, string resolution)
		{
			string Sql = "UPDATE cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"SET [ARCH_RESOLUTION] = @resolution " +
				"WHERE [ID] = @id";

			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);
				das.AddParameter("@resolution", ParameterDirection.Input, ParameterType.LongVarChar, 0, resolution);

				das.ExecuteScalar(CommandType.Text, Sql);
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Method to update an archived incident audit history
		/// </summary>
		/// <param name="identifier">The archived incident ID</param>
		/// <param name="entry">The full, converted archived audit history entry</param>
		public void UpdateAuditHistoryEntryFor95Upgrade(int identifier, string entry)
		{
			string Sql = "UPDATE cSupport_Archive.dbo.[ARCH_INCIDENT] " +
				"SET [ARCH_AUDIT_HISTORY] = @auditHistory " +
				"WHERE [ID] = @id";

			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);
				das.AddParameter("@auditHistory", ParameterDirection.Input, ParameterType.LongVarChar, 0, entry);

				das.ExecuteScalar(CommandType.Text, Sql);
			}
			finally
			{
				das.ClearParameters();
			}
		}

		/// <summary>
		/// Method to update an archived correspondence body
		/// </summary>
		/// <param name="identifier">The archived correspondence ID</param>
		/// <param name="correspondenceBody">The full, converted correspondence body</param>
		public void UpdateCorrespondenceBodyFor95Upgrade(int identifier, string correspondenceBody)
		{
			string Sql = "UPDATE cSupport_Archive.dbo.[ARCH_CORRESPONDENCE_FIELDS] " +
				"SET [ARCH_BODY] = @body " +
				"WHERE [ID] = @id";

			try
			{
				das.AddParameter("@id", ParameterDirection.Input, ParameterType.Int, 4, identifier);
				das.AddParameter("@body", ParameterDirection.Input, ParameterType.LongVarChar, 0, correspondenceBody);

				das.ExecuteScalar(CommandType.Text, Sql);
			}
			finally
			{
				das.ClearParameters();
			}
		}

		#endregion
	}
}
