/*
 * Loads and saves one return item row. Open reads a single item by its own key, joined to the
 * product table for barcode and description, and does not load the header. Save writes only the
 * stored columns and, on insert, copies the generated key back into Tab. The header class relies
 * on both: it opens its items one by one and re-inserts them on every header save.
 */
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace DevolucaoApp
{
    public class bsCDDEVOLUCAOITEM : mdlCrud
    {
        public bsCDDEVOLUCAOITEM(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDDEVOLUCAOITEM();
            dbu = new  dbUtils(base.db);
        }

        public CDDEVOLUCAOITEM Tab { get; set; }

        /// <summary>
        /// Copies the persisted fields and DESCRICAO from another item; QTDE_Original is not
        /// copied, so this instance keeps its own value.
        /// </summary>
        public void Assign(bsCDDEVOLUCAOITEM bs)
        {
            this.Tab.CODDEVOLUCAO = bs.Tab.CODDEVOLUCAO;
            this.Tab.CODDEVOLUCAOITEM = bs.Tab.CODDEVOLUCAOITEM;
            this.Tab.CODBARRA = bs.Tab.CODBARRA;
            this.Tab.QTDE = bs.Tab.QTDE;
            this.Tab.PRECOVEND = bs.Tab.PRECOVEND;
            this.Tab.VLRTOTAL = bs.Tab.VLRTOTAL;
            this.Tab.DESCRICAO = bs.Tab.DESCRICAO;
        }

        public override void Open(int id)
        {
            // Carregar apenas o item específico, sem buscar o cabeçalho (para não causar loop recursivo)
            System.Data.DataSet ds = base.db.AsDataset(" SELECT I.*, P.CODBARRA, P.DESCRICAO FROM CDDEVOLUCAOITEM I INNER JOIN CDPRODUTOS P ON I.CODBARRA = P.CODBARRA WHERE I.CODDEVOLUCAOITEM = " + id.ToString());

            // Because of the inner join, an item whose barcode has no product row yields no row
            // here, and Tab keeps its defaults, including a zero CODDEVOLUCAOITEM.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.CODDEVOLUCAO = ConvertValue.ToInt("CODDEVOLUCAO", ds);
                Tab.CODDEVOLUCAOITEM = ConvertValue.ToInt("CODDEVOLUCAOITEM", ds);
                Tab.CODBARRA = ConvertValue.ToString("CODBARRA", ds);
                Tab.DESCRICAO = ConvertValue.ToString("DESCRICAO", ds);
                Tab.QTDE = ConvertValue.ToDecimal("QTDE", ds);
                Tab.QTDE_Original = ConvertValue.ToDecimal("QTDE", ds); // Carrega valor original
                Tab.PRECOVEND = ConvertValue.ToDecimal("PRECOVEND", ds);
                Tab.VLRTOTAL = ConvertValue.ToDecimal("VLRTOTAL", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDDEVOLUCAOITEM";
            // DESCRICAO and QTDE_Original are not written; the description comes back from the
            // product table on the next Open.
            base.sa.AddField("CODDEVOLUCAO", Tab.CODDEVOLUCAO);
            base.sa.AddField("CODBARRA", Tab.CODBARRA);
            base.sa.AddField("QTDE", Tab.QTDE);
            base.sa.AddField("PRECOVEND", Tab.PRECOVEND);
            base.sa.AddField("VLRTOTAL", Tab.VLRTOTAL);

            bool ret = false;

            if (tp == enmCrud.Insert)
            {
                int lastId = 0;
                ret = base.sa.Insert(out lastId, "CODDEVOLUCAOITEM");
                Tab.CODDEVOLUCAOITEM = lastId;
            }
            else
            {
                ret = base.sa.Update("where CODDEVOLUCAOITEM=" + Tab.CODDEVOLUCAOITEM.ToString());
            }

            return ret;
        }

        private dbUtils dbu;
    }
}
