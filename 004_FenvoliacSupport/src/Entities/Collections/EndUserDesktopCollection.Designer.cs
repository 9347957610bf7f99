using System;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.Collections;
using System.Reflection.Emit;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    partial class EndUserDesktopCollection
    {
    #region Methods

    public Int32 Add(EndUserDesktop value)
    {
    	return base.List.Add(value);
    }

    public void Remove(EndUserDesktop value)
    {
    	base.List.Remove(value);
    }

    public void Insert(Int32 index, EndUserDesktop value)
    {
    	base.List.Insert(index, value);
    }

    public Boolean Contains(EndUserDesktop value)
    {
    	return base.List.Contains(value);
    }

    #endregion Methods

    #region Properties

    public EndUserDesktop this[int index]
    {
    	get { return base.List[index] as EndUserDesktop; }
    }

    #endregion Properties
    }
}
