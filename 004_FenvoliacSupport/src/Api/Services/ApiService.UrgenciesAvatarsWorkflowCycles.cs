namespace Fenvolia.cSupport.Api.Services
{
	/// <summary>
	/// API Services.
	/// </summary>
	public partial class ApiService
	{
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.UrgencyImpactMapping"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyImpactMappingCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyImpactMappingCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.UrgencyImpactMapping> GetUrgencyImpactMappingCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A new span is built on every call, so flags requested by one caller never carry over
			// to the next.
			Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan();
			this.BuildUrgencyImpactMappingLoadSpan(loadspan, propertiesToLoad);
			// The query decides which rows are returned. The span decides only which details are
			// filled on each of them.
			global::Fenvolia.cSupport.Entities.Collections.UrgencyImpactMappingCollection urgencyimpactmappingCollection = Fenvolia.cSupport.Services.UrgencyImpactMappingCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.UrgencyImpactMappingCollection.ConvertToApiList(urgencyimpactmappingCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyImpactMappingCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyImpactMappingCollection"/>.</param>
		public System.Int32 GetUrgencyImpactMappingCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			// Counting loads no details, so no property list is taken.
			return Fenvolia.cSupport.Services.UrgencyImpactMappingCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildUrgencyImpactMappingLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// "ALL" is matched case-sensitively and exactly, so "all" or " ALL" is treated as an
			// ordinary unknown name. When it is present, every direct property in the list below
			// gets its flag and the other bare names in the list add nothing. The list must not be
			// null, because Contains would throw, and no entry may be null, because StartsWith in
			// the second pass would throw. An empty list sets no flags at all.
			if (propertiesToLoad.Contains("ALL"))
			{
				// This list must name every case in LoadUrgencyImpactMappingProperty. A case added
				// there but not here is never loaded through "ALL".
				this.LoadUrgencyImpactMappingProperty(loadspan, "Priority");
				this.LoadUrgencyImpactMappingProperty(loadspan, "Urgency");
				this.LoadUrgencyImpactMappingProperty(loadspan, "Impact");
			}
			else
			{
				// Each name is handled independently, so the order of names in the list does not
				// matter.
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadUrgencyImpactMappingProperty(loadspan, propertyToLoad);
				}
			}		

			// One sub-list is kept per relation that has a load span of its own. Priority has no
			// prefix check here, so names like "Priority.X" are dropped.
			System.Collections.Generic.List<string> urgencyPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> impactPropertiesToLoad = new System.Collections.Generic.List<string>();

			// This pass walks the full list even when "ALL" was given, so ["ALL", "Urgency.Name"]
			// loads every direct property and also Name on the nested urgency span. "ALL" itself
			// is never forwarded, so each nested level only loads everything when the caller names
			// it, as in "Urgency.ALL".
			foreach (string propertyToLoad in propertiesToLoad)
			{
				//Urgency
				if (propertyToLoad.StartsWith("Urgency."))
				{
					// Only the first segment and its dot are removed, for example "Urgency.Name"
					// becomes "Name". A deeper name keeps its remaining dots for the nested
					// builder to split again.
					urgencyPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//Impact
				if (propertyToLoad.StartsWith("Impact."))
				{
					impactPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			// An empty sub-list would set nothing in the nested builder, so the call is skipped.
			if (urgencyPropertiesToLoad.Count > 0)
			{
				// A dotted name sets flags inside loadspan.Urgency but never sets
				// loadspan.Urgency.Load itself. If the relation needs its own flag, the caller
				// must also pass the bare "Urgency".
				this.BuildUrgencyLoadSpan(loadspan.Urgency, urgencyPropertiesToLoad);
			}
			if (impactPropertiesToLoad.Count > 0)
			{
				this.BuildImpactLoadSpan(loadspan.Impact, impactPropertiesToLoad);
			}

		}
				
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadUrgencyImpactMappingProperty(Fenvolia.cSupport.Entities.LoadSpans.UrgencyImpactMappingLoadSpan loadspan, System.String propertyToLoad)
		{
			// The match is exact and case-sensitive. Dotted names such as "Urgency.Name" fall
			// through to default here and are handled only by the prefix pass.
			switch (propertyToLoad)
			{
				case "Priority":
					loadspan.Priority.Load = true;
					break;				
				case "Urgency":
					loadspan.Urgency.Load = true;
					break;				
				case "Impact":
					loadspan.Impact.Load = true;
					break;				
				// Unknown, dotted and null names are ignored without error. A name listed twice
				// just sets the same flag again.
				default:
				   	break;
			}
		}

		#region Urgency

		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.Urgency"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Urgency"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.Urgency GetUrgency(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so one caller's choices never leak into
			// another's.
			Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan();
			this.BuildUrgencyLoadSpan(loadspan, propertiesToLoad);
			// The identifier is passed through as given. What comes back for an unknown identifier
			// depends on UrgencyService.Get.
			return (Fenvolia.cSupport.Api.Entities.Urgency)Fenvolia.cSupport.Services.UrgencyService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.Urgency"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.UrgencyCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.Urgency> GetUrgencyCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan();
			this.BuildUrgencyLoadSpan(loadspan, propertiesToLoad);
			global::Fenvolia.cSupport.Entities.Collections.UrgencyCollection urgencyCollection = Fenvolia.cSupport.Services.UrgencyCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.UrgencyCollection.ConvertToApiList(urgencyCollection);
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildUrgencyLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// Urgency has no relations with spans of their own, so dotted names reaching this
			// builder are ignored. For example, "Urgency.Name" passed straight to GetUrgency loads
			// nothing.
			if (propertiesToLoad.Contains("ALL"))
			{
				// These three names must match the cases in LoadUrgencyProperty, or "ALL" will
				// miss the ones left out.
				this.LoadUrgencyProperty(loadspan, "Name");
				this.LoadUrgencyProperty(loadspan, "Position");
				this.LoadUrgencyProperty(loadspan, "PendingDeletion");
				
			}
			else
			{
				// An empty list leaves every flag off, so the urgency comes back with no optional
				// details loaded.
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadUrgencyProperty(loadspan, propertyToLoad);
				}
			}		
					

		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadUrgencyProperty(Fenvolia.cSupport.Entities.LoadSpans.UrgencyLoadSpan loadspan, System.String propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "Name":
					loadspan.Name.Load = true;
					break;				
				case "Position":
					loadspan.Position.Load = true;
					break;				
				case "PendingDeletion":
					loadspan.PendingDeletion.Load = true;
					break;			
				default:
				   	break;
			}
		}
		#endregion

		#region UserAvatarImage

		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.UserAvatarImage"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.UserAvatarImage"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.UserAvatarImage GetUserAvatarImage(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so the image data is loaded only when this
			// call asks for it.
			Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan();
			this.BuildUserAvatarImageLoadSpan(loadspan, propertiesToLoad);
			return (Fenvolia.cSupport.Api.Entities.UserAvatarImage)Fenvolia.cSupport.Services.UserAvatarImageService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.UserAvatarImage"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.UserAvatarImageCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.UserAvatarImageCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.UserAvatarImage> GetUserAvatarImageCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan();
			this.BuildUserAvatarImageLoadSpan(loadspan, propertiesToLoad);
			// The query picks the rows, and the span only controls whether ImageData is filled on
			// each of them.
			global::Fenvolia.cSupport.Entities.Collections.UserAvatarImageCollection userAvatarImageCollection = Fenvolia.cSupport.Services.UserAvatarImageCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.UserAvatarImageCollection.ConvertToApiList(userAvatarImageCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.UserAvatarImageCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.UserAvatarImageCollection"/>.</param>
		public System.Int32 GetUserAvatarImageCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			// A count needs no image data, so this call takes no property list.
			return Fenvolia.cSupport.Services.UserAvatarImageCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Saves a <see cref="Fenvolia.cSupport.Api.Entities.UserAvatarImage"/> object.
		/// </summary>
		/// <param name="userAvatarImage">The <see cref="Fenvolia.cSupport.Api.Entities.UserAvatarImage"/> to be saved.</param>
		public System.Int32 SaveUserAvatarImage(Fenvolia.cSupport.Api.Entities.UserAvatarImage userAvatarImage)
		{
			// The conversion to the internal entity happens before saving. The returned identifier
			// therefore comes from the converted object, not from the argument.
			Fenvolia.cSupport.Entities.UserAvatarImage entity = (Fenvolia.cSupport.Entities.UserAvatarImage)userAvatarImage;
			Fenvolia.cSupport.Services.UserAvatarImageService.Save(entity);
			// The identifier is read after Save, so the caller gets whatever value Save left on
			// the entity, including any value it assigned while saving.
			return entity.Identifier;
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildUserAvatarImageLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// ImageData is the only optional detail, so "ALL" and "ImageData" give the same
			// result. An empty list returns the images without their data.
			if (propertiesToLoad.Contains("ALL"))
			{
				this.LoadUserAvatarImageProperty(loadspan, "ImageData");
				
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadUserAvatarImageProperty(loadspan, propertyToLoad);
				}
			}		
					

		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadUserAvatarImageProperty(Fenvolia.cSupport.Entities.LoadSpans.UserAvatarImageLoadSpan loadspan, System.String propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "ImageData":
					loadspan.ImageData.Load = true;
					break;				
				default:
				   	break;
			}
		}
		#endregion

		#region WorkflowApprovalCycleHistory
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory GetWorkflowApprovalCycleHistory(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so one caller's choices never leak into
			// another's.
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan();
			this.BuildWorkflowApprovalCycleHistoryLoadSpan(loadspan, propertiesToLoad);
			return (Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory)Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleHistoryCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleHistoryCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory> GetWorkflowApprovalCycleHistoryCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan();
			this.BuildWorkflowApprovalCycleHistoryLoadSpan(loadspan, propertiesToLoad);
			global::Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection workflowapprovalcyclehistoryCollection = Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleHistoryCollection.ConvertToApiList(workflowapprovalcyclehistoryCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleHistoryCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleHistoryCollection"/>.</param>
		public System.Int32 GetWorkflowApprovalCycleHistoryCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			return Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Saves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/> object.
		/// </summary>
		/// <param name="workflowApprovalCycleHistory">The <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory"/> to be saved.</param>
		public System.Int32 SaveWorkflowApprovalCycleHistory(Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycleHistory workflowApprovalCycleHistory)
		{
			Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory entity = (Fenvolia.cSupport.Entities.WorkflowApprovalCycleHistory)workflowApprovalCycleHistory;
			Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Save(entity);
			// The identifier is read after Save, so any value Save set on the entity is the one
			// returned.
			return entity.Identifier;
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildWorkflowApprovalCycleHistoryLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// "ALL" sets only the six direct flags. Nested spans for the cycle or the history
			// entries stay empty unless dotted names ask for them.
			if (propertiesToLoad.Contains("ALL"))
			{
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "IsAfter");
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "Synopsis");
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "WorkflowApprovalCycle");
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "IncidentApprovalHistoryEntry");
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "ChangeApprovalHistoryEntry");
				this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, "PurchaseApprovalHistoryEntry");
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadWorkflowApprovalCycleHistoryProperty(loadspan, propertyToLoad);
				}
			}		

			System.Collections.Generic.List<string> workflowApprovalCyclePropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> incidentApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> changeApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> purchaseApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();

			// Each prefix ends with a dot, so a bare relation name never lands in a sub-list. Only
			// names with at least one further segment are forwarded.
			foreach (string propertyToLoad in propertiesToLoad)
			{
				//WorkflowApprovalCycle
				if (propertyToLoad.StartsWith("WorkflowApprovalCycle."))
				{
					// For example, "WorkflowApprovalCycle.Approvers.Status" becomes
					// "Approvers.Status". The cycle builder then splits it again into "Status" for
					// the approver span.
					workflowApprovalCyclePropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//IncidentApprovalHistoryEntry
				if (propertyToLoad.StartsWith("IncidentApprovalHistoryEntry."))
				{
					incidentApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//ChangeApprovalHistoryEntry
				if (propertyToLoad.StartsWith("ChangeApprovalHistoryEntry."))
				{
					changeApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//PurchaseApprovalHistoryEntry
				if (propertyToLoad.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					purchaseApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			if (workflowApprovalCyclePropertiesToLoad.Count > 0)
			{
				// This call can recurse back into this builder through
				// WorkflowApprovalCycleHistoryEntries. It still ends because every level strips
				// one leading segment from each name.
				this.BuildWorkflowApprovalCycleLoadSpan(loadspan.WorkflowApprovalCycle, workflowApprovalCyclePropertiesToLoad);
			}
			if (incidentApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				// The builder is named after the history type, not the property. This property
				// name and the ones below map to BuildIncidentApprovalHistoryLoadSpan,
				// BuildChangeApprovalHistoryLoadSpan and BuildPurchaseApprovalHistoryLoadSpan.
				this.BuildIncidentApprovalHistoryLoadSpan(loadspan.IncidentApprovalHistoryEntry, incidentApprovalHistoryEntryPropertiesToLoad);
			}
			if (changeApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				this.BuildChangeApprovalHistoryLoadSpan(loadspan.ChangeApprovalHistoryEntry, changeApprovalHistoryEntryPropertiesToLoad);
			}
			if (purchaseApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				this.BuildPurchaseApprovalHistoryLoadSpan(loadspan.PurchaseApprovalHistoryEntry, purchaseApprovalHistoryEntryPropertiesToLoad);
			}

		}
				
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadWorkflowApprovalCycleHistoryProperty(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadspan, System.String propertyToLoad)
		{
			// Names must match these cases exactly and case-sensitively. Anything else is ignored.
			switch (propertyToLoad)
			{
				case "IsAfter":
					loadspan.IsAfter.Load = true;
					break;				
				case "Synopsis":
					loadspan.Synopsis.Load = true;
					break;				
				case "WorkflowApprovalCycle":
					loadspan.WorkflowApprovalCycle.Load = true;
					break;				
				case "IncidentApprovalHistoryEntry":
					loadspan.IncidentApprovalHistoryEntry.Load = true;
					break;				
				case "ChangeApprovalHistoryEntry":
					loadspan.ChangeApprovalHistoryEntry.Load = true;
					break;				
				case "PurchaseApprovalHistoryEntry":
					loadspan.PurchaseApprovalHistoryEntry.Load = true;
					break;				
				default:
				   	break;
			}
		}
		#endregion


		#region WorkflowApprovalCycle
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle GetWorkflowApprovalCycle(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so one caller's choices never leak into
			// another's.
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan();
			this.BuildWorkflowApprovalCycleLoadSpan(loadspan, propertiesToLoad);
			return (Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle)Fenvolia.cSupport.Services.WorkflowApprovalCycleService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle> GetWorkflowApprovalCycleCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan();
			this.BuildWorkflowApprovalCycleLoadSpan(loadspan, propertiesToLoad);
			global::Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleCollection workflowapprovalcycleCollection = Fenvolia.cSupport.Services.WorkflowApprovalCycleCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.WorkflowApprovalCycleCollection.ConvertToApiList(workflowapprovalcycleCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowApprovalCycleCollection"/>.</param>
		public System.Int32 GetWorkflowApprovalCycleCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			return Fenvolia.cSupport.Services.WorkflowApprovalCycleCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Saves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle"/> object.
		/// </summary>
		/// <param name="workflowApprovalCycle">The <see cref="Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle"/> to be saved.</param>
		public System.Int32 SaveWorkflowApprovalCycle(Fenvolia.cSupport.Api.Entities.WorkflowApprovalCycle workflowApprovalCycle)
		{
			Fenvolia.cSupport.Entities.WorkflowApprovalCycle entity = (Fenvolia.cSupport.Entities.WorkflowApprovalCycle)workflowApprovalCycle;
			Fenvolia.cSupport.Services.WorkflowApprovalCycleService.Save(entity);
			// The identifier is read after Save, so any value Save set on the entity is the one
			// returned.
			return entity.Identifier;
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildWorkflowApprovalCycleLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// The names here must match the cases in LoadWorkflowApprovalCycleProperty, or "ALL"
			// will skip the ones left out.
			if (propertiesToLoad.Contains("ALL"))
			{
				this.LoadWorkflowApprovalCycleProperty(loadspan, "WorkflowGroupGuid");
				this.LoadWorkflowApprovalCycleProperty(loadspan, "Status");
				this.LoadWorkflowApprovalCycleProperty(loadspan, "ApprovalCycle");
				this.LoadWorkflowApprovalCycleProperty(loadspan, "Approvers");
				this.LoadWorkflowApprovalCycleProperty(loadspan, "WorkflowApprovalCycleHistoryEntries");
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadWorkflowApprovalCycleProperty(loadspan, propertyToLoad);
				}
			}		

			System.Collections.Generic.List<string> approvalCyclePropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> workflowCycleApproverPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> workflowApprovalCycleHistoryPropertiesToLoad = new System.Collections.Generic.List<string>();

			// This pass runs whether or not "ALL" was given, so nested requests are honoured
			// either way.
			foreach (string propertyToLoad in propertiesToLoad)
			{
				//ApprovalCycle
				if (propertyToLoad.StartsWith("ApprovalCycle."))
				{
					approvalCyclePropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//Approvers
				if (propertyToLoad.StartsWith("Approvers."))
				{
					// The property is called Approvers, but its span is built by
					// BuildWorkflowCycleApproverLoadSpan. For example, "Approvers.Customer.Name"
					// reaches that builder as "Customer.Name", and then BuildCustomerLoadSpan as
					// "Name".
					workflowCycleApproverPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//WorkflowApprovalCycleHistoryEntries
				if (propertyToLoad.StartsWith("WorkflowApprovalCycleHistoryEntries."))
				{
					workflowApprovalCycleHistoryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			if (approvalCyclePropertiesToLoad.Count > 0)
			{
				this.BuildApprovalCycleLoadSpan(loadspan.ApprovalCycle, approvalCyclePropertiesToLoad);
			}
			if (workflowCycleApproverPropertiesToLoad.Count > 0)
			{
				// A dotted approver name does not set loadspan.Approvers.Load. The caller must
				// also pass "Approvers" if the collection's own flag is needed.
				this.BuildWorkflowCycleApproverLoadSpan(loadspan.Approvers, workflowCycleApproverPropertiesToLoad);
			}
			if (workflowApprovalCycleHistoryPropertiesToLoad.Count > 0)
			{
				// This closes a loop with BuildWorkflowApprovalCycleHistoryLoadSpan. A name like
				// "WorkflowApprovalCycleHistoryEntries.WorkflowApprovalCycle.Status" goes two
				// levels deep and stops once no dots remain.
				this.BuildWorkflowApprovalCycleHistoryLoadSpan(loadspan.WorkflowApprovalCycleHistoryEntries, workflowApprovalCycleHistoryPropertiesToLoad);
			}

		}
				
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadWorkflowApprovalCycleProperty(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleLoadSpan loadspan, System.String propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "WorkflowGroupGuid":
					loadspan.WorkflowGroupGuid.Load = true;
					break;				
				case "Status":
					loadspan.Status.Load = true;
					break;				
				case "ApprovalCycle":
					loadspan.ApprovalCycle.Load = true;
					break;				
				case "Approvers":
					loadspan.Approvers.Load = true;
					break;				
				case "WorkflowApprovalCycleHistoryEntries":
					loadspan.WorkflowApprovalCycleHistoryEntries.Load = true;
					break;				
				default:
				   	break;
			}
		}
		#endregion


		#region WorkflowCycleApproverHistory
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory GetWorkflowCycleApproverHistory(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so one caller's choices never leak into
			// another's.
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan();
			this.BuildWorkflowCycleApproverHistoryLoadSpan(loadspan, propertiesToLoad);
			return (Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory)Fenvolia.cSupport.Services.WorkflowCycleApproverHistoryService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverHistoryCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverHistoryCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory> GetWorkflowCycleApproverHistoryCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan();
			this.BuildWorkflowCycleApproverHistoryLoadSpan(loadspan, propertiesToLoad);
			global::Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection workflowcycleapproverhistoryCollection = Fenvolia.cSupport.Services.WorkflowCycleApproverHistoryCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection.ConvertToApiList(workflowcycleapproverhistoryCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverHistoryCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverHistoryCollection"/>.</param>
		public System.Int32 GetWorkflowCycleApproverHistoryCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			return Fenvolia.cSupport.Services.WorkflowCycleApproverHistoryCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Saves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/> object.
		/// </summary>
		/// <param name="workflowCycleApproverHistory">The <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory"/> to be saved.</param>
		public System.Int32 SaveWorkflowCycleApproverHistory(Fenvolia.cSupport.Api.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory)
		{
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory entity = (Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory)workflowCycleApproverHistory;
			Fenvolia.cSupport.Services.WorkflowCycleApproverHistoryService.Save(entity);
			// The identifier is read after Save, so any value Save set on the entity is the one
			// returned.
			return entity.Identifier;
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildWorkflowCycleApproverHistoryLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// "ALL" sets only these five direct flags. Nested approver and history spans are
			// filled only from dotted names.
			if (propertiesToLoad.Contains("ALL"))
			{
				this.LoadWorkflowCycleApproverHistoryProperty(loadspan, "Synopsis");
				this.LoadWorkflowCycleApproverHistoryProperty(loadspan, "WorkflowCycleApprover");
				this.LoadWorkflowCycleApproverHistoryProperty(loadspan, "IncidentApprovalHistoryEntry");
				this.LoadWorkflowCycleApproverHistoryProperty(loadspan, "ChangeApprovalHistoryEntry");
				this.LoadWorkflowCycleApproverHistoryProperty(loadspan, "PurchaseApprovalHistoryEntry");
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadWorkflowCycleApproverHistoryProperty(loadspan, propertyToLoad);
				}
			}		

			System.Collections.Generic.List<string> workflowCycleApproverPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> incidentApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> changeApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> purchaseApprovalHistoryEntryPropertiesToLoad = new System.Collections.Generic.List<string>();

			// Every matching prefix is checked for each name, and at most one can match, because
			// each prefix ends with a dot.
			foreach (string propertyToLoad in propertiesToLoad)
			{
				//WorkflowCycleApprover
				if (propertyToLoad.StartsWith("WorkflowCycleApprover."))
				{
					workflowCycleApproverPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//IncidentApprovalHistoryEntry
				if (propertyToLoad.StartsWith("IncidentApprovalHistoryEntry."))
				{
					incidentApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//ChangeApprovalHistoryEntry
				if (propertyToLoad.StartsWith("ChangeApprovalHistoryEntry."))
				{
					changeApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//PurchaseApprovalHistoryEntry
				if (propertyToLoad.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					purchaseApprovalHistoryEntryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			if (workflowCycleApproverPropertiesToLoad.Count > 0)
			{
				// This can recurse into BuildWorkflowCycleApproverLoadSpan and from there back
				// into this builder through WorkflowCycleApproverHistoryEntries. Each hop removes
				// one segment, so the depth is limited by the number of dots in the longest name.
				this.BuildWorkflowCycleApproverLoadSpan(loadspan.WorkflowCycleApprover, workflowCycleApproverPropertiesToLoad);
			}
			if (incidentApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				this.BuildIncidentApprovalHistoryLoadSpan(loadspan.IncidentApprovalHistoryEntry, incidentApprovalHistoryEntryPropertiesToLoad);
			}
			if (changeApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				this.BuildChangeApprovalHistoryLoadSpan(loadspan.ChangeApprovalHistoryEntry, changeApprovalHistoryEntryPropertiesToLoad);
			}
			if (purchaseApprovalHistoryEntryPropertiesToLoad.Count > 0)
			{
				this.BuildPurchaseApprovalHistoryLoadSpan(loadspan.PurchaseApprovalHistoryEntry, purchaseApprovalHistoryEntryPropertiesToLoad);
			}

		}
				
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadWorkflowCycleApproverHistoryProperty(Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadspan, System.String propertyToLoad)
		{
			// Names must match these cases exactly and case-sensitively. Anything else is ignored.
			switch (propertyToLoad)
			{
				case "Synopsis":
					loadspan.Synopsis.Load = true;
					break;				
				case "WorkflowCycleApprover":
					loadspan.WorkflowCycleApprover.Load = true;
					break;				
				case "IncidentApprovalHistoryEntry":
					loadspan.IncidentApprovalHistoryEntry.Load = true;
					break;				
				case "ChangeApprovalHistoryEntry":
					loadspan.ChangeApprovalHistoryEntry.Load = true;
					break;				
				case "PurchaseApprovalHistoryEntry":
					loadspan.PurchaseApprovalHistoryEntry.Load = true;
					break;				
				default:
				   	break;
			}
		}
		#endregion


		#region WorkflowCycleApprover
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/> object based on the given <see cref="System.Int32"/> identifier.
		/// </summary>
		/// <param name="identifier">The identifier to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/>.</param>
		public global::Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover GetWorkflowCycleApprover(System.Int32 identifier, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// A fresh span is used for each request, so one caller's choices never leak into
			// another's.
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan();
			this.BuildWorkflowCycleApproverLoadSpan(loadspan, propertiesToLoad);
			return (Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover)Fenvolia.cSupport.Services.WorkflowCycleApproverService.Get(identifier, loadspan);
		}
		
		/// <summary>
		/// Retrieves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/> <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverCollection"/> based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverCollection"/>.</param>
		public System.Collections.Generic.List<Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover> GetWorkflowCycleApproverCollection(Fenvolia.cSupport.EntityQuery query, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadspan = new global::Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan();
			this.BuildWorkflowCycleApproverLoadSpan(loadspan, propertiesToLoad);
			global::Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverCollection workflowcycleapproverCollection = Fenvolia.cSupport.Services.WorkflowCycleApproverCollectionService.Get(query, loadspan);
			return global::Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverCollection.ConvertToApiList(workflowcycleapproverCollection);
		}
		
		/// <summary>
		/// Retrieves a count of <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverCollection"/> objects based on the given <see cref="Fenvolia.EntityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Fenvolia.EntityQuery"/> to use when retrieving the <see cref="Fenvolia.cSupport.Api.Entities.Collections.WorkflowCycleApproverCollection"/>.</param>
		public System.Int32 GetWorkflowCycleApproverCollectionCount(Fenvolia.cSupport.EntityQuery query)
		{
			// A count needs no related details, so this call takes no property list.
			return Fenvolia.cSupport.Services.WorkflowCycleApproverCollectionService.GetCount(query);
		}
		
		/// <summary>
		/// Saves a <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/> object.
		/// </summary>
		/// <param name="workflowCycleApprover">The <see cref="Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover"/> to be saved.</param>
		public System.Int32 SaveWorkflowCycleApprover(Fenvolia.cSupport.Api.Entities.WorkflowCycleApprover workflowCycleApprover)
		{
			Fenvolia.cSupport.Entities.WorkflowCycleApprover entity = (Fenvolia.cSupport.Entities.WorkflowCycleApprover)workflowCycleApprover;
			Fenvolia.cSupport.Services.WorkflowCycleApproverService.Save(entity);
			// The identifier is read after Save, so any value Save set on the entity is the one
			// returned.
			return entity.Identifier;
		}
		
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertiesToLoad">Property names to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		public void BuildWorkflowCycleApproverLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadspan, System.Collections.Generic.List<System.String> propertiesToLoad)
		{
			// The names here must match the cases in LoadWorkflowCycleApproverProperty, or "ALL"
			// will miss any that are left out.
			if (propertiesToLoad.Contains("ALL"))
			{
				this.LoadWorkflowCycleApproverProperty(loadspan, "Status");
				this.LoadWorkflowCycleApproverProperty(loadspan, "WorkflowApprovalCycle");
				this.LoadWorkflowCycleApproverProperty(loadspan, "Customer");
				this.LoadWorkflowCycleApproverProperty(loadspan, "Rep");
				this.LoadWorkflowCycleApproverProperty(loadspan, "WorkflowCycleApproverHistoryEntries");
			}
			else
			{
				foreach (string propertyToLoad in propertiesToLoad)
				{
					this.LoadWorkflowCycleApproverProperty(loadspan, propertyToLoad);
				}
			}		

			System.Collections.Generic.List<string> workflowApprovalCyclePropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> customerPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> repPropertiesToLoad = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> workflowCycleApproverHistoryPropertiesToLoad = new System.Collections.Generic.List<string>();

			// This pass runs even when "ALL" is present. Dotted names therefore add nested detail
			// on top of the direct flags.
			foreach (string propertyToLoad in propertiesToLoad)
			{
				//WorkflowApprovalCycle
				if (propertyToLoad.StartsWith("WorkflowApprovalCycle."))
				{
					workflowApprovalCyclePropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//Customer
				if (propertyToLoad.StartsWith("Customer."))
				{
					customerPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//Rep
				if (propertyToLoad.StartsWith("Rep."))
				{
					// The prefix is the property name "Rep.", not a type name. For example,
					// "Rep.Name" reaches BuildSupportRepresentativeLoadSpan as "Name".
					repPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}

				//WorkflowCycleApproverHistoryEntries
				if (propertyToLoad.StartsWith("WorkflowCycleApproverHistoryEntries."))
				{
					workflowCycleApproverHistoryPropertiesToLoad.Add(propertyToLoad.Substring(propertyToLoad.IndexOf(".") + 1));
				}
			}

			if (workflowApprovalCyclePropertiesToLoad.Count > 0)
			{
				// This can recurse into BuildWorkflowApprovalCycleLoadSpan, which can come back
				// here through "Approvers." names. The recursion still ends because each hop
				// strips one segment.
				this.BuildWorkflowApprovalCycleLoadSpan(loadspan.WorkflowApprovalCycle, workflowApprovalCyclePropertiesToLoad);
			}
			if (customerPropertiesToLoad.Count > 0)
			{
				// Customer and Rep are built by their own builders. What each of them accepts is
				// decided there, not here.
				this.BuildCustomerLoadSpan(loadspan.Customer, customerPropertiesToLoad);
			}
			if (repPropertiesToLoad.Count > 0)
			{
				this.BuildSupportRepresentativeLoadSpan(loadspan.Rep, repPropertiesToLoad);
			}
			if (workflowCycleApproverHistoryPropertiesToLoad.Count > 0)
			{
				// This closes the loop with BuildWorkflowCycleApproverHistoryLoadSpan through its
				// "WorkflowCycleApprover." prefix. Each level consumes one segment.
				this.BuildWorkflowCycleApproverHistoryLoadSpan(loadspan.WorkflowCycleApproverHistoryEntries, workflowCycleApproverHistoryPropertiesToLoad);
			}

		}
				
		/// <summary>
		/// Builds the load span based on the property names passed in.
		/// </summary>
		/// <param name="loadspan"><see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/> to be built.</param>
		/// <param name="propertyToLoad">Property name to include in the <see cref="Fenvolia.cSupport.BaseClasses.LoadSpan"/>.</param>
		private void LoadWorkflowCycleApproverProperty(Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverLoadSpan loadspan, System.String propertyToLoad)
		{
			switch (propertyToLoad)
			{
				case "Status":
					loadspan.Status.Load = true;
					break;				
				case "WorkflowApprovalCycle":
					loadspan.WorkflowApprovalCycle.Load = true;
					break;				
				case "Customer":
					loadspan.Customer.Load = true;
					break;				
				case "Rep":
					loadspan.Rep.Load = true;
					break;				
				case "WorkflowCycleApproverHistoryEntries":
					loadspan.WorkflowCycleApproverHistoryEntries.Load = true;
					break;				
				default:
				   	break;
			}
		}
		#endregion

	}
}
