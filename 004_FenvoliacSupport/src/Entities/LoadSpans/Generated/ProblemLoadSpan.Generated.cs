// This file is generated

using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents which columns to load for a given <see cref="Problem"/> instance.
	/// </summary>
	public abstract class ProblemLoadSpanBase : LoadSpanBase
	{
		#region Fields
		/// <summary>
		/// Each field stays null until its property getter first runs. Code here reads them through
		/// the properties, except the copy constructor, which assigns copied children straight to
		/// the fields.
		/// </summary>
		private LoadSpanProperty number;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty modifiedDate;
		private LoadSpanProperty closedDate;
		private LoadSpanProperty shortDescription;
		private LoadSpanProperty longDescription;
		private LoadSpanProperty rootCause;
		private LoadSpanProperty workAround;
		private LoadSpanProperty resolution;
		private LoadSpanProperty routeCount;
		private LoadSpanProperty customNumber;
		private LoadSpanProperty totalTimeWorked;
		private LoadSpanProperty priority;
		private LoadSpanProperty publishedStatus;

		/// <summary>
		/// Each child relation is a nested load span with its own flags. The five representative
		/// relations share one type but each holds its own instance, so marking Assignee does not
		/// mark Author.
		/// </summary>
		private SupportRepresentativeLoadSpan assignee;
		private SupportRepresentativeLoadSpan previousAssignee;
		private SupportRepresentativeLoadSpan author;
		private SupportRepresentativeLoadSpan modifiedBy;
		private SupportRepresentativeLoadSpan closedBy;

		private CategoryLoadSpan category;
		private GroupLoadSpan group;
		private ProblemStatusLoadSpan status;
		private IncidentLoadSpan sourceIncident;
		private PurchaseLoadSpan sourcePurchase;
		private ImpactLoadSpan impact;
		private UrgencyLoadSpan urgency;
		#endregion

		#region Constructors

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="loadSpan">The instance to copy.</param>
		protected ProblemLoadSpanBase(ProblemLoadSpanBase loadSpan)
			: this(false, null)
		{
			// The chained constructor ran with loadAllProperties false and a null instantiating
			// load span. Only flag values are read from the source, and the getters create
			// property objects that belong to this copy, so later changes to the copy's field
			// flags never reach the source.
			Load = loadSpan.Load;
			Number.Load = loadSpan.Number.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			ModifiedDate.Load = loadSpan.ModifiedDate.Load;
			ClosedDate.Load = loadSpan.ClosedDate.Load;
			ShortDescription.Load = loadSpan.ShortDescription.Load;
			LongDescription.Load = loadSpan.LongDescription.Load;
			RootCause.Load = loadSpan.RootCause.Load;
			WorkAround.Load = loadSpan.WorkAround.Load;
			Resolution.Load = loadSpan.Resolution.Load;
			RouteCount.Load = loadSpan.RouteCount.Load;
			CustomNumber.Load = loadSpan.CustomNumber.Load;
			TotalTimeWorked.Load = loadSpan.TotalTimeWorked.Load;
			Priority.Load = loadSpan.Priority.Load;
			PublishedStatus.Load = loadSpan.PublishedStatus.Load;

			// A child relation is copied only when the source marks it; otherwise the field stays
			// null and the getter later builds a fresh child for this copy. Reading
			// loadSpan.Assignee creates that child on the source if it had none, so copying can
			// add objects to the source.
			if (loadSpan.Assignee.Load)
			{
				assignee = new SupportRepresentativeLoadSpan(loadSpan.Assignee);
			}

			if (loadSpan.PreviousAssignee.Load)
			{
				previousAssignee = new SupportRepresentativeLoadSpan(loadSpan.PreviousAssignee);
			}

			if (loadSpan.Author.Load)
			{
				author = new SupportRepresentativeLoadSpan(loadSpan.Author);
			}

			if (loadSpan.ModifiedBy.Load)
			{
				modifiedBy = new SupportRepresentativeLoadSpan(loadSpan.ModifiedBy);
			}

			if (loadSpan.ClosedBy.Load)
			{
				closedBy = new SupportRepresentativeLoadSpan(loadSpan.ClosedBy);
			}

			if (loadSpan.Category.Load)
			{
				category = new CategoryLoadSpan(loadSpan.Category);
			}

			if (loadSpan.Group.Load)
			{
				group = new GroupLoadSpan(loadSpan.Group);
			}

			if (loadSpan.Status.Load)
			{
				status = new ProblemStatusLoadSpan(loadSpan.Status);
			}

			if (loadSpan.SourceIncident.Load)
			{
				sourceIncident = new IncidentLoadSpan(loadSpan.SourceIncident);
			}

			if (loadSpan.SourcePurchase.Load)
			{
				sourcePurchase = new PurchaseLoadSpan(loadSpan.SourcePurchase);
			}

			if (loadSpan.Impact.Load)
			{
				impact = new ImpactLoadSpan(loadSpan.Impact);
			}

			if (loadSpan.Urgency.Load)
			{
				urgency = new UrgencyLoadSpan(loadSpan.Urgency);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="loadAllProperties">Whether to mark this instance and all child load spans to load or not.</param>
		/// <param name="instantiatingLoadSpan">The load span instantiating this instance.</param>
		protected ProblemLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Load span properties

		/// <summary>
		/// Gets an instance that represents the load span for the Number property.
		/// </summary>
		public LoadSpanProperty Number
		{
			// The property is created on first read with this instance passed in. Any read creates
			// it, including the checks in LoadProperties and IsBaseDirty.
			get
			{
				if (number == null)
				{
					number = new LoadSpanProperty(this);
				}
				return number;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the CreatedDate property.
		/// </summary>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (createdDate == null)
				{
					createdDate = new LoadSpanProperty(this);
				}
				return createdDate;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ModifiedDate property.
		/// </summary>
		public LoadSpanProperty ModifiedDate
		{
			get
			{
				if (modifiedDate == null)
				{
					modifiedDate = new LoadSpanProperty(this);
				}
				return modifiedDate;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ClosedDate property.
		/// </summary>
		public LoadSpanProperty ClosedDate
		{
			get
			{
				if (closedDate == null)
				{
					closedDate = new LoadSpanProperty(this);
				}
				return closedDate;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ShortDescription property.
		/// </summary>
		public LoadSpanProperty ShortDescription
		{
			get
			{
				if (shortDescription == null)
				{
					shortDescription = new LoadSpanProperty(this);
				}
				return shortDescription;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the LongDescription property.
		/// </summary>
		public LoadSpanProperty LongDescription
		{
			get
			{
				if (longDescription == null)
				{
					longDescription = new LoadSpanProperty(this);
				}
				return longDescription;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the RootCause property.
		/// </summary>
		public LoadSpanProperty RootCause
		{
			get
			{
				if (rootCause == null)
				{
					rootCause = new LoadSpanProperty(this);
				}
				return rootCause;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the WorkAround property.
		/// </summary>
		public LoadSpanProperty WorkAround
		{
			get
			{
				if (workAround == null)
				{
					workAround = new LoadSpanProperty(this);
				}
				return workAround;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Resolution property.
		/// </summary>
		public LoadSpanProperty Resolution
		{
			get
			{
				if (resolution == null)
				{
					resolution = new LoadSpanProperty(this);
				}
				return resolution;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the RouteCount property.
		/// </summary>
		public LoadSpanProperty RouteCount
		{
			get
			{
				if (routeCount == null)
				{
					routeCount = new LoadSpanProperty(this);
				}
				return routeCount;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the CustomNumber property.
		/// </summary>
		public LoadSpanProperty CustomNumber
		{
			get
			{
				if (customNumber == null)
				{
					customNumber = new LoadSpanProperty(this);
				}
				return customNumber;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the TotalTimeWorked property.
		/// </summary>
		public LoadSpanProperty TotalTimeWorked
		{
			get
			{
				if (totalTimeWorked == null)
				{
					totalTimeWorked = new LoadSpanProperty(this);
				}
				return totalTimeWorked;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Priority property.
		/// </summary>
		public LoadSpanProperty Priority
		{
			get
			{
				if (priority == null)
				{
					priority = new LoadSpanProperty(this);
				}
				return priority;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the PublishedStatus property.
		/// </summary>
		public LoadSpanProperty PublishedStatus
		{
			get
			{
				if (publishedStatus == null)
				{
					publishedStatus = new LoadSpanProperty(this);
				}
				return publishedStatus;
			}
		}
		#endregion

		#region Load span child relations

		/// <summary>
		/// Gets an instance that represents the load span for the Assignee child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan Assignee
		{
			// A child made here gets loadAllProperties false and this instance as its
			// instantiating load span. This differs from children made in the copy constructor,
			// which come from the child's own copy constructor.
			get
			{
				if (assignee == null)
				{
					assignee = new SupportRepresentativeLoadSpan(false, this);
				}
				return assignee;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the PreviousAssignee child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan PreviousAssignee
		{
			get
			{
				if (previousAssignee == null)
				{
					previousAssignee = new SupportRepresentativeLoadSpan(false, this);
				}
				return previousAssignee;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Author child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if (author == null)
				{
					author = new SupportRepresentativeLoadSpan(false, this);
				}
				return author;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ModifiedBy child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan ModifiedBy
		{
			get
			{
				if (modifiedBy == null)
				{
					modifiedBy = new SupportRepresentativeLoadSpan(false, this);
				}
				return modifiedBy;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ClosedBy child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan ClosedBy
		{
			get
			{
				if (closedBy == null)
				{
					closedBy = new SupportRepresentativeLoadSpan(false, this);
				}
				return closedBy;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Category child relation.
		/// </summary>
		public CategoryLoadSpan Category
		{
			get
			{
				if (category == null)
				{
					category = new CategoryLoadSpan(false, this);
				}
				return category;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Group child relation.
		/// </summary>
		public GroupLoadSpan Group
		{
			get
			{
				if (group == null)
				{
					group = new GroupLoadSpan(false, this);
				}
				return group;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Status child relation.
		/// </summary>
		public ProblemStatusLoadSpan Status
		{
			get
			{
				if (status == null)
				{
					status = new ProblemStatusLoadSpan(false, this);
				}
				return status;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the SourceIncident child relation.
		/// </summary>
		public IncidentLoadSpan SourceIncident
		{
			get
			{
				if (sourceIncident == null)
				{
					sourceIncident = new IncidentLoadSpan(false, this);
				}
				return sourceIncident;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the SourcePurchase child relation.
		/// </summary>
		public PurchaseLoadSpan SourcePurchase
		{
			get
			{
				if (sourcePurchase == null)
				{
					sourcePurchase = new PurchaseLoadSpan(false, this);
				}
				return sourcePurchase;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Impact child relation.
		/// </summary>
		public ImpactLoadSpan Impact
		{
			get
			{
				if (impact == null)
				{
					impact = new ImpactLoadSpan(false, this);
				}
				return impact;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Urgency child relation.
		/// </summary>
		public UrgencyLoadSpan Urgency
		{
			get
			{
				if (urgency == null)
				{
					urgency = new UrgencyLoadSpan(false, this);
				}
				return urgency;
			}
		}
		#endregion

		#region Miscellaneous
		/// <summary>
		/// True when any field or child relation is marked to load; this instance's own Load flag
		/// is not part of the check. The chain stops at the first true operand, and each getter it
		/// reaches creates its object if missing. With only Urgency marked, all 26 getters run.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return Number.Load ||
						CreatedDate.Load ||
						ModifiedDate.Load ||
						ClosedDate.Load ||
						ShortDescription.Load ||
						LongDescription.Load ||
						RootCause.Load ||
						WorkAround.Load ||
						Resolution.Load ||
						RouteCount.Load ||
						CustomNumber.Load ||
						TotalTimeWorked.Load ||
						Priority.Load ||
						PublishedStatus.Load ||
						Assignee.Load ||
						PreviousAssignee.Load ||
						Author.Load ||
						ModifiedBy.Load ||
						ClosedBy.Load ||
						Category.Load ||
						Group.Load ||
						Status.Load ||
						SourceIncident.Load ||
						SourcePurchase.Load ||
						Impact.Load ||
						Urgency.Load;
			}
		}

		/// <summary>
		/// True when any field or child relation reports LoadSpanState.Dirty. Only each child's own
		/// State is read; the child's nested fields are not inspected here. Like LoadProperties,
		/// the check creates missing objects as it goes and stops at the first dirty entry.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return Number.State.Equals(LoadSpanState.Dirty) ||
						CreatedDate.State.Equals(LoadSpanState.Dirty) ||
						ModifiedDate.State.Equals(LoadSpanState.Dirty) ||
						ClosedDate.State.Equals(LoadSpanState.Dirty) ||
						ShortDescription.State.Equals(LoadSpanState.Dirty) ||
						LongDescription.State.Equals(LoadSpanState.Dirty) ||
						RootCause.State.Equals(LoadSpanState.Dirty) ||
						WorkAround.State.Equals(LoadSpanState.Dirty) ||
						Resolution.State.Equals(LoadSpanState.Dirty) ||
						RouteCount.State.Equals(LoadSpanState.Dirty) ||
						CustomNumber.State.Equals(LoadSpanState.Dirty) ||
						TotalTimeWorked.State.Equals(LoadSpanState.Dirty) ||
						Priority.State.Equals(LoadSpanState.Dirty) ||
						PublishedStatus.State.Equals(LoadSpanState.Dirty) ||
						Assignee.State.Equals(LoadSpanState.Dirty) ||
						PreviousAssignee.State.Equals(LoadSpanState.Dirty) ||
						Author.State.Equals(LoadSpanState.Dirty) ||
						ModifiedBy.State.Equals(LoadSpanState.Dirty) ||
						ClosedBy.State.Equals(LoadSpanState.Dirty) ||
						Category.State.Equals(LoadSpanState.Dirty) ||
						Group.State.Equals(LoadSpanState.Dirty) ||
						Status.State.Equals(LoadSpanState.Dirty) ||
						SourceIncident.State.Equals(LoadSpanState.Dirty) ||
						SourcePurchase.State.Equals(LoadSpanState.Dirty) ||
						Impact.State.Equals(LoadSpanState.Dirty) ||
						Urgency.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Combines the source into this instance by OR, so merging can add load flags but never
		/// clears one. False here with true in the source gives true; true here with false in the
		/// source stays true. A null loadSpan throws a NullReferenceException on the first read.
		/// </summary>
		internal virtual void Merge(ProblemLoadSpan loadSpan)
		{
			Number.Load = Number.Load || loadSpan.Number.Load;
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			ModifiedDate.Load = ModifiedDate.Load || loadSpan.ModifiedDate.Load;
			ClosedDate.Load = ClosedDate.Load || loadSpan.ClosedDate.Load;
			ShortDescription.Load = ShortDescription.Load || loadSpan.ShortDescription.Load;
			LongDescription.Load = LongDescription.Load || loadSpan.LongDescription.Load;
			RootCause.Load = RootCause.Load || loadSpan.RootCause.Load;
			WorkAround.Load = WorkAround.Load || loadSpan.WorkAround.Load;
			Resolution.Load = Resolution.Load || loadSpan.Resolution.Load;
			RouteCount.Load = RouteCount.Load || loadSpan.RouteCount.Load;
			CustomNumber.Load = CustomNumber.Load || loadSpan.CustomNumber.Load;
			TotalTimeWorked.Load = TotalTimeWorked.Load || loadSpan.TotalTimeWorked.Load;
			Priority.Load = Priority.Load || loadSpan.Priority.Load;
			PublishedStatus.Load = PublishedStatus.Load || loadSpan.PublishedStatus.Load;

			// A child is merged only when the source marks it; an unmarked source child leaves
			// this instance's child as it was. The getter on this side creates the child first if
			// this instance had none.
			if (loadSpan.Assignee.Load)
			{
				Assignee.Merge(loadSpan.Assignee);
			}
			if (loadSpan.PreviousAssignee.Load)
			{
				PreviousAssignee.Merge(loadSpan.PreviousAssignee);
			}
			if (loadSpan.Author.Load)
			{
				Author.Merge(loadSpan.Author);
			}
			if (loadSpan.ModifiedBy.Load)
			{
				ModifiedBy.Merge(loadSpan.ModifiedBy);
			}
			if (loadSpan.ClosedBy.Load)
			{
				ClosedBy.Merge(loadSpan.ClosedBy);
			}
			if (loadSpan.Category.Load)
			{
				Category.Merge(loadSpan.Category);
			}
			if (loadSpan.Group.Load)
			{
				Group.Merge(loadSpan.Group);
			}
			if (loadSpan.Status.Load)
			{
				Status.Merge(loadSpan.Status);
			}
			if (loadSpan.SourceIncident.Load)
			{
				SourceIncident.Merge(loadSpan.SourceIncident);
			}
			if (loadSpan.SourcePurchase.Load)
			{
				SourcePurchase.Merge(loadSpan.SourcePurchase);
			}
			if (loadSpan.Impact.Load)
			{
				Impact.Merge(loadSpan.Impact);
			}
			if (loadSpan.Urgency.Load)
			{
				Urgency.Merge(loadSpan.Urgency);
			}

			// States are passed to SetState only after every Load flag and child merge above has
			// run. This happens for every field and child, whether or not the source marked it.
			// Whatever the Load assignments did to State therefore comes before the source's state
			// is applied.
			Number.SetState(loadSpan.Number.State);
			CreatedDate.SetState(loadSpan.CreatedDate.State);
			ModifiedDate.SetState(loadSpan.ModifiedDate.State);
			ClosedDate.SetState(loadSpan.ClosedDate.State);
			ShortDescription.SetState(loadSpan.ShortDescription.State);
			LongDescription.SetState(loadSpan.LongDescription.State);
			RootCause.SetState(loadSpan.RootCause.State);
			WorkAround.SetState(loadSpan.WorkAround.State);
			Resolution.SetState(loadSpan.Resolution.State);
			RouteCount.SetState(loadSpan.RouteCount.State);
			CustomNumber.SetState(loadSpan.CustomNumber.State);
			TotalTimeWorked.SetState(loadSpan.TotalTimeWorked.State);
			Priority.SetState(loadSpan.Priority.State);
			PublishedStatus.SetState(loadSpan.PublishedStatus.State);

			Assignee.SetState(loadSpan.Assignee.State);
			PreviousAssignee.SetState(loadSpan.PreviousAssignee.State);
			Author.SetState(loadSpan.Author.State);
			ModifiedBy.SetState(loadSpan.ModifiedBy.State);
			ClosedBy.SetState(loadSpan.ClosedBy.State);
			Category.SetState(loadSpan.Category.State);
			Group.SetState(loadSpan.Group.State);
			Status.SetState(loadSpan.Status.State);
			SourceIncident.SetState(loadSpan.SourceIncident.State);
			SourcePurchase.SetState(loadSpan.SourcePurchase.State);
			Impact.SetState(loadSpan.Impact.State);
			Urgency.SetState(loadSpan.Urgency.State);
		}

		/// <summary>
		/// Tells this instance and all of its child load spans to load all properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Every field and child relation gets Load = true. Nothing here calls a child's
			// LoadAllProperties, so this method does not itself mark the children's nested fields.
			// This instance's own Load flag is not set here either.
			Number.Load = true;
			CreatedDate.Load = true;
			ModifiedDate.Load = true;
			ClosedDate.Load = true;
			ShortDescription.Load = true;
			LongDescription.Load = true;
			RootCause.Load = true;
			WorkAround.Load = true;
			Resolution.Load = true;
			RouteCount.Load = true;
			CustomNumber.Load = true;
			TotalTimeWorked.Load = true;
			Priority.Load = true;
			PublishedStatus.Load = true;
			Assignee.Load = true;
			PreviousAssignee.Load = true;
			Author.Load = true;
			ModifiedBy.Load = true;
			ClosedBy.Load = true;
			Category.Load = true;
			Group.Load = true;
			Status.Load = true;
			SourceIncident.Load = true;
			SourcePurchase.Load = true;
			Impact.Load = true;
			Urgency.Load = true;
		}
		#endregion
	}
}
