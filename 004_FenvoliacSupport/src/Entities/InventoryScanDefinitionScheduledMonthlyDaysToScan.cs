namespace Fenvolia.cSupport.Entities {
    using System;
    using System.Text;

    /// <summary>
    /// InventoryScanDefinition.ScheduledMonthlyDaysToScan flags.
    /// </summary>
    public struct InventoryScanDefinitionScheduledMonthlyDaysToScan {
        /// <summary>
        /// No selection flag.
        /// </summary>
        public const int None = 0;
        /// <summary>
        /// First day selection flag.
        /// </summary>
        public const int First = 1;
        /// <summary>
        /// Second day selection flag.
        /// </summary>
        public const int Second = 2;
        /// <summary>
        /// Third day selection flag.
        /// </summary>
        public const int Third = 4;
        /// <summary>
        /// Fourth day selection flag.
        /// </summary>
        public const int Fourth = 8;
        /// <summary>
        /// Fifth day selection flag.
        /// </summary>
        public const int Fifth = 16;
        /// <summary>
        /// Sixth day selection flag.
        /// </summary>
        public const int Sixth = 32;
        /// <summary>
        /// Seventh day selection flag.
        /// </summary>
        public const int Seventh = 64;
        /// <summary>
        /// Eighth day selection flag.
        /// </summary>
        public const int Eighth = 128;
        /// <summary>
        /// Ninth day selection flag.
        /// </summary>
        public const int Ninth = 256;
        /// <summary>
        /// Tenth day selection flag.
        /// </summary>
        public const int Tenth = 512;
        /// <summary>
        /// Eleventh day selection flag.
        /// </summary>
        public const int Eleventh = 1024;
        /// <summary>
        /// Twelfth day selection flag.
        /// </summary>
        public const int Twelfth = 2048;
        /// <summary>
        /// Thirteenth day selection flag.
        /// </summary>
        public const int Thirteenth = 4096;
        /// <summary>
        /// Fourteenth day selection flag.
        /// </summary>
        public const int Fourteenth = 8192;
        /// <summary>
        /// Fifteenth day selection flag.
        /// </summary>
        public const int Fifteenth = 16384;
        /// <summary>
        /// Sixtenth day selection flag.
        /// </summary>
        public const int Sixteenth = 32768;
        /// <summary>
        /// Seventeenth day selection flag.
        /// </summary>
        public const int Seventeenth = 65536;
        /// <summary>
        /// Eighteenth day selection flag.
        /// </summary>
        public const int Eighteenth = 131072;
        /// <summary>
        /// Nineteenth day selection flag.
        /// </summary>
        public const int Nineteenth = 262144;
        /// <summary>
        /// Twentieth day selection flag.
        /// </summary>
        public const int Twentieth = 524288;
        /// <summary>
        /// Twenty First day selection flag.
        /// </summary>
        public const int TwentyFirst = 1048576;
        /// <summary>
        /// Twenty Second day selection flag.
        /// </summary>
        public const int TwentySecond = 2097152;
        /// <summary>
        /// Twenty Third day selection flag.
        /// </summary>
        public const int TwentyThird = 4194304;
        /// <summary>
        /// Twenty Fourth day selection flag.
        /// </summary>
        public const int TwentyFourth = 8388608;
        /// <summary>
        /// Twenty Fifth day selection flag.
        /// </summary>
        public const int TwentyFifth = 16777216;
        /// <summary>
        /// Twenty Sixth day selection flag.
        /// </summary>
        public const int TwentySixth = 33554432;
        /// <summary>
        /// Twenty Seventh day selection flag.
        /// </summary>
        public const int TwentySeventh = 67108864;
        /// <summary>
        /// Twenty Eighth day selection flag.
        /// </summary>
        public const int TwentyEighth = 134217728;
        /// <summary>
        /// Last day of month flag.
        /// </summary>
        public const int LastDayofMonth = 268435456;
        /// <summary>
        /// The name the scan definition also uses for the last day of the month.
        /// </summary>
        public const int LAST = LastDayofMonth;

        /// <summary>
        /// Display string for when no days are selected.
        /// </summary>
        public const string NoneStringValue = "";
        /// <summary>
        /// Text string for First day selection flag.
        /// </summary>
        public const string FirstStringValue = "First";
        /// <summary>
        /// Text string for Second day selection flag.
        /// </summary>
        public const string SecondStringValue = "Second";
        /// <summary>
        /// Text string for Third day selection flag.
        /// </summary>
        public const string ThirdStringValue = "Third";
        /// <summary>
        /// Text string for Fourth day selection flag.
        /// </summary>
        public const string FourthStringValue = "Fourth";
        /// <summary>
        /// Text string for Fifth day selection flag.
        /// </summary>
        public const string FifthStringValue = "Fifth";
        /// <summary>
        /// Text string for Sixth day selection flag.
        /// </summary>
        public const string SixthStringValue = "Sixth";
        /// <summary>
        /// Text string for Seventh day selection flag.
        /// </summary>
        public const string SeventhStringValue = "Seventh";
        /// <summary>
        /// Text string for Eighth day selection flag.
        /// </summary>
        public const string EighthStringValue = "Eighth";
        /// <summary>
        /// Text string for Ninth day selection flag.
        /// </summary>
        public const string NinthStringValue = "Ninth";
        /// <summary>
        /// Text string for Tenth day selection flag.
        /// </summary>
        public const string TenthStringValue = "Tenth";
        /// <summary>
        /// Text string for Eleventh day selection flag.
        /// </summary>
        public const string EleventhStringValue = "Eleventh";
        /// <summary>
        /// Text string for Twelfth day selection flag.
        /// </summary>
        public const string TwelfthStringValue = "Twelfth";
        /// <summary>
        /// Text string for Thirteenth day selection flag.
        /// </summary>
        public const string ThirteenthStringValue = "Thirteenth";
        /// <summary>
        /// Text string for Fourteenth day selection flag.
        /// </summary>
        public const string FourteenthStringValue = "Fourteenth";
        /// <summary>
        /// Text string for Fifteenth day selection flag.
        /// </summary>
        public const string FifteenthStringValue = "Fifteenth";
        /// <summary>
        /// Sixteenth day selection flag.
        /// </summary>
        public const string SixteenthStringValue = "Sixteenth";
        /// <summary>
        /// Text string for Seventeenth day selection flag.
        /// </summary>
        public const string SeventeenthStringValue = "Seventeenth";
        /// <summary>
        /// Text string for Eighteenth day selection flag.
        /// </summary>
        public const string EighteenthStringValue = "Eighteenth";
        /// <summary>
        /// Text string for Nineteenth day selection flag.
        /// </summary>
        public const string NineteenthStringValue = "Nineteenth";
        /// <summary>
        /// Text string for Twentieth day selection flag.
        /// </summary>
        public const string TwentiethStringValue = "Twentieth";
        /// <summary>
        /// Text string for Twenty First day selection flag.
        /// </summary>
        public const string TwentyFirstStringValue = "Twenty First";
        /// <summary>
        /// Text string for Twenty Second day selection flag.
        /// </summary>
        public const string TwentySecondStringValue = "Twenty Second";
        /// <summary>
        /// Text string for Twenty Third day selection flag.
        /// </summary>
        public const string TwentyThirdStringValue = "Twenty Third";
        /// <summary>
        /// Text string for Twenty Fourth day selection flag.
        /// </summary>
        public const string TwentyFourthStringValue = "Twenty Fourth";
        /// <summary>
        /// Text string for Twenty Fifth day selection flag.
        /// </summary>
        public const string TwentyFifthStringValue = "Twenty Fifth";
        /// <summary>
        /// Text string for Twenty Sixth day selection flag.
        /// </summary>
        public const string TwentySixthStringValue = "Twenty Sixth";
        /// <summary>
        /// Text string for Twenty Seventh day selection flag.
        /// </summary>
        public const string TwentySeventhStringValue = "Twenty Seventh";
        /// <summary>
        /// Text string for Twenty Eighth day selection flag.
        /// </summary>
        public const string TwentyEighthStringValue = "Twenty Eighth";
        /// <summary>
        /// Text string for Last Day of Month day selection flag.
        /// </summary>
        public const string LastDayofMonthStringValue = "Last Day of Month";

        /// <summary>
        /// Underlying value of InventoryScanDefinitionScheduledMonthlyDaysToScan flags.
        /// </summary>
        private Object value;

        /// <summary>
        /// Underlying value of InventoryScanDefinitionScheduledMonthlyDaysToScan flags as an int.
        /// </summary>
        private int IntValue {
            get {
                // In a default instance, such as a new struct or a fresh array element, the field
                // is null. Reading it as 0 makes such an instance behave exactly like None in
                // conversions, comparisons and text.
                if (this.value == null) {
                    return 0;
                }
                // The constructor is the only writer, so the field only ever holds a boxed int,
                // and this cast is the matching unboxing type.
                return (int)this.value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the InventoryScanDefinitionScheduledMonthlyDaysToScan struct.
        /// </summary>
        /// <param name="value">Inital flags value.</param>
        private InventoryScanDefinitionScheduledMonthlyDaysToScan(int value) {
            // The constructor is private and the conversion from int is its only caller. Every
            // non-default instance therefore passes through this range check.
            if (ValueIsValid(value)) {
                this.value = value;
            }
            else {
                // The exception is raised at the point of assignment or conversion, not later when
                // the value is read. The offending value is carried in the exception.
                throw new ArgumentOutOfRangeException("value", value, "The specified value is not a valid InventoryScanDefinitionScheduledMonthlyDaysToScan value.");
            }
        }

        /// <summary>
        /// Checks if the given value is valid.
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <returns>True if it is valid, false if not.</returns>
        private static Boolean ValueIsValid(int value) {
            // Valid values are 0 and every positive value below 536870912, which is 2 to the 29th.
            // That is exactly the set of combinations of the 29 flags, from First at bit 0 to
            // LastDayofMonth at bit 28. All flags together sum to 536870911, the largest accepted
            // value. Negative values and anything with bit 29 or higher are rejected; 536870912
            // itself is the smallest such value.
            if ((value == None) || (((value > None) && (value < 536870912)))) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Performs an implicit conversion from InventoryScanDefinitionScheduledMonthlyDaysToScan to int.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The InventoryScanDefinitionScheduledMonthlyDaysToScan to convert.</param>
        /// <returns>The int value.</returns>
        public static implicit operator int(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            // A default instance converts to 0.
            return inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue;
        }

        /// <summary>
        /// Performs an implicit conversion from System.Int32 to InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="i">Flags value.</param>
        /// <returns>The InventoryScanDefinitionScheduledMonthlyDaysToScan.</returns>
        public static implicit operator InventoryScanDefinitionScheduledMonthlyDaysToScan(int i) {
            // This conversion is implicit but does not accept every int. Anything outside 0 to
            // 536870911 throws ArgumentOutOfRangeException, so assigning the result of arithmetic,
            // or an int read from storage, can fail at run time.
            return new InventoryScanDefinitionScheduledMonthlyDaysToScan(i);
        }

        /// <summary>
        /// Performs an implicit conversion from InventoryScanDefinitionScheduledMonthlyDaysToScan to string.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The InventoryScanDefinitionScheduledMonthlyDaysToScan to convert.</param>
        /// <returns>The string representation.</returns>
        public static implicit operator string(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            // The text comes from ToString, so a combined value becomes a comma-separated list of
            // names and None becomes an empty string.
            return inventoryScanDefinitionScheduledMonthlyDaysToScan.ToString();
        }

        /// <summary>
        /// Checks for equality between two InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanA">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanB">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanA, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanB) {
            // Only the numeric values are compared, so a default instance equals one converted
            // from 0.
            return inventoryScanDefinitionScheduledMonthlyDaysToScanA.IntValue == inventoryScanDefinitionScheduledMonthlyDaysToScanB.IntValue;
        }

        /// <summary>
        /// Checks for equality between a InventoryScanDefinitionScheduledMonthlyDaysToScan and a system int.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan, int i) {
            // Any int may be compared, including values the constructor would reject; such a
            // comparison is simply false.
            return inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue == i;
        }

        /// <summary>
        /// Checks for equality between a system int and a InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator ==(int i, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            return i == inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue;
        }

        /// <summary>
        /// Checks for inequality between two InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanA">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanB">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanA, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanB) {
            // This is the negation of the same numeric comparison that == uses, so the two
            // operators never agree on the same pair of operands.
            return !(inventoryScanDefinitionScheduledMonthlyDaysToScanA.IntValue == inventoryScanDefinitionScheduledMonthlyDaysToScanB.IntValue);
        }

        /// <summary>
        /// Checks for inequality between a InventoryScanDefinitionScheduledMonthlyDaysToScan and a system int.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan, int i) {
            return !(inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue == i);
        }

        /// <summary>
        /// Checks for inequality between a system int and a InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The right operand.</param>
        /// <returns>Whether they are equal or not.</returns>
        public static bool operator !=(int i, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            return !(i == inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue);
        }

        /// <summary>
        /// Ands two InventoryScanDefinitionScheduledMonthlyDaysToScan together.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanA">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanB">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator &(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanA, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanB) {
            // The result is a plain int, not this type. ANDing two valid values can only clear
            // bits, so converting the result back never throws. For example, (First | Third) &
            // Third is 5 & 4 = 4, which is Third.
            return inventoryScanDefinitionScheduledMonthlyDaysToScanA.IntValue & inventoryScanDefinitionScheduledMonthlyDaysToScanB.IntValue;
        }

        /// <summary>
        /// Ands a InventoryScanDefinitionScheduledMonthlyDaysToScan and a System.Int32.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator &(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan, int i) {
            // The int operand is not range-checked. Because AND can only keep bits already set in
            // this value, the result still converts back without throwing.
            return inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue & i;
        }

        /// <summary>
        /// Ands a System.Int32 and a InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator &(int i, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            // This gives the same result as the overload with the operands swapped, because AND is
            // symmetric.
            return i & inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue;
        }

        /// <summary>
        /// Ors two InventoryScanDefinitionScheduledMonthlyDaysToScan together.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanA">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScanB">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator |(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanA, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScanB) {
            // The result is a plain int. ORing two valid values stays below 536870912, so
            // converting it back does not throw. For example, First | Second is 1 | 2 = 3, which
            // ToString shows as "First, Second".
            return inventoryScanDefinitionScheduledMonthlyDaysToScanA.IntValue | inventoryScanDefinitionScheduledMonthlyDaysToScanB.IntValue;
        }

        /// <summary>
        /// Ors a InventoryScanDefinitionScheduledMonthlyDaysToScan and a System.Int32.
        /// </summary>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The left operand.</param>
        /// <param name="i">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator |(InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan, int i) {
            // The int operand is not range-checked, so the result can carry bits the constructor
            // rejects. Converting such a result back to this type throws
            // ArgumentOutOfRangeException.
            return inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue | i;
        }

        /// <summary>
        /// Ors a System.Int32 and a InventoryScanDefinitionScheduledMonthlyDaysToScan.
        /// </summary>
        /// <param name="i">The left operand.</param>
        /// <param name="inventoryScanDefinitionScheduledMonthlyDaysToScan">The right operand.</param>
        /// <returns>The resulting System.Int32.</returns>
        public static int operator |(int i, InventoryScanDefinitionScheduledMonthlyDaysToScan inventoryScanDefinitionScheduledMonthlyDaysToScan) {
            // This behaves like the overload above. The result is only checked if it is converted
            // back to this type.
            return i | inventoryScanDefinitionScheduledMonthlyDaysToScan.IntValue;
        }

        /// <summary>
        /// Determines whether two object instances are equal.
        /// </summary>
        /// <param name="obj">The object to compare to the current instance.</param>
        /// <returns>True if the specified object is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj) {
            // This accepts a boxed instance of this type or a boxed int. A long, short or other
            // numeric type returns false even when it holds the same number; for example,
            // Equals(3L) is false for a value of 3.
            if (obj is InventoryScanDefinitionScheduledMonthlyDaysToScan) {
                return this.IntValue == ((InventoryScanDefinitionScheduledMonthlyDaysToScan)obj).IntValue;
            }
            else if (obj is int) {
                // The cast cannot fail here because the is-check above matched a boxed int
                // exactly.
                return this.IntValue == (int)obj;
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
        /// Returns a String that represents the current System.Int32.
        /// </summary>
        /// <returns>A String that represents the current System.Int32.</returns>
        public override string ToString() {
            // Single flags and None are matched exactly first, so each of them yields one name
            // with no separator. Every other valid value falls through to the default branch.
            switch (this.IntValue) {
                case First:
                    return FirstStringValue;
                case Second:
                    return SecondStringValue;
                case Third:
                    return ThirdStringValue;
                case Fourth:
                    return FourthStringValue;
                case Fifth:
                    return FifthStringValue;
                case Sixth:
                    return SixthStringValue;
                case Seventh:
                    return SeventhStringValue;
                case Eighth:
                    return EighthStringValue;
                case Ninth:
                    return NinthStringValue;
                case Tenth:
                    return TenthStringValue;
                case Eleventh:
                    return EleventhStringValue;
                case Twelfth:
                    return TwelfthStringValue;
                case Thirteenth:
                    return ThirteenthStringValue;
                case Fourteenth:
                    return FourteenthStringValue;
                case Fifteenth:
                    return FifteenthStringValue;
                case Sixteenth:
                    return SixteenthStringValue;
                case Seventeenth:
                    return SeventeenthStringValue;
                case Eighteenth:
                    return EighteenthStringValue;
                case Nineteenth:
                    return NineteenthStringValue;
                case Twentieth:
                    return TwentiethStringValue;
                case TwentyFirst:
                    return TwentyFirstStringValue;
                case TwentySecond:
                    return TwentySecondStringValue;
                case TwentyThird:
                    return TwentyThirdStringValue;
                case TwentyFourth:
                    return TwentyFourthStringValue;
                case TwentyFifth:
                    return TwentyFifthStringValue;
                case TwentySixth:
                    return TwentySixthStringValue;
                case TwentySeventh:
                    return TwentySeventhStringValue;
                case TwentyEighth:
                    return TwentyEighthStringValue;
                case LastDayofMonth:
                    return LastDayofMonthStringValue;
                case None:
                    // An all-clear value yields String.Empty, the same text NoneStringValue holds.
                    return String.Empty;
                default:
                    // Only values with two or more bits set reach this branch. Names are appended
                    // in ascending bit order, from First to LastDayofMonth, whatever order the
                    // flags were combined in. For example, 268435461 (First, Third and
                    // LastDayofMonth) gives "First, Third, Last Day of Month".
                    StringBuilder result = new StringBuilder();

                    // The greater-than-zero test works for every flag because all of them, up to
                    // bit 28, are positive ints.
                    if ((this.IntValue & First) > 0) {
                        // A separator goes only before the second and later names, so the text
                        // never starts or ends with ", ".
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(FirstStringValue);
                    }
                  
                    if ((this.IntValue & Second) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(SecondStringValue);
                    }
                  
                    if ((this.IntValue & Third) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ThirdStringValue);
                    }
                  
                    if ((this.IntValue & Fourth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(FourthStringValue);
                    }

                    if ((this.IntValue & Fifth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(FifthStringValue);
                    }

                    if ((this.IntValue & Sixth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(SixthStringValue);
                    }

                    if ((this.IntValue & Seventh) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(SeventhStringValue);
                    }

                    if ((this.IntValue & Eighth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(EighthStringValue);
                    }

                    if ((this.IntValue & Ninth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(NinthStringValue);
                    }

                    if ((this.IntValue & Tenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TenthStringValue);
                    }

                    if ((this.IntValue & Eleventh) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(EleventhStringValue);
                    }

                    if ((this.IntValue & Twelfth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwelfthStringValue);
                    }

                    if ((this.IntValue & Thirteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(ThirteenthStringValue);
                    }

                    if ((this.IntValue & Fourteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(FourteenthStringValue);
                    }

                    if ((this.IntValue & Fifteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(FifteenthStringValue);
                    }

                    if ((this.IntValue & Sixteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(SixteenthStringValue);
                    }

                    if ((this.IntValue & Seventeenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(SeventeenthStringValue);
                    }

                    if ((this.IntValue & Eighteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(EighteenthStringValue);
                    }

                    if ((this.IntValue & Nineteenth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(NineteenthStringValue);
                    }

                    if ((this.IntValue & Twentieth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentiethStringValue);
                    }

                    if ((this.IntValue & TwentyFirst) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentyFirstStringValue);
                    }

                    if ((this.IntValue & TwentySecond) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentySecondStringValue);
                    }

                    if ((this.IntValue & TwentyThird) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentyThirdStringValue);
                    }

                    if ((this.IntValue & TwentyFourth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentyFourthStringValue);
                    }

                    if ((this.IntValue & TwentyFifth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentyFifthStringValue);
                    }

                    if ((this.IntValue & TwentySixth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentySixthStringValue);
                    }

                    if ((this.IntValue & TwentySeventh) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentySeventhStringValue);
                    }

                    if ((this.IntValue & TwentyEighth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(TwentyEighthStringValue);
                    }

                    // LastDayofMonth is tested last, so when it is combined with numbered days it
                    // always ends the list. For example, 268435457 gives "First, Last Day of
                    // Month".
                    if ((this.IntValue & LastDayofMonth) > 0) {
                        if (result.Length > 0) {
                            result.Append(", ");
                        }
                        result.Append(LastDayofMonthStringValue);
                    }

                    // This never returns an empty string. The constructor rejects bits above 28,
                    // so every set bit that reaches this branch has a matching block above.
                    return result.ToString();
            }
        }
    }
}
