/*
 * Describes which fields of an email message condition to load, adding a DisplayName property to
 * the generated span. Requesting DisplayName pulls in Field, Matching and Value through its
 * LoadSetTrue handler. DisplayName also takes part in LoadProperties, IsDirty, Merge and
 * LoadAllProperties alongside the generated fields.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class EmailMessageConditionLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.EmailMessageConditionLoadSpanBase
    {
        #region - Public Members -
        public EmailMessageConditionLoadSpan() : this(false, null)
        {
        }

        public EmailMessageConditionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
        }

        internal EmailMessageConditionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Copy constructor: the base copies the generated flags, and DisplayName's flag is copied
        /// here.
        /// </summary>
        internal EmailMessageConditionLoadSpan(EmailMessageConditionLoadSpan loadSpan) : base(loadSpan)
        {
            DisplayName.Load = loadSpan.DisplayName.Load;
        }
        #endregion

        #region - Properties -

        /// <summary>
        /// Created on first access and hooked to DisplayName_LoadSetTrue.
        /// </summary>
        public LoadSpanProperty DisplayName
        {
            get
            {
                if (displayName == null)
                {
                    displayName = new LoadSpanProperty(this);
                    displayName.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(DisplayName_LoadSetTrue);
                }
                return displayName;
            }
        }

        private LoadSpanProperty displayName;

        #endregion

        #region - Internal Members -
        internal override bool LoadProperties
        {
            get
            {
                return
                    base.LoadProperties ||
                    DisplayName.Load;

            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any generated field or DisplayName is in the Dirty state.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    base.IsBaseDirty ||
                        (DisplayName.State.Equals(LoadSpanState.Dirty));
            }
        }
        private bool IsBaseDirty
        {
            get { return true; }
        }
        /// <summary>
        /// Runs the generated merge, which ORs each generated flag and takes the other span's
        /// states, then takes the other span's DisplayName state.
        /// </summary>
        internal override void Merge(EmailMessageConditionLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            DisplayName.SetState(loadSpan.DisplayName.State);
        }

        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            DisplayName.Load = true;
        }

        /// <summary>
        /// Requesting the display name also requests Field, Matching and Value, the three flags set
        /// here.
        /// </summary>
        void DisplayName_LoadSetTrue()
        {
            Field.Load = true;
            Matching.Load = true;
            Value.Load = true;
        }
        #endregion
    }
}
