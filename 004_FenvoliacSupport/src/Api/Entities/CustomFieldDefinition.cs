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
	public class CustomFieldDefinition
	{
		private int _identifier;
		private int _collectionId;
		private int _position;
		private string _label;
		/// <summary>
		/// Starts at CustomFieldTypes.Null, so a definition converted without a loaded Type reports
		/// Null.
		/// </summary>
		private CustomFieldTypes _type = CustomFieldTypes.Null;
		/// <summary>
		/// Requiered and RequieredOnClose go on the wire under these exact spellings. Renaming
		/// either property changes the data contract.
		/// </summary>
		private bool _requiered;
		private bool _requieredOnClose;
		/// <summary>
		/// For example, "Low|Medium|High" gives three choices, with Low as the default when no
		/// choice is made.
		/// </summary>
		private string _options;
		private string _defaultValue;
		private bool _availableToCustomers;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>An identifier that represents the collection of definitions to which this definition
		/// belongs. Typically this value is associated with an identifier in the incident backing store.
		/// </summary>
		[DataMember]
		public int CollectionId
		{
			get { return _collectionId; }
			set { _collectionId = value; }
		}

		[DataMember]
		public int Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/// <summary>A unique label that describes the custom field.
		/// </summary>
		[DataMember]
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		/// <summary>If true then the custom field must have a populated value before the incident
		/// may be saved.
		/// </summary>
		[DataMember]
		public bool Requiered
		{
			get { return _requiered; }
			set { _requiered = value; }
		}

		/// <summary>If true then the custom field must have a populated value before the incident
		/// will be allowed to move to the closed state.
		/// </summary>
		[DataMember]
		public bool RequieredOnClose
		{
			get { return _requieredOnClose; }
			set { _requieredOnClose = value; }
		}

		/// <summary>Pipe-delimited options for choice field definitions; the first option is the default value
		/// when no choice is available. Note that the first value must not be blank.
		/// </summary>
		[DataMember]
		public string Options
		{
			get { return _options; }
			set { _options = value; }
		}

		/// <summary>Used for text field definitions, this is the default replacement text when a filed is blank.
		/// Ignored for choice field definitions.
		/// </summary>
		[DataMember]
		public string DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		/// <summary>If true then this backfield is exposed to customers in the EUD. If false then the end user can't see it.
		/// </summary>
		[DataMember]
		public bool AvailableToCustomers
		{
			get { return _availableToCustomers; }
			set { _availableToCustomers = value; }
		}

		/// <summary>
		/// DataContractSerializer orders members that have no Order alphabetically. Declaring Type
		/// last therefore does not move it on the wire.
		/// </summary>
		[DataMember]
		public CustomFieldTypes Type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator CustomFieldDefinition(Fenvolia.cSupport.Entities.CustomFieldDefinition customFieldDefinitionEntity)
		{
		    // The entity must be non-null because its Identifier is read first. Every other member
		    // is copied only when its LoadSpan entry was requested or its state is not Default.
		    // Otherwise CollectionId and Position stay 0, the flags stay false, and the strings
		    // stay null.
		    CustomFieldDefinition customFieldDefinition = new CustomFieldDefinition();
		    customFieldDefinition.Identifier = customFieldDefinitionEntity.Identifier;
		    if (customFieldDefinitionEntity.LoadSpan.CollectionId.Load ||
		        customFieldDefinitionEntity.LoadSpan.CollectionId.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.CollectionId = customFieldDefinitionEntity.CollectionId;
		    if (customFieldDefinitionEntity.LoadSpan.Position.Load ||
		        customFieldDefinitionEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.Position = customFieldDefinitionEntity.Position;
		    if (customFieldDefinitionEntity.LoadSpan.Label.Load ||
		        customFieldDefinitionEntity.LoadSpan.Label.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.Label = customFieldDefinitionEntity.Label;
		    if (customFieldDefinitionEntity.LoadSpan.Requiered.Load ||
		        customFieldDefinitionEntity.LoadSpan.Requiered.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.Requiered = customFieldDefinitionEntity.Requiered;
		    if (customFieldDefinitionEntity.LoadSpan.RequieredOnClose.Load ||
		        customFieldDefinitionEntity.LoadSpan.RequieredOnClose.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.RequieredOnClose = customFieldDefinitionEntity.RequieredOnClose;
		    if (customFieldDefinitionEntity.LoadSpan.Options.Load ||
		        customFieldDefinitionEntity.LoadSpan.Options.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.Options = customFieldDefinitionEntity.Options;
		    if (customFieldDefinitionEntity.LoadSpan.DefaultValue.Load ||
		        customFieldDefinitionEntity.LoadSpan.DefaultValue.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.DefaultValue = customFieldDefinitionEntity.DefaultValue;
		    if (customFieldDefinitionEntity.LoadSpan.AvailableToCustomers.Load ||
		        customFieldDefinitionEntity.LoadSpan.AvailableToCustomers.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.AvailableToCustomers = customFieldDefinitionEntity.AvailableToCustomers;
		    // Where both CustomFieldTypes types are enums, this cast maps by numeric value, so
		    // their numbering must match.
		    if (customFieldDefinitionEntity.LoadSpan.Type.Load ||
		        customFieldDefinitionEntity.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customFieldDefinition.Type = (CustomFieldTypes)(int)customFieldDefinitionEntity.Type;
		    return customFieldDefinition;
		}			
	}
}
