using System;
using Autodesk.Revit.DB;

namespace Welvidor.SymbolUtils.Utility
{
	/// <summary>
	/// A Revit transaction whose rollBack is the caller's failure status.
	/// </summary>
	internal class CTransaction : IDisposable
	{
		Transaction m_transaction;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CTransaction(Document document, string name)
		{
			m_transaction = new Transaction(document, name);
		}

		/// <summary>
		/// Starts the transaction.
		/// </summary>
		public void start()
		{
			m_transaction.Start();
		}

		/// <summary>
		/// Commits the transaction; true when it is committed.
		/// </summary>
		public bool commit()
		{
			return m_transaction.Commit() == TransactionStatus.Committed;
		}

		/// <summary>
		/// Rolls back a started transaction; always false.
		/// </summary>
		public bool rollBack()
		{
			if (m_transaction.GetStatus() == TransactionStatus.Started)
			{
				m_transaction.RollBack();
			}
			return false;
		}

		/// <summary>
		/// Rolls back a transaction still started.
		/// </summary>
		public void Dispose()
		{
			m_transaction.Dispose();
		}
	}
}
