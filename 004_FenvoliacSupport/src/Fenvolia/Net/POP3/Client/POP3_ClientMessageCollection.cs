using System.Collections;
using System.Collections.Generic;

namespace Fenvolia.Net.POP3.Client
{
	/// <summary>
	/// The messages of a POP3 mailbox, in the server's order.
	/// </summary>
	public class POP3_ClientMessageCollection : IEnumerable<POP3_ClientMessage>
	{
		#region Fields

		private readonly List<POP3_ClientMessage> messages = new List<POP3_ClientMessage>();

		#endregion

		#region Constructors

		internal POP3_ClientMessageCollection(POP3_Client owner, int count)
		{
			for (int index = 0; index < count; index++)
			{
				this.messages.Add(new POP3_ClientMessage(owner, index));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Gets an enumerator over the messages.
		/// </summary>
		public IEnumerator<POP3_ClientMessage> GetEnumerator()
		{
			return this.messages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
