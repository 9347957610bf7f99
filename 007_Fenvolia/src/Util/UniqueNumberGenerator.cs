/*
 * Encodes a DateTime as a ten-character string and decodes it back. Each field becomes an index
 * into charcodes, and minute, second and hundredths of a second are split into a tens character
 * and a units character. IsValid reports whether ConvertToDateTime can decode a string without
 * throwing.
 */
using System;

namespace Fenvolia.Util
{
	/// <summary>
	/// Converts dates and times to short unique numbers and back.
	/// </summary>
	/// <remarks>
	/// Number Format is: year - 1, month - 1, day - 1, hour, minute (2 characters),
	/// second (2 characters), millisecond/10 (2 characters)
	/// </remarks>
	public class UniqueNumberGenerator
	{
		private UniqueNumberGenerator() {}

		/// <summary>
		/// Index 0 is '1', so a digit value of zero is written as '1'. The letter O is absent,
		/// which leaves 34 codes, so any index above 33 throws in GetUniqueNumber.
		/// </summary>
		private static readonly char[] charcodes ={ '1', '2', '3', '4', '5', '6', '7', '8', '9',
													  'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M',
													  'N', /*O*/'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z'
												  };

		public static DateTime ConvertToDateTime( string number )
		{
			int i = 0;

			int year = Array.IndexOf( charcodes, number[ i++ ] ) + 1 + 2000;
			int month = Array.IndexOf( charcodes, number[ i++ ] ) + 1;
			int day = Array.IndexOf( charcodes, number[ i++ ] ) + 1;
			int hour = Array.IndexOf( charcodes, number[ i++ ] );
			int minuteHigh = Array.IndexOf( charcodes, number[ i++ ] ) * 10;
			int minuteLow = Array.IndexOf( charcodes, number[ i++ ] );
			int minute = minuteHigh + minuteLow;
			int secondHigh = Array.IndexOf( charcodes, number[ i++ ] ) * 10;
			int secondLow = Array.IndexOf( charcodes, number[ i++ ] );
			int second = secondHigh + secondLow;
			int millisecondHigh = Array.IndexOf( charcodes, number[ i++ ] ) * 10;
			int millisecondLow = Array.IndexOf( charcodes, number[ i++ ] );
			// Only hundredths survive: 456 milliseconds encode as 45 and decode to 450.
			int millisecond = ( millisecondHigh + millisecondLow ) * 10;

			// 'O' is not in the table, so IndexOf gives -1 and day becomes 0; this line reads that
			// case as day 23. Other unknown characters leave an out-of-range field, and the
			// DateTime constructor throws.
			if( day == 0 && number[ 2 ] == 'O' ) day = 23;

			return ( new DateTime( year, month, day, hour, minute, second, millisecond ) );
		}

		public static bool IsValid( string number )
		{
			// Any exception, whether from a short string, an unknown character or an impossible
			// date, makes this false.
			try
			{
				ConvertToDateTime( number );
				return( true );
			}
			catch
			{ /* No Implementation */}

			return ( false );
		}

		public static string GetUniqueNumber()
		{
			return( GetUniqueNumber( DateTime.Now ) );
		}

		public static string GetUniqueNumber( DateTime dt )
		{
			System.Text.StringBuilder results = new System.Text.StringBuilder();

			// Year
			int num = Math.Abs( int.Parse( dt.ToString( "yy" ) ) - 1 );
			results.Append( charcodes[ num ] );

			// Month
			num = dt.Month - 1;
			results.Append( charcodes[ num ] );

			// Day
			num = dt.Day - 1;
			results.Append( charcodes[ num ] );

			// Hour
			num = dt.Hour;
			results.Append( charcodes[ num ] );

			// Minute
			num = dt.Minute;
			results.Append( charcodes[ num / 10 ] );
			results.Append( charcodes[ num % 10 ] );

			// Second
			num = dt.Second;
			results.Append( charcodes[ num / 10 ] );
			results.Append( charcodes[ num % 10 ] );

			// Millisecond
			num = dt.Millisecond / 10;
			results.Append( charcodes[ num / 10 ] );
			results.Append( charcodes[ num % 10 ] );

			return ( results.ToString() );
		}
	}
}
