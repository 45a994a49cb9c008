/*
 * Converts four record types (_VendaPDV, MapaResumo, clsCnc and _FechamentoCaixa) to and from
 * files of named text values held in the PdvSerialize store that every method here shares. Each
 * Serialize method calls Clear, writes one key per field through the typed setValor overloads, and
 * ends with SaveFile. Each Deserialize method calls LoadFile and reads the same keys back,
 * converting them with ConvertValue. Lists are flattened into a NAME.COUNT key plus indexed keys
 * such as ITEM[0].CODBARRA, so the writer and reader must agree on enum member names and on the
 * index scheme. Because all methods work on one store, two calls must not run at the same time.
 */
using Draberix.Class;
using Draberix.Solus;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ClsSerializar
{
    /// <summary>
    /// Declares no fields of its own; everything a call builds or loads sits in PdvSerialize, so
    /// what one method leaves in the store is what the next method starts from.
    /// </summary>
    class _SrlArquivos
    {
        #region  ================ Funcoes Privadas ================ 
        
        /// <summary>
        /// Joins the array into one value by calling ToString on each element and putting ';'
        /// between them, so the objects 10 and 12 become "10;12". For a null or empty array no
        /// setValue call is made at all. DeserializeVda copes with both cases because it splits the
        /// CODPEDIDO value and drops empty entries.
        /// </summary>
        void setValor(string Campo, object[] Valores)
        {
            if (Valores != null && Valores.Length > 0)
            {
                String[] Valor = new String[Valores.Length];
                for (int i = 0; i < Valores.Length; i++) Valor[i] = Valores[i].ToString();
                string strValor = String.Join(";", Valor);
                PdvSerialize.setValue(Campo, strValor);
            }
        }
        /// <summary>
        /// Strings are stored as they are. Every other overload first turns its value into text and
        /// then makes the same setValue call.
        /// </summary>
        void setValor(string Campo, string Valor)
        {
            PdvSerialize.setValue(Campo, Valor);
        }
        /// <summary>
        /// Integers are written with ToString and no format, so -15 is stored as "-15".
        /// </summary>
        void setValor(string Campo, int Valor)
        {
            PdvSerialize.setValue(Campo, Valor.ToString());
        }
        /// <summary>
        /// Booleans become the single letters "S" for true and "N" for false. The readers turn them
        /// back with ConvertValue.ToBool.
        /// </summary>
        void setValor(string Campo, bool Valor)
        {
            PdvSerialize.setValue(Campo, Valor ? "S" : "N");
        }
        /// <summary>
        /// Decimals always get exactly four fractional digits: 12.5 becomes "12.5000" and 1.23456
        /// becomes "1.2346". Any precision past the fourth place is lost on a round trip. The
        /// format string uses the current culture's decimal separator, so the file carries whatever
        /// separator that culture uses.
        /// </summary>
        void setValor(string Campo, decimal Valor)
        {
            PdvSerialize.setValue(Campo, Valor.ToString("0.0000"));
        }
        /// <summary>
        /// Keeps day, month, year, hours, minutes and seconds in that order and drops fractions of
        /// a second. The '/' and ':' in the pattern are replaced by the current culture's date and
        /// time separators.
        /// </summary>
        void setValor(string Campo, DateTime Valor)
        {
            PdvSerialize.setValue(Campo, Valor.ToString("dd/MM/yyyy HH:mm:ss"));
        }

        #endregion ================ Funcoes Privadas ================ 

        #region  ================ Serializacoes ================ 

        //Venda
        public bool SerializeVda(String Arquivo, _VendaPDV Vda)
        {
            // Any exception raised here, while reading Vda's nested members or while writing
            // values, is swallowed and reported only as false. A failed SaveFile also gives false,
            // so the caller cannot tell the two cases apart.
            try
            {
                // Clear runs before any setValor. That way the file is built from the keys written
                // below and not from whatever an earlier Serialize or LoadFile left in the shared
                // store.
                PdvSerialize.Clear();
                // When TipoVda and Id_Externo are both zero, the customer's CNPJ and CPF are set
                // to empty strings on Vda before they are written. The file then stores empty
                // values for both keys. In every other combination the values are written as they
                // stand.
                if (Vda.InfoVenda.TipoVda == 0 && Vda.InfoVenda.Id_Externo == 0) //venda no caixa
                {
                    Vda.InfoVenda.DadosCliente.CNPJ = "";
                    Vda.InfoVenda.DadosCliente.CPF = "";
                }

                // Each header field goes under the name of its enmVDAPDV member. The setValor
                // overload chosen by the field's declared type sets the text form: S/N, four
                // decimals, the date pattern, or plain. Call order does not matter to the reader,
                // because it looks up every key by name.
                setValor(enmVDAPDV.CANCELADO.ToString(), Vda.Cancelado);
                setValor(enmVDAPDV.CLI_CNPJ.ToString(), Vda.InfoVenda.DadosCliente.CNPJ);
                setValor(enmVDAPDV.CLI_CPF.ToString(), Vda.InfoVenda.DadosCliente.CPF);
                setValor(enmVDAPDV.CLI_NOME.ToString(), Vda.InfoVenda.DadosCliente.RazaoSocial);
                setValor(enmVDAPDV.CODCLIENTE.ToString(), Vda.InfoVenda.DadosCliente.CodCli);
                setValor(enmVDAPDV.CODCOMANDA.ToString(), Vda.InfoVenda.CodComanda);
                setValor(enmVDAPDV.CODLOJA.ToString(), Vda.InfoCaixa.CodLoja);
                setValor(enmVDAPDV.CODMOVIMENTO.ToString(), Vda.InfoCaixa.CodMovimento);
                setValor(enmVDAPDV.CODOPERADOR.ToString(), Vda.InfoCaixa.CodOper);
                setValor(enmVDAPDV.NOMEOPERADOR.ToString(), Vda.InfoCaixa.nomeOper);
                setValor(enmVDAPDV.CODPDV.ToString(), Vda.InfoCaixa.PDV);
                setValor(enmVDAPDV.MODELODOC.ToString(), Vda.InfoVenda.ModeloDoc);
                setValor(enmVDAPDV.ASSQRCODE.ToString(), Vda.InfoVenda.AssinaturaQrCode);
                setValor(enmVDAPDV.CHAVEACESSO.ToString(), Vda.InfoVenda.ChaveAcesso);
                setValor(enmVDAPDV.SERIE.ToString(), Vda.InfoCaixa.Serie);
                setValor(enmVDAPDV.PROTOCOLOAUTORIZACAO.ToString(), Vda.InfoVenda.ProtocoloAutorizacao);
                setValor(enmVDAPDV.DATAHORAAUTORIZACAO.ToString(), Vda.InfoVenda.DataHoraAutorizacao);
                setValor(enmVDAPDV.AMBIENTE.ToString(), Vda.InfoVenda.Ambiente);
                setValor(enmVDAPDV.ENDERECOCLIENTE.ToString(), Vda.InfoVenda.DadosCliente.Endereco);

                // Id_Externo is saved so DeserializeVda can restore it. Together with TipoVda, it
                // drives the CNPJ/CPF blanking above the next time the object is saved.
                setValor(enmVDAPDV.ID_EXTERNO.ToString(), Vda.InfoVenda.Id_Externo);

                // Collects the codes of orders whose Status, uppercased, is exactly "AB". With
                // statuses "ab", "FE" and "AB" on codes 10, 11 and 12, the stored value is
                // "10;12". Orders with any other status are not saved. If no order qualifies, the
                // CODPEDIDO key is not written.
                System.Collections.ArrayList codPedidos = new System.Collections.ArrayList();
                Vda.InfoVenda.CodPedidos.ForEach((pedido) =>
                {
                    if (pedido.Status.ToUpper().Equals("AB"))
                    {
                        codPedidos.Add(pedido.CodPedido);
                    }
                });
                setValor(enmVDAPDV.CODPEDIDO.ToString(), codPedidos.ToArray() );

                setValor(enmVDAPDV.COO.ToString(), Vda.InfoCaixa.Coo);
                setValor(enmVDAPDV.DESC_COMISSAO.ToString(), Vda.InfoVenda.PercDescComissao);
                // The sale's emission time comes from InfoCaixa.DtHrAtual. Each item below also
                // stores its own DtHrAtual under ITEM[i].DTEMISSAO.
                setValor(enmVDAPDV.DTEMISSAO.ToString(), Vda.InfoCaixa.DtHrAtual);
                setValor(enmVDAPDV.DTMOVTO.ToString(), Vda.InfoCaixa.DtMovto);
                setValor(enmVDAPDV.TIPO_VENDA.ToString(), Vda.InfoVenda.TipoVda);
                setValor(enmVDAPDV.VLRACRES.ToString(), Vda.Valores.TotalAcrescimo);
                setValor(enmVDAPDV.VLRCOMPRA.	ToString(), Vda.Valores.Compra);
                setValor(enmVDAPDV.VLRDESC.ToString(), Vda.Valores.TotalDesconto);
                setValor(enmVDAPDV.VLRPAGO.ToString(), Vda.Valores.Pago);
                setValor(enmVDAPDV.VLRTOTAL.ToString(), Vda.Valores.Pagar);
                setValor(enmVDAPDV.VLRTROCO.ToString(), Vda.Valores.Troco);
                setValor(enmVDAPDV.VLRTOTALPONTOS.ToString(), Vda.Valores.ValorTotalPontosProdutos);
                setValor(enmVDAPDV.MODELOECF.ToString(), Vda.InfoCaixa.ModeloEcf);
                setValor(enmVDAPDV.NUMSERIEECF.ToString(), Vda.InfoCaixa.NumeroSerieEcf);
                // InfoVenda.IDPDV is stored under the IDPDV_FEC_COMANDA key, and DeserializeVda
                // maps that key back to IDPDV.
                setValor(enmVDAPDV.IDPDV_FEC_COMANDA.ToString(),Vda.InfoVenda.IDPDV );
                setValor(enmVDAPDV.REGIME_TRIBUTACAO.ToString(), Vda.Regime_Tributacao_Empresa);
                setValor(enmVDAPDV.REGIME_INCIDENCIA.ToString(), Vda.Regime_Incidencia_Empresa);
                setValor(enmVDAPDV.ALIQIMPCFSN.ToString(), Vda.AliqImpCFSN_Empresa);
                setValor(enmVDAPDV.LASTUPDATESQL.ToString(), Vda.InfoVenda.LastUpdateSql);

                // The eight sale-level tax figures come from Valores.TotalImposto. Each item
                // stores the same eight figures under different key names (TOTIMPOSTO, PERCIBPT
                // and so on), and the reader uses the same pairing.
                setValor(enmVDAPDV.TOTIMPOSTOCF.ToString(), Vda.Valores.TotalImposto.vlrTotal);
                setValor(enmVDAPDV.TOTIMPOSTOFED.ToString(), Vda.Valores.TotalImposto.vlrFederal);
                setValor(enmVDAPDV.TOTIMPOSTOEST.ToString(), Vda.Valores.TotalImposto.vlrEstadual);
                setValor(enmVDAPDV.TOTIMPOSTOMUN.ToString(), Vda.Valores.TotalImposto.vlrMunicipal);
                setValor(enmVDAPDV.PERCIMPOSTOCF.ToString(), Vda.Valores.TotalImposto.percTotal);
                setValor(enmVDAPDV.PERCIMPOSTOFED.ToString(), Vda.Valores.TotalImposto.percFederal);
                setValor(enmVDAPDV.PERCIMPOSTOEST.ToString(), Vda.Valores.TotalImposto.percEstadual);
                setValor(enmVDAPDV.PERCIMPOSTOMUN.ToString(), Vda.Valores.TotalImposto.percMunicipal);
                #region ITEM
                // The item count is written under ITEM.COUNT. The reader loops from 0 to one less
                // than this number and reads the ITEM[i]. keys, so the count and the indexes
                // written below must match. With three items the prefixes run from ITEM[0]. to
                // ITEM[2]., as in ITEM[1].QTDE.
                setValor(enmTabs.ITEM.ToString() + ".COUNT", Vda.ItensCupom.Count );
                for (int i = 0; i < Vda.ItensCupom.Count; i++)
                {
                    // The per-item prefix is built once per pass. Enum ToString yields the member
                    // name, so the first item's barcode key is ITEM[0].CODBARRA.
                    string Campo = enmTabs.ITEM.ToString() + "[" + i + "].";
                    // CANCELADO holds the negation of Ativo, so an active item is stored as "N".
                    // DeserializeVda negates it again when it rebuilds the Prod.
                    setValor(Campo + enmITEM.CANCELADO.ToString(), !Vda.ItensCupom[i].Ativo  );
                    setValor(Campo + enmITEM.CODBARRA.ToString(), Vda.ItensCupom[i].CodBarra);
                    setValor(Campo + enmITEM.CODVENDEDOR.ToString(), Vda.ItensCupom[i].CodVendedor);
                    setValor(Campo + enmITEM.CODBARRA_EMBALAGEM.ToString(), Vda.ItensCupom[i].CodBarraEmbalagem);
                    setValor(Campo + enmITEM.DTEMISSAO.ToString(), Vda.ItensCupom[i].DtHrAtual);
                    setValor(Campo + enmITEM.PERC_COMISSAO.ToString(), Vda.ItensCupom[i].Comissao.Percent);
                    setValor(Campo + enmITEM.QTDE.ToString(), Vda.ItensCupom[i].Qtde);
                    setValor(Campo + enmITEM.VLRTOTAL.ToString(), Vda.ItensCupom[i].VlrTotal  );
                    setValor(Campo + enmITEM.VLRVENDA.ToString(), Vda.ItensCupom[i].VlrVenda );
                    setValor(Campo + enmITEM.IMPORTADO.ToString(), Vda.ItensCupom[i].Importado);
                    setValor(Campo + enmITEM.NRSERIE.ToString(), Vda.ItensCupom[i].NrSerie );
                    setValor(Campo + enmITEM.NRRECEITA.ToString(), Vda.ItensCupom[i].Receita );
                    setValor(Campo + enmITEM.CODPROD.ToString(), Vda.ItensCupom[i].CODPROD );
                    setValor(Campo + enmITEM.CODTIPOPRODUTO.ToString(), Vda.ItensCupom[i].CODTIPOPRODUTO  );
                    setValor(Campo + enmITEM.CSTCOFINS.ToString(), Vda.ItensCupom[i].CSTCOFINS );
                    setValor(Campo + enmITEM.CSTPIS.ToString(), Vda.ItensCupom[i].CSTPIS);
                    setValor(Campo + enmITEM.EX_IPI.ToString(), Vda.ItensCupom[i].EX_IPI);
                    setValor(Campo + enmITEM.PERCCOFINS.ToString(), Vda.ItensCupom[i].PERCCOFINS );
                    setValor(Campo + enmITEM.PERCPIS.ToString(), Vda.ItensCupom[i].PERCPIS );
                    setValor(Campo + enmITEM.NAT_RECEITA_PIS.ToString(), Vda.ItensCupom[i].IdNaturezaReceitaPIS  );
                    setValor(Campo + enmITEM.NAT_RECEITA_COFINS.ToString(), Vda.ItensCupom[i].IdNaturezaReceitaCOFINS );
                    setValor(Campo + enmITEM.IDREF.ToString(), Vda.ItensCupom[i].idRef );
                    setValor(Campo + enmITEM.UNIDADE.ToString(), Vda.ItensCupom[i].Unidade );
                    // DESCRICAO is filled from DescricaoPDV. On reading, that one key fills both
                    // Descricao and DescricaoPDV.
                    setValor(Campo + enmITEM.DESCRICAO.ToString(), Vda.ItensCupom[i].DescricaoPDV);
                    // CSTICMS and ORIGEM are concatenated without an explicit ToString. String
                    // concatenation calls it anyway, so the keys are the same member names the
                    // reader builds the same way.
                    setValor(Campo + enmITEM.CSTICMS, Vda.ItensCupom[i].SitTrib );
                    setValor(Campo + enmITEM.ORIGEM, Vda.ItensCupom[i].Origem );
                    setValor(Campo + enmITEM.CODCFOP.ToString(), Vda.ItensCupom[i].CodCFOP );
                    // For discount and surcharge, only the Value member is saved, and the reader
                    // restores only Value.
                    setValor(Campo + enmITEM.VLRDESC.ToString(), Vda.ItensCupom[i].Desconto.Value  );
                    setValor(Campo + enmITEM.VLRACRES.ToString(), Vda.ItensCupom[i].Acrescimo.Value );
                    setValor(Campo + enmITEM.TOTIMPOSTO.ToString(), Vda.ItensCupom[i].TotalImposto.vlrTotal);
                    setValor(Campo + enmITEM.TOTIMPOSTOFED.ToString(), Vda.ItensCupom[i].TotalImposto.vlrFederal);
                    setValor(Campo + enmITEM.TOTIMPOSTOEST.ToString(), Vda.ItensCupom[i].TotalImposto.vlrEstadual);
                    setValor(Campo + enmITEM.TOTIMPOSTOMUN.ToString(), Vda.ItensCupom[i].TotalImposto.vlrMunicipal);
                    setValor(Campo + enmITEM.PERCIBPT.ToString(), Vda.ItensCupom[i].TotalImposto.percTotal);
                    setValor(Campo + enmITEM.PERCIBPTFED.ToString(), Vda.ItensCupom[i].TotalImposto.percFederal);
                    setValor(Campo + enmITEM.PERCIBPTEST.ToString(), Vda.ItensCupom[i].TotalImposto.percEstadual);
                    setValor(Campo + enmITEM.PERCIBPTMUN.ToString(), Vda.ItensCupom[i].TotalImposto.percMunicipal);
                    setValor(Campo + enmITEM.NCM.ToString(), Vda.ItensCupom[i].Ncm);
                    setValor(Campo + enmITEM.PERCPIS_ENTRADA.ToString(), Vda.ItensCupom[i].PERCPISENTRADA );
                    setValor(Campo + enmITEM.PERCCOFINS_ENTRADA.ToString(), Vda.ItensCupom[i].PERCCOFINSENTRADA );
                    setValor(Campo + enmITEM.PERCICMS.ToString(), Vda.ItensCupom[i].ICMS.Percent );
                    setValor(Campo + enmITEM.DESCRALIQ.ToString(), Vda.ItensCupom[i].Aliquota);
                }
                #endregion
                #region Pgtos
                // The payment count goes under FORMA.COUNT, and each payment's keys use the
                // FORMA[i]. prefix with enmFORMA member names.
                setValor(enmTabs.FORMA.ToString() + ".COUNT", Vda.FormasList.Count );
                for (int i = 0; i < Vda.FormasList.Count; i++)
                {
                    string Campo = enmTabs.FORMA.ToString() + "[" + i + "].";
                    setValor(Campo + enmFORMA.CODADMINISTRADORA.ToString(), Vda.FormasList[i].IDAdministradora );
                    setValor(Campo + enmFORMA.CODCONDICAO.ToString(), Vda.FormasList[i].IDCondicao );
                    setValor(Campo + enmFORMA.CODFORMA.ToString(), Vda.FormasList[i].CodForma );
                    setValor(Campo + enmFORMA.PERC_ACRESCIMO.ToString(), Vda.FormasList[i].PercAcrescimo );
                    setValor(Campo + enmFORMA.TAXA.ToString(), Vda.FormasList[i].TaxaForma );
                    setValor(Campo + enmFORMA.VALOR.ToString(), Vda.FormasList[i].ValorForma);
                    // An empty EscrituraEFDICMS is written as "N", so an unset flag and an
                    // explicit "N" look the same in the file. Any other value is written as it is.
                    setValor(Campo + enmFORMA.ESCRITURA_EFD_ICMS, Vda.FormasList[i].EscrituraEFDICMS == "" ? "N" : Vda.FormasList[i].EscrituraEFDICMS );
                    // TEF keys share the FORMA[i]. prefix with the payment keys and are written
                    // only when dadosTEF exists. DeserializeVda always creates a new _DadosTEF and
                    // reads the TEF keys whether or not they were written. A payment saved without
                    // TEF data therefore comes back with a non-null dadosTEF holding whatever
                    // ConvertValue returns for keys that are absent.
                    if (Vda.FormasList[i].dadosTEF != null)
                    {
                        setValor(Campo + enmDADOSTEF.BIN_CARTAO.ToString(), Vda.FormasList[i].dadosTEF.bin_cartao);
                        setValor(Campo + enmDADOSTEF.COD_AUTORIZACAO.ToString(), Vda.FormasList[i].dadosTEF.cod_autorizacao);
                        setValor(Campo + enmDADOSTEF.COD_REDE_AUTORIZADORA.ToString(), Vda.FormasList[i].dadosTEF.cod_rede_autorizadora);
                        setValor(Campo + enmDADOSTEF.COD_TRANSACAO.ToString(), Vda.FormasList[i].dadosTEF.cod_transacao);
                        setValor(Campo + enmDADOSTEF.COMANDO.ToString(), Vda.FormasList[i].dadosTEF.comando);
                        setValor(Campo + enmDADOSTEF.DH_TRANSACAO_COMPROVANTE.ToString(), Vda.FormasList[i].dadosTEF.dh_transacao_comprovante);
                        setValor(Campo + enmDADOSTEF.FINALIZACAO.ToString(), Vda.FormasList[i].dadosTEF.finalizacao);
                        setValor(Campo + enmDADOSTEF.IDENTIFICACAO.ToString(), Vda.FormasList[i].dadosTEF.identificacao);
                        setValor(Campo + enmDADOSTEF.MENSAGEM_OPERADOR.ToString(), Vda.FormasList[i].dadosTEF.mensagem_operador);
                        setValor(Campo + enmDADOSTEF.NOME_PRODUTO.ToString(), Vda.FormasList[i].dadosTEF.nome_produto);
                        setValor(Campo + enmDADOSTEF.NSU.ToString(), Vda.FormasList[i].dadosTEF.nsu);
                        setValor(Campo + enmDADOSTEF.QTDE_PARCELAS.ToString(), Vda.FormasList[i].dadosTEF.qtde_parcelas);
                        setValor(Campo + enmDADOSTEF.TIPO_PARCELAMENTO.ToString(), Vda.FormasList[i].dadosTEF.tipo_parcelamento);
                        setValor(Campo + enmDADOSTEF.VALOR_TOTAL.ToString(), Vda.FormasList[i].dadosTEF.valor_total);
                    }
                }
                #endregion
                // The financial-entry count goes under FINANCEIRO.COUNT before the loop, following
                // the same count-then-index pattern as items and payments.
                setValor(enmTabs.FINANCEIRO.ToString() + ".COUNT", Vda.FinancList.Count );
                #region Financ
                for (int i = 0; i < Vda.FinancList.Count; i++)
                {
                    string Campo = enmTabs.FINANCEIRO.ToString() + "[" + i + "].";
                    // Each entry uses the FINANCEIRO[i]. prefix. ABERTO goes through the bool
                    // overload, so it is stored as S or N.
                    setValor(Campo + enmFINANCEIRO.ABERTO.ToString(), Vda.FinancList[i].Aberto );
                    setValor(Campo + enmFINANCEIRO.AGENCIA.ToString(), Vda.FinancList[i].Agencia );
                    setValor(Campo + enmFINANCEIRO.BANCO.ToString(), Vda.FinancList[i].Banco );
                    setValor(Campo + enmFINANCEIRO.CODADMINISTRADORA.ToString(), Vda.FinancList[i].IDAdministradora );
                    setValor(Campo + enmFINANCEIRO.CODFORMAPGTO.ToString(), Vda.FinancList[i].CodFormaPgto );
                    setValor(Campo + enmFINANCEIRO.CODFORNECEDOR.ToString(), Vda.FinancList[i].CodForn );
                    setValor(Campo + enmFINANCEIRO.CODOPERACAO.ToString(), Vda.FinancList[i].CodOperacao );
                    setValor(Campo + enmFINANCEIRO.DTVENCIMENTO.ToString(), Vda.FinancList[i].DtVenc );
                    // The transaction type is reduced to one letter: Credito becomes "C" and every
                    // other TipoTrans value becomes "D". On reading, only an exact "C" maps back
                    // to Credito.
                    setValor(Campo + enmFINANCEIRO.TIPO_TRANSACAO.ToString(), Vda.FinancList[i].TipoTrans == _Financeiro._TipoTrans.Credito ? "C" : "D");
                    setValor(Campo + enmFINANCEIRO.VLRTITULO.ToString(), Vda.FinancList[i].VlrTit );
                    setValor(Campo + enmFINANCEIRO.NRCHEQUE.ToString(), Vda.FinancList[i].NrCheque);
                    setValor(Campo + enmFINANCEIRO.CTACORRENTE.ToString(), Vda.FinancList[i].CtCorrente);
                }
                #endregion
                // Both observation sources write to the same OBSERVACAO key.
                // Observacoes.Observacao is written when it is not empty, and then the first
                // element of InfoVenda.Observacao when that array has any element, so the second
                // write comes later for the same key. DeserializeVda puts the stored text into
                // Observacoes.Observacao only.
                if (!Vda.Observacoes.Observacao .Equals("") )
                {
                    setValor(enmVDAOBSERVACAO.OBSERVACAO.ToString(), Vda.Observacoes.Observacao);
                }
                if (Vda.InfoVenda.Observacao.Length != 0)
                {
                    // Only element zero of InfoVenda.Observacao is used, turned to text with
                    // ToString.
                    setValor(enmVDAOBSERVACAO.OBSERVACAO.ToString(), Vda.InfoVenda.Observacao[0].ToString());
                }
                // The method's result is SaveFile's result. The only other way to get false is an
                // exception reaching the catch below.
                return PdvSerialize.SaveFile(Arquivo);
            }
            catch
            {
                return false;
            }
        }
        //Mapa
        public bool SerializeMap(String Arquivo, MapaResumo Map)
        {
            try
            {
                // After Clear, the map is stored as flat keys, one per MapaResumo field and per
                // member of Map.Total. There are no indexed lists, so no COUNT key is written.
                PdvSerialize.Clear();
                // Each value passes through the setValor overload that matches its declared type.
                // DeserializaMap reads CANCEL_FISCAL, COO_FINAL, COO_INICIAL, REINICIO, NRECF,
                // NRREDUCOES and PDV with ToInt, and the GT and TOT_ keys with ToDecimal, so the
                // stored text has to suit those conversions.
                setValor(enmMAPARESUMO.CANCEL_FISCAL.ToString(), Map.CoCancelFiscal);
                setValor(enmMAPARESUMO.COO_FINAL.ToString(), Map.CoFinal);
                setValor(enmMAPARESUMO.COO_INICIAL.ToString(), Map.CoInicial);
                setValor(enmMAPARESUMO.DTMAPA.ToString(), Map.Data);
                setValor(enmMAPARESUMO.GTINICIAL.ToString(), Map.GTInicial);
                setValor(enmMAPARESUMO.GTTOTAL.ToString(), Map.GTTotal);
                setValor(enmMAPARESUMO.NRECF.ToString(), Map.NrECF);
                setValor(enmMAPARESUMO.NRREDUCOES.ToString(), Map.NrReducoes);
                setValor(enmMAPARESUMO.PDV.ToString(), Map.PDV);
                setValor(enmMAPARESUMO.REINICIO.ToString(), Map.CoReinicio);
                setValor(enmMAPARESUMO.TOT_BRUTO.ToString(), Map.Total.Bruto);
                setValor(enmMAPARESUMO.TOT_CANCELAMENTO.ToString(),Map.Total.Cancelamento);
                setValor(enmMAPARESUMO.TOT_DESCONTO.ToString(), Map.Total.Desconto);
                setValor(enmMAPARESUMO.TOT_ISENTO.ToString(), Map.Total.Isento);
                setValor(enmMAPARESUMO.TOT_LIQUIDO.ToString(), Map.Total.Liquido );
                setValor(enmMAPARESUMO.TOT_NAOTRIBUTADO.ToString(), Map.Total.NaoTributado);
                setValor(enmMAPARESUMO.TOT_SUBTRIBUTARIA.ToString(), Map.Total.SubsTributaria);
                // The sixteen totals TA through TP each get their own key, one for each lettered
                // member of Map.Total.
                setValor(enmMAPARESUMO.TOT_TA.ToString(), Map.Total.TA);
                setValor(enmMAPARESUMO.TOT_TB.ToString(), Map.Total.TB);
                setValor(enmMAPARESUMO.TOT_TC.ToString(), Map.Total.TC);
                setValor(enmMAPARESUMO.TOT_TD.ToString(), Map.Total.TD);
                setValor(enmMAPARESUMO.TOT_TE.ToString(), Map.Total.TE);
                setValor(enmMAPARESUMO.TOT_TF.ToString(), Map.Total.TF);
                setValor(enmMAPARESUMO.TOT_TG.ToString(), Map.Total.TG);
                setValor(enmMAPARESUMO.TOT_TH.ToString(), Map.Total.TH);
                setValor(enmMAPARESUMO.TOT_TI.ToString(), Map.Total.TI);
                setValor(enmMAPARESUMO.TOT_TJ.ToString(), Map.Total.TJ);
                setValor(enmMAPARESUMO.TOT_TK.ToString(), Map.Total.TK);
                setValor(enmMAPARESUMO.TOT_TL.ToString(), Map.Total.TL);
                setValor(enmMAPARESUMO.TOT_TM.ToString(), Map.Total.TM);
                setValor(enmMAPARESUMO.TOT_TN.ToString(), Map.Total.TN);
                setValor(enmMAPARESUMO.TOT_TO.ToString(), Map.Total.TO);
                setValor(enmMAPARESUMO.TOT_TP.ToString(), Map.Total.TP);
                setValor(enmMAPARESUMO.TOT_ACRESCIMO.ToString(), Map.Total.Acrescimo);
                setValor(enmMAPARESUMO.TOT_OPNF.ToString(), Map.Total.TotalOperNF);
                setValor(enmMAPARESUMO.TOT_ACRESCIMONF.ToString(), Map.Total.AcrescimoNF);
                setValor(enmMAPARESUMO.TOT_DESCONTONF.ToString(), Map.Total.DescontoNF);
                setValor(enmMAPARESUMO.TOT_CANCELAMENTONF.ToString(), Map.Total.CancelamentoNF);

                // As in SerializeVda, the result is SaveFile's result, and any exception above
                // becomes false.
                return PdvSerialize.SaveFile(Arquivo);
            }
            catch
            {
                return false;
            }
        }

        //Cancelamento
        public bool SerializeCnc(String Arquivo, clsCnc Cnc)
        {
            try
            {
                // The cancellation record is nine flat keys. Like the other writers, it clears the
                // shared store first and returns the SaveFile result, or false on any exception.
                PdvSerialize.Clear();
                setValor(enmCANCELAMENTO.COO.ToString(), Cnc.Coo);
                setValor(enmCANCELAMENTO.DTMOVTO.ToString(), Cnc.DtMovto);
                setValor(enmCANCELAMENTO.PDV.ToString(), Cnc.PDV);
                // Cnc.Tipo is stored under the TIPO_VENDA key, and DeserializaCnc reads it back
                // into Tipo with ToInt.
                setValor(enmCANCELAMENTO.TIPO_VENDA.ToString(), Cnc.Tipo);
                setValor(enmCANCELAMENTO.CODOPER.ToString(), Cnc.codOper);
                setValor(enmCANCELAMENTO.NOMEOPER.ToString(), Cnc.nomeOper);
                setValor(enmCANCELAMENTO.CHAVEACESSOCANC.ToString(), Cnc.ChaveAcessoCanc);
                setValor(enmCANCELAMENTO.ASSQRCODECANC.ToString(), Cnc.AssinaturaQrCodeCanc);
                setValor(enmCANCELAMENTO.DATAHORACANC.ToString(), Cnc.DataHoraCanc);

                return PdvSerialize.SaveFile(Arquivo);
            }
            catch
            {
                return false;
            }
        }
        //Fechamento
        public bool SerializeFec(String Arquivos, _FechamentoCaixa Fec)
        {
            try
            {
                PdvSerialize.Clear();
                // idPDV is stored under the PDV key. The reader maps that key back to idPDV.
                setValor(enmFECHAMENTO.PDV.ToString(), Fec.idPDV);
                setValor(enmFECHAMENTO.DTFECHAMENTO.ToString(), Fec.dtFechamento);
                setValor(enmFECHAMENTO.DTMOVTO.ToString(), Fec.dtMovto);
                setValor(enmFECHAMENTO.TOT_SUPRIMENTO.ToString(), Fec.TotalSuprimento);
                setValor(enmFECHAMENTO.TOT_ABERTURA.ToString(), Fec.TotalAbertura);
                setValor(enmFECHAMENTO.TOT_TROCO.ToString(), Fec.TotalTroco);
                setValor(enmFECHAMENTO.TOT_SANGRIA.ToString(), Fec.TotalSangria);
                setValor(enmFECHAMENTO.TOT_CONTRAVALE.ToString(), Fec.TotalContraVale);
                setValor(enmFECHAMENTO.TOT_DESCONTO.ToString(), Fec.TotalDesconto);
                setValor(enmFECHAMENTO.TOT_ACRESCIMO.ToString(), Fec.TotalAcrescimo);
                setValor(enmFECHAMENTO.TOT_CANCELADOS.ToString(), Fec.TotalCancelados);
                // NrCancelamentos goes through whichever overload its declared type selects.
                // DeserializaFec reads it with ConvertValue.ToDecimal.
                setValor(enmFECHAMENTO.NR_CANCELAMENTOS.ToString(), Fec.NrCancelamentos);
                setValor(enmFECHAMENTO.VLRINFORMADO.ToString(), Fec.VlrInfoOperador);
                setValor(enmFECHAMENTO.CODOPERADOR.ToString(), Fec.CodOperador);
                setValor(enmFECHAMENTO.TOTALCANCELAMENTOITEM.ToString(), Fec.TotalCancelamentoItem);
                setValor(enmFECHAMENTO.TOT_RECARGA.ToString(), Fec.TotalRecargaCelular);
                setValor(enmFECHAMENTO.TOT_BAIXATITULO.ToString(), Fec.TotalBaixaTitulos);

                // FORMA.COUNT is always written, even when Formas is empty, and in that case the
                // stored value is "0".
                setValor(enmTabs.FORMA.ToString() + ".COUNT", Fec.Formas.Count );
                for (int i = 0; i < Fec.Formas.Count; i++)
                {
                    string Campo = enmTabs.FORMA.ToString() + "[" + i + "].";
                    setValor(Campo + enmFECHAMENTOFORMA.CODFORMA.ToString(), Fec.Formas[i].CodForma);
                    setValor(Campo + enmFECHAMENTOFORMA.DESCRICAO.ToString(), Fec.Formas[i].Descricao );
                    setValor(Campo + enmFECHAMENTOFORMA.VLRFORMA.ToString(), Fec.Formas[i].VlrForma );
                    setValor(Campo + enmFECHAMENTOFORMA.VLRPAGO.ToString(), Fec.Formas[i].VlrPago );
                    setValor(Campo + enmFECHAMENTOFORMA.VLRINFORMADO.ToString(), Fec.Formas[i].VlrInformado );
                    setValor(Campo + enmFECHAMENTOFORMA.VLRTOTALVENDAFORMA.ToString(), Fec.Formas[i].VlrTotalVendaForma);
                    setValor(Campo + enmFECHAMENTOFORMA.VLRTOTALRECARGAFORMA.ToString(), Fec.Formas[i].VlrTotalRecargaForma);
                    setValor(Campo + enmFECHAMENTOFORMA.VLRSANGRIAFORMA.ToString(), Fec.Formas[i].VlrSangria );
                    setValor(Campo + enmFECHAMENTOFORMA.VLRSUPRIMENTOFORMA.ToString(), Fec.Formas[i].VlrSuprimento);
                }

                // The item block, including ITEM.COUNT, is written only when ItensFechamento has
                // entries, unlike the payment block. For an empty list no ITEM keys exist, and
                // DeserializaFec then takes its item count from ConvertValue.ToInt on a key that
                // was never written.
                if (Fec.ItensFechamento.Count > 0)
                {

                    setValor(enmTabs.ITEM.ToString() + ".COUNT", Fec.ItensFechamento.Count);
                    for (int i = 0; i < Fec.ItensFechamento.Count; i++)
                    {
                        string Campo = enmTabs.ITEM.ToString() + "[" + i + "].";
                        // Each closing item stores four values under the ITEM[i]. prefix, with
                        // enmFECHAMENTOITEM member names: type, reference id, quantity sold and
                        // quantity entered.
                        setValor(Campo + enmFECHAMENTOITEM.TIPOFECHAMENTO.ToString(), Fec.ItensFechamento[i].Tipo );
                        setValor(Campo + enmFECHAMENTOITEM.IDREF.ToString(), Fec.ItensFechamento[i].IDRef );
                        setValor(Campo + enmFECHAMENTOITEM.QTDEVENDIDO.ToString(), Fec.ItensFechamento[i].QtdVendido );
                        setValor(Campo + enmFECHAMENTOITEM.QTDEINFORMADO.ToString(), Fec.ItensFechamento[i].QtdInformado);
                    }
                }

                // The result is SaveFile's result; any exception above becomes false.
                return PdvSerialize.SaveFile(Arquivos);
            }
            catch
            {
                return false;
            }
        }

        #endregion ================ Serializacoes ================ 

        #region  ================ Deserializacoes ================ 
        
        //Venda
        public bool DeserializeVda(ref _VendaPDV Vda, String Arquivo)
        {
            // Start is called before LoadFile, so it has already run on Vda even when the load
            // fails and the method returns false.
            Vda.Start();
            // There is no try/catch here, unlike the Serialize methods, so an exception thrown
            // while loading or converting reaches the caller instead of becoming false. After a
            // successful load every value is fetched by key, so the order of these reads does not
            // have to match the order of the writes.
            if (!PdvSerialize.LoadFile(Arquivo)) return false;
            
            // CNPJ, CPF, RazaoSocial and nomeOper are taken straight from getValue. The other
            // fields go through the ConvertValue method that matches the target's type. CANCELADO
            // expects the S/N letters written by setValor(bool).
            Vda.Cancelado = ConvertValue.ToBool(PdvSerialize.getValue(enmVDAPDV.CANCELADO.ToString()));
            Vda.InfoVenda.DadosCliente.CNPJ = PdvSerialize.getValue(enmVDAPDV.CLI_CNPJ.ToString());
            Vda.InfoVenda.DadosCliente.CPF = PdvSerialize.getValue(enmVDAPDV.CLI_CPF.ToString());
            Vda.InfoVenda.DadosCliente.RazaoSocial = PdvSerialize.getValue(enmVDAPDV.CLI_NOME.ToString());
            Vda.InfoVenda.DadosCliente.CodCli = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODCLIENTE.ToString()));
            Vda.InfoVenda.CodComanda = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODCOMANDA.ToString()));
            Vda.InfoVenda.ModeloDoc = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.MODELODOC.ToString()));
            Vda.InfoVenda.ChaveAcesso = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.CHAVEACESSO.ToString()));
            Vda.InfoVenda.AssinaturaQrCode = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.ASSQRCODE.ToString()));
            Vda.InfoCaixa.Serie = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.SERIE.ToString()));
            Vda.InfoVenda.Ambiente = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.AMBIENTE.ToString()));
            Vda.InfoVenda.DataHoraAutorizacao = ConvertValue.ToDateTime(PdvSerialize.getValue(enmVDAPDV.DATAHORAAUTORIZACAO.ToString()));
            Vda.InfoVenda.ProtocoloAutorizacao = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.PROTOCOLOAUTORIZACAO.ToString()));
            Vda.InfoVenda.DadosCliente.Endereco = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.ENDERECOCLIENTE.ToString()));
            Vda.InfoCaixa.CodLoja = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODLOJA.ToString()));
            Vda.InfoCaixa.CodMovimento = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODMOVIMENTO.ToString()));
            Vda.InfoCaixa.CodOper = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODOPERADOR.ToString()));
            Vda.InfoCaixa.nomeOper = PdvSerialize.getValue(enmVDAPDV.NOMEOPERADOR.ToString());
            Vda.InfoCaixa.PDV = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.CODPDV.ToString()));


            List<Pedido> codPedidos = new List<Pedido>();
            // Each ';'-separated piece becomes one Pedido holding only CodPedido, with no Status.
            // An absent or empty stored value yields no Pedido at all.
            List<string> pedidos = new List<string>((PdvSerialize.getValue(enmVDAPDV.CODPEDIDO.ToString()) ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
            // "10;12" gives two Pedido objects, with CodPedido 10 and 12, each code passing
            // through ConvertValue.ToInt.
            pedidos.ForEach(p => codPedidos.Add(new Pedido { CodPedido = ConvertValue.ToInt(p) }));
            // A new list is assigned to InfoVenda.CodPedidos, so the orders read here replace the
            // previous list instead of being added to it.
            Vda.InfoVenda.CodPedidos = new List<Pedido>(codPedidos);

            Vda.InfoCaixa.Coo = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.COO.ToString()));
            Vda.InfoVenda.PercDescComissao = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.DESC_COMISSAO.ToString()));
            Vda.InfoCaixa.DtHrAtual = ConvertValue.ToDateTime(PdvSerialize.getValue(enmVDAPDV.DTEMISSAO.ToString()));
            Vda.InfoCaixa.DtMovto = ConvertValue.ToDateTime(PdvSerialize.getValue(enmVDAPDV.DTMOVTO.ToString()));
            Vda.InfoVenda.TipoVda = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.TIPO_VENDA.ToString()));
            Vda.Valores.TotalAcrescimo = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRACRES.ToString()));
            Vda.Valores.Compra = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRCOMPRA.ToString()));
            Vda.Valores.TotalDesconto = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRDESC.ToString()));
            Vda.Valores.Pago = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRPAGO.ToString()));
            Vda.Valores.Pagar = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRTOTAL.ToString()));
            Vda.Valores.Troco = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.VLRTROCO.ToString()));
            // ValorTotalPontosProdutos is read back with ConvertValue.ToInt.
            Vda.Valores.ValorTotalPontosProdutos = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.VLRTOTALPONTOS.ToString()));
            Vda.InfoCaixa.ModeloEcf = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.MODELOECF.ToString()));
            Vda.InfoCaixa.NumeroSerieEcf = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.NUMSERIEECF.ToString()));
            Vda.InfoVenda.IDPDV = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.IDPDV_FEC_COMANDA.ToString()));
            // Id_Externo is restored here and TipoVda above. A later SerializeVda of this object
            // therefore applies the same CNPJ/CPF blanking rule.
            Vda.InfoVenda.Id_Externo = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.ID_EXTERNO.ToString()));
            Vda.Regime_Tributacao_Empresa = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.REGIME_TRIBUTACAO.ToString()));
            Vda.Regime_Incidencia_Empresa = ConvertValue.ToString(PdvSerialize.getValue(enmVDAPDV.REGIME_INCIDENCIA.ToString()));
            Vda.AliqImpCFSN_Empresa = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.ALIQIMPCFSN.ToString()));
            Vda.InfoVenda.LastUpdateSql = ConvertValue.ToInt(PdvSerialize.getValue(enmVDAPDV.LASTUPDATESQL.ToString()));
            
            Vda.Valores.TotalImposto.vlrTotal       = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.TOTIMPOSTOCF.ToString()));
            Vda.Valores.TotalImposto.vlrFederal     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.TOTIMPOSTOFED.ToString()));
            Vda.Valores.TotalImposto.vlrEstadual    = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.TOTIMPOSTOEST.ToString()));
            Vda.Valores.TotalImposto.vlrMunicipal   = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.TOTIMPOSTOMUN.ToString()));
            Vda.Valores.TotalImposto.percTotal      = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.PERCIMPOSTOCF.ToString()));
            Vda.Valores.TotalImposto.percFederal    = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.PERCIMPOSTOFED.ToString()));
            Vda.Valores.TotalImposto.percEstadual   = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.PERCIMPOSTOEST.ToString()));
            Vda.Valores.TotalImposto.percMunicipal  = ConvertValue.ToDecimal(PdvSerialize.getValue(enmVDAPDV.PERCIMPOSTOMUN.ToString()));

            #region ITEM
            // The item list is cleared before the loop, so the result holds the entries read from
            // the file and none of the items the object had before. If ITEM.COUNT converts to zero
            // or less, the loop does not run.
            Vda.ItensCupom.Clear();
            int Count = ConvertValue.ToInt(PdvSerialize.getValue(enmTabs.ITEM.ToString() + ".COUNT"));
            for (int i = 0; i < Count; i++)
            {
                // A new Prod is made for each index and filled from the ITEM[i]. keys. Comissao,
                // Desconto, Acrescimo, TotalImposto and ICMS are assigned through, so each must be
                // non-null after new Prod(), otherwise the assignment throws.
                Prod prod = new Prod();
                string Campo = enmTabs.ITEM.ToString() + "[" + i + "].";
                // CANCELADO is negated back into Ativo, undoing the negation applied when the item
                // was written.
                prod.Ativo = !ConvertValue.ToBool(PdvSerialize.getValue(Campo + enmITEM.CANCELADO.ToString()));
                prod.CodBarra = PdvSerialize.getValue(Campo + enmITEM.CODBARRA.ToString());
                prod.CodVendedor = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CODVENDEDOR.ToString()));
                prod.DtHrAtual = ConvertValue.ToDateTime(PdvSerialize.getValue(Campo + enmITEM.DTEMISSAO.ToString()));
                prod.Comissao.Percent = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERC_COMISSAO.ToString()));
                prod.Qtde = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.QTDE.ToString()));
                prod.VlrTotal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.VLRTOTAL.ToString()));
                prod.VlrVenda = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.VLRVENDA.ToString()));
                prod.Importado = ConvertValue.ToBool(PdvSerialize.getValue(Campo + enmITEM.IMPORTADO.ToString()));
                prod.CodBarraEmbalagem = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.CODBARRA_EMBALAGEM.ToString()));
                prod.NrSerie = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.NRSERIE.ToString()));
                prod.Receita = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.NRRECEITA.ToString()));
                prod.CODPROD = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CODPROD.ToString()));
                prod.CODTIPOPRODUTO = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CODTIPOPRODUTO.ToString()));
                prod.CSTCOFINS = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CSTCOFINS.ToString()));
                prod.CSTPIS = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CSTPIS.ToString()));
                prod.EX_IPI = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.EX_IPI.ToString()));
                prod.PERCCOFINS = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCCOFINS.ToString()));
                prod.PERCPIS = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCPIS.ToString()));
                prod.IdNaturezaReceitaCOFINS = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.NAT_RECEITA_COFINS.ToString()));
                prod.IdNaturezaReceitaPIS = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.NAT_RECEITA_PIS.ToString()));
                prod.Unidade = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.UNIDADE.ToString()));
                prod.idRef = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.IDREF.ToString()));
                // Descricao and DescricaoPDV are both filled from the single DESCRICAO key, which
                // the writer fills from DescricaoPDV. Convert.ToString on a string returns it
                // unchanged.
                prod.Descricao = Convert.ToString(PdvSerialize.getValue(Campo + enmITEM.DESCRICAO.ToString()));
                prod.DescricaoPDV = Convert.ToString(PdvSerialize.getValue(Campo + enmITEM.DESCRICAO.ToString()));
                // The CSTICMS and ORIGEM keys are built by implicit enum-to-string conversion,
                // which gives the same names the writer used.
                prod.SitTrib = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.CSTICMS));
                prod.Origem = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.ORIGEM));
                prod.CodCFOP = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmITEM.CODCFOP.ToString()));
                prod.Desconto.Value = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.VLRDESC.ToString()));
                prod.Acrescimo.Value = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.VLRACRES.ToString()));
                prod.TotalImposto.vlrTotal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.TOTIMPOSTO.ToString()));
                prod.TotalImposto.vlrFederal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.TOTIMPOSTOFED.ToString()));
                prod.TotalImposto.vlrEstadual = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.TOTIMPOSTOEST.ToString()));
                prod.TotalImposto.vlrMunicipal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.TOTIMPOSTOMUN.ToString()));
                prod.TotalImposto.percTotal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCIBPT.ToString()));
                prod.TotalImposto.percFederal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCIBPTFED.ToString()));
                prod.TotalImposto.percEstadual = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCIBPTEST.ToString()));
                prod.TotalImposto.percMunicipal = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCIBPTMUN.ToString()));
                prod.Ncm = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.NCM.ToString()));
                prod.PERCPISENTRADA = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCPIS_ENTRADA.ToString()));
                prod.PERCCOFINSENTRADA = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCCOFINS_ENTRADA.ToString()));
                prod.ICMS.Percent = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmITEM.PERCICMS.ToString()));
                prod.Aliquota = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmITEM.DESCRALIQ.ToString()));
                Vda.ItensCupom.Add(prod);
            }
            #endregion
            #region Pgtos
            // The payment list is cleared and Count is reused with the value of FORMA.COUNT, in
            // the same count-then-index pattern as the items.
            Vda.FormasList.Clear();
            Count = ConvertValue.ToInt(PdvSerialize.getValue(enmTabs.FORMA.ToString() + ".COUNT"));
            for (int i = 0; i < Count; i++)
            {
                _FormaPGTO Pgto = new _FormaPGTO();
                string Campo = enmTabs.FORMA.ToString() + "[" + i + "].";
                Pgto.IDAdministradora = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFORMA.CODADMINISTRADORA.ToString()));
                Pgto.IDCondicao = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFORMA.CODCONDICAO.ToString()));
                Pgto.CodForma = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFORMA.CODFORMA.ToString()));
                Pgto.PercAcrescimo = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFORMA.PERC_ACRESCIMO.ToString()));
                Pgto.TaxaForma = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFORMA.TAXA.ToString()));
                Pgto.ValorForma = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFORMA.VALOR.ToString()));
                // EscrituraEFDICMS comes back as it was stored, so a value that was empty when
                // saved now reads "N".
                Pgto.EscrituraEFDICMS = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmFORMA.ESCRITURA_EFD_ICMS));

                // A new _DadosTEF is created for every payment. valor_total is the only TEF member
                // read as a decimal; the others are read as strings.
                Pgto.dadosTEF = new _DadosTEF();
                Pgto.dadosTEF.bin_cartao = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.BIN_CARTAO.ToString()));
                Pgto.dadosTEF.cod_autorizacao = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.COD_AUTORIZACAO.ToString()));
                Pgto.dadosTEF.cod_rede_autorizadora = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.COD_REDE_AUTORIZADORA.ToString()));
                Pgto.dadosTEF.cod_transacao = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.COD_TRANSACAO.ToString())); 
                Pgto.dadosTEF.comando = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.COMANDO.ToString())); 
                Pgto.dadosTEF.dh_transacao_comprovante = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.DH_TRANSACAO_COMPROVANTE.ToString()));
                Pgto.dadosTEF.finalizacao = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.FINALIZACAO.ToString()));
                Pgto.dadosTEF.identificacao = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.IDENTIFICACAO.ToString())); 
                Pgto.dadosTEF.mensagem_operador = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.MENSAGEM_OPERADOR.ToString()));
                Pgto.dadosTEF.nome_produto = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.NOME_PRODUTO.ToString()));   
                Pgto.dadosTEF.nsu = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.NSU.ToString()));
                Pgto.dadosTEF.qtde_parcelas = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.QTDE_PARCELAS.ToString()));
                Pgto.dadosTEF.tipo_parcelamento = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmDADOSTEF.TIPO_PARCELAMENTO.ToString()));
                Pgto.dadosTEF.valor_total = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmDADOSTEF.VALOR_TOTAL.ToString()));

                Vda.FormasList.Add(Pgto);
            }
            #endregion
            #region Financ
            // The financial list is cleared and refilled from FINANCEIRO.COUNT entries. Agencia is
            // taken as raw text, while Banco and the codes go through ToInt.
            Vda.FinancList.Clear();
            Count = ConvertValue.ToInt(PdvSerialize.getValue(enmTabs.FINANCEIRO.ToString() + ".COUNT"));
            for (int i = 0; i < Count; i++)
            {
                _Financeiro financ = new _Financeiro();
                string Campo = enmTabs.FINANCEIRO.ToString() + "[" + i + "].";
                financ.Aberto = ConvertValue.ToBool(PdvSerialize.getValue(Campo + enmFINANCEIRO.ABERTO.ToString()));
                financ.Agencia = PdvSerialize.getValue(Campo + enmFINANCEIRO.AGENCIA.ToString());
                financ.Banco = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFINANCEIRO.BANCO.ToString()));
                financ.IDAdministradora = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFINANCEIRO.CODADMINISTRADORA.ToString()));
                financ.CodFormaPgto = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFINANCEIRO.CODFORMAPGTO.ToString()));
                financ.CodForn = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFINANCEIRO.CODFORNECEDOR.ToString()));
                financ.CodOperacao = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFINANCEIRO.CODOPERACAO.ToString()));
                financ.DtVenc = ConvertValue.ToDateTime(PdvSerialize.getValue(Campo + enmFINANCEIRO.DTVENCIMENTO.ToString()));
                financ.NrCheque = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmFINANCEIRO.NRCHEQUE.ToString()));
                financ.CtCorrente = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmFINANCEIRO.CTACORRENTE.ToString()));
                // Only an exact "C" gives Credito, matching the letter the writer produces. Any
                // other stored text, or none at all, becomes Debito.
                financ.TipoTrans = (PdvSerialize.getValue(Campo + enmFINANCEIRO.TIPO_TRANSACAO.ToString()) == "C") ? _Financeiro._TipoTrans.Credito : _Financeiro._TipoTrans.Debito;
                financ.VlrTit = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFINANCEIRO.VLRTITULO.ToString()));
                    Vda.FinancList.Add(financ);
            }
            #endregion
            //Observacao
            Vda.Observacoes.Observacao = ConvertValue.ToString( PdvSerialize.getValue(enmVDAOBSERVACAO.OBSERVACAO.ToString()));
            
            // Once the file has loaded, the method returns true whatever the conversions produced
            // for keys that were missing or malformed.
            return true;
        }
        //Mapa
        public bool DeserializaMap(ref MapaResumo Map, String Arquivo)
        {
            // Map is not reset first. If the load fails, the method returns false before touching
            // Map, so Map stays as it was passed in; otherwise every field below is overwritten.
            if (!PdvSerialize.LoadFile(Arquivo)) return false;

            // The reads follow a different order from SerializeMap, which is harmless because each
            // value is looked up by its key name.
            Map.CoCancelFiscal = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.CANCEL_FISCAL.ToString()));
            Map.CoFinal = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.COO_FINAL.ToString()));
            Map.CoInicial = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.COO_INICIAL.ToString()));
            Map.CoReinicio = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.REINICIO.ToString()));
            Map.Data = ConvertValue.ToDateTime(PdvSerialize.getValue(enmMAPARESUMO.DTMAPA.ToString()));
            Map.GTInicial = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.GTINICIAL.ToString()));
            Map.GTTotal = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.GTTOTAL.ToString()));
            Map.NrECF = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.NRECF.ToString()));
            Map.NrReducoes = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.NRREDUCOES.ToString()));
            Map.PDV = ConvertValue.ToInt(PdvSerialize.getValue(enmMAPARESUMO.PDV.ToString()));
            Map.Total.Bruto = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_BRUTO.ToString()));
            Map.Total.Cancelamento = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_CANCELAMENTO.ToString()));
            Map.Total.Desconto = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_DESCONTO.ToString()));
            Map.Total.Isento = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_ISENTO.ToString()));
            Map.Total.Liquido = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_LIQUIDO.ToString()));
            Map.Total.NaoTributado = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_NAOTRIBUTADO.ToString()));
            Map.Total.SubsTributaria = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_SUBTRIBUTARIA.ToString()));
            Map.Total.TA = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TA.ToString()));
            Map.Total.TB = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TB.ToString()));
            Map.Total.TC = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TC.ToString()));
            Map.Total.TD = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TD.ToString()));
            Map.Total.TE = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TE.ToString()));
            Map.Total.TF = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TF.ToString()));
            Map.Total.TG = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TG.ToString()));
            Map.Total.TH = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TH.ToString()));
            Map.Total.TI = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TI.ToString()));
            Map.Total.TJ = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TJ.ToString()));
            Map.Total.TK = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TK.ToString()));
            Map.Total.TL = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TL.ToString()));
            Map.Total.TM = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TM.ToString()));
            Map.Total.TN = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TN.ToString()));
            Map.Total.TO = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TO.ToString()));
            Map.Total.TP = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_TP.ToString()));
            Map.Total.Acrescimo = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_ACRESCIMO.ToString()));
            Map.Total.TotalOperNF = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_OPNF.ToString()));
            Map.Total.AcrescimoNF = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_ACRESCIMONF.ToString()));
            Map.Total.DescontoNF = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_DESCONTONF.ToString()));
            Map.Total.CancelamentoNF = ConvertValue.ToDecimal(PdvSerialize.getValue(enmMAPARESUMO.TOT_CANCELAMENTONF.ToString()));


            return true;
        }
        //Cancelamento
        public bool DeserializaCnc(ref clsCnc Cnc, String Arquivo)
        {
            // As with the map, a failed load returns false before any field of Cnc is changed.
            // nomeOper is taken as raw text, and the other fields are converted to the target
            // types.
            if (!PdvSerialize.LoadFile(Arquivo)) return false;
            Cnc.Coo = ConvertValue.ToInt(PdvSerialize.getValue(enmCANCELAMENTO.COO.ToString()));
            Cnc.DtMovto = ConvertValue.ToDateTime(PdvSerialize.getValue(enmCANCELAMENTO.DTMOVTO.ToString()));
            Cnc.PDV = ConvertValue.ToInt(PdvSerialize.getValue(enmCANCELAMENTO.PDV.ToString()));
            Cnc.Tipo = ConvertValue.ToInt(PdvSerialize.getValue(enmCANCELAMENTO.TIPO_VENDA.ToString()));
            Cnc.codOper = ConvertValue.ToInt(PdvSerialize.getValue(enmCANCELAMENTO.CODOPER.ToString()));
            Cnc.nomeOper = PdvSerialize.getValue(enmCANCELAMENTO.NOMEOPER.ToString());
            Cnc.ChaveAcessoCanc = ConvertValue.ToString(PdvSerialize.getValue(enmCANCELAMENTO.CHAVEACESSOCANC.ToString()));
            Cnc.AssinaturaQrCodeCanc = ConvertValue.ToString(PdvSerialize.getValue(enmCANCELAMENTO.ASSQRCODECANC.ToString()));
            Cnc.DataHoraCanc = ConvertValue.ToDateTime(PdvSerialize.getValue(enmCANCELAMENTO.DATAHORACANC.ToString()));

            return true;
        }
        //Fechamento de caixa
        public bool DeserializaFec(ref _FechamentoCaixa Fec, String Arquivo)
        {
            // A failed load returns false before Fec is touched. Otherwise the scalar totals below
            // are each overwritten from their keys.
            if (!PdvSerialize.LoadFile(Arquivo)) return false;
            
            Fec.CodOperador         = ConvertValue.ToInt(PdvSerialize.getValue(enmFECHAMENTO.CODOPERADOR.ToString()));
            Fec.dtFechamento        = ConvertValue.ToDateTime(PdvSerialize.getValue(enmFECHAMENTO.DTFECHAMENTO.ToString()));
            Fec.dtMovto             = ConvertValue.ToDateTime(PdvSerialize.getValue(enmFECHAMENTO.DTMOVTO.ToString()));
            Fec.idPDV               = ConvertValue.ToInt(PdvSerialize.getValue(enmFECHAMENTO.PDV.ToString()));
            Fec.NrCancelamentos     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.NR_CANCELAMENTOS.ToString()));
            Fec.TotalAbertura       = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_ABERTURA.ToString()));
            Fec.TotalAcrescimo      = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_ACRESCIMO.ToString()));
            Fec.TotalTroco          = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_TROCO.ToString()));
            Fec.TotalCancelados     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_CANCELADOS.ToString()));
            Fec.TotalContraVale     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_CONTRAVALE.ToString()));
            Fec.TotalDesconto       = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_DESCONTO.ToString()));
            Fec.TotalSangria        = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_SANGRIA.ToString()));
            Fec.TotalSuprimento     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_SUPRIMENTO.ToString()));
            Fec.VlrInfoOperador     = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.VLRINFORMADO.ToString()));
            Fec.TotalCancelamentoItem = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOTALCANCELAMENTOITEM.ToString()));
            Fec.TotalRecargaCelular = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_RECARGA.ToString()));
            Fec.TotalBaixaTitulos   = ConvertValue.ToDecimal(PdvSerialize.getValue(enmFECHAMENTO.TOT_BAIXATITULO.ToString()));
            
            // Formas is cleared so the payments read from the file replace the previous ones. The
            // count comes from FORMA.COUNT, which SerializeFec always writes.
            Fec.Formas.Clear();
            int Count = ConvertValue.ToInt(PdvSerialize.getValue(enmTabs.FORMA.ToString() + ".COUNT"));
            for (int i = 0; i < Count; i++)
            {
                string Campo = enmTabs.FORMA.ToString() + "[" + i + "].";
                _FormasFechamento Pgto = new _FormasFechamento();
                Pgto.CodForma           = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.CODFORMA.ToString()));
                // Descricao is taken from getValue as raw text; the amounts are read with
                // ToDecimal.
                Pgto.Descricao          = PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.DESCRICAO.ToString());
                Pgto.VlrForma           = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRFORMA.ToString()));
                Pgto.VlrPago            = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRPAGO.ToString()));
                Pgto.VlrInformado       = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRINFORMADO.ToString()));
                Pgto.VlrTotalVendaForma = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRTOTALVENDAFORMA.ToString()));
                Pgto.VlrTotalRecargaForma = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRTOTALRECARGAFORMA.ToString()));
                Pgto.VlrSangria         = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRSANGRIAFORMA.ToString()));
                Pgto.VlrSuprimento      = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOFORMA.VLRSUPRIMENTOFORMA.ToString()));
                Fec.Formas.Add(Pgto);
            }

            // Count is reused for the item loop. It reads the ITEM[i]. keys from the second block
            // of SerializeFec: TIPOFECHAMENTO as text, IDREF as an int, and both quantities as
            // decimals.
            Count = ConvertValue.ToInt(PdvSerialize.getValue(enmTabs.ITEM.ToString() + ".COUNT"));
            for (int i = 0; i < Count; i++)
            {
                string Campo = enmTabs.ITEM.ToString() + "[" + i + "].";
                _ItemFechamentoCaixa Item = new _ItemFechamentoCaixa();
                Item.Tipo               = ConvertValue.ToString(PdvSerialize.getValue(Campo + enmFECHAMENTOITEM.TIPOFECHAMENTO.ToString()));
                Item.IDRef              = ConvertValue.ToInt(PdvSerialize.getValue(Campo + enmFECHAMENTOITEM.IDREF.ToString()));
                Item.QtdInformado       = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOITEM.QTDEINFORMADO.ToString()));
                Item.QtdVendido         = ConvertValue.ToDecimal(PdvSerialize.getValue(Campo + enmFECHAMENTOITEM.QTDEVENDIDO.ToString()));

                Fec.ItensFechamento.Add(Item);
            }
            
            // Once the load has succeeded, the result is always true; a failed LoadFile is the
            // only way this method returns false.
            return true;
        }
        #endregion ================ Deserializacoes ================ 
    }
}
