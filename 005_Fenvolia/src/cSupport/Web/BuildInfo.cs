using System;
using System.Globalization;
 
 
namespace Fenvolia.cSupport.Web
{
    public class BuildInfo
    {
        #region Locals

        ///<summary>
        ///This datetime represents the date the project was last built.  This should be set prior to every source check in.
        ///Always use InvariantCulture when setting this.
        ///</summary>
        public static DateTime BuildDate = DateTime.ParseExact("2010-07-13", "yyyy-MM-dd", CultureInfo.InvariantCulture);
        #endregion # Locals
    }
}
