/*
 * Extends the payment window with a cheque list shared by all instances, a test that matches a
 * payment condition to the current order's payment form, and a parameterless delegate type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using PDV.DL.Tabelas;
using PDV.BL;
using PDV.UI.Information;
using System.Windows.Threading;
using PDV.BL.Classes;
using Draberix.Solus.GF;
using Draberix.Framework.Windows;
using Draberix.Solus.Comanda;
using Draberix.Solus.GB;
using Draberix.Srv.Imp;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.TEF;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    {
        public static List<BsCheque> ChequesList = new List<BsCheque>();

        /// <summary>
        /// Only valid while _contaFormaPgtoPedido points to an existing entry of
        /// listaDadosFormaImp.
        /// </summary>
        bool CondicaoDoPedidoAtual(MdCondicaoPgto z) => z.CodCondPagto == bsPdv.listaDadosFormaImp[_contaFormaPgtoPedido].CodCond;

        private delegate void exibir();
    }
}
