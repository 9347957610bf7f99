using System;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Base Load Span class for the <see cref="Fenvolia.cSupport.Entities.Location"/> business class.
	/// </summary>
	public abstract class LocationLoadSpanBase : LoadSpanBase
	{
		#region Backing Fields for the Load Span Properties

		private LoadSpanProperty name;
		private LoadSpanProperty pendingDeletion;

		#endregion


		#region Constructors

		/// <summary>
		/// Clone a Load Span.
		/// </summary>
		protected LocationLoadSpanBase( LocationLoadSpanBase loadSpan ) : this( false, null )
		{
			// The clone has no instantiating span and copies only the Load flags. Property states
			// are not copied.
			Load = loadSpan.Load;
			Name.Load = loadSpan.Name.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
		}


		/// <summary>
		/// Creates a new Load Span. For use only by the LoadSpan class and its subclasses.
		/// </summary>
		/// <param name="loadAllProperties">Determines if all of the properties of the correlating Business Entity will be loaded.</param>
		/// <param name="instantiatingLoadSpan">Nested LoadSpan that is instantiating this LoadSpan. NULL if not applicable.</param>
		protected LocationLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{ }

		#endregion


		#region Load Span Properties

		/// <summary>
		/// Gets the Load Span Property correlating to the Name business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Name
		{
			get
			{
				if ( name == null )
				{
					name = new LoadSpanProperty( this );
				}
				return name;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the PendingDeletion business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if ( pendingDeletion == null )
				{
					pendingDeletion = new LoadSpanProperty( this );
				}
				return pendingDeletion;
			}
		}

		#endregion


		#region Private / Internal Methods and Properties

		/// <summary>
		/// Checks if any properties are to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True if either field is to be loaded. Reading this creates the property objects
				// if they are missing.
				return Name.Load ||
					PendingDeletion.Load;
			}
		}


		/// <summary>
		/// Checks if the base Load Span has been modified.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return Name.State.Equals( LoadSpanState.Dirty ) ||
					PendingDeletion.State.Equals( LoadSpanState.Dirty );
			}
		}


		/// <summary>
		/// Merges a clone of the Load Span into the current Load Span.
		/// </summary>
		internal virtual void Merge( LocationLoadSpan loadSpan )
		{
			// OR-ing means a merge never clears a flag already set here. States are applied after
			// both Load assignments so the incoming ones are set last.
			Name.Load = Name.Load || loadSpan.Name.Load;
			PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			Name.SetState( loadSpan.Name.State );
			PendingDeletion.SetState( loadSpan.PendingDeletion.State );
		}


		/// <summary>
		/// Sets to all properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			Name.Load = true;
			PendingDeletion.Load = true;
		}

		#endregion
	}
}
