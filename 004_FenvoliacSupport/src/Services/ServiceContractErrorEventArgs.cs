/*
 * Event data pairing a service contract with the exception raised while processing it; both values
 * are stored as passed and exposed read-only.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Services
{
    public class ServiceContractErrorEventArgs : EventArgs
    {
        #region Private Fields

        private readonly ServiceContract serviceContract;
        private readonly Exception exception;

        #endregion

        #region Constructors

        #region ServiceContractErrorEventArgs(ServiceContract serviceContract, Exception exception)

        public ServiceContractErrorEventArgs(ServiceContract serviceContract, Exception exception)
        {
            this.serviceContract = serviceContract;
            this.exception = exception;
        }

        #endregion

        #endregion

        #region Public Properties

        #region ServiceContract

        /// <summary>
        /// The processing service passes the contract whose processing produced the collected
        /// errors.
        /// </summary>
        public ServiceContract ServiceContract
        {
            get { return this.serviceContract; }
        }

        #endregion

        #region Exception

        /// <summary>
        /// When raised by ServiceContractProcessingService, this is a FenvoliaException whose
        /// message holds all error text collected for the contract.
        /// </summary>
        public Exception Exception
        {
            get { return this.exception; }
        }

        #endregion

        #endregion
    }

}
