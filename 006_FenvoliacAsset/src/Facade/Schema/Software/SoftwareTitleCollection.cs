/*
 * Typed CollectionBase list of SoftwareTitle objects, with a duplicate-skipping add and a
 * newline-joined text form.
 */
using System;
using System.Collections;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	public class SoftwareTitleCollection : CollectionBase
	{
		public SoftwareTitleCollection()
		{}

		public SoftwareTitleCollection(SoftwareTitle c)
		{
			Add(c);
		}

		public virtual void Add(SoftwareTitle obj)
		{
			base.List.Add(obj);
		}

		/// <summary>
		/// Walks the whole list and returns without adding if any stored title's Name.Text is == to
		/// the new title's. The cost grows linearly with the list length.
		/// </summary>
		public virtual void AddDistinct(SoftwareTitle obj)
		{
			foreach(SoftwareTitle softwareTitle in List)
			{
				if(softwareTitle.Name.Text == obj.Name.Text)
				{ return; }
			}
			base.List.Add(obj);
		}

		public virtual SoftwareTitle this[int index]
		{
			get { return (SoftwareTitle)base.List[index]; }
		}

		/// <summary>
		/// Every entry is followed by "\n", and an empty collection returns "".
		/// </summary>
		public override string ToString()
		{
			string returnString = "";
			foreach(SoftwareTitle softwareTitle in this)
				returnString = returnString + softwareTitle.ToString() + "\n";
			return returnString;
		}

	}
}
