using System;
using System.Web;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Base class for entity ConfigurationItemWorkHistoryLoadSpan. Please make any manual edits on the descended class, as this code will be updated by the entity processor.
	/// </summary>
	public abstract class ConfigurationItemWorkHistoryLoadSpanBase : LoadSpanBase
	{
		

		/// <summary>
		/// CreatedDate and Entry are single flags; Owner and ConfigurationItem are child spans with
		/// flags of their own.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private SupportRepresentativeLoadSpan owner;
		private ConfigurationItemLoadSpan configurationItem;
        
		/// <summary>
		/// Creates a clone of the supplied load span.
		/// </summary>
		protected ConfigurationItemWorkHistoryLoadSpanBase(ConfigurationItemWorkHistoryLoadSpanBase loadSpan) : this(false, null)
		{
			// As in the other clone constructors, only Load flags are copied, and a child is
			// copied only when the source loads it. Reading the source's children creates them
			// there if absent.
			Load = loadSpan.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Entry.Load = loadSpan.Entry.Load;
            
			if(loadSpan.Owner.Load)
			{
				owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
			if(loadSpan.ConfigurationItem.Load)
			{
				configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem);
			}
		}
		
		/// <summary>
		/// Instantiates a new ConfigurationItemWorkHistoryLoadSpan.
		/// </summary>
		protected ConfigurationItemWorkHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}


		public LoadSpanProperty CreatedDate 
		{ 
			get
			{
				if(createdDate == null)
				{
					createdDate = new LoadSpanProperty(this);
				}
				return createdDate;
			}
		}
		public LoadSpanProperty Entry 
		{ 
			get
			{
				if(entry == null)
				{
					entry = new LoadSpanProperty(this);
				}
				return entry;
			}
		}
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if(owner == null)
				{
					owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return owner;
			}
		}
		
		public ConfigurationItemLoadSpan ConfigurationItem
		{
			get
			{
				if(configurationItem == null)
				{
					configurationItem = new ConfigurationItemLoadSpan(false, this);
				}
				return configurationItem;
			}
		}
		

		internal virtual bool LoadProperties
		{
			get
			{
				return CreatedDate.Load
				 || Entry.Load
				 || Owner.Load
				 || ConfigurationItem.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				return CreatedDate.State.Equals(LoadSpanState.Dirty)
				 || Entry.State.Equals(LoadSpanState.Dirty)
				 || Owner.State.Equals(LoadSpanState.Dirty)
				 || ConfigurationItem.State.Equals(LoadSpanState.Dirty);
			}
		}
		
		/// <summary>
		/// Flags are ORed, so merging only adds fields to load. Children are merged only when the
		/// argument loads them, and their states are copied afterwards in every case.
		/// </summary>
		internal virtual void Merge(ConfigurationItemWorkHistoryLoadSpan loadSpan)
		{
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			if(loadSpan.Owner.Load)
			{
				Owner.Merge(loadSpan.Owner);
			}
			if(loadSpan.ConfigurationItem.Load)
			{
				ConfigurationItem.Merge(loadSpan.ConfigurationItem);
			}
			
			// set states now, so that we get a chance to merge dirty ones into our own states before setting the state to match.
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			Entry.SetState(loadSpan.Entry.State);
			Owner.SetState(loadSpan.Owner.State);
			ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
		}

		public override void LoadAllProperties()
		{
			// Sets only the children's own Load flags; nothing is called on their properties.
			CreatedDate.Load = true;
			Entry.Load = true;
			Owner.Load = true;
			ConfigurationItem.Load = true;
		}
	}
}
