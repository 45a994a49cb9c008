using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;


namespace DRABERIX.NFe2
{
    /// <summary>
    /// Marked serializable so that a trailer can be serialized along with its note.
    /// </summary>
    [Serializable()]
    public class REBOQUE
    {  
        /// <summary>
        /// Leaves all fields at their defaults.
        /// </summary>
        public REBOQUE ()
        {
             
        }

        /// <summary>
        /// IDENTIFICADOR DO ITEM
        /// </summary>
        public int IDREBOQUE { get; set; }

        /// <summary>
        /// IDENTIFICADOR DA NOTA - RELACIONADO A TABELA NFFAT
        /// </summary>
        public int IDNOTA { get; set; }

        /// <summary>
        /// PLACA DO VEICULO
        /// </summary>
        public string PLACA { get; set; }

        /// <summary>
        /// UF
        /// </summary>
        public string UF { get; set; }

        /// <summary>
        /// RNTC - REGISTRO NACIONAL DE TRANSPORTADOR DE CARGA - ANTT
        /// </summary>
        public string RNTC { get; set; } 

        /// <summary>
        /// Atribui os valores da variavel bsREBOQUE na tabela
        /// </summary>
        /// <param name="tb"></param>
        public void Assign(REBOQUE tb)
        {
            // Copies every field, ids included, so the copy refers to the same database row.
            this.IDREBOQUE = tb.IDREBOQUE;
            this.IDNOTA = tb.IDNOTA;
            this.PLACA = tb.PLACA;
            this.UF = tb.UF;
            this.RNTC = tb.RNTC;
        }

    }

    /// <summary>
    /// List of trailers for one note, loaded and saved together.
    /// </summary>
    public class bsREBOQUES : mdlCrud
    {
        /// <summary>
        /// Tab is not created here, so Open and Assign would fail on a null list with this
        /// constructor.
        /// </summary>
        public bsREBOQUES ()
        {
 
        }
        public bsREBOQUES (DatabaseConnection adb, SqlAssistant asa): base (adb, asa)
        {
            Tab = new List<REBOQUE> ();
        }

        public List<REBOQUE> Tab { get; set; }

        /// <summary>
        /// Recupera os dados atraves do identificador
        /// </summary>
        /// <param name="idNota"></param>
        public override void Open (int idNota)
        {
            // Loads every trailer of the note; one REBOQUE is built per row.
            DataSet ds = base.db.AsDataset(" Select * from REBOQUE " +
                                           " where IDNOTA = " + idNota.ToString());
            // Clearing before the read means a note with no trailers ends with an empty list.
            Tab.Clear();
            // Each row is read by its index i.
            if ((ds.Tables.Count != 0) && (ds.Tables[0].Rows.Count != 0))
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    REBOQUE tbRE = new REBOQUE();

                    //Preenche classe Tabela
                    tbRE.IDNOTA = ConvertValue.ToInt("IDNOTA", i, ds);
                    tbRE.IDREBOQUE = ConvertValue.ToInt("IDREBOQUE", i, ds);
                    tbRE.PLACA = ConvertValue.ToString("PLACA", i, ds);
                    tbRE.RNTC = ConvertValue.ToString("RNTC", i, ds);
                    tbRE.UF = ConvertValue.ToString("UF", i, ds);
                   
                    Tab.Add(tbRE);
                }
            }                        
         }

        /// <summary>
        /// Atribui os valores da variavel bsREBOQUE na tabela
        /// </summary>
        /// <param name="bs"></param>
        public void Assign(bsREBOQUES bs)
        {
            // Clears first, so a null argument, or one with a null list, leaves this list empty.
            Tab.Clear();

            if (bs != null && bs.Tab!=null)
            {
                foreach (REBOQUE item in bs.Tab)
                {
                    // Each trailer is copied into a new object rather than shared with the source
                    // list.
                    REBOQUE tbRE = new REBOQUE ();
                    tbRE.Assign(item);
                    Tab.Add(tbRE);
                }
            }
        }

        /// <summary>
        /// Salva os dados da classe Tabela
        /// </summary>
        /// <param name="tp"></param>
        /// <returns></returns>
        public override bool Save(enmCrud tp)
        {
                // Starts as true so that an empty list counts as saved.
                bool salvou = true;      
                foreach (REBOQUE tb in Tab)
                {
                    //Prepara string SQL de instrução
                    base.sa.Clear();
                    base.sa.Table = "REBOQUE";
                    // IDREBOQUE is not among the fields; on update the row is found only through
                    // the WHERE clause.
                    base.sa.AddField("IDNOTA", tb.IDNOTA);
                    base.sa.AddField("PLACA", tb.PLACA);
                    base.sa.AddField("UF", tb.UF);
                    base.sa.AddField("RNTC", tb.RNTC);

                    if (tp == enmCrud.Insert)
                    {
                        // Every trailer is still saved; salvou stays false once any of them fails.
                        salvou = base.sa.Insert("IDREBOQUE") && salvou;
                    }
                    else
                    {
                        salvou = base.sa.Update(" where IDREBOQUE = " + tb.IDREBOQUE.ToString()) && salvou;
                    }
                }
                return salvou;                       
        }
    }
}
