/*
 * Generated base for the custom field definition entity. It holds the owning collection id,
 * position, label, both required flags, options, default value, customer visibility, the
 * pending-deletion flag and the field type, each tracked by a part of a
 * CustomFieldDefinitionLoadSpan. Every field property getter follows one pattern: on an existing
 * entity not being loaded, a NotLoaded part raises its Load flag if needed and calls
 * CustomFieldDefinitionService.Fill, then the field is returned. Every setter calls
 * VerifyIsEditable, then sets the part Loaded during a load, or Dirty when the part was never
 * loaded or the value changed. String setters turn null into empty and trim.
 */
using System;


using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class CustomFieldDefinitionBase : EntityBase
	{
        /// <summary>
        /// Numeric fields start at 0 until a fill or a setter writes them.
        /// </summary>
        protected int collectionId = default(int);
        protected int position = default(int);
        /// <summary>
        /// Starts at -1 cast to the enum rather than at the enum default, so an unset type does not
        /// equal the numeric value 0.
        /// </summary>
        protected CustomFieldTypes type = (CustomFieldTypes)(-1);
		private CustomFieldDefinitionLoadSpan loadSpan;

		#region Constructors

		/// <summary>
		/// Identifier 0 goes through the int constructor with a null span, so a fresh span with
		/// false is created.
		/// </summary>
		public CustomFieldDefinitionBase() : this(0)
		{
		}

		public CustomFieldDefinitionBase(int identifier) : this(identifier, null)
		{
		}

		#endregion

		#region Super Members

		/// <summary>
		/// String fields start empty, matching what their setters store for null.
		/// </summary>
		protected string label = string.Empty;
        protected bool requiered = default(bool);
        protected bool requieredOnClose = default(bool);
        protected string options = string.Empty;
        protected string defaultValue = string.Empty;
        protected bool availableToCustomers = default(bool);

		/// <summary>
		/// A null span yields a fresh span with false; otherwise a new span is built from the
		/// argument, so the held object is a different instance from the one passed.
		/// </summary>
		public CustomFieldDefinitionBase(int identifier, CustomFieldDefinitionLoadSpan customFieldDefinitionLoadSpan) : base(identifier)
		{
            if (customFieldDefinitionLoadSpan == null)
            {
                loadSpan = new CustomFieldDefinitionLoadSpan(false);
            }
            else
            {
			    loadSpan = new CustomFieldDefinitionLoadSpan(customFieldDefinitionLoadSpan);
            }
		}

        /// <summary>
        /// Replaces a null field, so the property code below never reads a null span.
        /// </summary>
        public CustomFieldDefinitionLoadSpan LoadSpan
        {
            get
            {
                if (loadSpan == null)
                {
                    loadSpan = new CustomFieldDefinitionLoadSpan(false);
                }

                return loadSpan;
            }
        }

        #endregion

		#region Properties

        public virtual int CollectionId
        {
            get
            {
                // The condition reads through LoadSpan, which creates the span if needed, so the
                // write to the loadSpan field that follows does not hit null.
                if (!IsLoading && !IsNew && LoadSpan.CollectionId.State == LoadSpanState.NotLoaded)
                {
                    // The Load flag is raised, and the lazy load logged, only when the flag was
                    // not yet set; Fill is still called each time the part is NotLoaded.
                    if (!LoadSpan.CollectionId.Load)
                    {
                        LogLazyLoad();
                        loadSpan.CollectionId.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return collectionId;
            }

            set
            {
                // Changing the collection id only records the new number; this code does not move
                // the definition or check it against any collection.
                VerifyIsEditable();

                int temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.CollectionId.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.CollectionId.State == LoadSpanState.NotLoaded || collectionId != temporaryValue)
                {
                    LoadSpan.CollectionId.SetState(LoadSpanState.Dirty);
                }

                collectionId = temporaryValue;
            }
        }

        public virtual int Position
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Position.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Position.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Position.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return position;
            }

            set
            {
                VerifyIsEditable();

                int temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.Position.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Position.State == LoadSpanState.NotLoaded || position != temporaryValue)
                {
                    LoadSpan.Position.SetState(LoadSpanState.Dirty);
                }

                position = temporaryValue;
            }
        }

        public virtual string Label
        {
            // A new entity never triggers Fill, so a new definition returns an empty label until
            // one is set.
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Label.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Label.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Label.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return label;
            }

            set
            {
                VerifyIsEditable();

                // Trimming happens before the comparison, so " Name " against a loaded "Name"
                // counts as no change; null is stored as empty.
                string temporaryValue = (value == null) ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Label.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Label.State == LoadSpanState.NotLoaded || label != temporaryValue)
                {
                    LoadSpan.Label.SetState(LoadSpanState.Dirty);
                }

                label = temporaryValue;
            }
        }

        public virtual bool Requiered
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Requiered.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Requiered.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Requiered.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return requiered;
            }

            set
            {
                VerifyIsEditable();

                bool temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.Requiered.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Requiered.State == LoadSpanState.NotLoaded || requiered != temporaryValue)
                {
                    LoadSpan.Requiered.SetState(LoadSpanState.Dirty);
                }

                requiered = temporaryValue;
            }
        }

        public virtual bool RequieredOnClose
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.RequieredOnClose.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.RequieredOnClose.Load)
                    {
                        LogLazyLoad();
                        loadSpan.RequieredOnClose.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return requieredOnClose;
            }

            set
            {
                VerifyIsEditable();

                // Both required flags follow the same rule: setting a bool to its current loaded
                // value does not dirty the part.
                bool temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.RequieredOnClose.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.RequieredOnClose.State == LoadSpanState.NotLoaded || requieredOnClose != temporaryValue)
                {
                    LoadSpan.RequieredOnClose.SetState(LoadSpanState.Dirty);
                }

                requieredOnClose = temporaryValue;
            }
        }

        public virtual string Options
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Options.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Options.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Options.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return options;
            }

            set
            {
                VerifyIsEditable();

                // Options is trimmed and stored as one string; nothing here parses or validates
                // its contents.
                string temporaryValue = (value == null) ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.Options.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.Options.State == LoadSpanState.NotLoaded || options != temporaryValue)
                {
                    LoadSpan.Options.SetState(LoadSpanState.Dirty);
                }

                options = temporaryValue;
            }
        }

        public virtual string DefaultValue
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.DefaultValue.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.DefaultValue.Load)
                    {
                        LogLazyLoad();
                        loadSpan.DefaultValue.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return defaultValue;
            }

            set
            {
                VerifyIsEditable();

                // DefaultValue is not checked against Options or Type here; it is only
                // null-coalesced and trimmed.
                string temporaryValue = (value == null) ? string.Empty : value.Trim();

                if (IsLoading)
                {
                    LoadSpan.DefaultValue.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.DefaultValue.State == LoadSpanState.NotLoaded || defaultValue != temporaryValue)
                {
                    LoadSpan.DefaultValue.SetState(LoadSpanState.Dirty);
                }

                defaultValue = temporaryValue;
            }
        }

        public virtual bool AvailableToCustomers
        {
            get
            {
                // On a new entity the getter skips Fill and returns false until a setter runs.
                if (!IsLoading && !IsNew && LoadSpan.AvailableToCustomers.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.AvailableToCustomers.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AvailableToCustomers.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return availableToCustomers;
            }

            set
            {
                VerifyIsEditable();

                bool temporaryValue = value;

                if (IsLoading)
                {
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.AvailableToCustomers.State == LoadSpanState.NotLoaded || availableToCustomers != temporaryValue)
                {
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Dirty);
                }

                availableToCustomers = temporaryValue;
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

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                return pendingDeletion;
            }

            set
            {
                VerifyIsEditable();

                bool temporaryValue = value;

                // Marking for deletion uses the same dirty tracking, so setting true on a loaded
                // false flag makes the part Dirty.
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

        public virtual CustomFieldTypes Type
        {
            get
            {
                if (!IsLoading && !IsNew && LoadSpan.Type.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.Type.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Type.Load = true;
                    }

                    CustomFieldDefinitionService.Fill((CustomFieldDefinition)this);
                }

                // Returns the field as held, so on a new entity it is still the -1 starting value
                // until a setter runs.
                return type;
            }

            set
            {
                VerifyIsEditable();

                // Any enum value is accepted, including -1 or a number with no named member; only
                // equality with the current type decides whether the part becomes Dirty.
                CustomFieldTypes temporaryValue = value;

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

		#endregion

        /// <summary>
        /// Unlike the constructors, this stores the given instance itself, so a value entity can
        /// share its span part with this definition; null throws ArgumentNullException.
        /// </summary>
        internal void SetLoadSpan(CustomFieldDefinitionLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Only the base behaviour applies, since this entity holds no child entities to lock.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
	}
}
