/*
 * Wraps a knowledge article's approval status as one int: Null (-1), or a value from InProgress
 * (1) to Declined (5), plus alias names for the same values. Values arrive through the implicit
 * int conversion, which validates them in the private constructor. They leave as an int or as a
 * label from ToString, and they are exclusive states, not flags.
 */
using System;

namespace Fenvolia.cSupport.Entities
{
	public struct KnowledgeApprovalStatusTypes
	{
		/// <summary>
		/// There is no status 0: the numbering starts at 1, so converting 0 throws rather than
		/// meaning any status.
		/// </summary>
		public const int Null = -1;

		public const int InProgress = 1;
		public const int PendingApproval = 2;
		public const int ApprovedExternal = 3;
		public const int ApprovedInternal = 4;
		public const int Declined = 5;
		/// <summary>
		/// The names the services and providers also use for the values above.
		/// </summary>
		public const int AnyStatus = Null;
		/// <summary>
		/// Approved is ApprovedExternal (3) and prints "Approved External", and InternalUseOnly is
		/// ApprovedInternal (4). AnyStatus is Null (-1) and so prints the Null label.
		/// </summary>
		public const int Approved = ApprovedExternal;
		public const int InternalUseOnly = ApprovedInternal;

		public const string NullStringValue = "";

		public const string InProgressStringValue = "In Progress";
		public const string PendingApprovalStringValue = "Pending Approval";
		public const string ApprovedExternalStringValue = "Approved External";
		public const string ApprovedInternalStringValue = "Approved Internal";
		public const string DeclinedStringValue = "Declined";

		/// <summary>
		/// A null box reads as -1, so an unset KnowledgeApprovalStatusTypes equals Null and
		/// AnyStatus.
		/// </summary>
		private object value;

		#region constructor

		private KnowledgeApprovalStatusTypes(int value)
		{
            if (ValueIsValid(value))
                this.value = value;
            else
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid KnowledgeApprovalStatusTypes value.");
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
        /// Only -1 and 1 to 5 pass; 0, 6 and anything else make the conversion throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static bool ValueIsValid(int value)
        {
			if (value == Null
			|| 	value == InProgress
			|| 	value == PendingApproval
			|| 	value == ApprovedExternal
			|| 	value == ApprovedInternal
			|| 	value == Declined)
				return true;
			return false;
		}

		#endregion // ValueIsValid

		#endregion // methods

		#region operator overloads

		#region implicit

		public static implicit
		operator int(KnowledgeApprovalStatusTypes knowledgeApprovalStatusType)
		{return knowledgeApprovalStatusType.IntValue;}
		/// <summary>
		/// The only route to the private constructor, so each assigned int is checked here.
		/// </summary>
		public static implicit
		operator KnowledgeApprovalStatusTypes(int i)
		{return new KnowledgeApprovalStatusTypes(i);}

		public static implicit
		operator string(KnowledgeApprovalStatusTypes knowledgeApprovalStatusType)
		{return knowledgeApprovalStatusType.ToString();}

		#endregion // implicit

		#region ==

		public static bool
		operator ==(KnowledgeApprovalStatusTypes knowledgeApprovalStatusTypeA, KnowledgeApprovalStatusTypes knowledgeApprovalStatusTypeB)
		{return knowledgeApprovalStatusTypeA.IntValue==knowledgeApprovalStatusTypeB.IntValue;}

		public static bool
		operator ==(KnowledgeApprovalStatusTypes knowledgeApprovalStatusType, int i)
		{return knowledgeApprovalStatusType.IntValue==i;}

		public static bool
		operator ==(int i, KnowledgeApprovalStatusTypes knowledgeApprovalStatusType)
		{return i==knowledgeApprovalStatusType.IntValue;}

		#endregion // ==

		#region !=

		public static bool
		operator !=(KnowledgeApprovalStatusTypes knowledgeApprovalStatusTypeA, KnowledgeApprovalStatusTypes knowledgeApprovalStatusTypeB)
		{return knowledgeApprovalStatusTypeA.IntValue!=knowledgeApprovalStatusTypeB.IntValue;}

		public static bool
		operator !=(KnowledgeApprovalStatusTypes knowledgeApprovalStatusType, int i)
		{return knowledgeApprovalStatusType.IntValue!=i;}

		public static bool
		operator !=(int i, KnowledgeApprovalStatusTypes knowledgeApprovalStatusType)
		{return i!=knowledgeApprovalStatusType.IntValue;}

		#endregion // !=

		#region Object overloads

		public override bool
		Equals(object obj)
		{
			// Matches another status or a boxed int; Equals(3) is true for ApprovedExternal and
			// its alias Approved.
			if (obj is KnowledgeApprovalStatusTypes)
				return this.IntValue==((KnowledgeApprovalStatusTypes)obj).IntValue;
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
			// Case labels use the primary constant names. Every alias repeats one of these values,
			// so adding one as a case would not compile. Null and the unset default reach the
			// default label.
			switch(this.IntValue)
			{
				case InProgress:
					return InProgressStringValue;
				case PendingApproval:
					return PendingApprovalStringValue;
				case ApprovedExternal:
					return ApprovedExternalStringValue;
				case ApprovedInternal:
					return ApprovedInternalStringValue;
				case Declined:
					return DeclinedStringValue;
				default:
					return NullStringValue;
			}
		}

		#endregion // Object overloads

		#endregion // operator overloads
	}
}
