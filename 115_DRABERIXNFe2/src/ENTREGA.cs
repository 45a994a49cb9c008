using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Delivery address of the invoice.
    /// </summary>
    [Serializable]
    public class ENTREGA
    {
        public int IDNOTA { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ENDERECO { get; set; }
        public string NUMEND { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string MUNICIPIO { get; set; }
        public int IDMUNICIPIO { get; set; }
        public string UF { get; set; }

        public void Assign(ENTREGA tb)
        {
            IDNOTA = tb.IDNOTA;
            CNPJ = tb.CNPJ;
            CPF = tb.CPF;
            ENDERECO = tb.ENDERECO;
            NUMEND = tb.NUMEND;
            COMPLEMENTO = tb.COMPLEMENTO;
            BAIRRO = tb.BAIRRO;
            MUNICIPIO = tb.MUNICIPIO;
            IDMUNICIPIO = tb.IDMUNICIPIO;
            UF = tb.UF;
        }
    }

    /// <summary>
    /// Business object for the ENTREGA table (opened by IDNOTA).
    /// </summary>
    public class bsENTREGA : mdlCrud
    {
        public bsENTREGA(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new ENTREGA();
        }

        public ENTREGA Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from ENTREGA where IDNOTA = " + id.ToString());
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
                Tab.IDMUNICIPIO = ConvertValue.ToInt("IDMUNICIPIO", ds);
                Tab.UF = ConvertValue.ToString("UF", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "ENTREGA";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("CNPJ", Tab.CNPJ);
            sa.AddField("CPF", Tab.CPF);
            sa.AddField("ENDERECO", Tab.ENDERECO);
            sa.AddField("NUMEND", Tab.NUMEND);
            sa.AddField("COMPLEMENTO", Tab.COMPLEMENTO);
            sa.AddField("BAIRRO", Tab.BAIRRO);
            sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            sa.AddField("IDMUNICIPIO", Tab.IDMUNICIPIO);
            sa.AddField("UF", Tab.UF);

            bool st = false;
            if (tp == enmCrud.Insert)
            {
                st = sa.Insert();
            }
            else
            {
                st = sa.Update(" where IDNOTA = " + Tab.IDNOTA.ToString());
            }
            return st;
        }
    }
}
