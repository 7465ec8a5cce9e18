/*
 * Marks a transaction that was canceled before it completed.
 */
using System;

namespace Cyvovo.Novapoint.Core.Server.UI
{
    class TransactionCanceledException: Exception
    {
        public TransactionCanceledException()
        {
        }
    }
}
