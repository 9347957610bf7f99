/*
 * Stores the fields of an FAQ (question, answer, creation date, rep and customer availability
 * flags, position and topic) and loads each one on first read through
 * FrequentlyAskedQuestionService.Fill, steered by a FrequentlyAskedQuestionLoadSpan. Getters call
 * Fill only for an existing entity outside a load whose field state is Unloaded. Setters call
 * VerifyIsEditable and mark the field Loaded during a load, or Dirty when it was never loaded or
 * has changed. The Topic reference shares a sub-span with this entity's span and is set read-only,
 * and SetReadOnly carries over to it.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities.Generated
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class FrequentlyAskedQuestionBase : EntityBase
    {
        #region "  Constructors  "

        /// <summary>
        /// Simple no-arg Constructor.
        /// </summary>
        public FrequentlyAskedQuestionBase() : this(0) {}

        /// <summary>
        /// Construct a new with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        public FrequentlyAskedQuestionBase(int identifier) : this(identifier, null) {}
        #endregion

        #region "  State Variables  "

        /// <summary></summary>
        protected string question = string.Empty;

        /// <summary></summary>
        protected string answer = string.Empty;

        /// <summary></summary>
        protected DateTime dateCreated = DateTime.MinValue;

        /// <summary></summary>
        protected bool availableToReps;

        /// <summary></summary>
        protected bool availableToCustomers;

        /// <summary></summary>
        protected short position;

        /// <summary></summary>
        protected FrequentlyAskedQuestionTopic topic;
        #endregion

        #region "  Entity Constructor  "

        /// <summary>
        /// Construct a new FrequentlyAskedQuestion with the specified identifier.
        /// </summary>
        /// <param name="identifier">identifier of the existing entity.</param>
        /// <param name="frequentlyAskedQuestionLoadSpan"></param>
        public FrequentlyAskedQuestionBase(int identifier, FrequentlyAskedQuestionLoadSpan frequentlyAskedQuestionLoadSpan) : base(identifier)
        {
            // A null span gives a span built with false. A non-null span is used to build a new
            // span, so the field never refers to the caller's object.
            if(frequentlyAskedQuestionLoadSpan == null)
                loadSpan = new FrequentlyAskedQuestionLoadSpan(false);
            else
                loadSpan = new FrequentlyAskedQuestionLoadSpan(frequentlyAskedQuestionLoadSpan);
        }
        #endregion

        /// <summary>
        /// The FrequentlyAskedQuestionLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        private FrequentlyAskedQuestionLoadSpan loadSpan;

        /// <summary>
        /// The FrequentlyAskedQuestionLoadSpan defines which fields and child collections will be loaded for this Entity object.
        /// </summary>
        public FrequentlyAskedQuestionLoadSpan LoadSpan
        {
            get
            {
                if(loadSpan == null)
                    loadSpan = new FrequentlyAskedQuestionLoadSpan(false);

                return loadSpan;
            }
        }

        /// <summary>
        /// Question
        /// </summary>
        [Auditable("Question", true, false, false, false, 5)]
        public virtual string Question
        {
            get
            {
                // Every scalar getter follows this shape. An entity that is new or currently
                // loading returns its field directly; for Question that is string.Empty until it
                // is set.
                if(!IsLoading && !IsNew && LoadSpan.Question.State == LoadSpanState.Unloaded)
                {
                    // When the field was not part of the requested span, the access is logged as a
                    // lazy load and the Load flag is set before Fill runs.
                    if(!LoadSpan.Question.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Question.Load = true;
                    }

                    // Fill receives this entity cast to FrequentlyAskedQuestion, so a runtime type
                    // other than that class or its subclasses would throw InvalidCastException.
                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return question;
            }
            set
            {
                VerifyIsEditable();
               
                // Trimming happens before the comparison. A value that differs only in surrounding
                // whitespace, e.g. "How? " set over a loaded "How?", does not make the field
                // Dirty.
                string newValue = value == null ? string.Empty : value.Trim();

                // There are three outcomes: Loaded while IsLoading; Dirty when the field was never
                // loaded or the value changed; otherwise the state is kept. Example: a loaded
                // question "A" set to "B" becomes Dirty, while setting it to "A" leaves the state
                // unchanged.
                if(IsLoading)
                    LoadSpan.Question.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Question.State == LoadSpanState.Unloaded || question != newValue)
                    LoadSpan.Question.SetState(LoadSpanState.Dirty);

                question = newValue;
            }
        }

        /// <summary>
        /// Answer
        /// </summary>
        [Auditable("Answer", true, false, false, false, 6)]
        public virtual string Answer
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.Answer.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Answer.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Answer.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return answer;
            }
            set
            {
                VerifyIsEditable();
               
                // Answer follows the same null-to-empty and trim rule as Question, so the field is
                // never null.
                string newValue = value == null ? string.Empty : value.Trim();

                if(IsLoading)
                    LoadSpan.Answer.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Answer.State == LoadSpanState.Unloaded || answer != newValue)
                    LoadSpan.Answer.SetState(LoadSpanState.Dirty);

                answer = newValue;
            }
        }

        /// <summary>
        /// DateCreated
        /// </summary>
        public virtual DateTime DateCreated
        {
            get
            {
                // DateCreated defaults to DateTime.MinValue, which is what a new entity returns
                // until the date is set.
                if(!IsLoading && !IsNew && LoadSpan.DateCreated.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.DateCreated.Load)
                    {
                        LogLazyLoad();
                        loadSpan.DateCreated.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return dateCreated;
            }
            set
            {
                VerifyIsEditable();
               
                DateTime newValue = value;

                // DateTime values are compared by value, so setting the same moment again does not
                // mark a loaded field Dirty.
                if(IsLoading)
                    LoadSpan.DateCreated.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.DateCreated.State == LoadSpanState.Unloaded || dateCreated != newValue)
                    LoadSpan.DateCreated.SetState(LoadSpanState.Dirty);

                dateCreated = newValue;
            }
        }

        /// <summary>
        /// AvailableToReps
        /// </summary>
        [Auditable("Available to Support Representatives", true, false, false, false, 3)]
        public virtual bool AvailableToReps
        {
            get
            {
                // A new entity returns the bool default, false. Rep and customer availability are
                // two independent flags, which FrequentlyAskedQuestion.Audience combines into one
                // label.
                if(!IsLoading && !IsNew && LoadSpan.AvailableToReps.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.AvailableToReps.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AvailableToReps.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return availableToReps;
            }
            set
            {
                VerifyIsEditable();
               
                bool newValue = value;

                // For a loaded flag, only a real change between true and false marks the field
                // Dirty.
                if(IsLoading)
                    LoadSpan.AvailableToReps.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.AvailableToReps.State == LoadSpanState.Unloaded || availableToReps != newValue)
                    LoadSpan.AvailableToReps.SetState(LoadSpanState.Dirty);

                availableToReps = newValue;
            }
        }

        /// <summary>
        /// AvailableToCustomers
        /// </summary>
        [Auditable("Available to Customers", true, false, false, false, 4)]
        public virtual bool AvailableToCustomers
        {
            get
            {
                if(!IsLoading && !IsNew && LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.AvailableToCustomers.Load)
                    {
                        LogLazyLoad();
                        loadSpan.AvailableToCustomers.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return availableToCustomers;
            }
            set
            {
                VerifyIsEditable();
               
                bool newValue = value;

                if(IsLoading)
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.AvailableToCustomers.State == LoadSpanState.Unloaded || availableToCustomers != newValue)
                    LoadSpan.AvailableToCustomers.SetState(LoadSpanState.Dirty);

                availableToCustomers = newValue;
            }
        }

        /// <summary>
        /// Position
        /// </summary>
        [Auditable("FAQ Position", true, false, false, false, 2)]
        public virtual short Position
        {
            get
            {
                // Position is a short, so it holds only -32768 to 32767. The setter stores the
                // given value without further checks.
                if(!IsLoading && !IsNew && LoadSpan.Position.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Position.Load)
                    {
                        LogLazyLoad();
                        loadSpan.Position.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }
                
                return position;
            }
            set
            {
                VerifyIsEditable();
               
                short newValue = value;

                if(IsLoading)
                    LoadSpan.Position.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Position.State == LoadSpanState.Unloaded || position != newValue)
                    LoadSpan.Position.SetState(LoadSpanState.Dirty);

                position = newValue;
            }
        }

        /// <summary>
        /// Topic
        /// </summary>
        [Auditable("FAQ Topic", true, false, 1)]
        public virtual FrequentlyAskedQuestionTopic Topic
        {
            get
            {
                // Topic loads lazily like the scalar fields, then substitutes a placeholder when
                // no topic is held.
                if(!IsLoading && !IsNew && LoadSpan.Topic.State == LoadSpanState.Unloaded)
                {
                    if(!LoadSpan.Topic.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.Topic.Load = true;
                    }

                    FrequentlyAskedQuestionService.Fill((FrequentlyAskedQuestion)this);
                }

                // Topic never returns null, so callers such as FrequentlyAskedQuestion.TopicLabel
                // read it without a null check. An empty FrequentlyAskedQuestionTopic is created
                // and set read-only.
                if(topic == null)
                {
                    topic = new FrequentlyAskedQuestionTopic();
                    // Merge is called with the placeholder's own span before SetLoadSpan replaces
                    // that span with the shared Topic sub-span.
                    LoadSpan.Topic.Merge(topic.LoadSpan);
                    topic.SetLoadSpan(LoadSpan.Topic);
                    topic.SetReadOnly();
                }
                return topic;
            }
            set
            {
                VerifyIsEditable();
               
                FrequentlyAskedQuestionTopic newValue = value;

                // Setting null while a topic is held marks the field Dirty, and the next read
                // returns a new placeholder.
                if(IsLoading)
                    LoadSpan.Topic.SetState(LoadSpanState.Loaded);
                else if(LoadSpan.Topic.State == LoadSpanState.Unloaded || topic != newValue)
                    LoadSpan.Topic.SetState(LoadSpanState.Dirty);

                topic = newValue;

                if(topic != null)
                {
                    // A topic already attached to this sub-span is not merged again. The explicit
                    // conversion in FrequentlyAskedQuestion assigns a topic whose span has Label
                    // and Position set to load, and that span goes through this merge.
                    if(topic.LoadSpan != LoadSpan.Topic)
                    {
                        LoadSpan.Topic.Merge(topic.LoadSpan);
                        topic.SetLoadSpan(LoadSpan.Topic);
                    }
                    // Any assigned topic has SetReadOnly called on it, whether or not its span was
                    // replaced.
                    topic.SetReadOnly();
                }
            }
        }

        /// <summary>
        /// set the LoadSpan for this instance (recursively too!)
        /// </summary>
        /// <param name="loadSpan">the new LoadSpan</param>
        /// <remarks>
        /// This method is intended to only be called from the entity service layer.
        /// </remarks>
        internal void SetLoadSpan(FrequentlyAskedQuestionLoadSpan loadSpan)
        {
            // A null span is rejected with ArgumentNullException. The given span is stored as is,
            // unlike the constructor, which builds a new span.
            if(loadSpan == null)
                throw new ArgumentNullException("loadSpan");

            this.loadSpan = loadSpan;
        }

        /// <summary>
        /// The base runs first, then any topic already held is set read-only. A placeholder created
        /// later is set read-only by the getter itself.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if(topic != null)
                topic.SetReadOnly();
        }
    }
}
