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
	public class ProblemWorkHistory : ProblemWorkHistoryBase, IHistoryContainer
	{
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemWorkHistory.</para>
		/// </summary>
		public ProblemWorkHistory() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemWorkHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemWorkHistory(int identifier) 
				: base(identifier, new ProblemWorkHistoryLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemWorkHistory based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemWorkHistory(int identifier, ProblemWorkHistoryLoadSpan problemWorkHistoryLoadSpan)
				: base(identifier, problemWorkHistoryLoadSpan)
		{ 
		}

		#endregion	

        #region IHistoryy Interface Properties
        /// <summary>
        /// Work rows always report INTERNALWORK. Unlike the audit and correspondence histories,
        /// this class declares no TimeWorked of its own.
        /// </summary>
        public int HistoryType
        {
            get { return (int)Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory; }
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

		#region ToString Method Override
		public override string ToString()
		{
			// Returns Entry unchanged and sets no load flags, so Entry must already be loaded.
			return this.Entry;
		}
		#endregion
    }
}
