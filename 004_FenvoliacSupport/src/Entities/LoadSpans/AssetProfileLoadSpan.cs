using System.Xml.Serialization;
using System.Web.Services;
using Fenvolia.Data;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;


namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public partial class AssetProfileLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.AssetProfileLoadSpanBase
	{
		#region Constructors

		/// <summary>
		/// Instantiates a new AssetProfileLoadSpan
		/// </summary>
		public AssetProfileLoadSpan() : this(false, null)
		{
		}

		/// <summary>
		/// Instantiates a new AssetProfileLoadSpan
		/// </summary>
		public AssetProfileLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		/// <summary>
		/// Instantiates a new AssetProfileLoadSpan
		/// </summary>
		internal AssetProfileLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Clone a AssetProfileLoadSpan
		/// </summary>
		internal AssetProfileLoadSpan(AssetProfileLoadSpan loadSpan) : base(loadSpan)
		{
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Gives the same result as the generated class: true when any field or child flag is set.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// The dirty state of this objects properties.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				// Uses base to read the generated class's check, which covers every field and both
				// child spans.
				return base.IsBaseDirty;
			}
		}

		/// <summary>
		/// The dirty sate of this object's non derived properties
		/// </summary>
		new bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}

		internal override void Merge(AssetProfileLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
		#endregion
	}
}
