/*
 * Plain data types of the microterminal server: a program's settings and printed header and
 * footer, a key set's bar codes, and the live state of each terminal. _CfgTerm is changed in place
 * by the main form's request handler and timers, and its print queues are emptied on each tick.
 */
using System.Collections.Generic;
using Balancas;
using Draberix.Cmt;
using Draberix.Solus;

namespace Draberix.Solus.Cmt
{
    // Programa de microterminal (CMTPROGRAMAS): o que o terminal pede e como imprime.
    public class _Programa
    {
        public int CodPrograma;
        public bool PegaOperador;
        public bool PegaQtde;
        public bool PegaMesa;
        public List<string> Cabecalho = new List<string>();
        public List<string> Rodape = new List<string>();
        public int SaltoProximoTicket;
        public bool Pesavel5Dig;
        public bool AceitaPrecoZero;
        public bool ImprimeIndividual;
        public bool ImprimeObs;
        public bool ImprimeTicket;
    }

    // Jogo de teclas (CMTTECLAS): os códigos de barras das teclas A a Z.
    public class _Teclas
    {
        public int CodTecla;
        /// <summary>
        /// The list passed to the constructor is kept as given, not copied.
        /// </summary>
        public List<string> CodBarras;

        public _Teclas(int codTecla, List<string> codBarras)
        {
            CodTecla = codTecla;
            CodBarras = codBarras;
        }
    }

    // Estado de cada microterminal: passo, comanda, itens lançados e filas de impressão local.
    public class _CfgTerm
    {
        public int CodMicroTerminal;
        public int IdPrograma;
        public int IdTecla;
        public enmStatusTerminal status;
        public Draberix.Srv.Imp.PctOrigem Origem;
        public _ModeloBalanca modeloBalanca;
        public enmPassoTerminal Passo;
        public string MsgInfo = "";
        public int CodVendedor;
        public string NomeVendedor = "";
        /// <summary>
        /// Index in Items where the order being keyed starts; items before it were already on the
        /// tab and are neither sent nor deletable.
        /// </summary>
        public int IniPedido;
        public int Comanda;
        public List<Prod> Items = new List<Prod>();
        /// <summary>
        /// Index of the last item already saved; -1 when there is none.
        /// </summary>
        public int LastIdxSave = -1;
        /// <summary>
        /// -1 means no product is being consulted.
        /// </summary>
        public int idxProdConsulta = -1;
        public decimal VlrTotal;
        /// <summary>
        /// Queued for this terminal's own printer and emptied by ImprimeTerminal.
        /// </summary>
        public List<LayoutImpressao.PctImpressaoRemota> Impressao = new List<LayoutImpressao.PctImpressaoRemota>();
        public List<Draberix.Srv.Imp.PctFechamento> Fechamento = new List<Draberix.Srv.Imp.PctFechamento>();
        public List<LayoutImpressao.PctCancelamentoRemota> Cancelamento = new List<LayoutImpressao.PctCancelamentoRemota>();

        /// <summary>
        /// Recomputed from scratch each time as the sum of every item's VlrTotal, 0 when Items is
        /// empty; e.g. items of 12.50 and 7.50 give 20.00.
        /// </summary>
        public void CalcVlrTotal()
        {
            VlrTotal = 0;
            foreach (Prod p in Items)
                VlrTotal += p.VlrTotal;
        }
    }
}
