/*
 * Fields of a change audit history entry; CreatedDate stays DateTime.MinValue until it is
 * assigned.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeAuditHistoryBase
    {
        public int Identifier;
        public string Entry;
        public DateTime CreatedDate = DateTime.MinValue;

    }
}
