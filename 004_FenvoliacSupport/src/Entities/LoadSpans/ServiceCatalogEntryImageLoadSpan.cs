/*
 * Describes which parts of a service catalog entry image to load. It adds no child spans, so the
 * copy constructor, Merge, LoadProperties and LoadAllProperties all defer to the generated base
 * class.
 */
using System.Web;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ServiceCatalogEntryImageLoadSpan : Generated.ServiceCatalogEntryImageLoadSpanBase
	{
        #region Constructors
        public ServiceCatalogEntryImageLoadSpan() : this(false, null) { }
		public ServiceCatalogEntryImageLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		internal ServiceCatalogEntryImageLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        internal ServiceCatalogEntryImageLoadSpan(ServiceCatalogEntryImageLoadSpan loadSpan) : base(loadSpan)		{
    	}
		#endregion

		#region Properties
		internal override bool LoadProperties {
			get { return base.LoadProperties; }
		}

		/// <summary>
		/// Reports only the base class's dirty flag, since this span has no members of its own to
		/// check.
		/// </summary>
		public bool IsDirty {
			get { return base.IsBaseDirty; }
		}

		private bool IsBaseDirty {
			get
			{
				
				return true;
			}
		}
		
		#endregion

		#region Methods
		internal override void Merge(ServiceCatalogEntryImageLoadSpan loadSpan)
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
