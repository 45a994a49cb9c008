using System;
using Draberix.Database;
using Draberix.Dialog;
using Draberix.Models;
using Draberix.Solus.Param;
using Draberix.Sql_Assistant;

namespace Draberix.Solus
{
    /// <summary>
    /// The ERP's shared state: the open database with its helpers and parameters, the event log,
    /// and the way register screens open their edit forms.
    /// </summary>
    public static class Global
    {
        public class _Dados
        {
            public DatabaseConnection db;
            public dbUtils dbu;
            public Parametros par;
            public SqlAssistant sa;
        }

        public static _Dados Dados = new _Dados();

        public static Draberix.Log_Events.LogEvents logEv = new Draberix.Log_Events.LogEvents();

        /// <summary>Opens the database: db.param.xml beside the program, or 3 to 5 arguments (type, db, server, user, pwd).</summary>
        public static void Conecta(string[] args)
        {
            DatabaseConnection db;
            if (args.Length >= 5) db = new DatabaseConnection(args[0], args[1], args[2], args[3], args[4]);
            else if (args.Length == 4) db = new DatabaseConnection(args[0], args[1], args[2], args[3]);
            else if (args.Length == 3) db = new DatabaseConnection(args[0], args[1], args[2]);
            else db = new DatabaseConnection();
            Dados.db = db;
            Dados.dbu = new dbUtils(db);
            Dados.sa = new SqlAssistant(db);
            Dados.par = new Parametros(db);
            // The groups the screens read: a new product takes its type and stock type from Compras.
            Dados.par.Geral.Open();
            Dados.par.Compras.Open();
            Dados.par.Vendas.Open();
            Dados.par.Financeiro.Open();
        }

        public static string RetMascara(int value)
        {
            return frmAlteracaoLote.RetMascara(value);
        }

        public static int Run(mdlBaseEdit E)
        {
            return Run(0, enmStatusForm.Insert, E);
        }

        private static int Run(int aCod, enmStatusForm aTipo, mdlBaseEdit E)
        {
            int Id = 0;
            E.ID.CentralObject = aCod;
            E.StatusForm = aTipo;
            if (E.Confirmed())
                Id = E.ID.ToInt();
            return Id;
        }

        public static void TelaDados(ref int Code, string xMsg_erro, mdlBaseEdit E)
        {
            TelaDados(ref Code, enmStatusForm.Update, xMsg_erro, E);
        }

        public static void TelaDados(ref int Code, enmStatusForm aTipo, string xMsg_erro, mdlBaseEdit E)
        {
            if (Code != 0)
                Code = Run(Code, aTipo, E);
            else
                Msg.Warning(xMsg_erro);
        }
    }
}
