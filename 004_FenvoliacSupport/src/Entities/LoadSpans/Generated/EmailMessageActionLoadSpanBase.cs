/*
 * Holds load flags for the email message action fields ActionGuid, RuleID, Ordering and Type, each
 * a LoadSpanProperty created lazily against this span. LoadProperties and IsBaseDirty combine the
 * four fields. Merge OR-s another span's flags into these and then takes its states, and the copy
 * constructor duplicates the Load flags.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class EmailMessageActionLoadSpanBase : LoadSpanBase
	{
        #region Field Declarations

		private LoadSpanProperty actionGuid;
		private LoadSpanProperty ruleID;
		private LoadSpanProperty ordering;
		private LoadSpanProperty type;

        #endregion

		#region Constructors

		/// <summary>
		/// Chains to the flag constructor with false and no instantiating span, so the copy keeps
		/// the source's flags but not its instantiating span; states are not copied.
		/// </summary>
		protected EmailMessageActionLoadSpanBase(EmailMessageActionLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.ActionGuid.Load = loadSpan.ActionGuid.Load;
			this.RuleID.Load = loadSpan.RuleID.Load;
			this.Ordering.Load = loadSpan.Ordering.Load;
			this.Type.Load = loadSpan.Type.Load;
		}

		protected EmailMessageActionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Public Properties

		public LoadSpanProperty ActionGuid
		{
		    get
		    {
		        if (this.actionGuid == null)
		        {
		            this.actionGuid = new LoadSpanProperty(this);
		        }

		        return this.actionGuid;
		    }
		}
		public LoadSpanProperty RuleID
		{
		    get
		    {
		        if (this.ruleID == null)
		        {
		            this.ruleID = new LoadSpanProperty(this);
		        }

		        return this.ruleID;
		    }
		}
		public LoadSpanProperty Ordering
		{
		    get
		    {
		        if (this.ordering == null)
		        {
		            this.ordering = new LoadSpanProperty(this);
		        }

		        return this.ordering;
		    }
		}
		public LoadSpanProperty Type
		{
		    get
		    {
		        if (this.type == null)
		        {
		            this.type = new LoadSpanProperty(this);
		        }

		        return this.type;
		    }
		}

		#endregion

		#region Internal Properties

        internal virtual bool LoadProperties
		{
		    get
		    {
                // False only when none of the four fields is selected.
                return this.ActionGuid.Load || this.RuleID.Load || this.Ordering.Load || this.Type.Load;
            }
		}

		internal bool IsBaseDirty
		{
		    get
		    {
                // One dirty field is enough; for example, only Ordering being Dirty makes this
                // true. The derived span returns this as IsDirty.
                return this.ActionGuid.State.Equals(LoadSpanState.Dirty) || this.RuleID.State.Equals(LoadSpanState.Dirty) || this.Ordering.State.Equals(LoadSpanState.Dirty) || this.Type.State.Equals(LoadSpanState.Dirty);
            }
		}

		#endregion

		#region Internal Methods

        internal virtual void Merge(EmailMessageActionLoadSpan loadSpan)
        {
            // A field selected on either side stays selected, so merging never clears a flag.
            this.ActionGuid.Load = this.ActionGuid.Load || loadSpan.ActionGuid.Load;
            this.RuleID.Load = this.RuleID.Load || loadSpan.RuleID.Load;
            this.Ordering.Load = this.Ordering.Load || loadSpan.Ordering.Load;
            this.Type.Load = this.Type.Load || loadSpan.Type.Load;

            // States follow the flags, and each field receives the other span's state through
            // SetState.
            this.ActionGuid.SetState(loadSpan.ActionGuid.State);
            this.RuleID.SetState(loadSpan.RuleID.State);
            this.Ordering.SetState(loadSpan.Ordering.State);
            this.Type.SetState(loadSpan.Type.State);
        }

		#endregion

		#region Public Methods

		public override void LoadAllProperties()
		{
			// Selects all four fields and leaves the span-level Load flag as it is.
			this.ActionGuid.Load = true;
			this.RuleID.Load = true;
			this.Ordering.Load = true;
			this.Type.Load = true;
		}

		#endregion
	}
}
