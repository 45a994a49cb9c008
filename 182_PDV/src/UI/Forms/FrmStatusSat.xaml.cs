/*
 * Shows SAT status fields, read with ConsultaStatus when the window's content is first rendered,
 * and prints them on request. Imprimir builds its lines from the text boxes filled by
 * ConsultarStatusSat, so the printout matches what the screen shows. On load the window makes
 * itself GBL.TelaOwner and keeps the previous value, which it passes to GBL.ClosingTela when it
 * closes.
 */
using Draberix.Automacao.SAT;
using PDV.BL;
using Status = PDV.BL.Status;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    public partial class FrmStatusSat : Window
    {
        /// <summary>
        /// Value GBL.TelaOwner held before this window loaded; it is handed to GBL.ClosingTela on
        /// closing.
        /// </summary>
        public Window TelaOwnerFocus;

        private List<Opcoes> _opcoes = new List<Opcoes>();

        /// <summary>
        /// The Loaded handler is attached in code, before InitializeComponent.
        /// </summary>
        public FrmStatusSat()
        {
            Loaded += Window_Loaded_1;
            InitializeComponent();
        }

        /// <summary>
        /// Fills the text boxes from the Status returned through the out parameter only when the
        /// code is 1; the two date fields go through ToDateTime and ToShortDateTimeString. On
        /// failure the boxes are left unchanged and ret.Erros is shown, after MsgVerifiqueTela on
        /// TECBLO when UsaTecladoReduzido is set.
        /// </summary>
        private void ConsultarStatusSat()
        {
            Draberix.Automacao.SAT.RetornoSAT ret = new RetornoSAT();
            Draberix.Automacao.SAT.Status _status = new Draberix.Automacao.SAT.Status();
            ret = bsPdv.SATBLO.It_sat.ConsultaStatus(out _status);
            if (ret.Retorno.Codigo == 1)
            {
                txtNumSerie.Text = _status.Nserie;
                txtTipoLan.Text = _status.TipoLan;
                txtIpSat.Text = _status.LanIp;
                txtGateway.Text = _status.LanGw;
                txtDNS1.Text = _status.LanDns1;
                txtDNS2.Text = _status.LanDns2;
                txtStatusRede.Text = _status.StatusLan;
                txtMemoriaTotal.Text = _status.MemoriaTotal;
                txtMemoriaUsada.Text = _status.MemoriaUsada;
                txtDataHoraSat.Text = _status.DhAtual.ToDateTime().ToShortDateTimeString();
                txtVersaoSB.Text = _status.VersaoSB;
                txtVersaoLayout.Text = _status.VersaoLayout;
                txtDataHoraUltComSefaz.Text = _status.DhUltimaComSefaz.ToDateTime().ToShortDateTimeString();
                txtStatusOper.Text = _status.EstadoOperacao.ToString();
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.MsgVerifiqueTela();
                    bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);
                }
                else
                {
                    bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_SAT, ret.Erros);
                }
            }
        }

        /// <summary>
        /// Prints only when RetornaStatus(7) returns 286. Any other code shows its message, logs
        /// the Erros and asks whether to retry, and a print whose code is not 1 asks the same
        /// question. controla_laco is set only from the answer to that question, and the loop
        /// repeats while it is true. Input is blocked just around building and printing, and the
        /// catch unblocks it so an exception cannot leave it blocked.
        /// </summary>
        private void Imprimir()
        {
            try
            {
                Draberix.Automacao.Dual.RetornoDual ret = new Draberix.Automacao.Dual.RetornoDual();

                bool controla_laco = false;

                do
                {
                    ret = bsPdv.DUALBLO.It_ecnf.RetornaStatus(7);

                    if (ret.Retorno.Codigo == 286)
                    {
                        FNC.BlockInput(true);
                        List<string> linhas = CriaLayoutStatusSat();

                        if (!linhas.IsNull())
                        {
                            // The lines go through FNC.MontaImpressao into bsPdv.ListImpDual, and
                            // that list is what FNC.Imprimir prints.
                            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, linhas, false, false);
                            ret = FNC.Imprimir(bsPdv.ListImpDual);
                        }
                        FNC.BlockInput(false);

                        if (ret.Retorno.Codigo != 1)
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                PDV.BL.bsPdv.TECBLO.LimpaDisplay();
                                PDV.BL.bsPdv.TECBLO.MsgConfirmacao();
                            }
                            if (bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_DUAL, "Erro de impressão" + Environment.NewLine + "Tentar novamente?"))
                                controla_laco = true;
                            else
                                controla_laco = false;
                        }
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(PDV.BL.bsPdv.MSG_TITULO_DUAL, new List<string>() { ret.Retorno.Mensagem });
                        FNC.GravaLogInfo("A função retornou erro: bsPdv.DUALBLO.It_ecnf.RetornaStatus(7) " + (ret.Erros?.ToString() ?? ""));

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                            PDV.BL.bsPdv.TECBLO.MsgConfirmacao();

                        if (bsPdv.ExibirTelaPergunta(PDV.BL.bsPdv.MSG_TITULO_DUAL, "Erro de impressão" + Environment.NewLine + "Tentar novamente?"))
                            controla_laco = true;
                        else
                            controla_laco = false;
                    }
                } while (controla_laco);
            }
            catch (Exception ex)
            {
                FNC.BlockInput(false);
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Builds the printout from the current text boxes: a title padded by FillRL to the
        /// FontePequena width, the labelled fields, a footer from FNC.RodapeGeralNF, and
        /// NumLinhaEspDual blank lines. A count of zero or below adds no trailing blanks.
        /// </summary>
        private List<string> CriaLayoutStatusSat()
        {
            List<string> linhas = new List<string>();
            int largura_fonte = bsPdv.DUALBLO.It_ecnf.Configuracao.FontePequena;

            linhas.Add("STATUS OPERACIONAL SAT".FillRL(' ', largura_fonte));
            linhas.Add("");
            linhas.Add("Num Serie:" + txtNumSerie.Text);
            linhas.Add("Tipo Lan: " + txtTipoLan.Text);
            linhas.Add("IP SAT: " + txtIpSat.Text);
            linhas.Add("Gateway: " + txtGateway.Text);
            linhas.Add("DNS1: " + txtDNS1.Text);
            linhas.Add("DNS2: " + txtDNS2.Text);
            linhas.Add("Status Rede: " + txtStatusRede.Text);
            linhas.Add("Mem Total: " + txtMemoriaTotal.Text);
            linhas.Add("Mem Usada: " + txtMemoriaUsada.Text);
            linhas.Add("Dh SAT: " + txtDataHoraSat.Text);
            linhas.Add("Ver. SB: " + txtVersaoSB.Text);
            linhas.Add("Ver Layout: " + txtVersaoLayout.Text);
            linhas.Add("Dh ult com Sefaz: " + txtDataHoraUltComSefaz.Text);
            linhas.Add("Stat Oper: " + txtStatusOper.Text);
            linhas.Add("");
            linhas.AddRange(FNC.RodapeGeralNF("", false));

            for (int i = 0; i < bsPdv.Pdv.NumLinhaEspDual; i++)
                linhas.Add("");

            return linhas;
        }

        /// <summary>
        /// The TECBLO prompt is set before the status query, so it appears even when the query
        /// fails.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (PDV.BL.bsPdv.Pdv.UsaTecladoReduzido)
            {
                PDV.BL.bsPdv.TECBLO.LimparLinha(1);
                PDV.BL.bsPdv.TECBLO.ExibirTexto("Status Sat", "Press F2 imprim/Esc sair");
            }

            ConsultarStatusSat();
        }

        /// <summary>
        /// Mouse movement or a click zeroes the Descanso counter on GBL.FrmMainREF.DescansoTela.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.I || e.Key == Key.F2)
            {
                Imprimir();
            }
            else if (e.Key == System.Windows.Input.Key.Escape || e.Key == GBL.ConverteTeclas(PDV.BL.bsPdv.Teclado.CodEsc.Value))
            {
                this.DialogResult = false;
            }

            e.Handled = true;
        }

        /// <summary>
        /// Swaps this window in as GBL.TelaOwner and remembers the previous owner for
        /// frmStatusSat_Closing.
        /// </summary>
        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmStatusSat;
        }

        private void frmStatusSat_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }
    }
}
