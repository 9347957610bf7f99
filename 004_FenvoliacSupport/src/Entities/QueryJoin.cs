using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// It is used by asset definition in a query to join the tables.
    /// </summary>
    [Serializable]
    [XmlRoot("QueryJoin")]
    public class QueryJoin
    {
        /// <summary>
        /// Join Types.  The order is arbitrary with additional items added to the end; however,
        /// the order is significant with serialization
        /// </summary>
        [Serializable]
        public enum JoinType : int
        {
            /// <summary>
            /// ToString writes the numeric value, and None is -1, Inner 0, LeftOuter 1 and so on.
            /// Inserting or reordering members changes the meaning of strings already stored.
            /// </summary>
            None = -1,
            Inner,
            LeftOuter,
            Left,
            RightOuter,
            Right
        }


        #region Members

        private string _childAlias;
        private string _childTable;
        private JoinType _type = JoinType.None;
        private string _childRelationalIdentifier;
        /// <summary>
        /// RebuildJoin falls back to this same "t0" when the parent alias piece is empty.
        /// </summary>
        private string _parentAlias = "t0"; // same for all tables within a query since everything must have a join traverse
        private string _parentRelationalIdentifier;
        private string _conditionalField;
        private string _conditionalValue;

        #endregion

        /// <summary>
        /// Public constructor
        /// </summary>
        public QueryJoin()
        {

        }
        /// <summary>
        /// This is the alias of the table with the child column (the one that is a foreign key if relationship
        /// is parent-child type)
        /// </summary>
        [XmlAttribute("ChildAlias")]
        public String ChildAlias
        {
            get { return _childAlias; }
            set { _childAlias = value; }
        }

        /// <summary>
        /// This is name with the table with the child column.
        /// </summary>
        [XmlAttribute("ChildTable")]
        public String ChildTable
        {
            get { return _childTable; }
            set { _childTable = value; }
        }

        /// <summary>
        /// This is the type of join
        /// </summary>
        [XmlAttribute("JoinType")]
        public JoinType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// This is the name of the child column
        /// </summary>
        [XmlAttribute("ChildRelationalIdentifier")]
        public String ChildRelationalIdentifier
        {
            get { return _childRelationalIdentifier; }
            set { _childRelationalIdentifier = value; }
        }

        /// <summary>
        /// This is the name of the parent's (point of origin) column
        /// </summary>
        [XmlAttribute("ParentRelationalIdentifier")]
        public String ParentRelationalIdentifier
        {
            get { return _parentRelationalIdentifier; }
            set { _parentRelationalIdentifier = value; }
        }

        /// <summary>
        /// This is by default "t0" which is the alias for the parent table (point of origin)
        /// </summary>
        [XmlAttribute("ParentAlias")]
        public String ParentAlias
        {
            get { return _parentAlias; }
            set { _parentAlias = value; }
        }

        /// <summary>
        /// This is the optional field for a conditional join.
        /// </summary>
        [XmlAttribute("ConditionalField")]
        public String ConditionalField
        {
            get { return _conditionalField; }
            set { _conditionalField = value; }
        }

        /// <summary>
        /// This is optional scalar value for a conditional join.
        /// </summary>
        [XmlAttribute("ConditionalValue")]
        public String ConditionalValue
        {
            get { return _conditionalValue; }
            set { _conditionalValue = value; }
        }

        /// <summary>
        /// This will transform the object into a colon delimited string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gives
            // ChildAlias:ChildRelationalIdentifier:ChildTable:ParentAlias:ParentRelationalIdentifier:TypeNumber:ConditionalField:ConditionalValue,
            // for example "t1:AssetId:Asset:t0:Id:0::" for an inner join without a condition. A ':'
            // inside any value shifts every later piece.
            return String.Format("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}",
                this.ChildAlias,
                this.ChildRelationalIdentifier,
                this.ChildTable,
                this.ParentAlias,
                this.ParentRelationalIdentifier,
                ((int)Type).ToString(),
                this.ConditionalField,
                this.ConditionalValue);
        }

        /// <summary>
        /// This will take a formatted string from ToString and rebuild it into a QueryJoin object.
        /// </summary>
        /// <param name="formattedString"></param>
        /// <returns></returns>
        public static QueryJoin RebuildJoin(string formattedString)
        {
            QueryJoin join = new QueryJoin();

            // Null input, fewer than eight pieces (a string written without the condition has six),
            // or a non-numeric type is swallowed. Fields assigned before the failure keep their
            // values, and the rest stay at their defaults (type None, parent alias "t0", no condition).
            try
            {
                // default to nothing. let out of bounds do it.
                string[] pieces = formattedString.Split(new char[] { ':' });

                join._childAlias = pieces[0];
                join._childRelationalIdentifier = pieces[1];
                join._childTable = pieces[2];
                join._parentAlias = string.IsNullOrEmpty(pieces[3]) ? "t0" : pieces[3];
                join._parentRelationalIdentifier = pieces[4];
                // Parse does not check the enum range, so a number outside the defined members
                // becomes an undefined JoinType without an error.
                join._type = (QueryJoin.JoinType)Int32.Parse(pieces[5]);
                join._conditionalField = pieces[6];
                join._conditionalValue = pieces[7];
            }
            catch
            {
            }

            return join;
        }

    }
}
