/*
 * Signature for handlers that receive item data through ItensLancamentoEventArgs.
 */
namespace Draberix.Solus.Financeiro.UI {
    using Draberix.Solus.Financeiro.ML;

    public delegate void ItensLancamentoEventHandler(object sender, ItensLancamentoEventArgs e);
}
