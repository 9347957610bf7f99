/*
 * Wraps an IApprover entity so it can sit in an approval cycle's approver list together with an
 * ordering number. The constructor rejects a null entity, an identifier of zero or below, and an
 * entity without a load span. Entity is therefore set once, from a validated value. Identity comes
 * from the wrapped entity: two approvers are equal when their entities have the same runtime type
 * and identifier, and ==, Equals and GetHashCode all follow that rule. The load span is either
 * handed in through SetLoadSpan or created on first read.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Approver wraps an approver entity together with its sequence in an approval cycle.
    /// </summary>
    public class Approver : IEntity
    {
        /// <summary>
        /// Null until SetLoadSpan runs or LoadSpan is first read.
        /// </summary>
        private ApproverLoadSpan loadSpan;

        #region Constructors
        public Approver(IApprover approverEntity)
        {
            ValidateApproverEntity(approverEntity);

            Entity = approverEntity;
        }

        #region Methods

        internal void SetLoadSpan(ApproverLoadSpan loadSpan)
        {
            if (loadSpan == null)
            {
                throw new ArgumentNullException("loadSpan");
            }

            this.loadSpan = loadSpan;
        }

        #endregion

        #endregion

        #region Properties

        public LoadSpans.ApproverLoadSpan LoadSpan
        {
            get
            {
                // With no span set, a new ApproverLoadSpan(false) is created once and reused on
                // later reads. A span assigned afterwards through SetLoadSpan replaces it.
                if (loadSpan == null)
                {
                   loadSpan =  new ApproverLoadSpan(false);
                }

                return loadSpan;
            }
        }

        public IApprover Entity { get; private set; }

        public int Identifier
        {
            get { return Entity.Identifier; }
        }

        public Guid EntityGuid
        {
            get { return Entity.Guid; }
        }

        public string EntityDisplayName
        {
            get { return Entity.DisplayName; }
        }

        public string EntityDisplayType
        {
            get { return Entity.DisplayType; }
        }

        #endregion

        /// <summary>
        /// Sequence is plain data. Nothing here checks its range or uniqueness, and it plays no
        /// part in equality or hashing.
        /// </summary>
        private int _sequence;
        public int Sequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        /// <summary>
        /// Both read-only methods forward to the wrapped entity. This explicit interface member
        /// serves callers that hold the approver as an IEntity.
        /// </summary>
        void IEntity.SetReadOnly()
        {
            if (Entity != null)
            {
                Entity.SetReadOnly();
            }
        }

        #region Methods

        internal void SetReadOnly()
        {
            if (Entity != null)
            {
                Entity.SetReadOnly();
            }
        }

        #endregion

        #region Methods

        private void ValidateApproverEntity(IApprover approverEntity)
        {
            if (approverEntity == null)
            {
                throw new ArgumentNullException("approverEntity");
            }

            // Identifiers of zero or below are refused. For example, an entity with Identifier 0
            // throws ArgumentOutOfRangeException carrying that value.
            if (approverEntity.Identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("approverEntity.Identifier", approverEntity.Identifier, "Only approver Entities with an identifier greater than zero are valid.");
            }

            if (approverEntity.LoadSpan == null)
            {
                throw new System.ArgumentNullException("approverloadSpan");
            }
        }

        #endregion

        #region Operators

        public static bool operator ==(Approver approver, object obj)
        {
            // Two null operands compare equal. Otherwise obj must be an Approver whose entity has
            // the same runtime type and identifier. A null left operand with a non-null right
            // operand gives false, and so does any obj that is not an Approver.
            if ((object)approver == null && obj == null)
            {
                return true;
            }
            else if ((object)approver != null && obj is Approver && approver.Entity.GetType() == (obj as Approver).Entity.GetType() && approver.Entity.Identifier == (obj as Approver).Entity.Identifier)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(Approver approver, object obj)
        {
            return !(approver == obj);
        }

        public override bool Equals(object obj)
        {
            Approver appr = obj as Approver;
            if ((object)appr != null)
            {
                // Uses the same rule as ==, so lookups in collections and the operator agree.
                // Sequence and load span are ignored.
                return (Entity.GetType() == appr.Entity.GetType() && Entity.Identifier == appr.Entity.Identifier);
            }

            return false;
        }

        public override int GetHashCode()
        {
            // XOR of the type hash and the identifier hash. It is built from the same two values
            // Equals compares, so equal approvers hash alike.
            return Entity.GetType().GetHashCode() ^ Entity.Identifier.GetHashCode();
        }

        #endregion
    }
}
