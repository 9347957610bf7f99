namespace Fenvolia.cSupport.Entities
{
	/// A structure representing problem status types.
	public struct ProblemStatusTypes
	{
		/// Represents no status and contains <c>0</c>.
		public const int None = 0;

		/// Represents Open status and contains <c>1</c>.
		public const int Open = 1;

		/// Represents Closed status and contains <c>2</c>.
		public const int Closed = 2;

		/// The names the services and providers also use for the statuses above; each is the same
		/// bit, not a new one.
		public const int Active = Open;
		public const int InProcess = Open;
		public const int OpenProblem = Open;
		public const int Problem = Closed;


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
		private ProblemStatusTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid ProblemStatusTypes value.");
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
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static implicit operator int(ProblemStatusTypes problemStatusType)
		{
			return problemStatusType.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator ProblemStatusTypes(int i)
		{
			// Every conversion from int is validated. For example, 4 or -1 throws
			// ArgumentOutOfRangeException.
			return new ProblemStatusTypes(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static implicit operator string(ProblemStatusTypes problemStatusType)
		{
			return problemStatusType.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="problemStatusTypeA">An instance of the struct.</param>
		/// <param name="problemStatusTypeB">An instance of the struct.</param>
		public static bool operator == (ProblemStatusTypes problemStatusTypeA, ProblemStatusTypes problemStatusTypeB)
		{
			return (problemStatusTypeA.IntValue == problemStatusTypeB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="problemStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (ProblemStatusTypes problemStatusType, int i)
		{
			// The int is compared without conversion, so a test against an unaccepted number
			// returns false rather than throwing.
			return (problemStatusType.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static bool operator == (int i, ProblemStatusTypes problemStatusType)
		{
			return (i == problemStatusType.IntValue);
		}

		/// Compares to instances of this structure for inequality.
		/// <param name="problemStatusTypeA">An instance of the struct.</param>
		/// <param name="problemStatusTypeB">An instance of the struct.</param>
		public static bool operator != (ProblemStatusTypes problemStatusTypeA, ProblemStatusTypes problemStatusTypeB)
		{
			return !(problemStatusTypeA.IntValue == problemStatusTypeB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="problemStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (ProblemStatusTypes problemStatusType, int i)
		{
			return !(problemStatusType.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static bool operator != (int i, ProblemStatusTypes problemStatusType)
		{
			return !(i == problemStatusType.IntValue);
		}

		/// Performs a binary logic and.
		/// <param name="problemStatusTypeA">An instance of the struct.</param>
		/// <param name="problemStatusTypeB">An instance of the struct.</param>
		public static int operator & (ProblemStatusTypes problemStatusTypeA, ProblemStatusTypes problemStatusTypeB)
		{
			// The result is an int, not this structure. Converting it back validates again, so
			// Open | 4 = 5 throws when assigned to this type.
			return problemStatusTypeA.IntValue & problemStatusTypeB.IntValue;
		}

		/// Performs a binary logic and.
		/// <param name="problemStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator & (ProblemStatusTypes problemStatusType, int i)
		{
			return problemStatusType.IntValue & i;
		}

		/// Performs a binary logic and.
		/// <param name="i">An integer value.</param>
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static int operator & (int i, ProblemStatusTypes problemStatusType)
		{
			return i & problemStatusType.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="problemStatusTypeA">An instance of the struct.</param>
		/// <param name="problemStatusTypeB">An instance of the struct.</param>
		public static int operator | (ProblemStatusTypes problemStatusTypeA, ProblemStatusTypes problemStatusTypeB)
		{
			return problemStatusTypeA.IntValue | problemStatusTypeB.IntValue;
		}

		/// Performs a binary logic or.
		/// <param name="problemStatusType">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static int operator | (ProblemStatusTypes problemStatusType, int i)
		{
			return problemStatusType.IntValue | i;
		}

		/// Performs a binary logic or.
		/// <param name="i">An integer value.</param>
		/// <param name="problemStatusType">An instance of the struct.</param>
		public static int operator | (int i, ProblemStatusTypes problemStatusType)
		{
			return i | problemStatusType.IntValue;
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
			if (obj is ProblemStatusTypes)
			{
				return (this.IntValue == ((ProblemStatusTypes)obj).IntValue);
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
