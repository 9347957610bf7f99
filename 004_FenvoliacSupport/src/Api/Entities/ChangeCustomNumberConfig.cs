/*
 * Defines the ChangeCustomNumberConfig data contract: an identifier, four boolean switches
 * (Enable, AutoGenerate, RequireOnSave, ReadOnlyOnceSaved) and a CustomLabel string. An explicit
 * operator copies these from the internal entity of the same name. Identifier is always copied.
 * Each switch and the label are copied only when their LoadSpan entry has Load set or a State
 * other than Loaded, so a skipped switch reaches clients as false and a skipped label as null.
 */
using System.Runtime.Serialization;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract( Namespace = "http://fenvolia.com/" )]
    public class ChangeCustomNumberConfig
    {
        private int _identifier;
        [DataMember] public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        /// <summary>
        /// Each of the four boolean members defaults to false, which is also what a client receives
        /// when the conversion skips that member.
        /// </summary>
        private bool _enable;
        [DataMember] public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }

        private bool _autoGenerate;
        [DataMember] public bool AutoGenerate
        {
            get { return _autoGenerate; }
            set { _autoGenerate = value; }
        }

        private bool _requireOnSave;
        [DataMember] public bool RequireOnSave
        {
            get { return _requireOnSave; }
            set { _requireOnSave = value; }
        }

        private bool _readOnlyOnceSaved;
        [DataMember] public bool ReadOnlyOnceSaved
        {
            get { return _readOnlyOnceSaved; }
            set { _readOnlyOnceSaved = value; }
        }

        /// <summary>
        /// Stays null when the conversion skips it.
        /// </summary>
        private string _customLabel;
        [DataMember] public string CustomLabel
        {
            get { return _customLabel; }
            set { _customLabel = value; }
        }

        /// <summary>
        /// The entity must be non-null, as Identifier and LoadSpan are read directly. For every
        /// non-identifier member the copy is skipped only when Load is false and State is exactly
        /// Loaded. For example, AutoGenerate with Load=false and State=Loaded arrives as false even
        /// if the entity holds true.
        /// </summary>
        public static explicit operator ChangeCustomNumberConfig(Fenvolia.cSupport.Entities.ChangeCustomNumberConfig changeCustomNumberConfigEntity)
        {
            ChangeCustomNumberConfig c = new ChangeCustomNumberConfig();

            // Copied without any load-span test.
            c.Identifier = changeCustomNumberConfigEntity.Identifier;
            if (changeCustomNumberConfigEntity.LoadSpan.Enable.Load || changeCustomNumberConfigEntity.LoadSpan.Enable.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.Enable = changeCustomNumberConfigEntity.Enable;
            if (changeCustomNumberConfigEntity.LoadSpan.AutoGenerate.Load || changeCustomNumberConfigEntity.LoadSpan.AutoGenerate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.AutoGenerate = changeCustomNumberConfigEntity.AutoGenerate;
            if (changeCustomNumberConfigEntity.LoadSpan.RequireOnSave.Load || changeCustomNumberConfigEntity.LoadSpan.RequireOnSave.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.RequireOnSave = changeCustomNumberConfigEntity.RequireOnSave;
            if (changeCustomNumberConfigEntity.LoadSpan.ReadOnlyOnceSaved.Load || changeCustomNumberConfigEntity.LoadSpan.ReadOnlyOnceSaved.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.ReadOnlyOnceSaved = changeCustomNumberConfigEntity.ReadOnlyOnceSaved;
            if (changeCustomNumberConfigEntity.LoadSpan.CustomLabel.Load || changeCustomNumberConfigEntity.LoadSpan.CustomLabel.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded)
                c.CustomLabel = changeCustomNumberConfigEntity.CustomLabel;

            return c;
        }
    }
}
