using System;
using System.Linq;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Used to eliminate the writing of redundant properties and methods.
    /// </summary>	
    public class FrequentlyAskedQuestionTopic : Generated.FrequentlyAskedQuestionTopicBase
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance which is automatically assigned a new identifier when saved.
        /// </summary>
        public FrequentlyAskedQuestionTopic()
            : base(0)
        { }

        /// <summary>
        /// Creates a new instance with the specified identifier as the identifier.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        public FrequentlyAskedQuestionTopic(Int32 identifier)
            : base(identifier, new FrequentlyAskedQuestionTopicLoadSpan(false))
        { }

        /// <summary>
        /// Creates a new instance with the specified identifier and load span as the identifier and load span respectively.
        /// </summary>
        /// <param name="identifier">The identifier to set.</param>
        /// <param name="frequentlyAskedQuestionTopicLoadSpan">The load span to set.</param>
        public FrequentlyAskedQuestionTopic(Int32 identifier, FrequentlyAskedQuestionTopicLoadSpan frequentlyAskedQuestionTopicLoadSpan)
            : base(identifier, frequentlyAskedQuestionTopicLoadSpan)
        { }
        #endregion
        #region Convenience Cast Method

        /// <summary>
        /// Only the identifier, Label and Position are copied from the web-service entity. The
        /// result gets the non-loading load span that the single-argument constructor creates.
        /// </summary>
        public static explicit operator FrequentlyAskedQuestionTopic(Fenvolia.cSupport.WebServices.Entities.FrequentlyAskedQuestionTopic webServiceFrequentlyAskedQuestionTopic)
        {
            return new FrequentlyAskedQuestionTopic(webServiceFrequentlyAskedQuestionTopic.Identifier) { Label = webServiceFrequentlyAskedQuestionTopic.Label, Position = webServiceFrequentlyAskedQuestionTopic.Position };
        }

        #endregion
        #region SetReadOnly

        /// <summary>
        /// Sets this entity's state to read only.
        /// An exception is thrown when attempting to change the properties of this entity or add and remove items from its child lists.
        /// </summary>
        internal override void SetReadOnly()
        {
            // Adds nothing of its own, because this class holds no child entities to lock.
            base.SetReadOnly();
        }

        #endregion

        #region ToString

        /// <summary>
        /// This methods returns the label of the Frequently Asked Question Topic.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // The display text is the label alone. The identifier and position never appear in it.
            return base.Label;
        }
        #endregion
    }
}
