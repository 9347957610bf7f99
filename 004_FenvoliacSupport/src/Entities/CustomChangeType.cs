using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	public class CustomChangeType : Generated.CustomChangeTypeBase
	{
		public CustomChangeType()
			: base( 0 )
		{
		}

		public CustomChangeType( int identifier )
			: base( identifier, new CustomChangeTypeLoadSpan( false ) )
		{
		}

		public CustomChangeType( int identifier, CustomChangeTypeLoadSpan customChangeTypeLoadSpan )
			: base( identifier, customChangeTypeLoadSpan )
		{
		}

		/// <summary>
		/// Casts a Fenvolia.cSupport.WebServices.Entities.CustomChangeType into a
		/// Fenvolia.cSupport.Entities.CustomChangeType.
		/// </summary>
		public static explicit operator CustomChangeType( WebServices.Entities.CustomChangeType webServiceCustomChangeType )
		{
			// A null argument throws NullReferenceException.
			CustomChangeType customChangeType = new CustomChangeType( webServiceCustomChangeType.Identifier );
			customChangeType.Label = webServiceCustomChangeType.Label;
			customChangeType.Position = webServiceCustomChangeType.Position;
			customChangeType.EudLabel = webServiceCustomChangeType.EudLabel;
			// Conversion goes through int, so both enums must share numeric values. A number with
			// no matching member still converts without error.
			customChangeType.Type = ( ChangeType ) ( int ) webServiceCustomChangeType.Type;
			return customChangeType;
		}

		/// <summary>
		/// Casts a Fenvolia.cSupport.Api.Entities.CustomChangeType into a
		/// Fenvolia.cSupport.Entities.CustomChangeType.
		/// </summary>
		public static explicit operator CustomChangeType( Api.Entities.CustomChangeType apiCustomChangeType )
		{
			CustomChangeType customChangeType = new CustomChangeType( apiCustomChangeType.Identifier );
			customChangeType.Label = apiCustomChangeType.Label;
			customChangeType.Position = apiCustomChangeType.Position;
			// Same int conversion as above, so the enums' numbers must agree.
			customChangeType.Type = ( ChangeType ) ( int ) apiCustomChangeType.Type;

			return customChangeType;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}

		public override string ToString()
		{
			// Setting Load first stops the lazy read below from writing a lazy-load log entry. The
			// service may still be called.
			this.LoadSpan.Label.Load = true;
			return this.Label;
		}

		/// <summary>
		/// This is a string version of Type. It can be used to sort results by change type
		/// since the types themselves are stored numerically.
		/// </summary>
		public string TypeLabel
		{
			// Enum ToString gives the member name, or the number when no member matches. Reading
			// it may lazily load Type.
			get { return this.Type.ToString(); }
		}
	}
}
