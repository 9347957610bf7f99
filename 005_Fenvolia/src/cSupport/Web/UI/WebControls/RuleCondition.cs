/*
 * Holds one condition of a rule as plain properties: a field, how it is matched, the value to
 * match, the logical operator joining it to other conditions, its ordering, and integer
 * Identifier, Search and RuleID values. [Serializable] lets the runtime serialize the private
 * fields, so instances can be kept in serialized state.
 */
using System;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
    [Serializable()]
    public class RuleCondition
    {
        private FieldType field;
        private MatchingType matching;
        private LogicalOperatorType logicalOperator;
        private string val;
        private int identifier;
        private int search;
        private int ordering;
        private int ruleID;

        public RuleCondition()
        { }

        public int Identifier
        {
            get { return identifier; }
            set { identifier = value; }
        }

        public int Search
        {
            get { return search; }
            set { search = value; }
        }

        public FieldType Field
        {
            get { return field; }
            set { field = value; }
        }

        public MatchingType Matching
        {
            get { return matching; }
            set { matching = value; }
        }

        public LogicalOperatorType LogicalOperator
        {
            get { return logicalOperator; }
            set { logicalOperator = value; }
        }

        public string Value
        {
            get { return val; }
            set { val = value; }
        }

        public int Ordering
        {
            get { return ordering; }
            set { ordering = value; }
        }

        public int RuleID
        {
            get { return ruleID; }
            set { ruleID = value; }
        }

        /// <summary>
        /// Produces "field matching value", with the field in its own ToString form and the
        /// matching operator by enum name. An undefined matching value has no name and leaves an
        /// empty middle part, and a null Value leaves a trailing space.
        /// </summary>
        public override string ToString()
        {
            string dataToString = "{0} {1} {2}";

            dataToString = String.Format(dataToString, field, Enum.GetName(typeof(MatchingType), matching), val);

            return dataToString;
        }
    }
}
