/*
 * Reads and writes the PARAM settings table (user, password and simulation flag) through a PARAM
 * object. bsPARAM.Open loads the table's values and remembers the stored password. Save inserts
 * when the table is empty and updates otherwise, re-encrypting the password only when it was
 * changed, and records the last SQL text on failure.
 */
namespace DRABERIX.NFe2
{
    public class PARAM
    {
        public PARAM()
        {
            USUARIO = "";
            SENHA = "";
        }

        public string USUARIO { get; set; }
        public string SENHA { get; set; }
        public bool USA_SIMULACAO { get; set; }

        /// <summary>
        /// Not read from the table; bsPARAM.Save fills it with the last SQL text when the save
        /// fails.
        /// </summary>
        public string ErroSql { get; set; }

        public void Assign(PARAM tb)
        {
            USUARIO = tb.USUARIO;
            SENHA = tb.SENHA;
            USA_SIMULACAO = tb.USA_SIMULACAO;
        }
    }

    public class bsPARAM
    {
        public bsPARAM(Draberix.Database.DatabaseConnection adb, Draberix.Sql_Assistant.SqlAssistant asa)
        {
            Tab = new PARAM();
            db = adb;
            sa = asa;
        }

        public PARAM Tab { get; set; }

        Draberix.Database.DatabaseConnection db { get; set; }

        Draberix.Sql_Assistant.SqlAssistant sa { get; set; }

        /// <summary>
        /// The password as read by Open, so Save can tell it apart from a newly typed one.
        /// </summary>
        string senhaAberta;

        public void Open()
        {
            System.Data.DataSet rs = db.AsDataset("Select * from PARAM");

            if (rs.Tables.Count != 0 && (rs.Tables)[0].Rows.Count != 0)
            {
                Tab.USUARIO = Draberix.Class.ConvertValue.ToString("USUARIO", rs);
                Tab.SENHA = Draberix.Class.ConvertValue.ToString("SENHA", rs);
                senhaAberta = Tab.SENHA;
                Tab.USA_SIMULACAO = Draberix.Class.ConvertValue.ToBool("USA_SIMULACAO", rs);
            }
        }

        public void Assign(bsPARAM bs)
        {
            Tab.Assign(bs.Tab);
            // Copying senhaAberta as well keeps the copy from re-encrypting the loaded password
            // when it saves.
            senhaAberta = bs.senhaAberta;
        }

        public bool Save()
        {
            sa.Clear();
            sa.Table = "PARAM";
            sa.AddField("USUARIO", Tab.USUARIO);
            sa.AddField("USA_SIMULACAO", Tab.USA_SIMULACAO);
            // An empty password, or the stored one loaded by Open, leaves it unchanged; a new one
            // is encrypted before saving.
            if (Tab.SENHA != "" && Tab.SENHA != senhaAberta)
            {
                sa.AddField("SENHA", Draberix.Security.Criptografy.Crypto(Tab.SENHA));
            }
            
            bool Ssim = false;

            // An empty table gets an insert; otherwise the existing row is updated.
            if (db.SQL("select count(*) from param").ToInt() == 0)
            {
                Ssim = sa.Insert();
            }
            else
            {
                Ssim = sa.Update();
            }

            if (Ssim == false)
            {
                Tab.ErroSql = db.LastSql;
            }


            return Ssim;
        }
    }
}
