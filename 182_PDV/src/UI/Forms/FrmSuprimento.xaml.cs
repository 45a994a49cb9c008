/*
 * Runs a cash-supply window for the point of sale. The operator types an amount, may pick a
 * payment method, and the entry is then printed on the ECF or the Dual printer when configured,
 * saved to the database and, when GravarSuprimento is set, written to a SQLite file. The Comando
 * field drives a two-step flow, "Valor" then "FormaPagto", and the display's PreviewKeyDown
 * handler moves between the steps on Enter and Esc, while the arrow keys cycle through listaPagto.
 * PreencheValor and the FormaPagto branch of that handler both end in ImprimeSuprimento,
 * ImprimeSuprimentoDual or GravaSuprimento, which share Valor, indexFormaPagto, FormaPagto and
 * dataHoraEmissao, so these must be set before printing or saving. The window closes by setting
 * DialogResult, and callers can then read Valor, IdPdvSuprimentoGravado and Suprimento.
 */
#region "Using"

using Draberix.Framework.Handling;
using Draberix.Framework.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Draberix.Framework.Windows.Enumerates;
using System.Data;
using Draberix.Framework.Core;
using Draberix.Automacao.Dual;
using PDV.BL;

#endregion

namespace PDV.UI.Forms
{
    [Serializable]
    public partial class FrmSuprimento : Window
    {

        #region "Constructors"

        /// <summary>
        /// Window that owned focus before this one opened, saved in frmSuprimento_Loaded and handed
        /// back to GBL.ClosingTela when the window closes.
        /// </summary>
        public Window TelaOwnerFocus;
        public decimal Valor { get; set; }

        /// <summary>
        /// Id returned by InsereSuprimento for the saved supply; it stays 0 until GravaSuprimento
        /// succeeds in inserting the header row.
        /// </summary>
        public int IdPdvSuprimentoGravado { get; set; } 

        /// <summary>
        /// Description used to look up the payment method: the text on the display when
        /// SetaFormaPagto is true, otherwise the fixed value "DINHEIRO".
        /// </summary>
        public string FormaPagto { get; set; }

        /// <summary>
        /// Defaults to true. When true, Enter on the amount opens the payment-method step. When
        /// false, PreencheValor saves at once with "DINHEIRO".
        /// </summary>
        public bool SetaFormaPagto { get { return _setaFormaPgto; } set { _setaFormaPgto = value; } }

        /// <summary>
        /// Defaults to false. When true, an amount of zero is accepted on Enter, and Esc on the
        /// amount step submits zero instead of closing the window.
        /// </summary>
        public bool PermiteZero { get { return _permiteZero; } set { _permiteZero = value; } }

        ExceptionHandler _trataErro;

        /// <summary>
        /// File record built by GravaSuprimento after both inserts succeed, holding one supply and
        /// one payment line. It is written to SQLite only when GravarSuprimento is true.
        /// </summary>
        public PDV.BL.Classes.Arquivo103 Suprimento { get; set; }

        /// <summary>
        /// Payment methods flagged with visivel_suprimento_pdv == 1; the first entry is the default
        /// shown in the payment step.
        /// </summary>
        List<PDV.DL.Tabelas.cad_forma_pgto> listaPagto;

        /// <summary>
        /// Current step of the entry flow, either "Valor" or "FormaPagto"; the key handler branches
        /// on it for Enter, Esc and the arrow keys.
        /// </summary>
        private string Comando = "Valor";
        /// <summary>
        /// Position in listaPagto of the method shown on the display, changed only by the arrow
        /// keys.
        /// </summary>
        private int indice = 0;
        private bool gravou;
        /// <summary>
        /// Read once, when the window is created; GravaSuprimento reads bsPdv.Pdv.UsaEcf again at
        /// save time.
        /// </summary>
        bool usaEcf = PDV.BL.bsPdv.Pdv.UsaEcf;

        /// <summary>
        /// Emission time stamped on the printout and on the saved rows; each print path refreshes
        /// it just before printing.
        /// </summary>
        DateTime dataHoraEmissao;
        /// <summary>
        /// Holds the id_forma_pgto found by GetFormaPagto, not a list position. It is 0 while
        /// nothing has matched, and it is passed both to the ECF and to the saved payment row.
        /// </summary>
        int indexFormaPagto = 0;

        /// <summary>
        /// When true, GravaSuprimento also writes the Arquivo103 record to SQLite after the
        /// database inserts.
        /// </summary>
        public bool GravarSuprimento { get; set; }

        private bool _setaFormaPgto = true;
        private bool _permiteZero = false;

        /// <summary>
        /// Setup order matters: the display is put into amount mode before the payment methods are
        /// loaded, and frmSuprimento_Loaded later checks the loaded list.
        /// </summary>
        public FrmSuprimento()
        {
            InitializeComponent();
            IniciaSuprimento();
            CarregarFormasPagto();
        }
        
        /// <summary>
        /// Hooked in IniciaSuprimento so that the numeric input gets the keyboard focus once the
        /// window's content has first been drawn.
        /// </summary>
        private void FrmSuprimento_ContentRendered(object sender, EventArgs e)
        {
            ucDisplaySuprimento.txtNumberInput.Focus();
        }

        #endregion

        #region "Methods"
        /// <summary>
        /// Sets how the numeric input parses the amount. IniciaSuprimento calls it with 2 places,
        /// decimal type and away-from-zero rounding.
        /// </summary>
        public void Configura(int qtdCasaDecimal, NumberType nType, RoundingRule rule)
        {
            ucDisplaySuprimento.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            ucDisplaySuprimento.txtNumberInput.NumberType = nType;
            ucDisplaySuprimento.txtNumberInput.RoundingRule = rule;
            // NumberLength is fixed at 8 whatever arguments are passed.
            ucDisplaySuprimento.txtNumberInput.NumberLength = 8;
        }


        /// <summary>
        /// These small setters write straight to the display's text parts; Iniciar_UI calls them
        /// with null to blank every area.
        /// </summary>
        private void SetaDisplayBL_UI(string texto)
        {
            ucDisplaySuprimento.txtDisplayInput.Text = texto;
        }

        private void SetaPwdBL_UI(string texto)
        {
            ucDisplaySuprimento.pwdDisplayPassword.Password = texto;
        }

        private void SetaDisplayBR_UI(string texto)
        {
            ucDisplaySuprimento.txtDisplayBottomRight.Text = texto;
        }

        private void SetaDisplayTL_UI(string texto)
        {
            ucDisplaySuprimento.txtDisplayTop.Text = texto;
        }

        private void SetaDisplayTR_UI(string texto)
        {
            ucDisplaySuprimento.txtDisplayTopRight.Text = texto;
        }

        /// <summary>
        /// Reads every payment method from the PDV DAO and keeps only those enabled for supply, in
        /// the order the DAO returns them.
        /// </summary>
        private void CarregarFormasPagto()
        {

            var formasPDV = bsPdv.PDVDAO.CarregaCadFormaPgto();
            listaPagto = new List<PDV.DL.Tabelas.cad_forma_pgto>();

            listaPagto = formasPDV.FindAll(f => f.visivel_suprimento_pdv == 1);
        }

        /// <summary>
        /// Parses the display text with ToDecimal and stores the result in Valor, which the print
        /// and save steps use afterwards.
        /// </summary>
        public decimal GetValor()
        {
            Valor = ucDisplaySuprimento.DisplayInput.ToDecimal();
            return Valor;
        }

        /// <summary>
        /// Resolves FormaPagto to an id_forma_pgto and stores it in indexFormaPagto. With an empty
        /// listaPagto it returns the current value, 0 unless set earlier, without any message.
        /// </summary>
        public int GetFormaPagto()
        {
            if(SetaFormaPagto)
                FormaPagto = ucDisplaySuprimento.DisplayInput;
            else
                FormaPagto = "DINHEIRO";

            // An empty list skips the lookup; frmSuprimento_Loaded already closes the window in
            // that case.
            if (listaPagto.Count == 0)
            {
                return indexFormaPagto;
            }

            // The lookup matches the description, ignoring case. An id of 0 means no
            // match, which shows message 98 and closes the window with false.
            var formaEncontrada = listaPagto.Find(i => i.descricao.Equals(FormaPagto, StringComparison.OrdinalIgnoreCase));
            indexFormaPagto = formaEncontrada != null ? formaEncontrada.id_forma_pgto : 0;

            if (indexFormaPagto == 0)
            {
                GBL.ExibirTelaMsg(98, -1);
                DialogResult = false;
            }

            return indexFormaPagto;
        }

        /// <summary>
        /// Puts the display into amount-entry mode: it clears the fields, shows the prompt, and
        /// selects number input with two decimal places. Esc on the payment step calls it again to
        /// return here.
        /// </summary>
        public void IniciaSuprimento()
        {
            try
            {
                ucDisplaySuprimento.LimparCampos();
                ucDisplaySuprimento.DisplayTop = "Digite o valor (R$):";
                ucDisplaySuprimento.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;

                Configura(2, NumberType.Decimal, RoundingRule.AwayFromZero);
                // Only the focus handler is attached here; ContentRendered then puts the cursor in
                // the numeric input.
                this.ContentRendered += FrmSuprimento_ContentRendered;

                // With the reduced keyboard, its own display also shows the supply prompt.
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Suprimento);

            }
            catch
            {
                // Any exception while resetting the display leaves it cleared and showing the
                // invalid-value prompt instead.
                ucDisplaySuprimento.LimparCampos();
                ucDisplaySuprimento.Focus();
                ucDisplaySuprimento.DisplayTop = "O valor inserido é inválido.";
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Suprimento);
            }
        }

        /// <summary>
        /// Handles Enter, or Esc with PermiteZero, on the amount step. It reads the amount and
        /// either moves to the payment step or, when SetaFormaPagto is false, finishes the supply
        /// at once.
        /// </summary>
        private void PreencheValor()
        {
            try
            {
                GetValor();

                // Payment step: Comando changes so the next Enter goes to the FormaPagto branch of
                // the key handler, and the display switches to text showing the first method in
                // upper case.
                if (SetaFormaPagto)
                {
                    Comando = "FormaPagto";
                    ucDisplaySuprimento.LimparCampos();
                    ucDisplaySuprimento.DisplayTop = "Forma de pagamento:";
                    ucDisplaySuprimento.DInputMode = Helpers.Enumerates.DisplayInputMode.Text;
                    // listaPagto[0] assumes at least one method; an empty list throws here and
                    // lands in the catch below.
                    ucDisplaySuprimento.DisplayInput = listaPagto[0].descricao.ToUpper();
                    ucDisplaySuprimento.Focus();

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {                        
                        bsPdv.TECBLO.LimparLinha(1);
                        bsPdv.TECBLO.ExibirTexto("FORMA DE PAGAMENTO");
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.ExibirTexto(listaPagto[0].descricao);
                    }
                }
                else
                {
                    // Direct path with no payment step: GetFormaPagto uses "DINHEIRO", and retorno
                    // stays false unless GravaSuprimento runs.
                    var retorno = false;
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();
                    GetFormaPagto();
                    // An amount of zero, reachable only with PermiteZero, is neither printed nor
                    // saved; the window just closes with true.
                    if (Valor > 0)
                    {
                        // The printer is chosen in this order: ECF first, then Dual when SAT or
                        // NFC-e is in use, otherwise save without printing.
                        if (usaEcf)
                        {
                            ImprimeSuprimento();
                        }
                        else if ((bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) && bsPdv.Pdv.UsaDual)
                        {
                            ImprimeSuprimentoDual();
                        }
                        else
                        {
                            retorno = GravaSuprimento();
                        }
                        // For the print paths retorno is still false here. If they already closed
                        // the window by setting DialogResult, setting it again may throw, and the
                        // empty catch keeps that from reaching the outer handler.
                        try
                        {
                            DialogResult = retorno;
                        }
                        catch { }
                    }
                    else
                    {
                        retorno = true;
                        try
                        {
                            DialogResult = retorno;
                        }
                        catch { }
                    }

                }
            }
            catch
            {
                ucDisplaySuprimento.LimparCampos();
                ucDisplaySuprimento.Focus();
                ucDisplaySuprimento.DisplayTop = "O valor inserido é inválido.";
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Suprimento);
            }
        }

        /// <summary>
        /// Builds the receipt lines for the Dual printer. Column widths depend on the printer model
        /// and font, and the method returns null if any step throws, which ImprimeSuprimentoDual
        /// checks.
        /// </summary>
        private List<string> CriaLayoutSuprimentoDual()
        {
            List<string> layout = new List<string>();

            // Two column widths, label then amount: 20 and 12 for a 32-column font or a SWEDA
            // printer, otherwise 28 and 20. Each pair adds up to the line width, e.g. 20+12=32.
            int marginRight = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 32 || bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA" ? 12 : 20;
            int marginLeft = bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 32 || bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA" ? 20 : 28;

            // Overrides set later win: BMMP2500 gets 28 and 28, and EPSON or EPSONV, checked
            // afterwards, gets 24 and 16.
            if(bsPdv.Pdv.ItDual == "BMMP2500")
            {
                marginRight = 28;
                marginLeft = 28;
            }

           

            // BMMP2500 prints without the blank lines around the amount line; every other model
            // gets them.
            bool possuiNmrLinhaVazia = bsPdv.Pdv.ItDual != "BMMP2500";

            if(bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual == "EPSONV")
            {
                marginRight = 16;
                marginLeft = 24;
            }

            try
            {

                // A blank custom header falls back to the company's name, address, tax ids and a
                // separator line. Otherwise the configured header text replaces all of these.
                if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
                {
                    layout.Add(bsPdv.Empresa.RazaoSocial);
                    layout.Add(bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " - " + bsPdv.Empresa.Bairro);
                    layout.Add(bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF);
                    layout.Add(("CNPJ: " + bsPdv.Empresa.Cnpj).FillToRight(' ', marginLeft) + ("IE: " + bsPdv.Empresa.IE).FillToLeft(' ', marginRight));
                    // Separator made of '-' characters, sized by the printer's normal font width.
                    layout.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                }
                else
                {
                    layout.Add(bsPdv.Parametros.MsgCabecalhoNf);
                }

                layout.Add(dataHoraEmissao.ToString());

               

                if (possuiNmrLinhaVazia)
                {
                    layout.Add("");
                }
                // Two-column line with the payment method on the left and the amount on the right.
                // "#0.00" always gives two decimals, e.g. 5 prints as 5.00 or 5,00 depending on
                // the current culture.
                layout.Add(("Suprimento: " + FormaPagto).FillToRight(' ', marginLeft) + (" R$ " + Valor.ToString("#0.00")).FillToLeft(' ', marginRight));

                if (possuiNmrLinhaVazia)
                {
                    layout.Add("");
                }
                // The sequence number is counted from the local PDV_SUPRIMENTO table before this
                // supply is saved, since GravaSuprimento runs only after printing.
                layout.Add("Suprimento : " + NumeroSuprimento());

               

                if (bsPdv.Parametros.MsgRodapeNf.IsNotNullOrEmpty())
                {
                    layout.Add("");
                    layout.Add(bsPdv.Parametros.MsgRodapeNf);
                }

                // FNC.AvancoLinhasDual is applied after the shared footer, so it sees the complete
                // layout.
                layout.AddRange(FNC.RodapeGeralNF("", false));


                layout = FNC.AvancoLinhasDual(layout);
            }
            catch
            {
                // A null layout tells ImprimeSuprimentoDual to skip printing.
                layout = null;
            }

            return layout;
        }

        /// <summary>
        /// Prints on the Dual printer in a retry loop and saves the supply only when the print
        /// returns code 1. Otherwise the operator is asked whether to try again.
        /// </summary>
        private void ImprimeSuprimentoDual()
        {

            try
            {
                RetornoDual ret = new RetornoDual();
                bool continua = false;
                // Each attempt takes a fresh emission time and rebuilds the layout, so a retried
                // receipt shows the time of that attempt.
                do
                {
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();

                    // Input is blocked while printing. The catch below unblocks it too, so an
                    // exception cannot leave the keyboard locked.
                    FNC.BlockInput(true);
                    List<string> layout = CriaLayoutSuprimentoDual();

                    // When the layout is null nothing is printed, and ret keeps its previous
                    // value.
                    if (!layout.IsNull())
                    {
                        bool negritoCondensado = bsPdv.Pdv.MarcaDual == "SWEDA";
                        bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, layout, false, false, negritoCondensado, true);
                        ret = FNC.Imprimir(bsPdv.ListImpDual, true);
                    }

                    FNC.BlockInput(false);

                    // Code 1 is the only result that saves; DialogResult takes GravaSuprimento's
                    // result and closes the window.
                    if (ret.Retorno.Codigo == 1)
                    {
                        DialogResult = GravaSuprimento();
                        continua = false;
                    }
                    else
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgConfirmacao();
                        }

                        // Answering yes repeats the loop; answering no leaves the window open
                        // without saving.
                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_DUAL, "Erro de impressão" + Environment.NewLine + "Tentar novamente?", true))
                        {
                            continua = true;
                        }
                        else
                        {
                            continua = false;
                        }
                    }

                } while (continua);
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the form name, and input is unblocked in case
                // printing had started.
                FNC.BlockInput(false);
                FNC.GravaLogInfo("FrmSuprimento" + ex.Message);
            }
        }


        /// <summary>
        /// Prints the supply on the ECF and decides, from the printer's status and error codes,
        /// whether to save and how to close the window. Several outcomes close it with true without
        /// calling GravaSuprimento.
        /// </summary>
        private void ImprimeSuprimento()
        {

            Draberix.Automacao.ECF.RetornoIF ret = new Draberix.Automacao.ECF.RetornoIF();

            // Status 19 must answer 264 to go on; any other answer is logged, shown, and closes
            // the window with true without printing or saving.
            ret = bsPdv.ECFBLO.It_ecf.RetornaStatus(19);
            if (ret.Retorno.Codigo == 264)
            {
                // Any document left open on the printer is cancelled before the supply is printed.
                FNC.CancelaDocAberto(true, true, false);
                var cancelado = true;
                if (cancelado)
                {
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();
                    // The paper check returns a code, and only codes other than 0, 262 and 112 go
                    // on to print. Those three lead to the retry question below.
                    ret = bsPdv.CapturaExibePapelAcabandoEcf();
                    if (ret.Retorno.Codigo != 0 && ret.Retorno.Codigo != 262 && ret.Retorno.Codigo != 112)
                    {
                        FNC.BlockInput(true);
                        // The ECF receives the amount and the payment method id resolved by
                        // GetFormaPagto.
                        ret = bsPdv.ECFBLO.It_ecf.ImprimeSuprimento(Valor, indexFormaPagto);
                        FNC.BlockInput(false);
                        bsPdv.CapturaExibeAvisoEcf(ret);
                        if (ret.Retorno.Codigo == 1)
                        {
                            // Success, code 1, saves the supply and closes the window with the
                            // save result.
                            DialogResult = GravaSuprimento();
                        }
                        else
                        {
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSuprimento", ret.Erros);
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.MsgECF();
                            }

                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, ret.Erros);

                            // For errors 262 or 112, status 33 is queried and the answer is read
                            // differently per model. DRGEN saves on 119 or 0, while EGGEN saves on
                            // any other answer. Otherwise the window closes with true without
                            // saving.
                            if (ret.Erros[0].Codigo == 262 || ret.Erros[0].Codigo == 112)
                            {
                                Draberix.Automacao.ECF.RetornoIF retorno = new Draberix.Automacao.ECF.RetornoIF();
                                retorno = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);
                                //Verifica se em DRGEN o cupom NF foi aberto
                                if (bsPdv.Pdv.ItEcf == "DRGEN")
                                {
                                    if (retorno.Retorno.Codigo == 119 || retorno.Retorno.Codigo == 0)
                                    {
                                        DialogResult = GravaSuprimento();
                                    }
                                    else
                                    {
                                        frmSuprimento.DialogResult = true;
                                    }
                                }
                                //Verifica se em EGGEN o cupom NF foi aberto
                                else if (bsPdv.Pdv.ItEcf == "EGGEN")
                                {
                                    if (retorno.Retorno.Codigo == 119 || retorno.Retorno.Codigo == 0)
                                    {
                                        frmSuprimento.DialogResult = true;
                                    }
                                    else
                                    {
                                        DialogResult = GravaSuprimento();
                                    }
                                }

                            }
                            else
                            {
                                // Verifica se em EGGEN o cupom NF foi aberto
                                if (bsPdv.Pdv.ItEcf == "EGGEN")
                                {
                                    // For other errors on EGGEN, the first error code is checked
                                    // the same way: 119 or 0 closes without saving, and anything
                                    // else saves.
                                    if (ret.Erros.Count > 0)
                                    {
                                        if (ret.Erros[0].Codigo == 119 || ret.Erros[0].Codigo == 0)
                                        {
                                            frmSuprimento.DialogResult = true;
                                        }
                                        else
                                        {
                                            DialogResult = GravaSuprimento();
                                        }
                                    }
                                }
                                else
                                {
                                    // Models other than EGGEN close with true after showing the
                                    // error, without saving.
                                    frmSuprimento.DialogResult = true;
                                }
                            }

                        }
                    }
                    else
                    {
                        // Failure of the paper check with a code outside 0, 262 and 112 is logged
                        // and shown, then the window closes with true.
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSuprimento" + ret.Retorno.Mensagem.ToString());
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { ret.Retorno.Mensagem.ToString() });
                        frmSuprimento.DialogResult = true;
                    }
                }
                else
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    // Answering no closes the window with false. Answering yes leaves it open so
                    // the operator can press Enter again.
                    if (!bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Erro de impressão.\nTentar novamente?", false))
                    {
                        frmSuprimento.DialogResult = false;
                    }
                }
            }
            else
            {
                // Reached when status 19 did not return 264.
                FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSuprimento" + ret.Retorno.Mensagem);
                bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string> { ret.Retorno.Mensagem });
                frmSuprimento.DialogResult = true;
            }
        }

        /// <summary>
        /// Saves the supply header and then its payment row, then builds the Arquivo103 file
        /// record. It returns true once both inserts succeed, even if the optional SQLite write
        /// fails.
        /// </summary>
        private bool GravaSuprimento()
        {
            var retorno = false;
            int idSangria = 0;

            try
            {
                // Insertion and change times come from the database clock, while the emission time
                // comes from the system clock.
                var dataHoraInsercao = bsPdv.PDVDAO.RetornaDataHoraBd();
                // With an ECF, dataHoraEmissao was already set just before printing, so it is kept
                // to match the printed document.
                if (!bsPdv.Pdv.UsaEcf)
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();

                var suprimento = new DL.Tabelas.pdv_suprimento();
                suprimento.cod_pdv = bsPdv.Pdv.CodPdv.Trim();
                // A cash-opening date before 1900, such as an unset DateTime, is replaced by the
                // emission time, so data_movto always holds a usable date.
                suprimento.data_movto = bsPdv.AberturaCx.DataMovto < new DateTime(1900, 1, 1) ? dataHoraEmissao : bsPdv.AberturaCx.DataMovto;
                suprimento.datahora_emissao = dataHoraEmissao;
                suprimento.datahora_insercao = dataHoraInsercao;
                suprimento.datahora_alteracao = dataHoraInsercao;
                suprimento.id_empresa = bsPdv.Pdv.IdEmpresa;
                suprimento.id_operador_caixa = bsPdv.OperadorCaixa.IdOperador;
                suprimento.vlr_total = Valor;

                //Criar Forma de pagamento
                var suprimentoPgto = new DL.Tabelas.pdv_suprimento_pgto();
                suprimentoPgto.datahora_emissao = suprimento.datahora_emissao;
                suprimentoPgto.datahora_insercao = suprimento.datahora_insercao;
                suprimentoPgto.datahora_alteracao = suprimento.datahora_alteracao;
                suprimentoPgto.id_empresa = suprimento.id_empresa;
                suprimentoPgto.id_forma_pgto = indexFormaPagto;
                // The payment row repeats the header's total, because a supply here always has a
                // single payment line.
                suprimentoPgto.valor = suprimento.vlr_total.ConvertTo<decimal>();

                // The header must be inserted first: its out parameter gives the id that links the
                // payment row below.
                gravou = bsPdv.PDVDAO.InsereSuprimento(suprimento, out idSangria);
                if (!gravou)
                {
                    GBL.ExibirTelaMsg(87, -1);
                }
                else
                {
                    // Exposed to the caller as soon as the header exists, even if the payment
                    // insert then fails.
                    IdPdvSuprimentoGravado = idSangria;
                    suprimentoPgto.id_pdv_suprimento = idSangria;
                    // A failure here leaves the header row already inserted and shows message 87.
                    gravou = bsPdv.PDVDAO.InsereSuprimentoPgto(suprimentoPgto);

                    if (!gravou)
                    {
                        GBL.ExibirTelaMsg(87, -1);
                    }
                    else
                    {


                        //Arquivo

                        var suprimentoArq = new BL.Classes.TabelasArquivo.ArqPdvSuprimento();
                        suprimentoArq.CodPdv = suprimento.cod_pdv;
                        suprimentoArq.DataMovto = suprimento.data_movto.ToShortDateTimeString();
                        suprimentoArq.DataHoraEmissao = suprimento.datahora_emissao.ToShortDateTimeString();
                        suprimentoArq.DataHoraInsercao = suprimento.datahora_insercao.ToShortDateTimeString();
                        suprimentoArq.IdOperadorCaixa = suprimento.id_operador_caixa;
                        suprimentoArq.VlrTotal = suprimento.vlr_total.ConvertTo<decimal>();
                        suprimentoArq.VersaoPdv = bsPdv.AssFileVersion;

                        var suprimentoPgtoArq = new BL.Classes.TabelasArquivo.ArqPdvSuprimentoPgto();
                        suprimentoPgtoArq.DataHoraEmissao = suprimentoPgto.datahora_emissao.ToShortDateTimeString();
                        suprimentoPgtoArq.DataHoraInsercao = suprimentoPgto.datahora_insercao.ToShortDateTimeString();
                        suprimentoPgtoArq.IdFormaPgto = suprimentoPgto.id_forma_pgto;
                        suprimentoPgtoArq.Valor = suprimentoPgto.valor;

                        // The file record mirrors the saved rows with dates formatted as strings,
                        // plus the PDV version.
                        Suprimento = new BL.Classes.Arquivo103 { Suprimento = suprimentoArq };
                        Suprimento.SuprimentoPgto.Add(suprimentoPgtoArq);
                        // The SQLite write is optional. Its failure shows message 80 but does not
                        // change the returned result.
                        if (GravarSuprimento)
                        {
                            gravou = FNC.GravarArquivoSqlLite(Suprimento);

                            if (!gravou)
                                GBL.ExibirTelaMsg(80, -1);
                        }

                        // Success is set before GBL.ExecutaPdvArq, so an exception from that call
                        // goes to the catch but still returns true.
                        retorno = true;

                        GBL.ExecutaPdvArq();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown and close the window with false. The method still returns
                // retorno to its caller.
                GBL.GravarErroExibirTela(ex);
                DialogResult = false;
            }
            catch
            {
                // Catches anything thrown that is not a System.Exception and reports it with the
                // same insert-failure message.
                GBL.ExibirTelaMsg(87, -1);
                DialogResult = false;
            }

            return retorno;
        }

        /// <summary>
        /// Returns true when any method's description, in upper case, equals "DINHEIRO"; a null or
        /// empty list returns false.
        /// </summary>
        private Boolean VerificaFrPgtoDinheiro(List<DL.Tabelas.cad_forma_pgto> formas)
        {
            if (!formas.IsNullOrEmpty())
            {
                for (int i = 0; i < formas.Count(); i++)
                {
                    if (formas[i].descricao.ToUpper() == "DINHEIRO")
                        return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Sets the owner window, registers this form in GBL.FrmSuprimentoREF and blanks every
        /// display area.
        /// </summary>
        void Iniciar_UI()
        {
            this.Owner = GBL.GetOwnerWindow(this);
            GBL.FrmSuprimentoREF = this;

            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);
        }

        /// <summary>
        /// Returns the next supply number as text: the row count of the local PDV_SUPRIMENTO table
        /// plus one, e.g. 4 rows give "5". Any failure is logged and gives "0".
        /// </summary>
        private string NumeroSuprimento()
        {
            try
            {
                var retorno = 0;
                string SQL;
                SQL = "select count(*) as numero from PDV_SUPRIMENTO ";
                var dataTable = new DataTable();

                dataTable = bsPdv.dbLocal.GetDataTable(SQL);

                if (dataTable.Rows.Count > 0)
                {
                    retorno = dataTable.GetRowCell<int>(0, "numero");
                }

                // With no rows returned, retorno stays 0 and the first supply is numbered 1.
                int intNumeroSangria = retorno + 1;

                return intNumeroSangria.ToString();

            }
            catch (System.Exception ex)
            {
                FNC.GravaLogAviso("Erro ao selecionar numero de sangria. exceção : " + ex.Message);
                return "0";
            }
        }

        #endregion

        #region "Events"
        /// <summary>
        /// GBL.ClosingTela receives the window saved on load, so focus can go back to it.
        /// </summary>
        private void frmSuprimento_Closing(object sender, CancelEventArgs e)
        {
            GBL.ClosingTela(sender, e, this.TelaOwnerFocus);
        }

        /// <summary>
        /// Key handling for the whole entry flow. Enter advances or finishes, Esc steps back or
        /// cancels, and Up or Down cycle the payment methods, all based on Comando.
        /// </summary>
        private void ucDisplaySuprimento_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Any key resets the screen-saver counter, as the mouse handlers also do.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // During amount entry with the reduced keyboard, each typed digit is also echoed on
            // its display.
            if (bsPdv.Pdv.UsaTecladoReduzido && Comando == "Valor")
            {
                GBL.ExibirDigito(ucDisplaySuprimento, e, true, bsPdv.SYS_NUM_DEC_QTDE);
            }

            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter))
            {
                switch (Comando)
                {
                    case "Valor":
                        // Zero or negative amounts are ignored on Enter unless PermiteZero is set.
                        if ((ucDisplaySuprimento.DisplayInput.ToDecimal() > 0) || PermiteZero)
                            PreencheValor();


                        break;
                    case "FormaPagto":
                        // A description that matches no method gives 0. GetFormaPagto has then
                        // already shown message 98 and closed the window, so nothing is printed.
                        if (GetFormaPagto() == 0)
                            break;
                        // Only the ECF branch checks for a positive amount. With a zero amount the
                        // Dual branch or the plain save still runs.
                        if (usaEcf && Valor > 0)
                        {
                            ImprimeSuprimento();
                        }
                        else if ((bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE) && bsPdv.Pdv.UsaDual)
                        {
                            ImprimeSuprimentoDual();
                        }
                        else
                        {
                            DialogResult = GravaSuprimento();
                        }

                        // The cash drawer is opened after any of the three branches, whatever
                        // their result.
                        bsPdv.AbreGaveta(false);
                        break;
                    default:
                        break;

                }

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc))
            {

                // Esc on the amount step submits zero when PermiteZero is set, otherwise it
                // cancels with false.
                if (Comando == "Valor")
                {
                    if (PermiteZero)
                    {
                        ucDisplaySuprimento.txtNumberInput.Text = "0";
                        PreencheValor();
                    }
                    else
                        this.DialogResult = false;
                }
                else if (Comando == "FormaPagto")
                {
                    // Esc on the payment step returns to amount entry and puts back the amount
                    // typed before, selected, so it can be overwritten.
                    Comando = "Valor";
                    IniciaSuprimento();
                    ucDisplaySuprimento.txtNumberInput.Text = Valor.ToString();
                    ucDisplaySuprimento.txtNumberInput.Focus();
                    ucDisplaySuprimento.txtNumberInput.SelectAll();

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.LimparLinha(1);
                        bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Suprimento);
                        bsPdv.TECBLO.ExibirTexto(Valor.ToString());
                    }
                }
                else
                {
                    DialogResult = false;
                }
                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima))
            {
                // With one method or fewer, the arrows do nothing but are still marked handled.
                if (listaPagto.Count > 1)
                {
                    // Up moves forward and wraps. With three methods, indice goes 0, 1, 2, then
                    // back to 0.
                    if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima))
                    {
                        if (indice < listaPagto.Count() - 1 && indice != 0)
                        {
                            indice++;
                            ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        else
                        {
                            if (indice == 0)
                            {
                                indice++;
                                ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimparLinha(2);
                                    bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                                }
                            }
                            else
                            {
                                if (indice == listaPagto.Count() - 1)
                                {
                                    indice = 0;
                                    ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.LimparLinha(2);
                                        bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                                    }
                                }
                            }
                        }
                        ucDisplaySuprimento.Focus();

                    }
                    else
                    {
                        // Down moves backward and wraps. With three methods, indice goes 0, 2, 1,
                        // then back to 0.
                        if (indice < listaPagto.Count() && indice != 0)
                        {
                            indice--;
                            ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        else
                        {
                            if (indice == listaPagto.Count())
                            {
                                indice -= 2;
                                ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimparLinha(2);
                                    bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                                }
                            }
                            else if (indice == 0)
                            {
                                // From the first entry, Down wraps to the last index, Count - 1.
                                indice = (listaPagto.Count.ToString()).ToInt32() - 1;
                                ucDisplaySuprimento.DisplayInput = listaPagto[indice].descricao.ToUpper();
                                if (bsPdv.Pdv.UsaTecladoReduzido)
                                {
                                    bsPdv.TECBLO.LimparLinha(2);
                                    bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                                }
                            }
                        }

                        ucDisplaySuprimento.Focus();
                    }
                }

                e.Handled = true;
            }

            // On the payment step every key is marked handled, so keys other than those handled
            // above have no effect there.
            if (Comando == "FormaPagto")
                e.Handled = true;
        }


        /// <summary>
        /// Records the previous owner window for the Closing handler, makes this window the current
        /// owner, and then checks that a suitable payment method exists.
        /// </summary>
        private void frmSuprimento_Loaded(object sender, RoutedEventArgs e)
        {
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmSuprimento;

            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            GBL.CarregaBarraInfo(grdBarraInfo);

            // An empty list closes the window with false. The message depends on
            // GBL.FrmAbertFechCaixaREF.Abertura: the "DINHEIRO" text when it is false, message 109
            // when it is true.
            if (listaPagto == null || listaPagto.Count == 0)
            {
                if (!GBL.FrmAbertFechCaixaREF.Abertura)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.MsgConfirmacao();
                    }

                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Forma de pagamento DINHEIRO não encontrada" });
                    DialogResult = false;
                }
                else
                {
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 109);
                    DialogResult = false;
                }

            }

            else if (!VerificaFrPgtoDinheiro(listaPagto))
            {
                // Methods exist but none is "DINHEIRO", so the window closes with false.
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, new List<string> { "Forma de pagamento DINHEIRO não encontrada" });
                e.Handled = true;
                this.frmSuprimento.DialogResult = false;
            }
        }

        private void frmSuprimento_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmSuprimento_MouseMove(object sender, MouseEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        /// <summary>
        /// Both key overrides reset the screen-saver counter and pass the event to
        /// GBL.PreviewKeyDown before the base handling.
        /// </summary>
        protected override void OnPreviewKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }

        #endregion 

    }
}
