using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Contains static methods for retrieving objects from, and saving them to persistent storage.
    /// </summary>
    public class ProblemCustomNumberConfigService : ServiceBase
    {

        #region Constructors

        #region ProblemCustomNumberConfigService
        /// <summary>
        /// Initializes a new instance of the <see cref="ProblemCustomNumberConfigService"/> class.
        /// </summary>
        private ProblemCustomNumberConfigService()
        {
        }
        #endregion

        #endregion




        #region Methods

        #region Get
        /// <summary>
        /// Gets an instance of <see cref="ProblemCustomNumberConfig"/> whose <see cref="ProblemCustomNumberConfig.Identifier"/> matches the specified value.
        /// </summary>
        /// <param name="identifier">The identifier that is used to identify the instance of <see cref="ProblemCustomNumberConfig"/> to return.</param>
        /// <param name="loadSpan">Describes the properties of the <see cref="ProblemCustomNumberConfig"/> to load.</param>
        /// <returns>An instance of <see cref="ProblemCustomNumberConfig"/>.</returns>
        public static ProblemCustomNumberConfig Get(int identifier, ProblemCustomNumberConfigLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            ProblemCustomNumberConfig problemCustomNumberConfig = null;
            using (ProblemCustomNumberConfigProvider provider = new ProblemCustomNumberConfigProvider())
            {
                problemCustomNumberConfig = provider.Get(identifier, loadSpan);
            }

            return problemCustomNumberConfig;
        }
        #endregion

        #region Fill
        /// <summary>
        /// Fills the properties of the specified instance of <see cref="ProblemCustomNumberConfig"/>.
        /// </summary>
        /// <param name="problemCustomNumberConfig">The instance of <see cref="ProblemCustomNumberConfig"/> to fill.</param>
        internal static void Fill(ProblemCustomNumberConfig problemCustomNumberConfig)
        {
            // Fill reaches the provider only when the load span asks for properties. Otherwise the
            // call does nothing.
            ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

            if (problemCustomNumberConfig.LoadSpan.LoadProperties)
            {
                using (ProblemCustomNumberConfigProvider provider = new ProblemCustomNumberConfigProvider())
                {
                    provider.Fill(problemCustomNumberConfig);
                }
            }
        }
        #endregion

        #region Save
        /// <summary>
        /// Inserts a new or updates an existing instance of <see cref="ProblemCustomNumberConfig"/> in persistent storage.
        /// </summary>
        /// <param name="problemCustomNumberConfig">The instance of <see cref="ProblemCustomNumberConfig"/> to insert or update.</param>
        public static void Save(ProblemCustomNumberConfig problemCustomNumberConfig)
        {
            // False here, unlike Fill and Delete. Save has to let new configs through, because it
            // inserts them.
            ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig", false);

            // Nothing dirty means no provider is opened and no status changes.
            if (problemCustomNumberConfig.LoadSpan.IsDirty == false) return;

            using (ProblemCustomNumberConfigProvider provider = new ProblemCustomNumberConfigProvider())
            {
                if (problemCustomNumberConfig.IsNew)
                {
                    provider.Insert(problemCustomNumberConfig);
                }
                else
                {
                    provider.Update(problemCustomNumberConfig);
                }
            }

            // This is skipped when Insert or Update throws. The config then stays dirty and can be
            // saved again.
            UpdateDirtyLoadSpanStatuses(problemCustomNumberConfig.LoadSpan);
        }
        #endregion
        
        #region GetProblemCustomNumber
        public static string GetProblemCustomNumber()
        {
            // This takes no arguments and runs no validation. The provider's string is returned as
            // it is, and the provider is disposed once that value has been produced. Each call
            // uses a new provider, so two calls share no state held in this class.
            using (ProblemCustomNumberConfigProvider provider = new ProblemCustomNumberConfigProvider())
            {
                return provider.GetProblemCustomNumber();
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// Deletes the specified instance of <see cref="ProblemCustomNumberConfig"/> from persistent storage.
        /// </summary>
        /// <param name="problemCustomNumberConfig">The instance of <see cref="ProblemCustomNumberConfig"/> to delete.</param>
        public static void Delete(ProblemCustomNumberConfig problemCustomNumberConfig)
        {
            // Delete uses the same two-argument check as Fill, not the one Save uses.
            ValidateEntity(problemCustomNumberConfig, "problemCustomNumberConfig");

            using (ProblemCustomNumberConfigProvider provider = new ProblemCustomNumberConfigProvider())
            {
                provider.Delete(problemCustomNumberConfig);
            }
        }
        #endregion

        #endregion

    }
}
