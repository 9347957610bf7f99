// This is generated code.  Do not modify this file or your changes will be overwritten.


using System;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// <para>Auto-generated entity class for the object "PurchaseStatus".</para>
	/// </summary>
	public abstract class PurchaseStatusBase : EntityBase
	{

		#region Constructors

		public PurchaseStatusBase() : this(0)
		{ }

		public PurchaseStatusBase(int identifier) : this(identifier, null)
		{ }

		public PurchaseStatusBase(int identifier, PurchaseStatusLoadSpan purchaseStatusLoadSpan) : base(identifier)
		{
			if (purchaseStatusLoadSpan == null)
			{
                this.loadSpan = new PurchaseStatusLoadSpan(false);
			}
			else
			{
                this.loadSpan = new PurchaseStatusLoadSpan(purchaseStatusLoadSpan);
			}
		}

		#endregion


		/// <summary>
		/// Gets the ILoadSpan for this class.
		/// </summary>
		public PurchaseStatusLoadSpan LoadSpan
		  { get { if (loadSpan == null)
		  {
		   loadSpan = new PurchaseStatusLoadSpan(false);
		  }
		  return loadSpan; }
		  }

		#region Field definitions

		protected bool pendingDeletion;
		protected string label = string.Empty;
		protected int position;
		protected string eudLabel = string.Empty;
		protected PurchaseStatusTypes type = PurchaseStatusTypes.None;
		private PurchaseStatusLoadSpan loadSpan;

		#endregion
		#region Properties

		public virtual bool PendingDeletion
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.PendingDeletion.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.PendingDeletion.Load = true;
					}
					PurchaseStatusService.Fill((PurchaseStatus)this);
				}
				return this.pendingDeletion;
			}
			set
			{
				VerifyIsEditable();
				bool newValue = value;
				if (IsLoading)
				{
					LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.PendingDeletion.State == LoadSpanState.Unknown || this.pendingDeletion != newValue)
				{
	    			LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
				}
				this.pendingDeletion = newValue;
			}
		}

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		public virtual string Label
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Label.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Label.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Label.Load = true;
					}
					PurchaseStatusService.Fill((PurchaseStatus)this);
				}
				return this.label;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Label.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Label.State == LoadSpanState.Unknown || this.label != newValue)
				{
	    			LoadSpan.Label.SetState(LoadSpanState.Dirty);
				}
				this.label = newValue;
			}
		}

		public virtual int Position
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Position.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Position.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Position.Load = true;
					}
					PurchaseStatusService.Fill((PurchaseStatus)this);
				}
				return this.position;
			}
			set
			{
				VerifyIsEditable();
				int newValue = value;
				if (IsLoading)
				{
					LoadSpan.Position.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Position.State == LoadSpanState.Unknown || this.position != newValue)
				{
	    			LoadSpan.Position.SetState(LoadSpanState.Dirty);
				}
				this.position = newValue;
			}
		}

		public virtual string EudLabel
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.EudLabel.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.EudLabel.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.EudLabel.Load = true;
					}
					PurchaseStatusService.Fill((PurchaseStatus)this);
				}
				return this.eudLabel;
			}
			set
			{
				VerifyIsEditable();
				string newValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.EudLabel.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.EudLabel.State == LoadSpanState.Unknown || this.eudLabel != newValue)
				{
	    			LoadSpan.EudLabel.SetState(LoadSpanState.Dirty);
				}
				this.eudLabel = newValue;
			}
		}

		/// <summary>
		/// <para>not nullable.</para>
		/// </summary>
		public virtual PurchaseStatusTypes Type
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Type.State == LoadSpanState.Unknown)
				{
					if (!LoadSpan.Type.Load)
					{
						this.LogLazyLoad();
						this.loadSpan.Type.Load = true;
					}
					PurchaseStatusService.Fill((PurchaseStatus)this);
				}
				return this.type;
			}
			set
			{
				VerifyIsEditable();
				PurchaseStatusTypes newValue = value;
				if (IsLoading)
				{
					LoadSpan.Type.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Type.State == LoadSpanState.Unknown || this.type != newValue)
				{
	    			LoadSpan.Type.SetState(LoadSpanState.Dirty);
				}
				this.type = newValue;
			}
		}

		#endregion

		#region Methods

		internal void SetLoadSpan(PurchaseStatusLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}

		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
        #endregion
		
	}
}
