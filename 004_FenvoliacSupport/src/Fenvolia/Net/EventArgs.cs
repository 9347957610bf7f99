using System;

namespace Fenvolia.Net
{
	/// <summary>
	/// Event data that carries one value, such as the unique ID of a fetched message.
	/// </summary>
	/// <typeparam name="T">Type of the value.</typeparam>
	public class EventArgs<T> : EventArgs
	{
		#region Fields

		private readonly T value;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the event data with its value.
		/// </summary>
		/// <param name="value">The value the event reports.</param>
		public EventArgs(T value)
		{
			this.value = value;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the value the event reports.
		/// </summary>
		public T Value
		{
			get { return this.value; }
		}

		#endregion
	}
}
