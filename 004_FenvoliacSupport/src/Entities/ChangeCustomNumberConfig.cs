using System;

using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Entity for the ChangeCustomNumberConfig table/view.
	/// </summary>
	public class ChangeCustomNumberConfig : ChangeCustomNumberConfigBase, ICustomNumberConfig
	{
		/// <summary>
		/// Creates a new <see cref="ChangeCustomNumberConfig"/> instance.
		/// </summary>
		public ChangeCustomNumberConfig()
			: base( 0 )
		{
		}

		/// <summary>
		/// Creates a new <see cref="ChangeCustomNumberConfig"/> instance.
		/// </summary>
		public ChangeCustomNumberConfig( Int32 identifier )
			: base( identifier, new Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan( false ) )
		{
		}

		/// <summary>
		/// Creates a new <see cref="ChangeCustomNumberConfig"/> instance.
		/// </summary>
		public ChangeCustomNumberConfig( Int32 identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeCustomNumberConfigLoadSpan changeCustomNumberConfigLoadSpan )
			: base( identifier, changeCustomNumberConfigLoadSpan )
		{
		}

		/// <summary>
		/// Converts an API class into this entity.
		/// </summary>
		/// <param name="apiChangeCustomNumberConfig">The API class that represents the change custom number configuration.</param>
		/// <returns>An instance of <see cref="ChangeCustomNumberConfig"/> filled with the API values.</returns>
		public static explicit operator ChangeCustomNumberConfig( Fenvolia.cSupport.Api.Entities.ChangeCustomNumberConfig apiChangeCustomNumberConfig )
		{
			// A null argument throws NullReferenceException here. The new entity starts with a
			// span built with false.
			ChangeCustomNumberConfig cConfig = new ChangeCustomNumberConfig( apiChangeCustomNumberConfig.Identifier );

			// Only these five values are copied. The prefix, suffix, separator, sequence and type
			// fields keep their defaults, such as -1 for PrefixType.
			cConfig.Enable = apiChangeCustomNumberConfig.Enable;
			cConfig.AutoGenerate = apiChangeCustomNumberConfig.AutoGenerate;
			cConfig.RequireOnSave = apiChangeCustomNumberConfig.RequireOnSave;
			cConfig.ReadOnlyOnceSaved = apiChangeCustomNumberConfig.ReadOnlyOnceSaved;
			// The setter trims CustomLabel and turns null into an empty string.
			cConfig.CustomLabel = apiChangeCustomNumberConfig.CustomLabel;

			return cConfig;
		}

		/// <summary>
		/// Returns <see cref="Boolean"/> true if any loadSpan values have changed; otherwise, <see cref="Boolean"/> false.
		/// </summary>
		public Boolean IsLoadSpanDirty
		{
			get { return this.LoadSpan.IsDirty; }
		}

		/// <summary>
		/// Returns <see cref="Boolean"/> true if the sequence end has changed; otherwise, <see cref="Boolean"/> false.
		/// </summary>
		public Boolean IsSeqEndLoadSpanDirty
		{
			// True only for Dirty; a SequenceEnd that is Loaded or Unloaded gives false.
			get { return this.LoadSpan.SequenceEnd.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty; }
		}

		/// <summary>
		/// Makes the entity ReadOnly
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
	}
}
