/*
 * Internal selectors for the financial screens' lookups and the result codes of validity checks.
 */
namespace Draberix.Solus.Financeiro.UI{
    using System.Windows.Forms;

    internal enum PesquisasEnum {
        SituacaoTitulo,
        OperacaoFinanceira,
        FormaPgto,
        Condicao,
        Banco
    }

    internal enum IsValidReturnCode {
        Yes,
        NoQuery,
        NoGreater,
        NoLower
    }
}
