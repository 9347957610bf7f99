/*
 * Builds the text reported when a warranty or maintenance expiry reminder cannot be sent. The
 * constructors store what the notice was for, which event it was, whether it went to an owner, and
 * an optional exception. Message then puts these together into one sentence.
 */
using System;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.AgentServices.CMDB
{
    public class ConfigurationItemReminderNotificationErrorEventArgs : EventArgs
    {
        private readonly bool _notificationForOwner;
        private readonly string _notificationFor;
        private readonly ConfigurationItemNotificationEvent _notificationType;
        private readonly Exception _exeption;

        #region Constructor

        /// <summary>
        /// With no exception stored, Message reports a missing email address instead of an error.
        /// </summary>
        public ConfigurationItemReminderNotificationErrorEventArgs(string notificationFor, ConfigurationItemNotificationEvent notificationType, bool notificationForOwner)
        {
            this._notificationFor = notificationFor;
            this._notificationType = notificationType;
            this._notificationForOwner = notificationForOwner;
        }

        public ConfigurationItemReminderNotificationErrorEventArgs(string notificationFor, ConfigurationItemNotificationEvent notificationType, bool notificationForOwner, Exception exception)
        {
            this._notificationFor = notificationFor;
            this._notificationType = notificationType;
            this._notificationForOwner = notificationForOwner;
            _exeption = exception;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilt on each read. Example: WarrantyExpires, owner true, "Server1", no exception
        /// gives: Warranty Expired notification for configuration item "Server1": No owner email
        /// address specified.
        /// </summary>
        public string Message
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                // Any event other than WarrantyExpires is worded as Maintenance.
                if (_notificationType == ConfigurationItemNotificationEvent.WarrantyExpires)
                    builder.Append("Warranty");
                else
                    builder.Append("Maintenance");

                builder.Append(" Expired notification for ");
                // The owner flag selects both this noun phrase and the later missing-address
                // wording.
                if (_notificationForOwner)
                    builder.Append("configuration item \"");
                else
                    builder.Append("configuration of type \"");

                builder.Append(_notificationFor);

                if (_exeption == null)
                {
                    if (_notificationForOwner)
                        builder.Append("\": No owner email address specified.");
                    else
                        builder.Append("\": No other email address specified.");
                }
                else
                {
                    // When an exception is stored, its message follows on a new line instead of
                    // the missing-address text.
                    builder.Append("\" error details below.\n");
                    builder.Append(_exeption.Message);
                }

                return builder.ToString();
            }
        }

        #endregion
    }
}
