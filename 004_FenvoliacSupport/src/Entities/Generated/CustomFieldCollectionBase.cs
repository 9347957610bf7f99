/*
 * Generated base for the custom field collection entity. It holds a byte type, a name and a
 * pending-deletion flag, each with a state part in a CustomFieldCollectionLoadSpan. On an existing
 * entity not being loaded, each getter calls CustomFieldCollectionService.Fill when its part is
 * NotLoaded, then returns the field. Each setter calls VerifyIsEditable, then marks the part
 * Loaded during a load, or Dirty when the part was never loaded or the value differs. Spans passed
 * to constructors are rebuilt into a new instance, while SetLoadSpan keeps the instance it is
 * given.
 */
using System;


using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class CustomFieldCollectionBase : EntityBase
	{
        /// <summary>
        /// Raw byte with a default of 0; no mapping to named values happens here.
        /// </summary>
        protected byte type = default(byte);
		private CustomFieldCollectionLoadSpan loadSpan;

		#region Constructors

		public CustomFieldCollectionBase() : this(0)
		{
		}

		public CustomFieldCollectionBase(int identifier) : this(identifier, null)
		{
		}

		#endregion

		#region Super Members

		protected string name = string.Empty;

		/// <summary>
		/// A null span gives a fresh span with false; otherwise a new span is built from the
		/// argument, so the object held is not the one passed in.
		/// </summary>
		public CustomFieldCollectionBase(int identifier, CustomFieldCollectionLoadSpan customFieldCollectionLoadSpan) : base(identifier)
		{
            if (customFieldCollectionLoadSpan == null)
            {
                loadSpan = new CustomFieldCollectionLoadSpan(false);
            }
            else
            {
			    loadSpan = new CustomFieldCollectionLoadSpan(customFieldCollectionLoadSpan);
            }
		}

        public CustomFieldCollectionLoadSpan LoadSpan
        {
            get
            {
                // Recreates the span when the field is null, so property code can read LoadSpan
                // without its own null check.
                if (loadSpan == null)
                {
                    loadSpan = new CustomFieldCollectionLoadSpan(false);
                }

                return loadSpan;
            }
        }

        #endregion

		#region Properties

        public virtual byte Type
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Type.State == LoadSpanState.NotLoaded)
                {
                    // The Load flag is raised, and the lazy load logged, only when the flag was
                    // not yet set. Fill still runs each time the part is NotLoaded, even if the
                    // flag was already raised.
                    if (!LoadSpan.Type.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Type.Load = true;
                    }

                    CustomFieldCollectionService.Fill((CustomFieldCollection)this);
                }

                return type;
            }

            set
            {
                VerifyIsEditable();

                byte temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.Type.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Type.State == LoadSpanState.NotLoaded || type != temporaryValue)
                {
                    LoadSpan.Type.SetState(LoadSpanState.Dirty);
                }

                type = temporaryValue;
            }
        }

        public virtual string Name
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Name.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Name.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Name.Load = true;
                    }

                    CustomFieldCollectionService.Fill((CustomFieldCollection)this);
                }

                return name;
            }

            set
            {
                VerifyIsEditable();

                // Null becomes empty and text is trimmed before the change check, so differences
                // only in surrounding whitespace do not mark the name Dirty.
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

                    CustomFieldCollectionService.Fill((CustomFieldCollection)this);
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

		#endregion

        /// <summary>
        /// Unlike the constructors, this keeps the given instance, so another entity can share the
        /// span; null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CustomFieldCollectionLoadSpan loadSpan)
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
