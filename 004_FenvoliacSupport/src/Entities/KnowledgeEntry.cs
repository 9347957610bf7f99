/*
 * Extends the knowledge entry entity with lazily loaded feedback and usefulness data, and with
 * vote statistics cached in private fields. Reading Feedback or Usefulness on a saved entry whose
 * span is still Blank marks the span for loading and calls KnowledgeEntryService.Fill.
 * AverageRating and TotalVotes come from the feedback ratings; they are recomputed after the
 * collection is replaced, or after its insert, remove or clear events. The three usefulness
 * statistics instead query all usefulness records through
 * KnowledgeEntryUsefulnessCollectionService, keep those pointing at this entry's Identifier, and
 * cache the result.
 */
using System;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
  public class KnowledgeEntry : KnowledgeEntryBase
  {
    /// <summary>
    /// Backing collection for Feedback; created empty on first read when nothing was loaded.
    /// </summary>
    private KnowledgeEntryFeedbackCollection feedback;
    /// <summary>
    /// Cache flags: when true, the matching value field below holds a computed result. The setter
    /// and the collection handlers clear the two feedback flags; no code here clears the three
    /// usefulness flags.
    /// </summary>
    private bool averageCalculated;
    private bool votesCalculated;
    private double averageRating;
    private int totalVotes;
    private KnowledgeEntryUsefulness usefulness;
    private bool usefulnessAverageCalculated;
    private bool usefulnessTotalVotesCalculated;
    private bool usefulnessPostiveVotesCalculated;
    private double usefulnessAverageRating;
    private int usefulnessTotalVotes;
    private int usefulnessPostiveVotes;

    /// <summary>
    /// Hides the generated Feedback so the entity can attach change handlers and share its load
    /// span with the collection.
    /// </summary>
    public new KnowledgeEntryFeedbackCollection Feedback
    {
      get
      {
        // New entries and entries that are loading skip the fetch: a new entry has nothing stored,
        // and a loading entry is being filled already.
        if (!IsLoading && !IsNew)
        {
          if (LoadSpan.Feedback.State == LoadSpanState.Blank)
          {
            // The lazy load is logged only when the caller had not asked for Feedback in the span;
            // the flag is then set so Fill fetches it.
            if (!LoadSpan.Feedback.Load)
            {
              LogLazyLoad();
              LoadSpan.Feedback.Load = true;
            }

            // lazy loaded
            Fenvolia.cSupport.Services.KnowledgeEntryService.Fill(this);
          }
        }

        // Reached for a new entry or when Fill assigned nothing, so an empty collection is
        // returned instead of null.
        if (feedback == null)
        {
          feedback = new KnowledgeEntryFeedbackCollection();
          // Any insert, removal or clear invalidates the cached average and vote count.
          feedback.Cleared += new Fenvolia.cSupport.Entities.Collections.CollectionClearedDelegate(feedback_Cleared);
          feedback.Inserted += new Fenvolia.cSupport.Entities.Collections.CollectionChangedDelegate(feedback_Inserted);
          feedback.Removed += new Fenvolia.cSupport.Entities.Collections.CollectionChangedDelegate(feedback_Removed);

          // Folds the new collection's span into the entity's span and then makes the collection
          // use the entity's span object, so both track one state.
          LoadSpan.Feedback.Merge(feedback.LoadSpan);
          feedback.LoadSpan = LoadSpan.Feedback;
          // Items can't be edited through the collection; read-only for the whole collection
          // follows the entity.
          feedback.IsListItemsReadOnly = true;
          if (IsReadOnly)
          {
            feedback.IsReadOnly = true;
          }
        }

        return feedback;
      }
      set
      {
        // Runs first, before the span state or the field changes.
        VerifyIsEditable();

        KnowledgeEntryFeedbackCollection variableValue = value;
        // A value assigned by the loader marks the span Loaded. A value assigned by a caller marks
        // it Dirty when nothing was loaded yet or the reference differs, so assigning the same
        // loaded collection again keeps its state.
        if (IsLoading)
        {
          LoadSpan.Feedback.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if ((LoadSpan.Feedback.State == LoadSpanState.Blank) || feedback != variableValue)
          {
            LoadSpan.Feedback.SetState(LoadSpanState.Dirty);
          }
        }
        feedback = variableValue;
        // Both statistics depend on the collection, so both caches are dropped.
        averageCalculated = false;
        votesCalculated = false;

        if (feedback != null)
        {
          feedback.Cleared += new Fenvolia.cSupport.Entities.Collections.CollectionClearedDelegate(feedback_Cleared);
          feedback.Inserted += new Fenvolia.cSupport.Entities.Collections.CollectionChangedDelegate(feedback_Inserted);
          feedback.Removed += new Fenvolia.cSupport.Entities.Collections.CollectionChangedDelegate(feedback_Removed);
          // A collection that already shares this span is not merged into itself.
          if (feedback.LoadSpan != LoadSpan.Feedback)
          {
            LoadSpan.Feedback.Merge(feedback.LoadSpan);
            feedback.LoadSpan = LoadSpan.Feedback;
          }
          feedback.IsListItemsReadOnly = true;
          if (IsReadOnly)
          {
            feedback.IsReadOnly = true;
          }
        }
      }
    }

    /// <summary>
    /// Each of the three handlers only invalidates the two feedback caches; the next read
    /// recomputes them.
    /// </summary>
    void feedback_Removed(int index, object value)
    {
      averageCalculated = false;
      votesCalculated = false;
    }

    void feedback_Inserted(int index, object value)
    {
      averageCalculated = false;
      votesCalculated = false;
    }

    void feedback_Cleared()
    {
      averageCalculated = false;
      votesCalculated = false;
    }

    /// <summary>
    /// Mean of the nonzero ratings, where zero counts as no rating. For example, ratings 4, 0 and 2
    /// give 2 ratings totalling 6, so the average is 3.0.
    /// </summary>
    public double AverageRating
    {
      get
      {
        if (averageCalculated)
          return averageRating;

        // The flag is set before iterating; reading Feedback here may trigger the lazy Fill.
        averageCalculated = true;
        int numberOfRatings = 0;
        int ratingTotal = 0;
        foreach (KnowledgeEntryFeedback feedback in Feedback)
        {
          if (feedback.Rating != 0)
          {
            numberOfRatings += 1;
            ratingTotal += feedback.Rating;
          }
        }

        // When no feedback is rated, the result is 0 instead of a division by zero.
        if (numberOfRatings == 0)
        {
          averageRating = 0;
          return averageRating;
        }

        averageRating = ((double)ratingTotal) / ((double)numberOfRatings);
        return averageRating;
      }
    }

    /// <summary>
    /// Counts feedback with a nonzero rating, the same set that AverageRating divides by.
    /// </summary>
    public int TotalVotes
    {
      get
      {
        if (votesCalculated)
          return totalVotes;

        votesCalculated = true;
        totalVotes = 0;
        foreach (KnowledgeEntryFeedback feedback in Feedback)
        {

          if (feedback.Rating != 0)
          {
            totalVotes += 1;
          }
        }

        return totalVotes;
      }
    }

    /// <summary>
    /// Lazy-loads like Feedback, but its fallback is a new usefulness object, with no handlers or
    /// span sharing set up.
    /// </summary>
    public KnowledgeEntryUsefulness Usefulness
    {
      get
      {
        if (!IsLoading && !IsNew)
        {
          if (LoadSpan.Usefulness.State == LoadSpanState.Blank)
          {
            if (!LoadSpan.Usefulness.Load)
            {
              LogLazyLoad();
              LoadSpan.Usefulness.Load = true;
            }

            // lazy loaded
            Fenvolia.cSupport.Services.KnowledgeEntryService.Fill(this);
          }
        }

        if (usefulness == null)
        {
          usefulness = new KnowledgeEntryUsefulness();
        }

        return usefulness;
      }
      set
      {
        // Uses the same state rules as the Feedback setter. No cache is reset here, so usefulness
        // statistics already computed stay as they are.
        VerifyIsEditable();

        KnowledgeEntryUsefulness variableValue = value;
        if (IsLoading)
        {
          LoadSpan.Usefulness.SetState(LoadSpanState.Loaded);
        }
        else
        {
          if ((LoadSpan.Usefulness.State == LoadSpanState.Blank) || usefulness != variableValue)
          {
            LoadSpan.Usefulness.SetState(LoadSpanState.Dirty);
          }
        }
        usefulness = variableValue;
      }
    }

    /// <summary>
    /// Loads all usefulness records with only KnowledgeEntry and IsUseful requested. It then counts
    /// the records for this entry's Identifier that are marked useful or not useful; records with
    /// neither flag are left out.
    /// </summary>
    public int UsefulnessTotalVotes
    {
      get
      {
        if (usefulnessTotalVotesCalculated)
          return usefulnessTotalVotes;

        // Cached after the first read for the life of the object.
        usefulnessTotalVotesCalculated = true;
        KnowledgeEntryUsefulnessLoadSpan loadSpan = new KnowledgeEntryUsefulnessLoadSpan(false);
        loadSpan.KnowledgeEntry.Load = true;
        loadSpan.IsUseful.Load = true;
        KnowledgeEntryUsefulnessCollection usefulness = KnowledgeEntryUsefulnessCollectionService.Get(loadSpan);
        foreach (KnowledgeEntryUsefulness item in usefulness)
        {
          if (item.KnowledgeEntry.Identifier == Identifier)
          {
            if (item.IsUseful || item.IsNotUseful)
            {
              usefulnessTotalVotes += 1;
            }
          }
        }

        return usefulnessTotalVotes;
      }
    }

    /// <summary>
    /// Runs the same query as UsefulnessTotalVotes, counting only the records for this entry that
    /// are marked useful.
    /// </summary>
    public int UsefulnessPositiveVotes
    {
      get
      {
        if (usefulnessPostiveVotesCalculated)
          return usefulnessPostiveVotes;

        usefulnessPostiveVotesCalculated = true;
        KnowledgeEntryUsefulnessLoadSpan loadSpan = new KnowledgeEntryUsefulnessLoadSpan(false);
        loadSpan.KnowledgeEntry.Load = true;
        loadSpan.IsUseful.Load = true;
        KnowledgeEntryUsefulnessCollection usefulness = KnowledgeEntryUsefulnessCollectionService.Get(loadSpan);
        foreach (KnowledgeEntryUsefulness item in usefulness)
        {
          if (item.KnowledgeEntry.Identifier == Identifier)
          {
            if (item.IsUseful)
            {
              usefulnessPostiveVotes += 1;
            }
          }
        }

        return usefulnessPostiveVotes;
      }
    }

    /// <summary>
    /// Percentage of useful votes among all useful or not-useful votes for this entry. For example,
    /// 3 useful out of 4 votes gives 75.0; with no votes the result is 0.
    /// </summary>
    public double UsefulnessAverageRating
    {
      get
      {
        if (usefulnessAverageCalculated)
          return usefulnessAverageRating;

        usefulnessAverageCalculated = true;
        // Counts locally rather than reusing UsefulnessTotalVotes and UsefulnessPositiveVotes, so
        // it runs its own query even when those have been read.
        int totalVotes = 0;
        int positiveVotes = 0;
        KnowledgeEntryUsefulnessLoadSpan loadSpan = new KnowledgeEntryUsefulnessLoadSpan(false);
        loadSpan.KnowledgeEntry.Load = true;
        loadSpan.IsUseful.Load = true;
        KnowledgeEntryUsefulnessCollection usefulness = KnowledgeEntryUsefulnessCollectionService.Get(loadSpan);
        foreach (KnowledgeEntryUsefulness item in usefulness)
        {
          if (item.KnowledgeEntry.Identifier == Identifier)
          {
            if (item.IsUseful || item.IsNotUseful)
            {
              totalVotes++;
            }

            if (item.IsUseful) // It has been voted as useful
            {
              positiveVotes++;
            }
          }
        }

        if (totalVotes == 0)
        {
          usefulnessAverageRating = 0;
          return usefulnessAverageRating;
        }

        usefulnessAverageRating = ((double)positiveVotes) / ((double)totalVotes) * 100;
        return usefulnessAverageRating;
      }
    }

    #region Construction
    public KnowledgeEntry() : base(0)
    {
    }

    /// <summary>
    /// Built with loadAllProperties false, so nothing is requested up front.
    /// </summary>
    public KnowledgeEntry(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.KnowledgeEntryLoadSpan(false))
    {
    }

    public KnowledgeEntry(int identifier, KnowledgeEntryLoadSpan knowledgeEntryLoadSpan)
      : base(identifier, knowledgeEntryLoadSpan)
    {
    }
    #endregion

    #region Casting
    /// <summary>
    /// Copies the text fields and Number. Category becomes a reference by identifier, with a span
    /// that requests each listed category field.
    /// </summary>
    public static explicit operator KnowledgeEntry(Fenvolia.cSupport.WebServices.Entities.KnowledgeEntry webServiceKnowledgeEntry)
    {
      KnowledgeEntry knowledgeEntry = new KnowledgeEntry(webServiceKnowledgeEntry.Identifier);
      knowledgeEntry.Problem = webServiceKnowledgeEntry.Problem;
      knowledgeEntry.Resolution = webServiceKnowledgeEntry.Resolution;
      knowledgeEntry.Number = webServiceKnowledgeEntry.Number;
      knowledgeEntry.ErrorMessage = webServiceKnowledgeEntry.ErrorMessage;
      knowledgeEntry.SolutionSteps = webServiceKnowledgeEntry.SolutionSteps;
      knowledgeEntry.Cause = webServiceKnowledgeEntry.Cause;

      // A missing category, or an identifier of 0 or below, leaves Category unset.
      if (webServiceKnowledgeEntry.Category != null && webServiceKnowledgeEntry.Category.Identifier > 0)
      {
        CategoryLoadSpan loadSpan = new CategoryLoadSpan(false);
        loadSpan.Guid.Load = true;
        loadSpan.Entry.Load = true;
        loadSpan.Level.Load = true;
        loadSpan.HasChildren.Load = true;
        loadSpan.CallScript.Load = true;
        loadSpan.CustomFieldCollectionIdentifier.Load = true;
        loadSpan.AvailableToCustomers.Load = true;
        loadSpan.SlaID.Load = true;
        loadSpan.Parent.Load = true;

        knowledgeEntry.Category = new Category(webServiceKnowledgeEntry.Category.Identifier, loadSpan);
      }

      return knowledgeEntry;
    }

    #endregion

    internal override void SetReadOnly()
    {
      base.SetReadOnly();
    }
  }
}
