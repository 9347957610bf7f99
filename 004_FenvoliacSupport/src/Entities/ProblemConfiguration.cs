using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the cSync_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemConfiguration : ProblemConfigurationBase
	{
        #region Private Instance Variables
        /// <summary>
        /// Internal, with no setter on the property below, so only code in this assembly can turn
        /// custom-number mode on. It defaults to false.
        /// </summary>
        internal bool customNumberEnabled;
        #endregion

        #region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemConfiguration.</para>
		/// </summary>
		public ProblemConfiguration() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemConfiguration based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemConfiguration(int identifier) 
				: base(identifier, new ProblemConfigurationLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemConfiguration based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemConfiguration(int identifier, ProblemConfigurationLoadSpan problemConfigurationLoadSpan)
				: base(identifier, problemConfigurationLoadSpan)
		{ 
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

        /// <summary>
        /// <para>Track if in CustomNumber mode.</para>
        /// </summary>
        /// <returns>CustomNumberEnabled.</returns>
        public bool CustomNumberEnabled
        {
            // Read-only view of customNumberEnabled. It is a plain field outside the base
            // properties, and this class's SetReadOnly adds nothing for it.
            get
            {
                return this.customNumberEnabled;
            }
        }
    }
}
