/*
 * Converts a data-layer problem entity into the web-service problem through an explicit cast
 * operator. Scalars are copied directly and free-text fields are cleaned with
 * HtmlUtility.RemoveInvalidHexValues. Two display flags and a category label and a status label
 * are then derived from the result. Category, status, impact and urgency are filled only when
 * their load span state is not NotLoaded and the related entity is not new; otherwise they stay
 * unset.
 */
using System;
using System.Xml.Serialization;

using Fenvolia.cSupport.WebServices.Entities.Generated;
using cSupport = Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Web;

namespace Fenvolia.cSupport.WebServices.Entities
{
	[Serializable]
	public class Problem : ProblemBase
	{
		#region Fields (5) 

		private string _categoryLabel;
        private bool _isKnownIssue;
        private bool _hasWorkaroundOrResolution;

		#endregion Fields 

		#region Properties (6) 

		public string CategoryLabel
		{
			get { return _categoryLabel; }
			set { _categoryLabel = value; }
		}

        public bool IsKnownIssue
        {
            get { return _isKnownIssue; }
            set { _isKnownIssue = value; }
        }

        public bool HasWorkaroundOrResolution
        {
            get { return _hasWorkaroundOrResolution; }
            set { _hasWorkaroundOrResolution = value; }
        }

        public string StatusLabel { get; set; }

		/// <summary>
		/// Returns the base ShortDescription and discards any value assigned to it. XmlIgnore keeps
		/// it out of XML serialization.
		/// </summary>
		[XmlIgnore()]
		public string Info
		{
			get { return base.ShortDescription; }
			set { }
		}

		#endregion Properties 

		#region Constructors (1) 

		public Problem()
		{
		}

		#endregion Constructors 

		#region Operators (1) 

		public static explicit operator Problem(Fenvolia.cSupport.Entities.Problem problemEntity)
		{
            Problem retobj = new Problem();

            #region Simple Types

            retobj.Identifier = problemEntity.Identifier;
            retobj.Number = problemEntity.Number;
            retobj.CreatedDate = problemEntity.CreatedDate;
            retobj.ClosedDate = problemEntity.ClosedDate;
            // Text fields are cleaned before they are stored, so the flags below work on the
            // cleaned text.
            retobj.ShortDescription = HtmlUtility.RemoveInvalidHexValues(problemEntity.ShortDescription);
            retobj.LongDescription = HtmlUtility.RemoveInvalidHexValues(problemEntity.LongDescription);
            retobj.RootCause = HtmlUtility.RemoveInvalidHexValues(problemEntity.RootCause);
            retobj.WorkAround = HtmlUtility.RemoveInvalidHexValues(problemEntity.WorkAround);

            retobj.Resolution = HtmlUtility.RemoveInvalidHexValues(problemEntity.Resolution);

            // These flags read the cleaned values on retobj, so they must stay after the
            // assignments above. For example, WorkAround empty and Resolution "Reboot" gives
            // HasWorkaroundOrResolution true. IsKnownIssue is true for any non-empty RootCause.
            retobj.HasWorkaroundOrResolution = (retobj.WorkAround != String.Empty || retobj.Resolution != String.Empty);
            retobj.IsKnownIssue = (retobj.RootCause != String.Empty);

            retobj.CustomNumber = problemEntity.CustomNumber;

            // Casting through int maps the priority by number, not by member name.
            retobj.Priority = (IncidentPriority)(int)problemEntity.Priority;

            #endregion

            #region Complex Types

            if (problemEntity.LoadSpan.Category.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
                !problemEntity.Category.IsNew)
            {
                retobj.Category = (Category)problemEntity.Category;
                // CategoryLabel is set only together with Category, from the entity's ToEudString
                // text.
                retobj.CategoryLabel = problemEntity.Category.ToEudString();
            }

			if (problemEntity.LoadSpan.Status.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!problemEntity.Status.IsNew)
			{				
                retobj.Status = new ProblemStatus();
                // Builds a status carrying only the display label. A blank or whitespace-only
                // EudLabel such as "  " trims to length zero, so the internal Label is used
                // instead.
                retobj.Status.EudLabel = (problemEntity.Status.EudLabel.Trim().Length == 0 ? problemEntity.Status.Label : problemEntity.Status.EudLabel);
                retobj.StatusLabel = retobj.Status.EudLabel;
			}

			if (problemEntity.LoadSpan.Impact.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!problemEntity.Impact.IsNew)
			{				
				retobj.Impact = new Impact();

				retobj.Impact.Name = problemEntity.Impact.Name;
			}

			if (problemEntity.LoadSpan.Urgency.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded &&
				!problemEntity.Urgency.IsNew)
			{				
				retobj.Urgency = new Urgency();

				retobj.Urgency.Name = problemEntity.Urgency.Name;
			}

            // Attachments have no IsNew test, and a loaded but empty list still produces an empty
            // collection.
            if (problemEntity.LoadSpan.Attachments.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.NotLoaded)
            {
                retobj.Attachments = new Fenvolia.cSupport.WebServices.Entities.Collections.ProblemAttachmentCollection();

                foreach (Fenvolia.cSupport.Entities.ProblemAttachment attachmentEntity in problemEntity.Attachments)
                {
                    retobj.Attachments.Add((ProblemAttachment)attachmentEntity);
                }
            }

            
			#endregion

			return retobj;
		}
		#endregion
	}
}
