/*
 * Wraps the generated change template attachment load span base: the public constructors pass a
 * null instantiating span to the internal one, and the copy constructor, LoadProperties, IsDirty,
 * Merge and LoadAllProperties all hand their work to that base class.
 */
using Fenvolia;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
	public class ChangeTemplateAttachmentLoadSpan : ChangeTemplateAttachmentLoadSpanBase
	{
		public ChangeTemplateAttachmentLoadSpan() : this(false, null) { }

		public ChangeTemplateAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }
	
		internal ChangeTemplateAttachmentLoadSpan(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan
			) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// Copy constructor; which flags are copied is decided entirely by the base.
		/// </summary>
		internal ChangeTemplateAttachmentLoadSpan(
			ChangeTemplateAttachmentLoadSpan loadSpan
			) : base(loadSpan)
		{
		}
  
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty;
			}
		}

		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		}
    	
		internal override void Merge(
			ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

		public override void LoadAllProperties()
		{
			base.LoadAllProperties();
		}
	}
}
