/*
 * Fields of a change SLA history entry; CreatedDate defaults to DateTime.MinValue.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeSLAHistoryBase
    {
        public int Identifier;
        public string Entry;
        public DateTime CreatedDate = DateTime.MinValue;

    }
}
