namespace Fenvolia.cSupport.Entities {
    using System;
    using System.Text;

    /// <summary>
    /// NotificationDetails flags.
    /// </summary>
    public struct NotificationDetails {
        /// <summary>
        /// No selection flag.
        /// </summary>
        public const long None = 0L;
        /// <summary>
        /// Iincident Number selection flag.
        /// </summary>
        public const long Number = 1L;
        /// <summary>
        /// Assignee selection flag.
        /// </summary>
        public const long Assignee = 2L;
        /// <summary>
        /// DateTimeOpened selection flag.
        /// </summary>
        public const long DateTimeOpened = 4L;
        /// <summary>
        /// Impact selection flag.
        /// </summary>
        public const long Impact = 8L;
        /// <summary>
        /// Urgency value.
        /// </summary>
        public const long Urgency = 16L;
        /// <summary>
        /// Priority value.
        /// </summary>
        public const long Priority = 32L;
        /// <summary>
        /// Description value.
        /// </summary>
        public const long Description = 64L;
        /// <summary>
        /// Workaound value.
        /// </summary>
        public const long Workaround = 128L;
        /// <summary>
        /// Root Cause value.
        /// </summary>
        public const long RootCause = 256L;
        /// <summary>
        /// Resolution value.
        /// </summary>
        public const long Resolution = 512L;
        /// <summary>
        /// Rep Link selection flag.
        /// </summary>
        public const long RepLink = 1024L;
        /// <summary>
        /// User Link selection flag.
        /// </summary>
        public const long UserLink = 2048L;
        /// <summary>
        /// Customer Details selection flag.
        /// </summary>
        public const long CustomerDetails = 4096L;
        /// <summary>
        /// Reason selection flag.
        /// </summary>
        public const long Reason = 8192L;
        /// <summary>
        /// Results selection flag.
        /// </summary>
        public const long Results = 16384L;
        /// <summary>
        /// ActualImplementationDate selection flag.
        /// </summary>
        public const long ActualImplementationDate = 32768L;
        /// <summary>
        /// RequestNumber selection flag.
        /// </summary>
        public const long RequestNumber = 65536L;
        /// <summary>
        /// Recipient selection flag.
        /// </summary>
        public const long Recipient = 131072L;
        /// <summary>
        /// TotalAmount selection flag.
        /// </summary>
        public const long TotalAmount = 262144L;
        /// <summary>
        /// BillTo selection flag.
        /// </summary>
        public const long BillTo = 524288L;
        /// <summary>
        /// RequestedBy selection flag.
        /// </summary>
        public const long RequestedBy = 1048576L;
        /// <summary>
        /// Vendor selection flag.
        /// </summary>
        public const long Vendor = 2097152L;
        /// <summary>
        /// Contract Name selection flag.
        /// </summary>
        public const long ContractName = 4194304L;
        /// <summary>
        /// Contract For selection flag.
        /// </summary>
        public const long ContractFor = 8388608L;
        /// <summary>
        /// Contract Duration selection flag.
        /// </summary>
        public const long ContractDuration = 16777216L;
        /// <summary>
        /// Contract Previous Duration selection flag.
        /// </summary>
        public const long ContractPreviousDuration = 33554432L;
        /// <summary>
        /// Contract Current Duration selection flag.
        /// </summary>
        public const long ContractCurrentDuration = 67108864L;
        /// <summary>
        /// Contract Used selection flag.
        /// </summary>
        public const long ContractUsed = 134217728L;
        /// <summary>
        /// Contract Comments selection flag.
        /// </summary>
        public const long ContractComments = 268435456L;
        /// <summary>
        /// Contract Incident Details selection flag.
        /// </summary>
        public const long ContractIncidentDetails = 536870912L;
        /// <summary>
        /// Contract Change Details selection flag.
        /// </summary>
        public const long ContractChangeDetails = 1073741824L;
        /// <summary>
        /// Contract Status selection flag. Bit 31, the first past the 31 flags above.
        /// </summary>
        public const long ContractStatus = 2147483648L;

        /// <summary>
        /// The services name the flags above in their own words: each of these is the same bit
        /// under that name. Nothing is the empty selection. Change and problem notifications call
        /// the rep link Link or ViewIncidentLink and the end-user link EUDLink or
        /// ViewAccessibleIssueLink.
        /// </summary>
        public const long Nothing = None;
        public const long ChangeNumber = Number;
        public const long Link = RepLink;
        public const long EUDLink = UserLink;
        public const long LongDescription = Description;
        public const long WorkAround = Workaround;
        public const long ViewIncidentLink = RepLink;
        public const long ViewAccessibleIssueLink = UserLink;

        /// <summary>
        /// Purchase notifications: OpenedBy is the date/time opened, ShortDescription the
        /// description, AllowedSectionLink the rep's link and AllowedWithRecipient the end user's.
        /// </summary>
        public const long PurchaseNumber = RequestNumber;
        public const long OpenedBy = DateTimeOpened;
        public const long Requester = RequestedBy;
        public const long BillToAccount = BillTo;
        public const long Total = TotalAmount;
        public const long ShortDescription = Description;
        public const long AllowedSectionLink = RepLink;
        public const long AllowedWithRecipient = UserLink;

        /// <summary>
        /// Sets of purchase flags, not flags of their own. PurchaseRequest is the whole request
        /// with the rep's link; the customer's mail swaps that link for AllowedWithRecipient.
        /// WorkHistNotification is the short set for history and approval mail to reps, and
        /// WorkHistNotificationWithRecipient the same with the end user's link for customers;
        /// AndTel adds the total, as the reps' approval reminder does.
        /// </summary>
        public const long PurchaseRequest = RequestNumber | RequestedBy | Recipient | BillTo | TotalAmount | Vendor | Description | RepLink;
        public const long WorkHistNotification = RequestNumber | RequestedBy | Recipient | Description | RepLink;
        public const long WorkHistNotificationWithRecipient = (WorkHistNotification & ~RepLink) | UserLink;
        public const long WorkHistNotificationWithRecipientAndTel = WorkHistNotificationWithRecipient | TotalAmount;

        /// <summary>
        /// Service contract notifications: the contract is "for" its assets and customers, its
        /// history is what has been used, and the incident and change blocks are the contract's
        /// incident and change details.
        /// </summary>
        public const long ContractNumber = Number;
        public const long ContractDateAndTimeCreated = DateTimeOpened;
        public const long ContractAssetsAndCustomers = ContractFor;
        public const long ContractHistory = ContractUsed;
        public const long ContractUrlForRep = RepLink;
        public const long ContractUrlForCust = UserLink;
        public const long IncidentCustomerDetails = CustomerDetails;
        public const long IncidentDescription = ContractIncidentDetails;
        public const long ChangeCustomerDetails = ContractChangeDetails;


        /// <summary>
        /// Display string for when no Notification Type are selected.
        /// </summary>
        public const string NoneStringValue = "";
        /// <summary>
        /// Text string for Number selection flag.
        /// </summary>
        public const string NumberStringValue = "Number";
        /// <summary>
        /// Text string for Assignee flag.
        /// </summary>
        public const string AssigneeStringValue = "Assignee";
        /// <summary>
        /// Text string for DateTimeOpened flag.
        /// </summary>
        public const string DateTimeOpenedStringValue = "DateTimeOpened";
        /// <summary>
        /// Text string for Impact flag.
        /// </summary>
        public const string ImpactStringValue = "Impact";
        /// <summary>
        /// Text string for Urgency flag.
        /// </summary>
        public const string UrgencyStringValue = "Urgency";
        /// <summary>
        /// Text string for Priority flag.
        /// </summary>
        public const string PriorityStringValue = "Priority";
        /// <summary>
        /// Text string for Description flag.
        /// </summary>
        public const string DescriptionStringValue = "Description";
        /// <summary>
        /// Text string for Workaround flag.
        /// </summary>
        public const string WorkaroundStringValue = "Workaround";
        /// <summary>
        /// Text string for Root Cause flag.
        /// </summary>
        public const string RootCauseStringValue = "RootCause";
        /// <summary>
        /// Text string for Resolution flag.
        /// </summary>
        public const string ResolutionStringValue = "Resolution";
        /// <summary>
        /// Text string for Rep Link flag.
        /// </summary>
        public const string RepLinkStringValue = "RepLink";
        /// <summary>
        /// Text string for User Link flag.
        /// </summary>
        public const string UserLinkStringValue = "UserLink";
        /// <summary>
        /// Text string for Customer Details flag.
        /// </summary>
        public const string CustomerDetailsStringValue = "CustomerDetails";
        /// <summary>
        /// Text string for Reason flag.
        /// </summary>
        public const string ReasonStringValue = "Reason";
        /// <summary>
        /// Text string for Results flag.
        /// </summary>
        public const string ResultsStringValue = "Results";
        /// <summary>
        /// Text string for ActualImplementationDate flag.
        /// </summary>
        public const string ActualImplementationDateStringValue = "ActualImplementationDate";
        /// <summary>
        /// Text string for RequestNumber flag.
        /// </summary>
        public const string RequestNumberStringValue = "RequestNumber";
        /// <summary>
        /// Text string for Recipient flag.
        /// </summary>
        public const string RecipientStringValue = "Recipient";
        /// <summary>
        /// Text string for TotalAmount flag.
        /// </summary>
        public const string TotalAmountStringValue = "TotalAmount";
        /// <summary>
        /// Text string for BillTo flag.
        /// </summary>
        public const string BillToStringValue = "BillTo";

        /// <summary>
        /// Text string for RequestedBy flag.
        /// </summary>
        public const string RequestedByStringValue = "RequestedBy";

        /// <summary>
        /// Text string for Vendor flag.
        /// </summary>
        public const string VendorStringValue = "Vendor";
        /// <summary>
        /// Text string for Contract Name flag.
        /// </summary>
        public const string ContractNameStringValue = "Contract Name";
        /// <summary>
        /// Text string for Contract For flag.
        /// </summary>
        public const string ContractForStringValue = "Contract For";
        /// <summary>
        /// Text string for Contract Duration flag.
        /// </summary>
        public const string ContractDurationStringValue = "Contract Duration";
        /// <summary>
        /// Text string for Contract Previous Duration flag.
        /// </summary>
        public const string ContractPreviousDurationStringValue = "Contract Previous Duration";
        /// <summary>
        /// Text string for Contract Current Duration flag.
        /// </summary>
        public const string ContractCurrentDurationStringValue = "Contract Current Duration";
        /// <summary>
        /// Text string for Contract Used flag.
        /// </summary>
        public const string ContractUsedStringValue = "Contract Used";
        /// <summary>
        /// Text string for Contract Comments flag.
        /// </summary>
        public const string ContractCommentsStringValue = "Contract Comments";
        /// <summary>
        /// Text string for Contract Incident Details flag.
        /// </summary>
        public const string ContractIncidentDetailsStringValue = "Contract Incident Details";
        /// <summary>
        /// Text string for Contract Change Details flag.
        /// </summary>
        public const string ContractChangeDetailsStringValue = "Contract Change Details";
        /// <summary>
        /// Text string for Contract Status flag.
        /// </summary>
        public const string ContractStatusStringValue = "Contract Status";


        /// <summary>
        /// Underlying value of flags.
        /// </summary>
        private Object value;

        /// <summary>
        /// Underlying value of flags as an long.
        /// </summary>
        private long IntValue {
            get {
                // A default instance has a null field and reads as 0, so it behaves like None in
                // conversions, comparisons and text.
                if (this.value == null) {
                    return 0L;
                }
                // The field only ever holds a boxed long written by the constructor. Unboxing
                // requires exactly this type, and the constructor's long parameter guarantees it.
                return (long)this.value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the NotificationDetails struct.
        /// </summary>
        /// <param name="value">Inital flags value.</param>
        private NotificationDetails(long value) {
            // The constructor is private, so every non-default instance passes this check.
            if (ValueIsValid(value)) {
                this.value = value;
            }
            else {
                // The exception is raised at the point of conversion and carries the rejected
                // value.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid NotificationDetails value.");
            }
        }

        /// <summary>
        /// Checks if the given value is valid.
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <returns>True if it is valid, false if not.</returns>
        private static Boolean ValueIsValid(long value) {
            // Valid values are 0 and every positive value below 4294967296, which is 2 to the
            // 32nd. These are the combinations of the 32 flags, from Number at bit 0 to
            // ContractStatus at bit 31. All flags together sum to 4294967295. Negative
            // values and any value with bit 32 or higher are rejected, even though a long could
            // hold them.
            if ((value == None) || (((value > None) && (value < 4294967296L)))) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Performs an implicit conversion from NotificationDetails to long.
        /// </summary>
        /// <param name="notificationDetail">The NotificationDetails to convert.</param>
        /// <returns>The long value.</returns>
        public static implicit operator long(NotificationDetails notificationDetail) {
            // A default instance converts to 0L.
            return notificationDetail.IntValue;
        }

        /// <summary>
        /// Performs an implicit conversion from System.Int64 to NotificationDetails.
        /// </summary>
        /// <param name="i">Flags value.</param>
        /// <returns>The NotificationDetails.</returns>
        public static implicit operator NotificationDetails(long i) {
            // This is the only route to a non-default instance. An int operand widens to long
            // first, so both int and long inputs are checked against the same range. Out-of-range
            // input throws ArgumentOutOfRangeException at the assignment.
            return new NotificationDetails(i);
        }

        /// <summary>
        /// Performs an implicit conversion from NotificationDetails to string.
        /// </summary>
        /// <param name="notificationDetail">The NotificationDetails to convert.</param>
        /// <returns>The string representation.</returns>
        public static implicit operator string(NotificationDetails notificationDetail) {
            // The text comes from ToString, so a combined value becomes a comma-separated list and
            // None becomes an empty string.
            return notificationDetail.ToString();
        }

        /// <summary>
        /// Checks for equality between two NotificationDetails.
        /// </summary>
        /// <param name="notificationDetailA">The left operand.</param>
        /// <param name="notificationDetailB">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(NotificationDetails notificationDetailA, NotificationDetails notificationDetailB) {
            // Only the numeric values are compared, so a default instance equals one converted
            // from 0.
            return notificationDetailA.IntValue == notificationDetailB.IntValue;
        }

        /// <summary>
        /// Checks for equality between a NotificationDetails and a system long.
        /// </summary>
        /// <param name="notificationDetail">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(NotificationDetails notificationDetail, long i) {
            // Any long may be compared, including values the constructor would reject; such a
            // comparison is simply false.
            return notificationDetail.IntValue == i;
        }

        /// <summary>
        /// Checks for equality between a system long and a NotificationDetails.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="notificationDetail">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(long i, NotificationDetails notificationDetail) {
            return i == notificationDetail.IntValue;
        }

        /// <summary>
        /// Checks for inequality between two NotificationDetails.
        /// </summary>
        /// <param name="notificationDetailA">The left operand.</param>
        /// <param name="notificationDetailB">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(NotificationDetails notificationDetailA, NotificationDetails notificationDetailB) {
            // This is the negation of the same numeric comparison that == uses, so the two
            // operators never agree on the same pair of operands.
            return !(notificationDetailA.IntValue == notificationDetailB.IntValue);
        }

        /// <summary>
        /// Checks for inequality between a NotificationDetails and a system long.
        /// </summary>
        /// <param name="notificationDetail">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(NotificationDetails notificationDetail, long i) {
            return !(notificationDetail.IntValue == i);
        }

        /// <summary>
        /// Checks for inequality between a system long and a NotificationDetails.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="notificationDetail">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(long i, NotificationDetails notificationDetail) {
            return !(i == notificationDetail.IntValue);
        }

        /// <summary>
        /// Ands two NotificationDetails together.
        /// </summary>
        /// <param name="notificationDetailA">The left operand.</param>
        /// <param name="notificationDetailB">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator &(NotificationDetails notificationDetailA, NotificationDetails notificationDetailB) {
            // The result is a plain long, not this type. ANDing two valid values can only clear
            // bits, so converting it back never throws. For example, (Number | Impact) & Impact is
            // 9 & 8 = 8.
            return notificationDetailA.IntValue & notificationDetailB.IntValue;
        }

        /// <summary>
        /// Ands a NotificationDetails and a System.Int64.
        /// </summary>
        /// <param name="notificationDetail">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator &(NotificationDetails notificationDetail, long i) {
            // The long operand is not range-checked. AND keeps only bits already set in this
            // value, so the result still converts back without throwing.
            return notificationDetail.IntValue & i;
        }

        /// <summary>
        /// Ands a System.Int64 and a NotificationDetails.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="notificationDetail">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator &(long i, NotificationDetails notificationDetail) {
            // This gives the same result as the overload with the operands swapped, because AND is
            // symmetric.
            return i & notificationDetail.IntValue;
        }

        /// <summary>
        /// Ors two NotificationDetails together.
        /// </summary>
        /// <param name="notificationDetailA">The left operand.</param>
        /// <param name="notificationDetailB">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator |(NotificationDetails notificationDetailA, NotificationDetails notificationDetailB) {
            // The result is a plain long. ORing two valid values stays below 2147483648, so
            // converting it back does not throw. For example, Number | Assignee is 1 | 2 = 3,
            // which ToString shows as "Number, Assignee".
            return notificationDetailA.IntValue | notificationDetailB.IntValue;
        }

        /// <summary>
        /// Ors a NotificationDetails and a System.Int64.
        /// </summary>
        /// <param name="notificationDetail">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator |(NotificationDetails notificationDetail, long i) {
            // The long operand is not range-checked, so the result can carry bit 31 or higher.
            // Converting such a result back to this type throws ArgumentOutOfRangeException.
            return notificationDetail.IntValue | i;
        }

        /// <summary>
        /// Ors a System.Int64 and a NotificationDetails.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="notificationDetail">The right operand.</param>
        /// <returns>The resulting System.Int64.</returns>
        public static long operator |(long i, NotificationDetails notificationDetail) {
            // This behaves like the overload above. The result is only checked if it is converted
            // back to this type.
            return i | notificationDetail.IntValue;
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare to the current instance.</param>
        /// <returns>True if the specified object is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj) {
            // This accepts a boxed instance of this type or a boxed long. A boxed int returns
            // false even when the number matches; for example, Equals(3) is false for a value of
            // 3, while Equals(3L) is true.
            if (obj is NotificationDetails) {
                return this.IntValue == ((NotificationDetails)obj).IntValue;
            }
            else if (obj is long) {
                // The cast cannot fail here because the is-check above matched a boxed long
                // exactly.
                return this.IntValue == (long)obj;
            }

            // A null argument or any other type ends here as not equal.
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a String that represents the current System.Int64.
        /// </summary>
        /// <returns>A String that represents the current System.Int64.</returns>
        public override string ToString() {
            // Single flags and None are matched exactly, so each of them yields one name with no
            // separator. A long switch is needed because the constants are long.
            switch (this.IntValue) {
                case Number:
                    return NumberStringValue;
                case Assignee:
                    return AssigneeStringValue;
                case DateTimeOpened:
                    return DateTimeOpenedStringValue;
                case Impact:
                    return ImpactStringValue;
                case Urgency:
                    return UrgencyStringValue;
                case Priority:
                    return PriorityStringValue;
                case Description:
                    return DescriptionStringValue;
                case Workaround:
                    return WorkaroundStringValue;
                case RootCause:
                    return RootCauseStringValue;
                case Resolution:
                    return ResolutionStringValue;
                case RepLink:
                    return RepLinkStringValue;
                case UserLink:
                    return UserLinkStringValue;
                case CustomerDetails:
                    return CustomerDetailsStringValue;
                case Reason:
                    return ReasonStringValue;
                case Results:
                    return ResultsStringValue;
                case ActualImplementationDate:
                    return ActualImplementationDateStringValue;
                case RequestNumber:
                    return RequestNumberStringValue;
                case Recipient:
                    return RecipientStringValue;
                case TotalAmount:
                    return TotalAmountStringValue;
                case BillTo:
                    return BillToStringValue;
                case RequestedBy:
                    return RequestedByStringValue;
                case Vendor:
                    return "Vendor";
                case ContractName:
                    return ContractNameStringValue;
                case ContractFor:
                    return ContractForStringValue;
                case ContractDuration:
                    return ContractDurationStringValue;
                case ContractPreviousDuration:
                    return ContractPreviousDurationStringValue;
                case ContractCurrentDuration:
                    return ContractCurrentDurationStringValue;
                case ContractUsed:
                    return ContractUsedStringValue;
                case ContractComments:
                    return ContractCommentsStringValue;
                case ContractIncidentDetails:
                    return ContractIncidentDetailsStringValue;
                case ContractChangeDetails:
                    return ContractChangeDetailsStringValue;
                case ContractStatus:
                    return ContractStatusStringValue;
                case None:
                    // An all-clear value yields String.Empty, the same text NoneStringValue holds.
                    return String.Empty;
                default:
                    // Only values with two or more bits set reach this branch. Names are appended
                    // in ascending bit order, whatever order the flags were combined in. For
                    // example, Number | Priority | ContractUsed is 1 + 32 + 134217728 = 134217761,
                    // which gives "Number, Priority, Contract Used".
                    StringBuilder result = new StringBuilder();

                    // The greater-than-zero test works for every flag because all of them, up to
                    // bit 31, are positive longs.
                    if ((this.IntValue & Number) > 0L) {
                        // A separator goes only before the second and later names, so the text
                        // never starts or ends with ", ".
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(NumberStringValue);
                    }

                    if ((this.IntValue & Assignee) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(AssigneeStringValue);
                    }

                    if ((this.IntValue & DateTimeOpened) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(DateTimeOpenedStringValue);
                    }

                    if ((this.IntValue & Impact) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ImpactStringValue);
                    }

                    if ((this.IntValue & Urgency) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(UrgencyStringValue);
                    }

                    if ((this.IntValue & Priority) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(PriorityStringValue);
                    }

                    if ((this.IntValue & Description) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(DescriptionStringValue);
                    }

                    if ((this.IntValue & Workaround) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(WorkaroundStringValue);
                    }

                    if ((this.IntValue & RootCause) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(RootCauseStringValue);
                    }

                    if ((this.IntValue & Resolution) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ResolutionStringValue);
                    }

                    if ((this.IntValue & RepLink) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(RepLinkStringValue);
                    }

                    if ((this.IntValue & UserLink) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(UserLinkStringValue);
                    }

                    if ((this.IntValue & CustomerDetails) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(CustomerDetailsStringValue);
                    }

                    if ((this.IntValue & Reason) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ReasonStringValue);
                    }

                    if ((this.IntValue & Results) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ResultsStringValue);
                    }

                    if ((this.IntValue & ActualImplementationDate) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ActualImplementationDateStringValue);
                    }

                    if ((this.IntValue & RequestNumber) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(RequestNumberStringValue);
                    }

                    if ((this.IntValue & Recipient) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(RecipientStringValue);
                    }

                    if ((this.IntValue & TotalAmount) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TotalAmountStringValue);
                    }

                    if ((this.IntValue & BillTo) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(BillToStringValue);
                    }

                    if ((this.IntValue & RequestedBy) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(RequestedByStringValue);
                    }

                    if ((this.IntValue & Vendor) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(VendorStringValue);
                    }


                    if ((this.IntValue & ContractName) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractNameStringValue);
                    }

                    if ((this.IntValue & ContractFor) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractForStringValue);
                    }

                    if ((this.IntValue & ContractDuration) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractDurationStringValue);
                    }

                    if ((this.IntValue & ContractPreviousDuration) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractPreviousDurationStringValue);
                    }

                    if ((this.IntValue & ContractCurrentDuration) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractCurrentDurationStringValue);
                    }

                    if ((this.IntValue & ContractUsed) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractUsedStringValue);
                    }

                    if ((this.IntValue & ContractComments) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractCommentsStringValue);
                    }

                    if ((this.IntValue & ContractIncidentDetails) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractIncidentDetailsStringValue);
                    }

                    if ((this.IntValue & ContractChangeDetails) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractChangeDetailsStringValue);
                    }

                    if ((this.IntValue & ContractStatus) > 0L) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ContractStatusStringValue);
                    }

                    // This never returns an empty string. The constructor rejects bits above 31,
                    // so every set bit that reaches this branch has a matching block above.
                    return result.ToString();
            }
        }
    }
}
