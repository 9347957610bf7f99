using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace Fenvolia.Util
{
	/// <summary>
	/// Named values go into a StringDictionary, so lookups ignore case. The first value given for a
	/// name is kept, and later duplicates are dropped.
	/// </summary>
	public class CommandLineArguments
	{
		private StringDictionary namedParameters = new StringDictionary();

		private ArrayList unnamedParameters = new ArrayList();


		public CommandLineArguments( string[] args )
		{
			// A count of 3 splits only on the prefix and the first '=' or ':'. For example,
			// /param3:"Test-:-work" gives "", "param3" and "\"Test-:-work\"".
			Regex Spliter = new Regex( @"^-{1,2}|^/|=|:", RegexOptions.IgnoreCase | RegexOptions.Compiled );

			// Strips at most one leading and one trailing quote of either kind, e.g. 'nice'
			// becomes nice.
			Regex Remover = new Regex( @"^['""]?(.*?)['""]?$", RegexOptions.IgnoreCase | RegexOptions.Compiled );
			
			string parameter = null;
			
			string[] parts;
			
			// Valid parameters forms:
			// {-,/,--}param{ ,=,:}((",')value(",'))
			// Examples: 
			// -param1 value1 --param2 /param3:"Test-:-work" 
			//   /param4=happy -param5 '--=nice=--'
			foreach( string Item in args )
			{
				
				// Look for new parameters (-,/ or --) and a
				// possible enclosed value (=,:)
				if( Item.StartsWith( "-" ) || Item.StartsWith( "/" ) )
				{
					// Split the item into its individual parts
					parts = Spliter.Split( Item, 3 );
					
					switch( parts.Length )
					{
						case 1:		// Found a value (for the previous parameter);
									// ignore it if the previous parameter was not
									// valid
							if( parameter != null )
							{
								if( !namedParameters.ContainsKey( parameter ) )
								{
									parts[ 0 ] = Remover.Replace( parts[ 0 ], "$1" );
									
									namedParameters.Add( parameter, parts[ 0 ] );
								}
								
								parameter = null;
							}
							// else Error: no parameter waiting for a value (skipped)
							break;

						// A bare switch such as "-flag" gives "" and "flag". Any switch still
						// waiting becomes "true", and this one waits in its place.
						case 2:		// The last parameter is still waiting.
									// with no value set it to true
							if( parameter != null )
							{
								if( !namedParameters.ContainsKey( parameter ) ) namedParameters.Add( parameter, "true" );
							}
							// Else Error: no parameter waiting for a value (skipped)

							// Remember the parameter
							parameter = parts[ 1 ];
							break;

						
						case 3:		// Parameter with enclosed value
							// The last parameter is still waiting. 
							// With no value, set it to true.
							if( parameter != null )
							{
								if( !namedParameters.ContainsKey( parameter ) ) namedParameters.Add( parameter, "true" );
							}

							// Remember the parameter
							parameter = parts[ 1 ];

							// Remove possible enclosing characters (",')
							if( !namedParameters.ContainsKey( parameter ) )
							{
								parts[2] = Remover.Replace( parts[ 2 ], "$1" );
								namedParameters.Add( parameter, parts[ 2 ] );
							}
							// else Error: duplicate parameter

							parameter = null;
							break;
					}
				}
				
				// Not a parameter: a value for a waiting parameter, or else an unnamed parameter
				else
				{
					if( parameter != null )
					{
						if( !namedParameters.ContainsKey( parameter ) )
						{
							namedParameters.Add( parameter, Remover.Replace( Item, "$1" ) );
						}

						parameter = null;
					}
					else
					{
						unnamedParameters.Add( Item );
					}
				}
			}

			// In case a parameter is still waiting
			if( parameter != null )
			{
				// A switch at the end of the arguments with no value becomes "true".
				if( !namedParameters.ContainsKey( parameter ) ) namedParameters.Add( parameter, "true" );
			}

		}


		/// <summary>
		///  Retrieve a named parameter value
		/// </summary>
		public string this[ string name ]
		{
			get
			{
				// Returns null when the name was not given.
				return( namedParameters[ name ] );
			}
		}

		/// <summary>
		///  Retrieve an unnamed parameter
		/// </summary>
		public string this[ int index ]
		{
			get
			{
				// An index past the end returns null. A negative index throws.
				return( index < unnamedParameters.Count ? ( string )unnamedParameters[ index ] : null );
			}
		}
	}
}
