/*
 * Loads one customer credit record that the user picks in a lookup form. The constructor runs
 * frmConsultarCredito for the customer and gets back the credit's barcode. It then looks up
 * CREDITO_CLI by that barcode and copies the columns into the fields.
 */
using System.Data;
using Draberix.Class;

namespace Draberix.Solus.Financeiro.UI
{
    public class clsCredito
    {
        public int idCreditoCli = 0;
        public int codcli = 0;
        public int codusuario = 0;
        public decimal valorCredito = 0;
        public System.DateTime dtEmissao;
        public System.DateTime dtValidade; 
        public string status = "";
        public string barraCredito = "";

        public clsCredito(int aCodCli)
        {
            string vBarraCred = "";

            // A result of zero or less returns at once: numbers stay 0, strings stay empty and
            // dates stay DateTime.MinValue.
            if (frmConsultarCredito.Run(Global.Dados.db, Global.Dados.dbu ,aCodCli, out vBarraCred) <= 0)
                return;
            // QuotedStr quotes the barcode before it is put into the SQL text.
            DataSet vSet = Global.Dados.db.AsDataset("SELECT * FROM CREDITO_CLI WHERE BARRACREDITO = " + Global.Dados.dbu.QuotedStr(vBarraCred));

            // If no row matches, the fields keep their defaults, so idCreditoCli stays 0.
            if ((vSet != null) && (vSet.Tables.Count > 0) && (vSet.Tables[0].Rows.Count > 0))
            {
                this.idCreditoCli = ConvertValue.ToInt("IDCREDITOCLI", vSet);
                this.codcli = ConvertValue.ToInt("CODCLI", vSet);
                this.codusuario = ConvertValue.ToInt("CODUSUARIO", vSet);
                this.valorCredito = ConvertValue.ToDecimal("VLRCREDITO", vSet);
                this.dtEmissao = ConvertValue.ToDateTime("DTEMISSAO", vSet);
                this.dtValidade = ConvertValue.ToDateTime("DTVALIDADE", vSet);
                this.status = ConvertValue.ToString("STATUS", vSet);
                this.barraCredito = ConvertValue.ToString("BARRACREDITO", vSet);
            }
        }
    }
}
