/*
 * Generated base for the cost center entity. It holds the name, the pending-deletion flag and the
 * custom field collection identifier, and tracks each one's state in a CostCenterLoadSpan. On an
 * existing entity that is not being loaded, getters call CostCenterService.Fill when their span
 * part is still NotLoaded, then return the field. Setters first call VerifyIsEditable, then mark
 * the part Loaded during a load, or Dirty when the part was never loaded or the value changes.
 * Constructors store a new span built from a given one, while SetLoadSpan stores the given
 * instance itself.
 */
using System;


using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class CostCenterBase : EntityBase
	{
        /// <summary>
        /// Plain field, read through CustomFieldCollectionIdentifier so the lazy fill can run
        /// first.
        /// </summary>
        protected int customFieldCollectionIdentifier = default(int);
		private CostCenterLoadSpan loadSpan;

		#region Constructors

		public CostCenterBase() : this(0)
		{
		}

		public CostCenterBase(int identifier) : this(identifier, null)
		{
		}

		#endregion

		#region Super Members

		protected string name = string.Empty;

		/// <summary>
		/// A null span yields a fresh span with false; otherwise a new span is built from the
		/// argument, so the object held is a different instance from the one passed.
		/// </summary>
		public CostCenterBase(int identifier, CostCenterLoadSpan costCenterLoadSpan) : base(identifier)
		{
            if (costCenterLoadSpan == null)
            {
                loadSpan = new CostCenterLoadSpan(false);
            }
            else
            {
			    loadSpan = new CostCenterLoadSpan(costCenterLoadSpan);
            }
		}

        public CostCenterLoadSpan LoadSpan
        {
            get
            {
                // Replaces a null field, so callers of LoadSpan never receive null.
                if (loadSpan == null)
                {
                    loadSpan = new CostCenterLoadSpan(false);
                }

                return loadSpan;
            }
        }

        #endregion

		#region Properties

        public virtual string Name
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded)
                {
                    // Load is raised before Fill, and the lazy load is logged only when the flag
                    // was not yet raised. The flag is written through the field, which the
                    // LoadSpan read in the condition has already made non-null.
                    if (!LoadSpan.Name.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Name.Load = true;
                    }

                    CostCenterService.Fill((CostCenter)this);
                }

                return name;
            }

            set
            {
                VerifyIsEditable();

                // Null becomes empty and text is trimmed before the comparison, so setting " Sales
                // " when the loaded name is "Sales" leaves the part Loaded rather than Dirty.
                string temporaryValue = (value == null) ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Name.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Name.State == LoadSpanState.NotLoaded || name != temporaryValue)
                {
                    LoadSpan.Name.SetState(LoadSpanState.Dirty);
                }

                name = temporaryValue;
            }
        }

        protected bool pendingDeletion = default(bool);

        public virtual bool PendingDeletion
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.PendingDeletion.Load)
                    {
                        LogLazyLoad();
                        loadSpan.PendingDeletion.Load = true;
                    }

                    CostCenterService.Fill((CostCenter)this);
                }

                return pendingDeletion;
            }

            set
            {
                VerifyIsEditable();

                bool temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.PendingDeletion.State == LoadSpanState.NotLoaded || pendingDeletion != temporaryValue)
                {
                    LoadSpan.PendingDeletion.SetState(LoadSpanState.Dirty);
                }

                pendingDeletion = temporaryValue;
            }
        }

        public virtual int CustomFieldCollectionIdentifier
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.CustomFieldCollectionIdentifier.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CustomFieldCollectionIdentifier.Load = true;
                    }

                    CostCenterService.Fill((CostCenter)this);
                }

                return customFieldCollectionIdentifier;
            }

            set
            {
                VerifyIsEditable();

                int temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CustomFieldCollectionIdentifier.State == LoadSpanState.NotLoaded || customFieldCollectionIdentifier != temporaryValue)
                {
                    LoadSpan.CustomFieldCollectionIdentifier.SetState(LoadSpanState.Dirty);
                }

                customFieldCollectionIdentifier = temporaryValue;
            }
        }

		#endregion

        /// <summary>
        /// Unlike the constructors, this stores the given instance itself, so the caller and this
        /// entity share one span; null is rejected with ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CostCenterLoadSpan loadSpan)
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
	}
}
