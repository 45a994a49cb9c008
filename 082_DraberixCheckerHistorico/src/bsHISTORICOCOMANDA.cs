/*
 * Builds and saves history records for a comanda. preencheHistorico fills a new MdHistorico with
 * the client, comanda, user, server clock time, the movement date given at construction and the
 * history type. It then picks the amounts from the comanda's own data, or from its default values
 * when no event and category are found. gravaHistoricoComanda copies a record into Tab and passes
 * Tab to a new dtHISTORICOCOMANDA, which performs the insert.
 */
using System;
using Draberix.Solus.Comanda;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Comanda.ML;
using Draberix.Solus.Param;
using Draberix.Database;
using System.Data;
using Draberix.Class;
using Draberix.Log_Events;

namespace Draberix.Checker.Historico
{
    public class bsHISTORICOCOMANDA
    {
        /// <summary>
        /// Created once in the constructor from the same connection and a Parametros built on it;
        /// only preencheHistorico uses it, to read comanda data and fallback values.
        /// </summary>
        private ComandaBO bsComanda;
        private MdHistorico _tab;
        /// <summary>
        /// Overwritten through Assign by each gravaHistoricoComanda call, so it holds the last
        /// record saved.
        /// </summary>
        public MdHistorico Tab
        {
            get { return _tab; }
            set { _tab = value; }
        }

        private dtHISTORICOCOMANDA _objDtHistoricoComanda;
        private DatabaseConnection db;

        /// <summary>
        /// Fixed at construction and stamped on every record preencheHistorico builds, separate
        /// from the server time placed in dataHora.
        /// </summary>
        private DateTime dtMovto;
        private LogEvents le;
        #region metodos

        public bsHISTORICOCOMANDA(DatabaseConnection aDb, DateTime aDtMovto)
        {
            Tab = new MdHistorico();

            db = aDb;

            dtMovto = aDtMovto;

            bsComanda = new ComandaBO(aDb, new Parametros(aDb));
            le = new LogEvents();
        }

        public bool gravaHistoricoComanda(MdHistorico historico)
        {
            Tab.Assign(historico);

            _objDtHistoricoComanda = new dtHISTORICOCOMANDA(Tab, db);

            return _objDtHistoricoComanda.gravaHistorico();
        }

        /// <summary>
        /// The default codUser of 0 is still written to CODUSER by the data layer, which leaves
        /// that column out only for -1.
        /// </summary>
        public MdHistorico preencheHistorico(int codCli, int codComanda,enmTipoHistorico tipo, int codUser = 0)
        {
            MdHistorico historico = new MdHistorico();

            historico.codCliente = codCli;
            historico.codComanda = codComanda;
            historico.codUser = codUser;
            historico.dataHora = db.DateTimeServer();
            historico.dtMovto = dtMovto;
            historico.tipo = tipo;

            DataSet tab = bsComanda.getDadosByCodComanda( codComanda);

            string idEve = null;
            string idCat = null;
            if (tab.Tables.Count > 0 && tab.Tables[0].Rows.Count > 0)
            {
                idEve = ConvertValue.ToString("IDEVENTO", tab);
                idCat = ConvertValue.ToString("IDCATEGORIA", tab);
            }

            // Event-specific values are used only when both IDEVENTO and IDCATEGORIA are
            // non-empty; if either is missing, idCategoria and idEvento are not set here and the
            // amounts come from the comanda's default values.
            if (!String.IsNullOrEmpty(idEve) && !String.IsNullOrEmpty(idCat))
            {
                historico.idCategoria = ConvertValue.ToInt(idCat);
                historico.idEvento = ConvertValue.ToInt(idEve);

                historico.vlrConsumacao = ConvertValue.ToDecimal("VLRCONSUMACAO", tab);
                historico.vlrCouvert = ConvertValue.ToDecimal("VLRCOUVERT", tab);
                historico.vlrLimite = ConvertValue.ToDecimal("VLRLIMITE", tab);
            }
            else
            {
                tab = bsComanda.getValoresPadraoByCodComanda(codComanda);
                // If this fallback query also returns no rows, the three amounts keep whatever a
                // new MdHistorico starts with.
                if (tab.Tables.Count > 0 && tab.Tables[0].Rows.Count > 0)
                {
                    historico.vlrConsumacao = ConvertValue.ToDecimal("VLRCONSUMACAO", tab);
                    historico.vlrCouvert = ConvertValue.ToDecimal("VLRCOUVERT", tab);
                    historico.vlrLimite = ConvertValue.ToDecimal("VLRLIMITE", tab);
                }
            }

            return historico;

        }

        #endregion metodos
    }
}
