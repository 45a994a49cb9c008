/*
 * Edits one price-table record in a Windows Forms editor. The form loads display settings, a
 * five-row column grid and a checked tree of active genero, grupo and subgrupo records, then
 * writes them back to cad_tabela_preco and its two child tables. On Load the grid gets a default
 * column order and the three department lists are read; in Modify mode the stored record then
 * overwrites controls, colour arrays, alignment fields and list items, and the tree is built from
 * those lists last. Each colour is kept twice, as a saved R;G;B string array and as a swatch
 * panel, and the setter methods and colour-dialog handlers update both together. ToConfirm writes
 * the header row, then deletes and reinserts the column and department rows, and pairs tree nodes
 * with list items purely by index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Draberix.Models;
using Draberix.Database;
using Draberix.Controls;
using Draberix.Serialization;
using System.Linq.Expressions;
using Microsoft.Win32;
using Draberix.Sql_Assistant;
using Draberix.Class;
using Draberix.Functions;
using Draberix.Forms;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Inherits StatusForm, ID, tbGeneral, tcEdit, btnConfirmar and btnCancelar from mdlBaseEdit.
    /// StatusForm selects the New or Modify path in both the Load handler and ToConfirm. For any
    /// other status, Load shows defaults only and ToConfirm writes nothing, because its ok flag
    /// stays false. ToConfirm calls the base confirm last, after its own writes report success.
    /// </summary>
    public class frmCadTabelaPreco : mdlBaseEdit
    {
        #region DECLARAÇÃO DE VARIÁVEIS DE TELA

        private CheckBox chkInativo;
        private Label lblDataAlteracao;
        private talsatorTextBox txtDataAlteracao;
        private Label lblDataCadastro;
        private talsatorTextBox txtDataCadastro;
        private Label lblNome;
        private talsatorTextBox txtNome;
        private Label lblID;
        private talsatorTextBox txtID;
        /// <summary>
        /// Its Checked state is saved as tempo_paginacao_ativado and its Text as tempo_paginacao.
        /// The Text is an hh:mm:ss value, as the '00:00:00' fallbacks in the Load handler show.
        /// Because the two are stored separately, an unchecked picker still keeps and saves its
        /// time.
        /// </summary>
        private Telerik.WinControls.UI.RadDateTimePicker rdtpTempoPaginacao;
        private Label label3;
        private Button btnEncolherListaDepto;
        private Button btnExpandirListaDepto;
        /// <summary>
        /// Holds the five column rows built by CriarGridColuna. The arrow-button handler only moves
        /// rows, so the count stays five. The row order at save time becomes coluna_posicao in
        /// cad_tabela_preco_coluna.
        /// </summary>
        private DataGridView gdvColuna;
        private ColorDialog colorDialog1;
        private TabPage tabPage1;
        private Panel pnlProdutoPromoTopColor;
        private Panel pnlProdutoComumTopColor;
        private Button bntEscolherProdutoPromoTextoCorTop;
        private Button bntEscolherProdutoTextoCorTop;
        private Label label2;
        private ComboBox cmbQtdeColunas;
        private Label label1;
        private ComboBox cmbQtdeLinhas;
        private GroupBox groupBox2;
        private GroupBox groupBox1;
        private Label label6;
        private Label label9;
        private ComboBox cmbFonteTamanhoCabecalho;
        private Label label8;
        private ComboBox cmbFonteFamiliaCabecalho;
        private CheckBox chkCabecalhoFonteSublinhado;
        private CheckBox chkCabecalhoFonteItalico;
        private CheckBox chkCabecalhoFonteNegrito;
        private GroupBox groupBox4;
        private Panel panel2;
        private PictureBox pctCabecalhoAlinhamentoVerticalBottom;
        private PictureBox pctCabecalhoAlinhamentoVerticalCentro;
        private PictureBox pctCabecalhoAlinhamentoVerticalTop;
        private Label label7;
        private Panel panel1;
        private PictureBox pctCabecalhoAlinhamentoHorizontalDireita;
        private PictureBox pctCabecalhoAlinhamentoHorizontalCentro;
        private PictureBox pctCabecalhoAlinhamentoHorizontalEsquerda;
        private GroupBox groupBox3;
        private GroupBox groupbox29;
        private Panel pnlCabecalhoBgBottomColor;
        private Label label12;
        private Button bntEscolherCabecalhoBgCorBottom;
        private Panel pnlCabecalhoBgTopColor;
        private Label label13;
        private Button bntEscolherCabecalhoBgCorTop;
        private Panel pnlCabecalhoTextoBottomColor;
        private Label label11;
        private Button bntEscolherCabecalhoTextoCorBottom;
        private Panel pnlCabecalhoTextoTopColor;
        private Label label10;
        private Button bntEscolherCabecalhoTextoCorTop;
        private GroupBox groupBox5;
        private Label label14;
        private Panel panel7;
        private PictureBox pctProdutoAlinhamentoVerticalBottom;
        private PictureBox pctProdutoAlinhamentoVerticalCentro;
        private PictureBox pctProdutoAlinhamentoVerticalTop;
        private Label label15;
        private Panel panel8;
        private PictureBox pctProdutoAlinhamentoHorizontalDireita;
        private PictureBox pctProdutoAlinhamentoHorizontalCentro;
        private PictureBox pctProdutoAlinhamentoHorizontalEsquerda;
        private GroupBox groupBox7;
        private Label label4;
        private ComboBox cmbFonteFamiliaProduto;
        private CheckBox chkProdutoFonteSublinhado;
        private ComboBox cmbFonteTamanhoProduto;
        private CheckBox chkProdutoFonteNegrito;
        private Label label5;
        private CheckBox chkProdutoFonteItalico;
        private GroupBox groupBox6;
        private Panel pnlProdutoBgBottomColor;
        private Label label20;
        private Button bntEscolherProdutoBgCorBottom;
        private Panel pnlProdutoBgTopColor;
        private Label label21;
        private Button bntEscolherProdutoBgCorTop;
        private Panel pnlProdutoPromoBottomColor;
        private Label label16;
        private Button bntEscolherProdutoPromoTextoCorBottom;
        private Label label17;
        private Panel pnlProdutoComumBottomColor;
        private Label label18;
        private Button bntEscolherProdutoTextoCorBottom;
        private Label label19;
        private Panel pnlProdutoSeparatorBottomColor;
        private Label label24;
        private Button bntEscolherProdutoSepCorBottom;
        private Panel pnlProdutoSeparatorTopColor;
        private Label label25;
        private Button bntEscolherProdutoSepCorTop;
        private Panel pnlCabecalhoSeparatorBottomColor;
        private Label label22;
        private Button bntEscolherCabecalhoSepCorBottom;
        private Panel pnlCabecalhoSeparatorTopColor;
        private Label label23;
        private Button bntEscolherCabecalhoSepCorTop;
        private CheckBox chkProdutoMostraSeparador;
        private CheckBox chkCabecalhoMostraSeparador;
        private Label label26;
        private DataGridViewTextBoxColumn coltxtidcoluna;
        private DataGridViewCheckBoxColumn colchkexibecoluna;
        private DataGridViewTextBoxColumn coltxtnomecoluna;
        private DataGridViewCheckBoxColumn colchkordenacoluna;
        private DataGridViewComboBoxColumn colcmbordemcoluna;
        private DataGridViewComboBoxColumn colcmbposicaocoluna;
        private DataGridViewComboBoxColumn colcmblarguracoluna;
        private DataGridViewButtonColumn colBtnParaCima;
        private DataGridViewButtonColumn colBtnParaBaixo;
        /// <summary>
        /// Three-level checked tree built by CarregarListaDeDepartamentos3. A node's Checked state
        /// is saved as the inverse of inativo for its department. That department is found again
        /// only by the node's index position, so the tree must keep the same order as the generos,
        /// grupos and subgrupos lists.
        /// </summary>
        private TreeView trvGrupos;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem tsmnuiExpandir;
        private ToolStripMenuItem tsmnuiRecolher;
        private ToolStripMenuItem tsmnuiCheckAll;
        private ToolStripMenuItem tsmnuiUnCheckAll;
        private Button btnMarcarTodos;
        private Button btnDesmarcarTodos;

        /// <summary>
        /// Filled by CarregarDepartamentos from active rows and adjusted in Modify mode from saved
        /// department rows. They are then used twice, in the same order: first to build the tree,
        /// then in ToConfirm to generate one department insert per item.
        /// </summary>
        public List<tabela_cad_subgrupo> subgrupos { get; set; }
        public List<tabela_cad_grupo> grupos { get; set; }
        public List<tabela_cad_genero> generos { get; set; }
        /// <summary>
        /// Default display times copied into each new genero, grupo and subgrupo item by
        /// CarregarDepartamentos. The Load handler later replaces these values with cfg_modulo
        /// settings (blank becomes '00:00:00'), but that happens after its own
        /// CarregarDepartamentos call has already run.
        /// </summary>
        private string configuracaoPadraoTempoExibicaoGenero = "00:01:30";
        private string configuracaoPadraoTempoExibicaoGrupo = "00:01:00";
        private string configuracaoPadraoTempoExibicaoSubGrupo = "00:00:30";

        // texto:area nivel de cabecalho
        private string[] rgbCabecalhoTextoTopColor = new string[3];
        /// <summary>
        /// Each colour array holds decimal R, G and B strings in slots 0 to 2. ToConfirm joins them
        /// with ';', so white becomes '255;255;255'. Load replaces the whole array with
        /// GetArrColor's split of the stored text instead of writing the slots.
        /// </summary>
        private string[] rgbCabecalhoTextoBottomColor = new string[3];
        // background:area nivel de cabecalho
        private string[] rgbCabecalhoBgTopColor = new string[3];
        private string[] rgbCabecalhoBgBottomColor = new string[3];
        // separador:area nivel de cabecalho
        private string[] rgbCabecalhoSeparatorTopColor = new string[3];
        private string[] rgbCabecalhoSeparatorBottomColor = new string[3];

        // texto:area nivel de produto
        private string[] rgbProdutoComumTopColor = new string[3];
        private string[] rgbProdutoComumBottomColor = new string[3];
        private string[] rgbProdutoPromoTopColor = new string[3];
        private string[] rgbProdutoPromoBottomColor = new string[3];
        // background:area nivel de produto
        private string[] rgbProdutoBgTopColor = new string[3];
        private string[] rgbProdutoBgBottomColor = new string[3];
        // separador:area nivel de produto
        private string[] rgbProdutoSeparatorTopColor = new string[3];
        private string[] rgbProdutoSeparatorBottomColor = new string[3];

        // texto:nivel de item
        private HorizontalAlignment halignHeader = HorizontalAlignment.Left;
        /// <summary>
        /// These starting values match the designer, which paints the left and vertical-centre
        /// picture boxes ControlDark. After that, the alignment setter methods keep each field and
        /// its highlight in step.
        /// </summary>
        private VerticalAlign valignHeader = VerticalAlign.Center;

        /// <summary>
        /// The product pair works like the header pair. ToConfirm stores them with Enum.GetName, so
        /// the saved text is the member name, such as 'Left' or 'Center'.
        /// </summary>
        private HorizontalAlignment halignProduto = HorizontalAlignment.Left;
        private VerticalAlign valignProduto = VerticalAlign.Center;

        /// <summary>
        /// Has thirty slots, of which CarregarCombosFonteTamanho fills the first 22. The rest stay
        /// null: the combo fill loop skips them, and they never match the size strings tested by
        /// the SelecionarValorCombo…FonteTamanho methods.
        /// </summary>
        private string[] fonteTamanhos = new string[30];

        /// <summary>
        /// Designer container for components created with it, such as the context menu and the
        /// custom text boxes. Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        /// <summary>
        /// The order of steps matters. InitializeComponent creates every control the later calls
        /// touch. The Load handler is only subscribed here, so the database work waits until the
        /// form loads. The font combos are filled before Load runs, so a stored font can be
        /// selected among existing items.
        /// </summary>
        public frmCadTabelaPreco()
        {
            InitializeComponent();
            colorDialog1.AllowFullOpen = true;
            colorDialog1.ShowHelp = true;
            this.Text = "Cadastro de Tabela de Preço";
            this.Load += new EventHandler(frmCadTabelaDigital_Load);
            // Index 0 selects the first designer item in each combo: 12 lines and 1 column.
            cmbQtdeColunas.SelectedIndex = 0;
            cmbQtdeLinhas.SelectedIndex = 0;

            #region Set color picked default color
            // Default palette for a new table. Each setter fills both the saved array and the
            // swatch, so an unedited new record saves, for example, '0;0;255' as the header
            // background, because Color.Blue is 0,0,255.
            SetCabecalhoTextoTopColor(Color.White);
            SetCabecalhoTextoBottomColor(Color.White);

            SetCabecalhoBgTopColor(Color.Blue);
            SetCabecalhoBgBottomColor(Color.Blue);

            SetCabecalhoSeparatorTopColor(Color.White);
            SetCabecalhoSeparatorBottomColor(Color.White);

            SetProdutoComumTopColor(Color.Black);
            SetProdutoComumBottomColor(Color.Black);

            SetProdutoPromoTopColor(Color.Blue);
            SetProdutoPromoBottomColor(Color.Blue);

            SetProdutoBgTopColor(Color.White);
            SetProdutoBgBottomColor(Color.White);

            SetProdutoSeparatorTopColor(Color.Black);
            SetProdutoSeparatorBottomColor(Color.Black);
            #endregion

            cmbQtdeLinhas.SelectedIndex = 0;
            cmbQtdeColunas.SelectedIndex = 0;
            
            // Both family combos and both size combos get their items here. The selector methods
            // used in Modify mode only choose among these items.
            CarregarCombosFonteFamilia();
            CarregarCombosFonteTamanho();
        }

        #region COMBOBOX FONTE
        /// <summary>
        /// Maps a stored point size onto the fixed size list. A size present in fonteTamanhos is
        /// selected by its text; any other value, including 0, falls back to '16'. For example, 28
        /// selects '28' and 15 selects '16'.
        /// </summary>
        private void SelecionarValorComboCabecalhoFonteTamanho(int tamanho)
        {
            string tamanhoStr = tamanho.ToString();
            if (fonteTamanhos.Contains(tamanhoStr))
                cmbFonteTamanhoCabecalho.Text = tamanhoStr;
            else
                cmbFonteTamanhoCabecalho.Text = "16";
        }

        /// <summary>
        /// Applies the same rule as the header version to the product size combo: a listed size is
        /// selected, any other value becomes '16'.
        /// </summary>
        private void SelecionarValorComboProdutoFonteTamanho(int tamanho)
        {
            string tamanhoStr = tamanho.ToString();
            if (fonteTamanhos.Contains(tamanhoStr))
                cmbFonteTamanhoProduto.Text = tamanhoStr;
            else
                cmbFonteTamanhoProduto.Text = "16";
        }

        /// <summary>
        /// Looks the name up among installed font families with an exact, case-sensitive string
        /// comparison. On a miss, it retries once with the fixed fallback family name. The
        /// inequality test stops the recursion at that second call. If the fallback is not
        /// installed either, the combo is left as it was.
        /// </summary>
        private void SelecionarValorComboCabecalhoFonteFamilia(string familyName)
        {
            FontFamily[] families = FontFamily.Families;
            FontFamily family = families.FirstOrDefault<FontFamily>(f => f.Name == familyName);
            if (family != null)
            {
                cmbFonteFamiliaCabecalho.Text = family.Name;
            }
            else if (familyName != "Tw Cen MT Condensed")
            {
                // The recursive call can happen at most once, because the argument now equals the
                // name being tested.
                SelecionarValorComboCabecalhoFonteFamilia("Tw Cen MT Condensed");
            }
        }

        /// <summary>
        /// Product counterpart of the header family selector, with the same single retry using the
        /// fallback name.
        /// </summary>
        private void SelecionarValorComboProdutoFonteFamilia(string familyName)
        {
            FontFamily[] families = FontFamily.Families;
            FontFamily family = families.FirstOrDefault<FontFamily>(f => f.Name == familyName);
            if (family != null)
            {
                cmbFonteFamiliaProduto.Text = family.Name;
            }
            else if (familyName != "Tw Cen MT Condensed")
            {
                SelecionarValorComboProdutoFonteFamilia("Tw Cen MT Condensed");
            }
        }

        /// <summary>
        /// Adds every installed family name to both family combos in the same order, skipping blank
        /// names, then selects the fallback family in each. If no families are installed, both
        /// combos stay empty and nothing is selected.
        /// </summary>
        private void CarregarCombosFonteFamilia()
        {
            FontFamily[] fontFamilies = FontFamily.Families;
            if (fontFamilies.Length > 0)
            {
                for (int j = 0; j < fontFamilies.Length; j++)
                {
                    if (!string.IsNullOrEmpty(fontFamilies[j].Name))
                    {
                        cmbFonteFamiliaCabecalho.Items.Add(fontFamilies[j].Name);
                        cmbFonteFamiliaProduto.Items.Add(fontFamilies[j].Name);
                    }
                }

                // lets pick the default font family
                string defaultFontFamilyName = "Tw Cen MT Condensed";
                // Goes through the selector methods, so if the fallback family is missing, each
                // combo simply keeps no selection.
                SelecionarValorComboProdutoFonteFamilia(defaultFontFamilyName);
                SelecionarValorComboCabecalhoFonteFamilia(defaultFontFamilyName);
            }
        }

        /// <summary>
        /// Fills the first 22 slots of fonteTamanhos with the offered sizes, from 6 up to 72. It
        /// then copies the non-null entries into both size combos and selects '16' in each as the
        /// default.
        /// </summary>
        private void CarregarCombosFonteTamanho()
        {
            int index = 0;
            fonteTamanhos[index++] = "6";
            fonteTamanhos[index++] = "7";
            fonteTamanhos[index++] = "8";
            fonteTamanhos[index++] = "9";
            fonteTamanhos[index++] = "10";
            fonteTamanhos[index++] = "11";
            fonteTamanhos[index++] = "12";
            fonteTamanhos[index++] = "13";
            fonteTamanhos[index++] = "14";
            fonteTamanhos[index++] = "16";
            fonteTamanhos[index++] = "18";
            fonteTamanhos[index++] = "20";
            fonteTamanhos[index++] = "22";
            fonteTamanhos[index++] = "24";
            fonteTamanhos[index++] = "28";
            fonteTamanhos[index++] = "32";
            fonteTamanhos[index++] = "36";
            fonteTamanhos[index++] = "40";
            fonteTamanhos[index++] = "44";
            fonteTamanhos[index++] = "48";
            fonteTamanhos[index++] = "52";
            fonteTamanhos[index++] = "72";

            // Walks all 30 slots. Slots 22 to 29 are null and are skipped, so each combo receives
            // 22 items.
            for (int j = 0; j < fonteTamanhos.Length; j++)
            {
                if (!string.IsNullOrEmpty(fonteTamanhos[j]))
                {
                    cmbFonteTamanhoCabecalho.Items.Add(fonteTamanhos[j]);
                    cmbFonteTamanhoProduto.Items.Add(fonteTamanhos[j]);
                }
            }

            cmbFonteTamanhoCabecalho.Text = "16";
            cmbFonteTamanhoProduto.Text = "16";

        }
        #endregion

        private bool FaltaPreencher()
        {
            ValidadeField campo = new ValidadeField();
            return false;
        }

        /// <summary>
        /// Rebuilds the grid as exactly five rows. Entry k of orderColumns fills row k's id and
        /// caption for the five known keys; an unknown key leaves row k blank but still uses up
        /// that row. All five rows are then reset to: shown, sorted, 'Asc', position k+1, width
        /// '110', plus the arrow captions. Load calls this once with the default order, and again
        /// in Modify mode with the stored order before overwriting these defaults.
        /// </summary>
        private void CriarGridColuna(List<string> orderColumns)
        {
            try
            {

                // Clearing first means repeated calls never accumulate rows. The loops below
                // assume exactly these five rows.
                gdvColuna.Rows.Clear();
                gdvColuna.Rows.Add();
                gdvColuna.Rows.Add();
                gdvColuna.Rows.Add();
                gdvColuna.Rows.Add();
                gdvColuna.Rows.Add();
                int indice = 0;
                // Rows follow list position, not the key. For example, an order starting with
                // 'preco' and then 'codbarra' puts the price row first and the barcode row second.
                foreach (var item in orderColumns)
                {
                    switch (item)
                    {
                        case "codbarra":
                            {
                                DataGridViewTextBoxCell row0coltxtidcoluna = gdvColuna.Rows[indice].Cells["coltxtidcoluna"] as DataGridViewTextBoxCell;
                                row0coltxtidcoluna.Value = "codbarra";

                                DataGridViewTextBoxCell row0coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                row0coltxtnomecoluna.Value = "Cód. Barra";
                            }
                            break;
                        case "descricao":
                            {
                                DataGridViewTextBoxCell row0coltxtidcoluna = gdvColuna.Rows[indice].Cells["coltxtidcoluna"] as DataGridViewTextBoxCell;
                                row0coltxtidcoluna.Value = "descricao";

                                DataGridViewTextBoxCell row0coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                row0coltxtnomecoluna.Value = "Descrição";
                            }
                            break;
                        case "unidade":
                            {
                                DataGridViewTextBoxCell row0coltxtidcoluna = gdvColuna.Rows[indice].Cells["coltxtidcoluna"] as DataGridViewTextBoxCell;
                                row0coltxtidcoluna.Value = "unidade";

                                DataGridViewTextBoxCell row0coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                row0coltxtnomecoluna.Value = "UN";
                            }
                            break;
                        case "preco":
                            {
                                DataGridViewTextBoxCell row0coltxtidcoluna = gdvColuna.Rows[indice].Cells["coltxtidcoluna"] as DataGridViewTextBoxCell;
                                row0coltxtidcoluna.Value = "preco";

                                DataGridViewTextBoxCell row0coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                row0coltxtnomecoluna.Value = "Preço R$/kg";
                            }
                            break;
                        case "precopromo":
                            {
                                DataGridViewTextBoxCell row0coltxtidcoluna = gdvColuna.Rows[indice].Cells["coltxtidcoluna"] as DataGridViewTextBoxCell;
                                row0coltxtidcoluna.Value = "precopromo";

                                DataGridViewTextBoxCell row0coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                row0coltxtnomecoluna.Value = "Promo R$/kg";
                            }
                            break;

                    }
                    // Advances even for an unmatched key, so the rows of the later keys keep their
                    // positions.
                    indice++;
                }


                // Update checkboxes (exibe)
                for (int i = 0; i < 5; i++)
                {
                    // Every row starts shown. In Modify mode, the saved coluna_exibe value
                    // replaces this.
                    DataGridViewCheckBoxCell colchkexibecoluna = gdvColuna.Rows[i].Cells["colchkexibecoluna"] as DataGridViewCheckBoxCell;
                    colchkexibecoluna.Value = true;
                }
                // Update checkboxes (ordena)
                for (int i = 0; i < 5; i++)
                {
                    DataGridViewCheckBoxCell colchkordenacoluna = gdvColuna.Rows[i].Cells["colchkordenacoluna"] as DataGridViewCheckBoxCell;
                    colchkordenacoluna.Value = true;
                }

                // Update dropdownlists (ordem)
                for (int i = 0; i < 5; i++)
                {
                    DataGridViewComboBoxCell colcmbordemcoluna = gdvColuna.Rows[i].Cells["colcmbordemcoluna"] as DataGridViewComboBoxCell;
                    colcmbordemcoluna.Value = "Asc";
                }

                // Update dropdownlists (posição)
                for (int i = 0; i < 5; i++)
                {
                    DataGridViewComboBoxCell colcmbposicaocoluna = gdvColuna.Rows[i].Cells["colcmbposicaocoluna"] as DataGridViewComboBoxCell;
                    // The position text is the 1-based row number: row 0 gets '1' and row 4 gets
                    // '5'.
                    colcmbposicaocoluna.Value = Convert.ToString((i + 1));
                }

                // Update dropdownlists (largura)
                for (int i = 0; i < 5; i++)
                {
                    DataGridViewComboBoxCell colcmblarguracoluna = gdvColuna.Rows[i].Cells["colcmblarguracoluna"] as DataGridViewComboBoxCell;
                    colcmblarguracoluna.Value = "110";
                }

                // update datagridviewbuttoncell
                for (int i = 0; i < 5; i++)
                {
                    // Captions for the button columns. gdvColuna_CellClick decides by column name,
                    // so changing these strings does not change the behaviour.
                    gdvColuna.Rows[i].Cells["colBtnParaCima"].Value = "«";
                    gdvColuna.Rows[i].Cells["colBtnParaBaixo"].Value = "»";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the three lists with fresh objects built from rows whose inativo is 'N', each
        /// sorted by descricao. Every item gets the current default display time for its level.
        /// Errors go to Global.logEv, and the lists keep whatever had been added before the
        /// failure.
        /// </summary>
        private void CarregarDepartamentos()
        {
            try
            {
                // New list instances exist before any query runs, so later code sees non-null
                // lists even when a query fails.
                generos = new List<tabela_cad_genero>();
                grupos = new List<tabela_cad_grupo>();
                subgrupos = new List<tabela_cad_subgrupo>();

                DataSet dsGen = Global.db.AsDataset("select * from cad_genero where inativo = 'N' order by descricao asc");
                DataSet dsGrp = Global.db.AsDataset("select * from cad_grupo where inativo = 'N' order by descricao asc");
                DataSet dsSgrp = Global.db.AsDataset("select * from cad_subgrupo where inativo = 'N' order by descricao asc");
                // Rows are read only when both the genero and grupo queries returned a table.
                if (dsGen.Tables.Count > 0 && dsGrp.Tables.Count > 0)
                {
                    for (int i = 0; i < dsGen.Tables[0].Rows.Count; i++)
                    {
                        var item = new tabela_cad_genero();
                        item.cod_genero = ConvertValue.ToInt("cod_genero", i, dsGen);
                        item.descricao = ConvertValue.ToString("descricao", i, dsGen);
                        // Copies the field's value at call time. Changing the default fields
                        // afterwards does not update items that already exist.
                        item.tempo_exibicao = configuracaoPadraoTempoExibicaoGenero;
                        generos.Add(item);
                    }

                    for (int i = 0; i < dsGrp.Tables[0].Rows.Count; i++)
                    {
                        var item = new tabela_cad_grupo();
                        item.cod_genero = ConvertValue.ToInt("cod_genero", i, dsGrp);
                        item.descricao = ConvertValue.ToString("descricao", i, dsGrp);
                        item.cod_grupo = ConvertValue.ToInt("cod_grupo", i, dsGrp);
                        item.tempo_exibicao = configuracaoPadraoTempoExibicaoGrupo;
                        grupos.Add(item);
                    }


                    for (int i = 0; i < dsSgrp.Tables[0].Rows.Count; i++)
                    {
                        var item = new tabela_cad_subgrupo();
                        item.cod_genero = ConvertValue.ToInt("cod_genero", i, dsSgrp);
                        item.descricao = ConvertValue.ToString("descricao", i, dsSgrp);
                        item.cod_grupo = ConvertValue.ToInt("cod_grupo", i, dsSgrp);
                        item.cod_subgrupo = ConvertValue.ToInt("cod_subgrupo", i, dsSgrp);
                        item.tempo_exibicao = configuracaoPadraoTempoExibicaoSubGrupo;
                        subgrupos.Add(item);
                    }

                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the three lists. Each genero is a root node; beneath it go the
        /// grupos with that cod_genero, and beneath each grupo the subgrupos matching both codes. A
        /// node's Checked is the inverse of its item's inativo, so departments stored as inactive
        /// start unchecked. Nodes carry no key, so ToConfirm finds their items again by position
        /// alone.
        /// </summary>
        private void CarregarListaDeDepartamentos3()
        {
            try
            {
                trvGrupos.Nodes.Clear();

                // Suspends repainting while many nodes are added. EndUpdate below resumes it.
                trvGrupos.BeginUpdate();

                for (int g = 0; g < generos.Count; g++)
                {
                    var gen = generos[g];
                    TreeNode node0 = new TreeNode();
                    node0.Checked = !gen.inativo;
                    node0.Text = gen.descricao;
                    trvGrupos.Nodes.Add(node0);
                    // FindAll keeps list order, and ToConfirm repeats this exact filter. That is
                    // why listGrps[gg] here and listGrps[gg] in ToConfirm refer to the same node,
                    // Nodes[g].Nodes[gg].
                    var listGrps = grupos.FindAll(gr => gr.cod_genero == gen.cod_genero);
                    for (int gg = 0; gg < listGrps.Count; gg++)
                    {
                        var grp = listGrps[gg];
                        TreeNode node1 = new TreeNode();
                        node1.Checked = !grp.inativo;
                        node1.Text = grp.descricao;
                        trvGrupos.Nodes[g].Nodes.Add(node1);
                        // Subgrupos are matched on both codes, so equal cod_grupo values under
                        // different generos are kept apart.
                        var listSgrps = subgrupos.FindAll(s => s.cod_grupo == grp.cod_grupo && s.cod_genero == gen.cod_genero);

                        for (int ggs = 0; ggs < listSgrps.Count; ggs++)
                        {
                            var sgrp = listSgrps[ggs];
                            TreeNode node2 = new TreeNode();
                            node2.Checked = !sgrp.inativo;
                            node2.Text = sgrp.descricao;
                            // The node is reached by index path g, gg, which matches the loop
                            // counters because nodes are appended in loop order.
                            trvGrupos.Nodes[g].Nodes[gg].Nodes.Add(node2);
                        }

                    }
                }



                trvGrupos.EndUpdate();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Saves in three stages, each gated on the one before: the cad_tabela_preco row (inserted
        /// in New mode, updated by id in Modify mode), then the column rows, then the department
        /// rows. Child rows are replaced wholesale by a delete followed by inserts keyed on
        /// ID.ToInt(). Any exception is logged through Global.logEv, and the base confirm is then
        /// not reached.
        /// </summary>
        public override void ToConfirm()
        {
            #region SAVE HEADER/FOOTER

            try
            {
                if (!FaltaPreencher())
                {
                    SqlAssistant cad_tabela_preco = new SqlAssistant(Global.db, "cad_tabela_preco");
                    cad_tabela_preco.Clear();
                    // Server time stamps dh_alteracao on every save and, in New mode, dh_cadastro
                    // as well.
                    DateTime datahoje = Global.db.DateTimeServer();
                    cad_tabela_preco.AddField("dh_alteracao", enmTypeDateField.DateTime, datahoje);
                    cad_tabela_preco.AddField("nome", txtNome.Text);
                    cad_tabela_preco.AddField("inativo", chkInativo.Checked);
                    cad_tabela_preco.AddField("tempo_paginacao_ativado", rdtpTempoPaginacao.Checked);
                    // The picker's Text is stored exactly as shown, for instance '00:00:30'.
                    cad_tabela_preco.AddField("tempo_paginacao", ConvertValue.ToString(rdtpTempoPaginacao.Text));
                    // SelectedItem is the combo item text, for example '14', converted to an int.
                    cad_tabela_preco.AddField("produto_layout_qtde_linha", ConvertValue.ToInt(cmbQtdeLinhas.SelectedItem));
                    cad_tabela_preco.AddField("produto_layout_qtde_coluna", ConvertValue.ToInt(cmbQtdeColunas.SelectedItem));

                    // CABECALHO header cor top/bottom, bg top/bottom
                    string cabecalho_texto_top_color = String.Join(";", rgbCabecalhoTextoTopColor);
                    // Each array becomes 'R;G;B' text, for example '255;255;255' for white.
                    // GetColor and GetArrColor split on the same ';' when a record is loaded.
                    string cabecalho_texto_bottom_color = String.Join(";", rgbCabecalhoTextoBottomColor);
                    string cabecalho_bg_top_color = String.Join(";", rgbCabecalhoBgTopColor);
                    string cabecalho_bg_bottom_color = String.Join(";", rgbCabecalhoBgBottomColor);
                    string cabecalho_separador_top_color = String.Join(";", rgbCabecalhoSeparatorTopColor);
                    string cabecalho_separador_bottom_color = String.Join(";", rgbCabecalhoSeparatorBottomColor);

                    cad_tabela_preco.AddField("cabecalho_texto_top_color", cabecalho_texto_top_color);
                    cad_tabela_preco.AddField("cabecalho_texto_bottom_color", cabecalho_texto_bottom_color);
                    cad_tabela_preco.AddField("cabecalho_bg_top_color", cabecalho_bg_top_color);
                    cad_tabela_preco.AddField("cabecalho_bg_bottom_color", cabecalho_bg_bottom_color);
                    cad_tabela_preco.AddField("cabecalho_separador_top_color", cabecalho_separador_top_color);
                    cad_tabela_preco.AddField("cabecalho_separador_bottom_color", cabecalho_separador_bottom_color);


                    // PRODUTO color top/bottom, promo top/bottom, bg top/bottom
                    string produto_comum_texto_top_color = String.Join(";", rgbProdutoComumTopColor);
                    // The promo arrays carry the colours chosen through the Promo swatch buttons.
                    // The 'comum' arrays carry those chosen through the product Texto buttons.
                    string produto_promo_texto_top_color = String.Join(";", rgbProdutoPromoTopColor);
                    string produto_comum_texto_bottom_color = String.Join(";", rgbProdutoComumBottomColor);
                    string produto_promo_texto_bottom_color = String.Join(";", rgbProdutoPromoBottomColor);
                    string produto_bg_top_color = String.Join(";", rgbProdutoBgTopColor);
                    string produto_bg_bottom_color = String.Join(";", rgbProdutoBgBottomColor);
                    string produto_separador_top_color = String.Join(";", rgbProdutoSeparatorTopColor);
                    string produto_separador_bottom_color = String.Join(";", rgbProdutoSeparatorBottomColor);

                    cad_tabela_preco.AddField("produto_comum_texto_top_color", produto_comum_texto_top_color);
                    cad_tabela_preco.AddField("produto_promo_texto_top_color", produto_promo_texto_top_color);
                    cad_tabela_preco.AddField("produto_comum_texto_bottom_color", produto_comum_texto_bottom_color);
                    cad_tabela_preco.AddField("produto_promo_texto_bottom_color", produto_promo_texto_bottom_color);

                    cad_tabela_preco.AddField("produto_bg_top_color", produto_bg_top_color);
                    cad_tabela_preco.AddField("produto_bg_bottom_color", produto_bg_bottom_color);
                    cad_tabela_preco.AddField("produto_separador_top_color", produto_separador_top_color);
                    cad_tabela_preco.AddField("produto_separador_bottom_color", produto_separador_bottom_color);

                    // Saves the combo text. That may be the fallback family if the stored family
                    // was not installed when the record was loaded.
                    cad_tabela_preco.AddField("cabecalho_texto_fonte_familia", cmbFonteFamiliaCabecalho.Text);
                    // The size text comes from the fixed list; for example, '16' is saved as 16.
                    cad_tabela_preco.AddField("cabecalho_texto_fonte_tamanho", ConvertValue.ToInt(cmbFonteTamanhoCabecalho.Text));
                    cad_tabela_preco.AddField("cabecalho_texto_fonte_negrito", chkCabecalhoFonteNegrito.Checked);
                    cad_tabela_preco.AddField("cabecalho_texto_fonte_italico", chkCabecalhoFonteItalico.Checked);
                    cad_tabela_preco.AddField("cabecalho_texto_fonte_sublinhado", chkCabecalhoFonteSublinhado.Checked);
                    cad_tabela_preco.AddField("cabecalho_mostrar_separador_coluna", chkCabecalhoMostraSeparador.Checked);

                    cad_tabela_preco.AddField("produto_texto_fonte_familia", cmbFonteFamiliaProduto.Text);
                    cad_tabela_preco.AddField("produto_texto_fonte_tamanho", ConvertValue.ToInt(cmbFonteTamanhoProduto.Text));
                    cad_tabela_preco.AddField("produto_texto_fonte_negrito", chkProdutoFonteNegrito.Checked);
                    cad_tabela_preco.AddField("produto_texto_fonte_italico", chkProdutoFonteItalico.Checked);
                    cad_tabela_preco.AddField("produto_texto_fonte_sublinhado", chkProdutoFonteSublinhado.Checked);
                    cad_tabela_preco.AddField("produto_mostrar_separador_coluna", chkProdutoMostraSeparador.Checked);

                    // CABECALHO - HORIZONTAL (LEFT, CENTER, RIGHT)
                    cad_tabela_preco.AddField("cabecalho_layout_alinhamento_horizontal", Enum.GetName(typeof(HorizontalAlignment), halignHeader));
                    // Saved as the enum member name, for example HorizontalAlignment.Center
                    // becomes 'Center'. Load parses the name back with ignoreCase.
                    cad_tabela_preco.AddField("cabecalho_layout_alinhamento_vertical", Enum.GetName(typeof(VerticalAlign), valignHeader));

                    cad_tabela_preco.AddField("produto_layout_alinhamento_horizontal", Enum.GetName(typeof(HorizontalAlignment), halignProduto));
                    cad_tabela_preco.AddField("produto_layout_alinhamento_vertical", Enum.GetName(typeof(VerticalAlign), valignProduto));

                    bool ok = false;
                    int id_cad_tabela_preco = 0;
                    // New mode inserts the row with dh_cadastro and receives the generated key
                    // from Insert. That key is stored in ID.CentralObject, and the child writes
                    // below are keyed on ID.ToInt().
                    if (this.StatusForm == enmStatusForm.New)
                    {
                        cad_tabela_preco.AddField("dh_cadastro", enmTypeDateField.DateTime, datahoje);
                        // ok reflects only this insert. The later stages run only if it is true.
                        ok = cad_tabela_preco.Insert(out id_cad_tabela_preco, "id_cad_tabela_preco");
                        this.ID.CentralObject = id_cad_tabela_preco;
                    }
                    else if (this.StatusForm == enmStatusForm.Modify)
                    {
                        // Modify mode takes the id from the inherited ID and updates the matching
                        // row through a WHERE on id_cad_tabela_preco.
                        id_cad_tabela_preco = this.ID.ToInt();
                        ok = cad_tabela_preco.Update("WHERE id_cad_tabela_preco = " + id_cad_tabela_preco);
                    }

                    // parte da coluna
                    if (ok)
                    {
                        // Removes the existing column rows so the inserts below replace them. Its
                        // result does not feed ok.
                        Global.db.ToModify("delete from cad_tabela_preco_coluna where id_cad_tabela_preco = " + this.ID.ToInt());

                        // Inserts one cad_tabela_preco_coluna row per grid row, reading the cells
                        // by column name. ok is ANDed with every insert, so one failure blocks the
                        // department stage and the base confirm.
                        for (int i = 0; i < gdvColuna.Rows.Count; i++)
                        {
                            var row = gdvColuna.Rows[i];
                            var colTxtID = row.Cells["coltxtidcoluna"];
                            var colTxtLarg = row.Cells["colcmblarguracoluna"];
                            var colChkOrdenacao = row.Cells["colchkordenacoluna"];
                            var colTxtNome = row.Cells["coltxtnomecoluna"];
                            var colCmbOrd = row.Cells["colcmbordemcoluna"];
                            var colCmbPos = row.Cells["colcmbposicaocoluna"];
                            var colChkExib = row.Cells["colchkexibecoluna"];

                            // Each cell is cast to the column type the designer gave it. The
                            // values then go through ConvertValue, so a blank cell becomes that
                            // helper's default.
                            string id_coluna = ConvertValue.ToString((colTxtID as DataGridViewTextBoxCell).Value);
                            bool exibe = ConvertValue.ToBool((colChkExib as DataGridViewCheckBoxCell).Value);
                            bool ordena = ConvertValue.ToBool((colChkOrdenacao as DataGridViewCheckBoxCell).Value);
                            string nome = ConvertValue.ToString((colTxtNome as DataGridViewTextBoxCell).Value);
                            string ordem = ConvertValue.ToString((colCmbOrd as DataGridViewComboBoxCell).Value);
                            int posicao = ConvertValue.ToInt((colCmbPos as DataGridViewComboBoxCell).Value);
                            // The width combo text, for example '110', becomes the int stored as
                            // coluna_comprimento.
                            int largura = ConvertValue.ToInt((colTxtLarg as DataGridViewComboBoxCell).Value);

                            SqlAssistant cad_tabela_preco_coluna = new SqlAssistant(Global.db);
                            cad_tabela_preco_coluna.Table = "cad_tabela_preco_coluna";
                            cad_tabela_preco_coluna.AddField("id_coluna", id_coluna);
                            cad_tabela_preco_coluna.AddField("coluna_exibe", exibe);
                            cad_tabela_preco_coluna.AddField("coluna_nome", nome);
                            cad_tabela_preco_coluna.AddField("coluna_ordena", ordena);
                            cad_tabela_preco_coluna.AddField("coluna_ordenacao", ordem);
                            // coluna_posicao is the grid row index i. That makes the order set
                            // with the arrow buttons the one that persists; Load reads the rows
                            // back ordered by this column.
                            cad_tabela_preco_coluna.AddField("coluna_posicao", i);
                            cad_tabela_preco_coluna.AddField("coluna_comprimento", largura);
                            cad_tabela_preco_coluna.AddField("id_cad_tabela_preco", ID.ToInt());
                            // With five rows, ok ends true only if the header save and all five
                            // inserts reported success.
                            ok &= cad_tabela_preco_coluna.Insert();

                        }

                        // salva o departamento
                        if (ok)
                        {
                            // Deletes this table's department rows. If that succeeds, it builds
                            // one insert for each genero, grupo and subgrupo, walking the lists in
                            // the tree's order.
                            ok = false;
                            List<string> queryInserts = new List<string>();
                            // Unlike the column delete, this delete result gates the inserts.
                            ok = Global.db.ToModify("delete from cad_tabela_preco_departamento where id_cad_tabela_preco = " + this.ID.ToInt());
                            if (ok)
                            {
                                // Reassigned for every node: true when that node is unchecked.
                                bool ignorarGrupo = false;
                                int _id_cad_tabela_preco = this.ID.ToInt();
                                for (int g = 0; g < generos.Count; g++)
                                {
                                    string _tempo_exibicao = "00:00:00";
                                    StringBuilder query = new StringBuilder();
                                    query.Append("insert into cad_tabela_preco_departamento ");
                                    query.Append(" ( id_cad_tabela_preco, cod_genero, cod_grupo,");
                                    query.Append("cod_subgrupo, tempo_exibicao, inativo, tempo_exibicao_fixo) values (");
                                    query.Append(_id_cad_tabela_preco);
                                    query.Append(",");
                                    var gen = generos[g];
                                    // Nodes[g] pairs with generos[g] because the tree was built
                                    // from this list in this order. If the list changed after the
                                    // tree was built, the pairing would shift.
                                    ignorarGrupo = !trvGrupos.Nodes[g].Checked;
                                    query.Append(gen.cod_genero);
                                    // The level is encoded by zeros. A genero row has cod_grupo
                                    // and cod_subgrupo 0; a grupo row has cod_subgrupo 0. For
                                    // example, genero 5 in table 2 gives values
                                    // (2,5,0,0,'00:01:30','N','N'). Load decodes each saved row by
                                    // testing these zeros.
                                    query.Append(",0,0,");
                                    query.Append("'");
                                    query.Append(gen.tempo_exibicao);
                                    query.Append("'");

                                    query.Append(",");
                                    query.Append("'");
                                    // Of the three quoted values, the middle one fills inativo:
                                    // 'S' when the node is unchecked, 'N' when it is checked.
                                    query.Append(ignorarGrupo ? "S" : "N");
                                    query.Append("'");
                                    query.Append(",");
                                    query.Append("'");
                                    // tempo_exibicao_fixo is written as 'N' at all three levels.
                                    query.Append("N");
                                    query.Append("'");

                                    query.Append(");");

                                    queryInserts.Add(query.ToString());
                                    // Same filter and order as CarregarListaDeDepartamentos3, so
                                    // gg indexes the tree's second level correctly.
                                    var listGrps = grupos.FindAll(g1 => g1.cod_genero == gen.cod_genero );
                                    for (int gg = 0; gg < listGrps.Count; gg++)
                                    {
                                        _tempo_exibicao = "00:00:00";
                                        query = new StringBuilder();
                                        query.Append("insert into cad_tabela_preco_departamento ");
                                        query.Append(" ( id_cad_tabela_preco, cod_genero, cod_grupo,");
                                        query.Append("cod_subgrupo, tempo_exibicao, inativo, tempo_exibicao_fixo ) values (");
                                        query.Append(_id_cad_tabela_preco);
                                        query.Append(",");
                                        var grp = listGrps[gg];
                                        // Nodes[g].Nodes[gg] pairs with listGrps[gg] because the
                                        // same FindAll filter and list order built that level of
                                        // the tree.
                                        ignorarGrupo = !trvGrupos.Nodes[g].Nodes[gg].Checked;
                                        query.Append(gen.cod_genero);
                                        query.Append(",");
                                        query.Append(grp.cod_grupo);
                                        query.Append(",0,");
                                        query.Append("'");
                                        query.Append(grp.tempo_exibicao);
                                        query.Append("'");

                                        query.Append(",");
                                        query.Append("'");
                                        query.Append(ignorarGrupo ? "S" : "N");
                                        query.Append("'");
                                        query.Append(",");
                                        query.Append("'");
                                        query.Append("N");
                                        query.Append("'");

                                        query.Append(");");

                                        queryInserts.Add(query.ToString());

                                        // Matches subgrupos on both codes, exactly as the tree
                                        // builder does, so ggs lines up with the third-level
                                        // nodes.
                                        var listSgrps = subgrupos.FindAll(s => s.cod_grupo == grp.cod_grupo && s.cod_genero == gen.cod_genero);

                                        for (int ggs = 0; ggs < listSgrps.Count; ggs++)
                                        {
                                            _tempo_exibicao = "00:00:00";
                                            query = new StringBuilder();

                                            query.Append("insert into cad_tabela_preco_departamento ");
                                            query.Append(" ( id_cad_tabela_preco, cod_genero, cod_grupo,");
                                            query.Append("cod_subgrupo, tempo_exibicao, inativo, tempo_exibicao_fixo) values (");

                                            query.Append(_id_cad_tabela_preco);
                                            query.Append(",");
                                            var sgrp = listSgrps[ggs];
                                            // The third-level node is found by the index path g,
                                            // gg, ggs. Its Checked state decides inativo for this
                                            // subgrupo row.
                                            ignorarGrupo = !trvGrupos.Nodes[g].Nodes[gg].Nodes[ggs].Checked;
                                            query.Append(gen.cod_genero);
                                            query.Append(",");
                                            query.Append(grp.cod_grupo);
                                            query.Append(",");
                                            query.Append(sgrp.cod_subgrupo);
                                            query.Append(",");
                                            query.Append("'");
                                            query.Append(sgrp.tempo_exibicao);
                                            query.Append("'");
                                            query.Append(",");
                                            query.Append("'");
                                            query.Append(ignorarGrupo ? "S" : "N");
                                            query.Append("'");
                                            query.Append(",");
                                            query.Append("'");
                                            query.Append("N");
                                            query.Append("'");
                                            query.Append(");");

                                            queryInserts.Add(query.ToString());
                                        }

                                    }


                                }

                                // Statements run one at a time after all have been built. ok ends
                                // true only if each ToModify returns true. With no generos the
                                // list is empty, and ok stays true.
                                ok = true;
                                for (int i = 0; i < queryInserts.Count; i++)
                                {
                                    // Each statement is sent on its own, so earlier inserts remain
                                    // even if a later one fails; the failure only turns ok false.
                                    ok &= Global.db.ToModify(queryInserts[i]);
                                }
                            }
                        }

                        // The base confirm runs only after the header, column and department
                        // stages all reported success.
                        if (ok)
                        {
                            base.ToConfirm();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any stage are logged here, and the base confirm is skipped.
                Global.logEv.Save(ex);
            }
            #endregion
        }


        /// <summary>
        /// Turns stored 'R;G;B' text into a Color through an HTML hex string. For example,
        /// '0;0;255' gives '#0000FF', which is blue. Empty or null input returns white, matching
        /// GetArrColor's default. The input needs at least three ';'-separated parts.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color retorno = Color.White;
            string[] rgbColor = new string[] { };
            if (!string.IsNullOrEmpty(rgb))
            {

                rgbColor = rgb.Split(new char[] { ';' });
                // X2 pads each channel to two hex digits, so 5 becomes '05' and 255 becomes 'FF'.
                string htmlColor = "#" + ConvertValue.ToInt(rgbColor[0]).ToString("X2") + ConvertValue.ToInt(rgbColor[1]).ToString("X2") + ConvertValue.ToInt(rgbColor[2]).ToString("X2");
                retorno = ColorTranslator.FromHtml(htmlColor);
            }
            return retorno;
        }

        /// <summary>
        /// Returns the stored text split on ';' as the colour array, or {'255','255','255'} for
        /// empty or null input. That way the saved array and the swatch painted from GetColor both
        /// mean white when nothing is stored.
        /// </summary>
        private string[] GetArrColor(string rgb)
        {
            string[] retorno = new string[] { "255", "255", "255" };
            if (!string.IsNullOrEmpty(rgb))
            {
                // The split array replaces the field's array object. The setters then write into
                // this new array.
                retorno = rgb.Split(new char[] { ';' });

            }
            return retorno;
        }

        #region ALINHAMENTO CABECALHO
        /// <summary>
        /// Each alignment setter records the choice in its field. It paints the matching picture
        /// box ControlDark and its two siblings ButtonFace. The MouseLeave handlers test the same
        /// field, so the chosen box stays dark after the pointer leaves.
        /// </summary>
        private void SetCabecalhoAlinhamentoHorizontalEsquerda()
        {
            halignHeader = HorizontalAlignment.Left;
            pctCabecalhoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetCabecalhoAlinhamentoHorizontalCentro()
        {
            halignHeader = HorizontalAlignment.Center;
            pctCabecalhoAlinhamentoHorizontalCentro.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetCabecalhoAlinhamentoHorizontalDireita()
        {
            halignHeader = HorizontalAlignment.Right;
            pctCabecalhoAlinhamentoHorizontalDireita.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
        }

        /// <summary>
        /// The vertical setters follow the same pattern, using valignHeader and the three vertical
        /// picture boxes.
        /// </summary>
        private void SetCabecalhoAlinhamentoVerticalTop()
        {
            valignHeader = VerticalAlign.Top;
            pctCabecalhoAlinhamentoVerticalTop.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetCabecalhoAlinhamentoVerticalCentro()
        {
            valignHeader = VerticalAlign.Center;
            pctCabecalhoAlinhamentoVerticalCentro.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetCabecalhoAlinhamentoVerticalBottom()
        {
            valignHeader = VerticalAlign.Bottom;
            pctCabecalhoAlinhamentoVerticalBottom.BackColor = SystemColors.ControlDark;
            pctCabecalhoAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
            pctCabecalhoAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
        }
        #endregion

        #region ALINHAMENTO PRODUTO
        /// <summary>
        /// The product alignment setters mirror the header ones, writing halignProduto and
        /// valignProduto and repainting the product picture boxes.
        /// </summary>
        private void SetProdutoAlinhamentoHorizontalEsquerda()
        {
            halignProduto = HorizontalAlignment.Left;
            pctProdutoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetProdutoAlinhamentoHorizontalCentro()
        {
            halignProduto = HorizontalAlignment.Center;
            pctProdutoAlinhamentoHorizontalCentro.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetProdutoAlinhamentoHorizontalDireita()
        {
            halignProduto = HorizontalAlignment.Right;
            pctProdutoAlinhamentoHorizontalDireita.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
        }

        private void SetProdutoAlinhamentoVerticalTop()
        {
            valignProduto = VerticalAlign.Top;
            pctProdutoAlinhamentoVerticalTop.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetProdutoAlinhamentoVerticalCentro()
        {
            valignProduto = VerticalAlign.Center;
            pctProdutoAlinhamentoVerticalCentro.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetProdutoAlinhamentoVerticalBottom()
        {
            valignProduto = VerticalAlign.Bottom;
            pctProdutoAlinhamentoVerticalBottom.BackColor = SystemColors.ControlDark;
            pctProdutoAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
            pctProdutoAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
        }
        #endregion

        #region REGION COLOR PICKED

        #region CABECALHO

        /// <summary>
        /// Each colour setter writes R, G and B as decimal strings into slots 0 to 2 of its array,
        /// so Color.White gives '255','255','255'. It also paints the swatch panel, keeping the
        /// saved value and the visible one in step.
        /// </summary>
        private void SetCabecalhoTextoTopColor(Color color)
        {
            this.rgbCabecalhoTextoTopColor[0] = color.R.ToString();
            this.rgbCabecalhoTextoTopColor[1] = color.G.ToString();
            this.rgbCabecalhoTextoTopColor[2] = color.B.ToString();
            this.pnlCabecalhoTextoTopColor.BackColor = color;
        }

        private void SetCabecalhoTextoBottomColor(Color color)
        {
            this.rgbCabecalhoTextoBottomColor[0] = color.R.ToString();
            this.rgbCabecalhoTextoBottomColor[1] = color.G.ToString();
            this.rgbCabecalhoTextoBottomColor[2] = color.B.ToString();
            this.pnlCabecalhoTextoBottomColor.BackColor = color;
        }

        private void SetCabecalhoBgTopColor(Color color)
        {
            this.rgbCabecalhoBgTopColor[0] = color.R.ToString();
            this.rgbCabecalhoBgTopColor[1] = color.G.ToString();
            this.rgbCabecalhoBgTopColor[2] = color.B.ToString();
            this.pnlCabecalhoBgTopColor.BackColor = color;
        }

        private void SetCabecalhoBgBottomColor(Color color)
        {
            this.rgbCabecalhoBgBottomColor[0] = color.R.ToString();
            this.rgbCabecalhoBgBottomColor[1] = color.G.ToString();
            this.rgbCabecalhoBgBottomColor[2] = color.B.ToString();
            this.pnlCabecalhoBgBottomColor.BackColor = color;
        }

        private void SetCabecalhoSeparatorTopColor(Color color)
        {
            this.rgbCabecalhoSeparatorTopColor[0] = color.R.ToString();
            this.rgbCabecalhoSeparatorTopColor[1] = color.G.ToString();
            this.rgbCabecalhoSeparatorTopColor[2] = color.B.ToString();
            this.pnlCabecalhoSeparatorTopColor.BackColor = color;
        }

        private void SetCabecalhoSeparatorBottomColor(Color color)
        {
            this.rgbCabecalhoSeparatorBottomColor[0] = color.R.ToString();
            this.rgbCabecalhoSeparatorBottomColor[1] = color.G.ToString();
            this.rgbCabecalhoSeparatorBottomColor[2] = color.B.ToString();
            this.pnlCabecalhoSeparatorBottomColor.BackColor = color;
        }

        #endregion

        #region PRODUTO

        /// <summary>
        /// The product colour setters follow the same pattern. The dialog handlers open with the
        /// swatch's current BackColor, so each panel also serves as the dialog's starting colour.
        /// </summary>
        private void SetProdutoComumTopColor(Color color)
        {
            this.rgbProdutoComumTopColor[0] = color.R.ToString();
            this.rgbProdutoComumTopColor[1] = color.G.ToString();
            this.rgbProdutoComumTopColor[2] = color.B.ToString();
            this.pnlProdutoComumTopColor.BackColor = color;
        }

        private void SetProdutoComumBottomColor(Color color)
        {
            this.rgbProdutoComumBottomColor[0] = color.R.ToString();
            this.rgbProdutoComumBottomColor[1] = color.G.ToString();
            this.rgbProdutoComumBottomColor[2] = color.B.ToString();
            this.pnlProdutoComumBottomColor.BackColor = color;
        }

        private void SetProdutoPromoTopColor(Color color)
        {
            this.rgbProdutoPromoTopColor[0] = color.R.ToString();
            this.rgbProdutoPromoTopColor[1] = color.G.ToString();
            this.rgbProdutoPromoTopColor[2] = color.B.ToString();
            this.pnlProdutoPromoTopColor.BackColor = color;
        }

        private void SetProdutoPromoBottomColor(Color color)
        {
            this.rgbProdutoPromoBottomColor[0] = color.R.ToString();
            this.rgbProdutoPromoBottomColor[1] = color.G.ToString();
            this.rgbProdutoPromoBottomColor[2] = color.B.ToString();
            this.pnlProdutoPromoBottomColor.BackColor = color;
        }

        private void SetProdutoBgTopColor(Color color)
        {
            this.rgbProdutoBgTopColor[0] = color.R.ToString();
            this.rgbProdutoBgTopColor[1] = color.G.ToString();
            this.rgbProdutoBgTopColor[2] = color.B.ToString();
            this.pnlProdutoBgTopColor.BackColor = color;
        }

        private void SetProdutoBgBottomColor(Color color)
        {
            this.rgbProdutoBgBottomColor[0] = color.R.ToString();
            this.rgbProdutoBgBottomColor[1] = color.G.ToString();
            this.rgbProdutoBgBottomColor[2] = color.B.ToString();
            this.pnlProdutoBgBottomColor.BackColor = color;
        }

        private void SetProdutoSeparatorTopColor(Color color)
        {
            this.rgbProdutoSeparatorTopColor[0] = color.R.ToString();
            this.rgbProdutoSeparatorTopColor[1] = color.G.ToString();
            this.rgbProdutoSeparatorTopColor[2] = color.B.ToString();
            this.pnlProdutoSeparatorTopColor.BackColor = color;
        }

        private void SetProdutoSeparatorBottomColor(Color color)
        {
            this.rgbProdutoSeparatorBottomColor[0] = color.R.ToString();
            this.rgbProdutoSeparatorBottomColor[1] = color.G.ToString();
            this.rgbProdutoSeparatorBottomColor[2] = color.B.ToString();
            this.pnlProdutoSeparatorBottomColor.BackColor = color;
        }
        #endregion

        #endregion
        #region GRIDVIEW

        /// <summary>
        /// Moves a row one place when an arrow cell is clicked. RowIndex -1 is the header row and
        /// is ignored. The row is removed, reinserted at the neighbouring index and selected. For
        /// example, » on row 1 of 5 puts that row at index 2, while « on row 0 and » on row 4 do
        /// nothing.
        /// </summary>
        private void gdvColuna_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A column-header click reports RowIndex -1, which would otherwise index past the
            // rows.
            if (e.RowIndex >= 0)
            {
                if (gdvColuna.Columns[e.ColumnIndex].Name == "colBtnParaCima")
                {
                    if (e.RowIndex > 0)
                    {
                        int indexMoveUp = e.RowIndex - 1;
                        DataGridViewRow rowSel = gdvColuna.Rows[e.RowIndex];
                        // Removing before inserting keeps the count at five. The same row object
                        // goes back in with its cell values.
                        gdvColuna.Rows.RemoveAt(e.RowIndex);
                        gdvColuna.Rows.Insert(indexMoveUp, rowSel);
                        gdvColuna.Rows[indexMoveUp].Selected = true;
                    }
                }
                else if (gdvColuna.Columns[e.ColumnIndex].Name == "colBtnParaBaixo")
                {
                    // The last row cannot move down, so Insert never receives an index beyond the
                    // row count.
                    if (e.RowIndex < gdvColuna.Rows.Count - 1)
                    {
                        int indexMoveDown = e.RowIndex + 1;

                        DataGridViewRow rowSel = gdvColuna.Rows[e.RowIndex];
                        gdvColuna.Rows.RemoveAt(e.RowIndex);
                        gdvColuna.Rows.Insert(indexMoveDown, rowSel);
                        gdvColuna.Rows[indexMoveDown].Selected = true;
                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// Fills the form in this order: the default five-row grid, the department lists, the
        /// cfg_modulo defaults, then either New-mode values or the stored record with its columns
        /// and department states, and finally the tree.
        /// </summary>
        private void frmCadTabelaDigital_Load(object sender, EventArgs e)
        {



            // Default column order, used for new records and kept when a stored record has no
            // column rows.
            string[] orderColumnsPreco = new string[] { "codbarra", "descricao", "unidade", "preco", "precopromo" };
            CriarGridColuna(orderColumnsPreco.ToList());

            // Runs before cfg_modulo is read below, so the list items carry the values the
            // default-time fields held at this point.
            CarregarDepartamentos();

            // Module configuration supplies the paging time and the three default display times.
            // Each blank setting becomes '00:00:00'.
            DataSet ds = Global.db.AsDataset("select * from cfg_modulo");
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                string tempo = ConvertValue.ToString("tabela_preco_tempo_paginacao", ds);
                // For a stored record, the Modify branch overwrites this again with the record's
                // own paging time.
                rdtpTempoPaginacao.Text = tempo == "" ? "00:00:00" : tempo;
                configuracaoPadraoTempoExibicaoGenero = ConvertValue.ToString("tabela_preco_tempo_exibicao_genero", ds) == "" ? "00:00:00" : ConvertValue.ToString("tabela_preco_tempo_exibicao_genero", ds);
                configuracaoPadraoTempoExibicaoGrupo = ConvertValue.ToString("tabela_preco_tempo_exibicao_grupo", ds) == "" ? "00:00:00" : ConvertValue.ToString("tabela_preco_tempo_exibicao_grupo", ds);
                configuracaoPadraoTempoExibicaoSubGrupo = ConvertValue.ToString("tabela_preco_tempo_exibicao_subgrupo", ds) == "" ? "00:00:00" : ConvertValue.ToString("tabela_preco_tempo_exibicao_subgrupo", ds);

            }

            // New mode: both date boxes show server time, and an id is taken from the central
            // generator and shown in txtID.
            if (this.StatusForm == enmStatusForm.New)
            {
                this.Text = "Novo Cadastro de Tabela de Preço";
                txtDataCadastro.AsDateTime = txtDataAlteracao.AsDateTime = Global.db.DateTimeServer();
                int id_cad_tabela_preco = Global.dbu.GeneratorID("cad_tabela_preco", "id_cad_tabela_preco", enmTypeGenerator.GeradorCentralizado);
                txtID.AsInt = id_cad_tabela_preco;
                // The default name is 'TABELA' followed by the id; for example, id 12 gives
                // 'TABELA12'.
                txtNome.Text = "TABELA" + id_cad_tabela_preco;
            }
            else if (this.StatusForm == enmStatusForm.Modify)
            {
                // Modify mode loads the header row by id. If that row is missing, every control
                // keeps its default and the tree still lists all active departments.
                this.Text = "Alteração de Cadastro de Tabela de Preço";
                txtID.AsInt = this.ID.ToInt();

                // Builds the query from the integer id.
                DataSet dsCadTabelaPreco = Global.db.AsDataset(@"select * from cad_tabela_preco where id_cad_tabela_preco = " + ID.ToInt());
                if (dsCadTabelaPreco.Tables.Count > 0 && dsCadTabelaPreco.Tables[0].Rows.Count > 0)
                {
                    txtNome.Text = ConvertValue.ToString("nome", dsCadTabelaPreco);
                    txtDataCadastro.AsDateTime = ConvertValue.ToDateTime("dh_cadastro", dsCadTabelaPreco);
                    txtDataAlteracao.AsDateTime = ConvertValue.ToDateTime("dh_alteracao", dsCadTabelaPreco);
                    chkInativo.Checked = ConvertValue.ToBool("inativo", dsCadTabelaPreco);
                    rdtpTempoPaginacao.Checked = ConvertValue.ToBool("tempo_paginacao_ativado", dsCadTabelaPreco);
                    rdtpTempoPaginacao.Text = ConvertValue.ToString("tempo_paginacao", dsCadTabelaPreco) == "" ? "00:00:00" : ConvertValue.ToString("tempo_paginacao", dsCadTabelaPreco);


                    // IndexOf looks up the stored text. A missing value gives -1, which the clamp
                    // below turns into index 0. For example, '15' in the rows list 12–17 is index
                    // 3.
                    var itemQtdeLinha = cmbQtdeLinhas.Items.IndexOf(ConvertValue.ToString("produto_layout_qtde_linha", dsCadTabelaPreco));
                    var itemQtdeColunas = cmbQtdeColunas.Items.IndexOf(ConvertValue.ToString("produto_layout_qtde_coluna", dsCadTabelaPreco));


                    #region SET CAMPO CABECALHO TEXTO:BG:SEP
                    string cabecalho_texto_top_color = ConvertValue.ToString("cabecalho_texto_top_color", dsCadTabelaPreco);
                    string cabecalho_texto_bottom_color = ConvertValue.ToString("cabecalho_texto_bottom_color", dsCadTabelaPreco);
                    string cabecalho_bg_top_color = ConvertValue.ToString("cabecalho_bg_top_color", dsCadTabelaPreco);
                    string cabecalho_bg_bottom_color = ConvertValue.ToString("cabecalho_bg_bottom_color", dsCadTabelaPreco);
                    string cabecalho_separador_top_color = ConvertValue.ToString("cabecalho_separador_top_color", dsCadTabelaPreco);
                    string cabecalho_separador_bottom_color = ConvertValue.ToString("cabecalho_separador_bottom_color", dsCadTabelaPreco);

                    // The array and the swatch are restored from the same stored text, so empty
                    // text gives white in both.
                    this.rgbCabecalhoTextoTopColor = GetArrColor(cabecalho_texto_top_color);
                    this.pnlCabecalhoTextoTopColor.BackColor = GetColor(cabecalho_texto_top_color);

                    this.rgbCabecalhoTextoBottomColor = GetArrColor(cabecalho_texto_bottom_color);
                    this.pnlCabecalhoTextoBottomColor.BackColor = GetColor(cabecalho_texto_bottom_color);

                    this.rgbCabecalhoBgTopColor = GetArrColor(cabecalho_bg_top_color);
                    this.pnlCabecalhoBgTopColor.BackColor = GetColor(cabecalho_bg_top_color);

                    this.rgbCabecalhoBgBottomColor = GetArrColor(cabecalho_bg_bottom_color);
                    this.pnlCabecalhoBgBottomColor.BackColor = GetColor(cabecalho_bg_bottom_color);

                    this.rgbCabecalhoSeparatorTopColor = GetArrColor(cabecalho_separador_top_color);
                    this.pnlCabecalhoSeparatorTopColor.BackColor = GetColor(cabecalho_separador_top_color);

                    this.rgbCabecalhoSeparatorBottomColor = GetArrColor(cabecalho_separador_bottom_color);
                    this.pnlCabecalhoSeparatorBottomColor.BackColor = GetColor(cabecalho_separador_bottom_color);
                    #endregion

                    // Clamp: -1 (not found) and 0 both select the first item.
                    cmbQtdeLinhas.SelectedIndex = (itemQtdeLinha <= 0 ? 0 : itemQtdeLinha);
                    cmbQtdeColunas.SelectedIndex = (itemQtdeColunas <= 0 ? 0 : itemQtdeColunas);

                    #region SET CAMPO PRODUTOS TEXTO:PROMO:BG:SEP
                    string produto_comum_texto_top_color = ConvertValue.ToString("produto_comum_texto_top_color", dsCadTabelaPreco);
                    string produto_comum_texto_bottom_color = ConvertValue.ToString("produto_comum_texto_bottom_color", dsCadTabelaPreco);
                    string produto_promo_texto_top_color = ConvertValue.ToString("produto_promo_texto_top_color", dsCadTabelaPreco);
                    string produto_promo_texto_bottom_color = ConvertValue.ToString("produto_promo_texto_bottom_color", dsCadTabelaPreco);

                    string produto_bg_top_color = ConvertValue.ToString("produto_bg_top_color", dsCadTabelaPreco);
                    string produto_bg_bottom_color = ConvertValue.ToString("produto_bg_bottom_color", dsCadTabelaPreco);
                    string produto_separador_top_color = ConvertValue.ToString("produto_separador_top_color", dsCadTabelaPreco);
                    string produto_separador_bottom_color = ConvertValue.ToString("produto_separador_bottom_color", dsCadTabelaPreco);

                    this.rgbProdutoComumTopColor = GetArrColor(produto_comum_texto_top_color);
                    this.pnlProdutoComumTopColor.BackColor = GetColor(produto_comum_texto_top_color);

                    this.rgbProdutoComumBottomColor = GetArrColor(produto_comum_texto_bottom_color);
                    this.pnlProdutoComumBottomColor.BackColor = GetColor(produto_comum_texto_bottom_color);

                    this.rgbProdutoPromoTopColor = GetArrColor(produto_promo_texto_top_color);
                    this.pnlProdutoPromoTopColor.BackColor = GetColor(produto_promo_texto_top_color);

                    this.rgbProdutoPromoBottomColor = GetArrColor(produto_promo_texto_bottom_color);
                    this.pnlProdutoPromoBottomColor.BackColor = GetColor(produto_promo_texto_bottom_color);

                    this.rgbProdutoBgTopColor = GetArrColor(produto_bg_top_color);
                    this.pnlProdutoBgTopColor.BackColor = GetColor(produto_bg_top_color);

                    this.rgbProdutoBgBottomColor = GetArrColor(produto_bg_bottom_color);
                    this.pnlProdutoBgBottomColor.BackColor = GetColor(produto_bg_bottom_color);

                    this.rgbProdutoSeparatorTopColor = GetArrColor(produto_separador_top_color);
                    this.pnlProdutoSeparatorTopColor.BackColor = GetColor(produto_separador_top_color);

                    this.rgbProdutoSeparatorBottomColor = GetArrColor(produto_separador_bottom_color);
                    this.pnlProdutoSeparatorBottomColor.BackColor = GetColor(produto_separador_bottom_color);
                    #endregion

                    // Family and size go through the selector methods, so an uninstalled family or
                    // an unlisted size falls back to the defaults.
                    string fontcabecalhoFamily = ConvertValue.ToString("cabecalho_texto_fonte_familia", dsCadTabelaPreco);
                    this.SelecionarValorComboCabecalhoFonteFamilia(fontcabecalhoFamily);
                    int fontcabecalhoSize = ConvertValue.ToInt("cabecalho_texto_fonte_tamanho", dsCadTabelaPreco);
                    // A stored size such as 15, which is not in the list, is shown as 16, and 16
                    // is what the next save writes.
                    this.SelecionarValorComboCabecalhoFonteTamanho(fontcabecalhoSize);
                    this.chkCabecalhoFonteNegrito.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_negrito", dsCadTabelaPreco);
                    this.chkCabecalhoFonteItalico.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_italico", dsCadTabelaPreco);
                    this.chkCabecalhoFonteSublinhado.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_sublinhado", dsCadTabelaPreco);
                    this.chkCabecalhoMostraSeparador.Checked = ConvertValue.ToBool("cabecalho_mostrar_separador_coluna", dsCadTabelaPreco);

                    string fontprodutoFamily = ConvertValue.ToString("produto_texto_fonte_familia", dsCadTabelaPreco);
                    this.SelecionarValorComboProdutoFonteFamilia(fontprodutoFamily);
                    int fontprodutoSize = ConvertValue.ToInt("produto_texto_fonte_tamanho", dsCadTabelaPreco);
                    this.SelecionarValorComboProdutoFonteTamanho(fontprodutoSize);
                    this.chkProdutoFonteNegrito.Checked = ConvertValue.ToBool("produto_texto_fonte_negrito", dsCadTabelaPreco);
                    this.chkProdutoFonteItalico.Checked = ConvertValue.ToBool("produto_texto_fonte_italico", dsCadTabelaPreco);
                    this.chkProdutoFonteSublinhado.Checked = ConvertValue.ToBool("produto_texto_fonte_sublinhado", dsCadTabelaPreco);
                    this.chkProdutoMostraSeparador.Checked = ConvertValue.ToBool("produto_mostrar_separador_coluna", dsCadTabelaPreco);

                    #region SET CABECALHO - ALINHAMENTO (HORIZONTAL, VERTICAL)
                    try
                    {
                        // Enum.Parse with ignoreCase accepts the saved member name in any letter
                        // case. The switch then calls the matching setter so the picture-box
                        // highlight follows the field.
                        halignHeader = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), ConvertValue.ToString("cabecalho_layout_alinhamento_horizontal", dsCadTabelaPreco), true);
                        switch (halignHeader)
                        {
                            case HorizontalAlignment.Center:
                                SetCabecalhoAlinhamentoHorizontalCentro();
                                break;
                            case HorizontalAlignment.Left:
                                SetCabecalhoAlinhamentoHorizontalEsquerda();
                                break;
                            case HorizontalAlignment.Right:
                                SetCabecalhoAlinhamentoHorizontalDireita();
                                break;
                        }

                    }
                    catch
                    {
                        // Blank or unknown text makes Enum.Parse throw, and Left is applied
                        // instead.
                        SetCabecalhoAlinhamentoHorizontalEsquerda();
                    }

                    try
                    {
                        // Vertical header alignment is parsed the same way and falls back to
                        // Center when the text cannot be parsed.
                        valignHeader = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), ConvertValue.ToString("cabecalho_layout_alinhamento_vertical", dsCadTabelaPreco), true);
                        switch (valignHeader)
                        {
                            case VerticalAlign.Top:
                                SetCabecalhoAlinhamentoVerticalTop();
                                break;
                            case VerticalAlign.Center:
                                SetCabecalhoAlinhamentoVerticalCentro();
                                break;
                            case VerticalAlign.Bottom:
                                SetCabecalhoAlinhamentoVerticalBottom();
                                break;
                        }

                    }
                    catch
                    {
                        SetCabecalhoAlinhamentoVerticalCentro();
                    }
                    #endregion

                    #region SET PRODUTO - ALINHAMENTO (HORIZONTAL, VERTICAL)
                    try
                    {
                        // Product alignment is restored the same way, falling back to Left for
                        // horizontal.
                        halignProduto = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), ConvertValue.ToString("produto_layout_alinhamento_horizontal", dsCadTabelaPreco), true);
                        switch (halignProduto)
                        {
                            case HorizontalAlignment.Center:
                                SetProdutoAlinhamentoHorizontalCentro();
                                break;
                            case HorizontalAlignment.Left:
                                SetProdutoAlinhamentoHorizontalEsquerda();
                                break;
                            case HorizontalAlignment.Right:
                                SetProdutoAlinhamentoHorizontalDireita();
                                break;
                        }

                    }
                    catch
                    {
                        SetProdutoAlinhamentoHorizontalEsquerda();
                    }
                    try
                    {
                        // Product vertical alignment falls back to Center on a parse failure.
                        valignProduto = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), ConvertValue.ToString("produto_layout_alinhamento_vertical", dsCadTabelaPreco), true);
                        switch (valignProduto)
                        {
                            case VerticalAlign.Top:
                                SetProdutoAlinhamentoVerticalTop();
                                break;
                            case VerticalAlign.Center:
                                SetProdutoAlinhamentoVerticalCentro();
                                break;
                            case VerticalAlign.Bottom:
                                SetProdutoAlinhamentoVerticalBottom();
                                break;
                        }

                    }
                    catch
                    {
                        SetProdutoAlinhamentoVerticalCentro();
                    }
                    #endregion

                    // Column rows come back ordered by coluna_posicao. Their id_coluna values, in
                    // that order, rebuild the grid; then each row's saved flags, caption, sort
                    // order and width overwrite the defaults CriarGridColuna set.
                    DataSet dsTabelaPrecoColuna = Global.db.AsDataset(@"select * from cad_tabela_preco_coluna where id_cad_tabela_preco = " + ID.ToInt() + " order by coluna_posicao");
                    if (dsTabelaPrecoColuna.Tables.Count > 0 && dsTabelaPrecoColuna.Tables[0].Rows.Count > 0)
                    {
                        List<string> orderColumns = new List<string>();
                        for (int i = 0; i < dsTabelaPrecoColuna.Tables[0].Rows.Count; i++)
                        {
                            string id_coluna = ConvertValue.ToString("id_coluna", i, dsTabelaPrecoColuna);
                            orderColumns.Add(id_coluna);
                        }
                        // Rebuilding first puts each stored id in the row that matches its saved
                        // position.
                        CriarGridColuna(orderColumns);

                        for (int i = 0; i < dsTabelaPrecoColuna.Tables[0].Rows.Count; i++)
                        {
                            string id_coluna = ConvertValue.ToString("id_coluna", i, dsTabelaPrecoColuna);
                            int indice = i;
                            if (indice >= 0)
                            {
                                DataGridViewCheckBoxCell colchkexibecoluna = gdvColuna.Rows[indice].Cells["colchkexibecoluna"] as DataGridViewCheckBoxCell;
                                colchkexibecoluna.Value = ConvertValue.ToBool("coluna_exibe", i, dsTabelaPrecoColuna);

                                DataGridViewCheckBoxCell colchkordenacoluna = gdvColuna.Rows[indice].Cells["colchkordenacoluna"] as DataGridViewCheckBoxCell;
                                colchkordenacoluna.Value = ConvertValue.ToBool("coluna_ordena", i, dsTabelaPrecoColuna);

                                DataGridViewTextBoxCell coltxtnomecoluna = gdvColuna.Rows[indice].Cells["coltxtnomecoluna"] as DataGridViewTextBoxCell;
                                coltxtnomecoluna.Value = ConvertValue.ToString("coluna_nome", i, dsTabelaPrecoColuna);

                                // Update dropdownlists (ordem)
                                DataGridViewComboBoxCell colcmbordemcoluna = gdvColuna.Rows[indice].Cells["colcmbordemcoluna"] as DataGridViewComboBoxCell;
                                // Any sort text other than 'Asc' is shown as 'Desc'.
                                colcmbordemcoluna.Value = ConvertValue.ToString("coluna_ordenacao", i, dsTabelaPrecoColuna) == "Asc" ? "Asc" : "Desc";

                                // Update dropdownlists (posição)
                                DataGridViewComboBoxCell colcmbposicaocoluna = gdvColuna.Rows[indice].Cells["colcmbposicaocoluna"] as DataGridViewComboBoxCell;

                                int posi = ConvertValue.ToInt("coluna_posicao", i, dsTabelaPrecoColuna);
                                // Positions above 4 are shown as 4, the largest item in the
                                // position combo's list.
                                colcmbposicaocoluna.Value = ConvertValue.ToString((posi > 4 ? 4 : posi));

                                // Update dropdownlists (largura)
                                DataGridViewComboBoxCell colcmblarguracoluna = gdvColuna.Rows[indice].Cells["colcmblarguracoluna"] as DataGridViewComboBoxCell;
                                var val = ConvertValue.ToString("coluna_comprimento", i, dsTabelaPrecoColuna);
                                // A blank width falls back to '110', the same default
                                // CriarGridColuna uses.
                                colcmblarguracoluna.Value = val == "" ? "110" : val;

                                // update datagridviewbuttoncell
                                gdvColuna.Rows[indice].Cells["colBtnParaCima"].Value = "«";
                                gdvColuna.Rows[indice].Cells["colBtnParaBaixo"].Value = "»";
                            }

                        }


                    }

                    // Each saved department row is matched to a list item by its codes, and its
                    // level is read from which codes are zero, the encoding ToConfirm writes.
                    // Matching items take the saved time, inativo and fixo flags. Rows for
                    // departments that are no longer active are absent from the lists, find no
                    // item and are skipped.
                    DataSet dsdepto = Global.db.AsDataset(@"select * from cad_tabela_preco_departamento where id_cad_tabela_preco = " + ID.ToInt());
                    if (dsdepto.Tables.Count > 0 && dsdepto.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsdepto.Tables[0].Rows.Count; i++)
                        {
                            var codgen = 0;
                            var codgrp = 0;
                            var codsgrp = 0;
                            codgen = ConvertValue.ToInt("cod_genero", i, dsdepto);
                            codgrp = ConvertValue.ToInt("cod_grupo", i, dsdepto);
                            codsgrp = ConvertValue.ToInt("cod_subgrupo", i, dsdepto);
                            string tempext = ConvertValue.ToString("tempo_exibicao", i, dsdepto);
                            bool tempo_fixo = ConvertValue.ToBool("tempo_exibicao_fixo", i, dsdepto);
                            bool inativo = ConvertValue.ToBool("inativo", i, dsdepto);

                            // Genero level: both the grupo and subgrupo codes are 0.
                            if (codgen != 0 && codgrp == 0 && codsgrp == 0)
                            {

                                var vgen = generos.FirstOrDefault(g => g.cod_genero == codgen);
                                if (vgen != null)
                                {
                                    vgen.tempo_exibicao = tempext;
                                    vgen.inativo = inativo;
                                    vgen.tempo_exibicao_fixo = tempo_fixo;
                                }
                            }
                            else if (codgen != 0 && codgrp != 0 && codsgrp == 0)
                            {
                                // Grupo level: matched on cod_genero and cod_grupo together.
                                var vgen = grupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp);
                                if (vgen != null)
                                {
                                    vgen.tempo_exibicao = tempext;
                                    vgen.inativo = inativo;
                                    vgen.tempo_exibicao_fixo = tempo_fixo;
                                }
                            }
                            else if (codgen != 0 && codgrp != 0 && codsgrp != 0)
                            {
                                // Subgrupo level: all three codes must match.
                                var vgen = subgrupos.FirstOrDefault(g => g.cod_genero == codgen && g.cod_grupo == codgrp && g.cod_subgrupo == codsgrp);
                                if (vgen != null)
                                {
                                    vgen.tempo_exibicao = tempext;
                                    vgen.inativo = inativo;
                                    vgen.tempo_exibicao_fixo = tempo_fixo;
                                }
                            }
                        }
                    }
                }
            }


            // Built last so node Checked states reflect the inativo values restored above.
            CarregarListaDeDepartamentos3();
            txtNome.Focus();
            txtNome.Select();
        }

        /// <summary>
        /// Expands every node at all levels. The Encolher button beside it collapses them all.
        /// </summary>
        private void btnExpandirListaDepto_Click(object sender, EventArgs e)
        {
            trvGrupos.ExpandAll();
        }

        private void btnEncolherListaDepto_Click(object sender, EventArgs e)
        {
            trvGrupos.CollapseAll();
        }
        /// <summary>
        /// Each colour button opens the shared ColorDialog preset to its swatch's current colour.
        /// Only on OK does it pass the choice to the matching setter; Cancel leaves both the array
        /// and the swatch untouched.
        /// </summary>
        private void bntEscolherCabecalhoTextoCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoTextoTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoTextoTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherCabecalhoTextoCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoTextoBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoTextoBottomColor(colorDialog1.Color);
            };
        }

        private void bntEscolherCabecalhoBgCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoBgTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoBgTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherCabecalhoBgCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoBgBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoBgBottomColor(colorDialog1.Color);
            };
        }

        private void bntEscolherCabecalhoSepCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoSeparatorTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoSeparatorTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherCabecalhoSepCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlCabecalhoSeparatorBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetCabecalhoSeparatorBottomColor(colorDialog1.Color);
            };
        }

        /// <summary>
        /// The product Texto buttons map to the Comum arrays and swatches.
        /// </summary>
        private void bntEscolherProdutoTextoCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoComumTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoComumTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoTextoCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoComumBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoComumBottomColor(colorDialog1.Color);
            };
        }

        /// <summary>
        /// The promo buttons map to the Promo arrays. The remaining handlers pair each Bg and Sep
        /// button with its own setter in the same way.
        /// </summary>
        private void bntEscolherProdutoPromoTextoCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoPromoTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoPromoTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoPromoTextoCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoPromoBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoPromoBottomColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoBgCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoBgTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoBgTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoBgCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoBgBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoBgBottomColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoSepCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoSeparatorTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoSeparatorTopColor(colorDialog1.Color);
            };
        }

        private void bntEscolherProdutoSepCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlProdutoSeparatorBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.SetProdutoSeparatorBottomColor(colorDialog1.Color);
            };
        }


        #region LAYOUT: ALINHAMENTO CABECALHO
        /// <summary>
        /// MouseHover darkens whichever picture box raised it. The paired MouseLeave restores
        /// ButtonFace unless that box is the current choice, so the selected box stays dark.
        /// </summary>
        private void pctCabecalhoAlinhamentoHorizontalEsquerda_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalEsquerda_MouseLeave(object sender, EventArgs e)
        {
            // Tests the stored alignment rather than the sender, so leaving the chosen box does
            // not clear its highlight.
            if (halignHeader != HorizontalAlignment.Left)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader != HorizontalAlignment.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoHorizontalDireita_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalDireita_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader != HorizontalAlignment.Right)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        /// <summary>
        /// Clicks route to the setters, which update the field and all three highlights together.
        /// </summary>
        private void pctCabecalhoAlinhamentoHorizontalEsquerda_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalEsquerda();
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalCentro();
        }

        private void pctCabecalhoAlinhamentoHorizontalDireita_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalDireita();
        }

        private void pctCabecalhoAlinhamentoVerticalTop_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalTop_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Top)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Bottom)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalTop_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalTop();
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalCentro();
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalBottom();
        }
        #endregion

        #region LAYOUT: ALINHAMENTO PRODUTOS

        /// <summary>
        /// The product alignment boxes use the same hover, leave and click scheme, tested against
        /// halignProduto and valignProduto.
        /// </summary>
        private void pctProdutoAlinhamentoHorizontalEsquerda_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoHorizontalEsquerda_MouseLeave(object sender, EventArgs e)
        {
            if (halignProduto != HorizontalAlignment.Left)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctProdutoAlinhamentoHorizontalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoHorizontalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (halignProduto != HorizontalAlignment.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctProdutoAlinhamentoHorizontalDireita_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoHorizontalDireita_MouseLeave(object sender, EventArgs e)
        {
            if (halignProduto != HorizontalAlignment.Right)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctProdutoAlinhamentoVerticalTop_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoVerticalTop_MouseLeave(object sender, EventArgs e)
        {
            if (valignProduto != VerticalAlign.Top)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctProdutoAlinhamentoVerticalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoVerticalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (valignProduto != VerticalAlign.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctProdutoAlinhamentoVerticalBottom_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctProdutoAlinhamentoVerticalBottom_MouseLeave(object sender, EventArgs e)
        {
            if (valignProduto != VerticalAlign.Bottom)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        /// <summary>
        /// Product clicks call the product setters, so the header and product choices stay
        /// independent.
        /// </summary>
        private void pctProdutoAlinhamentoHorizontalEsquerda_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoHorizontalEsquerda();
        }

        private void pctProdutoAlinhamentoHorizontalCentro_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoHorizontalCentro();
        }

        private void pctProdutoAlinhamentoHorizontalDireita_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoHorizontalDireita();
        }

        private void pctProdutoAlinhamentoVerticalTop_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoVerticalTop();
        }

        private void pctProdutoAlinhamentoVerticalCentro_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoVerticalCentro();
        }

        private void pctProdutoAlinhamentoVerticalBottom_Click(object sender, EventArgs e)
        {
            SetProdutoAlinhamentoVerticalBottom();
        }
        #endregion

        /// <summary>
        /// Sets Checked on the node and, recursively, on every descendant. A null node is ignored.
        /// In this tree the recursion goes at most three levels deep.
        /// </summary>
        private void CheckNodes(TreeNode node, bool isChecked)
        {
            if (node != null)
            {
                node.Checked = isChecked;
                for (int i = 0; i < node.Nodes.Count; i++)
                    CheckNodes(node.Nodes[i], isChecked);
            }
        }

        /// <summary>
        /// SourceControl is the control that opened the menu, here the tree. Check and uncheck act
        /// on the selected node's subtree and still work with no selection, because CheckNodes
        /// ignores null.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            var cms = (sender as ContextMenuStrip);
            var tr = (cms.SourceControl as TreeView);
            if (e.ClickedItem.Name == "tsmnuiCheckAll")
            {
                CheckNodes(tr.SelectedNode, true);
            }
            else if (e.ClickedItem.Name == "tsmnuiUnCheckAll")
            {
                CheckNodes(tr.SelectedNode, false);
            }

            // Expand and collapse would dereference the selected node, so they stop here when
            // nothing is selected.
            if (tr.SelectedNode == null)
                return;

            if (e.ClickedItem.Name == "tsmnuiExpandir")
            {
                tr.SelectedNode.ExpandAll();
            }
            else if (e.ClickedItem.Name == "tsmnuiRecolher")
            {
                // Collapse(false) also collapses the node's descendants.
                tr.SelectedNode.Collapse(false);
            }
        }

        /// <summary>
        /// Selects the clicked node on any mouse button, so a right-click makes it the target of
        /// the context menu.
        /// </summary>
        private void trvGrupos_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            trvGrupos.SelectedNode = e.Node;
        }

        /// <summary>
        /// Checks every root and, through CheckNodes, every descendant. ToConfirm then writes
        /// inativo 'N' for each of them.
        /// </summary>
        private void btnMarcarTodos_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < trvGrupos.Nodes.Count; i++)
            {
                CheckNodes(trvGrupos.Nodes[i], true);
            }
        }

        /// <summary>
        /// Unchecks the whole tree, which ToConfirm saves as inativo 'S' on every department row.
        /// </summary>
        private void btnDesmarcarTodos_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < trvGrupos.Nodes.Count; i++)
            {
                CheckNodes(trvGrupos.Nodes[i], false);
            }
        }

        #region INICIALIZANDO COMPONETES

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the components owned by the designer container, such as the context menu,
            // then lets the base form dispose the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Besides placing controls, it wires the click, hover, grid and tree
        /// events used above and adds the 'Formatação e Layout' tab to the inherited tcEdit. It
        /// also fixes several values the code relies on: the lines combo offers 12–17, the hidden
        /// columns combo 1–2, the position combo 1–4, and the width combo 30–350 in steps of 10.
        /// The Sublinhado boxes and the position column are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCadTabelaPreco));
            this.chkInativo = new System.Windows.Forms.CheckBox();
            this.lblDataAlteracao = new System.Windows.Forms.Label();
            this.txtDataAlteracao = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblDataCadastro = new System.Windows.Forms.Label();
            this.txtDataCadastro = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblNome = new System.Windows.Forms.Label();
            this.txtNome = new Draberix.Controls.talsatorTextBox(this.components);
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new Draberix.Controls.talsatorTextBox(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.rdtpTempoPaginacao = new Telerik.WinControls.UI.RadDateTimePicker();
            this.btnEncolherListaDepto = new System.Windows.Forms.Button();
            this.btnExpandirListaDepto = new System.Windows.Forms.Button();
            this.gdvColuna = new System.Windows.Forms.DataGridView();
            this.coltxtidcoluna = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colchkexibecoluna = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.coltxtnomecoluna = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colchkordenacoluna = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colcmbordemcoluna = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colcmbposicaocoluna = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colcmblarguracoluna = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colBtnParaCima = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colBtnParaBaixo = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkProdutoMostraSeparador = new System.Windows.Forms.CheckBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbFonteFamiliaProduto = new System.Windows.Forms.ComboBox();
            this.chkProdutoFonteSublinhado = new System.Windows.Forms.CheckBox();
            this.cmbFonteTamanhoProduto = new System.Windows.Forms.ComboBox();
            this.chkProdutoFonteNegrito = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkProdutoFonteItalico = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.pnlProdutoSeparatorBottomColor = new System.Windows.Forms.Panel();
            this.label24 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoSepCorBottom = new System.Windows.Forms.Button();
            this.pnlProdutoSeparatorTopColor = new System.Windows.Forms.Panel();
            this.label25 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoSepCorTop = new System.Windows.Forms.Button();
            this.pnlProdutoBgBottomColor = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.pnlProdutoPromoTopColor = new System.Windows.Forms.Panel();
            this.bntEscolherProdutoBgCorBottom = new System.Windows.Forms.Button();
            this.bntEscolherProdutoPromoTextoCorTop = new System.Windows.Forms.Button();
            this.pnlProdutoBgTopColor = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoBgCorTop = new System.Windows.Forms.Button();
            this.pnlProdutoPromoBottomColor = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoPromoTextoCorBottom = new System.Windows.Forms.Button();
            this.pnlProdutoComumTopColor = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoTextoCorTop = new System.Windows.Forms.Button();
            this.pnlProdutoComumBottomColor = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.bntEscolherProdutoTextoCorBottom = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pctProdutoAlinhamentoVerticalBottom = new System.Windows.Forms.PictureBox();
            this.pctProdutoAlinhamentoVerticalCentro = new System.Windows.Forms.PictureBox();
            this.pctProdutoAlinhamentoVerticalTop = new System.Windows.Forms.PictureBox();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbQtdeColunas = new System.Windows.Forms.ComboBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.pctProdutoAlinhamentoHorizontalDireita = new System.Windows.Forms.PictureBox();
            this.pctProdutoAlinhamentoHorizontalCentro = new System.Windows.Forms.PictureBox();
            this.pctProdutoAlinhamentoHorizontalEsquerda = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbQtdeLinhas = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkCabecalhoMostraSeparador = new System.Windows.Forms.CheckBox();
            this.groupbox29 = new System.Windows.Forms.GroupBox();
            this.pnlCabecalhoSeparatorBottomColor = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoSepCorBottom = new System.Windows.Forms.Button();
            this.pnlCabecalhoSeparatorTopColor = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoSepCorTop = new System.Windows.Forms.Button();
            this.pnlCabecalhoBgBottomColor = new System.Windows.Forms.Panel();
            this.label12 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoBgCorBottom = new System.Windows.Forms.Button();
            this.pnlCabecalhoBgTopColor = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoBgCorTop = new System.Windows.Forms.Button();
            this.pnlCabecalhoTextoBottomColor = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoTextoCorBottom = new System.Windows.Forms.Button();
            this.pnlCabecalhoTextoTopColor = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.bntEscolherCabecalhoTextoCorTop = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pctCabecalhoAlinhamentoVerticalBottom = new System.Windows.Forms.PictureBox();
            this.pctCabecalhoAlinhamentoVerticalCentro = new System.Windows.Forms.PictureBox();
            this.pctCabecalhoAlinhamentoVerticalTop = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pctCabecalhoAlinhamentoHorizontalDireita = new System.Windows.Forms.PictureBox();
            this.pctCabecalhoAlinhamentoHorizontalCentro = new System.Windows.Forms.PictureBox();
            this.pctCabecalhoAlinhamentoHorizontalEsquerda = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbFonteFamiliaCabecalho = new System.Windows.Forms.ComboBox();
            this.chkCabecalhoFonteSublinhado = new System.Windows.Forms.CheckBox();
            this.cmbFonteTamanhoCabecalho = new System.Windows.Forms.ComboBox();
            this.chkCabecalhoFonteNegrito = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.chkCabecalhoFonteItalico = new System.Windows.Forms.CheckBox();
            this.label26 = new System.Windows.Forms.Label();
            this.trvGrupos = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmnuiExpandir = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuiRecolher = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuiCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmnuiUnCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.btnMarcarTodos = new System.Windows.Forms.Button();
            this.btnDesmarcarTodos = new System.Windows.Forms.Button();
            this.tbGeneral.SuspendLayout();
            this.tcEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdtpTempoPaginacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvColuna)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalTop)).BeginInit();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalDireita)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalEsquerda)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupbox29.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalTop)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalDireita)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalCentro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalEsquerda)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbGeneral
            // 
            this.tbGeneral.BackColor = System.Drawing.SystemColors.Window;
            this.tbGeneral.Controls.Add(this.btnMarcarTodos);
            this.tbGeneral.Controls.Add(this.btnDesmarcarTodos);
            this.tbGeneral.Controls.Add(this.trvGrupos);
            this.tbGeneral.Controls.Add(this.label26);
            this.tbGeneral.Controls.Add(this.gdvColuna);
            this.tbGeneral.Controls.Add(this.btnExpandirListaDepto);
            this.tbGeneral.Controls.Add(this.btnEncolherListaDepto);
            this.tbGeneral.Controls.Add(this.rdtpTempoPaginacao);
            this.tbGeneral.Controls.Add(this.label3);
            this.tbGeneral.Controls.Add(this.chkInativo);
            this.tbGeneral.Controls.Add(this.lblDataAlteracao);
            this.tbGeneral.Controls.Add(this.txtDataAlteracao);
            this.tbGeneral.Controls.Add(this.lblDataCadastro);
            this.tbGeneral.Controls.Add(this.txtDataCadastro);
            this.tbGeneral.Controls.Add(this.lblNome);
            this.tbGeneral.Controls.Add(this.txtNome);
            this.tbGeneral.Controls.Add(this.lblID);
            this.tbGeneral.Controls.Add(this.txtID);
            this.tbGeneral.UseVisualStyleBackColor = false;
            // 
            // tcEdit
            // 
            this.tcEdit.Controls.Add(this.tabPage1);
            this.tcEdit.TabIndex = 0;
            this.tcEdit.Controls.SetChildIndex(this.tabPage1, 0);
            this.tcEdit.Controls.SetChildIndex(this.tbGeneral, 0);
            // 
            // btnCancelar
            // 
            this.btnCancelar.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancelar.TabIndex = 2;
            this.btnCancelar.UseVisualStyleBackColor = false;
            // 
            // btnConfirmar
            // 
            this.btnConfirmar.BackColor = System.Drawing.SystemColors.Control;
            this.btnConfirmar.TabIndex = 1;
            this.btnConfirmar.UseVisualStyleBackColor = false;
            // 
            // chkInativo
            // 
            this.chkInativo.AutoSize = true;
            this.chkInativo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkInativo.Location = new System.Drawing.Point(276, 417);
            this.chkInativo.Name = "chkInativo";
            this.chkInativo.Size = new System.Drawing.Size(56, 17);
            this.chkInativo.TabIndex = 15;
            this.chkInativo.Text = "Inativo";
            this.chkInativo.UseVisualStyleBackColor = true;
            // 
            // lblDataAlteracao
            // 
            this.lblDataAlteracao.AutoSize = true;
            this.lblDataAlteracao.Location = new System.Drawing.Point(143, 400);
            this.lblDataAlteracao.Name = "lblDataAlteracao";
            this.lblDataAlteracao.Size = new System.Drawing.Size(96, 13);
            this.lblDataAlteracao.TabIndex = 10;
            this.lblDataAlteracao.Text = "Data de Alteração:";
            // 
            // txtDataAlteracao
            // 
            this.txtDataAlteracao.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 42, 0);
            this.txtDataAlteracao.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDataAlteracao.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AutoDateTime;
            this.txtDataAlteracao.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataAlteracao.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataAlteracao.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataAlteracao.DestacaValorNegativo = false;
            this.txtDataAlteracao.Enabled = false;
            this.txtDataAlteracao.Location = new System.Drawing.Point(146, 417);
            this.txtDataAlteracao.Name = "txtDataAlteracao";
            this.txtDataAlteracao.ReadOnly = true;
            this.txtDataAlteracao.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataAlteracao.Size = new System.Drawing.Size(124, 20);
            this.txtDataAlteracao.TabIndex = 11;
            this.txtDataAlteracao.Text = "08/09/2012 15:15:42";
            this.txtDataAlteracao.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataAlteracao.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblDataCadastro
            // 
            this.lblDataCadastro.AutoSize = true;
            this.lblDataCadastro.Location = new System.Drawing.Point(13, 400);
            this.lblDataCadastro.Name = "lblDataCadastro";
            this.lblDataCadastro.Size = new System.Drawing.Size(93, 13);
            this.lblDataCadastro.TabIndex = 8;
            this.lblDataCadastro.Text = "Data de Cadastro:";
            // 
            // txtDataCadastro
            // 
            this.txtDataCadastro.AsDateTime = new System.DateTime(2012, 9, 8, 15, 15, 47, 0);
            this.txtDataCadastro.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtDataCadastro.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AutoDateTime;
            this.txtDataCadastro.BackColor = System.Drawing.SystemColors.Window;
            this.txtDataCadastro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDataCadastro.DateFormat = Draberix.Controls.enmDateFormat.ddMMyyyyHHmmss;
            this.txtDataCadastro.DestacaValorNegativo = false;
            this.txtDataCadastro.Enabled = false;
            this.txtDataCadastro.Location = new System.Drawing.Point(16, 417);
            this.txtDataCadastro.Name = "txtDataCadastro";
            this.txtDataCadastro.ReadOnly = true;
            this.txtDataCadastro.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtDataCadastro.Size = new System.Drawing.Size(124, 20);
            this.txtDataCadastro.TabIndex = 9;
            this.txtDataCadastro.Text = "08/09/2012 15:15:47";
            this.txtDataCadastro.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtDataCadastro.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Location = new System.Drawing.Point(109, 15);
            this.lblNome.Name = "lblNome";
            this.lblNome.Size = new System.Drawing.Size(38, 13);
            this.lblNome.TabIndex = 2;
            this.lblNome.Text = "Nome:";
            // 
            // txtNome
            // 
            this.txtNome.AsDateTime = new System.DateTime(2013, 5, 21, 9, 4, 54, 905);
            this.txtNome.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNome.DestacaValorNegativo = false;
            this.txtNome.Location = new System.Drawing.Point(112, 32);
            this.txtNome.MaxLength = 50;
            this.txtNome.Name = "txtNome";
            this.txtNome.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtNome.Size = new System.Drawing.Size(335, 20);
            this.txtNome.TabIndex = 3;
            this.txtNome.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(13, 15);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(21, 13);
            this.lblID.TabIndex = 0;
            this.lblID.Text = "ID:";
            // 
            // txtID
            // 
            this.txtID.AsDateTime = new System.DateTime(2013, 5, 21, 9, 4, 54, 910);
            this.txtID.AsDecimal = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtID.AutoTypeValue = Draberix.Controls.enmAutoTypeValue.AutoInteger;
            this.txtID.BackColor = System.Drawing.SystemColors.Window;
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.DestacaValorNegativo = false;
            this.txtID.Enabled = false;
            this.txtID.Location = new System.Drawing.Point(16, 32);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.SelectedColor = System.Drawing.SystemColors.Info;
            this.txtID.Size = new System.Drawing.Size(90, 20);
            this.txtID.TabIndex = 1;
            this.txtID.Text = "0";
            this.txtID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtID.UnSelectedColor = System.Drawing.SystemColors.Window;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(13, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 30);
            this.label3.TabIndex = 4;
            this.label3.Text = "Tempo de Páginação dos Itens:";
            // 
            // rdtpTempoPaginacao
            // 
            this.rdtpTempoPaginacao.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.rdtpTempoPaginacao.Location = new System.Drawing.Point(16, 93);
            this.rdtpTempoPaginacao.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.rdtpTempoPaginacao.MinDate = new System.DateTime(0);
            this.rdtpTempoPaginacao.Name = "rdtpTempoPaginacao";
            this.rdtpTempoPaginacao.NullableValue = new System.Nullable<System.DateTime>(new System.DateTime(2012, 9, 18, 0, 0, 0, 0));
            this.rdtpTempoPaginacao.NullDate = new System.DateTime(0);
            this.rdtpTempoPaginacao.ShowCheckBox = true;
            this.rdtpTempoPaginacao.ShowUpDown = true;
            this.rdtpTempoPaginacao.Size = new System.Drawing.Size(90, 20);
            this.rdtpTempoPaginacao.TabIndex = 5;
            this.rdtpTempoPaginacao.TabStop = false;
            this.rdtpTempoPaginacao.Text = "00:00:00";
            this.rdtpTempoPaginacao.Value = new System.DateTime(2012, 9, 18, 0, 0, 0, 0);
            // 
            // btnEncolherListaDepto
            // 
            this.btnEncolherListaDepto.BackColor = System.Drawing.SystemColors.Control;
            this.btnEncolherListaDepto.Location = new System.Drawing.Point(514, 5);
            this.btnEncolherListaDepto.Name = "btnEncolherListaDepto";
            this.btnEncolherListaDepto.Size = new System.Drawing.Size(57, 23);
            this.btnEncolherListaDepto.TabIndex = 13;
            this.btnEncolherListaDepto.Text = "Encolher";
            this.btnEncolherListaDepto.UseVisualStyleBackColor = false;
            this.btnEncolherListaDepto.Click += new System.EventHandler(this.btnEncolherListaDepto_Click);
            // 
            // btnExpandirListaDepto
            // 
            this.btnExpandirListaDepto.BackColor = System.Drawing.SystemColors.Control;
            this.btnExpandirListaDepto.Location = new System.Drawing.Point(453, 5);
            this.btnExpandirListaDepto.Name = "btnExpandirListaDepto";
            this.btnExpandirListaDepto.Size = new System.Drawing.Size(57, 23);
            this.btnExpandirListaDepto.TabIndex = 12;
            this.btnExpandirListaDepto.Text = "Expandir";
            this.btnExpandirListaDepto.UseVisualStyleBackColor = false;
            this.btnExpandirListaDepto.Click += new System.EventHandler(this.btnExpandirListaDepto_Click);
            // 
            // gdvColuna
            // 
            this.gdvColuna.AllowUserToAddRows = false;
            this.gdvColuna.AllowUserToDeleteRows = false;
            this.gdvColuna.AllowUserToResizeColumns = false;
            this.gdvColuna.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gdvColuna.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gdvColuna.ColumnHeadersHeight = 25;
            this.gdvColuna.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.coltxtidcoluna,
            this.colchkexibecoluna,
            this.coltxtnomecoluna,
            this.colchkordenacoluna,
            this.colcmbordemcoluna,
            this.colcmbposicaocoluna,
            this.colcmblarguracoluna,
            this.colBtnParaCima,
            this.colBtnParaBaixo});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gdvColuna.DefaultCellStyle = dataGridViewCellStyle2;
            this.gdvColuna.Location = new System.Drawing.Point(16, 120);
            this.gdvColuna.MultiSelect = false;
            this.gdvColuna.Name = "gdvColuna";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gdvColuna.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gdvColuna.RowHeadersVisible = false;
            this.gdvColuna.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gdvColuna.ShowCellErrors = false;
            this.gdvColuna.ShowEditingIcon = false;
            this.gdvColuna.ShowRowErrors = false;
            this.gdvColuna.Size = new System.Drawing.Size(431, 145);
            this.gdvColuna.TabIndex = 7;
            this.gdvColuna.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gdvColuna_CellClick);
            // 
            // coltxtidcoluna
            // 
            this.coltxtidcoluna.HeaderText = "Coluna";
            this.coltxtidcoluna.Name = "coltxtidcoluna";
            this.coltxtidcoluna.ReadOnly = true;
            this.coltxtidcoluna.Width = 80;
            // 
            // colchkexibecoluna
            // 
            this.colchkexibecoluna.HeaderText = "Exibe";
            this.colchkexibecoluna.Name = "colchkexibecoluna";
            this.colchkexibecoluna.Width = 40;
            // 
            // coltxtnomecoluna
            // 
            this.coltxtnomecoluna.HeaderText = "Nome";
            this.coltxtnomecoluna.MaxInputLength = 50;
            this.coltxtnomecoluna.Name = "coltxtnomecoluna";
            // 
            // colchkordenacoluna
            // 
            this.colchkordenacoluna.HeaderText = "Ordena";
            this.colchkordenacoluna.Name = "colchkordenacoluna";
            this.colchkordenacoluna.Width = 50;
            // 
            // colcmbordemcoluna
            // 
            this.colcmbordemcoluna.HeaderText = "Ordem";
            this.colcmbordemcoluna.Items.AddRange(new object[] {
            "Asc",
            "Desc"});
            this.colcmbordemcoluna.Name = "colcmbordemcoluna";
            this.colcmbordemcoluna.Width = 55;
            // 
            // colcmbposicaocoluna
            // 
            this.colcmbposicaocoluna.HeaderText = "Posição";
            this.colcmbposicaocoluna.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.colcmbposicaocoluna.Name = "colcmbposicaocoluna";
            this.colcmbposicaocoluna.Visible = false;
            this.colcmbposicaocoluna.Width = 50;
            // 
            // colcmblarguracoluna
            // 
            this.colcmblarguracoluna.HeaderText = "Largura";
            this.colcmblarguracoluna.Items.AddRange(new object[] {
            "30",
            "40",
            "50",
            "60",
            "70",
            "80",
            "90",
            "100",
            "110",
            "120",
            "130",
            "140",
            "150",
            "160",
            "170",
            "180",
            "190",
            "200",
            "210",
            "220",
            "230",
            "240",
            "250",
            "260",
            "270",
            "280",
            "290",
            "300",
            "310",
            "320",
            "330",
            "340",
            "350"});
            this.colcmblarguracoluna.Name = "colcmblarguracoluna";
            this.colcmblarguracoluna.Width = 50;
            // 
            // colBtnParaCima
            // 
            this.colBtnParaCima.HeaderText = "";
            this.colBtnParaCima.Name = "colBtnParaCima";
            this.colBtnParaCima.ToolTipText = "Altera a posição do item para cima";
            this.colBtnParaCima.Width = 25;
            // 
            // colBtnParaBaixo
            // 
            this.colBtnParaBaixo.HeaderText = "";
            this.colBtnParaBaixo.Name = "colBtnParaBaixo";
            this.colBtnParaBaixo.ToolTipText = "Altera a posição do item para baixo ";
            this.colBtnParaBaixo.Width = 25;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(721, 450);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "Formatação e Layout";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkProdutoMostraSeparador);
            this.groupBox2.Controls.Add(this.groupBox7);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.groupBox5);
            this.groupBox2.Location = new System.Drawing.Point(13, 205);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(702, 239);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Produto";
            // 
            // chkProdutoMostraSeparador
            // 
            this.chkProdutoMostraSeparador.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkProdutoMostraSeparador.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkProdutoMostraSeparador.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkProdutoMostraSeparador.Location = new System.Drawing.Point(209, 146);
            this.chkProdutoMostraSeparador.Name = "chkProdutoMostraSeparador";
            this.chkProdutoMostraSeparador.Size = new System.Drawing.Size(111, 38);
            this.chkProdutoMostraSeparador.TabIndex = 2;
            this.chkProdutoMostraSeparador.Text = "Mostrar separador de colunas";
            this.chkProdutoMostraSeparador.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.cmbFonteFamiliaProduto);
            this.groupBox7.Controls.Add(this.chkProdutoFonteSublinhado);
            this.groupBox7.Controls.Add(this.cmbFonteTamanhoProduto);
            this.groupBox7.Controls.Add(this.chkProdutoFonteNegrito);
            this.groupBox7.Controls.Add(this.label5);
            this.groupBox7.Controls.Add(this.chkProdutoFonteItalico);
            this.groupBox7.Location = new System.Drawing.Point(193, 14);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(221, 126);
            this.groupBox7.TabIndex = 1;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Fonte";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Família:";
            // 
            // cmbFonteFamiliaProduto
            // 
            this.cmbFonteFamiliaProduto.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteFamiliaProduto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteFamiliaProduto.FormattingEnabled = true;
            this.cmbFonteFamiliaProduto.Location = new System.Drawing.Point(74, 15);
            this.cmbFonteFamiliaProduto.Name = "cmbFonteFamiliaProduto";
            this.cmbFonteFamiliaProduto.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteFamiliaProduto.TabIndex = 1;
            // 
            // chkProdutoFonteSublinhado
            // 
            this.chkProdutoFonteSublinhado.AutoSize = true;
            this.chkProdutoFonteSublinhado.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkProdutoFonteSublinhado.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkProdutoFonteSublinhado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.chkProdutoFonteSublinhado.Location = new System.Drawing.Point(87, 72);
            this.chkProdutoFonteSublinhado.Name = "chkProdutoFonteSublinhado";
            this.chkProdutoFonteSublinhado.Size = new System.Drawing.Size(77, 17);
            this.chkProdutoFonteSublinhado.TabIndex = 5;
            this.chkProdutoFonteSublinhado.Text = "Sublinhado";
            this.chkProdutoFonteSublinhado.UseVisualStyleBackColor = true;
            this.chkProdutoFonteSublinhado.Visible = false;
            // 
            // cmbFonteTamanhoProduto
            // 
            this.cmbFonteTamanhoProduto.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteTamanhoProduto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteTamanhoProduto.FormattingEnabled = true;
            this.cmbFonteTamanhoProduto.Location = new System.Drawing.Point(74, 43);
            this.cmbFonteTamanhoProduto.Name = "cmbFonteTamanhoProduto";
            this.cmbFonteTamanhoProduto.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteTamanhoProduto.TabIndex = 3;
            // 
            // chkProdutoFonteNegrito
            // 
            this.chkProdutoFonteNegrito.AutoSize = true;
            this.chkProdutoFonteNegrito.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkProdutoFonteNegrito.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkProdutoFonteNegrito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.chkProdutoFonteNegrito.Location = new System.Drawing.Point(16, 75);
            this.chkProdutoFonteNegrito.Name = "chkProdutoFonteNegrito";
            this.chkProdutoFonteNegrito.Size = new System.Drawing.Size(33, 17);
            this.chkProdutoFonteNegrito.TabIndex = 4;
            this.chkProdutoFonteNegrito.Text = "N";
            this.chkProdutoFonteNegrito.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Tamanho:";
            // 
            // chkProdutoFonteItalico
            // 
            this.chkProdutoFonteItalico.AutoSize = true;
            this.chkProdutoFonteItalico.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkProdutoFonteItalico.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkProdutoFonteItalico.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.chkProdutoFonteItalico.Location = new System.Drawing.Point(16, 98);
            this.chkProdutoFonteItalico.Name = "chkProdutoFonteItalico";
            this.chkProdutoFonteItalico.Size = new System.Drawing.Size(52, 17);
            this.chkProdutoFonteItalico.TabIndex = 6;
            this.chkProdutoFonteItalico.Text = "Itálico";
            this.chkProdutoFonteItalico.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.pnlProdutoSeparatorBottomColor);
            this.groupBox6.Controls.Add(this.label24);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoSepCorBottom);
            this.groupBox6.Controls.Add(this.pnlProdutoSeparatorTopColor);
            this.groupBox6.Controls.Add(this.label25);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoSepCorTop);
            this.groupBox6.Controls.Add(this.pnlProdutoBgBottomColor);
            this.groupBox6.Controls.Add(this.label20);
            this.groupBox6.Controls.Add(this.pnlProdutoPromoTopColor);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoBgCorBottom);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoPromoTextoCorTop);
            this.groupBox6.Controls.Add(this.pnlProdutoBgTopColor);
            this.groupBox6.Controls.Add(this.label21);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoBgCorTop);
            this.groupBox6.Controls.Add(this.pnlProdutoPromoBottomColor);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoPromoTextoCorBottom);
            this.groupBox6.Controls.Add(this.pnlProdutoComumTopColor);
            this.groupBox6.Controls.Add(this.label17);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoTextoCorTop);
            this.groupBox6.Controls.Add(this.pnlProdutoComumBottomColor);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.bntEscolherProdutoTextoCorBottom);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Location = new System.Drawing.Point(8, 14);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(179, 219);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Cor";
            // 
            // pnlProdutoSeparatorBottomColor
            // 
            this.pnlProdutoSeparatorBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoSeparatorBottomColor.Location = new System.Drawing.Point(138, 193);
            this.pnlProdutoSeparatorBottomColor.Name = "pnlProdutoSeparatorBottomColor";
            this.pnlProdutoSeparatorBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoSeparatorBottomColor.TabIndex = 23;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(6, 199);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(83, 13);
            this.label24.TabIndex = 21;
            this.label24.Text = "Separ. (Bottom):";
            // 
            // bntEscolherProdutoSepCorBottom
            // 
            this.bntEscolherProdutoSepCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoSepCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoSepCorBottom.Location = new System.Drawing.Point(106, 191);
            this.bntEscolherProdutoSepCorBottom.Name = "bntEscolherProdutoSepCorBottom";
            this.bntEscolherProdutoSepCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoSepCorBottom.TabIndex = 22;
            this.bntEscolherProdutoSepCorBottom.Text = "...";
            this.bntEscolherProdutoSepCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoSepCorBottom.Click += new System.EventHandler(this.bntEscolherProdutoSepCorBottom_Click);
            // 
            // pnlProdutoSeparatorTopColor
            // 
            this.pnlProdutoSeparatorTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoSeparatorTopColor.Location = new System.Drawing.Point(138, 168);
            this.pnlProdutoSeparatorTopColor.Name = "pnlProdutoSeparatorTopColor";
            this.pnlProdutoSeparatorTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoSeparatorTopColor.TabIndex = 20;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 174);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(69, 13);
            this.label25.TabIndex = 18;
            this.label25.Text = "Separ. (Top):";
            // 
            // bntEscolherProdutoSepCorTop
            // 
            this.bntEscolherProdutoSepCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoSepCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoSepCorTop.Location = new System.Drawing.Point(106, 166);
            this.bntEscolherProdutoSepCorTop.Name = "bntEscolherProdutoSepCorTop";
            this.bntEscolherProdutoSepCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoSepCorTop.TabIndex = 19;
            this.bntEscolherProdutoSepCorTop.Text = "...";
            this.bntEscolherProdutoSepCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoSepCorTop.Click += new System.EventHandler(this.bntEscolherProdutoSepCorTop_Click);
            // 
            // pnlProdutoBgBottomColor
            // 
            this.pnlProdutoBgBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoBgBottomColor.Location = new System.Drawing.Point(138, 143);
            this.pnlProdutoBgBottomColor.Name = "pnlProdutoBgBottomColor";
            this.pnlProdutoBgBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoBgBottomColor.TabIndex = 17;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(6, 150);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(82, 13);
            this.label20.TabIndex = 15;
            this.label20.Text = "Fundo (Bottom):";
            // 
            // pnlProdutoPromoTopColor
            // 
            this.pnlProdutoPromoTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoPromoTopColor.Location = new System.Drawing.Point(138, 65);
            this.pnlProdutoPromoTopColor.Name = "pnlProdutoPromoTopColor";
            this.pnlProdutoPromoTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoPromoTopColor.TabIndex = 8;
            // 
            // bntEscolherProdutoBgCorBottom
            // 
            this.bntEscolherProdutoBgCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoBgCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoBgCorBottom.Location = new System.Drawing.Point(106, 141);
            this.bntEscolherProdutoBgCorBottom.Name = "bntEscolherProdutoBgCorBottom";
            this.bntEscolherProdutoBgCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoBgCorBottom.TabIndex = 16;
            this.bntEscolherProdutoBgCorBottom.Text = "...";
            this.bntEscolherProdutoBgCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoBgCorBottom.Click += new System.EventHandler(this.bntEscolherProdutoBgCorBottom_Click);
            // 
            // bntEscolherProdutoPromoTextoCorTop
            // 
            this.bntEscolherProdutoPromoTextoCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoPromoTextoCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoPromoTextoCorTop.Location = new System.Drawing.Point(106, 63);
            this.bntEscolherProdutoPromoTextoCorTop.Name = "bntEscolherProdutoPromoTextoCorTop";
            this.bntEscolherProdutoPromoTextoCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoPromoTextoCorTop.TabIndex = 7;
            this.bntEscolherProdutoPromoTextoCorTop.Text = "...";
            this.bntEscolherProdutoPromoTextoCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoPromoTextoCorTop.Click += new System.EventHandler(this.bntEscolherProdutoPromoTextoCorTop_Click);
            // 
            // pnlProdutoBgTopColor
            // 
            this.pnlProdutoBgTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoBgTopColor.Location = new System.Drawing.Point(138, 117);
            this.pnlProdutoBgTopColor.Name = "pnlProdutoBgTopColor";
            this.pnlProdutoBgTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoBgTopColor.TabIndex = 14;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 124);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(68, 13);
            this.label21.TabIndex = 12;
            this.label21.Text = "Fundo (Top):";
            // 
            // bntEscolherProdutoBgCorTop
            // 
            this.bntEscolherProdutoBgCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoBgCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoBgCorTop.Location = new System.Drawing.Point(106, 115);
            this.bntEscolherProdutoBgCorTop.Name = "bntEscolherProdutoBgCorTop";
            this.bntEscolherProdutoBgCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoBgCorTop.TabIndex = 13;
            this.bntEscolherProdutoBgCorTop.Text = "...";
            this.bntEscolherProdutoBgCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoBgCorTop.Click += new System.EventHandler(this.bntEscolherProdutoBgCorTop_Click);
            // 
            // pnlProdutoPromoBottomColor
            // 
            this.pnlProdutoPromoBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoPromoBottomColor.Location = new System.Drawing.Point(138, 91);
            this.pnlProdutoPromoBottomColor.Name = "pnlProdutoPromoBottomColor";
            this.pnlProdutoPromoBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoPromoBottomColor.TabIndex = 11;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 97);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(85, 13);
            this.label16.TabIndex = 9;
            this.label16.Text = "Promo. (Bottom):";
            // 
            // bntEscolherProdutoPromoTextoCorBottom
            // 
            this.bntEscolherProdutoPromoTextoCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoPromoTextoCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoPromoTextoCorBottom.Location = new System.Drawing.Point(106, 89);
            this.bntEscolherProdutoPromoTextoCorBottom.Name = "bntEscolherProdutoPromoTextoCorBottom";
            this.bntEscolherProdutoPromoTextoCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoPromoTextoCorBottom.TabIndex = 10;
            this.bntEscolherProdutoPromoTextoCorBottom.Text = "...";
            this.bntEscolherProdutoPromoTextoCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoPromoTextoCorBottom.Click += new System.EventHandler(this.bntEscolherProdutoPromoTextoCorBottom_Click);
            // 
            // pnlProdutoComumTopColor
            // 
            this.pnlProdutoComumTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoComumTopColor.Location = new System.Drawing.Point(138, 14);
            this.pnlProdutoComumTopColor.Name = "pnlProdutoComumTopColor";
            this.pnlProdutoComumTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoComumTopColor.TabIndex = 2;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 70);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(71, 13);
            this.label17.TabIndex = 6;
            this.label17.Text = "Promo. (Top):";
            // 
            // bntEscolherProdutoTextoCorTop
            // 
            this.bntEscolherProdutoTextoCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoTextoCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoTextoCorTop.Location = new System.Drawing.Point(106, 12);
            this.bntEscolherProdutoTextoCorTop.Name = "bntEscolherProdutoTextoCorTop";
            this.bntEscolherProdutoTextoCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoTextoCorTop.TabIndex = 1;
            this.bntEscolherProdutoTextoCorTop.Text = "...";
            this.bntEscolherProdutoTextoCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoTextoCorTop.Click += new System.EventHandler(this.bntEscolherProdutoTextoCorTop_Click);
            // 
            // pnlProdutoComumBottomColor
            // 
            this.pnlProdutoComumBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProdutoComumBottomColor.Location = new System.Drawing.Point(138, 39);
            this.pnlProdutoComumBottomColor.Name = "pnlProdutoComumBottomColor";
            this.pnlProdutoComumBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlProdutoComumBottomColor.TabIndex = 5;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 45);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(87, 13);
            this.label18.TabIndex = 3;
            this.label18.Text = "Comum (Bottom):";
            // 
            // bntEscolherProdutoTextoCorBottom
            // 
            this.bntEscolherProdutoTextoCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherProdutoTextoCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherProdutoTextoCorBottom.Location = new System.Drawing.Point(106, 37);
            this.bntEscolherProdutoTextoCorBottom.Name = "bntEscolherProdutoTextoCorBottom";
            this.bntEscolherProdutoTextoCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherProdutoTextoCorBottom.TabIndex = 4;
            this.bntEscolherProdutoTextoCorBottom.Text = "...";
            this.bntEscolherProdutoTextoCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherProdutoTextoCorBottom.Click += new System.EventHandler(this.bntEscolherProdutoTextoCorBottom_Click);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(6, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(73, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Comum (Top):";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Controls.Add(this.panel7);
            this.groupBox5.Controls.Add(this.label15);
            this.groupBox5.Controls.Add(this.cmbQtdeColunas);
            this.groupBox5.Controls.Add(this.panel8);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.cmbQtdeLinhas);
            this.groupBox5.Location = new System.Drawing.Point(420, 14);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(222, 126);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Layout";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(12, 23);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(118, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "Alinhamento Horizontal:";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.pctProdutoAlinhamentoVerticalBottom);
            this.panel7.Controls.Add(this.pctProdutoAlinhamentoVerticalCentro);
            this.panel7.Controls.Add(this.pctProdutoAlinhamentoVerticalTop);
            this.panel7.Location = new System.Drawing.Point(15, 89);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(103, 24);
            this.panel7.TabIndex = 5;
            // 
            // pctProdutoAlinhamentoVerticalBottom
            // 
            this.pctProdutoAlinhamentoVerticalBottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctProdutoAlinhamentoVerticalBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoVerticalBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoVerticalBottom.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoVerticalBottom.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_bottom2;
            this.pctProdutoAlinhamentoVerticalBottom.Location = new System.Drawing.Point(58, 0);
            this.pctProdutoAlinhamentoVerticalBottom.Name = "pctProdutoAlinhamentoVerticalBottom";
            this.pctProdutoAlinhamentoVerticalBottom.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoVerticalBottom.TabIndex = 18;
            this.pctProdutoAlinhamentoVerticalBottom.TabStop = false;
            this.pctProdutoAlinhamentoVerticalBottom.Click += new System.EventHandler(this.pctProdutoAlinhamentoVerticalBottom_Click);
            this.pctProdutoAlinhamentoVerticalBottom.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoVerticalBottom_MouseLeave);
            this.pctProdutoAlinhamentoVerticalBottom.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoVerticalBottom_MouseHover);
            // 
            // pctProdutoAlinhamentoVerticalCentro
            // 
            this.pctProdutoAlinhamentoVerticalCentro.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctProdutoAlinhamentoVerticalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoVerticalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoVerticalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoVerticalCentro.Image = ((System.Drawing.Image)(resources.GetObject("pctProdutoAlinhamentoVerticalCentro.Image")));
            this.pctProdutoAlinhamentoVerticalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctProdutoAlinhamentoVerticalCentro.Name = "pctProdutoAlinhamentoVerticalCentro";
            this.pctProdutoAlinhamentoVerticalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoVerticalCentro.TabIndex = 17;
            this.pctProdutoAlinhamentoVerticalCentro.TabStop = false;
            this.pctProdutoAlinhamentoVerticalCentro.Click += new System.EventHandler(this.pctProdutoAlinhamentoVerticalCentro_Click);
            this.pctProdutoAlinhamentoVerticalCentro.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoVerticalCentro_MouseLeave);
            this.pctProdutoAlinhamentoVerticalCentro.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoVerticalCentro_MouseHover);
            // 
            // pctProdutoAlinhamentoVerticalTop
            // 
            this.pctProdutoAlinhamentoVerticalTop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctProdutoAlinhamentoVerticalTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoVerticalTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoVerticalTop.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoVerticalTop.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_top2;
            this.pctProdutoAlinhamentoVerticalTop.Location = new System.Drawing.Point(0, 0);
            this.pctProdutoAlinhamentoVerticalTop.Name = "pctProdutoAlinhamentoVerticalTop";
            this.pctProdutoAlinhamentoVerticalTop.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoVerticalTop.TabIndex = 16;
            this.pctProdutoAlinhamentoVerticalTop.TabStop = false;
            this.pctProdutoAlinhamentoVerticalTop.Click += new System.EventHandler(this.pctProdutoAlinhamentoVerticalTop_Click);
            this.pctProdutoAlinhamentoVerticalTop.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoVerticalTop_MouseLeave);
            this.pctProdutoAlinhamentoVerticalTop.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoVerticalTop_MouseHover);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(12, 73);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(106, 13);
            this.label15.TabIndex = 4;
            this.label15.Text = "Alinhamento Vertical:";
            // 
            // cmbQtdeColunas
            // 
            this.cmbQtdeColunas.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbQtdeColunas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQtdeColunas.FormattingEnabled = true;
            this.cmbQtdeColunas.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cmbQtdeColunas.Location = new System.Drawing.Point(143, 92);
            this.cmbQtdeColunas.Name = "cmbQtdeColunas";
            this.cmbQtdeColunas.Size = new System.Drawing.Size(55, 21);
            this.cmbQtdeColunas.TabIndex = 7;
            this.cmbQtdeColunas.Visible = false;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.pctProdutoAlinhamentoHorizontalDireita);
            this.panel8.Controls.Add(this.pctProdutoAlinhamentoHorizontalCentro);
            this.panel8.Controls.Add(this.pctProdutoAlinhamentoHorizontalEsquerda);
            this.panel8.Location = new System.Drawing.Point(15, 40);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(103, 24);
            this.panel8.TabIndex = 1;
            // 
            // pctProdutoAlinhamentoHorizontalDireita
            // 
            this.pctProdutoAlinhamentoHorizontalDireita.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctProdutoAlinhamentoHorizontalDireita.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoHorizontalDireita.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoHorizontalDireita.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoHorizontalDireita.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_right2;
            this.pctProdutoAlinhamentoHorizontalDireita.Location = new System.Drawing.Point(58, 0);
            this.pctProdutoAlinhamentoHorizontalDireita.Name = "pctProdutoAlinhamentoHorizontalDireita";
            this.pctProdutoAlinhamentoHorizontalDireita.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoHorizontalDireita.TabIndex = 18;
            this.pctProdutoAlinhamentoHorizontalDireita.TabStop = false;
            this.pctProdutoAlinhamentoHorizontalDireita.Click += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalDireita_Click);
            this.pctProdutoAlinhamentoHorizontalDireita.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalDireita_MouseLeave);
            this.pctProdutoAlinhamentoHorizontalDireita.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalDireita_MouseHover);
            // 
            // pctProdutoAlinhamentoHorizontalCentro
            // 
            this.pctProdutoAlinhamentoHorizontalCentro.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctProdutoAlinhamentoHorizontalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoHorizontalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoHorizontalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoHorizontalCentro.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_center2;
            this.pctProdutoAlinhamentoHorizontalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctProdutoAlinhamentoHorizontalCentro.Name = "pctProdutoAlinhamentoHorizontalCentro";
            this.pctProdutoAlinhamentoHorizontalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoHorizontalCentro.TabIndex = 17;
            this.pctProdutoAlinhamentoHorizontalCentro.TabStop = false;
            this.pctProdutoAlinhamentoHorizontalCentro.Click += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalCentro_Click);
            this.pctProdutoAlinhamentoHorizontalCentro.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalCentro_MouseLeave);
            this.pctProdutoAlinhamentoHorizontalCentro.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalCentro_MouseHover);
            // 
            // pctProdutoAlinhamentoHorizontalEsquerda
            // 
            this.pctProdutoAlinhamentoHorizontalEsquerda.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctProdutoAlinhamentoHorizontalEsquerda.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctProdutoAlinhamentoHorizontalEsquerda.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctProdutoAlinhamentoHorizontalEsquerda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctProdutoAlinhamentoHorizontalEsquerda.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_left2;
            this.pctProdutoAlinhamentoHorizontalEsquerda.Location = new System.Drawing.Point(0, 0);
            this.pctProdutoAlinhamentoHorizontalEsquerda.Name = "pctProdutoAlinhamentoHorizontalEsquerda";
            this.pctProdutoAlinhamentoHorizontalEsquerda.Size = new System.Drawing.Size(29, 24);
            this.pctProdutoAlinhamentoHorizontalEsquerda.TabIndex = 16;
            this.pctProdutoAlinhamentoHorizontalEsquerda.TabStop = false;
            this.pctProdutoAlinhamentoHorizontalEsquerda.Click += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalEsquerda_Click);
            this.pctProdutoAlinhamentoHorizontalEsquerda.MouseLeave += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalEsquerda_MouseLeave);
            this.pctProdutoAlinhamentoHorizontalEsquerda.MouseHover += new System.EventHandler(this.pctProdutoAlinhamentoHorizontalEsquerda_MouseHover);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(140, 73);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Colunas:";
            this.label2.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(140, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Linhas:";
            // 
            // cmbQtdeLinhas
            // 
            this.cmbQtdeLinhas.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbQtdeLinhas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQtdeLinhas.FormattingEnabled = true;
            this.cmbQtdeLinhas.Items.AddRange(new object[] {
            "12",
            "13",
            "14",
            "15",
            "16",
            "17"});
            this.cmbQtdeLinhas.Location = new System.Drawing.Point(143, 41);
            this.cmbQtdeLinhas.Name = "cmbQtdeLinhas";
            this.cmbQtdeLinhas.Size = new System.Drawing.Size(55, 21);
            this.cmbQtdeLinhas.TabIndex = 3;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkCabecalhoMostraSeparador);
            this.groupBox1.Controls.Add(this.groupbox29);
            this.groupBox1.Controls.Add(this.groupBox4);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Location = new System.Drawing.Point(13, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(702, 192);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cabeçalho";
            // 
            // chkCabecalhoMostraSeparador
            // 
            this.chkCabecalhoMostraSeparador.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkCabecalhoMostraSeparador.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkCabecalhoMostraSeparador.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.chkCabecalhoMostraSeparador.Location = new System.Drawing.Point(193, 148);
            this.chkCabecalhoMostraSeparador.Name = "chkCabecalhoMostraSeparador";
            this.chkCabecalhoMostraSeparador.Size = new System.Drawing.Size(111, 38);
            this.chkCabecalhoMostraSeparador.TabIndex = 2;
            this.chkCabecalhoMostraSeparador.Text = "Mostrar separador de colunas";
            this.chkCabecalhoMostraSeparador.UseVisualStyleBackColor = true;
            // 
            // groupbox29
            // 
            this.groupbox29.Controls.Add(this.pnlCabecalhoSeparatorBottomColor);
            this.groupbox29.Controls.Add(this.label22);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoSepCorBottom);
            this.groupbox29.Controls.Add(this.pnlCabecalhoSeparatorTopColor);
            this.groupbox29.Controls.Add(this.label23);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoSepCorTop);
            this.groupbox29.Controls.Add(this.pnlCabecalhoBgBottomColor);
            this.groupbox29.Controls.Add(this.label12);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoBgCorBottom);
            this.groupbox29.Controls.Add(this.pnlCabecalhoBgTopColor);
            this.groupbox29.Controls.Add(this.label13);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoBgCorTop);
            this.groupbox29.Controls.Add(this.pnlCabecalhoTextoBottomColor);
            this.groupbox29.Controls.Add(this.label11);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoTextoCorBottom);
            this.groupbox29.Controls.Add(this.pnlCabecalhoTextoTopColor);
            this.groupbox29.Controls.Add(this.label10);
            this.groupbox29.Controls.Add(this.bntEscolherCabecalhoTextoCorTop);
            this.groupbox29.Location = new System.Drawing.Point(8, 16);
            this.groupbox29.Name = "groupbox29";
            this.groupbox29.Size = new System.Drawing.Size(179, 170);
            this.groupbox29.TabIndex = 0;
            this.groupbox29.TabStop = false;
            this.groupbox29.Text = "Cor";
            // 
            // pnlCabecalhoSeparatorBottomColor
            // 
            this.pnlCabecalhoSeparatorBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoSeparatorBottomColor.Location = new System.Drawing.Point(138, 142);
            this.pnlCabecalhoSeparatorBottomColor.Name = "pnlCabecalhoSeparatorBottomColor";
            this.pnlCabecalhoSeparatorBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoSeparatorBottomColor.TabIndex = 17;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 148);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(83, 13);
            this.label22.TabIndex = 15;
            this.label22.Text = "Separ. (Bottom):";
            // 
            // bntEscolherCabecalhoSepCorBottom
            // 
            this.bntEscolherCabecalhoSepCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoSepCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoSepCorBottom.Location = new System.Drawing.Point(106, 140);
            this.bntEscolherCabecalhoSepCorBottom.Name = "bntEscolherCabecalhoSepCorBottom";
            this.bntEscolherCabecalhoSepCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoSepCorBottom.TabIndex = 16;
            this.bntEscolherCabecalhoSepCorBottom.Text = "...";
            this.bntEscolherCabecalhoSepCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoSepCorBottom.Click += new System.EventHandler(this.bntEscolherCabecalhoSepCorBottom_Click);
            // 
            // pnlCabecalhoSeparatorTopColor
            // 
            this.pnlCabecalhoSeparatorTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoSeparatorTopColor.Location = new System.Drawing.Point(138, 117);
            this.pnlCabecalhoSeparatorTopColor.Name = "pnlCabecalhoSeparatorTopColor";
            this.pnlCabecalhoSeparatorTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoSeparatorTopColor.TabIndex = 14;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 123);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(69, 13);
            this.label23.TabIndex = 12;
            this.label23.Text = "Separ. (Top):";
            // 
            // bntEscolherCabecalhoSepCorTop
            // 
            this.bntEscolherCabecalhoSepCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoSepCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoSepCorTop.Location = new System.Drawing.Point(106, 115);
            this.bntEscolherCabecalhoSepCorTop.Name = "bntEscolherCabecalhoSepCorTop";
            this.bntEscolherCabecalhoSepCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoSepCorTop.TabIndex = 13;
            this.bntEscolherCabecalhoSepCorTop.Text = "...";
            this.bntEscolherCabecalhoSepCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoSepCorTop.Click += new System.EventHandler(this.bntEscolherCabecalhoSepCorTop_Click);
            // 
            // pnlCabecalhoBgBottomColor
            // 
            this.pnlCabecalhoBgBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoBgBottomColor.Location = new System.Drawing.Point(138, 90);
            this.pnlCabecalhoBgBottomColor.Name = "pnlCabecalhoBgBottomColor";
            this.pnlCabecalhoBgBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoBgBottomColor.TabIndex = 11;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 96);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(82, 13);
            this.label12.TabIndex = 9;
            this.label12.Text = "Fundo (Bottom):";
            // 
            // bntEscolherCabecalhoBgCorBottom
            // 
            this.bntEscolherCabecalhoBgCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoBgCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoBgCorBottom.Location = new System.Drawing.Point(106, 88);
            this.bntEscolherCabecalhoBgCorBottom.Name = "bntEscolherCabecalhoBgCorBottom";
            this.bntEscolherCabecalhoBgCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoBgCorBottom.TabIndex = 10;
            this.bntEscolherCabecalhoBgCorBottom.Text = "...";
            this.bntEscolherCabecalhoBgCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoBgCorBottom.Click += new System.EventHandler(this.bntEscolherCabecalhoBgCorBottom_Click);
            // 
            // pnlCabecalhoBgTopColor
            // 
            this.pnlCabecalhoBgTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoBgTopColor.Location = new System.Drawing.Point(138, 65);
            this.pnlCabecalhoBgTopColor.Name = "pnlCabecalhoBgTopColor";
            this.pnlCabecalhoBgTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoBgTopColor.TabIndex = 8;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 71);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(68, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "Fundo (Top):";
            // 
            // bntEscolherCabecalhoBgCorTop
            // 
            this.bntEscolherCabecalhoBgCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoBgCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoBgCorTop.Location = new System.Drawing.Point(106, 63);
            this.bntEscolherCabecalhoBgCorTop.Name = "bntEscolherCabecalhoBgCorTop";
            this.bntEscolherCabecalhoBgCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoBgCorTop.TabIndex = 7;
            this.bntEscolherCabecalhoBgCorTop.Text = "...";
            this.bntEscolherCabecalhoBgCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoBgCorTop.Click += new System.EventHandler(this.bntEscolherCabecalhoBgCorTop_Click);
            // 
            // pnlCabecalhoTextoBottomColor
            // 
            this.pnlCabecalhoTextoBottomColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoTextoBottomColor.Location = new System.Drawing.Point(138, 40);
            this.pnlCabecalhoTextoBottomColor.Name = "pnlCabecalhoTextoBottomColor";
            this.pnlCabecalhoTextoBottomColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoTextoBottomColor.TabIndex = 5;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 46);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(79, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Texto (Bottom):";
            // 
            // bntEscolherCabecalhoTextoCorBottom
            // 
            this.bntEscolherCabecalhoTextoCorBottom.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoTextoCorBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoTextoCorBottom.Location = new System.Drawing.Point(106, 38);
            this.bntEscolherCabecalhoTextoCorBottom.Name = "bntEscolherCabecalhoTextoCorBottom";
            this.bntEscolherCabecalhoTextoCorBottom.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoTextoCorBottom.TabIndex = 4;
            this.bntEscolherCabecalhoTextoCorBottom.Text = "...";
            this.bntEscolherCabecalhoTextoCorBottom.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoTextoCorBottom.Click += new System.EventHandler(this.bntEscolherCabecalhoTextoCorBottom_Click);
            // 
            // pnlCabecalhoTextoTopColor
            // 
            this.pnlCabecalhoTextoTopColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCabecalhoTextoTopColor.Location = new System.Drawing.Point(138, 15);
            this.pnlCabecalhoTextoTopColor.Name = "pnlCabecalhoTextoTopColor";
            this.pnlCabecalhoTextoTopColor.Size = new System.Drawing.Size(23, 21);
            this.pnlCabecalhoTextoTopColor.TabIndex = 2;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "Texto (Top):";
            // 
            // bntEscolherCabecalhoTextoCorTop
            // 
            this.bntEscolherCabecalhoTextoCorTop.BackColor = System.Drawing.SystemColors.Control;
            this.bntEscolherCabecalhoTextoCorTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bntEscolherCabecalhoTextoCorTop.Location = new System.Drawing.Point(106, 13);
            this.bntEscolherCabecalhoTextoCorTop.Name = "bntEscolherCabecalhoTextoCorTop";
            this.bntEscolherCabecalhoTextoCorTop.Size = new System.Drawing.Size(26, 23);
            this.bntEscolherCabecalhoTextoCorTop.TabIndex = 1;
            this.bntEscolherCabecalhoTextoCorTop.Text = "...";
            this.bntEscolherCabecalhoTextoCorTop.UseVisualStyleBackColor = false;
            this.bntEscolherCabecalhoTextoCorTop.Click += new System.EventHandler(this.bntEscolherCabecalhoTextoCorTop_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.panel2);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.panel1);
            this.groupBox4.Location = new System.Drawing.Point(420, 15);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(222, 125);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Layout";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 23);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Alinhamento Horizontal:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pctCabecalhoAlinhamentoVerticalBottom);
            this.panel2.Controls.Add(this.pctCabecalhoAlinhamentoVerticalCentro);
            this.panel2.Controls.Add(this.pctCabecalhoAlinhamentoVerticalTop);
            this.panel2.Location = new System.Drawing.Point(15, 89);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(103, 24);
            this.panel2.TabIndex = 3;
            // 
            // pctCabecalhoAlinhamentoVerticalBottom
            // 
            this.pctCabecalhoAlinhamentoVerticalBottom.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctCabecalhoAlinhamentoVerticalBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoVerticalBottom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoVerticalBottom.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoVerticalBottom.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_bottom2;
            this.pctCabecalhoAlinhamentoVerticalBottom.Location = new System.Drawing.Point(58, 0);
            this.pctCabecalhoAlinhamentoVerticalBottom.Name = "pctCabecalhoAlinhamentoVerticalBottom";
            this.pctCabecalhoAlinhamentoVerticalBottom.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoVerticalBottom.TabIndex = 18;
            this.pctCabecalhoAlinhamentoVerticalBottom.TabStop = false;
            this.pctCabecalhoAlinhamentoVerticalBottom.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalBottom_Click);
            this.pctCabecalhoAlinhamentoVerticalBottom.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalBottom_MouseLeave);
            this.pctCabecalhoAlinhamentoVerticalBottom.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalBottom_MouseHover);
            // 
            // pctCabecalhoAlinhamentoVerticalCentro
            // 
            this.pctCabecalhoAlinhamentoVerticalCentro.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctCabecalhoAlinhamentoVerticalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoVerticalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoVerticalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoVerticalCentro.Image = ((System.Drawing.Image)(resources.GetObject("pctCabecalhoAlinhamentoVerticalCentro.Image")));
            this.pctCabecalhoAlinhamentoVerticalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctCabecalhoAlinhamentoVerticalCentro.Name = "pctCabecalhoAlinhamentoVerticalCentro";
            this.pctCabecalhoAlinhamentoVerticalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoVerticalCentro.TabIndex = 17;
            this.pctCabecalhoAlinhamentoVerticalCentro.TabStop = false;
            this.pctCabecalhoAlinhamentoVerticalCentro.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalCentro_Click);
            this.pctCabecalhoAlinhamentoVerticalCentro.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalCentro_MouseLeave);
            this.pctCabecalhoAlinhamentoVerticalCentro.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalCentro_MouseHover);
            // 
            // pctCabecalhoAlinhamentoVerticalTop
            // 
            this.pctCabecalhoAlinhamentoVerticalTop.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctCabecalhoAlinhamentoVerticalTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoVerticalTop.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoVerticalTop.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoVerticalTop.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_vertical_top2;
            this.pctCabecalhoAlinhamentoVerticalTop.Location = new System.Drawing.Point(0, 0);
            this.pctCabecalhoAlinhamentoVerticalTop.Name = "pctCabecalhoAlinhamentoVerticalTop";
            this.pctCabecalhoAlinhamentoVerticalTop.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoVerticalTop.TabIndex = 16;
            this.pctCabecalhoAlinhamentoVerticalTop.TabStop = false;
            this.pctCabecalhoAlinhamentoVerticalTop.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalTop_Click);
            this.pctCabecalhoAlinhamentoVerticalTop.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalTop_MouseLeave);
            this.pctCabecalhoAlinhamentoVerticalTop.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoVerticalTop_MouseHover);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(106, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Alinhamento Vertical:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pctCabecalhoAlinhamentoHorizontalDireita);
            this.panel1.Controls.Add(this.pctCabecalhoAlinhamentoHorizontalCentro);
            this.panel1.Controls.Add(this.pctCabecalhoAlinhamentoHorizontalEsquerda);
            this.panel1.Location = new System.Drawing.Point(15, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(103, 24);
            this.panel1.TabIndex = 1;
            // 
            // pctCabecalhoAlinhamentoHorizontalDireita
            // 
            this.pctCabecalhoAlinhamentoHorizontalDireita.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctCabecalhoAlinhamentoHorizontalDireita.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoHorizontalDireita.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoHorizontalDireita.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoHorizontalDireita.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_right2;
            this.pctCabecalhoAlinhamentoHorizontalDireita.Location = new System.Drawing.Point(58, 0);
            this.pctCabecalhoAlinhamentoHorizontalDireita.Name = "pctCabecalhoAlinhamentoHorizontalDireita";
            this.pctCabecalhoAlinhamentoHorizontalDireita.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoHorizontalDireita.TabIndex = 18;
            this.pctCabecalhoAlinhamentoHorizontalDireita.TabStop = false;
            this.pctCabecalhoAlinhamentoHorizontalDireita.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalDireita_Click);
            this.pctCabecalhoAlinhamentoHorizontalDireita.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalDireita_MouseLeave);
            this.pctCabecalhoAlinhamentoHorizontalDireita.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalDireita_MouseHover);
            // 
            // pctCabecalhoAlinhamentoHorizontalCentro
            // 
            this.pctCabecalhoAlinhamentoHorizontalCentro.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.pctCabecalhoAlinhamentoHorizontalCentro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoHorizontalCentro.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoHorizontalCentro.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoHorizontalCentro.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_center2;
            this.pctCabecalhoAlinhamentoHorizontalCentro.Location = new System.Drawing.Point(29, 0);
            this.pctCabecalhoAlinhamentoHorizontalCentro.Name = "pctCabecalhoAlinhamentoHorizontalCentro";
            this.pctCabecalhoAlinhamentoHorizontalCentro.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoHorizontalCentro.TabIndex = 17;
            this.pctCabecalhoAlinhamentoHorizontalCentro.TabStop = false;
            this.pctCabecalhoAlinhamentoHorizontalCentro.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalCentro_Click);
            this.pctCabecalhoAlinhamentoHorizontalCentro.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalCentro_MouseLeave);
            this.pctCabecalhoAlinhamentoHorizontalCentro.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalCentro_MouseHover);
            // 
            // pctCabecalhoAlinhamentoHorizontalEsquerda
            // 
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Image = global::Draberix.Solus.MidiaIndoor.Properties.Resources.layout_aligment_horizontal_left2;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Location = new System.Drawing.Point(0, 0);
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Name = "pctCabecalhoAlinhamentoHorizontalEsquerda";
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Size = new System.Drawing.Size(29, 24);
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.TabIndex = 16;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.TabStop = false;
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.Click += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalEsquerda_Click);
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.MouseLeave += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalEsquerda_MouseLeave);
            this.pctCabecalhoAlinhamentoHorizontalEsquerda.MouseHover += new System.EventHandler(this.pctCabecalhoAlinhamentoHorizontalEsquerda_MouseHover);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cmbFonteFamiliaCabecalho);
            this.groupBox3.Controls.Add(this.chkCabecalhoFonteSublinhado);
            this.groupBox3.Controls.Add(this.cmbFonteTamanhoCabecalho);
            this.groupBox3.Controls.Add(this.chkCabecalhoFonteNegrito);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.chkCabecalhoFonteItalico);
            this.groupBox3.Location = new System.Drawing.Point(193, 15);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(221, 127);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Fonte";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Família:";
            // 
            // cmbFonteFamiliaCabecalho
            // 
            this.cmbFonteFamiliaCabecalho.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteFamiliaCabecalho.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteFamiliaCabecalho.FormattingEnabled = true;
            this.cmbFonteFamiliaCabecalho.Location = new System.Drawing.Point(74, 15);
            this.cmbFonteFamiliaCabecalho.Name = "cmbFonteFamiliaCabecalho";
            this.cmbFonteFamiliaCabecalho.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteFamiliaCabecalho.TabIndex = 1;
            // 
            // chkCabecalhoFonteSublinhado
            // 
            this.chkCabecalhoFonteSublinhado.AutoSize = true;
            this.chkCabecalhoFonteSublinhado.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkCabecalhoFonteSublinhado.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkCabecalhoFonteSublinhado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            this.chkCabecalhoFonteSublinhado.Location = new System.Drawing.Point(87, 72);
            this.chkCabecalhoFonteSublinhado.Name = "chkCabecalhoFonteSublinhado";
            this.chkCabecalhoFonteSublinhado.Size = new System.Drawing.Size(77, 17);
            this.chkCabecalhoFonteSublinhado.TabIndex = 5;
            this.chkCabecalhoFonteSublinhado.Text = "Sublinhado";
            this.chkCabecalhoFonteSublinhado.UseVisualStyleBackColor = true;
            this.chkCabecalhoFonteSublinhado.Visible = false;
            // 
            // cmbFonteTamanhoCabecalho
            // 
            this.cmbFonteTamanhoCabecalho.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFonteTamanhoCabecalho.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFonteTamanhoCabecalho.FormattingEnabled = true;
            this.cmbFonteTamanhoCabecalho.Location = new System.Drawing.Point(74, 43);
            this.cmbFonteTamanhoCabecalho.Name = "cmbFonteTamanhoCabecalho";
            this.cmbFonteTamanhoCabecalho.Size = new System.Drawing.Size(138, 21);
            this.cmbFonteTamanhoCabecalho.TabIndex = 3;
            // 
            // chkCabecalhoFonteNegrito
            // 
            this.chkCabecalhoFonteNegrito.AutoSize = true;
            this.chkCabecalhoFonteNegrito.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkCabecalhoFonteNegrito.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkCabecalhoFonteNegrito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.chkCabecalhoFonteNegrito.Location = new System.Drawing.Point(16, 75);
            this.chkCabecalhoFonteNegrito.Name = "chkCabecalhoFonteNegrito";
            this.chkCabecalhoFonteNegrito.Size = new System.Drawing.Size(33, 17);
            this.chkCabecalhoFonteNegrito.TabIndex = 4;
            this.chkCabecalhoFonteNegrito.Text = "N";
            this.chkCabecalhoFonteNegrito.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 49);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "Tamanho:";
            // 
            // chkCabecalhoFonteItalico
            // 
            this.chkCabecalhoFonteItalico.AutoSize = true;
            this.chkCabecalhoFonteItalico.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chkCabecalhoFonteItalico.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.chkCabecalhoFonteItalico.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.chkCabecalhoFonteItalico.Location = new System.Drawing.Point(16, 98);
            this.chkCabecalhoFonteItalico.Name = "chkCabecalhoFonteItalico";
            this.chkCabecalhoFonteItalico.Size = new System.Drawing.Size(52, 17);
            this.chkCabecalhoFonteItalico.TabIndex = 6;
            this.chkCabecalhoFonteItalico.Text = "Itálico";
            this.chkCabecalhoFonteItalico.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label26.Location = new System.Drawing.Point(112, 93);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(55, 13);
            this.label26.TabIndex = 6;
            this.label26.Text = "(00:00:15)";
            // 
            // trvGrupos
            // 
            this.trvGrupos.CheckBoxes = true;
            this.trvGrupos.ContextMenuStrip = this.contextMenuStrip1;
            this.trvGrupos.Location = new System.Drawing.Point(453, 32);
            this.trvGrupos.Name = "trvGrupos";
            this.trvGrupos.Size = new System.Drawing.Size(262, 412);
            this.trvGrupos.TabIndex = 16;
            this.trvGrupos.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvGrupos_NodeMouseClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmnuiExpandir,
            this.tsmnuiRecolher,
            this.tsmnuiCheckAll,
            this.tsmnuiUnCheckAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(178, 92);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // tsmnuiExpandir
            // 
            this.tsmnuiExpandir.Name = "tsmnuiExpandir";
            this.tsmnuiExpandir.Size = new System.Drawing.Size(177, 22);
            this.tsmnuiExpandir.Text = "Expandir subitens";
            // 
            // tsmnuiRecolher
            // 
            this.tsmnuiRecolher.Name = "tsmnuiRecolher";
            this.tsmnuiRecolher.Size = new System.Drawing.Size(177, 22);
            this.tsmnuiRecolher.Text = "Recolher subitens";
            // 
            // tsmnuiCheckAll
            // 
            this.tsmnuiCheckAll.Name = "tsmnuiCheckAll";
            this.tsmnuiCheckAll.Size = new System.Drawing.Size(177, 22);
            this.tsmnuiCheckAll.Text = "Marcar subitens";
            // 
            // tsmnuiUnCheckAll
            // 
            this.tsmnuiUnCheckAll.Name = "tsmnuiUnCheckAll";
            this.tsmnuiUnCheckAll.Size = new System.Drawing.Size(177, 22);
            this.tsmnuiUnCheckAll.Text = "Desmarcar subitens";
            // 
            // btnMarcarTodos
            // 
            this.btnMarcarTodos.BackColor = System.Drawing.SystemColors.Control;
            this.btnMarcarTodos.Location = new System.Drawing.Point(575, 5);
            this.btnMarcarTodos.Name = "btnMarcarTodos";
            this.btnMarcarTodos.Size = new System.Drawing.Size(57, 23);
            this.btnMarcarTodos.TabIndex = 17;
            this.btnMarcarTodos.Text = "Marcar";
            this.btnMarcarTodos.UseVisualStyleBackColor = false;
            this.btnMarcarTodos.Click += new System.EventHandler(this.btnMarcarTodos_Click);
            // 
            // btnDesmarcarTodos
            // 
            this.btnDesmarcarTodos.BackColor = System.Drawing.SystemColors.Control;
            this.btnDesmarcarTodos.Location = new System.Drawing.Point(635, 5);
            this.btnDesmarcarTodos.Name = "btnDesmarcarTodos";
            this.btnDesmarcarTodos.Size = new System.Drawing.Size(68, 23);
            this.btnDesmarcarTodos.TabIndex = 18;
            this.btnDesmarcarTodos.Text = "Desmarcar";
            this.btnDesmarcarTodos.UseVisualStyleBackColor = false;
            this.btnDesmarcarTodos.Click += new System.EventHandler(this.btnDesmarcarTodos_Click);
            // 
            // frmCadTabelaPreco
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Name = "frmCadTabelaPreco";
            this.Text = "frmCadTabelaDigital";
            this.Controls.SetChildIndex(this.tcEdit, 0);
            this.Controls.SetChildIndex(this.btnCancelar, 0);
            this.Controls.SetChildIndex(this.btnConfirmar, 0);
            this.tbGeneral.ResumeLayout(false);
            this.tbGeneral.PerformLayout();
            this.tcEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdtpTempoPaginacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdvColuna)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoVerticalTop)).EndInit();
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalDireita)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctProdutoAlinhamentoHorizontalEsquerda)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupbox29.ResumeLayout(false);
            this.groupbox29.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoVerticalTop)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalDireita)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalCentro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCabecalhoAlinhamentoHorizontalEsquerda)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


    }

}
