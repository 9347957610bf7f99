/*
 * Generated base for FAQ load spans, with six plain LoadSpanProperty flags and one nested span,
 * Topic. Each plain child is built lazily by its getter with this span as owner, and Topic is
 * built as a FrequentlyAskedQuestionTopicLoadSpan instantiated by this span. Copying, the load and
 * dirty checks, Merge and LoadAllProperties all visit the same seven children in the same order.
 * The derived FrequentlyAskedQuestionLoadSpan runs these first and then handles its
 * GroupsWithAccess child, so changes here affect every question span.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class FrequentlyAskedQuestionLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty question;
        private LoadSpanProperty answer;
        private LoadSpanProperty dateCreated;
        private LoadSpanProperty availableToReps;
        private LoadSpanProperty availableToCustomers;
        private LoadSpanProperty position;
        /// <summary>
        /// Null until read, or until copied from a source whose topic is loaded.
        /// </summary>
        private FrequentlyAskedQuestionTopicLoadSpan topic;
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to this(false, null) so the copy starts blank with no instantiating span. It then
        /// copies the source's own Load flag and the six plain flags one by one.
        /// </summary>
        protected FrequentlyAskedQuestionLoadSpanBase(FrequentlyAskedQuestionLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            Question.Load = loadSpan.Question.Load;
            Answer.Load = loadSpan.Answer.Load;
            DateCreated.Load = loadSpan.DateCreated.Load;
            AvailableToReps.Load = loadSpan.AvailableToReps.Load;
            AvailableToCustomers.Load = loadSpan.AvailableToCustomers.Load;
            Position.Load = loadSpan.Position.Load;

            // Topic is deep-copied only when the source's topic is loaded; otherwise the field
            // stays null. Reading loadSpan.Topic creates an empty topic on the source if it had
            // none.
            if (loadSpan.Topic.Load)
            {
                topic = new FrequentlyAskedQuestionTopicLoadSpan(loadSpan.Topic);
            }


        }

        protected FrequentlyAskedQuestionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy getter, repeated for each plain child: the first read creates the flag holder with
        /// this span as owner, and every later read returns the same instance.
        /// </summary>
        public LoadSpanProperty Question
        {
            get
            {
                if (question == null)
                {
                    question = new LoadSpanProperty(this);
                }

                return question;
            }
        }

        public LoadSpanProperty Answer
        {
            get
            {
                if (answer == null)
                {
                    answer = new LoadSpanProperty(this);
                }

                return answer;
            }
        }

        public LoadSpanProperty DateCreated
        {
            get
            {
                if (dateCreated == null)
                {
                    dateCreated = new LoadSpanProperty(this);
                }

                return dateCreated;
            }
        }

        public LoadSpanProperty AvailableToReps
        {
            get
            {
                if (availableToReps == null)
                {
                    availableToReps = new LoadSpanProperty(this);
                }

                return availableToReps;
            }
        }

        public LoadSpanProperty AvailableToCustomers
        {
            get
            {
                if (availableToCustomers == null)
                {
                    availableToCustomers = new LoadSpanProperty(this);
                }

                return availableToCustomers;
            }
        }

        public LoadSpanProperty Position
        {
            get
            {
                if (position == null)
                {
                    position = new LoadSpanProperty(this);
                }

                return position;
            }
        }

        /// <summary>
        /// Created with loadAllProperties false and this span as the instantiating span, so a topic
        /// reached only by reading starts with nothing selected.
        /// </summary>
        public FrequentlyAskedQuestionTopicLoadSpan Topic 
        { 
            get 
            { 
                if(topic == null) 
                { 
                    topic = new FrequentlyAskedQuestionTopicLoadSpan(false, this); 
                } 
 
                return topic; 
            } 
        } 
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // True if any child is marked to load. Evaluation stops at the first true, so with
            // Question.Load set, for example, Topic is never read and may stay null.
            get { return Question.Load || Answer.Load || DateCreated.Load || AvailableToReps.Load || AvailableToCustomers.Load || Position.Load || Topic.Load; }
        }

        internal bool IsBaseDirty
        {
            // A single child in LoadSpanState.Dirty is enough; the derived class adds its group
            // span to this check through IsDirty.
            get { return Question.State.Equals (LoadSpanState.Dirty) || Answer.State.Equals (LoadSpanState.Dirty) || DateCreated.State.Equals (LoadSpanState.Dirty) || AvailableToReps.State.Equals (LoadSpanState.Dirty) || AvailableToCustomers.State.Equals (LoadSpanState.Dirty) || Position.State.Equals (LoadSpanState.Dirty) || Topic.State.Equals(LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(FrequentlyAskedQuestionLoadSpan loadSpan)
        {
            // Each flag is ORed with the incoming one. Current true and incoming false keeps true,
            // so merging two spans loads the union of their properties.
            Question.Load = Question.Load || loadSpan.Question.Load;
            Answer.Load = Answer.Load || loadSpan.Answer.Load;
            DateCreated.Load = DateCreated.Load || loadSpan.DateCreated.Load;
            AvailableToReps.Load = AvailableToReps.Load || loadSpan.AvailableToReps.Load;
            AvailableToCustomers.Load = AvailableToCustomers.Load || loadSpan.AvailableToCustomers.Load;
            Position.Load = Position.Load || loadSpan.Position.Load;

            // The nested topic is merged recursively only if the incoming topic is loaded.
            if (loadSpan.Topic.Load)
            {
                Topic.Merge(loadSpan.Topic);
            }

            // States are copied for all seven children after the flags are settled, including
            // Topic when it was not merged.
            Question.SetState(loadSpan.Question.State);
            Answer.SetState(loadSpan.Answer.State);
            DateCreated.SetState(loadSpan.DateCreated.State);
            AvailableToReps.SetState(loadSpan.AvailableToReps.State);
            AvailableToCustomers.SetState(loadSpan.AvailableToCustomers.State);
            Position.SetState(loadSpan.Position.State);
            Topic.SetState(loadSpan.Topic.State);
        }

        /// <summary>
        /// Sets Topic.Load but not the topic's own Label or Position flags, which keep whatever
        /// values they had.
        /// </summary>
        public override void LoadAllProperties()
        {
            Question.Load = true;
            Answer.Load = true;
            DateCreated.Load = true;
            AvailableToReps.Load = true;
            AvailableToCustomers.Load = true;
            Position.Load = true;
            Topic.Load = true;
        }
        #endregion
    }
}
