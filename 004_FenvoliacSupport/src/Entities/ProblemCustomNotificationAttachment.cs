using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the ProbEmailAttachment_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemCustomNotificationAttachment : ProblemCustomNotificationAttachmentBase
	{
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotificationAttachment.</para>
		/// </summary>
		public ProblemCustomNotificationAttachment() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotificationAttachment based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNotificationAttachment(int identifier) 
				: base(identifier, new ProblemCustomNotificationAttachmentLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotificationAttachment based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNotificationAttachment(int identifier, ProblemCustomNotificationAttachmentLoadSpan problemCustomNotificationAttachmentLoadSpan)
				: base(identifier, problemCustomNotificationAttachmentLoadSpan)
		{ 
		}

		#endregion	
		
		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Adds nothing of its own. All read-only handling for this attachment comes from the
			// base class.
			base.SetReadOnly();
		}
		#endregion

    }
}
