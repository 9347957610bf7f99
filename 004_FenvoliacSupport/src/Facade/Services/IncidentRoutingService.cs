/*
 * Picks support reps and their groups to take incidents and changes. Candidate lookups go through
 * RepProxyService: the plain overloads return a filtered list for the chosen route method, and the
 * load-balanced overloads ask the proxy for the rep with the lowest workload. The three Set
 * methods work out the route identifiers from an email account or a template, preferring the
 * customer's location, and take the first returned row as the assignee and group. When routing
 * leaves either one unset, they fall back to a default owner, the template assignee or the current
 * rep. Each proxy serves one call and is disposed in a finally block. The assignee id given to the
 * constructor is passed to every RepProxyService query.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Facade.Services
{
	/// <summary>
	/// Class responsible for incident routing services.
	/// </summary>
	public class IncidentRoutingService
	{
		#region Class Level Members
		/// <summary>
		/// Assignee identifier passed as the first argument to every RepProxyService query in this
		/// class; it stays 0 when the parameterless constructor is used and is set only by the
		/// constructors.
		/// </summary>
		private int				_currentAssigneeId = 0;
		#endregion

		/// <summary>
		/// Constructor for a new instance of the <see cref="IncidentRoutingService"/> class.
		/// </summary>
		public IncidentRoutingService()
		{			
			_currentAssigneeId = 0;
		}

		/// <summary>
		/// Overloaded constructor for a new instance of the <see cref="IncidentRoutingService"/> class.
		/// </summary>
		/// <param name="currentAssigneeIdentifier">current assignee identifier to exclude from the candidate set</param>
		public IncidentRoutingService(int currentAssigneeIdentifier)
		{			
			_currentAssigneeId = currentAssigneeIdentifier;
		}

		/// <summary>
		/// Returns a data set of all active reps sorted by name.
		/// </summary>
		/// <param name="selectionMethod">The route method</param>
		/// <returns>all active reps sorted by name</returns>
		public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod)
		{
			// Passing nulls makes ConvertObjectToId yield 0 for the identifier, the secondary
			// identifier and the current rep id.
			return GetRoutingCandidates(selectionMethod, null, null);
		}

        /// <summary>
        /// Returns a data set of all active reps sorted by name.
        /// </summary>
        /// <param name="selectionMethod">The route method</param>
        /// <param name="identifier">The id of the route method</param>
        /// <returns>all active reps sorted by name</returns>
        public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, object identifier)
        {
            return GetRoutingCandidates(selectionMethod, identifier, null);
        }

		/// <summary>
		/// Returns a data set of all active reps sorted by name.
		/// </summary>
		/// <param name="selectionMethod">The route method</param>
		/// <param name="identifier">The id of the route method</param>
		/// <returns>all active reps sorted by name</returns>
		public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, 
													object identifier, 
													object secondaryIdentifier)
		{
			// A null current rep becomes 0 once it passes through ConvertObjectToId in the
			// overload below.
			return GetRoutingCandidates(selectionMethod, identifier, secondaryIdentifier, null);
		}

		/// <summary>
		/// Returns a data set of all active reps sorted by name.
		/// </summary>
		/// <param name="selectionMethod">The route method</param>
		/// <param name="identifier">The id of the route method</param>
		/// <param name="secondaryIdentifier">The secondary id of the route method</param>
		/// <returns>all active reps sorted by name</returns>
		public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, 
													object identifier, 
													object secondaryIdentifier,
                                                    object currentRepIdentifier)
		{
			RepProxyService		repProxy			= null;
            // Stays null when selectionMethod matches none of the branches below, for example
            // Manual or Workflow, so callers must expect a null result.
            DataSet             repCandidatesDS     = null;
			// Identifiers arrive as objects and are parsed from their ToString text: 42 or "42"
			// gives 42, while null or "abc" gives 0.
			int					intIdentifier		= ConvertObjectToId(identifier);
			int					intSecondIdentifier	= ConvertObjectToId(secondaryIdentifier);
            int                 intCurrentRepID     = ConvertObjectToId(currentRepIdentifier);

			// The finally block disposes the proxy whether or not the query throws; any exception
			// still reaches the caller.
			try
			{
				// Instantiate proxy
				repProxy = new RepProxyService();

				// Determine which routing method to have the RepProxyService perform
				if (selectionMethod == IncidentRouteMethod.All)
				{
					//all active reps
					repCandidatesDS = repProxy.GetAvailableRepsWithGroups(_currentAssigneeId, intCurrentRepID);	
				} 
				else if (selectionMethod == IncidentRouteMethod.Group)
				{
					//the rep's group members (reps active and available only)
					repCandidatesDS = repProxy.GetAvailableRepsInGroup(intIdentifier, _currentAssigneeId, intCurrentRepID);	
				} 
				else if (selectionMethod == IncidentRouteMethod.Location)
				{
					//get reps in rep's location (reps active and available only)
					repCandidatesDS = repProxy.GetAvailableRepsInLocation(intIdentifier, _currentAssigneeId, intCurrentRepID);
				} 
				else if (selectionMethod == IncidentRouteMethod.Skill)
				{
					//get reps with category (reps active and available only)
					repCandidatesDS = repProxy.GetAvailableRepsContainingSkill(intIdentifier, _currentAssigneeId, intCurrentRepID);
				} 
                else if (selectionMethod == IncidentRouteMethod.LocationBySkill)
                {
					//get reps in location with category (reps active and available only)
					repCandidatesDS = repProxy.GetAvailableRepsByLocationContainingSkill(intIdentifier, intSecondIdentifier, _currentAssigneeId, intCurrentRepID);
                } 
            }
			finally
			{  
				// The null check matters because the RepProxyService constructor can throw before
				// repProxy is assigned.
				if (repProxy != null)
				{
					repProxy.Dispose();
				}
			}

            //returns a DataSet containing available reps sorted by rep name
			return repCandidatesDS;
		}

		/// <summary>
		/// Returns a dataset of routing candidates.
		/// </summary>
		public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, bool loadBalancedRoute, 
													object identifier, IEscalationContainer workItem, 
													bool excludeCurrentAssigneeOnly)
		{
			return GetRoutingCandidates(selectionMethod, 
                                        loadBalancedRoute, 
                                        identifier, 
                                        null, 
                                        workItem, 
                                        excludeCurrentAssigneeOnly, 
                                        0);
		}

        /// <summary>
        /// Returns a dataset of routing candidates.
        /// </summary>
        public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, bool loadBalancedRoute,
                                                    object identifier, object secondaryIdentifier,
                                                    IEscalationContainer workItem, 
                                                    bool excludeCurrentAssigneeOnly)
        {
            return GetRoutingCandidates(selectionMethod,
                                        loadBalancedRoute,
                                        identifier,
                                        secondaryIdentifier,
                                        workItem,
                                        excludeCurrentAssigneeOnly,
                                        0);
        }

		/// <summary>
		/// Returns a dataset of routing candidates, load balanced when requested.
		/// </summary>
		public DataSet GetRoutingCandidates(IncidentRouteMethod selectionMethod, bool loadBalancedRoute,
                                                    object identifier, object secondaryIdentifier,
													IEscalationContainer workItem, bool excludeCurrentAssigneeOnly,
                                                    int intCurrentRepID)
		{
			// These converted values are used only on the load-balanced branch; the other branch
			// passes the raw objects on and converts them again.
			int						intIdentifier = ConvertObjectToId(identifier);
			int						intSecondaryIdentifier = ConvertObjectToId(secondaryIdentifier);
			RepProxyService			repProxy = null;
			DataSet					repCandidatesDS = null;

			// Without load balancing, the call goes to the three-argument overload, so workItem,
			// excludeCurrentAssigneeOnly and intCurrentRepID are dropped, and the current rep id
			// reaching the proxy becomes 0.
			if (loadBalancedRoute)
			{
				//Load Balancing is based on Group not serach criteria that was used by user
                int[] intWeights = new int[5]{
                    SysConfig.Incident.Routing.LBWeight.Low,
                    SysConfig.Incident.Routing.LBWeight.Medium,
                    SysConfig.Incident.Routing.LBWeight.High,
                    SysConfig.Incident.Routing.LBWeight.Emergency,
                    SysConfig.Incident.Routing.LBWeight.Suspend };

				// BY_NAME is kept for All and for any route method not matched below, such as
				// Manual.
				RepProxyService.WorkloadSelectionMethod	workloadSelection = RepProxyService.WorkloadSelectionMethod.BY_NAME;
				if (selectionMethod == IncidentRouteMethod.Group)
				{
					workloadSelection = RepProxyService.WorkloadSelectionMethod.BY_GROUP;
				}
				else if (selectionMethod == IncidentRouteMethod.Location)
				{
					workloadSelection = RepProxyService.WorkloadSelectionMethod.BY_LOCATION;
				}
                else if (selectionMethod == IncidentRouteMethod.Skill)
                {
                    workloadSelection = RepProxyService.WorkloadSelectionMethod.BY_SKILL;
                }
                else if (selectionMethod == IncidentRouteMethod.LocationBySkill)
                {
                    workloadSelection = RepProxyService.WorkloadSelectionMethod.BY_LOCATION_BY_SKILL;
                }

				try
				{
					repProxy = new RepProxyService();
					// workItem, the exclusion flag and the current rep id go to the proxy
					// unchanged; it picks the lowest-workload rep for the chosen selection.
					repCandidatesDS = repProxy.GetRepWithLowestWorkload(_currentAssigneeId, workloadSelection, intIdentifier, 
                                                                        intSecondaryIdentifier, workItem, 
                                                                        excludeCurrentAssigneeOnly, intCurrentRepID);
				}
				finally
				{
					if (repProxy != null)
					{
						repProxy.Dispose();
					}
				}
				// The result may be null or have no rows; every caller in this class checks Tables
				// and Rows before reading it.
				return repCandidatesDS;
			} 
			else
			{
				//Non-Load Balanced
				return GetRoutingCandidates(selectionMethod, identifier, secondaryIdentifier);
			}
			
		}


		
		/// <summary>
		/// GetGroupsForRouting
		/// </summary>
		public DataSet GetGroupsForRouting()
		{
			// The proxy is created outside the try, so if its constructor throws there is nothing
			// to dispose; otherwise it is disposed after its single call.
			GroupProxyService		groupProxy = new GroupProxyService();
			DataSet					groupCandidatesDS = null;

			try
			{
				groupCandidatesDS = groupProxy.GetGroupsWithAvailableReps();
			}
			finally
			{
				groupProxy.Dispose();
			}

			return groupCandidatesDS;
		}


        /// <summary>
        /// Returns a list of locations with reps that are available for routing
        /// </summary>
        public DataSet GetLocationsForRouting()
        {
            // Same pattern as GetGroupsForRouting: one query, then disposal in finally even if the
            // query throws.
            LocationProxyService  locationProxy = new LocationProxyService();
            DataSet locations = null;

            try
            {
                locations = locationProxy.GetLocationsWithAvailableReps();
            }
            finally
            {
                locationProxy.Dispose();
            }

            return locations;
        }

		/// <summary>
		/// SetIncidentAssignee
		/// </summary>
		/// <param name="incident">The incident to have it's assignee set</param>
		/// <param name="emailAccount">The email server account </param>
        public void SetIncidentAssignee(Incident incident, EmailServerAccount emailAccount)
		{
			// Every rep loaded in this method uses this span, which is built with false and then
			// has DisplayName, the two notify reps' DisplayName and EmailAddress flagged to load.
			SupportRepresentativeLoadSpan coreRepSpan = new SupportRepresentativeLoadSpan(false);
            coreRepSpan.DisplayName.Load = true;
            coreRepSpan.FirstRepToNotify.DisplayName.Load = true;
            coreRepSpan.SecondRepToNotify.DisplayName.Load = true;
            coreRepSpan.EmailAddress.Load = true;

            GroupLoadSpan coreGroupSpan = new GroupLoadSpan(false);
            coreGroupSpan.Name.Load = true;

			// Manual skips automatic routing entirely, so only the default-owner fallback at the
			// end can assign the incident.
			if (emailAccount.RouteMethod != IncidentRouteMethod.Manual)
			{
				// Both identifiers stay 0 for methods other than Group and Location;
				// intSecondIdentifier is never changed in this method.
				int intIdentifier		= 0;
				int intSecondIdentifier = 0;
				int intCustomerLocation = 0;

				if (emailAccount.RouteMethod == IncidentRouteMethod.Group)
				{
					intIdentifier = emailAccount.RouteGroup.Identifier;
				} 
				else if (emailAccount.RouteMethod == IncidentRouteMethod.Location)
				{
					// The customer's location wins over the account's route location; 0 means the
					// customer id was 0 or no location was found.
					intCustomerLocation = GetCustomerLocation(incident.Customer.Identifier);
					if (intCustomerLocation != 0)
					{						
						intIdentifier = intCustomerLocation;						
					} 
					else
					{
						intIdentifier = emailAccount.RouteLocation.Identifier;
					}
				}

				// Load-balanced call with excludeCurrentAssigneeOnly true; the incident serves as
				// the work item, and the six-argument overload passes 0 as the current rep id.
				DataSet repCandidatesDS = GetRoutingCandidates(emailAccount.RouteMethod, true, intIdentifier, intSecondIdentifier, incident, true);

				// Only the first row is used; its ID and ID_GROUP values are unboxed to int, so a
				// DBNull or non-int value throws InvalidCastException.
				if (repCandidatesDS != null && repCandidatesDS.Tables.Count > 0 && repCandidatesDS.Tables[0].Rows.Count > 0) 
				{
					DataRow drRow = repCandidatesDS.Tables[0].Rows[0];
					incident.Assignee = SupportRepresentativeService.Get((int)drRow["ID"], coreRepSpan);
					incident.Group = new Group((int)drRow["ID_GROUP"], coreGroupSpan);
				}
				else if (intCustomerLocation > 0)
				{
					//customer's location was used, and didn't locate anyone, so try route location
					intIdentifier = emailAccount.RouteLocation.Identifier;
					// This retry happens only when a customer location was tried and found nobody;
					// it repeats the query with the account's route location. intCustomerLocation
					// is nonzero only under the Location method.
					repCandidatesDS = GetRoutingCandidates(emailAccount.RouteMethod, true, intIdentifier, intSecondIdentifier, incident, true);

					if (repCandidatesDS != null && repCandidatesDS.Tables.Count > 0 && repCandidatesDS.Tables[0].Rows.Count > 0) 
					{
						DataRow drRow = repCandidatesDS.Tables[0].Rows[0];
						incident.Assignee = SupportRepresentativeService.Get((int)drRow["ID"], coreRepSpan);
						incident.Group = new Group((int)drRow["ID_GROUP"], coreGroupSpan);
					}
				}			
			}			
			// Runs on every path, including Manual: if routing left the assignee or the group
			// unset, both are replaced by the account's default owner and default owner group.
			if (incident.Assignee.IsNew || incident.Group.IsNew)
			{
                incident.Group = new Group(emailAccount.DefaultOwnerGroup.Identifier, coreGroupSpan);
				incident.Assignee = new SupportRepresentative(emailAccount.DefaultOwner.Identifier, coreRepSpan);
			}
		}

		/// <summary>
		/// SetIncidentAssigneeFromTemplate
		/// </summary>
		public void SetIncidentAssigneeFromTemplate(IncidentTemplate template, Incident incident)
		{
			// Same span setup as SetIncidentAssignee, so reps loaded here carry the same flagged
			// members.
			SupportRepresentativeLoadSpan coreRepSpan = new SupportRepresentativeLoadSpan(false);
            coreRepSpan.DisplayName.Load = true;
            coreRepSpan.FirstRepToNotify.DisplayName.Load = true;
            coreRepSpan.SecondRepToNotify.DisplayName.Load = true;
            coreRepSpan.EmailAddress.Load = true;

            GroupLoadSpan coreGroupSpan = new GroupLoadSpan(false);
            coreGroupSpan.Name.Load = true;

			// Unlike the email-account path, Workflow is excluded from automatic routing here as
			// well as Manual.
			if (template.RouteMethod != IncidentRouteMethod.Manual && template.RouteMethod != IncidentRouteMethod.Workflow)
			{
				int intIdentifier		= 0;
				int intSecondIdentifier = 0;
				int intCustomerLocation = 0;

				if (template.RouteMethod == IncidentRouteMethod.Group)
				{
					intIdentifier = template.LoadBalancedRouteGroup.Identifier;
				} 
				else if (template.RouteMethod == IncidentRouteMethod.Location)
				{
					intCustomerLocation = GetCustomerLocation(incident.Customer.Identifier);
					if (intCustomerLocation != 0)
					{						
						intIdentifier = intCustomerLocation;						
					} 
					else
					{
						intIdentifier = template.LoadBalancedRouteLocation.Identifier;
					}
				}
				else if (template.RouteMethod == IncidentRouteMethod.Skill)
				{
					// Skill routing identifies candidates by the template's category.
					intIdentifier = template.Category.Identifier;
				}
				else if (template.RouteMethod == IncidentRouteMethod.LocationBySkill)
				{
					// LocationBySkill sends the category as the primary identifier and a location
					// as the secondary one, preferring the customer's location over the
					// template's. There is no retry if the customer location yields nobody.
					intIdentifier = template.Category.Identifier;
					intCustomerLocation = GetCustomerLocation(incident.Customer.Identifier);
					if (intCustomerLocation != 0)
					{						
						intSecondIdentifier = intCustomerLocation;						
					} 
					else
					{
						intSecondIdentifier = template.LoadBalancedRouteLocation.Identifier;
					}
				}

				// Same load-balanced call as the email path, with the incident as work item and
				// the current rep id 0.
				DataSet repCandidatesDS = GetRoutingCandidates(template.RouteMethod, true, intIdentifier, intSecondIdentifier, incident, true);

				if (repCandidatesDS != null && repCandidatesDS.Tables.Count > 0 && repCandidatesDS.Tables[0].Rows.Count > 0) 
				{
					DataRow drRow = repCandidatesDS.Tables[0].Rows[0];
					incident.Assignee = SupportRepresentativeService.Get((int)drRow["ID"], coreRepSpan);
					incident.Group = new Group((int)drRow["ID_GROUP"], coreGroupSpan);
				}			
			} 
			// The template assignee replaces both assignee and group only when the template names
			// one; otherwise the incident keeps whatever it had.
			if (incident.Assignee.IsNew || incident.Group.IsNew)
			{
				if (!template.Assignee.IsNew)
				{
					incident.Group = new Group(template.AssigneeGroup.Identifier, coreGroupSpan);
					incident.Assignee = SupportRepresentativeService.Get(template.Assignee.Identifier, coreRepSpan);
				}
			}

		}

		/// <summary>
		/// SetChangeAssigneeFromTemplate
		/// </summary>
		public void SetChangeAssigneeFromTemplate(ChangeTemplate template, Change change)
		{
			// Unlike the incident methods, EmailAddress is not flagged on this span.
			SupportRepresentativeLoadSpan coreRepSpan = new SupportRepresentativeLoadSpan(false);
            coreRepSpan.DisplayName.Load = true;
            coreRepSpan.FirstRepToNotify.DisplayName.Load = true;
            coreRepSpan.SecondRepToNotify.DisplayName.Load = true;

			if (template.RouteMethod != IncidentRouteMethod.Manual && template.RouteMethod != IncidentRouteMethod.Workflow)
			{
				int intIdentifier		= 0;
				int intSecondIdentifier = 0;
				int intCustomerLocation = 0;

				if (template.RouteMethod == IncidentRouteMethod.Group)
				{
					intIdentifier = template.LoadBalancedRouteGroup.Identifier;
				} 
				else if (template.RouteMethod == IncidentRouteMethod.Location)
				{
					intCustomerLocation = GetCustomerLocation(change.Customer.Identifier);
					if (intCustomerLocation != 0)
					{						
						intIdentifier = intCustomerLocation;						
					} 
					else
					{
						intIdentifier = template.LoadBalancedRouteLocation.Identifier;
					}
				}
				else if (template.RouteMethod == IncidentRouteMethod.Skill)
				{
					intIdentifier = template.Category.Identifier;
				}
				else if (template.RouteMethod == IncidentRouteMethod.LocationBySkill)
				{
					intIdentifier = template.Category.Identifier;
					intCustomerLocation = GetCustomerLocation(change.Customer.Identifier);
					if (intCustomerLocation != 0)
					{						
						intSecondIdentifier = intCustomerLocation;						
					} 
					else
					{
						intSecondIdentifier = template.LoadBalancedRouteLocation.Identifier;
					}
				}

				// The change is passed as the work item for the workload query.
				DataSet repCandidatesDS = GetRoutingCandidates(template.RouteMethod, true, intIdentifier, intSecondIdentifier, change, true);

				if (repCandidatesDS != null && repCandidatesDS.Tables.Count > 0 && repCandidatesDS.Tables[0].Rows.Count > 0) 
				{
					DataRow drRow = repCandidatesDS.Tables[0].Rows[0];
					change.Assignee = SupportRepresentativeService.Get((int)drRow["ID"], coreRepSpan);
					// The group is built without a load span here, unlike the incident methods.
					change.Group = new Group((int)drRow["ID_GROUP"]);
				}			
			} 
			
			// Option 1 overrides any routed result with the current rep and that rep's default
			// group. If reading the current rep throws, the exception is discarded and any value
			// already set remains.
			if (template.DefaultAssigneeOption == 1)
			{
				try 
				{
					change.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, coreRepSpan);
					change.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
				}
				catch{}
			} 
			else if (change.Assignee.IsNew || change.Group.IsNew)
			{
				// The template-assignee fallback applies only when option 1 was not chosen and
				// routing left the assignee or group unset.
				if (!template.Assignee.IsNew)
				{
					change.Group = new Group(template.AssigneeGroup.Identifier);
					change.Assignee = SupportRepresentativeService.Get(template.Assignee.Identifier, coreRepSpan);
				}
			}
		}
			

		/// <summary>
		/// GetCustomerLocation
		/// </summary>
		private int GetCustomerLocation(int idCustomer)
		{
			// A customer id of 0 returns 0 at once without loading anything.
			if (idCustomer == 0)
			{
				return 0;
			}

			int intLocation = 0;
			
			CustomerLoadSpan coreCustomerSpan = new CustomerLoadSpan(false);
            coreCustomerSpan.PrimaryGroup.Location.Load = true;
            coreCustomerSpan.Company.PrimaryGroup.Location.Load = true;

			Customer customer = CustomerService.Get (idCustomer, coreCustomerSpan);

			// The customer's own primary group location comes first, then the company's primary
			// group location; if both are new the result is 0, which callers treat as having no
			// customer location.
			if (!customer.PrimaryGroup.Location.IsNew)
			{
				intLocation = customer.PrimaryGroup.Location.Identifier;
			}
			else if (!customer.Company.PrimaryGroup.Location.IsNew)
			{
				intLocation = customer.Company.PrimaryGroup.Location.Identifier;
			}
			
			return intLocation;
		}
        
        
        
        /// <summary>
        /// Converts the object identifier to its corresponding integer value.
        /// </summary>
        /// <param name="identifier">the identifier that is an object convert to an integer</param>
        /// <returns>the integer value for the identifier</returns>
        private int ConvertObjectToId(object identifier)
        {
            int intId = 0;

            // A null identifier returns 0 before ToString could be called.
            if (identifier == null)
            {
                return 0;
            }

            try
            {
                // int.Parse with default styles accepts surrounding whitespace, so " 7 " gives 7.
                // "3.5" raises FormatException and becomes 0. A value too large for int, such as
                // "9999999999", raises OverflowException, which is not caught here.
                intId = int.Parse(identifier.ToString());
            }
            catch (InvalidCastException)
            {
                intId = 0;
            }
            catch (FormatException)
            {
                intId = 0;
            }


            return intId;
        }    
    }
}
