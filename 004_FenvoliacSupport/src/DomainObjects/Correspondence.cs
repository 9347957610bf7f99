using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// Represents the state of a Correspondence
	/// </summary>
	public class Correspondence : Email, ICorrespondenceContainer, IAttachmentContainer
	{
		#region Fields

		private DateTime dateTimeSent;
		private CorrespondenceTypes type;

		#endregion


		#region Constructors

		public Correspondence() : base()
		{
			// DateTime.Now is local time, not UTC.
			dateTimeSent = DateTime.Now; //initialize to now
		}
		public Correspondence(int identifier) : base(identifier)
		{
			dateTimeSent = DateTime.Now; //initialize to now
		}
		public Correspondence(Guid guid) : base()
		{
			// dateTimeSent is not set here and stays DateTime.MinValue, unlike the other
			// constructors.
			this.guid = guid;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The date/time that this correspondence was sent by a server application.
		/// </summary>
		public DateTime DateTimeSent
		{
			get { return dateTimeSent; }
			set { dateTimeSent = value; }
		}

        /// <summary>
        /// Type of correspondence that this is (attachment, email, call etc)
        /// </summary>
		public CorrespondenceTypes Type
		{
			get { return type; }
			set { type = value; }
		}
		#endregion

		/// <summary>
		/// This is an explicit interface member, reachable only through ICorrespondenceContainer,
		/// and it always returns an empty string.
		/// </summary>
		string ICorrespondenceContainer.Number
		{
			get { return string.Empty; }
		}
	}
}
