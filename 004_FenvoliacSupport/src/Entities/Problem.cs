using System;

using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// An organized item that is driven by Problem Management. A Problem is a potential 
	/// or confirmed error that can cause one or more incidents. It often takes much longer 
	/// to find a resolution for a problem than it does for the relevant incidents.
	/// </summary>
	public class Problem : Generated.ProblemBase, ICorrespondenceContainer, IOthersToNotifyContainer, IAssetContainer, IAttachmentContainer, IEscalationContainer, IWorkItem, IConfigurationItemContainer
	{
		private int _missedEmergencyEscalationsCount = 0;	//values for searching related to missed emergency escalations
		#region Class Data
		/// <summary>
		/// the incidents associated with this <see cref="Problem"/>
		/// </summary>
		protected IncidentCollection associatedIncidents = null;
		/// <summary>
		/// the purchases associated with this <see cref="Problem"/>
		/// </summary>
		protected PurchaseCollection associatedPurchases = null;
		/// <summary>
		/// the changes associated with this <see cref="Problem"/>
		/// </summary>
		protected ChangeCollection associatedChanges = null;
		/// <summary>
		/// contains a list of previously attached <see cref="ProblemAttachment"/>
		/// created against this item
		/// </summary>
		protected ProblemAttachmentCollection attachments = null;
		/// <summary>
		/// comma seperated list of assets to reverse
		/// </summary>
		private string _assetsToReverse = String.Empty;
		/// <summary>
		/// contains a list of any <see cref="Asset"/> that are directly 
		/// related to this <see cref="Problem"/>
		/// </summary>
		protected AssetCollection assets = null;
		/// <summary>
		/// contains the set of <see cref="Customer"/> other than the 
		/// "owner" of the item that may want to be alerted of actions 
		/// taken against it
		/// </summary>
		protected CustomerCollection otherCustomrsToNotify = null;
		/// <summary>
		/// contains the set of <see cref="SupportRepresentative"/> other than the 
		/// "owner" of the item that may want to be alerted of actions 
		/// taken against it
		/// </summary>
		protected SupportRepresentativeCollection otherRepsToNotify = null;
		/// <summary>
		/// contains the list of <see cref="ConfigurationItem"/>
		/// associated directly to this problem
		/// </summary>
		protected ConfigurationItemCollection associatedConfigurationItems = null;

		/// <summary>
		/// stores the value assigned through <see cref="Guid"/>
		/// </summary>
		protected Guid guid = Guid.Empty;

		/// <summary>
		/// the ServiceLevelAgreement applied to this <see cref="Problem"/>
		/// </summary>
		private ServiceLevelAgreement _effectiveSla = new ServiceLevelAgreement();
		/// <summary>
		/// contains the collection of priority timeline events
		/// </summary>
		protected PriorityTimelineEventCollection priorityTimelineEvents = null;
		/// <summary>
		/// contains the collection of category timeline events
		/// </summary>
		protected CategoryTimelineEventCollection categoryTimelineEvents = null;
		/// <summary>
		/// contains the collection of status timeline events
		/// </summary>
		protected StatusTimelineEventCollection statusTimelineEvents = null;
		/// <summary>
		/// contains the collection of assignee timeline events
		/// </summary>
		protected AssigneeTimelineEventCollection assigneeTimelineEvents = null;
		/// <summary>
		/// contains the associated customer
		/// </summary>
		protected Customer customer = new Customer();
		#endregion

		#region Properties

		/// <summary>
		/// gets/sets the Incidents associated with this Problem
		/// </summary>
		[Auditable("Associated Incidents", false, false, false, true, 14)]
		public IncidentCollection AssociatedIncidents
		{
			get
			{
				// Reaches the store only for a saved, fully loaded Problem whose span is still
				// Unloaded. A new item has nothing stored, and while IsLoading is set Fill is
				// already populating, so it is not called again.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedIncidents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag tells Fill which part to fetch. The lazy load is logged only
					// the first time the flag is raised for this span, not on every call.
					if (!LoadSpan.AssociatedIncidents.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedIncidents.Load = true;
					}
					// Fill works on the whole Problem from the flags on LoadSpan, so other parts
					// flagged for loading may be filled in the same call.
					Services.ProblemService.Fill(this);
				}

				// If nothing was filled or null was assigned, callers get an empty collection
				// rather than null.
				if (associatedIncidents == null)
				{
					associatedIncidents = new IncidentCollection();
					// Merging first and then sharing the Problem's own span object means later
					// state changes made through the collection show up in
					// LoadSpan.AssociatedIncidents.
					LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
					associatedIncidents.LoadSpan = LoadSpan.AssociatedIncidents;
					// List items are always flagged read-only here. The collection itself is made
					// read-only only when the Problem is.
					associatedIncidents.IsListItemsReadOnly = true;
					// This also covers a collection first created after SetReadOnly has run.
					if (IsReadOnly) associatedIncidents.IsReadOnly = true;
				}

				return associatedIncidents;
			}
			set
			{
				// Checked before any span state changes, so a refused edit leaves the load state
				// as it was.
				VerifyIsEditable();

				// Despite its name, this holds the incoming value.
				IncidentCollection oldValue = value;

				// A value assigned during loading comes from the store, so it is marked Loaded,
				// not Dirty.
				if (IsLoading)
				{
					LoadSpan.AssociatedIncidents.SetState(LoadSpanState.Loaded);
				}
				else
				{
					// The span becomes Dirty on any assignment while it is still Unloaded, or when
					// a different instance replaces the current one. Reassigning the same instance
					// to a loaded span leaves its state alone, so edits made in place depend on
					// the collection's own span.
					if (LoadSpan.AssociatedIncidents.State == LoadSpanState.Unloaded ||
						(associatedIncidents != oldValue))
					{
						LoadSpan.AssociatedIncidents.SetState(LoadSpanState.Dirty);
					}
				}
				// Null is accepted; the next get then builds an empty collection.
				associatedIncidents = oldValue;

				if (associatedIncidents != null)
				{
					// The span is re-pointed only when the value carries a span of its own, which
					// avoids merging the Problem's span into itself.
					if (associatedIncidents.LoadSpan != LoadSpan.AssociatedIncidents)
					{
						LoadSpan.AssociatedIncidents.Merge(associatedIncidents.LoadSpan);
						associatedIncidents.LoadSpan = LoadSpan.AssociatedIncidents;
					}
					associatedIncidents.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedIncidents.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the Purchases associated with this Problem
		/// </summary>
		[Auditable("Associated Purchases", false, false, false, true, 18)]
		public PurchaseCollection AssociatedPurchases
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents, applied to the purchases
				// span.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedPurchases.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AssociatedPurchases.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedPurchases.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (associatedPurchases == null)
				{
					associatedPurchases = new PurchaseCollection();
					LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
					associatedPurchases.LoadSpan = LoadSpan.AssociatedPurchases;
					associatedPurchases.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedPurchases.IsReadOnly = true;
				}

				return associatedPurchases;
			}
			set
			{
				// Same assignment rules as AssociatedIncidents: Loaded while loading, otherwise
				// Dirty when unloaded or replaced.
				VerifyIsEditable();

				PurchaseCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.AssociatedPurchases.State == LoadSpanState.Unloaded ||
						(associatedPurchases != oldValue))
					{
						LoadSpan.AssociatedPurchases.SetState(LoadSpanState.Dirty);
					}
				}
				associatedPurchases = oldValue;

				if (associatedPurchases != null)
				{
					if (associatedPurchases.LoadSpan != LoadSpan.AssociatedPurchases)
					{
						LoadSpan.AssociatedPurchases.Merge(associatedPurchases.LoadSpan);
						associatedPurchases.LoadSpan = LoadSpan.AssociatedPurchases;
					}
					associatedPurchases.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedPurchases.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the Changes associated with this Problem
		/// </summary>
		[Auditable("Associated Changes", false, false, false, true, 17)]
		public ChangeCollection AssociatedChanges
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents, applied to the changes
				// span.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedChanges.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AssociatedChanges.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedChanges.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (associatedChanges == null)
				{
					associatedChanges = new ChangeCollection();
					LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
					associatedChanges.LoadSpan = LoadSpan.AssociatedChanges;
					associatedChanges.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedChanges.IsReadOnly = true;
				}

				return associatedChanges;
			}
			set
			{
				VerifyIsEditable();

				ChangeCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedChanges.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.AssociatedChanges.State == LoadSpanState.Unloaded ||
						(associatedChanges != oldValue))
					{
						LoadSpan.AssociatedChanges.SetState(LoadSpanState.Dirty);
					}
				}
				associatedChanges = oldValue;

				if (associatedChanges != null)
				{
					if (associatedChanges.LoadSpan != LoadSpan.AssociatedChanges)
					{
						LoadSpan.AssociatedChanges.Merge(associatedChanges.LoadSpan);
						associatedChanges.LoadSpan = LoadSpan.AssociatedChanges;
					}
					associatedChanges.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedChanges.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the Attachments for this Problem
		/// </summary>
		public ProblemAttachmentCollection Attachments
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents. Attachments carries no
				// Auditable attribute, unlike the other associations.
				if (!IsLoading && !IsNew && LoadSpan.Attachments.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Attachments.Load)
					{
						LogLazyLoad();
						LoadSpan.Attachments.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (attachments == null)
				{
					attachments = new ProblemAttachmentCollection();
					LoadSpan.Attachments.Merge(attachments.LoadSpan);
					attachments.LoadSpan = LoadSpan.Attachments;
					attachments.IsListItemsReadOnly = true;
					if (IsReadOnly) attachments.IsReadOnly = true;
				}

				return attachments;
			}
			set
			{
				// Same assignment rules as AssociatedIncidents. The explicit conversion below
				// relies on this setter to move the span out of Unloaded.
				VerifyIsEditable();

				ProblemAttachmentCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.Attachments.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Attachments.State == LoadSpanState.Unloaded ||
						(attachments != oldValue))
					{
						LoadSpan.Attachments.SetState(LoadSpanState.Dirty);
					}
				}
				attachments = oldValue;

				if (attachments != null)
				{
					if (attachments.LoadSpan != LoadSpan.Attachments)
					{
						LoadSpan.Attachments.Merge(attachments.LoadSpan);
						attachments.LoadSpan = LoadSpan.Attachments;
					}
					attachments.IsListItemsReadOnly = true;
					if (IsReadOnly) attachments.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the reverse asset field
		/// </summary>
		public string AssetsToReverse
		{
			// A plain field outside the load span: reading it never fills and setting it never
			// marks anything dirty.
			get { return _assetsToReverse; }
			set { _assetsToReverse = value; }
		}

		/// <summary>
		/// gets and sets the assets associated with this problem
		/// </summary>
		[Auditable("Assets", false, false, false, true, 15)]
		public AssetCollection Assets
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents, applied to the assets
				// span.
				if (!IsLoading && !IsNew && LoadSpan.Assets.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Assets.Load)
					{
						LogLazyLoad();
						LoadSpan.Assets.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (assets == null)
				{
					assets = new AssetCollection();
					LoadSpan.Assets.Merge(assets.LoadSpan);
					assets.LoadSpan = LoadSpan.Assets;
					assets.IsListItemsReadOnly = true;
					if (IsReadOnly) assets.IsReadOnly = true;
				}

				return assets;
			}
			set
			{
				VerifyIsEditable();

				AssetCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.Assets.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.Assets.State == LoadSpanState.Unloaded ||
						(assets != oldValue))
					{
						LoadSpan.Assets.SetState(LoadSpanState.Dirty);
					}
				}
				assets = oldValue;

				if (assets != null)
				{
					if (assets.LoadSpan != LoadSpan.Assets)
					{
						LoadSpan.Assets.Merge(assets.LoadSpan);
						assets.LoadSpan = LoadSpan.Assets;
					}
					assets.IsListItemsReadOnly = true;
					if (IsReadOnly) assets.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the set of Customers other than the 
		/// "owner" of the item that may want to be alerted of actions 
		/// taken against it
		/// </summary>
		[Auditable("Others to Notify", false, false, false, true, 16)]
		public CustomerCollection OtherCustomersToNotify
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents. The field it backs is
				// otherCustomrsToNotify.
				if (!IsLoading && !IsNew && LoadSpan.OtherCustomersToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.OtherCustomersToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherCustomersToNotify.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (otherCustomrsToNotify == null)
				{
					otherCustomrsToNotify = new CustomerCollection();
					LoadSpan.OtherCustomersToNotify.Merge(otherCustomrsToNotify.LoadSpan);
					otherCustomrsToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
					otherCustomrsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly) otherCustomrsToNotify.IsReadOnly = true;
				}

				return otherCustomrsToNotify;
			}
			set
			{
				VerifyIsEditable();

				CustomerCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.OtherCustomersToNotify.State == LoadSpanState.Unloaded ||
						(otherCustomrsToNotify != oldValue))
					{
						LoadSpan.OtherCustomersToNotify.SetState(LoadSpanState.Dirty);
					}
				}
				otherCustomrsToNotify = oldValue;

				if (otherCustomrsToNotify != null)
				{
					if (otherCustomrsToNotify.LoadSpan != LoadSpan.OtherCustomersToNotify)
					{
						LoadSpan.OtherCustomersToNotify.Merge(otherCustomrsToNotify.LoadSpan);
						otherCustomrsToNotify.LoadSpan = LoadSpan.OtherCustomersToNotify;
					}
					otherCustomrsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly) otherCustomrsToNotify.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the set of Reps other than the 
		/// "owner" of the item that may want to be alerted of actions 
		/// taken against it
		/// </summary>
		[Auditable("Others to Notify", false, false, false, true, 19)]
		public SupportRepresentativeCollection OtherRepsToNotify
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents, applied to the support
				// representatives span.
				if (!IsLoading && !IsNew && LoadSpan.OtherRepsToNotify.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.OtherRepsToNotify.Load)
					{
						LogLazyLoad();
						LoadSpan.OtherRepsToNotify.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (otherRepsToNotify == null)
				{
					otherRepsToNotify = new SupportRepresentativeCollection();
					LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
					otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
					otherRepsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly) otherRepsToNotify.IsReadOnly = true;
				}

				return otherRepsToNotify;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentativeCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.OtherRepsToNotify.State == LoadSpanState.Unloaded ||
						(otherRepsToNotify != oldValue))
					{
						LoadSpan.OtherRepsToNotify.SetState(LoadSpanState.Dirty);
					}
				}
				otherRepsToNotify = oldValue;

				if (otherRepsToNotify != null)
				{
					if (otherRepsToNotify.LoadSpan != LoadSpan.OtherRepsToNotify)
					{
						LoadSpan.OtherRepsToNotify.Merge(otherRepsToNotify.LoadSpan);
						otherRepsToNotify.LoadSpan = LoadSpan.OtherRepsToNotify;
					}
					otherRepsToNotify.IsListItemsReadOnly = true;
					if (IsReadOnly) otherRepsToNotify.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets the list of <see cref="ConfigurationItem"/>
		/// associated directly to this problem
		/// </summary>
		[Auditable("Associated Configuration Items", false, false, false, true, 20)]
		public ConfigurationItemCollection AssociatedConfigurationItems
		{
			get
			{
				// Same lazy-load and span rules as AssociatedIncidents, applied to the
				// configuration items span.
				if (!IsLoading && !IsNew && LoadSpan.AssociatedConfigurationItems.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AssociatedConfigurationItems.Load)
					{
						LogLazyLoad();
						LoadSpan.AssociatedConfigurationItems.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (associatedConfigurationItems == null)
				{
					associatedConfigurationItems = new ConfigurationItemCollection();
					LoadSpan.AssociatedConfigurationItems.Merge(associatedConfigurationItems.LoadSpan);
					associatedConfigurationItems.LoadSpan = LoadSpan.AssociatedConfigurationItems;
					associatedConfigurationItems.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedConfigurationItems.IsReadOnly = true;
				}

				return associatedConfigurationItems;
			}
			set
			{
				VerifyIsEditable();

				ConfigurationItemCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.AssociatedConfigurationItems.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.AssociatedConfigurationItems.State == LoadSpanState.Unloaded ||
						(associatedConfigurationItems != oldValue))
					{
						LoadSpan.AssociatedConfigurationItems.SetState(LoadSpanState.Dirty);
					}
				}
				associatedConfigurationItems = oldValue;

				if (associatedConfigurationItems != null)
				{
					if (associatedConfigurationItems.LoadSpan != LoadSpan.AssociatedConfigurationItems)
					{
						LoadSpan.AssociatedConfigurationItems.Merge(associatedConfigurationItems.LoadSpan);
						associatedConfigurationItems.LoadSpan = LoadSpan.AssociatedConfigurationItems;
					}
					associatedConfigurationItems.IsListItemsReadOnly = true;
					if (IsReadOnly) associatedConfigurationItems.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets/sets the Guid
		/// </summary>
		public Guid Guid
		{
			get { return Guid.Empty; }
			set { guid = value; }
		}

		/// <summary>
		/// gets/sets the <see cref="ServiceLevelAgreement"/> to apply to 
		/// this <see cref="Problem"/> instance
		/// </summary>
		public ServiceLevelAgreement EffectiveSla
		{
			// Starts as a new ServiceLevelAgreement, so it is never null unless null is assigned.
			get { return _effectiveSla; }
			set { _effectiveSla = value; }
		}

		/// <summary>
		/// gets the collection of <see cref="PriorityTimelineEvent"/> instances
		/// </summary>
		public PriorityTimelineEventCollection PriorityTimelineEvents
		{
			get
			{
				// The four timeline collections follow the same lazy-load and span rules as
				// AssociatedIncidents, each on its own span.
				if (!IsLoading && !IsNew && LoadSpan.PriorityTimelineEvents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.PriorityTimelineEvents.Load)
					{
						LogLazyLoad();
						LoadSpan.PriorityTimelineEvents.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (priorityTimelineEvents == null)
				{
					priorityTimelineEvents = new PriorityTimelineEventCollection();
					LoadSpan.PriorityTimelineEvents.Merge(priorityTimelineEvents.LoadSpan);
					priorityTimelineEvents.LoadSpan = LoadSpan.PriorityTimelineEvents;
					priorityTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) priorityTimelineEvents.IsReadOnly = true;
				}

				return priorityTimelineEvents;
			}
			set
			{
				VerifyIsEditable();

				PriorityTimelineEventCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.PriorityTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.PriorityTimelineEvents.State == LoadSpanState.Unloaded ||
						(priorityTimelineEvents != oldValue))
					{
						LoadSpan.PriorityTimelineEvents.SetState(LoadSpanState.Dirty);
					}
				}
				priorityTimelineEvents = oldValue;

				if (priorityTimelineEvents != null)
				{
					if (priorityTimelineEvents.LoadSpan != LoadSpan.PriorityTimelineEvents)
					{
						LoadSpan.PriorityTimelineEvents.Merge(priorityTimelineEvents.LoadSpan);
						priorityTimelineEvents.LoadSpan = LoadSpan.PriorityTimelineEvents;
					}
					priorityTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) priorityTimelineEvents.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets the collection of <see cref="CategoryTimelineEvent"/> instances
		/// </summary>
		public CategoryTimelineEventCollection CategoryTimelineEvents
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CategoryTimelineEvents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CategoryTimelineEvents.Load)
					{
						LogLazyLoad();
						LoadSpan.CategoryTimelineEvents.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (categoryTimelineEvents == null)
				{
					categoryTimelineEvents = new CategoryTimelineEventCollection();
					LoadSpan.CategoryTimelineEvents.Merge(categoryTimelineEvents.LoadSpan);
					categoryTimelineEvents.LoadSpan = LoadSpan.CategoryTimelineEvents;
					categoryTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) categoryTimelineEvents.IsReadOnly = true;
				}

				return categoryTimelineEvents;
			}
			set
			{
				VerifyIsEditable();

				CategoryTimelineEventCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.CategoryTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.CategoryTimelineEvents.State == LoadSpanState.Unloaded ||
						(categoryTimelineEvents != oldValue))
					{
						LoadSpan.CategoryTimelineEvents.SetState(LoadSpanState.Dirty);
					}
				}
				categoryTimelineEvents = oldValue;

				if (categoryTimelineEvents != null)
				{
					if (categoryTimelineEvents.LoadSpan != LoadSpan.CategoryTimelineEvents)
					{
						LoadSpan.CategoryTimelineEvents.Merge(categoryTimelineEvents.LoadSpan);
						categoryTimelineEvents.LoadSpan = LoadSpan.CategoryTimelineEvents;
					}
					categoryTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) categoryTimelineEvents.IsReadOnly = true;
				}
			}
		}


		/// <summary>
		/// gets the collection of <see cref="StatusTimelineEvent"/> instances
		/// </summary>
		public StatusTimelineEventCollection StatusTimelineEvents
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.StatusTimelineEvents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.StatusTimelineEvents.Load)
					{
						LogLazyLoad();
						LoadSpan.StatusTimelineEvents.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (statusTimelineEvents == null)
				{
					statusTimelineEvents = new StatusTimelineEventCollection();
					LoadSpan.StatusTimelineEvents.Merge(statusTimelineEvents.LoadSpan);
					statusTimelineEvents.LoadSpan = LoadSpan.StatusTimelineEvents;
					statusTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) statusTimelineEvents.IsReadOnly = true;
				}

				return statusTimelineEvents;
			}
			set
			{
				VerifyIsEditable();

				StatusTimelineEventCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.StatusTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.StatusTimelineEvents.State == LoadSpanState.Unloaded ||
						(statusTimelineEvents != oldValue))
					{
						LoadSpan.StatusTimelineEvents.SetState(LoadSpanState.Dirty);
					}
				}
				statusTimelineEvents = oldValue;

				if (statusTimelineEvents != null)
				{
					if (statusTimelineEvents.LoadSpan != LoadSpan.StatusTimelineEvents)
					{
						LoadSpan.StatusTimelineEvents.Merge(statusTimelineEvents.LoadSpan);
						statusTimelineEvents.LoadSpan = LoadSpan.StatusTimelineEvents;
					}
					statusTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) statusTimelineEvents.IsReadOnly = true;
				}
			}
		}

		/// <summary>
		/// gets the collection of <see cref="AssigneeTimelineEvent"/> instances
		/// </summary>
		public AssigneeTimelineEventCollection AssigneeTimelineEvents
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.AssigneeTimelineEvents.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.AssigneeTimelineEvents.Load)
					{
						LogLazyLoad();
						LoadSpan.AssigneeTimelineEvents.Load = true;
					}
					Services.ProblemService.Fill(this);
				}

				if (assigneeTimelineEvents == null)
				{
					assigneeTimelineEvents = new AssigneeTimelineEventCollection();
					LoadSpan.AssigneeTimelineEvents.Merge(assigneeTimelineEvents.LoadSpan);
					assigneeTimelineEvents.LoadSpan = LoadSpan.AssigneeTimelineEvents;
					assigneeTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) assigneeTimelineEvents.IsReadOnly = true;
				}

				return assigneeTimelineEvents;
			}
			set
			{
				VerifyIsEditable();

				AssigneeTimelineEventCollection oldValue = value;

				if (IsLoading)
				{
					LoadSpan.AssigneeTimelineEvents.SetState(LoadSpanState.Loaded);
				}
				else
				{
					if (LoadSpan.AssigneeTimelineEvents.State == LoadSpanState.Unloaded ||
						(assigneeTimelineEvents != oldValue))
					{
						LoadSpan.AssigneeTimelineEvents.SetState(LoadSpanState.Dirty);
					}
				}
				assigneeTimelineEvents = oldValue;

				if (assigneeTimelineEvents != null)
				{
					if (assigneeTimelineEvents.LoadSpan != LoadSpan.AssigneeTimelineEvents)
					{
						LoadSpan.AssigneeTimelineEvents.Merge(assigneeTimelineEvents.LoadSpan);
						assigneeTimelineEvents.LoadSpan = LoadSpan.AssigneeTimelineEvents;
					}
					assigneeTimelineEvents.IsListItemsReadOnly = true;
					if (IsReadOnly) assigneeTimelineEvents.IsReadOnly = true;
				}

			}
		}

		/// <summary>
		/// gets/sets the MissedEmergencyEscalationsCount - used for ordering in searching
		/// </summary>		
		public int MissedEmergencyEscalationsCount
		{
			// Like AssetsToReverse, this value sits outside the load span and is never lazily
			// loaded or marked dirty.
			get { return _missedEmergencyEscalationsCount; }
			set { _missedEmergencyEscalationsCount = value; }
		}

		#region IWorkItem Members
		/// <summary>
		/// gets the <see cref="Customer"/> held by this item
		/// </summary>
		public Customer Customer
		{
			// There is no setter, so this is always the instance created with the Problem.
			get { return customer; }
		}

		/// <summary>
		/// Appended to the value of the Entry field
		/// for a Status by the <see cref="FENVOLIA.cSupport.Services.CorrespondenceService.Save"/>
		/// instance of <see cref="FENVOLIA.cSupport.Services.IObjectPersistentService{EntityT}"/> interface
		/// to create a finalized <see cref="CorrespondenceEntry"/> for 
		/// saving this item to the database.
		/// </summary>
		public string StatusLabel
		{
			// Needs Status to be set, because Label is read directly from it.
			get { return Status.Label; }
		}

		/// <summary>
		/// see <see cref="IWorkItem.EntityName"/>
		/// </summary>
		public string EntityName
		{
			get { return "Problem"; }
		}

		/// <summary>
		/// see <see cref="IWorkItem.EntityType"/>
		/// </summary>
		public EntityTypes EntityType
		{
			get { return EntityTypes.Problem; }
		}

		/// <summary>
		/// see <see cref="IWorkItem.DataKey"/>
		/// </summary>
		public string DataKey
		{
			get
			{
				// Both SourceIncident and SourcePurchase must be set, since the Identifier of each
				// is read. For example, Identifier 12, source incident 34 and source purchase 56
				// give "12:" + (int)EntityTypes.Problem + ":34:56".
				return String.Format("{0}:{1}:{2}:{3}", Identifier, EntityTypes.Problem, SourceIncident.Identifier, SourcePurchase.Identifier);
			}
		}

		/// <summary>
		/// see <see cref="IWorkItem.PriorityInt"/>
		/// </summary>
		public int PriorityInt
		{
			get { return (int)Priority; }
		}
		#endregion

		#region CurrentWorkflow
		/// <summary>
		/// gets a newly generated workflow group identifier
		/// </summary>
		public Guid CurrentWorkflowGroup
		{
			// Every read returns a different Guid, so read it once and keep the value if it must
			// match later.
			get { return Guid.NewGuid(); }
		}
		#endregion

		#region CurrentWorkflow
		/// <summary>
		/// gets an empty <see cref="ApprovalCycle"/>
		/// </summary>
		public ApprovalCycle CurrentApprovalCycle
		{
			// A new instance on every read; changes made to it are not kept by the Problem.
			get { return new ApprovalCycle(); }
		}
		#endregion

		#region ServiceContract
		/// <summary>
		/// gets an empty <see cref="ServiceContract"/>
		/// </summary>
		public ServiceContract ServiceContract
		{
			// A new instance on every read; changes made to it are not kept by the Problem.
			get { return new ServiceContract(); }
		}
		#endregion

		#region Company
		/// <summary>
		/// gets an empty <see cref="Company"/>
		/// </summary>
		public Company Company
		{
			// A new instance on every read; changes made to it are not kept by the Problem.
			get { return new Company(); }
		}
		#endregion

		#region IsCourtesyTicket
		/// <summary>
		/// always false for a <see cref="Problem"/>
		/// </summary>
		public bool IsCourtesyTicket
		{
			get { return false; }
		}
		#endregion

		#region Info
		/// <summary>
		/// always empty for a <see cref="Problem"/>
		/// </summary>
		public string Info
		{
			get { return String.Empty; }
		}
		#endregion
		#region Email Related Members
		/// <summary>
		/// see <see cref="Email.Ticket.IStatus"/>
		/// </summary>
		public IStatus IStatus
		{
			get
			{
				// Returns the same object as Status, exposed through the IStatus interface.
				return Status;
			}
		}

		/// <summary>
		/// see <see cref="Email.Ticket.HtmlLink"/>
		/// </summary>
		public string HtmlLink
		{
			get
			{
				return Services.ProblemService.GetProblemLink(this);
			}
		}
		#endregion

		#region Description
		/// <summary>
		/// see <see cref="Fenvolia.cSupport.Entities.IWorkItem.Description"/>
		/// </summary>
		public string Description
		{
			// Description is ShortDescription; DescriptionSortExpression names that property for
			// sorting.
			get { return ShortDescription; }
		}
		#endregion

		#region DescriptionSortExpression
		/// <summary>
		/// see <see cref="Fenvolia.cSupport.Entities.IWorkItem.DescriptionSortExpression"/>
		/// </summary>
		public string DescriptionSortExpression
		{
			get { return "ShortDescription"; }
		}
		#endregion
		#endregion

		#region Constructors
		/// <summary>
		/// Create an empty instance.
		/// </summary>
		public Problem() : base(0)
		{
		}

		/// <summary>
		/// Create an instance using the identifier of the Problem.
		/// </summary>
		/// <param name="identifier">Unique identifier of the Problem instance.</param>
		public Problem(int identifier) : base(identifier, new Fenvolia.cSupport.Entities.LoadSpans.ProblemLoadSpan(false))
		{
		}

		/// <summary>
		/// Create an instance of the Problem merging the load span information.
		/// </summary>
		/// <param name="identifier">Unique identifier of the Problem instance.</param>
		/// <param name="problemLoadSpan">Instance of ProblemLoadSpan.  This will be merged with other instances of the Problem.</param>
		public Problem(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ProblemLoadSpan problemLoadSpan) : base(identifier, problemLoadSpan)
		{
		}
		#endregion

		#region Conversion Methods
		/// <summary>
		/// used to convert from web service types to local
		/// </summary>
		/// <param name="webServiceProblem">the problem to convert</param>
		/// <returns>the converted type</returns>
		public static explicit operator Problem(Fenvolia.cSupport.WebServices.Entities.Problem webServiceProblem)
		{
			// webServiceProblem must not be null. The Problem(int) constructor starts the item
			// with a new ProblemLoadSpan(false).
			Problem problem = new Problem(webServiceProblem.Identifier);

			problem.Number = webServiceProblem.Number;
			problem.CreatedDate = webServiceProblem.CreatedDate;
			problem.ModifiedDate = webServiceProblem.ModifiedDate;
			problem.ClosedDate = webServiceProblem.ClosedDate;
			problem.ShortDescription = webServiceProblem.ShortDescription;
			problem.LongDescription = webServiceProblem.LongDescription;
			problem.RootCause = webServiceProblem.RootCause;
			problem.WorkAround = webServiceProblem.WorkAround;
			problem.Resolution = webServiceProblem.Resolution;
			problem.CustomNumber = webServiceProblem.CustomNumber;
			// Converted through int, so the two priority enums must share numeric values. An
			// unmatched number still casts without error.
			problem.Priority = (IncidentPriority)((int)webServiceProblem.Priority);

			// A missing reference, or an identifier of zero or less, leaves Category at whatever
			// the base class set. The same rule applies to every reference below.
			if (webServiceProblem.Category != null && webServiceProblem.Category.Identifier > 0)
			{
				// Only the fields flagged here are marked for loading on the Category built from
				// the identifier.
				CategoryLoadSpan categoryLoadSpan = new CategoryLoadSpan(false);
				categoryLoadSpan.Guid.Load = true;
				categoryLoadSpan.Entry.Load = true;
				categoryLoadSpan.Level.Load = true;
				categoryLoadSpan.HasChildren.Load = true;
				categoryLoadSpan.CallScript.Load = true;
				categoryLoadSpan.CustomFieldCollectionIdentifier.Load = true;
				categoryLoadSpan.AvailableToCustomers.Load = true;
				categoryLoadSpan.SlaID.Load = true;
				categoryLoadSpan.Parent.Load = true;

				problem.Category = new Category(webServiceProblem.Category.Identifier, categoryLoadSpan);
			}

			if (webServiceProblem.Status != null && webServiceProblem.Status.Identifier > 0)
			{
				// Label, Position and EudLabel are the only status fields flagged for loading.
				ProblemStatusLoadSpan problemStatusLoadSpan = new ProblemStatusLoadSpan(false);
				problemStatusLoadSpan.Label.Load = true;
				problemStatusLoadSpan.Position.Load = true;
				problemStatusLoadSpan.EudLabel.Load = true;

				problem.Status = new ProblemStatus(webServiceProblem.Status.Identifier, problemStatusLoadSpan);
			}

			if (webServiceProblem.SourceIncident != null && webServiceProblem.SourceIncident.Identifier > 0)
			{
				//we need to go really light on this, otherwise we'll have huge loops
				IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
				incidentLoadSpan.CreatedDate.Load = true;
				incidentLoadSpan.Number.Load = true;
				incidentLoadSpan.IssueDescription.Load = true;

				problem.SourceIncident = new Incident(webServiceProblem.SourceIncident.Identifier, incidentLoadSpan);
			}

			if (webServiceProblem.SourcePurchase != null && webServiceProblem.SourcePurchase.Identifier > 0)
			{
				//we need to go really light on this, otherwise we'll have huge loops
				PurchaseLoadSpan purchaseLoadSpan = new PurchaseLoadSpan(false);
				purchaseLoadSpan.Number.Load = true;
				purchaseLoadSpan.CreatedDate.Load = true;
				purchaseLoadSpan.ModifiedDate.Load = true;
				purchaseLoadSpan.ClosedDate.Load = true;
				purchaseLoadSpan.ShortDescription.Load = true;
				purchaseLoadSpan.RequestNumber.Load = true;
				purchaseLoadSpan.Comments.Load = true;
				purchaseLoadSpan.Status.Load = true;
				purchaseLoadSpan.CustomerRequestedBy.Load = true;
				purchaseLoadSpan.CustomerRecipient.Load = true;
				purchaseLoadSpan.CustomerBillTo.Load = true;
				purchaseLoadSpan.CostCenter.Load = true;
				purchaseLoadSpan.JobFunction.Load = true;
				purchaseLoadSpan.Attachments.Load = true;
				purchaseLoadSpan.PurchaseProducts.Load = true;

				problem.SourcePurchase = new Purchase(webServiceProblem.SourcePurchase.Identifier, purchaseLoadSpan);
			}

			// Impact and Urgency each flag only Name and Position.
			if (webServiceProblem.Impact != null && webServiceProblem.Impact.Identifier > 0)
			{
				ImpactLoadSpan impactLoadSpan = new ImpactLoadSpan(false);
				impactLoadSpan.Name.Load = true;
				impactLoadSpan.Position.Load = true;

				problem.Impact = new Impact(webServiceProblem.Impact.Identifier, impactLoadSpan);
			}

			if (webServiceProblem.Urgency != null && webServiceProblem.Urgency.Identifier > 0)
			{
				UrgencyLoadSpan urgencyLoadSpan = new UrgencyLoadSpan(false);
				urgencyLoadSpan.Name.Load = true;
				urgencyLoadSpan.Position.Load = true;

				problem.Urgency = new Urgency(webServiceProblem.Urgency.Identifier, urgencyLoadSpan);
			}

			// With no attachments, or a null list, the Attachments span is left untouched and
			// loads lazily as usual.
			if (webServiceProblem.Attachments != null && webServiceProblem.Attachments.Count > 0)
			{
				// Assigning through the setter first moves the span to Loaded or Dirty, so the
				// getter used in the loop below never calls Fill.
				problem.Attachments = new Fenvolia.cSupport.Entities.Collections.ProblemAttachmentCollection();

				foreach (Fenvolia.cSupport.WebServices.Entities.ProblemAttachment webServiceProblemAttachment in webServiceProblem.Attachments)
				{
					// Each item goes through the explicit conversion defined on ProblemAttachment.
					problem.Attachments.Add((ProblemAttachment)webServiceProblemAttachment);
				}
			}
			return problem;
		}
		#endregion

		#region SetReadOnly
		/// <summary>
		/// see <see cref="Fenvolia.Data.EditableObject{EntityT}.SetReadOnly"/>
		/// </summary>
		internal override void SetReadOnly()
		{
			// The base class is set first. After that, only collections already created are
			// flagged; getters and setters flag the rest when they create or receive them.
			base.SetReadOnly();
			if (associatedIncidents != null) associatedIncidents.IsReadOnly = true;
			if (associatedPurchases != null) associatedPurchases.IsReadOnly = true;
			if (associatedChanges != null) associatedChanges.IsReadOnly = true;
			if (attachments != null) attachments.IsReadOnly = true;
			if (assets != null) assets.IsReadOnly = true;
			if (otherCustomrsToNotify != null) otherCustomrsToNotify.IsReadOnly = true;
			if (otherRepsToNotify != null) otherRepsToNotify.IsReadOnly = true;
			if (associatedConfigurationItems != null) associatedConfigurationItems.IsReadOnly = true;
			if (priorityTimelineEvents != null) priorityTimelineEvents.IsReadOnly = true;
			if (categoryTimelineEvents != null) categoryTimelineEvents.IsReadOnly = true;
			if (statusTimelineEvents != null) statusTimelineEvents.IsReadOnly = true;
			if (assigneeTimelineEvents != null) assigneeTimelineEvents.IsReadOnly = true;
		}
		#endregion

		#region ToString
		/// <summary>
		/// String representation of the item.
		/// </summary>
		public override string ToString()
		{
			// Returns Number as stored, so the result is null when Number is null.
			return Number;
		}
		#endregion
	}
}
