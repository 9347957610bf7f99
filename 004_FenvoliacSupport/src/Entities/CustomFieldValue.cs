/*
 * Represents one custom field value as an entity with a load span and a reference to the container
 * holding it, and builds it from the API entity by explicit cast. The cast copies the identifier
 * and value, and links a definition by identifier only when the API definition exists.
 */
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Entities
{
	public class CustomFieldValue : Generated.CustomFieldValueBase
	{
		private ICustomFieldContainer _container;

		public CustomFieldValue()
			: base(0)
		{
		}

		public CustomFieldValue(int identifier)
			: base(identifier, new CustomFieldValueLoadSpan(false))
		{
		}

		public CustomFieldValue(int identifier, CustomFieldValueLoadSpan customFieldValueLoadSpan)
			: base(identifier, customFieldValueLoadSpan)
		{
		}

		internal ICustomFieldContainer Container
		{
			get
			{
				return _container;
			}
			set
			{
				// Editability is checked before the container field changes.
				VerifyIsEditable();
				_container = value;
			}
		}

		/// <summary>
		/// Casts a Fenvolia.cSupport.Api.Entities.CustomFieldValue into a
		/// Fenvolia.cSupport.Entities.CustomFieldValue.
		/// </summary>
		public static explicit operator CustomFieldValue( Api.Entities.CustomFieldValue apiCustomFieldValue )
		{
			CustomFieldValue customFieldValue = new CustomFieldValue( apiCustomFieldValue.Identifier );
			customFieldValue.Value = apiCustomFieldValue.Value;
			// An identifier of 0 or below counts as no definition, so an API definition with
			// identifier 0 yields a null Definition rather than a definition with identifier 0.
			if ( apiCustomFieldValue.Definition != null &&
				apiCustomFieldValue.Definition.Identifier > 0 )
			{
				customFieldValue.Definition = new CustomFieldDefinition( apiCustomFieldValue.Definition.Identifier );
			}
			else
			{
				customFieldValue.Definition = null;
			}
			return customFieldValue;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
