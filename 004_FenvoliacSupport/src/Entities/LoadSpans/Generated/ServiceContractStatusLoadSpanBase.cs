using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A <see cref="ServiceContractStatusLoadSpan"/> defines what
	/// data you desire to have loaded on a instance of a ServiceContractStatus.
	/// You may indicate what properties you desire to have loaded using the
	/// specify methods on the DataLoadSpanFactory class. Inp particular, the factory
	/// method DataLoadSpanFactory.CreateDefaultServiceContractStatusLoadSpan 
	/// returns a stock data load span for this entity.
	/// </summary>
	/// <seealso cref="DataLoadSpanFactory"/>
	[Serializable()]
	public abstract class ServiceContractStatusLoadSpanBase : LoadSpanBase
	{
		// properties
		private LoadSpanProperty pendingDeletion;
		/// <summary>
		/// Each field stays null until its getter first runs. A property added here also needs
		/// entries in the copy constructor, LoadProperties, IsBaseDirty, Merge and
		/// LoadAllProperties.
		/// </summary>
		private LoadSpanProperty label;
		private LoadSpanProperty position;
		private LoadSpanProperty eudLabel;
		private LoadSpanProperty type;

		/// <summary>
		/// Copy constructor used to create a finalized instance of the load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy settings from.</param>
		protected ServiceContractStatusLoadSpanBase( ServiceContractStatusLoadSpanBase loadSpan ) : this( false, null )
		{
			// The copy chains to (false, null), so it has no instantiating span. Only Load flags
			// are copied, and State is not. A null source throws NullReferenceException.
			Load = loadSpan.Load;
			PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			Label.Load = loadSpan.Label.Load;
			Position.Load = loadSpan.Position.Load;
			EudLabel.Load = loadSpan.EudLabel.Load;
			Type.Load = loadSpan.Type.Load;
		}

		/// <summary>
		/// Default constructor used to instantiate a load span.
		/// </summary>
		/// <param name="loadAllProperties">Flag if true indicates to load all properties.</param>
		/// <param name="instantiatingLoadSpan">The load span that is instantiating this load span.</param>
		protected ServiceContractStatusLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{
		}

		#region Properties

		/// <summary>
		/// Gets the load property representing the PendingDeletion on the ServiceContractStatus entity.
		/// </summary>
		public LoadSpanProperty PendingDeletion
		{
			get
			{
				if ( pendingDeletion == null )
				{
					// Created on first access with this span as owner, so the getter never returns
					// null.
					pendingDeletion = new LoadSpanProperty( this );
				}
				return pendingDeletion;
			}
		}

		/// <summary>
		/// Gets the load property representing the Label on the ServiceContractStatus entity.
		/// </summary>
		public LoadSpanProperty Label
		{
			get
			{
				if ( label == null )
				{
					label = new LoadSpanProperty( this );
				}
				return label;
			}
		}

		/// <summary>
		/// Gets the load property representing the Position on the ServiceContractStatus entity.
		/// </summary>
		public LoadSpanProperty Position
		{
			get
			{
				if ( position == null )
				{
					position = new LoadSpanProperty( this );
				}
				return position;
			}
		}

		/// <summary>
		/// Gets the load property representing the EudLabel on the ServiceContractStatus entity.
		/// </summary>
		public LoadSpanProperty EudLabel
		{
			get
			{
				if ( eudLabel == null )
				{
					eudLabel = new LoadSpanProperty( this );
				}
				return eudLabel;
			}
		}

		/// <summary>
		/// Gets the load property representing the Type on the ServiceContractStatus entity.
		/// </summary>
		public LoadSpanProperty Type
		{
			get
			{
				if ( type == null )
				{
					type = new LoadSpanProperty( this );
				}
				return type;
			}
		}
		#endregion

		/// <summary>
		/// Gets a flag indicating whether to load any properties on this instance of the load span.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// True when any single flag is set. Evaluation stops at the first true, and the
				// trailing false only closes the chain.
				return	this.PendingDeletion.Load ||
						this.Label.Load ||
						this.Position.Load ||
						this.EudLabel.Load ||
						this.Type.Load ||
						false;
			}
		}

		/// <summary>
		/// Identifies if this load span is dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// True if any property's State equals Dirty. On a span where nothing has been read
				// yet, this creates each property object it reaches.
				return	this.PendingDeletion.State.Equals( LoadSpanState.Dirty ) ||
						this.Label.State.Equals( LoadSpanState.Dirty ) ||
						this.Position.State.Equals( LoadSpanState.Dirty ) ||
						this.EudLabel.State.Equals( LoadSpanState.Dirty ) ||
						this.Type.State.Equals( LoadSpanState.Dirty ) ||
						false;
			}
		}

		/// <summary>
		/// Merges the load span with this instance of the load span.
		/// </summary>
		/// <param name="loadSpan">Load span to merge.</param>
		internal virtual void Merge( ServiceContractStatusLoadSpan loadSpan )
		{
			// load flags
			this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
			// Flags are merged as a union: the other span can turn a flag on but never off, so
			// merging an empty span changes no flag.
			this.Label.Load = this.Label.Load || loadSpan.Label.Load;
			this.Position.Load = this.Position.Load || loadSpan.Position.Load;
			this.EudLabel.Load = this.EudLabel.Load || loadSpan.EudLabel.Load;
			this.Type.Load = this.Type.Load || loadSpan.Type.Load;

			// load states
			this.PendingDeletion.SetState( loadSpan.PendingDeletion.State );
			// Every state is overwritten with the other span's, even for properties it does not
			// load, and only after all flags are set.
			this.Label.SetState( loadSpan.Label.State );
			this.Position.SetState( loadSpan.Position.State );
			this.EudLabel.SetState( loadSpan.EudLabel.State );
			this.Type.SetState( loadSpan.Type.State );
		}

		/// <summary>
		/// Sets all the properties on this load span.
		/// </summary>
		public override void LoadAllProperties()
		{
			// This only sets flags to true, and a flag already set stays set.
			this.PendingDeletion.Load = true;
			this.Label.Load = true;
			this.Position.Load = true;
			this.EudLabel.Load = true;
			this.Type.Load = true;
		}
	} // end of ServiceContractStatusLoadSpanBase

} // end of Fenvolia.cSupport.Entities.LoadSpans.Generated
