/*
 * Price-lookup window: a barcode typed or scanned into ucDisplayCodigoBarras is looked up when
 * Enter arrives, or when a caller pushes codes through CodLeitor or CodBarraLeitor. consultaPreco
 * strips a leading '@', splits an optional "quantity*code" prefix, searches the local database
 * with BsBuscaProd and shows code, description, total price and notes, mirroring the result on the
 * reduced keyboard's display when that is configured. On load the window saves the previous
 * GBL.TelaOwner, which it hands to GBL.ClosingTela when it closes, and makes itself the owner.
 * Almost every key and mouse event resets the DescansoTela.Descanso counter.
 */
using Draberix.Framework.Core;
using Draberix.Solus.GB;
using PDV.BL;
using PDV.UI.Forms;
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Draberix.Solus.Comanda;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Interaction logic for FrmPesquisaPreco.xaml.cs
    /// </summary>
    public partial class FrmPesquisaPreco
    {
        #region Variaveis
        public System.Windows.Window TelaOwnerFocus;
        #endregion

        #region Propriedades
        public String CodigoBarras { get; set; }
        /// <summary>
        /// Set when a System or LeftAlt key arrives and cleared only by Enter; while set, typed
        /// keys are not echoed to the display.
        /// </summary>
        public bool codLeitor = false;

        #endregion


        #region Contrutores
        public FrmPesquisaPreco()
        {
            InitializeComponent();
            Iniciar_UI();
            this.Loaded += FrmPesquisaPreco_Loaded;
            ContentRendered += FrmPesquisaPreco_ContentRendered;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Each code runs a full lookup in turn, so only the last result stays on screen; an empty
        /// array does nothing.
        /// </summary>
        public void CodBarraLeitor(string[] codigos)
        {
            foreach (var codigo in codigos)
            {
                ucDisplayCodigoBarras.DisplayInput = codigo;
                CodigoBarras = ucDisplayCodigoBarras.DisplayInput;
                consultaPreco();

            }
        }

        public void CodLeitor(string codigo)
        {
            ucDisplayCodigoBarras.DisplayInput = codigo;
            CodigoBarras = ucDisplayCodigoBarras.DisplayInput;
            consultaPreco();
        }
        

        #region Eventos
        #region Loaded
        private void FrmPesquisaPreco_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The current owner must be read before it is overwritten on the next line, otherwise
            // the window to hand back on closing would be lost.
            this.TelaOwnerFocus = GBL.TelaOwner;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.TelaOwner = this;
            GBL.CarregaBarraInfo(this.grdBarraInfo);
        }
        #endregion

        #region ConsultaPreco
        public void consultaPreco()
        {
            // Empty input skips the whole lookup and leaves the display as it is; this check also
            // keeps the Substring call below from failing on an empty string.
            if (ucDisplayCodigoBarras.DisplayInput != "")
            {
                var qtde = 1.000m;
                String oCodBarra = ucDisplayCodigoBarras.DisplayInput;
                // A leading '@' is dropped, so "@789" is searched as "789".
                if (oCodBarra.Substring(0, 1).Contains("@"))
                {
                    oCodBarra = oCodBarra.Remove(0, 1);
                }
                // For "3*789" this leaves qtde = 3 and oCodBarra = "789"; without '*' qtde stays
                // 1.
                this.verificaQuantidade(ref qtde, ref oCodBarra);

                var oBuscaProd = new BsBuscaProd(bsPdv.dbLocal);

                oBuscaProd.SYS_NUM_DEC_QTDE = bsPdv.SYS_NUM_DEC_QTDE;
                oBuscaProd.SYS_NUM_DEC_VLR = bsPdv.SYS_NUM_DEC_VLR;

                oBuscaProd.QtdeDigitoBalanca = bsPdv.Parametros.NumDigitoBalanca;
                oBuscaProd.PdvOnline = false;
                oBuscaProd.PermiteInativo = false;

                MdBuscaProd oProdSel = new MdBuscaProd();
                if (oBuscaProd.TentaBuscar(oCodBarra, ref oProdSel, false))
                {
                    txtCodBarra.Text = oProdSel.CodBarra;
                    // The quantity is prefixed only when it is not 1, e.g. qtde 3 gives "3.00 X "
                    // plus the description, with separators from the current culture.
                    txtDescricao.Text = qtde == 1m ? oProdSel.DescricaoPDV : qtde.ToString("#,##0.00") + " X " + oProdSel.DescricaoPDV;
                    Decimal vlrTotal = oProdSel.VlrPrecoVenda * qtde;
                    string totalString = "";
                    // Decimal places follow SYS_NUM_DEC_VLR: price 2.50 times qtde 3 with 2 places
                    // gives "7.50", shown as "R$ 7.50".
                    totalString = vlrTotal.ToString("#,##0." + new String('0', bsPdv.SYS_NUM_DEC_VLR));
                    txtPrecoVenda.Text = "R$ " + totalString;
                    txtObs.Text = oProdSel.Obs;
                    // The description is aligned to 30 columns and the value to 10; on a GT55TEC
                    // keyboard the description width drops to 20.
                    string Descricao = oProdSel.DescricaoPDV.Align(Draberix.Framework.Core.HorizontalAlignment.Left, 30);
                    string Valor = totalString.Align(Draberix.Framework.Core.HorizontalAlignment.Right, 10);
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        if (bsPdv.TECBLO.It_teclado.Equals("GT55TEC"))
                        {
                            Descricao = oProdSel.DescricaoPDV.Align(Draberix.Framework.Core.HorizontalAlignment.Left, 20);
                            Valor = totalString.Align(Draberix.Framework.Core.HorizontalAlignment.Right, 10);

                        }


                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto(Descricao + Valor, "CONSULTA COD. BARRAS:");
                    }

                    txtEstoque.Text = "";
                }
                else
                {
                    // On failure the code shown is the one actually searched, after the '@' and
                    // quantity were removed, next to the search's last message; a beep follows.
                    txtCodBarra.Text = oCodBarra;
                    txtDescricao.Text = oBuscaProd.UltimaMensagem;
                    txtPrecoVenda.Text = "";
                    txtEstoque.Text = "";
                    txtObs.Text = "";
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("PRODUTO NÃO ENCONTRADO", "CONSULTA COD. BARRAS:");
                    }
                    FNC.MessageBeep();
                }

                // Input is cleared and refocused after both outcomes, so the next scan starts on
                // an empty field.
                ucDisplayCodigoBarras.DisplayInput = "";
                ucDisplayCodigoBarras.Focus();
            }
        }

        private void verificaQuantidade(ref decimal aQuantidade, ref String oCodBarra)
        {
            // With more than one '*' (e.g. "2*3*789") Split gives three parts, so neither the
            // quantity nor the code is changed.
            string[] result = new String[2];
            if (!(oCodBarra.IndexOf('*') == -1))
            {
                result = oCodBarra.Split('*');

                if (result.Length == 2)
                {
                    aQuantidade = ConvertType.ToDecimal(result[0]);
                    oCodBarra = result[1];
                }
            }
            else
            {
                aQuantidade = 1;
            }

        }

        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplayCodigoBarras.txtDisplayInput.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            this.ucDisplayCodigoBarras.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            this.ucDisplayCodigoBarras.txtDisplayTopRight.Text = texto;
        }
        #endregion

        #region Content
        private void FrmPesquisaPreco_ContentRendered(Object sender, EventArgs e)
        {
            ucDisplayCodigoBarras.txtDisplayInput.Focus();
            // This blocks the UI thread for three seconds, after which the payment form,
            // condition, installment and card administrator tables are loaded into bsPdv
            // synchronously.
            Thread.Sleep(3000);
            PDV.BL.bsPdv.FormasPagto = PDV.BL.bsPdv.PDVDAO.CarregaCadFormaPgto();
            PDV.BL.bsPdv.CondPagto = PDV.BL.bsPdv.PDVDAO.CarregaCadCondPgto();
            PDV.BL.bsPdv.FormaCondPagto = PDV.BL.bsPdv.PDVDAO.CarregaCadFormaCondPgto();
            PDV.BL.bsPdv.CondPagtoParcelas = PDV.BL.bsPdv.PDVDAO.CarregaCadCondPgtoParcela();
            PDV.BL.bsPdv.Administradoras = PDV.BL.bsPdv.PDVDAO.CarregaCadAdministradora();

        }
        #endregion

        private void SetaDisplayBR_UI(string texto)
        {
            this.ucDisplayCodigoBarras.txtDisplayBottomRight.Text = texto;
        }

        private void Iniciar_UI()
        {
            txtCodBarra.Text = "";
            txtDescricao.Text = "";
            txtPrecoVenda.Text = "";
            txtEstoque.Text = "";
            txtObs.Text = "";

            // The input accepts up to 430 characters and spans three grid columns; the top-left
            // line shows the prompt and the other three lines are set to null.
            ucDisplayCodigoBarras.MaxLength = 430;
            System.Windows.Controls.Grid.SetColumnSpan(ucDisplayCodigoBarras.txtDisplayInput, 3);
            // The owner comes from GBL.GetOwnerWindow and is set in the constructor, before the
            // window is shown.
            this.Owner = GBL.GetOwnerWindow(this);

            SetaDisplayTL_UI("Informe o cód. barras:");

            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
        }
        #endregion
        #region Fechamento
        private void frmPesquisaPreco_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        private void frmPesquisaPreco_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.KeyDownTela(sender, e);
        }
        #endregion

        #region Eventos
        private void frmPesquisaPreco_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

            // On the reduced keyboard each key waits DelayLeitorPS2 milliseconds before it is
            // handled, and only when that value is positive.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                 if (bsPdv.Pdv.DelayLeitorPS2 > 0)
                {
                    System.Threading.Thread.Sleep(bsPdv.Pdv.DelayLeitorPS2);
                }
            }
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            if (e.Key == System.Windows.Input.Key.System || e.Key == System.Windows.Input.Key.LeftAlt) this.codLeitor = true;
            // Enter clears codLeitor, copies the display into CodigoBarras and runs the lookup;
            // Esc sets DialogResult to false, which closes the dialog.
            if (GBL.ConvertKeyShort(e) == bsPdv.Teclado.CodEnter)
            {
                this.codLeitor = false;
                CodigoBarras = ucDisplayCodigoBarras.DisplayInput.ToString();
                consultaPreco();
            }
            else if (GBL.ConvertKeyShort(e) == bsPdv.Teclado.CodEsc)
            {
                this.DialogResult = false;
            }
            // This runs after the Enter branch too, so the Enter key itself is passed to
            // ExibirDigito because codLeitor was just cleared.
            if (!this.codLeitor) GBL.ExibirDigito(ucDisplayCodigoBarras, e, true);
        }

        private void frmPesquisaPreco_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmPesquisaPreco_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        /// <summary>
        /// Like key-up, this resets the counter and goes to GBL.PreviewKeyDown before the base
        /// class handles the key.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
        #endregion
        #endregion
    }
}
