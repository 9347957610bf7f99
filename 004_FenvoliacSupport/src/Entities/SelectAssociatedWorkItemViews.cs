/*
 * Holds one of six association views, or Null, as a boxed integer. Ints enter through an implicit
 * conversion that validates them against the constants. Instances convert back to an int or a
 * display text, and compare with each other and with ints by that number. A default instance
 * carries no boxed value and behaves as Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	#region SelectAssociatedWorkItemView

	/// <summary>
	/// Struct modeling SelectAssociatedWorkItemView Types is used so that we can use Flag style enumerations
	/// with switch statement.
	///
	/// Probably best used as a reusable Lookup table model object.
	///
	/// C# unfortunately does not allow switching on "enum flags" - therefore allowing exhaustive switches
	/// and switches with a breadth-first pattern when they should be depth-first.
	/// </summary>
	public struct SelectAssociatedWorkItemViews
	{
		#region Public Fields

		/// <summary>
		/// Null is -1. The real views run from 0 to 5 with no None entry, so 0 means
		/// ProblemAssociatedChange. A default instance reads as -1, not 0, and so does not equal
		/// ProblemAssociatedChange.
		/// </summary>
		public const int Null = -1;
		public const int ProblemAssociatedChange = 0;
		public const int ProblemAssociatePurchase = 1;
		public const int ChangeAssociateProblem = 2;
		public const int ChangeAssociatePurchase = 3;
		public const int IncidentAssociateChange = 4;
		public const int IncidentAssociatePurchase = 5;

		public const string NullStringValue = "";
		public const string ProblemAssociatedChangeStringValue = "Problem Associated Change";
		public const string ProblemAssociatePurchaseStringValue = "Problem Associate Purchase";
		public const string ChangeAssociateProblemStringValue = "Change Associate Problem";
		public const string ChangeAssociatePurchaseStringValue = "Change Associate Purchase";
		public const string IncidentAssociateChangeStringValue = "Incident Associate Change";
		public const string IncidentAssociatePurchaseStringValue = "Incident Associate Purchase";
		#endregion

		#region Private Fields

		/// <summary>
		/// The number is kept boxed, so null marks an instance that never passed through the
		/// constructor.
		/// </summary>
		private Object value;

		#endregion

		#region Public Properties

		/// <summary>
		/// A null field turns into Null (-1); otherwise the stored Int32 is unboxed. All
		/// comparisons and ToString read through here.
		/// </summary>
		private Int32 IntValue
		{
			get
			{
				if ( this.value == null ) return SelectAssociatedWorkItemViews.Null;
				return (Int32) this.value;
			}
		}

		#endregion

		#region Private Constructors

		/// <summary>
		/// The constructor is reached only from the implicit Int32 conversion. It throws
		/// ArgumentOutOfRangeException for numbers outside -1 to 5, such as 6.
		/// </summary>
		private SelectAssociatedWorkItemViews( Int32 value )
		{
			if( ValueIsValid( value ) )
				this.value = value;
			else
				throw new ArgumentOutOfRangeException( "value", value,
					"The specified value is not a valid SelectAssociatedWorkItemViews value." );
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// The check accepts exactly the seven constants. A new view needs a check here as well as
		/// a ToString case.
		/// </summary>
		private static Boolean ValueIsValid( Int32 value )
		{
			if ( value == SelectAssociatedWorkItemViews.Null ) return true;
			if ( value == SelectAssociatedWorkItemViews.ProblemAssociatedChange ) return true;
			if ( value == SelectAssociatedWorkItemViews.ProblemAssociatePurchase ) return true;
			if ( value == SelectAssociatedWorkItemViews.ChangeAssociateProblem ) return true;
			if ( value == SelectAssociatedWorkItemViews.ChangeAssociatePurchase ) return true;
			if ( value == SelectAssociatedWorkItemViews.IncidentAssociateChange ) return true;
			if ( value == SelectAssociatedWorkItemViews.IncidentAssociatePurchase ) return true;

			return false;
		}

		#endregion

		#region Public (Native) Operators

		public static implicit operator Int32( SelectAssociatedWorkItemViews selectAssociatedWorkItemView )
		{
			return selectAssociatedWorkItemView.IntValue;
		}

		/// <summary>
		/// Assigning an int builds a validated instance: 4 becomes IncidentAssociateChange, while 9
		/// throws.
		/// </summary>
		public static implicit operator SelectAssociatedWorkItemViews( Int32 i )

		{
			return new SelectAssociatedWorkItemViews( i );
		}

		public static implicit operator String( SelectAssociatedWorkItemViews selectAssociatedWorkItemView )
		{
			return selectAssociatedWorkItemView.ToString();
		}

		#endregion

		#region Public (Comparison) Operators

		/// <summary>
		/// Instances are equal when their numbers match, so a default instance equals one built
		/// from -1.
		/// </summary>
		public static bool operator ==( SelectAssociatedWorkItemViews selectAssociatedWorkItemViewA, SelectAssociatedWorkItemViews selectAssociatedWorkItemViewB )
		{
			return selectAssociatedWorkItemViewA.IntValue == selectAssociatedWorkItemViewB.IntValue;
		}

		public static bool operator ==( SelectAssociatedWorkItemViews selectAssociatedWorkItemView, Int32 i )
		{
			return selectAssociatedWorkItemView.IntValue == i;
		}

		public static bool operator ==( Int32 i, SelectAssociatedWorkItemViews selectAssociatedWorkItemView )
		{
			return i == selectAssociatedWorkItemView.IntValue;
		}

		public static bool operator !=( SelectAssociatedWorkItemViews selectAssociatedWorkItemViewA, SelectAssociatedWorkItemViews selectAssociatedWorkItemViewB )
		{
			return selectAssociatedWorkItemViewA.IntValue != selectAssociatedWorkItemViewB.IntValue;
		}

		public static bool operator !=( SelectAssociatedWorkItemViews selectAssociatedWorkItemView, Int32 i )
		{
			return selectAssociatedWorkItemView.IntValue != i;
		}

		public static bool operator !=( Int32 i, SelectAssociatedWorkItemViews selectAssociatedWorkItemView )
		{
			return i != selectAssociatedWorkItemView.IntValue;
		}

		#endregion

		#region Public Function Overrides

		/// <summary>
		/// A boxed Int32 counts as equal when it holds the same number; any other type gives false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if ( obj is SelectAssociatedWorkItemViews )
			{
				return this.IntValue == ( (SelectAssociatedWorkItemViews) obj ).IntValue;
			}
			else if ( obj is Int32 )
			{
				return this.IntValue == (Int32) obj;
			}
			else
				return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Returns the string representation of SelectAssociatedWorkItemView.
		/// </summary>
		/// <returns>The string representation of SelectAssociatedWorkItemView.</returns>
		public override String ToString()
		{
			// Each view returns its own text. Null, or an unset instance, falls to default and
			// gives NullStringValue.
			switch ( this.IntValue )
			{
				case SelectAssociatedWorkItemViews.ProblemAssociatedChange:
					return SelectAssociatedWorkItemViews.ProblemAssociatedChangeStringValue;

				case SelectAssociatedWorkItemViews.ProblemAssociatePurchase:
					return SelectAssociatedWorkItemViews.ProblemAssociatePurchaseStringValue;

				case SelectAssociatedWorkItemViews.ChangeAssociateProblem:
					return SelectAssociatedWorkItemViews.ChangeAssociateProblemStringValue;

				case SelectAssociatedWorkItemViews.ChangeAssociatePurchase:
					return SelectAssociatedWorkItemViews.ChangeAssociatePurchaseStringValue;

				case SelectAssociatedWorkItemViews.IncidentAssociateChange:
					return SelectAssociatedWorkItemViews.IncidentAssociateChangeStringValue;

				case SelectAssociatedWorkItemViews.IncidentAssociatePurchase:
					return SelectAssociatedWorkItemViews.IncidentAssociatePurchaseStringValue;

				default:
					return SelectAssociatedWorkItemViews.NullStringValue;
			}
		}

		#endregion
	}

	#endregion
}
