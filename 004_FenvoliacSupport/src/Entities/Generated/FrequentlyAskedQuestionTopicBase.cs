using System;

using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class FrequentlyAskedQuestionTopicBase : EntityBase
    {
        #region "  Constructors  "

        /// <summary>
        /// Simple no-arg Constructor.
        /// </summary>
        public FrequentlyAskedQuestionTopicBase() : this(0) {}

        /// <summary>
        /// Construct a new with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        public FrequentlyAskedQuestionTopicBase(int identifier) : this(identifier, null) {}
        #endregion

        #region "  State Variables  "

        /// <summary></summary>
        protected string label = string.Empty;

        /// <summary></summary>
        protected int position;
        #endregion

        #region "  Entity Constructor  "

        /// <summary>
        /// Construct a new FrequentlyAskedQuestionTopic with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        /// <param name="frequentlyAskedQuestionTopicLoadSpan"></param>
        public FrequentlyAskedQuestionTopicBase(int identifier, FrequentlyAskedQuestionTopicLoadSpan frequentlyAskedQuestionTopicLoadSpan) : base(identifier)
        {
            // Always builds a new span, never keeping the caller's instance. A null span gives one
            // built with false.
            if(frequentlyAskedQuestionTopicLoadSpan == null)
                loadSpan = new FrequentlyAskedQuestionTopicLoadSpan(false);
            else
                loadSpan = new FrequentlyAskedQuestionTopicLoadSpan(frequentlyAskedQuestionTopicLoadSpan);
        }
        #endregion

        /// <summary>
        /// The FrequentlyAskedQuestionTopicLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        private FrequentlyAskedQuestionTopicLoadSpan loadSpan;

        /// <summary>
        /// The FrequentlyAskedQuestionTopicLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        public FrequentlyAskedQuestionTopicLoadSpan LoadSpan
        {
            get
            {
                // Rebuilds an empty span if the field is null, so the getters never dereference
                // null.
                if(loadSpan == null)
                    loadSpan = new FrequentlyAskedQuestionTopicLoadSpan(false);

                return loadSpan;
            }
        }

        /// <summary>
        /// Label
        /// </summary>
        public virtual string Label
        {
            get
            {
                // Lazy load runs only for a topic that is not new and not loading, and only while
                // Label is Unloaded.
                if(!IsLoading && !IsNew && LoadSpan.Label.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Label.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Label.Load = true;
                    }

                    // The cast throws InvalidCastException for any subclass other than
                    // FrequentlyAskedQuestionTopic.
                    FrequentlyAskedQuestionTopicService.Fill((FrequentlyAskedQuestionTopic)this);
                }
                
                return label;
            }
            set
            {
                VerifyIsEditable();
               
                // Null becomes empty and the label is trimmed before comparing. Setting " Billing
                // " over a loaded "Billing" stays clean.
                string newValue = value == null ? string.Empty : value.Trim();

                // Loading marks Loaded. Otherwise the field becomes Dirty when it was Unloaded or
                // the value changed.
                if(IsLoading)
                    LoadSpan.Label.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Label.State == LoadSpanState.Unloaded || label != newValue)
                    LoadSpan.Label.SetState(LoadSpanState.Dirty);

                label = newValue;
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        public virtual int Position
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.Position.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Position.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Position.Load = true;
                    }

                    FrequentlyAskedQuestionTopicService.Fill((FrequentlyAskedQuestionTopic)this);
                }
                
                return position;
            }
            set
            {
                VerifyIsEditable();
               
                // An int here, while the FAQ's own Position is a short.
                int newValue = value;

                if(IsLoading)
                    LoadSpan.Position.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Position.State == LoadSpanState.Unloaded || position != newValue)
                    LoadSpan.Position.SetState(LoadSpanState.Dirty);

                position = newValue;
            }
        }

        /// <summary>
        /// set the LoadSpan for this instance (recursively too!)
        /// </summary>
        /// <param name="loadSpan">the new LoadSpan</param>
        /// <remarks>
        /// This method is intended to only be called from the entity service layer.
        /// </remarks>
        internal void SetLoadSpan(FrequentlyAskedQuestionTopicLoadSpan loadSpan)
        {
            // Keeps the given object itself. The FAQ Topic getter and setter pass their Topic
            // sub-span here, so the FAQ and the topic share one span state.
            if(loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            this.loadSpan = loadSpan;
        }

        internal override void SetReadOnly()
        {
            // A topic has no child entities, so only the base lock applies.
            base.SetReadOnly();
        }
    }
}
