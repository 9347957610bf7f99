/*
 * Checks three helpers on fixed inputs: the unique number built from a moment and decoded back,
 * wildcard matching with and without case, and what DefaultDateFormatter gives for each DateFormat
 * under a fixed culture.
 */
using System;
using System.Globalization;
using System.Threading;
using Fenvolia.Util;
using Fenvolia.Web;
using Xunit;

namespace Fenvolia.Tests
{
	public class UtilTests
	{
		[Fact]
		public void UniqueNumberEncodesItsMomentAndDecodesBack()
		{
			string number = UniqueNumberGenerator.GetUniqueNumber(new DateTime(2012, 3, 5, 14, 7, 30, 456));

			Assert.Equal("C35F184156", number);
			// The round trip keeps only tens of milliseconds, so 456 ms comes back as 450.
			Assert.Equal(new DateTime(2012, 3, 5, 14, 7, 30, 450), UniqueNumberGenerator.ConvertToDateTime(number));
			Assert.True(UniqueNumberGenerator.IsValid(number));
			Assert.False(UniqueNumberGenerator.IsValid("C3"));
		}

		[Fact]
		public void WildcardPatternsMatchWithAndWithoutCase()
		{
			Assert.True(StringUtil.MatchPattern("a*c", "abbc"));
			Assert.True(StringUtil.MatchPattern("a?c", "abc"));
			// ? must match exactly one character, and "ac" has none between a and c.
			Assert.False(StringUtil.MatchPattern("a?c", "ac"));
			Assert.False(StringUtil.MatchPattern("*.LOG", "server.log"));
			Assert.True(StringUtil.MatchPattern("*.LOG", "server.log", false));
		}

		[Fact]
		public void DefaultDateFormatterUsesTheFormatAsked()
		{
			CultureInfo previous = Thread.CurrentThread.CurrentCulture;
			// The invariant culture fixes the month names and the order of the short date; the
			// finally puts back the thread's culture for the tests that run on it after this one.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try
			{
				IDateFormatter formatter = new DefaultDateFormatter();
				DateTime date = new DateTime(2012, 3, 5, 9, 7, 0);

				Assert.Equal("05-Mar-2012 9:07", formatter.Format(date, DateFormat.Fenvolia24HourDateAndTime));
				Assert.Equal("Mar-2012", formatter.Format(date, DateFormat.FenvoliaMonthAndYear));
				Assert.Equal("03/05/2012", formatter.Format(date, DateFormat.ShortDate));
				Assert.Equal(date.ToString(CultureInfo.InvariantCulture), formatter.Format(date));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = previous;
			}
		}
	}
}
