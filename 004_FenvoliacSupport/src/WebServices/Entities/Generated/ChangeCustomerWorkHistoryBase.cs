/*
 * Fields of a change customer work history entry; CreatedDate defaults to DateTime.MinValue.
 */
using System;

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
    public abstract class ChangeCustomerWorkHistoryBase
    {
        public int Identifier;
        public string Entry;
        public DateTime CreatedDate = DateTime.MinValue;

    }
}
