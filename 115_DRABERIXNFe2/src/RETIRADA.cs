/*
 * Holds the RETIRADA record of a note, made of IDNOTA and eight text values, and maps it to the
 * RETIRADA table through bsRETIRADA. The caller supplies IDNOTA. Insert writes it as a normal
 * column with no generated key returned, and Open and Update select the row by it, so the record
 * is reached only through its note's id. Assign copies a loaded record into another object.
 */
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Summary description for RETIRADA
    /// </summary>
    /// 
    public class RETIRADA
    {
        public RETIRADA()
        {}

        //---------------------------------
        // Propriedades
        //---------------------------------
        public int IDNOTA { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ENDERECO { get; set; }
        public string NUMEND { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string MUNICIPIO { get; set; }
        public string UF { get; set; }

        /// <summary>
        /// Copies all nine values one by one, so the target stays a separate object that shares
        /// only the immutable strings.
        /// </summary>
        public void Assign(RETIRADA tb)
        {          
            IDNOTA = tb.IDNOTA;
            CNPJ = tb.CNPJ;
            CPF = tb.CPF;
            ENDERECO = tb.ENDERECO;
            NUMEND = tb.NUMEND;
            COMPLEMENTO = tb.COMPLEMENTO;
            BAIRRO = tb.BAIRRO;
            MUNICIPIO = tb.MUNICIPIO;
            UF = tb.UF;
        }
    }

    public class bsRETIRADA : mdlCrud
    {
        public bsRETIRADA(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            // Tab starts with IDNOTA 0 and null strings until Open or a caller fills it.
            Tab = new RETIRADA();
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public RETIRADA Tab { get; set; }
        
        //----------------------
        // ABRIR REGISTRO
        //----------------------      
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(
                " Select * from RETIRADA where IDNOTA = " + id.ToString());
            
            // Only runs when the query returned a row. With no match nothing is reset, and Tab
            // keeps its earlier values.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.CNPJ = ConvertValue.ToString("CNPJ", ds);
                Tab.CPF = ConvertValue.ToString("CPF", ds);
                Tab.ENDERECO = ConvertValue.ToString("ENDERECO", ds);
                Tab.NUMEND = ConvertValue.ToString("NUMEND", ds);
                Tab.COMPLEMENTO = ConvertValue.ToString("COMPLEMENTO", ds);
                Tab.BAIRRO = ConvertValue.ToString("BAIRRO", ds);
                Tab.MUNICIPIO = ConvertValue.ToString("MUNICIPIO", ds);
                Tab.UF = ConvertValue.ToString("UF", ds);
            }
        }
        
        /// <summary>
        /// Copies the other loader's record into this loader's Tab.
        /// </summary>
        public void Assign(bsRETIRADA bs)
        {
            Tab.Assign(bs.Tab);            
        }

        /// <summary>
        /// IDNOTA must be set before Save. It is inserted as given and, on update, selects the row
        /// and is written back with the same value. The helper's result is returned as is.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "RETIRADA";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("CNPJ", Tab.CNPJ);
            sa.AddField("CPF", Tab.CPF);
            sa.AddField("ENDERECO", Tab.ENDERECO);
            sa.AddField("NUMEND", Tab.NUMEND);
            sa.AddField("COMPLEMENTO", Tab.COMPLEMENTO);
            sa.AddField("BAIRRO", Tab.BAIRRO);
            sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            sa.AddField("UF", Tab.UF);
        
            bool st = false;

            if (tp == enmCrud.Insert)
            {
                st = sa.Insert();
            }
            else
            {
                st = sa.Update(
                    " where IDNOTA = " + Tab.IDNOTA.ToString());
            }
            return st;
        }
    }
}
