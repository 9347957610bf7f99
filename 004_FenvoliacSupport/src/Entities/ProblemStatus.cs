using System;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// <para>Entity class which represents the persistence object for the ProblemStatus_ table.</para>
	/// <para>Created by: Fenvolia.Orm.Entity v2.0.4.14</para>
	/// </summary>
	/// <remarks>Add custom code to this file.</remarks>
	[Serializable]
	public class ProblemStatus : ProblemStatusBase, IStatus
    {
		#region Constructors
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemStatus.</para>
		/// </summary>
		public ProblemStatus() : 
				base(0) 
		{
		}
	
		/// <summary>
		/// <para>Initializes a new instance of ProblemStatus based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemStatus(int identifier) 
				: base(identifier, new ProblemStatusLoadSpan(false))
		{ 
		}
		
		/// <summary>
		/// <para>Initializes a new instance of ProblemStatus based upon passed values for each
		///		of the required fields (not null and no default value) of the database table.
		/// </para>
		/// </summary>
		public ProblemStatus(int identifier, ProblemStatusLoadSpan problemStatusLoadSpan)
				: base(identifier, problemStatusLoadSpan)
		{ 
		}

		#endregion	
		
		#region Operator Overloads
        /// <summary>
        /// Type is passed through int, so the mapping relies on both enums sharing the same numeric
        /// values, not the same names. A null record throws when Identifier is read.
        /// </summary>
        public static explicit operator ProblemStatus(cSupport.WebServices.Entities.ProblemStatus webServiceProblemStatus)
        {
            ProblemStatus problemStatus = new ProblemStatus(webServiceProblemStatus.Identifier);

            problemStatus.Label = webServiceProblemStatus.Label;
            problemStatus.Position = webServiceProblemStatus.Position;
            problemStatus.EudLabel = webServiceProblemStatus.EudLabel;
            problemStatus.Type = (ProblemStatusTypes)(int)webServiceProblemStatus.Type;

            return problemStatus;
        }
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Sets all properties and collections to a ReadOnly state.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
		}
		#endregion

		#region ToString Method Override
		public override string ToString()
		{
            // Marks Label and Type for loading before they are read below. Keep this order.
            this.LoadSpan.Label.Load = true;
            this.LoadSpan.Type.Load = true;
            
            // Compares the trimmed, lower-cased label with the lower-cased type name. A label
            // "Closed " with type Closed returns "Closed " as stored. "Awaiting" with type Open
            // returns "Awaiting (Open)". A null Label throws.
            if (this.Label.ToLower().Trim() == this.Type.ToString().ToLower())
                return this.Label;
            else
                return this.Label + " (" + this.Type.ToString() + ")";
		}
		#endregion
        #region Public Properties
        /// <summary>
        /// Enum name of Type, or its number when the value is unnamed.
        /// </summary>
        public string TypeLabel
        {
            get
            {
                return this.Type.ToString();
            }
        }

        /// <summary>
        /// Uses the same rule as ToString but sets no load flags, so Label and Type must already be
        /// loaded.
        /// </summary>
        public string Display
        {
            get
            {
                // Starts empty, but both branches replace it.
                string Value = string.Empty;

                if (this.Label.ToLower().Trim() == this.Type.ToString().ToLower())
                    Value = this.Label;
                else
                    Value = this.Label + " (" + this.Type.ToString() + ")";

                return Value;
            }
        }
        #endregion
    }
}
