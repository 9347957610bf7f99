// Stand-in for SQL Server Management Objects (SMO), written for this Linux build of Fenvolia c.Support:
// the exceptions SMO throws. A failed statement is an ExecutionFailureException holding the SqlException;
// Database wraps it in a FailedOperationException, an SmoException, as SMO does.
using System;

namespace Microsoft.SqlServer.Management.Common
{
	public class ConnectionException : Exception
	{
		public ConnectionException(string message) : base(message) { }
		public ConnectionException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ConnectionFailureException : ConnectionException
	{
		public ConnectionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ExecutionFailureException : ConnectionException
	{
		public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}
}

namespace Microsoft.SqlServer.Management.Smo
{
	public class SmoException : Exception
	{
		public SmoException(string message) : base(message) { }
		public SmoException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class FailedOperationException : SmoException
	{
		public FailedOperationException(string message, Exception innerException) : base(message, innerException) { }
	}
}
