/*
 * Maps database row records into the PDV's business models and restores the open cash-register
 * session into the shared bsPdv state. It also cleans and formats CPF/CNPJ text and works out how
 * much each payment form should hold in the drawer from sums over the local database. Pagamento
 * checks a payment form against cad_forma_pgto before it invokes the payment screen.
 * AnalisaProduto normalizes and checks a product line before it joins the sale. Its order matters:
 * price and quantity are rounded first, then the scale is read or a quantity is asked for, then
 * the item is validated, and last the gross total is reconciled with any total the operator
 * entered. Every method reads or writes the static bsPdv members (Pdv, VendaPdv, dbLocal, PDVDAO,
 * FormasPagto), so results depend on that state being loaded beforehand.
 */
using System;
using Draberix.Automacao.Balanca;
using Draberix.Automacao.SAT;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Windows;
using Draberix.Framework.Windows.Enumerates;
using Draberix.Solus.GB;
using Draberix.Solus.GT.SatCFe;
using PDV.BL;
using PDV.BL.Classes;
using PDV.DL.Tabelas;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using static PDV.BL.bsPdv;

namespace PDV.BL
{
    public partial class FNC
    {
        #region Converte

        /// <summary>
        /// Copies each key code of the cad_teclado row one-to-one into a CadTeclado. Only Descricao
        /// is transformed, through AsString().ToUpper(), so any comparison against the stored
        /// description should use upper case. Note that cod_forma_pgto_outros lands in CodOutros,
        /// not in a numbered CodFormaPgto field.
        /// </summary>
        public static CadTeclado Converte(cad_teclado cadTeclado)
        {
            var retorno = new CadTeclado()
            {
                CodAdicionaCliente = cadTeclado.cod_adiciona_cliente,
                CodAdicionaObs = cadTeclado.cod_adiciona_obs,
                CodAdicionaObsProduto = cadTeclado.cod_adiciona_obs_produto,
                CodAdicionaProduto = cadTeclado.cod_adiciona_produto,
                CodAlt = cadTeclado.cod_alt,
                CodBackspace = cadTeclado.cod_backspace,
                CodCancCupomFiscal = cadTeclado.cod_canc_cupom_fiscal,
                CodCancEspecial = cadTeclado.cod_canc_especial,
                CodCancProduto = cadTeclado.cod_canc_produto,
                CodCarneFacil = cadTeclado.cod_carne_facil,
                CodFormaPgto1 = cadTeclado.cod_forma_pgto_1,
                CodFormaPgto2 = cadTeclado.cod_forma_pgto_2,
                CodFormaPgto3 = cadTeclado.cod_forma_pgto_3,
                CodFormaPgto4 = cadTeclado.cod_forma_pgto_4,
                CodFormaPgto5 = cadTeclado.cod_forma_pgto_5,
                CodFormaPgto6 = cadTeclado.cod_forma_pgto_6,
                CodOutros = cadTeclado.cod_forma_pgto_outros,
                CodCinco = cadTeclado.cod_cinco,
                CodComanda = cadTeclado.cod_comanda,
                CodConsultaPreco = cadTeclado.cod_consulta_preco,
                CodCtrl = cadTeclado.cod_ctrl,
                codDel = cadTeclado.cod_del,
                CodDesconto = cadTeclado.cod_desconto,
                CodDois = cadTeclado.cod_dois,
                CodDoisPontos = cadTeclado.cod_dois_pontos,
                CodEnter = cadTeclado.cod_enter,
                CodEsc = cadTeclado.cod_esc,
                CodFechPdv = cadTeclado.cod_fech_pdv,
                CodGaveta = cadTeclado.cod_gaveta,
                CodGerencia = cadTeclado.cod_gerencia,
                CodIdentificaConsumidor = cadTeclado.cod_identifica_consumidor,
                CodImportaPedido = cadTeclado.cod_importa_pedido,
                CodMenuFiscal = cadTeclado.cod_menu_fiscal,
                CodMontagem = cadTeclado.cod_montagem,
                CodNove = cadTeclado.cod_nove,
                CodOito = cadTeclado.cod_oito,
                CodOutrosServicos = cadTeclado.cod_outros_servicos,
                CodQuatro = cadTeclado.cod_quatro,
                CodReconectaBancoServidor = cadTeclado.cod_reconecta_banco_servidor,
                CodSeis = cadTeclado.cod_seis,
                CodSetaBaixo = cadTeclado.cod_seta_baixo,
                CodSetaCima = cadTeclado.cod_seta_cima,
                CodSete = cadTeclado.cod_sete,
                CodSolicitaVendedor = cadTeclado.cod_solicita_vendedor,
                CodTres = cadTeclado.cod_tres,
                CodUm = cadTeclado.cod_um,
                CodVezes = cadTeclado.cod_vezes,
                CodVirgula = cadTeclado.cod_virgula,
                CodZero = cadTeclado.cod_zero,
                Descricao = cadTeclado.descricao.AsString().ToUpper(),
                IdEmpresa = cadTeclado.id_empresa,
                IdTeclado = cadTeclado.id_teclado,
                CodDescontoItem = cadTeclado.cod_desconto_item,
                CodAlterPDV = cadTeclado.cod_alter_pdv
            };
            return retorno;
        }

        /// <summary>
        /// Plain field copy of the register-opening row with no checks. A null argument throws on
        /// the first member access.
        /// </summary>
        public static AberturaCaixa Converte(pdv_abertura_caixa pdvAbertura)
        {
            var retorno = new AberturaCaixa()
            {
                Codpdv = pdvAbertura.cod_pdv,
                DatahoraEmissao = pdvAbertura.datahora_emissao,
                DataMovto = pdvAbertura.data_movto,
                IdEmpresa = pdvAbertura.id_empresa,
                IdOperadorCaixa = pdvAbertura.id_operador_caixa,
                IdPdvAberturaCaixa = pdvAbertura.id_pdv_abertura_caixa,
                IdPdvSuprimento = pdvAbertura.id_pdv_suprimento
            };
            return retorno;
        }

        /// <summary>
        /// Plain field copy of the TEF configuration row. The server address and pinpad message are
        /// passed through untouched.
        /// </summary>
        public static CadTef Converte(cad_tef cad_Tef)
        {
            var retorno = new CadTef()
            {
                CodLoja = cad_Tef.cod_loja,
                IdEmpresa = cad_Tef.id_empresa,
                IdTef = cad_Tef.id_tef,
                MsgPinpad = cad_Tef.msg_pinpad,
                Nome = cad_Tef.nome,
                ServidorIp = cad_Tef.servidor_ip
            };
            return retorno;
        }

        /// <summary>
        /// Field copy of a cancellation-justification row into the lower-case-named properties of
        /// JustificativasCancelamento.
        /// </summary>
        public static JustificativasCancelamento Converte(cad_justiicativas_cancelamento cad_Just_cancel)
        {
            var retorno = new JustificativasCancelamento
            {
                idJustificativaCancelamento = cad_Just_cancel.id_justificativa_cancelamento,
                justificativa_descricao = cad_Just_cancel.justificativa_descricao
            };
            return retorno;
        }

        /// <summary>
        /// Restores the current register opening and its operator into bsPdv. An opening counts as
        /// still open when no closing exists, or when the latest opening is strictly later than the
        /// latest closing. For example, a closing at 18:00 yesterday followed by an opening at
        /// 08:00 today restores today's opening. An opening that has the same timestamp as the
        /// closing does not. Any exception goes to TratarErro, and bsPdv keeps whatever was
        /// assigned up to that point.
        /// </summary>
        public static void VerificaOperadorAberturaCaixa()
        {
            try
            {
                // Both objects are replaced with empty instances first. A closed register then
                // never keeps the operator or opening of an earlier session, and callers get
                // non-null objects even when nothing is open.
                bsPdv.OperadorCaixa = new CadOperadorCaixa();
                bsPdv.AberturaCx = new AberturaCaixa();

                var pdvAberturaCaixa = bsPdv.PDVDAO.CarregaUltimaAberturaCaixa(bsPdv.Pdv.CodPdv);
                if (pdvAberturaCaixa != null)
                {
                    var ultimoFechamento = bsPdv.PDVDAO.CarregaUltimoFechamentoCaixa(bsPdv.Pdv.CodPdv);
                    // No closing was ever recorded for this PDV, so the last opening is the active
                    // one.
                    if (ultimoFechamento == null)
                    {
                        bsPdv.AberturaCx = Converte(pdvAberturaCaixa);

                        // When the operator id is not found, AberturaCx is still set but
                        // OperadorCaixa stays an empty instance.
                        var operador = bsPdv.PDVDAO.CarregaOperadorCaixa(pdvAberturaCaixa.id_operador_caixa);
                        if (operador != null)
                            bsPdv.OperadorCaixa = Converte(operador);
                    }
                    else
                    {
                        if (pdvAberturaCaixa.datahora_emissao > ultimoFechamento.datahora_emissao)
                        {
                            bsPdv.AberturaCx = Converte(pdvAberturaCaixa);
                            if (pdvAberturaCaixa.datahora_emissao > ultimoFechamento.datahora_emissao)
                            {
                                var operador = bsPdv.PDVDAO.CarregaOperadorCaixa(pdvAberturaCaixa.id_operador_caixa);
                                if (operador != null)
                                    bsPdv.OperadorCaixa = Converte(operador);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TratarErro(e);
            }
        }

        /// <summary>
        /// Strips dots, hyphens and slashes after trimming the ends, so "123.456.789-09" becomes
        /// "12345678909". Spaces inside the text are kept. Null or empty input returns "" rather
        /// than null.
        /// </summary>
        public static string LimpaCPFCNPJ(string cpfCnpj)
        {
            var retorno = cpfCnpj;
            if (!string.IsNullOrEmpty(retorno))
            {
                retorno = retorno.Trim().Replace(".", "");
                retorno = retorno.Trim().Replace("-", "");
                retorno = retorno.Trim().Replace("/", "");
            }
            else
                retorno = "";
            return retorno;
        }
        /// <summary>
        /// Removes a fixed set of symbols (including superscripts, currency signs, ordinal marks,
        /// degree, underscore and hyphen) and keeps letters, digits, spaces, dots, commas and
        /// slashes. For example "Rua nº 5 - A" becomes "Rua n 5  A". Null or empty input returns
        /// "".
        /// </summary>
        public static string LimpaCaracteresEspeciais(string texto)
        {
            var retorno = "";
            if (texto.IsNotNullOrEmpty())
            {
                retorno = texto.Replace("!", "")
                        .Replace("¹", "")
                        .Replace("²", "")
                        .Replace("#", "")
                        .Replace("³", "")
                        .Replace("$", "")
                        .Replace("£", "")
                        .Replace("¢", "")
                        .Replace("¬", "")
                        .Replace("&", "");
                retorno = retorno.Replace("ª", "")
                    .Replace("º", "")
                    .Replace("°", "")
                    .Replace("_", "")
                    .Replace("-", "")
                    .Replace("§", "");
            }

            return retorno;
        }

        /// <summary>
        /// Expects digits only, such as the output of LimpaCPFCNPJ. Eleven characters get the CPF
        /// mask, so "12345678909" becomes "123.456.789-09". Fourteen get the CNPJ mask, so
        /// "12345678000195" becomes "12.345.678/0001-95". Any other length returns "", and a null
        /// argument throws at Trim.
        /// </summary>
        public static string FormataCpfCnpj(string cpfCnpj)
        {
            var retorno = "";
            cpfCnpj = cpfCnpj.Trim();
            if (cpfCnpj.Length == 11)
            {
                retorno = cpfCnpj.Substring(0, 3) + "." + cpfCnpj.Substring(3, 3) + "." +
                          cpfCnpj.Substring(6, 3) + "-" + cpfCnpj.Substring(9, 2);
            }
            else if (cpfCnpj.Length == 14)
            {
                retorno = cpfCnpj.Substring(0, 2) + "." + cpfCnpj.Substring(2, 3) + "." +
                          cpfCnpj.Substring(5, 3) + "/" + cpfCnpj.Substring(8, 4) + "-" +
                          cpfCnpj.Substring(12, 2);
            }
            return retorno;
        }

        /// <summary>
        /// Sums the change (VLR_TROCO) recorded on payment lines of every form other than codForma,
        /// excluding contra-vale lines and cancelled sales. A null CANCELADO counts as not
        /// cancelled. The query has no date or session filter, so it covers every matching row in
        /// the local tables. getVlrCaixaForma subtracts this result from the cash form's balance.
        /// </summary>
        static decimal getValorTrocoOutrasFormas(int codForma)
        {
            try
            {
                var qryStr = " SELECT SUM(VLR_TROCO) FROM PDV_VENDA_CF_PGTO P INNER JOIN PDV_VENDA_CF V ON P.ID_PDV_VENDA_CF = V.ID_PDV_VENDA_CF WHERE " +
                    $@" ID_FORMA_PGTO <> {codForma} AND CONTRA_VALE = 0 " +
                    @" AND (V.CANCELADO = 0 OR (V.CANCELADO IS NULL))";
                var ds = bsPdv.dbLocal.GetDataSet(qryStr);
                // The unaliased aggregate is read through the column name "SUM". Adding an alias
                // to the query would break this read. On any error the method logs through
                // TratarErro and returns 0.
                var value = ds.GetRowCell<decimal>(0, "SUM");
                return value;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }

        }

        /// <summary>
        /// Total withdrawn (sangria) for one payment form across all local withdrawal records.
        /// Returns 0 when the query fails.
        /// </summary>
        static decimal getVlrSangriasForma(int codForma)
        {
            try
            {
                var qryStr = @" SELECT SUM(VALOR) FROM PDV_SANGRIA_PGTO P INNER JOIN PDV_SANGRIA S ON (S.ID_PDV_SANGRIA = P.ID_PDV_SANGRIA) " +
                        @" WHERE P.ID_FORMA_PGTO = " + codForma.ToString();
                var ds = bsPdv.dbLocal.GetDataSet(qryStr);
                var value = ds.GetRowCell<decimal>(0, "SUM");
                return value;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }
        }

        /// <summary>
        /// Total supplied (suprimento) for one payment form across all local supply records.
        /// Returns 0 when the query fails.
        /// </summary>
        static decimal getVlrSuprimentosForma(int codForma)
        {
            try
            {
                var qryStr = @" SELECT SUM(VALOR) FROM PDV_SUPRIMENTO_PGTO P INNER JOIN PDV_SUPRIMENTO S ON (S.ID_PDV_SUPRIMENTO = P.ID_PDV_SUPRIMENTO) " +
                         @" WHERE P.ID_FORMA_PGTO = " + codForma.ToString();
                var ds = bsPdv.dbLocal.GetDataSet(qryStr);
                var value = ds.GetRowCell<decimal>(0, "SUM");
                return value;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }
        }

        /// <summary>
        /// Total paid with one form on sales that are not cancelled, taken from VLR_PAGO. Returns 0
        /// when the query fails.
        /// </summary>
        static decimal getVlrVendasForma(int codForma)
        {
            try
            {
                var qryStr = @" SELECT SUM(VLR_PAGO) FROM PDV_VENDA_CF_PGTO P INNER JOIN PDV_VENDA_CF V ON P. ID_PDV_VENDA_CF = V.ID_PDV_VENDA_CF WHERE " +
                             @" P.ID_FORMA_PGTO = " + codForma.ToString() +
                             @" AND (V.CANCELADO = 0 OR (V.CANCELADO IS NULL))";
                var ds = bsPdv.dbLocal.GetDataSet(qryStr);
                var value = ds.GetRowCell<decimal>(0, "SUM");
                return value;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }

        }

        /// <summary>
        /// Expected drawer amount for a form is sales plus supplies minus withdrawals. The cash
        /// form additionally loses the change given on other forms. Example: sales 500, supplies
        /// 100, withdrawals 200 gives 400, and for cash with 30 of change from card payments the
        /// result is 370. Each helper already returns 0 on its own errors, so a failed query counts
        /// as zero here rather than reaching this catch.
        /// </summary>
        public static decimal getVlrCaixaForma(int codForma)
        {
            try
            {
                var vlrVendasForma = getVlrVendasForma(codForma);
                var vlrSuprimentosForma = getVlrSuprimentosForma(codForma);
                var vlrSangriasForma = getVlrSangriasForma(codForma);

                var result = vlrVendasForma + vlrSuprimentosForma - vlrSangriasForma;

                // isDinheiro looks up the description in the database, so this adds one more query
                // per call.
                if (isDinheiro(codForma))
                {
                    var vlrTrocoOutrasFormas = getValorTrocoOutrasFormas(codForma);
                    result -= vlrTrocoOutrasFormas;
                }

                return result;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }
        }

        /// <summary>
        /// Same formula as getVlrCaixaForma, but the cash form is picked from the in-memory
        /// bsPdv.FormasPagto by a case-insensitive description match. The change adjustment is
        /// always applied.
        /// </summary>
        public static decimal getVlrCaixaFormaDinheiro()
        {
            try
            {
                // The match uppercases the description, while isDinheiro compares the stored text
                // exactly. The two can disagree when the description is not stored in upper case.
                var codForma = bsPdv.FormasPagto.Find(x => x.descricao.ToUpper() == "DINHEIRO").id_forma_pgto;

                var vlrVendasForma = getVlrVendasForma(codForma);
                var vlrSuprimentosForma = getVlrSuprimentosForma(codForma);
                var vlrSangriasForma = getVlrSangriasForma(codForma);

                var result = vlrVendasForma + vlrSuprimentosForma - vlrSangriasForma;

                var vlrTrocoOutrasFormas = 0m;
                vlrTrocoOutrasFormas = getValorTrocoOutrasFormas(codForma);
                result -= vlrTrocoOutrasFormas;

                return result;
            }
            catch (Exception e)
            {
                TratarErro(e);
                return 0;
            }
        }

        /// <summary>
        /// True only when the stored description is exactly "DINHEIRO": case, accents and
        /// surrounding spaces all matter. Any query error yields false, so the change adjustment is
        /// then skipped.
        /// </summary>
        static bool isDinheiro(int codForma)
        {
            try
            {
                var qryStr = "SELECT DESCRICAO FROM CAD_FORMA_PGTO WHERE ID_FORMA_PGTO =" + codForma.ToString();
                var ds = bsPdv.dbLocal.GetDataSet(qryStr);
                var value = ds.GetRowCell<string>(0, "DESCRICAO");
                return value == "DINHEIRO";
            }
            catch (Exception e)
            {
                TratarErro(e);
                return false;
            }
        }

        /// <summary>
        /// Appends a backslash when the path does not already end with one, so "C:\PDV" becomes
        /// "C:\PDV\". The change goes back through ref. An empty string throws on the index and a
        /// null one on Length. Both are caught by TratarErro, leaving the value unchanged.
        /// </summary>
        public static void VerificaBarraDir(ref string caminho)
        {
            try
            {
                if (caminho[caminho.Length - 1] != '\\')
                    caminho += "\\";
            }
            catch (Exception e)
            {
                TratarErro(e);
            }
        }

        /// <summary>
        /// Opens the payment screen for a form after checking it. With a partial table payment the
        /// checks are skipped. A form missing from cad_forma_pgto shows an error only when its id
        /// is positive and no RV process is running. A registered form must have permite_no_pdv set
        /// and then pass VerificaFormaPgtoCartaoPromocao.
        /// </summary>
        public static void Pagamento(int idFormaPgto)
        {
            try
            {
                // Partial payment of a table goes straight to the screen, without the ECF or
                // registration checks below.
                if (Status.EmPagamentoParcialMesa)
                {
                    ExibeTelaPagamento.Invoke(idFormaPgto);
                    return;
                }

                if (bsPdv.Pdv.UsaEcf)
                {
                    // Overwrites VendaTotalizada either way: true once anything has been paid,
                    // false when Pago is 0.
                    Status.VendaTotalizada = (bsPdv.VendaPdv.Valores.Pago != 0);
                }

                // COALESCE turns a null permite_no_pdv into 0, so a form without the flag is
                // treated as not allowed on the PDV.
                var qrystr = "select id_forma_pgto, COALESCE(permite_no_pdv,0) as permite_no_pdv from cad_forma_pgto where id_forma_pgto = " + idFormaPgto.ToString();

                var ds = bsPdv.dbLocal.GetDataSet(qrystr);
                // Only positive ids outside the RV process are reported as unregistered. Other
                // missing forms fall through to the final else and still reach the payment screen.
                if (ds.Tables[0].Rows.Count == 0 && idFormaPgto > 0 && Status.EmProcessoRV == false)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido)
                    {
                        bsPdv.TECBLO.ExibirTexto(ReduzTexto("Forma de pagamento não cadastrada", true), ReduzTexto("Pressione <ESC> para continuar", true));

                        bsPdv.ExibirTelaMsg(
                            bsPdv.MSG_TITULO_PDV,
                            new List<string>() { "Forma de pagamento não cadastrada no sistema" }
                        );

                        // After the message, the reduced-keyboard display shows the last item
                        // again. This indexes listaProd at Count - 1, so an empty sale list throws
                        // there and the catch sends it to TratarErro.
                        int i = bsPdv.VendaPdv.listaProd.Count - 1;
                        bsPdv.TECBLO.ExibirProduto(
                           bsPdv.VendaPdv.listaProd[i].produto.Descricao,
                           bsPdv.VendaPdv.vlr_subtotal,
                           bsPdv.VendaPdv.listaProd[i].produto.VlrPrecoVenda
                       );
                    }
                    else
                    {
                        bsPdv.ExibirTelaMsg(
                            bsPdv.MSG_TITULO_PDV,
                            new List<string>() { "Forma de pagamento não cadastrada no sistema" }
                        );
                    }
                }
                else if (ds.Tables[0].Rows.Count > 0)
                {
                    // The flag is read as Int16, and 0 blocks the form on the PDV.
                    if (ds.GetRowCell<Int16>(0, "permite_no_pdv") == 0)
                    {
                        if (bsPdv.Pdv.UsaTecladoReduzido)
                        {
                            bsPdv.TECBLO.ExibirTexto(ReduzTexto("Forma de pagamento não configurada", true), ReduzTexto("Pressione <ESC> para continuar", true));

                            bsPdv.ExibirTelaMsg(
                                bsPdv.MSG_TITULO_PDV,
                                new List<string>() { "Forma de pagamento não configurada para uso no PDV" }
                            );

                            int i = bsPdv.VendaPdv.listaProd.Count - 1;
                            bsPdv.TECBLO.ExibirProduto(
                               bsPdv.VendaPdv.listaProd[i].produto.Descricao,
                               bsPdv.VendaPdv.vlr_subtotal,
                               bsPdv.VendaPdv.listaProd[i].produto.VlrPrecoVenda
                           );
                        }
                        else
                        {
                            bsPdv.ExibirTelaMsg(
                                bsPdv.MSG_TITULO_PDV,
                                new List<string>() { "Forma de pagamento não configurada para uso no PDV" }
                            );
                        }
                    }
                    else
                    {
                        // The screen opens only when the promotion-card check accepts this form.
                        // Otherwise nothing more is shown here.
                        if (VerificaFormaPgtoCartaoPromocao(idFormaPgto))
                        {
                            ExibeTelaPagamento.Invoke(idFormaPgto);
                        }
                    }
                }
                else
                {
                    // Reached for a form missing from the table whose id is zero or negative, or
                    // during an RV process. Only the promotion-card check applies.
                    if (VerificaFormaPgtoCartaoPromocao(idFormaPgto))
                    {
                        ExibeTelaPagamento.Invoke(idFormaPgto);
                    }
                }
            }
            catch (Exception ex)
            {
                TratarErro(ex);
            }
        }

        /// <summary>
        /// Checks and normalizes product P in place and returns false to reject it (usually after a
        /// message) or true to accept it. When accepted, QtdeVenda, VlrPrecoVenda and VlrBruto are
        /// final, and with commission enabled so are VlrTaxaServico and VlrComissao. VlrProduto is
        /// a price handed in by the caller: it replaces the unit price unless the item sells by
        /// total, in which case it scales the quantity instead.
        /// </summary>
        public static bool AnalisaProduto(ref MdBuscaProd P,
            string CodBarraOrig,
            decimal VlrProduto,
            bool ProdImportado,
            bool QtdeInfo,
            bool vendePeloValorTotal,
            bool comanda,
            decimal decimalQtdeInfo = 0.00m)
        {
            // Target gross total for the reconciliation loop near the end. A value of 0 means
            // there is no target, and the loop exits after one pass.
            var vlrBrutoOriginal = 0.00m;

            // Once applied, VlrProduto is zeroed so the sell-by-total branch below sees it as
            // used.
            if (VlrProduto != 0 && !P.VendePeloTotal && !vendePeloValorTotal)
            {
                P.VlrPrecoVenda = VlrProduto;
                VlrProduto = 0;
            }
            //A converção deve ser efetuada antes de tratar vlrbruto
            if (P.VlrPrecoVenda != 0)
            {
                // Rounds or truncates the price to SYS_NUM_DEC_VLR decimals according to
                // SYS_REGRA_IAT.
                P.VlrPrecoVenda = BsConversao.ConverteValor(P.VlrPrecoVenda, bsPdv.SYS_NUM_DEC_VLR, bsPdv.SYS_REGRA_IAT);
            }
            //converte a quantidade para arredondamento e contas de arredondamento, apenas Qtde, para Kg já é feito cálculo pelo valor total
            if (P.QtdeVenda != 0)
            {
                // The quantity gets the same SYS_NUM_DEC_QTDE conversion whether or not the item
                // is weighable.
                if (P.Pesavel)
                {
                    P.QtdeVenda = BsConversao.ConverteValor(P.QtdeVenda, bsPdv.SYS_NUM_DEC_QTDE, bsPdv.SYS_REGRA_IAT);
                }
                else
                {
                    P.QtdeVenda = BsConversao.ConverteValor(P.QtdeVenda, bsPdv.SYS_NUM_DEC_QTDE, bsPdv.SYS_REGRA_IAT);
                }
            }
            //Se tiver preenchido (R$ 0,00), guarda o valor do VLR Bruto informado pelo usuario em uma variavel temporária, para posterior comparação e correção da quantidade
            if (P.VlrBruto != 0)
            {
                // The entered total becomes the target, and VlrBruto is recomputed as quantity
                // times price. Example: quantity 2, price 3.50 and an entered total of 7.20 give
                // VlrBruto 7.00 with target 7.20. For a promotion-card item the target is the
                // recomputed 7.00, so the entered total is dropped.
                vlrBrutoOriginal = P.VlrBruto;
                P.VlrBruto = P.QtdeVenda * P.VlrPrecoVenda;
                vlrBrutoOriginal = P.TipoCartaoPromocao ? P.VlrBruto : vlrBrutoOriginal;
            }

            if (P.VlrBruto != 0 && !ProdImportado)
            {
                // For items that are not imported, the quantity is derived back from total and
                // price: 7.00 / 3.50 = 2.
                P.QtdeVenda = P.VlrBruto / P.VlrPrecoVenda;
            }

            //Arredonda somente ao final das engenharias de Qtde e Valor
            P.VlrBruto = BsConversao.ConverteValor(P.VlrBruto, 2, bsPdv.SYS_REGRA_IAT);

            // A weighed item sold by total, without an entered quantity, asks for the item's total
            // value when no price was handed in. With 20.00 per kg and 10.00 typed, the quantity
            // becomes 0.5 and the target becomes 10.00. QtdeInfo is then set, so the scale is not
            // read.
            if ((P.VendePeloTotal) && (P.PegaPeso) && (!QtdeInfo))
            {
                if (VlrProduto == 0)
                {
                    P.VlrBruto = bsPdv.PedeValor("Valor total do item: ", 2, NumberType.monetary, Draberix.Framework.Core.RoundingRule.Truncate, true, 0, true, true, "", "Informe o valor:", "");
                    if (P.VlrBruto > 0)
                    {
                        QtdeInfo = true;
                        vlrBrutoOriginal = P.VlrBruto;
                        P.QtdeVenda = P.VlrBruto / P.VlrPrecoVenda;
                        if (VlrProduto > (P.VlrBruto * P.QtdeVenda)) P.QtdeVenda += 0.001m;
                    }
                }
                else
                {
                    // VlrProduto is still nonzero here only because the item sells by total. With
                    // VlrProduto 10, quantity 1 and price 20, VlrBruto becomes 10 and quantity
                    // becomes 0.5.
                    P.VlrBruto = VlrProduto * P.QtdeVenda;
                    P.QtdeVenda = (VlrProduto / P.VlrPrecoVenda) * P.QtdeVenda;
                    VlrProduto = new Decimal();
                }
            }

            // Weighing and the scale limit apply only to items that are neither a package nor sold
            // through a package barcode.
            if (!P.Embalagem)
            {
                if (P.CodBarraEmbal == null || P.CodBarraEmbal == "")
                {
                    // EAN-13 codes starting with 2 (the GS1 in-store range) do not trigger a scale
                    // reading.
                    if (P.PegaPeso && CodBarraOrig.Length == 13 && CodBarraOrig[0] == '2')
                    {
                        P.PegaPeso = false;
                    }
                    if (!ProdImportado)
                    {
                        // The scale is read only for items that need weighing, on a PDV with a
                        // scale, when no quantity was entered.
                        if (P.PegaPeso && bsPdv.Pdv.UsaBalanca && !QtdeInfo)
                        {
                            if (comanda && !bsPdv.Pdv.UsaTelaPesagem)
                                SetaFrmComandaDisplayTL_UI.Invoke("Pesando ...");
                            else if (!bsPdv.Pdv.UsaTelaPesagem)
                                SetaFrmVendaDisplayTL_UI.Invoke("Pesando ...");

                            if (bsPdv.Pdv.UsaTelaPesagem)
                            {
                                var telaPesagem = new decimal(0, 0, 0, false, 2);
                                // The weighing screen returns false when no reading was confirmed.
                                // A confirmed reading of 0 falls back to manual quantity entry
                                // below.
                                var primeiraLeitura = ExibeTelaPesagem(P, out telaPesagem);
                                P.QtdeVenda = telaPesagem;

                                // Replaces the "Pesando ..." text on the sale display with a
                                // blank-looking character.
                                SetaFrmVendaDisplayTL_UI.Invoke("ㅤ");

                                if (!primeiraLeitura)
                                {
                                    // Calls BlockInput(false) before rejecting the item.
                                    BlockInput(false);
                                    return false;
                                }

                                if (primeiraLeitura && telaPesagem == 0)
                                {
                                    ExibeTelaQuantidade(ref P);
                                }


                            }
                            else
                            {
                                decimal quantidade = 0;
                                // Direct scale read. A non-positive weight prompts the operator to
                                // place the item and reads once more. A second failure opens
                                // manual quantity entry, and whatever is typed is used.
                                var peso = realizaPesagem(out quantidade);

                                if (peso.Retorno.Codigo == 0)
                                    GravaLogInfo("A função retornou erro: PDV.BL.bsPdv.BALANCABLO.It_balanca.realizaPesagem", peso.Erros);

                                if (quantidade <= 0)
                                {
                                    if (bsPdv.Pdv.UsaTecladoReduzido)
                                    {
                                        bsPdv.TECBLO.ExibirTexto("Coloque um produto na balança!", ReduzTexto("Pressione <ESC> para continuar", false));
                                    }
                                    bsPdv.ExibirTelaMsg(new List<string>() { "Coloque um produto na balança!" });

                                    peso = realizaPesagem(out quantidade);


                                    if (quantidade <= 0)
                                    {
                                        if (bsPdv.Pdv.UsaTecladoReduzido)
                                        {
                                            bsPdv.TECBLO.ExibirTexto("Não foi possível capturar o peso na balança!", ReduzTexto("Pressione <ESC> para continuar", false));
                                        }
                                        SetaFrmVendaDisplayTL_UI.Invoke("ㅤ");
                                        bsPdv.ExibirTelaMsg((new List<string>() { "Não foi possível capturar o peso na balança!" }));

                                        ExibeTelaQuantidade(ref P);
                                        quantidade = P.QtdeVenda;
                                    }
                                }
                                P.QtdeVenda = quantidade;
                                SetaFrmVendaDisplayTL_UI.Invoke("ㅤ");
                            }

                            // A zero quantity after weighing rejects the item with no further
                            // message.
                            if (P.QtdeVenda == 0)
                            {
                                return false;
                            }
                            // The total is computed from the weight here, but it is only rounded
                            // later in the reconciliation block.
                            P.VlrBruto = P.VlrPrecoVenda * P.QtdeVenda;
                        }
                        else if (P.PegaPeso && !QtdeInfo)
                        {
                            ExibeTelaQuantidade(ref P);
                        }
                    }
                    if (bsPdv.Pdv.UsaBalanca)
                    {
                        if (P.Pesavel)
                        {
                            // Checked whenever the PDV uses a scale, so a manually typed quantity
                            // for a weighable item is limited by VlrMaxPesoBalanca too.
                            if (P.QtdeVenda > bsPdv.Parametros.VlrMaxPesoBalanca)
                            {
                                bsPdv.ExibirTelaMsg(new List<string>() { "Ultrapassou o peso máximo da balança!" });
                                return false;
                            }
                        }
                    }
                }
            }

            // Rejects fractional quantities for units that cannot be split: 1.5 leaves 0.5 after
            // truncation and is refused.
            if (!P.PermiteFraciona && P.QtdeVenda - decimal.Truncate(P.QtdeVenda) != 0)
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "A unidade do produto não permite fracionamento!" });
                SetaFrmVendaDisplayTL_UI.Invoke("ㅤ");
                return false;
            }

            // A zero-priced item that is not a package asks for a price, and a second 0 rejects
            // it. A negative price is rejected just below.
            if (P.VlrPrecoVenda == 0 && !P.Embalagem)
            {
                P.VlrPrecoVenda = bsPdv.PedeValor("Produto sem preço", 2, NumberType.monetary, Draberix.Framework.Core.RoundingRule.AwayFromZero, true, 0, true, true, "", "Informe o valor:", "");
                if (P.VlrPrecoVenda == 0)
                {
                    if (bsPdv.Pdv.UsaTecladoReduzido && bsPdv.Pdv.ItTeclado != "PCAT")
                    {
                        bsPdv.TECBLO.LimpaDisplay();
                        bsPdv.TECBLO.ExibirTexto("Produto sem preço.");
                    }
                    bsPdv.ExibirTelaMsg(new List<string>() { "Produto sem preço." });
                    return false;
                }
                P.VlrBruto = P.VlrPrecoVenda * P.QtdeVenda;
            }

            if (P.VlrPrecoVenda < 0)
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "Produto com preço de venda negativo! " });
                return false;
            }

            // Auxiliary products skip both the reconciliation loop and the zero-value check below.
            var podeFormatarVlrBruto = !P.ProdAuxiliar;

            if (podeFormatarVlrBruto)
            {
                P.VlrBruto = BsConversao.ConverteValor(P.VlrBruto, 2, bsPdv.SYS_REGRA_IAT);
                vlrBrutoOriginal = BsConversao.ConverteValor(vlrBrutoOriginal, 2, bsPdv.SYS_REGRA_IAT);
                // Adjusts quantity, then price, until the rounded total equals the target, for at
                // most 100 outer passes. The inner loop steps the quantity by one unit of its last
                // decimal (0.01, 0.001 or 0.0001 for 2, 3 or 4 decimals). It steps up while the
                // total is below target for items that are not weighed, and down while it is above
                // target for items sold by total. Example with truncation: price 3.00 and target
                // 10.00 give quantity 3.333 and total 9.99, so quantity becomes 3.334 and the
                // total 10.00.
                var cnt = 0;
                do
                {
                    cnt++;
                    do
                    {
                        P.QtdeVenda = BsConversao.ConverteValor(P.QtdeVenda, bsPdv.SYS_NUM_DEC_QTDE, bsPdv.SYS_REGRA_IAT);
                        P.VlrBruto = (P.VlrPrecoVenda * P.QtdeVenda);
                        P.VlrBruto = BsConversao.ConverteValor(P.VlrBruto, 2, bsPdv.SYS_REGRA_IAT);
                        if ((vlrBrutoOriginal > P.VlrBruto && !P.PegaPeso) || (vlrBrutoOriginal < P.VlrBruto && P.VendePeloTotal))
                        {
                            var inc = (bsPdv.SYS_NUM_DEC_QTDE == 2 ? 0.01m : (bsPdv.SYS_NUM_DEC_QTDE == 3 ? 0.001m : (bsPdv.SYS_NUM_DEC_QTDE == 4 ? 0.0001m : 0)));
                            if (P.VendePeloTotal)
                                P.QtdeVenda -= inc;
                            else
                                P.QtdeVenda += inc;
                        }
                    } while ((vlrBrutoOriginal > P.VlrBruto && !P.PegaPeso) || (vlrBrutoOriginal < P.VlrBruto && P.VendePeloTotal));

                    // When the total still exceeds the target, the unit price drops by one unit of
                    // its last decimal until it no longer does. This can leave a unit price
                    // different from the registered one.
                    while (P.VlrBruto > vlrBrutoOriginal && vlrBrutoOriginal != 0)
                    {
                        P.VlrPrecoVenda -= (bsPdv.SYS_NUM_DEC_VLR == 2 ? 0.01m : (bsPdv.SYS_NUM_DEC_VLR == 3 ? 0.001m : (bsPdv.SYS_NUM_DEC_VLR == 4 ? 0.0001m : 0)));
                        P.VlrBruto = (P.VlrPrecoVenda * P.QtdeVenda);
                        P.VlrBruto = BsConversao.ConverteValor(P.VlrBruto, 2, bsPdv.SYS_REGRA_IAT);
                    }
                } while ((P.VlrBruto != vlrBrutoOriginal && vlrBrutoOriginal > 0) && cnt < 100);
            }

            // A zero quantity always rejects the item, but the message appears only when the
            // quantity was entered by hand.
            if (P.QtdeVenda == 0)
            {
                if (QtdeInfo) bsPdv.ExibirTelaMsg(new List<string>() { "A quantidade do Item não pode ser 0!" });
                return false;
            }

            // Compared after rounding to cents, so a total below half a cent counts as zero.
            // Packages and auxiliary items are exempt.
            if (Decimal.Round(P.VlrBruto, 2) == 0 && !P.Embalagem && podeFormatarVlrBruto)
            {
                bsPdv.ExibirTelaMsg(new List<string>() { "O valor do Item não pode ser 0!" });
                return false;
            }

            // VlrMaxItem of 0 or less disables the per-item limit.
            if ((P.VlrBruto > bsPdv.Pdv.VlrMaxItem) && (bsPdv.Pdv.VlrMaxItem > 0))
            {
                if (bsPdv.Pdv.UsaTecladoReduzido && bsPdv.Pdv.ItTeclado != "PCAT")
                {
                    bsPdv.TECBLO.LimpaDisplay();
                    bsPdv.TECBLO.MsgVerifiqueTela();
                }
                bsPdv.ExibirTelaMsg(new List<string>() { "Este valor ultrapassou o máximo permitido por item de venda!" });
                return false;
            }

            // Service fee and commission are worked out from the final reconciled total, so they
            // must stay after the loop above. Both depend on the same Usa_comissao flag.
            if (bsPdv.VendaPdv.Usa_comissao)
            {
                P.VlrTaxaServico = P.PercTaxaServico.CalcValue(P.VlrBruto);
            }
            if (bsPdv.VendaPdv.Usa_comissao)
            {
                P.VlrComissao = P.PercComissao.CalcValue(P.VlrBruto);
            }

            return true;
        }

        /// <summary>
        /// Asks for the quantity with SYS_NUM_DEC_QTDE decimals. It rounds away from zero when
        /// SYS_REGRA_IAT is Arredonda and truncates otherwise. VlrBruto is then recomputed as price
        /// times quantity without rounding, and callers of AnalisaProduto rely on the later
        /// conversion to round it.
        /// </summary>
        private static void ExibeTelaQuantidade(ref MdBuscaProd P)
        {
            var xlabelQtde = "";

            if (bsPdv.SYS_REGRA_IAT == EnmIAT_SYS.Arredonda)
            {
                P.QtdeVenda =
                   bsPdv.PedeValor(
                       "Informe a Quantidade", bsPdv.SYS_NUM_DEC_QTDE, NumberType.monetary, Draberix.Framework.Core.RoundingRule.AwayFromZero,
                       false, 0.001m, true, true, "", "Quantidade: ", xlabelQtde
                   );
            }
            else
            {
                P.QtdeVenda =
                    bsPdv.PedeValor(
                        "Informe a Quantidade", bsPdv.SYS_NUM_DEC_QTDE, NumberType.monetary, Draberix.Framework.Core.RoundingRule.Truncate,
                        false, 0.001m, true, true, "", "Quantidade: ", xlabelQtde
                    );
            }
            P.VlrBruto = (P.VlrPrecoVenda * P.QtdeVenda);
        }
        #endregion
    }
}
