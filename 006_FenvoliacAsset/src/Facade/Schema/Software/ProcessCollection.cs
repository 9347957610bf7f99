/*
 * Typed CollectionBase list of Process objects. Its ToString lists each process name on its own
 * line, because Process.ToString returns the name.
 */
using System;
using System.Collections;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	public class ProcessCollection : CollectionBase
	{
		public ProcessCollection()
		{}

		public ProcessCollection(Process c)
		{
			Add(c);
		}

		public virtual void Add(Process obj)
		{
			base.List.Add(obj);
		}

		public virtual Process this[int index]
		{
			get { return (Process)base.List[index]; }
		}
		
		/// <summary>
		/// For two processes named "a" and "b" this returns "a\nb\n", and an empty collection gives
		/// "".
		/// </summary>
		public override string ToString()
		{
			string returnString = "";
			foreach(Process process in this)
				returnString += process.ToString() + "\n";
			return returnString;
		}
	}
}
