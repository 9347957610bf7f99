/*
 * Defines the ChangeStatus data contract, which has an identifier, a label, a position and a
 * ChangeStatusTypes value. An explicit operator fills it from the internal entity. It copies
 * Identifier every time, and copies each other member only when its LoadSpan entry has Load set or
 * its State is not Loaded.
 */
using System;
using System.Runtime.Serialization;

using EntityLoaderState = Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState;

namespace Fenvolia.cSupport.Api.Entities
{
    [DataContract(Namespace="http://fenvolia.com/")]
    public class ChangeStatus
    {
        private int _identifier;
        [DataMember]
        public int Identifier
        {
            get { return _identifier; }
            set { _identifier = value; }
        }

        private string _label;
        [DataMember]
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        private int _position;
        [DataMember]
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Converted from the entity's type through int, so the internal and API enums must keep
        /// matching numeric values.
        /// </summary>
        private ChangeStatusTypes _type;
        [DataMember]
        public ChangeStatusTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// A member is skipped only when its entry has Load false and State equal to Loaded. In
        /// that case Label stays null, Position stays 0 and Type stays at the enum's zero value.
        /// The entity must be non-null.
        /// </summary>
        public static explicit operator ChangeStatus(Fenvolia.cSupport.Entities.ChangeStatus changeStatusEntity)
        {
            ChangeStatus c = new ChangeStatus();

            c.Identifier = changeStatusEntity.Identifier;

            if (changeStatusEntity.LoadSpan.Label.Load || changeStatusEntity.LoadSpan.Label.State != EntityLoaderState.Loaded)
                c.Label = changeStatusEntity.Label;
            if (changeStatusEntity.LoadSpan.Position.Load || changeStatusEntity.LoadSpan.Position.State != EntityLoaderState.Loaded)
                c.Position = changeStatusEntity.Position;
            if (changeStatusEntity.LoadSpan.Type.Load || changeStatusEntity.LoadSpan.Type.State != EntityLoaderState.Loaded)
                c.Type = (ChangeStatusTypes)(int)changeStatusEntity.Type;

            return c;
        }
    }
}
