/*
 * Lists, adds and deletes the file attachments of one customer, named by the GUID query string
 * value. On the first request, Page_Load reads the ReadOnly flag and renders one table row per
 * attachment. The upload and delete handlers run on postbacks, change the stored attachments
 * through a CustomerProxyService and then render the rows again, since rows added in code are not
 * rebuilt by ASP.NET on a postback. Every proxy is disposed in a finally block after its single
 * call.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.CustomerPages
{
	/// <summary>
	///		Summary description for frmCustAttachments.
	/// </summary>
	public class frmCustAttachments : LicensedPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlTableRow trAddAttachment;
        protected System.Web.UI.HtmlControls.HtmlTableCell thDelete;
        protected System.Web.UI.WebControls.Label lblAttachment;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbodyAttachments;
        protected System.Web.UI.HtmlControls.HtmlInputFile txtFile;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtEntryToDelete;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnDeleteAttachment;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnAdd;
        private string m_strCustomerGUID = "";

        /// <summary>
        /// Set only on the first request; on postbacks it keeps its false default.
        /// </summary>
        private bool m_bReadOnly = false;

		private void Page_Load(object sender, System.EventArgs e)
        {
			m_strCustomerGUID = Request.QueryString["GUID"];
        
            // Only the first request renders here; on postbacks the rendering is left to the
            // button handlers.
            if(!this.Page.IsPostBack) 
            {
				if(Request.QueryString["ReadOnly"] == "True")
				{
					m_bReadOnly = true;
				}

                if (m_strCustomerGUID != null) 
                {
					WriteOutAttachmentHTML();
                }

				if (m_bReadOnly)				
				{
				    trAddAttachment.Visible = false;
                    thDelete.Visible = false;
				}
			} 
		}

		private void WriteOutAttachmentHTML()
        {
            bool isAlt = false;
            string fileName;
            int fileSize;
            string fileType = null, attachmentID;
		    TableRow tableRow = null;
		    CustomerProxyService cps = new CustomerProxyService();
		    DataSet ds = null;
		    try
		    {
		        // The GUID text must be in a form Guid accepts, or the constructor throws; the
		        // proxy is disposed even then.
		        ds = cps.GetAttachmentsForCustomer(new Guid(m_strCustomerGUID));
		    }
		    finally
		    {
		        cps.Dispose();
		    }

		    // The count is read from the CUSTOMER_ATTACHMENTS table, while the rows are read from
		    // the first table of the set.
		    if (ds.Tables["CUSTOMER_ATTACHMENTS"].Rows.Count > 0)
            {    
                foreach(DataRow dr in ds.Tables[0].Rows)
                {
                    fileName = dr["FILE_NAME"].ToString();
                    fileSize = (int)dr["FILE_SIZE"];
                    fileType = dr["FILE_TYPE"].ToString();
                    attachmentID = dr["ID"].ToString();
                    
                    tableRow = GetTableRowWithFileDetails(fileName, fileSize, fileType, attachmentID);
                    // Rows alternate starting from clsOddRow: the first, third and fifth rows are
                    // odd, and the second and fourth are even.
                    if(isAlt)
                    {
                        tableRow.CssClass="clsEvenRow";
                    }
                    else
                    {
                        tableRow.CssClass="clsOddRow";
                    }
                    this.tbodyAttachments.Controls.Add(tableRow);
                    isAlt = !isAlt;
                }                    
            }

		}

		/// <summary>
		///		Summary
		///		Method that creates a tablerow from the method inputs
		///	</summary>
		/// <param name="fileName">
		///		name of file to display
		///	</param>
		/// <param name="fileSize">
		///		size of file to display							
		///	</param>
		/// <param name="fileType">
		///		type of file to display							
		///	</param>	
		/// <param name="attachmentID">
		///		ID of the attachment (used to render the AttachmentDelete function)							
		///	</param>							
		private TableRow GetTableRowWithFileDetails(string fileName, int fileSize, string fileType, string attachmentID)   
		{        
			//Description of Vars
			//  fileName, the name of the file attached.
			//  fileSize the size of the attachment, in bytes.
			//  fileType the type of file attached (Microsoft notepad file, Microsoft Word file, etc.).
			//  attachmentID, the ID uniquly identifying the file attachment on the server. Used internally.
			// Description of this function's operation.
            //
			//   Renders out a <tr> element containing the file details being presented 
            //   to the user.  A user can then view/download the file, or delete it from
            //   the current database.

			TableRow tr			   = new TableRow();
		    TableCell td;
		    HtmlInputButton btnDel = null;
			float iFileSizeInK	   = 0;

				                                  
			// The row id carries the attachment id, so attachment 42 gives the row id "arow42".
			tr.ID = "arow"+attachmentID;

            // register for row-singleclick event, which invokes a function to popup details on an attachment
            tr.Attributes.Add("onclick", "cSupport.openWindow('" +
                this.Page.ResolveUrl("~/common/dialogs/FileDownload.aspx") + "?FileDownloadType=" + (int)FileDownloadTypes.CustomerAttachment +
                "&Identifier=" + attachmentID + "',700,400,'',false,true,true,false,false,false,true);");

			td = new TableCell();
		    td.CssClass = "clsInnerCell";
		    td.Text = HttpUtility.HtmlEncode(fileName);
            tr.Cells.Add(td); 

			td = new TableCell();
		    td.CssClass = "clsInnerCell";
		    // Size is shown in thousands of bytes, not 1024s: 2500 bytes gives "2.5K", with the
		    // decimal mark following the current culture.
		    iFileSizeInK = fileSize/1000f;
		    td.Text = Convert.ToString(iFileSizeInK) + "K";
            tr.Cells.Add(td); 

			td = new TableCell();
		    td.CssClass = "clsInnerCell";
		    td.Text = HttpUtility.HtmlEncode(fileType);
            tr.Cells.Add(td); 

            // Read-only views get no delete cell, matching the header cell hidden in Page_Load.
            if(!m_bReadOnly)					
            {
				
				td = new TableCell();
				td.CssClass = "clsInnerCell";
				btnDel = new HtmlInputButton();
                // cancelBubble stops the click from reaching the row, so pressing Delete does not
                // also open the download window.
                btnDel.Attributes.Add("onclick", "event.cancelBubble=true;Attachments.deleteAttachmentEntry("+attachmentID+");");
				btnDel.Value = "Delete";
				td.Controls.Add(btnDel);
				tr.Cells.Add(td); 
			}
				   
			return tr;
		}

		private void Add_OnClick(Object sender, EventArgs e)
        {
			// Each posted file is handled separately, and after each one the attachment rows are
			// written again.
			for(int iFiles=0;iFiles<Request.Files.Count;iFiles++) 
            { 
				HttpPostedFile uploadFile = Request.Files[iFiles];
		        if(uploadFile.ContentLength==0)
                {
		            // Empty files are never saved; the user is told in an alert and the current
		            // list is shown again.
		            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "emptyAttachJS","alert('This attachment is an empty file and will not be added.');",true);
                    WriteOutAttachmentHTML();
                }

			    else
                { 
					
                    if(uploadFile.FileName.Length>0)
                    {
                        string strFileName = uploadFile.FileName;
                        // Keeps only the part after the last backslash, so "C:\docs\a.txt" becomes
                        // "a.txt"; a name without a backslash is kept as it is.
                        if(strFileName.LastIndexOf("\\") != -1)
                        {
						    strFileName = strFileName.Remove(0,strFileName.LastIndexOf("\\")+1);
                        }
                        // The buffer is sized to the posted length and filled from the upload
                        // stream with one Read call.
                        byte[] data = new byte[uploadFile.ContentLength];
                        //convert data to  binary array
                        System.IO.Stream thisStream = uploadFile.InputStream;
                        thisStream.Read(data, 0, uploadFile.ContentLength);	
				
                        //SAVE IT
		                try
                        {
		                    int iFileSize = uploadFile.ContentLength;
		                    string strFileType= uploadFile.ContentType;
							CustomerProxyService cps = new CustomerProxyService();

						    try
						    {
						        CustomerAttachmentData fad = new CustomerAttachmentData();
						        fad.FileName = strFileName;
						        fad.FileSize = iFileSize;
						        fad.FileType = strFileType;
						        fad.FileData = data;

						        // The name, size, content type and bytes are stored against the
						        // customer's GUID.
						        cps.SaveAttachmentForCustomer(new Guid(m_strCustomerGUID), fad);
						    }
						    finally
						    {
						        cps.Dispose();
						    }

		                    //write out attachments
                            WriteOutAttachmentHTML();
                        }
                        catch(System.Exception)
                        {
                            // Any exception from building the data or saving ends in this alert;
                            // the list is written again only when a GUID came with the request.
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "saveAttachErrJS","alert('The attachment could not be saved.');",true);
                            if (m_strCustomerGUID != null)
                            {
                                WriteOutAttachmentHTML();
                            }
                        }
                    }			
		         }
            }
        }

		private void btnDeleteAttachment_Click(object sender, System.EventArgs e)
        { 
            // Empty and "0" mean no attachment was chosen, so nothing is deleted and the rows are
            // not written again.
            if(txtEntryToDelete.Value != "" && txtEntryToDelete.Value != "0")
            {
                // The hidden field must hold an integer attachment id, since Int32.Parse throws on
                // anything else.
                int iTaskID = Int32.Parse(txtEntryToDelete.Value);
				CustomerProxyService cps = new CustomerProxyService();

				try
				{
	                cps.DeleteAttachmentFromCustomer(iTaskID);
				}
				finally
				{
				    cps.Dispose();
				}
                WriteOutAttachmentHTML();
            }
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.btnAdd.ServerClick +=new System.EventHandler (this.Add_OnClick);
			this.btnDeleteAttachment.ServerClick +=new System.EventHandler (this.btnDeleteAttachment_Click);
		}
		#endregion


    }
}
