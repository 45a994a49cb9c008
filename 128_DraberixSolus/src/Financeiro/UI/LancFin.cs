/*
 * Gathers SQL statements for a financial entry through a debit entry form and runs them later as
 * one batch. Confirmed loads the parameter sets and shows frmLancaFinanceiroDebito, which gets the
 * shared list by ref. Gravar saves the list to Sqls.xml in the startup folder, runs each
 * statement, and then empties the list. The list is static, so it carries over from Confirmed to
 * Gravar.
 */
using System;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Params;
using System.Collections.Generic;
using Draberix.Class;
using Draberix.Forms;
using Draberix.Solus.Financeiro.BLL;
using Draberix.Solus.Financeiro.ML;

namespace Draberix.Solus.Financeiro.UI
{
    /// <summary>
    /// Classe Publica para Lancamentos no Financeiro
    /// </summary>
    public static class LancFin
    {
        /// <summary>
        /// Pending statements shared by both methods; only a cancelled form or Gravar empties it.
        /// </summary>
        private static List<string> Sqls = new List<string>();

        public static bool Confirmed(clsParamLancamentoFinanceiro aParams)
        {
            Global.Dados.dbu = new dbUtils(Global.Dados.db);
            if (Global.Dados.par == null)
                Global.Dados.par = new Solus.Param.Parametros(Global.Dados.db);

            Global.Dados.par.Geral.Open();
            Global.Dados.par.Financeiro.Open();
            Global.Dados.par.Vendas.Open();

            bool flag = new frmLancaFinanceiroDebito(aParams, ref Sqls).Confirmed();
            // Clearing here also drops statements left over from earlier confirmed calls.
            if (flag == false)
                Sqls.Clear();

            return flag;
        }

        public static bool Gravar()
        {
            bool ok = true;
            try
            {
                // The batch is written to disk before any statement runs, so the file holds it
                // even if execution fails.
                Draberix.Serialization.Srl.Serialize(Application.StartupPath + @"\Sqls.xml", Sqls);

                for (int i = 0; i <= Sqls.Count - 1; i++)
                {
                    // A failing statement is logged and the loop goes on; earlier statements are
                    // not undone, and the caller is given false.
                    if (!Global.Dados.db.ToModify(Sqls[i]))
                    {
                        Global.logEv.Save("Erro ao Lançar no Financeiro; Sql: " + Sqls[i]);
                        ok = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                Global.logEv.Save(Ex);
                ok = false;
            }
            finally
            {
                // Emptying the list in finally means the next batch starts fresh, even after an
                // exception.
                Sqls.Clear();
            }
            return ok;
        }
    }
}
