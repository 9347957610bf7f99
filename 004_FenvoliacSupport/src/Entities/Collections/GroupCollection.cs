/*
 * Holds Group entities in an EntityList and converts between this collection and a plain List of
 * Api.Entities.Group by casting each item in either direction. Both directions build a new
 * container and keep the source's enumeration order, so the input is never changed.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class GroupCollection : EntityList<Group, GroupLoadSpan>
    {
        public GroupCollection() : base() { }

        /// <summary>
        /// A null list throws at the foreach. An empty list yields an empty collection, not null.
        /// </summary>
        public static GroupCollection ConvertFromApiList(List<Api.Entities.Group> apiGroupList)
        {
            GroupCollection groupCollection = new GroupCollection();

            foreach (Api.Entities.Group apiGroup in apiGroupList)
            {
                groupCollection.Add((Group)apiGroup);
            }

            return groupCollection;
        }

        /// <summary>
        /// The parameter name shadows the class name, so inside this method GroupCollection means
        /// the argument.
        /// </summary>
        public static List<Api.Entities.Group> ConvertToApiList(GroupCollection GroupCollection)
        {
            List<Api.Entities.Group> apiGroupList = new List<Api.Entities.Group>();

            foreach (Group group in GroupCollection)
            {
                // Each item goes through the entity's explicit conversion to its API type.
                apiGroupList.Add((Api.Entities.Group)group);
            }

            return apiGroupList;
        }

    }
}
