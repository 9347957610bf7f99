
/*
 * Custom field collection entity that only adds constructors over the generated base: the
 * parameterless one passes identifier 0, and the others store a new load span, built either from
 * the given span or from a fresh span with false.
 */
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities
{
	public class CustomFieldCollection : CustomFieldCollectionBase
	{
		#region Constructors

		public CustomFieldCollection()
			: base(0)
		{
		}

        public CustomFieldCollection(int identifier)
            : base(identifier, new CustomFieldCollectionLoadSpan(false))
		{
		}

        public CustomFieldCollection(int identifier, CustomFieldCollectionLoadSpan customFieldCollectionLoadSpan)
            : base(identifier, customFieldCollectionLoadSpan)
		{
		}

		#endregion

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
	}
}
