using System.Collections.Generic;
using System.Data;
using Draberix.Database;
using Draberix.Sql_Assistant;
using Draberix.Class;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Export detail of an item (drawback, export registry, access key, quantity), table ITEMEXPORTACAO.
    /// </summary>
    public class DETALHES_EXPORTACAO
    {
        public int IDITEM { get; set; }
        public int IDITEMEXPORTACAO { get; set; }
        public string NDRAW { get; set; }
        public string NRE { get; set; }
        public string CHAVENFE { get; set; }
        public decimal QTDEEXPORT { get; set; }
    }

    /// <summary>
    /// Business object for ITEMEXPORTACAO: all export rows of one item.
    /// </summary>
    public class bsDETALHES_EXPORTACAO : mdlCrud
    {
        public bsDETALHES_EXPORTACAO()
        {
            Tab = new List<DETALHES_EXPORTACAO>();
        }
        public bsDETALHES_EXPORTACAO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new List<DETALHES_EXPORTACAO>();
        }

        public List<DETALHES_EXPORTACAO> Tab { get; set; }
        public int IdItem { get; set; }

        public override void Open(int idItem)
        {
            DataSet ds = base.db.AsDataset(" Select * from ITEMEXPORTACAO where IDITEM = " + idItem.ToString());
            Tab = new List<DETALHES_EXPORTACAO>();
            if (ds.Tables.Count != 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DETALHES_EXPORTACAO d = new DETALHES_EXPORTACAO();
                    d.IDITEM = ConvertValue.ToInt("IDITEM", i, ds);
                    d.IDITEMEXPORTACAO = ConvertValue.ToInt("IDITEMEXPORTACAO", i, ds);
                    d.NDRAW = ConvertValue.ToString("NDRAW", i, ds);
                    d.NRE = ConvertValue.ToString("NRE", i, ds);
                    d.CHAVENFE = ConvertValue.ToString("CHAVENFE", i, ds);
                    d.QTDEEXPORT = ConvertValue.ToDecimal("QTDEEXPORT", i, ds);
                    Tab.Add(d);
                }
            }
            IdItem = idItem;
        }

        public void Assign(bsDETALHES_EXPORTACAO bs)
        {
            Tab = new List<DETALHES_EXPORTACAO>(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            bool salvou = true;
            foreach (DETALHES_EXPORTACAO d in Tab)
            {
                d.IDITEM = IdItem;
                base.sa.Clear();
                base.sa.Table = "ITEMEXPORTACAO";
                base.sa.AddField("IDITEM", d.IDITEM);
                base.sa.AddField("NDRAW", d.NDRAW);
                base.sa.AddField("NRE", d.NRE);
                base.sa.AddField("CHAVENFE", d.CHAVENFE);
                base.sa.AddField("QTDEEXPORT", d.QTDEEXPORT);
                int id;
                salvou &= base.sa.Insert(out id, "IDITEMEXPORTACAO");
                d.IDITEMEXPORTACAO = id;
            }
            return salvou;
        }
    }
}
