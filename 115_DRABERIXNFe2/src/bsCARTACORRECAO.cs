/*
 * Loads and saves a note's correction-letter event through the CARTACORRECAO table, using one
 * EVENTO_CCORRECAO held in Tab. Open looks the record up by note id and copies its columns into
 * Tab, Save writes Tab back as an insert or an update through the shared SqlAssistant, and Assign
 * copies another instance's Tab. Tab is created once in the constructor and reused across calls.
 */
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    public class bsCARTACORRECAO : mdlCrud
    {
        public bsCARTACORRECAO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            //Instancia classes de campos da tabela
            Tab = new EVENTO_CCORRECAO();            
        }

        public EVENTO_CCORRECAO Tab { get; set; }

        /// <summary>
        /// Recupera os dados atraves do identificador
        /// </summary>
        /// <param name="id"></param>
        public override void Open(int id)
        {
            // The lookup key is IDNOTA, the same column the update filters on, not
            // IDCARTACORRECAO.
            DataSet ds = base.db.AsDataset(" SELECT * FROM CARTACORRECAO " +
                                           " WHERE IDNOTA = " + id.ToString());

            // With no table or no rows, Tab keeps whatever values it held before, so a reused
            // instance can still show an earlier note's data.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                //Preenche classe Tabela
                Tab.CORRECAO = ConvertValue.ToString("CORRECAO", ds);
                Tab.DHREGEVENTO = ConvertValue.ToDateTime("DHREGEVENTO", ds);
                Tab.IDCARTACORRECAO = ConvertValue.ToInt("IDCARTACORRECAO", ds);
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.PROTOCOLO = ConvertValue.ToString("PROTOCOLO", ds);
                Tab.XML_ENVIO = ConvertValue.ToString("XML_ENVIO", ds);
                Tab.XML_RESPOSTA = ConvertValue.ToString("XML_RESPOSTA", ds);
                Tab.ORGAO = ConvertValue.ToInt("ORGAO", ds);
                Tab.DHEVENTO = ConvertValue.ToDateTime("DHEVENTO", ds);
                Tab.TPEVENTO = ConvertValue.ToInt("TPEVENTO", ds);
                Tab.DESCEVENTO = ConvertValue.ToString("DESCEVENTO", ds);
                Tab.NSEQEVENTO = ConvertValue.ToInt("NSEQEVENTO", ds);
                Tab.VEREVENTO = ConvertValue.ToString("VEREVENTO", ds);
                Tab.STATUS = ConvertValue.ToString("STATUS", ds);
                Tab.CONDUSO = ConvertValue.ToString("CONDUSO", ds);
            }
        }

        /// <summary>
        /// Atribui os valores da variavel bsCARTA na tabela
        /// </summary>
        /// <param name="bs"></param>
        public void Assign(bsCARTACORRECAO bs)
        {   
            // Copies values field by field into the existing Tab; bs must not be null, because
            // bs.Tab is read directly.
            Tab.Assign (bs.Tab);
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
            // IDCARTACORRECAO is not among the fields sent, so the Tab value of that column is
            // never written by Save.
            base.sa.Table = "CARTACORRECAO";
            base.sa.AddField("CORRECAO", Tab.CORRECAO);
            // Both date fields are added with enmTypeDateField.DateTime, unlike the other fields.
            base.sa.AddField("DHREGEVENTO", enmTypeDateField.DateTime, Tab.DHREGEVENTO);
            base.sa.AddField("IDNOTA", Tab.IDNOTA);
            base.sa.AddField("PROTOCOLO", Tab.PROTOCOLO);
            base.sa.AddField("XML_ENVIO", Tab.XML_ENVIO);
            base.sa.AddField("XML_RESPOSTA", Tab.XML_RESPOSTA);
            base.sa.AddField("ORGAO", Tab.ORGAO);
            base.sa.AddField("DHEVENTO", enmTypeDateField.DateTime, Tab.DHEVENTO);
            base.sa.AddField("TPEVENTO", Tab.TPEVENTO);
            base.sa.AddField("DESCEVENTO", Tab.DESCEVENTO);
            base.sa.AddField("NSEQEVENTO", Tab.NSEQEVENTO);
            base.sa.AddField("VEREVENTO", Tab.VEREVENTO);
            base.sa.AddField("STATUS", Tab.STATUS);
            base.sa.AddField("CONDUSO", Tab.CONDUSO);
            

            bool salvou = false;
            if (tp == enmCrud.Insert)
            {
                // Insert returns no id here, so Tab.IDCARTACORRECAO is left unchanged until Open
                // reads the row again.
                salvou = base.sa.Insert();
            }
            else
            {
                // Updating by IDNOTA rewrites every CARTACORRECAO row of that note, not just one
                // event.
                salvou = base.sa.Update(" where IDNOTA = " + Tab.IDNOTA.ToString());
            }

            return salvou;
        }
    }
}
