using System;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.Collections;
using System.Reflection.Emit;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    partial class InboundEmailAddressCollection
    {
    #region Methods

    public Int32 Add(InboundEmailAddress value)
    {
    	return base.List.Add(value);
    }

    public void Remove(InboundEmailAddress value)
    {
    	base.List.Remove(value);
    }

    public void Insert(Int32 index, InboundEmailAddress value)
    {
    	base.List.Insert(index, value);
    }

    public Boolean Contains(InboundEmailAddress value)
    {
    	return base.List.Contains(value);
    }

    #endregion Methods

    #region Properties

    public InboundEmailAddress this[int index]
    {
    	get { return base.List[index] as InboundEmailAddress; }
    }

    #endregion Properties
    }
}
