using System;
using System.Runtime.Serialization;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Api.Entities
{
	/// <summary>
	/// A change type for a change target (company, support rep, etc.).
	/// </summary>
	[DataContract(Namespace = "http://csupport.example/")]
	public class CustomChangeType
	{
		private int _identifier;
		private string _label;
		private int _position;
		private ChangeType _type;
		
		[DataMember]
		public int Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		/// <summary>A brief label of the own change type.
		/// </summary>
		[DataMember]
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}

		/// <summary>The position of this change type next to change types from other lists
		/// so that they can all be ordered sequentially.
		/// </summary>
		[DataMember]
		public int Position
		{
			get { return _position; }
			set { _position = value; }
		}

		/// <summary>The object this change is intended to target.
		/// </summary>
		[DataMember]
		public ChangeType Type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		/// <summary>
		/// Converter
		/// </summary>
		public static explicit operator CustomChangeType(Fenvolia.cSupport.Entities.CustomChangeType customChangeTypeEntity)
		{
		    // Identifier is always copied. Every other member is copied only when its LoadSpan
		    // entry was requested (Load) or its state is not Default. Otherwise it keeps the type
		    // default, so an unloaded Label arrives as null and an unloaded Position as 0.
		    CustomChangeType customChangeType = new CustomChangeType();
		    customChangeType.Identifier = customChangeTypeEntity.Identifier;
		    if (customChangeTypeEntity.LoadSpan.Label.Load ||
		        customChangeTypeEntity.LoadSpan.Label.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customChangeType.Label = customChangeTypeEntity.Label;
		    if (customChangeTypeEntity.LoadSpan.Position.Load ||
		        customChangeTypeEntity.LoadSpan.Position.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customChangeType.Position = customChangeTypeEntity.Position;
		    // Where both ChangeType types are enums, this cast maps by numeric value, not by name,
		    // so their numbering must match.
		    if (customChangeTypeEntity.LoadSpan.Type.Load ||
		        customChangeTypeEntity.LoadSpan.Type.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Default)
		        customChangeType.Type = (ChangeType)(int)customChangeTypeEntity.Type;
		    return customChangeType;
		}			
	}
}
