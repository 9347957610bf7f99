using System;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// A general exception for EvlaTra which wraps the underlying Exception in an AssetException
	/// </summary>
	public class AssetException : Exception
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">Exception Message</param>
		/// <param name="innerException">Inner Exception</param>
		public AssetException(string message, Exception innerException) : base(message, innerException)
		{

		}
	}
}
