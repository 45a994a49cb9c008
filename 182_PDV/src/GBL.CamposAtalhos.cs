/*
 * Shared static state for the point-of-sale screens: one reference field per form type, default
 * colour values held as comma-separated strings, flags for barcode reading and screen state, and a
 * few helpers. ValidarPedido turns a typed code into either a client-orders import or a
 * single-order import, chosen by bsPdv.IdConsultaPedido. AtalhoPedeClientePedido flips that same
 * value between 0 and 1 when the configured import key is pressed, so the shortcut decides which
 * path the next validation takes. PermiteEditarVenda puts item-level changes to sales that carry
 * orders behind a renegotiation permission. The text-input filters limit text boxes to digits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;
using System.Data;
using System.Windows.Controls;
using System.Windows.Input;
using PDV.UI.Forms;
using PDV.BL;
using PDV.DL;
using PDV.DL.Tabelas;
using Draberix.Database;
using System.Windows;
using Draberix.Automacao.TEF;
using Draberix.Controls;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Teclado;
using Draberix.Framework.Core;
using Draberix.Automacao.SAT;
using Draberix.Solus.Comanda;

namespace PDV
{
    public static partial class GBL
    {
        public static bool GravaLogTraceEnterBarra2 = false;
        public static bool AvisoLimiteTelasAbertas = false;

        public static string CORWINDOWDEFAULT = "70,130,180";
        public static string CORCONTROLFILLDEFAULT = "255,255,0";
        public static string COROUTBOXDEFAULT = "255,255,255";
        public static string CORINBOXDEFAULT = "0,0,255";

        /// <summary>
        /// Each form reference starts null, so any reader must check for null before use.
        /// </summary>
        public static FrmMain FrmMainREF = null;
        public static FrmVenda FrmVendaREF = null;
        public static FrmSplashScreen FrmSplashREF = null;
        public static FrmComanda FrmComandaREF = null;
        public static FrmDevolucaoProduto FrmDevolucaoProdutoREF = null;
        public static FrmAbertFechCaixa FrmAbertFechCaixaREF = null;
        public static FrmMapaMesa FrmMapaMesaREF = null;
        public static FrmMapaTeclas FrmMapaTeclasREF = null;
        public static FrmMenuFuncao FrmMenuFuncaoREF = null;
        public static FrmMenuGerencia FrmMenuGerenciaREF = null;
        public static FrmMontagemItem FrmMontagemItemREF = null;
        public static FrmFechComandas FrmFechComandasREF = null;
        public static FrmPagamento FrmPagamentoREF = null; 
        public static FrmPedidoVenda FrmPedidoVendaREF = null;
        public static FrmPermOperador FrmPermOperadorREF = null;
        public static FrmPesquisa FrmPesquisaREF = null;
        public static FrmSuprimento FrmSuprimentoREF = null;
        public static FrmSangria FrmSangriaREF = null;
        public static FrmVendedor FrmVendedor = null;
        public static FrmPedeValor FrmPedeValorREF = null;
        public static FrmPesquisaPreco FrmPesquisaPreco = null;
        public static FrmPedeCliente FrmPedeClienteREF = null;
        public static FrmPedeString FrmPedeStringREF = null;
        public static FrmConsultaComanda FrmConsultaComandaREF = null;
        public static FrmVendedor FrmVendedorREF = null;
        public static FrmPesquisaCliente FrmPesquisaClienteREF = null;
        public static FrmPesquisaProduto FrmPesquisaProdutoREF = null;
        public static FrmTransfItemComanda FrmTransfItemComandaREF = null;
        public static FrmDescanso FrmDesacansoREF = null;
        public static FrmMenuOperacao FrmMenuOperacaoREF = null;
        public static FrmMenu FrmMenuREF = null;

        public static List<UI.Forms.ModeloVisual.ModeloProdutoVenda> listaModeloProdMontagem = new List<UI.Forms.ModeloVisual.ModeloProdutoVenda>();
        public static bool SairPdv = true;
        public static FrmMenuComanda FrmMenuComanda = null;
        public static bool ComandaVinculada = false;
        public static bool IniciaThreadLeituraCodBarras = false;
        public static bool msgErroComanda = false;
        public static bool _fechComanda = false;

        #region METODOS PRIVADOS
        /// <summary>
        /// Returns true only when the import leaves msgErro empty. Every failure path that shows a
        /// message also returns false.
        /// </summary>
        private static bool ValidarPedido(string codigo)
        {
            bool retorno = false;
            string msgErro = "";
            int id_pedido = ConvertType.ToInt32(codigo);

            // A code that converts to zero or less never reaches the database.
            if (id_pedido > 0)
            {
                // The legacy connection is tried before any query. If it fails, the user sees a
                // server message and false is returned.
                if (FNC.TentarConectarDbLegacy(false))
                    {
                    string str = "";
                    // Mode 1 treats the code as a client code and imports that client's orders.
                    // Any other value treats the code as one order number.
                    switch (bsPdv.IdConsultaPedido)
                    {
                        case 1:
                            {

                                str = "SELECT COUNT(*) as CONT FROM CDCLIENTES WHERE CODCLI = " + id_pedido;
                                DataTable table = bsPdv.dbLegacy.GetDataTable(str);

                                int cont = 0;
                                if (table != null)
                                {
                                    // COUNT(*) yields a single row, so the loop leaves cont with
                                    // that count; with a null table, cont stays 0 and the client
                                    // is reported missing.
                                    foreach (DataRow element in table.Rows)
                                    {
                                        cont = ConvertType.ToInt32(element["CONT"]);
                                    }
                                }

                                if (cont > 0)
                                {
                                    // msgErro is filled by reference; an empty string after the
                                    // call means the import succeeded.
                                    ImportarPedidosCliente(id_pedido, ref msgErro);
                                    if (msgErro.IsNullOrEmpty())
                                        retorno = true;
                                    else
                                    {
                                        retorno = false;
                                        ExibirTelaMsg(new List<string> { msgErro });
                                    }
                                }
                                else
                                {
                                    retorno = false;
                                    ExibirTelaMsg(new List<string> { "Cliente Inexistente." });
                                }
                            }
                            break;
                        default:
                            {
                                ImportarPedido(id_pedido, ref msgErro);
                                if (msgErro.IsNullOrEmpty())
                                    retorno = true;
                                else
                                {
                                    retorno = false;
                                    ExibirTelaMsg(new List<string> { msgErro });
                                }
                                break;
                            }
                    }
                }
                else
                {
                    ExibirTelaMsg(new List<string> { "Não foi possível encontrar o servidor." });
                }
            }
            else
            {
                // Short invalid codes fail silently. Only codes longer than 9 characters get a
                // "not found" message, worded by the current mode. For example, "0000000000" (10
                // characters) converts to 0 and shows "Pedido Inexistente." in order mode.
                if (codigo.Length > 9)
                {
                    if (bsPdv.IdConsultaPedido == 1)
                        ExibirTelaMsg(new List<string> { "Cliente Inexistente." });
                    else
                        ExibirTelaMsg(new List<string> { "Pedido Inexistente." });
                }

                retorno = false;
            }
            return retorno;
        }

        /// <summary>
        /// Obtém do ID do vendedor (id da aplicação) pelo Id do legacy
        /// </summary>
        /// <param name="id_legacy">Id do legacy</param>
        /// <returns>Id da aplicação</returns>
        private static int BuscarIdVendedorLegacy(int id_legacy)
        {
            // Returns 0 when no row matches or when the query throws; the exception message is
            // only logged as a warning.
            int id = 0;

            try
            {
                // The filter and the selected column are both id_vendedor, so a found row returns
                // the same number that was passed in.
                string sql = "select id_vendedor from cad_vendedor where id_vendedor = '" + id_legacy + "'";
                DataTable table = bsPdv.dbServer.GetDataTable(sql);
                if (table != null)
                {
                    foreach (DataRow element in table.Rows)
                    {
                        id = ConvertType.ToInt32(element["id_vendedor"]);
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso(ex.Message);
            }

            return id;
        }

        /// <summary>
        /// Obtém o operador com permissão especial para confirmar uma alteração em uma venda de pedido de venda
        /// </summary>
        public static bool PermiteEditarVenda(TipoAcaoOperador tipoAcaoOperador)
        {
            // Coupon and order cancellations are always allowed. Item-level changes on a sale with
            // orders need the order payments to be renegotiated first. Any other action type
            // returns true.
            switch (tipoAcaoOperador)
            {
                case TipoAcaoOperador.Cancelamento_cupom_fiscal:
                case TipoAcaoOperador.CancelarPedido:
                    {
                        return true;
                    }
                case TipoAcaoOperador.Cancelamento_item:
                case TipoAcaoOperador.CancelarAcrescimoItem:
                case TipoAcaoOperador.CancelarDesconto:
                case TipoAcaoOperador.ExclusaoItem:
                case TipoAcaoOperador.RemoverPedidoItem:
                    {
                        // A null Pedidos list makes the comparison false, so a sale without orders
                        // is allowed through.
                        if (bsPdv.VendaPdv.Pedidos?.Count > 0)
                        {
                            // Once FormasPedidoRenegociada is true, later item changes on the same
                            // sale return true without asking for permission again.
                            if (!bsPdv.VendaPdv.FormasPedidoRenegociada)
                            {
                                if (bsPdv.Parametros.AlterLancFinPedido == 1)
                                {
                                    // The permission prompt title starts with the enum member
                                    // name, for example "ExclusaoItem: Renegociar pagamento do
                                    // pedido".
                                    if (ExibeTelaPermissaoOperador(bsPdv.VendaPdv.CodPedido, $"{Enum.GetName(typeof(TipoAcaoOperador), tipoAcaoOperador)}: Renegociar pagamento do pedido", TipoAcessoOperador.permite_renegociar_pedido, true, "", false))
                                    {
                                        bsPdv.VendaPdv.FormasPedidoRenegociada = true;
                                    }
                                }
                                else
                                {
                                    // With renegotiation not configured (AlterLancFinPedido other
                                    // than 1), the message is shown and the flag stays false, so
                                    // the change is refused.
                                    string Msg = "Renegociação de forma(s) de pagamento(s) do(s) pedido(s) não configurada.";

                                    ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { Msg });
                                }
                            }

                            return bsPdv.VendaPdv.FormasPedidoRenegociada;
                        }
                        return true;
                    }
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Returns an empty string when the justification screen is turned off in the parameters.
        /// Otherwise it returns whatever the modal dialog holds in Justificativa after it closes.
        /// </summary>
        public static string ExibirTelaJustificativaCancelamento(int qtdMinimaCaracteres, string titulo)
        {
            if (bsPdv.Parametros.ExibeTelalJustificativaCancel.ToBool()) 
            {
                FrmJustificativa justificativa = null;
                Window owner = GetOwnerWindow();
                justificativa = new FrmJustificativa();
                justificativa.txtTituloJust.Text = titulo;
                justificativa.MinCaracteres = qtdMinimaCaracteres;
                // The owner is set only when one is found; the dialog still opens without it.
                if (owner != null) justificativa.Owner = owner;

                justificativa.ShowDialog();
                return justificativa.Justificativa;
            } 
            else return "";
        }

        public static void AtalhoPedeClientePedido(object sender, KeyEventArgs e)
        {
            // The configured key code is converted to a WPF Key before comparing. Other keys pass
            // through untouched.
            if (e.Key == ConverteTeclas((short)bsPdv.Teclado.CodImportaPedido.Value))
            {
                // The handler must be attached to a FrmPedeString; with any other sender, frm is
                // null and the next line throws.
                FrmPedeString frm = sender as FrmPedeString;
                switch (bsPdv.IdConsultaPedido)
                {
                    // Mode 1 (client) switches back to order entry (0); any other value switches
                    // to client entry (1). The label and the typed input are reset to match.
                    case 1:
                        {
                            frm.ucDisplayPedeString.DisplayTop = "Código do Pedido:";
                            frm.ucDisplayPedeString.DisplayInput = "";
                            frm.ucDisplayPedeString.Focus();
                            bsPdv.IdConsultaPedido = 0;
                        }
                        break;
                    default:
                        {
                            frm.ucDisplayPedeString.DisplayTop = "Código do Cliente:";
                            frm.ucDisplayPedeString.DisplayInput = "";
                            frm.ucDisplayPedeString.Focus();
                            bsPdv.IdConsultaPedido = 1;
                        }
                        break;
                }
                // Marking the key handled stops it from reaching the form's other key handlers.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Marking the input handled discards any composed text that IsNumber rejects, so only
        /// digits are typed.
        /// </summary>
        public static void BloquearTexto(object sender, TextCompositionEventArgs e)
        {
            if (!e.Text.IsNumber())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Like BloquearTexto, but lets one decimal point through. For example, typing "." into
        /// "12" is accepted, while a second "." into "12.5" is rejected. The sender must be a
        /// TextBox or the cast throws.
        /// </summary>
        public static void BloquearTextoEPonto(object sender, TextCompositionEventArgs e)
        {
            if (!e.Text.IsNumber())
            {
                e.Handled = true;
                if (e.Text.Equals(".") && !((TextBox)sender).Text.Contains("."))
                {
                    e.Handled = false;
                }
            }
        }

        private static PDV.UI.Forms.FrmInfo TelaProcessoExecucao = null;
        private static PDV.UI.Forms.FrmInfoReduzida TelaProcessoExecucao2 = null;
        private static int contador = 0;

        // threads de leitura da barra
        public static Thread thrdBarra = null;
        public static Thread thrdBarra2 = null;

        /// <summary>
        /// Created with the current time once, when GBL is first initialised.
        /// </summary>
        public static SimpleClass SimpleCls = new SimpleClass(DateTime.Now);

        #region LEITURA CODIGO BARRAS
        static int errosLeituraCodBarra = 0;
        public static bool MudaCli = true;

        // Controle para descanso da tela.
        public static bool TelaDescansoAtiva = false;
        public static bool TelaVendaFoco = false;

        #region LEITORAPIWIN
        public static bool TxtFrmPesquisaProdutoFocused = false;
        #endregion

        private static bool realizouLimpezaPorta = false;

        #region LEITOR USB
        /// <summary>
        /// Codigo de Barras lido pelo leitor USB
        /// </summary>
        public static string CodBarraLeitorUSB = "";
        #endregion
        #endregion
    }

    /// <summary>
    /// A shortcut legend entry pairing a key label with the text that describes it.
    /// </summary>
    public class LegendaAtalhos
    {
        public string TeclaAtalho { get; set; }
        
        public string DescAtalho { get; set; }
    }
}
