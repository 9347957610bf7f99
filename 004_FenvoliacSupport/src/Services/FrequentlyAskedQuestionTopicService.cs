/*
 * Manages FAQ topics, which are kept in an order set by Position, and keeps that order and the
 * FAQs under each topic consistent as topics are saved or deleted. Get and Fill read through a
 * provider. Save validates the topic, checks for a duplicate Label, shifts other topics to open a
 * slot, then inserts or updates, all inside one TransactionManager transaction that is rolled back
 * on any exception. Delete closes the gap a topic leaves, moves its FAQs to the end of the
 * empty-topic list and removes the row, also in one transaction. The private helpers each load a
 * full topic or FAQ collection and write changes through their own provider instances.
 */
using System;

using Fenvolia.Exceptions;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class FrequentlyAskedQuestionTopicService : ServiceBase
    {
        #region [ Constructor(s) and Destructor ]

        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private FrequentlyAskedQuestionTopicService() { }

        #endregion

        #region [ Methods - Public ]

        /// <summary>
        /// Validates the identifier and load span before any provider is created, then returns
        /// whatever the provider loads for that identifier, shaped by the load span.
        /// </summary>
        public static FrequentlyAskedQuestionTopic Get(int identifier, FrequentlyAskedQuestionTopicLoadSpan loadSpan)
        {
            // Safety checks.
            ServiceBase.ValidateIdentifier(identifier);
            ServiceBase.ValidateLoadSpan(loadSpan, "loadSpan");

            // Declarations.
            FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic = null;

            // Get.
            using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
            {
                frequentlyAskedQuestionTopic = provider.Get(identifier, loadSpan);
            }

            // Return.
            return frequentlyAskedQuestionTopic;
        }

        /// <summary>
        /// Does nothing unless the topic's own load span has LoadProperties set; otherwise the
        /// provider populates the existing instance in place.
        /// </summary>
        internal static void Fill(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");
            if (frequentlyAskedQuestionTopic.LoadSpan.LoadProperties)
            {
                using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
                {
                    provider.Fill(frequentlyAskedQuestionTopic);
                }
            }
        }

        public static void Save(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic", false);
            // An unchanged topic returns at once, before any validation, read or transaction.
            if (!frequentlyAskedQuestionTopic.LoadSpan.IsDirty)
            {
                return;
            }

            // Declarations.
            bool performDuplicateCheck = frequentlyAskedQuestionTopic.IsNew;
            FrequentlyAskedQuestionTopic duplicateEntity = null;
            
            // Safety checks.
            if (frequentlyAskedQuestionTopic.IsNew &&
                frequentlyAskedQuestionTopic.LoadSpan.Label.State != LoadSpanState.Dirty)
            {
                // A new topic must have had its Label assigned; this throws before any data is
                // read or a transaction is begun.
                throw new ArgumentException("The field is required and must be assigned a value.",
                                            "frequentlyAskedQuestionTopic.Label");
            }
            // New topics are always duplicate-checked because performDuplicateCheck starts as
            // IsNew; an existing topic is checked only when its Label was changed.
            if (frequentlyAskedQuestionTopic.LoadSpan.Label.State == LoadSpanState.Dirty)
            {
                performDuplicateCheck = true;
            }

            // Loaded before the transaction begins; its Count decides below whether a new topic's
            // Position falls inside the existing range and needs other topics shifted.
            FrequentlyAskedQuestionTopicCollection savedTopicsCollection =
                FrequentlyAskedQuestionTopicCollectionService.Get(new FrequentlyAskedQuestionTopicLoadSpan(true));

            // Save.
            TransactionManager.BeginTransaction();
            try
            {
                using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
                {
                    // =====================================================
                    // DUPLICATE CHECK
                    // -----------------------------------------------------
                    if (performDuplicateCheck)
                    {
                        // Flags Label for loading on the topic's own load span before the provider
                        // looks for another topic that matches it.
                        frequentlyAskedQuestionTopic.LoadSpan.Label.Load = true;
                        FrequentlyAskedQuestionTopicLoadSpan loadSpan = new FrequentlyAskedQuestionTopicLoadSpan(false);
                        duplicateEntity = provider.GetDuplicateEntity(frequentlyAskedQuestionTopic, loadSpan);
                    }
                    // A match aborts the save with the Label as a parameter; the throw lands in
                    // the catch below, which rolls the transaction back.
                    if (duplicateEntity != null)
                    {
                        DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
                        exception.Parameters.Add("Label", frequentlyAskedQuestionTopic.Label.ToString());
                        throw exception;
                    }

                    // =====================================================
                    // CHECK/UPDATE POSITION
                    // -----------------------------------------------------
                    if ((frequentlyAskedQuestionTopic.IsNew &&
                        frequentlyAskedQuestionTopic.Position <= savedTopicsCollection.Count) ||
                        (!frequentlyAskedQuestionTopic.IsNew &&
                        frequentlyAskedQuestionTopic.LoadSpan.Position.State.Equals(LoadSpanState.Dirty)))
                    {
                        // A new topic reorders others only when its Position is at or below the
                        // current count, e.g. with 4 topics a new one at 2 shifts topics while one
                        // at 5 simply goes last; an existing topic reorders others only when its
                        // Position was changed.
                        UpdatePosition(frequentlyAskedQuestionTopic);
                    }

                    // =====================================================
                    // SAVE ENTITY
                    // -----------------------------------------------------
                    if (frequentlyAskedQuestionTopic.IsNew)
                    {
                        // Written after the other topics have been shifted, so the requested slot
                        // is already free.
                        provider.Insert(frequentlyAskedQuestionTopic);
                    }
                    else
                    {
                        provider.Update(frequentlyAskedQuestionTopic);
                    }
                }


                TransactionManager.ActiveTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only while a transaction is still active, then rethrows the original
                // exception unchanged.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }
                throw;
            }

            // Update all dirty Load Spans so they are flagged as Loaded.
            ServiceBase.UpdateDirtyLoadSpanStatuses(frequentlyAskedQuestionTopic.LoadSpan);
        }

        /// <summary>
        /// Inside one transaction: renumber the remaining topics, move this topic's FAQs to the
        /// empty topic, then delete its row; any exception rolls back all three.
        /// </summary>
        public static void Delete(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
        {
            // Safety checks.
            ServiceBase.ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");

            using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
            {
                TransactionManager.BeginTransaction();
                try
                {
                    // First reposition the outstanding topics after this one.
                    DeletePosition(frequentlyAskedQuestionTopic);

                    // Update all frequently asked questions in this topic to the "No Topic."
                    UpdateFaqsAfterDeletion(frequentlyAskedQuestionTopic);

                    // Now delete the entity.
                    provider.Delete(frequentlyAskedQuestionTopic);

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception exception)
                {
                    if (TransactionManager.InTransaction)
                    {
                        TransactionManager.ActiveTransaction.Rollback(exception);
                    }
                    throw;
                }
            }
        }
        
        #endregion

        #region [ Helper Methods - Private ]

        /// <summary>
        /// Shifts other topics by one to make room at saveTopic.Position, comparing it with where
        /// the topic sits now; the topic itself is not written here, Save writes it afterwards.
        /// </summary>
        private static void UpdatePosition(FrequentlyAskedQuestionTopic saveTopic)
        {
            using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
            {
                int existingPosition = 0;
                FrequentlyAskedQuestionTopicCollection allTopics =
                    FrequentlyAskedQuestionTopicCollectionService.Get(new FrequentlyAskedQuestionTopicLoadSpan(true));
                
                // Get the position the topic is currently in, if this is a new topic to save we force it to the end. 
                if (saveTopic.IsNew)
                {
                    // A new topic is treated as sitting one past the end, so any earlier Position
                    // counts as a move up. Example: with 4 topics, a new one at 2 gives
                    // existingPosition 5, and the topics at 2, 3 and 4 become 3, 4 and 5.
                    existingPosition = allTopics.Count + 1;
                }
                else
                {
                    // The stored position is read again from the provider, because
                    // saveTopic.Position already holds the requested value.
                    FrequentlyAskedQuestionTopic currentTopic = FrequentlyAskedQuestionTopicService
                        .Get(saveTopic.Identifier,
                             new FrequentlyAskedQuestionTopicLoadSpan(true));

                    existingPosition = currentTopic.Position;
                }
                
                // If the current position and desired position are the same there is no change.
                if (saveTopic.Position != existingPosition)
                {   
                    // Determine if the node is being moved up or down the tree and reposition accordingly.
                    if (saveTopic.Position < existingPosition)
                    {
                        // Moving up: topics from the target up to just before the old slot each
                        // move one place later. Example: moving from 5 to 2 turns 2, 3, 4 into 3,
                        // 4, 5, and the topic being saved takes 2.
                        foreach (FrequentlyAskedQuestionTopic tempTopic in allTopics)
                        {
                            if ((tempTopic.Identifier != saveTopic.Identifier) && 
                                (tempTopic.Position >= saveTopic.Position) && (tempTopic.Position < existingPosition))
                            {
                                tempTopic.Position = tempTopic.Position + 1;
                                provider.Update(tempTopic);
                            }
                        }
                    }
                    else
                    {
                        // Moving down: topics after the old slot up to and including the target
                        // each move one place earlier. Example: moving from 2 to 4 turns 3 and 4
                        // into 2 and 3.
                        foreach (FrequentlyAskedQuestionTopic tempTopic in allTopics)
                        {
                            if ((tempTopic.Identifier != saveTopic.Identifier) && 
                                (tempTopic.Position <= saveTopic.Position) && (tempTopic.Position > existingPosition))
                            {
                                tempTopic.Position = tempTopic.Position - 1;
                                provider.Update(tempTopic);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the gap left by a deleted topic: each topic with a higher Position drops by one,
        /// e.g. deleting position 3 of 5 turns 4 and 5 into 3 and 4. The deleted topic itself is
        /// left alone, since its Position is not greater than its own.
        /// </summary>
        private static void DeletePosition(FrequentlyAskedQuestionTopic deleteFaqTopic)
        {
            // Get all topics.
            FrequentlyAskedQuestionTopicCollection allTopics =
                FrequentlyAskedQuestionTopicCollectionService.Get( new FrequentlyAskedQuestionTopicLoadSpan(true) );

            using (FrequentlyAskedQuestionTopicProvider provider = new FrequentlyAskedQuestionTopicProvider())
            {
                foreach (FrequentlyAskedQuestionTopic tempTopic in allTopics)
                {
                    if (tempTopic.Position > deleteFaqTopic.Position)
                    {
                        tempTopic.Position = tempTopic.Position - 1;
                        provider.Update(tempTopic);
                    }
                }
            }
        }

        /// <summary>
        /// Reassigns every FAQ of the deleted topic to an empty topic instance, the "No Topic" of
        /// Delete's comment, placing them after the FAQs already there while keeping their relative
        /// order.
        /// </summary>
        private static void UpdateFaqsAfterDeletion(FrequentlyAskedQuestionTopic deleteFaqTopic)
        {
            FrequentlyAskedQuestionCollection faqsToChange =
                FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(true), deleteFaqTopic);
            // The FAQs already under the empty topic; their count is the offset added to each
            // moved FAQ's position.
            FrequentlyAskedQuestionCollection allFaqs =
                FrequentlyAskedQuestionCollectionService.Get(new FrequentlyAskedQuestionLoadSpan(true),
                                                             new FrequentlyAskedQuestionTopic());

            using (FrequentlyAskedQuestionProvider provider = new FrequentlyAskedQuestionProvider())
            {
                foreach (FrequentlyAskedQuestion tempFaq in faqsToChange)
                {
                    tempFaq.Topic = new FrequentlyAskedQuestionTopic();
                    // Example: with 3 FAQs already without a topic, a moved FAQ at position 2
                    // becomes 5. Convert.ToInt16 throws OverflowException if the sum exceeds
                    // 32767, and Delete's catch then rolls everything back.
                    tempFaq.Position = Convert.ToInt16(allFaqs.Count + tempFaq.Position);
                    provider.Update(tempFaq);
                }
            }
        }

        #endregion
    }
}
