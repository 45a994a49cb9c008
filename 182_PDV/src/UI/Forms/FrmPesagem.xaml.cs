/*
 * Shows a product's weight and total price read live from a scale, and returns the weight the
 * operator accepts with Enter or discards with Escape. Inicia takes the scale from
 * bsPdv.BALANCABLO, loads the description, fills the display and hooks Loaded and ContentRendered.
 * Loaded starts the Psg thread, which loops through pedePesoBalanca, calculaVlrTotal and
 * AtualizaPeso until continuePsg turns false. That flag, iQtde and watch are shared between that
 * thread and the key handler on the UI thread. The caller reads Peso after the dialog closes.
 */
using Draberix.Solus.GB;
using PDV.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PDV.UI.Forms
{
    public partial class FrmPesagem : Window
    {
        public FrmPesagem(MdBuscaProd prod)
        {
            InitializeComponent();
            Prod = prod;
            Inicia();
        }

        public FrmPesagem()
        {
            InitializeComponent();
            Inicia();
        }

        public Window TelaOwnerFocus;
        private Draberix.Automacao.Balanca.IBP bp;

        Thread Psg = null;

        /// <summary>
        /// Product being weighed; its VlrPrecoVenda prices each reading and its Descricao fills the
        /// title.
        /// </summary>
        public MdBuscaProd Prod { get; set; }

        /// <summary>
        /// Inicia resets this to false, so Escape only works if the caller sets it after
        /// construction.
        /// </summary>
        public bool PermiteEsc { get; set; }

        public Decimal Peso { get; set; }

        private Decimal iQtde = 0;
        public string Descricao { get; set; }
        public Decimal Valor { get; set; }
        public bool TelaTransparente { get; set; }

        /// <summary>
        /// Loop flag for realizaPesagem, cleared by Enter, Escape or a positive reading taken after
        /// Enter has started the watch.
        /// </summary>
        private bool continuePsg = true;
        /// <summary>
        /// Starts on the first Enter press and times how long a zero reading has lasted since then;
        /// realizaPesagem also reads it to stop once Enter has been pressed.
        /// </summary>
        private Stopwatch watch = new Stopwatch();

        /// <summary>
        /// WPF only allows AllowsTransparency to change before the window is shown, and true
        /// requires WindowStyle.None, so call this before showing the window.
        /// </summary>
        public void SetTransparentBackground()
        {
            AllowsTransparency = false;
            if (TelaTransparente)
            {
                this.WindowStyle = WindowStyle.None;
                ucLogoDraberix.Visibility = Visibility.Hidden;
                AllowsTransparency = true;
                this.Background = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                this.Background.Opacity = 0;
            }
        }

        private void threadPesagem()
        {
            Psg = new Thread(realizaPesagem);
            Psg.Start();
        }

        private void TimerInicio_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            realizaPesagem();
        }

        private void Inicia()
        {
            PermiteEsc = false;
            bp = bsPdv.BALANCABLO.It_balanca;
            // Must run before Iniciar_UI, which reads Descricao for the title.
            CarregaDadosProduto();
            Iniciar_UI();
            Loaded += FrmPesagem_Loaded;
            ContentRendered += FrmPesagem_ContentRendered;
        }

        private decimal pedePesoBalanca()
        {
            decimal qtde = 0;
            // executando em task por que pegando método do driver de
            // balança está travando por causa da thread 
            // que é preciso para que peso seja capturado corretamente
            using (var taskPegaPeso = Task.Factory.StartNew(
                   () => bp.PegaPeso(ref qtde)))
            {
                // Blocks the polling thread until the driver returns; GetResult rethrows a driver
                // exception without wrapping it.
                taskPegaPeso.GetAwaiter().GetResult();
            }
            // The raw driver value is converted to SYS_NUM_DEC_QTDE decimals before it is shown or
            // priced. The driver fills a local, so iQtde, which Enter reads, holds only whole
            // readings.
            iQtde = BsConversao.ConverteValor(qtde, bsPdv.SYS_NUM_DEC_QTDE, 
                bsPdv.SYS_REGRA_IAT);
            return iQtde;
        }

        private void AtualizaPeso(Decimal peso, Decimal valor)
        {
            // Weight is formatted with SYS_NUM_DEC_QTDE decimals and placed bottom-left; the total
            // uses SYS_NUM_DEC_VLR and goes bottom-right.
            GBL.AtualizarTela(
                         () =>
                         {
                             var _peso = peso.ToDecimalFormat(
                                 bsPdv.SYS_NUM_DEC_QTDE);
                             var _valor = valor.ToDecimalFormat(
                                 bsPdv.SYS_NUM_DEC_VLR);
                             SetaDisplayBL_UI(_peso);
                             SetaDisplayBR_UI(_valor);
                         });
        }

        private void realizaPesagem()
        {
            try
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.ExibirTexto("PESANDO... ");
                }

                while (continuePsg)
                {
                    Peso = pedePesoBalanca();
                    Valor = calculaVlrTotal(Peso);
                    AtualizaPeso(Peso, Valor);
                    // The watch only runs after Enter, so a positive reading ends the loop on its
                    // own only once the operator has pressed Enter.
                    if (Peso > 0 && Valor > 0 && watch.ElapsedMilliseconds > 0)
                    {
                        continuePsg = false;
                    }

                    // Psg is the current thread and cannot finish while waiting on itself, so this
                    // pauses about 200 ms between readings.
                    Psg.Join(200);

                }
               
            }
            catch
            {
                throw;
            }
            finally
            {
               
            }
            
        }

     
        /// <summary>
        /// Example: 1.250 kg at a price of 10.00 gives 12.500, then converted to SYS_NUM_DEC_VLR
        /// decimals under SYS_REGRA_IAT.
        /// </summary>
        private decimal calculaVlrTotal(decimal qtd)
        {
            decimal vlrTotal = qtd;
            vlrTotal = vlrTotal * Prod.VlrPrecoVenda;
            vlrTotal = BsConversao.ConverteValor(vlrTotal, bsPdv.SYS_NUM_DEC_VLR,
                bsPdv.SYS_REGRA_IAT);
            return vlrTotal;
        }

        private void CarregaDadosProduto()
        {
            if (Prod != null)
            {
                Descricao = Prod.Descricao;
            }
        }
        /// <summary>
        /// Hiding both right-hand fields removes the "Valor total:" label and the amount, leaving
        /// only the weight.
        /// </summary>
        public void ExibePreco(bool exibe)
        {
            var visibility = exibe ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            ucDisplayPedeValor.txtDisplayTopRight.Visibility = visibility;
            ucDisplayPedeValor.txtDisplayBottomRight.Visibility = visibility;
        }

        private void Processo()
        {
            try
            {
                SetaDisplayTL_UI("Peso: ");
            }
            catch
            {
                // Closing with false tells the caller no weight was captured.
                this.DialogResult = false;
                return;
            }
        }

        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplayPedeValor.txtDisplayInput.Text = texto;
        }

        private void SetaPwdBL_UI(string texto)
        {
            ucDisplayPedeValor.pwdDisplayPassword.Password = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            ucDisplayPedeValor.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            ucDisplayPedeValor.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            ucDisplayPedeValor.txtDisplayTopRight.Text = texto;
        }

        private void Iniciar_UI()
        {
            Owner = GBL.GetOwnerWindow(this);
            ucDisplayPedeValor.txtDisplayInput.IsReadOnly = true;
            txtDescricao.Text = "";
            txtPrecoVenda.Text = "";
            SetaDisplayTL_UI("Peso:");
            // Descriptions longer than 39 characters are cut with Truncate(40) and marked with
            // "...".
            txtTitulo2.Text = Descricao.Length > 39 ? Descricao.Truncate(40) + "..." : Descricao;
            SetaDisplayTR_UI("Valor total:");
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);
            // Shows zeros in the configured decimal formats before the first reading arrives.
            AtualizaPeso(0, 0);

        }

        private void FrmPesagem_ContentRendered(object sender, EventArgs e)
        {
            Processo();
            ucDisplayPedeValor.txtDisplayInput.Focus();
          
        }

        private async void FrmPesagem_Loaded(object sender, RoutedEventArgs e)
        {
            // Set before the thread starts so the loop runs at least once.
            continuePsg = true;
            // The previous owner is kept so frmPesagem_Closing can give it back through
            // GBL.ClosingTela.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmPesagem;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);
            // The polling runs on the dedicated Psg thread, so the Loaded handler does not wait on
            // the scale.
            await Task.Factory.StartNew(async () => {
                threadPesagem();
                await Task.Delay(100);
            });
        }

        private void frmPesagem_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void frmPesagem_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, TelaOwnerFocus);

        }

        private void frmPesagem_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == Key.Return || e.Key == GBL.ConverteTeclas((short)bsPdv.
                Teclado.CodEnter.Value))
            {
                // Example: Enter at 0 s with no weight starts the watch and keeps the window open;
                // Enter again after 3 s with the weight still zero shows the error and closes.
                if (watch.ElapsedMilliseconds == 0) watch.Start();
                // Copies the latest reading so the caller gets the value shown when Enter was
                // pressed.
                Peso = iQtde;
                if (iQtde > 0)
                {
                    continuePsg = false;
                    this.DialogResult = true;
                }
                if (iQtde <= 0 && watch.ElapsedMilliseconds > 3000)
                {
                    continuePsg = false;
                    bsPdv.ExibirTelaMsg(new List<string> { "Não foi possível capturar o peso na balança!" });
                    // Closes with true even without a weight; Peso then holds zero or less, which
                    // the caller must check.
                    this.DialogResult = true;
                }
                
            }
            else if ((e.Key == Key.Escape || e.Key == 
                GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value)) &&
                PermiteEsc)
            {
                FNC.BlockInput(true);
                continuePsg = false;
                // Cleared so a cancelled weighing never passes a stale reading back to the caller.
                Peso = 0;
                this.DialogResult = false;
            }

            // Every key, handled here or not, is also passed to the shared GBL key handler.
            GBL.KeyDownTela(sender, e);
        }

        /// <summary>
        /// Key up and key down both go through GBL.PreviewKeyDown and reset the DescansoTela
        /// counter.
        /// </summary>
        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        private void frmPesagem_Activated(object sender, EventArgs e)
        {
            GBL.CarregaBarraInfo(grdBarraInfo);
        }

        private void frmPesagem_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmPesagem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

    }
}
