/*
 * Drives a two-line text display through an ITEC driver chosen by a code string, and turns sale,
 * payment and menu events into one- or two-line messages. Public methods size the text for two
 * widths: 33 columns when the driver is GT55TEC and 40 for the others. They then hand it to
 * private EnviarTexto overloads that clear, position and upper-case the text, and that swap an
 * over-long first line for a fixed notice. CarregarDriver must run first, because until it picks a
 * known driver, it_teclado is null and most methods do nothing. Some methods read shared settings
 * from bsPdv.Pdv, and MsgVerifiqueTela and TestaPorta call bsPdv.TECBLO.
 */
using Draberix.Automacao.Teclado;
using Draberix.Automacao.Teclado.Gertec;
using Draberix.Automacao.Teclado.Smak;
using Draberix.Framework.Handling;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Timers;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.Leitor;
using Draberix.Automacao.Dual;
using Draberix.Automacao.SAT;
using Draberix.Automacao.ECF;
using Draberix.Automacao.TEF;

namespace PDV.BL
{
    public class BsTeclado
    {

        /// <summary>
        /// Null until CarregarDriver maps a known code. The It_teclado setter lets callers swap in
        /// a driver directly, and such a driver does not get the AlteraVelocidade call that
        /// CarregarDriver makes.
        /// </summary>
        private Draberix.Automacao.Teclado.ITEC it_teclado;
        public Draberix.Automacao.Teclado.ITEC It_teclado
        {
            get
            {
                return it_teclado;
            }
            set
            {
                it_teclado = value;
            }
        }

        #region construtor
        private CadTeclado _teclado;

        public BsTeclado(CadTeclado teclado)
        {
            _teclado = teclado;
        }
        #endregion construtor

        #region Funções privadas
        /// <summary>
        /// Linha 1 do display.
        /// </summary>
        private void EnviarTexto(string linha1, string linha2)
        {
            if (it_teclado != null)
            {
                it_teclado.Limpa();

                // 33 is the smaller of the two model widths and acts only as a pre-check.
                // DefinirMsgPadrao applies the real limit, so a 36-character line is replaced on
                // GT55TEC but kept on a 40-column model.
                if (linha1.Length > 33)
                    DefinirMsgPadrao(ref linha1);

                it_teclado.ExibeTexto(linha1.ToUpper(), 1, 0);
                it_teclado.ExibeTexto(linha2.ToUpper(), 2, 0);
            }
        }

        private void EnviarTexto(string texto, int linha, int coluna)
        {
            if (it_teclado != null)
            {
                // Positional writes check length only when linha is below 1, so text sent to rows
                // 1 and 2 is never replaced. The row-0 calls from MsgVerifiqueTela are the shown
                // case that reaches this check.
                if (linha < 1 && texto.Length > 33)
                    DefinirMsgPadrao(ref texto);

                it_teclado.ExibeTexto(texto.ToUpper(), linha, coluna);
            }
        }

        /// <summary>
        /// Rewrites the caller's string through ref with a fixed notice when it is longer than the
        /// model width: 33 for GT55TEC and 40 otherwise. Shorter text is left untouched, so callers
        /// may call it without checking first. For example, a 35-character line is replaced on
        /// GT55TEC and kept on other models.
        /// </summary>
        private void DefinirMsgPadrao(ref string texto)
        {
            if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
            {
                if (texto.Length > 33)
                    texto = "Verifique a mensagem na tela";
            }
            else
            {
                if (texto.Length > 40)
                    texto = "Verifique a mensagem na tela";
            }
        }

        /// <summary>
        /// linha -1 selects the clearing two-line write, with cursor used as the second line. Any
        /// other row writes titulo alone at (linha, coluna) without clearing, and cursor is
        /// ignored.
        /// </summary>
        private void EnviarTexto(string titulo, string cursor, int linha, int coluna)
        {
            if (it_teclado != null)
            {
                if (linha == -1)
                {
                    EnviarTexto(titulo, cursor);
                }
                else
                {                    
                    EnviarTexto(titulo, linha, coluna);
                }
            }
        }

        /// <summary>
        /// Writes at the current cursor position without clearing or positioning, which is what
        /// echoing typed characters needs. This overload does no length check; ExibirTexto does it
        /// before calling.
        /// </summary>
        private void EnviarTexto(string texto)
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // Pauses 40 ms before the write, only for the GT55TEC driver; other drivers
                    // are written to immediately.
                    System.Threading.Thread.Sleep(40);
                }

                it_teclado.ExibeTexto(texto.ToUpper());
            }
        }
        #endregion funcoes privadas

        #region funcoes publicas
        /// <summary>
        /// Each call replaces the previous driver. A null or unmapped code leaves it_teclado null,
        /// so the display methods that check it do nothing afterwards.
        /// </summary>
        public void CarregarDriver(string it)
        {
            it_teclado = null;
            switch (it)
            {
                case "GT44":
                    it_teclado = new Draberix.Automacao.Teclado.Gertec.GT44TEC(); break;
                case "GT55":
                    it_teclado = new Draberix.Automacao.Teclado.Gertec.GT55TEC(); break;
                case "SK44":
                    it_teclado = new Draberix.Automacao.Teclado.Smak.SK44TEC(); break;
            }

            // Applies the configured bsPdv.Pdv.TaxaAtuDisplay right after creation, before any
            // text is sent.
            if (it_teclado != null)
                it_teclado.AlteraVelocidade(bsPdv.Pdv.TaxaAtuDisplay); 
        }

        /// <summary>
        /// The attribute lets this method catch AccessViolationException, which the .NET Framework
        /// otherwise does not deliver to catch blocks. The probe clears the display, and on success
        /// the driver's own RetornoTEC is returned.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public Draberix.Automacao.Teclado.RetornoTEC TestaPorta()
        {
            try
            {
                return it_teclado.Limpa();
            }
            catch (AccessViolationException ex)
            {
                Draberix.Automacao.Teclado.RetornoTEC ret = new Draberix.Automacao.Teclado.RetornoTEC();
                ret.Retorno = Draberix.Automacao.Teclado.RetornoTEC.RetornaMensagem(0);
                Draberix.Automacao.Teclado.MensagemTEC mens = new Draberix.Automacao.Teclado.MensagemTEC();
                mens.Mensagem = BsMsg.RetornaMensagem(60) + Environment.NewLine + bsPdv.Pdv.ItTeclado;
                mens.Codigo = -1;
                ret.Erros.Add(mens);
                FNC.TratarErro(ex);
                bsPdv.TECBLO.CarregarDriver("PCAT");
                return ret;
            }
            catch (Exception ex)
            {
                Draberix.Automacao.Teclado.RetornoTEC ret = new Draberix.Automacao.Teclado.RetornoTEC();
                ret.Retorno = Draberix.Automacao.Teclado.RetornoTEC.RetornaMensagem(0);
                Draberix.Automacao.Teclado.MensagemTEC mens = new Draberix.Automacao.Teclado.MensagemTEC();
                mens.Mensagem = BsMsg.RetornaMensagem(60) + Environment.NewLine + bsPdv.Pdv.ItTeclado;
                mens.Codigo = -1;
                ret.Erros.Add(mens);
                FNC.TratarErro(ex);
                return ret;
            }
        }

        public void ExibirTexto(String texto)
        {
            ExibirTextoImput(texto, null); 
        }

        public void ExibirTextoImput(String texto, TextBox txtAtual)
        {
            ExibirTextoImput(texto, txtAtual, false);
        }

        /// <summary>
        /// Echoes one keystroke at the cursor position. With senha set, an asterisk is shown
        /// instead of the character. There is no echo when there is no driver, or when the text box
        /// already holds 39 or more characters. The GT55TEC test below calls the same method as the
        /// 39-character test, so below 39 the result is the same for every model.
        /// </summary>
        public void ExibirTextoImput(String texto, TextBox txtAtual, bool senha)
        {
            if (it_teclado != null)
            {
                if (senha) texto = "*";

                if (txtAtual == null)
                {
                    ExibirTexto(texto, -1, -1);
                }
                else
                    if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC && txtAtual.Text.Length < 32)
                    {
                        ExibirTexto(texto, -1, -1);
                    }
                    else
                        if (txtAtual.Text.Length < 39)
                        {
                            ExibirTexto(texto, -1, -1);
                        }
            }
        }

        public void ExibirTexto(String texto, int linha)
        {
            ExibirTexto(texto, linha, 0);
        }

        /// <summary>
        /// linha -1 appends at the cursor, after swapping over-long text for the fixed notice. Any
        /// other row goes to the positional overload, which checks length only for rows below 1.
        /// </summary>
        public void ExibirTexto(String texto, int linha, int coluna)
        {
            if (it_teclado != null)
            {
                if (linha == -1)
                {
                    if (texto.Length > 33)
                        DefinirMsgPadrao(ref texto);

                    EnviarTexto(texto); 
                }
                else
                {               
                    EnviarTexto(texto, linha, coluna); 
                }
            }
        }

        /// <summary>
        /// Linha 1 do display  e Linha 2.
        /// </summary>
        public void ExibirTexto(String linha1, String linha2)
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    linha1 = linha1.GetRight(33);
                    linha2 = linha2.GetRight(33);
                }
                else
                {
                    linha1 = linha1.GetRight(40);
                    linha2 = linha2.GetRight(40);
                }

                EnviarTexto(linha1, linha2);
            }
        }



        /// <summary>
        /// Backspace on the display. Like LimparLinha, PosicionarCursor and LimpaDisplay, it waits
        /// 20 ms first, only for GT55TEC.
        /// </summary>
        public void Apaga()
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    System.Threading.Thread.Sleep(20);
                }

                it_teclado.Backspace();
            }
        }

        public void LimparLinha(int linha)
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    System.Threading.Thread.Sleep(20);
                }


                it_teclado.Limpa(linha);
            }
        }

        public void PosicionarCursor(int linha, int coluna)
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    System.Threading.Thread.Sleep(20);
                }

                it_teclado.PosicionaCursor(linha, coluna);
            }
        }

        public void LimpaDisplay()
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    System.Threading.Thread.Sleep(20);
                }

                it_teclado.Limpa();
            }
        }
        #endregion

        #region Mapeamento por evento operacional

        /// <summary>
        /// Trim runs before the driver check, so codPdv is read even when no display is loaded.
        /// </summary>
        public void IniciarVenda(string codPdv)
        {
            codPdv = codPdv.Trim();
            if (it_teclado != null)
            {
                string mktAbertura = "";
                string mktUltLeitura = "";


                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // "Venda" padded to 25, plus "PDV", plus the code filled to 5 gives 25+3+5 =
                    // 33 characters, the GT55TEC width. The other branch gives 32+3+5 = 40.
                    mktAbertura = "Venda".PadRight(25, ' ') + "PDV" + codPdv.FillToLeft('0', 5);
                    mktUltLeitura = "CÓD. BARRAS:";
                }
                else
                {
                    mktAbertura = "Venda".PadRight(32, ' ') + "PDV" + codPdv.FillToLeft('0', 5);
                    mktUltLeitura = "CÓD. BARRAS:";
                }

                if (mktAbertura != "" && mktAbertura != "")
                    EnviarTexto(mktAbertura, mktUltLeitura);
            }
        }

        public void CupomAberto(string codPdv, string codbarra, decimal totalVenda)
        {
            if (it_teclado != null)
            {
                string mktAbertura = "";
                string mktUltLeitura = "";

                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // The text before the total is 16+3+5+3 = 27 characters on GT55TEC and
                    // 23+3+5+3 = 34 on other models. A total longer than 6 characters therefore
                    // goes past 33 or 40, and EnviarTexto then shows the fixed notice instead of
                    // this line.
                    mktAbertura = "Cupom Aberto".PadRight(16, ' ') + "PDV" + codPdv.FillToLeft('0', 5) + " $ " + totalVenda.AsString().GetRight(9);
                    mktUltLeitura = codbarra;
                }
                else
                {
                    mktAbertura = "Cupom Aberto".PadRight(23, ' ') + "PDV" + codPdv.FillToLeft('0', 5) + " $ " + totalVenda.AsString().GetRight(9);
                    mktUltLeitura = codbarra;
                }

                if (mktAbertura != "" && mktAbertura != "")
                    EnviarTexto(mktAbertura, mktUltLeitura);
            }
        }

        public void ExibirProduto(string descricao, decimal vlrSubTotal, decimal vlrTotalItem)
        {
            if (it_teclado != null)
            {
                string mktproduto = "";
                string mktCodBarra = "";

                string subtotal = vlrSubTotal.ToDecimalFormat(2);
                string totalitem = vlrTotalItem.ToDecimalFormat(2);

                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // With 7-character number fields, the line is 15+1+7+3+7 = 33 characters on
                    // GT55TEC and 21+1+7+3+8 = 40 elsewhere, exactly each width. Wider numbers
                    // push the line over, and it is replaced by the fixed notice.
                    subtotal = subtotal.FillToLeft(' ', 7);
                    totalitem = totalitem.FillToLeft(' ', 7);
                    mktproduto = descricao.GetLeft(15).PadRight(15) + " " + totalitem.AsString().GetRight(9) + " $ " + subtotal.AsString().GetRight(9);
                }
                else
                {
                    subtotal = subtotal.FillToLeft(' ', 8);
                    totalitem = totalitem.FillToLeft(' ', 7);
                    mktproduto = descricao.GetLeft(21).PadRight(21) + " " + totalitem.AsString().GetRight(9) + " $ " + subtotal.AsString().GetRight(9);

                }

                mktCodBarra = "COD. BARRAS:";

                EnviarTexto(mktproduto, mktCodBarra);
            }
        }

        public void ExibirConsultaPreco(string descricao, decimal vlrItem)
        {
            if (it_teclado != null)
            {
                string mktproduto = "";
                string mktCodBarra = "";

                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // "ITEM:" plus up to 19 (or 26) description characters and " $ " leaves room
                    // for a 6-character price: 5+19+3+6 = 33 and 5+26+3+6 = 40. A longer price
                    // with a full description makes EnviarTexto replace the line.
                    mktproduto = "ITEM:" + descricao.GetLeft(19) + " $ " + vlrItem.AsString().GetRight(8);
                }
                else
                {
                    mktproduto = "ITEM:" + descricao.GetLeft(26) + " $ " + vlrItem.AsString().GetRight(8);
                }

                mktCodBarra = "<ENTER> CONFIRMA OU <ESC> CANCELA";

                EnviarTexto(mktproduto, mktCodBarra);
            }
        }

        public void ExibirSimulacaoPagamento(string forma, decimal valor)
        {
            if (it_teclado != null)
            {
                string mktproduto = "";
                string vlrpagamento = valor.AsString().ToDecimalFormat(2).GetLeft(9);

                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    mktproduto = forma.PadRight(23);
                }
                else
                {
                    mktproduto = forma.PadRight(30);
                }

                EnviarTexto(mktproduto, vlrpagamento);
            }
        }

        /// <summary>
        /// Maps a display event to fixed prompt lines. A null driver, or an event with no case
        /// here, leaves the list empty and nothing is shown.
        /// </summary>
        public void ExibirTexto(PDV.BL.Enumerados.TipoOperacaoDisplay exibe)
        {
            List<string> linhas = new List<string>();
            if (it_teclado != null)
            {
                switch (exibe)
                {
                    case Enumerados.TipoOperacaoDisplay.MenuGerenciaAbreCaixa:
                        linhas.Add("1 ABRE CX  | 2 LEITURA X  | 3 RZ");
                        linhas.Add("4 SUPR. CX | 5 SANGR. CX | 6 SINTEGRA");
                        break;
                    case Enumerados.TipoOperacaoDisplay.ReducaoZ:
                        linhas.Add("REDUÇÃO Z PENDENTE. EMITIR AGORA?");
                        linhas.Add("       >SIM            NÃO");
                        break;
                    case Enumerados.TipoOperacaoDisplay.CancelaCF:
                        linhas.Add("CANC. CUPOM FISCAL");
                        linhas.Add("SENHA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.CancelaItem:
                        linhas.Add("CANC. ITEM");
                        linhas.Add("SENHA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.ConsPreco:
                        linhas.Add("CONSULTA DE PRECOS");
                        linhas.Add("COD. BARRAS:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DescontoTipoPerc:
                        linhas.Add("SELECIONE O TIPO DE DESCONTO:");
                        linhas.Add("  >[PERC %]    [VALOR $]");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DescontoTipoValor:
                        linhas.Add("SELECIONE O TIPO DE DESCONTO:");
                        linhas.Add("   [PERC %]   >[VALOR $]");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DescontoValor:
                        linhas.Add("DESCONTO");
                        linhas.Add("VALOR:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DescontoPerc:
                        linhas.Add("DESCONTO");
                        linhas.Add("PERCENTUAL:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DescontoPre:
                        linhas.Add("PRE-DESCONTO");
                        linhas.Add("PERCENTUAL:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.DocInvalido:
                        linhas.Add("CPF OU CNPJ INVALIDOS");
                        linhas.Add("PRESSIONE <ESC> PARA CONTINUAR");
                        break;
                    case Enumerados.TipoOperacaoDisplay.MenuGerenciaFechCaixa:
                        linhas.Add("1 FECHA CX| 2 LEITURA X  | 3 RZ");
                        linhas.Add("4 SUPR. CX | 5 SANGR. CX | 6 SINTEGRA");
                        break;
                    case Enumerados.TipoOperacaoDisplay.Comanda:
                        linhas.Add("1 GERA | 2 FECHA  | 3 TRANSF");
                        linhas.Add("4 CONS | 5 CONTA ");
                        break;
                    case Enumerados.TipoOperacaoDisplay.InforDescSenha:
                        linhas.Add("INFORME O DESCONTO");
                        linhas.Add("SENHA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.InformaDescVlr:
                        linhas.Add("INFORME O DESCONTO");
                        linhas.Add("VLR:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.ProdNaoEncontrado:
                        linhas.Add("PRODUTO NAO ENCONTRADO");
                        linhas.Add("PRESSIONE <ESC> PARA CONTINUAR");
                        break;
                    case Enumerados.TipoOperacaoDisplay.Sangria:
                        linhas.Add("SANGRIA DE CAIXA");
                        linhas.Add("VLR:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.Suprimento:
                        linhas.Add("SUPRIMENTO DE CAIXA");
                        linhas.Add("VLR:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.PgtoRestante:
                        linhas.Add("INFORME O PGTO RESTANTE");
                        linhas.Add("VLR:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.AbreCaixaCod:
                        linhas.Add("ABERTURA DE CAIXA");
                        linhas.Add("CODIGO:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.AbreCaixaSenha:
                        linhas.Add("ABERTURA DE CAIXA");
                        linhas.Add("SENHA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.FechCaixaCod:
                        linhas.Add("FECHAMENTO DE CAIXA");
                        linhas.Add("SENHA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.ConfirmarCheque:
                        linhas.Add("DADOS DO CHEQUE. CONFIRMA?");
                        linhas.Add("<ESC> CANCELA OU <ENTER> CONFIRMA");
                        break;
                    case Enumerados.TipoOperacaoDisplay.NFP:
                        linhas.Add("ARQUIVO SINTEGRA");
                        linhas.Add("DATA:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.IdentificaVendedor:
                        linhas.Add("VENDEDOR:");
                        linhas.Add("CODIGO:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.MontagemItem:
                        linhas.Add("MONTAGEM DE ITEM");
                        linhas.Add("COD. BARRAS:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.PesqCliente:
                        linhas.Add("PESQUISA DE CLIENTE");
                        break;
                    case Enumerados.TipoOperacaoDisplay.Desligar:
                        linhas.Add("DESEJA DESLIGAR O COMPUTADOR");
                        linhas.Add("  >SIM            NÃO");
                        break;
                    case Enumerados.TipoOperacaoDisplay.PdvFinalizado:
                        if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                        {
                            linhas.Add("    DRABERIX PDV SOLUS FINALIZADO    ");
                            linhas.Add(" ***DRABERIX INTELLIGENT SOLUTIONS***");
                        }
                        else
                        {
                            linhas.Add("       DRABERIX PDV SOLUS FINALIZADO    ");
                            linhas.Add("   *** DRABERIX INTELLIGENT SOLUTIONS ***");
                        }
                        break;
                    case Enumerados.TipoOperacaoDisplay.CaixaLivre:
                        if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                        {
                            linhas.Add("CAIXA LIVRE       TROCO:     0,00");
                            linhas.Add("<ENTER> PARA CONTINUAR");
                        }
                        else
                        {
                            linhas.Add("CAIXA LIVRE              TROCO:     0,00");
                            linhas.Add("<ENTER> PARA CONTINUAR");
                        }
                        break;
                    case Enumerados.TipoOperacaoDisplay.FormaPgtoNaoPermiteTroco:
                        if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                        {
                            linhas.Add("A FORMA DE PGTO NAO PERMITE TROCO");
                            linhas.Add("INF VLR MENOR OU IGUAL AO SUGERIDO");
                        }
                        else
                        {
                            linhas.Add("ESTA FORMA DE PGTO NAO PERMITE TROCO");
                            linhas.Add("INF VLR MENOR OU IGUAL VLR AO SUGERIDO");
                        }
                        break;
                    case Enumerados.TipoOperacaoDisplay.NumeroSerie:
                        linhas.Add("INFORME O NR. DE SERIE:");
                        break;
                    case Enumerados.TipoOperacaoDisplay.NumeroReceita:
                        linhas.Add("INFORME O NR. DA RECEITA:");
                        break;                    
                    case Enumerados.TipoOperacaoDisplay.InformePgto:
                        linhas.Add("INFORME A FORMA DE PAGAMENTO");
                        break;
                    case Enumerados.TipoOperacaoDisplay.ConfirmarParcelas:
                        linhas.Add("DADOS DAS PARCELAS. CONFIRMA?");
                        linhas.Add("<ESC> CANCELA OU <ENTER> CONFIRMA");
                        break;
                }

            }

            // The Any check keeps an empty list from being indexed. A single line is shown with an
            // empty second line, and the cursor is put at row 2, column 0 for input.
            if (linhas.Any())
            {
                if (linhas.Count == 2)
                {
                    ExibirTexto(linhas[0], linhas[1]);
                }
                else
                {
                    ExibirTexto(linhas[0], "");
                    PosicionarCursor(2, 0);
                }
            }
        }

        public void MsgPagamento(string forma, string condicao, decimal valor)
        {
            string mktproduto = "";
            string mktCodBarra = "";

            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    if (!string.IsNullOrEmpty(forma))
                        mktproduto = forma.ToUpper().PadRight(33);
                    mktCodBarra = condicao.AsString().PadRight(25) + "$ " + valor.AsString().ToDecimalFormat(bsPdv.SYS_NUM_DEC_VLR).GetLeft(9);
                }
                else
                {
                    if (!string.IsNullOrEmpty(forma))
                        mktproduto = forma.ToUpper().PadRight(40);
                    mktCodBarra = condicao.AsString().PadRight(32) + "$ " + valor.AsString().ToDecimalFormat(2).GetLeft(9);
                }
            }

            if (!string.IsNullOrEmpty(forma))
                EnviarTexto(mktproduto, mktCodBarra);
            else
                EnviarTexto(mktCodBarra, 2, 0);

            // Puts the cursor just after the unpadded condition text on row 2. For example, a
            // 2-character condition leaves it at column 2.
            PosicionarCursor(2, condicao.Length);
        }

        public void MsgPagamentoCheque(string titulo, string campo)
        {
            string linha1 = "";
            string linha2 = "";

            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // The title is cut to the model width and the field label to 15 characters.
                    linha1 = titulo.GetRight(33);
                    linha2 = campo.GetLeft(15);
                }
                else
                {
                    linha1 = titulo.GetRight(40);
                    linha2 = campo.GetLeft(15);
                }
            }

            // With an empty title, row 2 is cleared and the label is written at (2, 0), while row
            // 1 keeps the earlier title.
            if (!string.IsNullOrEmpty(titulo))
                EnviarTexto(linha1, linha2);
            else
            {
                LimparLinha(2);
                EnviarTexto(linha2, "", 2, 0);
            }
        }

        public void MsgPagamentoCheque(int condicao)
        {
            string linha1 = "";

            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    linha1 = condicao.AsString().PadRight(2);
                }
                else
                {
                    linha1 = condicao.AsString().PadRight(2);
                }
            }

            // Writes the number padded to 2 characters at row 2, column 0, then moves the cursor
            // to column 5, ready for the next input on that row.
            PosicionarCursor(2, 0);
            EnviarTexto(linha1, "", 2, 0);
            PosicionarCursor(2, 5);
        }

        public void MsgPagamentoCaixaLivre(decimal troco)
        {
            if (it_teclado != null)
            {
                EnviarTexto("**CAIXA LIVRE**", "PRESSIONE ENTER");
            }
        }

        public void MsgPagamentoProximo(decimal VlrRestante)
        {
            if (it_teclado != null)
            {
                string tituloGUI = "";
                string vlrGui = "";

                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // The label is cut and padded to 16 characters. The value uses the standard
                    // "#,##0.00" format, with group separators and two decimals in the current
                    // culture's symbols, and is cut to 9 characters. For example, 1234.5 gives 8
                    // characters, so the line is 16+3+8 = 27.
                    vlrGui = "Valor restante : ".GetLeft(16).PadRight(16) + " $ " + VlrRestante.ToString("#,##0.00").GetRight(9);
                }
                else
                {
                    vlrGui = "Valor restante : ".GetLeft(23).PadRight(16) + " $ " + VlrRestante.ToString("#,##0.00").GetRight(9);
                }

                tituloGUI = "Insira uma nova forma";

                EnviarTexto(tituloGUI, vlrGui);
            }
        }

        public void MsgConfirmacao()
        {
            if (it_teclado != null)
            {
                EnviarTexto("VERIFIQUE A MENSAGEM NA TELA", "SELECIONE A OPCAO DESEJADA");
 
            }
        }

        public void MsgVerifiqueTela()
        {
            // Goes through bsPdv.TECBLO and is gated by bsPdv.Pdv.UsaTecladoReduzido, not by
            // it_teclado. The row-0 call reaches the length check, but its 28-character text is
            // under both limits.
            if (bsPdv.Pdv.UsaTecladoReduzido)
            {
                bsPdv.TECBLO.LimpaDisplay();
                bsPdv.TECBLO.ExibirTexto("VERIFIQUE A MENSAGEM NA TELA", 0, 0);
                bsPdv.TECBLO.ExibirTexto("PRESSIONE <ESC> PARA CONTINUAR", 2, 0);
            }
        }

        public void MsgECF()
        {
            if (it_teclado != null)
            {
                // Each fixed line is 33 characters for GT55TEC (4 spaces, 25 characters of text, 4
                // spaces) and 36 for other models. ExibirTexto still cuts them to the model width.
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    ExibirTexto("    ATENÇÃO - MENSAGEM DO ECF    ", "   VERIFIQUE A MENSAGEM NA TELA   ");
                }
                else
                {
                    ExibirTexto("       ATENÇÃO - MENSAGEM DO ECF    ", "     VERIFIQUE A MENSAGEM NA TELA   ");
                }
            }
        }

        public void MsgDual()
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    // FillRL brings both lines to 33 or 36 columns, the same widths as the fixed
                    // ECF, SAT and PDV messages.
                    ExibirTexto("ATENÇÃO - MENSAGEM DA DUAL".FillRL(' ', 33), "VERIFIQUE A MENSAGEM NA TELA".FillRL(' ', 33));
                }
                else
                {
                    ExibirTexto("ATENÇÃO - MENSAGEM DA DUAL".FillRL(' ', 36), "VERIFIQUE A MENSAGEM NA TELA".FillRL(' ', 36));
                }
            }
        }

        public void MsgSAT()
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    ExibirTexto("    ATENÇÃO - MENSAGEM DO SAT    ", "   VERIFIQUE A MENSAGEM NA TELA   ");
                }
                else
                {
                    ExibirTexto("       ATENÇÃO - MENSAGEM DO SAT    ", "     VERIFIQUE A MENSAGEM NA TELA   ");
                }
            }
        }


        public void MsgPDV()
        {
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Gertec.GT55TEC)
                {
                    ExibirTexto("    ATENÇÃO - MENSAGEM DO PDV    ", "   VERIFIQUE A MENSAGEM NA TELA   ");
                }
                else
                {
                    ExibirTexto("       ATENÇÃO - MENSAGEM DO PDV    ", "     VERIFIQUE A MENSAGEM NA TELA   ");
                }
            }
        }

        /// <summary>
        /// Acts only when the loaded driver is SK44TEC. The method returns the RetornoTEC it
        /// creates here, and that object is not filled in by RedirectUsbSmak.
        /// </summary>
        public Draberix.Automacao.Teclado.RetornoTEC RedirectUsbSmak44()
        {
            Draberix.Automacao.Teclado.RetornoTEC ret = new RetornoTEC();
            if (it_teclado != null)
            {
                if (it_teclado is Draberix.Automacao.Teclado.Smak.SK44TEC)
                {
                    it_teclado.RedirectUsbSmak();
                }
            }
            return ret;
        }

        #endregion
    }
}
