/*
 * Carries a status message and an optional detail for status events. Both stay writable after
 * construction.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema
{
	public class StatusEventArgs : EventArgs
	{
		private string statusMessage;
		private string statusDetail;

		/// <summary>
		/// The detail defaults to an empty string, not null.
		/// </summary>
		public StatusEventArgs(string statusMessage)
		{
			this.statusMessage = statusMessage;
			this.statusDetail = string.Empty;
		}

		public StatusEventArgs(string statusMessage, string statusDetail)
		{
			this.statusMessage = statusMessage;
			this.statusDetail = statusDetail;
		}

		#region Public Properties
		public string StatusMessage
		{
			get { return(this.statusMessage); }
			set { statusMessage = value; }
		}

		public string StatusDetail
		{
			get { return(this.statusDetail); }
			set { statusDetail = value; }
		}
		#endregion
	}
}
