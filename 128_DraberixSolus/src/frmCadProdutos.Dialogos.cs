/*
 * Holds the small dialogs of the product screen: a barcode-kind picker, a stock-line editor, a
 * family register, a product search and a single-label printer. Each is opened and read by the
 * caller through public properties or static calls. The label dialog keeps its data in static
 * fields, so Recebe must run before it is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Forms;
using Draberix.Models;

namespace Draberix.Solus
{
    // Small dialogs the product screen opens, written from what it reads of them.

    public enum enmKindOfBarcode { None, EAN13, EAN8, PESAVEL }

    public enum enmTipoMedida { CM, MM, M }

    /// <summary>Which kind of barcode to generate for a new product.</summary>
    public class frmGeraCodBarra : mdlBaseDialog
    {
        private readonly ComboBox cmbTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(10, 10), Width = 200 };
        /// <summary>
        /// The button's DialogResult makes a modal ShowDialog return OK and close the form without
        /// a click handler.
        /// </summary>
        private readonly Button btnOk = new Button { Text = "OK", Location = new Point(220, 8), DialogResult = DialogResult.OK };

        /// <summary>
        /// Maps the list position to the enum by adding one, so index 0 ("EAN-13") gives EAN13 and
        /// 2 ("Pesável") gives PESAVEL. An index of -1 would give None.
        /// </summary>
        public enmKindOfBarcode kindOfBarcode { get { return (enmKindOfBarcode)(cmbTipo.SelectedIndex + 1); } }

        public frmGeraCodBarra()
        {
            Text = "Gerar código de barras";
            ClientSize = new Size(300, 45);
            cmbTipo.Items.AddRange(new object[] { "EAN-13", "EAN-8", "Pesável" });
            cmbTipo.SelectedIndex = 0;
            Controls.Add(cmbTipo);
            Controls.Add(btnOk);
            // Enter presses OK, so the default EAN-13 can be confirmed straight from the keyboard.
            AcceptButton = btnOk;
        }
    }

    /// <summary>Stock type and quantity of a product's stock line.</summary>
    public class frmAdicionarEstoque : mdlBaseEdit
    {
        public talsatorTextBox txtQtde = new talsatorTextBox { Location = new Point(120, 40), Width = 100, AutoTypeValue = enmAutoTypeValue.Decimal };
        private readonly talsatorTextBox txtTipo = new talsatorTextBox { Location = new Point(120, 10), Width = 100, AutoTypeValue = enmAutoTypeValue.Integer };

        /// <summary>
        /// Read by the caller after confirmation; an already given type comes back unchanged
        /// because its box is disabled.
        /// </summary>
        public int idCdTipoEstoque { get { return txtTipo.AsInt; } }

        public frmAdicionarEstoque(int aIdCdTipoEstoque, decimal aQtde, bool aPermiteFracionar)
        {
            Text = "Estoque";
            ClientSize = new Size(260, 110);
            if (tcEdit != null) tcEdit.Visible = false;
            txtTipo.AsInt = aIdCdTipoEstoque;
            // The type can be typed only for a new line (type 0); an existing line keeps its type
            // and only the quantity changes.
            txtTipo.Enabled = aIdCdTipoEstoque == 0;
            // Switches the quantity box to whole numbers before the incoming quantity is written
            // into it.
            if (!aPermiteFracionar) txtQtde.AutoTypeValue = enmAutoTypeValue.Integer;
            txtQtde.AsDecimal = aQtde;
            Button ok = new Button { Text = "Confirmar", Location = new Point(120, 75) };
            ok.Click += delegate { ToConfirm(); };
            Controls.AddRange(new Control[] { new Label { Text = "Tipo de estoque", Location = new Point(10, 13) }, txtTipo,
                new Label { Text = "Quantidade", Location = new Point(10, 43) }, txtQtde, ok });
        }
    }

    /// <summary>Register of product families (CDFAMILIAS).</summary>
    public class frmCadFamilia : frmCadSimples
    {
        /// <summary>
        /// Passes the caption, table and key column, then label/column pairs for each edited field.
        /// </summary>
        public frmCadFamilia(enmStatusForm aStatus) : base("Família", "CDFAMILIAS", "CODFAMILIA", "Descrição", "DESCRICAO", "Inativo (S/N)", "INATIVO")
        {
            StatusForm = aStatus;
        }
    }

    /// <summary>Product search returning the barcode chosen ("" when cancelled).</summary>
    public static class frmAdvancedQueryProd
    {
        public static string Run(DatabaseConnection db, string aParent, int aIdCdTipoEstoque)
        {
            AdvancedQuery query = new AdvancedQuery(db, aParent, "PesqProduto");
            query.Text = query.Text + " de Produtos";
            query.Sql = "SELECT CODBARRA, DESCRICAO, PRECOVEND FROM CDPRODUTOS";
            query.AditionalFilter = " INATIVO = 'N' ";
            query.AddColumn("Código de barras", "CODBARRA", 120);
            query.AddColumn("Descrição", "DESCRICAO", 300);
            // Returns the chosen row's ID as text, and "" when the search is cancelled. The base
            // SQL only lists barcode, description and price of products with INATIVO = 'N'.
            return query.Confirmed() ? query.ID.ToString() : "";
        }
    }

    /// <summary>Individual label of a product just saved: Recebe takes its data, Confirmed prints it.</summary>
    public class frmEtiqIndividual : mdlBaseEdit
    {
        /// <summary>
        /// Static, so every new instance shows whatever the last Recebe call stored.
        /// </summary>
        private static string codBarra, codFabr, descricao, loja;
        private static decimal preco;

        public static void Recebe(string aCodBarra, string aCodFabr, string aDescricao, decimal aPreco, string aLoja)
        {
            codBarra = aCodBarra; codFabr = aCodFabr; descricao = aDescricao; preco = aPreco; loja = aLoja;
        }

        public frmEtiqIndividual()
        {
            Text = "Etiqueta - " + codBarra;
            ClientSize = new Size(320, 120);
            if (tcEdit != null) tcEdit.Visible = false;
            // Shows description, manufacturer code, price with two decimals in the current
            // culture, and store, one per line.
            Controls.Add(new Label { Text = descricao + "\n" + codFabr + "\n" + preco.ToString("N2") + "\n" + loja, Location = new Point(10, 10), Size = new Size(300, 70) });
            Button ok = new Button { Text = "Imprimir", Location = new Point(230, 85) };
            ok.Click += delegate
            {
                // Flags the product for printing with a quantity of one before confirming. The
                // barcode is quoted with QuotedStr.
                Global.Dados.db.ToModify("UPDATE CDPRODUTOS SET QTDEETIQ = 1, IMPRIME = 'S' WHERE CODBARRA = " + Global.Dados.dbu.QuotedStr(codBarra));
                ToConfirm();
            };
            Controls.Add(ok);
        }
    }
}
