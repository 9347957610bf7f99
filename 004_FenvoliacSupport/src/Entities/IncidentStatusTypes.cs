/*
 * Wraps a set of incident statuses as an int bit mask of five flags, Open (0x1) to Scheduled
 * (0x10), with many alias names folded onto those same bits. A mask can therefore hold several
 * statuses at once, for example as a filter. The implicit int conversion validates a mask through
 * the private constructor, and & and | combine masks and return plain ints. ToString names a
 * single status directly and lists the statuses of a combined mask, separated by commas.
 */
using System;
using System.Text;

namespace Fenvolia.cSupport.Entities
{
	public struct IncidentStatusTypes
	{
		public const int None = 0x0000000;
		public const int Open = 0x0000001;
		public const int Closed = 0x0000002;
		public const int Suspended = 0x0000004;
		public const int Reopened = 0x0000008;
		public const int Scheduled = 0x0000010;
		/// <summary>
		/// The names the services and providers also use for the statuses above; each is the same
		/// bit, not a new one.
		/// </summary>
		public const int Active = Open;
		/// <summary>
		/// Aliases collapse onto five bits, so distinct names become the same status. Waiting,
		/// Resolved, Assigned and PendingVendor are all Reopened (0x8) and print as "Reopened",
		/// while PendingCustomer, Total, Removed and Unassigned all print as "Scheduled".
		/// </summary>
		public const int InProgress = Open;
		public const int Assigned = Reopened;
		public const int Complete = Closed;
		public const int Pending = Suspended;
		public const int OnHold = Suspended;
		public const int Evaluation = Suspended;
		public const int Waiting = Reopened;
		public const int Resolved = Reopened;
		public const int PendingVendor = Reopened;
		public const int PendingCustomer = Scheduled;
		public const int Total = Scheduled;
		public const int Removed = Scheduled;
		public const int Unassigned = Scheduled;
		/// <summary>
		/// The empty mask, as in the other flag types; OR-ing it into a filter adds no status.
		/// </summary>
		public const int Invalid = None;

		public const string NoneStringValue = "";
		public const string OpenStringValue = "Open";
		public const string ClosedStringValue = "Closed";
		public const string SuspendedStringValue = "Suspended";
		public const string ReopenedStringValue = "Reopened";
		public const string ScheduledStringValue = "Scheduled";

		/// <summary>
		/// Null until the constructor runs. IntValue reads that as 0, so an unset value is the
		/// empty mask None, unlike the single-value types here that read -1.
		/// </summary>
		private object value;

		#region constructor

		private IncidentStatusTypes(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid IncidentStatusTypes value.");
		}

		#endregion // constructor

		#region properties

		#region IntValue

		private int IntValue
		{
			get
			{
				if (null == this.value)
					return 0;
				return (int)this.value;
			}
		}

		#endregion // IntValue

		#endregion // properties

		#region methods

		#region ValueIsValid

		/// <summary>
		/// Accepts 0 through 0x1F, every combination of the five flags; 0x20 or any negative int
		/// fails. A sixth status bit would also need this bound raised.
		/// </summary>
		private static bool ValueIsValid(int value)
		{
			if (value == 0
			|| 	(value > 0 && value < 0x20))
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		public static implicit
		operator int(IncidentStatusTypes incidentStatusType)
		{return incidentStatusType.IntValue;}

		/// <summary>
		/// Runs the range check, so assigning Open | Closed (3) works, while 32 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static implicit
		operator IncidentStatusTypes(int i)
		{return new IncidentStatusTypes(i);}

		public static implicit
		operator string(IncidentStatusTypes incidentStatusType)
		{return incidentStatusType.ToString();}

		#endregion // implicit

		#region ==

		public static bool
		operator ==(IncidentStatusTypes incidentStatusTypeA, IncidentStatusTypes incidentStatusTypeB)
		{return incidentStatusTypeA.IntValue==incidentStatusTypeB.IntValue;}

		public static bool
		operator ==(IncidentStatusTypes incidentStatusType, int i)
		{return incidentStatusType.IntValue==i;}

		public static bool
		operator ==(int i, IncidentStatusTypes incidentStatusType)
		{return i==incidentStatusType.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(IncidentStatusTypes incidentStatusTypeA, IncidentStatusTypes incidentStatusTypeB)
		{return incidentStatusTypeA.IntValue!=incidentStatusTypeB.IntValue;}

		public static bool
		operator !=(IncidentStatusTypes incidentStatusType, int i)
		{return incidentStatusType.IntValue!=i;}

		public static bool
		operator !=(int i, IncidentStatusTypes incidentStatusType)
		{return i!=incidentStatusType.IntValue;}

		#endregion // !=

		#region &

		/// <summary>
		/// Returns an int. Since IntValue is never negative, (statuses &amp; Open) &gt; 0 is a
		/// sound membership test.
		/// </summary>
		public static int
		operator &(IncidentStatusTypes incidentStatusTypeA, IncidentStatusTypes incidentStatusTypeB)
		{return incidentStatusTypeA.IntValue&incidentStatusTypeB.IntValue;}

		public static int
		operator &(IncidentStatusTypes incidentStatusType, int i)
		{return incidentStatusType.IntValue&i;}
		public static int
		operator &(int i, IncidentStatusTypes incidentStatusType)
		{return i&incidentStatusType.IntValue;}

		#endregion // &

		#region |

		/// <summary>
		/// The union is an int too, and storing it back into the struct converts and checks it
		/// again.
		/// </summary>
		public static int
		operator |(IncidentStatusTypes incidentStatusTypeA, IncidentStatusTypes incidentStatusTypeB)
		{return incidentStatusTypeA.IntValue|incidentStatusTypeB.IntValue;}

		public static int
		operator |(IncidentStatusTypes incidentStatusType, int i)
		{return incidentStatusType.IntValue|i;}

		public static int
		operator |(int i, IncidentStatusTypes incidentStatusType)
		{return i|incidentStatusType.IntValue;}

		#endregion // |

		#region Object overloads

		public override bool
		Equals(object obj)
		{
			if (obj is IncidentStatusTypes)
				return this.IntValue==((IncidentStatusTypes)obj).IntValue;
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
			// The five single flags and None are exact matches. Any other valid mask has two or
			// more bits set and goes to the default branch.
			switch (this.IntValue)
			{
				case (Open):
					return OpenStringValue;
				case (Closed):
					return ClosedStringValue;
				case (Suspended):
					return SuspendedStringValue;
				case (Reopened):
					return ReopenedStringValue;
				case (Scheduled):
					return ScheduledStringValue;
				case (None):
					return NoneStringValue;
				default:
					// Builds the list in bit order, whatever order the flags were OR-ed in: 0x12
					// (Closed | Scheduled) gives "Closed, Scheduled".
					StringBuilder sb = new StringBuilder();
					if ((this.IntValue & Open) > 0)
					{
						// The comma goes in only once a label is already present, so the first
						// label has none before it.
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(OpenStringValue);
					}
					if ((this.IntValue & Closed) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(ClosedStringValue);
					}
					if ((this.IntValue & Suspended) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(SuspendedStringValue);
					}
					if ((this.IntValue & Reopened) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(ReopenedStringValue);
					}
					if ((this.IntValue & Scheduled) > 0)
					{
						if (sb.Length > 0)
							sb.Append(", ");
						sb.Append(ScheduledStringValue);
					}
					return sb.ToString();
			}
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
