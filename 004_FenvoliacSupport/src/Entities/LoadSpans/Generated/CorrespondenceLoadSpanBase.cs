/*
 * Generated base for a correspondence load span. It holds seven lazily created property flags for
 * the correspondence's own columns, plus eight lazily created child spans for related entities
 * such as incident, customer and problem. LoadProperties and IsBaseDirty OR across all fifteen
 * members. Merge unions flags, recurses into the children the argument loads and then adopts every
 * state, and LoadAllProperties sets every flag. The derived CorrespondenceLoadSpan calls
 * base.Merge and base.LoadAllProperties first and then handles its own attachment and recipient
 * children.
 */
using System;
using System.Linq;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class CorrespondenceLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty sent;
		private LoadSpanProperty subject;
		private LoadSpanProperty priority;
		private LoadSpanProperty body;
		private LoadSpanProperty from;
		private LoadSpanProperty guid;
		private LoadSpanProperty type;
		/// <summary>
		/// Child spans stay null until their getter is read, or until the copy constructor finds
		/// the source child loaded. A null child becomes a fresh span built with loadAllProperties
		/// false on first read.
		/// </summary>
		private IncidentLoadSpan incident;
		private SupportRepresentativeLoadSpan supportRepresentative;
		private CustomerLoadSpan customer;
		private ProblemLoadSpan problem;
		private ChangeLoadSpan change;
		private PurchaseLoadSpan purchase;
		private ServiceContractLoadSpan serviceContract;
		private ConfigurationItemLoadSpan configurationItem;

		/// <summary>
		/// Copies this span's Load flag and all seven property flags. It clones a child only when
		/// the source child's Load is true, using that child type's copy constructor, so unloaded
		/// children stay null here. Reading each loadSpan child to test Load creates that child on
		/// the source if it was absent.
		/// </summary>
		protected CorrespondenceLoadSpanBase(CorrespondenceLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Sent.Load = loadSpan.Sent.Load;
			this.Subject.Load = loadSpan.Subject.Load;
			this.Priority.Load = loadSpan.Priority.Load;
			this.Body.Load = loadSpan.Body.Load;
			this.From.Load = loadSpan.From.Load;
			this.Guid.Load = loadSpan.Guid.Load;
			this.Type.Load = loadSpan.Type.Load;

			if (loadSpan.Incident.Load)	this.incident = new IncidentLoadSpan(loadSpan.Incident);
			if (loadSpan.SupportRepresentative.Load) this.supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
			if (loadSpan.Customer.Load) this.customer = new CustomerLoadSpan(loadSpan.Customer);
			if (loadSpan.Problem.Load)	this.problem = new ProblemLoadSpan(loadSpan.Problem);
			if (loadSpan.Change.Load) this.change = new ChangeLoadSpan(loadSpan.Change);
			if (loadSpan.Purchase.Load) this.purchase = new PurchaseLoadSpan(loadSpan.Purchase);
			if (loadSpan.ServiceContract.Load) this.serviceContract = new ServiceContractLoadSpan(loadSpan.ServiceContract);
			if (loadSpan.ConfigurationItem.Load) this.configurationItem = new ConfigurationItemLoadSpan(loadSpan.ConfigurationItem);
		}

		protected CorrespondenceLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{

		}

		/// <summary>
		/// Property flags are created on first read, with this span as their parent, and reused
		/// afterwards. Flags set through one reference are therefore seen by every later reader.
		/// </summary>
		public LoadSpanProperty Sent
		{
			get
			{
				if (sent == null)
				{
					sent = new LoadSpanProperty(this);
				}
				
				return sent;
			}
		}

		public LoadSpanProperty Subject
		{
			get
			{
				if (subject == null)
				{
					subject = new LoadSpanProperty(this);
				}
				
				return subject;
			}
		}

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

		public LoadSpanProperty Body
		{
			get
			{
				if (body == null)
				{
					body = new LoadSpanProperty(this);
				}
				
				return body;
			}
		}

		public LoadSpanProperty From
		{
			get
			{
				if (from == null)
				{
					from = new LoadSpanProperty(this);
				}
				
				return from;
			}
		}

		public LoadSpanProperty Guid
		{
			get
			{
				if (guid == null)
				{
					guid = new LoadSpanProperty(this);
				}
				
				return guid;
			}
		}

		public LoadSpanProperty Type
		{
			get
			{
				if (type == null)
				{
					type = new LoadSpanProperty(this);
				}
				
				return type;
			}
		}

		/// <summary>
		/// The child span is created with loadAllProperties false and with this span as its
		/// instantiating span, which links it back to its parent.
		/// </summary>
		public IncidentLoadSpan Incident
		{
			get
			{
				if (incident == null)
				{
					incident = new IncidentLoadSpan(false, this);
				}
				
				return incident;
			}
		}

		public SupportRepresentativeLoadSpan SupportRepresentative
		{
			get
			{
				if (supportRepresentative == null)
				{
					supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
				}
				
				return supportRepresentative;
			}
		}

		public CustomerLoadSpan Customer
		{
			get
			{
				if (customer == null)
				{
					customer = new CustomerLoadSpan(false, this);
				}
				
				return customer;
			}
		}

		public ProblemLoadSpan Problem
		{
			get
			{
				if (problem == null)
				{
					problem = new ProblemLoadSpan(false, this);
				}
				
				return problem;
			}
		}

		public ChangeLoadSpan Change
		{
			get
			{
				if (change == null)
				{
					change = new ChangeLoadSpan(false, this);
				}
				
				return change;
			}
		}

		public PurchaseLoadSpan Purchase
		{
			get
			{
				if (purchase == null)
				{
					purchase = new PurchaseLoadSpan(false, this);
				}
				
				return purchase;
			}
		}

		public ServiceContractLoadSpan ServiceContract
		{
			get
			{
				if (serviceContract == null)
				{
					serviceContract = new ServiceContractLoadSpan(false, this);
				}
				
				return serviceContract;
			}
		}

		public ConfigurationItemLoadSpan ConfigurationItem
		{
			get
			{
				if (configurationItem == null)
				{
					configurationItem = new ConfigurationItemLoadSpan(false, this);
				}
				
				return configurationItem;
			}
		}
		
		/// <summary>
		/// True if any own property or any child span has its Load flag set. It reads the
		/// children's Load, not their LoadProperties, so a child whose own columns are requested
		/// but whose Load is false does not count. Each read also creates any missing property or
		/// child.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return (
						Sent.Load
						|| Subject.Load
						|| Priority.Load
						|| Body.Load
						|| From.Load
						|| Guid.Load
						|| Type.Load
						|| this.Incident.Load
						|| this.SupportRepresentative.Load
						|| this.Customer.Load
						|| this.Problem.Load
						|| this.Change.Load
						|| this.Purchase.Load
						|| this.ServiceContract.Load
						|| this.ConfigurationItem.Load
					);
			}
		}
		
		/// <summary>
		/// Dirty if any of the fifteen members reports LoadSpanState.Dirty. For children this
		/// checks their own State, not their IsDirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return
					(
						Sent.State.Equals(LoadSpanState.Dirty)
						|| Subject.State.Equals(LoadSpanState.Dirty)
						|| Priority.State.Equals(LoadSpanState.Dirty)
						|| Body.State.Equals(LoadSpanState.Dirty)
						|| From.State.Equals(LoadSpanState.Dirty)
						|| Guid.State.Equals(LoadSpanState.Dirty)
						|| Type.State.Equals(LoadSpanState.Dirty)
						|| this.Incident.State.Equals(LoadSpanState.Dirty)
						|| this.SupportRepresentative.State.Equals(LoadSpanState.Dirty)
						|| this.Customer.State.Equals(LoadSpanState.Dirty)
						|| this.Problem.State.Equals(LoadSpanState.Dirty)
						|| this.Change.State.Equals(LoadSpanState.Dirty)
						|| this.Purchase.State.Equals(LoadSpanState.Dirty)
						|| this.ServiceContract.State.Equals(LoadSpanState.Dirty)
						|| this.ConfigurationItem.State.Equals(LoadSpanState.Dirty)
					);
			}
		}
		
		/// <summary>
		/// Flags are merged first: each property flag becomes this flag OR the argument's flag. For
		/// example, Body false here and Body true in the argument gives true.
		/// </summary>
		internal virtual void Merge(CorrespondenceLoadSpan loadSpan)
		{
			
			Sent.Load = Sent.Load || loadSpan.Sent.Load;
			Subject.Load = Subject.Load || loadSpan.Subject.Load;
			Priority.Load = Priority.Load || loadSpan.Priority.Load;
			Body.Load = Body.Load || loadSpan.Body.Load;
			From.Load = From.Load || loadSpan.From.Load;
			Guid.Load = Guid.Load || loadSpan.Guid.Load;
			Type.Load = Type.Load || loadSpan.Type.Load;
			
			// A child is merged only when the argument's child is loaded, so an unloaded child in
			// the argument leaves this child's flags unchanged.
			if (loadSpan.Incident.Load) {
				this.Incident.Merge(loadSpan.Incident);
			}
			if (loadSpan.SupportRepresentative.Load) {
				this.SupportRepresentative.Merge(loadSpan.SupportRepresentative);
			}
			if (loadSpan.Customer.Load) {
				this.Customer.Merge(loadSpan.Customer);
			}
			if (loadSpan.Problem.Load) {
				this.Problem.Merge(loadSpan.Problem);
			}
			if (loadSpan.Change.Load) {
				this.Change.Merge(loadSpan.Change);
			}
			if (loadSpan.Purchase.Load) {
				this.Purchase.Merge(loadSpan.Purchase);
			}
			if (loadSpan.ServiceContract.Load) {
				this.ServiceContract.Merge(loadSpan.ServiceContract);
			}
			if (loadSpan.ConfigurationItem.Load) {
				this.ConfigurationItem.Merge(loadSpan.ConfigurationItem);
			}
			
			// States are copied from the argument for every member, loaded or not, and only after
			// all flags and children are merged.
			Sent.SetState(loadSpan.Sent.State);
			Subject.SetState(loadSpan.Subject.State);
			Priority.SetState(loadSpan.Priority.State);
			Body.SetState(loadSpan.Body.State);
			From.SetState(loadSpan.From.State);
			Guid.SetState(loadSpan.Guid.State);
			Type.SetState(loadSpan.Type.State);
			this.Incident.SetState(loadSpan.Incident.State);
			this.SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
			this.Customer.SetState(loadSpan.Customer.State);
			this.Problem.SetState(loadSpan.Problem.State);
			this.Change.SetState(loadSpan.Change.State);
			this.Purchase.SetState(loadSpan.Purchase.State);
			this.ServiceContract.SetState(loadSpan.ServiceContract.State);
			this.ConfigurationItem.SetState(loadSpan.ConfigurationItem.State);
		}

		/// <summary>
		/// Sets only each child's own Load flag. It does not call LoadAllProperties on the
		/// children, so their columns keep their current flags.
		/// </summary>
		public override void LoadAllProperties()
		{
			Sent.Load = true;
			Subject.Load = true;
			Priority.Load = true;
			Body.Load = true;
			From.Load = true;
			Guid.Load = true;
			Type.Load = true;
			this.Incident.Load = true;
			this.SupportRepresentative.Load = true;
			this.Customer.Load = true;
			this.Problem.Load = true;
			this.Change.Load = true;
			this.Purchase.Load = true;
			this.ServiceContract.Load = true;
			this.ConfigurationItem.Load = true;
		}
	}
}
