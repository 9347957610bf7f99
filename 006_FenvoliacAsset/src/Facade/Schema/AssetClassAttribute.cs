using System;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Specifies the class caption and description
	/// </summary>
	[Serializable]
	[AttributeUsage(AttributeTargets.Class, Inherited=true, AllowMultiple=false)]
	public class AssetClassAttribute : Attribute
	{
		private string description;
		private string caption;

		/// <summary>
		/// Caption and description start empty rather than null, so ToString gives an empty string
		/// for a class declared without a caption.
		/// </summary>
		public AssetClassAttribute()
		{
			//Initialize variables
			this.description = string.Empty;
			this.caption = string.Empty;
		}


		/// <summary>
		/// Gets or sets the description of the class
		/// </summary>
		public string Description
		{
			get{return this.description;}
			set{this.description = value;}
		}

		/// <summary>
		/// Gets or sets the friendly caption for the class
		/// </summary>
		public string Caption
		{
			get{return this.caption;}
			set{this.caption = value;}
		}

		/// <summary>
		/// Overrides base ToString() and returns the Caption for the class.
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			return this.caption;
		}
	}
}
