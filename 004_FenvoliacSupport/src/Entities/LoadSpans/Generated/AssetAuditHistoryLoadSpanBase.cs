/*
 * Load span base for asset audit history, with field flags for CreatedDate and Entry and nested
 * spans for the Owner and Asset relationships. It follows the same pattern as the acknowledgment
 * span: properties created on first access, a copy constructor, OR-merging of flags, and checks
 * for any requested member or any dirty member.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class AssetAuditHistoryLoadSpanBase : LoadSpanBase
	{
		#region Construction
		/// <summary>
		/// Only Load flags are duplicated. Owner and Asset spans are cloned when requested;
		/// otherwise they are left null for lazy creation.
		/// </summary>
		protected AssetAuditHistoryLoadSpanBase(AssetAuditHistoryLoadSpanBase loadSpan)
			: this(false, null)
		{
			Load = loadSpan.Load;

			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Entry.Load = loadSpan.Entry.Load;
			if (loadSpan.Owner.Load)
			{
				owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
			if (loadSpan.Asset.Load)
			{
				asset = new AssetLoadSpan(loadSpan.Asset);
			}
		}

		protected AssetAuditHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Created on first read, with this span as its owner.
		/// </summary>
		private LoadSpanProperty createdDate;
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
				{
					createdDate = new LoadSpanProperty(this);
				}
				return createdDate;
			}
		}

		private LoadSpanProperty entry;
		public LoadSpanProperty Entry
		{
			get
			{
				if (entry == null)
				{
					entry = new LoadSpanProperty(this);
				}
				return entry;
			}
		}
		#endregion

		#region Relationship Accessor Methods
		/// <summary>
		/// Nested spans receive this span as their parent and start with nothing requested.
		/// </summary>
		private SupportRepresentativeLoadSpan owner;
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (owner == null)
				{
					owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return owner;
			}
		}

		private AssetLoadSpan asset;
		public AssetLoadSpan Asset
		{
			get
			{
				if (asset == null)
				{
					asset = new AssetLoadSpan(false, this);
				}
				return asset;
			}
		}
		#endregion

		/// <summary>
		/// True when any of the four members is requested.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return CreatedDate.Load
					|| Entry.Load
					|| Owner.Load
					|| Asset.Load;
			}
		}

		/// <summary>
		/// True when the state of any of the four members equals Dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return CreatedDate.State.Equals(LoadSpanState.Dirty)
					|| Entry.State.Equals(LoadSpanState.Dirty)
					|| Owner.State.Equals(LoadSpanState.Dirty)
					|| Asset.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// ORs the field flags and merges a nested span only where the argument requests it. It
		/// then takes each member's state from the argument.
		/// </summary>
		internal virtual void Merge(AssetAuditHistoryLoadSpan loadSpan)
		{
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Entry.Load = Entry.Load || loadSpan.Entry.Load;
			if (loadSpan.Owner.Load)
			{
				Owner.Merge(loadSpan.Owner);
			}
			if (loadSpan.Asset.Load)
			{
				Asset.Merge(loadSpan.Asset);
			}

			CreatedDate.SetState(loadSpan.CreatedDate.State);
			Entry.SetState(loadSpan.Entry.State);
			Owner.SetState(loadSpan.Owner.State);
			Asset.SetState(loadSpan.Asset.State);
		}

		/// <summary>
		/// Requests all four members; the nested Owner and Asset spans get only their own flag set.
		/// </summary>
		public override void LoadAllProperties()
		{
			CreatedDate.Load = true;
			Entry.Load = true;
			Owner.Load = true;
			Asset.Load = true;
		}
	}
}
