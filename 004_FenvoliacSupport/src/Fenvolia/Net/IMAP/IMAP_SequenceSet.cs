using System;
using System.Collections.Generic;
using System.Globalization;

namespace Fenvolia.Net.IMAP
{
	/// <summary>
	/// An IMAP sequence set (RFC 3501): message numbers or unique IDs, such as 1:*, 4 or 2,5:9.
	/// * stands for the largest number in use.
	/// </summary>
	public class IMAP_SequenceSet
	{
		#region Fields

		/// <summary>
		/// How a range end of * is kept until it is compared with the largest number in use.
		/// </summary>
		private const long LARGEST = 0;

		private List<long[]> ranges = new List<long[]>();

		#endregion

		#region Methods

		/// <summary>
		/// Sets the set to the one a text names, in place of what it held.
		/// </summary>
		/// <param name="sequenceSet">The set, such as 1:* or 3,7:9.</param>
		public void Parse(string sequenceSet)
		{
			if (sequenceSet == null)
			{
				throw new ArgumentNullException("sequenceSet");
			}

			List<long[]> parsed = new List<long[]>();
			foreach (string item in sequenceSet.Split(','))
			{
				string[] bounds = item.Split(':');
				if (bounds.Length > 2)
				{
					throw new ArgumentException("'" + item + "' is not a number or a range of a sequence set.", "sequenceSet");
				}
				long start = ParseNumber(bounds[0]);
				long end = bounds.Length == 2 ? ParseNumber(bounds[1]) : start;
				parsed.Add(new long[] { start, end });
			}
			this.ranges = parsed;
		}

		/// <summary>
		/// Tells whether the set holds a number.
		/// </summary>
		/// <param name="number">The message number or unique ID.</param>
		/// <param name="largest">The largest number in use, which * stands for.</param>
		internal bool Contains(long number, long largest)
		{
			foreach (long[] range in this.ranges)
			{
				long start = range[0] == LARGEST ? largest : range[0];
				long end = range[1] == LARGEST ? largest : range[1];
				if (number >= Math.Min(start, end) && number <= Math.Max(start, end))
				{
					return true;
				}
			}
			return false;
		}

		private static long ParseNumber(string text)
		{
			text = text.Trim();
			if (text == "*")
			{
				return LARGEST;
			}
			long number;
			if (!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out number) || number < 1)
			{
				throw new ArgumentException("'" + text + "' is not a message number: it must be * or a whole number from 1.", "sequenceSet");
			}
			return number;
		}

		#endregion
	}
}
