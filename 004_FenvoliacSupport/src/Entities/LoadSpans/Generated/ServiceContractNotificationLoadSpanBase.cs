using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// A <see cref="ServiceContractNotificationLoadSpan"/> defines what
	/// data you desire to have loaded on a instance of a ServiceContractNotification.
	/// You may indicate what properties you desire to have loaded using the
	/// specify methods on the DataLoadSpanFactory class. Inp particular, the factory
	/// method DataLoadSpanFactory.CreateDefaultServiceContractNotificationLoadSpan 
	/// returns a stock data load span for this entity.
	/// </summary>
	/// <seealso cref="DataLoadSpanFactory"/>
	[Serializable()]
	public abstract class ServiceContractNotificationLoadSpanBase : LoadSpanBase
	{
		// properties
		private LoadSpanProperty dateCreated;
		/// <summary>
		/// Each field stays null until its getter first runs. A property added here must also be
		/// added to the copy constructor, LoadProperties, IsBaseDirty, Merge and LoadAllProperties.
		/// </summary>
		private LoadSpanProperty message;
		private LoadSpanProperty guid;
		private LoadSpanProperty serviceContractEvent;
		
		// assocs
		private ServiceContractLoadSpan serviceContract;
		/// <summary>
		/// Author and InitiatingSupportRep share a span type but are separate objects, so selecting
		/// one never selects the other.
		/// </summary>
		private SupportRepresentativeLoadSpan author;
		private SupportRepresentativeLoadSpan initiatingSupportRep;

		/// <summary>
		/// Copy constructor used to create a finalized instance of the load span.
		/// </summary>
		/// <param name="loadSpan">The load span to copy settings from.</param>
		protected ServiceContractNotificationLoadSpanBase( ServiceContractNotificationLoadSpanBase loadSpan ) : this( false, null )
		{
			// Chaining to (false, null) gives the copy no instantiating span. Only Load flags are
			// copied, not State. A null source throws NullReferenceException.
			Load = loadSpan.Load;
			DateCreated.Load = loadSpan.DateCreated.Load;
			Message.Load = loadSpan.Message.Load;
			Guid.Load = loadSpan.Guid.Load;
			ServiceContractEvent.Load = loadSpan.ServiceContractEvent.Load;
			// Reading the source's getter creates an empty child on the source if it had none. An
			// unloaded association is not copied, and the getter later builds a fresh unselected
			// child owned by this copy.
			if ( loadSpan.ServiceContract.Load )
			{
				this.serviceContract = new ServiceContractLoadSpan( loadSpan.ServiceContract );
			}
			if ( loadSpan.Author.Load )
			{
				this.author = new SupportRepresentativeLoadSpan( loadSpan.Author );
			}
			if ( loadSpan.InitiatingSupportRep.Load )
			{
				this.initiatingSupportRep = new SupportRepresentativeLoadSpan( loadSpan.InitiatingSupportRep );
			}
		}

		/// <summary>
		/// Default constructor used to instantiate a load span.
		/// </summary>
		/// <param name="loadAllProperties">Flag if true indicates to load all properties.</param>
		/// <param name="instantiatingLoadSpan">The load span that is instantiating this load span.</param>
		protected ServiceContractNotificationLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{
		}

		#region Properties

		/// <summary>
		/// Gets the load property representing the DateCreated on the ServiceContractNotification entity.
		/// </summary>
		public LoadSpanProperty DateCreated
		{
			get
			{
				// Created on first read with this span as owner, so the getter never returns null.
				if ( dateCreated == null )
				{
					dateCreated = new LoadSpanProperty( this );
				}
				return dateCreated;
			}
		}

		/// <summary>
		/// Gets the load property representing the Message on the ServiceContractNotification entity.
		/// </summary>
		public LoadSpanProperty Message
		{
			get
			{
				if ( message == null )
				{
					message = new LoadSpanProperty( this );
				}
				return message;
			}
		}

		/// <summary>
		/// Gets the load property representing the Guid on the ServiceContractNotification entity.
		/// </summary>
		public LoadSpanProperty Guid
		{
			get
			{
				if ( guid == null )
				{
					guid = new LoadSpanProperty( this );
				}
				return guid;
			}
		}

		/// <summary>
		/// Gets the load property representing the ServiceContractEvent on the ServiceContractNotification entity.
		/// </summary>
		public LoadSpanProperty ServiceContractEvent
		{
			get
			{
				if ( serviceContractEvent == null )
				{
					serviceContractEvent = new LoadSpanProperty( this );
				}
				return serviceContractEvent;
			}
		}

		/// <summary>
		/// Gets the load span representing the ServiceContract association 
		/// on the ServiceContractNotification entity.
		/// </summary>
		public ServiceContractLoadSpan ServiceContract
		{
			get
			{
				if ( serviceContract == null )
				{
					serviceContract = new ServiceContractLoadSpan( false, this );
				}
				return serviceContract;
			}
		}

		/// <summary>
		/// Gets the load span representing the Author association 
		/// on the ServiceContractNotification entity.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if ( author == null )
				{
					author = new SupportRepresentativeLoadSpan( false, this );
				}
				return author;
			}
		}

		/// <summary>
		/// Gets the load span representing the InitiatingSupportRep association 
		/// on the ServiceContractNotification entity.
		/// </summary>
		public SupportRepresentativeLoadSpan InitiatingSupportRep
		{
			get
			{
				if ( initiatingSupportRep == null )
				{
					initiatingSupportRep = new SupportRepresentativeLoadSpan( false, this );
				}
				return initiatingSupportRep;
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
				// An association counts as soon as its own Load flag is set. Evaluation stops at
				// the first true, and the trailing false only closes the chain.
				return	this.DateCreated.Load ||
						this.Message.Load ||
						this.Guid.Load ||
						this.ServiceContractEvent.Load ||
						this.ServiceContract.Load ||
						this.Author.Load ||
						this.InitiatingSupportRep.Load ||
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
				return	this.DateCreated.State.Equals( LoadSpanState.Dirty ) ||
						this.Message.State.Equals( LoadSpanState.Dirty ) ||
						this.Guid.State.Equals( LoadSpanState.Dirty ) ||
						this.ServiceContractEvent.State.Equals( LoadSpanState.Dirty ) ||
						this.ServiceContract.State.Equals( LoadSpanState.Dirty ) ||
						this.Author.State.Equals( LoadSpanState.Dirty ) ||
						this.InitiatingSupportRep.State.Equals( LoadSpanState.Dirty ) ||
						false;
			}
		}

		/// <summary>
		/// Merges the load span with this instance of the load span.
		/// </summary>
		/// <param name="loadSpan">Load span to merge.</param>
		internal virtual void Merge( ServiceContractNotificationLoadSpan loadSpan )
		{
			// load flags
			this.DateCreated.Load = this.DateCreated.Load || loadSpan.DateCreated.Load;
			// Merging is a union: the other span can switch a flag on but never off. For example,
			// this Message false and other true gives true, while this true and other false stays
			// true.
			this.Message.Load = this.Message.Load || loadSpan.Message.Load;
			this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
			this.ServiceContractEvent.Load = this.ServiceContractEvent.Load || loadSpan.ServiceContractEvent.Load;
			// Associations are merged recursively only when the other span loads them. Otherwise
			// this child keeps its own selection.
			if ( loadSpan.ServiceContract.Load )
			{
				this.ServiceContract.Merge( loadSpan.ServiceContract );
			}
			if ( loadSpan.Author.Load )
			{
				this.Author.Merge( loadSpan.Author );
			}
			if ( loadSpan.InitiatingSupportRep.Load )
			{
				this.InitiatingSupportRep.Merge( loadSpan.InitiatingSupportRep );
			}

			// load states
			this.DateCreated.SetState( loadSpan.DateCreated.State );
			// States are taken from the other span for every member, including associations it did
			// not load, and are written after all the flags.
			this.Message.SetState( loadSpan.Message.State );
			this.Guid.SetState( loadSpan.Guid.State );
			this.ServiceContractEvent.SetState( loadSpan.ServiceContractEvent.State );
			this.ServiceContract.SetState( loadSpan.ServiceContract.State );
			this.Author.SetState( loadSpan.Author.State );
			this.InitiatingSupportRep.SetState( loadSpan.InitiatingSupportRep.State );
		}

		/// <summary>
		/// Sets all the properties on this load span.
		/// </summary>
		public override void LoadAllProperties()
		{
			// For associations, only the child span's own Load flag is set here and nothing inside
			// it.
			this.DateCreated.Load = true;
			this.Message.Load = true;
			this.Guid.Load = true;
			this.ServiceContractEvent.Load = true;
			this.ServiceContract.Load = true;
			this.Author.Load = true;
			this.InitiatingSupportRep.Load = true;
		}
	} // end of ServiceContractNotificationLoadSpanBase

} // end of Fenvolia.cSupport.Entities.LoadSpans.Generated
