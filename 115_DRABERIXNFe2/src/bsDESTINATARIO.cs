/*
 * Moves the recipient data of an invoice between the DESTINATARIO table and the DESTINATARIO
 * object held in Tab. Rows are found by the invoice key IDNOTA rather than by a key of their own.
 * Open reads by IDNOTA, and Save inserts it as an ordinary field and updates every row that
 * carries it. Assign lets one business object take over another's recipient values while keeping
 * its own Tab instance.
 */
using System.Data;
using Draberix.Class;
using Draberix.Database;
using Draberix.Sql_Assistant;

namespace DRABERIX.NFe2
{
    /// <summary>
    /// Business object for the DESTINATARIO table (opened by IDNOTA).
    /// </summary>
    public class bsDESTINATARIO : mdlCrud
    {
        public bsDESTINATARIO(DatabaseConnection adb, SqlAssistant asa)
            : base(adb, asa)
        {
            Tab = new DESTINATARIO();
        }

        public DESTINATARIO Tab { get; set; }

        /// <summary>
        /// With no table or no row for id, Tab keeps what it had. Opening an invoice that has no
        /// recipient therefore leaves the earlier values in place instead of clearing them.
        /// </summary>
        public override void Open(int id)
        {
            DataSet ds = this.db.AsDataset(" Select * from DESTINATARIO where IDNOTA = " + id.ToString());
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                Tab.IDNOTA = ConvertValue.ToInt("IDNOTA", ds);
                Tab.RAZAOSOCIAL = ConvertValue.ToString("RAZAOSOCIAL", ds);
                Tab.FANTASIA = ConvertValue.ToString("FANTASIA", ds);
                Tab.CNPJ = ConvertValue.ToString("CNPJ", ds);
                Tab.CPF = ConvertValue.ToString("CPF", ds);
                Tab.IE = ConvertValue.ToString("IE", ds);
                Tab.ENDERECO = ConvertValue.ToString("ENDERECO", ds);
                Tab.NRCASA = ConvertValue.ToString("NRCASA", ds);
                Tab.COMPLEMENTO = ConvertValue.ToString("COMPLEMENTO", ds);
                Tab.BAIRRO = ConvertValue.ToString("BAIRRO", ds);
                Tab.CEP = ConvertValue.ToString("CEP", ds);
                Tab.IDMUNICIPIO = ConvertValue.ToInt("IDMUNICIPIO", ds);
                Tab.MUNICIPIO = ConvertValue.ToString("MUNICIPIO", ds);
                Tab.TELEFONE = ConvertValue.ToString("TELEFONE", ds);
                Tab.FAX = ConvertValue.ToString("FAX", ds);
                Tab.UF = ConvertValue.ToString("UF", ds);
                Tab.EMAIL = ConvertValue.ToString("EMAIL", ds);
                Tab.CODBACEN = ConvertValue.ToInt("CODBACEN", ds);
                Tab.PAIS = ConvertValue.ToString("PAIS", ds);
                Tab.INSCRICAO_SUFRAMA = ConvertValue.ToString("INSCRICAO_SUFRAMA", ds);
                Tab.INDIE = ConvertValue.ToInt("INDIE", ds);
                Tab.DOCESTRANGEIRO = ConvertValue.ToString("DOCESTRANGEIRO", ds);
            }
        }

        /// <summary>
        /// Delegates to DESTINATARIO.Assign with the other object's Tab. The Tab reference itself
        /// is not replaced, so both business objects keep separate Tab instances.
        /// </summary>
        public void Assign(bsDESTINATARIO bs)
        {
            Tab.Assign(bs.Tab);
        }

        public override bool Save(enmCrud tp)
        {
            // Clear comes first because the assistant is passed in from outside and may still hold
            // fields from another table's statement.
            sa.Clear();
            sa.Table = "DESTINATARIO";
            sa.AddField("IDNOTA", Tab.IDNOTA);
            sa.AddField("RAZAOSOCIAL", Tab.RAZAOSOCIAL);
            sa.AddField("FANTASIA", Tab.FANTASIA);
            sa.AddField("CNPJ", Tab.CNPJ);
            sa.AddField("CPF", Tab.CPF);
            sa.AddField("IE", Tab.IE);
            sa.AddField("ENDERECO", Tab.ENDERECO);
            sa.AddField("NRCASA", Tab.NRCASA);
            sa.AddField("COMPLEMENTO", Tab.COMPLEMENTO);
            sa.AddField("BAIRRO", Tab.BAIRRO);
            sa.AddField("CEP", Tab.CEP);
            sa.AddField("IDMUNICIPIO", Tab.IDMUNICIPIO);
            sa.AddField("MUNICIPIO", Tab.MUNICIPIO);
            sa.AddField("TELEFONE", Tab.TELEFONE);
            sa.AddField("FAX", Tab.FAX);
            sa.AddField("UF", Tab.UF);
            sa.AddField("EMAIL", Tab.EMAIL);
            sa.AddField("CODBACEN", Tab.CODBACEN);
            sa.AddField("PAIS", Tab.PAIS);
            sa.AddField("INSCRICAO_SUFRAMA", Tab.INSCRICAO_SUFRAMA);
            sa.AddField("INDIE", Tab.INDIE);
            sa.AddField("DOCESTRANGEIRO", Tab.DOCESTRANGEIRO);

            bool st = false;
            // Insert asks for no generated key, because IDNOTA is written as a field. Update
            // filters on that same IDNOTA, so changing Tab.IDNOTA before Save redirects the update
            // to another invoice's rows.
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
