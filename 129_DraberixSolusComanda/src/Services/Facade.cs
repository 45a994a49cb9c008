/*
 * Builds one DBSOLUSContext from the given connection and shares it across VendedorBO,
 * Param_PontoVendaBO, ComandaBO and ProdutoBO, which callers reach through the public fields.
 */
using Draberix.Database;
using Draberix.Solus.Comanda.BLL;
using Draberix.Solus.Entity.Contexts;
using Draberix.Solus.Param;

namespace Draberix.Solus.Comanda.Services
{
    public class Facade
    {
        public VendedorBO vendedorBO;
        public Param_PontoVendaBO pontoVendaBO;
        public ComandaBO comandaBO;
        public ProdutoBO produtoBO;

        private DatabaseConnection _dbConnection;
        private dbUtils _dbUtils;
        private DBSOLUSContext _DBSOLUS;

        public Facade(DatabaseConnection dbConnection, Parametros aParamSolus)
        {
            _dbConnection = dbConnection;
            _dbUtils = new dbUtils(dbConnection);

            // Reads entries 3 and 4 of ConnectionParams, so those must be present; only comandaBO
            // also receives the raw connection and the parameters.
            _DBSOLUS = new DBSOLUSContext(dbConnection.BaseType, dbConnection.ServerName,
                    dbConnection.Database, dbConnection.ConnectionParams[3], dbConnection.ConnectionParams[4]);

            vendedorBO = new VendedorBO(_DBSOLUS);
            comandaBO = new ComandaBO(_DBSOLUS, _dbConnection, aParamSolus);
            produtoBO = new ProdutoBO(_DBSOLUS);
            pontoVendaBO = new Param_PontoVendaBO(_DBSOLUS);
        }
    }
}
