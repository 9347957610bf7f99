/*
 * Wraps the channel an incident came in through as one int: Null (-1), or DirectEntry (0) through
 * MobileDesktop (4), with alias names for the same values. Values are built only by the implicit
 * int conversion, which validates through the private constructor. They are read back as an int or
 * as a label from ToString.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct IncidentSource
	{
		public const int Null = -1;

		public const int DirectEntry = 0;
		public const int EndUserDesktop = 1;
		public const int Email = 2;
		public const int Schedule = 3;
		public const int MobileDesktop = 4;
		/// <summary>
		/// The names the services and providers also use for the values above.
		/// </summary>
		public const int Unspecified = Null;
		/// <summary>
		/// The three email aliases share the value 2, so a source set as EmailRead cannot later be
		/// told from EmailDiscarded, and each prints as "Email".
		/// </summary>
		public const int EmailRead = Email;
		public const int EmailDiscarded = Email;
		public const int EmailUserDefined = Email;
		/// <summary>
		/// Web equals EndUserDesktop (1) and prints as "End User Desktop".
		/// </summary>
		public const int Web = EndUserDesktop;

		public const string NullStringValue = "";

		public const string DirectEntryStringValue = "Direct Entry";
		public const string EndUserDesktopStringValue = "End User Desktop";
		public const string EmailStringValue = "Email";
		public const string ScheduleStringValue = "Schedule";
		public const string MobileDesktopStringValue = "Mobile Desktop";
        
		/// <summary>
		/// A null box means the struct skipped the constructor. IntValue turns that into -1, so an
		/// unset source equals Null and Unspecified, not DirectEntry (0).
		/// </summary>
		private object value;

		#region constructor

		private IncidentSource(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentSource value.");
		}

		#endregion // constructor

		#region properties

		#region IntValue

		private int IntValue
		{
			get
			{
				if (null == this.value) 
					return -1;
				return (int)this.value;
			}
		}

		#endregion // IntValue

		#endregion // properties

		#region methods

		#region ValueIsValid

        /// <summary>
        /// Passes only -1, 0, 1, 2, 3 and 4; 5 or any other int throws ArgumentOutOfRangeException
        /// from the constructor.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
			if (value == Null
			|| 	value == DirectEntry
			|| 	value == EndUserDesktop
			|| 	value == Email
			|| 	value == Schedule
			|| 	value == MobileDesktop
			)
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		public static implicit
		operator int(IncidentSource incidentSource)
		{return incidentSource.IntValue;}
		/// <summary>
		/// Every int assigned to an IncidentSource goes through this conversion, and so through the
		/// check.
		/// </summary>
		public static implicit
		operator IncidentSource(int i)
		{return new IncidentSource(i);}

		public static implicit
		operator string(IncidentSource incidentSource)
		{return incidentSource.ToString();}

		#endregion // implicit

		#region ==

		public static bool
		operator ==(IncidentSource incidentSourceA, IncidentSource incidentSourceB)
		{return incidentSourceA.IntValue==incidentSourceB.IntValue;}

		public static bool
		operator ==(IncidentSource incidentSource, int i)
		{return incidentSource.IntValue==i;}

		public static bool
		operator ==(int i, IncidentSource incidentSource)
		{return i==incidentSource.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(IncidentSource incidentSourceA, IncidentSource incidentSourceB)
		{return incidentSourceA.IntValue!=incidentSourceB.IntValue;}

		public static bool
		operator !=(IncidentSource incidentSource, int i)
		{return incidentSource.IntValue!=i;}

		public static bool
		operator !=(int i, IncidentSource incidentSource)
		{return i!=incidentSource.IntValue;}

		#endregion // !=

		#region Object overloads

		/// <summary>
		/// Treats a boxed int as comparable, so Equals(2) holds for Email and all its aliases.
		/// </summary>
		public override bool
		Equals(object obj)
		{
			if (obj is IncidentSource)
				return this.IntValue==((IncidentSource)obj).IntValue;
			if (obj is int)
				return this.IntValue==(int)obj;
			return false;
		}

		public override int
		GetHashCode()
		{return base.GetHashCode();}

		public override string
		ToString()
		{
            // Null and the unset default reach the default branch and get the Null label.
            // DirectEntry, though it is 0, has its own label.
            switch (this.IntValue)
            {
                case (DirectEntry):
                    return DirectEntryStringValue;                    
                case (EndUserDesktop):
                    return EndUserDesktopStringValue;                    
                case (Email):
                    return EmailStringValue;
                case (Schedule):
                    return ScheduleStringValue;
                case (MobileDesktop):
                    return MobileDesktopStringValue;
                default:
                    return NullStringValue;
            }
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
