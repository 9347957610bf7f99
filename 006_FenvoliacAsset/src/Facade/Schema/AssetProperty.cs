/*
 * Wraps one property value of an asset class together with the display metadata from the
 * AssetPropertyAttribute on that property, and turns the value into display text. The constructor
 * copies caption, description, units and the value and bit maps from the attribute.
 * ToDelimitedString then tries bit-flag decoding, then value mapping, then plain formatting,
 * joining array items with "<br>" and appending a unit suffix. Unsigned byte counts are rescaled
 * to KB, MB, GB or TB.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Diagnostics;
using System.Web;
using Fenvolia.Web;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Wrapper for a class property
	/// </summary>
	[Serializable]
	public class AssetProperty
	{
		//Source variables
		private System.Type _parentClass;
		private string _propertyName = string.Empty;
		private object _propertyValue;
		private System.Type _propertyType;

		//Friendly UI Persistence attributes
		private string _description = string.Empty;
		private string _caption = string.Empty;
		private PersistAsType _persistAs = PersistAsType.Native;

		//Display attributes
		private string[] _mofValues;
		private string[] _mofValueMap;
		private string[] _mofBitMap;
		private string[] _mofBitValues;
		private AssetPropertyUnitType _mofUnits;
		

        
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentClass"></param>
		/// <param name="propertyName"></param>
		/// <param name="propertyValue"></param>
		public AssetProperty(Type parentClass, string propertyName, object propertyValue) {
			this._parentClass = parentClass;
			this._propertyName = propertyName;
			this._propertyValue = propertyValue;
			// propertyValue must not be null, since its runtime type is read here.
			this._propertyType = propertyValue.GetType();

			// With no attribute on the property, caption and description stay empty and the maps
			// stay null, so rendering falls through to plain formatting.
			AssetPropertyAttribute attribute = GetPropertyAttributes(parentClass, propertyName);
			
			if (attribute != null) {
				
				this._caption = attribute.Caption;
				this._description = attribute.Description;
				this._mofBitValues = attribute.BitValues;
				this._mofBitMap = attribute.BitMap;
				this._mofUnits = attribute.Units;
				this._mofValueMap = attribute.ValueMap;
				this._mofValues = attribute.Values;
			}

		}

		/// <summary>
		/// Gets the string representation
		/// </summary>
		public string Text{
			get{return this.ToString();}
		}

		/// <summary>
		/// Gets the native property value
		/// </summary>
		public object Value {
			get{return this._propertyValue;}
		}

		private string[] MofValues {
			get{return this._mofValues;}
			set{this._mofValues = value;}
		}

		private string[] MofValueMap {
			get{return this._mofValueMap;}
			set{this._mofValueMap = value;}
		}

		private string[] MofBitValues {
			get {return this._mofBitMap;}
			set{this._mofBitMap = value;}
		}

		private string[] BitMap {
			get {return this._mofBitValues;}
			set{this._mofBitValues = value;}
		}

		public AssetPropertyUnitType Units {
			get{return this._mofUnits;}
			private set{this._mofUnits = value;}
		}

		public string Description {
			get{return this._description;}
			set{this._description = value;}
		}

		public string Caption {
			get{return this._caption;}
			set{this._caption = value;}
		}

		public PersistAsType PersistAs {
			get{return this._persistAs;}
		}

		public Type Type
		{
			get{return this._propertyType;}
		}


        /// <summary>
        /// Without a ValueMap, a primitive value is used as an index into Values. With one, the
        /// value's text is looked up in Values and the ValueMap entry at the same index is
        /// returned. Any miss yields an empty string.
        /// </summary>
        private string GetMappedValue(object propertyValue) {
			string result = string.Empty;

            if(this._mofValues == null || this._mofValues.Length == 0) return result;

			int index = -1;

			if(this._mofValueMap == null || this._mofValueMap.Length == 0) {

				// Non-primitive values (strings, enums, decimals), failed conversions and
				// out-of-range indexes all return an empty string.
				if(!propertyValue.GetType().IsPrimitive) return result;
				
				try {
					index = Convert.ToInt32(propertyValue);
				}
				catch {return result;}

				if(index > -1 && index < this._mofValues.Length) result = this._mofValues[index];
			}

			else if(this._mofValues != null) {
				// Example: a bool true becomes "True", which is found at index 0 of
				// {"True","False"}, so ValueMap {"Yes","No"} gives "Yes".
				index = Array.IndexOf(this._mofValues, propertyValue.ToString());
				if(index > -1 && index < this._mofValueMap.Length) result = this._mofValueMap[index];
			} else {
				index = Array.IndexOf(this._mofValueMap, propertyValue.ToString());
				if(index > -1 && index < this._mofValues.Length) result = this._mofValues[index];
			}

			return result;
		}

		/// <summary>
		/// Without BitValues, bit i of the value selects BitMap[i]: the value 5 sets bits 0 and 2,
		/// giving BitMap[0] and BitMap[2]. BitMap is read in both branches.
		/// </summary>
		private string[] GetBitMappedValues(int propertyValue) {

			ArrayList result = new ArrayList();

			if(this._mofBitValues == null || this._mofBitValues.Length == 0) {

				for (int i = 0; i < this._mofBitMap.Length; i++) {
					if ( (propertyValue & (1<<i) ) > 0) result.Add(this._mofBitMap[i]);
				}
			
			} else {
				// Here each BitValues entry is parsed as a bit position and, if that bit is set,
				// selects the BitMap entry at the same index. Non-numeric entries are skipped.
				// Example: BitValues {"0","3"} with value 8 gives BitMap[1].
				int position = 0;
				
				for (int i = 0; i < this._mofBitValues.Length; i++) {
					try {
						position = Convert.ToInt32(this._mofBitValues[i]);
					}
					catch {continue;}

					if ( (propertyValue & (1<<position) ) > 0) result.Add(this._mofBitMap[i]);
				}
			}
			return (string[]) result.ToArray(typeof(String) );
		}

		public override string ToString(){
			return ToDelimitedString("<br>", null);
		}

		public string ToString(IDateFormatter dateFormatter) {
			return ToDelimitedString("<br>", dateFormatter);
		}

        /// <summary>
        /// Precedence is bit maps, then value maps, then raw formatting. The raw step also runs
        /// when mapping produced an empty string. A null value gives an empty string.
        /// </summary>
        private string ToDelimitedString(string delimiter, IDateFormatter dateFormatter) {

			string result = string.Empty;

			if(this._propertyValue == null) return result;
			
			string unitString = this.GetUnitString();

			if( (this._mofBitValues != null && this._mofBitValues.Length != 0) || (this._mofBitMap != null && this._mofBitMap.Length != 0))
			{
				// The unboxing cast needs a boxed int; any other stored type, even uint, throws
				// InvalidCastException.
				string[] items = GetBitMappedValues( (int) this._propertyValue);

				foreach (string item in items)
				{
					result = result + item + unitString + delimiter;
				}

				// Strips the trailing delimiter: items {"A","B"} with unit " %" become "A %<br>B
				// %".
				if(result.IndexOf(delimiter) > -1 ) result = result.Remove(result.LastIndexOf(delimiter), delimiter.Length);

			}

			else if((this._mofValues != null && this._mofValues.Length != 0) || (this._mofValueMap != null && this._mofValueMap.Length != 0) )
			{
				// Array elements are mapped one by one, and elements that map to nothing are
				// dropped rather than shown raw.
				if(this._propertyValue is Array) {

					string pval = string.Empty;

					foreach (object pv in (Array) this._propertyValue)
					{
						pval = GetMappedValue(pv);
						if (pval.Length > 0)
						{
							result = result + pval + unitString + delimiter;
						}
					}
					if(result.IndexOf(delimiter) > -1 ) result = result.Remove(result.LastIndexOf(delimiter), delimiter.Length);
				}
				else
				{
					result = GetMappedValue(this._propertyValue);
					if (result.Length > 0)
					{
						result += unitString;
					}
				}

			}
			// Raw fallback when mapping produced nothing: array elements are listed as they are,
			// each with the unit. An empty array or a value with empty text stays empty.
			if (result == string.Empty) {
				if(this._propertyValue is Array) {

					foreach (object pv in (Array) this._propertyValue) {
						result = result + pv + unitString + delimiter;	
					}
					if(result.IndexOf(delimiter) > -1 ) result = result.Remove(result.LastIndexOf(delimiter), delimiter.Length);
				} else if(this._propertyValue != null &&  this._propertyValue.ToString().Length > 0)
				{
					// Dates use the formatter only when one is given. The parameterless ToString
					// passes null, so there a DateTime goes through GetValueWithUnit.
					if (this._propertyValue is DateTime && dateFormatter != null) {
						result = dateFormatter.Format((DateTime)this._propertyValue);
					} else {
						result = GetValueWithUnit(this._propertyValue);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Units None, or any value not listed below, gives no suffix.
		/// </summary>
		private string GetUnitString() {

			string result = string.Empty;
			
			switch(this.Units) {
				case AssetPropertyUnitType.MHz:
					result = " MHz";
					break;
				case AssetPropertyUnitType.BPS:
					result = " bps";
					break;
				case AssetPropertyUnitType.Bit:
					result = " bit";
					break;
				case AssetPropertyUnitType.Bits:
					result = " bits";
					break;
				case AssetPropertyUnitType.Bytes:
					result = " bytes";
					break;
				case AssetPropertyUnitType.KBytes:
					result = " KB";
					break;
				case AssetPropertyUnitType.Seconds:
					result = " Seconds";
					break;
				case AssetPropertyUnitType.Percent:
					result = " %";
					break;
				case AssetPropertyUnitType.UTCMinutes:
					result = " Minutes UTC";
					break;
				case AssetPropertyUnitType.PixelsPerInch:
					result = " pixels per inch";
					break;
			}

			return result;
		}

		/// <summary>
		/// Only UInt32 and UInt64 values with Bytes or KBytes units are rescaled. KBytes are first
		/// converted to bytes, so 2048 KB becomes 2,097,152 bytes and shows as "2 MB". Everything
		/// else is ToString plus the unit suffix.
		/// </summary>
		private string GetValueWithUnit(object value) {

			if( (value is UInt64 || value is UInt32) && (this.Units == AssetPropertyUnitType.Bytes || this.Units == AssetPropertyUnitType.KBytes))
			{
				UInt64 v = Convert.ToUInt64(value);

				if(this.Units == AssetPropertyUnitType.KBytes) v = v * 1024;

				return GetDisplayValueFromBytes(v);
			}

			return value.ToString() + GetUnitString();
		}

		/// <summary>
		/// Picks the largest 1024-based unit not above the value and rounds to one decimal, with
		/// halves away from zero: 1,310,720 bytes is 1.25 MB and shows as "1.3 MB". The decimal
		/// separator follows the current culture.
		/// </summary>
		private string GetDisplayValueFromBytes(UInt64 bytes) {
			string str = null;

			if (bytes >= (1024L * 1024L * 1024L * 1024L)) { // 1 TB 
				str = String.Format("{0} {1}", Math.Round(bytes / (double)(1024L * 1024L * 1024L * 1024.0), 1, MidpointRounding.AwayFromZero), "TB");
			}
			else if (bytes >= (1024L * 1024L * 1024L)) {  // 1 GB
				str = String.Format("{0} {1}",
					Math.Round(bytes / (double)(1024L * 1024L * 1024.0), 1, MidpointRounding.AwayFromZero),
					"GB");
			}
			else if (bytes >= 1024L * 1024L) { // 1 MB
				str = String.Format("{0} {1}",
					Math.Round(bytes / (double)(1024L * 1024.0), 1, MidpointRounding.AwayFromZero),
					"MB");
			}
			else if (bytes >= 1024L) { //1 KB
				str = String.Format("{0} {1}",
					Math.Round(bytes / (double)1024L, 1, MidpointRounding.AwayFromZero),
					"KB");
			}
			else {
				str = String.Format("{0} {1}",
					bytes.ToString(),
					"bytes");
			}
			return str;
		}

		/// <summary>
		/// Returns the first AssetPropertyAttribute on the public property of classType, or null.
		/// Unlike the AssetBase helper, it leaves the attribute's Value unset.
		/// </summary>
		private AssetPropertyAttribute GetPropertyAttributes(Type classType, string propertyName)  
		{
			//Get reference to the property
			PropertyInfo info = classType.GetProperty(propertyName);
			if(info == null) return null;

			//Get Custom Attributes
			object[] attributes = info.GetCustomAttributes(typeof(AssetPropertyAttribute), false);
			if (attributes == null || attributes.Length == 0) return null;
			AssetPropertyAttribute result = null;
			foreach ( Attribute attribute in attributes)
			{
				if(attribute is AssetPropertyAttribute) {
					result = attribute as AssetPropertyAttribute;
					break;
				}
			}
			if(result == null) return null;
			return result;
		}

		/// <summary>
		/// Uses the outermost stack frame (index FrameCount-1, the start of the call chain, not the
		/// direct caller) to pick the type whose property is inspected. Returns that property's
		/// first AssetPropertyAttribute without setting Value.
		/// </summary>
		private AssetPropertyAttribute GetPropertyAttributesUsingStack(string propertyName) {

			//Get the call stack name
			StackTrace st = new StackTrace();
			if(st == null || st.FrameCount < 1) return null;
			StackFrame sf = st.GetFrame(st.FrameCount-1);
			
			//Get the reflected calling type
			Type callingType = sf.GetMethod().ReflectedType;

			//Get Custom Attributes
			AssetPropertyAttribute attribute = null;

			//Get reference to the property
			PropertyInfo info = callingType.GetProperty(propertyName);
			if(info == null) return attribute;
			object[] attributes = info.GetCustomAttributes(typeof(AssetPropertyAttribute), false);

			if (attributes == null || attributes.Length == 0) {
				return attribute;
			}

			attribute = (AssetPropertyAttribute) attributes[0];

			return attribute;
		}
	}
}
