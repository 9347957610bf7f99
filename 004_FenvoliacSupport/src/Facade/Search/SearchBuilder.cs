/*
 * Keeps the conditions added through AddCondition, in order, in a protected list that a subclass
 * reads to build query text in GetQuery.
 */
namespace Fenvolia.cSupport.Facade.Search
{
    /// <summary>
    /// The base object to build a search with. Derived classes must implement GetQuery
    /// </summary>
    public abstract class SearchBuilder
    {
        protected System.Collections.ArrayList _searchConditions;
        /// <summary>
        /// Defaults to a capacity of 1; the capacity only presizes the ArrayList, which grows as
        /// conditions are added.
        /// </summary>
        public SearchBuilder() : this(1) { }
        public SearchBuilder(int conditionCapacity)
        {
            _searchConditions = new System.Collections.ArrayList(conditionCapacity);
        }

        public void AddCondition(SearchCondition condition)
        {
            _searchConditions.Add(condition);
        }

        public abstract string GetQuery();
    }
}
