using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Generated
{
	/// <summary>
	/// This class is the generated base for the CompanyRelationshipLabel object.
	/// </summary>
	public abstract class CompanyRelationshipLabelBase : EntityBase
	{
		// local members
        protected string label = string.Empty;
        protected int position;

		private LoadSpans.CompanyRelationshipLabelLoadSpan loadSpan;


        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public CompanyRelationshipLabelBase() : this(0)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="identifier">The identifier to use in this record.</param>
        public CompanyRelationshipLabelBase(Int32 identifier) : 
            this(identifier, (LoadSpans.CompanyRelationshipLabelLoadSpan)null)
        {
        }

        /// <summary>
        /// Public constructor passing in load span.
        /// </summary>
        /// <param name="identifier">The object's identifier.</param>
        /// <param name="companyRelationshipLabelLoadSpan">The LoadSpan object in use for this instance.</param>
        public CompanyRelationshipLabelBase(Int32 identifier, LoadSpans.CompanyRelationshipLabelLoadSpan companyRelationshipLabelLoadSpan) 
			: base(identifier) 
        {
			// Null is replaced by a span built with false, and a supplied span only seeds a new
			// instance, so the field never holds the caller's object.
			if (companyRelationshipLabelLoadSpan == null)
			{
				this.loadSpan = new LoadSpans.CompanyRelationshipLabelLoadSpan(false);
			}
			else
			{
                this.loadSpan = new LoadSpans.CompanyRelationshipLabelLoadSpan(companyRelationshipLabelLoadSpan);
			}
		}
		#endregion

        #region loadSpan
        /// <summary>
        /// The LoadSpans.CompanyRelationshipLabelLoadSpan object for this instance.
        /// </summary>
        public LoadSpans.CompanyRelationshipLabelLoadSpan LoadSpan
        {
            get
            {
				if (loadSpan == null)
				{
                    loadSpan = new LoadSpans.CompanyRelationshipLabelLoadSpan(false);
				}
                return loadSpan;
            }
        }
        #endregion

        #region Properties
		/// <summary>
		/// The 'Label' property of this Entity. 
		/// </summary>          
        public virtual System.String Label
        {
            get
            {
				// check for lazy load
                if (!IsLoading && !IsNew && this.LoadSpan.Label.State == LoadSpanState.Unloaded)
                {
					// check if the property wasn't loaded and
                    // load ourselves
                    if (!this.LoadSpan.Label.Load)
                    {
                        // The Load flag only gates this log call, so it logs once; Fill still runs
                        // on every read while the state is Unloaded.
                        LogLazyLoad();

                        // Throw off bit so the we will NOT trigger another lazy load.
                        this.loadSpan.Label.Load = true;
                    }

                    // The cast requires the concrete type CompanyRelationshipLabel; any other
                    // subclass of this base throws InvalidCastException here.
                    Services.CompanyRelationshipLabelService.Fill((CompanyRelationshipLabel)this);
                }
                
                // New or loading entities skip the service and return the field, which starts
                // empty.
                return this.label;
            }
            set
            {
				// check if the entity is read-only
				VerifyIsEditable();
				// Null becomes empty and outer whitespace is dropped, e.g. "  Parent " is stored
				// as "Parent".
				string pValue = (value == null) ? string.Empty : value.Trim();

                if (this.IsLoading)
                {
                    // Values set during loading mark the property Loaded, not Dirty, so they do
                    // not count as edits.
                    this.LoadSpan.Label.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.Label.State == LoadSpanState.Unloaded) || (this.label != pValue))
                {
                    // An Unloaded property turns Dirty even for an equal value, since the stored
                    // one was never fetched.
                    this.LoadSpan.Label.SetState(LoadSpanState.Dirty);
                }
                this.label = pValue;
            }
        }

		/// <summary>
		/// The 'Position' property of this Entity. 
		/// </summary>          
        public virtual System.Int32 Position
        {
            get
            {
				// check for lazy load
                if (!IsLoading && !IsNew && this.LoadSpan.Position.State == LoadSpanState.Unloaded)
                {
					// check if the property wasn't loaded and
                    // load ourselves
                    if (!this.LoadSpan.Position.Load)
                    {
                        LogLazyLoad();

                        // Throw off bit so the we will NOT trigger another lazy load.
                        this.loadSpan.Position.Load = true;
                    }

                    Services.CompanyRelationshipLabelService.Fill((CompanyRelationshipLabel)this);
                }
                
                return this.position;
            }
            set
            {
				// check if the entity is read-only
				VerifyIsEditable();
				// Unlike Label, any int is stored unchanged, including 0 and negatives.
				int pValue = value;

                if (this.IsLoading)
                {
                    this.LoadSpan.Position.SetState(LoadSpanState.Loaded);
                }
                else if ((this.LoadSpan.Position.State == LoadSpanState.Unloaded) || (this.position != pValue))
                {
                    this.LoadSpan.Position.SetState(LoadSpanState.Dirty);
                }
                this.position = pValue;
            }
        }
#endregion


		#region Internal Methods
		/// <summary>
		/// Sets the LoadSpans.CompanyRelationshipLabelLoadSpan object for this instance.
		/// </summary>
		/// <param name="loadSpan">The LoadSpans.CompanyRelationshipLabelLoadSpan object to set.</param>
        internal void SetLoadSpan(LoadSpans.CompanyRelationshipLabelLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                // Unlike the constructor, null is rejected, and the given span is stored as is
                // rather than copied.
                throw new System.ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// Sets this object and all it's sub-items to read-only.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }
		#endregion
	}
}
