using System;
using System.Data;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents a EmailMessageCondition object.
    /// </summary>
	public class EmailMessageCondition : EmailMessageConditionBase, Fenvolia.Util.RuleProcessing.Interfaces.ICondition
	{
		//--------------------------------------------------------------------------------------------------
		// EmailMessageCondition() Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageCondition"/> class.
		/// </summary>
		public EmailMessageCondition() : base( default( int ) )
		{

		}

		//--------------------------------------------------------------------------------------------------
		// EmailMessageCondition( int identifier ) Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageCondition"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		public EmailMessageCondition( int identifier ) : base( identifier, new EmailMessageConditionLoadSpan( false ) )
		{
		}

		//--------------------------------------------------------------------------------------------------
		// EmailMessageCondition( int identifier, EmailMessageConditionLoadSpan emailMessageConditionLoadSpan )
		// Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageCondition"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		/// <param name="emailMessageConditionLoadSpan">A EmailMessageConditionLoadSpan object that 
		/// identifies the members of the EmailMessageCondition object to load on demand.</param>
		public EmailMessageCondition( int identifier, EmailMessageConditionLoadSpan emailMessageConditionLoadSpan )
			: base( identifier, emailMessageConditionLoadSpan )
		{ }

		/// <summary>
		/// Joins Field, Matching and Value with single spaces, using the types' string conversions.
		/// An empty Value leaves a trailing space.
		/// </summary>
		public string DisplayName
		{
			get
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				// Each of these reads may fill the condition from storage on a stored object.
				sb.Append (( string ) this.Field );
				sb.Append( " " );
                sb.Append( ( string ) this.Matching );
				sb.Append( " " );
				sb.Append( this.Value );

				return sb.ToString();
			}
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetReadOnly Method
		//--------------------------------------------------------------------------------------------------
		internal override void SetReadOnly()
		{
			base.SetReadOnly();

		}


		//--------------------------------------------------------------------------------------------------
		// ToString Method
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Returns the EmailMessageCondition object as a String.
		/// </summary>
		/// <returns>This EmailMessageCondition object as a String.</returns>
		public override string ToString()
		{
			// The display text is rebuilt on every call and may trigger a fill.
			return DisplayName;
		}

	}
}
