using System.Linq;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Business object for a single ADICAO record; Open and Save work on the ITEMADICAO table.
    /// </summary>
    public class bsADICAO : mdlCrud
    {
        public bsADICAO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            //Instancia classes de campos da tabela
            Tab = new ADICAO();            
        }

        public ADICAO Tab { get; set; }

        /// <summary>
        /// Recupera os dados atraves do identificador
        /// </summary>
        /// <param name="id"></param>
        public override void Open (int id)
        {
            // Reads the ITEMADICAO table by IDITEMADICAO, the same table and key Save writes.
            DataSet ds = base.db.AsDataset(" Select * from ITEMADICAO " +
                                           " where IDITEMADICAO = " + id.ToString());

            // When no row is found, Tab keeps its earlier values.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {                
                //Preenche classe Tabela
                Tab.IDITEMADICAO = ConvertValue.ToInt  ("IDITEMADICAO", ds);
                Tab.IDITEMIMPORTACAO = ConvertValue.ToInt  ("IDITEMIMPORTACAO", ds);
                Tab.NUMADICAO = ConvertValue.ToInt  ("NUMADICAO", ds);
                Tab.NUMSEQADICAO = ConvertValue.ToInt  ("NUMSEQADICAO", ds);
                Tab.CODFABRICESTRANG = ConvertValue.ToString("CODFABRICESTRANG", ds);
                Tab.VLRDESCITEMDI = ConvertValue.ToDecimal("VLRDESCITEMDI", ds);
            }
        }

        /// <summary>
        /// Atribui os valores da variavel bsADICAO na tabela
        /// </summary>
        /// <param name="adicao"></param>
        public void Assign(ADICAO adicao)
        {
            // Copies values into the existing Tab, so changes made later to the argument do not
            // reach it.
            Tab.Assign(adicao);
        }

        /// <summary>
        /// Salva os dados da classe Tabela
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public override bool Save(enmCrud tp)
        {
            //Prepara string SQL de instrução
            base.sa.Clear();
            // IDITEMADICAO is sent among the fields even on insert, along with the generated key
            // named below.
            base.sa.Table = "ITEMADICAO";
            base.sa.AddField("IDITEMADICAO", Tab.IDITEMADICAO);
            base.sa.AddField("IDITEMIMPORTACAO", Tab.IDITEMIMPORTACAO);
            base.sa.AddField("NUMADICAO", Tab.NUMADICAO);
            base.sa.AddField("NUMSEQADICAO", Tab.NUMSEQADICAO);
            base.sa.AddField("CODFABRICESTRANG", Tab.CODFABRICESTRANG);
            base.sa.AddField("VLRDESCITEMDI", Tab.VLRDESCITEMDI);

            bool salvou = false;
            // Stays at -1 until Insert writes the generated key through the out argument.
            int  id     = -1;
            if (tp == enmCrud.Insert)
            {
                // Insert returns the new key in id, which replaces Tab.IDITEMADICAO so a later
                // update finds the row.
                salvou = base.sa.Insert(out id, "IDITEMADICAO");
                Tab.IDITEMADICAO = id;

            }
            else
            {
                salvou = base.sa.Update(" where IDITEMADICAO = " + Tab.IDITEMADICAO.ToString());
            }

            return salvou;
        }
    }
}
