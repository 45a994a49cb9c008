/*
 * Shows a WPF window with three panels: the key map, the PDV configuration and the PDV status.
 * Only one panel is visible at a time, and Tab or F1 cycles through them. On Loaded it saves the
 * current owner window, makes itself the owner, resets DescansoTela.Descanso, fills the info bar
 * and then fills all three panels once from the global state in bsPdv and the helpers in FNC.
 * After that, switching panels only changes visibility and reloads nothing. Escape or the
 * keyboard's configured escape code closes it, and Closing passes the saved owner back to
 * GBL.ClosingTela.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PDV.BL;
using PDV.DL.Tabelas;
using PDV.BL.SqlLiteModels;
using System.Net;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para frmMapaTeclas.xaml
    /// </summary>
    public partial class FrmMapaTeclas : Window
    {
        /// <summary>
        /// Owner window that was active before this one. Loaded sets it before replacing
        /// GBL.TelaOwner, and Closing hands it to GBL.ClosingTela.
        /// </summary>
        public Window TelaOwnerFocus;

        /// <summary>
        /// Current panel: "mapa_tecla", "cfg_pdv" or "stat_pdv". SetaTela shows the status panel
        /// for any value other than the first two.
        /// </summary>
        private string modoTela = "mapa_tecla";

        public FrmMapaTeclas()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because SetaTela uses the named panel controls. The
            // key map is visible before Loaded fills any panel.
            SetaTela(modoTela);
        }

        /// <summary>
        /// Maps a Windows virtual-key code to the WPF Key name through KeyInterop; for example, 112
        /// gives "F1".
        /// </summary>
        public string ConverteTeclas(int Tecla)
        {
            return System.Windows.Input.KeyInterop.KeyFromVirtualKey(Tecla).ToString();
        }

        /// <summary>
        /// Fills the status panel. The whole body sits in one try, so an exception goes to
        /// FNC.TratarErro and stops the remaining fields from being filled.
        /// </summary>
        public  void CarregarStatus()
        {

            try {
                // Substring(10) drops the first ten characters of the server URL. A null or
                // shorter URL throws here and skips the entire status panel.
                ctrlStatusPdv.txtCaminhoConcentrador.Text = bsPdv.ArqConfigPdv.UrlSrvSynoza.Substring(10);

                var _cargaparametros = "";
                var _cargaprodSql = "";
                var _cargadados = "";

                // The three load dates and the Z reduction are cleared first, so a missing value
                // shows as blank rather than leaving old text.
                ctrlStatusPdv.txtDataCargaDados.Text = "";
                ctrlStatusPdv.txtDataCargaParametros.Text = "";
                ctrlStatusPdv.txtDataCargaProd.Text = "";
                ctrlStatusPdv.txtReducaoZ.Text = "";

                // The out arguments arrive in the order parameters, data, products, which is not
                // the order of the local declarations above.
                FNC.RetornaUltimasCargas(out _cargaparametros, out _cargadados, out _cargaprodSql);


                if (!string.IsNullOrEmpty(_cargadados)) {
                    // Each non-empty load string is parsed with ToDateTime and shown as
                    // day/month/two-digit-year hour:minute.
                    ctrlStatusPdv.txtDataCargaDados.Text = _cargadados.ToDateTime().ToString("dd/MM/yy HH:mm");
                }

                if (!string.IsNullOrEmpty(_cargaparametros)) {
                    ctrlStatusPdv.txtDataCargaParametros.Text = _cargaparametros.ToDateTime().ToString("dd/MM/yy HH:mm");
                }

                if (!string.IsNullOrEmpty(_cargaprodSql)) {
                    ctrlStatusPdv.txtDataCargaProd.Text = _cargaprodSql.ToDateTime().ToString("dd/MM/yy HH:mm");
                }

                // A year of 1 is DateTime.MinValue, which is treated as no Z reduction recorded,
                // so the field stays blank.
                if(bsPdv.dtHoraRZ.Year > 1) {
                    ctrlStatusPdv.txtReducaoZ.Text = bsPdv.dtHoraRZ.ToString("dd/MM/yy HH:mm");
                }
                
                // The movement date uses a four-digit year and no time, unlike the dates above.
                ctrlStatusPdv.txtDataMovto.Text = PDV.BL.bsPdv.AberturaCx.DataMovto.ToString("dd/MM/yyyy");

                //*****
                //Obtém ip atual
                //*****
                try {
                    // The loop skips IPv4-mapped, link-local, multicast, site-local and Teredo
                    // IPv6 addresses. Every remaining address overwrites the text, so the last
                    // qualifying one in the array is shown. If none qualifies, the field keeps its
                    // earlier text. A DNS error blanks only this field, and the rest of the status
                    // still loads.
                    string hostName = Dns.GetHostName();
                    IPAddress[] ips = Dns.GetHostAddresses(hostName);
                    if (ips.Length > 0) {
                        for (int i = 0; i < ips.Length; ++i) {
                            if (!ips[i].IsIPv4MappedToIPv6 && !ips[i].IsIPv6LinkLocal
                                && !ips[i].IsIPv6Multicast && !ips[i].IsIPv6SiteLocal
                                && !ips[i].IsIPv6Teredo) {
                                ctrlStatusPdv.txtIpLocal.Text = ips[i].ToString();
                            }
                        }
                    } else {
                        ctrlStatusPdv.txtIpLocal.Text = "";
                    }
                } catch {
                    ctrlStatusPdv.txtIpLocal.Text = "";
                }

                //*****
                //Numero de venda do dia
                //*****
                ctrlStatusPdv.txtNrVendas.Text = bsPdv.VendaPdv.NumeroVendaDia();

                // Reads the first row of param_local; GetCell<string>(0) takes its first column as
                // the local database version.
                var _versao_db = bsPdv.dbLocal.GetDataSet($"Select first 1 num_vrs_db from param_local");

                ctrlStatusPdv.txtVersaoDBPdv.Text = _versao_db.GetCell<string>(0);

                // Counts the pending sale files stored in SQLite under "arquivo100".
                ctrlStatusPdv.txtVendasPendentes.Text = FNC.GetQtdeArquivosVendaPendentesSqlLite("arquivo100").ToString();

                ConfiguracaoGeral cfgGeral = FNC.LerObjetoSqlLite<ConfiguracaoGeral>("ConfiguracaoGeral");

                // A missing ConfiguracaoGeral object and a false flag both show "Não", because the
                // null-conditional yields null and null == true is false.
                ctrlStatusPdv.txtBackupDb.Text = (cfgGeral?.BackupDbHabilitado == true) ? "Sim" : "Não";
            } catch(Exception ex) {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Fills the configuration panel. Device flags become "Instalado" or "Desinstalado", and
        /// parameters and ports are shown upper-cased through AsString. Errors go to
        /// FNC.TratarErro.
        /// </summary>
        public  void CarregarConfiguracao()
        {
            try {
                string Ativado = "Instalado";
                string Desativado = "Desinstalado";


                //Configurações do Pdv
                ctrlConfPdv.txtUsaTeclado.Text = bsPdv.Pdv.UsaTecladoReduzido ? Ativado : Desativado;
                ctrlConfPdv.txtUsaGaveta.Text = bsPdv.Pdv.UsaGaveta ? Ativado : Desativado;
                ctrlConfPdv.txtUsaLeitor.Text = bsPdv.Pdv.UsaLeitor ? Ativado : Desativado;
                ctrlConfPdv.txtUsaTef.Text = bsPdv.Pdv.UsaTef ? Ativado : Desativado;
                ctrlConfPdv.txtUsaEcf.Text = bsPdv.Pdv.UsaEcf ? Ativado : Desativado;
                ctrlConfPdv.txtUsaBalanca.Text = bsPdv.Pdv.UsaBalanca ? Ativado : Desativado;
                ctrlConfPdv.txtUsaDual.Text = bsPdv.Pdv.UsaDual ? Ativado : Desativado;
                ctrlConfPdv.txtUsaElsaVo.Text = bsPdv.Pdv.UsaElsaVo ? Ativado : Desativado;

                ctrlConfPdv.txtRegraIat.Text = bsPdv.Parametros.Regraiat.AsString().ToUpper();
                ctrlConfPdv.txtDigitoVlr.Text = bsPdv.Parametros.NumDigitoVlr.AsString().ToUpper();
                ctrlConfPdv.txtDigitoQtde.Text = bsPdv.Parametros.NumDigitoQtde.AsString().ToUpper();
                ctrlConfPdv.txtDigitoBalanca.Text = bsPdv.Parametros.NumDigitoBalanca.AsString().ToUpper();

                ctrlConfPdv.txtPortaEcf.Text = bsPdv.Pdv.PortaEcf.AsString().ToUpper();
                ctrlConfPdv.txtPortaDual.Text = bsPdv.Pdv.PortaDual.AsString().ToUpper();
                ctrlConfPdv.txtPortaLeitor.Text = bsPdv.Pdv.PortaLeitor.AsString().ToUpper();
                ctrlConfPdv.txtPortaBalanca.Text = bsPdv.Pdv.PortaBalanca.AsString().ToUpper();
                ctrlConfPdv.txtPortaPinpad.Text = bsPdv.Pdv.PortaPinpad.AsString().ToUpper();

                ctrlConfPdv.txtItEcf.Text = bsPdv.Pdv.ItEcf.AsString().ToUpper();
                ctrlConfPdv.txtItDual.Text = bsPdv.Pdv.ItDual.AsString().ToUpper();
                ctrlConfPdv.txtItLeitor.Text = bsPdv.Pdv.ItLeitor.AsString().ToUpper();
                ctrlConfPdv.txtItBalanca.Text = bsPdv.Pdv.ItBalanca.AsString().ToUpper();
                ctrlConfPdv.txtItTeclado.Text = bsPdv.Pdv.ItTeclado.AsString().ToUpper();

                ctrlConfPdv.txtNumSerieEcf.Text = bsPdv.Pdv.NumSerieEcf;
                ctrlConfPdv.txtDelay.Text = bsPdv.Pdv.TaxaAtuDisplay.ToString();

                // The SAT fields are filled only when UsaSat is set, so FNC.DeterminarNumSerieSAT
                // is never called on a PDV without SAT.
                ctrlConfPdv.txtITSAT.Text = bsPdv.Pdv.UsaSat ? bsPdv.Pdv.ItSAT.AsString().ToUpper() : "";

                ctrlConfPdv.txtNumeroSerieSAT.Text = bsPdv.Pdv.UsaSat ? FNC.DeterminarNumSerieSAT() : "";
                ctrlConfPdv.txtUsaSat.Text = bsPdv.Pdv.UsaSat ? Ativado : Desativado;

                ctrlConfPdv.txtUsaNFCe.Text = bsPdv.Pdv.UsaNFCE ? Ativado : Desativado;
                // AmbienteNFCe 1 shows "Produção", 2 shows "Homologação", and any other value
                // shows blank.
                ctrlConfPdv.txtAmbienteNFCe.Text = bsPdv.Pdv.AmbienteNFCe == 1 ? "Produção" : bsPdv.Pdv.AmbienteNFCe == 2 ? "Homologação" : "";
            } catch(Exception ex) {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Fills the key map panel. Unlike the other two loaders it has no try/catch, so an
        /// exception here leaves Loaded before CarregarConfiguracao and CarregarStatus run.
        /// </summary>
        public  void CarregarTeclas()
        {
            // The import key's caption depends on whether an order has already been imported into
            // the current sale.
            ctrlMapaTecla.txbImportaPedidoPagtoNego.Text = bsPdv.VendaPdv.importouPedido ? "F.Pgto Negociadas" : " Importar Pedido";

            txtIdTeclado.Text = bsPdv.Teclado.Descricao;

            // Each configured key code goes through ConverteTeclas. The following ToString on the
            // returned string leaves the text unchanged.
            ctrlMapaTecla.txtComandoCancelaCupom.Text = this.ConverteTeclas(bsPdv.Teclado.CodCancCupomFiscal.Value).ToString();
            ctrlMapaTecla.txtComandoCancItem.Text = this.ConverteTeclas(bsPdv.Teclado.CodCancProduto.Value).ToString();
            ctrlMapaTecla.txtComandoCpf.Text = this.ConverteTeclas(bsPdv.Teclado.CodIdentificaConsumidor.Value).ToString();
            ctrlMapaTecla.txtComandoDescItem.Text = this.ConverteTeclas(bsPdv.Teclado.CodDescontoItem.Value).ToString();
            ctrlMapaTecla.txtComandoDesconto.Text = this.ConverteTeclas(bsPdv.Teclado.CodDesconto.Value).ToString();
            ctrlMapaTecla.txtComandoGaveta.Text = this.ConverteTeclas(bsPdv.Teclado.CodGaveta.Value).ToString();
            ctrlMapaTecla.txtComandoGerencia.Text = this.ConverteTeclas(bsPdv.Teclado.CodGerencia.Value).ToString();
            ctrlMapaTecla.txtComandoPedido.Text = this.ConverteTeclas(bsPdv.Teclado.CodImportaPedido.Value).ToString();
            ctrlMapaTecla.txtComandoMontaItem.Text = this.ConverteTeclas(bsPdv.Teclado.CodMontagem.Value).ToString();
            ctrlMapaTecla.txtComandoObsItem.Text = this.ConverteTeclas(bsPdv.Teclado.CodAdicionaObsProduto.Value).ToString();
            ctrlMapaTecla.txtComandoObsCupom.Text = this.ConverteTeclas(bsPdv.Teclado.CodAdicionaObs.Value).ToString();
            ctrlMapaTecla.txtComandoOutros.Text = this.ConverteTeclas(bsPdv.Teclado.CodOutros.Value).ToString();
            ctrlMapaTecla.txtComandoPesqClientes.Text = this.ConverteTeclas(bsPdv.Teclado.CodAdicionaCliente.Value).ToString();
            ctrlMapaTecla.txtComandoPesqPreco.Text = this.ConverteTeclas(bsPdv.Teclado.CodConsultaPreco.Value).ToString();
            ctrlMapaTecla.txtComandoPesqProdutos.Text = this.ConverteTeclas(bsPdv.Teclado.CodAdicionaProduto.Value).ToString();
            ctrlMapaTecla.txtComandoVendedor.Text = this.ConverteTeclas(bsPdv.Teclado.CodSolicitaVendedor.Value).ToString();
            ctrlMapaTecla.txtComandoSairPDV.Text = this.ConverteTeclas(bsPdv.Teclado.CodFechPdv.Value).ToString();
            ctrlMapaTecla.txtComandoFechEspecial.Text = this.ConverteTeclas(bsPdv.Teclado.CodCancEspecial.Value).ToString();
            ctrlMapaTecla.txtReconectaBanco.Text = this.ConverteTeclas(bsPdv.Teclado.CodReconectaBancoServidor.Value);
            ctrlMapaTecla.txtOutrosServicos.Text = this.ConverteTeclas(bsPdv.Teclado.CodOutrosServicos.Value);
            ctrlMapaTecla.txtComandoComanda.Text = this.ConverteTeclas(bsPdv.Teclado.CodComanda.Value).ToString();
            ctrlMapaTecla.txtComandoModoTreinamento.Text = this.ConverteTeclas(bsPdv.Teclado.CodAlterPDV.Value).ToString();

            ctrlMapaTecla.txtComandoForma1.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto1.Value).ToString();
            ctrlMapaTecla.txtComandoForma2.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto2.Value).ToString();
            ctrlMapaTecla.txtComandoForma3.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto3.Value).ToString();
            ctrlMapaTecla.txtComandoForma4.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto4.Value).ToString();
            ctrlMapaTecla.txtComandoForma5.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto5.Value).ToString();
            ctrlMapaTecla.txtComandoForma6.Text = this.ConverteTeclas(bsPdv.Teclado.CodFormaPgto6.Value).ToString();


            // The payment method register is loaded once and reused for all six lookups below.
            List<cad_forma_pgto> _formas = bsPdv.PDVDAO.CarregaCadFormaPgto();

            ctrlMapaTecla.txtForma1.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto1);
            ctrlMapaTecla.txtForma2.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto2);
            ctrlMapaTecla.txtForma3.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto3);
            ctrlMapaTecla.txtForma4.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto4);
            ctrlMapaTecla.txtForma5.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto5);
            ctrlMapaTecla.txtForma6.Text = getDescricao(_formas, bsPdv.Parametros.IdFormaPgto6);
        }
        /// <summary>
        /// Takes the first payment method whose id matches, lower-cases its description and
        /// upper-cases the first letter. For example, "CARTAO DEBITO" becomes "Cartao debito", a
        /// one-character description is simply upper-cased and an empty one stays empty. An id with
        /// no match returns "Não cadastrada".
        /// </summary>
        private string getDescricao(List<cad_forma_pgto> formas, int idForma)
        {
            var forma = formas.FirstOrDefault(f => f.id_forma_pgto == idForma);
            if (forma != null)
            {
                string _descricao = forma.descricao.ToLower();
                if (_descricao.Length > 1)
                {
                    _descricao = _descricao[0].ToString().ToUpper() + _descricao.Substring(1);
                }
                else if (_descricao.Length == 1)
                {
                    _descricao = _descricao.ToUpper();
                }
                return _descricao;
            }
            else
            {
                return "Não cadastrada";
            }
        }

        /// <summary>
        /// Order matters here. The previous owner is stored before GBL.TelaOwner is replaced, so
        /// Closing can restore it. The panels then load in the order key map, configuration,
        /// status.
        /// </summary>
        private void frmMapaTeclas_Loaded(Object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmMapaTeclas;

            // Resets DescansoTela.Descanso to 0 on the main window. Every key, mouse-move and load
            // handler here does the same.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(this.grdBarraInfo);

            this.CarregarTeclas();

            this.CarregarConfiguracao();

            this.CarregarStatus();


        }

        /// <summary>
        /// Makes exactly one of the three panels visible. Hidden keeps the layout space of the
        /// other two, so the window size does not change when switching.
        /// </summary>
        private void SetaTela(string tela) {
            if (tela == "mapa_tecla") {
                ctrlConfPdv.Visibility = Visibility.Hidden;
                ctrlMapaTecla.Visibility = Visibility.Visible;
                ctrlStatusPdv.Visibility = Visibility.Hidden;
            }
            else if(tela == "cfg_pdv") {
                ctrlConfPdv.Visibility = Visibility.Visible;
                ctrlMapaTecla.Visibility = Visibility.Hidden;
                ctrlStatusPdv.Visibility = Visibility.Hidden;
            }
            else {
                ctrlConfPdv.Visibility = Visibility.Hidden;
                ctrlMapaTecla.Visibility = Visibility.Hidden;
                ctrlStatusPdv.Visibility = Visibility.Visible;
            }

        }


        /// <summary>
        /// Escape, or the key built from the keyboard's CodEsc, closes the window. Tab or F1 cycles
        /// mapa_tecla → cfg_pdv → stat_pdv → mapa_tecla. From any unknown mode the cycle restarts
        /// at mapa_tecla.
        /// </summary>
        private void frmMapaTeclas_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            var _tecla = (int)GBL.ConvertKeyShort(e);

            if ((e.Key == Key.Escape) || (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))) {
                // Setting DialogResult on a window opened with ShowDialog closes it, which raises
                // Closing.
                DialogResult = false;
            }
            else if ((e.Key == Key.Tab)||(e.Key == Key.F1)) {
                if(modoTela == "mapa_tecla") {
                    modoTela = "cfg_pdv";
                }
                else if(modoTela == "cfg_pdv") {
                    modoTela = "stat_pdv";
                }
                else {
                    modoTela = "mapa_tecla";
                }
                SetaTela(modoTela);
            }

            // Every key is marked handled, including keys that match neither branch, so none of
            // them travels further up the route.
            e.Handled = true;
        }

        /// <summary>
        /// Gives the stored previous owner to GBL.ClosingTela, so that helper can decide where
        /// focus goes after this window closes.
        /// </summary>
        private void frmMapaTeclas_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        /// <summary>
        /// Key-up events are also forwarded to GBL.PreviewKeyDown, with a null sender, before the
        /// base handler runs.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }
        /// <summary>
        /// Resets the counter and forwards the key to GBL.PreviewKeyDown before the base tunnelling
        /// handler, so the global handler sees every key first.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        /// <summary>
        /// Mouse movement alone counts as activity and resets DescansoTela.Descanso.
        /// </summary>
        private void frmMapaTeclas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

    }
}
