using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides common methods for supporting services.
    /// </summary>
    public class ServiceBase
    {
        #region Protected Static Methods

        #region ValidateEntity(EntityBase entity, string paramName)

        /// <summary>
        /// Validates the specified entity.
        /// </summary>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="entity">The entity.</param>
        protected static void ValidateEntity(EntityBase entity, string paramName)
        {
            ValidateEntity(entity, paramName, true);
        }

        #endregion

        #region ValidateEntity(EntityBase entity, String paramName, bool validateIdentifier)

        /// <summary>
        /// Validates the specified entity.
        /// </summary>
        /// <param name="validateIdentifier">If set to <c>true</c> [validate identifier].</param>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="entity">The entity.</param>
        protected static void ValidateEntity(EntityBase entity, string paramName, bool validateIdentifier)
        {
            // ReferenceEquals bypasses any overloaded equality on entity types, so only a real
            // null reference throws here.
            if (Object.ReferenceEquals(entity, null))
            {
                throw new ArgumentNullException(paramName);
            }

            if (validateIdentifier)
            {
                // Pass false for an entity that is valid without a positive identifier.
                ValidateIdentifier(entity.Identifier);
            }
        }

        #endregion

        #region ValidateIdentifier(int identifier)

        /// <summary>
        /// Validates the identifier.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        protected static void ValidateIdentifier(int identifier)
        {
            // Zero is rejected along with negatives, so 1 is the smallest identifier accepted.
            if (identifier <= 0)
            {
                throw new ArgumentOutOfRangeException("identifier", identifier, "An identifier cannot be less than or equal to zero.");
            }
        }

        #endregion

        #region ValidateLoadSpan(LoadSpanBase loadSpan, string paramName)

        /// <summary>
        /// Validates the load span.
        /// </summary>
        /// <param name="paramName">Name of the param.</param>
        /// <param name="loadSpan">The load span.</param>
        protected static void ValidateLoadSpan(LoadSpanBase loadSpan, string paramName)
        {
            if (loadSpan == null)
            {
                throw new ArgumentNullException(paramName);
            }
        }

        #endregion

        #region UpdateDirtyLoadSpanStatuses(LoadSpanBase loadSpan)
        /// <summary>
        /// Switches each public property holding a LoadSpanElement in the Dirty state to Loaded.
        /// Values of any other type are skipped and not searched further, so elements held one
        /// level down keep their state.
        /// </summary>
        protected static void UpdateDirtyLoadSpanStatuses(LoadSpanBase loadSpan)
        {
            object propertyValue;
            foreach (System.Reflection.PropertyInfo pi in loadSpan.GetType().GetProperties())
            {
                propertyValue = pi.GetValue(loadSpan, null);
                if (propertyValue is LoadSpanElement
                    && ((LoadSpanElement)propertyValue).State == LoadSpanState.Dirty)
                {
                    ((LoadSpanElement)propertyValue).SetState(LoadSpanState.Loaded);
                }
            }
        }
        #endregion

        #endregion
    }
}
