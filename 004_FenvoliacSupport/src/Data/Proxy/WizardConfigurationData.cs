/*
 * Tracks the setup wizard's current step index and whether it has finished, loading and saving
 * that state through ConfigProxyService.
 */
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Data.Proxy
{
    public class WizardConfigurationData
    {
        #region Private properties
        private int _currentStepIndex;
        private bool _completed;

        #endregion

        #region Public properties
        public int CurrentStepIndex
        {
            get { return _currentStepIndex; }
            set { _currentStepIndex = value; }
        }

        public bool Completed
        {
            get { return _completed; }
            set { _completed = value; }
        }
        #endregion
        #region Public Operations
        /// <summary>
        /// Private, so code outside the class can obtain an instance only through Fetch.
        /// </summary>
        private WizardConfigurationData()
        {
        }

        /// <summary>
        /// Hands a blank instance to configService.Get and returns whatever Get gives back; the
        /// service is disposed once that return value has been produced.
        /// </summary>
        public static WizardConfigurationData Fetch()
        {
            using (ConfigProxyService configService = new ConfigProxyService())
            {
                return configService.Get(new WizardConfigurationData());
            }
        }
        public void Save()
        {
            using (ConfigProxyService configService = new ConfigProxyService())
            {
                configService.Save(this);
            }
        }

        #endregion
    }
}
