/*
 * Opens and feeds the SAT register. When the local CAD_SAT table is empty, Cadastrar first copies
 * SAT rows from the integration database into it. It then shows a Register grid over CAD_SAT whose
 * insert and update events open frmCadSat. Those forms get the supervisor connection from the conn
 * property, which looks it up again whenever the cached connection is null or disconnected. The
 * last form opened is kept in S and disposed once its dialog returns.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Forms;
using Draberix.Class;
using Draberix.Config;
using Draberix.Models;
using Draberix.Dialog;

namespace Draberix.Config
{
    public class FrmCadSat
    {
        /// <summary>
        /// Holds the most recently opened form. It is disposed after each use, so it is not usable
        /// once the handler returns.
        /// </summary>
        public static frmCadSat S;

        private static DatabaseConnection _conn;
        private static DatabaseConnection conn
        {
            get
            {
                // Looks the connection up again only when the cached one is missing or
                // disconnected; a connected one is reused across forms.
                if ((_conn.IsNull()) || (_conn.Status != enmDatabaseStatus.Connected))
                {
                    _conn = Global.Db.Dados.FindDbSupervisorPdv();
                    if (_conn.IsNull() || _conn.Status != enmDatabaseStatus.Connected)
                    {
                        // Only a warning is shown, so the failed (or missing) connection is still
                        // returned and handed to the form.
                        Msg.Warning("Não foi possível encontrar o banco cloud.");
                    }
                }
                return _conn;
            }
        }

        private static void Rg_OnUpdate(ref int Code)
        {
            S = new frmCadSat(conn);
            // The form is disposed as soon as TelaDados returns, so afterwards S points to a
            // disposed form.
            Global.TelaDados(ref Code, "Primeiro selecione um registro para alterar", S);
            S.Dispose();
        }

        private static void Rg_OnConsult(ref int Code)
        {
            S = new frmCadSat(conn);
            Global.TelaDados(ref Code, "Primeiro selecione uma registro para consultar", S);
            S.Dispose();
        }

        public static void Rg_OnInsert(out int Code)
        {
            S = new frmCadSat(conn);
            // The result of Global.Run becomes the out Code handed back to the Register.
            Code = Global.Run(S);
            S.Dispose();
        }

        public static void Cadastrar()
        {
            // Runs before the grid is built, so rows copied from the integration base appear in
            // the first query.
            VerificaSatCloud();

            Register reg = new Register(Global.Db.Dados);

            reg.AddColumn("Id SAT", "ID_SAT", 45, HorizontalAlignment.Right);
            reg.AddColumn("Marca", "MARCA", 90);
            reg.AddColumn("Interpretador", "IT_SAT", 90);
            reg.AddColumn("Modelo", "MODELO", 150);
            reg.AddColumn("Núm. Série", "NUM_SERIE", 120);
            reg.AddColumn("Inativo", "INATIVO", 120);

            reg.SQL = "SELECT ID_SAT, MARCA, IT_SAT, MODELO, NUM_SERIE, INATIVO FROM CAD_SAT";
            reg.PrimaryKey = "id_sat";

            reg.Text = "Consulta Avançada - SAT";

            reg.OnInsert += new InsertEventHandler(Rg_OnInsert);
            reg.OnUpdate += new UpdateConsultEventHandler(Rg_OnUpdate);

            reg.Show();
        }

        private static string TextoSql(object valor)
        {
            // Doubles single quotes so that text fits inside the quoted SQL literals below, e.g.
            // d'agua becomes d''agua. Null stays null and adds nothing when concatenated.
            return valor == null ? null : valor.ToString().Replace("'", "''");
        }

        public static void VerificaSatCloud()
        {
            //Caso não encontre SAT na base local, procura na base integração
            DataSet ds = Global.Db.Dados.AsDataset("select count(id_sat) from cad_sat");
            // Copies only when the local table has no SAT at all; a single existing row blocks the
            // whole import.
            if (ds.GetCell<int>() < 1)
            {
                DatabaseConnection conn = Global.Db.Dados.FindDbIntegracao();
                if (!conn.IsNull() && conn.Status == enmDatabaseStatus.Connected)
                {
                    // conecta com o banco cloud e localiza no cad_sat
                    DataSet ds1 = conn.AsDataset("select * from cad_sat");

                    if (!ds1.IsNull() && ds1.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds1.Tables[0].Rows)
                        {
                            // Any value other than the text False, null included, is stored as 1.
                            string inativo = row.GetCell("inativo")?.ToString() == "False" ? "0" : "1";

                            // alimenta a base local com os SAT's do cloud
                            string sql =
                                "insert into cad_sat values(" +
                                                (row.GetCell("id_empresa"))?.ToString() + ", " + (row.GetCell("id_sat"))?.ToString() + ", '" +//id_empresa, id_sat
                                                TextoSql(row.GetCell("marca")) + "', '" +
                                                TextoSql(row.GetCell("modelo")) + "', '" +
                                                TextoSql(row.GetCell("modo_sat")) + "', '" +
                                                TextoSql(row.GetCell("cod_ativacao")) + "', '" +
                                                TextoSql(row.GetCell("num_serie")) + "', '" +
                                                TextoSql(row.GetCell("it_sat")) + "', " +
                                                inativo + ", '" +
                                                TextoSql(row.GetCell("datahora_insercao")) + "', '" +
                                                TextoSql(row.GetCell("datahora_alteracao")) + "', '" +
                                                TextoSql(row.GetCell("assinatura_ac")) + "'" +
                                                ")";
                            try
                            {
                                // A row that fails is skipped silently and the loop goes on, so
                                // the import can end up partial.
                                Global.Db.Dados.SQL(sql);
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
        }
    }
}
