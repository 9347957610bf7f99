/*
 * Wraps an int code naming where a customer record came from, with implicit conversions to and
 * from int and to a display label. Converting an int runs ValueIsValid, which accepts only -1, 0,
 * 1, 2 and the directory and sync codes 1000, 1001, 1002, 1004 and 1006. Anything else, such as
 * 1003, throws ArgumentOutOfRangeException. The boxed value field is read through IntValue, which
 * reports Null when the field was never set. Aliases share codes with the primary names, so they
 * compare equal to them and convert to the same label.
 */
#pragma warning disable 1591

namespace Fenvolia.cSupport.Entities
{
	/// <summary>
	/// Struct implementing the original CustomerSourceEnum.
	/// </summary>
	public struct CustomerSource
	{
		public const int Null = -1;
		public const int DirectEntry = 0;
		public const int EndUserDesktop = 1;
		public const int Email = 2;
		public const int ActiveDirectory = 1000;
		public const int LDAP = 1001;
		public const int DominoDirectory = 1002;
		public const int MicrosoftCRM = 1004;
		public const int RelationalDB = 1006;
		/// <summary>
		/// The names the import services also use: an asset or configuration item sync creates
		/// customers from a relational database.
		/// </summary>
		public const int GenericSync = RelationalDB;
		/// <summary>
		/// Integration, GenericSync and RelationalDB are one constant, 1006, so a value built from
		/// any of them prints "RDB" from ToString.
		/// </summary>
		public const int Integration = RelationalDB;
		/// <summary>
		/// The name the e-mail processing agent uses for a customer it creates from an incoming e-mail.
		/// </summary>
		public const int EmailToIncident = Email;
		public const string NullStringValue = "";
		public const string DirectEntryStringValue = "Direct Entry";
		public const string EndUserDesktopStringValue = "End User Registration";
		public const string EmailStringValue = "Email Submitted Incident";
		public const string ActiveDirectoryStringValue = "Active Directory";
		public const string LDAPStringValue = "LDAP";
		public const string DominoDirectoryStringValue = "Domino Directory";
		public const string MicrosoftCRMStringValue = "Microsoft CRM";
		public const string RelationalDBStringValue = "RDB";

		/// <summary>
		/// Null in a default instance; IntValue maps that to Null, -1, so an unset source never
		/// matches DirectEntry, which is 0.
		/// </summary>
		private object value;

		private int IntValue
		{
			get
			{
				if(value == null)
				{
					return Null;
				}
				return (int)value;
			}
		}

		private CustomerSource(int value)
		{
			if(ValueIsValid(value))
			{
				this.value = value;
			}
			else
			{
				throw new System.ArgumentOutOfRangeException("value", value, "The specified value is not a valid CustomerSource value.");
			}
		}

		/// <summary>
		/// Tests each primary constant only; aliases need no entry because each carries one of
		/// these values. A new source code must be added here as well as in ToString, or converting
		/// it throws.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if(value == Null) return true;
			if(value == DirectEntry) return true;
			if(value == EndUserDesktop) return true;
			if(value == Email) return true;
			if(value == ActiveDirectory) return true;
			if(value == LDAP) return true;
			if(value == DominoDirectory) return true;
			if(value == MicrosoftCRM) return true;
			if(value == RelationalDB) return true;
			return false;
		}

		public static implicit operator int(CustomerSource customerSource)
		{
			return customerSource.IntValue;
		}
	
		public static implicit operator CustomerSource(int i)
		{
			return new CustomerSource(i);
		}
	
		public static implicit operator string(CustomerSource customerSource)
		{
			return customerSource.ToString();
		}
	
		public static bool operator ==(CustomerSource customerSourceA, CustomerSource customerSourceB)
		{
			return (customerSourceA.IntValue == customerSourceB.IntValue);
		}

		public static bool operator ==(CustomerSource customerSource, int i)
		{
			return (customerSource.IntValue == i);
		}

		public static bool operator ==(int i, CustomerSource customerSource)
		{
			return (i == customerSource.IntValue);
		}
	
		public static bool operator !=(CustomerSource customerSourceA, CustomerSource customerSourceB)
		{
			return !(customerSourceA.IntValue == customerSourceB.IntValue);
		}

		public static bool operator !=(CustomerSource customerSource, int i)
		{
			return !(customerSource.IntValue == i);
		}

		public static bool operator !=(int i, CustomerSource customerSource)
		{
			return !(i == customerSource.IntValue);
		}
	
		/// <summary>
		/// Accepts a CustomerSource or a boxed int, so Equals(2) is true for an EmailToIncident
		/// value. Any other type, including a boxed long 2 or the string label, returns false.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is CustomerSource) return IntValue == ((CustomerSource)obj).IntValue;
			else if(obj is int) return IntValue == (int)obj;
			return false;
		}

		public override int GetHashCode() {return base.GetHashCode();}
		
		/// <summary>
		/// Switches on the primary constants only, because an alias as a case label would repeat a
		/// value and C# rejects duplicate case constants. The only valid code with no case is Null,
		/// which gives the empty string.
		/// </summary>
		public override string ToString()
		{
			switch (IntValue)
			{
				case DirectEntry:
					return DirectEntryStringValue;
				case EndUserDesktop:
					return EndUserDesktopStringValue;
				case Email:
					return EmailStringValue;
				case ActiveDirectory:
					return ActiveDirectoryStringValue;
				case LDAP:
					return LDAPStringValue;
				case DominoDirectory:
					return DominoDirectoryStringValue;
				case MicrosoftCRM:
					return MicrosoftCRMStringValue;
				case RelationalDB:
					return RelationalDBStringValue;
				default:
					return NullStringValue;
			}
		}
	}
}
