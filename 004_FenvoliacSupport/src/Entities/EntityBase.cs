/*
 * Base for persisted entities, holding the integer identifier, a read-only flag and a loading flag
 * that derived property code consults. Equality and hashing use only the runtime type and
 * identifier, so two objects are the same entity when both match. IsAuditableDirty uses reflection
 * to pair each public property marked Auditable with the same-named element of the subclass's
 * LoadSpan, and reports whether any of them is dirty. Internal callers set the read-only and
 * loading states. Assigning to a read-only entity only logs; it does not block the change.
 */
using System;
using System.Reflection;
using System.Text;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Util;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// This is the base class for all entity objects, it mainly contains the identifier
    /// of the entity.  This class cannot be instantiated, instead a sub class should
    /// be used to interact with entities.
    /// </summary>
    public abstract class EntityBase : ICloneable, IEntity
    {
        #region Constants
        /// <summary>
        /// Frames the stack trace in the error messages written by LogLazyLoad and
        /// VerifyIsEditable.
        /// </summary>
        private const string TEXT_SEPARATOR = "*********************************************";
        #endregion

        #region Member Variables

        private int _identifier;

        private bool _readOnly;
        private bool _isLoading;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates a new entity with an identifier of zero.
        /// </summary>
        public EntityBase()
            : this(0)
        {
        }

        /// <summary>
        /// Creates a new entity object with the given identifier.
        /// </summary>
        /// <param name="identifier">The ID of the entity.</param>
        public EntityBase(int identifier)
        {
            SetIdentifier(identifier);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the ID of the entity.
        /// </summary>
        public virtual int Identifier
        {
            get { return _identifier; }
        }

        /// <summary>
        /// Returns true if the object does not have an identifier that is greater
        /// than zero.  This means that the object has not persisted and was
        /// instantiated in memory.
        /// </summary>
        public bool IsNew
        {
            // Zero, the default from the parameterless constructor, counts as new. Negative values
            // never reach this check because SetIdentifier rejects them.
            get { return _identifier <= 0; }
        }

        protected bool IsLoading
        {
            get { return _isLoading; }
        }

        protected bool IsReadOnly
        {
            get { return _readOnly; }
        }

        protected void LogLazyLoad()
        {
            StringBuilder stringBuilder = new StringBuilder("Unexpected Lazy Loading Occurred.");
            stringBuilder.AppendFormat("{0}{1}{0}{0}Stack Trace:{0}{1}{0}", System.Environment.NewLine, TEXT_SEPARATOR);
            stringBuilder.Append(StackTraceUtil.GetCurrentStackTraceString(2));
            // Logs at error level without throwing, so the lazy load that triggered the message
            // still goes ahead.
            LoggingManager.Publish(stringBuilder.ToString(), LogEntryLevel.Error);
        }
        #endregion

        public bool IsAuditableDirty
        {
            get
            {
                LoadSpanElement loadSpanElement = null;
                object span = null;

                try
                {
                    // Any failure to find or read a public LoadSpan property is rethrown as
                    // FenvoliaException wrapping the original. This includes the property being
                    // absent, which makes GetProperty return null.
                    span = GetPropertyValue(this, "LoadSpan");

                    if (span == null)
                    {
                        throw new NullReferenceException("The LoadSpan property of the Entity to be audited must not be null.");
                    }
                }
                catch (Exception e)
                {
                    throw new FenvoliaException("The Entity to be audited must have a public LoadSpan property", e);
                }

                foreach (PropertyInfo propertyInfo in this.GetType().GetProperties())
                {
                    foreach (object attribute in propertyInfo.GetCustomAttributes(false))
                    {
                        if (attribute is AuditableAttribute)
                        {
                            // The span must expose a LoadSpanElement property named exactly like
                            // each Auditable property. A missing one throws NullReferenceException
                            // and one of another type throws InvalidCastException, and neither is
                            // wrapped. The first dirty element ends the search with true.
                            loadSpanElement = (LoadSpanElement)GetPropertyValue(span, propertyInfo.Name);

                            if (loadSpanElement.State == LoadSpanState.Dirty)
                            {
                                return true;
                            }
                        }

                    }
                }

                return false;
            }
        }

        #region Internal Methods
        /// <summary>
        /// Sets the identifier of the entity object to the given value
        /// </summary>
        /// <param name="identifier">The ID of the entity.</param>
        internal void SetIdentifier(int identifier)
        {
            // Zero is allowed and marks an unsaved entity; only negative values are rejected.
            if (identifier < 0)
                throw new System.ArgumentOutOfRangeException("Identifier cannot be less than zero.");

            this._identifier = identifier;
        }

        /// <summary>
        /// This method is used to mark the object as read only.  After called the object
        /// cannot be changed.  This method can only be called by entity persistence
        /// administrators.  (Services and tests)
        /// </summary>
        virtual internal void SetReadOnly()
        {
            this._readOnly = true;
        }
        void IEntity.SetReadOnly()
        {
            // Sets the field directly instead of calling the virtual SetReadOnly, so subclass
            // overrides do not run when the call comes through IEntity.
            this._readOnly = true;
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Verifies that this entity can be made editable and logs a
        /// message if it is not.
        /// </summary>
        internal void VerifyIsEditable()
        {
            // The object cannot be changed when it is loading
            if (!this._isLoading && this._readOnly)
            {
                // Only logs, and the caller's assignment goes ahead afterwards, so read-only is
                // advisory. The message is suppressed while loading, so filling a read-only entity
                // from the store stays quiet.
                StringBuilder stringBuilder = new StringBuilder("A set operation should not be performed on a read only entity object.");
                stringBuilder.AppendFormat("{0}{1}{0}{0}Stack Trace:{0}{1}{0}", System.Environment.NewLine, TEXT_SEPARATOR);
                stringBuilder.Append(StackTraceUtil.GetCurrentStackTraceString(0));
                LoggingManager.Publish(stringBuilder.ToString(), LogEntryLevel.Error);
            }
        }

        internal void SetLoadingStatus(bool loading)
        {
            // Callers must reset this to false after a load. While it is true, derived getters
            // skip lazy loading and assignments are recorded as loaded rather than dirty.
            _isLoading = loading;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a shallow copy of the object.
        /// </summary>
        /// <returns>An object that is a shallow copy of the original.</returns>
        public object Clone()
        {
            // Copies the identifier and both flags, so a clone of a read-only entity is also
            // read-only. Reference fields, such as a subclass's load span, are shared with the
            // original.
            return this.MemberwiseClone();
        }

        #endregion

        #region Operators and Methods

        /// <summary>
        /// Two nulls are equal; otherwise both operands need the same runtime type and identifier.
        /// Two unsaved entities of one type both have identifier 0 and so compare equal, and an
        /// entity compared with a subclass instance that has the same identifier is not equal.
        /// </summary>
        public static bool operator ==(EntityBase entity, object obj)
        {
            if ((object)entity == null && obj == null)
            {
                return true;
            }
            else if ((object)entity != null && obj is EntityBase && entity.GetType() == obj.GetType() && entity.Identifier == ((EntityBase)obj).Identifier)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors ==, giving the opposite result for every pair of operands.
        /// </summary>
        public static bool operator !=(EntityBase entity, object obj)
        {
            if ((object)entity == null && obj == null)
            {
                return false;
            }
            else if ((object)entity == null || !(obj is EntityBase) || entity.GetType() != obj.GetType() || entity.Identifier != ((EntityBase)obj).Identifier)
            {
                return true;
            }

            return false;
        }

        public override bool Equals(System.Object obj)
        {
            // A null argument gives false here because null is not an EntityBase.
            return (obj is EntityBase && this.GetType() == obj.GetType() && this.Identifier == ((EntityBase)obj).Identifier);
        }

        public override int GetHashCode()
        {
            // Built from the same inputs as Equals, so equal entities hash alike. If SetIdentifier
            // changes the identifier while the entity sits in a hashed collection, its hash moves
            // and the entry can no longer be found.
            return this.GetType().GetHashCode() ^ this.Identifier.GetHashCode();
        }

        private static object GetPropertyValue(object container, string propertyName)
        {
            if (container == null)
            {
                return null;
            }
            else
            {
                // GetProperty returns null for a missing public property, so GetValue then throws
                // NullReferenceException.
                return container.GetType().GetProperty(propertyName).GetValue(container, null);
            }
        }
        #endregion

    }
}
