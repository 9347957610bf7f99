using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the CustomProblemNumber_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemCustomNumberConfig : ProblemCustomNumberConfigBase, ICustomNumberConfig
    {
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNumberConfig.</para>
		/// </summary>
		public ProblemCustomNumberConfig() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNumberConfig based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNumberConfig(int identifier) 
				: base(identifier, new ProblemCustomNumberConfigLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemCustomNumberConfig based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemCustomNumberConfig(int identifier, ProblemCustomNumberConfigLoadSpan problemCustomNumberConfigLoadSpan)
				: base(identifier, problemCustomNumberConfigLoadSpan)
		{ 
		}

		#endregion	

        #region Public Properties

        /// <summary>
        /// True when the base load span reports any field as changed.
        /// </summary>
        public bool IsLoadSpanDirty
        { 
            get
            {
                return base.LoadSpan.IsDirty;
            }
        }

        /// <summary>
        /// Checks only SequenceEnd, so a caller can detect a change to the sequence end even when
        /// other fields are untouched.
        /// </summary>
        public bool IsSeqEndLoadSpanDirty
        { 
            get
            {
                return base.LoadSpan.SequenceEnd.State == LoadSpanState.Dirty;
            }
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
