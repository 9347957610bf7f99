/*
 * Carries the sender, subject and exception of an email that failed processing as event data,
 * fixed once by the constructor and exposed only through read-only properties.
 */
using System;

namespace Fenvolia.cSupport.Facade.AgentServices.EmailProcessing
{
	public class EmailProcessingErrorEventArgs : EventArgs
	{
		private readonly string _emailFrom;
		private readonly string _emailSubject;
		private readonly Exception _exception;

		/// <summary>
		/// Arguments are stored as given without null checks, so handlers may see null values.
		/// </summary>
		public EmailProcessingErrorEventArgs(string emailFrom, string emailSubject, Exception exception)
		{
			_emailFrom = emailFrom;
			_emailSubject = emailSubject;
			_exception = exception;
		}

		public string EmailFrom
		{
			get { return _emailFrom; }
		}

		public string EmailSubject
		{
			get { return _emailSubject; }
		}

		public Exception Exception
		{
			get { return _exception; }
		}
	}
}
