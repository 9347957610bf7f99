/*
 * Base entity for a knowledge entry, loaded member by member. It holds text for the problem,
 * resolution, cause, solution steps, error message, links and reference numbers, plus a creation
 * date, an approval status, and related Category and Author entities. Each member's state lives in
 * a KnowledgeEntryLoadSpan, and reading an Unloaded member of a persisted entity outside of
 * loading calls KnowledgeEntryService.Fill. Setters mark members Loaded while loading and Dirty
 * when the value is new or the member was Unloaded. Most members carry Auditable attributes;
 * CreatedDate, IncidentNumber and ProblemNumber do not.
 */
using System;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
namespace Fenvolia.cSupport.Entities.Generated
{
	public abstract class KnowledgeEntryBase: EntityBase
	{
		public KnowledgeEntryBase()
			: this(0)
		{
		}
		
		public KnowledgeEntryBase(int identifier)
			: this(identifier, null)
		{
		}
		
		/// <summary>
		/// With no span given, the entity starts from a new span built with false. A given span is
		/// handed to a new span's constructor rather than stored directly.
		/// </summary>
		public KnowledgeEntryBase(int identifier, KnowledgeEntryLoadSpan knowledgeEntryLoadSpan)
			: base(identifier)
		{
			if (knowledgeEntryLoadSpan == null)
			{
				loadSpan = new KnowledgeEntryLoadSpan(false);
			}
			else
			{
				loadSpan = new KnowledgeEntryLoadSpan(knowledgeEntryLoadSpan);
			}
		}
#region LoadSpan
		private KnowledgeEntryLoadSpan loadSpan;
		public KnowledgeEntryLoadSpan LoadSpan
		{
			// Lazily recreates the span, so LoadSpan is never null. The getters below rely on this
			// when they write through the loadSpan field right after reading the property.
			get { if (loadSpan == null) { loadSpan = new KnowledgeEntryLoadSpan(false); } return loadSpan; }
		}
		/// <summary>
		/// Stores the caller's instance as is, so both share one span object. Category and Author
		/// are attached to sub-spans this way. Passing null throws ArgumentNullException.
		/// </summary>
		internal void SetLoadSpan(KnowledgeEntryLoadSpan loadSpan)
		{
			if (loadSpan == null)
			{
				throw new ArgumentNullException("loadSpan");
			}

			this.loadSpan = loadSpan;
		}

		/// <summary>
		/// Marks Category and Author read-only only when their fields already hold an entity. Using
		/// the fields avoids starting a Fill or creating placeholders.
		/// </summary>
		internal override void SetReadOnly()
		{
			base.SetReadOnly();
			if (this.category != null)
			{
			this.category.SetReadOnly();
			}
			if (this.author != null)
			{
			this.author.SetReadOnly();
			}
		}
#endregion //LoadSpan

#region Properties
		#region Problem
        /// <summary>
        /// Starts as an empty string rather than null, matching what the setter stores for null
        /// input.
        /// </summary>
        protected string problem = string.Empty;
        [Auditable("Issue Description", true, false, false, false, 8)]
        public virtual string Problem
		{
			get
			{
				// A lazy read needs three things: the entity is not loading, not new, and Problem
				// is still Unloaded. The Load flag is set, and the read logged, only the first
				// time. Fill is called again on later reads for as long as the state stays
				// Unloaded.
				if (!IsLoading && !IsNew && LoadSpan.Problem.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Problem.Load)
					{
						LogLazyLoad();
						loadSpan.Problem.Load = true;
					}
					// The cast throws InvalidCastException unless this object is a KnowledgeEntry.
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return problem;
			}
			set
			{
				// VerifyIsEditable runs before any state change, so a rejected write leaves field
				// and state untouched. During loading the member is marked Loaded whatever the
				// value.
				this.VerifyIsEditable();
				// For example, null is stored as "" and " Printer jam " as "Printer jam". The
				// trimmed value is what gets compared with the current one.
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Problem.State == LoadSpanState.Unloaded || this.problem != value2)
				{
					this.LoadSpan.Problem.SetState(LoadSpanState.Dirty);
				}
				this.problem = value2;
			}
		}
		#endregion

		#region Resolution
        /// <summary>
        /// Follows the same read and dirty-tracking steps as Problem; only the Auditable arguments
        /// differ.
        /// </summary>
        protected string resolution = string.Empty;
        [Auditable("Issue Resolution", true, false, false, false, 9)]
        public virtual string Resolution
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Resolution.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Resolution.Load)
					{
						LogLazyLoad();
						loadSpan.Resolution.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return resolution;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Resolution.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Resolution.State == LoadSpanState.Unloaded || this.resolution != value2)
				{
					this.LoadSpan.Resolution.SetState(LoadSpanState.Dirty);
				}
				this.resolution = value2;
			}
		}
		#endregion

		#region CreatedDate
        /// <summary>
        /// A value type, so there is no null mapping or trimming, and a new entity reports
        /// DateTime.MinValue until set.
        /// </summary>
        protected System.DateTime createdDate = System.DateTime.MinValue;
        public virtual System.DateTime CreatedDate
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.CreatedDate.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.CreatedDate.Load)
					{
						LogLazyLoad();
						loadSpan.CreatedDate.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return createdDate;
			}
			set
			{
				this.VerifyIsEditable();
				System.DateTime value2 = value;
				if (this.IsLoading)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.CreatedDate.State == LoadSpanState.Unloaded || this.createdDate != value2)
				{
					this.LoadSpan.CreatedDate.SetState(LoadSpanState.Dirty);
				}
				this.createdDate = value2;
			}
		}
		#endregion

		#region Number
        /// <summary>
        /// Kept as text, so a value like " 42 " is trimmed to "42" and compared as a string.
        /// </summary>
        protected string number = string.Empty;
        [Auditable("Knowledge Entry Number", true, false, false, false, 5)]
        public virtual string Number
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Number.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Number.Load)
					{
						LogLazyLoad();
						loadSpan.Number.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return number;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Number.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Number.State == LoadSpanState.Unloaded || this.number != value2)
				{
					this.LoadSpan.Number.SetState(LoadSpanState.Dirty);
				}
				this.number = value2;
			}
		}
		#endregion

		#region Source
        /// <summary>
        /// Same lazy-read pattern as the other text members.
        /// </summary>
        protected string source = string.Empty;
        [Auditable("Knowledge Entry Source", true, false, false, false, 6)]
        public virtual string Source
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Source.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Source.Load)
					{
						LogLazyLoad();
						loadSpan.Source.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return source;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Source.State == LoadSpanState.Unloaded || this.source != value2)
				{
					this.LoadSpan.Source.SetState(LoadSpanState.Dirty);
				}
				this.source = value2;
			}
		}
		#endregion

		#region DeclineComment
        /// <summary>
        /// A comment of only whitespace, such as "   ", is stored as "".
        /// </summary>
        protected string declineComment = string.Empty;
        [Auditable("Reason for Decline", true, false, false, false, 7)]
        public virtual string DeclineComment
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.DeclineComment.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.DeclineComment.Load)
					{
						LogLazyLoad();
						loadSpan.DeclineComment.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return declineComment;
			}
			set
			{
				this.VerifyIsEditable();
				// Writing the same trimmed text to an Unloaded member still marks it Dirty,
				// because the Unloaded check comes before the value comparison.
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.DeclineComment.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.DeclineComment.State == LoadSpanState.Unloaded || this.declineComment != value2)
				{
					this.LoadSpan.DeclineComment.SetState(LoadSpanState.Dirty);
				}
				this.declineComment = value2;
			}
		}
		#endregion

		#region ErrorMessage
        protected string errorMessage = string.Empty;
        [Auditable("Error Message", true, false, false, false, 12)]
        public virtual string ErrorMessage
		{
			get
			{
				// The member becomes Loaded only through Fill or a setter called during loading.
				// Until then, every read of an existing entity repeats the Fill call.
				if (!IsLoading && !IsNew && LoadSpan.ErrorMessage.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ErrorMessage.Load)
					{
						LogLazyLoad();
						loadSpan.ErrorMessage.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return errorMessage;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.ErrorMessage.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ErrorMessage.State == LoadSpanState.Unloaded || this.errorMessage != value2)
				{
					this.LoadSpan.ErrorMessage.SetState(LoadSpanState.Dirty);
				}
				this.errorMessage = value2;
			}
		}
		#endregion

		#region SolutionSteps
        /// <summary>
        /// Leading and trailing whitespace is trimmed; line breaks inside the steps are kept as
        /// given.
        /// </summary>
        protected string solutionSteps = string.Empty;
        [Auditable("Solution Steps", true, false, false, false, 11)]
        public virtual string SolutionSteps
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.SolutionSteps.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.SolutionSteps.Load)
					{
						LogLazyLoad();
						loadSpan.SolutionSteps.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return solutionSteps;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.SolutionSteps.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.SolutionSteps.State == LoadSpanState.Unloaded || this.solutionSteps != value2)
				{
					this.LoadSpan.SolutionSteps.SetState(LoadSpanState.Dirty);
				}
				this.solutionSteps = value2;
			}
		}
		#endregion

		#region Cause
        /// <summary>
        /// Same lazy-read and dirty-tracking behavior as Problem.
        /// </summary>
        protected string cause = string.Empty;
        [Auditable("Cause", true, false, false, false, 10)]
        public virtual string Cause
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Cause.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Cause.Load)
					{
						LogLazyLoad();
						loadSpan.Cause.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return cause;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.Cause.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Cause.State == LoadSpanState.Unloaded || this.cause != value2)
				{
					this.LoadSpan.Cause.SetState(LoadSpanState.Dirty);
				}
				this.cause = value2;
			}
		}
		#endregion

		#region WebLink
        /// <summary>
        /// Held as a single trimmed string; this class does no splitting or format check.
        /// </summary>
        protected string webLink = string.Empty;
        [Auditable("URL(s)", true, false, false, false, 13)]
        public virtual string WebLink
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.WebLink.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.WebLink.Load)
					{
						LogLazyLoad();
						loadSpan.WebLink.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return webLink;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.WebLink.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.WebLink.State == LoadSpanState.Unloaded || this.webLink != value2)
				{
					this.LoadSpan.WebLink.SetState(LoadSpanState.Dirty);
				}
				this.webLink = value2;
			}
		}
		#endregion

		#region IncidentNumber
        /// <summary>
        /// Trimmed text with no format check at this level.
        /// </summary>
        protected string incidentNumber = string.Empty;
        public virtual string IncidentNumber
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.IncidentNumber.Load)
					{
						LogLazyLoad();
						loadSpan.IncidentNumber.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return incidentNumber;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.IncidentNumber.State == LoadSpanState.Unloaded || this.incidentNumber != value2)
				{
					this.LoadSpan.IncidentNumber.SetState(LoadSpanState.Dirty);
				}
				this.incidentNumber = value2;
			}
		}
		#endregion

		#region ProblemNumber
        /// <summary>
        /// Behaves like IncidentNumber.
        /// </summary>
        protected string problemNumber = string.Empty;
        public virtual string ProblemNumber
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ProblemNumber.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ProblemNumber.Load)
					{
						LogLazyLoad();
						loadSpan.ProblemNumber.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return problemNumber;
			}
			set
			{
				this.VerifyIsEditable();
				string value2 = value == null ? string.Empty : value.Trim();
				if (this.IsLoading)
				{
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ProblemNumber.State == LoadSpanState.Unloaded || this.problemNumber != value2)
				{
					this.LoadSpan.ProblemNumber.SetState(LoadSpanState.Dirty);
				}
				this.problemNumber = value2;
			}
		}
		#endregion

		#region KnowledgeApprovalStatusTypes
        /// <summary>
        /// Starts as the enum cast from -1, not the enum type's zero default.
        /// </summary>
        protected KnowledgeApprovalStatusTypes approvalStatus = (KnowledgeApprovalStatusTypes)(- 1);
        [Auditable("Approval Status", true, false, 4)]
        public virtual KnowledgeApprovalStatusTypes ApprovalStatus
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.ApprovalStatus.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.ApprovalStatus.Load)
					{
						LogLazyLoad();
						loadSpan.ApprovalStatus.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				return approvalStatus;
			}
			set
			{
				this.VerifyIsEditable();
				// Enum values are stored unchecked, so any integer cast to the enum can be
				// assigned, including the -1 start value.
				KnowledgeApprovalStatusTypes value2 = value;
				if (this.IsLoading)
				{
					this.LoadSpan.ApprovalStatus.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.ApprovalStatus.State == LoadSpanState.Unloaded || this.approvalStatus != value2)
				{
					this.LoadSpan.ApprovalStatus.SetState(LoadSpanState.Dirty);
				}
				this.approvalStatus = value2;
			}
		}
		#endregion

		#region Category
		protected Category category;
		[Auditable("Category", true, false, 1)]
		public virtual Category Category
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Category.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Category.Load)
					{
						LogLazyLoad();
						LoadSpan.Category.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				// After any Fill, a null category is replaced by a blank read-only Category
				// attached to LoadSpan.Category, so this getter never returns null.
				if (category == null)
				{
					category = new Category();
					LoadSpan.Category.Merge(category.LoadSpan);
					category.SetLoadSpan(LoadSpan.Category);
					category.SetReadOnly();
				}
				return category;
			}
			set
			{
				VerifyIsEditable();
				
				Category _object = value;
				
				if (this.IsLoading)
				{
					this.LoadSpan.Category.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Category.State == LoadSpanState.Unloaded || this.category != _object)
				{
					this.LoadSpan.Category.SetState(LoadSpanState.Dirty);
				}
				
				// Null may be stored, but the next read swaps in a placeholder.
				category = value;
				
				if (category != null)
				{
					// An incoming category with its own span has that span merged into
					// LoadSpan.Category, which then replaces it. One already sharing the sub-span
					// is not merged again. Either way the category is made read-only.
					if (category.LoadSpan != this.LoadSpan.Category)
					{
						this.LoadSpan.Category.Merge(category.LoadSpan);
						category.SetLoadSpan(this.LoadSpan.Category);
					}
				
					category.SetReadOnly();
				}
			}
		}
		#endregion
		
		#region SupportRepresentative
		protected SupportRepresentative author;
		[Auditable("Author", true, false, 2)]
		public virtual SupportRepresentative Author
		{
			get
			{
				if (!IsLoading && !IsNew && LoadSpan.Author.State == LoadSpanState.Unloaded)
				{
					if (!LoadSpan.Author.Load)
					{
						LogLazyLoad();
						LoadSpan.Author.Load = true;
					}
					KnowledgeEntryService.Fill((Fenvolia.cSupport.Entities.KnowledgeEntry) this);
				}
				// Same placeholder rule as Category, attached to LoadSpan.Author.
				if (author == null)
				{
					author = new SupportRepresentative();
					LoadSpan.Author.Merge(author.LoadSpan);
					author.SetLoadSpan(LoadSpan.Author);
					author.SetReadOnly();
				}
				return author;
			}
			set
			{
				VerifyIsEditable();
				
				SupportRepresentative _object = value;
				
				if (this.IsLoading)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Loaded);
				}
				else if (this.LoadSpan.Author.State == LoadSpanState.Unloaded || this.author != _object)
				{
					this.LoadSpan.Author.SetState(LoadSpanState.Dirty);
				}
				
				author = value;
				
				if (author != null)
				{
					// Uses the same merge-then-share steps as Category, keeping the author's state
					// inside LoadSpan.Author and the author read-only.
					if (author.LoadSpan != this.LoadSpan.Author)
					{
						this.LoadSpan.Author.Merge(author.LoadSpan);
						author.SetLoadSpan(this.LoadSpan.Author);
					}
				
					author.SetReadOnly();
				}
			}
		}
		#endregion

#endregion //Properties
	}
}
