/*
 * Loads and saves a return header together with its items. Open reads the header row by id and,
 * only when that row exists, reads the item rows and opens each one through its own
 * bsCDDEVOLUCAOITEM, which shares this connection and SQL assistant. Save writes the header first,
 * then replaces the stored items wholesale: it deletes every item row of the header and inserts
 * each in-memory item again, so Itens alone defines the item set.
 */
using System.Collections.Generic;
using System.Linq;
using Draberix.Sql_Assistant;
using Draberix.Database;
using System.Data;
using Draberix.Class;

namespace DevolucaoApp
{
    public class bsCDDEVOLUCAO :  mdlCrud
    {
        public bsCDDEVOLUCAO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new CDDEVOLUCAO();
            Itens = new List<bsCDDEVOLUCAOITEM>();
        }

        public CDDEVOLUCAO Tab { get; set; }

        public List<bsCDDEVOLUCAOITEM> Itens { get; set; }

        public override void Open(int id)
        {
            System.Data.DataSet ds = base.db.AsDataset("SELECT * FROM CDDEVOLUCAO WHERE CODDEVOLUCAO = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.CODDEVOLUCAO = ConvertValue.ToInt("CODDEVOLUCAO", ds);
                Tab.OBS = ConvertValue.ToString("OBS", ds);
                Tab.DHCADASTRO = ConvertValue.ToDateTime("DHCADASTRO", ds);
                Tab.DHALTER = ConvertValue.ToDateTime("DHALTER", ds);
                Tab.STATUS = ConvertValue.ToString("STATUS", ds);

                // Carregar Itens
                System.Data.DataSet dsItens = base.db.AsDataset("Select * From CDDEVOLUCAOITEM where CODDEVOLUCAO = " + id.ToString());
                if (dsItens.Tables.Count > 0)
                {
                    // Clear runs only on this path, so when the header id is not found the
                    // previous Tab values and Itens stay as they were.
                    Itens.Clear();
                    for (int i = 0; i < dsItens.Tables[0].Rows.Count; i++)
                    {
                        bsCDDEVOLUCAOITEM itemBS = new bsCDDEVOLUCAOITEM(base.db, base.sa);
                        itemBS.Open(ConvertValue.ToInt("CODDEVOLUCAOITEM", i, dsItens));
                        // Item Open leaves CODDEVOLUCAOITEM at 0 when its joined query returns no
                        // row, for example when an item's CODBARRA has no CDPRODUTOS match, so
                        // such items are left out of the list.
                        if (itemBS.Tab.CODDEVOLUCAOITEM != 0)
                        {
                            Itens.Add(itemBS);
                        }
                    }
                }
            }
        }

        public override bool Save(enmCrud tp)
        {
            base.sa.Clear();
            base.sa.Table = "CDDEVOLUCAO";
            base.sa.AddField("OBS", Tab.OBS);
            base.sa.AddField("DHCADASTRO", enmTypeDateField.DateTime, Tab.DHCADASTRO);
            base.sa.AddField("DHALTER", enmTypeDateField.DateTime, Tab.DHALTER);
            base.sa.AddField("STATUS", Tab.STATUS);

            bool ret = false;

            if (tp == enmCrud.Insert)
            {
                int lastId = 0;
                // The generated key is copied back so the item loop below stamps the new header id
                // on every item.
                ret = base.sa.Insert(out lastId, "CODDEVOLUCAO");
                Tab.CODDEVOLUCAO = lastId;
            }
            else
            {
                ret = base.sa.Update("where CODDEVOLUCAO=" + Tab.CODDEVOLUCAO.ToString());
            }

            // Items are touched only after the header write succeeds, and the returned value
            // reflects the header write alone.
            if (ret)
            {
                // Salvar Itens
                // Primeiro, remover itens antigos, para evitar duplicidade ou inconsistencia
                base.db.ToModify("Delete from CDDEVOLUCAOITEM where CODDEVOLUCAO =" + Tab.CODDEVOLUCAO);

                // Each item is inserted again, so its CODDEVOLUCAOITEM is replaced by a new key:
                // updating a header with three items leaves three fresh rows with new ids.
                for (int i = 0; i < Itens.Count; i++)
                {
                    Itens[i].Tab.CODDEVOLUCAO = Tab.CODDEVOLUCAO;
                    Itens[i].Save(enmCrud.Insert);
                }
            }

            return ret;
        }
    }
}
