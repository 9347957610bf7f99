/*
 * Reads, validates, writes and deletes ChangeSLAHistory records through a
 * ChangeSLAHistoryProvider, which each method creates and disposes inside one using block. Get
 * loads the record with the caller's load span, then fills its Owner through
 * SupportRepresentativeService when the span asked for the owner's properties. Save checks only
 * the fields whose span state is Dirty, requires CreatedDate, Entry and ChangeNumber on a new
 * record, inserts or updates, and then lets ServiceBase reset the dirty states.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services.Exceptions;

    public class ChangeSLAHistoryService : ServiceBase
    {
        #region Constructors
        /// <summary>
        /// The private constructor leaves only the static members usable, so callers never create
        /// an instance of this service.
        /// </summary>
        private ChangeSLAHistoryService()
        {

        }
        #endregion

        public static ChangeSLAHistory Get(int identifier,
            ChangeSLAHistoryLoadSpan loadSpan)
        {
            // The identifier and the span are checked before any provider is opened, so bad input
            // fails before storage is reached.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ChangeSLAHistory result = null;
            using (ChangeSLAHistoryProvider provider = new ChangeSLAHistoryProvider())
            {
                result = provider.Get(identifier, loadSpan);
            }

            // The owner is filled only when all three hold: the span marked it Loaded, it is an
            // existing record, and its properties were requested. Otherwise it is returned as the
            // provider built it.
            if (result.LoadSpan.Owner.State == LoadSpanState.Loaded &&
                !result.Owner.IsNew &&
                result.LoadSpan.Owner.LoadProperties)
            { SupportRepresentativeService.Fill(result.Owner); }


            return result;
        }

        #region Public methods
        internal static void Fill(ChangeSLAHistory changeSLAHistory)
        {
            ValidateEntity(changeSLAHistory, "changeSLAHistory");

            // A span that does not ask for properties turns Fill into a no-op, so callers may pass
            // any related entity without checking first.
            if (changeSLAHistory.LoadSpan.LoadProperties != true) { return; }

            using (ChangeSLAHistoryProvider provider = new ChangeSLAHistoryProvider())
            {
                provider.Fill(changeSLAHistory);
            }
        }

        public static void Save(ChangeSLAHistory changeSLAHistory)
        {
            ValidateEntity(changeSLAHistory, "changeSLAHistory", false);

            // When nothing is dirty there is nothing to write, so the method returns before
            // validation and opens no provider.
            if (changeSLAHistory.LoadSpan.IsDirty == false) { return; }

            #region Validate
            // On a new record, having a value means the field's span state is Dirty. An existing
            // record may leave such a field untouched and still be saved.
            if (changeSLAHistory.IsNew)
            {
                if (changeSLAHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeSLAHistory.CreatedDate"); }
            }
            if (changeSLAHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
            {
                // Both DateTime extremes are rejected, so a CreatedDate left at its default of
                // DateTime.MinValue cannot be stored.
                if (changeSLAHistory.CreatedDate == DateTime.MinValue ||
                    changeSLAHistory.CreatedDate == DateTime.MaxValue)
                { throw new ArgumentOutOfRangeException("changeSLAHistory.CreatedDate", changeSLAHistory.CreatedDate, Fenvolia.cSupport.Services.Properties.Resources.ValueOutOfRange); }
            }

            if (changeSLAHistory.IsNew)
            {
                if (changeSLAHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeSLAHistory.Entry"); }
            }
            // A set Entry must be neither null nor empty. Null raises ArgumentNullException and an
            // empty string raises ArgumentOutOfRangeException.
            if (changeSLAHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
            {
                if (changeSLAHistory.Entry == null)
                { throw new ArgumentNullException("changeSLAHistory.Entry", Fenvolia.cSupport.Services.Properties.Resources.ParameterCannotBeNull); }

                if (changeSLAHistory.Entry == String.Empty)
                { throw new ArgumentOutOfRangeException("changeSLAHistory.Entry", changeSLAHistory.Entry, Fenvolia.cSupport.Services.Properties.Resources.ValueOutOfRange); }
            }

            if (changeSLAHistory.IsNew)
            {
                if (changeSLAHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
                { throw new ArgumentException(Fenvolia.cSupport.Services.Properties.Resources.NoValueForRequiredField, "changeSLAHistory.IncidentNumber"); }
            }
            if (changeSLAHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
            {
                if (changeSLAHistory.ChangeNumber == null)
                { throw new ArgumentNullException("changeSLAHistory.ChangeNumber", Fenvolia.cSupport.Services.Properties.Resources.ParameterCannotBeNull); }

                if (changeSLAHistory.ChangeNumber == String.Empty)
                { throw new ArgumentOutOfRangeException("changeSLAHistory.IncidentNumber", changeSLAHistory.ChangeNumber, Fenvolia.cSupport.Services.Properties.Resources.ValueOutOfRange); }
            }
            #endregion

            using (ChangeSLAHistoryProvider provider = new ChangeSLAHistoryProvider())
            {
                // IsNew alone chooses between Insert and Update. The provider is disposed on
                // leaving the block even if either call throws.
                if (changeSLAHistory.IsNew)
                {
                    provider.Insert(changeSLAHistory);

                }
                else
                {
                    provider.Update(changeSLAHistory);
                }
            }

            // Dirty states are reset only after the write has returned, so a failed insert or
            // update leaves the span dirty.
            UpdateDirtyLoadSpanStatuses(changeSLAHistory.LoadSpan);
        }

        public static void Delete(ChangeSLAHistory changeSLAHistory)
        {
            // Delete does not look at the span's dirty state. It validates the entity and passes
            // it straight to the provider.
            ValidateEntity(changeSLAHistory, "changeSLAHistory");

            using (ChangeSLAHistoryProvider provider = new ChangeSLAHistoryProvider())
            {
                provider.Delete(changeSLAHistory);
            }
        }
        #endregion
    }
}
