/*
 * Holds one line item of a note as plain properties (ITEM) and reads and writes it in the ITEM
 * table through bsITEM, which uses the db and sa members of mdlCrud. Each ITEM owns one
 * import-details object and one export-details object. bsITEM.Open fills the item from its row and
 * then loads those details from ITEMIMPORTACAO and ITEMEXPORTACAO. Save writes the item first, so
 * its IDITEM is known before the detail rows are deleted and written again under that id. Assign
 * copies one item's values into another and passes the two detail objects to their own Assign
 * instead of sharing them.
 */
using System;
using System.Data;
using System.Web;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Serialization;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Summary description for ITEM
    /// </summary>
    /// 
    public class ITEM
    {
        /// <summary>
        /// Creates the detail objects even without a connection, so DETALHES_IMPORTACAO and
        /// DETALHES_EXPORTACAO are never null after construction and Assign can call into them.
        /// </summary>
        public ITEM() 
        {
            DETALHES_IMPORTACAO = new bsDETALHES_IMPORTACAO();
            DETALHES_EXPORTACAO = new bsDETALHES_EXPORTACAO();
        }
        /// <summary>
        /// Builds the detail objects on the same connection and SQL helper as the item, so saving
        /// them from bsITEM.Save goes through that connection too.
        /// </summary>
        public ITEM(DatabaseConnection adb, SqlAssistant asa)            
        {
            DETALHES_IMPORTACAO = new bsDETALHES_IMPORTACAO(adb, asa);
            DETALHES_EXPORTACAO = new bsDETALHES_EXPORTACAO(adb, asa);
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public int IDITEM { get; set; }
        public int NRITEM { get; set; }
        public int IDNOTA { get; set; }
        public string CODNCM { get; set; }
        public string CODCEST { get; set; }
        public string INDESCALA { get; set; }
        public string CNPJFAB { get; set; }
        public string CODBENEF { get; set; }
        public int CODCFOP { get; set; }
        public string CODBARRA { get; set; }
        public string DESCRICAO { get; set; }
        public string UNIDADE { get; set; }
        public decimal QTDE { get; set; }
        public decimal VLRUNITARIO { get; set; }
        public decimal VLRBRUTO { get; set; }
        public decimal VLRFRETE { get; set; }
        public decimal VLRSEGURO { get; set; }
        public decimal VLRDESCONTO { get; set; }
        public decimal VLROUTRASDESP { get; set; }
        public decimal VLRTOTAL { get; set; }
        public string CODPROD { get; set; }
        public string NRPEDIDO { get; set; }
        /// <summary>
        /// Nullable so that a missing order item number stays distinct from 0 through Open and
        /// Save.
        /// </summary>
        public int? NRITEMPEDIDO { get; set; }
        public string PRODESPECIFICO { get; set; }
        public string INFADPROD { get; set; }
        /// <summary>
        /// Set by the constructors. Assign and Open copy values into these existing objects and do
        /// not replace them.
        /// </summary>
        public bsDETALHES_IMPORTACAO DETALHES_IMPORTACAO { get; set; }
        public bsDETALHES_EXPORTACAO DETALHES_EXPORTACAO { get; set; }

        /// <summary>
        /// Copies every scalar property, PRODESPECIFICO included. The two detail members keep their
        /// own instances and take the source's values through their Assign, so the target never
        /// ends up pointing at the source's detail objects.
        /// </summary>
        public void Assign(ITEM tb)
        {          
            IDITEM = tb.IDITEM;
            NRITEM = tb.NRITEM;
            IDNOTA = tb.IDNOTA;
            CODNCM = tb.CODNCM;
            CODCEST = tb.CODCEST;
            INDESCALA = tb.INDESCALA;
            CNPJFAB = tb.CNPJFAB;
            CODBENEF = tb.CODBENEF;
            CODCFOP = tb.CODCFOP;
            CODBARRA = tb.CODBARRA;
            PRODESPECIFICO = tb.PRODESPECIFICO;
            DESCRICAO = tb.DESCRICAO;
            UNIDADE = tb.UNIDADE;
            QTDE = tb.QTDE;
            VLRUNITARIO = tb.VLRUNITARIO;
            VLRBRUTO = tb.VLRBRUTO;
            VLRFRETE = tb.VLRFRETE;
            VLRSEGURO = tb.VLRSEGURO;
            VLRDESCONTO = tb.VLRDESCONTO;
            VLROUTRASDESP = tb.VLROUTRASDESP;
            VLRTOTAL = tb.VLRTOTAL;
            CODPROD = tb.CODPROD;
            NRPEDIDO = tb.NRPEDIDO;
            NRITEMPEDIDO = tb.NRITEMPEDIDO;
            INFADPROD = tb.INFADPROD;
            DETALHES_IMPORTACAO.Assign(tb.DETALHES_IMPORTACAO);
            DETALHES_EXPORTACAO.Assign(tb.DETALHES_EXPORTACAO);
          
        }
    }

    /// <summary>
    /// Loads and stores one ITEM row keyed by IDITEM. Tab holds the values between Open, Assign and
    /// Save.
    /// </summary>
    public class bsITEM : mdlCrud
    {
        public bsITEM(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            // Tab is built with the connection so its detail objects can load and save on it.
            Tab = new ITEM(adb,asa);
        }

        //---------------------------------
        // Propriedades
        //---------------------------------
        public ITEM Tab { get; set; }
        
        //----------------------
        // ABRIR REGISTRO
        //----------------------      
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(
                " Select * from ITEM where IDITEM = " + id.ToString());
            
            // When no row matches id, nothing is reset and Tab keeps whatever values it already
            // held.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDITEM = ConvertValue.ToInt("IDITEM", ds);
                Tab.NRITEM = ConvertValue.ToInt("NRITEM", ds);
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.CODNCM = ConvertValue.ToString("CODNCM", ds);
                Tab.CODCEST = ConvertValue.ToString("CODCEST", ds);
                Tab.INDESCALA = ConvertValue.ToString("INDESCALA", ds);
                Tab.CNPJFAB = ConvertValue.ToString("CNPJFAB", ds);
                Tab.CODBENEF = ConvertValue.ToString("CODBENEF", ds);
                Tab.CODCFOP = ConvertValue.ToInt("CODCFOP", ds);
                Tab.CODBARRA = ConvertValue.ToString("CODBARRA", ds);
                Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
                Tab.UNIDADE = ConvertValue.ToString("UNIDADE", ds);
                Tab.QTDE = ConvertValue.ToDecimal("QTDE", ds);
                Tab.VLRUNITARIO = ConvertValue.ToDecimal("VLRUNITARIO", ds);
                Tab.VLRBRUTO = ConvertValue.ToDecimal("VLRBRUTO", ds);
                Tab.VLRFRETE = ConvertValue.ToDecimal("VLRFRETE", ds);
                Tab.VLRSEGURO = ConvertValue.ToDecimal("VLRSEGURO", ds);
                Tab.VLRDESCONTO = ConvertValue.ToDecimal("VLRDESCONTO", ds);
                Tab.VLROUTRASDESP = ConvertValue.ToDecimal("VLROUTRASDESP", ds);
                Tab.VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL", ds);
                Tab.CODPROD = ConvertValue.ToString("CODPROD", ds);
                Tab.NRPEDIDO = ConvertValue.ToString("NRPEDIDO", ds);
                // A NULL in NRITEMPEDIDO is read as null. The nullable type therefore keeps the
                // difference between a NULL and a zero when the item is read.
                Tab.NRITEMPEDIDO = ds.Tables[0].Rows[0].IsNull("NRITEMPEDIDO") ? null : ConvertValue.ToInt("NRITEMPEDIDO", ds);
                Tab.INFADPROD = ConvertValue.ToString("INFADPROD", ds);
                // The details are looked up by this item's id in the ITEMIMPORTACAO and
                // ITEMEXPORTACAO tables, the same tables and key Save writes.
                DataSet dsDetImportacao = this.db.AsDataset(
                    @"SELECT * FROM ITEMIMPORTACAO WHERE IDITEM = " + id.ToString());
                if (dsDetImportacao.Tables.Count > 0 && dsDetImportacao.Tables[0].Rows.Count > 0)
                {
                    // The id read back from the detail row equals id, because the query filtered
                    // on it. A separate loader opens that detail, and its values are then copied
                    // into Tab's existing object.
                    int idDetalhe = ConvertValue.ToInt("IDITEM", dsDetImportacao);
                    bsDETALHES_IMPORTACAO det = new bsDETALHES_IMPORTACAO(db, sa);
                    det.Open(idDetalhe);
                    Tab.DETALHES_IMPORTACAO.Assign(det);
                }
                DataSet dsDetExportacao = this.db.AsDataset(
                    @"SELECT * FROM ITEMEXPORTACAO WHERE IDITEM = " + id.ToString()); 
                // Same pattern for export details. When either detail table has no row for this
                // item, the matching member of Tab keeps its earlier values.
                if (dsDetExportacao.Tables.Count > 0 && dsDetExportacao.Tables[0].Rows.Count > 0)
                {
                    int idDetalhe = ConvertValue.ToInt("IDITEM", dsDetExportacao);
                    bsDETALHES_EXPORTACAO det = new bsDETALHES_EXPORTACAO(db, sa);
                    det.Open(idDetalhe);
                    Tab.DETALHES_EXPORTACAO.Assign(det);
                }
            }
        }
        
        /// <summary>
        /// Copies the other loader's item, details included, into this loader's Tab.
        /// </summary>
        public void Assign(bsITEM bs)
        {
            Tab.Assign(bs.Tab);
        }

        /// <summary>
        /// Writes the item, then its details, and returns true only if every step that ran
        /// succeeded. IDITEM is not in the field list: on insert the database assigns it and Insert
        /// hands it back, and on update it is the key in the where clause.
        /// </summary>
        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "ITEM";
            sa.AddField("NRITEM", Tab.NRITEM);
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("CODNCM", Tab.CODNCM);
            sa.AddField("CODCEST", Tab.CODCEST);
            sa.AddField("INDESCALA", Tab.INDESCALA);
            sa.AddField("CNPJFAB", Tab.CNPJFAB);
            sa.AddField("CODBENEF", Tab.CODBENEF);
            sa.AddField("CODCFOP", Tab.CODCFOP);
            sa.AddField("CODBARRA", Tab.CODBARRA);
            sa.AddField("DESCRICAO", Tab.DESCRICAO);
            sa.AddField("UNIDADE", Tab.UNIDADE);
            sa.AddField("QTDE", Tab.QTDE);
            sa.AddField("VLRUNITARIO", Tab.VLRUNITARIO);
            sa.AddField("VLRBRUTO", Tab.VLRBRUTO);
            sa.AddField("VLRFRETE", Tab.VLRFRETE);
            sa.AddField("VLRSEGURO", Tab.VLRSEGURO);
            sa.AddField("VLRDESCONTO", Tab.VLRDESCONTO);
            sa.AddField("VLROUTRASDESP", Tab.VLROUTRASDESP);
            sa.AddField("VLRTOTAL", Tab.VLRTOTAL);
            sa.AddField("CODPROD", Tab.CODPROD);
            sa.AddField("NRPEDIDO", Tab.NRPEDIDO);

            // An empty INFADPROD is written as NULL, the same as a null one, so an empty string
            // never reaches the column.
            if (string.IsNullOrEmpty(Tab.INFADPROD))
            {
                sa.AddField("INFADPROD", null);
            }
            else
            {
                sa.AddField("INFADPROD", Tab.INFADPROD);
            }
            // An unset order item number goes out as NULL, matching the IsNull check in Open,
            // while 0 is written as 0.
            if (Tab.NRITEMPEDIDO == null)
            {
                sa.AddField("NRITEMPEDIDO", null);
            }
            else
            {
                sa.AddField("NRITEMPEDIDO", ConvertValue.ToInt(Tab.NRITEMPEDIDO));
            }
            sa.AddField("PRODESPECIFICO", Tab.PRODESPECIFICO);

            bool st = false;

            if (tp == enmCrud.Insert)
            {
                int id;
                st = sa.Insert(out id, "IDITEM");
                // The generated id is stored in Tab before any detail is saved, because the
                // details are keyed on it.
                Tab.IDITEM = id;
            }
            else
            {
                st = sa.Update(
                    " where IDITEM = " + Tab.IDITEM.ToString());
            }
             
            if (st)
            {
                // This delete is keyed by this item's own IDITEM, so on an insert it uses the new
                // id.
                db.ToModify("DELETE FROM ITEMIMPORTACAO WHERE IDITEM =" + Tab.IDITEM.ToString());
                // Import details are written again only when they carry a NUMDOCIMPORTACAO.
                // Otherwise the delete above leaves the item with no import row, so clearing that
                // number removes the stored import data on the next save.
                if (!String.IsNullOrEmpty(Tab.DETALHES_IMPORTACAO.Tab.NUMDOCIMPORTACAO))
                {
                    // The child's IDITEM is set first so that, for a new item, the import row
                    // points at the id that Insert just returned.
                    Tab.DETALHES_IMPORTACAO.Tab.IDITEM = Tab.IDITEM;
                    st &= Tab.DETALHES_IMPORTACAO.Save(tp);
                }
                // Export details are skipped once the import save has failed.
                if (st)                
                {
                    // Export rows are deleted and written again only when the export list has
                    // entries. An empty list leaves any rows already stored for this item
                    // untouched.
                    if (Tab.DETALHES_EXPORTACAO.Tab.Count > 0)
                    {
                        db.ToModify("DELETE FROM ITEMEXPORTACAO WHERE IDITEM =" + Tab.IDITEM.ToString());
                        Tab.DETALHES_EXPORTACAO.IdItem = Tab.IDITEM;
                        st &= Tab.DETALHES_EXPORTACAO.Save(tp);
                    }
                }
            }      
            // False when the item write failed or when any detail save that ran failed.
            return st;
        }

    }
}
