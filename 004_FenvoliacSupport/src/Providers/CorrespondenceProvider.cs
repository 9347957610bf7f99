/*
 * Removes correspondence records and describes the container a correspondence belongs to. Delete
 * binds the entity's identifier on DataAccessService and runs a parameterised DELETE.
 * GetCorrespondenceContainerInfo branches on the container's runtime type. Incidents and customers
 * fill the customer and incident fields. Problems, changes, purchases, service contracts and
 * configuration items fill the work item fields, loading the number through a service where the
 * container does not supply it.
 */
using System;
using System.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Providers
{
	internal class CorrespondenceProvider : Generated.CorrespondenceProviderBase
	{
        /// <summary>
        /// Deletes the specified <see cref="Correspondence"/> entity from the data store.
        /// </summary>
        /// <param name="correspondence">Specifies the <see cref="Correspondence"/> entity to delete.</param>
        internal void Delete(Correspondence correspondence)
        {
            ValidateEntity(correspondence, "correspondence");

            // The identifier is bound as a parameter instead of being concatenated into the SQL
            // text.
            string query = "DELETE FROM EMAIL_MESSAGE WHERE ID = @identifier";
            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitions.IdentifierColumn, correspondence.Identifier);
                DataAccessService.Execute(CommandType.Text, query.ToString());
            }
            finally
            {
                // Parameters pile up on DataAccessService, so they are cleared in the finally
                // block; otherwise a failed Execute would leave @identifier bound for the next
                // command.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Empty subclass: IdentifierColumn and the other column definitions come from the
        /// generated base, and the collection provider's DataDefinitions derives from this class.
        /// </summary>
        internal class DataDefinitions : Generated.CorrespondenceProviderBase.DataDefinitionsBase
        {
        }

        /// <summary>
        /// Holds info we want to keep on a container. Data is specific to the correspondence
        /// email and print forms, and not useful outside of forms.
        /// </summary>
        internal struct CorrespondenceContainerInfo
        {
            /// <summary>
            /// Fields a branch does not set keep their defaults: a Problem container leaves
            /// CustomerID at 0 and IncidentNumber null, while a Customer container sets IncidentID
            /// to -1 and IncidentNumber to empty.
            /// </summary>
            public int CustomerID;
            public int IncidentID;
            public string IncidentNumber;
            public int WorkItemID;
            public string WorkItemNumber;
            public Type ContainerType;
        }

        /// <summary>
        /// Retrieve basic information about a correspondence container. Does not perform any
        /// security checks.
        /// </summary>
        /// <param name="container">Specifies the correspondence container.</param>
        /// <returns>A struct containing detailed information about the container</returns>
        public CorrespondenceContainerInfo GetCorrespondenceContainerInfo(ICorrespondenceContainer container)
        {
            if (container == null) { throw new ArgumentNullException("container"); }

            CorrespondenceContainerInfo containerInfo = new CorrespondenceContainerInfo();

            // ContainerType is always set, so callers can tell which group of fields was filled.
            containerInfo.ContainerType = container.GetType();

            if (container is Incident)
            {
                containerInfo.IncidentID = container.Identifier;

                IncidentProxyService incidentProxyService = new IncidentProxyService();
                try
                {
                    // Only the first row of the first table is read; if the dataset has no rows,
                    // the Rows indexer throws before any field is assigned.
                    DataSet incidentDataset = incidentProxyService.GetIncidentNumberAndCustomerID(container.Identifier);
                    containerInfo.CustomerID = (int)incidentDataset.Tables[0].Rows[0]["ID_CUSTOMER"];
                    containerInfo.IncidentNumber = incidentDataset.Tables[0].Rows[0]["NUMBER"].ToString();
                }
                finally
                {
                    // The proxy is disposed in the finally block, even when the lookup or the int
                    // cast fails.
                    incidentProxyService.Dispose();
                }
            }
            else if (container is Problem)
            {
                // The span starts from the false constructor and enables only Number, since the
                // Number field is all this branch reads from the loaded problem.
                ProblemLoadSpan ls = new ProblemLoadSpan(false);
                ls.Number.Load = true;
                Problem problem = ProblemService.Get(container.Identifier, ls);
                containerInfo.WorkItemNumber = problem.Number;
                containerInfo.WorkItemID = problem.Identifier;
            }
            else if (container is Change)
            {
                ChangeLoadSpan ls = new ChangeLoadSpan(false);
                ls.Number.Load = true;
                Change change = ChangeService.Get(container.Identifier, ls);
                containerInfo.WorkItemNumber = change.Number;
                containerInfo.WorkItemID = change.Identifier;
            }
            else if (container is Purchase)
            {
                PurchaseLoadSpan ls = new PurchaseLoadSpan(false);
                ls.Number.Load = true;
                Purchase purchase = PurchaseService.Get(container.Identifier, ls);
                containerInfo.WorkItemNumber = purchase.Number;
                containerInfo.WorkItemID = purchase.Identifier;
            }
            else if (container is ServiceContract)
            {
                // Service contracts and configuration items take their number straight from the
                // container, with no service call.
                containerInfo.WorkItemNumber = container.Number;
                containerInfo.WorkItemID = container.Identifier;
            }
            else if (container is Customer)
            {
                containerInfo.CustomerID = container.Identifier;
                containerInfo.IncidentID = -1;
                containerInfo.IncidentNumber = System.String.Empty;
            }
            else if (container is ConfigurationItem)
            {
                containerInfo.WorkItemNumber = container.Number;
                containerInfo.WorkItemID = container.Identifier;
            }
            else
            {
                // Any container type outside the six listed is rejected rather than returned with
                // only ContainerType set.
                throw new NotSupportedException("The supplied container type is not supported.");
            }
            return containerInfo;
        }
    }
}
