/*
 * Base exception that adds an ExceptionCodes value and a NameValueCollection of extra details to
 * System.Exception, and writes both to and reads both from serialization data alongside the base
 * fields. Callers such as TransactionManager add entries to AdditionalInformation after
 * construction.
 */
using System;
using System.Collections.Specialized;
using Fenvolia.LoggingManagement;

namespace Fenvolia.Exceptions
{
	/// <summary>
	/// Base exception carrying an exception code and additional information.
	/// </summary>
	[Serializable]
	public class FenvoliaException : System.Exception
	{
		#region Members

		private ExceptionCodes exceptionCode;
		/// <summary>
		/// Starts empty so AdditionalInformation.Add works after any constructor that takes no
		/// collection; constructors that take one replace it with the caller's instance.
		/// </summary>
		private NameValueCollection additionalInformation = new NameValueCollection();

		public FenvoliaException() : base(){}
		public FenvoliaException(string message) : base(message){}
		public FenvoliaException(string message, NameValueCollection additionalInformation) : base(message)
        { 
            this.additionalInformation = additionalInformation;
        }
		/// <summary>
		/// Without a code, exceptionCode keeps the default value of ExceptionCodes.
		/// </summary>
		public FenvoliaException(string message, ExceptionCodes code) : base(message)
		{
			this.exceptionCode = code;
		}
		public FenvoliaException(string message, Exception inner) : base(message,inner){}
		public FenvoliaException(string message, ExceptionCodes code, Exception inner) : base(message,inner)
		{
			this.exceptionCode = code;
		}
		public FenvoliaException(string message, NameValueCollection additionalInformation, Exception inner) : base(message,inner)
        { 
            this.additionalInformation = additionalInformation;
        }
		/// <summary>
		/// Reads the two values under the same names GetObjectData writes; renaming a key in one
		/// place but not the other makes deserialization throw.
		/// </summary>
		protected FenvoliaException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			this.additionalInformation = (NameValueCollection)info.GetValue("additionalInformation", typeof(NameValueCollection));
			this.exceptionCode = (ExceptionCodes)info.GetValue("exceptionCode", typeof(ExceptionCodes));
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand,SerializationFormatter=true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("additionalInformation", this.additionalInformation, typeof(NameValueCollection));
			info.AddValue("exceptionCode", this.exceptionCode,typeof(ExceptionCodes));
			// The base fields are added after the two extra values; order does not matter because
			// SerializationInfo is read by name.
			base.GetObjectData(info,context);
		}

		#endregion Members


		#region Public Properties

		public NameValueCollection AdditionalInformation
		{
			get
			{
				return additionalInformation;
			}
		}

		public ExceptionCodes ExceptionCode
		{
			get
			{
				return exceptionCode;
			}
			set
			{
				exceptionCode = value;
			}
		}

		#endregion Public Properties
	}
}
