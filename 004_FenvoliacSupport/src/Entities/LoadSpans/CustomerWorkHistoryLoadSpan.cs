/*
 * Customer work history span that adds nothing to its generated base: constructors forward to the
 * base, and LoadProperties, IsDirty, Merge and LoadAllProperties return or call the generated
 * results unchanged. The generated base's Merge takes this concrete type as its argument.
 */
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class CustomerWorkHistoryLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.CustomerWorkHistoryLoadSpanBase
    {
        #region - Public Members -
        public CustomerWorkHistoryLoadSpan() : this(false, null)
        {
        }

        public CustomerWorkHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
        }

        internal CustomerWorkHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor; the generated base copies the flags and clones Owner when the source
        /// requested it.
        /// </summary>
        internal CustomerWorkHistoryLoadSpan(CustomerWorkHistoryLoadSpan loadSpan) : base(loadSpan)
        {
        }
        #endregion

        #region - Properties -
        #endregion

        #region - Internal Members -
        internal override bool LoadProperties
        {
            get
            {
                return
                    base.LoadProperties;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True only when a generated property is Dirty, as reported by the base's IsBaseDirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    base.IsBaseDirty;
            }
        }
        private bool IsBaseDirty
        {
            get { return true; }
        }
        internal override void Merge(CustomerWorkHistoryLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();
        }
        #endregion
    }
}
