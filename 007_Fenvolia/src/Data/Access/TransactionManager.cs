/*
 * Stores the current Transaction under one key, in HttpContext.Current.Items during a web request
 * and otherwise in a named thread data slot, so each request or thread sees its own.
 * BeginTransaction either creates and stores a new Transaction or, when one is already stored,
 * registers an inner transaction on it and returns that same object. EndTransaction removes it,
 * after which InTransaction is false.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using Fenvolia.Exceptions;

namespace Fenvolia.Data.Access
{
	/// <summary>
	/// Keeps the active transaction of the current web request or thread.
	/// </summary>
	public class TransactionManager
	{
		const string CACHE_KEY = "ActiveFenvoliaTransaction";

		/// <summary>
		/// Only static members are used; the private constructor keeps the type from being
		/// instantiated.
		/// </summary>
		private TransactionManager()
		{
		}

		public static Transaction ActiveTransaction
		{
			get
			{
				if (HttpContext.Current != null)
				{
					return HttpContext.Current.Items[CACHE_KEY] as Transaction;
				}
				else
				{
					return Thread.GetData(Thread.GetNamedDataSlot(CACHE_KEY)) as Transaction;
				}
			}
		}

		public static bool InTransaction
		{
			get {return (ActiveTransaction != null);}
		}

		public static Transaction BeginTransaction()
		{
			return BeginTransaction(IsolationLevel.ReadCommitted);
		}

		public static Transaction BeginTransaction(IsolationLevel isolationLevel)
		{
			if (InTransaction)
			{
				// An inner request must match the outer level exactly: ReadCommitted inside
				// Serializable throws, naming both levels.
				if (ActiveTransaction.IsolationLevel != isolationLevel)
				{
					FenvoliaException ex = new FenvoliaException("An inner transaction cannot have a different Isolation Level than the outer transaction.");
					ex.AdditionalInformation.Add("Outer Transaction Isolation Level", ActiveTransaction.IsolationLevel.ToString());
					ex.AdditionalInformation.Add("Inner Transaction Isolation Level", isolationLevel.ToString());
					throw ex;
				}
				ActiveTransaction.BeginInnerTransaction(isolationLevel);
				return ActiveTransaction;
			}

			Transaction t = new Transaction(isolationLevel);

			if (HttpContext.Current != null)
			{
				if (HttpContext.Current.Items.Contains(CACHE_KEY))
				{
					HttpContext.Current.Items[CACHE_KEY] = t;
				}
				else
				{
					HttpContext.Current.Items.Add(CACHE_KEY, t);
				}
			}
			else
			{
				Thread.SetData(Thread.GetNamedDataSlot(CACHE_KEY), t);
			}
			return t;
		}

		internal static void EndTransaction()
		{
			if (HttpContext.Current != null)
			{
				if (HttpContext.Current.Items.Contains(CACHE_KEY))
				{
					HttpContext.Current.Items.Remove(CACHE_KEY);
				}
			}
			else
			{
				// Setting the slot to null is what makes ActiveTransaction return null on this
				// thread.
				Thread.SetData(Thread.GetNamedDataSlot(CACHE_KEY), null);
			}
		}
	}
}
