/*
 * Holds an email server account entity with read-only helper properties, plus a set of value
 * structs that each wrap a whole-number code with named constants, display text and a validity
 * check. An int becomes one of these structs through an implicit conversion that calls a private
 * validating constructor, which throws ArgumentOutOfRangeException for codes outside the allowed
 * set. Each struct converts back to int or to its display string implicitly. A struct left at its
 * default has no stored value and reads as its Null (-1) or None (0) code. Equality compares the
 * codes against another struct of the same type or a plain int. Three of the structs are bit-flag
 * sets: their & and | return plain ints, and their text lists every set flag's label, separated by
 * commas.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	#region Explicit Classes

	/// <summary>
	/// Entity for an email server account that adds convenience properties over the generated base:
	/// both passwords turned back into text, and a Yes/No form of Active for display.
	/// </summary>
	public class EmailServerAccount : Fenvolia.cSupport.Entities.Generated.EmailServerAccountBase
	{
		public EmailServerAccount() : base(0){}

		/// <summary>
		/// Supplies a load span built with false, so a caller holding only an identifier need not
		/// create one; the next constructor lets the caller pass its own span.
		/// </summary>
		public EmailServerAccount(int identifier) : base(
			identifier, 
			new LoadSpans.EmailServerAccountLoadSpan(false)){}

		public EmailServerAccount(int identifier, LoadSpans.EmailServerAccountLoadSpan emailServerAccountLoadSpan) : base(
			identifier, 
			emailServerAccountLoadSpan){}

		/// <summary>
		/// Gets the decrypted value of <see cref="Password"/>.
		/// </summary>
		/// <returns>The decrypted value of <see cref="Password"/></returns>
		public string DecryptedPassword 
		{ 
			// Gets its result by reading Password as Base64 and decoding the bytes as UTF-8, so a
			// stored "aGk=" yields "hi". Convert.FromBase64String throws FormatException for text
			// that is not valid Base64 and ArgumentNullException for null, and the decoding runs
			// again on every read.
			get
			{
				return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(Password));
			}
		}

		/// <summary>
		/// Gets the decrypted value of <see cref="OutboundPassword"/>.
		/// </summary>
		/// <returns>The decrypted value of <see cref="OutboundPassword"/></returns>
		public string DecryptedOutboundPassword 
		{ 
			get
			{
				// Same Base64-then-UTF-8 decoding as DecryptedPassword, applied to
				// OutboundPassword, with the same exceptions for malformed or null input.
				return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(OutboundPassword));
			}
		}

		public string ActiveDisplayValue
		{
			get
			{
				// Any value of Active other than true gives "No".
				if (Active == true) 
				{
					return "Yes";
				}
				else
				{
					return "No";
				}
			}
		}
		internal override void SetReadOnly()
		{
			//readonly fields handled by base class
			base.SetReadOnly();
		}
	}

	/// <summary>
	/// Wraps a comparison operator code from -1 to 4 and pairs each code with the text shown to a
	/// user, so 3 displays as "Less Than or Equal to" and -1 displays as an empty string.
	/// </summary>
	public struct AlertComparison
	{	
		public const int Null = -1;
		public const int Equal = 0;
		public const int LessThan = 1;
		public const int GreaterThan = 2;
		public const int LessThanOrEqual = 3;
		public const int GreaterThanOrEqual = 4;

		public const string NullStringValue = "";
		public const string EqualStringValue = "Equal to";
		public const string LessThanStringValue = "Less Than";
		public const string GreaterThanStringValue = "Greater Than";
		public const string LessThanOrEqualStringValue = "Less Than or Equal to";
		public const string GreaterThanOrEqualStringValue = "Greater Than or Equal to";
		
		/// <summary>
		/// Boxed code. It is null in default(AlertComparison), because a struct's fields are zeroed
		/// without running the constructor. IntValue maps that null to Null (-1), so a default
		/// instance equals one built from -1.
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return Null;
				}
				else
				{
					return (int)value;
				}
			}
		}
		/// <summary>
		/// The implicit int conversion is the only caller, so every stored code has passed
		/// ValueIsValid. Codes such as 5 or -2 throw ArgumentOutOfRangeException, which carries the
		/// rejected value.
		/// </summary>
		private AlertComparison(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AlertComparison value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Accepts exactly the six constants by comparing them one at a time. A new constant needs
		/// a branch here and a case in ToString, or converting to it throws.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == Null) 
			{
				return true;
			}
			else if (value == Equal) 
			{
				return true;
			}
			else if (value == LessThan) 
			{
				return true;
			}
			else if (value == GreaterThan) 
			{
				return true;
			}
			else if (value == LessThanOrEqual) 
			{
				return true;
			}
			else if (value == GreaterThanOrEqual) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AlertComparison alertComparison) 
		{
			return alertComparison.IntValue;
		}

		/// <summary>
		/// Makes AlertComparison c = 2 legal. An invalid int throws at the point of assignment, not
		/// later when the value is used.
		/// </summary>
		public static implicit operator AlertComparison(int i) 
		{
			return new AlertComparison(i);
		}

		/// <summary>
		/// Lets the struct stand wherever a string is expected and yields its display text, so
		/// LessThan (1) becomes "Less Than".
		/// </summary>
		public static implicit operator string(AlertComparison alertComparison) 
		{
			return alertComparison.ToString();
		}

		#endregion

		#region Equality

		/// <summary>
		/// Compares codes only, so two default instances are equal, and a default instance equals
		/// one built from Null.
		/// </summary>
		public static bool operator ==(AlertComparison alertComparisonA, AlertComparison alertComparisonB) 
		{
			return (alertComparisonA.IntValue == alertComparisonB.IntValue);
		}

		/// <summary>
		/// The int side is not validated, so comparing with 99 just returns false and does not
		/// throw.
		/// </summary>
		public static bool operator ==(AlertComparison alertComparison, int i) 
		{
			return (alertComparison.IntValue == i);
		}

		public static bool operator ==(int i, AlertComparison alertComparison) 
		{
			return (i == alertComparison.IntValue);
		}

		public static bool operator !=(AlertComparison alertComparisonA, AlertComparison alertComparisonB) 
		{
			return !(alertComparisonA.IntValue == alertComparisonB.IntValue);
		}

		public static bool operator !=(AlertComparison alertComparison, int i) 
		{
			return !(alertComparison.IntValue == i);
		}

		public static bool operator !=(int i, AlertComparison alertComparison) 
		{
			return !(i == alertComparison.IntValue);
		}

		/// <summary>
		/// Accepts only a boxed AlertComparison or a boxed int. Anything else is unequal, including
		/// null or a boxed long holding the same number.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is AlertComparison) 
			{
				AlertComparison alertComparison = (AlertComparison)obj;

				return (this.IntValue == alertComparison.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// Maps each code to its label. The Null case and the default branch both return the empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Null:
					return NullStringValue;
				case Equal:
					return EqualStringValue;
				case LessThan:
					return LessThanStringValue;
				case GreaterThan:
					return GreaterThanStringValue;
				case LessThanOrEqual:
					return LessThanOrEqualStringValue;
				case GreaterThanOrEqual:
					return GreaterThanOrEqualStringValue;
				default:
					return NullStringValue;
			}
		}
		#endregion
	}

	/// <summary>
	/// Wraps an approval state from -1 to 4. Here 0 means Declined, not an unset state: the unset
	/// state is Null (-1).
	/// </summary>
	public struct ApprovalStatus
	{	
		public const int Null = -1;
		public const int Declined = 0;
		public const int Pending = 1;
		public const int Approved = 2;
		public const int Question = 3;
		public const int Canceled = 4;
		/// <summary>
		/// The names the services also use: a cycle not yet started, or a comment, has no status (Null).
		/// </summary>
		public const int Accepted = Approved;
		/// <summary>
		/// Both spellings equal 4, so a status built from either shows "Canceled". Likewise,
		/// Accepted shows "Approved".
		/// </summary>
		public const int Cancelled = Canceled;
		/// <summary>
		/// These five aliases all equal -1 and display as the empty string, so once a value is
		/// stored you cannot tell which name was used.
		/// </summary>
		public const int None = Null;
		public const int NotApplicable = Null;
		public const int NotStarted = Null;
		public const int NotSubmitted = Null;
		public const int Waiting = Null;

		public const string NullStringValue = "";
		public const string DeclinedStringValue = "Declined";
		public const string PendingStringValue = "Pending";
		public const string ApprovedStringValue = "Approved";
		public const string QuestionStringValue = "Question";
		public const string CanceledStringValue = "Canceled";
		
		/// <summary>
		/// Null in a default instance, which IntValue reads as Null (-1), the same as an explicitly
		/// unset status.
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return Null;
				}
				else
				{
					return (int)value;
				}
			}
		}
		/// <summary>
		/// Reached only through the implicit int conversion. The aliases pass because they share
		/// values with the base constants, while 5 or -2 throw ArgumentOutOfRangeException.
		/// </summary>
		private ApprovalStatus(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid ApprovalStatus value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Accepts -1 through 4 by checking each base constant in turn.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == Null) 
			{
				return true;
			}
			else if (value == Declined) 
			{
				return true;
			}
			else if (value == Pending) 
			{
				return true;
			}
			else if (value == Approved) 
			{
				return true;
			}
			else if (value == Question) 
			{
				return true;
			}
			else if (value == Canceled) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		/// <summary>
		/// Returns the stored code, or -1 for a default instance.
		/// </summary>
		public static implicit operator int(ApprovalStatus approvalStatu) 
		{
			return approvalStatu.IntValue;
		}

		public static implicit operator ApprovalStatus(int i) 
		{
			return new ApprovalStatus(i);
		}

		public static implicit operator string(ApprovalStatus approvalStatu) 
		{
			return approvalStatu.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(ApprovalStatus approvalStatuA, ApprovalStatus approvalStatuB) 
		{
			return (approvalStatuA.IntValue == approvalStatuB.IntValue);
		}

		/// <summary>
		/// Lets code compare a status directly against a constant such as ApprovalStatus.Pending.
		/// An unknown number like 7 simply compares false.
		/// </summary>
		public static bool operator ==(ApprovalStatus approvalStatu, int i) 
		{
			return (approvalStatu.IntValue == i);
		}

		public static bool operator ==(int i, ApprovalStatus approvalStatu) 
		{
			return (i == approvalStatu.IntValue);
		}

		public static bool operator !=(ApprovalStatus approvalStatuA, ApprovalStatus approvalStatuB) 
		{
			return !(approvalStatuA.IntValue == approvalStatuB.IntValue);
		}

		public static bool operator !=(ApprovalStatus approvalStatu, int i) 
		{
			return !(approvalStatu.IntValue == i);
		}

		public static bool operator !=(int i, ApprovalStatus approvalStatu) 
		{
			return !(i == approvalStatu.IntValue);
		}

		/// <summary>
		/// Accepts a boxed ApprovalStatus or a boxed int. Any other object, or null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ApprovalStatus) 
			{
				ApprovalStatus approvalStatu = (ApprovalStatus)obj;

				return (this.IntValue == approvalStatu.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// Aliases resolve through their shared value, so Waiting (-1) gives "" and Cancelled (4)
		/// gives "Canceled".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Null:
					return NullStringValue;
				case Declined:
					return DeclinedStringValue;
				case Pending:
					return PendingStringValue;
				case Approved:
					return ApprovedStringValue;
				case Question:
					return QuestionStringValue;
				case Canceled:
					return CanceledStringValue;
				default:
					return NullStringValue;
			}
		}
		#endregion
	}

	/// <summary>
	/// Names the kind of record an asset collection is attached to, with codes 1 through 7 plus
	/// Null (-1). Zero is not a valid code, so converting 0 throws.
	/// </summary>
	public struct AssetCollectionContainerType
	{	
		public const int Null = -1;
		public const int Incident = 1;
		public const int Problem = 2;
		public const int Change = 3;
		public const int Purchase = 4;
		public const int Company = 5;
		public const int Customer = 6;
		public const int ServiceContract = 7;

		public const string NullStringValue = "";
		public const string IncidentStringValue = "Incident";
		public const string ProblemStringValue = "Problem";
		public const string ChangeStringValue = "Change";
		public const string PurchaseStringValue = "Purchase";
		public const string CompanyStringValue = "Company";
		public const string CustomerStringValue = "Customer";
		public const string ServiceContractStringValue = "Service Contract";
		
		/// <summary>
		/// Null in a default instance, which IntValue reports as Null (-1), not as 0.
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return Null;
				}
				else
				{
					return (int)value;
				}
			}
		}
		/// <summary>
		/// The implicit int conversion is the only caller, so a stored code is always -1 or 1
		/// through 7.
		/// </summary>
		private AssetCollectionContainerType(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AssetCollectionContainerType value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Eight accepted codes: -1 and 1 to 7. Each is compared in turn, so a new container kind
		/// needs a branch here and a case in ToString.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == Null) 
			{
				return true;
			}
			else if (value == Incident) 
			{
				return true;
			}
			else if (value == Problem) 
			{
				return true;
			}
			else if (value == Change) 
			{
				return true;
			}
			else if (value == Purchase) 
			{
				return true;
			}
			else if (value == Company) 
			{
				return true;
			}
			else if (value == Customer) 
			{
				return true;
			}
			else if (value == ServiceContract) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AssetCollectionContainerType assetCollectionContainerType) 
		{
			return assetCollectionContainerType.IntValue;
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException for 0, 8 or any other code not listed.
		/// </summary>
		public static implicit operator AssetCollectionContainerType(int i) 
		{
			return new AssetCollectionContainerType(i);
		}

		public static implicit operator string(AssetCollectionContainerType assetCollectionContainerType) 
		{
			return assetCollectionContainerType.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(AssetCollectionContainerType assetCollectionContainerTypeA, AssetCollectionContainerType assetCollectionContainerTypeB) 
		{
			return (assetCollectionContainerTypeA.IntValue == assetCollectionContainerTypeB.IntValue);
		}

		/// <summary>
		/// Compares with a raw int without validating it, so comparing with 0 returns false and
		/// does not throw.
		/// </summary>
		public static bool operator ==(AssetCollectionContainerType assetCollectionContainerType, int i) 
		{
			return (assetCollectionContainerType.IntValue == i);
		}

		public static bool operator ==(int i, AssetCollectionContainerType assetCollectionContainerType) 
		{
			return (i == assetCollectionContainerType.IntValue);
		}

		public static bool operator !=(AssetCollectionContainerType assetCollectionContainerTypeA, AssetCollectionContainerType assetCollectionContainerTypeB) 
		{
			return !(assetCollectionContainerTypeA.IntValue == assetCollectionContainerTypeB.IntValue);
		}

		public static bool operator !=(AssetCollectionContainerType assetCollectionContainerType, int i) 
		{
			return !(assetCollectionContainerType.IntValue == i);
		}

		public static bool operator !=(int i, AssetCollectionContainerType assetCollectionContainerType) 
		{
			return !(i == assetCollectionContainerType.IntValue);
		}

		/// <summary>
		/// Only a boxed AssetCollectionContainerType or a boxed int can be equal. Any other object
		/// returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is AssetCollectionContainerType) 
			{
				AssetCollectionContainerType assetCollectionContainerType = (AssetCollectionContainerType)obj;

				return (this.IntValue == assetCollectionContainerType.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// Returns the label for each code. ServiceContract (7) shows as "Service Contract" with a
		/// space.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Null:
					return NullStringValue;
				case Incident:
					return IncidentStringValue;
				case Problem:
					return ProblemStringValue;
				case Change:
					return ChangeStringValue;
				case Purchase:
					return PurchaseStringValue;
				case Company:
					return CompanyStringValue;
				case Customer:
					return CustomerStringValue;
				case ServiceContract:
					return ServiceContractStringValue;
				default:
					return NullStringValue;
			}
		}
		#endregion
	}

	/// <summary>
	/// Bit-flag set of asset fields. Each constant is a distinct power of two from 1 to 32768, so
	/// several fields can be combined into one value, and None (0) means no field is selected.
	/// </summary>
	public struct AssetImportSynchronizationFields
	{	
		public const int None = 0;
		public const int Name = 1;
		public const int Type = 2;
		public const int Owner = 4;
		public const int Manufacturer = 8;
		public const int Model = 16;
		public const int Location = 32;
		public const int TagNumber = 64;
		public const int SerialNumber = 128;
		public const int PurchaseDate = 256;
		public const int WarrantyEndDate = 512;
		public const int MaintenanceEndDate = 1024;
		public const int SynchronizationKey = 2048;
		public const int UnitCount = 4096;
		public const int ItemCostPrice = 8192;
		public const int UnitLabel = 16384;
		public const int ItemListPrice = 32768;

		public const string NoneStringValue = "";
		public const string NameStringValue = "Name";
		public const string TypeStringValue = "Type";
		public const string OwnerStringValue = "Owner";
		public const string ManufacturerStringValue = "Manufacturer";
		public const string ModelStringValue = "Model";
		public const string LocationStringValue = "Location";
		public const string TagNumberStringValue = "Tag Number";
		public const string SerialNumberStringValue = "Serial Number";
		public const string PurchaseDateStringValue = "Purchase Date";
		public const string WarrantyEndDateStringValue = "Warranty End Date";
		public const string MaintenanceEndDateStringValue = "Maintenance End Date";
		public const string SynchronizationKeyStringValue = "Synchronization Key";
		public const string UnitCountStringValue = "Unit Count";
		/// <summary>
		/// The display text of ItemCostPrice and ItemListPrice reads "Unit Cost" and "Unit List
		/// Price", not the constant names.
		/// </summary>
		public const string ItemCostPriceStringValue = "Unit Cost";
		public const string UnitLabelStringValue = "Unit Label";
		public const string ItemListPriceStringValue = "Unit List Price";
		
		/// <summary>
		/// In a default instance IntValue reads this as None (0), unlike the single-choice structs,
		/// which fall back to -1.
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return None;
				}
				else
				{
					return (int)value;
				}
			}
		}
		private AssetImportSynchronizationFields(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AssetImportSynchronizationFields value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Any mix of the sixteen flags is valid because together they sum to 65535. The range 0 to
		/// 65535 admits every combination and rejects negative numbers and anything from 65536 up.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == None) 
			{
				return true;
			}
			else if (value > None && value < 65536) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return assetImportSynchronizationField.IntValue;
		}

		/// <summary>
		/// Accepts combined values such as 17 (Name plus Model), since validation checks the range
		/// and not membership in the constant list.
		/// </summary>
		public static implicit operator AssetImportSynchronizationFields(int i) 
		{
			return new AssetImportSynchronizationFields(i);
		}

		public static implicit operator string(AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return assetImportSynchronizationField.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(AssetImportSynchronizationFields assetImportSynchronizationFieldA, AssetImportSynchronizationFields assetImportSynchronizationFieldB) 
		{
			return (assetImportSynchronizationFieldA.IntValue == assetImportSynchronizationFieldB.IntValue);
		}

		public static bool operator ==(AssetImportSynchronizationFields assetImportSynchronizationField, int i) 
		{
			return (assetImportSynchronizationField.IntValue == i);
		}

		public static bool operator ==(int i, AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return (i == assetImportSynchronizationField.IntValue);
		}

		public static bool operator !=(AssetImportSynchronizationFields assetImportSynchronizationFieldA, AssetImportSynchronizationFields assetImportSynchronizationFieldB) 
		{
			return !(assetImportSynchronizationFieldA.IntValue == assetImportSynchronizationFieldB.IntValue);
		}

		public static bool operator !=(AssetImportSynchronizationFields assetImportSynchronizationField, int i) 
		{
			return !(assetImportSynchronizationField.IntValue == i);
		}

		public static bool operator !=(int i, AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return !(i == assetImportSynchronizationField.IntValue);
		}

		/// <summary>
		/// Returns a plain int, so a flag test reads (fields &amp; Owner) &gt; 0. Assigning the
		/// result back to the struct runs validation again.
		/// </summary>
		public static int	operator &(AssetImportSynchronizationFields assetImportSynchronizationFieldA, AssetImportSynchronizationFields assetImportSynchronizationFieldB) 
		{
			return (assetImportSynchronizationFieldA.IntValue & assetImportSynchronizationFieldB.IntValue);
		}

		public static int	operator &(AssetImportSynchronizationFields assetImportSynchronizationField, int i) 
		{
			return (assetImportSynchronizationField.IntValue & i);
		}

		public static int	operator &(int i, AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return (i & assetImportSynchronizationField.IntValue);
		}

		/// <summary>
		/// Name | Model gives 17 as an int. To store it as this type it must be converted back,
		/// which validates it.
		/// </summary>
		public static int	operator |(AssetImportSynchronizationFields assetImportSynchronizationFieldA, AssetImportSynchronizationFields assetImportSynchronizationFieldB) 
		{
			return (assetImportSynchronizationFieldA.IntValue | assetImportSynchronizationFieldB.IntValue);
		}

		public static int	operator |(AssetImportSynchronizationFields assetImportSynchronizationField, int i) 
		{
			return (assetImportSynchronizationField.IntValue | i);
		}

		public static int	operator |(int i, AssetImportSynchronizationFields assetImportSynchronizationField) 
		{
			return (i | assetImportSynchronizationField.IntValue);
		}

		public override bool Equals(object obj)
		{
			if (obj is AssetImportSynchronizationFields) 
			{
				AssetImportSynchronizationFields assetImportSynchronizationField = (AssetImportSynchronizationFields)obj;

				return (this.IntValue == assetImportSynchronizationField.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// A single flag returns its own label. A mix falls to the default branch, which lists
		/// labels in bit order rather than switch order. For example, 3 gives "Name, Type" and 40
		/// (Manufacturer + Location) gives "Manufacturer, Location".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Name:
					return NameStringValue;
				case Type:
					return TypeStringValue;
				case Owner:
					return OwnerStringValue;
				case Manufacturer:
					return ManufacturerStringValue;
				case Model:
					return ModelStringValue;
				case TagNumber:
					return TagNumberStringValue;
				case SerialNumber:
					return SerialNumberStringValue;
				case PurchaseDate:
					return PurchaseDateStringValue;
				case WarrantyEndDate:
					return WarrantyEndDateStringValue;
				case MaintenanceEndDate:
					return MaintenanceEndDateStringValue;
				case SynchronizationKey:
					return SynchronizationKeyStringValue;
				case UnitCount:
					return UnitCountStringValue;
				case Location:
					return LocationStringValue;
				case ItemCostPrice:
					return ItemCostPriceStringValue;
				case UnitLabel:
					return UnitLabelStringValue;
				case ItemListPrice:
					return ItemListPriceStringValue;
				case None:
					return NoneStringValue;
				default:
					// Each flag check adds ", " only when text is already present, so the list
					// never starts with a separator.
					System.Text.StringBuilder sb = new System.Text.StringBuilder();

					if ((IntValue & Name) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(NameStringValue);
					}

					if ((IntValue & Type) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(TypeStringValue);
					}

					if ((IntValue & Owner) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(OwnerStringValue);
					}

					if ((IntValue & Manufacturer) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(ManufacturerStringValue);
					}

					if ((IntValue & Model) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(ModelStringValue);
					}

					if ((IntValue & Location) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(LocationStringValue);
					}

					if ((IntValue & TagNumber) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(TagNumberStringValue);
					}

					if ((IntValue & SerialNumber) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(SerialNumberStringValue);
					}

					if ((IntValue & PurchaseDate) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(PurchaseDateStringValue);
					}

					if ((IntValue & WarrantyEndDate) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(WarrantyEndDateStringValue);
					}

					if ((IntValue & MaintenanceEndDate) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(MaintenanceEndDateStringValue);
					}

					if ((IntValue & SynchronizationKey) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(SynchronizationKeyStringValue);
					}

					if ((IntValue & UnitCount) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(UnitCountStringValue);
					}

					if ((IntValue & ItemCostPrice) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(ItemCostPriceStringValue);
					}

					if ((IntValue & UnitLabel) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(UnitLabelStringValue);
					}

					if ((IntValue & ItemListPrice) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(ItemListPriceStringValue);
					}

					return sb.ToString();
			}
		}
		#endregion
	}

	/// <summary>
	/// Bit-flag set of asset notification triggers: 1, 2 and 4, which can be combined, with None
	/// (0) meaning no trigger.
	/// </summary>
	public struct AssetNotificationEvent
	{	
		public const int None = 0;
		public const int MaintenanceExpirationReminder = 1;
		public const int WarrantyExpirationReminder = 2;
		public const int LowUnitCount = 4;
		// The reminder agent's names for the two expiration reminders: the same values.
		public const int MaintenanceExpired = MaintenanceExpirationReminder;
		/// <summary>
		/// Because the values are shared, a value built from WarrantyExpired shows "Warranty
		/// Expiration Reminder".
		/// </summary>
		public const int WarrantyExpired = WarrantyExpirationReminder;

		public const string NoneStringValue = "";
		public const string MaintenanceExpirationReminderStringValue = "Maintenance Expiration Reminder";
		public const string WarrantyExpirationReminderStringValue = "Warranty Expiration Reminder";
		public const string LowUnitCountStringValue = "Low Unit Count";
		
		/// <summary>
		/// In a default instance IntValue reads this as None (0).
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return None;
				}
				else
				{
					return (int)value;
				}
			}
		}
		private AssetNotificationEvent(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AssetNotificationEvent value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// The three flags sum to 7, so 0 through 7 are accepted and 8 or any negative number
		/// throws.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == None) 
			{
				return true;
			}
			else if (value > None && value < 8) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AssetNotificationEvent assetNotificationEvent) 
		{
			return assetNotificationEvent.IntValue;
		}

		public static implicit operator AssetNotificationEvent(int i) 
		{
			return new AssetNotificationEvent(i);
		}

		public static implicit operator string(AssetNotificationEvent assetNotificationEvent) 
		{
			return assetNotificationEvent.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(AssetNotificationEvent assetNotificationEventA, AssetNotificationEvent assetNotificationEventB) 
		{
			return (assetNotificationEventA.IntValue == assetNotificationEventB.IntValue);
		}

		public static bool operator ==(AssetNotificationEvent assetNotificationEvent, int i) 
		{
			return (assetNotificationEvent.IntValue == i);
		}

		public static bool operator ==(int i, AssetNotificationEvent assetNotificationEvent) 
		{
			return (i == assetNotificationEvent.IntValue);
		}

		public static bool operator !=(AssetNotificationEvent assetNotificationEventA, AssetNotificationEvent assetNotificationEventB) 
		{
			return !(assetNotificationEventA.IntValue == assetNotificationEventB.IntValue);
		}

		public static bool operator !=(AssetNotificationEvent assetNotificationEvent, int i) 
		{
			return !(assetNotificationEvent.IntValue == i);
		}

		public static bool operator !=(int i, AssetNotificationEvent assetNotificationEvent) 
		{
			return !(i == assetNotificationEvent.IntValue);
		}

		/// <summary>
		/// Returns an int. For example, a value of 6 &amp; LowUnitCount gives 4, which shows the
		/// low-count trigger is set.
		/// </summary>
		public static int	operator &(AssetNotificationEvent assetNotificationEventA, AssetNotificationEvent assetNotificationEventB) 
		{
			return (assetNotificationEventA.IntValue & assetNotificationEventB.IntValue);
		}

		public static int	operator &(AssetNotificationEvent assetNotificationEvent, int i) 
		{
			return (assetNotificationEvent.IntValue & i);
		}

		public static int	operator &(int i, AssetNotificationEvent assetNotificationEvent) 
		{
			return (i & assetNotificationEvent.IntValue);
		}

		public static int	operator |(AssetNotificationEvent assetNotificationEventA, AssetNotificationEvent assetNotificationEventB) 
		{
			return (assetNotificationEventA.IntValue | assetNotificationEventB.IntValue);
		}

		public static int	operator |(AssetNotificationEvent assetNotificationEvent, int i) 
		{
			return (assetNotificationEvent.IntValue | i);
		}

		public static int	operator |(int i, AssetNotificationEvent assetNotificationEvent) 
		{
			return (i | assetNotificationEvent.IntValue);
		}

		public override bool Equals(object obj)
		{
			if (obj is AssetNotificationEvent) 
			{
				AssetNotificationEvent assetNotificationEvent = (AssetNotificationEvent)obj;

				return (this.IntValue == assetNotificationEvent.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// Single flags return their own label. Mixes are listed in bit order, so 3 gives
		/// "Maintenance Expiration Reminder, Warranty Expiration Reminder" and 6 gives "Warranty
		/// Expiration Reminder, Low Unit Count".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case MaintenanceExpirationReminder:
					return MaintenanceExpirationReminderStringValue;
				case WarrantyExpirationReminder:
					return WarrantyExpirationReminderStringValue;
				case LowUnitCount:
					return LowUnitCountStringValue;
				case None:
					return NoneStringValue;
				default:
					System.Text.StringBuilder sb = new System.Text.StringBuilder();

					if ((IntValue & MaintenanceExpirationReminder) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(MaintenanceExpirationReminderStringValue);
					}

					if ((IntValue & WarrantyExpirationReminder) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(WarrantyExpirationReminderStringValue);
					}

					if ((IntValue & LowUnitCount) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(LowUnitCountStringValue);
					}

					return sb.ToString();
			}
		}
		#endregion
	}

	/// <summary>
	/// Bit-flag set of who receives asset notifications: Owner (1), Other (2), or both (3). None
	/// (0) means nobody.
	/// </summary>
	public struct AssetNotificationRecipient
	{	
		public const int None = 0;
		public const int Owner = 1;
		public const int Other = 2;

		public const string NoneStringValue = "";
		public const string OwnerStringValue = "Owner";
		public const string OtherStringValue = "Other";
		
		/// <summary>
		/// In a default instance IntValue reads this as None (0).
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return None;
				}
				else
				{
					return (int)value;
				}
			}
		}
		private AssetNotificationRecipient(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AssetNotificationRecipient value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Accepts 0 through 3, every mix of the two flags. 4 or above throws.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == None) 
			{
				return true;
			}
			else if (value > None && value < 4) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AssetNotificationRecipient assetNotificationRecipient) 
		{
			return assetNotificationRecipient.IntValue;
		}

		public static implicit operator AssetNotificationRecipient(int i) 
		{
			return new AssetNotificationRecipient(i);
		}

		public static implicit operator string(AssetNotificationRecipient assetNotificationRecipient) 
		{
			return assetNotificationRecipient.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(AssetNotificationRecipient assetNotificationRecipientA, AssetNotificationRecipient assetNotificationRecipientB) 
		{
			return (assetNotificationRecipientA.IntValue == assetNotificationRecipientB.IntValue);
		}

		public static bool operator ==(AssetNotificationRecipient assetNotificationRecipient, int i) 
		{
			return (assetNotificationRecipient.IntValue == i);
		}

		public static bool operator ==(int i, AssetNotificationRecipient assetNotificationRecipient) 
		{
			return (i == assetNotificationRecipient.IntValue);
		}

		public static bool operator !=(AssetNotificationRecipient assetNotificationRecipientA, AssetNotificationRecipient assetNotificationRecipientB) 
		{
			return !(assetNotificationRecipientA.IntValue == assetNotificationRecipientB.IntValue);
		}

		public static bool operator !=(AssetNotificationRecipient assetNotificationRecipient, int i) 
		{
			return !(assetNotificationRecipient.IntValue == i);
		}

		public static bool operator !=(int i, AssetNotificationRecipient assetNotificationRecipient) 
		{
			return !(i == assetNotificationRecipient.IntValue);
		}

		/// <summary>
		/// Returns an int without validating it. Owner | 4 gives 5, which is a valid int but throws
		/// when converted back to this type because it exceeds 3.
		/// </summary>
		public static int	operator &(AssetNotificationRecipient assetNotificationRecipientA, AssetNotificationRecipient assetNotificationRecipientB) 
		{
			return (assetNotificationRecipientA.IntValue & assetNotificationRecipientB.IntValue);
		}

		public static int	operator &(AssetNotificationRecipient assetNotificationRecipient, int i) 
		{
			return (assetNotificationRecipient.IntValue & i);
		}

		public static int	operator &(int i, AssetNotificationRecipient assetNotificationRecipient) 
		{
			return (i & assetNotificationRecipient.IntValue);
		}

		public static int	operator |(AssetNotificationRecipient assetNotificationRecipientA, AssetNotificationRecipient assetNotificationRecipientB) 
		{
			return (assetNotificationRecipientA.IntValue | assetNotificationRecipientB.IntValue);
		}

		public static int	operator |(AssetNotificationRecipient assetNotificationRecipient, int i) 
		{
			return (assetNotificationRecipient.IntValue | i);
		}

		public static int	operator |(int i, AssetNotificationRecipient assetNotificationRecipient) 
		{
			return (i | assetNotificationRecipient.IntValue);
		}

		public override bool Equals(object obj)
		{
			if (obj is AssetNotificationRecipient) 
			{
				AssetNotificationRecipient assetNotificationRecipient = (AssetNotificationRecipient)obj;

				return (this.IntValue == assetNotificationRecipient.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// With validation limiting codes to 0 through 3, the default branch runs only for 3 and
		/// returns "Owner, Other".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Owner:
					return OwnerStringValue;
				case Other:
					return OtherStringValue;
				case None:
					return NoneStringValue;
				default:
					System.Text.StringBuilder sb = new System.Text.StringBuilder();

					if ((IntValue & Owner) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(OwnerStringValue);
					}

					if ((IntValue & Other) > 0) 
					{
						if (sb.Length > 0) 
						{
							sb.Append(", ");
						}

						sb.Append(OtherStringValue);
					}

					return sb.ToString();
			}
		}
		#endregion
	}

	/// <summary>
	/// Records where an asset came from, with codes 1 through 3 plus Null (-1). Zero is not valid
	/// and converting it throws.
	/// </summary>
	public struct AssetSource
	{	
		public const int Null = -1;
		public const int DirectEntry = 1;
		public const int AutoAssetCreate = 2;
		public const int RDBSync = 3;
		/// <summary>
		/// The names the import and auto-create services also use for the sources above.
		/// </summary>
		public const int AssetSync = RDBSync;
		/// <summary>
		/// Shared values mean InventoryAgent shows "Auto Asset Create" and AssetSync shows "RDB
		/// Synchronization".
		/// </summary>
		public const int InventoryAgent = AutoAssetCreate;

		public const string NullStringValue = "";
		public const string DirectEntryStringValue = "Direct Entry";
		public const string AutoAssetCreateStringValue = "Auto Asset Create";
		public const string RDBSyncStringValue = "RDB Synchronization";
		
		/// <summary>
		/// Null in a default instance, which IntValue reports as Null (-1).
		/// </summary>
		private object value;

		private int IntValue 
		{
			get
			{
				//handle null case
				if (value == null) 
				{
					return Null;
				}
				else
				{
					return (int)value;
				}
			}
		}
		private AssetSource(int value)
		{		
			if (ValueIsValid(value)) 
			{
				this.value = value;
			} 
			else 
			{
				string errorMessage;
				errorMessage = "The specified value is not a valid AssetSource value.";

				throw new ArgumentOutOfRangeException("value", value, errorMessage); 
			}
		}

		/// <summary>
		/// Accepts -1, 1, 2 and 3, checked one by one, so a new source needs a branch here and a
		/// case in ToString.
		/// </summary>
		private static bool ValueIsValid(int value) 
		{
			if (value == Null) 
			{
				return true;
			}
			else if (value == DirectEntry) 
			{
				return true;
			}
			else if (value == AutoAssetCreate) 
			{
				return true;
			}
			else if (value == RDBSync) 
			{
				return true;
			}
			else return false;
		}
	
		#region Type Conversion

		public static implicit operator int(AssetSource assetSource) 
		{
			return assetSource.IntValue;
		}

		public static implicit operator AssetSource(int i) 
		{
			return new AssetSource(i);
		}

		public static implicit operator string(AssetSource assetSource) 
		{
			return assetSource.ToString();
		}

		#endregion

		#region Equality

		public static bool operator ==(AssetSource assetSourceA, AssetSource assetSourceB) 
		{
			return (assetSourceA.IntValue == assetSourceB.IntValue);
		}

		/// <summary>
		/// The int is not validated, so comparing with 0 returns false and does not throw.
		/// </summary>
		public static bool operator ==(AssetSource assetSource, int i) 
		{
			return (assetSource.IntValue == i);
		}

		public static bool operator ==(int i, AssetSource assetSource) 
		{
			return (i == assetSource.IntValue);
		}

		public static bool operator !=(AssetSource assetSourceA, AssetSource assetSourceB) 
		{
			return !(assetSourceA.IntValue == assetSourceB.IntValue);
		}

		public static bool operator !=(AssetSource assetSource, int i) 
		{
			return !(assetSource.IntValue == i);
		}

		public static bool operator !=(int i, AssetSource assetSource) 
		{
			return !(i == assetSource.IntValue);
		}

		public override bool Equals(object obj)
		{
			if (obj is AssetSource) 
			{
				AssetSource assetSource = (AssetSource)obj;

				return (this.IntValue == assetSource.IntValue);
			}
			else if (obj is int) 
			{
				int i = (int)obj;

				return (this.IntValue == i);
			}
			else 
			{
				return false;
			}
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region String Conversion
		/// <summary>
		/// Returns the label for each source. Null and the default branch both give the empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue) 
			{
				case Null:
					return NullStringValue;
				case DirectEntry:
					return DirectEntryStringValue;
				case AutoAssetCreate:
					return AutoAssetCreateStringValue;
				case RDBSync:
					return RDBSyncStringValue;
				default:
					return NullStringValue;
			}
		}
		#endregion
	}

	#endregion

}
