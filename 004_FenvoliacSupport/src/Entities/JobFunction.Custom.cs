/*
 * Job function entity with constructors, a conversion from the web service shape, and a ToString
 * that shows the name. The conversion builds a new instance with a default load span and copies
 * only Identifier and Name. All other properties of the result keep their defaults.
 */
using Fenvolia.cSupport.WebServices.Entities;

namespace Fenvolia.cSupport.Entities
{
    public class JobFunction : Generated.JobFunctionBase
    {
        #region Contructors

        public JobFunction() : base(default(int))
        {
        }

        public JobFunction(int identifier)
            : base(identifier, new LoadSpans.JobFunctionLoadSpan(false))
        {
        }

        public JobFunction(int identifier, Fenvolia.cSupport.Entities.LoadSpans.JobFunctionLoadSpan jobFunctionLoadSpan)
            : base(identifier, jobFunctionLoadSpan)
        {
        }

        #endregion

        #region Overrides / Overloads

        public static explicit operator JobFunction(WebServices.Entities.JobFunction webServiceJobFunction)
        {
            JobFunction jobFunction = new JobFunction(webServiceJobFunction.Identifier);
            jobFunction.Name = webServiceJobFunction.Name;
            return jobFunction;
        }

        internal override void SetReadOnly()
        {
            base.SetReadOnly();
        }

        /// <summary>
        /// Overloads the <see cref="object.ToString()"/>
        /// method to return the displayable name of this 
        /// entity for display and logging purposes.
        /// </summary>
        /// <returns>A string representing this entity.</returns>
        public override string ToString()
        {
            // Returns whatever Name holds, including null, so display and log output show exactly
            // the stored name.
            return this.Name;
        }

        #endregion
    }
}
