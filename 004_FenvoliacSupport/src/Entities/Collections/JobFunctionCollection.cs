using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
	/// <summary>
	/// This class is the collection for the JobFunction object.
	/// </summary>
	public class JobFunctionCollection : EntityList<JobFunction, JobFunctionLoadSpan>
	{
        /// <summary>
        /// Constructor.
        /// </summary>
        public JobFunctionCollection()
        {
        }
	}
}
