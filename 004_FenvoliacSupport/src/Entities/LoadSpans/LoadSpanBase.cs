/*
 * Abstract root for entity load spans. It passes the optional parent span down to LoadSpanElement
 * and, when asked to load everything, marks itself loaded and then has the concrete span set all
 * its property flags.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public abstract class LoadSpanBase : LoadSpanElement
    {
        #region Constructors

        protected LoadSpanBase(Boolean loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(instantiatingLoadSpan)
        {
            //Note: it is important (dirty state tracking) that this.Load is true BEFORE LoadAllProperties is called
            if (loadAllProperties)
            {
                this.Load = true;
                // LoadAllProperties runs from this constructor, so a derived override executes
                // before the derived constructor body; the generated overrides touch only lazily
                // created properties.
                this.LoadAllProperties();
            }
        }

        #endregion

        #region Overrides / Overloads

        public abstract void LoadAllProperties();

        public override bool Load
        {
            get
            {
                return base.Load;
            }
            set
            {
                // Forwards to LoadSpanElement, which passes a true value up to the parent span.
                base.Load = value;
            }
        }

        #endregion
    }
}
