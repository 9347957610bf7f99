/*
 * Orders wrappers around a database name in two ways. The default IComparable comparison sorts
 * alphabetically by DBName, while the comparer from SortDBs only splits items into two groups:
 * names without ".csupport." come first and names containing it come last. Nulls sort before any
 * item in that comparer.
 */
using System;
using System.Collections;

namespace Fenvolia.cSupport.Setup.Classes
{
    public class DBSortOrder : IComparable
    {
        private string _dbName;
        public string DBName
        {
            get
            {
                return _dbName;
            }
            set
            {
                _dbName = value;
            }
        }

        public DBSortOrder(string dbName)
        {
            DBName = dbName;
        }

        int IComparable.CompareTo(object obj)
        {
            DBSortOrder rhs;
            // A null obj passes this cast but throws on rhs.DBName below, and a non-DBSortOrder
            // object throws InvalidCastException here.
            rhs = (DBSortOrder)obj;
            // String.Compare treats a null DBName as less than any string.
            return String.Compare(DBName, rhs.DBName);
        }

        public static IComparer SortDBs()
        {
            return new SortDBsHelper();
        }

        private class SortDBsHelper : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                // Example: Compare(null, item) gives -1 and Compare(item, null) gives 1.
                if ((x == null) || (y == null))
                {
                    if (x == null)
                    {
                        if (y == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                        return 1;
                }
                // if we get here both are non-null
                if (x == y)
                    return 0;

                DBSortOrder xDB;
                DBSortOrder yDB;
                xDB = (DBSortOrder)x;
                yDB = (DBSortOrder)y;

                // Matching ignores case, and a name holding ".csupport." sorts after an item
                // without it. A null DBName throws here.
                bool xHas = xDB.DBName.ToLower().Contains(".csupport.");
                bool yHas = yDB.DBName.ToLower().Contains(".csupport.");
                if (xHas && yHas)
                    return 0;

                if (xHas)
                    return 1;

                if (yDB.DBName.ToLower().Contains(".csupport."))
                    return -1;

                // Items in the same group compare as equal, so their relative order is left to the
                // sort, which for Array.Sort is not stable.
                return 0;
            }

        }
    }
}
