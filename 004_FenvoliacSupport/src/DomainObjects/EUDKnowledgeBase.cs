using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.DomainObjects
{
	/// <summary>
	/// The knowledge base settings of an end user desktop (EndUserDesktop.KnowledgeBase). ConfigEUDProxyService
	/// loads them from the portal's configuration row and list tables and saves them back; every flag
	/// starts false, every number 0, every text empty and every list empty.
	/// </summary>
	public class EUDKnowledgeBase
	{
		#region Members

		private bool _displayCustomFields = false;

		#endregion

		#region Properties

		/// <summary>
		/// Gets/sets whether the end user desktop shows the custom fields of knowledge entries.
		/// </summary>
		public bool DisplayCustomFields
		{
			get { return _displayCustomFields; }
			set { _displayCustomFields = value; }
		}

		#endregion
	}
}
