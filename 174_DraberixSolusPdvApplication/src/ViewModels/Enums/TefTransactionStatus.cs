/*
 * Lists the outcomes of a TEF transaction and of its cancellation, each of which is done, failed
 * or pending.
 */
namespace Draberix.Solus.Pdv.Application.ViewModels.Enums
{
    public enum TefTransactionStatus
    {
        TransactionDone,
        TransactionFailed,
        TransactionPending,
        CancelDone,
        CancelFailed,
        CancelPending
    }
}
