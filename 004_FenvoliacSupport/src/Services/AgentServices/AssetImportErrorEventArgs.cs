/*
 * Holds the exception that a failed asset import step hands to its error event, so a handler can
 * read the failure back later through a read-only property.
 */
using System;
using System.Web;
using System.Workflow.Runtime.Hosting;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Utilities;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services.AgentServices
{
    public class AssetImportErrorEventArgs : EventArgs
    {
        private readonly Exception exception;

        public AssetImportErrorEventArgs( Exception exception )
        {
            this.exception = exception;
        }

        public Exception Exception
        {
            get { return this.exception; }
        }
    }
}
