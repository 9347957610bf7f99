using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Philosophy:  Don't pay for expensive operations you don't use.
    /// All database reads are deferred until the value is requested.  All 
    /// database writes are cached until Save is called so the logical Save operation
    /// can be a single database call.
    /// </summary>
    public class RepGoal : RepGoalBase
    {
        #region Load state by LoadState...

        /// <summary>
        /// Constructor for new rep goal
        /// </summary>
        public RepGoal()
            : base(0)
        {
            
        }

        /// <summary>
        /// Constructor for existing rep goal
        /// </summary>
        /// <param name="identifier"></param>
        public RepGoal(int identifier)
            : base(identifier, new RepGoalLoadSpan(false))
        {
        }

        /// <summary>
        /// Constructor for existing rep goal
        /// </summary>
        /// <param name="identifier"></param>
        public RepGoal(int identifier, RepGoalLoadSpan repGoalLoadSpan)
            : base(identifier, repGoalLoadSpan)
        {
        }
       


        #endregion

        #region Support for Read Only

        /// <summary>
        /// Only delegates to the base. Read-only handling for any member added to this class would
        /// belong here.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        #endregion
       
    }
}
