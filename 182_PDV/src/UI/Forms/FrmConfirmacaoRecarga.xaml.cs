/*
 * Drives a WPF confirmation dialog for a phone top-up. It shows the carrier, product, value and
 * phone number from bsPdv.VendaPdv and waits for ESC or ENTER. ESC asks whether to cancel, and
 * closes with a false result if the operator confirms. ENTER builds the transaction and sends it
 * to the online top-up service in a retry loop. On approval it sells a fiscal item and runs
 * payment, and it cancels the open document if the item sale fails. State is shared through the
 * static bsPdv, GBL and FNC objects. Loaded stores the previous owner window, which Closing later
 * restores.
 */
using PDV.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmConfirmacaoRecarga.xaml
    /// </summary>
    public partial class FrmConfirmacaoRecarga
    {
        /// <summary>
        /// Holds the window that was GBL.TelaOwner when this dialog loaded; Closing hands it to
        /// GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;

        #region [ Métodos Auxiliares ]
        public Draberix.ElsaVo.Business.clsProdutoTransacao ConverteProdutoTransacaoRecarga()
        {
            Draberix.ElsaVo.Business.clsProdutoTransacao produtoTransacao = new Draberix.ElsaVo.Business.clsProdutoTransacao();

            // The next purchase code is the highest num_recarga in elsavo_venda plus one, e.g. a
            // maximum of 41 gives 42; it is also stored on the sale as codCompraRV.
            string sql = "select max(num_recarga) from elsavo_venda";
            DataSet ds = bsPdv.dbServer.GetDataSet(sql);
            bsPdv.VendaPdv.codCompraRV = ds.GetCell<int>(0) + 1;
            produtoTransacao.codCompra = bsPdv.VendaPdv.codCompraRV;

            produtoTransacao.codigoProduto = bsPdv.VendaPdv.produtoRecarga.codigoProduto;
            produtoTransacao.dataHoraOperacao = bsPdv.dbLocal.GetDateTimeServer().ToString();
            produtoTransacao.DDD = bsPdv.VendaPdv.dddRecarga;
            produtoTransacao.fone = bsPdv.VendaPdv.telefoneRecarga;

            // Uses the product's sale price when it is above zero, otherwise the typed top-up
            // value formatted to two decimals, so a priced product takes precedence over the
            // entered amount.
            produtoTransacao.valorProduto = bsPdv.VendaPdv.produtoRecarga.vlrPrecoVenda.ToDecimal() > 0 ? bsPdv.VendaPdv.produtoRecarga.vlrPrecoVenda : bsPdv.VendaPdv.valorRecarga.ToDecimalFormat(2);
            return produtoTransacao;
        }

        /// <summary>
        /// Wraps the approved value as a fiscal item under the RECARGA totalizer, with the string
        /// converted to a two-decimal amount.
        /// </summary>
        public ProdutoCNF ConverteProdutoCNF(string valorProduto)
        {
            ProdutoCNF produtoCNF = new ProdutoCNF();
            produtoCNF.Totalizador = "RECARGA";
            produtoCNF.VlrVenda = valorProduto.ToDecimal(2);
            return produtoCNF;
        }
        #endregion

        #region [ Construtor ]
        public FrmConfirmacaoRecarga()
        {
            InitializeComponent();
            this.ucDisplayCodigoBarras.txtDisplayInput.IsReadOnly = true;
        }
        
        #endregion
        /// <summary>
        /// Set only while FNC.Pagamento runs, so PreviewKeyDown ignores keys during payment.
        /// </summary>
        bool pagamento = false;
        private void frmConfirmacaoRecarga_ContentRendered(object sender, EventArgs e)
        {
            this.txtOperadora.Text = string.Format("{0} - {1}", bsPdv.VendaPdv.operadoraRecarga.nomeOperadora, bsPdv.VendaPdv.produtoRecarga.nomeProduto);
            this.txtValor.Text = "R$ " + bsPdv.VendaPdv.valorRecarga.ToDecimalFormat(2);
            // The phone is parsed as an integer and grouped from the right, e.g. 987654321 becomes
            // 98765-4321, shown after the DDD in parentheses.
            this.txtTelefone.Text = string.Format("({0}) {1}", bsPdv.VendaPdv.dddRecarga, Convert.ToInt32(bsPdv.VendaPdv.telefoneRecarga).ToString("#####-####"));

            // On the reduced keyboard the same prompt is mirrored on its display, with the ESC and
            // ENTER options on the second line.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                string txt = FNC.ReduzTexto("CONFIRME OS DADOS DA RECARGA E PRESSIONE ", true);
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(txt, "<ESC> CANCELA OU <ENTER> CONFIRMA");
            }
        }        

        private void frmConfirmacaoRecarga_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key resets the main window's idle counter, including keys that are then ignored.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (pagamento)
            {
                return;
            }
            #region [ ESC ]
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                var frmConfirmacao = new FrmPergunta();
                frmConfirmacao.txtTitulo.Text = bsPdv.MSG_TITULO_PDV;
                frmConfirmacao.txtMensagem.Text = "Cancelar a recarga?";

                var tela = GBL.GetOwnerWindow();
                if (tela != null)
                    frmConfirmacao.Owner = tela;

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.MsgConfirmacao();
                }

                // Confirming closes this dialog with a false result; declining restores the
                // reduced keyboard prompt and keeps the dialog open.
                if (frmConfirmacao.ShowDialog().Value)
                {
                    DialogResult = false;
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        string txt = FNC.ReduzTexto("CONFIRME OS DADOS DA RECARGA E PRESSIONE ", true);
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(txt, "<ESC> CANCELA OU <ENTER> CONFIRMA");
                    }
                }

                e.Handled = true;
            }
            #endregion
            #region [ ENTER ]
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value))
            {
                bool ok = false;
                // The transaction comes from FNC.ConverteProdutoTransacaoRecarga; a null result
                // leaves the dialog open and swallows the key.
                bsPdv.VendaPdv.produtoTransacao = FNC.ConverteProdutoTransacaoRecarga();

                if (bsPdv.VendaPdv.produtoTransacao.IsNull())
                {
                    e.Handled = true;
                    return;
                }

                string msg = "";
                string nsu = "";
                bool monitorar = false;
                List<object> LstParamOnline = new List<object>();
                // Each pass resets ok and monitorar, so every attempt starts clean; the loop
                // repeats only when the operator accepts a retry.
                do
                {
                    ok = false;
                    monitorar = false;
                    try
                    {
                        bsPdv.ExibirTelaProcesso(bsPdv.MSG_TITULO_PDV, new List<string>() { "Comunicando com servidor de recargas" });
                        ok = bsPdv.ServicoElsaVo.TransacaoRecargaOnline(bsPdv.VendaPdv.produtoTransacao, out msg, out nsu, out LstParamOnline);
                        bsPdv.VendaPdv.nsu = nsu;
                        // A non-empty list is read at five fixed positions in this order: online
                        // code, promotional message, PIN, series and store name.
                        if (LstParamOnline.Count > 0)
                        {
                            bsPdv.VendaPdv.RvCodOnline = LstParamOnline[0].ToString().ToInt32();
                            bsPdv.VendaPdv.RvMensgPromo = LstParamOnline[1].ToString();
                            bsPdv.VendaPdv.RVPin = LstParamOnline[2].ToString();
                            bsPdv.VendaPdv.RVSerie = LstParamOnline[3].ToString().ToInt32();
                            bsPdv.VendaPdv.RvNomeLoja = LstParamOnline[4].ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // After an exception ok stays false, so the flow falls to the retry branch
                        // below.
                        FNC.TratarErro(ex);
                        bsPdv.FechaTelaProcesso();
                        bsPdv.ExibirTelaMsg(114, 14);
                    }
                    bsPdv.FechaTelaProcesso();

                    if (ok) //OK-se a recarga ok pode vender 
                    {
                        ProdutoCNF prodCNF = ConverteProdutoCNF(bsPdv.VendaPdv.produtoTransacao.valorProduto);
                        bsPdv.VendaPdv.produtoCNF = prodCNF;
                        // The top-up has already been approved online at this point; payment runs
                        // only if the fiscal item sale also succeeds.
                        ok = bsPdv.VendaPdv.VendeItemCNF(prodCNF);

                        if (ok)
                        {                            
                            pagamento = true;
                            FNC.Pagamento(99);
                            pagamento = false;
                            monitorar = false;
                        }                                                         
                        else
                        {
                            // On item failure the sale's customer is reset, the open document is
                            // cancelled and the sale is marked as no longer in progress; monitorar
                            // stays false, so the loop ends.
                            bsPdv.VendaPdv.cadClienteVenda = new CadCliente();
                            bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Ocorreu um erro ao realizar a recarga", " O Cupom será cancelado" }); 
                            FNC.CancelaDocAberto(false, true, false);
                            Status.EmProcessoVenda = false;
                        }                                                    
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgConfirmacao();
                        }
                        // A retry is offered only when the service returned a message; with an
                        // empty message the loop ends.
                        if (msg.IsNotNullOrEmpty())
                            monitorar = bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, $"{msg}{Environment.NewLine}Tentar novamente?", true);
                    }
                } while (monitorar);

                // Reached after payment, after a cancelled document, or when no retry is taken,
                // and each of these paths closes the dialog with a true result.
                DialogResult = true;
                Close();
                e.Handled = true;
            }
            #endregion
            else
            {
                // All other keys are swallowed.
                e.Handled = true;
            }
        }

        private void frmConfirmacaoRecarga_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmConfirmacaoRecarga_Loaded(object sender, RoutedEventArgs e)
        {
            // Saves the current owner and registers this dialog as GBL.TelaOwner until Closing
            // restores the saved one.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmConfirmacaoRecarga;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        private void frmConfirmacaoRecarga_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement and clicks also reset the idle counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmConfirmacaoRecarga_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }
    }
}
