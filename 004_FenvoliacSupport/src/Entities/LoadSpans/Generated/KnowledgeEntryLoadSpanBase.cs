using System;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	/// <summary>
	/// Base Load Span class for the <see cref="Fenvolia.cSupport.Entities.KnowledgeEntry"/> business class.
	/// </summary>
	public abstract class KnowledgeEntryLoadSpanBase : LoadSpanBase
	{
		#region Backing Fields for the Load Span Properties

		/// <summary>
		/// Each field stays null until its property is first read. Only the clone constructor
		/// assigns the nested category and author fields directly.
		/// </summary>
		private LoadSpanProperty problem;
		private LoadSpanProperty resolution;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty number;
		private LoadSpanProperty source;
		private LoadSpanProperty declineComment;
		private LoadSpanProperty errorMessage;
		private LoadSpanProperty solutionSteps;
		private LoadSpanProperty cause;
		private LoadSpanProperty webLink;
		private LoadSpanProperty incidentNumber;
		private LoadSpanProperty problemNumber;
		private LoadSpanProperty approvalStatus;
		private CategoryLoadSpan category;
		private SupportRepresentativeLoadSpan author;

		#endregion


		#region Constructors

		/// <summary>
		/// Clone a Load Span.
		/// </summary>
		protected KnowledgeEntryLoadSpanBase( KnowledgeEntryLoadSpanBase loadSpan ) : this( false, null )
		{
			// The clone starts detached, with no instantiating span, and copies only the Load
			// flags. Property states are not copied, so each property in the clone starts in the
			// state a new property gets.
			Load = loadSpan.Load;
			Problem.Load = loadSpan.Problem.Load;
			Resolution.Load = loadSpan.Resolution.Load;
			CreatedDate.Load = loadSpan.CreatedDate.Load;
			Number.Load = loadSpan.Number.Load;
			Source.Load = loadSpan.Source.Load;
			DeclineComment.Load = loadSpan.DeclineComment.Load;
			ErrorMessage.Load = loadSpan.ErrorMessage.Load;
			SolutionSteps.Load = loadSpan.SolutionSteps.Load;
			Cause.Load = loadSpan.Cause.Load;
			WebLink.Load = loadSpan.WebLink.Load;
			IncidentNumber.Load = loadSpan.IncidentNumber.Load;
			ProblemNumber.Load = loadSpan.ProblemNumber.Load;
			ApprovalStatus.Load = loadSpan.ApprovalStatus.Load;
			// Reading loadSpan.Category creates an empty nested span on the source if it had none.
			// The nested span is deep-copied only when it is to be loaded; otherwise the field
			// stays null and the getter later creates an empty one owned by this clone.
			if ( loadSpan.Category.Load )
			{
				category = new CategoryLoadSpan( loadSpan.Category );
			}
			// Same rule as Category: the Author span is copied only when the source's Author is to
			// be loaded.
			if ( loadSpan.Author.Load )
			{
				author = new SupportRepresentativeLoadSpan( loadSpan.Author );
			}
		}


		/// <summary>
		/// Creates a new Load Span. For use only by the LoadSpan class and its subclasses.
		/// </summary>
		/// <param name="loadAllProperties">Determines if all of the properties of the correlating Business Entity will be loaded.</param>
		/// <param name="instantiatingLoadSpan">Nested LoadSpan that is instantiating this LoadSpan. NULL if not applicable.</param>
		protected KnowledgeEntryLoadSpanBase( bool loadAllProperties, LoadSpanBase instantiatingLoadSpan ) : base( loadAllProperties, instantiatingLoadSpan )
		{ }

		#endregion


		#region Load Span Properties

		/// <summary>
		/// Gets the Load Span Property correlating to the Problem business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Problem
		{
			// Created on first read with this span as owner, so the property never returns null
			// and callers can set Load on it directly.
			get
			{
				if ( problem == null )
				{
					problem = new LoadSpanProperty( this );
				}
				return problem;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the Resolution business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Resolution
		{
			get
			{
				if ( resolution == null )
				{
					resolution = new LoadSpanProperty( this );
				}
				return resolution;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the CreatedDate business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty CreatedDate
		{
			get
			{
				if ( createdDate == null )
				{
					createdDate = new LoadSpanProperty( this );
				}
				return createdDate;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the Number business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Number
		{
			get
			{
				if ( number == null )
				{
					number = new LoadSpanProperty( this );
				}
				return number;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the Source business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Source
		{
			get
			{
				if ( source == null )
				{
					source = new LoadSpanProperty( this );
				}
				return source;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the DeclineComment business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty DeclineComment
		{
			get
			{
				if ( declineComment == null )
				{
					declineComment = new LoadSpanProperty( this );
				}
				return declineComment;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the ErrorMessage business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty ErrorMessage
		{
			get
			{
				if ( errorMessage == null )
				{
					errorMessage = new LoadSpanProperty( this );
				}
				return errorMessage;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the SolutionSteps business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty SolutionSteps
		{
			get
			{
				if ( solutionSteps == null )
				{
					solutionSteps = new LoadSpanProperty( this );
				}
				return solutionSteps;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the Cause business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty Cause
		{
			get
			{
				if ( cause == null )
				{
					cause = new LoadSpanProperty( this );
				}
				return cause;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the WebLink business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty WebLink
		{
			get
			{
				if ( webLink == null )
				{
					webLink = new LoadSpanProperty( this );
				}
				return webLink;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the IncidentNumber business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty IncidentNumber
		{
			get
			{
				if ( incidentNumber == null )
				{
					incidentNumber = new LoadSpanProperty( this );
				}
				return incidentNumber;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the ProblemNumber business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty ProblemNumber
		{
			get
			{
				if ( problemNumber == null )
				{
					problemNumber = new LoadSpanProperty( this );
				}
				return problemNumber;
			}
		}

		/// <summary>
		/// Gets the Load Span Property correlating to the ApprovalStatus business entity property.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Set Load = true to automatically load this entity property.
		/// </para>
		/// </remarks>
		public LoadSpanProperty ApprovalStatus
		{
			get
			{
				if ( approvalStatus == null )
				{
					approvalStatus = new LoadSpanProperty( this );
				}
				return approvalStatus;
			}
		}

		/// <summary>
		/// Gets the Load Span Property for the nested Category Business Entity.
		/// </summary>
		public CategoryLoadSpan Category
		{
			get
			{
				// A nested span is created without loading all its properties and with this span
				// as its instantiating span.
				if ( category == null )
				{
					category = new CategoryLoadSpan( false, this );
				}
				return category;
			}
		}

		/// <summary>
		/// Gets the Load Span Property for the nested SupportRepresentative Business Entity.
		/// </summary>
		public SupportRepresentativeLoadSpan Author
		{
			get
			{
				if ( author == null )
				{
					author = new SupportRepresentativeLoadSpan( false, this );
				}
				return author;
			}
		}

		#endregion


		#region Private / Internal Methods and Properties

		/// <summary>
		/// Checks if any properties are to be loaded.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				// Short-circuits at the first flag that is set. Category and Author count through
				// their own Load flag, not their fields. Each property read here before the first
				// true one gets created if it was missing.
				return Problem.Load ||
					Resolution.Load ||
					CreatedDate.Load ||
					Number.Load ||
					Source.Load ||
					DeclineComment.Load ||
					ErrorMessage.Load ||
					SolutionSteps.Load ||
					Cause.Load ||
					WebLink.Load ||
					IncidentNumber.Load ||
					ProblemNumber.Load ||
					ApprovalStatus.Load ||
					Category.Load ||
					Author.Load;
			}
		}


		/// <summary>
		/// Checks if the base Load Span has been modified.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				// Category and Author count only by their own State, not by the states of their
				// fields. As with LoadProperties, evaluating this creates any missing property
				// objects it reaches.
				return Problem.State.Equals( LoadSpanState.Dirty ) ||
					Resolution.State.Equals( LoadSpanState.Dirty ) ||
					CreatedDate.State.Equals( LoadSpanState.Dirty ) ||
					Number.State.Equals( LoadSpanState.Dirty ) ||
					Source.State.Equals( LoadSpanState.Dirty ) ||
					DeclineComment.State.Equals( LoadSpanState.Dirty ) ||
					ErrorMessage.State.Equals( LoadSpanState.Dirty ) ||
					SolutionSteps.State.Equals( LoadSpanState.Dirty ) ||
					Cause.State.Equals( LoadSpanState.Dirty ) ||
					WebLink.State.Equals( LoadSpanState.Dirty ) ||
					IncidentNumber.State.Equals( LoadSpanState.Dirty ) ||
					ProblemNumber.State.Equals( LoadSpanState.Dirty ) ||
					ApprovalStatus.State.Equals( LoadSpanState.Dirty ) ||
					Category.State.Equals( LoadSpanState.Dirty ) ||
					Author.State.Equals( LoadSpanState.Dirty );
			}
		}


		/// <summary>
		/// Merges a clone of the Load Span into the current Load Span.
		/// </summary>
		internal virtual void Merge( KnowledgeEntryLoadSpan loadSpan )
		{
			// Load flags are OR-ed, so a merge can add fields to load but never clears one: true
			// || false stays true.
			Problem.Load = Problem.Load || loadSpan.Problem.Load;
			Resolution.Load = Resolution.Load || loadSpan.Resolution.Load;
			CreatedDate.Load = CreatedDate.Load || loadSpan.CreatedDate.Load;
			Number.Load = Number.Load || loadSpan.Number.Load;
			Source.Load = Source.Load || loadSpan.Source.Load;
			DeclineComment.Load = DeclineComment.Load || loadSpan.DeclineComment.Load;
			ErrorMessage.Load = ErrorMessage.Load || loadSpan.ErrorMessage.Load;
			SolutionSteps.Load = SolutionSteps.Load || loadSpan.SolutionSteps.Load;
			Cause.Load = Cause.Load || loadSpan.Cause.Load;
			WebLink.Load = WebLink.Load || loadSpan.WebLink.Load;
			IncidentNumber.Load = IncidentNumber.Load || loadSpan.IncidentNumber.Load;
			ProblemNumber.Load = ProblemNumber.Load || loadSpan.ProblemNumber.Load;
			ApprovalStatus.Load = ApprovalStatus.Load || loadSpan.ApprovalStatus.Load;
			// A nested span is merged only when the incoming one is to be loaded; this span's
			// Category is created first if it was absent.
			if ( loadSpan.Category.Load )
			{
				Category.Merge( loadSpan.Category );
			}
			if ( loadSpan.Author.Load )
			{
				Author.Merge( loadSpan.Author );
			}
			// States are applied after every Load assignment above, so the incoming states are the
			// last ones set. Keep this order.
			Problem.SetState( loadSpan.Problem.State );
			Resolution.SetState( loadSpan.Resolution.State );
			CreatedDate.SetState( loadSpan.CreatedDate.State );
			Number.SetState( loadSpan.Number.State );
			Source.SetState( loadSpan.Source.State );
			DeclineComment.SetState( loadSpan.DeclineComment.State );
			ErrorMessage.SetState( loadSpan.ErrorMessage.State );
			SolutionSteps.SetState( loadSpan.SolutionSteps.State );
			Cause.SetState( loadSpan.Cause.State );
			WebLink.SetState( loadSpan.WebLink.State );
			IncidentNumber.SetState( loadSpan.IncidentNumber.State );
			ProblemNumber.SetState( loadSpan.ProblemNumber.State );
			ApprovalStatus.SetState( loadSpan.ApprovalStatus.State );
			Category.SetState( loadSpan.Category.State );
			Author.SetState( loadSpan.Author.State );
		}


		/// <summary>
		/// Sets to all properties to be loaded.
		/// </summary>
		public override void LoadAllProperties()
		{
			// Category and Author get only their own Load flag set; the Load values of their
			// fields stay as they were.
			Problem.Load = true;
			Resolution.Load = true;
			CreatedDate.Load = true;
			Number.Load = true;
			Source.Load = true;
			DeclineComment.Load = true;
			ErrorMessage.Load = true;
			SolutionSteps.Load = true;
			Cause.Load = true;
			WebLink.Load = true;
			IncidentNumber.Load = true;
			ProblemNumber.Load = true;
			ApprovalStatus.Load = true;
			Category.Load = true;
			Author.Load = true;
		}

		#endregion
	}
}
