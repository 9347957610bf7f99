using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the ProblemAttachment_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemAttachment : ProblemAttachmentBase
    {
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemAttachment.</para>
		/// </summary>
		public ProblemAttachment() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemAttachment based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemAttachment(int identifier) 
				: base(identifier, new ProblemAttachmentLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemAttachment based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemAttachment(int identifier, ProblemAttachmentLoadSpan problemAttachmentLoadSpan)
				: base(identifier, problemAttachmentLoadSpan)
		{ 
		}

		#endregion	
		
		#region Operator Overloads
        /// <summary>
        /// Builds a local ProblemAttachment from a web-service record. Only the six fields below
        /// are copied; every other property keeps the new object's defaults. A null record throws
        /// when Identifier is read.
        /// </summary>
        public static explicit operator ProblemAttachment(cSupport.WebServices.Entities.ProblemAttachment webServiceProblemAttachment)
        {
            // The single-argument constructor creates the load span with false, so the assignments
            // below are the only values the object starts with.
            ProblemAttachment problemAttachment = new ProblemAttachment(webServiceProblemAttachment.Identifier);

            problemAttachment.FileName = webServiceProblemAttachment.FileName;
            problemAttachment.FileType = webServiceProblemAttachment.FileType;
            problemAttachment.FileSize = webServiceProblemAttachment.FileSize;
            problemAttachment.Number = webServiceProblemAttachment.Number;
            problemAttachment.FileData = webServiceProblemAttachment.FileData;
            problemAttachment.CreatedDate = webServiceProblemAttachment.CreatedDate;

            return problemAttachment;
        }
		#endregion
		
		
		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
		    // Adds nothing of its own; all read-only handling comes from the base.
		    base.SetReadOnly();
		}
		#endregion

    }
}
