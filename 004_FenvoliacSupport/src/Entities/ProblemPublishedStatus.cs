namespace Fenvolia.cSupport.Entities
{
	/// A structure representing the published status of a problem.
	public struct ProblemPublishedStatus
	{
		/// Represents null and contains <c>-1</c>.
		public const int Null = -1;

		/// Represents unpublished and contains <c>1</c>.
		public const int Unpublished = 1;

		/// Represents published and contains <c>2</c>.
		public const int Published = 2;


		/// Represents the name for null.
		public const string NullStringValue = "";

		/// Represents the name for unpublished.
		public const string UnpublishedStringValue = "Unpublished";

		/// Represents the name for published.
		public const string PublishedStringValue = "Published";


		/// The boxed integer value, or null when no value has been assigned.
		private object value;


		#region Private Custom Properties

		/// Gets the integer value of the structure.
		private int IntValue
		{
			// A default instance reads as Null (-1), not Unpublished, so a status never assigned
			// counts as neither published nor unpublished.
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
		private ProblemPublishedStatus(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid ProblemPublishedStatus value.");
			}
		}

		/// Determines whether the value is valid for this structure.
		/// <param name="value">An integer value.</param>
		private static bool ValueIsValid(
			int value)
		{
			// Only -1, 1 and 2 are accepted. Zero has no constant in this structure and throws
			// when converted.
			if (value == Null)
			{
				return true;
			}
			else if (value == Unpublished)
			{
				return true;
			}
			else if (value == Published)
			{
				return true;
			}
			return false;
		}

		#endregion


		#region Public Operators & Casts

		/// Converts an instance of this structure to an integer.
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		public static implicit operator int(ProblemPublishedStatus problemPublishedStatu)
		{
			return problemPublishedStatu.IntValue;
		}

		/// Converts an integer to an instance of this structure.
		/// <param name="i">An integer value.</param>
		public static implicit operator ProblemPublishedStatus(int i)
		{
			// Only the three constants convert. For example, assigning 0 or 3 throws
			// ArgumentOutOfRangeException.
			return new ProblemPublishedStatus(i);
		}

		/// Converts an instance of this structure to a string.
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		public static implicit operator string(ProblemPublishedStatus problemPublishedStatu)
		{
			// The string form is the display name, and Null and a default instance both give "".
			return problemPublishedStatu.ToString();
		}

		/// Compares to instances of this structure for equality.
		/// <param name="problemPublishedStatuA">An instance of the struct.</param>
		/// <param name="problemPublishedStatuB">An instance of the struct.</param>
		public static bool operator == (ProblemPublishedStatus problemPublishedStatuA, ProblemPublishedStatus problemPublishedStatuB)
		{
			return (problemPublishedStatuA.IntValue == problemPublishedStatuB.IntValue);
		}

		/// Compares a struct to an int for equality.
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator == (ProblemPublishedStatus problemPublishedStatu, int i)
		{
			// The int is compared as it is, so a test against an unaccepted number such as 0
			// returns false rather than throwing.
			return (problemPublishedStatu.IntValue == i);
		}

		/// Compares an int to a struct for equality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		public static bool operator == (int i, ProblemPublishedStatus problemPublishedStatu)
		{
			return (i == problemPublishedStatu.IntValue);
		}

		/// Compares to instances of this structure for inequality.
		/// <param name="problemPublishedStatuA">An instance of the struct.</param>
		/// <param name="problemPublishedStatuB">An instance of the struct.</param>
		public static bool operator != (ProblemPublishedStatus problemPublishedStatuA, ProblemPublishedStatus problemPublishedStatuB)
		{
			return !(problemPublishedStatuA.IntValue == problemPublishedStatuB.IntValue);
		}

		/// Compares a struct to an int for inequality.
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		/// <param name="i">An integer value.</param>
		public static bool operator != (ProblemPublishedStatus problemPublishedStatu, int i)
		{
			return !(problemPublishedStatu.IntValue == i);
		}

		/// Compares an int to a struct for inequality.
		/// <param name="i">An integer value.</param>
		/// <param name="problemPublishedStatu">An instance of the struct.</param>
		public static bool operator != (int i, ProblemPublishedStatus problemPublishedStatu)
		{
			return !(i == problemPublishedStatu.IntValue);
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
			if (obj is ProblemPublishedStatus)
			{
				return (this.IntValue == ((ProblemPublishedStatus)obj).IntValue);
			}
			else if (obj is int)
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
			// Null is not named here and falls to the default branch. Its empty result matches
			// NullStringValue.
			switch (this.IntValue)
			{
				case Unpublished:
					return UnpublishedStringValue;
				case Published:
					return PublishedStringValue;
				default:
					return "";
			}
		}

		#endregion
	}
}
