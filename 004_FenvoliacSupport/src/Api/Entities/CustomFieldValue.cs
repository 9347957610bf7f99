using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// Custom backfields for the incident assets allow users to custom tailor the incident
	/// assets to their needs. A number of predefined standard backfields are also available,
	/// such as substatus, priority, contact method, etc.
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class CustomFieldValue
	{
		private int _identifier;
		private string _value;
		private CustomFieldDefinition _definition;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>A backfield field for the incident.
		/// </summary>
		[DataMember]
		public string Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>A definition that describes the meaning and allowed values for this backfield.
		/// </summary>
		[DataMember]
		public CustomFieldDefinition Definition
		{
			get { return _definition; }
			set { _definition = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator CustomFieldValue(Fenvolia.cSupport.Entities.CustomFieldValue customFieldValueEntity)
		{
		    // The entity must be non-null because its Identifier is read first. Value and
		    // Definition are copied only when loaded or set, and otherwise stay null.
		    CustomFieldValue customFieldValue = new CustomFieldValue();
		    customFieldValue.Identifier = customFieldValueEntity.Identifier;
		    if (customFieldValueEntity.LoadSpan.Value.Load ||
		        customFieldValueEntity.LoadSpan.Value.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldValue.Value = customFieldValueEntity.Value;
		    // The CustomFieldDefinition converter reads Identifier from its argument without a
		    // check. A Definition that passes the load test must therefore not be null.
		    if (customFieldValueEntity.LoadSpan.Definition.Load ||
		        customFieldValueEntity.LoadSpan.Definition.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldValue.Definition = (CustomFieldDefinition)customFieldValueEntity.Definition;
		    return customFieldValue;
		}			
	}
}
