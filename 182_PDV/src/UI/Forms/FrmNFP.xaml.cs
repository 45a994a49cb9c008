/*
 * Collects a start date and an end date, one after the other, on the single display control
 * ucDisplayNFP, then runs bsPdv.GeraNfp over that range. The Comando field records which date the
 * Enter key confirms. The first Enter with a ten-character entry stores the start date and opens
 * the end prompt, filled with that start date. The second Enter stores the end date and calls
 * GerarNFP. That method checks the range, shows a progress screen, and on success runs the "send"
 * step and closes the window with DialogResult true. Esc steps back from the end prompt or closes
 * from the start prompt. When UsaTecladoReduzido is set, each prompt is also written to
 * bsPdv.TECBLO.
 */
using PDV.BL;
using PDV.BL.Enumerados;
using PDV.UI.Helpers;
using Draberix.Framework.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmNFP.xaml
    /// </summary>
    [Serializable]
    public partial class FrmNFP : Window
    {
        /// <summary>
        /// Holds the owner window recorded on Loaded, which is handed back to GBL.ClosingTela when
        /// the window closes.
        /// </summary>
        public Window TelaOwnerFocus;
        /// <summary>
        /// Only "DataInicial" and "DataFinal" are ever assigned, and the Enter and Esc branches
        /// compare against these exact strings, so renaming one means changing every comparison.
        /// </summary>
        private string Comando = "DataInicial";
        /// <summary>
        /// Filled only by getDataInicial from the display text, then reused as the prefilled end
        /// date, as the range start in GerarNFP and as the text restored by VoltarParaDataInicial.
        /// </summary>
        private string dataInicio = "";
        /// <summary>
        /// Filled only by getDataFinal just before GerarNFP parses it.
        /// </summary>
        private string dataFim = "";

        public FrmNFP()
        {
            InitializeComponent();
            this.ContentRendered += FrmNFP_ContentRendered;
            // Runs after InitializeComponent because it writes to ucDisplayNFP, which exists only
            // once the XAML is loaded.
            IniciaNFP();
        }

        private void FrmNFP_ContentRendered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With inicial true the display shows today's short date. With false it parses the stored
        /// start date back, so the end prompt starts equal to the start date and only needs
        /// editing.
        /// </summary>
        public void SetaData(bool inicial)
        {
            // ToDateTime on dataInicio runs outside the try, so a failure to parse it surfaces in
            // the caller's catch rather than in FNC.TratarErro.
            DateTime data = inicial ? DateTime.Now : dataInicio.ToDateTime();
            string hoje = "";
            try
            {
                ///Converte a data atual para string
                hoje = data.ToShortDateString();
                this.ucDisplayNFP.DisplayData = hoje;
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
            }
        }

        /// <summary>
        /// Resets the screen to the start-date prompt showing today's date. Any exception instead
        /// leaves a cleared display with the invalid-date message.
        /// </summary>
        public void IniciaNFP()
        {
            try
            {
                this.ucDisplayNFP.LimparCampos();
                this.ucDisplayNFP.DisplayTop = "Data inicial:";
                SetaData(true);
                this.ucDisplayNFP.Focus();
                //Exibe o texto na ECF
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    // The operation label is written first and the date after it, so the external
                    // display shows the same two pieces as the screen.
                    bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.NFP);
                    bsPdv.TECBLO.ExibirTexto(this.ucDisplayNFP.DisplayData);
                }
            }
            catch
            {
                this.ucDisplayNFP.LimparCampos();
                ucDisplayNFP.Focus();
                ucDisplayNFP.DisplayTop = "A data inserida é inválida.";
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.NFP);
            }
        }

        /// <summary>
        /// Callers here ignore the return value and rely on the field being set.
        /// </summary>
        public string getDataInicial()
        {
            dataInicio = this.ucDisplayNFP.DisplayData;
            return dataInicio;
        }

        public string getDataFinal()
        {
            dataFim = this.ucDisplayNFP.DisplayData;
            return dataFim;
        }

        /// <summary>
        /// getDataInicial must run before LimparCampos, because clearing the display would
        /// otherwise lose the start date that is about to be stored.
        /// </summary>
        private void PreencheDataFinal()
        {
            try
            {
                getDataInicial();
                Comando = "DataFinal";

                this.ucDisplayNFP.LimparCampos();
                this.ucDisplayNFP.DisplayTop = "Data final:";
                SetaData(false);
                this.ucDisplayNFP.Focus();
                // Selecting the prefilled end date lets the first digit typed replace it instead
                // of appending to it.
                this.ucDisplayNFP.txtDisplayData.SelectAll();

                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("ARQUIVO SINTEGRA");
                    bsPdv.TECBLO.LimparLinha(2);
                    bsPdv.TECBLO.ExibirTexto("DATA FINAL:");
                    bsPdv.TECBLO.ExibirTexto(this.ucDisplayNFP.txtDisplayData.Text);
                }
            }
            catch
            {
                ucDisplayNFP.LimparCampos();
                ucDisplayNFP.Focus();
                ucDisplayNFP.DisplayTop = "A data inserida é inválida.";
                if (bsPdv.Pdv.UsaTecladoReduzido) bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.NFP);
            }
        }

        /// <summary>
        /// Both stored strings are parsed here, and a parse failure goes to the catch, which shows
        /// message 86 and closes with DialogResult false.
        /// </summary>
        private void GerarNFP()
        {
            try
            {
                DateTime inicio = dataInicio.ToDateTime();
                DateTime fim = dataFim.ToDateTime();
                //Verifica se o intervalo é válido
                if (inicio <= fim)
                {
                    //Exibe a mensagem informativa.
                    string Msg1 = BsMsg.RetornaMensagem(84);
                    GBL.ExibirTelaProcesso(bsPdv.MSG_TITULO_ECF, new System.Collections.Generic.List<string>() { Msg1, "Atenção! NÃO desligar a CPU e a Impressora enquanto mostrar esta mensagem." });

                    bool retorno = bsPdv.GeraNfp(inicio, fim);

                    if (retorno)
                    {
                        // The progress screen is closed before the next message or before
                        // DialogResult is set, on the success path, the failure path and the
                        // exception path alike.
                        GBL.FechaTelaProcesso();
                        FNC.ExecutaPdvArq("send");
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new System.Collections.Generic.List<string>() { "Arquivo Sintegra foi gerado com sucesso e será movido paro o servidor." });
                        FNC.GravaLogInfo("Arquivo Sintegra foi gerado com sucesso " + DateTime.Now.ToShortDateTimeString());
                        // Setting DialogResult on a window opened with ShowDialog closes it and
                        // returns this value to the caller.
                        this.DialogResult = true;
                    }
                    else
                    {
                        GBL.FechaTelaProcesso();
                        this.DialogResult = false;
                    }
                }
                else
                {
                    bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new System.Collections.Generic.List<string>() { "Intervalo inválido :\n" + dataInicio + " a " + dataFim });
                    VoltarParaDataInicial();
                }
            }
            catch
            {
                GBL.FechaTelaProcesso();
                GBL.ExibirTelaMsg(86, -1);
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// IniciaNFP resets the display to today's date, so the stored start date is written back
        /// over it afterwards to keep the user's earlier entry for editing.
        /// </summary>
        private void VoltarParaDataInicial()
        {
            Comando = "DataInicial";
            IniciaNFP();
            this.ucDisplayNFP.txtDisplayData.Text = dataInicio.ToString();
            this.ucDisplayNFP.Focus();
            this.ucDisplayNFP.txtDisplayData.SelectAll();

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimparLinha(2);
                bsPdv.TECBLO.LimparLinha(1);
                bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.NFP);
                bsPdv.TECBLO.ExibirTexto(dataInicio.ToString());
            }
        }

        private void frmNFP_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        /// <summary>
        /// With the reduced keyboard, slashes are added for the user. When the text is two or five
        /// characters long and the key is not Backspace, "/" is appended before the key itself is
        /// processed, so typing 1, 2, 0 yields "12/0".
        /// </summary>
        private void ucDisplayNFP_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                //Automatiza as barras, conforme for digitado os números.
                if ((ucDisplayNFP.txtDisplayData.Text.Length == 2 || ucDisplayNFP.txtDisplayData.Text.Length == 5) && e.Key != Key.Back)
                {
                    bsPdv.TECBLO.ExibirTexto("/");
                    ucDisplayNFP.txtDisplayData.Text += "/";
                    ucDisplayNFP.txtDisplayData.SelectionStart = ucDisplayNFP.txtDisplayData.Text.Length;
                }

                //Exibe no display.
                if (e.Key != Key.Return)
                    GBL.ExibirDigito(ucDisplayNFP, e, true, 0);
            }

            // Enter counts only when the entry is exactly ten characters, the length of a
            // two-digit day and month, a four-digit year and two separators. Shorter text makes
            // the key fall through with no action.
            if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEnter.Value) && ucDisplayNFP.txtDisplayData.Text.Length == 10)
            {
                switch (Comando)
                {
                    case "DataInicial":
                    {
                        PreencheDataFinal();
                        break;
                    }
                    case "DataFinal":
                    {
                        getDataFinal();
                        // The two log lines bracket GerarNFP, so the log shows when the generation
                        // call started and finished.
                        FNC.GravaLogInfo("Inicio da chamada de função GeraNfp: " + DateTime.Now.ToShortDateTimeString());
                        GerarNFP();
                        FNC.GravaLogInfo("Término da chamada de função GeraNfp: " + DateTime.Now.ToShortDateTimeString());
                        break;
                    }
                }
                // Marking the key handled keeps the confirmed Enter from reaching further
                // handlers.
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas(bsPdv.Teclado.CodEsc.Value))
            {
                // At the start prompt Esc closes the window with false, while at the end prompt it
                // returns to the start prompt and keeps the start date.
                if (Comando == "DataInicial")
                {
                    frmNFP.DialogResult = false;
                }
                else if (Comando == "DataFinal")
                {
                    VoltarParaDataInicial();
                }
                else
                {
                    this.DialogResult = false;
                }
                e.Handled = true;
            }
        }

        #region Eventos

        private void frmNFP_Loaded(object sender, RoutedEventArgs e)
        {
            // The previous global owner is saved before this window takes its place, so closing
            // can give the focus back.
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = this.frmNFP;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }

        /// <summary>
        /// Key-up previews are forwarded to GBL.PreviewKeyDown as well, and DescansoTela.Descanso
        /// is set to 0 first, as on key-down and mouse activity.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            //Habilita descanso de tela quando o teclado(teclado geral do PDV) entra com algum comando em alguma tela que este evento não funcionava
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            //isso aqui faz com que o evento tratado em todas as telas funcione em nível geral.. zoeira
            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            //Habilita descanso de tela quando o teclado(teclado geral do PDV) entra com algum comando em alguma tela que este evento não funcionava
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.PreviewKeyDown(null, e);

            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Mouse movement and clicks write 0 to DescansoTela.Descanso, the same value the key
        /// handlers write.
        /// </summary>
        private void frmNFP_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmNFP_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        #endregion Eventos
    }
}
