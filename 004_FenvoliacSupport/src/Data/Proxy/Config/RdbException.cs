/*
 * Exception type for RDB errors, always built with a message and an inner exception.
 */
using System;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Data.Proxy.Config
{
	public class RdbException : FenvoliaException
	{
		public RdbException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
