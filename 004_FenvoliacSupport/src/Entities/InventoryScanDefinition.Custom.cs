/*
 * Adds display strings, Base64 decoding of stored credentials, a lazily filled asset collection
 * and a schedule test to the generated scan definition entity. IsTimeToScan checks the daily time
 * window first, then the last run, then the weekend rule, then weekday flags, and leaves month-day
 * matching to IsDayToScan. The Assets getter and setter and SetReadOnly share the assets field:
 * the getter creates it on demand, both accessors tie its load span to the entity's span, and
 * read-only state passes from the entity to the collection. The IScanSet members return stored
 * fields as they are or split into arrays.
 */
using System;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cAsset.Facade.Config;

namespace Fenvolia.cSupport.Entities
{
	public class InventoryScanDefinition : Generated.InventoryScanDefinitionBase, IScanSet
	{
        #region Protected Member Variables
        /// <summary>
        /// Backing store for Assets; it stays null until the getter creates it or the setter
        /// assigns one, which is why SetReadOnly checks it for null.
        /// </summary>
        protected Fenvolia.cSupport.Entities.Collections.AssetCollection assets;
        #endregion

        #region Public Custom Methods
        /// <summary>
        /// Decrypts the stored WMI password.
        /// </summary>
        /// <value></value>
        public string DecryptedPassword
        {
            get
            {
                // Reads WMIPassword as Base64 and turns the bytes into a UTF-8 string; text that
                // is not valid Base64 makes Convert.FromBase64String throw FormatException, and a
                // null value throws ArgumentNullException.
                return Encoding.UTF8.GetString(Convert.FromBase64String(this.WMIPassword));
            }
        }

        /// <summary>
        /// Decrypts the stored AD password.
        /// </summary>
        /// <value></value>
        public string DecryptedADPassword
        {
            get
            {
                // Same decoding as DecryptedPassword, applied to ADPassword, with the same
                // exceptions.
                return Encoding.UTF8.GetString(Convert.FromBase64String(this.ADPassword));
            }
        }

        public Fenvolia.cSupport.Entities.Collections.AssetCollection Assets
        {
            get
            {
                // Fill runs only for a saved entity that is not being loaded and whose asset span
                // is still NotDirty; once the setter marks the span Loaded or Dirty, reads stop
                // calling Fill, so assets set locally are not replaced.
                if (this.IsLoading == false && this.IsNew == false && this.LoadSpan.Assets.State == LoadSpans.LoadSpanState.NotDirty)
                {
                    // Load is set on the first lazy read, so the lazy load is logged once, while
                    // Fill is still called on every read that meets the outer condition.
                    if (this.LoadSpan.Assets.Load == false)
                    {
                        this.LogLazyLoad();
                        this.LoadSpan.Assets.Load = true;
                    }
                    Fenvolia.cSupport.Services.InventoryScanDefinitionService.Fill(this);
                }

                if (this.assets == null)
                {
                    this.assets = new Fenvolia.cSupport.Entities.Collections.AssetCollection();
                    // The new collection's span is merged into the entity's span and then replaced
                    // by it, so the entity and the collection share one span object and one state.
                    this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
                    this.assets.LoadSpan = this.LoadSpan.Assets;
                    this.assets.IsListItemsReadOnly = true;
                    if (IsReadOnly == true)
                    {
                        this.assets.IsReadOnly = true;
                    }
                }
                return this.assets;
            }
            set
            {
                this.VerifyIsEditable();

                Fenvolia.cSupport.Entities.Collections.AssetCollection assets = value;

                // During a load the span becomes Loaded; otherwise it becomes Dirty when it was
                // NotDirty or when a different collection is assigned, while assigning the same
                // collection to a Loaded or Dirty span leaves the state as it is.
                if (this.IsLoading == true)
                {
                    this.LoadSpan.Assets.SetState(LoadSpans.LoadSpanState.Loaded);
                }
                else if (this.LoadSpan.Assets.State == LoadSpans.LoadSpanState.NotDirty || this.assets != assets)
                {
                    this.LoadSpan.Assets.SetState(LoadSpans.LoadSpanState.Dirty);
                }

                this.assets = assets;

                if (this.assets != null)
                {
                    // The merge runs only when the assigned collection has its own span object;
                    // assigning the collection that already shares the entity's span skips it.
                    if (object.ReferenceEquals(this.assets.LoadSpan, this.LoadSpan.Assets) == false)
                    {
                        this.LoadSpan.Assets.Merge(this.assets.LoadSpan);
                        this.assets.LoadSpan = this.LoadSpan.Assets;
                    }
                    this.assets.IsListItemsReadOnly = true;
                    if (IsReadOnly == true)
                    {
                        this.assets.IsReadOnly = true;
                    }
                }
            }
        }

        public string EnabledDisplayValue
        {
            get
            {
                if (this.IsEnabled == true)
                {
                    return "Yes";
                }
                else
                {
                    return "No";
                }
            }
        }

        public string DurationDisplayValue
        {
            get
            {
                // ScheduledDuration is in minutes, so 90 becomes 1.5 and "1.5 Hours", formatted
                // with the current culture; 0 gives "0 Hours".
                double tmp = 0.0;
                if (this.ScheduledDuration != 0)
                {
                    tmp = (double)this.ScheduledDuration / 60.0;
                }

                return tmp.ToString() + " Hours";
            }
        }

        public string ScanTypeDisplayValue
        {
            get
            {
                if (this.ScanType == InventoryScanDefinitionScanType.IPScan)
                {
                    return "IP Scan";
                }
                else if (this.ScanType == InventoryScanDefinitionScanType.ADScan)
                {
                    return "AD Scan";
                }
                else if (this.ScanType == InventoryScanDefinitionScanType.DNSScan)
                {
                    return "DNS Scan";
                }

                // Any other scan type gets an empty string.
                return "";
            }
        }

        public bool IsTimeToScan
        {
            get
            {
                // The window is built on today's date from the time of day of ScheduledStartTime
                // plus ScheduledDuration in minutes, since this TimeSpan constructor takes days,
                // hours, minutes, seconds and milliseconds in that order.
                DateTime now = DateTime.Now;

                // calculate the start time and the end time
                TimeSpan endTime;
                DateTime endTimeDT;
                DateTime startTimeDT;
                TimeSpan startTime = this.ScheduledStartTime.TimeOfDay;
                endTime = startTime.Add(new TimeSpan(0, 0, this.ScheduledDuration, 0, 0));
                startTimeDT = now.Date.AddTicks(startTime.Ticks);
                endTimeDT = now.Date.AddTicks(endTime.Ticks);
                // A window that runs past midnight belongs to the day before when now is earlier
                // than today's start: start 22:00 with 240 minutes gives an end of one day and
                // 02:00, so at 01:00 the window moves back to yesterday 22:00 through today 02:00
                // and 01:00 falls inside it.
                if (endTime.Days > 0 && now < startTimeDT)
                {
                    startTimeDT = startTimeDT.AddDays(-1);
                    endTimeDT = endTimeDT.AddDays(-1);
                }

                // skip scan if it is not within the current time bracket...
                if (now < startTimeDT || now > endTimeDT)
                {
                    // Both ends count as inside the window: now equal to startTimeDT or to
                    // endTimeDT passes.
                    return (false);
                }

                // skip scan if we have already run it within the current time period
                if (this.lastRun != DateTime.MinValue && startTimeDT <= this.lastRun && this.lastRun < endTimeDT)
                {
                    // A lastRun in the range from startTimeDT up to but not including endTimeDT
                    // means this window has already had its scan; DateTime.MinValue stands for a
                    // definition that has never run.
                    return (false);
                }

                // skip it on a weekend unless it is scheduled to run on weekends
                if (this.ScheduledFrequency == InventoryScanDefinitionFrequency.Monthly || this.ScheduledFrequency == InventoryScanDefinitionFrequency.Daily)
                {
                    // The weekend rule covers Daily and Monthly only; Weekly relies on its own day
                    // flags, so a Weekly scan runs on Saturday or Sunday when that flag is set.
                    if (this.ScheduleOnWeekends == false)
                    {
                        if ((now.DayOfWeek == DayOfWeek.Sunday) || (now.DayOfWeek == DayOfWeek.Saturday))
                        {
                            return false;
                        }
                    }
                }

                // is it a day to scan?
                if (this.ScheduledFrequency == InventoryScanDefinitionFrequency.Weekly || this.ScheduledFrequency == InventoryScanDefinitionFrequency.Monthly)
                {
                    if (this.ScheduledFrequency == InventoryScanDefinitionFrequency.Weekly)
                    {
                        bool IsDayToScan = false;
                        // Each day of the week is tested against its own flag in
                        // ScheduledDaysOfWeekToScan, and a day without its flag ends the check for
                        // a Weekly scan.
                        switch (now.DayOfWeek)
                        {
                            case DayOfWeek.Friday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Friday) > 0);
                                break;
                            case DayOfWeek.Monday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Monday) > 0);
                                break;
                            case DayOfWeek.Saturday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Saturday) > 0);
                                break;
                            case DayOfWeek.Sunday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Sunday) > 0);
                                break;
                            case DayOfWeek.Thursday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Thursday) > 0);
                                break;
                            case DayOfWeek.Tuesday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Tuesday) > 0);
                                break;
                            case DayOfWeek.Wednesday:
                                IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Wednesday) > 0);
                                break;
                        }

                        if (IsDayToScan == false)
                        {
                            return false;
                        }
                    }


                    // For Weekly this repeats the weekday test that has already passed; for
                    // Monthly a day passes when it matches either the weekday flags or the
                    // day-of-month flags.
                    if (IsDayToScan(now) == false)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Returns true when the date's weekday flag is set, and otherwise tests the day of the
        /// month against ScheduledDaysOfMonthToScan, with the month's last day matched by LAST
        /// rather than by its number.
        /// </summary>
        private bool IsDayToScan(DateTime date)
        {
            bool ret = false;

            // The number of days in the month decides which day is the last one: in a 30-day month
            // day 30 maps to LAST, while in a 31-day month day 30 maps to no flag.
            int dim = DateTime.DaysInMonth(date.Year, date.Month);


            bool IsDayToScan = false;
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Friday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Friday) > 0);
                    break;
                case DayOfWeek.Monday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Monday) > 0);
                    break;
                case DayOfWeek.Saturday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Saturday) > 0);
                    break;
                case DayOfWeek.Sunday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Sunday) > 0);
                    break;
                case DayOfWeek.Thursday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Thursday) > 0);
                    break;
                case DayOfWeek.Tuesday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Tuesday) > 0);
                    break;
                case DayOfWeek.Wednesday:
                    IsDayToScan = ((this.ScheduledDaysOfWeekToScan & WeekDays.Wednesday) > 0);
                    break;
            }
            ret = IsDayToScan;

            if (IsDayToScan == false)
            {
                InventoryScanDefinitionScheduledMonthlyDaysToScan monthDay;
                // also check if this is the last day of the month...
                if (date.Day == dim)
                {
                    monthDay = InventoryScanDefinitionScheduledMonthlyDaysToScan.LAST;
                }
                else
                {
                    // Day n maps to bit n-1: day 1 gives 1, day 5 gives 16 and day 28 gives 2 to
                    // the power 27, which still fits in an int.
                    monthDay = (InventoryScanDefinitionScheduledMonthlyDaysToScan)(int)Math.Pow(2, date.Day - 1);
                }


                // The flags name days 1 to 28 and the last day, so a 29th or 30th before the last matches none.
                if ((date.Day < 29 || date.Day == dim) && (this.ScheduledDaysOfMonthToScan & monthDay) > 0)
                {
                    ret = true;
                }
            }

            return ret;
        }


        #endregion

        #region Contructors
        /// <summary>
        /// Passes identifier 0 and no load span to the base.
        /// </summary>
        public InventoryScanDefinition() : base(default(int))
		{
		}

		/// <summary>
		/// Supplies a new load span built with false for an entity created by its identifier.
		/// </summary>
		public InventoryScanDefinition(int identifier)
			: base(identifier, new LoadSpans.InventoryScanDefinitionLoadSpan(false))
		{
		}

		public InventoryScanDefinition(int identifier, Fenvolia.cSupport.Entities.LoadSpans.InventoryScanDefinitionLoadSpan inventoryScanDefinitionLoadSpan)
			: base(identifier, inventoryScanDefinitionLoadSpan)
		{
		}

		
		#endregion

		#region Overrides / Overloads

        /// <summary>
        /// Marks an existing asset collection read-only as well; a collection created later gets
        /// the same flag from the Assets getter.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
            if (this.assets != null)
            {
                this.assets.IsReadOnly = true;
            }
        }

        #endregion
        #region IScanSet Members

        public string[] Hosts
        {
            // Splits on commas only, keeping any spaces: "a, b" gives "a" and " b", and an empty
            // string gives one empty entry.
            get { return this.DNSHosts.Split(','); }
        }

        public string Username
        {
            get { return this.WMIUserName; }
        }

        public string Password
        {
            get { return this.WMIPassword; }
        }

        public ScanDefCollection ScanDefinitions
        {
            get { return null; }
        }

        public string IdentifierString
        {
            get { return this.Identifier.ToString(); }
        }

        public string[] WhoToNotifyOnScanCompletion
        {
            // Accepts commas and semicolons together: "x@a;y@b,z@c" gives three entries, and
            // neighbouring separators produce empty entries.
            get { return this.EmailAddressesToNotify.Split(',', ';'); }
        }

        #endregion

	}
}
