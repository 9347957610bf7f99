using System;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Raised when a data source cannot be read or bound.
	/// </summary>
	[Serializable]
	public class DataSourceException : FenvoliaException
	{
		public DataSourceException(string message) : base( message )
		{
		}

		public DataSourceException(string message, Exception inner) : base( message, inner )
		{
		}

		protected DataSourceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
