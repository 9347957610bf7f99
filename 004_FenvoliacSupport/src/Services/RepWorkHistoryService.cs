using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;


using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	///  Contains behaviors used to obtain and persist <see cref="RepWorkHistory"/> instances.
	/// </summary>
	public class RepWorkHistoryService : ServiceBase
	{
    #region Constructors...

    /// <summary>
    /// Prevents a default instance of the <see cref="RepWorkHistoryService"/> class from being created.
    /// </summary>
		private RepWorkHistoryService()
		{
		}

    #endregion

		#region Get Methods...
		
    
		/// <summary>
		/// Retrieves an instance of <see cref="RepWorkHistory"/> from the data store.
    /// </summary>
		/// <param name="identifier">
    /// An <see cref="int"/> containing the identifier of the work history record to retrieve.
    /// </param>
		/// <param name="loadSpan">
    /// A <see cref="RepWorkHistoryLoadSpan"/> indicating the properties of the <see cref="RepWorkHistory"/> to load.
    /// </param>
		/// <returns>
    /// An instance of <see cref="RepWorkHistory"/> that represents the request.
    /// </returns>
		public static RepWorkHistory Get(int identifier, RepWorkHistoryLoadSpan loadSpan)
		{
			// Validate the input parameters...
			ValidateIdentifier(identifier);
      // Both checks run before any provider is opened.
      ValidateLoadSpan(loadSpan, "loadSpan");

			RepWorkHistory repWorkHistory = null;

			// Fetch the work history record...
			using (RepWorkHistoryProvider provider = new RepWorkHistoryProvider())
			{
				// The provider is disposed here; each Fill call below opens its own provider
				// instead of sharing this one.
				repWorkHistory = provider.Get(identifier, loadSpan);
			}

      // Load the owner...
      if (repWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded &&
          !repWorkHistory.Owner.IsNew && repWorkHistory.LoadSpan.Owner.LoadProperties)
      {
        // Owner properties are fetched only when the span loaded the owner, the owner is not new,
        // and its span asks for properties. Otherwise the owner stays as the provider returned it.
        SupportRepresentativeService.Fill(repWorkHistory.Owner);
      }

			// Load the owner group identifier...
			if (repWorkHistory.LoadSpan.OwnerGroupIdentifier.State == LoadSpanState.Loaded &&
					!repWorkHistory.OwnerGroupIdentifier.IsNew && repWorkHistory.LoadSpan.OwnerGroupIdentifier.LoadProperties)
			{
				// The same three conditions apply, checked against the group's own span.
				GroupService.Fill(repWorkHistory.OwnerGroupIdentifier);
			}

			return repWorkHistory;
		}

		#endregion

		#region Fill Methods...

		/// <summary>
		/// Fills the properties of the specified <see cref="RepWorkHistory"/> instance.
		/// </summary>
		/// <param name="repWorkHistory">
		/// The <see cref="RepWorkHistory"/> to fill.
		/// </param>
		internal static void Fill(RepWorkHistory repWorkHistory)
		{
			// Validate the parameters...
			ValidateEntity(repWorkHistory, "repWorkHistory");

			// Should we continue?
			if (repWorkHistory.LoadSpan.LoadProperties)
			{
				// When the span asks for no properties, no provider is opened and the instance is
				// left unchanged.
				using (RepWorkHistoryProvider provider = new RepWorkHistoryProvider())
				{
					provider.Fill(repWorkHistory);
				}
			}
		}

		#endregion
	}
}
