/*
 * Part of the payment window that turns the sale's remaining balance into recorded payments.
 * CarregaCadCondParcelas fills the shared CondPgto with each installment's day offset, and
 * GetDtVencimento later reads it, so the condition must be loaded before any due date is asked
 * for. ExibeValor builds a prompt whose validation closure runs ValidarValor, while ExibeCheque
 * collects one check per installment into the shared ChequesList. CalculaPagamento recalculates
 * bsPdv.VendaPdv.Valores after each form, refreshes the totals and calls FecharCupom once nothing
 * remains. The tip helpers split the change among the sale's sellers and take the tip out of the
 * change, the amount paid and the last form.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.GF;
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Enumerados;
using PDV.DL;
using PDV.DL.Tabelas;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace PDV.UI.Forms
{
    /// <summary>
    /// Lógica interna para FrmPagamento.xaml
    /// </summary>
    public partial class FrmPagamento : Window
    {
        #region DESENHAR PAGAMENTO

        /// <summary>
        /// Método que retorna a data de vencimento da Parcela
        /// </summary>
        /// <param name="Parcela"></param>
        /// <param name="VarDiasDtVenc"></param>
        /// <returns></returns>
        private DateTime GetDtVencimento(int Parcela, int VarDiasDtVenc)
        {
            // Starting value and fallback: the catch below is empty, so any exception, such as an
            // index outside CondPgto.Vnc, returns this local clock time instead of the system date
            // used on the normal path.
            DateTime dt = DateTime.Now;
            int dias = 0;
            try
            {
                // Parcela is 1-based. A nonzero entry in Vnc for this installment is used as its
                // day offset, and a zero entry falls through to the last installment's offset.
                if (CondPgto.Vnc[Parcela - 1] != 0)
                {
                    // Maps installments 1 to 12 onto Vnc[Parcela - 1], the same slot tested above;
                    // a higher number gets 0 days. Example: Vnc {30, 60, 90} and Parcela 2 gives
                    // dias = 60.
                    switch (Parcela)
                    {
                        case 1:
                            dias = CondPgto.Vnc[0]; break;
                        case 2:
                            dias = CondPgto.Vnc[1]; break;
                        case 3:
                            dias = CondPgto.Vnc[2]; break;
                        case 4:
                            dias = CondPgto.Vnc[3]; break;
                        case 5:
                            dias = CondPgto.Vnc[4]; break;
                        case 6:
                            dias = CondPgto.Vnc[5]; break;
                        case 7:
                            dias = CondPgto.Vnc[6]; break;
                        case 8:
                            dias = CondPgto.Vnc[7]; break;
                        case 9:
                            dias = CondPgto.Vnc[8]; break;
                        case 10:
                            dias = CondPgto.Vnc[9]; break;
                        case 11:
                            dias = CondPgto.Vnc[10]; break;
                        case 12:
                            dias = CondPgto.Vnc[11]; break;
                        default:
                            dias = 0; break;
                    }
                }
                else
                {
                    // A zero entry takes the last installment's offset, and QtdeParc 0 is mapped
                    // to slot 0. Example: Vnc {30, 0, 90}, QtdeParc 3, Parcela 2 gives Vnc[2] = 90
                    // days.
                    dias = CondPgto.Vnc[(CondPgto.QtdeParc - 1) == -1 ? 0 : CondPgto.QtdeParc - 1];
                }
                // The due date counts from FNC.RetornaDataHoraSistema, not from DateTime.Now.
                dt = FNC.RetornaDataHoraSistema().AddDays(dias);
                //Verifica se pode alterar a data de vencimento da Parcela
                if (VarDiasDtVenc > 0)
                {
                    // A positive VarDiasDtVenc lets the operator choose another date through
                    // GBL.ExibeDataVencimento, seeded with the computed date.
                    string msgTitulo = "Selecione a data de vencimento da parcela " + Parcela.ToString();
                    var newDtVenc = GBL.ExibeDataVencimento(msgTitulo, dt, VarDiasDtVenc);
                    // DateTime.MinValue from the picker keeps the computed date.
                    if (newDtVenc != DateTime.MinValue)
                    {
                        dt = newDtVenc;
                    }
                }
            }
            catch
            {
            }
            return dt;
        }

        /// <summary>
        /// Mostra lista de formas para o usuário confirmar a forma que deseja utilizar no Pagamento.
        /// </summary>
        /// <param name="tipoForma"></param>
        /// <param name="cadFormaPgto"></param>
        /// <returns></returns>
        private static bool IdentificaFormaPgto(int tipoForma, out cad_forma_pgto cadFormaPgto)
        {
            // Returns true only when cadFormaPgto ends up non-null. tipoForma 0 asks for one of
            // the forms outside the four predefined ones, and any other value looks up the form
            // with that id.
            bool ret = false;
            cadFormaPgto = null;
            // Parameters and each payment form are copied with CopyInstance into new objects, and
            // those new objects are what get filtered and handed back.
            var pgtoPreDefinido = new ParamGeral();
            bsPdv.Parametros.CopyInstance(pgtoPreDefinido);
            var formasPgto = new List<cad_forma_pgto>();
            //se encontrou as formas carrega na temp se nao exibe msg
            for (int i = 0; i < bsPdv.FormasPagto.Count; i++)
            {
                var x = new cad_forma_pgto();
                bsPdv.FormasPagto[i].CopyInstance(x);
                formasPgto.Add(x);
            }

            var lstFormasPgto = new List<cad_forma_pgto>();
            if (formasPgto.Count > 0)
            {                
                // Example for case 0: with forms 1 to 6 and predefined ids 1 to 4, the list keeps
                // forms 5 and 6 for the operator to choose from. In the default case lstFormasPgto
                // stays empty, so the FirstOrDefault result below is kept as is.
                switch (tipoForma)
                {
                    case 0:
                        {
                            lstFormasPgto = formasPgto.FindAll(f => f.id_forma_pgto != pgtoPreDefinido.IdFormaPgto1
                            && f.id_forma_pgto != pgtoPreDefinido.IdFormaPgto2
                            && f.id_forma_pgto != pgtoPreDefinido.IdFormaPgto3
                            && f.id_forma_pgto != (pgtoPreDefinido.IdFormaPgto4));
                            break;
                        }
                    default:
                        {
                            cadFormaPgto = formasPgto.FirstOrDefault(x => x.id_forma_pgto == tipoForma);
                            break;
                        }
                }
            }
            else
            {
                // No forms loaded: message 98 is shown and the method returns false because
                // cadFormaPgto stays null.
                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 98);
            }
            //se encontrou o codigo preenche o objeto se nao coloca nulo
            if (lstFormasPgto.Count > 0)
            {
                // Several candidates open the selection list through FNC.ExibeListaFormaPgto, and
                // a single candidate is taken without asking.
                if (lstFormasPgto.Count > 1)
                {
                    cadFormaPgto = FNC.ExibeListaFormaPgto(lstFormasPgto);
                }
                else
                {
                    cadFormaPgto = lstFormasPgto.FirstOrDefault();
                }
            }
            if (cadFormaPgto != null)
                ret = true;
            return ret;
        }

        /// <summary>
        /// Função para carregar as condições de pagamento na classe _CondPgto.
        /// </summary>
        /// <param name="cadFormaCondPgto"></param>
        /// <param name="descCondPgto"></param>
        /// <param name="bsFormaPgto"></param>
        private void CarregaCadCondParcelas(cad_forma_cond_pgto cadFormaCondPgto, string descCondPgto, ref BsFormaPgto bsFormaPgto)
        {
            try
            {
                // Builds CondPgto from the installment rows of the chosen condition, in list
                // order. Vnc[i] holds each row's dia_vcto and QtdeParc holds the row count, which
                // GetDtVencimento reads later.
                var resultadoCondParcelas = bsPdv.CondPagtoParcelas;
                // A null cadFormaCondPgto throws inside this filter. The exception is logged and
                // neither CondPgto nor bsFormaPgto is updated.
                var ListaCadCondParcelas = resultadoCondParcelas.FindAll(f => f.id_cond_pgto == cadFormaCondPgto.id_cond_pgto);
                //Carrega condição da forma de pagamento
                CondPgto = new _CondPgto { Vnc = new int[ListaCadCondParcelas.Count], QtdeParc = ListaCadCondParcelas.Count() };
                for (int i = 0; i < ListaCadCondParcelas.Count; i++)
                {
                    CondPgto.Vnc[i] = ListaCadCondParcelas[i].dia_vcto;
                }
                CondPgto.Descricao = descCondPgto;
                // Runs only after CondPgto is fully built, so the form keeps the previous
                // condition if building fails.
                AdicionarCondFormaPgto(ref bsFormaPgto, cadFormaCondPgto);
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.CarregaCondPgto. " + e);
            }
        }

        /// <summary>
        /// Copies the condition id and its surcharge and discount percentages into the form being
        /// paid.
        /// </summary>
        private static void AdicionarCondFormaPgto(ref BsFormaPgto bsFormaPgto, cad_forma_cond_pgto formaConPgto)
        {
            bsFormaPgto._FormaPGTO.IDCondicao = formaConPgto.id_cond_pgto;
            bsFormaPgto._FormaPGTO.PercAcrescimo = formaConPgto.perc_acrescimo;
            bsFormaPgto._FormaPGTO.PercDesconto = formaConPgto.perc_desconto;
        }

        /// <summary>
        /// Carrega tabela s_cad_forma_cond_pgto.
        /// </summary>
        private static List<cad_cond_pgto> CarregaCondicoesVinculadas(int codForma)
        {
            // Returns copies of every condition linked to the form, in link order. Link rows
            // without a matching cad_cond_pgto are skipped, and an exception returns what was
            // gathered so far, which may be an empty list.
            var listaCondPgtoRetorno = new List<cad_cond_pgto>();
            try
            {
                //Consultar na tabela s_cad_forma_cond_pgto condição da forma de pagamento
                List<cad_forma_cond_pgto> listaFormaCondPgto = bsPdv.FormaCondPagto.FindAll(x => x.id_forma_pgto == codForma);
                if (listaFormaCondPgto.Count > 0)
                {
                    foreach (cad_forma_cond_pgto cadCondPgto in listaFormaCondPgto)
                    {
                        //Carrega condição de pagamento
                        cad_cond_pgto cadCondPgtoBD = bsPdv.CondPagto.FirstOrDefault(f => f.id_cond_pgto == cadCondPgto.id_cond_pgto);
                        if (cadCondPgtoBD != null)
                        {
                            cad_cond_pgto cadCondPgtoLocal = new cad_cond_pgto();
                            cadCondPgtoBD.CopyInstance(cadCondPgtoLocal);
                            listaCondPgtoRetorno.Add(cadCondPgtoLocal);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.CarregaCondicoesVinculadas. " + e);
            }
            return listaCondPgtoRetorno;
        }

        #endregion

        /// <summary>
        /// Recalculates the sale totals after a form is added or removed, shows them, and closes
        /// the receipt when the remaining amount reaches zero. Errors are only logged.
        /// </summary>
        private void CalculaPagamento(bool addForma)
        {
            try
            {
                // With TEF, and outside a partial table payment, the last-form check runs on a
                // clone before the real Valores are recalculated, so a TEF withdrawal can be
                // handled while the totals are still unchanged.
                if (bsPdv.Pdv.UsaTef && !Status.EmPagamentoParcialMesa)
                    VerificarUltimoForma(bsPdv.VendaPdv.vlr_subtotal, addForma);

                bsPdv.VendaPdv.Valores.Executar(bsPdv.VendaPdv.vlr_subtotal, addForma);

                txbSubTotal.Text = bsPdv.VendaPdv.Valores.Compra.ToString("###,##0.00");
                txbPagar.Text = bsPdv.VendaPdv.Valores.Pagar.ToString("###,##0.00");
                txbPago.Text = bsPdv.VendaPdv.Valores.Pago.ToString("###,##0.00");
                // A remaining amount of zero or less is shown as 0,00, and negative change is
                // shown as 0.
                txbRestante.Text = bsPdv.VendaPdv.Valores.Restante > 0 ? bsPdv.VendaPdv.Valores.Restante.ToString("#,##0.00") : "0,00";
                txbTroco.Text = bsPdv.VendaPdv.Valores.Troco < 0 ? 0.ToString("#,##0.00") : bsPdv.VendaPdv.Valores.Troco.ToString("#,##0.00");
                AtualizarListView(new List<string>() { "" }, addForma);
                GBL.Repaint(this);

                // Closing runs only when Restante is exactly zero. The waiting message and change
                // fields are shown and repainted before FecharCupom, so they stay visible while
                // the records are generated.
                if (bsPdv.VendaPdv.Valores.Restante == 0)
                {
                    // The reduced keyboard has its own display, which is cleared and given the
                    // same waiting text sent to SetaDisplayTL below.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.It_teclado.Limpa();
                        bsPdv.TECBLO.ExibirTexto("AGUARDE, GERANDO REGISTROS...", 0, 0);
                    }
                    SetaDisplayTL("AGUARDE, GERANDO REGISTROS...");
                    grdTroco.Visibility = Visibility.Visible;
                    lblTroco.Visibility = Visibility.Visible;
                    txbTroco.Visibility = Visibility.Visible;
                    GBL.Repaint(this);

                    FecharCupom();
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.CalculaPagamento. " + e);
            }
        }

        /// <summary>
        /// Verifica se é ultima forma
        /// efetua o saque TEF se for
        /// </summary>
        /// <param name="vlrSubtotal"></param>
        /// <param name="addForma"></param>
        private void VerificarUltimoForma(decimal vlrSubtotal, bool addForma)
        {
            // The clone takes the simulated Executar, so the real Valores stay untouched. If the
            // simulation leaves nothing remaining, this form finishes the sale and the TEF
            // withdrawal check is run.
            Valores CloneValores = (Valores)bsPdv.VendaPdv.Valores.Clone();
            CloneValores.Executar(vlrSubtotal, addForma);
            if (CloneValores.Restante == 0)
            {
                VerificarSaqueTef();
            }
        }

        /// <summary>
        /// Verifica se o troco é suficiente
        /// </summary>
        /// <param name="vlrPagando"></param>
        /// <param name="vlrRestante"></param>
        /// <returns>false = Saldo Insuficiente / true = Saldo OK</returns>
        private bool VerificaTrocoSuficiente(decimal vlrPagando, decimal vlrRestante)
        {
            try
            {
                // The change is the amount being paid minus the amount still owed, compared with
                // the cash held for the money form. Example: paying 100.00 on 70.00 remaining
                // needs 30.00, so 20.00 in cash returns false.
                var vlrTroco = vlrPagando - vlrRestante;
                var vlrCaixaDinheiro = FNC.getVlrCaixaFormaDinheiro();
                if (vlrTroco > vlrCaixaDinheiro)
                {
                    return false;
                }
                return true;
            }
            catch (Exception erro)
            {
                // A failure counts as insufficient change, so ValidarValor then asks for manager
                // permission.
                FNC.GravaLogInfo("Erro ao verificar vlrTroco em caixa exceção: " + erro.Message);
                return false;
            }
        }

        #region Cheque

        /// <summary>
        /// Collects one check per installment into ChequesList and returns true only when every
        /// check is filled in, the list is confirmed and the total respects the no-change rule.
        /// Every failure path clears ChequesList and sets ValorPago to 0.
        /// </summary>
        private static bool ExibeCheque(ref BsFormaPgto bsFormaPgto, ref MdCondicaoPgto condicao, bool passouSimulacao)
        {
            var sucesso = false;
            decimal vlrTotalCheque = default;            
            try
            {              
                if (condicao.NumParcelas != 0)
                {                    
                    // After a simulation the total is the amount paid when change is allowed, or
                    // the net value otherwise. Without a simulation it is the smaller of the
                    // amount paid and the net value.
                    decimal ValorTotalCheque = passouSimulacao ? (bsFormaPgto._FormaPGTO.PermiteTroco 
                        ? bsFormaPgto._FormaPGTO.ValorPago 
                        : condicao.VlrLiquido) 
                        : (bsFormaPgto._FormaPGTO.ValorPago >= condicao.VlrLiquido 
                        ? condicao.VlrLiquido 
                        : bsFormaPgto._FormaPGTO.ValorPago);

                    vlrTotalCheque = ValorTotalCheque;                   
                    
                    // vlrAcumulado adds up the amounts the operator actually typed, so each
                    // suggestion divides only what is still open.
                    var vlrAcumulado = default(decimal);
                    for (int i = 0; i < condicao.NumParcelas; i++)
                    {
                        // Each suggestion is what remains divided by the checks still to fill,
                        // truncated to SYS_NUM_DEC_VLR decimals. Example with 100.00, 3 checks and
                        // 2 decimals: 33.33, then 66.67 / 2 = 33.33, then 33.34 / 1 = 33.34.
                        var numeroParcelas = condicao.NumParcelas - i;
                        numeroParcelas = numeroParcelas == 0 ? 1 : numeroParcelas;
                        decimal vlrCheque;
                        if(i == condicao.NumParcelas + 1)
                        {
                            vlrCheque = ((ValorTotalCheque - vlrAcumulado).ToDecimal(bsPdv.SYS_NUM_DEC_VLR, RoundingRule.Truncate));
                        }                        
                        else
                        {
                            vlrCheque = (((ValorTotalCheque - vlrAcumulado) / numeroParcelas).ToDecimal(bsPdv.SYS_NUM_DEC_VLR, RoundingRule.Truncate));
                        }

                        BsCheque objBsCheque = GBL.ExibeTelaCheque(condicao, i, vlrCheque, ValorTotalCheque, vlrAcumulado);
                        // Cancelling or leaving a check incomplete discards every check collected
                        // so far and stops the loop.
                        if (objBsCheque != null && objBsCheque.Preenchido)
                        {
                            vlrAcumulado += objBsCheque.MdCheque.Valor;
                            ChequesList.Add(objBsCheque);
                        }
                        else
                        {
                            ChequesList.Clear();
                            bsFormaPgto._FormaPGTO.ValorPago = 0;
                            break;
                        }
                    }
                    // Confirmation is offered only when the shared list holds exactly one check
                    // per installment.
                    if (condicao.NumParcelas == ChequesList.Count)
                    {
                        if (GBL.ExibeListaCheque(ChequesList, condicao, vlrTotalCheque))
                        {
                            // The amount paid becomes the sum of the typed check values, not the
                            // suggested total. Without change allowed, a sum above the net value
                            // shows message 105 and resets everything.
                            bsFormaPgto._FormaPGTO.ValorPago = vlrAcumulado;                            
                            if (!bsFormaPgto._FormaPGTO.PermiteTroco && bsFormaPgto._FormaPGTO.ValorPago > condicao.VlrLiquido)
                            {
                                GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 105);
                                ChequesList.Clear();
                                bsFormaPgto._FormaPGTO.ValorPago = 0;
                            }
                            else
                            {
                                sucesso = true;
                            }
                        }
                        else
                        {
                            ChequesList.Clear();
                            bsFormaPgto._FormaPGTO.ValorPago = 0;
                        }
                    }
                    else
                    {
                        ChequesList.Clear();
                        bsFormaPgto._FormaPGTO.ValorPago = 0;
                    }

                }
                else
                {
                    // A condition with zero installments shows message 108 and returns false.
                    GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 108);
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro #3 ao solicitar o valor da forma de pagamento. " + e);
            }
            return sucesso;
        }

        #endregion

        #region Exibição Valores

        /// <summary>
        /// Lambdas cannot capture ref parameters, so both are copied into locals that the returned
        /// function closes over. The write-back below happens when the function is built, so a
        /// condition that ValidarValor later replaces stays inside the closure.
        /// </summary>
        private Func<string, bool> CriaFuncaoValidarValor(ref BsFormaPgto bsFormaPgto, ref MdCondicaoPgto condicao)
        {
            var bsF = bsFormaPgto;
            var cond = condicao;
            Func<string, bool> retorno = (valorString) =>
            {
                var valido = false;
                // Each typed value is written straight into ValorPago before validation, and a
                // zero value is rejected with no message.
                var valor = valorString.ToDecimal();
                bsF._FormaPGTO.ValorPago = valor;
                if (bsF._FormaPGTO.ValorPago == 0)
                    return false;

                if (ValidarValor(ref bsF, ref cond))
                {
                    // With an ECF, a gross value below the variation shows message 104, clears the
                    // amount, returns focus to the operator display and hides the value prompt.
                    if (cond.VlrBruto < cond.VlrVariacao && bsPdv.Pdv.UsaEcf)
                    {
                        GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 104);
                        bsF._FormaPGTO.ValorPago = 0;
                        ucDisplayOperador.Focus();
                        GBL.FrmPedeValorREF.Hide();
                    }
                    else
                    {
                        valido = true;
                    }
                }
                else
                {
                    valido = false;
                }

                return valido;
            };
            bsFormaPgto = bsF;
            condicao = cond;
            return retorno;
        }

        /// <summary>
        /// Para pagamentos em valor retorna se validou o valor ou não
        /// </summary>
        /// <param name="bsFormaPgto"></param>
        /// <param name="condicao"></param>
        /// <param name="titulo"></param>
        /// <param name="subtitulo"></param>
        /// <param name="simulouPgto"></param>
        /// <returns></returns>
        private bool ExibeValor(ref BsFormaPgto bsFormaPgto, ref MdCondicaoPgto condicao, string titulo, string subtitulo, bool simulouPgto)
        {
            // Shows a single value prompt and returns the result of GBL.PedeValor. Typed values
            // are validated by the closure from CriaFuncaoValidarValor, and an exception is logged
            // and returns false.
            try
            {
                //Exibe tela e pede o valor

                while (true)
                {
                    var valorPed = new ParamPedeValor();
                    valorPed.titulo = titulo;
                    // When the condition code is -1 and _semCondicao is false, the prompt offers
                    // the sale's remaining amount; otherwise it offers the condition's net value.
                    valorPed.textoSolicitacao = simulouPgto ? $"Recebendo R$ {((!(condicao.CodCondPagto == -1 && !_semCondicao) ? condicao.VlrLiquido : bsPdv.VendaPdv.Valores.Restante)).ToString("#,##0.00")}:" : "Valor (R$):";
                    valorPed.valor = !(condicao.CodCondPagto == -1 && !_semCondicao) ? condicao.VlrLiquido : (bsPdv.VendaPdv.Valores.Restante);
                    // The amount can be edited only when a condition applies (or _semCondicao is
                    // set) and its gross value equals the remaining amount.
                    valorPed.permiteAlterarVlr = (condicao.CodCondPagto != -1 || _semCondicao) && condicao.VlrBruto == bsPdv.VendaPdv.Valores.Restante;
                    // After a simulation the minimum accepted is the simulated net value;
                    // otherwise it is 0.01.
                    valorPed.vlrMinPermitido = simulouPgto ? condicao.VlrLiquido : (decimal)0.01;
                    valorPed.permiteTroco = bsFormaPgto._FormaPGTO.PermiteTroco;
                    valorPed.subTitulo = subtitulo;
                    valorPed.nType = NumberType.Decimal;
                    valorPed.rule = RoundingRule.Truncate;
                    valorPed.funcao = CriaFuncaoValidarValor(ref bsFormaPgto, ref condicao);
                    valorPed.Transparente = true;
                    if (GBL.PedeValor(valorPed, "valor:", 2))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.ExibeValor. " + e);
            }
            return false;
        }

        #endregion

        #region Validação de Valores Pagos

        /// <summary>
        /// Accepts a positive amount up to 99,999.99. Above the remaining amount plus the variation
        /// it needs change allowed and, if the drawer is short, manager approval. Below that limit
        /// it must equal the condition's net value exactly.
        /// </summary>
        private bool ValidarValor(ref BsFormaPgto bsFormaPgto, ref MdCondicaoPgto condicao)
        {
            try
            {
                if (bsFormaPgto._FormaPGTO.ValorPago > 0)
                {
                    if (bsFormaPgto._FormaPGTO.ValorPago > 99999.99m)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "Excede valor máximo de \n R$99.999,99" });
                        return false;
                    }
                    // Example: 50.00 remaining, variation 0, net 50.00. Paying 60.00 with change
                    // allowed passes here, paying 55.00 without change is rejected with message
                    // 105, and paying 45.00 falls to the below-simulated-value message.
                    if (bsFormaPgto._FormaPGTO.ValorPago > (bsPdv.VendaPdv.Valores.Restante + condicao.VlrVariacao))
                    {
                        if (!bsFormaPgto._FormaPGTO.PermiteTroco)
                        {
                            // The keyboard display, when present, is told to check the screen
                            // before the message appears.
                            if (bsPdv.TECBLO != null)
                            {
                                bsPdv.TECBLO.LimpaDisplay();
                                bsPdv.TECBLO.ExibirTexto(TipoOperacaoDisplay.VerifiqueTela);
                            }
                            GBL.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, 105);
                            bsFormaPgto._FormaPGTO.ValorPago = 0;
                            return false;
                        }
                        else if (!VerificaTrocoSuficiente(bsFormaPgto._FormaPGTO.ValorPago, (bsPdv.VendaPdv.Valores.Restante + condicao.VlrVariacao)))
                        {
                            if (!GBL.ExibeTelaPermissaoOperador("Liberar Pagamento", TipoAcessoOperador.permite_acesso_gerencia, true, " Liberação de pagamento, valor de Troco insuficiente.", false))
                            {
                                return false;
                            }
                        }
                        // With change involved, the condition is recalculated for the remaining
                        // amount so that its values match what is still owed rather than the
                        // amount handed over.
                        condicao = PreencherCondicao(bsFormaPgto._FormaPGTO.CodForma, condicao.CodCondPagto, bsPdv.VendaPdv.Valores.Restante, bsPdv.VendaPdv.Valores.TaxaServico);
                        return true;
                    }
                    else if (bsFormaPgto._FormaPGTO.ValorPago > condicao.VlrLiquido)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "O valor recebido não pode exceder o valor simulado." });
                        return false;
                    }
                    else if (bsFormaPgto._FormaPGTO.ValorPago < condicao.VlrLiquido)
                    {
                        GBL.ExibirTelaMsg(new List<string> { "O valor recebido não pode ser inferior ao valor simulado." });
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao validar valor da forma de pagamento. " + e);
            }
            return false;
        }

        #endregion

        #region Validar valor rateio Gorjeta

        private Func<string, bool> CriaFuncaoRateioGorjeta(string vlrGorjeta)
        {
            // The returned function parses the typed text and approves it only if
            // ValidarValorGorjeta accepts the amount.
            Func<string, bool> retorno = (vlrGor) =>
            {
                var valido = false;
                var valor = vlrGor.ToDecimal();
                if (ValidarValorGorjeta(valor))
                {
                    valido = true;
                }
                else
                {
                    valido = false;
                }
                return valido;
            };

            return retorno;
        }

        /// <summary>
        /// Approves a tip no larger than the change, splits it evenly among the sale's distinct
        /// sellers and records each share through PDVDAO.InserirGorjeta. Any exception is logged
        /// and returns false.
        /// </summary>
        private bool ValidarValorGorjeta(decimal vlrGorjeta)
        {
            decimal rateio;
            try
            {
                if (vlrGorjeta <= bsPdv.VendaPdv.Valores.Troco)
                {
                    // Adds each seller code from the products once. listVendedoresGorjeta lives on
                    // the sale, so a second call adds no duplicates.
                    for (int i = 0; i < bsPdv.VendaPdv.listaProd.Count; i++)
                    {
                        //Cria a lista de vendedores
                        if (bsPdv.VendaPdv.listVendedoresGorjeta.Count > 0)
                        {
                            if (!bsPdv.VendaPdv.listVendedoresGorjeta.Any(y => y.CodVendedor == bsPdv.VendaPdv.listaProd[i].CodVendedor))
                            {
                                var _VendedorGorjeta = new _VendedorGorjeta();
                                _VendedorGorjeta.CodVendedor = bsPdv.VendaPdv.listaProd[i].CodVendedor;
                                bsPdv.VendaPdv.listVendedoresGorjeta.Add(_VendedorGorjeta);
                            }
                        }
                        else
                        {
                            var _VendedorGorjeta = new _VendedorGorjeta();
                            _VendedorGorjeta.CodVendedor = bsPdv.VendaPdv.listaProd[i].CodVendedor;
                            bsPdv.VendaPdv.listVendedoresGorjeta.Add(_VendedorGorjeta);
                        }
                    }
                    // The share is rounded to 2 decimals away from zero, so the shares may not add
                    // up to the tip. Example: 10.00 among 3 sellers gives 3.33 each. With no
                    // products the count is 0, and the division throws, which is logged and
                    // returns false.
                    rateio = (vlrGorjeta / bsPdv.VendaPdv.listVendedoresGorjeta.Count).ToDecimal(2, RoundingRule.AwayFromZero);
                    // Example: a 0.02 tip among 5 sellers rounds to 0.00 and is rejected.
                    if (rateio < (0.01).ToDecimal())
                    {
                        if (bsPdv.TECBLO != null)
                        {
                            bsPdv.TECBLO.LimpaDisplay();
                            bsPdv.TECBLO.MsgVerifiqueTela();
                        }
                        GBL.ExibirTelaMsg(new List<string>() { "O rateio da gorjeta não pode ser inferior a R$0,01." });
                        return false;
                    }
                    for (int i = 0; i < bsPdv.VendaPdv.listVendedoresGorjeta.Count; i++)
                    {
                        bsPdv.VendaPdv.listVendedoresGorjeta[i].vlrGorjeta = rateio;
                        bsPdv.PDVDAO.InserirGorjeta(bsPdv.VendaPdv.IdPdvVendaCf, bsPdv.VendaPdv.listVendedoresGorjeta[i].CodVendedor, bsPdv.VendaPdv.listVendedoresGorjeta[i].vlrGorjeta);
                    }
                    return true;
                }
                else
                {
                    GBL.ExibirTelaMsg(new List<string>() { "O valor de gorjeta não pode exceder o valor de troco." });
                    return false;
                }
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro ao validar rateio de gorjeta " + e);
            }
            return false;
        }

        /// <summary>
        /// Offers, when the PermiteTrocoGorjeta parameter allows it, to turn part of the change
        /// into a tip after a yes/no question and manager permission. The prompt starts at the
        /// absolute value of the change.
        /// </summary>
        private void DestinaTrocoGorjeta()
        {
            try
            {
                if (bsPdv.Parametros.PermiteTrocoGorjeta.ToBool())
                {
                    if (bsPdv.ExibirTelaPergunta(bsPdv.MSG_TITULO_PDV, "Destinar troco para Gorjeta ?", false))
                    {
                        if (GBL.ExibeTelaPermissaoOperador("Destinar Troco Gorjeta", TipoAcessoOperador.permite_acesso_gerencia, true, "", false))
                        {
                            {
                                var ped = new ParamPedeValor()
                                {
                                    titulo = "Gorjeta",
                                    textoSolicitacao = "Digite o valor da gorjeta",
                                    valor = Math.Abs(bsPdv.VendaPdv.Valores.Troco),
                                    permiteAlterarVlr = true,
                                    vlrMinPermitido = 0,
                                    permiteTroco = true,
                                    subTitulo = "",
                                    funcao = CriaFuncaoRateioGorjeta(bsPdv.VendaPdv.Valores.Troco.ToString()),
                                    nType = NumberType.Decimal,
                                    rule = RoundingRule.Truncate,
                                    Transparente = true
                                };
                                // Cancelling the prompt leaves every total unchanged.
                                if (!GBL.PedeValor(ped, "valor:", 2))
                                    return;
                                // The tip comes out of the last form in FormasList, the amount
                                // paid and the change. Example: change 5.00 and tip 3.00 leave
                                // change 2.00, and the last form's ValorPago drops by 3.00. An
                                // empty FormasList throws here and is only logged.
                                bsPdv.VendaPdv.Valores.VlrGorjetaTroco = ped.valor;
                                bsPdv.VendaPdv.FormasList[bsPdv.VendaPdv.FormasList.Count - 1].ValorPago -= ped.valor;
                                bsPdv.VendaPdv.Valores.Pago -= ped.valor;
                                bsPdv.VendaPdv.Valores.Troco -= ped.valor;
                            }
                        }
                    }
                }
            }
            catch (Exception erro)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.DestinaTrocoGorjeta." + erro.Message);
            }
        }

        #endregion

        private MdCondicaoPgto PreencherCondicao(int codForma, int codCond, decimal vlrBruto, decimal vlrTaxaServico)
        {
            try
            {
                // On failure an empty condition built with 0m is returned, so callers never
                // receive null.
                MdCondicaoPgto condicao = bsLancFinanceiro.preencherCondicao(codForma, codCond, vlrBruto, (decimal)0.00, (decimal)0.00);
                return condicao;
            }
            catch (Exception e)
            {
                FNC.GravaLogInfo("Erro na função FrmPagamento.PreencherCondicao. " + e);
                return new MdCondicaoPgto(0m);
            }
        }

        #region Métodos Auxiliares
        
        /// <summary>
        /// Função para pedir valor no pagamento/troco.
        /// </summary>
        /// <param name="titulo"></param>
        /// <param name="vlrEntrada"></param>
        /// <param name="permiteAlterarVlr"></param>
        /// <param name="vlrMinimoPermitido"></param>
        /// <param name="troco"></param>
        /// <param name="subTitulo"></param>
        /// <param name="textoSolicitacao"></param>
        private static decimal PedeValorPgto(string titulo, decimal vlrEntrada, bool permiteAlterarVlr, decimal vlrMinimoPermitido, bool troco, string subTitulo, string textoSolicitacao)
        {
            // The boolean result of GBL.PedeValor is not used. The method returns vlrEntrada as it
            // stands after the call, which is the starting value if the prompt left it unchanged.
            GBL.PedeValor(titulo, ref vlrEntrada, 2, NumberType.Decimal, RoundingRule.Truncate, true, vlrMinimoPermitido, permiteAlterarVlr, troco, subTitulo, textoSolicitacao, "");
            return vlrEntrada;
        }

        #endregion
    }
}
