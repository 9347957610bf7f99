/*
 * Turns exceptions thrown by service operations into typed faults that callers can read, and
 * publishes each exception. As a service behavior, it adds one handler to each ChannelDispatcher
 * of the host. WCF then calls ProvideFault to build the reply and HandleError to publish the
 * exception. Duplicate-entry and not-found errors keep their kind, and every other exception is
 * reported as Unexpected.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using Fenvolia.cSupport.Api.Contracts;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Publishes service errors and converts them into typed faults.
    /// </summary>
    public class ErrorHandler : IErrorHandler, IServiceBehavior
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // One instance is shared by all the dispatchers, which is possible because the handler
            // keeps no state.
            IErrorHandler errorHandler = new ErrorHandler();

            foreach (ChannelDispatcher channelDispatcher in serviceHostBase.ChannelDispatchers.OfType<ChannelDispatcher>())
            {
                channelDispatcher.ErrorHandlers.Add(errorHandler);
            }
        }

        public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            try
            {
                // A failure while publishing is swallowed so that logging cannot raise a second
                // error inside the dispatcher. Returning true tells WCF the error has been
                // handled, so it does not abort the session.
                ExceptionManager.Publish(error);
            }
            catch
            {
            }

            return true;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            FenvoliaApiServiceException faultDetail = new FenvoliaApiServiceException(error.Message);

            // The types are matched exactly, so a subclass of either exception type is classed as
            // Unexpected.
            if (error.GetType() == typeof(DuplicateEntryException))
            {
                faultDetail.Type = FenvoliaApiServiceException.Types.DuplicateEntry;
            }
            else if (error.GetType() == typeof(EntryNotFoundException))
            {
                faultDetail.Type = FenvoliaApiServiceException.Types.EntryNotFound;
            }
            else
            {
                faultDetail.Type = FenvoliaApiServiceException.Types.Unexpected;
            }

            // The "Sender" code and the typed detail let callers catch FaultException of
            // FenvoliaApiServiceException and read its Type.
            FaultException<FenvoliaApiServiceException> faultException = new FaultException<FenvoliaApiServiceException>(faultDetail, new FaultReason(faultDetail.Message), new FaultCode("Sender"));
            // The typed fault is converted into a MessageFault so that it can replace the outgoing
            // reply for the caller's message version.
            MessageFault messageFault = faultException.CreateMessageFault();

            fault = Message.CreateMessage(version, messageFault, faultException.Action);
        }
    }
}
