/*
 * Event data for a failed license step that pairs a license name with an exception and turns both
 * into one text message.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Services.AgentServices
{
    public class LicenseManagementErrorEventArgs : EventArgs
    {
        #region private fields

        readonly Exception _exeption;
        readonly string _licenseName;

        #endregion

        #region constructor

        public LicenseManagementErrorEventArgs(string licenseName, Exception exception)
        {
            _licenseName = licenseName;
            _exeption = exception;
        }

        #endregion

        #region Public Properties

        #region Message

        /// <summary>
        /// Message 
        /// </summary>
        public String Message
        {
            get
            {
                // For name "Office" and an exception whose message is "Mail failed", this gives
                // "Software License :Office", a newline, " error details below.", a newline, then
                // "Mail failed" and a newline; a null exception yields only the first line.
                StringBuilder sB = new StringBuilder("Software License :");
                sB.AppendLine(_licenseName);
                if (_exeption != null)
                {
                    sB.AppendLine(" error details below.");
                    sB.AppendLine(_exeption.Message);
                }
                return sB.ToString();
            }
        }

        #endregion

        #endregion
    }
}
