/*
 * Static FNC helpers around the current sale held in bsPdv. NotaPromissoria builds the text lines
 * of a promissory sale receipt from bsPdv.VendaPdv and repeats them once per copy. IniciaOperacao
 * and CriaLogDetalhado reset or describe that same sale. Other members check peripherals (cash
 * drawer, scale, pending Z reduction) and open a WCF channel to IServiceSynoza over net.tcp. The
 * XML loaders list files that match a pattern, deserialize each into T and record per-file
 * failures through VerificaTipoArquivoErro. Errors go to TratarErro and the logs instead of being
 * thrown, so callers get default results when something fails.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Srv.Imp;
using PDV.BL.Classes;
using PDV.DL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace PDV.BL
{
    public partial class FNC
    {

        /// <summary>
        /// Utilizada para imprimir A via fora do Layout NFCe onde os itens nao puderam ser Impressos Devido ao layout ter sido Entregue impresso em Pdf fora do ECF
        /// </summary>
        public static List<string> NotaPromissoria(Int32 NrVias, Boolean PorSenha, Boolean ImprimeItensComprovante)
        {
            // S collects one copy of the receipt in print order: header and totals, customer,
            // payments, optional items, promissory blocks, credit balance, declaration and
            // signature.
            List<string> S = new List<string>();
            try
            {
                // Line width in characters: the dual printer's configured normal font width,
                // otherwise 48. Every centred title and separator is sized to it.
                int nMaxByFonte = bsPdv.Pdv.UsaDual ? bsPdv.DUALBLO.It_ecnf.Configuracao.FonteNormal : 48;
                string vStr24 = "";
                // The separators are underscores and dashes across the full width, for example 48
                // characters on the default layout.
                vStr24 = vStr24.Fill('_', nMaxByFonte);
                string vStr100 = "";
                vStr100 = vStr100.Fill('-', nMaxByFonte);

                // Copies are clamped to 1..10, and a password-authorised sale always prints one:
                // PorSenha with 3 gives 1, 0 gives 1, and 15 gives 10.
                if (PorSenha) { NrVias = 1; }
                if (NrVias < 1) NrVias = 1;
                if (NrVias > 10) NrVias = 10;

                S.Add(" ");
                S.Add(("COMPROVANTE DE VENDA").FillRL(' ', nMaxByFonte));
                S.Add(" ");
                S.Add("PDV..........: " + bsPdv.Pdv.CodPdv + "  COO........: " + bsPdv.VendaPdv.coo.ToString());
                S.Add("Emissão......: " + bsPdv.PDVDAO.RetornaDataHoraBd().ToShortDateString());
                S.Add("Subtotal.....: " + bsPdv.VendaPdv.Valores.Compra.ToString("#,##0.00"));

                if (bsPdv.VendaPdv.Valores.Acrescimo > 0)
                {
                    S.Add("Vlr Acréscimo: " + bsPdv.VendaPdv.Valores.Acrescimo.ToString("#,##0.00"));
                }
                if (bsPdv.VendaPdv.Valores.Desconto > 0)
                {
                    S.Add("Vlr Desconto: " + bsPdv.VendaPdv.Valores.Desconto.ToString("#,##0.00"));
                }
                // The total is computed here rather than read: Compra 100.00 + Acrescimo 5.00 -
                // Desconto 10.00 prints 95.00.
                S.Add("Total........: " + (bsPdv.VendaPdv.Valores.Compra + bsPdv.VendaPdv.Valores.Acrescimo - bsPdv.VendaPdv.Valores.Desconto).ToString("#,##0.00"));

                if (!string.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.FichaCredNumCartao))
                {
                    S.Add("Nr. Cartão...: " + bsPdv.VendaPdv.cadClienteVenda.FichaCredNumCartao);
                }
                S.Add("Cliente......: " + bsPdv.VendaPdv.cadClienteVenda.Nome);
                string nomeLogradouro = bsPdv.VendaPdv.cadClienteVenda.Logradouro;
                // Number and district are appended with a leading space only when present; adding
                // null to a string leaves it unchanged.
                nomeLogradouro += String.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco) ? null : " " + bsPdv.VendaPdv.cadClienteVenda.NumeroEndereco;
                nomeLogradouro += String.IsNullOrEmpty(bsPdv.VendaPdv.cadClienteVenda.Bairro) ? null : " " + bsPdv.VendaPdv.cadClienteVenda.Bairro;

                S.Add("Endereço.....: " + nomeLogradouro);
                S.Add(vStr100);

                if (bsPdv.VendaPdv.FormasList.Count > 0)
                {
                    int vI = 0;

                    // The long-label layout is used only for exactly 48 columns. Any other width,
                    // wider or narrower, gets the short Pgto label and a 13-character description.
                    if (nMaxByFonte == 48)
                    {
                        foreach (_FormaPGTO forma in bsPdv.VendaPdv.FormasList)
                        {
                            // Only the first payment carries the label; later ones are indented by
                            // the same number of spaces, so the descriptions line up.
                            if (vI == 0)
                                S.Add("Pagamento...: " + forma.Descricao.Fill(' ', 20, FillingAlignment.ToRight) + " - " + forma.ValorPago.ToString("#,##0.00"));
                            else
                                S.Add("              " + forma.Descricao.Fill(' ', 20, FillingAlignment.ToRight) + " - " + forma.ValorPago.ToString("#,##0.00"));

                            vI++;
                        }
                    }
                    else
                    {
                        foreach (_FormaPGTO forma in bsPdv.VendaPdv.FormasList)
                        {
                            if (vI == 0)
                                S.Add("Pgto...: " + forma.Descricao.Fill(' ', 13, FillingAlignment.ToRight) + " - " + forma.ValorPago.ToString("#,##0.00"));
                            else
                                S.Add("         " + forma.Descricao.Fill(' ', 13, FillingAlignment.ToRight) + " - " + forma.ValorPago.ToString("#,##0.00"));

                            vI++;
                        }
                    }
                }

                if (ImprimeItensComprovante)
                {
                    S.Add(" ");
                    if (bsPdv.VendaPdv.listaProd != null && bsPdv.VendaPdv.listaProd.Count > 0)
                    {
                        S.Add(("ITENS").FillRL(' ', nMaxByFonte));
                        S.Add(vStr24);
                        // Column widths for quantity, unit, description and value are 6+6+18+10 =
                        // 40 on the 48 layout and 6+6+12+8 = 32 otherwise. ZZ3 is the width of the
                        // dotted TOTAL label, 30 or 24.
                        var ZZXXX = nMaxByFonte == 48 ? 18 : 12;
                        var ZZXXY = nMaxByFonte == 48 ? 10 : 8;
                        var ZZ3 = nMaxByFonte == 48 ? 30 : 24;
                        S.Add("QTDE.".Fill(' ', 6, FillingAlignment.ToRight) + "UNID.".Fill(' ', 6, FillingAlignment.ToRight) + "DESCRICAO".Fill(' ', ZZXXX, FillingAlignment.ToRight) + "VALOR".Fill(' ', ZZXXY));
                        foreach (var prod in bsPdv.VendaPdv.listaProd)
                        {
                            // Inactive lines are skipped here and in the total below, so TOTAL
                            // covers only the listed items: active 10.00 and 5.00 with an inactive
                            // 3.00 gives 15.00.
                            if (!prod.Inativo)
                            {
                                S.Add(prod.produto.QtdeVenda.ToString().Fill(' ', 6, FillingAlignment.ToRight) + prod.produto.UndVenda.Fill(' ', 6, FillingAlignment.ToRight) + prod.produto.DescricaoPDV.Fill(' ', ZZXXX, FillingAlignment.ToRight) + prod.produto.VlrBruto.ToString("#,##0.00").Fill(' ', ZZXXY));
                            }
                        }
                        decimal nTotal = 0;
                        for (var ci = 0; ci < bsPdv.VendaPdv.listaProd.Count; ci++)
                        {
                            if (!bsPdv.VendaPdv.listaProd[ci].Inativo)
                            {
                                nTotal += bsPdv.VendaPdv.listaProd[ci].produto.VlrBruto;
                            }
                        }
                        S.Add(" ");
                        S.Add("TOTAL:".Fill('.', ZZ3, FillingAlignment.ToRight) + nTotal.ToString("#,##0.00").Fill(' ', ZZXXY));
                    }
                    // The closing separator prints whenever items are requested, even when the
                    // product list is null or empty.
                    S.Add(vStr100);
                }

                // Each promissory payment form gets a block: its title and amount, then one
                // sub-block per condition with optional surcharge, discount and financed total,
                // followed by its due dates.
                foreach (_FormaPgtoPromissoria formaPgto in bsPdv.VendaPdv.NotaPromissoria.FormasPgto)
                {
                    #region PARCELAMENTO

                    S.Add(" ");
                    S.Add((formaPgto.Descricao).FillRL(' ', nMaxByFonte));
                    S.Add("Vlr Forma....: " + formaPgto.ValorPago.ToString("#,##0.00"));
                    S.Add(vStr100);

                    var vJ = 0;
                    var vValorCondicao = 0.0M;
                    foreach (_CondPgtoPromissoria condicao in formaPgto.Condicoes)
                    {
                        vJ++;
                        // vValorCondicao accumulates the financed value of the form's conditions,
                        // so that at the last condition any excess paid by the form can be shown
                        // as change.
                        vValorCondicao += condicao.ValorFinanceiro;
                        S.Add("Condicao.....: " + condicao.Descricao);
                        S.Add("Vlr Condicao.: " + condicao.ValorPago.ToString("#,##0.00"));
                        if (condicao.ValorAcrescimo > 0 || condicao.ValorDesconto > 0)
                        {
                            if (condicao.ValorAcrescimo > 0)
                            {
                                S.Add("Vlr Acrescimo: " + condicao.ValorAcrescimo.ToString("#,##0.00"));
                            }
                            if (condicao.ValorDesconto > 0)
                            {
                                S.Add("Vlr Desconto.: " + condicao.ValorDesconto.ToString("#,##0.00"));
                            }

                            S.Add("Vlr Total....: " + condicao.ValorFinanceiro.ToString("#,##0.00"));
                        }
                        if (vJ == formaPgto.Condicoes.Count)
                        {
                            // Change example: a form paid 50.00 against conditions financing 45.00
                            // in total gives Troco 5.00, and Vlr Pago is the last condition's
                            // financed value plus 5.00.
                            if (formaPgto.ValorPago > vValorCondicao)
                            {
                                var nTroco = formaPgto.ValorPago - vValorCondicao;
                                S.Add("Vlr Pago.....: " + (condicao.ValorFinanceiro + nTroco).ToString("#,##0.00"));
                                S.Add("Troco........: " + nTroco.ToString("#,##0.00"));
                            }
                        }
                        var vK = 0;
                        foreach (_ParcelaPromissoria parcela in condicao.Parcelas)
                        {
                            // The first due date carries the label; the rest are indented by 15
                            // spaces to the same column.
                            if (vK == 0)
                                S.Add("Vencimentos..: " + parcela.DTVencimento.ToString("dd/MM/yyyy") + " - " + parcela.ValorParcela.ToString("#,##0.00"));
                            else
                                S.Add("               " + parcela.DTVencimento.ToString("dd/MM/yyyy") + " - " + parcela.ValorParcela.ToString("#,##0.00"));

                            vK++;
                        }
                        S.Add(vStr100);
                    }

                    #endregion
                }

                #region SALDO NA CONTA CREDIARIO
                // Runs only when some payment form has VerificaSaldo set. The figures come from
                // the customer's online credit values minus the amount this sale puts on those
                // forms.
                if (bsPdv.VendaPdv.FormasList.Exists(p => p.VerificaSaldo))
                {
                    decimal somaFormaCredito = bsPdv.VendaPdv.FormasList.FindAll(p => p.VerificaSaldo).Sum(p => p.ValorForma);
                    // Example: an online balance of 300.00 and 100.00 on credit forms give 200.00;
                    // with a 1000.00 limit, the other figure is 800.00. Both are then printed.
                    decimal saldoDevedor = bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrSaldoOnline - somaFormaCredito;
                    decimal saldoDisponivel = bsPdv.VendaPdv.cadClienteVenda.FichaCredVlrLimiteOnline - saldoDevedor;

                    S.Add(("Saldo Devedor....: " + saldoDisponivel.ToString("#,##0.00")));
                    S.Add(("Limite Disponivel: " + saldoDevedor.ToString("#,##0.00")));

                    S.Add(vStr100);
                }
                #endregion

                var vL = nMaxByFonte;
                S.Add(" ");
                // Plural wording is chosen for more than one promissory form, or for a single form
                // with more than one condition. One form with one condition, or no form at all,
                // gets the singular text.
                bool vComparcela = (bsPdv.VendaPdv.NotaPromissoria.FormasPgto.Count == 1 ? (bsPdv.VendaPdv.NotaPromissoria.FormasPgto[0].Condicoes.Count > 1 ? true : false) : (bsPdv.VendaPdv.NotaPromissoria.FormasPgto.Count > 1 ? true : false));
                if (vComparcela)
                {
                    S.Add(("RECONHECO QUE PAGAREI OS VALORES DESTES").FillRL(' ', vL));
                    S.Add(("NAS DATAS DE VENCIMENTOS DESCRITAS ACIMA").FillRL(' ', vL));
                }
                else
                {
                    S.Add(("RECONHECO QUE PAGAREI O VALOR DESTE").FillRL(' ', vL));
                    S.Add(("NA DATA DE VENCIMENTO DESCRITA ACIMA.").FillRL(' ', vL));
                }

                S.Add(" ");
                S.Add(("ESTOU CIENTE QUE O DESCUMPRIMENTO").FillRL(' ', vL));
                S.Add(("ACARRETARA JUROS, CORRECAO MONETARIA,").FillRL(' ', vL));
                S.Add(("E SANCOES CABIVEIS.").FillRL(' ', vL));

                S.Add(" ");
                S.Add(" ");
                // A password-authorised sale replaces the blank space and signature line with an
                // authorisation note.
                if (PorSenha)
                {
                    S.Add(("TRANSACAO AUTORIZADA POR SENHA").FillRL(' ', vL));
                }
                else
                {
                    S.Add(" ");
                    S.Add(" ");
                    S.Add(" ");

                    S.Add(("______________________________").FillRL(' ', vL));
                    S.Add(("ASSINATURA DO CLIENTE").FillRL(' ', vL));
                }
                //trecho abaixo adcionado para retirar observacaoCupom quando a venda for via NFC-e ou SAT Fiscal - Resumo Cupom. 
                //Essa observação será exibida nas vias que a imprimem (2ª via para NFC-e e 1ª SAT Fiscal)
                if (!bsPdv.Pdv.UsaSat && !bsPdv.Pdv.UsaNFCE)
                {
                    S.Add(bsPdv.VendaPdv.ObservacaoCupom);
                }

                S.Add(" ");
                S.Add(" ");
                S.Add(" ");
                var vSLista = new List<string>();
                // The same lines are appended once per copy, and numLinhasComprovanteVenda1via
                // ends up holding the line count of one copy: 40 lines and 3 copies return 120
                // lines with the field at 40.
                for (int vI = 0; vI < NrVias; vI++)
                {
                    bsPdv.numLinhasComprovanteVenda1via = S.Count;
                    vSLista.AddRange(S);
                }
                return vSLista;
            }
            catch (Exception erro)
            {
                // On failure the error is handled and logged, and the single partial copy built so
                // far is returned, so callers always get a list.
                TratarErro(erro);
                GravaLogInfo("Erro ao emitir o comprovante.");
            }
            return S;
        }

        public static void IniciaOperacao()
        {
            // Replaces the current sale with a fresh BsVenda and clears EmProcessoVenda and
            // EmProcessoCnf, so a new sale starts from an empty state.
            bsPdv.VendaPdv = null;
            bsPdv.VendaPdv = new BsVenda();
            Status.EmProcessoVenda = false;
            Status.EmProcessoCnf = false;
        }

        public static string CriaLogDetalhado()
        {
            // Returns an empty string when there is no current sale. Sale details and payment
            // forms are added only once the sale has a COO above zero.
            string sLog = "";
            try
            {
                if (bsPdv.VendaPdv != null)
                {
                    sLog += System.Environment.NewLine;
                    sLog = sLog + "PDV= " + bsPdv.Pdv.CodPdv.AsString().Trim() + System.Environment.NewLine;
                    sLog = sLog + "Operador=" + bsPdv.OperadorCaixa.IdOperador.ToString() + System.Environment.NewLine;
                    if (bsPdv.VendaPdv.coo > 0)
                    {
                        sLog = sLog + "COO= " + bsPdv.VendaPdv.coo.ToString() + System.Environment.NewLine;
                        sLog = sLog + "DataHora Emissão= " + bsPdv.VendaPdv.datahora_emissao_cupom.ToShortDateTimeString() + System.Environment.NewLine;
                        sLog = sLog + "Data Movto= " + bsPdv.VendaPdv.DataMovto.ToShortDateString() + System.Environment.NewLine;
                        // Each payment form is wrapped on its own, so a failing entry is skipped
                        // and the rest are still logged; the outer catches keep whatever text was
                        // already built.
                        try
                        {
                            sLog += System.Environment.NewLine;
                            sLog += "Formas de Pagamento";
                            sLog += System.Environment.NewLine;
                            for (int vI = 0; vI < bsPdv.VendaPdv.FormasList.Count; vI++)
                            {
                                try
                                {
                                    _FormaPGTO forma = bsPdv.VendaPdv.FormasList[vI];

                                    sLog = sLog + "Valor Forma= " + forma.ValorForma.ToString() + System.Environment.NewLine;
                                    sLog = sLog + "Valor Pago= " + forma.ValorPago.ToString() + System.Environment.NewLine;
                                    sLog = sLog + "Valor Pagar= " + forma.ValorPagar.ToString() + System.Environment.NewLine;

                                    sLog = sLog + "Descr. Forma Pagto= " + forma.CodForma.ToString() + " - " + forma.Descricao + System.Environment.NewLine;
                                    sLog = sLog + "CodFormaImpressora= " + forma.CodFormaImpressora.ToString() + System.Environment.NewLine;
                                    // If CondPagto throws here, only this form's remaining lines
                                    // are lost; its earlier lines are already in sLog.
                                    sLog = sLog + "Descr. Condição Pagto= " + forma.IDCondicao.ToString() + " - " + forma.CondPagto.Descricao + System.Environment.NewLine;

                                    sLog += System.Environment.NewLine;
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
            return sLog;
        }

        /// <summary>
        /// Retorna se está OK para continuar ou se BLOQUEADO pela gaveta.
        /// </summary>
        public static bool GavetaOK()
        {
            // Starts as OK and turns false only when the printer reports the code this method
            // treats as an open drawer. An exception is handled and leaves the result true.
            var ok = true;
            try
            {
                // The ECF branch is checked before the dual printer. When neither applies with
                // UsaGaveta, no status is read and the sale may continue.
                if (bsPdv.Pdv.UsaEcf && bsPdv.Pdv.UsaGaveta)
                {
                    // Status query 14 on the ECF. A return code of 0 is only logged with its
                    // errors, and only code 307 blocks with the drawer-open message.
                    Draberix.Automacao.ECF.RetornoIF ret = bsPdv.ECFBLO.It_ecf.RetornaStatus(14);
                    if (ret.Retorno.Codigo == 0)
                        GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.ECFBLO.It_ecf.RetornaStatus(14)", ret.Erros);
                    if (ret.Retorno.Codigo == 307)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Gaveta aberta", "Feche para continuar");
                        ok = false;
                    }
                }
                else
                    if (bsPdv.Pdv.UsaDual && bsPdv.Pdv.UsaGaveta)
                {
                    Draberix.Automacao.Dual.RetornoDual ret = new Draberix.Automacao.Dual.RetornoDual();
                    // On the dual printer the query is 9 and the blocking code is 42; other codes
                    // are not logged.
                    ret = bsPdv.DUALBLO.It_ecnf.RetornaStatus(9);

                    if (ret.Retorno.Codigo == 42)
                    {
                        bsPdv.ExibirTelaMsg(bsPdv.MSG_TITULO_PDV, "Gaveta aberta", "Feche para continuar");
                        ok = false;
                    }
                }
            }
            catch (Exception erro)
            {
                TratarErro(erro);
            }

            return ok;
        }

        /// <summary>
        /// Encerra a comunicação com a balança.
        /// </summary>
        public static void FinalizaPerifericos()
        {
            try
            {
                // Only the scale is closed, and only when it is configured. Failures are handled,
                // so shutdown carries on.
                if (bsPdv.Pdv.UsaBalanca)
                {
                    bsPdv.BALANCABLO.It_balanca.EncerraComunicacao();
                }
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
        }

        /// <summary>
        /// Verifica se tem RZ pendente, se tiver pergunta se deseja emitir e retornar true ou false. Caso não tenha retorna true direto.
        /// </summary>
        public static bool VerificarReducaoZ()
        {
            // Returns true when no ECF is used or no reduction is pending, and also after the
            // operator agrees and EmiteRzEcf is called, whatever that call's outcome. Declining
            // returns false.
            bool vOk = true;
            if (bsPdv.Pdv.UsaEcf)
            {
                bool _rz = false;
                _rz = bsPdv.verificaRZPendente();
                if (_rz)
                {
                    // On a reduced keyboard, MsgConfirmacao is called before the question is
                    // shown.
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.MsgConfirmacao();
                    }
                    if (bsPdv.ExibirTelaPergunta("Atenção", "Redução pendente. Deseja emitir agora?", true))
                    {
                        bsPdv.EmiteRzEcf();
                    }
                    else vOk = false;
                }
            }
            return vOk;
        }

        public static bool ConectaServicoSynoza(string hostServices, TimeSpan timeout, out IServiceSynoza wcfService, out Exception exception)
        {
            // Returns false with exception null for an empty address or for one that is not
            // net.tcp; only the empty case logs a warning.
            bool retorno = false;
            wcfService = null;

            exception = null;

            try
            {
                if (!string.IsNullOrEmpty(hostServices))
                {
                    EndpointAddress endpoint = new EndpointAddress(hostServices);

                    if (hostServices.Contains("net.tcp:"))
                    {
                        // Message and buffer limits are raised to 99999999 bytes so that large
                        // replies are accepted.
                        NetTcpBinding Binding = new NetTcpBinding() { MaxReceivedMessageSize = 99999999, MaxBufferSize = 99999999 };

                        ChannelFactory<IServiceSynoza> Client = new ChannelFactory<IServiceSynoza>(Binding, endpoint);
                        // Client.Endpoint.Binding is the same Binding object, so all four timeouts
                        // take the given value on this channel.
                        Client.Endpoint.Binding.SendTimeout = timeout;
                        Client.Endpoint.Binding.ReceiveTimeout = timeout;
                        Client.Endpoint.Binding.OpenTimeout = timeout;
                        Client.Endpoint.Binding.CloseTimeout = timeout;

                        // Security is turned off before Open, while the factory's binding can
                        // still be changed.
                        Binding.Security.Mode = SecurityMode.None;
                        Binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;

                        Client.Open(timeout);
                        wcfService = Client.CreateChannel();
                        // Success needs both an opened factory and a true answer from
                        // VerificaConexao, which is the first call made through the new channel.
                        retorno = Client.State == CommunicationState.Opened;
                        if (retorno)
                        {
                            retorno = wcfService.VerificaConexao();
                        }
                    }
                }
                else
                {
                    GravaLogAviso("Não foi possível localizar a URL do serviço do Concentrador, verifique se campo não está vazio ou nulo no arquivo pdvconfig.xml.");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a timeout on Open or on VerificaConexao, returns false
                // and hands back the exception. wcfService keeps the channel if it was already
                // created.
                retorno = false;
                exception = ex;
            }

            return retorno;
        }

        public static bool ConectaServicoSynoza(string hostServices, out IServiceSynoza wcfService, out Exception exception)
        {
            // The default timeout is ten minutes for every send, receive, open and close.
            TimeSpan timeout = new TimeSpan(0, 10, 0);
            return ConectaServicoSynoza(hostServices, timeout, out wcfService, out exception);
        }

        public static DateTime RetornaDataHoraSistema()
        {
            // Date and time come from the database, not from the local clock.
            DateTime dt = bsPdv.PDVDAO.RetornaDataHoraBd();
            return dt;
        }

        public static List<T> CarregarArquivoXml<T>(string pathArqLocal, string tipo, out List<string> nomeArquivos, out List<Draberix.Framework.Core.KeyPair<string, System.Exception>> except) where T : class, new()
        {
            // The out lists are created up front, so callers get empty, non-null lists even when
            // listing the directory fails.
            var lista = new List<T>();
            except = new List<KeyPair<string, Exception>>();
            nomeArquivos = new List<string>();
            try
            {
                // tipo is a file search pattern within the directory. Each matching file is
                // deserialized into T, and null results are dropped.
                nomeArquivos = CarregarNomeArquivo(pathArqLocal, tipo);
                foreach (var item in nomeArquivos)
                {
                    try
                    {
                        var e = Draberix.Framework.IO.XmlFileHelper.Deserialize<T>(item);
                        if (e != null) lista.Add(e);
                    }
                    catch (Exception exception)
                    {
                        // A failed file is recorded in except with its type label and path, and
                        // the error is handled; loading then moves on to the next file.
                        VerificaTipoArquivoErro<T>(except, item, exception);
                        TratarErro(exception);
                        // When the message says the file is in use by another process, its name is
                        // removed from nomeArquivos and loading stops. The break right after
                        // Remove ends the foreach before the changed list is enumerated again.
                        if (exception.Message.Contains("O processo não pode acessar o arquivo"))
                        {
                            nomeArquivos.Remove(item);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Listing errors, such as a missing directory, are handled and shown as a step
                // message, and the list loaded so far is returned.
                TratarErro(ex);
                MostrarEtapa(tipo, "\t", ex.Message);
            }
            return lista;
        }

        public static List<T> CarregarArquivoXml<T>(string pathArqLocal, string tipo, int numArquivos, out List<string> nomeArquivos, out List<Draberix.Framework.Core.KeyPair<string, System.Exception>> except) where T : class, new()
        {
            var lista = new List<T>();
            except = new List<KeyPair<string, Exception>>();
            nomeArquivos = new List<string>();
            try
            {
                // Only the first numArquivos names, in GetFiles order, form this batch; a count of
                // zero or less loads nothing.
                nomeArquivos = CarregarNomeArquivo(pathArqLocal, tipo);
                List<string> lstArqEnvio = new List<string>();
                for (int i = 0; i < numArquivos && i < nomeArquivos.Count; i++)
                {
                    lstArqEnvio.Add(nomeArquivos[i]);
                }
                foreach (var item in lstArqEnvio)
                {
                    try
                    {
                        var e = Draberix.Framework.IO.XmlFileHelper.Deserialize<T>(item);
                        if (e != null) lista.Add(e);
                    }
                    catch (Exception exception)
                    {
                        // Failures are only recorded, never handled or stopped on, so every file
                        // in the batch is attempted.
                        VerificaTipoArquivoErro<T>(except, item, exception);
                    }
                }
                // nomeArquivos returns the whole batch, including files that failed to
                // deserialize; their failures are listed in except.
                nomeArquivos = lstArqEnvio;
            }
            catch (Exception ex)
            {
                TratarErro(ex);
                MostrarEtapa(tipo, "\t", ex.Message);
            }
            return lista;
        }

        private static void VerificaTipoArquivoErro<T>(List<KeyPair<string, Exception>> except, string item, Exception exception) where T : class, new()
        {
            // An instance of T is created only to test its type, which is why T needs a
            // parameterless constructor. The label prefixes the path as label;path, for example
            // Sangria;file.xml for Arquivo102, and an unlisted type gives ;file.xml.
            T a = new T();
            string tipo = "";
            if (a is PDV.BL.Classes.Arquivo100)
                tipo = "Cupom Fiscal";
            else
            if (a is PDV.BL.Classes.Arquivo101)
                tipo = "Abertura";
            else
            if (a is PDV.BL.Classes.Arquivo102)
                tipo = "Sangria";
            else
            if (a is PDV.BL.Classes.Arquivo103)
                tipo = "Suprimento";
            else
            if (a is PDV.BL.Classes.Arquivo104)
                tipo = "Fechamento";
            else
            if (a is PDV.BL.Classes.Arquivo105)
                tipo = "Redução Z";
            else
            if (a is PDV.BL.Classes.Arquivo106)
                tipo = "Comprovante Nao Fiscal";
            else
            if (a is PDV.BL.Classes.Arquivo107)
                tipo = "Cupom Fiscal Cancelado";
            else
            if (a is PDV.BL.Classes.Arquivo108)
                tipo = "Acao Operador";

            except.Add(new Draberix.Framework.Core.KeyPair<string, Exception>(tipo + ";" + item, exception));
        }

        public static List<string> CarregarNomeArquivo(string _pathArqLocal, string tipo)
        {
            List<string> lista = new List<string>();
            // Directory.GetFiles does not guarantee any order, and it throws for a missing or
            // unreadable directory; the callers' catch blocks handle that.
            lista = new List<string>(System.IO.Directory.GetFiles(_pathArqLocal, tipo));
            return lista;
        }
    }
}
