using System;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// The Entity Object used to represent a FAQAuditHistory
	/// </summary>
	/// <remarks>
	/// Inherits Generated Entity layer class.
	/// </remarks>
	public class FAQAuditHistory : FAQAuditHistoryBase, IHistoryContainer
	{
		#region "  Constructors  "

		/// <summary>
		/// Simple no-arg Constructor.
		/// </summary>
		public FAQAuditHistory() : base(0) {}

		/// <summary>
		/// Construct a new FAQAuditHistory with the specified identifier.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		public FAQAuditHistory(int identifier) : base(identifier, new LoadSpans.FAQAuditHistoryLoadSpan(false)) {}

		/// <summary>
		/// Construct a new FAQAuditHistory providing an identifier and an entity load span.
		/// </summary>
		/// <param name="identifier">identifier of the existing entity.</param>
		/// <param name="fAQAuditHistoryLoadSpan"></param>
		public FAQAuditHistory(int identifier, FAQAuditHistoryLoadSpan fAQAuditHistoryLoadSpan) : base(identifier, fAQAuditHistoryLoadSpan) {}
		#endregion

		#region IHistoryContainer Members

		/// <summary>
		/// Gets the history type of this object instance.
		/// </summary>
		/// <returns>The history type of this object instance.</returns>
		/// <remarks>
		/// The value that this property returns comes from the HistoryType table in the database.
		/// </remarks>
		public int HistoryType
		{
			// Returns the same value for every instance, whatever the identifier or load state.
			get { return 1; }
		}

		/// <summary>
		/// The amount of hours worked response associated with an activity.
		/// </summary>
		/// <returns>Requested value.</returns>
		public int TimeWorked
		{
			get
			{
				// Always 0. The setter below discards the value, so assignments through
				// IHistoryContainer have no effect.
				return 0;
			}
			set
			{
			}
		}

		#endregion

		/// <summary>
		/// Nothing beyond the base lock. Owner and FAQEntry are locked in
		/// FAQAuditHistoryBase.SetReadOnly.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

			/* This is a hook to allow FAQAuditHistory to contain sets of read-only children (only done when explicitly required). */
		}
	}
}
