/*
 * Holds the database connection and the helpers built on it, created from the connection
 * arguments. The constructor chooses a DatabaseConnection overload by argument count.
 * InitializeVariables then builds the helpers on that connection, opens two parameter groups,
 * makes sure the local register file has an event key, and resolves two optional complement
 * products by barcode. Exceptions during construction are logged and swallowed, so a failed step
 * can leave db or any field set after it null.
 */
using System;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Log_Events;
using Draberix.Solus.Param;
using Draberix.Solus;
using Draberix.Params;

namespace dtDraberix.Checker
{
    public class Dados
    {
        public DatabaseConnection db;
        public dbUtils dbu;
        public SqlAssistant sqa;
        public LogEvents le;
        public Parametros par;
        /// <summary>
        /// These two fields stay null unless the matching parameter holds a barcode and FindProd
        /// finds that product.
        /// </summary>
        public Prod produtoConsumacao = null;
        public Prod produtoCouvert = null;

        public Dados(string[] Args)
        {
            try
            {
                // With five arguments all five are passed on; with three, Args[0] to Args[2] are
                // passed. Zero, one, two or more than five arguments fall to the default
                // constructor. A null array throws here and lands in the catch, which leaves db
                // null.
                switch (Args.Length)
                {
                    case 5:
                        {
                            db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3], Args[4]);
                            break;
                        }

                    case 4:
                        {
                            db = new DatabaseConnection(Args[0], Args[1], Args[2], Args[3]);
                            break;
                        }
                    case 3:
                        {
                            db = new DatabaseConnection(Args[0], Args[1], Args[2]);
                            break;
                        }
                    default:
                        {
                            db = new DatabaseConnection();
                            break;
                        }
                }
                // This runs only if the connection object was created without throwing.
                InitializeVariables();
            }
            catch (Exception erro)
            {
                (le ?? new LogEvents()).Save(erro);
            }
        }

        private void InitializeVariables()
        {
            // Every helper takes db. par.Geral must be opened before the barcode lookups below
            // read it.
            dbu = new dbUtils(db);
            sqa = new SqlAssistant(db);
            le = new LogEvents();
            par = new Parametros(db);
            par.Geral.Open();
            par.PdvGeral.Open();
            setParametros();

            var finder = new FindProd(db, dbu);

            if (!string.IsNullOrEmpty(par.Geral.CodBarraProdComplementaConsumacao))
            {
                produtoConsumacao = new Prod();
                // BuscaProduto fills the object passed by reference. When it reports no match, the
                // partly filled object is discarded, so null means either not configured or not
                // found.
                if (!finder.BuscaProduto(ref produtoConsumacao, par.Geral.CodBarraProdComplementaConsumacao))
                {
                    produtoConsumacao = null;
                }
            }

            if (!string.IsNullOrEmpty(par.Geral.CodBarraProdComplemCouvert))
            {
                produtoCouvert = new Prod();
                if (!finder.BuscaProduto(ref produtoCouvert, par.Geral.CodBarraProdComplemCouvert))
                {
                    produtoCouvert = null;
                }
            }
        }

        /// <summary>
        /// Makes sure Register.eve.xml in the startup folder holds the key named by
        /// Global.cmbEventoName. If the file has no params, or none with that key, the key is
        /// written with value 0 and the file is saved. An existing value is left unchanged.
        /// </summary>
        private void setParametros()
        {
            try
            {
                var initRegisterParams = new Param(System.Windows.Forms.Application.StartupPath + @"\Register.eve.xml");
                if (initRegisterParams != null)
                {
                    var needsSaveCmbEvent = true;
                    if (initRegisterParams.Params.Count > 0)
                    {
                        // FindIndex returns -1 when no entry matches, and only that result
                        // triggers the save below.
                        var paramIndex = initRegisterParams.Params.FindIndex(p => p.Key == Global.cmbEventoName);

                        needsSaveCmbEvent = paramIndex == -1;
                    }

                    if (needsSaveCmbEvent)
                    {
                        initRegisterParams.EditKey(Global.cmbEventoName, 0);
                        initRegisterParams.Save(false);
                    }
                }
            }
            catch (Exception ex)
            {
                Global.le.Save(ex);
            }
        }
    }
}
