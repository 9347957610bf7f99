using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Service level agreement time counted in business hours, as escalations and due dates use it.
	/// </summary>
	public class ServiceLevelAgreementTests
	{
		// Monday to Friday, 08:00 to 17:00; an agreement not saved yet, so nothing is read from a
		// database.
		private static ServiceLevelAgreement WeekdaysEightToFive()
		{
			ServiceLevelAgreement sla = new ServiceLevelAgreement();
			sla.DaysOpen = WeekDays.Monday | WeekDays.Tuesday | WeekDays.Wednesday | WeekDays.Thursday | WeekDays.Friday;
			sla.MondayStartTime = 800; sla.MondayEndTime = 1700;
			sla.TuesdayStartTime = 800; sla.TuesdayEndTime = 1700;
			sla.WednesdayStartTime = 800; sla.WednesdayEndTime = 1700;
			sla.ThursdayStartTime = 800; sla.ThursdayEndTime = 1700;
			sla.FridayStartTime = 800; sla.FridayEndTime = 1700;
			return sla;
		}

		[Fact]
		public void Elapsed_time_counts_business_hours_only_and_skips_the_weekend()
		{
			ServiceLevelAgreement sla = WeekdaysEightToFive();

			// Friday 15:00 to Monday 10:00: two hours on Friday, none on the weekend, two on Monday.
			int minutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(
				sla, new DateTime(2026, 12, 11, 15, 0, 0), new DateTime(2026, 12, 14, 10, 0, 0));

			Assert.Equal(240, minutes);
		}

		[Fact]
		public void A_blocked_day_counts_no_business_hours()
		{
			ServiceLevelAgreement sla = WeekdaysEightToFive();
			sla.BlockedDates.Add(new DateTime(2026, 12, 14));

			// Friday 15:00 to Tuesday 10:00 with Monday blocked: two hours on Friday, two on Tuesday.
			int minutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(
				sla, new DateTime(2026, 12, 11, 15, 0, 0), new DateTime(2026, 12, 15, 10, 0, 0));

			Assert.Equal(240, minutes);
		}

		[Fact]
		public void A_blocked_end_day_counts_no_business_hours()
		{
			ServiceLevelAgreement sla = WeekdaysEightToFive();
			sla.BlockedDates.Add(new DateTime(2026, 12, 14));

			// Friday 15:00 to Monday 10:00 with Monday blocked: two hours on Friday only.
			int minutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(
				sla, new DateTime(2026, 12, 11, 15, 0, 0), new DateTime(2026, 12, 14, 10, 0, 0));

			Assert.Equal(120, minutes);
		}

		[Fact]
		public void A_span_within_a_blocked_day_counts_no_business_hours()
		{
			ServiceLevelAgreement sla = WeekdaysEightToFive();
			sla.BlockedDates.Add(new DateTime(2026, 12, 14));

			// Monday 09:00 to 11:00, Monday blocked.
			int minutes = ServiceLevelAgreementService.GetElapsedMinutesDuringBusinessHours(
				sla, new DateTime(2026, 12, 14, 9, 0, 0), new DateTime(2026, 12, 14, 11, 0, 0));

			Assert.Equal(0, minutes);
		}
	}
}
