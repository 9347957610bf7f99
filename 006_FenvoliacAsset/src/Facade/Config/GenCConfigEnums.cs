using System;

namespace Fenvolia.cAsset.Facade.Config {
	/// <summary>
	/// The interval at which a scan runs.
	/// </summary>
	public enum ScanFrequency {
		/// <summary>
		/// Set the frequency to Daily
		/// </summary>
		Daily = 1,


		/// <summary>
		/// Set the frequency to Weekly
		/// </summary>
		Weekly = 2,

		/// <summary>
		/// Set the frequency to Monthly
		/// </summary>
		Monthly = 3
	};
	///<summary>
	///This structure represents a range of ip addresses . 
	///</summary>
	[Serializable]
	public struct IpAddressRange {
		///<summary>
		///Starting ip address in dotted decimal format    
		///</summary>
		public string StartAddress;

		///<summary>
		///Ending ip address in dotted decimal format    
		///</summary>
		public string EndAddress;
	}

	/// <summary>
	/// Enumeration for a portion of a month the scan would run on (if you specify monthly as the interval)
	/// </summary>
	public enum DayOfMonth {
		/// <summary>
		/// First day of the month
		/// </summary>
		First = 101,

		/// <summary>
		/// Second day of the month
		/// </summary>
		Second = 102,

		/// <summary>
		/// Third day of the month
		/// </summary>
		Third = 103,

		/// <summary>
		/// Fourth day of the month
		/// </summary>
		Fourth = 104,

		/// <summary>
		/// Fifth day of the month
		/// </summary>
		Fifth = 105,

		/// <summary>
		/// Sixth day of the month
		/// </summary>
		Sixth = 106,

		/// <summary>
		/// Seventh day of the month
		/// </summary>
		Seventh = 107,

		/// <summary>
		/// Eighth day of the month
		/// </summary>
		Eighth = 108,

		/// <summary>
		/// Ninth day of the month
		/// </summary>
		Ninth = 109,

		/// <summary>
		/// Tenth day of the month
		/// </summary>
		Tenth = 110,

		/// <summary>
		/// Eleventh day of the month
		/// </summary>
		Eleventh = 111,

		/// <summary>
		/// Twelfth day of the month
		/// </summary>
		Twelfth = 112,

		/// <summary>
		/// Thirteenth day of the month
		/// </summary>
		Thirteenth = 113,

		/// <summary>
		/// Fourteenth day of the month
		/// </summary>
		Fourteenth = 114,

		/// <summary>
		/// Fifteenth day of the month
		/// </summary>
		Fifteenth = 115,

		/// <summary>
		/// Sixteenth day of the month
		/// </summary>
		Sixteenth = 116,

		/// <summary>
		/// Seventeenth day of the month
		/// </summary>
		Seventeenth = 117,

		/// <summary>
		/// Eighteenth day of the month
		/// </summary>
		Eighteenth = 118,

		/// <summary>
		/// Nineteenth day of the month
		/// </summary>
		Nineteenth = 119,

		/// <summary>
		/// Twentieth day of the month
		/// </summary>
		Twentieth = 120,

		/// <summary>
		/// Twenty first day of the month
		/// </summary>
		Twenty_First = 121,

		/// <summary>
		/// Twenty second day of the month
		/// </summary>
		Twenty_Second = 122,

		/// <summary>
		/// Twenty third day of the month
		/// </summary>
		Twenty_Third = 123,

		/// <summary>
		/// Twenty fourth day of the month
		/// </summary>
		Twenty_Fourth = 124,

		/// <summary>
		/// Twenty fifth day of the month
		/// </summary>
		Twenty_Fifth = 125,

		/// <summary>
		/// Twenty sixth day of the month
		/// </summary>
		Twenty_Sixth = 126,

		/// <summary>
		/// Twenty seventh day of the month
		/// </summary>
		Twenty_Seventh = 127,

		/// <summary>
		/// Twenty eighth day of the month
		/// </summary>
		Twenty_Eighth = 128,

		/// <summary>
		/// Last day of the month
		/// </summary>
		Last_Day_of_Month = 129
	}
}
