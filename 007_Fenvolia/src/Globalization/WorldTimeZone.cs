using System;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Threading;

using Microsoft.Win32;

using Fenvolia.Exceptions;
using Fenvolia.Platform;
using Fenvolia.Win32;

namespace Fenvolia.Globalization
{
	/// <summary>
    /// Converts times between world time zones using the time zone data of the system registry.
    /// </summary>
    public class WorldTimeZone
    {
        #region [ PSEUDO CLASSES ]
        /// <summary>
        /// Reads zone data from HKEY_LOCAL_MACHINE under REG_PATH. The local zone is cached until
        /// the end of the current day.
        /// </summary>
        private class WorldTimeZoneProvider
        {
            private static readonly string REG_PATH;
            private static WorldTimeZoneInfo localZoneCache;
            private static DateTime zoneCacheExpires, localZoneCacheExpires;

            /// <summary>
            /// Both paths end in a backslash, so a zone subkey name can be appended directly.
            /// </summary>
            static WorldTimeZoneProvider()
            {
                // prepare time zone registry paths
                string ntTimeZoneRegPath = @"Software\Microsoft\Windows NT\CurrentVersion\Time Zones\";
                string winTimeZoneRegPath = @"Software\Microsoft\Windows\CurrentVersion\Time Zones\";

                // if OS is NTOS use the Windows NT Version path, otherwise the Windows Version path
                REG_PATH = OsVersion.Is32Bit ? ntTimeZoneRegPath : winTimeZoneRegPath;

                // set cache information
                zoneCacheExpires = localZoneCacheExpires = DateTime.MinValue;
            }

            /// <summary>
            /// The cached zone is returned while DateTime.Now is before the expiry, so a change of
            /// system zone during the day is only seen after expiry. The read happens outside the
            /// lock: concurrent callers may each load the registry, and the last one to store wins.
            /// </summary>
            internal static WorldTimeZoneInfo GetLocalTimeZone()
            {
                // if a cached object is found and is still current
                if( localZoneCache != null && DateTime.Now < localZoneCacheExpires )
                { 
                    return localZoneCache;
                } 

                // initialize the time zone struct
                TIME_ZONE_INFORMATION timeZoneData = new TIME_ZONE_INFORMATION();
                // get information on the local time zone (cannot fail)
                NativeFunctions.GetTimeZoneInformation( ref timeZoneData );

                // The subkey is looked up by the StandardName that GetTimeZoneInformation reports.
                // If no subkey has that name, OpenSubKey returns null and GetTimeZoneInfo throws
                // ArgumentNullException.
                RegistryKey RegKey = Registry.LocalMachine.OpenSubKey( REG_PATH + timeZoneData.StandardName );
                // GetTimeZoneInfo closes the key whether or not reading succeeds.
                WorldTimeZoneInfo timeZoneInfo = GetTimeZoneInfo( RegKey, true );

                // cache the current zone info
                DateTime expirationTime = GetNextExpirationTime();
                // synchronize the cache update
                Monitor.Enter( typeof( WorldTimeZoneProvider ) );
                try{    
                    // The value and its expiry are written together under the lock on the provider
                    // type.
                    localZoneCache = timeZoneInfo;
                    localZoneCacheExpires = expirationTime;
                }
                finally{ 
                    Monitor.Exit( typeof( WorldTimeZoneProvider ) );
                }

                return timeZoneInfo;
            }

            internal static WorldTimeZoneCollection GetTimeZoneCollection()
            {
                // TimeZone standardized names, index 0 matches Timezone index 0
                string[] tzStdNames = GetTimeZoneStandardName();
                WorldTimeZoneCollection tzCollection = new WorldTimeZoneCollection();
                
                // Subkeys that fail to open are skipped. Zones whose values fail to read are
                // published through ExceptionManager and skipped, so the collection can hold fewer
                // zones than the registry.
                foreach (string t in tzStdNames)
                {
                    // open the current timezone key
                    RegistryKey RegKey = Registry.LocalMachine.OpenSubKey( REG_PATH + t );
                    // validate key
                    if(RegKey != null)
                    {
                        // construct current time zone information
                        WorldTimeZoneInfo tzInfo = null;
                        try{
                            tzInfo = GetTimeZoneInfo( RegKey, true );
                        }
                        catch( FenvoliaException ex )
                        {
                            // publish diagnostic event
                            ExceptionManager.Publish( ex );
                            
                            // don't pass to collection on error
                            continue;
                        }
                        
                        // add to collection
                        if( tzCollection.Contains( tzInfo.KeyName ) == false)
                        { 
                            // Only the first zone with a given KeyName is kept.
                            tzCollection.Add( tzInfo.KeyName, tzInfo );
                        }
                    }
                }           

                // return the complete collection 
                return tzCollection;
            }

            /// <summary>
            /// The key is always closed in the finally block, so callers must not use it
            /// afterwards.
            /// </summary>
            private static WorldTimeZoneInfo GetTimeZoneInfo( RegistryKey regkey, bool closeKey )
            {
                // validate
                if( regkey == null ){
                    // This is thrown before the try, so it reaches the caller as
                    // ArgumentNullException rather than wrapped in FenvoliaException.
                    throw new ArgumentNullException( "regkey" );}

                WorldTimeZoneInfo tzInfo = new WorldTimeZoneInfo();

                // The raw "tzi" bytes are copied to unmanaged memory and marshalled into TZI. The
                // length check means PtrToStructure reads only bytes that were copied.
                try
                {
                    // get the timezone information from registry
                    byte[] tzData = regkey.GetValue("tzi") as byte[];
                    // create the time zone information struct
                    TZI tziInfo;

                    // timezone offset data exists for this locale
                    if(tzData != null && tzData.Length == Marshal.SizeOf(typeof(TZI)))
                    {
                        // get info length
                        int TZinfoSize = tzData.Length;
                            
                        // get ptr reference
                        IntPtr TZIntPtr = Marshal.AllocHGlobal( TZinfoSize );
                        // copy from byte[] to int ptr
                        Marshal.Copy( tzData, 0, TZIntPtr, TZinfoSize );
                            
                        // get the marshaled structure
                        tziInfo = (TZI) Marshal.PtrToStructure( TZIntPtr, typeof( TZI ) );
                            
                        // free ptr resources
                        Marshal.FreeHGlobal( TZIntPtr );
                    }
                    else
                    {
                        // A missing "tzi" value, or one whose length differs from the marshalled
                        // size of TZI, leaves every bias and date zero instead of failing.
                        tziInfo = new TZI();
                    }

                    // assign timezone data
                    tzInfo.keyStandardName = ( regkey.GetValue("Std") as string );
                    // Biases are minutes, following the Windows rule UTC = local time + bias. For
                    // example, a bias of -60 means one hour ahead of UTC.
                    tzInfo.bias = tziInfo.Bias;
                    tzInfo.daylightBias = tziInfo.DaylightBias;
                    tzInfo.daylightDate = tziInfo.DaylightDate.ToDateTime();
                    tzInfo.daylightSystemTime = tziInfo.DaylightDate;
                    tzInfo.daylightName = ( regkey.GetValue("Dlt") as string );
                    tzInfo.mapId = ( regkey.GetValue("MapId") as string );
                    tzInfo.name = ( regkey.GetValue("Display") as string );
                    tzInfo.standardBias = tziInfo.StandardBias;
                    tzInfo.standardDate = tziInfo.StandardDate.ToDateTime();
                    tzInfo.standardSystemTime = tziInfo.StandardDate;
                    tzInfo.standardName = ( regkey.GetValue("Std") as string );
                    
                    // get the timezone offset (text)
                    Regex rX = new Regex( @"(^\(GMT(\w|\+|\-|\:)*\))" );
                    // This matches a leading "(GMT...)" such as "(GMT+01:00)". On no match,
                    // timeZoneOffset keeps its default. A null Display value makes Match throw,
                    // and that ends up wrapped below.
                    Match match = rX.Match(tzInfo.name);
                    if(match.Success)
                    { 
                        tzInfo.timeZoneOffset = match.Value;
                    }
                }
                catch( Exception ex )
                {
                    // Every read failure leaves as FenvoliaException, which GetTimeZoneCollection
                    // catches in order to skip that zone.
                    throw new FenvoliaException("An error occurred retrieving time zone informatin from the registry.", ex);
                }
                finally
                {
                    // close the registry key
                    regkey.Close();
                }

                // return the unmarshaled data
                return tzInfo;
            }

            /// <summary>
            /// Returns every subkey name under REG_PATH. If that key is missing, OpenSubKey returns
            /// null and this throws, which TimeZonesCollection turns into an empty collection.
            /// </summary>
            private static string[] GetTimeZoneStandardName()
            {
                // get access to the timezones registry key
                RegistryKey tzKey = Registry.LocalMachine.OpenSubKey( REG_PATH );
                // get collection of subkeys under timezone reg key
                string[] tzRegSubKey = tzKey.GetSubKeyNames();
                // close registry key
                tzKey.Close();

                // return array of standard names 
                return tzRegSubKey;
            }

            /// <summary>
            /// Uses local time to match the DateTime.Now check in GetLocalTimeZone. A call at 14:30
            /// returns 23:59:59.999 of the same day.
            /// </summary>
            private static DateTime GetNextExpirationTime()
            {
                // cache the current zone info for a day
                DateTime dtExpire = DateTime.Now;
                // midnight of today
                dtExpire = new DateTime( dtExpire.Year, dtExpire.Month, dtExpire.Day, 0,0,0,0);
                // midnigt of tommorrow
                dtExpire = dtExpire.AddDays( 1 );
                // one millisecond prior to tommorrow is the cutoff
                dtExpire = dtExpire.AddMilliseconds( -1 );
                
                // return information
                return dtExpire;
            }
            
            /// <summary>
            /// Builds C# source for a public enum WorldTimeZones in namespace TimeZoneConverter,
            /// with one member per registry zone valued by its "Index". The text is written into
            /// the StringBuilder b.
            /// </summary>
            private static void GenTimeZoneEnum()
            {
                // create code environment
                System.CodeDom.CodeNamespace wtzCode = new System.CodeDom.CodeNamespace( "TimeZoneConverter" );
                // add namespace imports
                wtzCode.Imports.Add( new System.CodeDom.CodeNamespaceImport( "System" ) );

                // add an enum to hold time zone information
                System.CodeDom.CodeTypeDeclaration ctTZenum = new System.CodeDom.CodeTypeDeclaration("WorldTimeZones");
                ctTZenum.TypeAttributes = System.Reflection.TypeAttributes.Public;
                ctTZenum.IsEnum = true;
            
                // add a comment
                ctTZenum.Comments.Add(new System.CodeDom.CodeCommentStatement("<summary>",true));
                ctTZenum.Comments.Add(new System.CodeDom.CodeCommentStatement("Summary description for WorldTimeZones.",true));
                ctTZenum.Comments.Add(new System.CodeDom.CodeCommentStatement("</summary>",true));

                // TimeZone standardized names, index 0 matches Timezone index 0
                string[] tzStdNames = GetTimeZoneStandardName();
                foreach (string t in tzStdNames)
                {
                    // open the current timezone key
                    RegistryKey RegKey = Registry.LocalMachine.OpenSubKey( REG_PATH + t );
                    // get timezone index number
                    int tzIndex = (int)RegKey.GetValue("Index");
                    // get timezone window name
                    string tzWinName = RegKey.GetValue("Dlt").ToString();
                    // get timezone display name
                    string tzDspName = RegKey.GetValue("Display").ToString();

                    // modify win name to enum name
                    tzWinName = tzWinName.Replace(" ", "_");
                    // Order matters here. Spaces become underscores first, so the suffixes are
                    // matched in underscored form: "Pacific Daylight Time" becomes
                    // "Pacific_Daylight_Time" and then "Pacific".
                    tzWinName = tzWinName.Replace("_Daylight_Time", "");
                    tzWinName = tzWinName.Replace("_Standard_Time", "");
                    tzWinName = tzWinName.Replace(".", "_");
                    tzWinName = tzWinName.Replace("-", "_");
                    // Collapses one level of doubled underscores, left where "." or "-" stood next
                    // to a space.
                    tzWinName = tzWinName.Replace("__", "_");
                    // Abbreviations are expanded by plain substring replacement in the order
                    // listed, so each replacement sees the output of those above it.
                    tzWinName = tzWinName.Replace("N_", "North_");
                    tzWinName = tzWinName.Replace("S_", "South_");
                    tzWinName = tzWinName.Replace("E_", "East_");
                    tzWinName = tzWinName.Replace("W_", "West_");
                    tzWinName = tzWinName.Replace("NE_", "Northeast_");
                    tzWinName = tzWinName.Replace("NW_", "Northwest_");
                    tzWinName = tzWinName.Replace("SE_", "Southeast_");
                    tzWinName = tzWinName.Replace("SW_", "Southwest_");
                    tzWinName = tzWinName.Replace("Cen_", "Central_");

                    // create new enum for time zone name information
                    System.CodeDom.CodeMemberField tzMember = new System.CodeDom.CodeMemberField(typeof(int), tzWinName);
                    // give it [int] value
                    tzMember.InitExpression = new System.CodeDom.CodePrimitiveExpression( tzIndex );
                    // describei the enum value
                    tzMember.Comments.Add(new System.CodeDom.CodeCommentStatement("<summary>",true));
                    // Underscores turn back into spaces only for the member's doc comment. The
                    // member name keeps them.
                    tzMember.Comments.Add(new System.CodeDom.CodeCommentStatement("References the " + tzWinName.Replace("_"," ") + " - " + tzDspName + " timezone.",true));
                    tzMember.Comments.Add(new System.CodeDom.CodeCommentStatement("</summary>",true));

                    // output the new enum to the container
                    ctTZenum.Members.Add( tzMember );
                }

                // create a new code namespace container
                wtzCode.Types.Add( ctTZenum );

    
                using(Microsoft.CSharp.CSharpCodeProvider csc = new Microsoft.CSharp.CSharpCodeProvider())
                {
                    // open output stream
                    System.Text.StringBuilder b = new System.Text.StringBuilder();
                    {
                        using(System.IO.StringWriter sw = new System.IO.StringWriter(b))
                        {
                            // create code generator
                            System.CodeDom.Compiler.ICodeGenerator cg = csc.CreateGenerator(sw);
                            System.CodeDom.Compiler.CodeGeneratorOptions cgo = new System.CodeDom.Compiler.CodeGeneratorOptions();
                            {
                                cgo.BlankLinesBetweenMembers = true;
                                // generate the code
                                cg.GenerateCodeFromNamespace(wtzCode, sw, cgo);
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region [ STATIC TIMEZONE CONVERSION METHODS ]
        /// <summary>
        /// Converts a time from the time zone of the local system to the specified destination
        /// time zone.
        /// </summary>
        /// <param name="dstTimeZoneInfo">The destination time zone.</param>
        /// <param name="srcLocalTime">The time in the local system time zone.</param>
        /// <returns>The converted time, or the original time if the conversion fails.</returns>
        public static DateTime Convert( WorldTimeZoneInfo dstTimeZoneInfo, DateTime srcLocalTime )
        {
            try
            {
                // Zones are compared by KeyName only. Any exception, including one from a null
                // destination, returns srcLocalTime unchanged.
                WorldTimeZoneInfo lclTimeZoneInfo = WorldTimeZoneProvider.GetLocalTimeZone();
                if (lclTimeZoneInfo.KeyName == dstTimeZoneInfo.KeyName)
                {
                    return srcLocalTime;    
                }
                return Convert(lclTimeZoneInfo, dstTimeZoneInfo, srcLocalTime);
            }
            catch
            {
                return srcLocalTime;
            }
        }

        /// <summary>
        /// Converts between two specified time zones
        /// </summary>
        /// <param name="srcTimeZoneInfo">The source time zone.</param>
        /// <param name="dstTimeZoneInfo">The destination time zone.</param>
        /// <param name="srcLocalTime">The time in the source time zone.</param>
        /// <returns>The converted time, or the original time if the conversion fails.</returns>
        public static DateTime Convert( WorldTimeZoneInfo srcTimeZoneInfo, WorldTimeZoneInfo dstTimeZoneInfo, DateTime srcLocalTime )
        {
            try
            {
                if (srcTimeZoneInfo.KeyName == dstTimeZoneInfo.KeyName)
                {
                    return srcLocalTime;
                }
                return Convert((TIME_ZONE_INFORMATION)srcTimeZoneInfo, (TIME_ZONE_INFORMATION)dstTimeZoneInfo, srcLocalTime);
            }
            catch
            {
                // Failures are swallowed, so a caller cannot tell a failed conversion from a
                // same-zone one: both return the input time.
                return srcLocalTime;
            }
        }

        /// <summary>
        /// Converts a client representative's local time to the current local time zone.
        /// </summary>
        /// <param name="repZone">The representative's time zone; the local time zone is used when null.</param>
        /// <param name="srcLocalTime">The time in the representative's time zone.</param>
        /// <returns>The time in the local time zone.</returns>
        public static DateTime ConvertFromRep( WorldTimeZoneInfo repZone, DateTime srcLocalTime)
        {
            // convert null ref to local zone
            if (repZone == null){
                // A null repZone makes source and destination the same zone, so the input comes
                // back unchanged.
                repZone = LocalTimeZone;}
            return Convert(repZone, LocalTimeZone, srcLocalTime);
        }

        /// <summary>
        /// Works in two steps: source local time to UTC, then UTC to destination local time, each
        /// applying its zone's daylight rules for that date. For example, 12:00 with bias -60 is
        /// 11:00 UTC, which with bias 300 becomes 06:00.
        /// </summary>
        private static DateTime Convert(TIME_ZONE_INFORMATION srcTimeZoneInfo, TIME_ZONE_INFORMATION dstTimeZoneInfo, DateTime srcLocalTime)
        {
            // convert original time to SYSTEMTIME object
            SYSTEMTIME stOriginalTime = new SYSTEMTIME(srcLocalTime);
            // system time after tz conversion
            SYSTEMTIME syStdTime = new SYSTEMTIME();

            // setting SYSTEMTIME Object to UTC Time
            // this is really ugly, I would normally use a localTimeToUTC Native 
            // method but this function does not work with time zone information 
            // that has the advanced flag set, so I havde to do a double convert here

            // convert from source timezone to standard time
            if( NativeFunctions.TzSpecificLocalTimeToSystemTime( ref srcTimeZoneInfo, ref stOriginalTime, out syStdTime ) == false )
            {// if method fails
                // error encountered convert to = time
                int err = Marshal.GetLastWin32Error();
                // get error message
                if( err != 0 )
                {
                    // A false return with a last error of 0 does not throw. Conversion then
                    // continues with syStdTime as the call left it.
                    string errMsg = NativeFunctions.GetWin32Message( err, true ); 
                    // throw exception including newly populated err message
                    throw new FenvoliaException( errMsg );
                }
            }

            // convert from standard time to dest timezone
            if( NativeFunctions.SystemTimeToTzSpecificLocalTime( ref dstTimeZoneInfo, ref syStdTime, out stOriginalTime ) == false )
            {// if method fails
                // The same rule applies here: with an error of 0, stOriginalTime is returned as
                // the call left it.
                int err = Marshal.GetLastWin32Error();
                // get error message
                if( err != 0 )
                {
                    string errMsg = NativeFunctions.GetWin32Message( err, true ); 
                    // throw exception including newly populated err message
                    throw new FenvoliaException( errMsg );
                }
            }

            // return struct as System.DateTime
            return stOriginalTime.ToDateTime();
        }
        #endregion
        #region [ PUBLIC STATIC PROPERTIES ]
        /// <summary>
        /// The collection of available system timezones.
        /// </summary>
        public static WorldTimeZoneCollection TimeZonesCollection
        {
            get{ 
                // Each read enumerates the registry again, with no caching. Any failure yields an
                // empty collection.
                try{ 
                    return WorldTimeZoneProvider.GetTimeZoneCollection();
                }
                catch{ 
                    return new WorldTimeZoneCollection();
                }
            }
        }

        /// <summary>
        /// Current timezone information for the local system settings.
        /// </summary>
        public static WorldTimeZoneInfo LocalTimeZone
        {
            // Served from the provider's daily cache.
            get{ return WorldTimeZoneProvider.GetLocalTimeZone(); }
        }
        #endregion
    }
}
