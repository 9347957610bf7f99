using System;
using System.Collections;
using Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// Provides a strongly typed collection of _ClassTemplate objects.
	/// </summary>
	public class _ClassTemplateCollection : System.Collections.CollectionBase
	{
		///<summary>
		///Default Constructor for _ClassTemplateCollection.
		///</summary>
		public _ClassTemplateCollection()
		{}

		///<summary>
		///Constructor of _ClassTemplateCollection.
		///</summary>
		///<param name="c">First Object to add to collection.</param>
		public _ClassTemplateCollection( _ClassTemplate c)
		{
			// Add is virtual, so an override in a derived class runs here, before that derived
			// class's own constructor body has run.
			this.Add(c);
		}

		///<summary>
		///Adds an Object to the _ClassTemplateCollection
		///</summary>
		///<param name="obj">The object to Add</param>
		public virtual void Add(_ClassTemplate obj)
		{
			List.Add((object)obj);
		}
		/// <summary>
		/// Get Specific Object from _ClassTemplateCollection
		/// </summary>
		public virtual _ClassTemplate this[int index]
		{
			get {return (_ClassTemplate)List[index];}
		}

		/// <summary>
		/// Returns string version of all items.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string s="";
			foreach(_ClassTemplate org in this)
			{
				// Every item, the last one too, is followed by a newline. An empty collection
				// yields an empty string.
				s+= org.ToString() + "\n";
			}
			return s;
		}

	}
}
