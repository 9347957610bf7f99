/*
 * Gives an approval-cycle history entity lazily loaded values, a trimmed text field and four
 * references to related entities, each tracked through a per-member state in a load span. Each
 * property getter on a saved entity whose member is still Unloaded records that member's Load flag
 * and calls WorkflowApprovalCycleHistoryService.Fill on this instance. Each setter marks the
 * member Loaded while IsLoading is set, otherwise Dirty when it was Unloaded or its value changes.
 * Referenced entities are made to share this entity's sub-span and are made read-only. SetReadOnly
 * then cascades to them.
 */
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class WorkflowApprovalCycleHistoryBase : EntityBase
	{
		/// <summary>
		/// The properties read and write these fields directly, and SetReadOnly walks the four
		/// reference fields, so a referenced entity stored here is affected by both.
		/// </summary>
		protected bool isAfter;
		protected WorkflowApprovalCycle workflowApprovalCycle;
		protected IncidentApprovalHistory incidentApprovalHistoryEntry;
		protected ChangeApprovalHistory changeApprovalHistoryEntry;
		protected PurchaseApprovalHistory purchaseApprovalHistoryEntry;
		
		/// <summary>
		/// This holds one state per member, Unloaded, Loaded or Dirty, plus a Load flag. The
		/// getters and setters consult it to decide when to fill and what has changed.
		/// </summary>
		private Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan;

		/// <summary>
		/// This constructor chains to identifier 0 with no span, so a default span built with false
		/// is used.
		/// </summary>
		public WorkflowApprovalCycleHistoryBase() : this(0)
		{
		}
		
		public WorkflowApprovalCycleHistoryBase(int identifier) : this(identifier, null)
		{
		}

		/// <summary>
		/// Starting at empty matches the setter's normalisation, so this field is not null unless
		/// it is written directly.
		/// </summary>
		protected string synopsis = string.Empty;

		/// <summary>
		/// A null span gives a fresh span built with false. Otherwise a new span object is built
		/// from the given one, so the caller's instance is not the one stored. SetLoadSpan stores
		/// an instance as is.
		/// </summary>
		public WorkflowApprovalCycleHistoryBase(int identifier, Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan workflowApprovalCycleHistoryLoadSpan) : base(identifier)
		{
			if (workflowApprovalCycleHistoryLoadSpan == null)
			{
				loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan(false);
				return;
			}
			loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan(workflowApprovalCycleHistoryLoadSpan);
		}
		
		/// <summary>
		/// This recreates a default span if the field is null, so callers and the getters below can
		/// dereference it without a check.
		/// </summary>
		public Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan(false);
				}
				return loadSpan;
			}
		}
		
		/// <summary>
		/// The getter fills only when the entity is neither loading nor new and this member is
		/// Unloaded. A new entity therefore returns its current field without touching the service.
		/// </summary>
		public virtual bool IsAfter
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IsAfter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					// The Load flag makes the lazy-load log happen once per member and records
					// that this member was asked for before Fill runs.
					if (!LoadSpan.IsAfter.Load)
					{
						LogLazyLoad();
						loadSpan.IsAfter.Load = true;
					}
					// If Fill leaves the state Unloaded, every later read calls Fill again, but it
					// logs only the first time.
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				return isAfter;
			}
			set
			{
				// This check runs before any span state or field is touched.
				VerifyIsEditable();

				bool newValue = value;
				// Loading writes mark the member Loaded whatever the value. Outside loading, an
				// Unloaded member counts as changed even when the value matches, because the field
				// was never filled to compare against.
				if (IsLoading)
				{
					LoadSpan.IsAfter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.IsAfter.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || isAfter != newValue)
				{
					LoadSpan.IsAfter.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				isAfter = newValue;
			}
		}

		public virtual string Synopsis
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Synopsis.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Synopsis.Load)
					{
						LogLazyLoad();
						loadSpan.Synopsis.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				return synopsis;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes empty and whitespace is trimmed before comparing, so setting "  abc
				// " on a loaded synopsis "abc" stores "abc" and leaves the state unchanged.
				string newValue = value == null ? string.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Synopsis.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.Synopsis.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || synopsis != newValue)
				{
					LoadSpan.Synopsis.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				synopsis = newValue;
			}
		}
		public virtual WorkflowApprovalCycle WorkflowApprovalCycle
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.WorkflowApprovalCycle.Load)
					{
						LogLazyLoad();
						LoadSpan.WorkflowApprovalCycle.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				// After filling, a still-null reference is replaced with a new empty, read-only
				// entity that is kept in the field. Reads return that same placeholder from then
				// on, never null, even after the setter stores null.
				if (workflowApprovalCycle == null)
				{
					workflowApprovalCycle = new WorkflowApprovalCycle();
					// The placeholder's own span is first merged into this entity's sub-span, and
					// then the placeholder is pointed at that sub-span, so both objects share one
					// span.
					LoadSpan.WorkflowApprovalCycle.Merge(workflowApprovalCycle.LoadSpan);
					workflowApprovalCycle.SetLoadSpan(LoadSpan.WorkflowApprovalCycle);
					workflowApprovalCycle.SetReadOnly();
				}
				return workflowApprovalCycle;
			}
			set
			{
				VerifyIsEditable();
				WorkflowApprovalCycle newValue = value;
				if (IsLoading)
				{
					LoadSpan.WorkflowApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.WorkflowApprovalCycle.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || workflowApprovalCycle != newValue)
				{
					LoadSpan.WorkflowApprovalCycle.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				workflowApprovalCycle = newValue;
				// Storing null skips the sharing step. The next read on a saved entity may then
				// refill, or else substitutes a placeholder.
				if (workflowApprovalCycle != null)
				{
					// The merge is skipped when the entity already uses this sub-span, which
					// avoids merging a span into itself. The entity is made read-only either way.
					if (workflowApprovalCycle.LoadSpan != LoadSpan.WorkflowApprovalCycle)
					{
						LoadSpan.WorkflowApprovalCycle.Merge(workflowApprovalCycle.LoadSpan);
						workflowApprovalCycle.SetLoadSpan(LoadSpan.WorkflowApprovalCycle);
					}
					workflowApprovalCycle.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This works like WorkflowApprovalCycle, using its own sub-span and field.
		/// </summary>
		public virtual IncidentApprovalHistory IncidentApprovalHistoryEntry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IncidentApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.IncidentApprovalHistoryEntry.Load)
					{
						LogLazyLoad();
						LoadSpan.IncidentApprovalHistoryEntry.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				if (incidentApprovalHistoryEntry == null)
				{
					incidentApprovalHistoryEntry = new IncidentApprovalHistory();
					LoadSpan.IncidentApprovalHistoryEntry.Merge(incidentApprovalHistoryEntry.LoadSpan);
					incidentApprovalHistoryEntry.SetLoadSpan(LoadSpan.IncidentApprovalHistoryEntry);
					incidentApprovalHistoryEntry.SetReadOnly();
				}
				return incidentApprovalHistoryEntry;
			}
			set
			{
				VerifyIsEditable();
				IncidentApprovalHistory newValue = value;
				if (IsLoading)
				{
					LoadSpan.IncidentApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.IncidentApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || incidentApprovalHistoryEntry != newValue)
				{
					LoadSpan.IncidentApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				incidentApprovalHistoryEntry = newValue;
				if (incidentApprovalHistoryEntry != null)
				{
					if (incidentApprovalHistoryEntry.LoadSpan != LoadSpan.IncidentApprovalHistoryEntry)
					{
						LoadSpan.IncidentApprovalHistoryEntry.Merge(incidentApprovalHistoryEntry.LoadSpan);
						incidentApprovalHistoryEntry.SetLoadSpan(LoadSpan.IncidentApprovalHistoryEntry);
					}
					incidentApprovalHistoryEntry.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This follows the same fill, placeholder and span-sharing steps as the other references.
		/// </summary>
		public virtual ChangeApprovalHistory ChangeApprovalHistoryEntry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ChangeApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ChangeApprovalHistoryEntry.Load)
					{
						LogLazyLoad();
						LoadSpan.ChangeApprovalHistoryEntry.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				if (changeApprovalHistoryEntry == null)
				{
					changeApprovalHistoryEntry = new ChangeApprovalHistory();
					LoadSpan.ChangeApprovalHistoryEntry.Merge(changeApprovalHistoryEntry.LoadSpan);
					changeApprovalHistoryEntry.SetLoadSpan(LoadSpan.ChangeApprovalHistoryEntry);
					changeApprovalHistoryEntry.SetReadOnly();
				}
				return changeApprovalHistoryEntry;
			}
			set
			{
				VerifyIsEditable();
				ChangeApprovalHistory newValue = value;
				if (IsLoading)
				{
					LoadSpan.ChangeApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.ChangeApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || changeApprovalHistoryEntry != newValue)
				{
					LoadSpan.ChangeApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				changeApprovalHistoryEntry = newValue;
				if (changeApprovalHistoryEntry != null)
				{
					if (changeApprovalHistoryEntry.LoadSpan != LoadSpan.ChangeApprovalHistoryEntry)
					{
						LoadSpan.ChangeApprovalHistoryEntry.Merge(changeApprovalHistoryEntry.LoadSpan);
						changeApprovalHistoryEntry.SetLoadSpan(LoadSpan.ChangeApprovalHistoryEntry);
					}
					changeApprovalHistoryEntry.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// This follows the same pattern with its own sub-span, so changing it leaves the other
		/// references' states untouched.
		/// </summary>
		public virtual PurchaseApprovalHistory PurchaseApprovalHistoryEntry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.PurchaseApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded)
				{
					if (!LoadSpan.PurchaseApprovalHistoryEntry.Load)
					{
						LogLazyLoad();
						LoadSpan.PurchaseApprovalHistoryEntry.Load = true;
					}
					Fenvolia.cSupport.Services.WorkflowApprovalCycleHistoryService.Fill((WorkflowApprovalCycleHistory)this);
				}
				if (purchaseApprovalHistoryEntry == null)
				{
					purchaseApprovalHistoryEntry = new PurchaseApprovalHistory();
					LoadSpan.PurchaseApprovalHistoryEntry.Merge(purchaseApprovalHistoryEntry.LoadSpan);
					purchaseApprovalHistoryEntry.SetLoadSpan(LoadSpan.PurchaseApprovalHistoryEntry);
					purchaseApprovalHistoryEntry.SetReadOnly();
				}
				return purchaseApprovalHistoryEntry;
			}
			set
			{
				VerifyIsEditable();
				PurchaseApprovalHistory newValue = value;
				if (IsLoading)
				{
					LoadSpan.PurchaseApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded);
				}
				else if (LoadSpan.PurchaseApprovalHistoryEntry.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Unloaded || purchaseApprovalHistoryEntry != newValue)
				{
					LoadSpan.PurchaseApprovalHistoryEntry.SetState(Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty);
				}

				purchaseApprovalHistoryEntry = newValue;
				if (purchaseApprovalHistoryEntry != null)
				{
					if (purchaseApprovalHistoryEntry.LoadSpan != LoadSpan.PurchaseApprovalHistoryEntry)
					{
						LoadSpan.PurchaseApprovalHistoryEntry.Merge(purchaseApprovalHistoryEntry.LoadSpan);
						purchaseApprovalHistoryEntry.SetLoadSpan(LoadSpan.PurchaseApprovalHistoryEntry);
					}
					purchaseApprovalHistoryEntry.SetReadOnly();
				}
			}
		}
		/// <summary>
		/// Unlike the constructor, this stores the given instance itself, so every holder of it
		/// sees the same member states. Null is rejected with ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(Fenvolia.cSupport.Entities.LoadSpans.WorkflowApprovalCycleHistoryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new System.ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
		/// <summary>
		/// After the base call, each non-null reference field is made read-only too. References not
		/// yet read stay null here and get their read-only placeholder on first read.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			
			if (workflowApprovalCycle != null)
			{
				workflowApprovalCycle.SetReadOnly();
			}
			if (incidentApprovalHistoryEntry != null)
			{
				incidentApprovalHistoryEntry.SetReadOnly();
			}
			if (changeApprovalHistoryEntry != null)
			{
				changeApprovalHistoryEntry.SetReadOnly();
			}
			if (purchaseApprovalHistoryEntry != null)
			{
				purchaseApprovalHistoryEntry.SetReadOnly();
			}
		}
	}
}
