/*
 * Holds the parameter record kept in the PARAM table: user, password and simulation flag.
 * bsPARAM.Open reads them into Tab and remembers the password as read. Save writes Tab back,
 * inserting when the table has no rows and updating otherwise, and sends SENHA only when it has
 * changed.
 */
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Security;

namespace DRABERIX.NFe31 {
    public class PARAM {

        public PARAM() {

            this.USUARIO = "";
            this.SENHA = "";
        }

        public string USUARIO {get;set;}
        public string SENHA {get;set;}
        public bool USA_SIMULACAO { get; set; }
        public string ErroSql {get;set;}

        public void Assign(PARAM tb) {

            this.USUARIO = tb.USUARIO;
            this.SENHA = tb.SENHA;
            this.USA_SIMULACAO = tb.USA_SIMULACAO;
        }
    }

    public class bsPARAM {

        public bsPARAM(DatabaseConnection adb, SqlAssistant asa) {
            this.Tab = new PARAM();
            this.db = adb;
            this.sa = asa;
        }

        public PARAM Tab {get;set;}

        private DatabaseConnection db {get;set;}
        private SqlAssistant sa {get;set;}
        /// <summary>
        /// Holds the password as last read by Open or copied by Assign. Save compares Tab.SENHA
        /// with it to tell whether a new one was typed.
        /// </summary>
        private string senhaLida;

        public void Open() {

            DataSet ds = this.db.AsDataset("Select * from PARAM");
            if (ds.Tables.Count == 0) { return; }
            if (ds.Tables[0].Rows.Count == 0) { return; }

            this.Tab.USUARIO = ConvertValue.ToString("USUARIO" , ds);
            // Save passes a changed SENHA through Criptografy.Crypto before writing it.
            this.Tab.SENHA = ConvertValue.ToString("SENHA", ds);
            this.senhaLida = this.Tab.SENHA;
            this.Tab.USA_SIMULACAO = ConvertValue.ToBool("USA_SIMULACAO", ds);
        }

        public void Assign(bsPARAM bs) {

            this.Tab.Assign(bs.Tab);
            // Copying senhaLida along with Tab makes the copy's Save compare against the same
            // password that was read.
            this.senhaLida = bs.senhaLida;
        }

        public bool Save() {

            bool b = false;

            sa.Clear();
            
            sa.Table = "PARAM";
            sa.AddField("USUARIO", Tab.USUARIO);
            sa.AddField("USA_SIMULACAO", Tab.USA_SIMULACAO);
            // For example, if Open read "abc" and Tab.SENHA is still "abc" or was cleared to "",
            // SENHA is left out and the stored value stays. If Tab.SENHA is now "xyz", the result
            // of Criptografy.Crypto("xyz") is written.
            if (Tab.SENHA != "" && Tab.SENHA != senhaLida) {
                sa.AddField("SENHA", Criptografy.Crypto(Tab.SENHA));
            }
            
            // A row count of zero picks Insert, otherwise Update. When either fails, the
            // connection's LastSql text is kept in Tab.ErroSql.
            if (this.db.SQL("select count(*) from param").ToInt() == 0) {
                b = sa.Insert();
            } else {
                b = sa.Update();
            }

            if (!b) {
                Tab.ErroSql = db.LastSql;
            }

            return b;
        }
    }
}
