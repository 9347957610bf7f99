/*
 * Wraps three sets of service-contract constants as structs that act like enums but convert
 * implicitly to and from a number and to display text. Each struct keeps its number boxed in a
 * private object field. Only the private constructor sets that field, and only after ValueIsValid
 * approves the number, so a default instance (field null) reads as None or Null instead of
 * failing. Converting any other number in throws ArgumentOutOfRangeException.
 * ServiceContractPrintOptions and ServiceContractStatusTypes are bit flags: their & and |
 * operators return a plain number, and their ToString joins the names of every set bit, while
 * ServiceContractType holds one choice.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// A flag set of 25 single-bit choices, Status = 1 up to AltNumber = 16777216 (2^24), plus
	/// None; a value is any OR of them, for example Status | History = 5.
	/// </summary>
	public struct ServiceContractPrintOptions
	{

		/// <summary>
		/// Holds the validated number as a boxed long, and only the constructor assigns it; it
		/// stays null in a default struct, which IntValue reports as None.
		/// </summary>
		private object value;

		/// <summary>
		/// None is valid on its own, but (x &amp; None) &gt; 0 is never true, so None can only be
		/// recognized by equality.
		/// </summary>
		public const long None = 0;
		public const long Status = 1;
		public const long CustomFields = 2;
		public const long History = 4;
		public const long ContractName = 8;
		public const long Companies = 16;
		public const long Customers = 32;
		public const long Assets = 64;
		public const long ContractType = 128;
		public const long DurationStart = 256;
		public const long DurationEnd = 512;
		public const long DurationCount = 1024;
		public const long InternalContacts = 2048;
		public const long ExternalContacts = 4096;
		public const long EnableAutomatedReminder = 8192;
		public const long UsedCount = 16384;
		public const long ExpirationDate = 32768;
		public const long ContractID = 65536;
		public const long Comments = 131072;
		public const long OpenedDate = 262144;
		public const long ModifiedDate = 524288;
		public const long Attachments = 1048576;
		public const long HoursOfOperation = 2097152;
		public const long BlockedDates = 4194304;
		public const long Number = 8388608;
		public const long AltNumber = 16777216;

		/// <summary>
		/// Empty text for None, so a struct with no flags prints as an empty string through both
		/// ToString and the implicit string conversion.
		/// </summary>
		public const string NoneStringValue = "";
		public const string StatusStringValue = "Status";
		public const string CustomFieldsStringValue = "Custom Fields";
		public const string HistoryStringValue = "History";
		public const string ContractNameStringValue = "Contract Name";
		public const string CompaniesStringValue = "Companies";
		public const string CustomersStringValue = "Customers";
		public const string AssetsStringValue = "Assets";
		public const string ContractTypeStringValue = "Contract Type";
		public const string DurationStartStringValue = "Duration Start";
		public const string DurationEndStringValue = "Duration End";
		public const string DurationCountStringValue = "Duration Count";
		public const string InternalContactsStringValue = "Internal Contacts";
		public const string ExternalContactsStringValue = "External Contacts";
		/// <summary>
		/// The display text differs from the constant's name: ToString shows "Expiration Reminder
		/// Enabled" for EnableAutomatedReminder.
		/// </summary>
		public const string EnableAutomatedReminderStringValue = "Expiration Reminder Enabled";
		public const string UsedCountStringValue = "Used Count";
		public const string ExpirationDateStringValue = "Expiration Date";
		public const string ContractIDStringValue = "Contract ID";
		public const string CommentsStringValue = "Comments";
		public const string OpenedDateStringValue = "Opened Date";
		public const string ModifiedDateStringValue = "Modified Date";
		public const string AttachmentsStringValue = "Attachments";
		public const string HoursOfOperationStringValue = "Hours of Operation";
		public const string BlockedDatesStringValue = "Blocked Dates";
		public const string NumberStringValue = "Number";
		public const string AltNumberStringValue = "Alt Number";


		/// <summary>
		/// Every operator, Equals and ToString read the number through here; the null field of a
		/// default struct maps to None (0).
		/// </summary>
		private long IntValue
		{
			get
			{
				if (value == null)
				{
					return None;
				}
				// Unboxing as long succeeds because the constructor only ever boxes its long
				// parameter.
				return (long)value;
			}
		}

		/// <summary>
		/// Private, so an instance comes only from the implicit long conversion or from default; an
		/// invalid number throws here and no instance is produced.
		/// </summary>
		private ServiceContractPrintOptions(long value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ServiceContractPrintOptions value.");
			}
		}

		/// <summary>
		/// Accepts None or any positive number below AltNumber * 2 = 33554432, that is any
		/// combination of the 25 flags up to 33554431 (every bit set); negative numbers and any bit
		/// above AltNumber are rejected.
		/// </summary>
		private static bool ValueIsValid(long value)
		{
			if (value == None)
			{
				return true;
			}
			else if (value > 0 && value < (AltNumber * 2))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Lets a struct be used wherever a long is expected; a default struct yields 0.
		/// </summary>
		public static implicit operator long(ServiceContractPrintOptions serviceContractPrintOption)
		{
			return serviceContractPrintOption.IntValue;
		}

		/// <summary>
		/// This is the one route from a number to an instance, and it runs ValueIsValid: for
		/// example, 5 becomes Status | History, while 33554432 throws ArgumentOutOfRangeException.
		/// </summary>
		public static implicit operator ServiceContractPrintOptions(long i)
		{
			return new ServiceContractPrintOptions(i);
		}

		/// <summary>
		/// Yields ToString's display text, so assigning to a string gives names such as "Status,
		/// History" rather than the number.
		/// </summary>
		public static implicit operator string(ServiceContractPrintOptions serviceContractPrintOption)
		{
			return serviceContractPrintOption.ToString();
		}

		/// <summary>
		/// Compares the numbers only, so a default struct equals None and equals a struct converted
		/// from 0.
		/// </summary>
		public static bool operator ==(ServiceContractPrintOptions serviceContractPrintOptionA, ServiceContractPrintOptions serviceContractPrintOptionB)
		{
			return serviceContractPrintOptionA.IntValue == serviceContractPrintOptionB.IntValue;
		}

		public static bool operator ==(ServiceContractPrintOptions serviceContractPrintOption, long i)
		{
			return serviceContractPrintOption.IntValue == i;
		}

		public static bool operator ==(long i, ServiceContractPrintOptions serviceContractPrintOption)
		{
			return i == serviceContractPrintOption.IntValue;
		}

		public static bool operator !=(ServiceContractPrintOptions serviceContractPrintOptionA, ServiceContractPrintOptions serviceContractPrintOptionB)
		{
			return serviceContractPrintOptionA.IntValue != serviceContractPrintOptionB.IntValue;
		}

		public static bool operator !=(ServiceContractPrintOptions serviceContractPrintOption, long i)
		{
			return serviceContractPrintOption.IntValue != i;
		}

		public static bool operator !=(long i, ServiceContractPrintOptions serviceContractPrintOption)
		{
			return i != serviceContractPrintOption.IntValue;
		}

		/// <summary>
		/// Returns a plain long, not the struct, so a test like (options &amp; History) &gt; 0
		/// works directly; a result has to be converted back to become an instance again.
		/// </summary>
		public static long operator &(ServiceContractPrintOptions serviceContractPrintOptionA, ServiceContractPrintOptions serviceContractPrintOptionB)
		{
			return serviceContractPrintOptionA.IntValue & serviceContractPrintOptionB.IntValue;
		}

		public static long operator &(ServiceContractPrintOptions serviceContractPrintOption, long i)
		{
			return serviceContractPrintOption.IntValue & i;
		}

		public static long operator &(long i, ServiceContractPrintOptions serviceContractPrintOption)
		{
			return i & serviceContractPrintOption.IntValue;
		}

		/// <summary>
		/// The combined long is not checked until it is converted back to the struct, where
		/// ValueIsValid runs; the OR of two valid values is never negative and stays below 2^25, so
		/// it always passes.
		/// </summary>
		public static long operator |(ServiceContractPrintOptions serviceContractPrintOptionA, ServiceContractPrintOptions serviceContractPrintOptionB)
		{
			return serviceContractPrintOptionA.IntValue | serviceContractPrintOptionB.IntValue;
		}

		public static long operator |(ServiceContractPrintOptions serviceContractPrintOption, long i)
		{
			return serviceContractPrintOption.IntValue | i;
		}

		public static long operator |(long i, ServiceContractPrintOptions serviceContractPrintOption)
		{
			return i | serviceContractPrintOption.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed long by number; any other object, including a boxed
		/// int, gives false even when it holds the same number.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ServiceContractPrintOptions)
			{
				return this.IntValue == ((ServiceContractPrintOptions)obj).IntValue;
			}
			else if (obj is long)
			{
				return this.IntValue == ((long)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Zero and each single flag hit their own case and return their own text. Any other value
		/// falls to the default branch, which walks the flags from the lowest bit to the highest
		/// and joins the names of the set ones with ", ".
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Status:
					return StatusStringValue;
				case CustomFields:
					return CustomFieldsStringValue;
				case History:
					return HistoryStringValue;
				case ContractName:
					return ContractNameStringValue;
				case Companies:
					return CompaniesStringValue;
				case Customers:
					return CustomersStringValue;
				case Assets:
					return AssetsStringValue;
				case ContractType:
					return ContractTypeStringValue;
				case DurationStart:
					return DurationStartStringValue;
				case DurationEnd:
					return DurationEndStringValue;
				case DurationCount:
					return DurationCountStringValue;
				case InternalContacts:
					return InternalContactsStringValue;
				case ExternalContacts:
					return ExternalContactsStringValue;
				case EnableAutomatedReminder:
					return EnableAutomatedReminderStringValue;
				case UsedCount:
					return UsedCountStringValue;
				case ExpirationDate:
					return ExpirationDateStringValue;
				case ContractID:
					return ContractIDStringValue;
				case Comments:
					return CommentsStringValue;
				case OpenedDate:
					return OpenedDateStringValue;
				case ModifiedDate:
					return ModifiedDateStringValue;
				case Attachments:
					return AttachmentsStringValue;
				case HoursOfOperation:
					return HoursOfOperationStringValue;
				case BlockedDates:
					return BlockedDatesStringValue;
				case Number:
					return NumberStringValue;
				case AltNumber:
					return AltNumberStringValue;
				case None:
					return NoneStringValue;
				default:
					// Example: 5 = Status | History gives "Status, History"; the length check puts
					// a separator only before the second and later names.
					StringBuilder newString = new StringBuilder();
					// A > 0 test is enough because every flag is positive and a validated value is
					// never negative.
					if ((IntValue & Status) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(StatusStringValue);
					}
					if ((IntValue & CustomFields) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(CustomFieldsStringValue);
					}
					if ((IntValue & History) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(HistoryStringValue);
					}
					if ((IntValue & ContractName) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ContractNameStringValue);
					}
					if ((IntValue & Companies) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(CompaniesStringValue);
					}
					if ((IntValue & Customers) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(CustomersStringValue);
					}
					if ((IntValue & Assets) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(AssetsStringValue);
					}
					if ((IntValue & ContractType) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ContractTypeStringValue);
					}
					if ((IntValue & DurationStart) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(DurationStartStringValue);
					}
					if ((IntValue & DurationEnd) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(DurationEndStringValue);
					}
					if ((IntValue & DurationCount) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(DurationCountStringValue);
					}
					if ((IntValue & InternalContacts) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(InternalContactsStringValue);
					}
					if ((IntValue & ExternalContacts) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ExternalContactsStringValue);
					}
					if ((IntValue & EnableAutomatedReminder) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(EnableAutomatedReminderStringValue);
					}
					if ((IntValue & UsedCount) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(UsedCountStringValue);
					}
					if ((IntValue & ExpirationDate) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ExpirationDateStringValue);
					}
					if ((IntValue & ContractID) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ContractIDStringValue);
					}
					if ((IntValue & Comments) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(CommentsStringValue);
					}
					if ((IntValue & OpenedDate) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(OpenedDateStringValue);
					}
					if ((IntValue & ModifiedDate) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ModifiedDateStringValue);
					}
					if ((IntValue & Attachments) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(AttachmentsStringValue);
					}
					if ((IntValue & HoursOfOperation) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(HoursOfOperationStringValue);
					}
					if ((IntValue & BlockedDates) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(BlockedDatesStringValue);
					}
					if ((IntValue & Number) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(NumberStringValue);
					}
					if ((IntValue & AltNumber) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(AltNumberStringValue);
					}
					// Values reaching this point always have at least two bits set, since the
					// constructor validated them and zero and single bits matched cases above, so
					// the result is never empty.
					return newString.ToString();
			}
		}
	}

	/// <summary>
	/// Status flags Active, Inactive, Suspended and Expired (1, 2, 4, 8) plus None = 0;
	/// combinations are allowed and behave as in ServiceContractPrintOptions, but with int instead
	/// of long.
	/// </summary>
	public struct ServiceContractStatusTypes
	{

		/// <summary>
		/// A boxed int set only by the constructor; it is null in a default struct, which reads as
		/// None.
		/// </summary>
		private object value;

		/// <summary>
		/// As with the print options, None is matched by equality only, never by a bit test.
		/// </summary>
		public const int None = 0;
		public const int Active = 1;
		public const int Inactive = 2;
		public const int Suspended = 4;
		public const int Expired = 8;
		/// <summary>
		/// The names the service contract providers also use for the flags above; each is the same
		/// bit, not a new one.
		/// </summary>
		public const int Open = Active;
		/// <summary>
		/// Because the aliases share values, a struct built from Billable or Open prints "Active",
		/// and likewise for the others; equality cannot tell an alias from its base flag.
		/// </summary>
		public const int Billable = Active;
		public const int Closed = Inactive;
		public const int NonBillable = Inactive;
		public const int PendingClose = Suspended;
		public const int PendingApproval = Suspended;
		public const int Completed = Expired;
		public const int Processing = Expired;

		public const string NoneStringValue = "";
		public const string ActiveStringValue = "Active";
		public const string InactiveStringValue = "Inactive";
		public const string SuspendedStringValue = "Suspended";
		public const string ExpiredStringValue = "Expired";


		/// <summary>
		/// Unboxes the stored int, returning None (0) for a default struct; the cast holds because
		/// the constructor boxes an int.
		/// </summary>
		private int IntValue
		{
			get
			{
				if (value == null)
				{
					return None;
				}
				return (int)value;
			}
		}

		private ServiceContractStatusTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ServiceContractStatusTypes value.");
			}
		}

		/// <summary>
		/// Accepts 0 through 15 (Expired * 2 - 1), which covers None and every combination of the
		/// four flags; 16 and above, or any negative number, makes the constructor throw.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == None)
			{
				return true;
			}
			else if (value > 0 && value < (Expired * 2))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// A default struct converts to 0.
		/// </summary>
		public static implicit operator int(ServiceContractStatusTypes serviceContractStatusType)
		{
			return serviceContractStatusType.IntValue;
		}

		/// <summary>
		/// Validating conversion from int; for example, Closed | PendingClose = 6 becomes Inactive
		/// | Suspended.
		/// </summary>
		public static implicit operator ServiceContractStatusTypes(int i)
		{
			return new ServiceContractStatusTypes(i);
		}

		public static implicit operator string(ServiceContractStatusTypes serviceContractStatusType)
		{
			return serviceContractStatusType.ToString();
		}

		public static bool operator ==(ServiceContractStatusTypes serviceContractStatusTypeA, ServiceContractStatusTypes serviceContractStatusTypeB)
		{
			return serviceContractStatusTypeA.IntValue == serviceContractStatusTypeB.IntValue;
		}

		public static bool operator ==(ServiceContractStatusTypes serviceContractStatusType, int i)
		{
			return serviceContractStatusType.IntValue == i;
		}

		public static bool operator ==(int i, ServiceContractStatusTypes serviceContractStatusType)
		{
			return i == serviceContractStatusType.IntValue;
		}

		public static bool operator !=(ServiceContractStatusTypes serviceContractStatusTypeA, ServiceContractStatusTypes serviceContractStatusTypeB)
		{
			return serviceContractStatusTypeA.IntValue != serviceContractStatusTypeB.IntValue;
		}

		public static bool operator !=(ServiceContractStatusTypes serviceContractStatusType, int i)
		{
			return serviceContractStatusType.IntValue != i;
		}

		public static bool operator !=(int i, ServiceContractStatusTypes serviceContractStatusType)
		{
			return i != serviceContractStatusType.IntValue;
		}

		/// <summary>
		/// Returns an int, as with the print options, so bit tests compare against 0, and combined
		/// values need converting back to gain validation.
		/// </summary>
		public static int operator &(ServiceContractStatusTypes serviceContractStatusTypeA, ServiceContractStatusTypes serviceContractStatusTypeB)
		{
			return serviceContractStatusTypeA.IntValue & serviceContractStatusTypeB.IntValue;
		}

		public static int operator &(ServiceContractStatusTypes serviceContractStatusType, int i)
		{
			return serviceContractStatusType.IntValue & i;
		}

		public static int operator &(int i, ServiceContractStatusTypes serviceContractStatusType)
		{
			return i & serviceContractStatusType.IntValue;
		}

		public static int operator |(ServiceContractStatusTypes serviceContractStatusTypeA, ServiceContractStatusTypes serviceContractStatusTypeB)
		{
			return serviceContractStatusTypeA.IntValue | serviceContractStatusTypeB.IntValue;
		}

		public static int operator |(ServiceContractStatusTypes serviceContractStatusType, int i)
		{
			return serviceContractStatusType.IntValue | i;
		}

		public static int operator |(int i, ServiceContractStatusTypes serviceContractStatusType)
		{
			return i | serviceContractStatusType.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int by number; a boxed long or any other type gives
		/// false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ServiceContractStatusTypes)
			{
				return this.IntValue == ((ServiceContractStatusTypes)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == ((int)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Single flags and None return their own text; mixed values such as 3 fall to the default
		/// branch and print "Active, Inactive", never an alias name.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Active:
					return ActiveStringValue;
				case Inactive:
					return InactiveStringValue;
				case Suspended:
					return SuspendedStringValue;
				case Expired:
					return ExpiredStringValue;
				case None:
					return NoneStringValue;
				default:
					StringBuilder newString = new StringBuilder();
					if ((IntValue & Active) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ActiveStringValue);
					}
					if ((IntValue & Inactive) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(InactiveStringValue);
					}
					if ((IntValue & Suspended) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(SuspendedStringValue);
					}
					if ((IntValue & Expired) > 0)
					{
						if (newString.Length > 0)
						{
							newString.Append(", ");
						}
						newString.Append(ExpiredStringValue);
					}
					return newString.ToString();
			}
		}
	}

	/// <summary>
	/// A single choice among Duration, Count and Both, with Null = -1 for unset; it has no bitwise
	/// operators because the values are not flags.
	/// </summary>
	public struct ServiceContractType
	{

		/// <summary>
		/// Null in a default struct, which IntValue reports as Null (-1), not Duration (0), so an
		/// unset struct differs from one converted from 0.
		/// </summary>
		private object value;

		/// <summary>
		/// Null = -1 leaves 0 free for Duration.
		/// </summary>
		public const int Null = -1;
		public const int Duration = 0;
		public const int Count = 1;
		public const int Both = 2;

		public const string NullStringValue = "";
		public const string DurationStringValue = "Duration";
		public const string CountStringValue = "Count";
		public const string BothStringValue = "Both";


		private int IntValue
		{
			get
			{
				if (value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private ServiceContractType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ServiceContractType value.");
			}
		}

		/// <summary>
		/// Only the four listed numbers pass; for example, converting 3 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Duration)
			{
				return true;
			}
			if (value == Count)
			{
				return true;
			}
			if (value == Both)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(ServiceContractType serviceContractType)
		{
			return serviceContractType.IntValue;
		}

		/// <summary>
		/// Validating conversion: ServiceContractType x = 0 stores a boxed 0 and reads as Duration.
		/// </summary>
		public static implicit operator ServiceContractType(int i)
		{
			return new ServiceContractType(i);
		}

		public static implicit operator string(ServiceContractType serviceContractType)
		{
			return serviceContractType.ToString();
		}

		/// <summary>
		/// Compares numbers, so a default struct equals one converted from Null (-1).
		/// </summary>
		public static bool operator ==(ServiceContractType serviceContractTypeA, ServiceContractType serviceContractTypeB)
		{
			return serviceContractTypeA.IntValue == serviceContractTypeB.IntValue;
		}

		public static bool operator ==(ServiceContractType serviceContractType, int i)
		{
			return serviceContractType.IntValue == i;
		}

		public static bool operator ==(int i, ServiceContractType serviceContractType)
		{
			return i == serviceContractType.IntValue;
		}

		public static bool operator !=(ServiceContractType serviceContractTypeA, ServiceContractType serviceContractTypeB)
		{
			return serviceContractTypeA.IntValue != serviceContractTypeB.IntValue;
		}

		public static bool operator !=(ServiceContractType serviceContractType, int i)
		{
			return serviceContractType.IntValue != i;
		}

		public static bool operator !=(int i, ServiceContractType serviceContractType)
		{
			return i != serviceContractType.IntValue;
		}

		/// <summary>
		/// Matches another instance or a boxed int by number; other types give false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is ServiceContractType)
			{
				return this.IntValue == ((ServiceContractType)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == ((int)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Null and anything unmatched return the empty string; since the constructor admits only
		/// the four valid numbers, only Null can reach the default branch.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Duration:
					return DurationStringValue;
				case Count:
					return CountStringValue;
				case Both:
					return BothStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
