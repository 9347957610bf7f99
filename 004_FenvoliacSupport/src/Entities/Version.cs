/*
 * Value-like structs wrap an integer code: each struct checks a number when it is converted from
 * int, converts back to int, and gives display text through ToString. EntityTypes reads its number
 * as a set of flags and joins the names of every flag it finds. The other six structs accept only
 * their listed constants. Each struct keeps its number boxed in an object field, which stays null
 * in a default instance, and IntValue reads that null as None (0) for EntityTypes and as Null (-1)
 * for the rest. The constructors are private, so the implicit conversion from int is the only way
 * to get a non-default value, and it throws ArgumentOutOfRangeException on a rejected number.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Flag set of entity kinds. The single-bit constants up to AssetScanComparison can be combined
	/// with |, and the int that | returns can be assigned back to an EntityTypes, which checks it
	/// again. For example, Company | Problem is 34, and an EntityTypes made from 34 prints as
	/// "Company, Problem".
	/// </summary>
	public struct EntityTypes
	{
		/// <summary>
		/// Zero is both None and what a default EntityTypes reads as, so default(EntityTypes) and
		/// an EntityTypes converted from 0 compare equal and both print as an empty string.
		/// </summary>
		public const int None = 0;
		public const int Customer = 1;
		public const int Company = 2;
		public const int Category = 4;
		public const int SupportRep = 8;
		/// <summary>The name the representative entities use for SupportRep.</summary>
		public const int SupportRepresentative = SupportRep;
		public const int Incident = 16;
		public const int Problem = 32;
		public const int Change = 64;
		public const int Purchase = 128;
		public const int CostCenter = 256;
		public const int JobFunction = 512;
		public const int Asset = 1024;
		/// <summary>
		/// This is a single bit of its own, 2048, and not the OR of Incident, Problem, Change and
		/// Purchase (that would be 240), so setting it adds only the text "All".
		/// </summary>
		public const int AllWorkItems = 2048;
		public const int KnowledgeEntry = 4096;
		public const int Product = 8192;
		public const int AssetWizard = 16384;
		public const int DynamicAssetScan = 32768;
		public const int AssetScanComparison = 65536;
		
		/// <summary>
		/// LicenseProfile through ServiceCatalog are not single bits: each is twice the one before,
		/// from 131972, and shares bits with the kinds above. The reps' saved toolbar settings and
		/// the web services hold these numbers, so they stay; a list names one of them only when
		/// all its bits are set.
		/// </summary>
		public const int LicenseProfile = 131972;
		/// <summary>
		/// As a worked case, LicenseProfile 131972 is 131072 + 512 + 256 + 128 + 4, so it overlaps
		/// Category, Purchase, CostCenter and JobFunction. Headline, twice that, is 262144 + 1024 +
		/// 512 + 256 + 8, so it overlaps SupportRep, CostCenter, JobFunction and Asset.
		/// </summary>
		public const int Headline = 263944;
		public const int FAQ = 527888;
		public const int ArchivedIncident = 1055776;
		public const int ServiceContract = 2111552;
		public const int ConfigurationItem = 4223104;
		/// <summary>
		/// ServiceCatalog, at 8446208, is the largest constant and stays below the 16777216 bound
		/// that ValueIsValid enforces.
		/// </summary>
		public const int ServiceCatalog = 8446208;
		/// <summary>
		/// The names the services and providers also use for the kinds above.
		/// </summary>
		public const int Undefined = None;
		public const int Unknown = None;
		public const int Rep = SupportRep;
		public const int INCIDENT = Incident;
		public const int PROBLEM = Problem;
		public const int CHANGE = Change;
		public const int PURCHASE = Purchase;
		/// <summary>
		/// These aliases share their numbers with Incident and Change, so ToString prints
		/// "Incident" or "Change" for them. An alias never gets text of its own.
		/// </summary>
		public const int ServiceRequest = Incident;
		public const int WorkOrder = Change;
		public const int Workitem = AllWorkItems;
		public const int CI = ConfigurationItem;
		
		/// <summary>
		/// ToString returns this empty text for None, for a default instance, and for any accepted
		/// number whose bits match no constant.
		/// </summary>
		public const string NoneStringValue = "";
		public const string CustomerStringValue = "Customer";
		public const string CompanyStringValue = "Company";
		public const string CategoryStringValue = "Category";
		public const string SupportRepStringValue = "Support Representative";
		public const string IncidentStringValue = "Incident";
		public const string ProblemStringValue = "Problem";
		public const string ChangeStringValue = "Change";
		public const string PurchaseStringValue = "Purchase";
		public const string CostCenterStringValue = "Cost Center";
		public const string JobFunctionStringValue = "Job Function";
		public const string AssetStringValue = "Asset";
		public const string AllWorkItemsStringValue = "All";
		public const string KnowledgeEntryStringValue = "Knowledge Entry";
		public const string ProductStringValue = "Product";
		public const string AssetWizardStringValue = "Asset Wizard";
		public const string DynamicAssetScanStringValue = "Dynamic Asset Scan";
		public const string AssetScanComparisonStringValue = "Asset Scan Comparison";
		
		public const string LicenseProfileStringValue = "License Profile";
		public const string HeadlineStringValue = "Headline";
		public const string FAQStringValue = "FAQ";
		public const string ArchivedIncidentStringValue = "Archived Incident";
		public const string ServiceContractStringValue = "Service Contract";
		public const string ConfigurationItemStringValue = "ConfigurationItem";
		public const string ServiceCatalogStringValue = "Service Catalog";

		/// <summary>
		/// Holds the number boxed. It is null only in a default instance, because the constructor
		/// either stores a value or throws.
		/// </summary>
		object value;

		/// <summary>
		/// Every operator, Equals and ToString read the number through here, so a default instance
		/// behaves as None everywhere.
		/// </summary>
		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)None;
				}
				else
				{
					// The constructor is the only place that sets the field, and it stores an int,
					// so this unboxing cast has only an int to unbox.
					return (int)value;
				}
			}
		}

		/// <summary>
		/// This constructor is private, so callers reach it only through the implicit conversion
		/// from int. A rejected number throws here, and no instance is produced.
		/// </summary>
		EntityTypes(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid EntityTypes value.");
			}
		}
		
		/// <summary>
		/// Accepts 0 and every number from 1 to 16777215 (2^24 − 1), whether or not its bits match
		/// any constant. Negative numbers and anything from 16777216 up are rejected. For example,
		/// 3 passes and prints as "Customer, Company", while -1 makes the constructor throw.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == 0 || (value > 0 && value < 16777216))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// A default instance converts to 0 here, the same as None.
		/// </summary>
		public static implicit operator int(EntityTypes entityType)
		{
			return entityType.IntValue;
		}

		/// <summary>
		/// This goes through the constructor and so through ValueIsValid. Assigning a plain int,
		/// including the result of &amp; or | with an arbitrary int, can throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static implicit operator EntityTypes(int i)
		{
			return new EntityTypes(i);
		}

		/// <summary>
		/// Gives the same text as ToString, so an EntityTypes can be used where a string is
		/// expected. None gives an empty string, not null.
		/// </summary>
		public static implicit operator string(EntityTypes entityType)
		{
			return entityType.ToString();
		}

		/// <summary>
		/// Compares the numbers and not the boxed fields, so a default instance equals one built
		/// from 0.
		/// </summary>
		public static bool operator ==(EntityTypes entityTypeA, EntityTypes entityTypeB)
		{
			return entityTypeA.IntValue == entityTypeB.IntValue;
		}

		/// <summary>
		/// The int is compared as it is and never converted to EntityTypes, so comparing with an
		/// out-of-range number such as -5 returns false instead of throwing.
		/// </summary>
		public static bool operator ==(EntityTypes entityType, int i)
		{
			return entityType.IntValue == i;
		}

		public static bool operator ==(int i, EntityTypes entityType)
		{
			return i == entityType.IntValue;
		}

		public static bool operator !=(EntityTypes entityTypeA, EntityTypes entityTypeB)
		{
			return entityTypeA.IntValue != entityTypeB.IntValue;
		}

		public static bool operator !=(EntityTypes entityType, int i)
		{
			return entityType.IntValue != i;
		}

		public static bool operator !=(int i, EntityTypes entityType)
		{
			return i != entityType.IntValue;
		}

		/// <summary>
		/// &amp; and | return int, not EntityTypes. A flag test therefore reads as (e &amp;
		/// Incident) &gt; 0, or (e &amp; LicenseProfile) == LicenseProfile for the wide constants,
		/// the same tests ToString uses.
		/// </summary>
		public static int operator &(EntityTypes entityTypeA, EntityTypes entityTypeB)
		{
			return entityTypeA.IntValue & entityTypeB.IntValue;
		}

		public static int operator &(EntityTypes entityType, int i)
		{
			return entityType.IntValue & i;
		}

		public static int operator &(int i, EntityTypes entityType)
		{
			return i & entityType.IntValue;
		}

		/// <summary>
		/// The OR of two EntityTypes values stays within 0 to 16777215, because both operands
		/// already lie in that range. Converting the result back therefore never throws.
		/// </summary>
		public static int operator |(EntityTypes entityTypeA, EntityTypes entityTypeB)
		{
			return entityTypeA.IntValue | entityTypeB.IntValue;
		}

		public static int operator |(EntityTypes entityType, int i)
		{
			return entityType.IntValue | i;
		}

		public static int operator |(int i, EntityTypes entityType)
		{
			return i | entityType.IntValue;
		}
		
		/// <summary>
		/// Accepts a boxed EntityTypes or a boxed int and compares the numbers. Any other type, and
		/// null, gives false, so a boxed long 1 is not equal even where == with the int 1 is true.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is EntityTypes)
			{
				return this.IntValue == ((EntityTypes)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// The cases handle exact matches on a single constant. A value equal to one of the wide
		/// constants, such as 131972, takes its own case and prints only "License Profile", without
		/// the names of the bits it overlaps.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Customer:
					{
						return CustomerStringValue;
					}
				case Company:
					{
						return CompanyStringValue;
					}
				case Category:
					{
						return CategoryStringValue;
					}
				case SupportRep:
					{
						return SupportRepStringValue;
					}
				case Incident:
					{
						return IncidentStringValue;
					}
				case Problem:
					{
						return ProblemStringValue;
					}
				case Change:
					{
						return ChangeStringValue;
					}
				case Purchase:
					{
						return PurchaseStringValue;
					}
				case CostCenter:
					{
						return CostCenterStringValue;
					}
				case JobFunction:
					{
						return JobFunctionStringValue;
					}
				case Asset:
					{
						return AssetStringValue;
					}
				case AllWorkItems:
					{
						return AllWorkItemsStringValue;
					}
				case KnowledgeEntry:
					{
						return KnowledgeEntryStringValue;
					}
				case Product:
					{
						return ProductStringValue;
					}
				case AssetWizard:
					{
						return AssetWizardStringValue;
					}
				case DynamicAssetScan:
					{
						return DynamicAssetScanStringValue;
					}
				case AssetScanComparison:
					{
						return AssetScanComparisonStringValue;
					}
				case LicenseProfile:
					{
						return LicenseProfileStringValue;
					}
				case Headline:
					{
						return HeadlineStringValue;
					}
				case FAQ:
					{
						return FAQStringValue;
					}
				case ArchivedIncident:
					{
						return ArchivedIncidentStringValue;
					}
				case ServiceContract:
					{
						return ServiceContractStringValue;
					}
				case ConfigurationItem:
					{
						return ConfigurationItemStringValue;
					}
				case ServiceCatalog:
					{
						return ServiceCatalogStringValue;
					}
				case None:
					{
						return NoneStringValue;
					}
				// Reached for any number that matches no single constant. Each constant is tested
				// against the value in declaration order, so the text order is fixed no matter how
				// the flags were combined. For example, 17 gives "Customer, Incident", and 5 gives
				// "Customer, Category" (LicenseProfile, which holds the bit 4, is not all set).
				default:
					{
						// The builder starts empty. An accepted number whose bits match no
						// constant, such as 131072, therefore returns an empty string, the same
						// text as None.
						System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
						// Tests for the single-bit constants, up to AssetScanComparison, check for
						// any overlap with > 0. The number is never negative here, so > 0 behaves
						// like != 0.
						if (((int)this.IntValue & Customer) > 0)
						{
							// The separator is added only before the second and later names, so
							// the text never starts or ends with a comma.
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(CustomerStringValue);
						}
						if (((int)this.IntValue & Company) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(CompanyStringValue);
						}
						if (((int)this.IntValue & Category) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(CategoryStringValue);
						}
						if (((int)this.IntValue & SupportRep) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(SupportRepStringValue);
						}
						if (((int)this.IntValue & Incident) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(IncidentStringValue);
						}
						if (((int)this.IntValue & Problem) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ProblemStringValue);
						}
						if (((int)this.IntValue & Change) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ChangeStringValue);
						}
						if (((int)this.IntValue & Purchase) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(PurchaseStringValue);
						}
						if (((int)this.IntValue & CostCenter) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(CostCenterStringValue);
						}
						if (((int)this.IntValue & JobFunction) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(JobFunctionStringValue);
						}
						if (((int)this.IntValue & Asset) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(AssetStringValue);
						}
						if (((int)this.IntValue & AllWorkItems) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(AllWorkItemsStringValue);
						}
						if (((int)this.IntValue & KnowledgeEntry) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(KnowledgeEntryStringValue);
						}
						if (((int)this.IntValue & Product) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ProductStringValue);
						}
						if (((int)this.IntValue & AssetWizard) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(AssetWizardStringValue);
						}
						if (((int)this.IntValue & DynamicAssetScan) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(DynamicAssetScanStringValue);
						}
						if (((int)this.IntValue & AssetScanComparison) > 0)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(AssetScanComparisonStringValue);
						}
						// The wide constants need all of their bits set, so they are tested with
						// == against the mask. The single bits they overlap are printed as well:
						// 131973 (LicenseProfile plus Customer) gives "Customer, Category,
						// Purchase, Cost Center, Job Function, License Profile".
						if (((int)this.IntValue & LicenseProfile) == LicenseProfile)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(LicenseProfileStringValue);
						}
						// Two wide constants can both appear. LicenseProfile | Headline is 395148
						// and prints "Category, Support Representative, Purchase, Cost Center, Job
						// Function, Asset, License Profile, Headline": all the overlapped single
						// bits first, then both wide names.
						if (((int)this.IntValue & Headline) == Headline)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(HeadlineStringValue);
						}
						if (((int)this.IntValue & FAQ) == FAQ)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(FAQStringValue);
						}
						if (((int)this.IntValue & ArchivedIncident) == ArchivedIncident)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ArchivedIncidentStringValue);
						}
						if (((int)this.IntValue & ServiceContract) == ServiceContract)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ServiceContractStringValue);
						}
						if (((int)this.IntValue & ConfigurationItem) == ConfigurationItem)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ConfigurationItemStringValue);
						}
						if (((int)this.IntValue & ServiceCatalog) == ServiceCatalog)
						{
							if (stringBuilder.Length > 0)
							{
								stringBuilder.Append(", ");
							}
							stringBuilder.Append(ServiceCatalogStringValue);
						}
						return stringBuilder.ToString();
					}
			}
		}
	}
	/// <summary>
	/// Month of the year as 1 through 12, the same numbering as DateTime.Month, with -1 standing
	/// for no month. 0 and 13 are rejected.
	/// </summary>
	public struct Months
	{
		/// <summary>
		/// Null is -1, not 0, and a default Months also reads as -1. So default(Months) converts to
		/// -1 and prints as an empty string.
		/// </summary>
		public const int Null = -1;
		public const int January = 1;
		public const int February = 2;
		public const int March = 3;
		public const int April = 4;
		public const int May = 5;
		public const int June = 6;
		public const int July = 7;
		public const int August = 8;
		public const int September = 9;
		public const int October = 10;
		public const int November = 11;
		public const int December = 12;

		public const string NullStringValue = "";
		public const string JanuaryStringValue = "January";
		public const string FebruaryStringValue = "February";
		public const string MarchStringValue = "March";
		public const string AprilStringValue = "April";
		public const string MayStringValue = "May";
		public const string JuneStringValue = "June";
		public const string JulyStringValue = "July";
		public const string AugustStringValue = "August";
		public const string SeptemberStringValue = "September";
		public const string OctoberStringValue = "October";
		public const string NovemberStringValue = "November";
		public const string DecemberStringValue = "December";

		/// <summary>
		/// Same boxed storage as in EntityTypes: null in a default instance, otherwise an int that
		/// ValueIsValid has accepted.
		/// </summary>
		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		Months(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid Months value.");
			}
		}

		/// <summary>
		/// Checks each listed constant in turn. Only -1 and 1 through 12 pass, so converting 0 from
		/// an int throws ArgumentOutOfRangeException.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == January)
			{
				return true;
			}
			if (value == February)
			{
				return true;
			}
			if (value == March)
			{
				return true;
			}
			if (value == April)
			{
				return true;
			}
			if (value == May)
			{
				return true;
			}
			if (value == June)
			{
				return true;
			}
			if (value == July)
			{
				return true;
			}
			if (value == August)
			{
				return true;
			}
			if (value == September)
			{
				return true;
			}
			if (value == October)
			{
				return true;
			}
			if (value == November)
			{
				return true;
			}
			if (value == December)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(Months months)
		{
			return months.IntValue;
		}

		/// <summary>
		/// Throws for any number other than -1 and 1 to 12. For example, Months m = 12 gives
		/// December, while 13 throws.
		/// </summary>
		public static implicit operator Months(int i)
		{
			return new Months(i);
		}

		public static implicit operator string(Months months)
		{
			return months.ToString();
		}

		public static bool operator ==(Months monthsA, Months monthsB)
		{
			return monthsA.IntValue == monthsB.IntValue;
		}

		/// <summary>
		/// The raw int is compared without conversion, so months == 0 is simply false and does not
		/// throw.
		/// </summary>
		public static bool operator ==(Months months, int i)
		{
			return months.IntValue == i;
		}

		public static bool operator ==(int i, Months months)
		{
			return i == months.IntValue;
		}

		public static bool operator !=(Months monthsA, Months monthsB)
		{
			return monthsA.IntValue != monthsB.IntValue;
		}

		public static bool operator !=(Months months, int i)
		{
			return months.IntValue != i;
		}

		public static bool operator !=(int i, Months months)
		{
			return i != months.IntValue;
		}

		/// <summary>
		/// As in EntityTypes, only a boxed Months or int can be equal. The string "January" never
		/// equals January, even though ToString returns that text.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is Months)
			{
				return this.IntValue == ((Months)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// Returns the English month name. The default branch is reached only by Null, which is
		/// also what a default instance holds, because no other number gets past ValueIsValid.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case January:
					{
						return JanuaryStringValue;
					}
				case February:
					{
						return FebruaryStringValue;
					}
				case March:
					{
						return MarchStringValue;
					}
				case April:
					{
						return AprilStringValue;
					}
				case May:
					{
						return MayStringValue;
					}
				case June:
					{
						return JuneStringValue;
					}
				case July:
					{
						return JulyStringValue;
					}
				case August:
					{
						return AugustStringValue;
					}
				case September:
					{
						return SeptemberStringValue;
					}
				case October:
					{
						return OctoberStringValue;
					}
				case November:
					{
						return NovemberStringValue;
					}
				case December:
					{
						return DecemberStringValue;
					}
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
	/// <summary>
	/// Recurrence codes Daily 1 through Yearly 4, with -1 as Null. 0 and 5 are rejected, and a
	/// default instance reads as Null.
	/// </summary>
	public struct RecurrenceType
	{
		public const int Null = -1;
		public const int Daily = 1;
		public const int Weekly = 2;
		public const int Monthly = 3;
		public const int Yearly = 4;

		public const string NullStringValue = "";
		public const string DailyStringValue = "Daily";
		public const string WeeklyStringValue = "Weekly";
		public const string MonthlyStringValue = "Monthly";
		public const string YearlyStringValue = "Yearly";

		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		RecurrenceType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid RecurrenceType value.");
			}
		}

		/// <summary>
		/// Any number other than -1 and 1 to 4 fails here. For example, converting 5 makes the
		/// constructor throw.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Daily)
			{
				return true;
			}
			if (value == Weekly)
			{
				return true;
			}
			if (value == Monthly)
			{
				return true;
			}
			if (value == Yearly)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(RecurrenceType recurrenceType)
		{
			return recurrenceType.IntValue;
		}

		public static implicit operator RecurrenceType(int i)
		{
			return new RecurrenceType(i);
		}

		public static implicit operator string(RecurrenceType recurrenceType)
		{
			return recurrenceType.ToString();
		}

		public static bool operator ==(RecurrenceType recurrenceTypeA, RecurrenceType recurrenceTypeB)
		{
			return recurrenceTypeA.IntValue == recurrenceTypeB.IntValue;
		}

		public static bool operator ==(RecurrenceType recurrenceType, int i)
		{
			// Comparing with a raw int skips validation, so recurrenceType == 0 is false rather
			// than an exception.
			return recurrenceType.IntValue == i;
		}

		public static bool operator ==(int i, RecurrenceType recurrenceType)
		{
			return i == recurrenceType.IntValue;
		}

		public static bool operator !=(RecurrenceType recurrenceTypeA, RecurrenceType recurrenceTypeB)
		{
			return recurrenceTypeA.IntValue != recurrenceTypeB.IntValue;
		}

		public static bool operator !=(RecurrenceType recurrenceType, int i)
		{
			return recurrenceType.IntValue != i;
		}

		public static bool operator !=(int i, RecurrenceType recurrenceType)
		{
			return i != recurrenceType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is RecurrenceType)
			{
				return this.IntValue == ((RecurrenceType)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// A default RecurrenceType prints as an empty string, because its IntValue is -1 and it
		/// falls to the default branch.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Daily:
					{
						return DailyStringValue;
					}
				case Weekly:
					{
						return WeeklyStringValue;
					}
				case Monthly:
					{
						return MonthlyStringValue;
					}
				case Yearly:
					{
						return YearlyStringValue;
					}
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
	/// <summary>
	/// Five ordinal codes, First 1 through Fourth 4 and Last 5, plus Null -1. A default instance
	/// reads as Null.
	/// </summary>
	public struct ScheduleRegularity
	{
		public const int Null = -1;
		public const int First = 1;
		public const int Second = 2;
		public const int Third = 3;
		public const int Fourth = 4;
		public const int Last = 5;

		public const string NullStringValue = "";
		public const string FirstStringValue = "First";
		public const string SecondStringValue = "Second";
		public const string ThirdStringValue = "Third";
		public const string FourthStringValue = "Fourth";
		public const string LastStringValue = "Last";

		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		ScheduleRegularity(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ScheduleRegularity value.");
			}
		}

		/// <summary>
		/// Accepts -1 and 1 to 5 only, so 0 and 6 throw in the constructor.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == First)
			{
				return true;
			}
			if (value == Second)
			{
				return true;
			}
			if (value == Third)
			{
				return true;
			}
			if (value == Fourth)
			{
				return true;
			}
			if (value == Last)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(ScheduleRegularity scheduleRegularity)
		{
			return scheduleRegularity.IntValue;
		}

		public static implicit operator ScheduleRegularity(int i)
		{
			return new ScheduleRegularity(i);
		}

		public static implicit operator string(ScheduleRegularity scheduleRegularity)
		{
			return scheduleRegularity.ToString();
		}

		public static bool operator ==(ScheduleRegularity scheduleRegularityA, ScheduleRegularity scheduleRegularityB)
		{
			return scheduleRegularityA.IntValue == scheduleRegularityB.IntValue;
		}

		public static bool operator ==(ScheduleRegularity scheduleRegularity, int i)
		{
			return scheduleRegularity.IntValue == i;
		}

		public static bool operator ==(int i, ScheduleRegularity scheduleRegularity)
		{
			return i == scheduleRegularity.IntValue;
		}

		public static bool operator !=(ScheduleRegularity scheduleRegularityA, ScheduleRegularity scheduleRegularityB)
		{
			return scheduleRegularityA.IntValue != scheduleRegularityB.IntValue;
		}

		public static bool operator !=(ScheduleRegularity scheduleRegularity, int i)
		{
			return scheduleRegularity.IntValue != i;
		}

		public static bool operator !=(int i, ScheduleRegularity scheduleRegularity)
		{
			return i != scheduleRegularity.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is ScheduleRegularity)
			{
				return this.IntValue == ((ScheduleRegularity)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// The code 5 prints as "Last". No text such as "Fifth" exists.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case First:
					{
						return FirstStringValue;
					}
				case Second:
					{
						return SecondStringValue;
					}
				case Third:
					{
						return ThirdStringValue;
					}
				case Fourth:
					{
						return FourthStringValue;
					}
				case Last:
					{
						return LastStringValue;
					}
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
	/// <summary>
	/// Two-state code, Single 1 or Recurring 2, with -1 as Null. There is no code 0, so a default
	/// instance is Null rather than either kind.
	/// </summary>
	public struct ScheduleType
	{
		public const int Null = -1;
		public const int Single = 1;
		public const int Recurring = 2;

		public const string NullStringValue = "";
		public const string SingleStringValue = "Single";
		public const string RecurringStringValue = "Recurring";

		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		ScheduleType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ScheduleType value.");
			}
		}

		/// <summary>
		/// Only -1, 1 and 2 pass, so a converted 0 throws.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Single)
			{
				return true;
			}
			if (value == Recurring)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(ScheduleType scheduleType)
		{
			return scheduleType.IntValue;
		}

		public static implicit operator ScheduleType(int i)
		{
			return new ScheduleType(i);
		}

		public static implicit operator string(ScheduleType scheduleType)
		{
			return scheduleType.ToString();
		}

		public static bool operator ==(ScheduleType scheduleTypeA, ScheduleType scheduleTypeB)
		{
			return scheduleTypeA.IntValue == scheduleTypeB.IntValue;
		}

		public static bool operator ==(ScheduleType scheduleType, int i)
		{
			return scheduleType.IntValue == i;
		}

		public static bool operator ==(int i, ScheduleType scheduleType)
		{
			return i == scheduleType.IntValue;
		}

		public static bool operator !=(ScheduleType scheduleTypeA, ScheduleType scheduleTypeB)
		{
			return scheduleTypeA.IntValue != scheduleTypeB.IntValue;
		}

		public static bool operator !=(ScheduleType scheduleType, int i)
		{
			return scheduleType.IntValue != i;
		}

		public static bool operator !=(int i, ScheduleType scheduleType)
		{
			return i != scheduleType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is ScheduleType)
			{
				return this.IntValue == ((ScheduleType)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// Prints "Single" or "Recurring". Null, including a default instance, prints an empty
		/// string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Single:
					{
						return SingleStringValue;
					}
				case Recurring:
					{
						return RecurringStringValue;
					}
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
	/// <summary>
	/// Codes here start at 0: Concurrent is 0 and Serial is 1. A default instance still reads as
	/// Null (-1), because its boxed field is null, so default(ApprovalCycleNotificationOrderType)
	/// is not Concurrent even though Concurrent is 0.
	/// </summary>
	public struct ApprovalCycleNotificationOrderType
	{
		public const int Null = -1;
		public const int Concurrent = 0;
		public const int Serial = 1;
		/// <summary>
		/// The notification services' names for the two orders: all approvers together is
		/// Concurrent, one at a time in order is Serial.
		/// </summary>
		public const int TogetherAll = Concurrent;
		public const int AllApproversTogether = Concurrent;
		public const int AllApproversSimultaneously = Concurrent;
		public const int InOrder = Serial;
		public const int OneAtATime = Serial;
		public const int SequentialOrderOfApprovers = Serial;

		public const string NullStringValue = "";
		public const string ConcurrentStringValue = "Concurrent";
		public const string SerialStringValue = "Serial";

		/// <summary>
		/// An explicit Concurrent holds a boxed 0 here. That is what tells it apart from a default
		/// instance, whose field is null and reads as -1.
		/// </summary>
		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		ApprovalCycleNotificationOrderType(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ApprovalCycleNotificationOrderType value.");
			}
		}

		/// <summary>
		/// Accepts -1, 0 and 1, so converting 2 throws ArgumentOutOfRangeException.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Concurrent)
			{
				return true;
			}
			if (value == Serial)
			{
				return true;
			}
			return false;
		}

		public static implicit operator int(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType)
		{
			return approvalCycleNotificationOrderType.IntValue;
		}

		public static implicit operator ApprovalCycleNotificationOrderType(int i)
		{
			return new ApprovalCycleNotificationOrderType(i);
		}

		public static implicit operator string(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType)
		{
			return approvalCycleNotificationOrderType.ToString();
		}

		public static bool operator ==(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderTypeA, ApprovalCycleNotificationOrderType approvalCycleNotificationOrderTypeB)
		{
			return approvalCycleNotificationOrderTypeA.IntValue == approvalCycleNotificationOrderTypeB.IntValue;
		}

		public static bool operator ==(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType, int i)
		{
			// Comparing with 0 is true only for an explicit Concurrent. A default instance
			// compares as -1 and is false.
			return approvalCycleNotificationOrderType.IntValue == i;
		}

		public static bool operator ==(int i, ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType)
		{
			return i == approvalCycleNotificationOrderType.IntValue;
		}

		public static bool operator !=(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderTypeA, ApprovalCycleNotificationOrderType approvalCycleNotificationOrderTypeB)
		{
			return approvalCycleNotificationOrderTypeA.IntValue != approvalCycleNotificationOrderTypeB.IntValue;
		}

		public static bool operator !=(ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType, int i)
		{
			return approvalCycleNotificationOrderType.IntValue != i;
		}

		public static bool operator !=(int i, ApprovalCycleNotificationOrderType approvalCycleNotificationOrderType)
		{
			return i != approvalCycleNotificationOrderType.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is ApprovalCycleNotificationOrderType)
			{
				return this.IntValue == ((ApprovalCycleNotificationOrderType)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// An explicit 0 prints "Concurrent", while a default instance prints an empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Concurrent:
					{
						return ConcurrentStringValue;
					}
				case Serial:
					{
						return SerialStringValue;
					}
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
	
	/// <summary>
	/// Action codes are 0, 1, 2 and 4, and 3 is rejected. -1 is Null and is what a default instance
	/// reads as, so a default instance is not Approve even though Approve is 0.
	/// </summary>
	public struct ApprovalRequestAction
	{
		public const int Null = -1;
		public const int Approve = 0;
		public const int Decline = 1;
		public const int CommentOny = 2;
		/// <summary>
		/// CancelApproval is 4, so 3 lies between the codes and ValueIsValid rejects it.
		/// </summary>
		public const int CancelApproval =4;
		/// <summary>
		/// The services' and pages' names for the same actions.
		/// </summary>
		public const int Approved = Approve;
		/// <summary>
		/// Each alias is the same number, so Denied == Decline is true and both print "Decline".
		/// </summary>
		public const int Declined = Decline;
		public const int Deny = Decline;
		public const int Denied = Decline;
		public const int Comment = CommentOny;
		public const int CommentedOn = CommentOny;
		public const int Cancel = CancelApproval;
		public const int Cancelled = CancelApproval;
	
		public const string NullStringValue = "";
		public const string ApproveStringValue = "Approve";
		public const string DeclineStringValue = "Decline";
		public const string CommentOnyStringValue = "Comment Ony";
        public const string CancelApprovalStringValue = "Cancel Approval";

		object value;

		int IntValue
		{
			get
			{
				if (this.value == null)
				{
					return (int)Null;
				}
				else
				{
					return (int)value;
				}
			}
		}

		ApprovalRequestAction(int value)
		{
			if (ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid ApprovalRequestAction value.");
			}
		}

		/// <summary>
		/// Checks -1, 0, 1, 2 and 4. The number 3, and anything else, throws when converted.
		/// </summary>
		static bool ValueIsValid(int value)
		{
			if (value == Null)
			{
				return true;
			}
			if (value == Approve)
			{
				return true;
			}
			if (value == Decline)
			{
				return true;
			}
			if (value == CommentOny)
			{
				return true;
			}
            if (value == CancelApproval)
            {
                return true;
            }
           return false;
		}

		public static implicit operator int(ApprovalRequestAction approvalRequestAction)
		{
			return approvalRequestAction.IntValue;
		}

		/// <summary>
		/// For example, ApprovalRequestAction a = 3 throws ArgumentOutOfRangeException, while 4
		/// gives CancelApproval.
		/// </summary>
		public static implicit operator ApprovalRequestAction(int i)
		{
			return new ApprovalRequestAction(i);
		}

		public static implicit operator string(ApprovalRequestAction approvalRequestAction)
		{
			return approvalRequestAction.ToString();
		}

		public static bool operator ==(ApprovalRequestAction approvalRequestActionA, ApprovalRequestAction approvalRequestActionB)
		{
			return approvalRequestActionA.IntValue == approvalRequestActionB.IntValue;
		}

		/// <summary>
		/// The raw int is compared without the validating conversion, so action == 3 is just false.
		/// </summary>
		public static bool operator ==(ApprovalRequestAction approvalRequestAction, int i)
		{
			return approvalRequestAction.IntValue == i;
		}

		public static bool operator ==(int i, ApprovalRequestAction approvalRequestAction)
		{
			return i == approvalRequestAction.IntValue;
		}

		public static bool operator !=(ApprovalRequestAction approvalRequestActionA, ApprovalRequestAction approvalRequestActionB)
		{
			return approvalRequestActionA.IntValue != approvalRequestActionB.IntValue;
		}

		public static bool operator !=(ApprovalRequestAction approvalRequestAction, int i)
		{
			return approvalRequestAction.IntValue != i;
		}

		public static bool operator !=(int i, ApprovalRequestAction approvalRequestAction)
		{
			return i != approvalRequestAction.IntValue;
		}

		public override bool Equals(object obj)
		{
			if (obj is ApprovalRequestAction)
			{
				return this.IntValue == ((ApprovalRequestAction)obj).IntValue;
			}
			else if (obj is int)
			{
				return this.IntValue == (int)obj;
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

		/// <summary>
		/// Aliases print the text of the code they share. Cancelled, for example, prints "Cancel
		/// Approval", and a default instance prints an empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case Approve:
					{
						return ApproveStringValue;
					}
				case Decline:
					{
						return DeclineStringValue;
					}
				case CommentOny:
					{
						return CommentOnyStringValue;
					}
                case CancelApproval:
                    {
                        return CancelApprovalStringValue;
                    }
				default:
					{
						return NullStringValue;
					}
			}
		}
	}
}
