/*
 * Specifies what to load for a template product, using only the base span. Having no members of
 * its own, it forwards construction, copying, Merge and LoadAllProperties to the base.
 */
#region usings

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

#endregion

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class TemplateProductLoadSpan : TemplateProductLoadSpanBase 
	{
		#region Constructors / Deconstructor
		
		public TemplateProductLoadSpan() : this(false, null)
		{
		}

		public TemplateProductLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
		{
		}

		internal TemplateProductLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		internal TemplateProductLoadSpan(TemplateProductLoadSpan loadSpan) : base(loadSpan)
		{
		}

		#endregion


		internal override bool LoadProperties
		{			
			get 
			{ 
				// With no added members, this is simply the base answer.
				return base.LoadProperties; 
			}
		}
		
		public bool IsDirty
		{
			get
			{
				// No child spans are declared here, so only the base dirty flag matters.
				return 
					base.IsBaseDirty;
			}
		}
		
		private bool IsBaseDirty
		{
			get
			{
				return 
					true;
			}
		}

		internal override void Merge(TemplateProductLoadSpan loadSpan)
		{
			// The base merge already covers all flags and states.
			base.Merge(loadSpan);

		}
		
		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
			
		}
	}
}
