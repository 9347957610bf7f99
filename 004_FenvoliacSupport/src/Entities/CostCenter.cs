/*
 * Cost center entity that adds a lazily loaded job function list to the generated base, along with
 * two string views of that list, a conversion from the web-service cost center and read-only
 * propagation. When the list's span part is still NotLoaded, the JobFunctions getter calls
 * CostCenterService.Fill. Whichever collection the entity holds is tied to the entity's own
 * JobFunctions load span, so both track one state object. The string properties and ToString read
 * through the lazy properties, so on an existing entity they can start that fill.
 */
using System.Collections.Generic;
using System.Text;


using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.WebServices.Entities;
namespace Fenvolia.cSupport.Entities
{
	public class CostCenter : CostCenterBase
	{
        /// <summary>
        /// Stays null until the getter creates an empty collection or the setter assigns one; null
        /// may be assigned back, and the next read then creates a fresh empty collection.
        /// </summary>
        protected JobFunctionCollection jobFunctions = null;

		#region Properties

        public JobFunctionCollection JobFunctions
        {
            get
            {
                // The lazy load runs only for an existing entity that is not mid-load and whose
                // part is NotLoaded. Load is raised before Fill is called, and the lazy load is
                // logged only when the flag was not yet raised.
                if (!IsLoading && !IsNew && LoadSpan.JobFunctions.State == LoadSpanState.NotLoaded)
                {
                    if (!LoadSpan.JobFunctions.Load)
                    {
                        LogLazyLoad();
                        LoadSpan.JobFunctions.Load = true;
                    }

                    CostCenterService.Fill(this);
                }

                if (jobFunctions == null)
                {
                    jobFunctions = new JobFunctionCollection();
                    // The new collection's span is merged into the entity's part, and the
                    // collection is then pointed at that part, so the entity and the collection
                    // share one span object.
                    LoadSpan.JobFunctions.Merge(jobFunctions.LoadSpan);
                    jobFunctions.LoadSpan = LoadSpan.JobFunctions;
                    jobFunctions.IsListItemsReadOnly = true;

                    // Keeps a collection created after SetReadOnly in line with the locked entity.
                    if (IsReadOnly)
                    {
                        jobFunctions.IsReadOnly = true;
                    }
                }

                return jobFunctions;
            }

            set
            {
                VerifyIsEditable();

                JobFunctionCollection temporaryValue = value;

                // During a load the part becomes Loaded. Otherwise it becomes Dirty when it was
                // never loaded or when a different collection instance is assigned; assigning the
                // held instance leaves the state as it was.
                if (IsLoading)
                {
                    LoadSpan.JobFunctions.SetState(LoadSpanState.Loaded);
                }
                else if (LoadSpan.JobFunctions.State == LoadSpanState.NotLoaded || jobFunctions != temporaryValue)
                {
                    LoadSpan.JobFunctions.SetState(LoadSpanState.Dirty);
                }

                jobFunctions = temporaryValue;

                if (jobFunctions != null)
                {
                    // Relinks only when the collection carries another span, so reassigning the
                    // held collection does not merge its span into itself.
                    if (jobFunctions.LoadSpan != LoadSpan.JobFunctions)
                    {
                        LoadSpan.JobFunctions.Merge(jobFunctions.LoadSpan);
                        jobFunctions.LoadSpan = LoadSpan.JobFunctions;
                    }

                    jobFunctions.IsListItemsReadOnly = true;

                    if (IsReadOnly)
                    {
                        jobFunctions.IsReadOnly = true;
                    }
                }
            }
        }

        public string JobFunctionsString
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder(string.Empty);

                // Joins names with ", " and trims the trailing separator: names A and B build "A,
                // B, " and end as "A, B". An empty list gives an empty string.
                if (JobFunctions.Count > 0)
                {
                    foreach (JobFunction jobFunction in JobFunctions)
                    {
                        stringBuilder.AppendFormat("{0}, ", jobFunction.Name);
                    }

                    stringBuilder.Remove(stringBuilder.Length - 2, 2); //remove, & space
                }

                return stringBuilder.ToString();
            }
        }

        public string JobFunctionsIdentifiersString
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder(string.Empty);

                // Same pattern with ":" and no space: identifiers 3 and 7 build "3:7:" and end as
                // "3:7".
                if (JobFunctions.Count > 0)
                {
                    foreach (JobFunction jobFunction in JobFunctions)
                    {
                        stringBuilder.AppendFormat("{0}:", jobFunction.Identifier);
                    }

                    stringBuilder.Remove(stringBuilder.Length - 1, 1); //remove :
                }

                return stringBuilder.ToString();
            }
        }
		#endregion

		/// <summary>
		/// Identifier 0 reaches the base's int constructor, which passes a null span, so the base
		/// creates a fresh span with false.
		/// </summary>
		public CostCenter()
			: base(0)
		{
		}

        /// <summary>
        /// The span created here is not the one stored; the base stores a new span built from it.
        /// </summary>
        public CostCenter(int identifier)
            : base(identifier, new CostCenterLoadSpan(false))
		{
		}

        public CostCenter(int identifier, CostCenterLoadSpan costCenterLoadSpan)
            : base(identifier, costCenterLoadSpan)
		{
		}

		#region Explicit Operators

		/// <summary>
		/// Copies only Identifier, Name and CustomFieldCollectionIdentifier; PendingDeletion and
		/// JobFunctions keep their defaults. The values go through the normal setters, so they pass
		/// VerifyIsEditable and end up Loaded or Dirty depending on IsLoading.
		/// </summary>
		public static explicit operator CostCenter(global::Fenvolia.cSupport.WebServices.Entities.CostCenter webServiceCostCenter)
		{
			CostCenter costCenter = new CostCenter(webServiceCostCenter.Identifier);
			costCenter.Name = webServiceCostCenter.Name;
            costCenter.CustomFieldCollectionIdentifier = webServiceCostCenter.CustomFieldCollectionIdentifier;

			return costCenter;
		}

		#endregion

        /// <summary>
        /// Also locks the job function collection if one exists; a collection created later is
        /// locked by the getter's IsReadOnly check.
        /// </summary>
        internal override void SetReadOnly()
        {
            base.SetReadOnly();

            if (jobFunctions != null)
            {
                jobFunctions.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Reads through Name, so on an unloaded existing entity this can trigger a fill.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
	}
}
