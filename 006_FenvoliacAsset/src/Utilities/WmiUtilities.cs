/*
 * Turns values read from WMI management objects into .NET values. Convert and ConvertToManagedType
 * switch on a type name or a CimType to pick the .NET target. A matching pair of methods parses
 * and writes DMTF datetime text, WMI's fixed-width date format. The ConvertTo helpers index a
 * ManagementObject by property name and swallow every exception. They return a fixed default, such
 * as 0, an empty string or a one-element array, when the read or conversion fails.
 */
using System;
using System.Management; // Add Reference: System.Management
using System.Threading;

namespace Fenvolia.cAsset.Utilities
{
	public class WmiUtilities
	{
		#region Convert Methods

		/// <summary>
		/// Picks the conversion by the target type's short Name, and every IConvertible call uses
		/// the current thread's culture. A DateTime target turns the value into text and parses it
		/// as DMTF. Object returns the value's IConvertible view, which is null when it isn't
		/// IConvertible, and unlisted names return null.
		/// </summary>
		public static object Convert(object value, Type type)
		{
			IConvertible oValue = value as IConvertible;
			IFormatProvider oProvider = Thread.CurrentThread.CurrentCulture;
			object oReturn = null;
			switch (type.Name)
			{
				case "String":
					oReturn = oValue.ToString(oProvider);
					break;
				case "Boolean":
					oReturn = oValue.ToBoolean(oProvider);
					break;
				case "Char":
					oReturn = oValue.ToChar(oProvider);
					break;
				case "DateTime":
					oReturn =  ConvertDmtfToDateTime(oValue.ToString(oProvider));
					break;
				case "Single":
					oReturn = oValue.ToSingle(oProvider);
					break;
				case "Double":
					oReturn = oValue.ToDouble(oProvider);
					break;
				case "Int16":
					oReturn = oValue.ToInt16(oProvider);
					break;
				case "Int32":
					oReturn = oValue.ToInt32(oProvider);
					break;
				case "Int64":
					oReturn = oValue.ToInt64(oProvider);
					break;
				case "SByte":
					oReturn = oValue.ToSByte(oProvider);
					break;
				case "UInt16":
					oReturn = oValue.ToUInt16(oProvider);
					break;
				case "UInt32":
					oReturn = oValue.ToUInt32(oProvider);
					break;
				case "UInt64":
					oReturn = oValue.ToUInt64(oProvider);
					break;
				case "Byte":
					oReturn = oValue.ToByte(oProvider);
					break;
				case "Object":
					oReturn = oValue;
					break;
				default:
					oReturn = null;
					break;
			}

			return oReturn;

		}

		/// <summary>
		/// Reference properties hold object paths as text, so they map to String. Object and any
		/// CimType not listed map to Object.
		/// </summary>
		public static Type ConvertToManagedType(CimType cimType)
		{
			switch (cimType)
			{
				case CimType.Boolean:
					return typeof(Boolean);
				case CimType.Char16:
					return typeof(Char);
				case CimType.DateTime:
					return typeof(DateTime);
				case CimType.Real32:
					return typeof(Single);
				case CimType.Real64:
					return typeof(Double);
				case CimType.SInt16:
					return typeof(Int16);
				case CimType.SInt32:
					return typeof(Int32);
				case CimType.SInt64:
					return typeof(Int64);
				case CimType.SInt8:
					return typeof(SByte);
				case CimType.Reference:
					return typeof(String);
				case CimType.String:
					return typeof(String);
				case CimType.UInt16:
					return typeof(UInt16);
				case CimType.UInt32:
					return typeof(UInt32);
				case CimType.UInt64:
					return typeof(UInt64);
				case CimType.UInt8:
					return typeof(Byte);
				case CimType.Object:
					return typeof(Object);
				default:
					return typeof(Object);
			}
		}
		 
		/// <summary>
		/// Reads the 25-character DMTF layout yyyymmddHHMMSS.mmmmmmsUUU by position. Characters 0
		/// to 13 give the date and time, and 15 to 17 take the first three microsecond digits as
		/// milliseconds. The offset at 21 to 24 is ignored. An all-asterisk field keeps its default
		/// (current year, month and day 1, zero time). Null, empty or any other length returns
		/// DateTime.MinValue, while non-digit fields make int.Parse throw.
		/// </summary>
		public static DateTime ConvertDmtfToDateTime(string dmtfDate)
		{
			int year = System.DateTime.Now.Year;
			int month = 1;
			int day = 1;
			int hour = 0;
			int minute = 0;
			int second = 0;
			int millisec = 0;
			string BinData = dmtfDate;
			string Value = string.Empty;
			if(string.Empty == BinData || BinData==null)
			{
				return DateTime.MinValue;
			}
			if(BinData.Length != 25)
			{
				return DateTime.MinValue;
			}
			Value = BinData.Substring(0, 4);
			if("****" != Value)
			{
				year = int.Parse(Value);
			}
			Value = BinData.Substring(4, 2);
			if("**" != Value)
			{
				month = int.Parse(Value);
			}
			Value = BinData.Substring(6, 2);
			if("**" != Value)
			{
				day = int.Parse(Value);
			}
			Value = BinData.Substring(8, 2);
			if("**" != Value)
			{
				hour = int.Parse(Value);
			}
			Value = BinData.Substring(10, 2);
			if("**" != Value)
			{
				minute = int.Parse(Value);
			}
			Value = BinData.Substring(12, 2);
			if("**" != Value)
			{
				second = int.Parse(Value);
			}
			Value = BinData.Substring(15, 3);
			if("***" != Value)
			{
				millisec = int.Parse(Value);
			}
			return new DateTime(year, month, day, hour, minute, second, millisec);
		}
             
		/// <summary>
		/// Writes the inverse layout: date and time padded to two digits, milliseconds plus 000,
		/// then the local UTC offset in minutes. Ticks are divided by 600000000, the ticks in one
		/// minute, so +1 hour (36000000000 ticks) gives +060 and -5 hours gives -300. The year is
		/// not padded.
		/// </summary>
		public static string ConvertDateTimeDmtf(DateTime dateTime)
		{
			string dmtf = "";
			dmtf += dateTime.Year.ToString();
			dmtf += dateTime.Month.ToString().PadLeft(2, '0');
			dmtf += dateTime.Day.ToString().PadLeft(2, '0');
			dmtf += dateTime.Hour.ToString().PadLeft(2, '0');
			dmtf += dateTime.Minute.ToString().PadLeft(2, '0');
			dmtf += dateTime.Second.ToString().PadLeft(2, '0');
			dmtf += ".";
			dmtf += dateTime.Millisecond.ToString().PadLeft(3, '0');
			dmtf += "000";

			TimeSpan utc = System.TimeZone.CurrentTimeZone.GetUtcOffset(dateTime);
			if (utc.Ticks >= 0)
				dmtf += "+" + (utc.Ticks / 600000000).ToString().PadLeft(3, '0');
			else
				dmtf += "-" + (-(utc.Ticks / 600000000)).ToString().PadLeft(3, '0');

			return dmtf;
		}

		// ===============================================
		// convert: System.Management.ManagementObject[x] into basic .Net data type

		public static bool ConvertToBool(ManagementObject m, string p)
		{
			bool ret = false;
			try
			{
				object objValue = m[p];
				// Convert.ToBoolean returns false for null, and a failing lookup or conversion is
				// swallowed, so false comes back either way.
				ret = System.Convert.ToBoolean(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static string ConvertToString(ManagementObject m, string p)
		{
			string ret = string.Empty;
			try
			{
				object objValue = m[p];
				// A null property value makes ToString throw, which the catch turns into an empty
				// string.
				ret = objValue.ToString();
			}
			catch
			{
			}
			return ret;
		}

		public static string[] ConvertToStringArray(ManagementObject m, string p)
		{
			string[] ret = new string[]{string.Empty};
			try
			{
				object objValue = m[p];
				// Only a value whose runtime type is exactly string[] replaces the default
				// one-element array holding an empty string. A null value throws in GetType and
				// also yields the default.
				if(objValue.GetType()==typeof(string[]))
				{
					ret = (string[])objValue;
				}
			}
			catch
			{
			}
			return ret;
		}

		public static byte ConvertToByte(ManagementObject m, string p)
		{
			byte ret = 0;
			try
			{
				object objValue = m[p];
				// Out-of-range values such as 300 make ToByte throw OverflowException, which is
				// swallowed, so 0 is returned.
				ret = System.Convert.ToByte(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static byte[] ConvertToByteArray(ManagementObject m, string p)
		{
			byte[] ret = new byte[1]{0};
			try
			{
				object objValue = m[p];
				// A failed read and a stored single zero byte both return the array {0}.
				if(objValue.GetType()==typeof(byte[]))
				{
					ret = (byte[])objValue;
				}
			}
			catch
			{
			}
			return ret;
		}

		public static short ConvertToShort(ManagementObject m, string p)
		{
			short ret = 0;
			try
			{
				object objValue = m[p];
				ret = System.Convert.ToInt16(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static ushort ConvertToUShort(ManagementObject m, string p)
		{
			ushort ret = 0;
			try
			{
				object objValue = m[p];
				ret = System.Convert.ToUInt16(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static ushort[] ConvertToUShortArray(ManagementObject m, string p)
		{
			ushort[] ret = new ushort[1]{0};
			try
			{
				object objValue = m[p];
				// As with the byte array, only an exact ushort[] replaces the default {0}.
				if(objValue.GetType()==typeof(ushort[]))
				{
					ret = (ushort[])objValue;
				}
			}
			catch
			{
			}
			return ret;
		}

		public static uint ConvertToUInt(ManagementObject m, string p)
		{
			uint ret = 0;
			try
			{
				object objValue = m[p];
				// Negative values such as -1 make ToUInt32 throw, so they come back as 0.
				ret = System.Convert.ToUInt32(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static int ConvertToInt(ManagementObject m, string p)
		{
			int ret = 0;
			try
			{
				object objValue = m[p];
				ret = System.Convert.ToInt32(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static ulong ConvertToULong(ManagementObject m, string p)
		{
			ulong ret = 0;
			try
			{
				object objValue = m[p];
				ret = System.Convert.ToUInt64(objValue);
			}
			catch
			{
			}
			return ret;
		}

		public static DateTime ConvertToDateTime(ManagementObject m, string p)
		{
			string dt = string.Empty;
            
			try
			{
				object objValue = m[p];
				dt = objValue.ToString();
			}
			catch
			{
			}
			// A failed read leaves the empty string, which ConvertDmtfToDateTime turns into
			// DateTime.MinValue.
			return ConvertDmtfToDateTime(dt);
		}
		#endregion
	}

}
