/*
 * Turns a stack trace into text with one "at Type.Method" line per frame, starting at a chosen
 * frame index. Frames whose method can't be resolved fall back to the frame's own ToString.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Fenvolia.Util
{
	public class StackTraceUtil
	{
		private StackTraceUtil()
		{
		}
		
		public static string GetCurrentStackTraceString()
		{
			// Index 2 skips this overload and the one it calls, so the text begins at the caller.
			return( GetCurrentStackTraceString( 2 ) );
		}
		
		public static string GetCurrentStackTraceString( int stackFrameStartIndex )
		{
			// Passing true captures file and line data, which appears only in the fallback
			// branch's frame text.
			StackTrace stackTrace = new StackTrace( true );

			return( GetStackTraceString( stackTrace, stackFrameStartIndex ) );
		}

		public static string GetStackTraceString( StackTrace stackTrace )
		{
			return( GetStackTraceString( stackTrace, 0 ) );
		}


		private static string GetStackTraceString( StackTrace stackTrace, int stackFrameStartIndex )
		{
			// A start index at or past the frame count yields an empty string.
			if( stackTrace.FrameCount > stackFrameStartIndex )
			{
				StackFrame stackFrame = null;

				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				for( int i=stackFrameStartIndex; i<stackTrace.FrameCount; i++ )
				{
					stackFrame = stackTrace.GetFrame( i );

					// Retrieve Method Info if exist:
					MethodBase methodBase = stackFrame.GetMethod();
					if( methodBase != null && methodBase.ReflectedType != null && methodBase.ReflectedType.ToString() != null && methodBase.Name != null )
					{
						sb.AppendFormat( "at {1}.{2}{0}", System.Environment.NewLine,
							methodBase.ReflectedType.ToString(), methodBase.Name );
					}
					else if( methodBase != null && methodBase.Name != null )
					{
						sb.AppendFormat( "at {1}{0}", System.Environment.NewLine, methodBase.Name );
					}
					else
					{
						// Unexpected! Let's have some extra info dumped
						sb.AppendLine( "Unable to determine method infomation." );
						sb.AppendLine( stackFrame.ToString() );
					}
				}

				return( sb.ToString() );
			}
			else
			{
				return ( string.Empty );
			}
		}
	}
}
