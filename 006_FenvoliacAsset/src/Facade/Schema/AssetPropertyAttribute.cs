using System;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Encapsulates properties that specify the values and format of a field
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited=true, AllowMultiple=false)]
	public class AssetPropertyAttribute : Attribute
	{
		/// <summary>
		/// Filled by the AssetBase lookups with the property's current value, not by the attribute
		/// declaration.
		/// </summary>
		private object rawValue;

		//Display Info
		private string[] values;
		private string[] valueMap;
		private string[] bitValues;
		private string[] bitMap;
		private AssetPropertyUnitType units;
		private string description;
		private string caption;
		private Type type;

		/// <summary>
		/// Constructor
		/// </summary>
		public AssetPropertyAttribute()
		{
			//Initialize variables
			this.units = AssetPropertyUnitType.None;
			// Text fields start empty and Units starts as None, so there is no caption and no unit
			// suffix. The four map arrays stay null, which turns mapping off.
			this.description = string.Empty;
			this.caption = string.Empty;
			this.rawValue = null;
			// Type is object when a declaration leaves it out.
			this.type = typeof(object);
		}

		/// <summary>
		/// Ignore this attribute
		/// </summary>
		public object Value
		{
			get{return this.rawValue;}
			set{this.rawValue = value;}
		}

		/// <summary>
		/// Specifies WMI values of interest
		/// </summary>
		public string[] Values 
		{
			// Without ValueMap, a numeric value indexes Values. With ValueMap, Values holds the
			// texts matched against the value and ValueMap holds the texts shown.
			get{return this.values;}
			set{this.values = value;}
		}

		/// <summary>
		/// Specifies WMI value description mapping
		/// </summary>
		public string[] ValueMap
		{
			get{return this.valueMap;}
			set{this.valueMap = value;}
		}

		/// <summary>
		/// Specifies bitwise values of interest
		/// </summary>
		public string[] BitValues
		{
			// Each BitValues entry is a bit position for the BitMap entry at the same index.
			// Without BitValues, BitMap[i] names bit i.
			get{return this.bitValues;}
			set{this.bitValues = value;}
		}

		/// <summary>
		/// Specifies bitwise value description mapping
		/// </summary>
		public string[] BitMap 
		{
			get{return this.bitMap;}
			set{this.bitMap = value;}
		}

		/// <summary>
		/// Specifies the unit type of the property such as Mb, Seconds, etc.
		/// </summary>
		public AssetPropertyUnitType Units
		{
			get{return this.units;}
			set{this.units = value;}
		}

		/// <summary>
		/// Gets or sets the description of the property.
		/// </summary>
		public string Description
		{
			get{return this.description;}
			set{this.description = value;}
		}

		/// <summary>
		/// Gets or sets the caption of the property.
		/// </summary>
		public string Caption
		{
			get{return this.caption;}
			set{this.caption = value;}
		}

		/// <summary>
		/// Gets or sets the Type of the property.
		/// </summary>
		public Type Type
		{
			get{return this.type;}
			set{this.type = value;}
		}
	}
}
