using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// <para>Entity class which represents the persistence object for the ProblemCustomNotification_ table.</para>
    /// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
    /// </summary>
    /// <remarks>Add custom code to this file.</remarks>
    [Serializable]
    public class ProblemCustomNotification : ProblemCustomNotificationBase, Fenvolia.cSupport.Entities.Interfaces.ICustomNotification, IAttachmentContainer
    {       
        #region Custom Properties
        /// <summary>
        /// Widens the event to long on read. On write the long is cast unchecked to int, so values
        /// outside the int range lose their high bits, e.g. 4294967297 becomes 1.
        /// </summary>
        public long NotificationEventInt
        {
            get { return (int)this.NotificationEvent; }
            set { this.NotificationEvent = (ProblemNotificationEvent)((int)value); }
        }
        
        /// <summary>
        /// Enum name of the event, or its number when the value has no named member.
        /// </summary>
        public string NotificationEventString
        {
            get { return this.NotificationEvent.ToString(); }
        }

        /// <summary>
        /// Numeric form of Recipients. It has no setter.
        /// </summary>
        public int RecipientsInt
        {
            get { return (int)this.Recipients; }
        }

        /// <summary>
        /// Numeric form of DeliveryPriority. It has no setter.
        /// </summary>
        public int DeliveryPriorityInt
        {
            get { return (int)this.DeliveryPriority; }
        }
        #endregion

		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotification.</para>
		/// </summary>
		public ProblemCustomNotification() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotification based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNotification(int identifier) 
				: base(identifier, new ProblemCustomNotificationLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNotification based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNotification(int identifier, ProblemCustomNotificationLoadSpan problemCustomNotificationLoadSpan)
				: base(identifier, problemCustomNotificationLoadSpan)
		{ 
		}

		#endregion	
		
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
