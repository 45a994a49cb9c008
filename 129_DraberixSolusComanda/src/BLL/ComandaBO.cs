/*
 * Handles comandas and mesas: it checks whether a code may be used and reads their items from
 * CMTCOMANDAVDA and CMTCOMANDAVDAAUX. It also builds daily indicators, prices and splits order
 * items, and writes print packets as XML files for a remote print folder. Other methods compute
 * consumption and cover charges, and link comandas to mesas with a shared password. Most reads go
 * through DAO and DAL objects built by the context constructor, while many writes run SQL text
 * directly on the DatabaseConnection. EnviarPedido rebuilds lstMontagens before pricing items, and
 * getPrecoVenda with a montage type reads that list, so the order of these calls matters.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Draberix.Class;
using Draberix.Database;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;
using Draberix.Solus.Comanda.DAL;
using Draberix.Solus.Entity.Entities.DBSOLUS;
using Draberix.Solus.Entity.Contexts;
using Draberix.Solus.Comanda.ML;
using Draberix.Log_Events;
using System.IO;
using MobComDataTransfer;
using Draberix.Serialization;
using Draberix.Functions;
using Draberix.Srv.Imp;
using System.Threading;
using System.Security.Cryptography;

#endregion

namespace Draberix.Solus.Comanda.BLL
{
    /// <summary>
    /// Each instance keeps the connection, the parameter object and working state (lstMontagens,
    /// sqlHelper, log). Several methods read and replace that state, so calls on one instance
    /// affect one another.
    /// </summary>
    public class ComandaBO
    {
        #region Properties

        // Vendas: Destravar preço web;
        public bool MobcomVendeProdutoPrecoWeb = false;

        public bool MobcomAdicionaObsProd = true;
       
        /// <summary>
        /// Highest and lowest prices per montage, keyed by idxMontagem. EnviarPedido clears and
        /// refills this list from the order before pricing each item. getPrecoVenda with a montage
        /// type looks items up here, so calling that overload on its own uses whatever the last
        /// EnviarPedido left.
        /// </summary>
        public List<Montagem> lstMontagens = new List<Montagem>();

        /// <summary>
        /// Created here and again in the first constructor. ConfiguraLog swaps in a LogEvents with
        /// a Path, and every error handler in the class writes through whichever instance is
        /// current.
        /// </summary>
        public LogEvents log = new LogEvents();

        /// <summary>
        /// Runs all raw SQL text in this class. EnviarPedido returns false straight away when it is
        /// null; other methods dereference it directly.
        /// </summary>
        private DatabaseConnection dbConnection;
        private dbUtils dbUtil;
        /// <summary>
        /// Shared parameter object. EnviarPedido and EmitirFechamento call Identificacao.Open on
        /// it, so the identification data read afterwards reflects the last point of sale opened.
        /// </summary>
        private Parametros paramSolus;
        /// <summary>
        /// Reassigned to a new SqlAssistant for each insert or delete, bound to the table that
        /// operation writes.
        /// </summary>
        private SqlAssistant sqlHelper;

        // DAL's DAO
        private CMTCOMANDAVDADAO _CMTCOMANDAVDADAO;
        /// <summary>
        /// These DAO and DAL objects are created only by the context constructor; after the first
        /// constructor they stay null. Any method that uses them then throws
        /// NullReferenceException, unless its own catch turns that into an empty result.
        /// </summary>
        private CMTCOMANDAVDADAL _CMTCOMANDAVDADAL;
        private CMTCOMANDASDAO _CMTCOMANDASDAO;
        private CMTCOMANDASDAL _CMTCOMANDASDAL;
        private PARAM_TOUCHDAO _PARAM_TOUCHDAO;
        private CDIMP_REMOTADAO _CDIMP_REMOTADAO;
        private CMTCOMANDAVDAAUXDAO _CMTCOMANDAVDAAUXDAO;
        /// <summary>
        /// Built from the DatabaseConnection rather than the context; it backs the daily indicator
        /// methods.
        /// </summary>
        private IndicadorDAL _IndicadorDAL;

        // Entities
        private PARAM_TOUCH _PARAM_TOUCH;

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every context-based accessor null and PARAM_TOUCH unloaded. Only the methods that
        /// query dbConnection directly work on an instance built this way.
        /// </summary>
        public ComandaBO(DatabaseConnection db, Parametros aParamSolus)
        {
            log = new LogEvents();
            dbConnection = db;
            dbUtil = new dbUtils(db);
            paramSolus = aParamSolus;
            
            _CDIMP_REMOTADAO = null;
            _CMTCOMANDASDAO = null;
            _CMTCOMANDASDAL = null;
            _CMTCOMANDAVDADAO = null;
            _CMTCOMANDAVDADAL = null;
            _PARAM_TOUCHDAO = null;
            _IndicadorDAL = null;
            _CMTCOMANDAVDAAUXDAO = null;
            _PARAM_TOUCH = null;
        }

        /// <summary>
        /// Creates every DAO and DAL over the same context and reads PARAM_TOUCH once. Later
        /// methods therefore see the parameter values as they were at construction.
        /// </summary>
        public ComandaBO(DBSOLUSContext dbsolus, DatabaseConnection db, Parametros aParamSolus)
        {
            dbConnection = db;
            dbUtil = new dbUtils(db);
            paramSolus = aParamSolus;
            
            _CDIMP_REMOTADAO = new CDIMP_REMOTADAO(dbsolus);
            _CMTCOMANDASDAO = new CMTCOMANDASDAO(dbsolus);
            _CMTCOMANDASDAL = new CMTCOMANDASDAL(dbsolus);
            _CMTCOMANDAVDADAO = new CMTCOMANDAVDADAO(dbsolus);
            _CMTCOMANDAVDADAL = new CMTCOMANDAVDADAL(dbsolus);
            _PARAM_TOUCHDAO = new PARAM_TOUCHDAO(dbsolus);
            _IndicadorDAL = new IndicadorDAL(dbConnection);
            _CMTCOMANDAVDAAUXDAO = new CMTCOMANDAVDAAUXDAO(dbsolus);
            
            // GetCodComandasOciosas reads MINUTOS_OCIOSA from this cached entity, so a change in
            // the database is only seen by a newly constructed instance.
            _PARAM_TOUCH = _PARAM_TOUCHDAO.Retrieve();
        }

        #endregion

        // Configura Log //
        public void ConfiguraLog(string pathLog)
        {
            // Replaces the log object rather than setting Path on the existing one, so any
            // reference taken before this call keeps the old target.
            log = new LogEvents()
            {
                Path = pathLog
            };
        }

        #region Métodos Gerais

        /// <summary>
        /// Retorna uma lista com todos os registros em CMTCOMANDAVDA.
        /// </summary>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetCMTCOMANDAVDA()
        {
            return _CMTCOMANDAVDADAO.Retrieve();
        }

        /// <summary>
        /// Retorna uma lista com todos os registros em CMTCOMANDAS.
        /// </summary>
        /// <returns></returns>
        public List<CMTCOMANDAS> GetCMTCOMANDAS()
        {
            return _CMTCOMANDASDAO.Retrieve();
        }

        /// <summary>
        /// Retorna uma lista com todos os registros em CDIMP_REMOTA.
        /// </summary>
        /// <returns></returns>
        public List<CDIMP_REMOTA> GetCDIMP_REMOTA()
        {
            return _CDIMP_REMOTADAO.Retrieve();
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que estão com status = 1.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public void GetItemsByCODCOMANDA(int codcomanda, out List<CMTCOMANDAVDA> items, out List<CMTCOMANDAVDAAUX> itemsAux)
        {
            // Passes the enum's numeric value straight to the int overload, so the switch in the
            // enum overload is not used here. The filter is Utilizando's underlying value.
            GetItemsByCODCOMANDAandSTATUS(codcomanda, (int)StatusItemComanda.Utilizando, out items, out itemsAux);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que estão com status = 1.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetItemsByCODCOMANDA(int codcomanda)
        {
            // Goes through the enum overload, whose default branch maps Utilizando to status 1.
            return GetItemsByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Utilizando);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda a partir dos parâmetros informados.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public void GetItemsByCODCOMANDAandSTATUS(int codcomanda, int status, out List<CMTCOMANDAVDA> items, out List<CMTCOMANDAVDAAUX> itemsAux)
        {
            items = new List<CMTCOMANDAVDA>();
            itemsAux = new List<CMTCOMANDAVDAAUX>();
            try
            {
                // Items and auxiliary items are filtered by the same numeric status, with one DAO
                // call each. Any exception from either call is rethrown to the caller.
                items = GetItemsByCODCOMANDAandSTATUS(codcomanda, status);
                itemsAux = GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, status);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Splits a scanned or typed code on '.'. "12.3" gives cod1 = 12 and cod2 = 3, while "12"
        /// gives cod1 = 12 and leaves cod2 at 0.
        /// </summary>
        public void GetCodMesaComanda(string conteudo, out int cod1, out int cod2)
        {
            cod1 = 0;
            cod2 = 0;
            try
            {
                string[] vlrs = conteudo.Split('.');
                string strAux = string.Empty;

                cod1 = ConvertValue.ToInt(vlrs[0]);

                // Only the first two parts are read, so "12.3.4" yields 12 and 3 and the rest is
                // ignored.
                if (vlrs.Length > 1)
                {
                    cod2 = ConvertValue.ToInt(vlrs[1]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Parses the text code into its two numbers and delegates; pedNrPessoas is whatever the
        /// int overload sets.
        /// </summary>
        public string VerificarStatusParaUtilizar(string codconteudo, out bool pedNrPessoas)
        {
            int cod1 = 0;
            int cod2 = 0;
            GetCodMesaComanda(codconteudo, out cod1, out cod2);
            pedNrPessoas = false;
            return VerificaStatusParaUtilizar(cod1, cod2, out pedNrPessoas);
        }

        /// <summary>
        /// Verifica se a comanda está liberada para ser utilizada.
        /// </summary>
        /// <param name="codcomanda">Cod da comanda que será verificada.</param>
        /// <returns></returns>
        public string VerificaStatusParaUtilizar(int cod1, int cod2, out bool pedNrPessoas)
        {
            try
            {
                pedNrPessoas = false;
                string ret = string.Empty;
                // An empty return means the code may be used; any other string is a message to
                // show. cod1 is looked up first, but cod2, when positive, has its status checked
                // before cod1's.
                CMTCOMANDAS comanda = _CMTCOMANDASDAO.GetCMTCOMANDASByCODCOMANDA(cod1);
                // A positive second code must exist with a non-negative status. Cobranca blocks
                // it. Aberta returns empty at once, without checking cod1's status or asking for
                // the people count. Any other status falls through to the cod1 checks below.
                if (comanda != null && cod2 > 0)
                {
                    // Deve ser selecionado uma Mesa Válida
                    CMTCOMANDAS comanda2 = _CMTCOMANDASDAO.GetCMTCOMANDASByCODCOMANDA(cod2);
                    // A missing row and a negative STATUS are both reported as "Mesa Inexistente".
                    if (comanda2 != null && comanda2.STATUS >= 0)
                    {
                        if (comanda2.STATUS == (int)StatusMesa.Cobranca)
                        {
                            return "Comanda em Cobrança";
                        }
                        else if (comanda2.STATUS == (int)StatusMesa.Aberta)
                        {
                            // Mensagem não retorna, pois será comparado com espaco em branco para saber se pode efetuar a utilização da comanda
                            return ret;
                        }
                    }
                    else
                    {
                        return "Mesa Inexistente";
                    }
                }
                // Same rules for cod1, but a missing or negative-status row gives "Comanda
                // Inexistente". The messages label cod1 as the mesa and cod2 as the comanda.
                if (comanda != null && comanda.STATUS >= 0)
                {
                    if (comanda.STATUS == (int)StatusMesa.Cobranca)
                    {
                        return "Mesa em Cobrança";
                    }
                    else if (comanda.STATUS == (int)StatusMesa.Aberta)
                    {
                        // Mensagem não retorna, pois será comparado com espaco em branco para saber se pode efetuar a utilização da comanda
                        return ret;
                    }
                }
                else
                {
                    return "Comanda Inexistente";
                }
                // Reached only when cod1 exists with a status that is neither Cobranca nor Aberta.
                // The people-count prompt is therefore asked only for a code that is not already
                // open or in cobrança.
                pedNrPessoas = PedeNumPessoas();
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que estão com status = 2.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetItemsFechadoByCODCOMANDA(int codcomanda)
        {
            return GetItemsByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Fechado);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que estão com status = 0.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetItemsCanceladoByCODCOMANDA(int codcomanda)
        {
            return GetItemsByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Cancelado);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que estão com status = 3.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDA> GetItemsCobrancaByCODCOMANDA(int codcomada)
        {
            return GetItemsByCODCOMANDAandSTATUS(codcomada, StatusItemComanda.Cobranca);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda que esteja com o status passado como parâmetro.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUS(int codcomanda, StatusItemComanda status)
        {
            try
            {
                // Maps the enum to the numbers stored in CMTCOMANDAVDA.STATUS: Cancelado 0,
                // Fechado 2, Cobranca 3, and every other value, Utilizando included, 1.
                switch (status)
                {
                    case StatusItemComanda.Cancelado:
                        return GetItemsByCODCOMANDAandSTATUS(codcomanda, 0);
                    case StatusItemComanda.Fechado:
                        return GetItemsByCODCOMANDAandSTATUS(codcomanda, 2);
                    case StatusItemComanda.Cobranca:
                        return GetItemsByCODCOMANDAandSTATUS(codcomanda, 3);
                    default:
                        return GetItemsByCODCOMANDAandSTATUS(codcomanda, 1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna todos os itens de acordo com o código da comanda.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private List<CMTCOMANDAVDA> GetItemsByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            return _CMTCOMANDAVDADAO.GetItemsByCODCOMANDAandSTATUS(codcomanda, status);
        }

        /// <summary>
        /// Verifica se a comanda está habilitada.
        /// </summary>
        /// <param name="NrComanda">Nr da comanda</param>
        /// <returns></returns>
        public bool ComandaHabilitada(int NrComanda)
        {
            try
            {
                // Reads HABILITADO for one code and converts it with ToBool. A query or conversion
                // error is logged and reported as not enabled.
                return dbConnection.SQL("SELECT HABILITADO FROM CMTCOMANDAS WHERE CODCOMANDA = " + NrComanda.ToString()).ToBool();
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao verificar se a comanda está habilitada!", ex);
                return false;
            }
        }

        /// <summary>
        /// Verifica se ao abrir uma comanda deverá ser informado o nr de pessoas
        /// </summary>
        /// <returns></returns>
        public bool PedeNumPessoas()
        {
            try
            {
                // Reads the flag from param_pdv_geral without a filter, so the first row returned
                // decides. Errors are logged and give false.
                return dbConnection.SQL("SELECT CMD_PEDE_NUM_PESSOAS_GERAR_FECHAR FROM param_pdv_geral").ToBool();
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao verificar parametro PedeNumPessoas!", ex);
                return false;
            }
        }

        /// <summary>
        /// Retorna uma lista com todos os itens auxiliares de uma comanda que estão com status = 1.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresByCODCOMANDA(int codcomanda)
        {
            return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Utilizando);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens auxiliares de uma comanda que estão com status = 2.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresFechadoByCODCOMANDA(int codcomanda)
        {
            return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Fechado);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens auxiliares de uma comanda que estão com status = 0.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresCanceladoByCODCOMANDA(int codcomanda)
        {
            return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, StatusItemComanda.Cancelado);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens auxiliares de uma comanda que estão com status = 3.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <returns></returns>
        public List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresCobrancaByCODCOMANDA(int codcomada)
        {
            return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomada, StatusItemComanda.Cobranca);
        }

        /// <summary>
        /// Retorna uma lista com todos os itens auxiliares de uma comanda que esteja com o status passado como parâmetro.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresByCODCOMANDAandSTATUS(int codcomanda, StatusItemComanda status)
        {
            try
            {
                // Same status mapping as the item version above, applied to the auxiliary item
                // table.
                switch (status)
                {
                    case StatusItemComanda.Cancelado:
                        return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, 0);
                    case StatusItemComanda.Fechado:
                        return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, 2);
                    case StatusItemComanda.Cobranca:
                        return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, 3);
                    default:
                        return GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, 1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna todos os itens auxiliares de acordo com o código da comanda.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        private List<CMTCOMANDAVDAAUX> GetItemsAuxiliaresByCODCOMANDAandSTATUS(int codcomanda, int status)
        {
            return _CMTCOMANDAVDAAUXDAO.GetItemsAuxiliaresByCODCOMANDAandSTATUS(codcomanda, status);
        }

        public int GetCountMesasOcupadas()
        {
            return (this._IndicadorDAL.GetCountMesasOcupadas());
        }

        public decimal GetValorTicketCliente()
        {
            try
            {
                decimal ret = 0;
                decimal vlrtotal = 0;
                int count = 0;
                count = this.GetCountPessoasMesasPagasDataAtual();
                vlrtotal = _IndicadorDAL.GetValorTotalMesasPagasDataAtual();
                // Average spend per person today: 300.00 paid by 12 people gives 25.00. When the
                // people count is 0 the divisor becomes 1, so the whole paid total is returned.
                // Any error returns 0.
                ret = vlrtotal / (count == 0 ? 1 : count);
                return ret;
            }
            catch
            {
                return 0;
            }
        }

        public int GetCountMesasPagasDataAtual()
        {
            int ret = 0;
            try
            {
                DataSet dsRet = this._IndicadorDAL.GetCountSomaMesasPagasDataAtual();
                // Counts the rows returned for paid mesas today, one per row. A missing table or
                // an exception yields 0.
                if ((dsRet.Tables.Count > 0) && (dsRet.Tables[0].Rows.Count > 0))
                {
                    for (int i = 0; i < dsRet.Tables[0].Rows.Count; i++)
                    {
                        ret++;
                    }
                }
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }

        public decimal GetValorTotalMesasPagasDataAtual()
        {
            return (this._IndicadorDAL.GetValorTotalMesasPagasDataAtual());
        }

        public decimal GetValorTotalMesasDataAtual()
        {
            return (this._IndicadorDAL.GetValorTotalMesasDataAtual());
        }

        public decimal GetValorTotalMesasUltimaHora()
        {
            return (this._IndicadorDAL.GetValorTotalMesasUltimaHora());
        }

        public decimal GetValorMedioMesasPagasDataAtual()
        {
            decimal ret = 0;
            int count = this.GetCountMesasPagasDataAtual();
            decimal vlrtotal = this._IndicadorDAL.GetValorTotalMesasPagasDataAtual();
            // Average per paid mesa: 450.00 over 3 mesas gives 150.00. Returns 0 when either the
            // count or the total is zero or less.
            if ((count > 0) && (vlrtotal > 0))
            {
                ret = vlrtotal / (count == 0 ? 1 : count);
            }
            return ret;
        }

        public int GetCountPessoasMesasPagasDataAtual()
        {
            int ret = 0;
            try
            {
                DataSet dsRet = this._IndicadorDAL.GetCountPessoasMesasPagasDataAtual();
                if ((dsRet.Tables.Count > 0) && (dsRet.Tables[0].Rows.Count > 0))
                {
                    for (int i = 0; i < dsRet.Tables[0].Rows.Count; i++)
                    {
                        // Adds the NRPESSOAS of every returned row. This total is the divisor used
                        // by GetValorTicketCliente.
                        ret += ConvertValue.ToInt("NRPESSOAS", i, dsRet);
                    }
                }
            }
            catch
            {
                ret = 0;
            }
            return ret;
        }

        public TimeSpan GetPeriodoTotalPermanenciaMesasPagas()
        {
            TimeSpan ret = new TimeSpan();
            try
            {
                TimeSpan hora;
                DateTime timeSpan = new DateTime(0);
                DataSet dsRet = this._IndicadorDAL.GetPeriodoTotalPermanenciaMesasPagas();
                if ((dsRet.Tables.Count > 0) && (dsRet.Tables[0].Rows.Count > 0))
                {
                    for (int i = 0; i < dsRet.Tables[0].Rows.Count; i++)
                    {
                        // Each HRPERMANENCIA is read as a DateTime and only its hour, minute and
                        // second are added, so any day part of a stored value is dropped.
                        DateTime hr = ConvertValue.ToDateTime("HRPERMANENCIA", i, dsRet);
                        hora = new TimeSpan(hr.Hour, hr.Minute, hr.Second);
                        ret = ret.Add(hora);
                    }
                }
            }
            catch
            {
                return new TimeSpan(0, 0, 0);
            }
            return ret;
        }

        public string GetPeriodoMedioPermanenciaMesasPagas()
        {
            try
            {
                TimeSpan media = new TimeSpan();
                TimeSpan total = GetPeriodoTotalPermanenciaMesasPagas();
                int cont = GetCountMesasPagasDataAtual();
                // Divides the summed stay by the paid-mesa count in ticks: 3h30m over 2 mesas
                // gives 1h45m, shown as "01:45:00". A zero count divides by 1.
                media = TimeSpan.FromTicks(total.Ticks / (cont == 0 ? 1 : cont));
                // Only the Hours, Minutes and Seconds of the average are used, so an average of 25
                // hours shows as "01:00:00". An error returns "00:00:00".
                DateTime ret = new DateTime(1991, 1, 1, media.Hours, media.Minutes, media.Seconds);
                return ret.ToString("HH:mm:ss");
            }
            catch
            {
                return "00:00:00";
            }
        }

        public string[] GetCodComandasDisponiveis()
        {
            string[] ret = new string[0];
            try
            {
                // Turns the DAL's available comandas into their CODCOMANDA strings, in list order.
                // An empty list or any exception gives an empty array. The two methods below do
                // the same for comandas in cobrança and in use.
                List<CMTCOMANDAS> lstComandas = this._CMTCOMANDASDAL.GetCodComandasDisponiveis();
                if (lstComandas.Count > 0)
                {
                    ret = new string[lstComandas.Count];
                    for (int i = 0; i < lstComandas.Count; i++)
                    {
                        ret[i] = lstComandas[i].CODCOMANDA.ToString();
                    }
                }
                return ret;
            }
            catch
            {
                return new string[0];
            }
        }

        public string[] GetCodComandasEmCobranca()
        {
            string[] ret = new string[0];
            try
            {
                List<CMTCOMANDAS> lstComandas = this._CMTCOMANDASDAL.GetCodComandasEmCobranca();
                if (lstComandas.Count > 0)
                {
                    ret = new string[lstComandas.Count];
                    for (int i = 0; i < lstComandas.Count; i++)
                    {
                        ret[i] = lstComandas[i].CODCOMANDA.ToString();
                    }
                }
                return ret;
            }
            catch
            {
                return new string[0];
            }
        }

        public string[] GetCodComandasEmUso()
        {
            string[] ret = new string[0];
            try
            {
                List<CMTCOMANDAS> lstComandas = this._CMTCOMANDASDAL.GetCodComandasEmUso();
                if (lstComandas.Count > 0)
                {
                    ret = new string[lstComandas.Count];
                    for (int i = 0; i < lstComandas.Count; i++)
                    {
                        ret[i] = lstComandas[i].CODCOMANDA.ToString();
                    }
                }
                return ret;
            }
            catch
            {
                return new string[0];
            }
        }

        public string[,] GetCodComandasOciosas()
        {
            string[,] ret = new string[0, 0];
            try
            {
                TimeSpan diferenca;
                // Builds an n×2 array of [code, idle time] for codes whose open item was stamped
                // more than MINUTOS_OCIOSA minutes ago. The full list is read only to know how
                // many codes to try.
                List<CMTCOMANDAS> lstComandas = this._CMTCOMANDASDAL.Retrieve();
                if (lstComandas.Count > 0)
                {
                    List<string[,]> lstAux = new List<string[,]>();
                    int ind = 0;
                    // Treats 1..Count as the codes to check. A code outside that range is not
                    // examined, and a number in the range with no open item is skipped.
                    for (int i = 1; i < lstComandas.Count + 1; i++) // primeiro item do array com codigocomanda = 1
                    {
                        // Looks up the date and time of the code's items with the Utilizando
                        // status. Null means nothing is open, so the code is not listed.
                        CMTCOMANDAVDA mesa = this._CMTCOMANDAVDADAL.GetDataHoraComandaByCODCOMANDAandSTATUS(i, (int)StatusItemComanda.Utilizando);
                        // A null MINUTOS_OCIOSA counts as 0, so any open code with positive
                        // elapsed time is listed. With _PARAM_TOUCH null the dereference throws
                        // and the catch returns an empty array.
                        double minutos_ociosa = this._PARAM_TOUCH.MINUTOS_OCIOSA.GetValueOrDefault();
                        if (mesa != null)
                        {
                            DateTime dtAbertura = mesa.DATAHORA.GetValueOrDefault();
                            DateTime dtAtual = DateTime.Now;
                            DateTime dtOciosa = new DateTime();

                            diferenca = dtAtual.Subtract(dtAbertura);

                            // With MINUTOS_OCIOSA = 30 and an item opened 45 minutes ago, 45 > 30,
                            // so the row [code, "00:45:00"] is added.
                            if (diferenca.TotalMinutes > minutos_ociosa)
                            {
                                // Adds the elapsed span to DateTime's minimum and formats it as
                                // HH:mm:ss, which keeps only the time of day, so 26 hours idle
                                // shows as "02:00:00".
                                dtOciosa = dtOciosa.Add(diferenca);

                                lstAux.Add(new string[,] { { "", "" } });

                                lstAux[ind][0, 0] = i.ToString();
                                lstAux[ind][0, 1] = dtOciosa.ToString("HH:mm:ss");
                                ind++;
                            }
                        }
                    }
                    // Copies the one-row arrays into the final rectangular array in the order
                    // found. With no idle codes the result has zero rows.
                    ret = new string[lstAux.Count, 2];
                    int cont = 0;
                    while (cont < lstAux.Count)
                    {
                        ret[cont, 0] = lstAux[cont][0, 0];
                        ret[cont, 1] = lstAux[cont][0, 1];
                        cont++;
                    }
                }
                return ret;
            }
            catch
            {
                return new string[0, 0];
            }
        }

        public string[,] GetCodComandasTodas()
        {
            string[,] ret = new string[0, 0];
            // Has no try, so DAL errors reach the caller. Column 0 holds the code and column 1 the
            // status as text, with a null STATUS written as "0".
            List<CMTCOMANDAS> lstComandas = this._CMTCOMANDASDAL.Retrieve();
            if (lstComandas.Count > 0)
            {
                ret = new string[lstComandas.Count, 2]; // [i,0] Código da comanda - [i,1] Status da comanda
                for (int i = 0; i < lstComandas.Count; i++)
                {
                    ret[i, 0] = lstComandas[i].CODCOMANDA.ToString();
                    ret[i, 1] = (lstComandas[i].STATUS ?? 0).ToString();

                    // Se a Comanda está com STATUS = 1 (Ocupada), verificar se é uma mesa.
                    // Se for mesa, verificar se tem comandas filhas depois qual o status das mesmas
                    if (ret[i, 1].Equals("1")) 
                    {
                      int codCom = ConvertValue.ToInt(ret[i, 0]);
                      // For status "1", the DAL's in-use status for that code replaces the stored
                      // one, so a mesa's entry can reflect its linked comandas.
                      ret[i, 1] = this._CMTCOMANDASDAL.GetStatusComandaEmUsoByCODCOMANDA(codCom).ToString();
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Retorna o preço de venda do produto, de acordo com a montagem em que foi selecionado.
        /// </summary>
        /// <param name="item">Item do pedido.</param>
        /// <param name="tipoMontagem">Tipo de montagem para averiguação.</param>
        /// <returns></returns>
        public decimal getPrecoVenda(PedidoItem item, enmTipoMontagem tipoMontagem)
        {
            decimal ret = 0;
            decimal maiorPreco = -1;
            decimal menorPreco = -1;
            decimal precoVendaTemp = item.PrecoVenda;
            try
            {
                // Items in a montage are priced by tipoMontagem. Correto uses the item's own web
                // or sale price; Maior and Menor use the highest or lowest price in the montage;
                // any other value uses PrecoVenda. Items without a montage use the item's own
                // price.
                if (item.idMontagem> 0)
                {
                    // If lstMontagens has no entry for this idMontagem, FirstOrDefault returns
                    // null and the member access throws. The empty catch then leaves
                    // precoVendaTemp at item.PrecoVenda.
                    maiorPreco = lstMontagens.FirstOrDefault(m => m.idxMontagem == item.idMontagem).maiorPreco;
                    menorPreco = lstMontagens.FirstOrDefault(m => m.idxMontagem == item.idMontagem).menorPreco;

                    switch (tipoMontagem)
                    {
                        case enmTipoMontagem.Correto:
                            precoVendaTemp = this.getPrecoVenda(item);
                            break;
                        case enmTipoMontagem.Maior:
                            // A two-flavour montage priced 40.00 and 50.00 gives 50.00 to each
                            // part under Maior and 40.00 under Menor. The parts' fractional
                            // quantities then split that price.
                            precoVendaTemp = maiorPreco;
                            break;
                        case enmTipoMontagem.Menor:
                            precoVendaTemp = menorPreco;
                            break;
                        default:
                            precoVendaTemp = item.PrecoVenda;
                            break;
                    }
                }
                else
                {
                    precoVendaTemp = this.getPrecoVenda(item);
                }
            }
            catch
            {
            }

            ret = precoVendaTemp;
            
            return ret;
        }

        /// <summary>
        /// Retorna o preço de venda do item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public decimal getPrecoVenda(PedidoItem item)
        {
            try
            {
                // With MobcomVendeProdutoPrecoWeb on, the web price is used. A result of exactly 0
                // falls back to PrecoVenda, so an item sent with PrecoWeb = 0 sells at its sale
                // price.
                decimal ret = item.PrecoVenda;

                // Vendas: Destravar preço web;
                // Modo de usar: O Mobcom Web deverá passar o preco web na propriedade item.PrecoWeb
                if (this.MobcomVendeProdutoPrecoWeb)
                {
                   ret = item.PrecoWeb;
                }
                else
                {
                   ret = item.PrecoVenda;
                }

                if (ret == 0)
                {
                   ret = item.PrecoVenda;
                }

                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna a qtde que será gravada no Banco de Dados de acordo com o valor passado como parâmetro.
        /// Ex. 1/6 => 0,166666
        /// </summary>
        /// <param name="Qtde">Qtde passada como informada no Smart.</param>
        /// <returns></returns>
        public decimal getQtdeReal(string Qtde, int contadorMont)
        {
            // Dots become commas before conversion. This matters only for the default branch,
            // since the fraction cases contain no dot.
            Qtde = Qtde.Replace('.', ',');
            try
            {
                switch (Qtde)
                {
                    // Within one montage, the first entry (contadorMont = 0) gets the larger
                    // rounding: for 1/6 the first is 0.167 and the others 0.166.
                    case "1/6":
                        {
                            if (contadorMont > 0) // Se o primeiro registro não for montagem (contador = 0) manter a primeira fração maior que a segunda (inverter a ordem)
                            {
                                return (decimal)0.166; // 1/6
                            }
                            else
                            {
                                return (decimal)0.167; // 1/6
                            }
                        }
                    // For thirds, the first entry gets 0.334 and the next two 0.333, which adds up
                    // to 1.000.
                    case "1/3":
                        {
                            if (contadorMont > 0) // Se o primeiro registro não for montagem (contador = 0) manter a primeira fração maior que a segunda (inverter a ordem)
                            {
                                return (decimal)0.333; // 1/3
                            }
                            else
                            {
                                return (decimal)0.334; // 1/3
                            }
                        }
                    // Halves, quarters and eighths are exact at three decimals, so every entry
                    // gets the same value.
                    case "1/2":
                        return (decimal)0.5; // 1/2
                    case "1/4":
                        return (decimal)0.25; // 1/4
                    case "1/8":
                        return (decimal)0.125; // 1/8
                    default:
                        // Any other text, such as "2" or "1,5", is converted as a plain decimal.
                        return ConvertValue.ToDecimal(Qtde);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna a qtde que será gravada no Banco de Dados de acordo com o valor passado como parâmetro.
        /// Exemplo.:
        /// 2 Produtos => 0,50.
        /// </summary>
        /// <param name="Qtde">Qtde informada</param>
        /// <param name="qtdeItens">Qtde total de itens (divisão inteira)</param>
        /// <param name="contadorMont"></param>
        /// <returns></returns>
        public decimal getQtdeReal(string Qtde, int qtdeItens, int contadorMont)
        {
            try
            {
                // This variant is driven by how many items share the product, from 1 to 10: each
                // count gives 1/count to three decimals. Counts above 10 or below 1 fall back to
                // converting Qtde.
                switch (qtdeItens)
                {
                    case 1: // 1
                        return 1;
                    case 2: // 1/2
                        return (decimal)0.50;
                    case 3: // 1/3
                        // As in the text form, the first entry gets the larger rounding for
                        // thirds, sixths and ninths.
                        if (contadorMont > 0)
                        {
                            return (decimal)0.333; // 1/3
                        }
                        else
                        {
                            return (decimal)0.334;
                        }
                    case 4: // 1/4
                        return (decimal)0.25;
                    case 5: // 1/5
                        return (decimal)0.2;
                    case 6: // 1/6
                        if (contadorMont > 0)
                        {
                            return (decimal)0.166; // 1/6
                        }
                        else
                        {
                            return (decimal)0.167; // 1/6
                        }
                    case 7: // 1/7
                        // Sevenths use a different test: 0.143 while contadorMont is below 7, and
                        // 0.142 from 7 on.
                        if (contadorMont < 7)
                        {
                            return (decimal)0.143; // 1/7
                        }
                        else
                        {
                            return (decimal)0.142; // 1/7
                        }
                    case 8: // 1/8
                        return (decimal)0.125; // 1/8
                    case 9: // 1/9
                        // For ninths, the first entry gets 0.112 and the other eight 0.111, so
                        // 0.112 + 8 × 0.111 = 1.000.
                        if (contadorMont > 0)
                        {
                            return (decimal)0.111; // 1/9
                        }
                        else
                        {
                            return (decimal)0.112; // 1/9
                        }
                    case 10: // 1/10
                        return (decimal)0.1; // 1/10
                    default:
                        return ConvertValue.ToDecimal(Qtde);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna o valor total do item de acordo com o preço de venda e a qtde informada.
        /// </summary>
        /// <param name="precoVenda">Preço de venda do produto.</param>
        /// <param name="aQtde">Qtde do produto no qual será efetuado o cálculo.</param>
        /// <returns></returns>
        public decimal getValorTotal(decimal precoVenda, decimal aQtde, bool truncar)
        {
            try
            {
                decimal ret = 0;
                if (truncar)
                {
                    // The quantity is rounded to three places before multiplying, then the product
                    // is cut or rounded to two places. 25.90 × 0.167 = 4.3253 gives 4.32 when
                    // truncar is true and 4.33 otherwise.
                    ret = ConvertValue.ToDecimal((precoVenda * Math.Round(aQtde, 3)), enmCalcType.Truncate, 2);
                }
                else
                {
                    ret = ConvertValue.ToDecimal((precoVenda * Math.Round(aQtde, 3)), enmCalcType.Round, 2);
                }
                return ret;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool EnviarPedido(Pedido pedido, string serverPath, int identPv, string nomeVendedor, List<CDOBSERVACAOPROD> observacoesProd, int vlrNrPessoas) 
        {
            string mensagem;
            // For callers that do not need the message; the out value is discarded.
            return EnviarPedido(pedido, serverPath, identPv, nomeVendedor, observacoesProd, out mensagem, vlrNrPessoas);
        }

        public bool EnviarPedido(Pedido pedido, string serverPath, int identPv, string nomeVendedor, List<CDOBSERVACAOPROD> observacoesProd, out string mensagem, int vlrNrPessoas)
        {
            // mensagem is left empty on every path of this method.
            mensagem = "";

            // Without a connection nothing is built or written, and the order counts as not sent.
            if (this.dbConnection == null)
            {
                return false;
            }

            dbUtil = new dbUtils(this.dbConnection);
            // Loads the identification for this point of sale under the module name MOBCOM. The
            // packet's Origem fields are read from it further down.
            this.paramSolus.Identificacao.Open(identPv, "MOBCOM");
            
            // Folder that receives the finished packet file.
            string _pathImpRemota = paramSolus.Geral.PathImpRemota;

            // Position of the current item inside a run of consecutive items with the same
            // non-zero idMontagem. getQtdeReal uses it to choose the larger or smaller rounding.
            int contadorMont = 0;

            // Variáveis para calcular preço de acordo com as montagens
            int idMontagemTemp = -1;

            // The name has two day-to-millisecond stamps from separate DateTime.Now calls. The
            // same name is the key recorded in CDCONTROLE_IMPRESSAO.
            string nomeArqImp = "IMP_" + DateTime.Now.ToString("ddHHmmssfff") + "_1_" + DateTime.Now.ToString("ddHHmmssfff") + ".xml";

            PctImpressao pctImpressao = new PctImpressao();
            pctImpressao.pesquisarImp_Remota = true;

            #region Calcula Maior/Menor valores de montagens //
           
            /// Pegar os registros que possui montagem e do resultado, retirar os registros duplicados
            lstMontagens = new List<Montagem>();
            // Keeps one item per distinct non-zero idMontagem using an equality lambda, so each
            // montage gets exactly one Montagem entry.
            IEnumerable<PedidoItem> itensComMontagem = pedido.items.FindAll(i => i.idMontagem > 0).Distinct((x, y) => { return x.idMontagem == y.idMontagem; });
            foreach (PedidoItem mont in itensComMontagem)
            {
                /// Pegar todos os itens da montagem em questão para pegar o Maior e Menor preço
                List<PedidoItem> itensDaMontagem = pedido.items.FindAll(i => i.idMontagem == mont.idMontagem);
                // The maximum and minimum are taken over every item of the montage in the order,
                // not only consecutive ones.
                Montagem montagem = new Montagem();

                montagem.idxMontagem = mont.idMontagem;
                
                // Vendas: Destravar preço web;
                if (this.MobcomVendeProdutoPrecoWeb)
                {
                  // With web pricing on, the extremes come from PrecoWeb; otherwise they come from
                  // PrecoVenda.
                  montagem.maiorPreco = itensDaMontagem.Max(i => i.PrecoWeb);
                  montagem.menorPreco = itensDaMontagem.Min(i => i.PrecoWeb);
                }
                else
                {
                  montagem.maiorPreco = itensDaMontagem.Max(i => i.PrecoVenda);
                  montagem.menorPreco = itensDaMontagem.Min(i => i.PrecoVenda);
                }

                lstMontagens.Add(montagem);
            }

            // Each item is counted, priced, given an observation text and added to the packet in
            // order. The first item also fills the packet header.
            for (int i = 0; i < pedido.items.Count; i++)
            {
                // idMontagem values 5, 5, 5, 0, 0, 7 give contadorMont 0, 1, 2, 0, 0, 0. The != 0
                // test keeps every item without a montage at 0, and starting from -1 keeps the
                // first item at 0.
                if (pedido.items[i].idMontagem == idMontagemTemp && pedido.items[i].idMontagem != 0)
                {
                    contadorMont++;
	            }
                else
                {
                    idMontagemTemp = pedido.items[i].idMontagem;
                    contadorMont = 0;
                }
	            #endregion
	            #region Pegar precoVenda, qtdeReal e valorTotal baseado nas configs da GDD

              // Pegar preco venda
	            decimal precoVenda    = getPrecoVenda (pedido.items[i], paramSolus.Vendas.PedidoTipoMontagemItem); 

              // Pegar qtde real
	            decimal qtdeReal      = getQtdeReal(pedido.items[i].qtde, contadorMont);

              // Pegar valor total
	            decimal valorTotal    = getValorTotal(precoVenda, qtdeReal, paramSolus.Vendas.Truncar_Vlr_Prod);

	            #endregion

            // Writes the rounded price back into the order item before PreencherProduto copies
            // PrecoVenda into VlrVenda, so the packet carries the montage-adjusted price.
            pedido.items[i].PrecoVenda = Math.Round(precoVenda, 2);

	          #region Observações de Produto

            // Formata as obs para aparecerem na cozinha
            string xObs = "";

            // Each known observation code becomes prefix + description + " / ", then the typed
            // text is appended. Prefixes "Sem " and "Com " with descriptions "Cebola" and "Gelo"
            // and no typed text give "Sem Cebola / Com Gelo /". Removing the slash then leaves
            // "Sem Cebola / Com Gelo ".
            if (pedido.items[i].obs != null)
            {
               for (int j = 0; j < pedido.items[i].obs.Length; j++)
               {
                  string simNao = "";

                  // When Filtrocomsem has entries, it is indexed by the same position as obs, so
                  // it must be at least as long as obs.
                  if (pedido.items[i].Filtrocomsem != null && pedido.items[i].Filtrocomsem.Length > 0)
                  {
                     simNao = pedido.items[i].Filtrocomsem[j];
                  }

                  // Codes with no matching CDOBSERVACAOPROD add nothing to the note.
                  CDOBSERVACAOPROD observacao = observacoesProd.FirstOrDefault(o => o.CODOBSPROD == pedido.items[i].obs[j]);

                  if (observacao != null)
                  {
                     string strDsc = observacao != null ? observacao.DESCRICAO : "CODOBSPROD = " + pedido.items[i].obs[j].ToString();
                     xObs += simNao + strDsc + " / ";
                  }

               }
               xObs += pedido.items[i].obsAdd; // Obs digitada pelo cliente
               xObs = xObs.Trim();
               // Only one trailing slash is removed, and the space before it stays.
               if (xObs.Length > 0 && xObs[xObs.Length - 1] == '/')
               {
                  xObs = xObs.Remove(xObs.Length - 1, 1);
               }
            }
            else if (pedido.items[i].obsAdd != "")
            {
               // Without observation codes only the typed text is used. A null obsAdd is not equal
               // to "" and concatenates as empty.
               xObs += pedido.items[i].obsAdd; // Obs digitada pelo cliente
               xObs = xObs.Trim();
               if (xObs.Length > 0 && xObs[xObs.Length - 1] == '/')
               {
                  xObs = xObs.Remove(xObs.Length - 1, 1);
               }
            }

	          #endregion

            // Packet header fields are filled once, from the order data while handling the first
            // item.
            if (i == 0)
            {
               // Set from mesaImp when positive, but overwritten with pedido.mesa further down in
               // this block. mesaImp therefore ends up only in Origem.Codigo.
               pctImpressao.Comanda = ((pedido.mesaImp > 0) ? pedido.mesaImp : pedido.mesa);

               // Preencher Observacao da comanda 
               if (pedido.mesaImp > 0)
               {
                  // When a separate print number is used, the order's own mesa number is kept in
                  // the note.
                  pctImpressao.Observacao = "Comanda : " + pedido.mesa;
               }

               pctImpressao.CodVendedor = pedido.idGarcon;
               pctImpressao.NomeVendedor = nomeVendedor;
               pctImpressao.NrPessoas = vlrNrPessoas;
               pctImpressao.Origem.Codigo = ((pedido.mesaImp > 0) ? pedido.mesaImp : pedido.mesa);
               // An empty module description falls back to "TERMINAL", and an empty point-of-sale
               // name to "MOBCOM".
               pctImpressao.Origem.Descricao = (paramSolus.Identificacao.descrModulo == "") ? "TERMINAL" : paramSolus.Identificacao.descrModulo;
               pctImpressao.Origem.IdCdOrigem = paramSolus.Identificacao.idOrigem;
               pctImpressao.Origem.IdentificadorPV = paramSolus.Identificacao.identificadorPV;
               pctImpressao.Origem.PontoVenda = (String.IsNullOrEmpty(paramSolus.Identificacao.pontovenda)) ? "MOBCOM" : paramSolus.Identificacao.pontovenda;
               pctImpressao.Titulo = "Mesa";
               pctImpressao.Comanda = pedido.mesa;
               pctImpressao.Integracao = true;
               pctImpressao.NomeCliente = pedido.nomeCliente;
            }

            // Manda mais de uma impressão caso a quantidade seja maior que 1
            if (qtdeReal > 1 && pedido.items[i].Separa_Unidades && !pedido.items[i].Pesavel)
            {
               // Units print separately when qtdeReal > 1, Separa_Unidades is set and the item is
               // not Pesavel. The raw qtde is parsed again, so 3 gives three lines of quantity 1,
               // and a fractional rest adds one more line. Each of these lines gets precoVenda as
               // its total.
               decimal qtdeReal2 = ConvertValue.ToDecimal(pedido.items[i].qtde);
               int qtdeInteira = ConvertValue.ToInt(qtdeReal2);
               decimal qtdeFracionado = qtdeReal2 - ConvertValue.ToDecimal(qtdeInteira);

               for (int z = 0; z < qtdeInteira; z++)
               {
                  pctImpressao.Items.Add(PreencherProduto(pedido, i, xObs, 1, precoVenda));
               }

               if (qtdeFracionado > 0)
               {
                  // The leftover fraction after the whole units becomes its own line.
                  pctImpressao.Items.Add(PreencherProduto(pedido, i, xObs, qtdeFracionado, precoVenda));
               }
            }
            else
            {
               // Every other item goes as a single line with the computed quantity and total.
               pctImpressao.Items.Add(PreencherProduto(pedido, i, xObs, qtdeReal, valorTotal));
            }
         }

            // The packet is first written to a SERVERFILES folder under serverPath, created if
            // needed, and then moved to the remote print folder.
            if (!Directory.Exists(serverPath + "\\SERVERFILES"))
            {
                Directory.CreateDirectory(serverPath + "\\SERVERFILES");
            }
            
            // When the file exists, the move's result replaces the Serialize result. If the file
            // is not there after serialising, the Serialize result is returned.
            bool foiEnviado = Srl.Serialize(serverPath + "\\SERVERFILES\\" + nomeArqImp, pctImpressao);
            if (File.Exists(serverPath + "\\SERVERFILES\\" + nomeArqImp))
            {
                foiEnviado = Files.MoveSecurity(serverPath + "\\SERVERFILES\\" + nomeArqImp, _pathImpRemota, true);

                // Retries once after 500 ms, this time calling MoveSecurity without the third
                // argument.
                if (foiEnviado == false)
                {
                    Thread.Sleep(500);
                    foiEnviado = Files.MoveSecurity(serverPath + "\\SERVERFILES\\" + nomeArqImp, _pathImpRemota);
                }
            }

            // Registra os pedidos que foram processados
            registraPedidosProcessados(nomeArqImp);

            // The file name is recorded in CDCONTROLE_IMPRESSAO whether or not the move succeeded;
            // the return value reports only the send.
            return foiEnviado;
        }

        /// <summary>
        /// Copies one order item into a Prod print line. Quantity and total come from the caller,
        /// so one item can produce several lines. Flags.Montado is set for any positive idMontagem.
        /// </summary>
        private static Prod PreencherProduto(Pedido pedido, int i, string xObs, decimal quantidade, decimal vlrTotal)
        {
            Prod ret = new Prod();

            ret.DtHrAtual = pedido.items[i].DataHora;
            ret.CodBarra = pedido.items[i].codBarra;
            ret.Qtde = quantidade;
            ret.VlrVenda = pedido.items[i].PrecoVenda;
            ret.VlrTotal = vlrTotal;
            ret.LugarNaMesa = pedido.items[i].LugarMesa;
            ret.CodProd = pedido.items[i].CodProd;
            ret.Descricao = pedido.items[i].descricao;
            ret.DescricaoPDV = pedido.items[i].descricao;
            ret.Unidade = pedido.items[i].unidade;
            ret.Obs = xObs;
            ret.IdMontagem = pedido.items[i].idMontagem;
            ret.Flags.Montado = pedido.items[i].idMontagem > 0 ? true : false;
            ret.IdCombo = pedido.items[i].IdCombo;
            ret.NomeCombo = pedido.items[i].NomeCombo;
            ret.ObsCombo = pedido.items[i].ObsCombo;
            ret.QtdeCombo = pedido.items[i].QtdeCombo;
            ret.IdPedemais = pedido.items[i].IdPedemais;

            return ret;
        }

        private bool pedidoJaProcessado(string fileName)
        {
            // Looks the name up in CDCONTROLE_IMPRESSAO.IDENTIFICACAO as a quoted literal; a count
            // above 0 means it is already registered.
            int itensProcessados = this.dbConnection.SQL("SELECT COUNT(*) FROM CDCONTROLE_IMPRESSAO WHERE IDENTIFICACAO = " + fileName.AsQuoted()).ToInt();
            bool pedidoJaProcessado = itensProcessados > 0;

            return pedidoJaProcessado;
        }

        private bool registraPedidosProcessados(string fileName)
        {
            try
            {
                // A name already present is not inserted again, but cleanup still runs.
                bool retorno = pedidoJaProcessado(fileName);

                if (!retorno)
                {
                    // New rows get IMPRESSO = 'N' and the database server's clock, not the local
                    // one, as DHEMISSAO.
                    this.sqlHelper = new SqlAssistant(this.dbConnection, "CDCONTROLE_IMPRESSAO");
                    this.sqlHelper.AddField("IDENTIFICACAO", fileName);
                    this.sqlHelper.AddField("IMPRESSO", "N");
                    this.sqlHelper.AddField("DHEMISSAO", enmTypeDateField.DateTime, this.dbConnection.DateTimeServer());

                    // Returns true only when the insert succeeds. Cleanup runs after it either
                    // way, and any exception returns false.
                    if (this.sqlHelper.Insert("ID"))
                    {
                        this.excluiRegistrosAntigos();
                        return true;
                    }

                    this.excluiRegistrosAntigos();
                    return false;
                }
                else
                {
                    this.excluiRegistrosAntigos();
                }

            }
            catch (Exception)
            {
            }
            return false;
        }

        private bool excluiRegistrosAntigos()
        {
            /// Exclui os registros mais antigos da tabela CDCONTROLE_IMPRESSAO
            try
            {
                // Cleanup starts only when the table holds at least QtdeRegsTabControleImpressao
                // rows, and then trims it down to 250.
                int QtdeRegsExcluir = this.paramSolus.Vendas.QtdeRegsTabControleImpressao;
                DataSet dsRecordsDelete = this.dbConnection.AsDataset("SELECT * FROM CDCONTROLE_IMPRESSAO");

                if (dsRecordsDelete.Tables.Count > 0 && dsRecordsDelete.Tables[0].Rows.Count >= QtdeRegsExcluir)
                {
                    int qtdeRows = dsRecordsDelete.Tables[0].Rows.Count;
                    int RecordsDeletados = 0;
                    sqlHelper = new SqlAssistant(this.dbConnection, "CDCONTROLE_IMPRESSAO");
                    // Rows are deleted by ID, in the order the SELECT returned them, until 250
                    // remain. With 260 rows and a threshold of 200, rows 0 to 9 are deleted. A
                    // failed delete moves on to the next row without lowering the count.
                    while (qtdeRows > 250)
                    {
                        if (sqlHelper.Delete(" WHERE ID = " + ConvertValue.ToString("ID", RecordsDeletados, dsRecordsDelete).AsQuoted()))
                        {
                            qtdeRows--;
                        }
                        RecordsDeletados++;
                    }
                    return true;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool EmitirFechamento(int identPV, int aCodComanda, _Impressora aImpressora, int nrPessoas, string nomeVendedor, enmTipoImpressao tipoImpressao)
        {
            try
            {
                // The closing packet name adds a GUID after two second-resolution stamps, so two
                // closings in the same second still get different files.
                string nomeArqImp = "FEC_" + DateTime.Now.ToString("ddHHmmss") + "_1_" + DateTime.Now.ToString("ddHHmmss") + "_" + Guid.NewGuid().ToString("N") + ".xml";

                this.paramSolus.Identificacao.Open(identPV, "MOBCOM");
                string _pathImpRemota = paramSolus.Geral.PathImpRemota;

                // The remote folder is created if missing and given a trailing backslash before
                // the name is appended. An empty path throws, and the method returns false.
                if (!Directory.Exists(_pathImpRemota))
                {
                  Directory.CreateDirectory(_pathImpRemota);
                }

                // Verifica se o caminho da impressão tem \ no final; caso não tenha, complementa.
                string ult = _pathImpRemota.Substring(_pathImpRemota.Length - 1);
                if (ult != "\\")
                {
                  _pathImpRemota += "\\";
                }

                // FechaMesa carries the code and the printer. Origin fields come from the
                // identification opened above, with "MOBCOM" when no point-of-sale name is set.
                FechaMesa pedido = new FechaMesa(aCodComanda, aImpressora);
                pedido.PacoteOrigem.Codigo = aCodComanda;
                pedido.PacoteOrigem.Descricao = this.paramSolus.Identificacao.descrModulo;
                pedido.PacoteOrigem.IdCdOrigem = this.paramSolus.Identificacao.idOrigem;
                pedido.PacoteOrigem.IdentificadorPV = this.paramSolus.Identificacao.identificadorPV;
                pedido.PacoteOrigem.PontoVenda = (String.IsNullOrEmpty(this.paramSolus.Identificacao.pontovenda)) ? "MOBCOM" : this.paramSolus.Identificacao.pontovenda;
                pedido.NrPessoas = nrPessoas;
                pedido.NmVendedor = nomeVendedor;

                DataSet ds = getValoresPadraoByCodComanda(aCodComanda);

                // Discount value and percentage come from the comanda's own row when it exists;
                // otherwise the packet keeps FechaMesa's defaults.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    pedido.VlrDesconto = ConvertValue.ToDecimal("VLRDESCONTO", ds);
                    pedido.PercDesconto = ConvertValue.ToDecimal("PERCDESCONTO", ds);
                }

                // Unlike EnviarPedido, this writes straight into the remote folder with no staging
                // or registration. It returns the serializer's result.
                return Mobile.Srl.Serialize(_pathImpRemota + nomeArqImp, pedido, typeof(FechaMesa));
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool setarStatusComanda(int codComanda, int status)
        {
            bool ret = true;
            // Writes the number as given without checking that the code exists; the result is
            // ToModify's.
            ret = dbConnection.ToModify("UPDATE CMTCOMANDAS SET STATUS = " + status.ToString() + " WHERE CODCOMANDA = " + codComanda.ToString());

            return ret;
        }

        public DateTime verificaDataMovimento()
        {
            int horaMovimento = paramSolus.Vendas.HoraMovimento.Hour;
            DateTime horaDataServidor = dbConnection.DateTimeServer();
            //verifica se a hora passada está dentro do dia do movimento, senão mudá-la para o dia anterior
            DateTime dataMovimento;
            // Times before the configured hour belong to the previous business day. With
            // HoraMovimento 05:00, a server time of 02:30 gives the day before. Only hours are
            // compared, so with 05:45 a time of 05:10 stays on the same day.
            if (horaDataServidor.Hour >= horaMovimento)
            {
                dataMovimento = horaDataServidor;
            }
            else
            {
                dataMovimento = horaDataServidor.AddDays(-1);
            }

            return dataMovimento;
        }        
        #endregion        

        public bool calcularConsumacaoCouvert(mdValoresCalculo comanda)
        {
            try
            {
                // Fills the consumption and cover fields of the mdValoresCalculo object. Amounts
                // come from CMTCOMANDAS or, when the code has an event and a category, from the
                // event-category row. Returns false with msgErro set when no row is found or an
                // error occurs.
                DataSet dsQry = dbConnection.AsDataset("SELECT VLRCONSUMACAO, VLRCOUVERT, ISNULL(IDEVENTO,-1) AS IDEVENTO, ISNULL(IDCATEGORIA,-1) AS IDCATEGORIA, PAGA_COUVERT FROM CMTCOMANDAS WHERE CODCOMANDA = '" + comanda.NrComanda.ToString() + "'");
                int idEvento = ConvertValue.ToInt("IDEVENTO", dsQry);
                int idCategoria = ConvertValue.ToInt("IDCATEGORIA", dsQry);
                decimal vlrCoverTemp = 0;

                // PAGA_COUVERT always comes from the comanda's own row, even when the amounts
                // below come from the event category.
                if (dsQry.Tables.Count > 0 && dsQry.Tables[0].Rows.Count > 0)
                    comanda.pagaCouvert = ConvertValue.ToBool("PAGA_COUVERT", dsQry);

                // Both ids default to -1 via ISNULL. Only when both are set is the dataset
                // replaced by getDadosByCodComanda, whose VLRCOUVERT and VLRCONSUMACAO come from
                // CDEVENTO_CATEGORIA.
                if (idEvento >= 0 && idCategoria >= 0)
                {
                    dsQry = this.getDadosByCodComanda(comanda.NrComanda);
                }

                if (dsQry.Tables.Count > 0 && dsQry.Tables[0].Rows.Count > 0)
                {
                    comanda.vlrCouvertCadastrado = ConvertValue.ToDecimal("VLRCOUVERT", dsQry);
                    // The cover to charge is the registered cover only when the comanda pays
                    // cover; otherwise it is 0.
                    vlrCoverTemp = comanda.pagaCouvert ? ConvertValue.ToDecimal("VLRCOUVERT", dsQry) : 0;
                    comanda.vlrConsumacaoCadastrado = ConvertValue.ToDecimal("VLRCONSUMACAO", dsQry);

                    // When consumption is not in use or none is registered, no consumption is
                    // charged. The registered cover is then charged if positive, regardless of
                    // PAGA_COUVERT.
                    if (comanda.usaConsumacao && comanda.vlrConsumacaoCadastrado > 0)
                    {
                        // True when the bill total is at or above the registered consumption.
                        bool consumacaoMaiorQueTotalComanda = comanda.vlrTotalComanda >= comanda.vlrConsumacaoCadastrado;
                        bool existeCouvert = comanda.vlrCouvertCadastrado > 0;

                        if (comanda.incluirCouvert && comanda.pagaCouvert)
                        {
                            // Here the cover counts towards consumption. dif is the consumption
                            // still missing, and the flag is true when the cover alone exceeds it.
                            decimal difConsumacaoComanda = comanda.vlrConsumacaoCadastrado - comanda.vlrTotalComanda;
                            bool difConsumacaoComandaMenorOuIgualVlrCouvert = comanda.vlrCouvertCadastrado > difConsumacaoComanda;

                            // With the total at or above the consumption, both calculated values
                            // are 0 whatever the cover.
                            if (consumacaoMaiorQueTotalComanda)
                            {
                                if (existeCouvert)
                                {
                                    if (difConsumacaoComandaMenorOuIgualVlrCouvert)
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                    else
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                }
                                else
                                {
                                    if (difConsumacaoComandaMenorOuIgualVlrCouvert)
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                    else
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                }
                            }
                            else
                            {
                                if (existeCouvert)
                                {
                                    // Consumption 100.00, total 90.00 and cover 20.00 give dif 10,
                                    // which is below 20. So the cover of 20.00 is charged and no
                                    // consumption.
                                    if (difConsumacaoComandaMenorOuIgualVlrCouvert)
                                    {
                                        comanda.vlrCouvertCalculado = comanda.vlrCouvertCadastrado;
                                        comanda.vlrConsumacaoCalculado = 0;
                                    }
                                    else
                                    {
                                        // Consumption 100.00, total 30.00 and cover 20.00 give dif
                                        // 70, and the cover is not above it. So the cover of 20.00
                                        // and a consumption of 100 − 30 − 20 = 50.00 are charged,
                                        // bringing the bill to 100.00.
                                        comanda.vlrCouvertCalculado = vlrCoverTemp;
                                        comanda.vlrConsumacaoCalculado = comanda.vlrConsumacaoCadastrado - comanda.vlrTotalComanda - comanda.vlrCouvertCadastrado;
                                    }
                                }
                                else
                                {
                                    // Without a positive cover, when the total is below
                                    // consumption, the missing consumption less the registered
                                    // cover is charged.
                                    if (difConsumacaoComandaMenorOuIgualVlrCouvert)
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                    else
                                    {
                                        comanda.vlrCouvertCalculado = 0;
                                        comanda.vlrConsumacaoCalculado = comanda.vlrConsumacaoCadastrado - comanda.vlrTotalComanda - comanda.vlrCouvertCadastrado;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // In this branch the cover is charged on top of the consumption rather
                            // than counting towards it.
                            bool consumacaoMaiorQueZero = comanda.vlrConsumacaoCadastrado > 0;

                            if (consumacaoMaiorQueTotalComanda)
                            {
                                if (existeCouvert)
                                {
                                    if (consumacaoMaiorQueZero)
                                    {
                                        // With the total at or above consumption, only the
                                        // registered cover is charged, when positive.
                                        comanda.vlrCouvertCalculado = comanda.vlrCouvertCadastrado;
                                        comanda.vlrConsumacaoCalculado = 0;
                                    }
                                    else
                                    {
                                        comanda.vlrCouvertCalculado = comanda.vlrCouvertCadastrado;
                                        comanda.vlrConsumacaoCalculado = 0;
                                    }
                                }
                                else
                                {
                                    if (consumacaoMaiorQueZero)
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                    else
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                }
                            }
                            else
                            {
                                if (existeCouvert)
                                {
                                    if (consumacaoMaiorQueZero)
                                    {
                                        comanda.vlrCouvertCalculado = comanda.vlrCouvertCadastrado;
                                        // Consumption 100.00, total 30.00 and cover 20.00 give a
                                        // cover of 20.00 plus a consumption of 70.00.
                                        comanda.vlrConsumacaoCalculado = comanda.vlrConsumacaoCadastrado - comanda.vlrTotalComanda;
                                    }
                                    else
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                }
                                else
                                {
                                    if (consumacaoMaiorQueZero)
                                    {
                                        comanda.vlrCouvertCalculado = 0;
                                        comanda.vlrConsumacaoCalculado = comanda.vlrConsumacaoCadastrado - comanda.vlrTotalComanda;
                                    }
                                    else
                                    {
                                        comanda.vlrConsumacaoCalculado = 0;
                                        comanda.vlrCouvertCalculado = 0;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        comanda.vlrConsumacaoCalculado = 0;
                        comanda.vlrCouvertCalculado = comanda.vlrCouvertCadastrado > 0 ? comanda.vlrCouvertCadastrado : 0;
                    }
                    return true;
                }
                else
                {
                    // When no row is found, all four values are reset and the message names the
                    // code.
                    comanda.vlrConsumacaoCalculado = 0;
                    comanda.vlrCouvertCalculado = 0;
                    comanda.vlrConsumacaoCadastrado = 0;
                    comanda.vlrCouvertCadastrado = 0;
                    comanda.msgErro = "Não foi localizado no banco de dados a comanda de número " + comanda.NrComanda.ToString();
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the exception message and reported through msgErro.
                comanda.msgErro = "Ocorreu um erro ao calcular a consumação e o couvert da comanda " + comanda.NrComanda.ToString() + "!";
                log.Save(comanda.msgErro + "\n" + ex.Message, ex);
                return false;
            }
        }

        public DataSet getComandasComClientesByIdEvento(int idEvento)
        {
            // The inner join to CDCLIENTES keeps only comandas that have a client. STATUS 1, 2 and
            // 3 show as Aberta, Fechada and Cobrança, and other values as NULL. Filtered by the
            // comanda's IDEVENTO.
            string sqlQry = " select EC.IDEVENTO_CATEGORIA as 'ID', EC.IDEVENTO, E.DESCRICAO AS 'DESCRICAOEVENTO', E.INATIVO AS 'INATIVO_EVENTO', " +
                            " EC.IDCATEGORIA, C.DESCRICAO AS 'DESCRICAOCATEGORIA', C.INATIVO AS 'INATIVO_CATEGORIA', " +
                            " EC.VLRCONSUMACAO, EC.VLRCOUVERT, EC.VLRLIMITE, " +
                            " EC.DHCADASTRO, EC.DHALTERACAO, CLI.CODCLI, CLI.RAZAOSOCIAL AS 'CLIENTE', COM.CODCOMANDA, " +
                            " CASE COM.STATUS WHEN 1 THEN 'Aberta' WHEN 2 THEN 'Fechada' WHEN 3 THEN 'Cobrança' ELSE NULL END AS STATUSCOMANDA " +
                            " from CDEVENTO_CATEGORIA EC INNER JOIN CDEVENTO E ON EC.IDEVENTO = E.IDEVENTO INNER JOIN CDCATEGORIA C ON EC.IDCATEGORIA = C.IDCATEGORIA " +
                            " INNER JOIN CMTCOMANDAS COM ON E.IDEVENTO = COM.IDEVENTO AND C.IDCATEGORIA = COM.IDCATEGORIA " +
                            " INNER JOIN CDCLIENTES CLI ON COM.CODCOMANDA = CLI.CODCOMANDA " +
                            " where COM.IDEVENTO = " + idEvento.ToString() + " order by E.DESCRICAO, C.DESCRICAO, COM.CODCOMANDA";

            return dbConnection.AsDataset(sqlQry);
        }

        public DataSet getComandasComClientesByIdCategoria(int idCategoria)
        {
            // Same columns as the event query, filtered by the event-category's IDCATEGORIA.
            string sqlQry = " select EC.IDEVENTO_CATEGORIA as 'ID', EC.IDEVENTO, E.DESCRICAO AS 'DESCRICAOEVENTO', E.INATIVO AS 'INATIVO_EVENTO', " +
                            " EC.IDCATEGORIA, C.DESCRICAO AS 'DESCRICAOCATEGORIA', C.INATIVO AS 'INATIVO_CATEGORIA', " +
                            " EC.VLRCONSUMACAO, EC.VLRCOUVERT, EC.VLRLIMITE, " +
                            " EC.DHCADASTRO, EC.DHALTERACAO, CLI.CODCLI, CLI.RAZAOSOCIAL AS 'CLIENTE', COM.CODCOMANDA, " +
                            " CASE COM.STATUS WHEN 1 THEN 'Aberta' WHEN 2 THEN 'Fechada' WHEN 3 THEN 'Cobrança' ELSE NULL END AS STATUSCOMANDA " +
                            " from CDEVENTO_CATEGORIA EC INNER JOIN CDEVENTO E ON EC.IDEVENTO = E.IDEVENTO INNER JOIN CDCATEGORIA C ON EC.IDCATEGORIA = C.IDCATEGORIA " +
                            " INNER JOIN CMTCOMANDAS COM ON E.IDEVENTO = COM.IDEVENTO AND C.IDCATEGORIA = COM.IDCATEGORIA " +
                            " INNER JOIN CDCLIENTES CLI ON COM.CODCOMANDA = CLI.CODCOMANDA " +
                            " where EC.IDCATEGORIA = " + idCategoria.ToString() + " order by E.DESCRICAO, C.DESCRICAO, COM.CODCOMANDA";

            return dbConnection.AsDataset(sqlQry);
        }

        public DataSet getComandasByIdEventoICategoria(int idEvento, int idCategoria)
        {
            // Comandas of one event and category pair, without client columns, so comandas with no
            // client are included.
            string sqlQry = " select EC.IDEVENTO_CATEGORIA as 'ID', EC.IDEVENTO, E.DESCRICAO AS 'DESCRICAOEVENTO', E.INATIVO AS 'INATIVO_EVENTO', " +
                            " EC.IDCATEGORIA, C.DESCRICAO AS 'DESCRICAOCATEGORIA', C.INATIVO AS 'INATIVO_CATEGORIA', " +
                            " EC.VLRCONSUMACAO, EC.VLRCOUVERT, EC.VLRLIMITE, " +
                            " EC.DHCADASTRO, EC.DHALTERACAO, COM.CODCOMANDA, " +
                            " CASE COM.STATUS WHEN 1 THEN 'Aberta' WHEN 2 THEN 'Fechada' WHEN 3 THEN 'Cobrança' ELSE NULL END AS STATUSCOMANDA " +
                            " from CDEVENTO_CATEGORIA EC INNER JOIN CDEVENTO E ON EC.IDEVENTO = E.IDEVENTO INNER JOIN CDCATEGORIA C ON EC.IDCATEGORIA = C.IDCATEGORIA " +
                            " INNER JOIN CMTCOMANDAS COM ON E.IDEVENTO = COM.IDEVENTO AND C.IDCATEGORIA = COM.IDCATEGORIA " +
                            " where EC.IDCATEGORIA = " + idCategoria.ToString() + " AND EC.IDEVENTO = " + idEvento.ToString() + " order by E.DESCRICAO, C.DESCRICAO, COM.CODCOMANDA";

            return dbConnection.AsDataset(sqlQry);
        }

        public DataSet getEventosByIdCategoria(int idCategoria)
        {
            // Lists a category's event-category rows with their consumption, cover and limit
            // values; no comandas are joined.
            string sqlQry = " select EC.IDEVENTO_CATEGORIA as 'ID', EC.IDEVENTO, E.DESCRICAO AS 'DESCRICAOEVENTO', E.INATIVO AS 'INATIVO_EVENTO', " +
                            " EC.IDCATEGORIA, C.DESCRICAO AS 'DESCRICAOCATEGORIA', C.INATIVO AS 'INATIVO_CATEGORIA', " +
                            " EC.VLRCONSUMACAO, EC.VLRCOUVERT, EC.VLRLIMITE, " +
                            " EC.DHCADASTRO, EC.DHALTERACAO " +
                            " from CDEVENTO_CATEGORIA EC INNER JOIN CDEVENTO E ON EC.IDEVENTO = E.IDEVENTO INNER JOIN CDCATEGORIA C ON EC.IDCATEGORIA = C.IDCATEGORIA " +
                            " where EC.IDCATEGORIA = " + idCategoria.ToString() + " order by E.DESCRICAO, C.DESCRICAO";

            return dbConnection.AsDataset(sqlQry);
        }

        public int getNrPessoasComanda(int codMesa)
        {
            int NrPessoas = 0;
            // Largest NRPESSOAS among the code's status-1 items. With no such items MAX gives
            // NULL, which reads as an empty string and leaves the result at 0.
            string qry = " select max(isnull((NRPESSOAS),0)) as nrpessoastotal from CMTCOMANDAVDA where CMTCOMANDAVDA.STATUS = 1 and CODCOMANDA = " + codMesa.ToString();
            DataSet ds = this.dbConnection.AsDataset(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["nrpessoastotal"].ToString() != "")
                {
                    NrPessoas = Convert.ToInt32(ds.Tables[0].Rows[0]["nrpessoastotal"]);
                }
            }
            return NrPessoas;
        }

        public decimal getValorTotalComanda(int codcomanda)
        {
            decimal total = 0;
            // Sum of VLRTOTAL over the code's status-1 items, or 0 via ISNULL when there are none.
            string qry = " select isnull(sum(vlrtotal),0) as valortotal from CMTCOMANDAVDA where CMTCOMANDAVDA.STATUS = 1 and CMTCOMANDAVDA.CODCOMANDA = " + codcomanda.ToString();
            DataSet ds = this.dbConnection.AsDataset(qry);
            if (ds.Tables[0].Rows.Count > 0)
            {
                total = Convert.ToDecimal(ds.Tables[0].Rows[0]["valortotal"]);
            }
            return total;
        }

        public DataSet getDadosByCodComanda(int codComanda)
        {
            // The LEFT JOIN to CDCLIENTES lets a comanda with no client still return its
            // event-category row. calcularConsumacaoCouvert and getLimiteComanda read amounts from
            // it.
            string sqlQry = " select EC.IDEVENTO_CATEGORIA as 'ID', EC.IDEVENTO, E.DESCRICAO AS 'DESCRICAOEVENTO', E.INATIVO AS 'INATIVO_EVENTO', " +
                            " EC.IDCATEGORIA, C.DESCRICAO AS 'DESCRICAOCATEGORIA', C.INATIVO AS 'INATIVO_CATEGORIA', " +
                            " EC.VLRCONSUMACAO, EC.VLRCOUVERT, EC.VLRLIMITE, " +
                            " EC.DHCADASTRO, EC.DHALTERACAO, CLI.CODCLI, CLI.RAZAOSOCIAL AS 'CLIENTE', COM.CODCOMANDA, " +
                            " CASE COM.STATUS WHEN 1 THEN 'Aberta' WHEN 2 THEN 'Fechada' WHEN 3 THEN 'Cobrança' ELSE NULL END AS STATUSCOMANDA " +
                            " from CDEVENTO_CATEGORIA EC INNER JOIN CDEVENTO E ON EC.IDEVENTO = E.IDEVENTO INNER JOIN CDCATEGORIA C ON EC.IDCATEGORIA = C.IDCATEGORIA " +
                            " INNER JOIN CMTCOMANDAS COM ON E.IDEVENTO = COM.IDEVENTO AND C.IDCATEGORIA = COM.IDCATEGORIA " +
                            " LEFT JOIN CDCLIENTES CLI ON COM.CODCOMANDA = CLI.CODCOMANDA " +
                            " where COM.CODCOMANDA = " + codComanda.ToString() + " order by E.DESCRICAO, C.DESCRICAO, COM.CODCOMANDA";

            return dbConnection.AsDataset(sqlQry);
        }

        public DataSet getValoresPadraoByCodComanda(int codComanda)
        {
            // EmitirFechamento reads the discount fields from this query.
            string sqlQry = "SELECT VLRLIMITE, VLRCONSUMACAO, VLRCOUVERT, VLRDESCONTO, PERCDESCONTO FROM CMTCOMANDAS WHERE CODCOMANDA =  " + codComanda.ToString();

            return dbConnection.AsDataset(sqlQry);
        }

        public decimal getLimiteComanda(int codcomanda)
        {
            try
            {
                DataSet dsQry = dbConnection.AsDataset("SELECT CMD_DEFINELIMITE from PARAM_PDV_GERAL");
                decimal limite = 0;
                // With CMD_DEFINELIMITE off, the limit is 0. With it on, the comanda's own
                // VLRLIMITE is used. When the comanda also has an event and category, the larger
                // of that and the category's limit wins: 50.00 and 80.00 give 80.00. Errors are
                // logged and give 0.
                if (ConvertValue.ToBool("CMD_DEFINELIMITE", dsQry)) //parametro de define limite ligado
                {
                    dsQry = dbConnection.AsDataset("SELECT VLRLIMITE, ISNULL(IDEVENTO,-1) AS IDEVENTO, ISNULL(IDCATEGORIA,-1) AS IDCATEGORIA FROM CMTCOMANDAS WHERE CODCOMANDA=" + codcomanda.ToString());
                    limite = ConvertValue.ToDecimal("VLRLIMITE", dsQry);
                    decimal limiteComanda = ConvertValue.ToDecimal("VLRLIMITE", dsQry);
                    int IdEvento = ConvertValue.ToInt("IDEVENTO", dsQry);
                    int IdCategoria = ConvertValue.ToInt("IDCATEGORIA", dsQry);
                    if (IdEvento >= 0 && IdCategoria >= 0)
                    {
                        dsQry = this.getDadosByCodComanda(ConvertValue.ToInt(codcomanda));
                        limiteComanda = ConvertValue.ToDecimal("VLRLIMITE", dsQry);
                        limite = ((limite >= limiteComanda) ? limite : limiteComanda);
                    }
                }
                return limite;
            }
            catch (Exception ex)
            {
                this.log.Save("ultrapassouValorLimite", ex);
                return 0;
            }
        }

        public bool gravaHistTransfItens(List<mdItemTransferencia> itens)
        {
            try
            {
                bool ret = true;
                foreach (mdItemTransferencia item in itens)
                {
                    // &= keeps going after a failure, so every item is attempted; the result is
                    // true only if all inserts succeeded.
                    ret &= gravaHistTransfItem(item);
                }
                return ret;
            }
            catch (Exception ex)
            {
                string msg = "Ocorreu um erro ao gravar o histório da transferência dos itens!";
                this.log.Save(msg + "\n" + ex.Message, ex);
                return false;
            }
        }

        private bool gravaHistTransfItem(mdItemTransferencia item)
        {
            try
            {
                bool ret = true;
                string nomeCampoIdentificador = null;

                sqlHelper = new SqlAssistant(dbConnection);

                // Main and auxiliary items go to separate history tables, each with its own column
                // name for the original item's id.
                switch (item.tipoItem)
                {
                    case TipoItemComanda.Principal:
                        sqlHelper.Table = "CMTCOMANDAVDA_TRANSFERENCIA";
                        nomeCampoIdentificador = "IDCMTCOMANDAVDA";
                        break;
                    case TipoItemComanda.Auxiliar:
                        sqlHelper.Table = "CMTCOMANDAVDAAUX_TRANSFERENCIA";
                        nomeCampoIdentificador = "IDCMTCOMANDAVDAAUX";
                        break;
                    default:
                        break;
                }

                // Inserts only when one of the two tables was chosen above; otherwise the case is
                // logged and false is returned.
                if (!string.IsNullOrEmpty(sqlHelper.Table))
                {
                    sqlHelper.AddField("CODBARRA", item.codBarra);
                    sqlHelper.AddField("CODCOMANDA_DESTINO", item.codComandaDestino);
                    sqlHelper.AddField("CODCOMANDA_ORIGEM", item.codComandaOrigem);
                    sqlHelper.AddField("CODPROD", item.codProd);
                    sqlHelper.AddField("CODVENDEDOR", item.codVendedor);
                    sqlHelper.AddField("DATA", enmTypeDateField.Date, item.data);
                    sqlHelper.AddField("DESCRICAO", item.descricao);
                    sqlHelper.AddField("DHTRANSFERENCIA", enmTypeDateField.DateTime, item.dhtransferencia);
                    // DTMOVTO also receives the transfer timestamp.
                    sqlHelper.AddField("DTMOVTO", enmTypeDateField.DateTime, item.dhtransferencia);
                    sqlHelper.AddField("HORA", enmTypeDateField.Time, item.hora);
                    sqlHelper.AddField(nomeCampoIdentificador, item.idCmtComandaVda);
                    sqlHelper.AddField("QTDE", item.qtde);
                    sqlHelper.AddField("VLRTOTAL", item.vlrTotal);
                    sqlHelper.AddField("VENDEDOR", item.vendedor);

                    ret = sqlHelper.Insert();
                    
                    return ret;
                }

                log.Save("Tabela para gravação de histórico de transferência de itens não identificada.");
                return false;
            }
            catch (Exception ex)
            {
                string msg = "Ocorreu um erro ao gravar o histório da transferência do item!";
                this.log.Save(msg + "\n" + ex.Message, ex);
                return false;
            }
        }

        public List<MdClienteComComanda> getClientesComComanda()
        {
            try
            {
                List<MdClienteComComanda> ret = new List<MdClienteComComanda>();
                // Returns only clients whose CODCOMANDA exists in CMTCOMANDAS. A missing event or
                // category shows as -1 and 'Indefinido'. CLI.CODCOMANDA and COM.CODCOMANDA are
                // equal through the join.
                string qry = "SELECT CLI.CODCLI, CLI.RAZAOSOCIAL AS NOME, CLI.SEXO, CLI.CODCOMANDA, " +
                             " ISNULL(COM.IDEVENTO, -1) AS IDEVENTO, ISNULL(COM.IDCATEGORIA, -1) AS IDCATEGORIA, " +
                             " ISNULL(EVE.DESCRICAO, 'Indefinido') AS EVENTO, ISNULL(CAT.DESCRICAO, 'Indefinido') AS CATEGORIA ," +
                             " COM.CODCOMANDA " +
                             " FROM CDCLIENTES CLI  " +
                             " INNER JOIN CMTCOMANDAS COM ON CLI.CODCOMANDA = COM.CODCOMANDA " +
                             " LEFT JOIN CDEVENTO EVE ON COM.IDEVENTO = EVE.IDEVENTO " +
                             " LEFT JOIN CDCATEGORIA CAT ON COM.IDCATEGORIA = CAT.IDCATEGORIA " +
                             " WHERE CLI.CODCOMANDA IS NOT NULL AND CLI.CODCOMANDA > 0 " +
                             " ORDER BY EVE.DESCRICAO, CAT.DESCRICAO";

                DataSet dsTemp = dbConnection.AsDataset(qry);

                if (dsTemp.Tables.Count > 0 && dsTemp.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
                    {
                        MdClienteComComanda item = new MdClienteComComanda();
                        item.categoria = ConvertValue.ToString("CATEGORIA", i, dsTemp);
                        item.codCliente = ConvertValue.ToInt("CODCLI", i, dsTemp);
                        item.codComanda = ConvertValue.ToInt("CODCOMANDA", i, dsTemp);
                        item.evento = ConvertValue.ToString("EVENTO", i, dsTemp);
                        item.idCategoria = ConvertValue.ToInt("IDCATEGORIA", i, dsTemp);
                        item.idEvento = ConvertValue.ToInt("IDEVENTO", i, dsTemp);
                        item.nomeCliente = ConvertValue.ToString("NOME", i, dsTemp);
                        item.sexo = ConvertValue.ToString("SEXO", i, dsTemp);

                        ret.Add(item);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                string msg = "Ocorreu um erro ao recuperar os clientes com comanda!";
                this.log.Save(msg + "\n" + ex.Message, ex);
                return new List<MdClienteComComanda>();
            }
        }

        public string GetSenha(int codigoMesa, int codigoComanda)
        {
            int senha = 0;

            if (codigoMesa > 0 || codigoComanda > 0)
            {
                // The comanda code wins when both are positive. A missing row or a zero password
                // gives "N/D". With both codes 0 or less, no query is made.
                CMTCOMANDAS mesa = _CMTCOMANDASDAO.GetCMTCOMANDASByCODCOMANDA(codigoComanda > 0 ? codigoComanda : codigoMesa);

                senha = mesa?.SENHA ?? 0;
            }

            return senha != 0 ? senha.ToString() ?? "" : "N/D";
        }

        public string GerarSenha(int cod1, int cod2)
        {
            string ret = "Houve um erro ao gerar a senha. Tente novamente";
            try
            {
                // Applies the same checks as VerificaStatusParaUtilizar, but both blocks run. A
                // valid cod2 gets its own password, then cod1 is checked, so the message returned
                // comes from cod1's block whenever cod1 exists.
                CMTCOMANDAS comanda = _CMTCOMANDASDAO.GetCMTCOMANDASByCODCOMANDA(cod1);
                if (comanda != null && cod2 > 0)
                {
                    // Deve ser selecionado uma Mesa Válida
                    CMTCOMANDAS comanda2 = _CMTCOMANDASDAO.GetCMTCOMANDASByCODCOMANDA(cod2);
                    if (comanda2 != null && comanda2.STATUS >= 0)
                    {
                        // Cobranca is refused, and so is an Aberta code that already has a
                        // password. Any other case, including Aberta with password 0, gets a new
                        // password.
                        if (comanda2.STATUS == (int)StatusMesa.Cobranca)
                        {
                            ret = "Comanda em Cobrança";
                        }
                        else if (comanda2.STATUS == (int)StatusMesa.Aberta && comanda2.SENHA != 0)
                        {
                            ret = "Não é possível gerar senha para comanda aberta";
                        }
                        else
                        {
                            string geracao = this.GerarSenha(comanda2.CODCOMANDA);

                            // An empty result means the update failed, so the default error text
                            // stays.
                            if (geracao != "")
                            {
                                ret = geracao;
                            }
                        }
                    }
                    else
                    {
                      ret = "Mesa Inexistente";
                    }
                }
                if (comanda != null && comanda.STATUS >= 0)
                {
                    if (comanda.STATUS == (int)StatusMesa.Cobranca)
                    {
                        ret = "Mesa em Cobrança";
                    }
                    else if (comanda.STATUS == (int)StatusMesa.Aberta && comanda.SENHA != 0)
                    {
                        ret = "Não é possível gerar senha para mesa aberta";
                    }
                    else
                    {
                        string geracao = this.GerarSenha(comanda.CODCOMANDA);

                        if (geracao != "")
                        {
                            ret = geracao;
                        }
                    }
                }
                else
                {
                    // A missing or negative-status cod1 returns at once, even if cod2 has already
                    // received a password.
                    return "Comanda Inexistente";
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the default error text is returned.
                log.Save("Erro ao gerar a senha", ex);
            }

            return ret;
        }

        private static int GerarNumeroSenha()
        {
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                byte[] bytes = new byte[4];
                rng.GetBytes(bytes);
                // A random unsigned 32-bit value modulo 8999, plus 1000, gives a four-digit number
                // from 1000 to 9998.
                return 1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999);
            }
        }

        private string GerarSenha(int codigoComanda)
        {
            string ret = "";

            int SENHA = GerarNumeroSenha();

            // Writes the password for one code. On success it returns "Senha gerada: " followed by
            // the number; otherwise it returns an empty string.
            bool sucesso = dbConnection.ToModify(String.Format(
                "update CMTCOMANDAS set SENHA = '{0}' where CODCOMANDA = {1}",
                SENHA,
                codigoComanda
            ));

            if (sucesso)
            {
                ret = String.Format("Senha gerada: {0}", SENHA);
            }

            return ret;
        }

        public string GerarSenhaParaMesa(int codigoMesa)
        {
            string ret = "";

            try
            {
                int SENHA = GerarNumeroSenha();

                // The WHERE clause numbers are formatted in first, leaving {0} for the password in
                // the second Format. The mesa row and every comanda linked to it through
                // CMT_MESAS_COMANDAS then receive the same password.
                string sql = "" +
                   "	update	c set c.SENHA = '{0}'	 " +
                   "	from	CMTCOMANDAS as c		 " +
                   "	left    join	CMT_MESAS_COMANDAS as m		 " +
                   "	on		m.COD_COMANDA = c.CODCOMANDA " +
                   String.Format(
                        "	where	m.COD_MESA = {0} or c.CODCOMANDA = {1}",
                        codigoMesa,
                        codigoMesa
                   );

                bool sucesso = dbConnection.ToModify(String.Format(sql, SENHA));

                if (sucesso)
                {
                    ret = "Senhas geradas com sucesso!";
                }
            }
            catch (Exception ex)
            {
                ret = "Houve um erro ao gerar a senha: " + ex.Message;
            }

            return ret;
        }

        public bool SenhaValida(int codigoComanda, int senha)
        {
            // -1 skips the check and is accepted for any code.
            if (senha == -1)
                return true;

            // True when a row with this code and this password exists.
            bool ret = dbConnection.SQL(
                "select top 1 1 as existe from CMTCOMANDAS " +
                String.Format(" where CODCOMANDA = {0} and SENHA = {1}",
                    codigoComanda,
                    senha
                )
            ).ToBool();

            return ret;
        }

        public bool PedidoJaIntegrado(string orderControlId)
        {
            string sqlHelper = "";
            // Single quotes are doubled so the id stays inside the SQL string literal. A null id
            // becomes empty and then matches rows whose ID_PEDEMAIS is null or empty.
            string idSeguro = (orderControlId ?? "").Replace("'", "''");

            // Searches both item tables for rows dated from the start of yesterday. The UNION of
            // the two probes is true if either finds the id.
            sqlHelper = "	SELECT TOP 1 1 FROM CMTCOMANDAVDA " +
                        String.Format(" WHERE DATA >= '{0}' ", DateTime.Now.Date.AddDays(-1)) +
                        " AND	  ISNULL(ID_PEDEMAIS, '') = '" + idSeguro + "' " +
                        " union " +
                        " SELECT TOP 1 1 FROM CMTCOMANDAVDAAUX " +
                        String.Format(" WHERE DATA >= '{0}' ", DateTime.Now.Date.AddDays(-1)) +
                        " AND	  ISNULL(ID_PEDEMAIS, '') = '" + idSeguro + "' ";

            bool ret = dbConnection.SQL(sqlHelper).ToBool();

            return ret;
        }

        public List<CMTCOMANDAS> GetCodigosComandasVinculadasByCodigoMesa(int mesa)
        {
            try
            {
                return this._CMTCOMANDASDAL.GetComandasVinculasByCodigoMesa(mesa);
            }
            catch
            {
                return new List<CMTCOMANDAS>();
            }
        }

        public string TransferirComandaDeMesa(int codMesa, int codComanda)
        {
            string ret = "";

            try
            {
                // Unlinking first deletes the old CMT_MESAS_COMANDAS row. Without that,
                // AdicionarComandaAMesa's validation would reject the comanda as already linked.
                this.RemoverViculoMesaComanda(codComanda);

                ret = this.AdicionarComandaAMesa(codMesa, codComanda, true);
            }
            catch (Exception ex)
            {
                ret = "Houve um erro ao transferir a comanda: " + ex.Message;
            }

            return ret;
        }

        public string AdicionarComandaAMesa(int codMesa, int codComanda, bool comandaTransferida = false)
        {
            try
            {
                // Checks run in order: same number first, then ValidarVinculoMesaComanda. The
                // first failure's message is returned, and an empty string means success.
                if (codMesa == codComanda)
                {
                    return "Não é possível adicionar mesa e comanda com o mesmo número!";
                }

                string validacao = this.ValidarVinculoMesaComanda(codMesa, codComanda);

                if (validacao != "")
                {
                    return validacao;
                }

                this._CMTCOMANDASDAL.AdicionarComandaAMesa(codMesa, codComanda);

                // The mesa must have a password. If it has none ("N/D"), one is generated through
                // GerarSenha and read back.
                string senha = this.GetSenha(codMesa, 0);

                if (String.IsNullOrWhiteSpace(senha) || senha == "N/D")
                {
                    this.GerarSenha(codMesa, 0);
                    senha = this.GetSenha(codMesa, 0);
                }

                // A successful link sets the mesa's status to Aberta.
                this.AlterarStatusMesa(codMesa, StatusMesa.Aberta);

                // The comanda receives the mesa's password text, so both codes share it.
                dbConnection.ToModify(String.Format(
                    "update CMTCOMANDAS set SENHA = '{0}' where CODCOMANDA = {1}",
                    senha,
                    codComanda
                ));
            }
            catch (Exception ex)
            {
                return "Houve um erro ao " + (comandaTransferida ? "tranferida" : "adicionada") + " a comanda a mesa: " + ex.Message;
            }

            return "";
        }

        public void RemoverViculoMesaComanda(int codComanda)
        {
            // The mesa is released before the link row is deleted because
            // LiberarMesaAoRemoverComanda finds the mesa and its other comandas through that row.
            this.LiberarMesaAoRemoverComanda(codComanda);
            this.RemoverSenhaComanda(codComanda);
            this.RemoverComandaDaMesaByComanda(codComanda);
        }

        private void RemoverSenhaComanda(int codComanda)
        {
            dbConnection.ToModify(String.Format(
                "update CMTCOMANDAS set SENHA = null where CODCOMANDA = {0}",
                codComanda
            ));
        }

        private void RemoverComandaDaMesaByComanda(int codComanda)
        {
            dbConnection.ToModify(String.Format(
                "delete CMT_MESAS_COMANDAS where COD_COMANDA = {0}",
                codComanda
            ));
        }

        public bool MesaVinculadaSemIntens(int codComanda) 
        {
          bool result = false;
          // True when the comanda is linked to some mesa, is enabled ('S') and has a STATUS
          // between 0 and 2.
          string sql = 
          "select top 1 1 from" +
          "	CMT_MESAS_COMANDAS as mc" +
          "   join CMTCOMANDAS as c on c.CODCOMANDA = mc.COD_COMANDA" +
          String.Format(
            " where COD_COMANDA = {0} " +
            " and STATUS between 0 and 2 " +
            " and c.HABILITADO = 'S'",
          codComanda);

          result = dbConnection.SQL(sql).ToBool();
          
          return result;
        }

        public string RemoverComandaDaMesa(int codComanda)
        {
            string ret = "";

            try
            {
                StatusMesa status = this.GetStatusComanda(codComanda);

                // Only Disponivel or Paga comandas are unlinked; every other status returns its
                // message and changes nothing.
                if (status == StatusMesa.Disponivel || status == StatusMesa.Paga)
                {
                    this.RemoverViculoMesaComanda(codComanda);
                }
                else
                {
                    switch (status)
                    {
                        case StatusMesa.Cobranca:
                            ret = "A comanda está em cobrança e não pode ser removida!";
                            break;
                        case StatusMesa.Aberta:
                            ret = "A comanda está aberta e não pode ser removida!";
                            break;
                        default:
                            ret = "Comanda inválida!";
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = "Houve um erro ao remover a comanda da mesa: " + ex.Message;
            }

            return ret;
        }

        private void LiberarMesaAoRemoverComanda(int codComanda)
        {
            // A self-join on COD_MESA looks for another comanda on the same mesa. When none
            // exists, the mesa is set to Disponivel and its password is cleared.
            string comandaTemComandasVinculadas =
                    " select	top 1 1						" +
                    " from		CMT_MESAS_COMANDAS as a		" +
                    " join		CMT_MESAS_COMANDAS as b		" +
                    " on		b.COD_MESA = a.COD_MESA		" +
                    String.Format(
                       " where		a.COD_COMANDA = {0} ", codComanda) +
                    String.Format(
                       " and		b.COD_COMANDA <> {0} ", codComanda);

            bool podeLiberarMesa = !dbConnection.SQL(comandaTemComandasVinculadas).ToBool();

            if (podeLiberarMesa)
            {
                int CODMESA = this.GetCodigoMesaByComanda(codComanda);

                // A code not linked to any mesa yields no positive mesa code, so nothing is
                // updated.
                if (CODMESA > 0)
                {
                    this.AlterarStatusMesa(CODMESA, StatusMesa.Disponivel, true);
                }
            }
        }

        private void AlterarStatusMesa(int codMesa, StatusMesa status, bool resetarSenha = false)
        {
            // With resetarSenha, the SET list gains ", SENHA = null ", so the status change and
            // the password reset happen in one statement.
            string qryResetarSenha = resetarSenha ? ", SENHA = null " : "";

            dbConnection.ToModify(String.Format(
                 "update CMTCOMANDAS set status = {0} {1} where CODCOMANDA = {2}",
                 (int)status,
                 qryResetarSenha,
                 codMesa
             ));
        }

        private string ValidarVinculoMesaComanda(int codMesa, int codComanda)
        {
            string ret = "";

            // Checks run in this order: comanda already linked anywhere; comanda itself has
            // comandas linked under it; mesa has items with status 1 or 3; mesa status is
            // Invalida; comanda is Invalida or in Cobranca. The first hit's message is returned,
            // and an empty string passes.
            bool comandaVinculadaEmOutraMesa = dbConnection.SQL(String.Format(
                    "select top 1 1 from CMT_MESAS_COMANDAS where COD_COMANDA = {0}",
                    codComanda
                )).ToBool();

            if (comandaVinculadaEmOutraMesa)
            {
                ret = "A comanda informada já foi adicionada a outra mesa!";
            }
            else
            {
                // Called with codComanda, so this tests whether the code being added has comandas
                // linked under it as a mesa.
                bool mesaPossuiComandasVinculada = this.MesaComComandasVinculadas(codComanda);

                if (mesaPossuiComandasVinculada)
                {
                    ret = "A mesa informada possui comandas vinculadas e não pode ser adicionada!";
                }
                else
                {
                        bool mesaPossuiItens = this.MesaComItens(codMesa);

                        if (mesaPossuiItens)
                        {
                            ret = "A mesa informada possui itens e não pode ter comandas vinculadas a ela!";
                        }
                        else
                        {
                            // GetStatusComanda turns a disabled or missing code into -1 and an
                            // error into Invalida.
                            StatusMesa comandaAtual = this.GetStatusComanda(codMesa);

                            if (comandaAtual == StatusMesa.Invalida)
                            {
                                ret = "Mesa inválida!";
                            }
                            else
                            {
                                comandaAtual = this.GetStatusComanda(codComanda);

                                if (comandaAtual == StatusMesa.Invalida || comandaAtual == StatusMesa.Cobranca)
                                {
                                    ret = comandaAtual == StatusMesa.Cobranca ? "A comanda está em cobrança e não pode ser adicionada!" : "Comanda inválida!";
                                }
                            }
                        }
                }
            }

            return ret;
        }

        /// <summary>
        /// Retorna uma lista com todos os itens de uma comanda a partir dos parâmetros informados.
        /// </summary>
        /// <param name="codcomanda"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public void GetItemsByCODCOMANDAandSTATUSandSenha(int codcomanda, List<int> status, int senha, out List<CMTCOMANDAVDA> items, out List<CMTCOMANDAVDAAUX> itemsAux, bool retornarItensAuxiliares)
        {
            items = new List<CMTCOMANDAVDA>();
            itemsAux = new List<CMTCOMANDAVDAAUX>();
            try
            {
                // Here status is a list and the password is part of the filter. Auxiliary items
                // are read only when requested; otherwise itemsAux stays empty.
                items = this._CMTCOMANDAVDADAO.GetItemsByCODCOMANDAandSTATUSandSenha(codcomanda, status, senha);

                if (retornarItensAuxiliares)
                {
                    itemsAux = this._CMTCOMANDAVDAAUXDAO.GetItemsAuxiliaresByCODCOMANDAandSTATUSandSenha(codcomanda, status, senha);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public StatusMesa GetStatusComanda(int codcomanda)
        {
            try
            {
                // Returns STATUS only when HABILITADO = 'S'. A disabled code gives -1, and a
                // missing one gives -1 through ISNULL; the value is then cast to StatusMesa.
                // Errors are logged and return Invalida.
                int status = this.dbConnection.SQL(
                    "select isnull((select case HABILITADO when 'S' then STATUS else -1 end " +
                    String.Format(
                    " from CMTCOMANDAS where CODCOMANDA = {0}), -1)",
                    codcomanda
                )).ToInt();

                return (StatusMesa)status;
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao pesquisar o status da comanda!", ex);
            }

            return StatusMesa.Invalida;
        }

        /// <summary>
        /// Verifica se existe dados em uma comanda.
        /// </summary>
        /// <param name="codMesa">Código da comanda.</param>
        /// <returns>True caso encontre ao menos um registro na tabela CMTCOMANDAVDA.</returns>
        public bool MesaComItens(int codMesa) // nao pode ser redusida a mesa como comanda mesmo ellas sendo similares
        {
            try
            {
                // Looks for items with STATUS 1 or 3 on the code; errors are logged and return
                // false.
                return this.dbConnection.SQL(
                    " select top 1 1 from CMTCOMANDAS as c" +
                    " join CMTCOMANDAVDA as v on v.CODCOMANDA = c.CODCOMANDA " +
                    String.Format(
                   " where c.CODCOMANDA = {0} and v.STATUS in (1, 3) ", codMesa)
                ).ToBool();
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao pesquisar o status da mesa!", ex);
            }

            return false;
        }

        public bool MesaComComandasVinculadas(int codMesa)
        {
            try
            {
                // True when any CMT_MESAS_COMANDAS row has this code as COD_MESA; errors are
                // logged and return false.
                return this.dbConnection.SQL(String.Format(
                    "select top 1 1 from CMT_MESAS_COMANDAS where COD_MESA = {0}", codMesa
                )).ToBool();
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao verificar se a messa possui comandas vinculadas!", ex);
            }

            return false;
        }

        public int GetCodigoMesaByComanda(int codComanda)
        {
            try
            {
                // Returns the first mesa linked to the comanda; errors are logged and return -1.
                return this.dbConnection.SQL(
                    String.Format(
                    "select top 1 COD_MESA from CMT_MESAS_COMANDAS where COD_COMANDA = {0}",
                codComanda
                )).ToInt();
            }
            catch (Exception ex)
            {
                this.log.Save("Erro ao pesquisar o status da mesa!", ex);
            }

            return -1;
        }
    }
}
