/*
 * Writes incoming point-of-sale file records to the database, builds the load DataSets sent back
 * to the terminals, schedules and redoes those loads, and computes per-item taxes. Each Processa
 * method refreshes the shared dbcon field, tries the matching Grava method up to three times, and
 * always ends by calling MoverArquivo with the outcome. Each Carga method fills two sets: the
 * returned one built from the change date, and the dsCargaCompleto field rebuilt from the full
 * selects. Each tax pair loads lookup data through a bs service, calculates, and copies the
 * results back into the item passed by ref.
 */
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.Handling;
using Draberix.Framework.Log;
using Draberix.Framework.Windows.Management;
using Draberix.Solus.GB;
using Draberix.Solus.GT;
using PDV.BL;
using PDV.BL.Classes;
using System;
using System.Collections.Generic;
using System.Data;

namespace PDV.SYNOZA {
    public partial class ServiceSynoza : IServiceSynoza {

        #region Process Synoza

        /// <summary>
        /// Makes up to three write attempts with a 400 ms pause after each failure. On success the
        /// file is moved with arquivoOk true and the loop ends. After the third failure a warning
        /// is logged and the file is still moved, with arquivoOk false. Either way MoverArquivo
        /// runs once, unless the write throws. The other Processa methods below follow the same
        /// pattern with their own Grava method.
        /// </summary>
        public bool ProcessaSuprimento(Arquivo103 arquivo, string nomeArq, bool reprocessamento) {
            bool existeMovimento = false;

            // Replaces the shared dbcon field on every call, so each file starts with a fresh
            // connection. RefazerCarga reuses this field when it is not null.
            dbcon = Conexao();

            long idPdvMovimento;
            bool arquivoOk = false;
            int countReprocessamento = 0;
            // Trace: two failures and then a success give two pauses, 800 ms in total, and one
            // move with arquivoOk true. Three failures give three pauses, 1200 ms, and one move
            // with arquivoOk false.
            while (countReprocessamento < 3) {
                if (Grava_Pdv_Suprimento(arquivo, out idPdvMovimento, out existeMovimento)) {
                    arquivoOk = true;
                    //Mover arquivo processado pro diretório de saída
                    MoverArquivo(arquivo.Suprimento.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
                // The pause also runs after the third failure, before the warning is logged.
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    // existeMovimento here holds the value from the last failed attempt, and it is
                    // passed on as is.
                    MoverArquivo(arquivo.Suprimento.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
            }
            return arquivoOk;
        }

        /// <summary>
        /// Same three-attempt pattern as ProcessaSuprimento, except that it also opens the separate
        /// connection through CriarConexoaDbsolus before the first attempt.
        /// </summary>
        public bool ProcessaFechamento(Arquivo104 arquivo, string nomeArq, bool reprocessamento) {
            bool existeMovimento = false;

            dbcon = Conexao();
            // Called once per file, outside the retry loop, so a retry reuses the same connection.
            CriarConexoaDbsolus();
            bool arquivoOk = false;
            int countReprocessamento = 0;
            while (countReprocessamento < 3) {
                if (Grava_Pdv_Fech_Caixa(arquivo, out existeMovimento)) {
                    arquivoOk = true;
                    //Mover arquivo processado pro diretório de saída
                    MoverArquivo(arquivo.Fechamento.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    MoverArquivo(arquivo.Fechamento.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
            }
            return arquivoOk;
        }

        /// <summary>
        /// Same three-attempt pattern, driven by Grava_Pdv_Rz and keyed by the RZ record's CodPDV.
        /// </summary>
        public bool ProcessaRz(Arquivo105 arquivo, string nomeArq, bool reprocessamento) {
            bool existeMovimento = false;

            dbcon = Conexao();

            bool arquivoOk = false;
            int countReprocessamento = 0;
            while (countReprocessamento < 3) {
                if (Grava_Pdv_Rz(arquivo, out existeMovimento)) {
                    arquivoOk = true;
                    //Mover arquivo processado pro diretório de saída
                    MoverArquivo(arquivo.RZ.CodPDV, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    MoverArquivo(arquivo.RZ.CodPDV, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
            }
            return arquivoOk;
        }

        /// <summary>
        /// Same three-attempt pattern, driven by Grava_Pdv_Venda_Cnf; the move uses the
        /// existeMovimento from the last attempt.
        /// </summary>
        public bool ProcessaVendaCnf(Arquivo106 arquivo, string nomeArq, bool reprocessamento) {
            bool existeMovimento = false;

            dbcon = Conexao();

            bool arquivoOk = false;
            int countReprocessamento = 0;
            while (countReprocessamento < 3) {
                if (Grava_Pdv_Venda_Cnf(arquivo, out existeMovimento)) {
                    arquivoOk = true;
                    //Mover arquivo processado pro diretório de saída                    
                    MoverArquivo(arquivo.Cnf.CodPDV, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    MoverArquivo(arquivo.Cnf.CodPDV, arquivoOk, nomeArq, arquivo, reprocessamento, existeMovimento, false);
                    break;
                }
            }
            return arquivoOk;
        }

        /// <summary>
        /// Grava_Pdv_Cancelamento reports no movement flag, so false is passed for existeMovimento
        /// in both moves.
        /// </summary>
        public bool ProcessaCancelamento(Arquivo107 arquivo, string nomeArq, bool reprocessamento) {
            dbcon = Conexao();

            bool arquivoOk = false;
            int countReprocessamento = 0;
            while (countReprocessamento < 3) {
                if (Grava_Pdv_Cancelamento(arquivo)) {
                    arquivoOk = true;
                    MoverArquivo(arquivo.Cancelamento.PDV, arquivoOk, nomeArq, arquivo, reprocessamento, false, false);
                    break;
                }
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    MoverArquivo(arquivo.Cancelamento.PDV, arquivoOk, nomeArq, arquivo, reprocessamento, false, false);
                    break;
                }
            }
            return arquivoOk;
        }

        /// <summary>
        /// Same as the cancellation variant: three attempts, with existeMovimento fixed at false.
        /// </summary>
        public bool ProcessaAcaoOperador(Arquivo108 arquivo, string nomeArq, bool reprocessamento) {
            dbcon = Conexao();

            bool arquivoOk = false;
            int countReprocessamento = 0;
            while (countReprocessamento < 3) {
                if (Grava_Acao_Operador(arquivo)) {
                    arquivoOk = true;
                    MoverArquivo(arquivo.AcoesOperador.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, false, false);
                    break;
                }
                System.Threading.Thread.Sleep(400);
                countReprocessamento++;
                if (countReprocessamento == 3) {
                    GravaLogAviso("Erro ao copiar/mover arquivo " + arquivo.nomeArquivo + ". ");
                    MoverArquivo(arquivo.AcoesOperador.CodPdv, arquivoOk, nomeArq, arquivo, reprocessamento, false, false);
                    break;
                }
            }
            return arquivoOk;
        }
        #endregion

        #region Cargas

        /// <summary>
        /// Builds the changed-since product load and, as a side effect, rebuilds dsCargaCompleto
        /// from the full selects. Callers that read dsCargaCompleto must call this method first.
        /// The product table is selected before the rest because the packaging select depends on
        /// its rows.
        /// </summary>
        public DataSet CargaProduto(DateTime dtAlteracao) {
            // The date becomes text through DateTime.ToString(), so its format follows the current
            // culture of the running thread.
            string dataAlteracao = dtAlteracao.ToString();
            DataSet dataSet = new DataSet("carga de produtos");
            // A new DataSet replaces any complete set left by an earlier load of another kind.
            dsCargaCompleto = new DataSet();

            DataTable dtCadProduto = SelectCadProduto(dataAlteracao);
            dataSet.Tables.Add(dtCadProduto);

            string codEmbalagens = "";
            // Collects the ids of the changed products marked as packaging;
            // SelectCadProdutoEmbalagem receives that list as its second argument.
            VerificaEmbalagem(dtCadProduto, out codEmbalagens);

            // The flag is true only when at least one changed product row had embalagem set.
            contemAlterItensEmbalagens = codEmbalagens.IsNotNullOrEmpty();

            dataSet.Tables.Add(SelectCadProdutoCodBarra(dataAlteracao));
            dataSet.Tables.Add(SelectCadProdutoTributacao(dataAlteracao));
            dataSet.Tables.Add(SelectCadProdutoEmbalagem(dataAlteracao, codEmbalagens));
            dataSet.Tables.Add(SelectCadProdutoAuxiliar(dataAlteracao));
            dataSet.Tables.Add(SelectPromocao(dataAlteracao));
            dataSet.Tables.Add(SelectPromocaoItem(dataAlteracao));
            dataSet.Tables.Add(SelectObservacaoProd());
            dataSet.Tables.Add(SelectObservacaoProdGrupo());

            dsCargaCompleto.Tables.Add(SelectCadProdutoCompleto());
            dsCargaCompleto.Tables.Add(SelectCadProdutoCodBarraCompleto());
            dsCargaCompleto.Tables.Add(SelectCadProdutoTributacaoCompleto());
            dsCargaCompleto.Tables.Add(SelectCadProdutoEmbalagemCompleto());
            dsCargaCompleto.Tables.Add(SelectCadProdutoAuxliarCompleto());
            dsCargaCompleto.Tables.Add(SelectPromocaoCompleto());
            dsCargaCompleto.Tables.Add(SelectPromocaoItemCompleto());
            // Each observation table is selected a second time rather than reused, because an
            // ADO.NET DataTable can belong to only one DataSet.
            dsCargaCompleto.Tables.Add(SelectObservacaoProd());
            dsCargaCompleto.Tables.Add(SelectObservacaoProdGrupo());

            return dataSet;
        }

        /// <summary>
        /// Returns the id_produto values of the rows whose embalagem cell is true, joined with ", "
        /// and with no trailing separator. Example: rows (10, true), (11, false), (12, true) give
        /// "10, 12". An empty table, or one with no packaging rows, leaves the output as the empty
        /// string.
        /// </summary>
        private void VerificaEmbalagem(DataTable dt, out string codEmbalagens) {
            codEmbalagens = "";
            List<string> idProdutos = new List<string>();
            if (dt.Rows.Count > 0) {
                bool embalagem = false;
                for (int i = 0; i < dt.Rows.Count; i++) {
                    embalagem = dt.Rows[i].GetCell<bool>("embalagem");
                    if (embalagem) {
                        idProdutos.Add(dt.Rows[i].GetCell<string>("id_produto"));
                    }
                }
                for (int j = 0; j < idProdutos.Count; j++) {
                    // The last id is appended without a separator; every earlier id is followed by
                    // ", ".
                    if (j == idProdutos.Count - 1) {
                        codEmbalagens = codEmbalagens + idProdutos[j];
                    } else {
                        codEmbalagens = codEmbalagens + idProdutos[j] + ", ";
                    }
                }
            }
        }

        /// <summary>
        /// Passes the fixed date of 1 January 1900, as text, to every parameter select; the
        /// dtAlteracao argument is not read.
        /// </summary>
        public DataSet CargaParametro(DateTime dtAlteracao) {
            string dataAlteracao = new DateTime(1900, 1, 1).ToString();
            DataSet dataSet = new DataSet("carga de parametros");
            dsCargaCompleto = new DataSet();

            dataSet.Tables.Add(SelectCadEmpresa(dataAlteracao));
            dataSet.Tables.Add(SelectParamPdv(dataAlteracao));
            dataSet.Tables.Add(SelectCadTeclado(dataAlteracao));
            dataSet.Tables.Add(SelectCadPdv(dataAlteracao));

            // These select again instead of sharing tables with dataSet, because a DataTable
            // cannot be added to two DataSets. Only the keyboard table has a separate Completo
            // query.
            dsCargaCompleto.Tables.Add(SelectCadEmpresa(dataAlteracao));
            dsCargaCompleto.Tables.Add(SelectParamPdv(dataAlteracao));
            dsCargaCompleto.Tables.Add(SelectCadTecladoCompleto());
            dsCargaCompleto.Tables.Add(SelectCadPdv(dataAlteracao));

            return dataSet;
        }

        /// <summary>
        /// Builds either the reduced or the full master-data load, and refills dsCargaCompleto to
        /// match the same branch.
        /// </summary>
        public DataSet CargaDados(DateTime dtAlteracao, bool cicloSynoza) {
            DataSet dataSet = new DataSet("carga de dados");
            string dataAlteracao = dtAlteracao.ToString();
            dsCargaCompleto = new DataSet();

            try {
                // A SYNOZA cycle sends only customers, sellers and cash operators; otherwise the full
                // master data, including company and payment tables, is built.
                if (cicloSynoza) {
                    dataSet.Tables.Add(SelectCadCliente(dataAlteracao));
                    dataSet.Tables.Add(SelectCadVendedor(dataAlteracao));
                    dataSet.Tables.Add(SelectCadOperadorCaixa(dataAlteracao));

                    dsCargaCompleto.Tables.Add(SelectCadClienteCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadVendedorCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadOperadorCaixaCompleto());
                } else {
                    dataSet.Tables.Add(SelectCadEmpresa(dataAlteracao));
                    dataSet.Tables.Add(SelectCadFormaPgto(dataAlteracao));
                    dataSet.Tables.Add(SelectCadCondPgto(dataAlteracao));
                    dataSet.Tables.Add(SelectCadFormaCondPgto(dataAlteracao));
                    dataSet.Tables.Add(SelectCadCondPgtoParcela(dataAlteracao));
                    dataSet.Tables.Add(SelectCadTef(dataAlteracao));
                    dataSet.Tables.Add(SelectCadOperadorCaixa(dataAlteracao));
                    dataSet.Tables.Add(SelectCadCliente(dataAlteracao));
                    dataSet.Tables.Add(SelectCadAdministradora(dataAlteracao));
                    dataSet.Tables.Add(SelectCadVendedor(dataAlteracao));
                    dataSet.Tables.Add(SelectCadJustificativaCancelamento(dataAlteracao));

                    dsCargaCompleto.Tables.Add(SelectCadEmpresa(dataAlteracao));
                    dsCargaCompleto.Tables.Add(SelectCadFormaPgtoCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadCondPgtoCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadFormaCondPgtoCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadCondPgtoParcelaCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadTefCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadOperadorCaixaCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadClienteCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadAdministradoraCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadVendedorCompleto());
                    dsCargaCompleto.Tables.Add(SelectCadJustificativaCancelamentoCompleto());
                }
            } catch (Exception ex) {
                // An exception is logged through TrataExcecao and does not propagate. The caller
                // then receives whatever tables were added before the failure.
                TrataExcecao(ex);
            }
            return dataSet;
        }

        #endregion

        #region Gerar Cargas
        /// <summary>
        /// Stamps a product load for the terminals through SetaDataCargaPdvs. It passes the
        /// database server's current time, not the local clock, together with the caller's change
        /// date.
        /// </summary>
        public bool GerarCargaProduto(DateTime dtAlteracao) {
            MemoryManagement.FlushMemory();
            var db = Conexao();
            // Uses a new connection from Conexao, not the shared dbcon field.
            var dataHoraDbSolus = db.GetDateTimeServer();
            return SetaDataCargaPdvs(NOME_TIPO_CARGA_PRODUTO, dataHoraDbSolus, dtAlteracao);
        }

        /// <summary>
        /// Same as GerarCargaProduto, with the data load type.
        /// </summary>
        public bool GerarCargaDados(DateTime dtAlteracao) {
            MemoryManagement.FlushMemory();
            var db = Conexao();
            var dataHoraDbSolus = db.GetDateTimeServer();
            return SetaDataCargaPdvs(NOME_TIPO_CARGA_DADOS, dataHoraDbSolus, dtAlteracao);
        }

        /// <summary>
        /// Same as GerarCargaProduto, with the parameter load type.
        /// </summary>
        public bool GerarCargaParametros(DateTime dtAlteracao) {
            MemoryManagement.FlushMemory();
            var db = Conexao();
            var dataHoraDbSolus = db.GetDateTimeServer();
            return SetaDataCargaPdvs(NOME_TIPO_CARGA_PARAMETRO, dataHoraDbSolus, dtAlteracao);
        }

        public bool GerarCargaProdutoAutomatico() {
            bool result = false;
            var db = Conexao();

            // Without a param_synoza row for this company, or when the stored text does not convert,
            // the load starts from RetornaDataMinima.
            var dt = db.GetDataSet("select datahora_carga_produto from param_synoza where id_empresa = " + _idEmpresa.ToString());
            DateTime DataCarga = RetornaDataMinima();

            if (dt.Tables[0].Rows.Count > 0) {
                // The stored value is read as text. ToDateTimeOrDefault keeps the
                // RetornaDataMinima date when the text does not convert.
                var stringDt = dt.GetCell<string>();
                DataCarga = stringDt.ToDateTimeOrDefault(DataCarga);
            }

            result = GerarCargaProduto(DataCarga);
            return result;
        }

        /// <summary>
        /// Reads datahora_carga_dados for the company without filtering on ativo, so an inactive
        /// row still supplies the date. When there is no row, the date from RetornaDataMinima is
        /// used.
        /// </summary>
        public bool GerarCargaDadosAutomatico() {
            bool result = false;
            var db = Conexao();

            // _idEmpresa is concatenated into the SQL text, as in the sibling queries.
            var dt = db.GetDataSet("select datahora_carga_dados from param_synoza where id_empresa = " + _idEmpresa.ToString());
            DateTime DataCarga = RetornaDataMinima();
            if (dt.Tables[0].Rows.Count > 0) {
                var stringDt = dt.GetCell<string>();
                DataCarga = stringDt.ToDateTimeOrDefault(DataCarga);
            }

            result = GerarCargaDados(DataCarga);
            return result;

        }

        public bool GerarCargaParametrosAutomatico() {
            bool result = false;
            var db = Conexao();

            // Unlike the product and data variants, only an active param_synoza row supplies the
            // date.
            var dt = db.GetDataSet("select datahora_carga_parametro from param_synoza where ativo = 1 and id_empresa = " + _idEmpresa.ToString());
            DateTime DataCarga = RetornaDataMinima();
            if (dt.Tables[0].Rows.Count > 0) {
                var stringDt = dt.GetCell<string>();
                DataCarga = stringDt.ToDateTimeOrDefault(DataCarga);
            }

            result = GerarCargaParametros(DataCarga);
            return result;
        }

        /// <summary>
        /// Regenerates the selected loads from the RetornaDataMinima date, then clears the matching
        /// refazer flags in param_synoza. When both arguments are false, no load runs and the
        /// result is true.
        /// </summary>
        public bool RefazerCarga(bool parametros, bool dados) {
            bool result = true;
            DateTime DataCarga = RetornaDataMinima();
            try {
                if (parametros) {
                    // The parameter load is generated before the data load.
                    result &= GerarCargaParametros(DataCarga);
                }
                if (dados) {
                    // The &= operator evaluates its right side every time, so the data load still
                    // runs after the parameter load returns false. The result is true only if
                    // every requested load returned true.
                    result &= GerarCargaDados(DataCarga);
                }
            }
            catch {
                // A generation exception is rethrown to the caller, but only after the finally
                // block has cleared the flags. If the parameter load throws, the data load is
                // skipped, yet both requested flags are still reset.
                throw;
            }
            finally {
                try {
                    // Falls back to a new connection when no Processa call has set the shared
                    // field yet.
                    if(dbcon==null) dbcon = Conexao();
                    if (parametros) {
                        dbcon.TryExecuteNonQuery("update param_synoza set refazer_carga_parametros = 0 where id_empresa = " + _idEmpresa.ToString());
                    }
                    if (dados) {
                        dbcon.TryExecuteNonQuery("update param_synoza set refazer_carga_dados = 0 where id_empresa = " + _idEmpresa.ToString());
                    }
                }
                catch (Exception ex) {
                    // Failures while clearing the flags are logged only and never replace the
                    // method's result or a rethrown exception.
                    TrataExcecao(ex);
                }
            }
            return result;
        }

        /// <summary>
        /// Passes true for both arguments, so parameters and data are both regenerated and both
        /// flags are cleared.
        /// </summary>
        public bool RefazerCargaDados() {
            return RefazerCarga(true, true);
        }
        #endregion

        #region Private

        #region Tributos
        #region IPI
        /// <summary>
        /// Assembles an MdIpi from the item's codes, with VlrLiquidoTotal as the base. Every lookup
        /// message is collected, and loading continues after one. When an exception occurs, the
        /// list is replaced by a single message, the error is logged, and an empty MdIpi is
        /// returned.
        /// </summary>
        private MdIpi CarregaIpi(ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out List<string> msgErro) {
            msgErro = new List<string>();
            try {
                string msg;
                MdIpi ipi = new MdIpi();
                // The CST is looked up even when CodCstIpi is empty; CalculaIpi only calls this
                // method when that code is present.
                ipi.CST = bsIpi.CarregaCST(item.CodCstIpi, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                // When a code is empty, a new empty object stands in, so CalculaIpi can read its
                // Codigo without a null check.
                if (!string.IsNullOrEmpty(item.CodClasseEnquadramentoIpi)) {
                    ipi.ClasseEnquadramento = bsIpi.CarregaClasseEnquadramento(item.CodClasseEnquadramentoIpi, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                } else
                    ipi.ClasseEnquadramento = new MdClasseEnquadramentoIpi();
                if (!string.IsNullOrEmpty(item.CodEnquadramentoIpi)) {
                    ipi.Enquadramento = bsIpi.CarregaEnquadramento(item.CodEnquadramentoIpi, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                } else
                    ipi.Enquadramento = new MdEnquadramentoIpi();
                if (!string.IsNullOrEmpty(item.CodSeloControleIpi)) {
                    ipi.SeloControle = bsIpi.CarregaSeloControle(item.CodSeloControleIpi, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                } else
                    ipi.SeloControle = new MdSeloControleIpi();
                ipi.Tributo = new MdTributo();
                ipi.Tributo.VlrBase = VlrLiquidoTotal;
                // The rate is loaded by IdAliquotaIpi, while the base is always the item's net
                // total.
                ipi.Tributo.Aliquota = bsIpi.CarregaAliquotaIpi(item.IdAliquotaIpi, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                return ipi;
            }
            catch (Exception ex) {
                msgErro = new List<string>() { "Erro ao carregar as informações de Ipi. " + ex.Message };
                TrataExcecao(ex, msg: msgErro[0], apenasGravarLog: true, ignorarNivelAlerta: true);
                return new MdIpi();
            }
        }

        /// <summary>
        /// Loads and calculates IPI, then writes codes, rate, base and value back into the item.
        /// With an empty CodCstIpi nothing is loaded, and the result is false with msgErro null.
        /// Load messages are added to msgErro but do not by themselves make the result false: only
        /// a message from bsIpi.Calcular does. Callers therefore need to check msgErro as well as
        /// the return value.
        /// </summary>
        private bool CalculaIpi(ref ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out string msgErro) {
            msgErro = null;
            List<string> lMsg = new List<string>();
            try {
                bool result = false;
                MdIpi ipi = null;
                if (!string.IsNullOrEmpty(item.CodCstIpi)) {
                    ipi = CarregaIpi(item, VlrLiquidoTotal, out lMsg);
                    if (lMsg.Count > 0) {
                        foreach (var erro in lMsg) {
                            // msgErro starts as null, and concatenating null yields an empty
                            // string, so messages "A" and "B" give "\nA\nB".
                            msgErro += "\n" + erro;
                        }
                    }
                }
                if (ipi != null) {
                    string msg = null;
                    ipi = bsIpi.Calcular(ipi, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro += "\n" + msg;
                    else
                        result = true;
                    // The item is only updated after a clean calculation; on failure its original
                    // IPI fields are left untouched.
                    if (result) {
                        item.CodClasseEnquadramentoIpi = ipi.ClasseEnquadramento.Codigo;
                        item.CodCstIpi = ipi.CST.Codigo;
                        item.CodEnquadramentoIpi = ipi.Enquadramento.Codigo;
                        item.CodSeloControleIpi = ipi.SeloControle.Codigo;
                        item.PercAliquotaIpi = ipi.Tributo.Aliquota.PercAliquota;
                        item.VlrBaseIpi = ipi.Tributo.VlrBase;
                        item.VlrIpi = ipi.Tributo.VlrTributo;
                    }
                }
                return result;
            }
            catch (Exception ex) {
                msgErro = "Erro ao calcular as informações de Ipi. " + ex.Message;
                TrataExcecao(ex, msg: msgErro, apenasGravarLog: true, ignorarNivelAlerta: true);
                return false;
            }
        }

        #endregion

        #region ISS
        /// <summary>
        /// Loads the CFOP for the item. A tax object, with base and rate, is built only when that
        /// CFOP is marked as taxed for ISS. Otherwise an empty MdIss is returned.
        /// </summary>
        private MdIss CarregaIss(ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out List<string> msgErro) {
            msgErro = new List<string>();
            try {
                string msg;
                MdIss iss = new MdIss();
                iss.Cfop = bsCfop.CarregaCFOP(item.CodCfop, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                if (iss.Cfop != null && iss.Cfop.TributadoIss) {
                    iss.Tributo = new MdTributoIss();
                    iss.Tributo.VlrBase = VlrLiquidoTotal;
                    // The ISS rate is looked up by the item's CodTotParcial code.
                    iss.Tributo.Aliquota = bsIss.CarregaAliquotaIss(item.CodTotParcial, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                    return iss;
                } else
                    return new MdIss();
            }
            catch (Exception ex) {
                msgErro = new List<string>() { "Erro ao carregar as informações de Iss. " + ex.Message };
                TrataExcecao(ex, msg: msgErro[0], apenasGravarLog: true, ignorarNivelAlerta: true);
                return new MdIss();
            }
        }

        /// <summary>
        /// Calculates ISS for an ISS-taxed CFOP and copies the rate code, rate, base and value into
        /// the item. When no CFOP code is given, or the returned object's CFOP is not ISS-taxed,
        /// the ISS fields are zeroed and the method returns true. As with IPI, load messages alone
        /// do not turn the result false.
        /// </summary>
        private bool CalculaIss(ref ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out string msgErro) {
            msgErro = null;
            List<string> lMsg = new List<string>();
            try {
                bool result = false;
                MdIss iss = null;
                if (!string.IsNullOrEmpty(item.CodCfop)) {
                    iss = CarregaIss(item, VlrLiquidoTotal, out lMsg);
                    if (lMsg.Count > 0) {
                        foreach (var erro in lMsg) {
                            msgErro += "\n" + erro;
                        }
                    }
                }
                // The iss null check covers the empty CodCfop case; TributadoIss selects between
                // calculating and zeroing.
                if (iss != null && iss.Cfop.TributadoIss) {
                    string msg = null;
                    iss = bsIss.Calcular(iss, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro += "\n" + msg;
                    else
                        result = true;
                    if (result) {
                        item.CodTotParcial = iss.Tributo.Aliquota.CodTotParcial;
                        item.PercAliquotaISS = iss.Tributo.Aliquota.PercAliquota;
                        item.VlrBaseISS = iss.Tributo.VlrBase;
                        item.VlrISS = iss.Tributo.VlrTributo;
                    }
                } else {
                    // Zeroing here keeps values from an earlier calculation from staying on an
                    // item that no longer pays ISS.
                    item.PercAliquotaISS = 0;
                    item.VlrBaseISS = 0;
                    item.VlrISS = 0;
                    result = true;
                }
                return result;
            }
            catch (Exception ex) {
                msgErro = "Erro ao calcular as informações de Iss. " + ex.Message;
                TrataExcecao(ex, msg: msgErro, apenasGravarLog: true, ignorarNivelAlerta: true);
                return false;
            }
        }
        #endregion

        #region ICMS
        /// <summary>
        /// Loads origin, tax treatment and CFOP. If any lookup reports a message, the messages are
        /// joined and thrown, so the catch logs them and returns an empty MdIcms. Otherwise the
        /// values object is built with VlrLiquidoTotal as the base.
        /// </summary>
        private MdIcms CarregaIcms(ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out List<string> msgErro) {
            msgErro = new List<string>();
            try {
                string msg;
                MdOrigemIcms origem = bsIcms.CarregaOrigem(item.CodOrigemICMS, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                MdTributacaoIcms tributacao = bsIcms.CarregaTributacao(item.CodTributacao, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                MdCfop cfop = bsCfop.CarregaCFOP(item.CodCfop, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                // ICMS is built only when all three lookups succeeded; there is no partial result
                // as there is for IPI.
                if (msgErro.Count == 0) {
                    // Example: a treatment with DestacaIcms false and an item rate of 18 gets
                    // DestacaIcms set to true. With a rate of 0 it stays false. DestacaST is
                    // forced to false in every case.
                    if (!tributacao.DestacaIcms && item.PercAliquotaICMS > 0)
                        tributacao.DestacaIcms = true;
                    tributacao.DestacaST = false;
                    decimal VlrBase = VlrLiquidoTotal;
                    // The item's PercAliquotaICMS is passed as the PCRedBase argument; the five
                    // remaining numeric arguments are zero.
                    decimal PCRedBase = item.PercAliquotaICMS;
                    MdValoresIcms Valores = new MdValoresIcms(origem, tributacao, cfop, VlrBase, PCRedBase, 0, 0, 0, 0, 0);
                    MdIcms Icms = new MdIcms(Valores);
                    return Icms;
                } else {
                    msg = null;
                    // Messages "A" and "B" join into "\nA\nB". The catch then prefixes the ICMS
                    // load text and the exception message.
                    msgErro.ForEach(m => msg = msg + "\n" + m);
                    throw new Exception(msg);
                }
            }
            catch (Exception ex) {
                msgErro = new List<string>() { "Erro ao carregar as informações de Icms. " + ex.Message };
                TrataExcecao(ex, msg: msgErro[0], apenasGravarLog: true, ignorarNivelAlerta: true);
                return new MdIcms();
            }
        }

        /// <summary>
        /// Unlike IPI, ISS and PIS/COFINS, this runs with no check on the item's codes. Any load
        /// message makes the result false and leaves the item unchanged. On success it copies
        /// origin, treatment, rate, base and value into the item.
        /// </summary>
        private bool CalculaIcms(ref ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, out string msgErro) {
            msgErro = null;
            List<string> lMsg = new List<string>();
            try {
                bool result = false;
                MdIcms icms = CarregaIcms(item, VlrLiquidoTotal, out lMsg);
                if (lMsg.Count > 0) {
                    foreach (var erro in lMsg) {
                        msgErro += "\n" + erro;
                    }
                } else {
                    result = true;
                    if (result) {
                        item.CodOrigemICMS = icms.Origem.Codigo;
                        item.CodTributacao = icms.Tributacao.Codigo;
                        // This overwrites the item's PercAliquotaICMS, the same field that
                        // CarregaIcms read, with the rate from the calculated tax.
                        item.PercAliquotaICMS = icms.Tributo.Aliquota.PercAliquota;
                        item.VlrBaseICMS = icms.Tributo.VlrBase;
                        item.VlrICMS = icms.Tributo.VlrTributo;
                    }
                }
                return result;
            }
            catch (Exception ex) {
                msgErro = "Erro ao calcular as informações de Icms. " + ex.Message;
                TrataExcecao(ex, msg: msgErro, apenasGravarLog: true, ignorarNivelAlerta: true);
                return false;
            }
        }
        #endregion

        #region PIS COFINS
        /// <summary>
        /// Builds either PIS or COFINS from one shared model. The tributo argument selects which of
        /// the item's fields are read: Pis reads the PIS fields, and any other value reads the
        /// COFINS fields.
        /// </summary>
        private MdPisCofins CarregaPisCofins(ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, EnmTributo tributo, out List<string> msgErro) {
            msgErro = new List<string>();
            try {
                string msg = null;
                MdPisCofins pisCofins = new MdPisCofins();
                var cst = tributo == EnmTributo.Pis ? item.CodCstPis : item.CodCstCofins;
                if (!string.IsNullOrEmpty(cst)) {
                    pisCofins.CST = bsPisCofins.CarregaCST(cst, tributo, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                } else
                    pisCofins.CST = new MdCstPisCofins();
                // The credit nature and credit type are always empty objects; only the CST, the
                // revenue nature and the rate are loaded.
                pisCofins.NaturezaCredito = new MdNaturezaCreditoPisCofins();
                pisCofins.TipoCredito = new MdTipoCreditoPisCofins();
                var natureza = tributo == EnmTributo.Pis ? item.CodNaturezaReceitaPis : item.CodNaturezaReceitaCofins;
                if (!string.IsNullOrEmpty(natureza)) {
                    // The revenue nature is looked up with the CST loaded just above, so the CST
                    // step must run first.
                    pisCofins.NaturezaReceita = bsPisCofins.CarregaNaturezaReceita(pisCofins.CST, natureza, tributo, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro.Add(msg);
                } else
                    pisCofins.NaturezaReceita = new MdNaturezaReceitaPisCofins();
                pisCofins.Tributo = new MdTributo();
                pisCofins.Tributo.VlrBase = VlrLiquidoTotal;
                var idAliquota = tributo == EnmTributo.Pis ? item.IdAliquotaPis : item.IdAliquotaCofins;
                pisCofins.Tributo.Aliquota = bsPisCofins.CarregaAliquotaPisCofins(idAliquota, tributo, out msg);
                if (!string.IsNullOrEmpty(msg))
                    msgErro.Add(msg);
                return pisCofins;
            }
            catch (Exception ex) {
                // The tax name is upper-cased from the enum, so EnmTributo.Pis gives "PIS" and
                // EnmTributo.Cofins gives "COFINS".
                msgErro = new List<string>() { "Erro ao carregar as informações de " + tributo.ToString().ToUpper() + ". " + ex.Message };
                TrataExcecao(ex, msg: msgErro[0], apenasGravarLog: true, ignorarNivelAlerta: true);
                return new MdPisCofins();
            }
        }

        /// <summary>
        /// Needs a non-empty CST for the chosen tax; otherwise the result is false with msgErro
        /// null. Load messages are appended but only a bsPisCofins.Calcular message makes the
        /// result false.
        /// </summary>
        private bool CalculaPisCofins(ref ArqPdvCfItemTributo item, decimal VlrLiquidoTotal, EnmTributo tributo, out string msgErro) {
            msgErro = null;
            List<string> lMsg = new List<string>();
            try {
                bool result = false;
                MdPisCofins pisCofins = null;
                var cst = tributo == EnmTributo.Pis ? item.CodCstPis : item.CodCstCofins;
                if (!string.IsNullOrEmpty(cst)) {
                    pisCofins = CarregaPisCofins(item, VlrLiquidoTotal, tributo, out lMsg);
                    if (lMsg.Count > 0) {
                        foreach (var erro in lMsg) {
                            msgErro += "\n" + erro;
                        }
                    }
                }
                if (pisCofins != null) {
                    string msg;
                    pisCofins = bsPisCofins.Calcular(pisCofins, tributo, out msg);
                    if (!string.IsNullOrEmpty(msg))
                        msgErro += "\n" + msg;
                    else
                        result = true;
                    if (result) {
                        // Values are written back only for Pis or Cofins. For any other tributo
                        // value, a clean calculation still returns true but leaves the item
                        // unchanged.
                        if (tributo == EnmTributo.Pis) {
                            item.CodCstPis = pisCofins.CST.Codigo;
                            item.CodNaturezaReceitaPis = pisCofins.NaturezaReceita.Codigo;
                            item.PercAliquotaPis = pisCofins.Tributo.Aliquota.PercAliquota;
                            item.VlrBasePis = pisCofins.Tributo.VlrBase;
                            item.VlrPis = pisCofins.Tributo.VlrTributo;
                        } else if (tributo == EnmTributo.Cofins) {
                            item.CodCstCofins = pisCofins.CST.Codigo;
                            item.CodNaturezaReceitaCofins = pisCofins.NaturezaReceita.Codigo;
                            item.PercAliquotaCofins = pisCofins.Tributo.Aliquota.PercAliquota;
                            item.VlrBaseCofins = pisCofins.Tributo.VlrBase;
                            item.VlrCofins = pisCofins.Tributo.VlrTributo;
                        }
                    }
                }
                return result;
            }
            catch (Exception ex) {
                msgErro = "Erro ao calcular as informações de " + tributo.ToString().ToUpper() + ". " + ex.Message;
                TrataExcecao(ex, msg: msgErro, apenasGravarLog: true, ignorarNivelAlerta: true);
                return false;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
