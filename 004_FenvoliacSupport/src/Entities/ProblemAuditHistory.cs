using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the tProbHist_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemAuditHistory : ProblemAuditHistoryBase, IHistoryContainer
	{
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemAuditHistory.</para>
		/// </summary>
		public ProblemAuditHistory() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemAuditHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemAuditHistory(int identifier) 
				: base(identifier, new ProblemAuditHistoryLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemAuditHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemAuditHistory(int identifier, ProblemAuditHistoryLoadSpan problemAuditHistoryLoadSpan)
				: base(identifier, problemAuditHistoryLoadSpan)
		{ 
		}

		#endregion	
		
        #region IHistoryy Interface Properties
        /// <summary>
        /// Audit rows always report SYSTEM, whatever was stored, so callers working through
        /// IHistoryContainer can tell them apart from correspondence and work entries.
        /// </summary>
        public int HistoryType
        {
            get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory; }
        }

        /// <summary>
        /// Audit entries carry no time. The getter always returns 0 and the setter discards the
        /// value, so assigning time here has no effect.
        /// </summary>
        public int TimeWorked
        {
            get { return 0; }
            set { }
        }
        #endregion

		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
			// Defers entirely to the base.
			base.SetReadOnly();
		}
		#endregion
    }
}
