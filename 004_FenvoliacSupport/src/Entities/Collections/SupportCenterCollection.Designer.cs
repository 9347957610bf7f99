using System;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.Collections;
using System.Reflection.Emit;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    partial class SupportCenterCollection
    {
    #region Methods

    public Int32 Add(SupportCenter value)
    {
    	return base.List.Add(value);
    }

    public void Remove(SupportCenter value)
    {
    	base.List.Remove(value);
    }

    public void Insert(Int32 index, SupportCenter value)
    {
    	base.List.Insert(index, value);
    }

    public Boolean Contains(SupportCenter value)
    {
    	return base.List.Contains(value);
    }

    #endregion Methods

    #region Properties

    public SupportCenter this[int index]
    {
    	get { return base.List[index] as SupportCenter; }
    }

    #endregion Properties
    }
}
