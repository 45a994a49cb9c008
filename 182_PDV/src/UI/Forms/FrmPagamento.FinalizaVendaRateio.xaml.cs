/*
 * Finishes a sale in the payment window. It prints the credit or debit card receipt on the dual
 * printer in two copies, cutting the paper and pausing for the operator between them. It spreads
 * sale-level discounts and surcharges over the items and works out seller commission and the
 * service-fee total. It also updates the stored customer name and closes the sale. All methods
 * share state through bsPdv (sale, printers, parameters) and the Status flags. In ImprimeCCDDual
 * the store copy is printed only after the customer copy succeeds and EsperarInteracaoOperador has
 * returned. In RatearDescAcresItem comanda discounts are spread first, then the surcharge, then
 * the rest of the discount.
 */
using Draberix.Automacao.Dual;
using Draberix.Automacao.ECF;
using Draberix.Solus.Comanda;
using Draberix.Solus.GB;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Classes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    {
        /// <summary>
        /// Builds and prints the customer copy, and only when that print returns code 1 does it
        /// pause and print the store copy with the footer. It returns the last printer result, or
        /// an empty RetornoDual if an exception occurs before any print.
        /// </summary>
        public RetornoDual ImprimeCCDDual(_FormaPGTO forma, bool sat)
        {
            bool ModoTreinamento = Status.ModoTreinamentoAtivo;
            RetornoDual retornoDual = new RetornoDual();
            List<string> listToPrint = new List<string>();
            // fontelarga is true when FontePequena is 55 or more, and fonte then takes
            // FontePequena; otherwise fonte takes FonteNormal. For example, FontePequena 48 gives
            // fontelarga false and fonte = FonteNormal.
            bool fontelarga = (bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena < 55) ? false : true; ;
            int fonte = (bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena < 55) ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena;
            // divSpc1 is the width of the left label column and divSpc2 the width of the
            // right-aligned value column: 44+13 by default, 24+8 when fonte is 32. The EPSON and
            // EPSONV settings come after the font check, so they override it.
            int divSpc1 = 44;
            int divSpc2 = 13;
            if (fonte == 32)
            {
                divSpc2 = 8;
                divSpc1 = 24;
            }
            if (bsPdv.Pdv.MarcaDual == "EPSON")
            {
                divSpc2 = 28;
                divSpc1 = 27;
            }
            if (bsPdv.Pdv.MarcaDual == "EPSONV")
            {
                divSpc2 = 26;
                divSpc1 = 25;
            }
            try
            {
                // Without a custom header message, the company block is printed, ending in a
                // CNPJ/IE line made of two 24-character columns.
                if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
                {
                    listToPrint.Add(bsPdv.Empresa.RazaoSocial);
                    listToPrint.Add(bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " - " + bsPdv.Empresa.Bairro);
                    listToPrint.Add(bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF);
                    listToPrint.Add(("CNPJ: " + bsPdv.Empresa.Cnpj).FillToRight(' ', 24) + ("IE: " + bsPdv.Empresa.IE).FillToLeft(' ', 24));
                }
                else
                {
                    listToPrint.Add(bsPdv.Parametros.MsgCabecalhoNf);
                }

                listToPrint.Add("");
                listToPrint.Add("COMPROVANTE DE CREDITO OU DEBITO".FillRL(' ', fonte));
                listToPrint.Add(forma.Descricao.FillRL(' ', fonte));
                listToPrint.Add("01ª Via".FillRL(' ', fonte));

                // The SAT CFe number is used only when sat is true, training mode is off and
                // EmProcessoRV is false; in every other case the COO is printed.
                string numeroVenda = sat ? !ModoTreinamento ? Status.EmProcessoRV ? bsPdv.VendaPdv.coo.ToString() : bsPdv.VendaPdv.infoRetornoCuponsSat.NumeroCFe : bsPdv.VendaPdv.coo.ToString() : bsPdv.VendaPdv.coo.ToString();
                // Same three conditions as the line above: the CFe total from the SAT return,
                // otherwise Valores.Pagar, formatted with 2 decimals.
                string valorVenda = sat ? !ModoTreinamento ? !Status.EmProcessoRV ? bsPdv.VendaPdv.infoRetornoCuponsSat.ValorTotalCFe.ToDecimalFormat(2) : bsPdv.VendaPdv.Valores.Pagar.ToDecimalFormat(2) : bsPdv.VendaPdv.Valores.Pagar.ToDecimalFormat(2) : bsPdv.VendaPdv.Valores.Pagar.ToDecimalFormat(2);
                listToPrint.Add("Num do documento vinculado".FillToRight(' ', divSpc1) + numeroVenda.FillToLeft(' ', divSpc2)); ;
                listToPrint.Add("Valor da compra: ".FillToRight(' ', divSpc1) + valorVenda.FillToLeft(' ', divSpc2));
                listToPrint.Add("Valor do pagamento: ".FillToRight(' ', divSpc1) + forma.ValorPago.ToDecimalFormat(2).FillToLeft(' ', divSpc2));
                // Customer-copy text returned by the TEF transaction.
                listToPrint.Add(forma.TransacaoTef.TextoViaCliente);
                listToPrint = FNC.AvancoLinhasDual(listToPrint);
                // MontaImpressao receives and returns the shared bsPdv.ListImpDual, so the lines
                // are accumulated in that buffer before Imprimir sends it.
                bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, listToPrint, false, false, fontelarga, false);
                retornoDual = FNC.Imprimir(bsPdv.ListImpDual, false);
                // Code 1 is treated as success; on any other code the store copy is skipped and
                // the failing result is returned.
                if (retornoDual.Retorno.Codigo == 1)
                {
                    // For the Epson models, an extra line-advance block is appended to the buffer
                    // before the pause.
                    if (bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual == "EPSONV")
                    {
                        listToPrint = new List<string>();
                        listToPrint = FNC.AvancoLinhasDual(listToPrint);
                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, listToPrint, false, false, fontelarga, false);
                    }
                    // Cuts the paper and holds the UI until the wait flag is released, so the
                    // first copy can be taken before the second prints.
                    EsperarInteracaoOperador();
                    listToPrint = new List<string>();
                    // The store copy holds the TEF store text, an optional footer message
                    // separated by a blank line, and the general footer.
                    listToPrint.Add(forma.TransacaoTef.TextoViaLoja);
                    if (bsPdv.Parametros.MsgRodapeNf.IsNotNullOrEmpty())
                    {
                        listToPrint.Add("");
                        listToPrint.Add(bsPdv.Parametros.MsgRodapeNf);
                    }

                    listToPrint.AddRange(FNC.RodapeGeralNF("", fontelarga));

                    listToPrint = FNC.AvancoLinhasDual(listToPrint);
                    bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, listToPrint, false, false, fontelarga, true);

                    retornoDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                }
            }
            catch
            {
                listToPrint = null;
            }

            // After a caught exception the caller still gets whatever result was last assigned,
            // possibly the default one.
            return retornoDual;
        }


        #region métodos privates
        /// <summary>
        /// The error messages are joined without separators for the small keyboard display. The
        /// full error list is then always shown in a message screen, whether or not that display
        /// exists.
        /// </summary>
        private void ExibirErroEcfTelaDisplayTec(RetornoIF retorno)
        {
            StringBuilder mensagemSb = new StringBuilder();
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                foreach (MensagemIF msg in retorno.Erros)
                    mensagemSb.Append(msg.Mensagem);

                ExibirDisplay(mensagemSb.ToString());
            }
            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retorno.Erros);
        }

        /// <summary>
        /// Does nothing without the reduced keyboard; otherwise it clears the display, writes the
        /// shortened message, and writes the ESC prompt at row 2, column 0.
        /// </summary>
        private void ExibirDisplay(string mensagem)
        {
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto(mensagem, true));
                bsPdv.TECBLO.ExibirTexto(FNC.ReduzTexto("PRESSIONE <ESC> PARA CONTINUAR", true), 2, 0);
            }
        }

        /// <summary>
        /// Feeds and cuts according to the printer model, then re-enables input and shows the
        /// second-copy prompt. It keeps the UI thread pumping until _continuar is true, then blocks
        /// input again and shows the finalizing message.
        /// </summary>
        private void EsperarInteracaoOperador()
        {
            if (bsPdv.Pdv.UsaEcf)
            {
                RetornoIF retornoLinhasEspacamento = new RetornoIF();
                // On the Elgin model the cut is tried first, and only if it fails (code other than
                // 1) are 11 blank lines fed instead.
                if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Elgin.EGFRECF)
                {
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                    if (retornoLinhasEspacamento.Retorno.Codigo != 1)
                        retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd("\n\n\n\n\n\n\n\n\n\n\n");
                }
                else if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Epson.EPTMT81F)
                {
                    // Builds NumLinhaEspDual newlines, each followed by a space. For example, 3
                    // becomes "\n \n \n ". The feed goes before the cut.
                    int numeroLinhas = bsPdv.Pdv.NumLinhaEspDual;
                    string sLinhasEspacamento = new string('\n', numeroLinhas);
                    sLinhasEspacamento = sLinhasEspacamento.Replace("\n", "\n ");
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd(sLinhasEspacamento);
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                }
                else if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Bematech.BemaECF)
                {
                    // Both Bematech models feed six lines, then cut.
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd("\n\n\n\n\n\n");
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                }
                else if (bsPdv.ECFBLO.It_ecf is Draberix.Automacao.ECF.Bematech.BemaECF2100)
                {
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd("\n\n\n\n\n\n");//ALINHAR 2ª VIA DO CCD
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                }
                else if (bsPdv.Pdv.MarcaEcf == "DARUMA")
                {
                    int numeroLinhas = bsPdv.Pdv.NumLinhaEspDual;
                    string sLinhasEspacamento = new string('\n', numeroLinhas);
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd(sLinhasEspacamento);
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                }
                else if (bsPdv.Pdv.MarcaEcf == "SWEDA")
                {
                    int numeroLinhas = bsPdv.Pdv.NumLinhaEspDual;
                    string sLinhasEspacamento = new string('\n', numeroLinhas);
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd(sLinhasEspacamento);
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                }
                else
                {
                    // Fallback order is the reverse of the other branches: cut first, then feed
                    // six lines.
                    retornoLinhasEspacamento = bsPdv.ECFBLO.It_ecf.AcionaGuilhotina();
                    bsPdv.ECFBLO.It_ecf.ImprimeTextoCcd("\n\n\n\n\n\n");
                }
            }
            else if (bsPdv.Pdv.UsaDual)
            {
                // Dual printer only: cut with no extra feed.
                bsPdv.DUALBLO.It_ecnf.AcionaGuilhotina();
            }

            // Input is unblocked only for the wait and blocked again once the loop ends.
            FNC.BlockInput(false);
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.It_teclado.ExibeTexto("PRESSIONE ENTER PARA 2º VIA", 0, 0);
            }
            SetaDisplayTL("PRESSIONE ENTER PARA 2º VIA");
            // The operator display is disabled and the window takes focus, so keystrokes reach the
            // window during the pause.
            ucDisplayOperador.IsEnabled = false;
            Focus();
            GBL.Repaint(this);

            try
            {
                TimerCallback cb = new TimerCallback(TimerCallback);
                // One-shot timer: due after 3000 ms with period 0, so it fires once, on a
                // thread-pool thread, and sets _continuar.
                Timer timer = new Timer(cb, null, 3000, 0);
                _continuar = false;
                // Invoking an empty delegate at Background priority lets pending dispatcher work
                // (repaints, input) run while the UI thread waits. Sleep(200) limits the polling
                // rate. Any code that sets _continuar to true also ends the wait.
                while (_continuar == false)
                {
                    Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(() => { }));
                    Thread.Sleep(200);
                }
                // Keeps the timer reachable until the loop ends, so it cannot be collected before
                // it fires.
                GC.KeepAlive(timer);
            }
            catch
            {
            }
            FNC.BlockInput(true);
            ExibeDisplayFinalizandoCupom();
            SetaDisplayTL("AGUARDE, FINALIZANDO O CUPOM");
            ucDisplayOperador.IsEnabled = true;
        }

        private void TimerCallback(Object state)
        {
            _continuar = true;
        }

        /// <summary>
        /// Changes NOME_CLIENTE only when the stored value is exactly "CONSUMIDOR". The row is
        /// keyed by company, sale id, COO and movement date, with the date's slashes turned into
        /// dots. Every failure is only logged.
        /// </summary>
        private void AlterarNomeClienteBd()
        {
            try
            {
                string sqlCommand = "SELECT NOME_CLIENTE FROM PDV_VENDA_CF WHERE ID_EMPRESA = " + bsPdv.VendaPdv.cadClienteVenda.IdEmpresa + " AND ID_PDV_VENDA_CF = " + bsPdv.VendaPdv.IdPdvVendaCf + " AND COO = " + bsPdv.VendaPdv.coo + " AND DATA_MOVTO = '" + bsPdv.VendaPdv.DataMovto.ToShortDateString().Replace("/", ".") + "'";
                DataSet ds = bsPdv.dbLocal.GetDataSet(sqlCommand);
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.GetRowCell<string>(0, "NOME_CLIENTE").Equals("CONSUMIDOR"))
                        {
                            string dataHoraAlteracao = bsPdv.PDVDAO.RetornaDataHoraBd().ToString().Replace("/", ".");
                            // Single quotes in the name are doubled so the value stays inside the
                            // SQL string literal.
                            string nomeCliente = bsPdv.VendaPdv.cadClienteVenda.Nome == null ? null : bsPdv.VendaPdv.cadClienteVenda.Nome.Replace("'", "''");
                            string sqlCommand2 = "UPDATE PDV_VENDA_CF SET NOME_CLIENTE = '" + nomeCliente + "', DATAHORA_ALTERACAO = '" + dataHoraAlteracao + "' WHERE ID_EMPRESA = " + bsPdv.VendaPdv.cadClienteVenda.IdEmpresa + " AND ID_PDV_VENDA_CF = " + bsPdv.VendaPdv.IdPdvVendaCf + " AND COO = " + bsPdv.VendaPdv.coo + " AND DATA_MOVTO = '" + bsPdv.VendaPdv.DataMovto.ToShortDateString().Replace("/", ".") + "'";
                            // Zero affected rows counts as failure and is logged; no exception is
                            // raised.
                            bool result = bsPdv.dbLocal.ExecuteNonQuery(sqlCommand2) > 0;
                            if (!result)
                            {
                                FNC.GravaLogInfo("Falha na alteração do nome do cliente na tabela pdv_venda_cf!");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Falha ao executar o método AlterarNomeClienteBd()." + e);
            }
        }

        public bool VerificaFormasParaAbrirGaveta()
        {
            // True as soon as any payment form has AbreGaveta set; Find returns null when none
            // matches.
            _FormaPGTO f = bsPdv.VendaPdv.FormasList.Find(F => F.AbreGaveta == true);

            if (f != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs only with a connected local database. For each form with DescComissao, it adds
        /// (ValorPago - TaxaForma) * DescComissao / 100 to perdesc. For example, 100 paid, rate 5
        /// and 2% give 1.90.
        /// </summary>
        private void ComissaoVendedor()
        {
            try
            {
                if (bsPdv.dbLocal.IsConnected())
                {
                    decimal perdesc = 0;
                    for (int i = 0; i < bsPdv.VendaPdv.FormasList.Count; i++)
                    {
                        if (bsPdv.VendaPdv.FormasList[i].DescComissao != 0)
                        {
                            decimal base1 = bsPdv.VendaPdv.FormasList[i].ValorPago - bsPdv.VendaPdv.FormasList[i].TaxaForma;
                            perdesc += base1 * bsPdv.VendaPdv.FormasList[i].DescComissao / 100;
                        }
                    }
                    try
                    {
                        // The deduction is expressed as a percentage of Compra - Desconto: 1.90
                        // over 95 gives 2. When that difference is 0, PercDescComissao keeps its
                        // previous value.
                        if (bsPdv.VendaPdv.Valores.Compra - bsPdv.VendaPdv.Valores.Desconto != 0)
                        {
                            bsPdv.VendaPdv.Valores.PercDescComissao = perdesc / (bsPdv.VendaPdv.Valores.Compra - bsPdv.VendaPdv.Valores.Desconto) * 100;
                        }
                    }
                    catch
                    {
                        bsPdv.VendaPdv.Valores.PercDescComissao = 0;
                    }

                    BsComissaoVendedor oBS = new BsComissaoVendedor(bsPdv.dbLocal);
                    List<MdProdComissao> MdProdComissaoList = new List<MdProdComissao>();
                    // Every product is sent, inactive ones included, with the active flag passed
                    // as !Inativo.
                    foreach (Produto p in bsPdv.VendaPdv.listaProd)
                    {
                        MdProdComissaoList.Add(new MdProdComissao(!p.Inativo, p.CodVendedor, p.produto.VlrComissao));
                    }
                    // The calculated per-seller list is kept in the VendedorList field.
                    VendedorList = oBS.CalculaComissaoVendedor(bsPdv.VendaPdv.Valores.PerDesc, bsPdv.VendaPdv.Valores.PercDescComissao, MdProdComissaoList);
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro no método ComissaoVendedor. " + e);
            }
        }

        /// <summary>
        /// Sums VlrTaxaServico over the items that are not inactive; any exception yields 0.
        /// </summary>
        private decimal valorTaxaDeServico()
        {
            try
            {
                decimal retorno = 0;

                for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                {
                    if (!bsPdv.VendaPdv.listaProd[i].Inativo)
                    {
                        retorno += bsPdv.VendaPdv.listaProd[i].Prod.VlrTaxaServico;
                    }
                }
                return retorno;
            }
            catch
            {
                return 0;
            }

        }

        /// <summary>
        /// A new sale is allowed only when the upper-cased top display text equals caixaLivre and
        /// the drawer check passes; errors are logged and give false.
        /// </summary>
        private bool LiberarNovaVenda()
        {
            try
            {
                return ucDisplayOperador.txtDisplayTop.Text.ToUpper() == caixaLivre && FNC.GavetaOK();
            }
            catch(Exception e)
            {
                FNC.GravaLogInfo("Erro no método LiberarNovaVenda. " + e);
                return false;
            }

        }

        /// <summary>
        /// With gravarArquivo, it writes the CNF file (its result unchecked) in CNF mode, otherwise
        /// the sale file, warning if that write fails. It then always closes the coupon and
        /// restarts the sale screen unless an exception is thrown.
        /// </summary>
        public void FinalizaVenda(bool gravarArquivo = true)
        {
            try
            {
                if (gravarArquivo)
                {
                    if (Status.EmProcessoCnf)
                    {
                        bsPdv.VendaPdv.GravaArquivoCNF();
                    }
                    else if (!bsPdv.VendaPdv.GravaArquivoVenda())
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao gerar arquivo de venda!" });
                    }
                }

                FNC.CupomAberto(false);
                GBL.FrmVendaREF.Iniciar_UI(true);
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao finalizar a venda." + e);
            }
        }
        #endregion
        #region RateioProduto

        /// <summary>
        /// The surcharge is spread before the discount in both modes. The returned value is the
        /// result of the last rateio call. When neither CNF nor sale mode is active, nothing is
        /// spread and true is returned.
        /// </summary>
        public bool RatearDescAcresItem()
        {
            string msgErro;
            bool retorno = true;
            if (Status.EmProcessoCnf)
            {
                retorno = RatearDescontoAcrescimoItensCNF("A", ref bsPdv.VendaPdv.produtoCNF, default(EnmTipoValorRateio), bsPdv.VendaPdv.Valores.Acrescimo2, out msgErro);
                if (!retorno)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao ratear o acréscimo para os itens.", msgErro });
                }

                retorno = RatearDescontoAcrescimoItensCNF("D", ref bsPdv.VendaPdv.produtoCNF, default(EnmTipoValorRateio), bsPdv.VendaPdv.Valores.Desconto2, out msgErro);
                if (!retorno)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao ratear o desconto para os itens.\n", msgErro });
                }
            }
            else if (Status.EmProcessoVenda)
            {
                // Comanda discounts are spread first and subtracted from Desconto2 below. For
                // example, Desconto2 10 with DescontoComandas 4 leaves 6 for the general pass.
                RatearDescontoItensComandas(ref bsPdv.VendaPdv.listaProd);

                retorno = RatearDescontoAcrescimoItens("A", ref bsPdv.VendaPdv.listaProd, default(EnmTipoValorRateio), bsPdv.VendaPdv.Valores.Acrescimo2, out msgErro);
                if (!retorno)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao ratear o acréscimo para os itens.", msgErro });
                }

                retorno = RatearDescontoAcrescimoItens("D", ref bsPdv.VendaPdv.listaProd, default(EnmTipoValorRateio), (bsPdv.VendaPdv.Valores.Desconto2 - bsPdv.VendaPdv.DescontoComandas), out msgErro);
                if (!retorno)
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string>() { "Erro ao ratear o desconto para os itens.\n", msgErro });
                }
            }

            return retorno;
        }

        /// <summary>
        /// Ratear os descontos dados na comanda proporcionalmente entre os itens que fazem parte da mesma.
        /// </summary>
        private void RatearDescontoItensComandas(ref List<Produto> itens)
        {
            // For each comanda, the matching items are selected, excluding consumption, cover and
            // service-fee complement barcodes, and that comanda's discount is spread over them.
            // Exceptions are only logged.
            try
            {
                if (bsPdv.VendaPdv.ListaDescontoComandas.Count > 0)
                {
                    foreach (DescontosComandas rateioItensComanda in bsPdv.VendaPdv.ListaDescontoComandas)
                    {
                        List<Produto> prodList = itens.FindAll(p => p.Inativo == false);
                        prodList = itens.FindAll(p => p.prodTaxa == false);
                        prodList = prodList.FindAll(p => p.codComanda == rateioItensComanda.CodComanda);
                        prodList = prodList.FindAll(p => p.produto.CodBarra != bsPdv.Parametros.CodBarraComplConsumacao);
                        prodList = prodList.FindAll(p => p.produto.CodBarra != bsPdv.Parametros.CodBarraComplCouvert);
                        prodList = prodList.FindAll(p => p.produto.CodBarra != bsPdv.Parametros.CodBarraComplTxServico);

                        if (prodList != null && prodList.Count > 0)
                        {
                            decimal valMercad = prodList.Sum(i => i.VlrLiquido);
                            List<int> listId = new List<int>();
                            List<MdProdRateio> prodRateioList = new List<MdProdRateio>();

                            foreach (Produto its2 in prodList)
                            {
                                // idCfItem - 1 maps each selected item back to its position in
                                // itens, treating idCfItem as 1-based: item 3 updates itens[2].
                                listId.Add(its2.idCfItem - 1);
                                // MdProdRateio is built from produto, so the item's Inativo and
                                // VlrLiquido are copied into it first.
                                its2.produto.Inativo = its2.Inativo;
                                its2.produto.VlrLiquido = its2.VlrLiquido;
                                MdProdRateio mdRat = new MdProdRateio(its2.produto);
                                prodRateioList.Add(mdRat);
                            }

                            EnmModoRateio modo = EnmModoRateio.PadraoSistema;
                            BsRateio bsRateio = new BsRateio(modo, bsPdv.SYS_REGRA_IAT);
                            // Spreads the comanda's discount as a fixed value with 2 decimals over
                            // the selected items.
                            bsRateio.Ratear(EnmTipoValorRateio.Valor, rateioItensComanda.VlrDescontoComanda, 2, ref prodRateioList);

                            int id = 0;
                            foreach (MdProdRateio obj in prodRateioList)
                            {
                                // The comanda share (as an absolute value) is added to the item's
                                // own VlrDesconto; for inactive items VlrDescontoTotal is just
                                // VlrDesconto.
                                itens[listId[id]].VlrDescontoTotal = (obj.Prod.Inativo == false) ? Math.Abs(obj.VlrRateado) + itens[listId[id]].VlrDesconto : itens[listId[id]].VlrDesconto;
                                id++;
                            }
                        }
                    }
                }
            }
            catch (Exception erroRateioExc)
            {
                FNC.GravaLogInfo("Exceção ao ratear desconto para os itens da(s) comanda(s)." + ' ' + erroRateioExc);
            }
        }

        /// <summary>
        /// Spreads a discount ("D") or surcharge ("A") over the items by value or percentage. It
        /// rejects, only on ECF and only for surcharges, an amount that reaches the goods total or
        /// 100%. Returns false with msgErro on rejection or exception.
        /// </summary>
        private bool RatearDescontoAcrescimoItens(string tipoAD, ref List<Produto> itens, EnmTipoValorRateio tipoRateio, decimal ValorOuPercentual, out string msgErro)
        {
            msgErro = null;
            bool retorno = true;
            try
            {
                retorno = true;
                List<Produto> prodList = itens.FindAll(p => p.Inativo == false);
                prodList = itens.FindAll(p => p.prodTaxa == false);
                if (prodList != null && prodList.Count > 0)
                {
                    decimal valMercad = prodList.Sum(i => i.VlrLiquido);
                    switch (tipoRateio)
                    {
                        case EnmTipoValorRateio.Valor:
                            // For example, a goods total of 50 and a surcharge of 50 on ECF is
                            // rejected before any item changes.
                            if (Math.Abs(ValorOuPercentual) >= valMercad && bsPdv.Pdv.UsaEcf && tipoAD == "A")
                            {
                                msgErro = "O valor do acréscimo na forma de pagamento é maior que o valor total dos itens, verifique o acréscimo e a taxa.";
                                retorno = false;
                                return retorno;
                            }
                            break;

                        case EnmTipoValorRateio.Percentual:
                            if (Math.Abs(ValorOuPercentual) >= 100 && bsPdv.Pdv.UsaEcf && tipoAD == "A")
                            {
                                msgErro = "O percentual a ser rateado deve ser menor do que 100%.";
                                retorno = false;
                                return retorno;
                            }
                            break;
                    }

                    List<MdProdRateio> prodRateioList = new List<MdProdRateio>();
                    // The rateio list is built from all of itens, so its position id matches
                    // itens[id] in the write-back loop.
                    foreach (Produto its2 in itens)
                    {
                        its2.produto.Inativo = its2.Inativo;
                        its2.produto.VlrLiquido = its2.VlrLiquido;
                        MdProdRateio mdRat = new MdProdRateio(its2.produto);
                        prodRateioList.Add(mdRat);
                    }

                    EnmModoRateio modo = EnmModoRateio.PadraoSistema;
                    BsRateio bsRateio = new BsRateio(modo, bsPdv.SYS_REGRA_IAT);
                    bsRateio.Ratear(tipoRateio, ValorOuPercentual, 2, ref prodRateioList);

                    int id = 0;
                    foreach (MdProdRateio obj in prodRateioList)
                    {
                        // For a discount, an existing VlrDescontoTotal (e.g. set by the comanda
                        // pass) is added to; otherwise the total starts from the item's
                        // VlrDesconto.
                        if (tipoAD == "D")
                        {
                            if (itens[id].VlrDescontoTotal > 0)
                            {
                                itens[id].VlrDescontoTotal = (obj.Prod.Inativo == false) ? Math.Abs(obj.VlrRateado) + itens[id].VlrDescontoTotal : itens[id].VlrDescontoTotal;
                            }
                            else
                            {
                                itens[id].VlrDescontoTotal = (obj.Prod.Inativo == false) ? Math.Abs(obj.VlrRateado) + itens[id].VlrDesconto : itens[id].VlrDesconto;
                            }
                        }
                        else if (tipoAD == "A")
                        {
                            // The surcharge keeps the sign of VlrRateado, whereas the discount
                            // uses its absolute value.
                            itens[id].VlrAcrescimoTotal = (obj.Prod.Inativo == false) ? obj.VlrRateado + itens[id].VlrAcrescimo : itens[id].VlrAcrescimo;
                        }

                        id++;
                    }
                }
            }
            catch (Exception erroRateio)
            {
                // The message shows the amount with four decimals and the rateio type in lower
                // case, and is logged together with the exception.
                msgErro = "Exceção ao ratear o " + tipoRateio.ToString().ToLower() + " de " + ValorOuPercentual.ToString("#,##0.0000") + " para os itens do PDV.";
                FNC.GravaLogInfo(msgErro + ' ' + erroRateio);
                retorno = false;
            }
            return retorno;

        }
        #endregion
    }
}
