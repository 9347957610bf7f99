/*
 * A typed list of VerticalTab objects built on CollectionBase. Tabs can be added directly or
 * created from a name plus text or control content, and looked up or removed either by reference
 * or by name, with name matching that ignores case.
 */
using System.Collections;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
	{

	public class VerticalTabCollection : CollectionBase
		{
		public VerticalTab this[int index]
			{
			get { return ((VerticalTab)List[index]); }
			set { List[index] = value; }
			}

		public int Add(VerticalTab tab)
			{
			return (List.Add(tab));
			}

		public void Add(string name, string content)
			{
			Add(new VerticalTab(name, content));
			}

		public void Add(string name, Control control)
			{
			Add(new VerticalTab(name, control));
			}

		public int IndexOf(VerticalTab tab)
			{
			return (List.IndexOf(tab));
			}

		public void Insert(int index, VerticalTab tab)
			{
			List.Insert(index, tab);
			}

		public void Remove(VerticalTab tab)
			{
			List.Remove(tab);
			}

		public void Remove(string name)
			{
			// Walks backwards so that removing a tab does not shift the ones still to be checked;
			// every tab with a matching name is removed, not just the first.
			for (int i = List.Count - 1; i >= 0; i--)
				{
				VerticalTab tab = (VerticalTab)List[i];
				if (string.Compare(tab.Name, name, true) == 0)
					Remove(tab);
				}
			}

		public bool Contains(VerticalTab tab)
			{
			return (List.Contains(tab));
			}

		public bool Contains(string name)
			{
			foreach (VerticalTab tab in List)
				{
				// Stops at the first tab whose name matches, ignoring case.
				if (string.Compare(tab.Name, name, true) == 0)
					return true;
				}
			return false;
			}
		}
	}
