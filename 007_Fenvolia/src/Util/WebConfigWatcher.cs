/*
 * Watches one file for last-write changes and re-raises them through the static Changed event with
 * a null sender and null arguments. Start must succeed before any event fires.
 */
using System;
using System.IO;
using System.Collections.Specialized;

using Fenvolia.Exceptions;

namespace Fenvolia.Util
{
	public class WebConfigWatcher
	{
		public static event EventHandler Changed;

		private const string ERROR_MESSAGE = "WebConfigWatcher failed to start.";

		private const string CONFIG_FILE_NAME = "Web.config";

		private static FileSystemWatcher watcher = null;


		public static bool Start( string webConfigFilePath )
		{
			try
			{
				FileInfo fileInfo = new FileInfo( webConfigFilePath );

				if( fileInfo.Exists )
				{
					// The watcher is held in a static field, which keeps it alive after Start
					// returns; each call replaces it.
					watcher = new FileSystemWatcher();
					watcher.Path = fileInfo.DirectoryName;

					// Watch for changes in LastWrite times  
					watcher.NotifyFilter = NotifyFilters.LastWrite;

					// Watch Web.config.  
					watcher.Filter = fileInfo.Name;

					// Add event handlers.  
					watcher.Changed += new FileSystemEventHandler( OnChanged );

					// Begin watching.  
					watcher.EnableRaisingEvents = true;

					return ( true );
				}
				else
				{
					throw new FenvoliaException( "The specified path to Web.config was not valid." );
				}
			}
			catch( Exception ex )
			{
				// Any failure, including a missing file, is wrapped, published with the path and
				// reported as false rather than thrown.
				FenvoliaException ge = new FenvoliaException( WebConfigWatcher.ERROR_MESSAGE, ex );

				NameValueCollection nvc = new NameValueCollection( 1 );
				nvc.Add( "Specified File Path", webConfigFilePath );

				Fenvolia.Exceptions.ExceptionManager.Publish( ge, nvc );
				return( false );
			}
		}


		// Define the event handler.  
		private static void OnChanged( object source, FileSystemEventArgs e )
		{
			// Copying the delegate first means a handler removed between the check and the call
			// can't leave a null to invoke.
			EventHandler handler = WebConfigWatcher.Changed;
			if( handler != null )
				handler( null, null );
		}
	}
}
