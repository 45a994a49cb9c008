/*
 * Runs the cash withdrawal (sangria) screen of the point of sale. The operator types an amount,
 * picks one of the payment forms flagged for withdrawal and enters a note; the withdrawal is then
 * printed and saved. The string field Comando holds the current step ("Valor", "FormaPagto",
 * "Observacao"), and the Enter, Esc and arrow branches of ucDisplaySangria_PreviewKeyDown decide
 * what to do from it. Valor, FormaPagto, indexFormaPagto and Obs are filled step by step and read
 * later by the receipt layout and by GravaSangria. A successful fiscal or non-fiscal print, or a
 * setup with no printing at all, leads to GravaSangria, which writes the withdrawal, its payment
 * row and a sync file, then closes the window through DialogResult.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Handling;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL.Tabelas;
using PDV.UI.Information;
using System;
using System.Collections.Generic;
using System.Linq;
using Draberix.Security;
using System.Windows;
using System.Windows.Input;
using PDV.BL.Classes.TabelasArquivo;
using Draberix.Framework.Data;

namespace PDV.UI.Forms
{

    /// <summary>
    /// Lógica interna para FrmSangria.xaml
    /// </summary>
    [Serializable]
    public partial class FrmSangria : Window
    {
        /// <summary>
        /// Window that was GBL.TelaOwner before this form loaded; it is handed back to
        /// GBL.ClosingTela when the form closes.
        /// </summary>
        public Window TelaOwnerFocus = null;
        /// <summary>
        /// Withdrawal amount taken from the display by GetValor; it is compared with the register
        /// balance, printed and saved.
        /// </summary>
        private decimal Valor { get; set; }
        /// <summary>
        /// Description of the chosen payment form as it appears on the display; it is also printed
        /// on the non-fiscal receipt.
        /// </summary>
        private string FormaPagto { get; set; }
        /// <summary>
        /// Note attached to the withdrawal; FinalizaSangria fills it and clears it again when the
        /// note dialog is cancelled.
        /// </summary>
        private string Obs { get; set; }
        #region variaveis

        private ExceptionHandler _trataErro;
        /// <summary>
        /// Starts at "Valor". PreencheValor moves it to "FormaPagto" and FinalizaSangria to
        /// "Observacao"; failed fiscal prints set it back to "FormaPagto" so that Enter runs the
        /// validation again.
        /// </summary>
        private string Comando = "Valor";
        /// <summary>
        /// Payment forms allowed for withdrawals, loaded in the constructor. Their order drives the
        /// arrow-key browsing, and element 0 is the default choice.
        /// </summary>
        List<cad_forma_pgto> listaPagto;
        /// <summary>
        /// Position in listaPagto shown while browsing with the arrows; it wraps at both ends.
        /// </summary>
        private int indice = 0;
        /// <summary>
        /// Despite the name, this holds the id_forma_pgto of the chosen form, or 0 when the display
        /// text matched no form.
        /// </summary>
        private int indexFormaPagto = 0;
        /// <summary>
        /// Read once when the form is created, so a change to bsPdv.Pdv.UsaEcf while the form is
        /// open does not change the printing path.
        /// </summary>
        private bool usaEcf = bsPdv.Pdv.UsaEcf;
        /// <summary>
        /// Assigned nowhere else in this class. When false, PreencheValor would skip the choice,
        /// validate the text DINHEIRO and go straight to the note.
        /// </summary>
        private bool setaFormaPagto = true;
        /// <summary>
        /// Result of the last save step in GravaSangria; the sync file result overwrites the
        /// database result.
        /// </summary>
        private bool gravou = false;
        /// <summary>
        /// Emission time stamped on the receipt and on the saved record. It is set before printing,
        /// and set again in GravaSangria when no ECF is in use.
        /// </summary>
        private DateTime dataHoraEmissao;
        #endregion

        public FrmSangria()
        {
            InitializeComponent();
            //Trata a Janela
            IniciaSangria();
            // The list is loaded after IniciaSangria, which does not read it; frmSangria_Loaded
            // then closes the window if the list is empty.
            CarregarFormasPagto();
        }

        //Eventos

        private void FrmSangria_ContentRendered(object sender, EventArgs e)
        {
            // Registered by IniciaSangria, so the numeric box gets focus once the window content
            // has been drawn.
            ucDisplaySangria.txtNumberInput.Focus();
        }

        /// <summary>
        /// Preenche número conforme argumentos.
        /// </summary>
        public void Configura(int qtdCasaDecimal, Draberix.Framework.Windows.Enumerates.NumberType nType, RoundingRule rule)
        {
            //Formata o campo como valor e não permite o usuário digitar antes do ponto flutuante
            ucDisplaySangria.txtNumberInput.DecimalPlaces = qtdCasaDecimal;
            // Called from IniciaSangria with 2 decimals, the currency number type and rounding
            // away from zero.
            ucDisplaySangria.txtNumberInput.NumberType = nType;
            ucDisplaySangria.txtNumberInput.RoundingRule = rule;
            ucDisplaySangria.txtNumberInput.NumberLength = 8;// 99.999.99
        }

        //Métodos UI

        #region Métodos de Display do Usuário UI

        /// <summary>
        /// Define o valor do display central
        /// </summary>
        /// <param name="texto"></param>
        private void SetaDisplayBL_UI(string texto)
        {
            // These display setters are called only from Iniciar_UI, which passes null to clear
            // each area.
            ucDisplaySangria.txtDisplayInput.Text = texto;
        }

        /// <summary>
        /// Define o valor do password no display central
        /// </summary>
        /// <param name="texto"></param>
        private void SetaPwdBL_UI(string texto)
        {
            ucDisplaySangria.pwdDisplayPassword.Password = texto;
        }

        /// <summary>
        /// Define o valor do display inferior direito
        /// </summary>
        /// <param name="texto"></param>
        private void SetaDisplayBR_UI(string texto)
        {
            ucDisplaySangria.txtDisplayBottomRight.Text = texto;
        }

        /// <summary>
        /// Define o valor do display superior esquerdo
        /// </summary>
        /// <param name="texto"></param>
        private void SetaDisplayTL_UI(string texto)
        {
            ucDisplaySangria.txtDisplayTop.Text = texto;
        }

        /// <summary>
        /// Define o valor do display superior direito
        /// </summary>
        /// <param name="texto"></param>
        private void SetaDisplayTR_UI(string texto)
        {
            ucDisplaySangria.txtDisplayTopRight.Text = texto;
        }
        #endregion


        private void CarregarFormasPagto()
        {
            List<cad_forma_pgto> listaTodosPagtos = bsPdv.PDVDAO.CarregaCadFormaPgto();
            listaPagto = new List<cad_forma_pgto>(); 
            // Keeps only the forms whose visivel_sangria_pdv flag is 1, in the order the DAO
            // returned them; the list created on the line above is replaced here.
            listaPagto = listaTodosPagtos.FindAll(f => f.visivel_sangria_pdv == 1);
        }

        public decimal GetValor()
        {
            // DisplayInput is the display text. ToDecimal turns it into the amount, which is also
            // kept in Valor for the later steps.
            Valor = ucDisplaySangria.DisplayInput.ToDecimal();
            return Valor;
        }

        /// <summary>
        /// Checks the chosen payment form and the register balance for it. Any failure shows a
        /// message and sets DialogResult to false; the Enter handler checks that value before going
        /// on.
        /// </summary>
        public int GetFormaPagto()
        {
            try
            {
                // Normally the text on the display is the description the operator chose with the
                // arrows.
                if (setaFormaPagto)
                    FormaPagto = ucDisplaySangria.DisplayInput;
                else
                    FormaPagto = "DINHEIRO";

                // No forms allowed for withdrawal: message 110 is shown and the window closes.
                if (listaPagto.Count == 0)
                {
                    GBL.ExibirTelaMsg(110, -1);
                    this.DialogResult = false;
                }
                else
                {
                    // Matches the display text against descricao ignoring case and takes the id of
                    // the first match, or 0 when none matches.
                    indexFormaPagto = listaPagto.Find(i => i.descricao.Equals(FormaPagto, StringComparison.OrdinalIgnoreCase))?.id_forma_pgto ?? 0;

                    // 0 means no description matched the text on the display.
                    if (indexFormaPagto == 0)
                    {
                        GBL.ExibirTelaMsg(98, -1);
                        this.DialogResult = false;
                    }

                    // Balance of the register for that form id. Example: Valor 150.00 with a
                    // balance of 120.00 shows the message and closes; a balance of 150.00 passes,
                    // since an equal amount is accepted.
                    decimal valorCx = FNC.getVlrCaixaForma(indexFormaPagto);

                    if (valorCx >= Valor)
                    {
                        // Marks the check as passed; FinalizaSangria then changes the step to
                        // "Observacao".
                        Comando = "SangriaFinalizada";
                    }
                    else
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "O valor da sangria é superior ao", " existente no caixa em " + FormaPagto);
                        this.DialogResult = false;
                    }
                }
            }
            catch (Exception ex)
            {
                FNC.TratarErro(ex);
                this.DialogResult = false;
            }

            // Returns the matched id, or 0. Both callers in this class ignore the return value and
            // read indexFormaPagto instead.
            return indexFormaPagto;
        }

        /// <summary>
        /// Finds the chosen form by the id held in indexFormaPagto and returns true when its
        /// permite_abertura_gaveta_pdv flag is 1.
        /// </summary>
        public bool VerificaFormasParaAbrirGaveta()
        {
            var formaSelecionada = listaPagto.Find(F => F.id_forma_pgto == indexFormaPagto);

            if (formaSelecionada.permite_abertura_gaveta_pdv == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the display to amount entry with two currency decimals. Esc also calls it to go
        /// back from the payment form step to amount entry.
        /// </summary>
        public void IniciaSangria()
        {
            try
            {
                //Limpa os campos de display do usuário
                ucDisplaySangria.LimparCampos();

                //Seta as variáveis.
                ucDisplaySangria.DisplayTop = "Digite o valor (R$):";

                // Define o tipo de dados aceitos no display
                ucDisplaySangria.DInputMode = Helpers.Enumerates.DisplayInputMode.Number;

                //Formata o campo como valor e não permite o usuário digitar antes do ponto flutuante
                Configura(2, Draberix.Framework.Windows.Enumerates.NumberType.Currency, RoundingRule.AwayFromZero);

                //Foca o campo de display inicial.
                this.ContentRendered += FrmSangria_ContentRendered;
                ucDisplaySangria.Focus();

                //Habilitar ou desabilitar o teclado reduzido
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Sangria);

                //Gaveta de dinheiro - Depende do modo de trabalho
                if ((bsPdv.Pdv.UsaEcf || bsPdv.Pdv.UsaDual) && bsPdv.Pdv.UsaGaveta == true)
                {
                    // The drawer is opened when the station works with an ECF or in dual mode and
                    // has a drawer. This also happens each time Esc returns here from the payment
                    // form step.
                    bsPdv.AbreGaveta(false);
                }
            }
            catch
            {
                // On any error the display is cleared and the invalid value message is shown;
                // Comando is left unchanged.
                ucDisplaySangria.LimparCampos();
                ucDisplaySangria.Focus();
                ucDisplaySangria.DisplayTop = "O valor inserido é inválido.";

                //Habilitar ou desabilitar o teclado reduzido
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Sangria);
            }
        }

        /// <summary>
        /// Handles Enter in the amount step. It stores Valor, switches to payment form choice and
        /// shows the first allowed form as the default.
        /// </summary>
        private void PreencheValor()
        {
            try
            {
                GetValor();
                Comando = "FormaPagto";
                if (setaFormaPagto)
                {
                    ucDisplaySangria.LimparCampos();
                    ucDisplaySangria.DisplayTop = "Forma de pagamento:";
                    ucDisplaySangria.DInputMode = Helpers.Enumerates.DisplayInputMode.Text;
                    // Reads element 0 of listaPagto; frmSangria_Loaded closes the window when that
                    // list is empty.
                    ucDisplaySangria.DisplayInput = listaPagto[0].descricao.ToUpper();
                    ucDisplaySangria.Focus();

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
                    // Branch taken when no form choice is offered: the form is validated and the
                    // note is requested at once.
                    GetFormaPagto();
                    FinalizaSangria();
                }
            }
            catch
            {
                // A failure while reading the amount or filling the display puts the invalid value
                // message on screen.
                ucDisplaySangria.LimparCampos();
                ucDisplaySangria.Focus();
                ucDisplaySangria.DisplayTop = "O valor inserido é inválido.";

                //Habilitar ou desabilitar o teclado reduzido
                if (bsPdv.Pdv.UsaTecladoReduzido)
                    bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Sangria);
            }
        }

        /// <summary>
        /// Cria o layout de impressão para impressoras não fiscais
        /// </summary>
        /// <returns></returns>
        private List<string> CriaLayoutSangriaDual()
        {
            List<string> lLinhasComprovante = new List<string>();
            // fontLen is the width of the right column and NCharLen of the left one. A 32-column
            // normal font or a SWEDA printer gives 12 and 20 (32 in all); otherwise they are 20
            // and 28 (48 in all).
            int fontLen = ((bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 32) || (bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA") ? 12 : 20);
            int NCharLen = ((bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal == 32) || (bsPdv.Pdv.MarcaDual.ToUpper() == "SWEDA") ? 20 : 28);
            // Blank spacer lines are added for every model except BMMP2500.
            bool avancaLinha = bsPdv.Pdv.ItDual != "BMMP2500" ? true : false;

            // Model and brand overrides replace the widths chosen above. BMMP2500 sets 28 and 28,
            // and EPSON or EPSONV sets 16 and 24; the EPSON check runs last, so it wins when both
            // apply.
            if (bsPdv.Pdv.ItDual == "BMMP2500")
            {
                fontLen = 28;
                NCharLen = 28;
            }
            if (bsPdv.Pdv.MarcaDual == "EPSON" || bsPdv.Pdv.MarcaDual == "EPSONV")
            {
                fontLen = 16;
                NCharLen = 24;
            }
            try
            {
                
                // Imprimir cabeçalho personalizado.
                if (bsPdv.Parametros.MsgCabecalhoNf.Trim().IsNullOrEmpty())
                {
                    // With no custom header, the company name, address, city, CNPJ and IE are
                    // printed, followed by a dash rule as wide as the normal font.
                    lLinhasComprovante.Add(bsPdv.Empresa.RazaoSocial);
                    lLinhasComprovante.Add(bsPdv.Empresa.Logradouro + ", " + bsPdv.Empresa.NumeroEndereco + " - " + bsPdv.Empresa.Bairro);
                    lLinhasComprovante.Add(bsPdv.Empresa.Municipio + "/" + bsPdv.Empresa.UF);
                    // The CNPJ text is fitted to NCharLen columns and the IE text to fontLen
                    // columns, so both share one printed line.
                    lLinhasComprovante.Add(("CNPJ: " + bsPdv.Empresa.Cnpj).FillToRight(' ', NCharLen) + ("IE: " + bsPdv.Empresa.IE).FillToLeft(' ', fontLen));
                    lLinhasComprovante.Add("".FillRL('-', bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal));
                }
                else
                {
                    // A custom header replaces the whole company block.
                    lLinhasComprovante.Add(bsPdv.Parametros.MsgCabecalhoNf);
                }

                //Data e Hora- Não entra na diferença
                lLinhasComprovante.Add(dataHoraEmissao.ToString());
                if (avancaLinha) { lLinhasComprovante.Add(""); }
                //Saída de dinheiro
                lLinhasComprovante.Add(("Sangria: " + FormaPagto).FillToRight(' ', NCharLen) + (" R$ " + Valor.ToString("#0.00")).FillToLeft(' ', fontLen));
                lLinhasComprovante.Add("Observacao: " + Obs);
                if (avancaLinha) { lLinhasComprovante.Add(""); }
                // NumeroSangria counts the saved rows. The layout is built before GravaSangria
                // inserts this withdrawal, so the printed number is the count before this insert
                // plus one.
                lLinhasComprovante.Add("Sangria : " + NumeroSangria());
                // Imprimir mensagem do rodapé
                if (bsPdv.Parametros.MsgRodapeNf.IsNotNullOrEmpty())
                {
                    lLinhasComprovante.Add("");
                    lLinhasComprovante.Add(bsPdv.Parametros.MsgRodapeNf);
                }

                //Imprimir rodapé sgv
                lLinhasComprovante.AddRange(FNC.RodapeGeralNF("", false));                

                //Se tiver número de avanço de linha que não seja zero, incrementa as linhas finais do cupom
                lLinhasComprovante = FNC.AvancoLinhasDual(lLinhasComprovante);
            }
            catch
            {
                // Any error while building the layout returns null; ImprimeSangriaDual checks for
                // null before printing.
                lLinhasComprovante = null;
            }

            return lLinhasComprovante;
        }

        /// <summary>
        /// Método responsável por imprimir a sangria em NÃO Fiscal
        /// </summary>
        private void ImprimeSangriaDual()
        {
            try
            {
                Draberix.Automacao.Dual.RetornoDual retDual = new Draberix.Automacao.Dual.RetornoDual();
                bool tenta = false;

                // Repeats until the print succeeds or the operator declines a retry; each pass
                // queries the printer status first.
                do
                {
                    //Verifica o estado atual do documento
                    retDual = bsPdv.DUALBLO.It_ecnf.RetornaStatus(7);

                    //Livre
                    if (retDual.Retorno.Codigo == 286)
                    {
                        //Pegando a data da impressão
                        dataHoraEmissao = FNC.RetornaDataHoraSistema();

                        //Bloqueia interfaces de entrada de dados
                        FNC.BlockInput(true);

                        //Cria layout de impressão para Sangria
                        List<string> lLinhasComprovante = CriaLayoutSangriaDual();

                        //Se o layout não for nulo, imprime comprovante
                        if (!lLinhasComprovante.IsNull())
                        {
                            var bSweda = bsPdv.Pdv.MarcaDual == "SWEDA";

                            //Adiciona comprovante a lista de impressão
                            bsPdv.ListImpDual = FNC.MontaImpressao(bsPdv.ListImpDual, lLinhasComprovante, false, false, bSweda, true);
                            // ListImpDual is the shared print queue. MontaImpressao appends the
                            // receipt to it, and the result of Imprimir replaces the status result
                            // in retDual.
                            retDual = FNC.Imprimir(bsPdv.ListImpDual, true);
                        }
                        
                        // Input is unblocked whether or not a print was sent.
                        FNC.BlockInput(false);

                        // When the layout was null, retDual still holds the status result rather
                        // than 1, so the operator is asked whether to retry.
                        if (retDual.Retorno.Codigo == 1)
                        {
                            //Grava sangria para concluir
                            GravaSangria();
                            tenta = false;
                        }
                        else
                        {
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.MsgConfirmacao();
                            }

                            // Yes repeats the whole loop, including a fresh status check and a new
                            // emission time.
                            if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_DUAL, "Erro de impressão" + System.Environment.NewLine + "Tentar novamente?", true))
                            {
                                tenta = true;
                            }
                            else
                            {
                                tenta = false;
                            }
                        }
                    }
                    else //Erros na impressora ou gaveta
                    {
                        // The printer or drawer reported a problem; its message is shown and
                        // logged before offering a retry.
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_DUAL, new List<string>() { retDual.Retorno.Mensagem });
                        FNC.GravaLogInfo("A função retornou erro: bsPdv.DUALBLO.It_ecnf.RetornaStatus(7) " + retDual.Erros?.ToString());

                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            //Solicita para o cliente pressionar <ENTER> para continuar
                            bsPdv.TECBLO.MsgConfirmacao();
                        }

                        if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_DUAL, "Erro de impressão" + System.Environment.NewLine + "Tentar novamente?", true))
                        {
                            tenta = true;
                        }
                        else
                        {
                            tenta = false;
                        }
                    }
                }
                while (tenta);
                
            }
            catch (Exception ex)
            {
                // Unblocked here as well, because an exception can skip the unblock inside the
                // loop.
                FNC.BlockInput(false);
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Método responsável por imprimir a sangria Fiscal Nfce e ECF
        /// </summary>
        private void ImprimeSangria()
        {
            // Prints the withdrawal on the fiscal device and saves it only when the device reports
            // success, or, for two models, when a follow-up status check allows it.
            try
            {
                Draberix.Automacao.ECF.RetornoIF retECF = new Draberix.Automacao.ECF.RetornoIF();

                //Verifica o estado atual do documento
                retECF = bsPdv.ECFBLO.It_ecf.RetornaStatus(19);

                //Livre
                if (retECF.Retorno.Codigo == 264)
                {
                    //Pegando a data da impressão
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();

                    //Cancela quaquer documento em aberto exfetou nfce aberta
                    FNC.CancelaDocAberto(true, true, false);

                    //Verifica se tem pouco papel e exibe aviso apropriado
                    retECF = bsPdv.CapturaExibePapelAcabandoEcf();

                    //Se tiver papel ou for NFce para atender a SEFAZ imprime a sangria
                    if (retECF.Retorno.Codigo != 0 && retECF.Retorno.Codigo != 262 && retECF.Retorno.Codigo != 112)
                    {
                        //Bloqueia interfaces de entrada de dados
                        FNC.BlockInput(true);

                        // Input is blocked only around the device call, then released before the
                        // result is handled.
                        retECF = bsPdv.ECFBLO.It_ecf.ImprimeSangria(Valor);

                        FNC.BlockInput(false);

                        //Captura e exibe aviso na tela e no terminal se necessário
                        bsPdv.CapturaExibeAvisoEcf(retECF);

                        //Caso a sangria tenha executada como sucesso, grava a mesma e finaliza
                        if (retECF.Retorno.Codigo == 1)
                        {
                            //Grava sangria para concluir
                            GravaSangria();
                        }
                        else //Mostra o erro a tela e deixa a forma de pagto como focada
                        {
                            FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSangria", retECF.Erros);
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, retECF.Erros);

                            // Errors 262 and 112, the same codes the paper check above rejects,
                            // lead to a second status query (33).
                            if (retECF.Erros[0].Codigo == 262 || retECF.Erros[0].Codigo == 112)
                            {
                                Draberix.Automacao.ECF.RetornoIF retECF2 = new Draberix.Automacao.ECF.RetornoIF();

                                //Verifica o estado atual do documento
                                retECF2 = bsPdv.ECFBLO.It_ecf.RetornaStatus(33);
                                // The two models read that status in opposite ways: DRGEN saves
                                // when it returns 119 or 0, and EGGEN saves for any other code.
                                if (bsPdv.Pdv.ItEcf == "DRGEN")
                                {
                                    if (retECF2.Retorno.Codigo == 119 || retECF2.Retorno.Codigo == 0)
                                    {
                                        GravaSangria();
                                    }
                                    else
                                    {
                                        // Returns to the payment form step with the display
                                        // enabled again, so Enter repeats validation, note and
                                        // print.
                                        Comando = "FormaPagto";
                                        ucDisplaySangria.IsEnabled = true;
                                        ucDisplaySangria.Focus();
                                    }
                                }
                                else if (bsPdv.Pdv.ItEcf == "EGGEN")
                                {
                                    if (retECF2.Retorno.Codigo != 119 && retECF2.Retorno.Codigo != 0)
                                    {
                                        GravaSangria();
                                    }
                                    else
                                    {
                                        Comando = "FormaPagto";
                                        ucDisplaySangria.IsEnabled = true;
                                        ucDisplaySangria.Focus();
                                    }
                                }
                            }
                            else
                            {
                                // Any other error also returns to the payment form step with the
                                // display enabled.
                                Comando = "FormaPagto";
                                ucDisplaySangria.IsEnabled = true;
                                ucDisplaySangria.Focus();
                            }
                        }
                    }
                    else //Mostrar a mensagem de erro e ficar no display de valor
                    {
                        // The paper check returned 0, 262 or 112, so nothing was sent to the
                        // device.
                        FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSangria" + retECF.Retorno.Mensagem.ToString());
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string>() { retECF.Retorno.Mensagem.ToString() });
                        Comando = "FormaPagto";
                        ucDisplaySangria.IsEnabled = true;
                        ucDisplaySangria.Focus();
                    }
                }
                else //Mostrar a mensagem de erro e ficar no display de valor
                {
                    // The device was not in the free state, so no document was cancelled and
                    // nothing was printed.
                    FNC.GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.ImprimeSangria" + retECF.Retorno.Mensagem.ToString());
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_ECF, new List<string>() { retECF.Retorno.Mensagem.ToString() });
                    Comando = "FormaPagto";
                    ucDisplaySangria.IsEnabled = true;
                    ucDisplaySangria.Focus();
                }
            }
            catch (Exception ex)
            {
                // Input is unblocked in case the exception happened while it was blocked.
                FNC.BlockInput(false);
                GBL.GravarErroExibirTela(ex);
            }
        }

        /// <summary>
        /// Grava a sangria no BD
        /// </summary>
        private void GravaSangria()
        {
            // Saves the withdrawal header, then its payment row, then the sync file. Each step
            // runs only if the one before succeeded, and every outcome closes the window.
            try
            {
                //Busco a data de movimento da abertura de caixa
                DateTime dtmovimento = bsPdv.AberturaCx.DataMovto;

                //Carregar data hora do sistema do BD
                DateTime datahoraBancoDados = bsPdv.PDVDAO.RetornaDataHoraBd();
                // With an ECF the time set before printing is kept; otherwise it is taken now,
                // replacing any time set by the dual print.
                if (!bsPdv.Pdv.UsaEcf)
                    dataHoraEmissao = FNC.RetornaDataHoraSistema();

                //continua gravando
                pdv_sangria drNovaSangria = new pdv_sangria()
                {
                    cod_pdv = (bsPdv.Pdv.CodPdv.Trim()),
                    data_movto = dtmovimento,
                    datahora_emissao = dataHoraEmissao,
                    datahora_insercao = datahoraBancoDados,
                    datahora_alteracao = datahoraBancoDados,
                    id_empresa = bsPdv.Pdv.IdEmpresa,
                    id_operador_caixa = bsPdv.OperadorCaixa.IdOperador,
                    vlr_total = Valor,
                    obs = Obs
                };
                // The payment row copies the header's times, company and total so both records
                // agree; its id_pdv_sangria is filled once the header insert returns the generated
                // id.
                pdv_sangria_pgto drNovaSangriaPgto = new pdv_sangria_pgto()
                {
                    datahora_emissao = drNovaSangria.datahora_emissao,
                    datahora_insercao = drNovaSangria.datahora_insercao,
                    datahora_alteracao = drNovaSangria.datahora_alteracao,
                    id_empresa = drNovaSangria.id_empresa,

                    //Id da forma de pagamento a qual será injetado o valor da sangria
                    id_forma_pgto = indexFormaPagto,
                    valor = drNovaSangria.vlr_total.ConvertTo<decimal>()
                };

                //Aqui não faz a critica se já tem uma NFce aberta
                //Só vai inserir, pois checar a ultima já fica ineficaz, pode ter
                //108-sangria-suprimento - 107-venda-NFCE - 108 - Sangria
                //Ao invés de retornar o ultimo id da NFCE aberta vai pegar da sangria
                //Poderá gerar um erro na pdvArq porque na hora que ela varredura ela pode
                //Pegar outro id de documento, pois id-documento é sequencia para cada tipo do doc.
                //O certo seria checar id_documento da NFCE, tinha que fazer um controle para
                //saber se tinha NFCE aberta e fechou daí pega sempre o ultimo id documento da NFCE
                gravou = bsPdv.PDVDAO.InsereSangria(ref drNovaSangria);
                // On failure message 87 is shown, the window closes and the payment row is not
                // written.
                if (!gravou)
                {
                    GBL.ExibirTelaMsg(87, -1);
                    this.DialogResult = false;
                }
                else
                {
                    //Associa o id_sangria gerado pelo BD à sangriaformapagto
                    drNovaSangriaPgto.id_pdv_sangria = drNovaSangria.id_pdv_sangria;

                    //Se gravou na tabela de sangria, continua e grava a forma de pagto da sangria
                    gravou = bsPdv.PDVDAO.InsereSangriaPgto(drNovaSangriaPgto);
                    // If this insert fails, the header row stays saved; the screen still shows
                    // message 87 and closes.
                    if (!gravou)
                    {
                        GBL.ExibirTelaMsg(87, -1);
                        this.DialogResult = false;
                    }
                    else
                    {
                        #region Grava arquivo de sincronizacao

                        // The sync record repeats the saved values with the dates turned into
                        // short date-time strings and adds the program version.
                        ArqPdvSangria arqSangria = new ArqPdvSangria()
                        {
                            CodPdv = drNovaSangria.cod_pdv,
                            DataMovto = drNovaSangria.data_movto.ToShortDateTimeString(),
                            DatahoraEmissao = drNovaSangria.datahora_emissao.ToShortDateTimeString(),
                            DataHoraInsercao = drNovaSangria.datahora_insercao.ToShortDateTimeString(),
                            IdOperadorCaixa = drNovaSangria.id_operador_caixa,
                            VlrTotal = drNovaSangria.vlr_total.ConvertTo<decimal>(),
                            Obs = Obs,
                            VersaoPdv = bsPdv.AssFileVersion
                        };

                        ArqPdvSangriaPgto arqSangriaPgto = new ArqPdvSangriaPgto()
                        {
                            DataHoraEmissao = drNovaSangriaPgto.datahora_emissao.ToShortDateTimeString(),
                            DataHoraInsercao = drNovaSangriaPgto.datahora_insercao.ToShortDateTimeString(),
                            IdFormaPgto = drNovaSangriaPgto.id_forma_pgto,
                            Valor = drNovaSangriaPgto.valor
                        };

                        // Arquivo102 bundles the header and its single payment row into one sync
                        // file.
                        Arquivo102 ArqSangria = new Arquivo102();
                        ArqSangria.Sangria = arqSangria;
                        ArqSangria.SangriaFormaPgto.Add(arqSangriaPgto);

                        //Grava arquivo PDVX
                        gravou = FNC.GravarArquivoSqlLite(ArqSangria);
                        // A failed sync file only shows message 80; the database rows stay and the
                        // window still closes.
                        if (!gravou)
                            GBL.ExibirTelaMsg(80, -1);
                        #endregion

                        // This success path also closes with DialogResult false, the same value
                        // every failure path sets.
                        this.DialogResult = false;

                        //chama pdv arq pois qualquer alteração no pdv deve ser enviada imediatamente
                        GBL.ExecutaPdvArq();

                    }
                }
            }
            catch (Exception ex)
            {
                GBL.GravarErroExibirTela(ex);
                this.DialogResult = false;
            }
            catch
            {
                // This untyped catch only receives throws that are not Exception objects, since
                // the clause above takes all the others.
                GBL.ExibirTelaMsg(87, -1);
                this.DialogResult = false;
            }
        }

        /// <summary>
        /// Asks for the note in FrmObservacao, which accepts 5 to 350 characters. Returns true
        /// after the operator confirms and false after a cancel; the caller prints or saves only on
        /// true.
        /// </summary>
        public bool FinalizaSangria()
        {
            bool retorno = false;
            Comando = "Observacao";
            FrmObservacao obs = new FrmObservacao(null);

            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                // With the reduced keyboard, a default note with the PDV code, the operator id and
                // the operator name is prefilled, and the keypad asks for ENTER.
                Obs = "Sangria PDV:" + bsPdv.Pdv.CodPdv.Trim().FillToLeft('0', 3) + " Operador N - " + bsPdv.OperadorCaixa.IdOperador + " " + bsPdv.OperadorCaixa.Nome;
                bsPdv.TECBLO.ExibirTexto("OBSERVACAO", "PRESSIONE <ENTER> PARA CONTINUAR");
            }

            obs.txtObservacao.Text = Obs;
            obs.txtObservacao.Focus();
            obs.txtObservacao.SelectAll();
            obs.MinCaracteres = 5;
            obs.MaxCaracteres = 350;
            obs.Owner = GBL.GetOwnerWindow();
            if (obs.ShowDialog() == true)
            {
                Obs = obs.Observacao;
                // The display stays disabled while printing and saving; the failure branches in
                // ImprimeSangria enable it again.
                ucDisplaySangria.IsEnabled = false;
                retorno = true;
            }
            else
            {
                if (bsPdv.Pdv.UsaTecladoReduzido)
                {
                    bsPdv.TECBLO.LimparLinha(1);
                    bsPdv.TECBLO.ExibirTexto("Forma de pagamento");
                    bsPdv.TECBLO.LimparLinha(2);
                    // Shows the form the browse index points to; the display text itself is left
                    // as it was.
                    bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao);
                }
                Obs = "";
                retorno = false;
                // Back to the payment form step, so Enter validates again and reopens the note.
                Comando = "FormaPagto";
            }

            return retorno;
        }

        private void Iniciar_UI()
        {
            // Sets the window owner, registers this window in GBL.FrmSangriaREF and clears every
            // display area through the setters above.
            this.Owner = GBL.GetOwnerWindow(this);
            GBL.FrmSangriaREF = this;

            //Limpa display UI
            SetaDisplayTL_UI(null);
            SetaDisplayTR_UI(null);
            SetaDisplayBL_UI(null);
            SetaDisplayBR_UI(null);
            SetaPwdBL_UI(null);

        }

        /// <summary>
        /// Counts the rows in the local PDV_SANGRIA table and returns that count plus one as text:
        /// 4 rows give "5", no rows give "1", and any error logs a warning and returns "0".
        /// </summary>
        private string NumeroSangria()
        {
            try
            {
                int status = 0;

                string qrSangria = "select count(*) as numero from PDV_SANGRIA ";

                System.Data.DataTable dtSangria = new System.Data.DataTable();
                dtSangria = bsPdv.dbLocal.GetDataTable(qrSangria);

                if (dtSangria.Rows.Count > 0)
                {
                    status = dtSangria.GetRowCell<int>(0, "numero");
                }

                var qtde = status + 1;

                return qtde.ToString();
            }
            catch (Exception ex)
            {
                FNC.GravaLogAviso("Erro ao selecionar numero de sangria. exceção : " + ex.Message);
                return "0";
            }
        }

        private void ucDisplaySangria_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Every key resets the idle counter. Enter, Esc and the arrows are matched against the
            // configured codes in bsPdv.Teclado, converted by GBL.ConverteTeclas.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;

            // In the amount step the reduced keyboard also echoes each digit.
            if (bsPdv.Pdv.UsaTecladoReduzido && Comando == "Valor")
                GBL.ExibirDigito(ucDisplaySangria, e, true, bsPdv.SYS_NUM_DEC_QTDE);

            if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEnter.Value))
            {
                switch (Comando)
                {
                    case "Valor":
                        // Zero or negative amounts are ignored and the screen stays on the amount.
                        if (ucDisplaySangria.DisplayInput.ToDecimal() > 0)
                            PreencheValor();
                        break;

                    case "FormaPagto":
                        GetFormaPagto();

                        //Só continua se a tela não foi encerrada na validação da forma de pagamento
                        if (!DialogResult.HasValue && FinalizaSangria())
                        {
                            // usaEcf selects the fiscal device. Dual mode needs SAT or NFC-e to
                            // print the non-fiscal receipt; any other setup saves without
                            // printing.
                            if (usaEcf)
                                ImprimeSangria();
                            else if (bsPdv.Pdv.UsaDual && (bsPdv.Pdv.UsaSat || bsPdv.Pdv.UsaNFCE))
                                ImprimeSangriaDual();
                            else
                                GravaSangria();
                        }
                        break;
                }

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodEsc.Value))
            {
                // In the amount step Esc leaves the screen, and the reduced keypad returns to its
                // sale display.
                if (Comando == "Valor")
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                        bsPdv.TECBLO.IniciarVenda(bsPdv.Pdv.CodPdv);

                    this.DialogResult = false;
                }
                else if (Comando == "FormaPagto")
                {
                    //Volta para a digitação do valor
                    Comando = "Valor";
                    // From the payment form step, Esc goes back one step: IniciaSangria resets the
                    // display and the last amount is put back, selected so it can be retyped.
                    IniciaSangria();
                    ucDisplaySangria.txtNumberInput.Text = Valor.ToString();
                    ucDisplaySangria.txtNumberInput.SelectAll();

                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.LimparLinha(2);
                        bsPdv.TECBLO.LimparLinha(1);
                        bsPdv.TECBLO.ExibirTexto(BL.Enumerados.TipoOperacaoDisplay.Sangria);
                        bsPdv.TECBLO.ExibirTexto(Valor.ToString());
                    }
                }
                else
                {
                    // In any other step Esc closes the window.
                    this.DialogResult = false;
                }

                e.Handled = true;
            }
            else if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value) || e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaBaixo.Value))
            {
                // Up moves forward and Down moves backward through listaPagto with wrap-around:
                // with three forms, Up from index 2 goes to 0 and Down from 0 goes to 2. With a
                // single form the keys change nothing but are still handled.
                if (listaPagto.Count > 1)
                {
                    if (e.Key == GBL.ConverteTeclas((short)bsPdv.Teclado.CodSetaCima.Value))
                    {
                        if (indice < listaPagto.Count - 1)
                        {
                            indice++;
                            ucDisplaySangria.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        else if (indice == listaPagto.Count - 1)
                        {
                            indice = 0;
                            ucDisplaySangria.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        ucDisplaySangria.Focus();
                    }
                    else
                    {
                        if (indice < listaPagto.Count && indice != 0)
                        {
                            indice--;
                            ucDisplaySangria.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        else if (indice == 0)
                        {
                            indice = listaPagto.Count - 1;
                            ucDisplaySangria.DisplayInput = listaPagto[indice].descricao.ToUpper();
                            if (bsPdv.Pdv.UsaTecladoReduzido)
                            {
                                bsPdv.TECBLO.LimparLinha(2);
                                bsPdv.TECBLO.ExibirTexto(listaPagto[indice].descricao, 2, 0);
                            }
                        }
                        ucDisplaySangria.Focus();
                    }
                }

                e.Handled = true;
            }

            // While the payment form is being chosen, every key is marked handled, so it does not
            // reach the display control; only the arrows change the shown description.
            if (Comando == "FormaPagto")
                e.Handled = true;
        }

        private void frmSangria_Loaded(object sender, RoutedEventArgs e)
        {
            // Keeps the previous GBL.TelaOwner for Closing, then makes this window the owner.
            TelaOwnerFocus = GBL.TelaOwner;
            GBL.TelaOwner = frmSangria;
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.CarregaBarraInfo(grdBarraInfo);

            // Closes at once with message 110 when no form is allowed for withdrawal.
            if (listaPagto == null || listaPagto.Count == 0)
            {
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 110);
                this.DialogResult = false;
            }
        }

        private void frmSangria_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // GBL.ClosingTela gets the owner saved on load so it can be restored.
            GBL.ClosingTela(sender, e, TelaOwnerFocus);
        }

        private void frmSangria_MouseMove(object sender, MouseEventArgs e)
        {
            // Mouse movement and clicks also reset the idle counter.
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        private void frmSangria_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
        }

        protected override void OnPreviewKeyUp(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            // Key up and key down both go to GBL.PreviewKeyDown with a null sender before the base
            // handling runs.
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            GBL.FrmMainREF.DescansoTela.Descanso = 0;
            GBL.PreviewKeyDown(null, e);
            base.OnPreviewKeyDown(e);
        }
    }
}
