using System;

namespace Fenvolia.Util
{
	public class StringUtil
	{
		/// <summary>
		/// Simple pattern matching algorithm - matching is always case-sensitive.<br />
		/// <b>*</b> - any 0 or more characters<br />
		/// <b>?</b> - matches any single character
		/// </summary>
		public static bool MatchPattern( string p, string s )
		{
			// Text is matched case-sensitively by default. For example, "a*c" matches "abbc", and
			// "a?c" matches "abc" but not "ac".
			return( MatchPattern( p, s, true ) );
		}

		/// <summary>
		/// Simple pattern matching algorithm - pattern matching is always case-sensitive, the
		/// text may or may not be case-sensitive depending on the value of the matchCase argument.<br />
		/// <br />
		/// <b>*</b> - any 0 or more characters<br />
		/// <b>?</b> - matches any single character
		/// </summary>
		/// <param name="p">The matching pattern.</param>
		/// <param name="s">The text that is to be evaluated.</param>
		/// <param name="matchCase"><c>true</c> if the <paramref name="s"/> text is to be matched
		/// in a case-sensitive manner; otherwise <c>false</c>.</param>
		/// <returns><c>true</c> if pattern matches the specified text, otherwise <c>false</c>.</returns>		
		public static bool MatchPattern( string p, string s, bool matchCase )
		{
			return( MatchPattern( p, 0, s, 0, matchCase ) );
		}


		/// <summary>
		/// pi and si are the current positions in pattern and text. Recursion goes one level deeper
		/// per consumed character, and each '*' branches into two calls. A null pattern or text
		/// throws at Length.
		/// </summary>
		private static bool MatchPattern( string p, int pi, string s, int si, bool matchCase )
		{
			// If we have consumed all of s...
			if( si == s.Length )
			{
				// And we don't have anything left to consume in p...
				if( pi == p.Length )
					return( true );	// we've matched s - all is consumed, p is consumed
				else
				{
					//	make sure what's left of p is all asterisks:
					for( int i=pi; i<p.Length; ++i )
						if( p[i] != '*' )
							return ( false );	// found something other than an asterisk left in p
					
					// found nothing but asterisks in the remainder of p
					return ( true );
				}
			}
			// Otherwise, if we've consumed all of p, but haven't consumed all of s...
			else if( pi == p.Length )
			{
				// there's nothing left in p to match, we've got pi and si nonequal
				return( false );	
			}
			else
			{
				switch( p[pi] )
				{
					// If we came to an asterisk...
					case '*':
						// A trailing '*' matches whatever text remains, including none.
						if( pi == p.Length - 1 )	// are we at the end of the pattern?
						{
							// Don't care what is in the rest of s
							return ( true );	// this is actually being picky: we still
							// technically have a match even if s still has non-matching
							// characters, because we have no pattern left to check!
						}
						// Attempt to eat one char at a time, see if right pattern found...
						else if( MatchPattern( p, pi + 1, s, si, matchCase ) )
						{
							return( true );
						}

						// ...or keep eating but keep recursing
						return( MatchPattern( p, pi, s, si+1, matchCase ) );

					// If we came to a question mark...
					case '?':
						// consume it and keep recursing
						return( MatchPattern( p, pi + 1, s, si + 1, matchCase ) );
				}

				if( matchCase )
				{
					if( p[pi] != s[si] )
						return( false );
				}
				else
				{
					// Char.ToLower uses the current culture.
					if( Char.ToLower( p[pi] ) != Char.ToLower( s[si] ) )
						return ( false );
				}

				return ( MatchPattern( p, pi + 1, s, si + 1, matchCase ) );
			}
		}
	}
}
