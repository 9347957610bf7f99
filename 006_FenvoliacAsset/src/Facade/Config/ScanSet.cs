namespace Fenvolia.cAsset.Facade.Config {
	using System;
    using System.Collections;
    using System.Runtime.Serialization.Formatters.Binary;

	/// <summary>
	/// Describes a scan set within cAsset. This class is a base class for the 
	/// other scan set classes.
	/// </summary>
	[Serializable]
	public class ScanSet {
		/// <summary>
		/// The name of the scan set.
		/// </summary>
		protected string name;
		/// <summary>
		/// Determines wheather the scan set is enabled.
		/// </summary>
		protected bool isEnabled;
		/// <summary>
		/// The scheduled start time of this scan set.
		/// </summary>
		protected DateTime scheduledStartTime;
		/// <summary>
		/// The scheduled duration of this scan set.
		/// </summary>
		protected int scheduledDuration;
		/// <summary>
		/// The frequency in which this scan set should run.
		/// </summary>
		protected ScanFrequency scheduledFrequency;
		/// <summary>
		/// The list of days when this scan set should run. This is only 
		/// applicable when the ScheduledFrequency is set to weekly.
		/// </summary>
		protected ArrayList scheduledDaysToScan;
		/// <summary>
		/// This property only applies when ScheduledFrequency
		/// is set to daily or monthly. Determines wheather the scan set should run on weekends.
		/// </summary>
		protected bool scheduleOnWeekends;
		/// <summary>
		/// Determines wheather the scan set should be impersonating the Window credentials.
		/// </summary>
		protected bool wmiImpersonate;
		/// <summary>
		/// The Window username.
		/// </summary>
		protected string wmiUsername;
		/// <summary>
		/// The Windows password.
		/// </summary>
		protected string wmiPassword;
        /// <summary>
        /// The scan definitions.
        /// </summary>
		protected ScanDefCollection scanDefinitions;
        /// <summary>
        /// A unique identifier else to identify this scan set.
        /// </summary>
        protected string identifier;
        /// <summary>
        /// Determines wheather this scan set should be overriden.
        /// This is used internally and doesn't have to be persisted.
        /// </summary>
        protected bool overrideSchedule;

        /// <summary>
        /// Gets and sets the DateTime value of the last time this scan set was run.
        /// </summary>
        protected DateTime lastRun;
        /// <summary>
        /// Gets and sets a list of who to notify when a scan finishes.
        /// </summary>
        protected string[] whoToNotifyOnScanCompletion;

        protected ScanSet() {
            identifier = System.Guid.NewGuid().ToString();
            overrideSchedule = false;
            lastRun = DateTime.MinValue;
        }

		/// <summary>
		/// Gets and sets the name of the scan set.
		/// </summary>
		public string Name {
			get {return name;}
			set {name = value;}
		}
		/// <summary>
		/// Gets and sets wheather the scan set should be enabled.
		/// </summary>
		public bool IsEnabled {
			get {return this.isEnabled;}
			set {this.isEnabled = value;}
		}
		/// <summary>
		/// Gets and sets the scheduled start time of the scan set.
		/// </summary>
		public DateTime ScheduledStartTime {
			get {return this.scheduledStartTime;}
			set {this.scheduledStartTime = value;}
		}
		/// <summary>
		/// Gets and sets the scheduled duration run time of the scan set.
		/// </summary>
		public int ScheduledDuration {
			get {return this.scheduledDuration;}
			set {this.scheduledDuration = value;}
		}
		/// <summary>
		/// Gets and sets the scan frequency at which this scan set should be performed.
		/// </summary>
		public ScanFrequency ScheduledFrequency {
			get {return this.scheduledFrequency;}
			set {this.scheduledFrequency = value;}
		}
		/// <summary>
		/// Gets and sets wheather the scan set should be executed on weekends 
		/// when the ScheduledFrequency is daily or monthly.
		/// </summary>
		public bool ScheduleOnWeekends {
			get {return this.scheduleOnWeekends;}
			set {this.scheduleOnWeekends = value;}
		}
		/// <summary>
		/// Gets and set wheather the WMI connections should be using impersonation.
		/// </summary>
		public bool WmiImpersonate {
			get {return this.wmiImpersonate;}
			set {this.wmiImpersonate = value;}
		}
		/// <summary>
		/// Gets and sets the username to use when connecting to the WMI provider.
		/// </summary>
		public string WmiUsername {
			get {return this.wmiUsername;}
			set {
				wmiUsername = 
					((value == null) ||
					(value == String.Empty) ||
					(value.Trim().Length == 0)) ? null : value.Trim();
			}
		}
		/// <summary>
		/// Gets and sets the password to use when connecting to the WMI provider.
		/// </summary>
		public string WmiPassword {
			get {return this.wmiPassword;}
			set {
				wmiPassword = 
					((value == null) ||
					(value == String.Empty) ||
					(value.Trim().Length == 0)) ? null : value.Trim();
			}
		}
		/// <summary>
		/// Gets and sets the scan definitions to use in this scan set.
		/// </summary>
		public ScanDefCollection ScanDefinitions {
			get {return this.scanDefinitions;}
			set {this.scanDefinitions = value;}
        }
        /// <summary>
        /// Gets and sets the identifier of the scan definition.
        /// </summary>
        public string Identifier {
            get { return identifier; }
            set { identifier = value; }
        }
		/// <summary>
		/// ScheduledDaysToScan is an array list of type DayOfMonth or DayOfWeek.
		/// </summary>
		public ArrayList ScheduledDaysToScan {
			get {
				if (scheduledDaysToScan == null)
					scheduledDaysToScan = new ArrayList();
				return scheduledDaysToScan;
			}
			set {scheduledDaysToScan = value;}
        }
        /// <summary>
        /// Gets and sets the last run time.
        /// </summary>
        public DateTime LastRun {
            get { return lastRun; }
            set { lastRun = value; }
        }
        /// <summary>
        /// Gets and sets a list of who to notify when a scan is completed.
        /// </summary>
        public string[] WhoToNotifyOnScanCompletion {
            get { return whoToNotifyOnScanCompletion; }
            set { whoToNotifyOnScanCompletion = value; }
        }
        #region Public Methods
        /// <summary>
        /// Method to add days to scan. This method should be used when the 
        /// ScheduledFrequency is Weekly.
        /// </summary>
        /// <param name="dayOfWeek">A DayOfWeek enum.</param>
        public void AddDayToScan(DayOfWeek dayOfWeek) {
            if (scheduledDaysToScan == null)
                scheduledDaysToScan = new ArrayList();
            scheduledDaysToScan.Add(dayOfWeek);
        }
        /// <summary>
        /// Method to add days to scan. This method should be used when the 
        /// ScheduledFrequency is Monthly.
        /// </summary>
        /// <param name="dayOfMonth">A DayOfMonth enum.</param>
        public void AddDayToScan(DayOfMonth dayOfMonth) {
            if (scheduledDaysToScan == null)
                scheduledDaysToScan = new ArrayList();
            scheduledDaysToScan.Add(dayOfMonth);
        }
        #endregion Public Methods
        #region Private Methods
        private bool IsDayToScan(DateTime date) {
            bool toScan = false;
            int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
            if (this.ScheduledDaysToScan.Contains(date.DayOfWeek)) {
                toScan = true;
            }
            else {
                DayOfMonth day;
                if (date.Day == daysInMonth)
                    day = DayOfMonth.Last_Day_of_Month;
                else		
                    day = (DayOfMonth) (100 + date.Day);
                // DayOfMonth names days 1 to 28 and the last day, so a 29th or 30th before the last matches none.
                if ((date.Day < 29 || date.Day == daysInMonth) && this.ScheduledDaysToScan.Contains(day))
                    toScan = true;
            }
            return toScan;
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Method to determine wheather the specified scan set is supposed to be run
        /// at this time.
        /// </summary>
        /// <returns>Whether it is time to run this scan set.</returns>
        public bool IsTimeToScan() {
            DateTime now = DateTime.Now;
            TimeSpan start = this.scheduledStartTime.TimeOfDay;
            TimeSpan end = start.Add(new TimeSpan(0, 0, this.scheduledDuration, 0, 0));

            // real start of the scan set
            DateTime startDate, endDate;
            startDate = now.Date.AddTicks(start.Ticks);
            endDate = now.Date.AddTicks(end.Ticks);

            // start of the scan set started the day before
            if (end.Days > 0 && now < startDate) {
                startDate = startDate.AddDays(-1);
                endDate = endDate.AddDays(-1);
            }

            // make sure that we are in the start/end range
            if ((now < startDate) || (now > endDate))
                return false;

            // make sure we haven't run today
            if ((lastRun != DateTime.MinValue) && (((startDate <= lastRun) && (lastRun < endDate)))) {
                return false;
            }

            // prohibit the weekend scan
            if (this.ScheduledFrequency == ScanFrequency.Monthly ||
                this.ScheduledFrequency == ScanFrequency.Daily) {
                if (this.ScheduleOnWeekends == false) {
                    if ((now.DayOfWeek == 0) || (now.DayOfWeek == DayOfWeek.Saturday)) {
                        return false;
                    }
                }
            }

            // ok, check the scheduled frequency
            if (this.ScheduledFrequency == ScanFrequency.Weekly ||
                this.ScheduledFrequency == ScanFrequency.Monthly) {

                // see if today is within the scan days of the week
                if (this.ScheduledFrequency == ScanFrequency.Weekly) {
                    if (!this.ScheduledDaysToScan.Contains(now.DayOfWeek)) {
                        return false;
                    }
                }

                if (!IsDayToScan(now))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Method to determine wheather the the dateTime specified is valid to run
        /// this scanset.
        /// </summary>
        /// <param name="dateTime">The date and time to check.</param>
        /// <returns>Whether this scan set may run at the specified date and time.</returns>
        public bool IsTimeToScanSave(DateTime dateTime) {
            DateTime startDate = dateTime.Date;
            startDate = startDate.AddHours(this.scheduledStartTime.Hour);
            startDate = startDate.AddMinutes(this.scheduledStartTime.Minute);
            DateTime endDate = startDate.AddMinutes(this.ScheduledDuration);

            // start of the scan set started the day before
            if (startDate.Day != endDate.Day && dateTime < startDate) {
                startDate = startDate.AddDays(-1);
                endDate = endDate.AddDays(-1);
            }

            if (dateTime < startDate || dateTime > endDate)
                return false;

            // prohibit the weekend scan
            if (this.ScheduledFrequency == ScanFrequency.Monthly ||
                this.ScheduledFrequency == ScanFrequency.Daily) {
                if (this.ScheduleOnWeekends == false) {
                    if ((dateTime.DayOfWeek == 0) || (dateTime.DayOfWeek == DayOfWeek.Saturday)) {
                        return false;
                    }
                }
            }

            // ok, check the scheduled frequency
            if (this.ScheduledFrequency == ScanFrequency.Weekly ||
                this.ScheduledFrequency == ScanFrequency.Monthly) {

                // see if today is within the scan days of the week
                if (this.ScheduledFrequency == ScanFrequency.Weekly) {
                    if (!this.ScheduledDaysToScan.Contains(dateTime.DayOfWeek)) {
                        return false;
                    }
                }

                if (!IsDayToScan(dateTime))
                    return false;
            }

            if (lastRun != DateTime.MinValue) {
                // make sure we haven't run today
                DateTime scanSetStartTime = lastRun.Date;
                scanSetStartTime = scanSetStartTime.AddHours(this.scheduledStartTime.Hour);
                scanSetStartTime = scanSetStartTime.AddMinutes(this.scheduledStartTime.Minute);
                DateTime scanSetEndTime = scanSetStartTime.AddMinutes(this.ScheduledDuration);

                // make sure we havent already run.
                if ((scanSetStartTime <= dateTime) && (dateTime < scanSetEndTime)) {
                    return false;
                }
            }

            return true;
        }
        #endregion Public Methods
        /// <summary>
        /// Gets and sets a value that indicates whether the schedule of this scanset should be overrided.
        /// </summary>
        public bool OverrideSchedule {
            get { return overrideSchedule; }
            set { overrideSchedule = value; }
        }
        public string GetIdentifier() {
            return identifier;
        }
    }
}
