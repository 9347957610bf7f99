/*
 * Holds a service contract audit entry: its creation date, text, owning SupportRepresentative and
 * ServiceContract. Each member is loaded on demand through ServiceContractAuditHistoryService.Fill
 * and tracked as Loaded or Dirty in a ServiceContractAuditHistoryLoadSpan, with the same getter
 * and setter rules as the attachment base. The two related entities are bound to this entity's
 * span: when one is set or created, Merge is called with its span, it receives the matching
 * sub-span through SetLoadSpan, and it is marked read-only. SetReadOnly passes the flag on to
 * whichever related entities are present.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class ServiceContractAuditHistoryBase : EntityBase
	{
		protected SupportRepresentative owner;
		protected DateTime createdDate = DateTime.MinValue;
		protected string entry = String.Empty;
		protected ServiceContract serviceContract;

		public ServiceContractAuditHistoryBase() : this(0)
		{
		}
		public ServiceContractAuditHistoryBase(Int32 identifier) : this(identifier, null)
		{
		}


		/// <summary>
		/// Both shorter constructors chain here with a null span, which gets a default span. A
		/// supplied span is passed to a new ServiceContractAuditHistoryLoadSpan, whereas
		/// SetLoadSpan keeps the given instance.
		/// </summary>
		public ServiceContractAuditHistoryBase(Int32 identifier, ServiceContractAuditHistoryLoadSpan serviceContractAuditHistoryLoadSpan) : base(identifier)
		{
			if(serviceContractAuditHistoryLoadSpan == null)
			{
				loadSpan = new ServiceContractAuditHistoryLoadSpan(false);
			}
			else
			{
				loadSpan = new ServiceContractAuditHistoryLoadSpan(serviceContractAuditHistoryLoadSpan);
			}
		}

		private ServiceContractAuditHistoryLoadSpan loadSpan;
		public ServiceContractAuditHistoryLoadSpan LoadSpan
		{
			get
			{
				if (loadSpan == null)
				{
					loadSpan = new ServiceContractAuditHistoryLoadSpan(false);
				}
				return loadSpan;
			}
		}



		public virtual DateTime CreatedDate
		{
			get
			{
				// A fetch happens only for a persisted entity outside loading whose entry is still
				// Unloaded. LogLazyLoad fires once, on the read that first sets the Load flag.
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					ServiceContractAuditHistoryService.Fill(this as ServiceContractAuditHistory);
				}
				return createdDate;
			}
			set
			{
				VerifyIsEditable();
				DateTime newValue = value;
				if (IsLoading)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || this.createdDate != newValue)
				{
					LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = newValue;
			}
		}

		public virtual string Entry
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Entry.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Entry.Load)
					{
						LogLazyLoad();
						loadSpan.Entry.Load = true;
					}
					ServiceContractAuditHistoryService.Fill(this as ServiceContractAuditHistory);
				}
				return entry;
			}
			set
			{
				VerifyIsEditable();
				// Null becomes String.Empty and text is trimmed before the change test, so
				// assigning " ok " over a Loaded "ok" leaves the entry Loaded.
				string newValue = value == null ? String.Empty : value.Trim();
				if (IsLoading)
				{
					LoadSpan.Entry.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Entry.State == LoadSpanState.Unloaded || this.entry != newValue)
				{
					LoadSpan.Entry.SetState(LoadSpanState.Dirty);
				}
				this.entry = newValue;
			}
		}

		public virtual SupportRepresentative Owner
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Owner.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Owner.Load)
					{
						LogLazyLoad();
						LoadSpan.Owner.Load = true;
					}
					ServiceContractAuditHistoryService.Fill(this as ServiceContractAuditHistory);
				}

				// The field can still be null after a fetch, so a blank SupportRepresentative is
				// created, bound to the Owner sub-span and marked read-only. The getter therefore
				// never returns null, and the placeholder is kept for later reads.
				if(owner == null)
				{
					owner = new SupportRepresentative();
					this.LoadSpan.Owner.Merge(owner.LoadSpan);
					owner.SetLoadSpan(LoadSpan.Owner);
					owner.SetReadOnly();
				}
				return owner;
			}
			set
			{
				VerifyIsEditable();

				SupportRepresentative newValue = value;
				if (IsLoading)
				{
					LoadSpan.Owner.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.Owner.State == LoadSpanState.Unloaded || owner != newValue)
				{
					// Owners are compared by reference, so another instance for the same
					// representative still marks Dirty. Null is accepted and stored.
					LoadSpan.Owner.SetState(LoadSpanState.Dirty);
				}
				owner = newValue;

				// A null owner skips binding, and the next read creates a placeholder in its
				// place.
				if(owner != null)
				{
					// Binding runs only when the owner does not already hold this sub-span, so
					// reassigning the same owner skips Merge. Read-only is applied either way.
					if(owner.LoadSpan !=  LoadSpan.Owner)
					{
						LoadSpan.Owner.Merge(owner.LoadSpan);
						owner.SetLoadSpan(LoadSpan.Owner);
					}
					owner.SetReadOnly();
				}
			}
		}

		public virtual ServiceContract ServiceContract
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ServiceContract.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ServiceContract.Load)
					{
						LogLazyLoad();
						LoadSpan.ServiceContract.Load = true;
					}
					ServiceContractAuditHistoryService.Fill(this as ServiceContractAuditHistory);
				}

				// As with Owner, a missing ServiceContract is replaced by a blank one bound to the
				// ServiceContract sub-span, so this getter never returns null.
				if(serviceContract == null)
				{
					serviceContract = new ServiceContract();
					this.LoadSpan.ServiceContract.Merge(serviceContract.LoadSpan);
					serviceContract.SetLoadSpan(LoadSpan.ServiceContract);
					serviceContract.SetReadOnly();
				}
				return serviceContract;
			}
			set
			{
				VerifyIsEditable();

				ServiceContract newValue = value;
				if (IsLoading)
				{
					LoadSpan.ServiceContract.SetState(LoadSpanState.Loaded);
				}
				else if (LoadSpan.ServiceContract.State == LoadSpanState.Unloaded || serviceContract != newValue)
				{
					LoadSpan.ServiceContract.SetState(LoadSpanState.Dirty);
				}
				serviceContract = newValue;

				if(serviceContract != null)
				{
					if(serviceContract.LoadSpan !=  LoadSpan.ServiceContract)
					{
						LoadSpan.ServiceContract.Merge(serviceContract.LoadSpan);
						serviceContract.SetLoadSpan(LoadSpan.ServiceContract);
					}
					serviceContract.SetReadOnly();
				}
			}
		}


		/// <summary>
		/// Reads the fields, not the getters, so no fetch or placeholder is triggered here. A
		/// related entity assigned or created later is made read-only by that setter or getter.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if(owner != null)
			{
				owner.SetReadOnly();
			}
			if(serviceContract != null)
			{
				serviceContract.SetReadOnly();
			}
		}

		/// <summary>
		/// Stores the given span instance itself. A null span is rejected with
		/// ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(ServiceContractAuditHistoryLoadSpan loadSpan)
		{
			if(loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}
			this.loadSpan = loadSpan;
		}
	}
}
