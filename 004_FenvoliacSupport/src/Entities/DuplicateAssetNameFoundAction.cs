/*
 * Encodes the action taken when an imported asset's name already exists: skip the record (0),
 * create a new record with (n) added to the name (1), create one with the same name (2), or Null
 * (-1). The struct converts implicitly from and to int and to its long display text. Every
 * int-to-struct conversion is validated by the private constructor. Comparisons and ToString use
 * the integer code read through IntValue, which treats an unset field as Null.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct DuplicateAssetNameFoundAction
	{
		public const int Null = -1;
		public const int SkipImportedRecord = 0;
		public const int CreateNewRecordAddNToName = 1;
		public const int CreateNewRecordSameName = 2;

		public const string NullStringValue = "";
		public const string SkipImportedRecordStringValue = "Skip Imported Record";
		public const string CreateNewRecordAddNToNameStringValue = "Create New Record in c.Support and Add (n) to the Name";
		public const string CreateNewRecordSameNameStringValue = "Create New Record in c.Support with the Same Name";

		/// <summary>
		/// Stays null in a default struct, which IntValue reports as Null (-1).
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if (this.value == null) return Null;
				return (int)this.value;
			}
		}

		/// <summary>
		/// Runs for every conversion from int and rejects any code outside -1 to 2 with
		/// ArgumentOutOfRangeException.
		/// </summary>
		private DuplicateAssetNameFoundAction(int value)
		{
			if (ValueIsValid(value))
				this.value = value;
			else
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid DuplicateAssetNameFoundAction value.");
		}

		private static bool ValueIsValid(int value)
		{
			// Null is listed as valid, so -1 can be assigned explicitly and converts without
			// error.
			if (value == Null) return true;
			if (value == SkipImportedRecord) return true;
			if (value == CreateNewRecordAddNToName) return true;
			if (value == CreateNewRecordSameName) return true;
			return false;
		}

		public static implicit operator int(DuplicateAssetNameFoundAction duplicateAssetNameFoundAction)
		{
			return duplicateAssetNameFoundAction.IntValue;
		}

		/// <summary>
		/// Assigning a stored integer, e.g. 2, produces CreateNewRecordSameName, while 3 throws
		/// here.
		/// </summary>
		public static implicit operator DuplicateAssetNameFoundAction(int i)
		{
			return new DuplicateAssetNameFoundAction(i);
		}

		public static implicit operator string(DuplicateAssetNameFoundAction duplicateAssetNameFoundAction)
		{
			return duplicateAssetNameFoundAction.ToString();
		}

		/// <summary>
		/// Equal when the integer codes match, so an unset struct equals one converted from -1.
		/// </summary>
		public static bool operator ==(DuplicateAssetNameFoundAction duplicateAssetNameFoundActionA, DuplicateAssetNameFoundAction duplicateAssetNameFoundActionB)
		{
			return duplicateAssetNameFoundActionA.IntValue == duplicateAssetNameFoundActionB.IntValue;
		}

		public static bool operator ==(DuplicateAssetNameFoundAction duplicateAssetNameFoundAction, int i)
		{
			return duplicateAssetNameFoundAction.IntValue == i;
		}

		public static bool operator ==(int i, DuplicateAssetNameFoundAction duplicateAssetNameFoundAction)
		{
			return i == duplicateAssetNameFoundAction.IntValue;
		}

		public static bool operator !=(DuplicateAssetNameFoundAction duplicateAssetNameFoundActionA, DuplicateAssetNameFoundAction duplicateAssetNameFoundActionB)
		{
			return duplicateAssetNameFoundActionA.IntValue != duplicateAssetNameFoundActionB.IntValue;
		}

		public static bool operator !=(DuplicateAssetNameFoundAction duplicateAssetNameFoundAction, int i)
		{
			return duplicateAssetNameFoundAction.IntValue != i;
		}

		public static bool operator !=(int i, DuplicateAssetNameFoundAction duplicateAssetNameFoundAction)
		{
			return i != duplicateAssetNameFoundAction.IntValue;
		}

		public override bool Equals(object obj)
		{
			// A boxed int compares by number. Any other type returns false.
			if (obj is DuplicateAssetNameFoundAction) return this.IntValue == ((DuplicateAssetNameFoundAction)obj).IntValue;
			if (obj is int) return this.IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Each action code returns its descriptive text. Null, including an unset struct,
			// falls to default and returns NullStringValue.
			switch (this.IntValue)
			{
				case SkipImportedRecord:
					return SkipImportedRecordStringValue;

				case CreateNewRecordAddNToName:
					return CreateNewRecordAddNToNameStringValue;

				case CreateNewRecordSameName:
					return CreateNewRecordSameNameStringValue;

				default:
					return NullStringValue;
			} // switch
		}
	}
}
