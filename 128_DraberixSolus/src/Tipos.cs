/*
 * Shared enums and small types for the product, promotion and order screens, plus
 * ucValidadeProduto, the lot and validity tab. The host sets CodProduto, calls
 * atualizarlstLoteValidade to load that product's rows, carregaListView to show them, and
 * GravarLoteValidade to insert the rows whose RowState is Added. All three work on the same lotes
 * table, so showing or saving before loading uses whatever that table holds.
 */
namespace Draberix.Solus
{
    public enum enumTabela { CDCLIENTES, CDPRODUTOS }

    public enum tipoValorRateio { VALOR, PERCENT }

    public enum tipoRateioItem { DESCONTO, ACRESCIMO, FRETE, SEGURO }

    public enum enmTipoRegra { CADPRODUTO, ENTRADA_NOTA }

    public enum enmTipoBuscaAliquota { CST }

    public enum enmPeriodoGarantia { SEM_GARANTIA, DIA, SEMANA, MES, ANO }
}

namespace Draberix.Solus
{
    /// <summary>Substitution tax type: E = effective cost, A = arbitrated.</summary>
    public enum enmTipoSubTrib { E, A }

    public enum tipoRegistro { Evento, Categoria }
}

namespace Draberix.Solus
{
    /// <summary>What the product screen hands its lot/validity tab: the database and the form's state.</summary>
    public struct ralmefenUCCamposLoteValidade
    {
        public Draberix.Database.DatabaseConnection db;
        public Draberix.Models.enmStatusForm status;
    }

    /// <summary>Lot and validity tab of the product screen (table CDPRODUTOLOTEVALIDADE).</summary>
    public class ucValidadeProduto : System.Windows.Forms.UserControl
    {
        private ralmefenUCCamposLoteValidade campos;
        private readonly System.Windows.Forms.ListView lv = new System.Windows.Forms.ListView { Dock = System.Windows.Forms.DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true };
        /// <summary>
        /// Starts empty, so carregaListView and GravarLoteValidade do nothing useful before the
        /// first load.
        /// </summary>
        private System.Data.DataTable lotes = new System.Data.DataTable();

        /// <summary>
        /// Uses the global connection and leaves status at its default.
        /// </summary>
        public ucValidadeProduto() : this(new ralmefenUCCamposLoteValidade { db = Global.Dados.db }) { }

        public ucValidadeProduto(ralmefenUCCamposLoteValidade aCampos)
        {
            campos = aCampos;
            Dock = System.Windows.Forms.DockStyle.Fill;
            lv.Columns.Add("Lote", 150);
            lv.Columns.Add("Validade", 100);
            lv.Columns.Add("Quantidade", 90);
            Controls.Add(lv);
        }

        public int CodProduto { get; set; }

        public void carregaLstInfo() { }

        public void atualizarlstLoteValidade()
        {
            // A CodProduto of zero or below keeps the previous lotes.
            if (CodProduto > 0)
                lotes = campos.db.AsDataset("SELECT LOTE, DTVALIDADE, QTDE FROM CDPRODUTOLOTEVALIDADE WHERE CODPROD = " + CodProduto.ToString()).Tables[0];
        }

        public void carregaListView()
        {
            lv.Items.Clear();
            foreach (System.Data.DataRow r in lotes.Rows)
                lv.Items.Add(new System.Windows.Forms.ListViewItem(new[] { r[0].ToString(), System.Convert.ToDateTime(r[1]).ToShortDateString(), r[2].ToString() }));
        }

        public void GravarLoteValidade()
        {
            // One SqlAssistant is reused, so Clear must run before each row to drop the previous
            // row's fields.
            Draberix.Sql_Assistant.SqlAssistant sa = new Draberix.Sql_Assistant.SqlAssistant(campos.db);
            foreach (System.Data.DataRow r in lotes.Rows)
                if (r.RowState == System.Data.DataRowState.Added)
                {
                    sa.Clear();
                    sa.Table = "CDPRODUTOLOTEVALIDADE";
                    // The product code comes from CodProduto, not from the row.
                    sa.AddField("CODPROD", CodProduto);
                    sa.AddField("LOTE", r[0].ToString());
                    sa.AddField("DTVALIDADE", Draberix.Database.enmTypeDateField.Date, System.Convert.ToDateTime(r[1]));
                    sa.AddField("QTDE", System.Convert.ToDecimal(r[2]));
                    sa.Insert();
                }
        }
    }
}

namespace Draberix.Solus
{
    /// <summary>Price table picked on an order: its discount and surcharge percentages.</summary>
    public class ralmefenTabPreco
    {
        public decimal percDesc;
        public decimal percAcres;
    }
}

namespace Draberix.Solus
{
    /// <summary>Where a promotion stands against today's date.</summary>
    public enum enmTipoPromocao { NENHUMA, VIGENTE, VENCIDA, FUTURA }
}
