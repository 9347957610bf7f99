/*
 * Typed CollectionBase list of HotFix objects, whose ToString joins each item's own ToString text.
 */
using System;
using System.Collections;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	public class HotFixCollection : CollectionBase
	{
		public HotFixCollection()
		{}

		public HotFixCollection(HotFix c)
		{
			Add(c);
		}

		public virtual void Add(HotFix obj)
		{
			base.List.Add(obj);
		}

		public virtual HotFix this[int index]
		{
			get { return (HotFix)base.List[index]; }
		}

		/// <summary>
		/// Every entry, including the last, is followed by "\n", and an empty collection yields an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			string returnString = "";
			foreach(HotFix hotFix in this)
				returnString += hotFix.ToString() + "\n";
			return returnString;
		}
	}
}
