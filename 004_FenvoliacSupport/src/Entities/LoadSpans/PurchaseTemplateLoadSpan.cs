/*
 * Describes which parts of a purchase template to load, adding one child span, TemplateProducts,
 * to the generated base. The child is created lazily by its getter. The copy constructor copies it
 * only when the source loads it. Merge, LoadProperties, IsDirty and LoadAllProperties each fold it
 * into the base class result.
 */
using System;
using System.Web;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class PurchaseTemplateLoadSpan : Generated.PurchaseTemplateLoadSpanBase
	{
        #region Constructors
        public PurchaseTemplateLoadSpan() : this(false, null) { }
		public PurchaseTemplateLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
		internal PurchaseTemplateLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }
        /// <summary>
        /// Copies the child span only when the source loads it; otherwise the field stays null and
        /// the getter later builds an empty one with loading off.
        /// </summary>
        internal PurchaseTemplateLoadSpan(PurchaseTemplateLoadSpan loadSpan) : base(loadSpan)		{
			if (loadSpan.TemplateProducts.Load) {
				this.templateProducts = new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan(loadSpan.TemplateProducts);
			}
        }
		#endregion
		private TemplateProductLoadSpan templateProducts;

		#region Properties
		public TemplateProductLoadSpan TemplateProducts {
			get {
				if (templateProducts == null)
					templateProducts = new Fenvolia.cSupport.Entities.LoadSpans.TemplateProductLoadSpan(false, this);

				return templateProducts;
			}
		}
		
		internal override bool LoadProperties {
			get { return base.LoadProperties || this.TemplateProducts.Load; }
		}

		public bool IsDirty {
			get { return base.IsBaseDirty || this.TemplateProducts.State.Equals(LoadSpanState.Dirty); }
		}

		private bool IsBaseDirty {
			get
			{
				
				return true;
			}
		}
		
		#endregion

		#region Methods
		internal override void Merge(PurchaseTemplateLoadSpan loadSpan)
		{
			base.Merge(loadSpan);

			if (loadSpan.TemplateProducts.Load) {
				this.TemplateProducts.Merge(loadSpan.TemplateProducts);
			}

			// Runs even when the source's TemplateProducts is not loaded, so the source's state is
			// passed to this child whether or not a merge happened above.
			this.TemplateProducts.SetState(loadSpan.TemplateProducts.State);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			this.TemplateProducts.Load = true;
		}
		#endregion
    }
}
