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
	public class ProblemCorrespondenceHistory : ProblemCorrespondenceHistoryBase, IHistoryContainer
	{
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCorrespondenceHistory.</para>
		/// </summary>
		public ProblemCorrespondenceHistory() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemCorrespondenceHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCorrespondenceHistory(int identifier) 
				: base(identifier, new ProblemCorrespondenceHistoryLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCorrespondenceHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCorrespondenceHistory(int identifier, ProblemCorrespondenceHistoryLoadSpan problemCorrespondenceHistoryLoadSpan)
				: base(identifier, problemCorrespondenceHistoryLoadSpan)
		{ 
		}

		#endregion

        #region IHistoryy Interface Properties
        /// <summary>
        /// Correspondence rows always report CORRESPONDENCE, whatever was stored, so callers
        /// working through IHistoryContainer can tell them from audit and work entries.
        /// </summary>
        public int HistoryType
        {
            get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.CorrespondenceHistory; }
        }

        /// <summary>
        /// Correspondence carries no time worked. The getter always returns 0 and the setter
        /// ignores its value, so any time assigned is lost.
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
