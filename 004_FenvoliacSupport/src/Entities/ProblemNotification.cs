using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.Globalization;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the ProbEmailNotify_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemNotification : ProblemNotificationBase
    {
        /// <summary>
        /// These four are plain instance fields outside the base properties. This class's
        /// SetReadOnly does nothing to them.
        /// </summary>
        private string emailSenderAddress;
        private bool sendNotificationToSender;
        private bool sendNotificationToAssignee;
        private WorldTimeZoneInfo _currentRepTimeZone;

		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemNotification.</para>
		/// </summary>
		public ProblemNotification() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemNotification based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemNotification(int identifier) 
				: base(identifier, new ProblemNotificationLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemNotification based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemNotification(int identifier, ProblemNotificationLoadSpan problemNotificationLoadSpan)
				: base(identifier, problemNotificationLoadSpan)
		{ 
		}

		#endregion	

        /// <summary>
        /// Never returns null: a null value is replaced by an empty string on first read. The
        /// setter accepts null, which then reads back as empty.
        /// </summary>
        public string EmailSenderAddress
        {
            get
            {
                if (this.emailSenderAddress == null)
                {
                    this.emailSenderAddress = string.Empty;
                }
                return this.emailSenderAddress;
            }
            set { emailSenderAddress = value; }
        }

        /// <summary>
        /// Has no default and stays null until assigned.
        /// </summary>
        public WorldTimeZoneInfo CurrentRepTimeZone
        {
            get
            {
                return _currentRepTimeZone;
            }
            set
            {
                _currentRepTimeZone = value;
            }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool SendNotificationToSender
        {
            get { return this.sendNotificationToSender; }
            set { this.sendNotificationToSender = value; }
        }
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool SendNotificationToAssignee
        {
            get { return this.sendNotificationToAssignee; }
            set { this.sendNotificationToAssignee = value; }
        }

		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Defers entirely to the base.
			base.SetReadOnly();
		}
		#endregion
    }
}
