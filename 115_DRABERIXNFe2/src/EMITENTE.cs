using System;
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Issuer of the invoice.
    /// </summary>
    [Serializable]
    public class EMITENTE
    {
        public int IDNOTA { get; set; }
        public string RAZAOSOCIAL { get; set; }
        public string FANTASIA { get; set; }
        public string IE { get; set; }
        public string IM { get; set; }
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string ENDERECO { get; set; }
        public string NUMEND { get; set; }
        public string COMPLEMENTO { get; set; }
        public string BAIRRO { get; set; }
        public string MUNICIPIO { get; set; }
        public int IDMUNICIPIO { get; set; }
        public string UF { get; set; }
        public string TELEFONE { get; set; }
        public string FAX { get; set; }
        public string CEP { get; set; }

        public void Assign(EMITENTE tb)
        {
            IDNOTA = tb.IDNOTA;
            RAZAOSOCIAL = tb.RAZAOSOCIAL;
            FANTASIA = tb.FANTASIA;
            IE = tb.IE;
            IM = tb.IM;
            CNPJ = tb.CNPJ;
            CPF = tb.CPF;
            ENDERECO = tb.ENDERECO;
            NUMEND = tb.NUMEND;
            COMPLEMENTO = tb.COMPLEMENTO;
            BAIRRO = tb.BAIRRO;
            MUNICIPIO = tb.MUNICIPIO;
            IDMUNICIPIO = tb.IDMUNICIPIO;
            UF = tb.UF;
            TELEFONE = tb.TELEFONE;
            FAX = tb.FAX;
            CEP = tb.CEP;
        }
    }

    /// <summary>
    /// Business object for the EMITENTE table (opened by IDNOTA).
    /// </summary>
    public class bsEMITENTE : mdlCrud
    {
        public bsEMITENTE(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new EMITENTE();
        }

        public EMITENTE Tab { get; set; }

        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from EMITENTE where IDNOTA = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.RAZAOSOCIAL = ConvertValue.ToString("RAZAOSOCIAL", ds);
                Tab.FANTASIA = ConvertValue.ToString("FANTASIA", ds);
                Tab.IE = ConvertValue.ToString("IE", ds);
                Tab.IM = ConvertValue.ToString("IM", ds);
                Tab.CNPJ = ConvertValue.ToString("CNPJ", ds);
                Tab.CPF = ConvertValue.ToString("CPF", ds);
                Tab.ENDERECO = ConvertValue.ToString("ENDERECO", ds);
                Tab.NUMEND = ConvertValue.ToString("NUMEND", ds);
                Tab.COMPLEMENTO = ConvertValue.ToString("COMPLEMENTO", ds);
                Tab.BAIRRO = ConvertValue.ToString("BAIRRO", ds);
                Tab.MUNICIPIO = ConvertValue.ToString("MUNICIPIO", ds);
                Tab.IDMUNICIPIO = ConvertValue.ToInt("IDMUNICIPIO", ds);
                Tab.UF = ConvertValue.ToString("UF", ds);
                Tab.TELEFONE = ConvertValue.ToString("TELEFONE", ds);
                Tab.FAX = ConvertValue.ToString("FAX", ds);
                Tab.CEP = ConvertValue.ToString("CEP", ds);
            }
        }

        public override bool Save(enmCrud tp)
        {
            sa.Clear();
            sa.Table = "EMITENTE";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("RAZAOSOCIAL", Tab.RAZAOSOCIAL);
            sa.AddField("FANTASIA", Tab.FANTASIA);
            sa.AddField("IE", Tab.IE);
            sa.AddField("IM", Tab.IM);
            sa.AddField("CNPJ", Tab.CNPJ);
            sa.AddField("CPF", Tab.CPF);
            sa.AddField("ENDERECO", Tab.ENDERECO);
            sa.AddField("NUMEND", Tab.NUMEND);
            sa.AddField("COMPLEMENTO", Tab.COMPLEMENTO);
            sa.AddField("BAIRRO", Tab.BAIRRO);
            sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            sa.AddField("IDMUNICIPIO", Tab.IDMUNICIPIO);
            sa.AddField("UF", Tab.UF);
            sa.AddField("TELEFONE", Tab.TELEFONE);
            sa.AddField("FAX", Tab.FAX);
            sa.AddField("CEP", Tab.CEP);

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
