/*
 * Lets service configuration name the ErrorHandler as a behavior extension. WCF calls
 * CreateBehavior to get the instance it attaches to the service.
 */
using System;
using System.Drawing.Printing;
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Fenvolia.cSupport.Web.WebServices
{
    /// <summary>
    /// Configuration element that registers the <see cref="ErrorHandler"/> behavior.
    /// </summary>
    public class ErrorHandlerElement : BehaviorExtensionElement
    {
        protected override object CreateBehavior()
        {
            return new ErrorHandler();
        }

        public override Type BehaviorType
        {
            get { return typeof(ErrorHandler); }
        }
    }
}
