/*
 * Generated base for a custom field value, holding the value text and its definition, both tracked
 * in a CustomFieldValueLoadSpan. On an existing entity not being loaded, getters call
 * CustomFieldValueService.Fill when their part is NotLoaded. A held definition, whether created as
 * a placeholder or assigned, ends up using this value's Definition span part as its own span and
 * is made read-only. As a result its state and the value's share one object, and it cannot be
 * edited through the value. SetReadOnly cascades to that definition.
 */
using System;


using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class CustomFieldValueBase : EntityBase
	{
        /// <summary>
        /// Null until the getter creates a placeholder or a definition is assigned.
        /// </summary>
        protected CustomFieldDefinition definition = null;
		private CustomFieldValueLoadSpan loadSpan;

		#region Constructors

		public CustomFieldValueBase() : this(0)
		{
		}

		public CustomFieldValueBase(int identifier) : this(identifier, null)
		{
		}

		#endregion

		#region Super Members

		/// <summary>
		/// The field is named value; inside the setter the implicit parameter hides it, hence
		/// this.value there.
		/// </summary>
		protected string value = string.Empty;

		public CustomFieldValueBase(int identifier, CustomFieldValueLoadSpan customFieldValueLoadSpan) : base(identifier)
		{
            if (customFieldValueLoadSpan == null)
            {
                loadSpan = new CustomFieldValueLoadSpan(false);
            }
            else
            {
			    loadSpan = new CustomFieldValueLoadSpan(customFieldValueLoadSpan);
            }
		}

        public CustomFieldValueLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new CustomFieldValueLoadSpan(false);
                }

                return loadSpan;
            }
        }

        #endregion

		#region Properties

        public virtual string Value
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Value.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Value.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Value.Load = true;
                    }

                    CustomFieldValueService.Fill((CustomFieldValue)this);
                }

                return value;
            }

            set
            {
                VerifyIsEditable();

                // Here value is the setter argument, not the field; it is null-coalesced and
                // trimmed before being compared with this.value.
                string temporaryValue = (value == null) ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Value.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Value.State == LoadSpanState.NotLoaded || this.value != temporaryValue)
                {
                    LoadSpan.Value.SetState(LoadSpanState.Dirty);
                }

                this.value = temporaryValue;
            }
        }

        public virtual CustomFieldDefinition Definition
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Definition.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Definition.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Definition.Load = true;
                    }

                    CustomFieldValueService.Fill((CustomFieldValue)this);
                }

                if (definition == null)
                {
                    // Creates a placeholder with identifier 0. Its span is merged into this
                    // value's Definition part and then replaced by that part, so both share one
                    // span, and the placeholder is locked before it is returned.
                    definition = new CustomFieldDefinition();
                    LoadSpan.Definition.Merge(definition.LoadSpan);
                    definition.SetLoadSpan(LoadSpan.Definition);
                    definition.SetReadOnly();
                }

                return definition;
            }

            set
            {
                VerifyIsEditable();

                CustomFieldDefinition temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.Definition.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Definition.State == LoadSpanState.NotLoaded || definition != temporaryValue)
                {
                    LoadSpan.Definition.SetState(LoadSpanState.Dirty);
                }

                definition = temporaryValue;

                if (definition != null)
                {
                    // Relinks only when the definition carries another span. The assigned object
                    // itself is then made read-only, so the caller's instance also becomes
                    // uneditable.
                    if (definition.LoadSpan != LoadSpan.Definition)
                    {
                        LoadSpan.Definition.Merge(definition.LoadSpan);
                        definition.SetLoadSpan(LoadSpan.Definition);
                    }

                    definition.SetReadOnly();
                }
            }
        }
		#endregion

        /// <summary>
        /// Stores the given instance, unlike the constructors, which build a new span from their
        /// argument; null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CustomFieldValueLoadSpan loadSpan)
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

            // A definition not yet created is locked later by the getter or the setter.
            if (definition != null)
            {
                definition.SetReadOnly();
            }            
        }
	}
}
