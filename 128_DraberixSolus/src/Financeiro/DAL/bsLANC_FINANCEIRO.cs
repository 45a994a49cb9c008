using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draberix.Sql_Assistant;
using Draberix.Database;
using Draberix.Class;
using System.Windows.Forms;

using System.Data.SqlClient;
using Draberix.Solus.Financeiro.ML;
using Draberix.Solus.Financeiro.DO;
using Draberix.Models;
using Draberix.Solus.Financeiro.UI;
using Draberix.Serialization;


namespace Draberix.Solus.Financeiro.DAL
{
    public class bsLANC_FINANCEIRO: mdlCrud
    {
        /// <summary>
        /// Estrutura com as informações mínima para se iniciar a tela de lançamento financeiro.
        /// </summary>
        private ralmefenInicialLancaFinanceiro _stInicial;

        /// <summary>
        /// Model do lançamento.
        /// </summary>
        private LANC_FINANCEIRO _Tab = new LANC_FINANCEIRO();

        /// <summary>
        /// Bussiness Class de rateios.
        /// </summary>
        private bsLANC_RATEIOS _bsLancFinRateios;

        /// <summary>
        /// Bussiness Class dos cheques.
        /// </summary>
        private bsLANC_CHQS _bsLancCheques;

        /// <summary>
        /// Bussiness Class das contas. 
        /// </summary>
        private bsLANC_CONTAS _bsLancContas;

        /// <summary>
        /// Variável que identifica se o lançamento sendo feito é uma devolução ou mão. Utilizado no calculo da taxa que altera o crédito do cliente.
        /// </summary>
        bool isDevolucao = false;

        /// <summary>
        /// Variável para armazenar o id gerado pelo banco de dados quando gerarPlanoContas é true.
        /// </summary>
        int idLancFin;

        /// <summary>
        /// Variável que armazena o número da parcela que está sendo calculada.
        /// </summary>
        int nrSequenciaParcela;

        /// <summary>
        /// Variável que guarda o tipo de conexão que o sistema deve buscar os dados dos itens da condição de pagamento. Solus PDV para ir contra o banco de dados
        /// local, pois os dados de condição de pagamento são desconsiderados no servidor (servidor mostra os dados baseado na condição financeira), Solus Server/ERP
        /// para ir contra o banco de dados do servidor.
        /// </summary>
        public enmTipoPesquisaFinanceiro tipoPesquisaBanco;

        /// <summary>
        /// Para salvar os campos sempre no mesmo banco de dados, seja ele em PDV ou Server, usar esse código SQL.
        /// </summary>
        public string selectPesquisaCondicaoPDV = " SELECT C.DESCRICAO, A.CODCONDPGTO AS CODCOND, C.QTDEPARC AS QTDPARC, A.DESC_COMISSAO, F.VLRTAXA AS TAXA, A.PERACRESC AS ACRESCIMO, A.PERDESC AS DESCONTO " +
            "FROM CAD_CONDFORMA A INNER JOIN CAD_CONDPGTO C ON C.CODCONDPGTO = A.CODCONDPGTO  INNER JOIN CAD_FORMAPGTO F ON A.CODFORMAPGTO = F.CODFORMAPGTO ";

        /// <summary>
        /// Para salvar os campos sempre no mesmo banco de dados, seja ele em PDV ou Server, usar esse código SQL.
        /// </summary>
        public string selectPesquisaCondicaoServidor = " SELECT C.DESCRICAO, A.CODCOND, C.QTDPARC, A.DESC_COMISSAO, F.VLRTAXA AS TAXA, A.PERACRESC AS ACRESCIMO, A.PERDESC AS DESCONTO " +
            "FROM CDCONDFORMA A INNER JOIN CDCONDPGTO C ON C.CODCOND = A.CODCOND  INNER JOIN CDFORMAPGTO F ON A.CODFORMA = F.CODFORMA ";

        /// <summary>
        /// Ordem da pesquisa.
        /// </summary>
        public string ordemPesquisaCondicaoPDV = " ORDER BY C.QTDEPARC, C.VENC1, C.VENC2, C.VENC3, C.VENC4, C.VENC5, C.VENC6,  C.VENC7, C.VENC8, C.VENC9, C.VENC10, C.VENC11, C.VENC12, C.DESCRICAO";

        /// <summary>
        /// Ordem da pesquisa.
        /// </summary>
        public string ordemPesquisaCondicaoServidor = " ORDER BY C.QTDPARC, C.VENC1, C.VENC2, C.VENC3, C.VENC4, C.VENC5, C.VENC6,  C.VENC7, C.VENC8, C.VENC9, C.VENC10, C.VENC11, C.VENC12, C.DESCRICAO";

        /// <summary>
        /// Armazena os erros ocorridos durante o lançamento de crédito.
        /// </summary>
        DO.enmTipoErro _msgErro = enmTipoErro.NENHUM;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="tipoPesquisaBanco">
        /// Tipo de banco a pesquisar os dados baseado nos parametros de condição de pagamento.
        /// </param>
        public bsLANC_FINANCEIRO(DatabaseConnection adb, SqlAssistant asa, enmTipoPesquisaFinanceiro tipoPesquisaBanco) : base(adb, asa)
        {
            BsLancFinRateios = new bsLANC_RATEIOS(adb, asa);
            BsLancCheques = new bsLANC_CHQS(adb, asa);
            BsLancContas = new bsLANC_CONTAS(adb, asa);

            // The shared Global.Dados connection is set only the first time. Later instances built
            // with another connection still query through the first one.
            if (Global.Dados.dbu == null)
            {
                Global.Dados.dbu = new dbUtils(adb);
                Global.Dados.db = adb;
                Global.Dados.sa = asa;
            }

            this.tipoPesquisaBanco = tipoPesquisaBanco;
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="tipoPesquisaBanco">
        /// Tipo de banco a pesquisar os dados baseado nos parametros de condição de pagamento.
        /// </param>
        public bsLANC_FINANCEIRO(DatabaseConnection adb, SqlAssistant asa, dbUtils dbu, enmTipoPesquisaFinanceiro tipoPesquisaBanco) : base(adb, asa)
        {
            BsLancFinRateios = new bsLANC_RATEIOS(adb, asa);
            BsLancCheques = new bsLANC_CHQS(adb, asa);
            BsLancContas = new bsLANC_CONTAS(adb, asa);

            // This overload always replaces the shared connection with the one given. The null
            // check below only applies when dbu is null.
            Global.Dados.dbu = dbu;
            Global.Dados.db = adb;
            Global.Dados.sa = asa;

            if (Global.Dados.dbu == null)
            {
                Global.Dados.dbu = new dbUtils(adb);
                Global.Dados.db = adb;
                Global.Dados.sa = asa;
            }

            this.tipoPesquisaBanco = tipoPesquisaBanco;
        }

        #region Atributos

        /// <summary>
        /// Model do lançamento.
        /// </summary>
        internal LANC_FINANCEIRO Tab
        {
            get { return _Tab; }
            set { _Tab = value; }
        }

        /// <summary>
        /// distribua os valores dos rateios dos lançamentos.
        /// </summary>
        internal bsLANC_RATEIOS BsLancFinRateios
        {
            get { return _bsLancFinRateios; }
            set { _bsLancFinRateios = value; }
        }

        /// <summary>
        /// Bussiness Class dos cheques.
        /// </summary>
        internal bsLANC_CHQS BsLancCheques
        {
            get { return _bsLancCheques; }
            set { _bsLancCheques = value; }
        }

        /// <summary>
        /// Armazena os erros ocorridos durante o lançamento de crédito.
        /// </summary>
        public enmTipoErro MsgErro
        {
            get { return _msgErro; }
            set { _msgErro = value; }
        }

        /// <summary>
        /// Bussiness Class das contas. 
        /// </summary>
        public bsLANC_CONTAS BsLancContas
        {
            get { return _bsLancContas; }
            set { _bsLancContas = value; }
        }
        #endregion

        #region Métodos

        /// <summary>
        /// Métodos sobrescrito da classe mdlcrud.
        /// </summary>
        /// <param name="ID">id do lançamento.</param>
        public override void Open(int ID)
        {
            try
            {
                // Only the first row is read. An empty result leaves Tab unchanged and does not
                // report it.
                System.Data.DataSet ds = db.AsDataset(" Select * from LANC_FIN where IDLANCFIN = " + ID);
                if (ds.Tables.Count != 0)
                {
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        _Tab.IDLANCFIN = ConvertValue.ToInt("IDLANCFIN", ds);
                        _Tab.IDREF = ConvertValue.ToInt("IDREF", ds);
                        _Tab.IDLANCTELAS = ConvertValue.ToString("IDLANCTELAS", ds);
                        _Tab.IDLANCPREVISOES = ConvertValue.ToInt("IDLANCPREVISOES", ds);
                        _Tab.IDLANCCONTAS = ConvertValue.ToInt("IDLANCCONTAS", ds);
                        _Tab.CODLOJA = ConvertValue.ToInt("CODLOJA", ds);
                        _Tab.CODFORN = ConvertValue.ToInt("CODFORN", ds);
                        _Tab.CODVENDEDOR = ConvertValue.ToInt("CODVENDEDOR", ds);
                        _Tab.CODCLI = ConvertValue.ToInt("CODCLI", ds);
                        _Tab.CODOPERACAO = ConvertValue.ToInt("CODOPERACAO", ds);
                        _Tab.CODFORMA = ConvertValue.ToInt("CODFORMA", ds);
                        _Tab.NRSEQPARC = ConvertValue.ToInt("NRSEQPARC", ds);
                        _Tab.NRTITULO = ConvertValue.ToString("NRTITULO", ds);
                        _Tab.HISTORICO = ConvertValue.ToString("HISTORICO", ds);
                        _Tab.TIPOTRANS = ConvertValue.ToString("TIPOTRANS", ds);
                        _Tab.STATUS = ConvertValue.ToString("STATUS", ds);
                        _Tab.DTENTRADA = ConvertValue.ToDateTime("DTENTRADA", ds);
                        _Tab.DTEMISSAO = ConvertValue.ToDateTime("DTEMISSAO", ds);
                        _Tab.DTVENC_INICIAL = ConvertValue.ToDateTime("DTVENC_INICIAL", ds);
                        _Tab.DTVENC = ConvertValue.ToDateTime("DTVENC", ds);
                        _Tab.DTPGTO = ConvertValue.ToDateTime("DTPGTO", ds);
                        _Tab.DTCANCEL = ConvertValue.ToDateTime("DTCANCEL", ds);
                        _Tab.VLRTITULO = ConvertValue.ToDecimal("VLRTITULO", ds);
                        _Tab.VLRINICIAL = ConvertValue.ToDecimal("VLRINICIAL", ds);
                        _Tab.VLRPAGO = ConvertValue.ToDecimal("VLRPAGO", ds);
                        _Tab.VLRRESTANTE = ConvertValue.ToDecimal("VLRRESTANTE", ds);
                        _Tab.PERJUROS = ConvertValue.ToDecimal("PERJUROS", ds);
                        _Tab.VLRJUROS = ConvertValue.ToDecimal("VLRJUROS", ds);
                        _Tab.CODSIT_TITULO = ConvertValue.ToInt("CODSIT_TITULO", ds);
                        _Tab.PERCDESC = ConvertValue.ToDecimal("PERCDESC", ds);
                        _Tab.VLRDESC = ConvertValue.ToDecimal("VLRDESC", ds);
                        _Tab.PERCACRES = ConvertValue.ToDecimal("PERCACRES", ds);
                        _Tab.VLRACRES = ConvertValue.ToDecimal("VLRACRES", ds);
                        _Tab.DTALTER = ConvertValue.ToDateTime("DTALTER", ds);
                        _Tab.HRALTER = ConvertValue.ToDateTime("HRALTER", ds);
                        _Tab.IDSERVER = ConvertValue.ToInt("IDSERVER", ds);
                        _Tab.ENVIADO = ConvertValue.ToString("ENVIADO", ds);
                        _Tab.CODADMINISTRADORA = ConvertValue.ToInt("CODADMINISTRADORA", ds);
                        _Tab.VINC_TIT_PAGAR = ConvertValue.ToInt("VINC_TIT_PAGAR", ds);
                        _Tab.EMITIU_BOLETO = ConvertValue.ToString("EMITIU_BOLETO", ds);
                        _Tab.IDREF_FORMA = ConvertValue.ToInt("IDREF_FORMA", ds);
                    }
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao carregar os dados do lançamento!", e);
            }
        }

        /// <summary>
        /// Busca todas as informçãoes e atributos de um lançamento.
        /// </summary>
        /// <param name="bs">BL do lançamento.</param>
        public void Assign(bsLANC_FINANCEIRO bs)
        {
            _Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Método que salva o lançamento através de métodos ou update de SQL. Não confundir com o método gravaLancamento ou o método gravarLancamento.
        /// </summary>
        /// <param name="tp">Tipo de salvamento, Inserção ou Modificação</param>
        public override bool Save(enmCrud tp)
        {
            try
            {
                sa.Clear();
                sa.Table = "LANC_FIN";
                sa.AddField("IDREF", _Tab.IDREF);
                sa.AddField("IDLANCTELAS", _Tab.IDLANCTELAS);
                sa.AddField("CODLOJA", _Tab.CODLOJA);
                // Zero codes are left out of the insert so the column stays empty instead of
                // pointing to code 0.
                if (_Tab.CODFORN != 0)
                {
                    sa.AddField("CODFORN", _Tab.CODFORN);
                }
                if (_Tab.CODVENDEDOR != 0)
                {
                    sa.AddField("CODVENDEDOR", _Tab.CODVENDEDOR);
                }
                if (_Tab.CODCLI != 0)
                {
                    sa.AddField("CODCLI", _Tab.CODCLI);
                }
                sa.AddField("CODOPERACAO", _Tab.CODOPERACAO);
                sa.AddField("CODFORMA", _Tab.CODFORMA);
                sa.AddField("NRSEQPARC", _Tab.NRSEQPARC);
                sa.AddField("NRTITULO", _Tab.NRTITULO);
                sa.AddField("HISTORICO", _Tab.HISTORICO);
                sa.AddField("TIPOTRANS", _Tab.TIPOTRANS);
                sa.AddField("STATUS", _Tab.STATUS);
                sa.AddField("DTENTRADA", enmTypeDateField.DateTime, _Tab.DTENTRADA);
                sa.AddField("DTEMISSAO", enmTypeDateField.DateTime, _Tab.DTEMISSAO);
                sa.AddField("DTVENC_INICIAL", enmTypeDateField.DateTime, _Tab.DTVENC_INICIAL);
                sa.AddField("DTVENC", enmTypeDateField.DateTime, _Tab.DTVENC);
                sa.AddField("VLRTITULO", _Tab.VLRTITULO);
                sa.AddField("VLRINICIAL", _Tab.VLRINICIAL);
                // VLRPAGO and DTPGTO are written only for fully settled (BT) titles. Other titles
                // keep the database default.
                if (_Tab.STATUS == "BT")
                {
                    sa.AddField("VLRPAGO", _Tab.VLRPAGO);
                }
                if (_Tab.STATUS == "BT")
                {
                    sa.AddField("DTPGTO", enmTypeDateField.DateTime, _Tab.DTPGTO);
                }
                sa.AddField("PERJUROS", _Tab.PERJUROS);
                sa.AddField("CODSIT_TITULO", _Tab.CODSIT_TITULO);
                sa.AddField("PERCDESC", _Tab.PERCDESC);
                sa.AddField("VLRDESC", _Tab.VLRDESC);
                sa.AddField("PERCACRES", _Tab.PERCACRES);
                sa.AddField("VLRACRES", _Tab.VLRACRES);
                sa.AddField("DTALTER", enmTypeDateField.DateTime, _Tab.DTALTER);
                sa.AddField("HRALTER", enmTypeDateField.DateTime, _Tab.HRALTER);
                sa.AddField("IDREF_FORMA", _Tab.IDREF_FORMA);
                sa.AddField("VLR_SEMTXADM", _Tab.VLR_SEMTXADM);
                sa.AddField("IDLANCCONTAS", _Tab.IDLANCCONTAS);
                if (_Tab.CODADMINISTRADORA != 0)
                {
                    sa.AddField("CODADMINISTRADORA", _Tab.CODADMINISTRADORA);
                }
                if (tp == enmCrud.Insert)
                {
                    // The new key is stored in idLancFin. Checks and splits saved right after this
                    // call are tied to it, so Save must run before them.
                    return sa.Insert(out idLancFin, "IDLANCFIN");
                }
                else
                {
                    return sa.Update(" where IDLANCFIN = " + _Tab.IDLANCFIN);
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao salvar os dados do lançamento!", e);
                return false;
            }
        }

        /// <summary>
        /// Inicia a tela de lançamentos financeiros.
        /// </summary>
        /// <param name="stInicial">Estrutura inicial do lançamento.</param>
        public bool iniciar(ralmefenInicialLancaFinanceiro stInicial)
        {
            return this.iniciar(stInicial, false);
        }

        /// <summary>
        /// Inicia a tela de lançamentos financeiros.
        /// </summary>
        /// <param name="stInicial">Estrutura inicial do lançamento.</param>
        /// <param name="truncar">Indica se os valores devem ser truncados</param>
        public bool iniciar(ralmefenInicialLancaFinanceiro stInicial, bool truncar)
        {
            try
            {
                _stInicial = stInicial;
                Lancamento.IdLancTelas = retornaIdLanceTelas(stInicial.aOrigemLancamento);
                Lancamento.DtEmissao = stInicial.dtEmissao;

                // When truncar is set, extra decimals are cut off. Otherwise they are rounded to
                // even. Example: 10.005 gives 10.00 either way, and 10.015 gives 10.01 truncated
                // and 10.02 rounded.
                Lancamento.VlrTotalBruto = truncar ?
                    ConvertValue.Trunc(stInicial.vlrTotal, 2) : Math.Round(stInicial.vlrTotal, 2, MidpointRounding.ToEven);

                Lancamento.VlrDescAcreCond = 0;
                Lancamento.VlrRestante = truncar ?
                    ConvertValue.Trunc(stInicial.vlrTotal, 2) : Math.Round(stInicial.vlrTotal, 2, MidpointRounding.ToEven);

                Lancamento.CodLoja = stInicial.codLoja;
                Lancamento.CodUser = stInicial.codUser;
                Lancamento.VlrPago = 0;
                Lancamento.VlrTroco = 0;
                Lancamento.VlrTaxa = 0;
                Lancamento.VlrTotalTaxa = 0;
                Lancamento.FormaPagamento = new List<Draberix.Solus.Financeiro.ML.FormaPagto>();
                Lancamento.EnmOrigemLancamento = stInicial.aOrigemLancamento;
                Lancamento.NumParcelas = 0;
                Lancamento.CodSituacaoTitulo = 0;
                Lancamento.Rateios.Clear();
                // With no reference given, the next LANC_FIN generator value is used as the
                // reference and, through IdNumTitulo, as the title base.
                Lancamento.IdRef = stInicial.idRef != 0  ? stInicial.idRef : Global.Dados.dbu.GeneratorID("LANC_FIN", "IDLANCFIN", enmTypeGenerator.Writing);

                Lancamento.VlrCreditoCliente = 0;

                Lancamento.VlrPagoComCreditos = 0;
                Lancamento.NaoCalcularAcrescCondPagto = false;
                Lancamento.VlrTotalLiquido = Lancamento.VlrTotalBruto;
                Lancamento.ObjForma = new FormaPagto();
                Lancamento.VlrDescAcreCondTemporario = 0;
                Lancamento.VlrTaxaTemporaria = 0;

                if (stInicial.ItensVenda != null)
                {
                    Lancamento.ObjItensVenda = stInicial.ItensVenda;
                }
                else
                {
                    Lancamento.ObjItensVenda = null;
                }

                // Only CREDITO entries load the customer's available credit. For debits the same
                // code is stored as the supplier.
                if (stInicial.oTipoLancamento == enmTipoLancamento.CREDITO)
                {
                    Lancamento.CodCliente = stInicial.oCodCliForn;
                    setCreditoCliente(Lancamento.CodCliente);
                }
                else
                {
                    Lancamento.CodFornecedor = stInicial.oCodCliForn;
                }
                // An empty title id falls back to the reference number.
                Lancamento.IdNumTitulo = stInicial.idNumTitulo != "" ? stInicial.idNumTitulo : Lancamento.IdRef.ToString();
                Lancamento.IndiceCondicaoPagamento = stInicial.IndiceCondicaoPagamento;
                
                return true;
                
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao executar o método iniciar! ", e);
                return false;
            }
        }

        /// <summary>
        /// Método que seta o tipo transação do lançamento como credito.
        /// </summary>
        /// <param name="codCliente">Código do cliente.</param>
        public bool setCredito(int codCliente)
        {
            try
            {
                Lancamento.EnmTipoLancamento = TipoTransEnum.Credito;
                Lancamento.CodCliente = codCliente;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao setar o lançamento como crédito!", e);
                return false;
            }
        }

        /// <summary>
        /// Método que seta o tipo transação do lançamento como débito.
        /// </summary>
        /// <param name="codFornecedor">Código do fornecedor.</param>
        public bool setDebito(int codFornecedor)
        {
            try
            {
                Lancamento.EnmTipoLancamento = TipoTransEnum.Debito;
                Lancamento.CodFornecedor = codFornecedor;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Erro ao setar o débito do lançamento!", e);
                return false;
            }
        }

        /// <summary>
        /// Método que lança o lançamento! Chamando o frmLancaFinanceiroCredito que é a tela inicial do lançamento financeiro. A responsabilidade de iniciar o lançamento
        /// não é do método, mas sim da classe que chamar o el. Total implementação é validada no método. ExemploLancamento.cs
        /// </summary>
        /// <remarks>Módifica as propriedades da classes frmLancaFinanceiroCredito quando necessário.</remarks>
        public bool lancar(bool gravaAoConfirmar)
        {
            try
            {
                frmLancaFinanceiroCredito frmFinanceiro = new frmLancaFinanceiroCredito(gravaAoConfirmar);
                frmFinanceiro.MostraAviso = _stInicial.MostraAviso;
                frmFinanceiro.MensagemAviso = _stInicial.MensagemAviso;
                //frmLancaFinanceiroCredito delegate insert.
                frmFinanceiro.addForma += new frmLancaFinanceiroCredito.addFormaEventHandler(this.addForma);
                frmFinanceiro.delForma += new frmLancaFinanceiroCredito.delFormaEventHandler(this.delForma);
                frmFinanceiro.setTaxa += new frmLancaFinanceiroCredito.setTaxaEventHandler(this.setTaxa);
                frmFinanceiro.setVlrDescAcreCond += new frmLancaFinanceiroCredito.setVlrDescAcreCondEventHandler(this.setVlrDescAcreCond);
                frmFinanceiro.setCheque += new frmLancaFinanceiroCredito.setChequeEventHandler(this.addCheques);
                frmFinanceiro.setRateio += new frmLancaFinanceiroCredito.setRateioEventHandler(this.BsLancFinRateios.setRateios);
                frmFinanceiro.gravaLancamento += new frmLancaFinanceiroCredito.gravaLancamentoEventHandler(this.gravarLancamento);
                frmFinanceiro.apagaLancamento += new frmLancaFinanceiroCredito.apagaLancamentoEventHandler(this.apagaLancamento);
                frmFinanceiro.alteraValoresParcelas += new frmLancaFinanceiroCredito.alterarValoresParcelaEventHandler(this.recalcularParcelas);

                // The form fires the events bound above. Its result only says whether the user
                // confirmed; whether anything was saved depends on the gravaLancamento event.
                if (frmFinanceiro.Confirmed())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar iniciar a tela de lançamentos no financeiro!\nSrc:" + e.Source, e);
                return false;
            }
        }

        /// <summary>
        /// Método que adiciona a forma.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="vlrTotal">Valor bruto da forma admitindo taxa já inclusa no valor.</param>
        /// <param name="vlrUsuario">Valor do pagamento na forma.</param>
        /// <param name="vlrTroco">Valor do troco do pagamento na forma.</param>
        /// <param name="msgErro">Retorna a msg de erro caso haja ou null ao terminar a execução.</param>
        public bool addForma(int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, out string msgErro)
        {
            return addForma(codForma, codCond, codAdm, vlrTotal, vlrUsuario, vlrTroco, null, enmTipoCalculoFinanceiro.DENTRO, out msgErro);
        }//end addForma.

        /// <summary>
        /// Método que adiciona a forma.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="vlrTotal">Valor bruto da forma admitindo taxa já inclusa no valor.</param>
        /// <param name="vlrUsuario">Valor do pagamento na forma.</param>
        /// <param name="vlrTroco">Valor do troco do pagamento na forma.</param>
        /// <param name="tipoCalculo">Tipo de calculo da taxa do financeiro, DENTRO ou FORA do valor principal bruto.</param>
        /// <param name="msgErro">Retorna a msg de erro caso haja ou null ao terminar a execução.</param>
        public bool addForma(int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, enmTipoCalculoFinanceiro tipoCalculo, out string msgErro)
        {
            return addForma(codForma, codCond, codAdm, vlrTotal, vlrUsuario, vlrTroco, null, tipoCalculo, out msgErro);
        }

        /// <summary>
        /// Método que adiciona a forma.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="vlrTotal">Valor bruto da forma admitindo taxa já inclusa no valor.</param>
        /// <param name="vlrUsuario">Valor do pagamento na forma.</param>
        /// <param name="vlrTroco">Valor do troco do pagamento na forma.</param>
        /// <param name="clsCheque">Dados do(s) cheque(s)</param>
        /// <param name="msgErro">Retorna a msg de erro caso haja ou null ao terminar a execução.</param>
        public bool addForma(int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, Draberix.Solus.Financeiro.ML.Cheque clsCheque, out string msgErro)
        {
            return addForma(codForma, codCond, codAdm, vlrTotal, vlrUsuario, vlrTroco, clsCheque, enmTipoCalculoFinanceiro.DENTRO, out msgErro);
        }//end addForma.

        /// <summary>
        /// Método que adiciona a forma.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="vlrTotal">Valor bruto da forma admitindo taxa já inclusa no valor.</param>
        /// <param name="vlrUsuario">Valor do pagamento na forma.</param>
        /// <param name="vlrTroco">Valor do troco do pagamento na forma.</param>
        /// <param name="clsCheque">Dados do(s) cheque(s)</param>
        /// <param name="tipoCalculo">Tipo de calculo da taxa do financeiro, DENTRO ou FORA do valor principal bruto.</param>
        /// <param name="msgErro">Retorna a msg de erro caso haja ou null ao terminar a execução.</param>
        public bool addForma(int codForma, int codCond, int codAdm, decimal vlrTotal, decimal vlrUsuario, decimal vlrTroco, Draberix.Solus.Financeiro.ML.Cheque clsCheque, 
            enmTipoCalculoFinanceiro tipoCalculo, out string msgErro)
        {
            try
            {
                msgErro = null;
                Lancamento.MsgErro = enmTipoErro.NENHUM;
                // Once the balance is zero or negative, any further form is silently ignored and
                // reported as success.
                if (Lancamento.VlrRestante > 0)
                {
                    isDevolucao = false;
                    //Se a forma de pagamento for igual a Q de quitar é um lançamento de crédito do cliente.
                    if (codForma == Global.Dados.par.Geral.Cod_FormaCredito)
                    {
                        if (!verificaCreditoCliente(Lancamento.CodCliente, vlrTotal))
                        {
                            vlrTotal = (Lancamento.VlrCreditoCliente - Lancamento.VlrPagoComCreditos);
                        }
                        if (vlrTotal == 0)
                        {
                            return false;
                        }
                        // Credit forms are flagged as a return (IsDevolucao). gravarLancamento
                        // writes no title for them; their value is later subtracted from the
                        // customer's open credit.
                        Lancamento.VlrPagoComCreditos += vlrTotal;
                        isDevolucao = true;
                    }
                    //Preenchimento da forma.
                    string sql = "";
                    //Escolhido se a pesquisa será no banco de dados local(PDV) ou remote(Server).
                    if (tipoPesquisaBanco == enmTipoPesquisaFinanceiro.PDV)
                    {
                        //Campo no SQL adicionado retorna aos campos por não adicionar nenhuma conta, caso ela exista ou for null que pode ser uma condição de ulima
                        //Nula.
                        sql = " SELECT CODFORMAPGTO AS CODFORMA, -1 AS CODOPERACAO, DESCRICAO, VLRTAXA,  -1 AS IDCENTROCUSTO, -1 AS IDPLANOCONTAS, " +
                            "-1 AS IDCENTROCUSTOPEDVDA, -1 AS IDPLANOCONTASPEDVDA  FROM CAD_FORMAPGTO WHERE CODFORMAPGTO = ";
                    }
                    else
                    {
                        sql = " SELECT * FROM CDFORMAPGTO WHERE CODFORMA = ";
                    }
                    // On PDV the CAD_FORMAPGTO query returns -1 for operation, cost center and
                    // account-plan columns so the same field names can be read from both
                    // databases.
                    System.Data.DataSet dsFormaPgto = Global.Dados.db.AsDataset(sql + Global.Dados.dbu.QuotedStr(codForma.ToString()));
                    Lancamento.ObjForma = new FormaPagto();
                    Lancamento.ObjForma.CodForma = ConvertValue.ToInt("CODFORMA", dsFormaPgto);
                    Lancamento.ObjForma.CodOperacao = ConvertValue.ToInt("CODOPERACAO", dsFormaPgto);
                    Lancamento.ObjForma.Descricao = ConvertValue.ToString("DESCRICAO", dsFormaPgto);
                    Lancamento.ObjForma.VlrBruto = vlrTotal;
                    Lancamento.ObjForma.VlrTroco = vlrTroco;
                    Lancamento.ObjForma.DtEmissao = Lancamento.DtEmissao;
                    // IdxLancamento is the list position at insertion. It is never renumbered
                    // after a delete, so it works as an identifier, not as an index.
                    Lancamento.ObjForma.IdxLancamento = Lancamento.FormaPagamento.Count;
                    Lancamento.ObjForma.IdCentroCusto = ConvertValue.ToInt("IDCENTROCUSTO", dsFormaPgto);
                    Lancamento.ObjForma.IdPlanoContas = ConvertValue.ToInt("IDPLANOCONTAS", dsFormaPgto);
                    Lancamento.ObjForma.IdCentroCustoPedVda = ConvertValue.ToInt("IDCENTROCUSTOPEDVDA", dsFormaPgto);
                    Lancamento.ObjForma.IdPlanoContasPedVda = ConvertValue.ToInt("IDPLANOCONTASPEDVDA", dsFormaPgto);
                    Lancamento.ObjForma.VlrTaxaDaForma = ConvertValue.ToDecimal("VLRTAXA", dsFormaPgto);
                    Lancamento.ObjForma.IsDevolucao = isDevolucao;
                    Lancamento.ObjForma.AdministradoraCartao = new Administradora(codAdm, tipoPesquisaBanco);
                    Lancamento.ObjForma.tipoCalculo = tipoCalculo;
                    // The due dates come from the condition and are later changed in place by the
                    // administrator adjustment and by addParcelas.
                    List<DateTime> dtVencimentos = FinanceiroBL.getVencOfCond(Lancamento.DtEmissao, codCond, tipoPesquisaBanco);
                    string msgErroAddParcelas;
                    if (Lancamento.EnmTipoLancamento == TipoTransEnum.Credito)
                    {                        
                        // Due dates are adjusted to the card administrator only for receivables.
                        // Payables keep the condition's dates.
                        if (codAdm != 0)
                        {
                            // If the condition returns no dates, reading the first one throws, and
                            // the outer catch turns that into a failed add.
                            int diaLanc = dtVencimentos[0].Day;
                            Lancamento.ObjAdministradora = new Administradora(codAdm, tipoPesquisaBanco);
                            if (Lancamento.ObjAdministradora.PEGAVENC_CLI)
                            {
                                diaLanc = getVctoCartaoCliente(Lancamento.CodCliente, tipoPesquisaBanco);
                            }
                            if (!ajustaDataVencimentoAdm(ref dtVencimentos, Lancamento.ObjAdministradora.PEGAVENC_CLI, diaLanc, 
                                Lancamento.ObjAdministradora.FORAQTDEDIAS))
                            {
                                msgErro = msgErro + "Erro ao calcular a data de vencimento da administradora " + Lancamento.ObjAdministradora.NOME + ".\n";
                            }
                        }//end if administradora
                    }//end if tipo trans
                    
                    // The fee set earlier through setTaxa is applied to this form and added to the
                    // running fee total before the condition is computed.
                    Lancamento.VlrTaxa = Lancamento.VlrTaxaTemporaria;
                    Lancamento.VlrTotalTaxa += Lancamento.VlrTaxa;
                    Lancamento.VlrTroco += vlrTroco;
                    if (!addCondicaoPagto(codForma, codCond, ref vlrTotal, vlrUsuario, vlrTroco, tipoCalculo))
                    {
                        msgErro = msgErro + "Erro ao adicionar R$ " + vlrTotal.ToString("#,##0.00") + " à forma de pagamento " + Lancamento.ObjForma.Descricao + ".\n";
                    }
                    if (!addParcelas(codCond, dtVencimentos, out msgErroAddParcelas))
                    {
                        msgErro += msgErroAddParcelas;
                    }
                    // Checks are also built when an earlier call left a check with an agency on
                    // the entry, even if this call passes none. In that case clsCheque is null
                    // when addCheques reads it.
                    if (clsCheque != null || (Lancamento.ObjCheques != null && Lancamento.ObjCheques.Agencia != null))
                    {
                        if (!addCheques(clsCheque, dtVencimentos.Count))
                        {
                            msgErro = msgErro + "Erro ao adicionar os cheques do pagamento de R$ " + vlrTotal.ToString("#,##0.00") + ".\n";
                        }
                    }
                    
                    // The form copies its surcharge, discount and net value from the condition so
                    // delForma can later subtract them without the condition.
                    if (Lancamento.ObjForma.ObjCondicao != null)
                    {
                        Lancamento.ObjForma.VlrAcrescimo = Lancamento.ObjForma.ObjCondicao.VlrAcrescimo;
                        Lancamento.ObjForma.VlrDesconto = Lancamento.ObjForma.ObjCondicao.VlrDesconto;
                        Lancamento.ObjForma.VlrLiquido = Lancamento.ObjForma.ObjCondicao.VlrLiquido;
                    }
                    
                    Lancamento.FormaPagamento.Add(Lancamento.ObjForma);
                    if (!calcularRestante(vlrTotal))
                    {
                        msgErro = msgErro + "Erro ao calcular o valor restante.\n";
                    }
                }
                return string.IsNullOrEmpty(msgErro);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao adicionar uma forma no lançamento financeiro!", e);
                msgErro = "Exceção ao adicionar a forma de pagamento.\n";
                return false;
            }
        }//end addForma.

        /// <summary>
        /// Método que realiza a exclusão de uma forma de pagamento.
        /// Existe uma particularidade nesse método, como ele deletara a forma, o número indice da forma se modifica então para isso
        /// foi armazenado o número de lançamento, que dentro do método delForma é gerado automáticamente pelo BL.
        /// </summary>
        /// <param name="idxForma">Número indice da forma.</param>
        /// <param name="msgErro">Parametro que traz a mensagem de erro da operação sendo executada, caso hajá erro é atribuído ao parametro.</param>
        public bool delForma(int idxForma, out string msgErro)
        {
            msgErro = null;
            try
            {
                //Número de lançamento para excluir do valor de lançamento, já que será excluído o valor da forma.
                int idxLanc = Lancamento.FormaPagamento[idxForma].IdxLancamento;

                // VlrPago is rebuilt here as net plus change, while addForma adds the caller's
                // amount. The two are only equal when that amount matched the form's net value.
                Lancamento.VlrTotalTaxa = Lancamento.FormaPagamento.Sum(f => f.IdxLancamento == idxLanc ? 0 : f.VlrTaxaDaForma);
                Lancamento.VlrPago = Lancamento.FormaPagamento.Sum(f => f.IdxLancamento == idxLanc ? 0 : f.VlrLiquido + f.VlrTroco);
                Lancamento.VlrTroco = Lancamento.FormaPagamento.Sum(f => f.IdxLancamento == idxLanc ? 0 : f.VlrTroco);
                Lancamento.VlrDescAcreCond = Lancamento.FormaPagamento.Sum(f => f.IdxLancamento == idxLanc ? 0 : f.VlrAcrescimo - f.VlrDesconto);
                // The totals are recomputed without the removed form before it leaves the list.
                // The form is identified by IdxLancamento, so idxForma must still point to it at
                // this moment.
                Lancamento.VlrRestante = Math.Round(Lancamento.VlrTotalBruto + Lancamento.VlrDescAcreCond + Lancamento.VlrTotalTaxa + Lancamento.VlrTroco - Lancamento.VlrPago, 2);
                Lancamento.VlrTotalLiquido = Math.Round(Lancamento.VlrTotalBruto + Lancamento.VlrDescAcreCond + Lancamento.VlrTotalTaxa, 2);
                
                //Deleção da forma.
                Lancamento.FormaPagamento.RemoveAt(idxForma);
                return true;
                
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao tentar realizar a exclusão de uma forma!", e);
                msgErro = "Exceção ao deletar a forma de pagamento";
                return false;
            }
        }//end delForma        

        /// <summary>
        /// Método que adiciona as condições a uma forma.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição</param>
        /// <param name="vlrTotalPago">Valor total (a ser calculado condição de pagamento) da forma. Referência.</param>
        /// <param name="vlrUsuario">Valor que o usuário deu na forma de pagamento (escreveu no text field)(qualquer que seja o motivo)</param>
        /// <param name="vlrTroco">Valor do troco.</param>
        private bool addCondicaoPagto(int codForma, int codCond, ref decimal vlrTotalPago, decimal vlrUsuario, decimal vlrTroco, enmTipoCalculoFinanceiro tipoCalculo)
        {
            try
            {
                Lancamento.ObjForma.ObjCondicao = preencherCondicao(codForma, codCond, vlrTotalPago, vlrUsuario, vlrTroco);
                // The fee is taken out of the variation here because it is already counted in
                // VlrTotalTaxa. Leaving it in would count it twice in the net total.
                Lancamento.VlrDescAcreCond += Lancamento.ObjForma.ObjCondicao.VlrVariacao - Lancamento.ObjForma.ObjCondicao.VlrTaxa;
                Lancamento.VlrDescAcreCondTemporario = 0;
                Lancamento.VlrTotalLiquido = Lancamento.VlrTotalBruto + Lancamento.VlrDescAcreCond + Lancamento.VlrTotalTaxa;

                // In the DENTRO mode the caller's amount grows by the whole variation, so the
                // remaining balance is reduced by gross plus variation. In FORA mode only the
                // gross is subtracted.
                if (tipoCalculo == enmTipoCalculoFinanceiro.DENTRO)
                {
                    vlrTotalPago = vlrTotalPago + Lancamento.ObjForma.ObjCondicao.VlrVariacao;
                }

                return true;

            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao adicionar a condição à forma de pagamento!", e);
                return false;
            }
        }//end addCondicaoPagto.

        /// <summary>
        /// Preenche a condição de pagamento.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="vlrBruto">Valor da mercadoria.</param>
        /// <param name="vlrUsuario">Valor que o usuário deu na forma de pagamento (escreveu no text field)(qualquer que seja o motivo)</param>
        /// <param name="vlrTroco">Valor do troco.</param>
        public CondicaoPagto preencherCondicao(int codForma, int codCond, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
            try
            {

                List<CondicaoPagto> condicoes = new List<CondicaoPagto>();
                string sql = null;

                //Escolhido se a pesquisa será no banco de dados local(PDV) ou remote(Server).
                if (tipoPesquisaBanco == enmTipoPesquisaFinanceiro.PDV)
                {
                    sql = selectPesquisaCondicaoPDV + 
                        " WHERE A.CODFORMAPGTO = " + codForma.ToString() + " AND A.CODCONDPGTO = " + codCond.ToString() + ordemPesquisaCondicaoPDV;
                }
                else
                {
                    sql = selectPesquisaCondicaoServidor +
                        " WHERE A.CODFORMA = " + codForma.ToString() + " AND A.CODCOND = " + codCond.ToString() + ordemPesquisaCondicaoServidor;
                }                
                
                System.Data.DataSet dstCondicoes = Global.Dados.db.AsDataset(sql);
                CondicaoPagto obj = new CondicaoPagto(vlrTroco);
                if (dstCondicoes.Tables.Count > 0)
                {
                    if (dstCondicoes.Tables[0].Rows.Count > 0)
                    {
                        obj = preencheCamposCondicao(dstCondicoes, 0, vlrBruto, vlrUsuario, vlrTroco);
                    }
                    else
                    {
                        obj = preencheCamposCondicao(codForma, vlrBruto, vlrUsuario, vlrTroco);
                    }
                }
                else
                {
                    obj = preencheCamposCondicao(codForma, vlrBruto, vlrUsuario, vlrTroco);
                }

                return obj;
                
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao calcular os valores das condição de pagamento!", e);
                return new CondicaoPagto(0);
            }
        }//end adicionaCondicaoPagto.

        /// <summary>
        /// /// Preenche as condições de pagamento.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="vlrBruto">Valor da mercadoria.</param>
        public List<CondicaoPagto> preencherCondicoes(int codForma, decimal vlrBruto)
        {
            try
            {
                List<CondicaoPagto> condicoes = new List<CondicaoPagto>();
                string sql = selectPesquisaCondicaoPDV +
                    " WHERE A.CODFORMAPGTO = " + codForma.ToString() + ordemPesquisaCondicaoPDV;
                System.Data.DataSet dstCondicoes = db.AsDataset(sql);
                if (dstCondicoes.Tables.Count > 0)
                {
                    for (int i = 0; i < dstCondicoes.Tables[0].Rows.Count; i++)
                    {
                        condicoes.Add(preencheCamposCondicao(dstCondicoes, i, vlrBruto, 0, 0));
                    }
                }
                return condicoes;
                
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao calcular os valores das condições de pagamento!", e);
                return new List<CondicaoPagto>();
            }
        }//end preencherCondicoes.

        /// <summary>
        /// Preenche os campos da condição com os dados padrões de operação quando não existe condições para aquela forma.
        /// Ex.: Forma dinheiro não existe condições cadastradas para. Logo usar esse método.
        /// </summary>
        /// <param name="codForma">Código da forma.</param>
        /// <param name="vlrBruto">Valor bruto.</param>
        private CondicaoPagto preencheCamposCondicao(int codForma, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
            try
            {
                string sql = null;
                if (tipoPesquisaBanco == enmTipoPesquisaFinanceiro.PDV)
                {
                    sql = "SELECT VLRTAXA AS TAXA FROM CAD_FORMAPGTO WHERE CODFORMAPGTO = " + codForma.ToString();
                }
                else
                {
                    sql = "SELECT VLRTAXA AS TAXA FROM CDFORMAPGTO WHERE CODFORMA = " + codForma.ToString();
                }

                decimal taxa = Global.Dados.db.SQL(sql).ToDecimal();
                // With no condition on file the fee is the only change. Net is gross plus fee, and
                // the variation equals the fee.
                decimal vlrBrutoSemTaxa = vlrBruto > 0 ? vlrBruto + taxa : 0;
                decimal vlrLiquido = vlrBrutoSemTaxa;

                CondicaoPagto objCond = new CondicaoPagto(0);

                objCond.CodCondPagto = -1;
                objCond.DescontoComissao = 0;
                objCond.Descricao = null;
                objCond.NumParcelas = 0;
                objCond.PercAcrescimo = 0;
                objCond.PercDesconto = 0;
                objCond.VlrAcrescimo = 0;
                objCond.VlrBruto = vlrBruto;
                objCond.VlrDesconto = 0;
                objCond.VlrLiquido = vlrLiquido;
                objCond.VlrTaxa = taxa;
                objCond.VlrTroco = vlrTroco;
                objCond.VlrUsuario = vlrUsuario;
                objCond.VlrVariacao = taxa;

                return objCond;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao preencher os valores da condição de pagamento!", e);
                return new CondicaoPagto(0);
            }
        }//end preencheCamposCondicao.

        /// <summary>
        /// /// Preenche os campos da condição com os dados das linhas do data set de condição de pagamento.
        /// </summary>
        /// <param name="dstCondicoes">Data set das condições.</param>
        /// <param name="indice">Número indice da forma.</param>
        /// <param name="vlrBruto">Valor bruto pago.</param>
        /// <param name="vlrUsuario">Valor dado pelo usuário na forma.</param>
        /// <param name="vlrTroco">Valor do troco se houver.</param>
        private CondicaoPagto preencheCamposCondicao(System.Data.DataSet dstCondicoes, int indice, decimal vlrBruto, decimal vlrUsuario, decimal vlrTroco)
        {
            try
            {
                decimal acrescimo = ConvertValue.ToDecimal("ACRESCIMO", indice, dstCondicoes);
                decimal desconto = ConvertValue.ToDecimal("DESCONTO", indice, dstCondicoes);
                decimal taxa = ConvertValue.ToDecimal("TAXA", indice, dstCondicoes);
                decimal descontoComi = ConvertValue.ToDecimal("DESC_COMISSAO", indice, dstCondicoes);
                int codCond = ConvertValue.ToInt("CODCOND", indice, dstCondicoes);
                int qtdeParc = ConvertValue.ToInt("QTDPARC", indice, dstCondicoes);
                string descricao = ConvertValue.ToString("DESCRICAO", indice, dstCondicoes);

                // Despite the name, this is gross plus the form's fee. With a zero or negative
                // gross every derived value is 0.
                decimal vlrBrutoSemTaxa = vlrBruto > 0 ? vlrBruto + taxa : 0;
                // Percentages apply to the gross value without the fee. Example: gross 200.00 and
                // a 2% surcharge give 4.00. The fee is then added as a flat amount, not as a
                // percentage.
                decimal valorAcrescimo = vlrBruto > 0 ? acrescimo > 0 ? Math.Round(vlrBruto * acrescimo / 100, 2) : 0 : 0;
                decimal valorDesconto = vlrBruto > 0 ? desconto > 0 ? Math.Round(vlrBruto * desconto / 100, 2) : 0 : 0;
                decimal vlrLiquido = vlrBruto > 0 ? vlrBrutoSemTaxa + valorAcrescimo - valorDesconto : 0;

                ajustaArredondamentosCalculos(vlrBruto, taxa, desconto, acrescimo, ref vlrLiquido, ref valorDesconto, ref valorAcrescimo);
                
                CondicaoPagto objCond = new CondicaoPagto(0);

                objCond.CodCondPagto = codCond;
                objCond.DescontoComissao = descontoComi;
                objCond.Descricao = descricao;
                objCond.NumParcelas = qtdeParc;
                objCond.PercAcrescimo = acrescimo;
                objCond.PercDesconto = desconto;
                objCond.VlrAcrescimo = valorAcrescimo;
                objCond.VlrBruto = vlrBruto;
                objCond.VlrDesconto = valorDesconto;
                objCond.VlrLiquido = vlrLiquido;
                objCond.VlrTaxa = taxa;
                objCond.VlrTroco = vlrTroco;
                objCond.VlrUsuario = vlrUsuario;
                // The variation is everything the condition adds to the gross value: fee plus
                // surcharge minus discount. Example: fee 1.50, surcharge 4.00, discount 0 gives
                // 5.50.
                objCond.VlrVariacao = (taxa + valorAcrescimo) - valorDesconto;

                return objCond;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao preencher os valores da condição de pagamento!", e);
                return new CondicaoPagto(0);
            }
        }//end preencheCamposCondicao.

        /// <summary>
        /// Método que adiciona as parcelas de uma forma.
        /// Este método gera o vencimento padrão da condição de pagamento.
        /// </summary>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="msgErro">Caminho da mensagem de erro caso tenha.</param>
        private bool addParcelas(int codCond, out string msgErro)
        {
            List<DateTime> dtVencimentos = new List<DateTime>();
            // This overload uses today as the single due date.
            dtVencimentos.Add(DateTime.Now);
            return addParcelas(codCond, dtVencimentos, out msgErro);
        }//end addParcelas.

        /// <summary>
        /// Método que adiciona as parcelas de uma forma.
        /// </summary>
        /// <param name="codCond">Código da condição.</param>
        /// <param name="datasVencimento">Datas de vencimento das parcelas.</param>
        /// <param name="msgErro">Caminho da mensagem de erro caso tenha.</param>
        private bool addParcelas(int codCond, List<DateTime> datasVencimento, out string msgErro)
        {
            try
            {
                msgErro = null;
                decimal vlrTaxaAdm = 0;
                enmStatusFin oStatusFin = enmStatusFin.ABERTO;
                DateTime dtHoje = Global.Dados.db.DateTimeServer().Date;
                // idParcela is taken before the list is replaced below. It ties these installments
                // to their administrator installments through IdParc.
                int idParcela = Lancamento.ObjForma.ObjCondicao.ObjParcelas.Count;

                //Calcula a taxa da administradora para retirar do valor de cada parcela.
                if (Lancamento.ObjForma.AdministradoraCartao.CODADMINISTRADORA != 0)
                {
                    //Calcula o valor da taxa da administradora em relação ao valor total.
                    vlrTaxaAdm = calculaValorAdministradora(Lancamento.ObjForma.AdministradoraCartao.CODADMINISTRADORA, Lancamento.ObjForma.CodForma,
                        Lancamento.ObjForma.ObjCondicao.VlrLiquido);

                    if (datasVencimento.Count > 0)
                    {
                        // The administrator fee is worked out on the whole net value and then
                        // split evenly per due date, rounded to 2 places. Example: a 3.00 fee over
                        // 2 dates gives 1.50 each. Any rounding remainder is not given to the last
                        // installment.
                        vlrTaxaAdm = Math.Round(vlrTaxaAdm / datasVencimento.Count, 2);
                    }

                    //Adiciona a parcela do valor das taxas da administradora.
                    if (!this.addAdmParcela(Lancamento.ObjForma.AdministradoraCartao.CODADMINISTRADORA, datasVencimento, vlrTaxaAdm, idParcela))
                    {
                        msgErro = "Erro ao adicionar as parcelas da taxa de R$ " + vlrTaxaAdm.ToString("#,##0.00") + " da administradora.\n";
                    }
                    // ObjParcelasAdm exists only if addAdmParcela created it, which needs a fee
                    // above zero. So a zero fee leaves the status ABERTO.
                    if (Lancamento.ObjForma.ObjCondicao.ObjParcelasAdm != null)
                    {
                        // The card installments are written as already settled (BT) when the
                        // administrator is set to post them paid on the side that matches this
                        // entry: payable for debit, receivable for credit.
                        if ((Lancamento.ObjAdministradora.LANC_BT_FINANC_PAGAR && Lancamento.EnmTipoLancamento == TipoTransEnum.Debito) ||
                            (Lancamento.ObjAdministradora.LANC_BT_FINANC_RECEBER && Lancamento.EnmTipoLancamento == TipoTransEnum.Credito))
                        {
                            oStatusFin = enmStatusFin.BAIXATOTAL;
                        }
                        else
                        {
                            oStatusFin = enmStatusFin.ABERTO;
                        }
                    }
                }

                //Limpa os objetos contidos na lista de parcelas.
                Lancamento.ObjForma.ObjCondicao.ObjParcelas = new List<Parcelas>();

                //Caso não seja informado a data de vencimento, insere o parâmetro do dia atual. Embora seja necessário o campo ter valor nao é utilizado
                //atualmente.
                if (datasVencimento.Count == 0)
                {
                    // Ensures at least one installment. The caller's list is changed in place.
                    datasVencimento.Add(DateTime.Now);
                }

                decimal somaParcelas = 0;
                decimal somaVariacoes = 0;

                for (int i = 0; i < datasVencimento.Count; i++)
                {
                    // NumParcelas counts across every form of the entry, so title numbers keep
                    // going from one form to the next.
                    Lancamento.NumParcelas += 1;

                    // Each installment is VlrLiquido / count rounded to 2 places. The last one
                    // takes whatever is left so the installments add up exactly. Example: 100.00
                    // over 3 gives 33.33, 33.33 and 33.34.
                    decimal vlrParcelaTotal = Math.Round(calcularParcela(Lancamento.ObjForma.ObjCondicao.VlrLiquido, datasVencimento.Count), 2);
                    decimal vlrParcelaVariacao = Math.Round(calcularParcela(Lancamento.ObjForma.ObjCondicao.VlrVariacao, datasVencimento.Count), 2);
                    
                    // The remainder goes to the last installment only when at least one
                    // installment already exists. A single installment just uses the rounded
                    // quotient.
                    if (i == datasVencimento.Count - 1 && Lancamento.ObjForma.ObjCondicao.ObjParcelas.Count > 0)
                    {
                        vlrParcelaTotal = Lancamento.ObjForma.ObjCondicao.VlrLiquido - somaParcelas;
                        vlrParcelaVariacao = Lancamento.ObjForma.ObjCondicao.VlrVariacao - somaVariacoes;
                    }                    

                    Lancamento.ObjParcelas = new Parcelas();
                    Lancamento.ObjParcelas.CodCond = codCond;
                    Lancamento.ObjParcelas.DtVencimento = datasVencimento[i];                    
                    // Cash with no administrator and due today is settled on the spot. oStatusFin
                    // is not reset, so every later installment in this loop is also settled.
                    if (Lancamento.ObjForma.AdministradoraCartao.CODADMINISTRADORA == 0 && 
                        Lancamento.ObjForma.CodForma == Global.Dados.par.Geral.CodFormaPgtoDinheiro && dtHoje == Lancamento.ObjParcelas.DtVencimento)
                    {
                        oStatusFin = enmStatusFin.BAIXATOTAL;
                    }
                    Lancamento.ObjParcelas.EnmStatusFinanceiro = oStatusFin;
                    Lancamento.ObjParcelas.IdxForma = Lancamento.ObjForma.IdxLancamento;
                    Lancamento.ObjParcelas.NrSequenciaParcela = i + 1;
                    Lancamento.ObjParcelas.NumParcelas = datasVencimento.Count;
                    Lancamento.ObjParcelas.NumTitulo = montaNrTitulo(Lancamento.NumParcelas);
                    Lancamento.ObjParcelas.VlrVariacao = vlrParcelaVariacao;
                    // VlrParcelaFin is the amount written to the title: the installment minus the
                    // per-installment administrator fee. VlrTotalParcela keeps the gross figure.
                    Lancamento.ObjParcelas.VlrParcelaFin = (Math.Round(vlrParcelaTotal - vlrTaxaAdm, 2));
                    Lancamento.ObjParcelas.VlrTotalParcela = vlrParcelaTotal;
                    Lancamento.ObjParcelas.VlrVariacao = vlrParcelaVariacao;
                    Lancamento.ObjParcelas.IdParc = idParcela;

                    somaParcelas += vlrParcelaTotal;
                    somaVariacoes += vlrParcelaVariacao;

                    Lancamento.ObjForma.ObjCondicao.ObjParcelas.Add(Lancamento.ObjParcelas);
                }

                return string.IsNullOrEmpty(msgErro);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao adicionar uma ou mais parcelas no lançamento!", e);
                msgErro = "Exceção ao adicionar as parcelas do pagamento à forma de pagamento.\n";
                return false;
            }
        }//end addParcelas.

        /// <summary>
        /// Método que adiciona as parcelas da administradora.
        /// </summary>
        /// <param name="codAdm">Código da administradora.</param>
        /// <param name="dtVenc">Data de vencimento.</param>
        /// <param name="vlrParcela">Valor da parcela.</param>
        /// <param name="idParcela">Id da Parcela.</param>
        public bool addAdmParcela(int codAdm, List<DateTime> dtVenc, decimal vlrParcela, int idParcela)
        {
            Lancamento.ObjAdministradora = new Administradora(codAdm, tipoPesquisaBanco);
            return addAdmParcela(codAdm, Lancamento.ObjAdministradora.CODFORN, dtVenc, vlrParcela, idParcela);
        }//end addAdmParcela

        /// <summary>
        /// Método que adiciona as parcelas da administradora.
        /// </summary>
        /// <param name="codAdm">Código da administradora.</param>
        /// <param name="codForn">Código do fornecedor da administradora.</param>
        /// <param name="dtVenc">Data de vencimento.</param>
        /// <param name="vlrParcela">Valor da parcela.</param>
        /// <param name="idParcela">Id da Parcela.</param>
        public bool addAdmParcela(int codAdm, int codForn, List<DateTime> dtVenc, decimal vlrParcela, int idParcela)
        {
            try
            {
                if (vlrParcela > 0)
                {
                    // A new list is created on every call with a positive fee, so only the
                    // administrator installments of the latest call remain.
                    Lancamento.ObjForma.ObjCondicao.ObjParcelasAdm = new List<ParcelasAdm>();

                    if (Lancamento.ObjAdministradora == null)
                    { Lancamento.ObjAdministradora = new Administradora(codAdm, tipoPesquisaBanco); }

                    // An empty date list gets today, so at least one fee installment is created.
                    if (dtVenc.Count == 0)
                    {
                        dtVenc.Add(DateTime.Now);
                    }

                    int idCentroCusto = Lancamento.ObjAdministradora.CODCENTROCUSTOPAGAR;
                    int idPlanoContas = Lancamento.ObjAdministradora.CODPLANOCONTAPAGAR;
                    enmStatusFin enmStatus = enmStatusFin.ABERTO;
                    // The administrator installment is always a payable. Only LANC_BT_FINANC_PAGAR
                    // decides whether it is written already settled.
                    if (Lancamento.ObjAdministradora.LANC_BT_FINANC_PAGAR)
                    {
                        enmStatus = enmStatusFin.BAIXATOTAL;
                    }
                    else
                    {
                        enmStatus = enmStatusFin.ABERTO;
                    }

                    for (int i = 0; i < dtVenc.Count; i++)
                    {
                        Lancamento.ObjParcelasAdm = new ParcelasAdm();
                        Lancamento.ObjParcelasAdm.CodAdm = codAdm;
                        Lancamento.ObjParcelasAdm.CodForn = codForn;
                        Lancamento.ObjParcelasAdm.DtVenc = dtVenc[i];
                        Lancamento.ObjParcelasAdm.EnmStatusFinanceiro = enmStatus;
                        Lancamento.ObjParcelasAdm.IdCentroCusto = idCentroCusto;
                        Lancamento.ObjParcelasAdm.IdPlanoContas = idPlanoContas;
                        Lancamento.ObjParcelasAdm.LancaBaixadoNoPagar = Lancamento.ObjAdministradora.LANC_BT_FINANC_PAGAR;
                        Lancamento.ObjParcelasAdm.LancaBaixadoNoReceber = Lancamento.ObjAdministradora.LANC_BT_FINANC_RECEBER;
                        Lancamento.ObjParcelasAdm.VlrParcela = Math.Round(vlrParcela, 2);
                        Lancamento.ObjParcelasAdm.IdParc = idParcela;

                        Lancamento.ObjForma.ObjCondicao.ObjParcelasAdm.Add(Lancamento.ObjParcelasAdm);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao adicionar as parcelas da administradora à condição de pagamento!", e);
                return false;
            }
        }//end addAdmParcela.

        /// <summary>
        /// Método que retorna a lista de parcelas, para acesso externo as parcelas da condição de pagamento.
        /// </summary>
        public List<Parcelas> getParcelas()
        {
            try
            {
                // Reflects only the form added last, not every form of the entry.
                if (Lancamento.ObjForma.ObjCondicao.ObjParcelas != null)
                {
                    return Lancamento.ObjForma.ObjCondicao.ObjParcelas;
                }
                else
                {
                    return new List<Parcelas>();
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao recuperar as parcelas da forma de pagamento!", e);
                return new List<Parcelas>();
            }
        }//end getParcelas.

        /// <summary>
        /// Método que retorna a lista de parcelas da administradora, caso hajá, principalmente para saber se a parcela da administradora é baixada.
        /// </summary>
        public List<ParcelasAdm> getParcelasAdm()
        {
            try
            {
                if (Lancamento.ObjForma.ObjCondicao.ObjParcelasAdm != null)
                {
                    return Lancamento.ObjForma.ObjCondicao.ObjParcelasAdm;
                }
                else
                {
                    return new List<ParcelasAdm>();
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao recuperar as parcelas da administradora da forma de pagamento!", e);
                return new List<ParcelasAdm>();
            }
        }//end getParcelasAdm.

        /// <summary>
        /// Método que adiciona os cheques as parcelas.
        /// </summary>
        /// <param name="clsCheque">Estrutura de dados do cheque.</param>
        /// <param name="qtdeParcelas">Quantidade de parcelas da condição de pagamento.</param>
        private bool addCheques(Cheque clsCheque, int qtdeParcelas)
        {
            try
            {
                if (clsCheque.NumCheque != null)
                {
                    string numCheque = clsCheque.NumCheque;
                    //Remove os espaços da string.
                    numCheque = numCheque.Replace(" ", "");
                    //Expressão regular para saber se a string é formada apenas por números
                    Regex rx = new Regex(@"^\d{0,}$");
                    //Retorna o resultado da validação, caso hajá números e caso possua apenas números o número sequencial será gerado
                    //para as parcelas.
                    bool isValidCheque = rx.IsMatch(numCheque);
                    int count = Lancamento.ObjForma.ObjCondicao.ObjParcelas.Count - 1;
                    // One check per installment, with value and due date copied from the
                    // installment at the same index. qtdeParcelas must not be more than the number
                    // of installments.
                    for (int i = 0; i < qtdeParcelas; i++)
                    {
                        Lancamento.ObjCheques = new Draberix.Solus.Financeiro.ML.Cheque();
                        Lancamento.ObjCheques.Agencia = clsCheque.Agencia;
                        Lancamento.ObjCheques.CodBanco = clsCheque.CodBanco;
                        Lancamento.ObjCheques.Conta = clsCheque.Conta;
                        Lancamento.ObjCheques.Valor = Lancamento.ObjForma.ObjCondicao.ObjParcelas[i].VlrTotalParcela;
                        Lancamento.ObjCheques.Vencimento = Lancamento.ObjForma.ObjCondicao.ObjParcelas[i].DtVencimento;
                        // Only an all-digit number (spaces removed) is counted up per installment.
                        // Example: 001230 gives 1230, 1231, … with leading zeros lost. Any other
                        // text is repeated unchanged on every check.
                        Lancamento.ObjCheques.NumCheque = isValidCheque ? (ConvertValue.ToInt(numCheque) + i).ToString() : numCheque;
                        Lancamento.ObjForma.ObjCondicao.ObjParcelas[i].ObjCheque = Lancamento.ObjCheques;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao adicionar cheques às parcelas!", e);
                return false;
            }
        }//end addCheques.

        /// <summary>
        /// Método para setar o valor da taxa que será utilizada, só deve ser chamado na hora do lançamento do valor da mercadoria.
        /// Recebe o valor da taxa (decimal type).
        /// </summary>
        /// <param name="vlrTaxa">Valor da taxa.</param>
        public bool setTaxa(decimal vlrTaxa)
        {
            try
            {
                Lancamento.VlrTaxaTemporaria = vlrTaxa;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao determinar a taxa do lançamento!", e);
                return false;
            }
        }//end setTaxa.

        /// <summary>
        /// Reinicia a taxa temporária para o primeiro lançamento.
        /// </summary>
        public bool limparTaxaTemporaria()
        {
            try
            {
                Lancamento.VlrTaxaTemporaria = 0;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao reiniciar a taxa do lançamento!", e);
                return false;
            }
        }//end limparTaxaTemporaria.

        /// <summary>
        /// Método para reiniciar o valor temporário de var de desconto e acrescimo quando iniciar o lançamento.
        /// </summary>
        public bool limparVlrDescAcreCondTemporario()
        {
            try
            {
                Lancamento.VlrDescAcreCondTemporario = 0;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao reiniciar a diferença da condição do lançamento!", e);
                return false;
            }
        }//end limparVlrDescAcreCondTemporario.

        /// <summary>
        /// Método para setar a diferença do valor que deverá constar como desconto ou acréscimo da condição financeira com base na
        /// diferença entre o valor restante e o valor informado pelo usuário.
        /// </summary>
        /// <param name="fatorDescAcresc">Fator de desconto ou acréscimo.</param>
        public bool setVlrDescAcreCond(decimal fatorDescAcresc)
        {
            try
            {
                decimal vlrTotal = Lancamento.VlrRestante - Lancamento.VlrTaxaTemporaria - Lancamento.VlrDescAcreCondTemporario;
                // The temporary difference is a fraction of the balance with the temporary fee and
                // the previous difference taken out. Example: balance 110, fee 10, previous 0,
                // factor 0.05 gives 5.
                Lancamento.VlrDescAcreCondTemporario = vlrTotal * fatorDescAcresc;
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao setar a diferença da condição do lançamento!", e);
                return false;
            }
        }//end setVlrDescAcreCond.

        /// <summary>
        /// Monta o Histórico das informações do lançamento. Como os históricos que aparecerão no financeiro.
        /// </summary>
        /// <param name="aOrigemLancamento">Origem do lançamento.</param>
        /// <param name="codVend">Código do vendedor.</param>
        public void montarHistorico(enmOrigemLancamento aOrigemLancamento, int codVend)
        {
            try
            {
                switch (aOrigemLancamento)
                {
                    case enmOrigemLancamento.PEDIDO:
                        // Cash receipt, invoice entry and purchase origins leave the history
                        // untouched.
                        montarHistoricoPedido();
                        break;
                    case enmOrigemLancamento.CUPOM:
                        break;
                    case enmOrigemLancamento.ENTRADA_NF:
                        break;
                    case enmOrigemLancamento.MERCADORIAS_COMPRA:
                        break;
                    case enmOrigemLancamento.FATURAMENTO:
                        montarHistoricoFaturamento();
                        break;
                    case enmOrigemLancamento.COMISSAO_VENDEDOR:
                        montarHistoricoComissaoVendedor(codVend);
                        break;
                    case enmOrigemLancamento.PEDIDO_WEB:
                        montarHistoricoWeb();
                        break;
                    case enmOrigemLancamento.PEDIDO_PDA:
                        montarHistoricoPda();
                        break;
                    case enmOrigemLancamento.RENEGOCIACAO:
                        montarHistoricoRenegociacao();
                        break;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO:
                        montarHistoricoLancamentoFinanceiro();
                        break;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO_CHEQUE_TERCEIROS:
                        montarHistoricoLancamentoFinanceiroChequeTerceiros();
                        break;
                }
            }
            catch (Exception e) 
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico do lançamento!\nSrc: " + e.Source, e);
            }
        }//end montarHistorico.

        /// <summary>
        /// Método para montar o número do título no momento do lançamento.
        /// </summary>
        /// <param name="nrParcela">Número da parcela.</param>
        private string montaNrTitulo(int nrParcela)
        {
            try
            {
                switch (Lancamento.EnmOrigemLancamento)
                {
                    // Origins that return an empty string produce titles with no number. Every
                    // other origin appends "/" and the running installment number.
                    case enmOrigemLancamento.PEDIDO:
                        return montaNrTituloPedido() + "/" + nrParcela;
                    case enmOrigemLancamento.CUPOM:
                       return "";
                    case enmOrigemLancamento.ENTRADA_NF:
                       return "";
                    case enmOrigemLancamento.MERCADORIAS_COMPRA:
                        return "";
                    case enmOrigemLancamento.FATURAMENTO:
                        return montarNrTituloFaturamento() + "/" + nrParcela;
                    case enmOrigemLancamento.PEDIDO_PDA:
                        return montaNrTituloPedido() + "/" + nrParcela;
                    case enmOrigemLancamento.PEDIDO_WEB:
                        return montaNrTituloPedido() + "/" + nrParcela;
                    case enmOrigemLancamento.COMISSAO_VENDEDOR:
                        return "";
                    case enmOrigemLancamento.RENEGOCIACAO:
                        return montaNrTituloRenegociacao() + "/" + nrParcela;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO:
                        return montarNrTituloLancamento() + "/" + nrParcela;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO_CHEQUE_TERCEIROS:
                        return montarNrTituloLancamento() + "/" + nrParcela;
                    default:
                        return "";
                }
            }
            catch (Exception e) 
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o número do título do lançamento!\nSrc: " + e.Source, e);
                return "";
            }
        }//end montaNrTitulo.

        /// <summary>
        /// Montar o Nº do título quando a origem do lançamento for pedido.
        /// </summary>
        private string montaNrTituloPedido()
        {
            try
            {
                // Sales orders and renegotiations use IdRef whenever IdNumTitulo differs from it.
                // Billing and manual entries use IdNumTitulo unless it is empty.
                string idNumTitulo = Lancamento.IdNumTitulo != Lancamento.IdRef.ToString() ? Lancamento.IdRef.ToString() : Lancamento.IdNumTitulo;
                // PadRight adds the zeros after the number. Example: 123 gives P1230000000. The
                // other origins pad on the left through ConvertValue.
                string nrTitulo = "P" + idNumTitulo.PadRight(10, '0');
                return nrTitulo;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha o realizar a montagem do Nº do Titulo baseado no pedido", e);
                // The fallback title uses today's date in place of the number.
                return "P" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Método para montar o número de título quando o lançamento for de renegociação de títulos.
        /// </summary>
        private string montaNrTituloRenegociacao()
        {
            try
            {
                string idNumTitulo = Lancamento.IdNumTitulo != Lancamento.IdRef.ToString() ? Lancamento.IdRef.ToString() : Lancamento.IdNumTitulo;
                string nrTitulo = "N" + ConvertValue.ToString(idNumTitulo, 10, '0', HorizontalAlignment.Right);
                return nrTitulo;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha o realizar a montagem do Nº do Titulo baseado na renegociação", e);
                return "N" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Montar o Nº do título quando a origem do lançamento for nota fiscal.
        /// </summary>
        private string montarNrTituloFaturamento()
        {
            try
            {
                string idNumTitulo = Lancamento.IdNumTitulo == "" ? Lancamento.IdRef.ToString() : Lancamento.IdNumTitulo;
                string nrTitulo = "F" + ConvertValue.ToString(idNumTitulo, 10, '0', HorizontalAlignment.Right);
                return nrTitulo;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao realizar a montagem do nº de Título baseado no faturamento", e);
                return "F" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Montar o Nº do título quando a origem do lançamento for o Lançamento Financeiro
        /// </summary>
        private string montarNrTituloLancamento()
        {
            try
            {
                string idNumTitulo = Lancamento.IdNumTitulo == "" ? Lancamento.IdRef.ToString() : Lancamento.IdNumTitulo;
                string nrTitulo = "L" + ConvertValue.ToString(idNumTitulo, 10, '0', HorizontalAlignment.Right);
                return nrTitulo;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao realizar a montagem do nº de Título baseado no lançamento financeiro", e);
                return "L" + DateTime.Now.ToString("ddMMyyyy");
            }
        }

        /// <summary>
        /// Método para ajuda na montagem do histórico para o lançamento em si.
        /// Monta o histórico baseado em pedidos.
        /// </summary>
        private void montarHistoricoPedido()
        {
            try
            {
                // The customer name comes from CDCLIENTES even when the search type is PDV.
                Lancamento.Historico = "PED VDA n. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido!Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Pedido de venda";
            }
        }//end montarHistoricoPedido.

        /// <summary>
        /// Método para ajuda na montagem do histórico para o lançamento em si.
        /// Monta o histórico baseado em faturamento.
        /// </summary>
        private void montarHistoricoFaturamento()
        {
            try
            {
                Lancamento.Historico = "SCF NOTA Nº. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de faturamento!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de faturamento! Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Faturamento";
            }
        }//end montarHistoricoFaturamento.

        /// <summary>
        /// Método que monta o histórico para o lançamento.
        /// Monta o histórico baseado no Lançamento Financeiro
        /// </summary>
        private void montarHistoricoLancamentoFinanceiro()
        {
            try
            {
                Lancamento.Historico = "Lançamento referente a lançamento avulso - Nº. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de lançamento avulso!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de lançamento avulso! Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Lançamento";
            }
        }//end montarHistoricoLancamentoFinanceiro.

        /// <summary>
        /// Monta o histórico do lançamento financeiro, sendo um lançamento de cheque de terceiros
        /// </summary>
        private void montarHistoricoLancamentoFinanceiroChequeTerceiros()
        {
            try
            {
                Lancamento.Historico = "Lançamento Nº. " + Lancamento.IdRef + " referente a cheque de terceiros  - Cliente: " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de lançamento de cheques de terceiros!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de lançamento de cheques de terceiros! Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Lançamento";
            }
        }//end montarHistoricoLancamentoFinanceiroChequeTerceiros.

        /// <summary>
        /// Método para ajuda na montagem do histórico para o lançamento em si.
        /// Monta o histórico baseado em renegociação.
        /// </summary>
        private void montarHistoricoRenegociacao()
        {
            try
            {
                Lancamento.Historico = "Lançamento referente a renegociação de títulos - Nº. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de renegociação!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de renegociação! Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Renegociação";
            }
        }//end montarHistoricoRenegociacao.

        /// <summary>
        /// Método para montar o histórico baseado no caixa web.
        /// </summary>
        private void montarHistoricoWeb()
        {
            try
            {
                Lancamento.Historico = "PED VDA n. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString())) + " - (ORIG. WEB)";
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido web!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido web!Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Pedido de venda";
            }
        }//end montarHistoricoWeb.

        /// <summary>
        /// Método para montar o histórico baseado no caixa de vendas do pda.
        /// </summary>
        private void montarHistoricoPda()
        {
            try
            {
                Lancamento.Historico = "PED VDA n. " + Lancamento.IdRef + " - " + Global.Dados.db.SQL(" SELECT RAZAOSOCIAL FROM CDCLIENTES " +
                    " WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(Lancamento.CodCliente.ToString())) + " - (ORIG. PDA)";
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido pda!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de pedido pda!Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Pedido de venda";
            }
        }//end montarHistoricoPda.

        /// <summary>
        /// Método para montar o histórico baseado no caixa de vendas de comissão.
        /// </summary>
        private void montarHistoricoComissaoVendedor(int codVendedor)
        {
            try
            {
                Lancamento.Historico = "PAGTO. COMISSAO DE VENDEDOR: " + Global.Dados.db.SQL(" SELECT CL.NOME FROM CDVENDEDORES V " +
                    " INNER JOIN CDCOLABORADORES CL ON CL.IDCDCOLABORADORES =  V.IDCDCOLABORADORES AND V.CODVENDEDOR = " +
                    Global.Dados.dbu.QuotedStr(codVendedor.ToString()));
            }
            catch (NullReferenceException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de comissão de vendedor!\nSrc: " + e.Source, e);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao montar o histórico de comissão de vendedor!Um histório genérico foi criado!\nSrc: " + e.Source, e);
                Lancamento.Historico = "Pagamento de Comissão de vendedor";
            }
        }//end montarHistoricoComissaoVendedor.

        /// <summary>
        /// Método para calcular o valor que está faltando.
        /// </summary>
        /// <param name="vlrLancamento">valor para calcular.</param>
        private bool calcularRestante(decimal vlrLancamento)
        {
            try
            {
                Lancamento.VlrPago += vlrLancamento;
                // The remaining balance is always recomputed from the totals, never decremented.
                // So VlrDescAcreCond and VlrTotalTaxa must be current before this call. Example:
                // gross 100, variation 5, fee 0, paid 105 gives 0.
                Lancamento.VlrRestante = Math.Round(Lancamento.VlrTotalBruto + Lancamento.VlrDescAcreCond + Lancamento.VlrTotalTaxa - Lancamento.VlrPago, 2);
                return true;
            }
            catch (ArithmeticException e)
            {
                Global.logEv.Save("Ocorreu uma falha ao calcular o restante do lançamento!", e);
                return false;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha no cálculo do saldo restante", e);
                return false;
            }
        }//end calcularRestante.

        /// <summary>
        /// Método que busca a porcentagem da administradora e calcula a partir do valor informado.
        /// </summary>
        /// <param name="oCodAdm">Código da administradora.</param>
        /// <param name="oCodFormaPgto">código da forma de pagamento.</param>
        /// <param name="oValorLancamento">valor do lançamento.</param>
        private decimal calculaValorAdministradora(int oCodAdm, int oCodFormaPgto, decimal oValorLancamento)
        {
            try
            {
                if (oCodAdm > 0)
                {
                    decimal oPercentTaxa = 0;

                    if (tipoPesquisaBanco == enmTipoPesquisaFinanceiro.PDV)
                    {
                        oPercentTaxa = Global.Dados.db.SQL(" SELECT PRC_TAXAADM FROM CAD_ADMINISTRADORAS " +
                        " WHERE CODADMINISTRADORA = " + Global.Dados.dbu.QuotedStr(oCodAdm.ToString()) + " AND CODFORMAPGTO = " + Global.Dados.dbu.QuotedStr(oCodFormaPgto.ToString()))
                        .ToDecimal();
                    }
                    else
                    {
                        oPercentTaxa = Global.Dados.db.SQL(" SELECT PERCTAXAADM FROM CDADMINISTRADORAS " +
                        " WHERE CODADMINISTRADORA = " + Global.Dados.dbu.QuotedStr(oCodAdm.ToString()) + " AND CODFORMAPGTO = " + Global.Dados.dbu.QuotedStr(oCodFormaPgto.ToString()))
                        .ToDecimal();
                    }

                    // The rate is a percentage looked up per administrator and form. A missing row
                    // gives 0 through ToDecimal. Example: 250.00 at 3.5% gives 8.75.
                    return Math.Round(oValorLancamento * (oPercentTaxa / 100), 2);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao calcular o valor da administradora!\nSrc:" + e.Source, e);
                return 0;
            }
        }//end calculaValorAdministradora.

        /// <summary>
        /// Método para calcular o valor da parcela.
        /// Ps.: Possível melhoria: Mandar a forma de pagamento no parametro para saber se devemos acrescer ou descontar a taxa.
        /// </summary>
        /// <param name="oVlrTotal">Valor total a dividir.</param>
        /// <param name="qtdeParcelas">Quantidade de parcelas que serão divididas.</param>
        private decimal calcularParcela(decimal oVlrTotal, int qtdeParcelas)
        {
            try
            {
                // Zero or negative counts return the whole value as one installment.
                return qtdeParcelas > 0 ? Math.Round(oVlrTotal / qtdeParcelas, 2) : oVlrTotal;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar calcular o valor da parcela!", e);
                return 0;
            }
        }//end calcularParcela.

        /// <summary>
        /// Calcula se hajá o acréscimo ou o desconto da condição de pagamento no valor total ou seja na forma de pagamento.
        /// </summary>
        /// <param name="vlrPago">Valor pago.</param>
        private decimal calcularAcresDescCondicao(decimal vlrPago)
        {
            try
            {
                // Net percentage over the amount paid, rounded to 2 places. Example: 200.00 with
                // 5% surcharge and 2% discount gives 6.00.
                decimal vlrAcresDesc = Math.Round((vlrPago * (Lancamento.ObjForma.ObjCondicao.PercAcrescimo - Lancamento.ObjForma.ObjCondicao.PercDesconto)) / 100, 2);                
                return vlrAcresDesc;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao calcular o desconto e acréscimo da condição!" + e.Source, e);
                return 0;
            }
        }//end calcularAcresDescCondicao.

        /// <summary>
        /// Método para ajustar a data de vencimento da administradora caso exista alguma diferença entre o dia de emissão do lançamento.
        /// </summary>
        /// <param name="datasVencimento">Datas de vencimento.</param>
        private bool ajustaDataVencimentoAdm(ref List<DateTime> datasVencimento, bool setToEveryPaymentDay, int diaPagamento, int foraQuantidadeDias)
        {
            try
            {
                int diaIniVenc = diaPagamento;
                bool pegaVencCli = Lancamento.ObjAdministradora != null ? Lancamento.ObjAdministradora.PEGAVENC_CLI : false;
                // A non-short-circuit AND. Both flags must be set before the dates are rebuilt
                // from the current month onward, one month per installment.
                if (setToEveryPaymentDay & pegaVencCli)
                {
                    int mes = DateTime.Now.Month;
                    int ano = DateTime.Now.Year;
                    for (int i = 0; i < datasVencimento.Count; i++)
                    {
                        int dia = datasVencimento[i].Day;
                        int _year = datasVencimento[i].Year;
                        // The date is built from a day/month/year string, so the parse depends on
                        // ConvertValue accepting that order. The original day and year read above
                        // are not used.
                        datasVencimento[i] = ConvertValue.ToDateTime(diaPagamento + "/" + mes + "/" + ano);
                        mes += 1;
                        if (mes > 12)
                        {
                            ano += 1;
                            mes = 1;
                        }
                    }
                }
                for (int i = 0; i < datasVencimento.Count; i++)
                {
                    int dia = datasVencimento[i].Day;
                    int mes = datasVencimento[i].Month;
                    int ano = datasVencimento[i].Year;
                    if (i == 0)
                    {
                        if (diaIniVenc < DateTime.Now.Day)
                        {
                            if (mes <= DateTime.Now.Month)
                            {
                                mes = datasVencimento[i].Month + 1;
                            }
                        }
                    }
                    else if (i > 0)
                    {
                        // Two consecutive due dates in the same month are pushed one month apart,
                        // so each installment lands in its own month once the day is fixed.
                        if (mes == datasVencimento[i - 1].Month)
                        {
                            //Primeiro caso quando a diferença da quantidade for maior de 1, ou seja menos 1 mês da anterior.
                            //Segundo caso quando a diferença da quantidade for igual a 1 a data que deve ser mudada.
                            if (mes == 12)
                            {
                                mes = 1;
                            }
                            else
                            {
                                mes = datasVencimento[i].Month + 1;
                            }
                        }
                    }
                    // The dates are rebuilt as day/month/year strings only when the
                    // administrator's setting asks for it. Otherwise the month changes above are
                    // computed and thrown away.
                    if (setToEveryPaymentDay)
                    {
                        datasVencimento[i] = ConvertValue.ToDateTime(diaIniVenc + "/" + mes + "/" + ano);
                    }
                }

                // The administrator's "fora" days: if the payment day is ahead of today by fewer
                // days than this, every due date moves one more month. Example: today is the 10th,
                // the day is 15 and foraQuantidadeDias is 7, so the difference of 5 is below 7 and
                // all dates shift a month.
                if (foraQuantidadeDias > 0)
                {
                    int difDias = -1;
                    // difDias stays -1 when the payment day has already passed this month, and
                    // that turns off the extra shift.
                    if (diaIniVenc >= DateTime.Now.Day)
                    {
                        difDias = diaIniVenc - DateTime.Now.Day;
                    }
                    if (difDias < foraQuantidadeDias && difDias != -1)
                    {
                        for (int j = 0; j < datasVencimento.Count; j++)
                        {
                            datasVencimento[j] = datasVencimento[j].AddMonths(1);
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve um falha ao ajustar a data de vencimento da administradora!", e);
                return false;
            }
        }//end ajustaDataVencimentoAdm.

        /// <summary>
        /// Formata a data no dia fixo informado, para calcular os dias de vencimentos.
        /// </summary>
        /// <param name="data">Data a formatar, por referência.</param>
        private bool formataData(ref DateTime data, int diaFix)
        {
            try
            {
                // Day 0 becomes 1 and days past the month's end are trimmed. February always uses
                // 28, even in leap years. Above 31 falls back to 1.
                if (diaFix == 0)
                {
                    diaFix = 1;
                }
                else if (diaFix > 28 && data.Month == 2)
                {
                    diaFix = 28;
                }
                else if (diaFix > 30 && (data.Month == 4 || data.Month == 6 || data.Month == 9 || data.Month == 11))
                {
                    diaFix = 30;
                }
                else if (diaFix > 31)
                {
                    diaFix = 1;
                }
                data = ConvertValue.ToDateTime(diaFix + "/" + data.Month + "/" + data.Year);
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao formatar a data!", e);
                return false;
            }
        }//end formataData.

        /// <summary>
        /// Método para recalcular os valores das parcelas quando o usuário modificar o valor da mesma.
        /// </summary>
        /// <param name="oNrTitulo">Número do título a ser modificado.</param>
        /// <param name="oNovoValor">Novo valor da parcela.</param>
        private void recalcularParcelas(string oNrTitulo, decimal oNovoValor, DateTime novaData, int idParcelaCredito)
        {
            try
            {
                int indexFormaAtual = 0;
                int indexParcelasAtual = 0;
                int qtdeParcelas = 0;
                decimal valorParcelaAtual = 0;
                decimal valorParcelaAtualFin = 0;
                decimal atualValorTaxa = 0;
                decimal valorRestanteParaDividir = 0;
                decimal amountPaidOnFormer = 0;
                bool isFormerInstallment = true;
                //Pesquisa a quantidade de parcelas.
                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    for (int u = 0; u < Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count; u++)
                    {
                        qtdeParcelas += 1;
                    }
                }
                //Soma o que já foi pago pelo usuário, caso haja.
                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    for (int u = 0; u < Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count; u++)
                    {
                        if (Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[u].NumTitulo == oNrTitulo)
                        {                            
                            qtdeParcelas -= 1;
                            isFormerInstallment = false;
                            valorParcelaAtual = Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[u].VlrTotalParcela;
                            valorParcelaAtualFin = Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[u].VlrParcelaFin;
                            if (valorParcelaAtual != valorParcelaAtualFin)
                            {
                                // The fee share is kept as a fraction of the edited installment: 1
                                // - fin/total. Example: total 100 and fin 97 give 0.03, which is
                                // applied to the new value below.
                                atualValorTaxa = (1 - (valorParcelaAtualFin / valorParcelaAtual));
                            }
                            indexFormaAtual = i;
                            indexParcelasAtual = u;
                        }
                        else if (isFormerInstallment)
                        {
                            amountPaidOnFormer += Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[u].VlrTotalParcela;                                
                            qtdeParcelas -= 1;
                        }
                    }
                }
                //Calcula o valor restante para dividir em relação ao valor escolhido pelo usuário que foi modificado.
                valorRestanteParaDividir = Lancamento.VlrTotalLiquido - (oNovoValor + amountPaidOnFormer);
                bool isLastPayment = Lancamento.FormaPagamento.Count - 1 == indexFormaAtual && Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelas.Count - 1 == indexParcelasAtual;
                //Muda a data da parcela selecionada.
                Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelas[indexParcelasAtual].DtVencimento = novaData;
                if (!isLastPayment)
                {
                    // A spread is done only when the leftover is positive and below what has been
                    // paid. A negative leftover or one above the net total aborts the edit, with
                    // only the due date changed.
                    if (valorRestanteParaDividir < Lancamento.VlrPago && valorRestanteParaDividir > 0)
                    {
                        //Divide o valor restante pela quantidade de parcelas restantes.
                        valorRestanteParaDividir = qtdeParcelas != 0 ? valorRestanteParaDividir / qtdeParcelas : valorRestanteParaDividir;
                        //Arredonda para duas casas decimais.
                        valorRestanteParaDividir = Math.Round(valorRestanteParaDividir, 2);
                        Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelas[indexParcelasAtual].VlrTotalParcela = oNovoValor;
                        Lancamento.FormaPagamento[indexFormaAtual].VlrBruto = oNovoValor;
                        //Calculo do valor restante e erros em relação a divisão e arredondamento. NÃO ALTERAR REMOVER LÓGICA.
                        //Primeiro caso quando o valor restante mais o valor que é passado na hora da modificação seja igual ao valor bruto
                        //lançado, válido para a distribuição da diferença.
                        //Segundo caso quando o valor restante for zero de valor no lançamento.
                        if (Lancamento.VlrRestante != 0)
                        {
                            if (valorRestanteParaDividir + Lancamento.VlrRestante != oNovoValor)
                            {
                                distribuiDifencaEntreParcelas(valorRestanteParaDividir, oNrTitulo);
                            }
                            else
                            {
                                Lancamento.VlrRestante = 0;
                                Lancamento.VlrPago = valorRestanteParaDividir + oNovoValor;
                            }
                        }
                        else
                        {
                            distribuiDifencaEntreParcelas(valorRestanteParaDividir, oNrTitulo);
                        }
                        return;
                    }
                    //Caso o valor restante seja maior que o valor líquido ou negativo.
                    else if (valorRestanteParaDividir > Lancamento.VlrTotalLiquido || valorRestanteParaDividir < 0)
                    {
                        return;
                    }
                }// Fim - if (!isLastPayment)

                // When the edited installment is the last one, or the leftover is outside both
                // ranges, the new value is applied directly. Its fin value keeps the same fee
                // share.
                decimal novoValor = oNovoValor - (oNovoValor * atualValorTaxa);
                Lancamento.VlrPago = amountPaidOnFormer + oNovoValor;
                Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelas[indexParcelasAtual].VlrTotalParcela = oNovoValor;
                Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelas[indexParcelasAtual].VlrParcelaFin = novoValor;
                Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.VlrBruto = oNovoValor;
                Lancamento.FormaPagamento[indexFormaAtual].VlrBruto = oNovoValor;
                Lancamento.VlrRestante = valorRestanteParaDividir;
                int indexAdmParcela = Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelasAdm.FindIndex(f => f.IdParc == idParcelaCredito);
                if (indexAdmParcela >= 0)
                {
                    // IdParc is shared by all the form's administrator installments, so it only
                    // tells that they exist; the edited installment's own sits at its index, as
                    // the two lists line up one to one.
                    Lancamento.FormaPagamento[indexFormaAtual].ObjCondicao.ObjParcelasAdm[indexParcelasAtual].VlrParcela =
                        Math.Round(oNovoValor * atualValorTaxa, 2);
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao redistribuir os valores das parcelas", e);
            }            
        }//end recalcularParcelas.

        /// <summary>
        /// Método para distribuir todo o valor que restar das parcelas.
        /// </summary>
        /// <param name="aDiferenca">Diferença.</param>
        private void distribuiDifencaEntreParcelas(decimal aDiferenca, string oNrTitulo)
        {
            try
            {
                decimal valorDividir = 0;
                bool start = false;
                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    for (int k = 0; k < Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count; k++)
                    {
                        
                        // Installments up to and including the edited one are only recalculated.
                        // Installments after it receive the share. The last installment takes the
                        // net total minus everything before it, so the sum matches.
                        if (start)
                        {
                            if (i == Lancamento.FormaPagamento.Count - 1 && k == Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas.Count - 1)
                            {
                                decimal novaDiferenca = Lancamento.VlrTotalLiquido - valorDividir;
                                Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].VlrTotalParcela = novaDiferenca;
                                if (Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque != null && 
                                    Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque.Agencia != null)
                                {
                                    Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque.Valor = novaDiferenca;
                                }
                            }
                            else
                            {
                                Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].VlrTotalParcela = aDiferenca;
                                if (Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque != null && Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque.Agencia != null)
                                {
                                    Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].ObjCheque.Valor = aDiferenca;
                                }                            
                            }
                        }                        
                        // The fee-free value is recalculated for every installment visited,
                        // including the ones before the edited one.
                        calculaValorLancFin(i, k, Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].VlrTotalParcela);
                        if (Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].NumTitulo == oNrTitulo)
                        {
                            start = true;
                        }
                        valorDividir += Lancamento.FormaPagamento[i].ObjCondicao.ObjParcelas[k].VlrTotalParcela;
                    }                    
                }                
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao recalcular as diferenças entre as parcelas!", e);
            }
        }//end distribuiDifencaEntreParcelas.

        /// <summary>
        /// Método para calcular o novo valor do lançamento após ter sido mudado a parcela da condição de pagamento.
        /// </summary>
        /// <param name="idxForma">Número indice da forma.</param>
        /// <param name="idxParcelas">Número indice da parcela.</param>
        /// <param name="novoValorParcela">Novo valor da parcela.</param>
        private void calculaValorLancFin(int idxForma, int idxParcelas, decimal novoValorParcela)
        {
            try
            {
                /*
                 * Método de recálculo, ajuste os valores atribuídos para cada uma dos objetos necessários no lançamento da parcela.
                 * Faz a atualização direta dos valores no objeto e da propriedade administradora.
                 */
                decimal vlrAdm = 0;
                if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm != null &&
                    Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm.Count > 0)
                {
                    // The administrator installment is read at the same index as the normal
                    // installment, so the two lists must line up one to one.
                    vlrAdm = calculaValorAdministradora(Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[idxParcelas].CodAdm,
                        Lancamento.FormaPagamento[idxForma].CodForma, novoValorParcela);
                    Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[idxParcelas].VlrParcela = vlrAdm;
                }
                decimal vlrParcela = novoValorParcela - vlrAdm;
                // A fee larger than the installment would give a negative value. The sign is
                // flipped so the title is never negative.
                if (vlrParcela < 0)
                {
                    vlrParcela = vlrParcela * -1;
                }
                Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcelas].VlrParcelaFin = vlrParcela;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao calcular o novo valor do lançamento no financeiro!\nSrc: " + e.Source, e);
            }
        }//end calculaValorLancFin.
        
        /// <summary>
        /// Método para ajustar possíveis diferenças nos arredondamentos dos calculos dos valores da condição de pagamento da forma de pagamento.
        /// </summary>
        /// <param name="vlrBruto">Valor bruto da mercadoria.</param>
        /// <param name="vlrTaxa">Valor da taxa.</param>
        /// <param name="percDesc">Percentual de desconto.</param>
        /// <param name="percAcres">Percentual de acréscimo</param>
        /// <param name="vlrLiquido">Valor líquido calculado antes da chamada do método.</param>
        /// <param name="vlrDesconto">Valor do desconto.</param>
        /// <param name="vlrAcrescimo">Valor do acréscimo.</param>
        private void ajustaArredondamentosCalculos(decimal vlrBruto, decimal vlrTaxa, decimal percDesc, decimal percAcres, ref decimal vlrLiquido, ref decimal vlrDesconto, ref decimal vlrAcrescimo)
        {
            // Checks the two-decimal discount and surcharge against one rate applied to the gross
            // value, and moves the rounding gap into whichever of the two is larger. Example: a
            // surcharge of 1.005% on 100.00 rounds to 1.01 both ways, so nothing changes. Only
            // results that differ by a cent are adjusted.
            decimal percDifAcDesc = ((percAcres - percDesc) / 100);
            decimal vlrCalc = Math.Round((vlrBruto * (1 + percDifAcDesc)), 2) + vlrTaxa;
            if (vlrCalc != vlrLiquido)
            {
                decimal vlrApuDif = 0;
                decimal vlrConDif = 0;
                // For a net discount the gap is measured downward, so both differences keep the
                // same sign before they are compared.
                if (percDifAcDesc < 0)
                {
                    vlrApuDif = (vlrBruto + vlrTaxa) - vlrCalc;
                    vlrConDif = vlrDesconto - vlrAcrescimo;
                }
                else
                {
                    vlrApuDif = vlrCalc - (vlrBruto + vlrTaxa);
                    vlrConDif = vlrAcrescimo - vlrDesconto;
                }
                decimal dif = vlrApuDif - vlrConDif;
                if (dif != 0)
                {
                    if (vlrDesconto > vlrAcrescimo)
                    {
                        // The gap is added only when it does not exceed the current value, so a
                        // large gap leaves the value as it was instead of pushing it past zero.
                        vlrDesconto = vlrDesconto >= dif ? vlrDesconto + dif : vlrDesconto;
                    }
                    else
                    {
                        vlrAcrescimo = vlrAcrescimo >= dif ? vlrAcrescimo + dif : vlrAcrescimo;
                    }
                    // The net value is rebuilt from the adjusted parts, so VlrLiquido always
                    // equals bruto + acréscimo - desconto + taxa after an adjustment.
                    vlrLiquido = vlrBruto + vlrAcrescimo - vlrDesconto + vlrTaxa;
                }
            }
        }//end ajustaArredondamentosCalculos.

        /// <summary>
        /// Apaga o lançamento financeiro. Utilizado quando o orçamento é cancelado, assim também o lançamento no financeiro.
        /// </summary>
        /// <param name="idLancTelas">Caracter indicador do tipo de lançamento.</param>
        /// <param name="idRef">id do pedido.</param>
        public bool apagaLancamento(string idLancTelas, int idRef)
        {
            try
            {
                bool modify = true;
                // All rows are deleted in one batch, children before LANC_FIN, because the
                // sub-selects still need the LANC_FIN rows to find them.
                string sql = " DECLARE @IDLANCTELAS VARCHAR(10), @IDREF INT " +
                    " SET @IDLANCTELAS = " + Global.Dados.dbu.QuotedStr(idLancTelas) + " SET @IDREF = " + idRef +
                    " DELETE FROM LANC_FIN_RATEIOS WHERE IDLANCFIN IN (SELECT IDLANCFIN FROM LANC_FIN WHERE IDLANCTELAS = @IDLANCTELAS AND IDREF = @IDREF)" +
                    " DELETE FROM LANC_CHEQUES WHERE IDLANCFIN IN (SELECT IDLANCFIN FROM LANC_FIN WHERE IDLANCTELAS = @IDLANCTELAS AND IDREF = @IDREF)" +
                    " DELETE FROM LANC_CONTAS WHERE IDLANCCONTAS IN (SELECT IDLANCCONTAS FROM LANC_FIN WHERE IDLANCTELAS = @IDLANCTELAS AND IDREF = @IDREF)" +
                    " DELETE FROM LANC_FIN WHERE IDLANCTELAS = @IDLANCTELAS AND IDREF = @IDREF";
                modify = Global.Dados.db.ToModify(sql);
                return modify;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao tentar apagar o lançamento do financeiro!", e);
                return false;
            }
        }//end apagaLancamento.

        /// <summary>
        /// Método que retorna o Id do título de lançamento gravado.
        /// </summary>
        public int getIdLancGravado()
        {
            try
            {
                return Lancamento.IdRef;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao recuperar o idRef do lançamento do financeiro!", e);
                return 0;
            }
        }

        /// <summary>
        /// Método que retorna o status do lançamento para ser salvo nas propriedades da LANC_FIN.
        /// </summary>
        /// <param name="oStatusFin">Status do financeiro.</param>
        private string retornaStatusLancamento(enmStatusFin oStatusFin)
        {
            try
            {
                switch (oStatusFin)
                {
                    case enmStatusFin.ABERTO:
                        return "AB";
                    case enmStatusFin.BAIXAPARCIAL:
                        return "BP";
                    case enmStatusFin.BAIXATOTAL:
                        return "BT";
                    case enmStatusFin.CANCELADO:
                        return "CA";
                    case enmStatusFin.PREVISAO:
                        return "PR";
                    default:
                        return "AB";
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao recuperar o status do lançamento financeiro!", e);
                return "AB";
            }
        }//end retornaStatusLancamento.

        /// <summary>
        /// Método que retorna o tipo de lançamento no formato para banco de dados. C de crédito e D de débito.
        /// </summary>
        /// <param name="oTipoLancamento">Tipo do lançamento.</param>
        private string retornaTipoLancamento(TipoTransEnum oTipoLancamento)
        {
            try
            {
                switch (oTipoLancamento)
                {
                    case TipoTransEnum.Credito:
                        return "C";
                    case TipoTransEnum.Debito:
                        return "D";
                    default:
                        return "";
                }
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao recuperar o tipo do lançamento do financeiro!", e);
                return "";
            }
        }//end retornaTipoLancamento.

        /// <summary>
        /// Método que retorna o id do iniício do lançamento TELAS.
        /// </summary>
        /// <param name="origemLancamento">Origem do lançamento.</param>
        private string retornaIdLanceTelas(enmOrigemLancamento origemLancamento)
        {
            try
            {
                // An origin not listed returns an empty code. Commission, web and PDA orders share
                // "P" with sales orders.
                string idLanctelas = "";

                switch (origemLancamento)
                {
                    case enmOrigemLancamento.PEDIDO:
                        idLanctelas = "P";
                        break;
                    case enmOrigemLancamento.CUPOM:
                        idLanctelas = "C";
                        break;
                    case enmOrigemLancamento.ENTRADA_NF:
                        idLanctelas = "E";
                        break;
                    case enmOrigemLancamento.MERCADORIAS_COMPRA:
                        idLanctelas = "M";
                        break;
                    case enmOrigemLancamento.FATURAMENTO:
                        idLanctelas = "F";
                        break;
                    case enmOrigemLancamento.COMISSAO_VENDEDOR:
                        idLanctelas = "P";
                        break;
                    case enmOrigemLancamento.PEDIDO_WEB:
                        idLanctelas = "P";
                        break;
                    case enmOrigemLancamento.PEDIDO_PDA:
                        idLanctelas = "P";
                        break;
                    case enmOrigemLancamento.RENEGOCIACAO:
                        idLanctelas = "N";
                        break;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO:
                        idLanctelas = "L";
                        break;
                    case enmOrigemLancamento.LANCAMENTO_FINANCEIRO_CHEQUE_TERCEIROS:
                        idLanctelas = "L";
                        break;
                }
                return idLanctelas;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao recuperar o id da origem do lançamento do financeiro!", e);
                return "";
            }
        }//end retornaIdLancamentoTelas.
        
        /// <summary>
        /// Método que grava no financeiro todos os dados da transação.
        /// </summary>
        /// <param name="oIdRef">Id da tabela REF de onde se origem o lançamento (REF da tabela onde se origem o lançamento).</param>
        /// <param name="msgErro">Mensagem de erro, caso haja.</param>
        public bool gravarLancamento(int oIdRef, out string msgErro)
        {
            return gravarLancamento(oIdRef, "", out msgErro);
        }

        /// <summary>
        /// Método que grava no financeiro todos os dados da transação.
        /// </summary>
        /// <param name="oIdRef">Id da tabela REF de onde se origem o lançamento (REF da tabela onde se origem o lançamento).</param>
        /// <param name="oIdNumTitulo">Identificador usado na montagem do nr. Título. Como o lançamento é na origem de pedidos por exemplo será o número
        /// do pedido. Dessa forma todas os lançamentos nas parcelas do pedido obterão o nr. Título igual ao do pedido,
        /// facilitando pesquisas futuras e gerenciamento de contas de "quem está com dívida" e etc.</param>
        /// <param name="msgErro">Mensagem de erro, caso haja.</param>
        public bool gravarLancamento(int oIdRef, string oIdNumTitulo, out string msgErro)
        {
            try
            {

                msgErro = null;
                if (oIdNumTitulo != "")
                {
                    Lancamento.IdNumTitulo = oIdNumTitulo;
                }
                Lancamento.IdRef = oIdRef != 0 ? oIdRef : Global.Dados.dbu.GeneratorID("LANC_FIN", "IDLANCFIN", enmTypeGenerator.Writing);
                nrSequenciaParcela = 0;
                //Monta histórico.
                montarHistorico(Lancamento.EnmOrigemLancamento, 0);

                string msgErroGravarParc;
                int qtdeFormaPgto = Lancamento.FormaPagamento.Count;
                // All normal titles are written before any administrator title, so the sequence
                // numbers of the fees come after the installments.
                for (int i = 0; i < qtdeFormaPgto; i++)
                {
                    //Se esse forma não é uma devolução grava as parcelas da forma.
                    if (!Lancamento.FormaPagamento[i].IsDevolucao)
                    {
                        if (!gravaParcelas(i, out msgErroGravarParc))
                        {
                            msgErro += msgErroGravarParc;
                        }
                    }
                }
                for (int i = 0; i < qtdeFormaPgto; i++)
                {
                    //Caso não seja uma devolução grava a taxa da administradora.
                    if (!Lancamento.FormaPagamento[i].IsDevolucao)
                    {
                        if (!gravarParcelasAdministradora(i, out msgErroGravarParc))
                        {
                            msgErro += msgErroGravarParc;
                        }
                    }
                }

                //Se for crédito atualiza o crédito do cliente.
                if (Lancamento.EnmTipoLancamento == TipoTransEnum.Credito)
                {
                    // The customer balance is updated right after the titles, before commissions
                    // and the credit write-off.
                    FinanceiroBL.Atualiza_Saldo_Cliente(Global.Dados.db, Lancamento.CodCliente);
                }

                //Caso exista comissão para vendedores, esses serão gravados depois das parcelas para caso erro ao gravar no financeiro o problema seja
                //tratado.
                if (Lancamento.ObjComissaoVendedor.Count > 0)
                {
                    //Limpa lista de rateios evitando duplicação de rateios.
                    if (Lancamento.Rateios.Count > 0)
                    {
                        Lancamento.Rateios.Clear();
                    }
                    bool gravarComissoes = true;
                    bool gravarRateioComissao = true;
                    //For para gravar as comissões dos vendedores nas parcelas.
                    for (int i = 0; i < Lancamento.ObjComissaoVendedor.Count; i++)
                    {
                        //Número da parcela para montagem da popstila do título.
                        nrSequenciaParcela += 1;

                        BsLancFinRateios.Tab.IDPLANOCONTAS = Global.Dados.par.Financeiro.CodPlanoContasComissao;
                        BsLancFinRateios.Tab.IDCUSTO = Global.Dados.par.Financeiro.CodCentroCustoComissao;
                        BsLancFinRateios.Tab.VLRRATEIO = Math.Round(Lancamento.ObjComissaoVendedor[i].ObjComissaoVendedores.ValorComissao, 2);
                        BsLancFinRateios.Tab.DTALTER = Global.Dados.db.DateTimeServer();
                        BsLancFinRateios.Tab.HRALTER = Global.Dados.db.DateTimeServer();
                        gravarComissoes &= gravarComissaoVendedores(Lancamento.ObjComissaoVendedor[i].DtVencimento, Math.Round(Lancamento.ObjComissaoVendedor[i].ObjComissaoVendedores.ValorComissao, 2),
                            Lancamento.ObjComissaoVendedor[i].ObjComissaoVendedores.CodVendedor);

                        // The commission split is tied to the commission title just written.
                        BsLancFinRateios.Tab.IDLANCFIN = idLancFin;
                        gravarRateioComissao &= BsLancFinRateios.Save(enmCrud.Insert);
                    }
                    //Limpa a lista de comissões.
                    Lancamento.ObjComissaoVendedor = new List<ComissaoVendedor>();
                    //Caso hajá erro gravarComissoes vira false ao final do for e mostra a mensagem de erro.
                    if (!gravarComissoes)
                    {
                        msgErro = msgErro + "Erro ao salvar a comissão dos vendedores.\n";
                    }

                    if (!gravarRateioComissao)
                    {
                        msgErro = msgErro + "Erro ao salvar a o rateio da comissão dos vendedores.\n";
                    }
                }//end if comissão.

                if (!atualizaCreditoCliente())
                {
                    msgErro = msgErro + "Erro ao atualizar o crédito do cliente.\n";
                }

                return string.IsNullOrEmpty(msgErro);
            }//End try.
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao tentar gravar o lançamento no financeiro!", e);
                msgErro = "Exceção ao gravar o lançamento financeiro.\n";
                return false;
            }            
        }//end gravarLancamento.             

        /// <summary>
        /// Método que grava as parcelas da administradora.
        /// </summary>
        /// <param name="idxForma">Número indice da forma.</param>
        private bool gravarParcelasAdministradora(int idxForma, out string msgErro)
        {
            // Tab is cleared field by field. The dates and IDLANCCONTAS are not in clearTab, so a
            // value from an earlier settled title can be carried over unless it is set again.
            clearTab();
            try
            {
                msgErro = null;
                if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm != null)
                {
                    if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm.Count > 0)
                    {
                        bool gravarLancamentoContas = true;
                        bool gravarParcela = true;
                        bool gravRateioParcelas = true;
                        for (int i = 0; i < Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm.Count; i++)
                        {
                            //Caso o valor a ser pago seja zero, nem monta o título.
                            if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela == 0)
                            { continue; }
                            //Auto Incremento do número da parcela.
                            nrSequenciaParcela += 1;
                            int idLancContas = 0;
                            if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].EnmStatusFinanceiro == enmStatusFin.BAIXATOTAL)
                            {
                                gravarLancamentoContas &= gravaLancContas(Lancamento.FormaPagamento[idxForma].CodForma, retornaTipoLancamento(TipoTransEnum.Debito),
                                    montaNrTitulo(nrSequenciaParcela), Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela,
                                    out idLancContas);
                            }
                            //Preenche e salva os dados no banco.
                            Tab.IDREF = Lancamento.IdRef;
                            Tab.IDLANCTELAS = Lancamento.IdLancTelas;
                            Tab.CODLOJA = Lancamento.CodLoja;                            
                            Tab.CODFORN = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].CodForn;
                            Tab.CODVENDEDOR = Lancamento.CodVendedor;                            
                            Tab.CODOPERACAO = Lancamento.FormaPagamento[idxForma].CodOperacao;
                            Tab.CODFORMA = Lancamento.FormaPagamento[idxForma].CodForma;                            
                            Tab.NRSEQPARC = nrSequenciaParcela;
                            Tab.NRTITULO = montaNrTitulo(nrSequenciaParcela);
                            Tab.HISTORICO = Lancamento.Historico;
                            Tab.TIPOTRANS = retornaTipoLancamento(TipoTransEnum.Debito);
                            Tab.STATUS = retornaStatusLancamento(Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].EnmStatusFinanceiro);
                            Tab.DTENTRADA = Lancamento.DtEmissao;
                            Tab.DTEMISSAO = Lancamento.DtEmissao;
                            Tab.DTVENC_INICIAL = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].DtVenc;
                            Tab.DTVENC = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].DtVenc;
                            Tab.VLRTITULO = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela;
                            Tab.VLRINICIAL = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela;
                            if (Tab.STATUS == "BT")
                            {
                                Tab.VLRPAGO = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela;
                                Tab.DTPGTO = Global.Dados.db.DateTimeServer();
                                Tab.VLRRESTANTE = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela;
                                if (idLancContas != 0) { Tab.IDLANCCONTAS = idLancContas; }
                            }
                            Tab.PERJUROS = Global.Dados.par.Financeiro.PercentualJuros;
                            Tab.CODSIT_TITULO = Lancamento.SituacaoTitulo;
                            Tab.VLRDESC = 0;
                            Tab.VLRACRES = 0;
                            Tab.PERCDESC = 0;
                            Tab.PERCACRES = 0;
                            Tab.DTALTER = Global.Dados.db.DateTimeServer();
                            Tab.HRALTER = Global.Dados.db.DateTimeServer();
                            Tab.CODADMINISTRADORA = Lancamento.FormaPagamento[idxForma].AdministradoraCartao.CODADMINISTRADORA;
                            Tab.IDREF_FORMA = Lancamento.FormaPagamento[idxForma].IdRefForma;
                            Tab.VLR_SEMTXADM = 0;

                            gravarParcela &= Save(enmCrud.Insert);

                            //Salvando o rateio das parcelas no financeiro.
                            gravRateioParcelas &= gravarRateios(idLancFin, Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].IdCentroCusto,
                                Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].IdPlanoContas, Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela);
                        }

                        //Caso hajá erros segue mensagem síncrona.
                        if (!gravarLancamentoContas)
                        {
                            msgErro = msgErro + "Erro ao gravar o lançamento de contas das parcelas da administradora.\n";
                        }

                        if (!gravarParcela)
                        {
                            msgErro = msgErro + "Erro ao gravar as parcelas da administradora.\n";
                        }

                        if (!gravRateioParcelas)
                        {
                            msgErro = msgErro + "Erro ao gravar o rateio das parcelas da administradora.\n";
                        }

                        return string.IsNullOrEmpty(msgErro);
                    }//juste a end if count > 0
                }//just at end if != nullable
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao tentar gravar os lançamentos da administradora!\nSrc:" + e.Source, e);
                msgErro = "Exceção ao gravar as parcelas da administradora no lançamento financeiro.\n";
                return false;
            }            
        }//end gravarAdm.     

        /// <summary>
        /// Método que grava as parcelas.
        /// </summary>
        /// <param name="idxForma">Número indice da forma.</param>
        private bool gravaParcelas(int idxForma, out string msgErro)
        {
            try
            {
                clearTab();
                msgErro = null;
                bool gravLancamentoContas = true;
                bool gravParcelas = true;
                bool gravCheques = true;
                bool gravRateio = true;
                for (int i = 0; i < Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas.Count; i++)
                {
                    // Installments of a form with no condition code (0) are skipped. The fallback
                    // condition uses -1, so cash without a condition is still written.
                    if (Lancamento.FormaPagamento[idxForma].ObjCondicao.CodCondPagto == 0) { continue; }
                    //Auto Incremento do número da parcela.
                    nrSequenciaParcela += 1;
                    //Verifica o status do financeiro, caso seja de baixa total, é feito o débito e como a trigger não é mais utilizada, é preciso adicionar a 
                    //baixa dos valores com o valor total do lançamento.
                    int idLancContas = 0;
                    // Fully settled installments also get a movement in LANC_CONTAS, and its id is
                    // linked to the title. Nothing else creates that movement.
                    if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].EnmStatusFinanceiro == enmStatusFin.BAIXATOTAL)
                    {
                        gravLancamentoContas &= gravaLancContas(Lancamento.FormaPagamento[idxForma].CodForma, retornaTipoLancamento(Lancamento.EnmTipoLancamento),
                            montaNrTitulo(nrSequenciaParcela), Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin,
                            out idLancContas);
                    }
                    Tab.IDLANCTELAS = Lancamento.IdLancTelas;
                    Tab.CODLOJA = Lancamento.CodLoja;
                    //Verifica o tipo de lançamento que será criado. C - Crédito deve mandar o código do cliente e D - Débito o código do fornecedor.
                    if (Lancamento.EnmTipoLancamento == TipoTransEnum.Debito)
                    {
                        Tab.CODFORN = Lancamento.CodFornecedor;
                    }
                    else if (Lancamento.EnmTipoLancamento == TipoTransEnum.Credito)
                    {
                        Tab.CODCLI = Lancamento.CodCliente;
                    }
                    Tab.CODVENDEDOR = Lancamento.CodVendedor;
                    Tab.CODOPERACAO = Lancamento.FormaPagamento[idxForma].CodOperacao;
                    Tab.CODFORMA = Lancamento.FormaPagamento[idxForma].CodForma;
                    Tab.NRSEQPARC = nrSequenciaParcela;
                    Tab.NRTITULO = montaNrTitulo(nrSequenciaParcela);
                    Tab.HISTORICO = Lancamento.Historico;
                    Tab.TIPOTRANS = retornaTipoLancamento(Lancamento.EnmTipoLancamento);
                    Tab.STATUS = retornaStatusLancamento(Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].EnmStatusFinanceiro);
                    Tab.DTENTRADA = Lancamento.DtEmissao;
                    Tab.DTEMISSAO = Lancamento.DtEmissao;
                    Tab.DTVENC_INICIAL = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].DtVencimento;
                    Tab.DTVENC = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].DtVencimento;
                    Tab.VLRTITULO = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                    Tab.VLRINICIAL = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                    Tab.VLR_SEMTXADM = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                    if (Tab.STATUS == "BT")
                    {
                        Tab.VLRPAGO = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                        Tab.DTPGTO = Global.Dados.db.DateTimeServer();
                        Tab.VLRRESTANTE = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                        if (idLancContas != 0) { Tab.IDLANCCONTAS = idLancContas; }
                    }
                    Tab.PERJUROS = Global.Dados.par.Financeiro.PercentualJuros;
                    Tab.CODSIT_TITULO = Lancamento.CodSituacaoTitulo;
                    Tab.VLRDESC = 0;
                    Tab.VLRACRES = 0;
                    Tab.PERCDESC = 0;
                    Tab.PERCACRES = 0;
                    Tab.DTALTER = Global.Dados.db.DateTimeServer();
                    Tab.HRALTER = Global.Dados.db.DateTimeServer();
                    Tab.CODADMINISTRADORA = Lancamento.FormaPagamento[idxForma].AdministradoraCartao.CODADMINISTRADORA;
                    Tab.IDREF_FORMA = Lancamento.FormaPagamento[idxForma].IdRefForma;

                    if (Lancamento.IdRef != 0)
                    {
                        Tab.IDREF = Lancamento.IdRef;
                    }
                    else
                    {
                        Tab.IDREF = Global.Dados.dbu.GeneratorID("LANC_FIN", "IDLANCFIN", enmTypeGenerator.Writing);
                    }

                    // With administrator installments, VLR_SEMTXADM holds the value before the fee
                    // (fin + fee at the same index). This needs one administrator installment per
                    // normal installment.
                    if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm != null && 
                        Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm.Count > 0)
                    {
                        decimal valorParcelaOrigem = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelasAdm[i].VlrParcela + 
                            Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                        Tab.VLR_SEMTXADM = valorParcelaOrigem;
                    }
                    else
                    {
                        Tab.VLR_SEMTXADM = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[i].VlrParcelaFin;
                    }
                    // Checks and splits are written only when the title insert succeeded, because
                    // they use the idLancFin it produced.
                    if (Save(enmCrud.Insert))
                    {
                        //Caso na forma de pagamento haja cheque, os mesmo serão lançados também no financeiro caso pertença a uma condição financeira
                        //atrelada a uma forma de pagamento.
                        gravCheques &= gravarCheques(idxForma, i);
                        //Gravando os rateios das parcelas.
                        gravRateio &= informacoesRateio(idLancFin, idxForma, i);
                    }
                    else
                    {
                        gravParcelas = false;
                    }
                }
                //Caso hajá erros segue mensagem síncrona.
                if (!gravLancamentoContas)
                {
                    // Each failure replaces the message instead of adding to it, so only the last
                    // failure checked is reported.
                    msgErro = "Erro ao gravar o lançamento de contas das parcelas.\n";
                }

                if (!gravRateio)
                {
                    msgErro = "Erro ao gravar o rateio das parcelas.\n";
                }

                if (!gravCheques)
                {
                    msgErro = "Erro ao gravar o cheque das parcelas.\n";
                }

                if (!gravParcelas)
                {
                    msgErro = "Erro ao gravar as parcelas.\n";
                }

                return string.IsNullOrEmpty(msgErro);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar gravar as parcelas do lançamento financeiro!\nSrc:" + e.Source, e);
                msgErro = "Exceção ao gravar as parcelas.\n";
                return false;
            }
        }//end gravarParceLancamento.

        /// <summary>
        /// Método que grava os cheques das parcelas.
        /// </summary>
        /// <param name="idxForma">Número indice da forma.</param>
        /// <param name="idxParcela">Número indice da parcela.</param>
        private bool gravarCheques(int idxForma, int idxParcela)
        {
            try
            {
                // A check is written only when it has an agency, the same test used when adding
                // forms and spreading differences.
                if (Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque != null && 
                    Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque.Agencia != null)
                {
                    BsLancCheques.Tab.IDLANCFIN = idLancFin;
                    BsLancCheques.Tab.CODBANCO = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque.CodBanco.ToString("000");
                    BsLancCheques.Tab.AGENCIA = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque.Agencia;
                    BsLancCheques.Tab.CTACORRENTE = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque.Conta;
                    BsLancCheques.Tab.NRCHEQUE = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].ObjCheque.NumCheque;
                    BsLancCheques.Tab.DTALTER = Global.Dados.db.DateTimeServer();
                    BsLancCheques.Tab.HRALTER = Global.Dados.db.DateTimeServer();
                    return BsLancCheques.Save(enmCrud.Insert);
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar gravar os cheques do lançamento financeiro!\nSrc:" + e.Source, e);
                return false;
            }
        }//end gravarCheques.

        /// <summary>
        /// Método que grava os rateios.
        /// </summary>
        /// <param name="idLancFin">id do rateio.</param>
        /// <param name="idCentroCusto">id do centro de custo.</param>
        /// <param name="IdPlanoContas">id do plano de contas.</param>
        /// <param name="vlrRateio">valor do rateio.</param>
        private bool gravarRateios(int idLancFin, int idCentroCusto, int IdPlanoContas, decimal vlrRateio)
        {
            try
            {
                BsLancFinRateios.Tab.IDLANCFIN = idLancFin;
                BsLancFinRateios.Tab.IDCUSTO = idCentroCusto;
                BsLancFinRateios.Tab.IDPLANOCONTAS = IdPlanoContas;
                BsLancFinRateios.Tab.VLRRATEIO = vlrRateio;
                BsLancFinRateios.Tab.DTALTER = Global.Dados.db.DateTimeServer();
                BsLancFinRateios.Tab.HRALTER = Global.Dados.db.DateTimeServer();
                return BsLancFinRateios.Save(enmCrud.Insert);
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar gravar os rateios do lançamento financeiro!\nSrc:" + e.Source, e);
                return false;
            }
        }//end gravarRateios.

        /// <summary>
        /// Método que grava as comissões dos vendedores.
        /// </summary>
        /// <param name="dtVencimento">Data de vencimento.</param>
        /// <param name="vlrComissao">Valor da comissão.</param>
        /// <param name="codVendedor">Código do vendedor.</param>
        private bool gravarComissaoVendedores(DateTime dtVencimento, decimal vlrComissao, int codVendedor)
        {
            clearTab();
            try
            {
                // Commission titles are numbered by counting the existing rows for the same
                // reference and origin, plus one. The shared sequence is not used.
                int qtdeCom = Global.Dados.db.SQL("SELECT COUNT(IDREF) FROM LANC_FIN WHERE IDREF = " + Lancamento.IdRef + " AND IDLANCTELAS =  " +
                    Global.Dados.dbu.QuotedStr(Lancamento.IdLancTelas)).ToInt() + 1;
                Tab.IDREF = Lancamento.IdRef;
                Tab.IDLANCTELAS = Lancamento.IdLancTelas;
                Tab.CODLOJA = Lancamento.CodLoja;
                Tab.CODFORN = Lancamento.CodFornecedor;
                Tab.CODCLI = Lancamento.CodCliente;
                Tab.CODVENDEDOR = codVendedor;
                Tab.CODOPERACAO = Global.Dados.par.Financeiro.CodOperFinanComissao;
                Tab.CODFORMA = Global.Dados.par.Financeiro.CodFormaPgtoComissao;
                Tab.NRTITULO = montaNrTitulo(qtdeCom);
                Tab.NRSEQPARC = qtdeCom;
                // Building the commission history overwrites Lancamento.Historico. The entry's own
                // titles were already written, so they are not affected.
                montarHistorico(enmOrigemLancamento.COMISSAO_VENDEDOR, codVendedor);
                Tab.HISTORICO = Lancamento.Historico;
                Tab.TIPOTRANS = retornaTipoLancamento(TipoTransEnum.Debito);
                Tab.STATUS = retornaStatusLancamento(enmStatusFin.ABERTO);
                Tab.DTENTRADA = Lancamento.DtEmissao;
                Tab.DTEMISSAO = Lancamento.DtEmissao;
                Tab.DTVENC_INICIAL = dtVencimento;
                Tab.DTVENC = dtVencimento;
                Tab.VLRTITULO = vlrComissao;
                Tab.VLRINICIAL = vlrComissao;
                if (Tab.STATUS == "BT")
                {
                    Tab.VLRPAGO = vlrComissao;
                    Tab.DTPGTO = Global.Dados.db.DateTimeServer();
                }
                Tab.PERJUROS = Global.Dados.par.Financeiro.PercentualJuros;
                Tab.VLRDESC = 0;
                Tab.VLRACRES = 0;
                Tab.PERCDESC = 0;
                Tab.PERCACRES = 0;
                Tab.DTALTER = Global.Dados.db.DateTimeServer();
                Tab.HRALTER = Global.Dados.db.DateTimeServer();
                Tab.IDREF_FORMA = 0;
                if (Save(enmCrud.Insert))
                {
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar gravar as comissões dos vendedores do lançamento financeiro!\nSrc:" + e.Source, e);
                return false;
            }
        }//end gravarComissaoVendedores.

        /// <summary>
        /// Método que grava no lançamento de contas e retorna verdadeiro caso seja possível gravar o lançamento.
        /// </summary>
        /// <param name="codForma">Código da forma de pagamento.</param>
        /// <param name="TipoTrans">Tipo da transação.</param>
        /// <param name="NumTitulo">Número do título.</param>
        /// <param name="VlrTitulo">Valor do título.</param>
        /// <param name="idLancContas">Id do lançamento de contas gravado.</param>
        private bool gravaLancContas(int codForma, string TipoTrans, string NumTitulo, decimal VlrTitulo, out int idLancContas)
        {
            idLancContas = 0;
            try
            {
                _bsLancContas.sa.Clear();
                _bsLancContas.sa.Table = "LANC_CONTAS";
                _bsLancContas.Tab.CODCONTA = Global.Dados.par.Financeiro.CodCtaCorrenteTituloBaixado;
                _bsLancContas.Tab.CODFORMA = codForma;
                _bsLancContas.Tab.DTMOVTO = Global.Dados.db.DateTimeServer();
                _bsLancContas.Tab.TIPOTRANS = TipoTrans;
                _bsLancContas.Tab.NRCHEQUE = "";
                _bsLancContas.Tab.BAIXADO = "S";
                _bsLancContas.Tab.HISTORICO = "REFERENTE TÍTULO NR: " + NumTitulo;
                _bsLancContas.Tab.VLRTOTAL = VlrTitulo;
                _bsLancContas.Tab.ESTORNOS = "N";
                _bsLancContas.Tab.DTALTER = Global.Dados.db.DateTimeServer();
                _bsLancContas.Tab.HRALTER = Global.Dados.db.DateTimeServer();
                if (_bsLancContas.Save(enmCrud.Insert))
                {
                    // The id of the row just inserted is taken as the generator's current value
                    // minus one. This depends on no other LANC_CONTAS insert happening in between.
                    idLancContas = Global.Dados.dbu.GeneratorID("LANC_CONTAS", "IDLANCCONTAS", enmTypeGenerator.Writing) - 1;
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Ocorreu uma falha ao tentar gravar os lançamentos de contas do lançamento financeiro!\nSrc:" + e.Source, e);
                return false;
            }
        }//end gravaLancContas.

        /// <summary>
        /// Método que grava as informações no rateio.
        /// </summary>
        /// <param name="idLancFin">Id do lançamento de financeiro.</param>
        /// <param name="idxForma">Número indice da forma.</param>
        /// <param name="idxParcela">Número indice da parcela.</param>
        private bool informacoesRateio(int idLancFin, int idxForma, int idxParcela)
        {
            try
            {

                bool returnGravar = true;
                decimal vlrPago = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].VlrParcelaFin;
                decimal vlrRateio = 0;
                // With manual splits, each one takes its percentage of the installment's fee-free
                // value, rounded separately. Example: 100.00 split 33.33% three ways gives 33.33
                // each, so the splits may not add up exactly to the installment.
                if (Lancamento.Rateios.Count > 0)
                {
                    for (int i = 0; i < Lancamento.Rateios.Count; i++)
                    {
                        vlrPago = Lancamento.FormaPagamento[idxForma].ObjCondicao.ObjParcelas[idxParcela].VlrParcelaFin;
                        vlrRateio = Math.Round(vlrPago * (Lancamento.Rateios[i].PercEmRelacaoAoTotal / 100), 2);
                        returnGravar &= gravarRateios(idLancFin, Lancamento.Rateios[i].CodCentroCusto,
                            Lancamento.Rateios[i].CodPlanoDeContas, vlrRateio);
                    }
                }
                else
                {
                    int idCentroCusto = 0;
                    int idPlanoContas = 0;
                    // Sales orders use the form's sales-order cost center and account plan. Other
                    // origins use the form's defaults.
                    if (Lancamento.EnmOrigemLancamento == enmOrigemLancamento.PEDIDO)
                    {
                        idCentroCusto = Lancamento.FormaPagamento[idxForma].IdCentroCustoPedVda;
                        idPlanoContas = Lancamento.FormaPagamento[idxForma].IdPlanoContasPedVda;
                    }
                    else
                    {
                        idCentroCusto = Lancamento.FormaPagamento[idxForma].IdCentroCusto;
                        idPlanoContas = Lancamento.FormaPagamento[idxForma].IdPlanoContas;
                    }
                    //Sobrescreve dados a serem de rateamento caso exista rateamento na administradora e os mesmo não forem zero.
                    Administradora objAdm = Lancamento.FormaPagamento[idxForma].AdministradoraCartao;
                    // An administrator's receivable cost center and account plan replace the
                    // form's, but only where they are not zero.
                    if (objAdm.CODADMINISTRADORA > 0)
                    {
                        if (objAdm.CODCENTROCUSTORECEBER > 0)
                        {
                            idCentroCusto = objAdm.CODCENTROCUSTORECEBER;
                        }
                        if (objAdm.CODPLANOCONTARECEBER > 0)
                        {
                            idPlanoContas = objAdm.CODPLANOCONTARECEBER;
                        }
                    }
                    //Caso não exista dados de rateio padrão de condição financeira ou de administradora de cartão, o sistema utiliza os dados de rateio
                    //do próprio módulo financeiro, dados de rateio por formas de pagamento. Caso a forma de pagamento não existir e tbm os dados de rateiro
                    //nas parametrizações do financeiro todos os valores de rateios são zero.
                    returnGravar &= gravarRateios(idLancFin, idCentroCusto, idPlanoContas, vlrPago);
                }
                return returnGravar;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao prepar os dados e valores para gravar no rateio!", e);
                return false;
            }
        }//end informacoesRateio.

        /// <summary>
        /// Método que limpa a tab do financeiro. Do método principal para cada linha na tabela.
        /// </summary>
        private void clearTab()
        {
            Tab.IDREF = 0;
            Tab.IDLANCTELAS = "";
            Tab.CODLOJA = 0;
            Tab.CODFORN = 0;
            Tab.CODVENDEDOR = 0;
            Tab.CODCLI = 0;
            Tab.CODOPERACAO = 0;
            Tab.CODFORMA = 0;
            Tab.NRSEQPARC = 0;
            Tab.NRTITULO = "";
            Tab.HISTORICO = "";
            Tab.TIPOTRANS = "";
            Tab.VLRTITULO = 0;
            Tab.VLRINICIAL = 0;
            Tab.VLRPAGO = 0;
            Tab.VLRRESTANTE = 0;
            Tab.PERJUROS = 0;
            Tab.CODSIT_TITULO = 0;
            Tab.PERCDESC = 0;
            Tab.VLRDESC = 0;
            Tab.PERCACRES = 0;
            Tab.VLRACRES = 0;
            Tab.CODADMINISTRADORA = 0;
        }//end clearTab.

        /// <summary>
        /// Método que define o crédito do cliente.
        /// </summary>
        /// <param name="codCliente">Código do cliente.</param>
        private bool setCreditoCliente(int codCliente)
        {
            try
            {
                // Compares the enum with 0, so the credit is loaded only when the search type is
                // not the enum's zero value.
                if (tipoPesquisaBanco != 0)
                {
                    DateTime dtHoje = Global.Dados.db.DateTimeServer();
                    string DtHojeInicio = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtHoje));
                    string DtHojeFim = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtHoje));
                    //Verifica o crédito do cliente.
                    if (codCliente < 0)
                    {
                        return false;
                    }
                    // Only open (AB) credits count. The total also requires DTVALIDADE on or after
                    // today, so expired open credits give a count above zero but are not added.
                    int haCredito = Global.Dados.db.SQL(" SELECT COUNT(*) FROM CREDITO_CLI " +
                        " WHERE CODCLI = '" + codCliente + "' AND STATUS = 'AB'").ToInt();
                    if (haCredito <= 0)
                    {
                        Lancamento.VlrCreditoCliente = 0;
                        return true;
                    }
                    Lancamento.VlrCreditoCliente = Global.Dados.db.SQL(" SELECT SUM(VLRCREDITO) FROM CREDITO_CLI " +
                        " WHERE CODCLI = '" + codCliente + "' AND STATUS = 'AB' " +
                        " AND DTVALIDADE >= " + DtHojeInicio).ToDecimal();
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Não foi possível definir o crédito que o cliente possui!", e);
                return false;
            }
        }//end setCreditoCliente.

        /// <summary>
        /// Método que verifica se o cliente possui o crédito necessário para quitar a parcela selecionada ou não. Na forma de crédito.
        /// </summary>
        /// <param name="valorLancamento">Valor do lançamento.</param>
        private bool verificaCreditoCliente(int codCliente, decimal valorLancamento)
        {
            try
            {
                ///Caso cliente não possua crédito alerta-se o usuário e ele é impedido de prosseguir.
                if (Lancamento.VlrCreditoCliente == 0)
                {
                    Lancamento.MsgErro = enmTipoErro.CLIENTE_SEM_CREDITO;
                    return false;
                }

                //Caso cliente possua crédito e o valor for maior que o valor informado pelo usuário, sistema nega a forma de pagamento.
                if (valorLancamento > Lancamento.VlrCreditoCliente ||
                    (Lancamento.VlrPagoComCreditos + valorLancamento) > Lancamento.VlrCreditoCliente)
                {
                    Lancamento.MsgErro = enmTipoErro.ULTRAPASSOU_O_CREDITO;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Houve uma falha ao verificar o crédito do cliente!", e);
                return false;
            }
        }//end verificaCreditoCliente.               

        /// <summary>
        /// Método que atualiza o crédito do cliente quando é adicionado ao financeiro uma devolução.
        /// </summary>
        private bool atualizaCreditoCliente()
        {
            try
            {                
                //Caso cliente possua crédito e seja realizado a devolução o sistema diminui o crédito o utilizado de crédito com
                //quitação de uma parcela. Sendo isso feito, o crédito atual é encontrado será adicionado um outro crédito com o 
                //valor restante do não utilizado. Isso conta tanto para saber quem possui crédito e para extrato mensal do cliente.
                bool returnUpdt = true;
                DateTime dtHoje = Global.Dados.db.DateTimeServer();
                string DtHojeInicio = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtHoje));
                string DtHojeFim = Global.Dados.dbu.QuotedStr(Global.Dados.db.getDbDateValue(enmTypeDateField.DateTime, dtHoje));
                decimal vlrDevolucao = 0;
                for (int i = 0; i < Lancamento.FormaPagamento.Count; i++)
                {
                    if (Lancamento.FormaPagamento[i].IsDevolucao)
                    {
                        vlrDevolucao += Lancamento.FormaPagamento[i].VlrBruto;
                    }
                }
                // Using credit settles every open credit of the customer and writes one new credit
                // for what is left. It keeps the latest validity date among the old credits.
                if (vlrDevolucao > 0)
                {
                    decimal vlrCreditoDisp = Global.Dados.db.SQL(" SELECT SUM(VLRCREDITO) FROM CREDITO_CLI " +
                        " WHERE CODCLI = " + Lancamento.CodCliente + " AND STATUS = 'AB' AND DTVALIDADE >= " + DtHojeInicio).ToDecimal();
                    System.Data.DataSet ds = Global.Dados.db.AsDataset("SELECT IDCREDITOCLI FROM CREDITO_CLI WHERE STATUS = 'AB' AND CODCLI = " + 
                        Lancamento.CodCliente);
                    DateTime validadeCred = Global.Dados.db.DateTimeServer();
                    // The lookup by open status has no validity filter, so expired open credits
                    // are also settled.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        //Caso exista mais de um crédito em aberto, busca-se a validade do maior para gravar no crédito restante.
                        validadeCred = Global.Dados.db.SQL(" SELECT MAX(DTVALIDADE) FROM CREDITO_CLI WHERE CODCLI = " + 
                            Lancamento.CodCliente + " AND STATUS = 'AB'").ToDateTime();
                        //Baixa todos os créditos válidos em aberto do cliente.
                        string sql = " UPDATE CREDITO_CLI SET STATUS  = 'BT'  WHERE CODCLI = " + Lancamento.CodCliente + 
                            " AND STATUS = 'AB'";
                        returnUpdt &= Global.Dados.db.ToModify(sql);
                    }                    
                    //Caso exista crédito disponível o mesmo será gravado por diferença entre o crédito disponível e a devolução. Essa
                    //diferença é gravada novamente no financeiro.
                    if (vlrCreditoDisp - vlrDevolucao > 0)
                    {
                        DateTime newDtVldCred = Global.Dados.db.DateTimeServer();
                        string nosssoNr = Lancamento.CodCliente.ToString().PadLeft(6, '0');
                        // The credit barcode is the customer code padded to 6 digits followed by
                        // yyMMddHHmmss, which makes it unique per customer per second.
                        string barrasCredito = nosssoNr + newDtVldCred.ToString("yy") + newDtVldCred.ToString("MM") + newDtVldCred.ToString("dd") +
                            newDtVldCred.ToString("HH") + newDtVldCred.ToString("mm") + newDtVldCred.ToString("ss");

                        Global.Dados.sa.Clear();
                        Global.Dados.sa.Table = "CREDITO_CLI";
                        Global.Dados.sa.AddField("CODCLI", ConvertValue.ToString(Lancamento.CodCliente));
                        Global.Dados.sa.AddField("CODUSUARIO", ConvertValue.ToString(Lancamento.CodUser));
                        Global.Dados.sa.AddField("VLRCREDITO", ConvertValue.ToDecimal(vlrCreditoDisp - vlrDevolucao));
                        Global.Dados.sa.AddField("DTEMISSAO", enmTypeDateField.DateTime, Global.Dados.db.DateTimeServer());
                        Global.Dados.sa.AddField("DTVALIDADE", enmTypeDateField.DateTime, validadeCred);
                        Global.Dados.sa.AddField("STATUS", "AB");
                        Global.Dados.sa.AddField("BARRACREDITO", barrasCredito);                        
                        returnUpdt &= Global.Dados.sa.Insert("IDCREDITOCLI");
                    }
                }
                return returnUpdt;
            }
            catch (Exception e)
            {
                Global.logEv.Save("Falha ao atualizar o crédito do cliente", e);
                return false;
            }
        }//end atualizaCreditoCliente.

        /// <summary>
        /// Método que retorna o dia de vencimento cadastrado do cliente para os cartão de crédito feitos na loja.
        /// </summary>
        /// <param name="codCli">código do cliente a ser validado.</param>
        /// <param name="tipoPesquisa">Tipo de pesquisa; a busca usa o banco definido na propriedade do BL.</param>
        private int getVctoCartaoCliente(int codCli, enmTipoPesquisaFinanceiro tipoPesquisa)
        {
            try
            {
                // On any error the card due day is 1. The tipoPesquisa argument is ignored in
                // favour of the instance setting.
                int diaLanc = 1;
                if (tipoPesquisaBanco == enmTipoPesquisaFinanceiro.PDV)
                {
                    diaLanc = Global.Dados.db.SQL("SELECT DIAVENCFATCARD FROM CAD_CLIENTES WHERE CODCLIENTE = " + Global.Dados.dbu.QuotedStr(codCli.ToString())).ToInt();
                }
                else
                {
                    diaLanc = Global.Dados.db.SQL("SELECT DIAVCTOFATCARD FROM CDCLIENTES WHERE CODCLI = " + Global.Dados.dbu.QuotedStr(codCli.ToString())).ToInt();
                }
                return diaLanc;
            }
            catch 
            {
                return 1;
            }
        }//end getVctoCartaoCliente.

        #endregion
    }
}
