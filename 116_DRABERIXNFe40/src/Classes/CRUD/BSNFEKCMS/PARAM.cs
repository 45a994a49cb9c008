/*
 * Treats the PARAM table as a single settings row holding a USUARIO, an encrypted SENHA and a
 * USA_SIMULACAO flag. bsPARAM reads that row in Open and keeps the loaded SENHA in SenhaAberta.
 * Save compares against it so that an unchanged password is not encrypted a second time. Save
 * inserts when PARAM is empty and updates otherwise, recording the last SQL in Tab.ErroSql when
 * that fails.
 */
using System;
using System.Data;
using DbNS = Draberix.Database;
using SqlNS = Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Security;

namespace DRABERIX.NFe40.Classes.CRUD.BSNFEKCMS
{
    public class PARAM
    {
        public PARAM() 
        {
            USUARIO = "";
            SENHA = ""; 
        }

        public String USUARIO { get; set; }
        public String SENHA { get; set; }
        public Boolean USA_SIMULACAO { get; set; }
        /// <summary>
        /// ErroSql is set only when Save fails, and Assign does not copy it.
        /// </summary>
        public String ErroSql { get; set; }
        public void Assign(PARAM tb) 
        {
            USUARIO = tb.USUARIO;
            SENHA = tb.SENHA;
            USA_SIMULACAO = tb.USA_SIMULACAO;
        }
    }
    public class bsPARAM
    {
        public bsPARAM(DbNS.DatabaseConnection adb, SqlNS.SqlAssistant asa)
        {
            Tab = new PARAM();
            Db = adb;
            Sa = asa;
        }
        private DbNS.DatabaseConnection Db { get; set; }
        private SqlNS.SqlAssistant Sa { get; set; }
        /// <summary>
        /// SenhaAberta stays null until Open finds a row, so before that any non-empty SENHA counts
        /// as new and is encrypted.
        /// </summary>
        private String SenhaAberta;
        public void Open()
        {
            DataSet ds = Db.AsDataset("Select * from PARAM");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.USUARIO = ConvertValue.ToString("USUARIO",ds);
                Tab.SENHA = ConvertValue.ToString("SENHA", ds);
                SenhaAberta = Tab.SENHA;
                Tab.USA_SIMULACAO = ConvertValue.ToBool("USA_SIMULACAO", ds);
            }
        }
        public PARAM Tab { get; set; }
        public void Assign(bsPARAM bs)
        {
            Tab.Assign(bs.Tab);
        }
        public Boolean Save()
        {
            Sa.Clear();
            Sa.Table = "PARAM";
            Sa.AddField("USUARIO", Tab.USUARIO);
            Sa.AddField("USA_SIMULACAO", Tab.USA_SIMULACAO);
            // An empty SENHA, or the value loaded by Open, leaves the stored password untouched.
            // Otherwise the password is encrypted before it is saved.
            if (Tab.SENHA != "" && Tab.SENHA != SenhaAberta) Sa.AddField("SENHA",Criptografy.Crypto(Tab.SENHA));
            // An insert runs only when count(*) returns 0; otherwise Update is called with no
            // WHERE text.
            var ok = Db.SQL("select count(*) from param").ToInt() == 0? Sa.Insert():Sa.Update();
            // LastSql is read right after the failed statement, so it reflects that statement.
            if (!ok) Tab.ErroSql = Db.LastSql;
            return ok;
        }
    }
}
