/*
 * Prints an order's company header, order number, client, sellers and installment list as lines
 * sent through Imp.IT_NF, using database queries on db. Gerar is the only public entry point and
 * runs everything in a fixed order: it opens the progress window, calls each private Imprimir
 * method so the sections print from top to bottom, then calls FinalizaImpressao. The progress
 * window, printer object and constructor settings are fields that all of these methods share.
 */
using System;
using System.Collections.Generic;
using Draberix.Database;
using Draberix.Class;
using System.Data;
using Draberix.Dialog;
using System.IO;

namespace Carne
{
    public class clsCarne
    {
        DatabaseConnection db = null;
        IT_OBJNF.IT_OBJNF Imp = null;
        Draberix.Forms.Progress progresso = null;
        int dualQtdeAvanco = 0;
        int codFormaDinheiro = 0;
        decimal percJuros = 0;

        /// <summary>
        /// Stores the connection, printer object and settings for later calls; DualQtdeAvanco is
        /// the advance passed to Avanca after the last section.
        /// </summary>
        public clsCarne(DatabaseConnection aDatabase, IT_OBJNF.IT_OBJNF aImp, int DualQtdeAvanco, int CodFormaDinheiro, decimal PercJurosFinanceiro)
        {
            this.db = aDatabase;
            this.Imp = aImp;
            this.dualQtdeAvanco = DualQtdeAvanco;
            this.percJuros = PercJurosFinanceiro;
            this.codFormaDinheiro = CodFormaDinheiro;
        }

        private void CriaProgresso(int _Maximo)
        {
            this.progresso = new Draberix.Forms.Progress(_Maximo);
            this.progresso.Show();
        }

        /// <summary>
        /// Only calls Show on the existing window, so it does nothing before CriaProgresso has run.
        /// </summary>
        private void IncrementaProgresso()
        {
            if (this.progresso != null)
            {
                this.progresso.Show();
            }
        }

        /// <summary>
        /// Builds a numeric format with value decimal places: 2 gives "#,##0.00", 4 gives
        /// "#,##0.0000", and 0 leaves "#,##0." with no digits after the point.
        /// </summary>
        private string RetMascara(int value)
        {
            string m = "#,##0.";

            for (int i = 0; i <= (value - 1); i++)
            {
                m = m + "0";
            }

            return m;
        }

        /// <summary>
        /// Closes progresso directly, so CriaProgresso must have run first; Gerar keeps that order.
        /// </summary>
        private void FinalizaImpressao()
        {
            IncrementaProgresso();
            Imp.IT_NF.Avanca(dualQtdeAvanco);
            this.progresso.Close();
        }

        private void ImprimirEmpresa()
        {
            DataSet ds = db.AsDataset("SELECT RAZAOSOCIAL, ENDERECO, BAIRRO, CIDADE, ESTADO, FONE FROM EMPRESA");

            // Prints nothing when EMPRESA returns no rows; only the first row's values are used.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                IncrementaProgresso();
                Imp.IT_NF.LinhaAberta(ConvertValue.ToString("RAZAOSOCIAL", ds));
                Imp.IT_NF.LinhaAberta(ConvertValue.ToString("ENDERECO", ds));
                Imp.IT_NF.LinhaAberta(ConvertValue.ToString("BAIRRO", ds) + " - " + ConvertValue.ToString("CIDADE", ds) + "-" + ConvertValue.ToString("ESTADO", ds));
                Imp.IT_NF.LinhaAberta("Fone: " + ConvertValue.ToString("FONE", ds));
                Imp.IT_NF.LinhaAberta(" ");
            }
        }

        private void ImprimirCliente(int _codpedido)
        {
            // An inner query looks up the order's CODCLI, and its result is put into the outer
            // query's text as a string.
            DataSet ds = db.AsDataset("SELECT CODCLI, RAZAOSOCIAL, ENDERECO FROM CDCLIENTES WHERE CODCLI = " + db.SQL("SELECT CODCLI FROM PEDIDO WHERE CODPEDIDO = " + _codpedido.ToString()).ToString());
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                IncrementaProgresso();
                Imp.IT_NF.LinhaAberta("Codigo........: " + ConvertValue.ToString("CODCLI", ds));
                Imp.IT_NF.LinhaAberta("Razao Social..: " + ConvertValue.ToString("RAZAOSOCIAL", ds));
                Imp.IT_NF.LinhaAberta("Endereco......: " + ConvertValue.ToString("ENDERECO", ds));
            }
        }

        private void ImprimirVendedores(int _codpedido)
        {
            // DISTINCT lists each seller once even if they sold several items of the order.
            DataSet ds = db.AsDataset(" SELECT DISTINCT V.CODVENDEDOR, C.NOME FROM PEDIDOITEM P INNER JOIN CDVENDEDORES V ON V.CODVENDEDOR = P.CODVENDEDOR INNER JOIN CDCOLABORADORES C ON C.IDCDCOLABORADORES = V.IDCDCOLABORADORES WHERE P.CODPEDIDO = " + _codpedido.ToString());
            List<string> lst = new List<string>();

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                lst.Add("Vendedor......: " + ConvertValue.ToString("CODVENDEDOR", i, ds) + " - " + ConvertValue.ToString("NOME", i, ds));
            }

            // All seller lines are sent as one list, followed by a rule and a blank line.
            Imp.IT_NF.Lista(lst);

            Imp.IT_NF.Traco();
            Imp.IT_NF.LinhaAberta(" ");
        }

        private void ImprimirPedido(int _codpedido)
        {
            IncrementaProgresso();
            Imp.IT_NF.Traco();
            Imp.IT_NF.LinhaAberta("Pedido........: " + _codpedido.ToString());
        }

        private void ImprimirFinanceiro(int _codpedido)
        {
            // Sorting by DTVENC numbers the installments by due date, not by NRSEQPARC.
            DataSet ds = db.AsDataset("SELECT NRSEQPARC, DTVENC, VLRTITULO, STATUS, CODFORMA FROM LANC_FIN WHERE IDREF = " + _codpedido.ToString() + " AND IDLANCTELAS = 'P' AND TIPOTRANS = 'C' ORDER BY DTVENC ");

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                int qtdeParc = ds.Tables[0].Rows.Count;

                // Each row prints its position over the total: with 3 rows the labels are "1/3",
                // "2/3" and "3/3".
                for (int i = 0; i <= ds.Tables[0].Rows.Count - 1; i++)
                {
                    Imp.IT_NF.LinhaAberta(" ");
                    Imp.IT_NF.LinhaAberta("Parcela.........: " + (i + 1).ToString() + "/" + qtdeParc.ToString());
                    Imp.IT_NF.LinhaAberta("Vencimento......: " + ConvertValue.ToDateTime("DTVENC", i, ds).ToString("dd/MM/yyyy"));
                    Imp.IT_NF.LinhaAberta("Valor...........: " + ConvertValue.ToDecimal("VLRTITULO", i, ds).ToString(RetMascara(2)));
                    Imp.IT_NF.LinhaAberta("Juros ao dia (%): " + this.percJuros.ToString(RetMascara(4)));
                    // The paid line appears only when STATUS is "BT" and the payment method equals
                    // the cash code given to the constructor; the date shown is the due date.
                    if (ConvertValue.ToString("STATUS", i, ds) == "BT" && ConvertValue.ToInt("CODFORMA", i, ds) == this.codFormaDinheiro)
                    {
                        Imp.IT_NF.LinhaAberta("Recebido dia " + ConvertValue.ToDateTime("DTVENC", i, ds).ToString("dd/MM/yyyy"));
                    }
                    Imp.IT_NF.LinhaAberta(" ");
                    Imp.IT_NF.Traco();
                }
            }
        }

        public void Gerar(int codpedido)
        {
            // The path is relative, so the check depends on the process's current directory.
            if (File.Exists("KCMSW32.dll"))
            {
                // An order code of 0 is treated as no order, and only a warning is shown.
                if (codpedido != 0)
                {
                    // The sections print in this order, so changing the calls changes the layout
                    // of the slip.
                    CriaProgresso(10);

                    ImprimirEmpresa();
                    ImprimirPedido(codpedido);
                    ImprimirCliente(codpedido);
                    ImprimirVendedores(codpedido);
                    ImprimirFinanceiro(codpedido);

                    FinalizaImpressao();
                }
                else
                {
                    Msg.Warning("Pedido não encontrado!");
                }
            }
            else
            {
                Msg.Warning("Não foi encontrado o arquivo KCMSW32.dll. Este arquivo é necessário 'a realizar a impressão. Favor verificar!");
            }
        }
    }
}
