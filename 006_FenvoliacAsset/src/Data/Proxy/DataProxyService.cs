/*
 * Base class for the data proxies. Each instance owns a DataAccessService, opened with either a
 * given connection string or the process-wide static one, and subclasses queue parameters on it
 * before running stored procedures. The parameterless constructor reads ConnectionString at that
 * moment, so it must be set before such instances are built. Dispose releases the owned service.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlTypes;
using Fenvolia.Data.Access;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cAsset.Data.Proxy {
    public class DataProxyService : IDisposable {
        /// <summary>
        /// Created in the constructor and used by every subclass call. Parameters added to it stay
        /// queued until a subclass clears them.
        /// </summary>
        protected DataAccessService das;
        /// <summary>
        /// Shared by all instances in the process. Changing it affects only proxies built
        /// afterwards.
        /// </summary>
        private static string _connectionString;
        public static string ConnectionString {
            set { DataProxyService._connectionString = value; }
            get { return DataProxyService._connectionString; }
        }

        public DataProxyService() : this(_connectionString) { }

        public DataProxyService(string connectionString) {
            this.das = new DataAccessService(connectionString);
        }

        /// <summary>
        /// Releases the data access service.
        /// </summary>
        public virtual void Dispose() {
            if (this.das != null) {
                this.das.Dispose();
            }
        }
        /// <summary>
        /// This method creates a unique value based on the current time down to
        /// millisecond.
        /// </summary>
        /// <returns>String value for the asset identifier.</returns>
        public string GetUniqueID() {
            // There are 34 symbols, so index 0 maps to '1', 8 to '9', 9 to 'A', 14 to 'F'.
            // Two-digit fields are split into tens and units, and each digit is encoded on its
            // own. Example: a time of 14:07:35.482 gives 'F' for the hour, '1' '8' for the minute,
            // '4' '6' for the second, and 482 / 10 = 48 gives '5' '9'. With the year, month and
            // day symbols the result is always 11 characters.
            char[] Numbers = new char[] {'1','2','3','4','5','6','7','8','9','A','B','C','D','E','F','G','H',
                                        'I','J','K','L','M','N','P','Q','R','S','T','U','V','W','X','Y','Z'};

            StringBuilder sb = new System.Text.StringBuilder();
            DateTime now = DateTime.Now;
            // The two-digit year minus one picks the first symbol.
            int num = System.Math.Abs(Int32.Parse(now.ToString("yy")) - 1);
            sb.Append(Numbers[num]);

            // Month
            num = now.Month - 1;
            sb.Append(Numbers[num]);
            // Day
            num = now.Day - 1;
            sb.Append(Numbers[num]);
            //Hour
            num = now.Hour;
            sb.Append(Numbers[num]);
            //Minute
            num = now.Minute;
            sb.Append(Numbers[num / 10]);
            sb.Append(Numbers[num % 10]);
            //Second
            num = now.Second;
            sb.Append(Numbers[num / 10]);
            sb.Append(Numbers[num % 10]);
            //MilliSecond
            num = now.Millisecond / 10;
            sb.Append(Numbers[num / 10]);
            sb.Append(Numbers[num % 10]);
            return sb.ToString();
        }

        protected void AddInputParameter(string parameterName, DateTime parameterValue, DateTime defaultValue) {
            AddInputParameter(parameterName, parameterValue, defaultValue, false);
        }
        /// <summary>
        /// Adds a parameter to the command based on the parameter name, 
        /// parameter value and default value.
        /// </summary>
        /// <param name="parameterName">Name of the column to be added.</param>
        /// <param name="parameterValue">Value of the column to be added.</param>
        /// <param name="defaultValue">Default value of the column.</param>
        /// <param name="isSmallDateTime">A boolean parameter that specifies the data type of the column -
        /// SMALDATETIME or DATETIME</param>
        protected void AddInputParameter(string parameterName, DateTime parameterValue, DateTime defaultValue, bool isSmallDateTime) {
            ParameterType parameterType = ParameterType.DateTime;
            // These are the byte sizes of DATETIME and SMALLDATETIME.
            int parameterLength = 8;
            if (isSmallDateTime) {
                parameterType = ParameterType.SmallDateTime;
                parameterLength = 4;
            }
            SqlDateTime dateTime;
            try {
                // Values outside the range SqlDateTime accepts, such as DateTime.MinValue, are
                // sent as defaultValue instead of failing the conversion.
                if ((parameterValue < ((DateTime)SqlDateTime.MinValue)) || (parameterValue > ((DateTime)SqlDateTime.MaxValue))) {
                    dateTime = (SqlDateTime)defaultValue;
                } else {
                    dateTime = (SqlDateTime)parameterValue;
                }
            } catch {
                dateTime = (SqlDateTime)defaultValue;
            }
            das.AddParameter(parameterName, ParameterDirection.Input, parameterType, parameterLength, dateTime);
        }
    }
}
