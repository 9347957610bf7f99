// This file is generated

using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Represents which columns to load for a given <see cref="ProblemNotification"/> instance.
	/// </summary>
	public abstract class ProblemNotificationLoadSpanBase : LoadSpanBase
	{
		#region Fields
		private LoadSpanProperty dateCreated;
		private LoadSpanProperty message;
		private LoadSpanProperty problemNumber;
		private LoadSpanProperty problemEvent;

		/// <summary>
		/// Problem is a full ProblemLoadSpan, so this relation nests the whole problem span,
		/// including the problem's own child relations.
		/// </summary>
		private ProblemLoadSpan problem;
		private SupportRepresentativeLoadSpan assignee;
		private SupportRepresentativeLoadSpan oldAssignee;
		private SupportRepresentativeLoadSpan author;
		private SupportRepresentativeLoadSpan initiatingSupportRep;
		#endregion

		#region Constructors

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="loadSpan">The instance to copy.</param>
		protected ProblemNotificationLoadSpanBase(ProblemNotificationLoadSpanBase loadSpan)
			: this(false, null)
		{
			// The chained constructor ran with loadAllProperties false and a null instantiating
			// load span. Only flag values are copied; the field property objects are created for
			// this copy.
			Load = loadSpan.Load;
			DateCreated.Load = loadSpan.DateCreated.Load;
			Message.Load = loadSpan.Message.Load;
			ProblemNumber.Load = loadSpan.ProblemNumber.Load;
			ProblemEvent.Load = loadSpan.ProblemEvent.Load;

			// Copying Problem goes through ProblemLoadSpan's copy constructor, which in turn
			// copies only the problem's marked child relations. Reading loadSpan.Problem creates
			// that child on the source if it was missing.
			if (loadSpan.Problem.Load)
			{
				problem = new ProblemLoadSpan(loadSpan.Problem);
			}

			if (loadSpan.Assignee.Load)
			{
				assignee = new SupportRepresentativeLoadSpan(loadSpan.Assignee);
			}

			if (loadSpan.OldAssignee.Load)
			{
				oldAssignee = new SupportRepresentativeLoadSpan(loadSpan.OldAssignee);
			}

			if (loadSpan.Author.Load)
			{
				author = new SupportRepresentativeLoadSpan(loadSpan.Author);
			}

			if (loadSpan.InitiatingSupportRep.Load)
			{
				initiatingSupportRep = new SupportRepresentativeLoadSpan(loadSpan.InitiatingSupportRep);
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="loadAllProperties">Whether to mark this instance and all child load spans to load or not.</param>
		/// <param name="instantiatingLoadSpan">The load span instantiating this instance.</param>
		protected ProblemNotificationLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}
		#endregion

		#region Load span properties

		/// <summary>
		/// Gets an instance that represents the load span for the DateCreated property.
		/// </summary>
		public LoadSpanProperty DateCreated
		{
			get
			{
				if (dateCreated == null)
				{
					dateCreated = new LoadSpanProperty(this);
				}
				return dateCreated;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the Message property.
		/// </summary>
		public LoadSpanProperty Message
		{
			get
			{
				if (message == null)
				{
					message = new LoadSpanProperty(this);
				}
				return message;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ProblemNumber property.
		/// </summary>
		public LoadSpanProperty ProblemNumber
		{
			get
			{
				if (problemNumber == null)
				{
					problemNumber = new LoadSpanProperty(this);
				}
				return problemNumber;
			}
		}

		/// <summary>
		/// Gets an instance that represents the load span for the ProblemEvent property.
		/// </summary>
		public LoadSpanProperty ProblemEvent
		{
			get
			{
				if (problemEvent == null)
				{
					problemEvent = new LoadSpanProperty(this);
				}
				return problemEvent;
			}
		}
		#endregion

		#region Load span child relations

		/// <summary>
		/// Gets an instance that represents the load span for the Problem child relation.
		/// </summary>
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

		/// <summary>
		/// Gets an instance that represents the load span for the Assignee child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan Assignee
		{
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
		/// Gets an instance that represents the load span for the OldAssignee child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan OldAssignee
		{
			get
			{
				if (oldAssignee == null)
				{
					oldAssignee = new SupportRepresentativeLoadSpan(false, this);
				}
				return oldAssignee;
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
		/// Gets an instance that represents the load span for the InitiatingSupportRep child relation.
		/// </summary>
		public SupportRepresentativeLoadSpan InitiatingSupportRep
		{
			get
			{
				if (initiatingSupportRep == null)
				{
					initiatingSupportRep = new SupportRepresentativeLoadSpan(false, this);
				}
				return initiatingSupportRep;
			}
		}
		#endregion

		#region Miscellaneous
		internal virtual bool LoadProperties
		{
			get
			{
				// True when any field or child relation is marked; this instance's own Load flag
				// is not included. Each getter reached creates its object if missing.
				return DateCreated.Load ||
						Message.Load ||
						ProblemNumber.Load ||
						ProblemEvent.Load ||
						Problem.Load ||
						Assignee.Load ||
						OldAssignee.Load ||
						Author.Load ||
						InitiatingSupportRep.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// For Problem and the representative relations, only the child's own State is
				// compared; their nested fields are not inspected.
				return DateCreated.State.Equals(LoadSpanState.Dirty) ||
						Message.State.Equals(LoadSpanState.Dirty) ||
						ProblemNumber.State.Equals(LoadSpanState.Dirty) ||
						ProblemEvent.State.Equals(LoadSpanState.Dirty) ||
				Problem.State.Equals(LoadSpanState.Dirty) ||
				Assignee.State.Equals(LoadSpanState.Dirty) ||
				OldAssignee.State.Equals(LoadSpanState.Dirty) ||
				Author.State.Equals(LoadSpanState.Dirty) ||
				InitiatingSupportRep.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Load flags combine by OR, so a merge only adds. A marked source Problem is merged
		/// through ProblemLoadSpan's Merge, which applies the same rules to the problem's fields
		/// and children.
		/// </summary>
		internal virtual void Merge(ProblemNotificationLoadSpan loadSpan)
		{
			DateCreated.Load = DateCreated.Load || loadSpan.DateCreated.Load;
			Message.Load = Message.Load || loadSpan.Message.Load;
			ProblemNumber.Load = ProblemNumber.Load || loadSpan.ProblemNumber.Load;
			ProblemEvent.Load = ProblemEvent.Load || loadSpan.ProblemEvent.Load;

			if (loadSpan.Problem.Load)
			{
				Problem.Merge(loadSpan.Problem);
			}
			if (loadSpan.Assignee.Load)
			{
				Assignee.Merge(loadSpan.Assignee);
			}
			if (loadSpan.OldAssignee.Load)
			{
				OldAssignee.Merge(loadSpan.OldAssignee);
			}
			if (loadSpan.Author.Load)
			{
				Author.Merge(loadSpan.Author);
			}
			if (loadSpan.InitiatingSupportRep.Load)
			{
				InitiatingSupportRep.Merge(loadSpan.InitiatingSupportRep);
			}

			// States are applied after all Load flags and child merges, for every entry whether or
			// not the source marked it.
			DateCreated.SetState(loadSpan.DateCreated.State);
			Message.SetState(loadSpan.Message.State);
			ProblemNumber.SetState(loadSpan.ProblemNumber.State);
			ProblemEvent.SetState(loadSpan.ProblemEvent.State);
			Problem.SetState(loadSpan.Problem.State);
			Assignee.SetState(loadSpan.Assignee.State);
			OldAssignee.SetState(loadSpan.OldAssignee.State);
			Author.SetState(loadSpan.Author.State);
			InitiatingSupportRep.SetState(loadSpan.InitiatingSupportRep.State);
		}

		/// <summary>
		/// Tells this instance and all of its child load spans to load all properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Child relations only get Load = true; their LoadAllProperties is not called here,
			// and this instance's own Load is not set.
			DateCreated.Load = true;
			Message.Load = true;
			ProblemNumber.Load = true;
			ProblemEvent.Load = true;
			Problem.Load = true;
			Assignee.Load = true;
			OldAssignee.Load = true;
			Author.Load = true;
			InitiatingSupportRep.Load = true;
		}
		#endregion
	}
}
