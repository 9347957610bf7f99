/*
 * Represents a service contract contact kind, Internal or External, or Null, as a validated boxed
 * integer. Ints convert in through a checking constructor. Instances convert out to an int or a
 * display text, and compare by number with each other and with ints. A default instance has no
 * value and reads as Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	#region ServiceContractContactType

	/// <summary>
	/// Struct modeling ServiceContractContactType Types is used so that we can use Flag style enumerations
	/// with switch statement.
	///
	/// Probably best used as a reusable Lookup table model object.
	///
	/// C# unfortunately does not allow switching on "enum flags" - therefore allowing exhaustive switches
	/// and switches with a breadth-first pattern when they should be depth-first.
	/// </summary>
	public struct ServiceContractContactType
	{
		#region Public Fields

		/// <summary>
		/// Internal is 0, so a default instance is not Internal: its null field reads as Null (-1),
		/// and comparing it with Internal gives false.
		/// </summary>
		public const int Null = -1;
		public const int Internal = 0;
		public const int External = 1;
		/// <summary>
		/// The names the service contract service also uses for the kinds above.
		/// </summary>
		public const int InternalContact = Internal;
		public const int ExternalContact = External;

		public const string NullStringValue = "";
		public const string InternalStringValue = "Internal";
		public const string ExternalStringValue = "External";
		#endregion

		#region Private Fields

		/// <summary>
		/// The number is held boxed, so null marks an instance that was never assigned.
		/// </summary>
		private Object value;

		#endregion

		#region Public Properties

		/// <summary>
		/// A null field gives Null; otherwise the stored number is unboxed. Equality and ToString
		/// both use this getter.
		/// </summary>
		private Int32 IntValue
		{
			get
			{
				if ( this.value == null ) return ServiceContractContactType.Null;
				return (Int32) this.value;
			}
		}

		#endregion

		#region Private Constructors

		/// <summary>
		/// The implicit Int32 conversion calls this constructor. It accepts only -1, 0 and 1 and
		/// throws ArgumentOutOfRangeException for anything else, for example 2.
		/// </summary>
		private ServiceContractContactType( Int32 value )
		{
			if( ValueIsValid( value ) )
				this.value = value;
			else
				throw new ArgumentOutOfRangeException( "value", value,
					"The specified value is not a valid ServiceContractContactType value." );
		}

		#endregion

		#region Private Functions

		private static Boolean ValueIsValid( Int32 value )
		{
			if ( value == ServiceContractContactType.Null ) return true;
			if ( value == ServiceContractContactType.Internal ) return true;
			if ( value == ServiceContractContactType.External ) return true;

			return false;
		}

		#endregion

		#region Public (Native) Operators

		public static implicit operator Int32( ServiceContractContactType serviceContractContactType )
		{
			return serviceContractContactType.IntValue;
		}

		/// <summary>
		/// Assigning 1 yields External. The aliases InternalContact and ExternalContact work the
		/// same way, since they are the same ints.
		/// </summary>
		public static implicit operator ServiceContractContactType( Int32 i )

		{
			return new ServiceContractContactType( i );
		}

		public static implicit operator String( ServiceContractContactType serviceContractContactType )
		{
			return serviceContractContactType.ToString();
		}

		#endregion

		#region Public (Comparison) Operators

		public static bool operator ==( ServiceContractContactType serviceContractContactTypeA, ServiceContractContactType serviceContractContactTypeB )
		{
			return serviceContractContactTypeA.IntValue == serviceContractContactTypeB.IntValue;
		}

		public static bool operator ==( ServiceContractContactType serviceContractContactType, Int32 i )
		{
			return serviceContractContactType.IntValue == i;
		}

		public static bool operator ==( Int32 i, ServiceContractContactType serviceContractContactType )
		{
			return i == serviceContractContactType.IntValue;
		}

		public static bool operator !=( ServiceContractContactType serviceContractContactTypeA, ServiceContractContactType serviceContractContactTypeB )
		{
			return serviceContractContactTypeA.IntValue != serviceContractContactTypeB.IntValue;
		}

		public static bool operator !=( ServiceContractContactType serviceContractContactType, Int32 i )
		{
			return serviceContractContactType.IntValue != i;
		}

		public static bool operator !=( Int32 i, ServiceContractContactType serviceContractContactType )
		{
			return i != serviceContractContactType.IntValue;
		}

		#endregion

		#region Public Function Overrides

		/// <summary>
		/// Equals also matches a boxed Int32 with the same number; other types give false.
		/// </summary>
		public override bool Equals( Object obj )
		{
			if ( obj is ServiceContractContactType )
			{
				return this.IntValue == ( (ServiceContractContactType) obj ).IntValue;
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
		/// Returns the string representation of ServiceContractContactType.
		/// </summary>
		/// <returns>The string representation of ServiceContractContactType.</returns>
		public override String ToString()
		{
			// Only Internal and External have texts. Null falls to default and returns
			// NullStringValue.
			switch ( this.IntValue )
			{
				case ServiceContractContactType.Internal:
					return ServiceContractContactType.InternalStringValue;

				case ServiceContractContactType.External:
					return ServiceContractContactType.ExternalStringValue;

				default:
					return ServiceContractContactType.NullStringValue;
			}
		}

		#endregion
	}

	#endregion
}
