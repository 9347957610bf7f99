/*
 * Typed list of attachments that can fill itself with a work item's attachments. The constructor
 * queries the incident or knowledge base proxy by number, reads the first table's rows and wraps
 * each row as an IncidentAttachment or a KnowledgeAttachment. Only metadata is loaded, so
 * FileBytes stays null on every element it builds.
 */
using System;
using System.Collections;
using System.Web.Services;
using System.Data;
using Fenvolia.cSupport.Data.Proxy;
using System.Web;
using System.Web.Security;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.WebServices
{
	/// <summary>
	/// Provides a collection class of attachments.
	/// </summary>
	[WebService(Namespace="http://webservices.fenvolia.com")]
	public class AttachmentCollection : CollectionBase 
	{
		#region Methods

		#region Add()

		/// <summary>
		/// Adds an Attachment object to the end of this collection.
		/// </summary>
		/// <param name="obj">Attachment object to be added to the end of the collection.</param>
		public virtual void Add(Attachment obj)
		{
			// Adding through CollectionBase's List rejects a null element with
			// ArgumentNullException.
			this.List.Add(obj);
		}
		#endregion

		#region Indexer
		/// <summary>
		/// Provides typed one-dimensional array access to the collection of attachments.
		/// </summary>
		public virtual Attachment this[ int index ]
		{
			// An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
			get
			{
				switch (this.List.GetType().ToString())
				{
					case "Fenvolia.cSupport.Web.WebServices.KnowledgeAttachment":
						return (KnowledgeAttachment)this.List[index];
					case "Fenvolia.cSupport.Web.WebServices.IncidentAttachment":
						return (IncidentAttachment)this.List[index];
					default:
						return (Attachment)this.List[index];
				}
			}
		}
		#endregion
		#endregion
        #region AttachmentCollection Constructors

        /// <summary>
        /// Constructs an instance of AttachmentCollection.
        /// </summary>
		public AttachmentCollection()
		{
        }


        /// <summary>
        /// Constructs an instance of AttachmentCollection filled with the attachments of a work item.
        /// </summary>
        /// <param name="type">An enum representing the type of attachment to return.</param>
        /// <param name="number">The incident number being operated on.</param>
		public AttachmentCollection(AttachmentType type, string number)
		{
			DataSet dataSet = null;
			switch (type)
			{
				case AttachmentType.Incident :
                    // Each proxy is created for its one query and disposed right after it.
                    IncidentProxyService incidentService = new IncidentProxyService();
					dataSet = incidentService.GetAttachmentsForIncident(number);
                    incidentService.Dispose();
					break;

				case AttachmentType.Knowledge :
                    KBaseProxyService kbService = new KBaseProxyService();
					dataSet = kbService.GetAttachmentsForKBEntry(number);
                    kbService.Dispose();
					break;

			}
		
			// No tables, or no rows in the first table, leaves the collection empty.
			if (dataSet.Tables == null || dataSet.Tables.Count < 1 || dataSet.Tables[0].Rows == null || dataSet.Tables[0].Rows.Count < 1)
			{
				return;
			}
		
			int id;
			string fileName;
			string fileType;
			int fileSize;
			Attachment attachment;
			foreach (DataRow row in dataSet.Tables[0].Rows)
			{
				// The empty catch skips any row whose columns are missing or of the wrong type,
				// such as a DBNull FILE_TYPE, so one bad row drops only that attachment.
				try
				{
					id = (int)row["ID"];
					fileName = (string)row["FILE_NAME"];
					fileType = (string)row["FILE_TYPE"];
					fileSize = (int)row["FILE_SIZE"];		
					attachment = null;

                    // The element class follows the requested attachment type, so callers can tell
                    // incident attachments from knowledge attachments by runtime type.
                    if(type==AttachmentType.Knowledge)
                        attachment = new KnowledgeAttachment(fileName, fileSize, fileType, id);
                    else if (type == AttachmentType.Incident)
                        attachment = new IncidentAttachment(fileName, fileSize, fileType, id);
                    else
                        attachment=new Attachment(fileName,fileSize,fileType,id);
					this.Add(attachment);
				}
				catch
				{
				}
			}

		}
        #endregion

	}
}
