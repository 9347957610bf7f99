/*
 * Custom field definition entity that adds constructors and an explicit conversion from the API
 * definition type to the generated base.
 */
using System;


using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities
{
	public class CustomFieldDefinition : CustomFieldDefinitionBase
	{
		#region Constructors

		/// <summary>
		/// Identifier 0; the base then builds a fresh span with false.
		/// </summary>
		public CustomFieldDefinition()
			: base(0)
		{
		}

        public CustomFieldDefinition(int identifier)
            : base(identifier, new CustomFieldDefinitionLoadSpan(false))
		{
		}

        public CustomFieldDefinition(int identifier, CustomFieldDefinitionLoadSpan customFieldDefinitionLoadSpan)
            : base(identifier, customFieldDefinitionLoadSpan)
		{
		}

		#endregion

		#region Explicit Operators

		/// <summary>
		/// Copies each mapped field through the normal setters, so each passes VerifyIsEditable and
		/// is marked Loaded or Dirty depending on IsLoading. Type is converted through its int
		/// value, so the API enum and the local enum must agree numerically. A number with no
		/// matching CustomFieldTypes member still converts without error.
		/// </summary>
		public static explicit operator CustomFieldDefinition(global::Fenvolia.cSupport.Api.Entities.CustomFieldDefinition apiCustomFieldDefinition)
		{
			CustomFieldDefinition customFieldDefinition = new CustomFieldDefinition(apiCustomFieldDefinition.Identifier);
			customFieldDefinition.CollectionId = apiCustomFieldDefinition.CollectionId;
			customFieldDefinition.Position = apiCustomFieldDefinition.Position;
			customFieldDefinition.Label = apiCustomFieldDefinition.Label;
			customFieldDefinition.Requiered = apiCustomFieldDefinition.Requiered;
			customFieldDefinition.RequieredOnClose = apiCustomFieldDefinition.RequieredOnClose;
			customFieldDefinition.Options = apiCustomFieldDefinition.Options;
			customFieldDefinition.DefaultValue = apiCustomFieldDefinition.DefaultValue;
			customFieldDefinition.AvailableToCustomers = apiCustomFieldDefinition.AvailableToCustomers;
			customFieldDefinition.Type = (CustomFieldTypes)(int)apiCustomFieldDefinition.Type;

			return customFieldDefinition;
		}

		#endregion

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
	}
}
