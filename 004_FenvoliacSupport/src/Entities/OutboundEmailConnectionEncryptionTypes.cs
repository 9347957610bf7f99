namespace Fenvolia.cSupport.Entities
{
	/// A structure representing outbound e-mail connection encryption types.
	public struct OutboundEmailConnectionEncryptionTypes
	{
		/// Represents a null value and contains <c>-1</c>.
		public const int Null = -1;

		/// Represents a none value and contains <c>0</c>.
		public const int None = 0;

		/// Represents a SSL value and contains <c>1</c>.
		public const int SSL = 1;

		/// Represents a TLS value and contains <c>2</c>.
		public const int TLS = 2;


		/// Represents the name for a null value.
		public const string NullStringValue = "";

		/// Represents the name for a none value.
		public const string NoneStringValue = "None";

		/// Represents the name for a SSL value.
		public const string SSLStringValue = "SSL";

		/// Represents the name for a TLS value.
		public const string TLSStringValue = "TLS";


		/// The boxed integer value, or null when no value has been assigned.
		private object value;


		#region Private Custom Properties

		/// Gets the integer value of the structure.
		private int IntValue
		{
			// A default instance has a null field and reads as Null (-1), so a value never
			// assigned compares equal to Null, not to None.
			get
			{
				if (value == null)
				{
					return -1;
				}
				else
				{
					return (int)this.value;
				}
			}
		}

		#endregion


		#region Private Instance Methods and Operators

		/// Constructor.
		/// <param name="value">An integer value.</param>
		private OutboundEmailConnectionEncryptionTypes(int value)
		{
			// This constructor is reached only through the implicit int conversion, so any int
			// outside -1, 0, 1 and 2 that is assigned to this type throws here.
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid OutboundEmailConnectionEncryptionTypes value.");
			}
		}

		/// Determines whether the value is valid for this structure.
		/// <param name="value">An integer value.</param>
		private static bool ValueIsValid(
			int value)
		{
			// Each accepted value is listed one by one. A new constant must also be added here, or
			// converting it will throw.
			if (value == Null)
			{
				return true;
			}
			else if (value == None)
			{
				return true;
			}
			else if (value == SSL)
			{
				return true;
			}
			else if (value == TLS)
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Public Operators & Casts

		/// Converts an instance of this structure to an integer.
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		public static implicit operator int(OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType)
		{
			return outboundEmailConnectionEncryptionType.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator OutboundEmailConnectionEncryptionTypes(int i)
		{
			// Every conversion from int is validated. For example, assigning 3 throws
			// ArgumentOutOfRangeException.
			return new OutboundEmailConnectionEncryptionTypes(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		public static implicit operator string(OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType)
		{
			// The string form is the display name, not the number. For example, 1 becomes "SSL"
			// and -1 becomes "".
			return outboundEmailConnectionEncryptionType.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="outboundEmailConnectionEncryptionTypeA">An instance of the struct.</param>
		/// <param name="outboundEmailConnectionEncryptionTypeB">An instance of the struct.</param>
		public static bool operator == (OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionTypeA, OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionTypeB)
		{
			return (outboundEmailConnectionEncryptionTypeA.IntValue == outboundEmailConnectionEncryptionTypeB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType, int i)
		{
			// The int is compared as it is and never converted. Testing against an unaccepted
			// number such as 5 therefore returns false instead of throwing.
			return (outboundEmailConnectionEncryptionType.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		public static bool operator == (int i, OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType)
		{
			return (i == outboundEmailConnectionEncryptionType.IntValue);
		}

		/// Compares to instances of this structure for inequality.
		/// <param name="outboundEmailConnectionEncryptionTypeA">An instance of the struct.</param>
		/// <param name="outboundEmailConnectionEncryptionTypeB">An instance of the struct.</param>
		public static bool operator != (OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionTypeA, OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionTypeB)
		{
			return !(outboundEmailConnectionEncryptionTypeA.IntValue == outboundEmailConnectionEncryptionTypeB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType, int i)
		{
			return !(outboundEmailConnectionEncryptionType.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="outboundEmailConnectionEncryptionType">An instance of the struct.</param>
		public static bool operator != (int i, OutboundEmailConnectionEncryptionTypes outboundEmailConnectionEncryptionType)
		{
			return !(i == outboundEmailConnectionEncryptionType.IntValue);
		}

		#endregion


		#region Public Instance Methods

		/// Compares an object to an instance of this structure for equality.
		/// <param name="obj">An object.</param>
		public override bool Equals(
			object obj)
		{
			// Equal only to this structure or to a boxed int with the same number. Any other type,
			// such as a boxed long or a name string, is unequal.
			if (obj is OutboundEmailConnectionEncryptionTypes)
			{
				return (this.IntValue == ((OutboundEmailConnectionEncryptionTypes)obj).IntValue);
			}
			else if(obj is int)
			{
				return (this.IntValue == (int)(obj));
			}
			return false;
		}

		/// Creates a unique hash code for the value.
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// Returns the name of the enumeration value as a string.
		public override string ToString()
		{
			switch (this.IntValue)
			{
				// Null and a default instance both give the empty string, so the name cannot tell
				// an unset value from an explicit Null.
				case Null:
					return NullStringValue;
				case None:
					return NoneStringValue;
				case SSL:
					return SSLStringValue;
				case TLS:
					return TLSStringValue;
				default:
					return "";
			}
		}

		#endregion
	}
}
