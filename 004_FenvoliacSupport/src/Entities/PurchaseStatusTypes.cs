namespace Fenvolia.cSupport.Entities
{
	/// A structure representing purchase status types.
	public struct PurchaseStatusTypes
	{
		/// Represents no status and contains <c>0</c>.
		public const int None = 0;

		/// Represents Open status and contains <c>1</c>.
		public const int Open = 1;

		/// Represents Closed status and contains <c>2</c>.
		public const int Closed = 2;

		/// The names the services and providers also use for the statuses above; each is the same
		/// bit, not a new one.
		public const int InProcess = Open;
		public const int Approved = Closed;
		public const int BuyingStatus = Open;
		public const int ActivityStatus = Closed;
		public const int Header = Open;
		public const int Line = Closed;


		/// Represents the name for no status.
		public const string NoneStringValue = "";

		/// Represents the name for Open status.
		public const string OpenStringValue = "Open";

		/// Represents the name for Closed status.
		public const string ClosedStringValue = "Closed";


		/// The boxed integer value, or null when no value has been assigned.
		private object value;


		#region Private Custom Properties

		/// Gets the integer value of the structure.
		private int IntValue
		{
			// A default instance reads as None (0), the same as one built from 0.
			get
			{
				if (value == null)
				{
					return 0;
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
		private PurchaseStatusTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid PurchaseStatusTypes value.");
			}
		}

		/// Determines whether the value is valid for this structure.
		/// <param name="value">An integer value.</param>
		private static bool ValueIsValid(int value)
		{
			// Accepts 0 to 3: None, Open, Closed, and 3, which is Open and Closed set together.
			if ((value == 0) || ((value > 0) && (value < 4)))
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Public Operators & Casts

		/// Converts an instance of this structure to an integer.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static implicit operator int(PurchaseStatusTypes purchaseStatusType)
		{
			return purchaseStatusType.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator PurchaseStatusTypes(int i)
		{
			// Every conversion from int is validated. For example, 4 or -1 throws
			// ArgumentOutOfRangeException.
			return new PurchaseStatusTypes(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static implicit operator string(PurchaseStatusTypes purchaseStatusType)
		{
			return purchaseStatusType.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="purchaseStatusTypeA">An instance of the struct.</param>
		/// <param name="purchaseStatusTypeB">An instance of the struct.</param>
		public static bool operator == (PurchaseStatusTypes purchaseStatusTypeA, PurchaseStatusTypes purchaseStatusTypeB)
		{
			return (purchaseStatusTypeA.IntValue == purchaseStatusTypeB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (PurchaseStatusTypes purchaseStatusType, int i)
		{
			// The int is compared without conversion, so a test against an unaccepted number
			// returns false rather than throwing.
			return (purchaseStatusType.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static bool operator == (int i, PurchaseStatusTypes purchaseStatusType)
		{
			return (i == purchaseStatusType.IntValue);
		}

		/// Compares to instances of this structure for inequality.
		/// <param name="purchaseStatusTypeA">An instance of the struct.</param>
		/// <param name="purchaseStatusTypeB">An instance of the struct.</param>
		public static bool operator != (PurchaseStatusTypes purchaseStatusTypeA, PurchaseStatusTypes purchaseStatusTypeB)
		{
			return !(purchaseStatusTypeA.IntValue == purchaseStatusTypeB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (PurchaseStatusTypes purchaseStatusType, int i)
		{
			return !(purchaseStatusType.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static bool operator != (int i, PurchaseStatusTypes purchaseStatusType)
		{
			return !(i == purchaseStatusType.IntValue);
		}

		/// Performs a binary logic and.
		/// <param name="purchaseStatusTypeA">An instance of the struct.</param>
		/// <param name="purchaseStatusTypeB">An instance of the struct.</param>
		public static int operator & (PurchaseStatusTypes purchaseStatusTypeA, PurchaseStatusTypes purchaseStatusTypeB)
		{
			// The result is an int, not this structure. Converting it back validates again, so
			// Closed | 4 = 6 throws when assigned to this type.
			return purchaseStatusTypeA.IntValue & purchaseStatusTypeB.IntValue;
		}

		/// Performs a binary logic and.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator & (PurchaseStatusTypes purchaseStatusType, int i)
		{
			return purchaseStatusType.IntValue & i;
		}

		/// Performs a binary logic and.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static int operator & (int i, PurchaseStatusTypes purchaseStatusType)
		{
			return i & purchaseStatusType.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="purchaseStatusTypeA">An instance of the struct.</param>
		/// <param name="purchaseStatusTypeB">An instance of the struct.</param>
		public static int operator | (PurchaseStatusTypes purchaseStatusTypeA, PurchaseStatusTypes purchaseStatusTypeB)
		{
			return purchaseStatusTypeA.IntValue | purchaseStatusTypeB.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator | (PurchaseStatusTypes purchaseStatusType, int i)
		{
			return purchaseStatusType.IntValue | i;
		}

		/// Performs a binary logic or.
		/// <param name="i">An integer value.</param>
		/// <param name="purchaseStatusType">An instance of the struct.</param>
		public static int operator | (int i, PurchaseStatusTypes purchaseStatusType)
		{
			return i | purchaseStatusType.IntValue;
		}

		#endregion


		#region Public Instance Methods

		/// Compares an object to an instance of this structure for equality.
		/// <param name="obj">An object.</param>
		public override bool Equals(
			object obj)
		{
			// Equal only to this structure or to a boxed int with the same number. Any other type
			// is unequal.
			if (obj is PurchaseStatusTypes)
			{
				return (this.IntValue == ((PurchaseStatusTypes)obj).IntValue);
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
			// Open and Closed return their names directly. Only 3 reaches the default branch.
			switch (this.IntValue)
			{
				case Open:
					return OpenStringValue;
				case Closed:
					return ClosedStringValue;
				// None gives the empty string, the same as a default instance.
				case None:
					return NoneStringValue;
				default:
					// For 3, the names are joined in bit order, giving "Open, Closed".
					System.Text.StringBuilder stringValue = new System.Text.StringBuilder();
					if ((this.IntValue & 1) > 0)
					{
						// The separator goes only between names, so the result never starts with
						// ", ".
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(OpenStringValue);
					}
					if ((this.IntValue & 2) > 0)
					{
						if (stringValue.Length > 0)
						{
							stringValue.Append(", ");
						}
						stringValue.Append(ClosedStringValue);
					}
					return stringValue.ToString();
			}
		}

		#endregion
	}
}
