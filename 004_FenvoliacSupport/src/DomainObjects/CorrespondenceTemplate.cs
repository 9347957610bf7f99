/*
 * Holds an e-mail kept as a reusable template. It inherits addresses, subject, body and the GUID
 * from Email, and adds modification details, a title, active and CC flags and a container type.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	public class CorrespondenceTemplate : Email, IAttachmentContainer
	{

		private DateTime modifiedDate;
		private int modifiedByRepId;
		private string title;
		private bool allowEdit;
		private bool active;
		private bool ccOthersToNotify;
		private CorrespondenceTemplateContainerType containerType;

		public CorrespondenceTemplate() { }

		/// <summary>
		/// The identifier goes through EntityBase.SetIdentifier, so a negative value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public CorrespondenceTemplate(int identifier) : base(identifier) { }

		/// <summary>
		/// Keyed only by GUID: the identifier stays 0, so IsNew is true. Equality with other
		/// templates compares identifiers, not this GUID, so all templates built this way compare
		/// equal.
		/// </summary>
		public CorrespondenceTemplate(Guid guid)
		{ 
			this.guid  = guid;
		}

		public DateTime ModifiedDate
		{
			get { return modifiedDate; }
			set { modifiedDate = value; }
		}

		public int ModifiedByRepId
		{
			get { return modifiedByRepId; }
			set { modifiedByRepId = value; }
		}

		public string Title
		{
			get { return title; }
			set {title = value; }
		}

		/// <summary>
		/// Setting this to true will allow users to edit bodies, subjects, and attachments.  
		/// Otherwise, only the most recent versions can be sent.
		/// </summary>
		public bool AllowEdit
		{
			get { return allowEdit; }
			set	{ allowEdit	= value; }
		}

		/// <summary>
		/// Set the active flag to false to prevent the user from sending this e-mail.
		/// </summary>
		public bool Active
		{
			get { return active; }
			set 
			{
				active = value;
			}
		}

		public bool CcOthersToNotify
		{
			get { return ccOthersToNotify; }
			set { ccOthersToNotify = value; }
		}

		public CorrespondenceTemplateContainerType ContainerType
		{
			get { return containerType; }
			set { containerType = value; }
		}

	}
}
