/*
 * Edits one row of the cad_noticia table: a manual text, an RSS flag and address, an inactive
 * flag, four colours, font settings and a horizontal and vertical alignment. The constructor sets
 * the defaults (blue background, white text, the fallback font and size 16). The Load handler then
 * either prepares a new record or fills every control from the stored row, depending on
 * StatusForm. ToConfirm writes the same fields back through SqlAssistant and calls base.ToConfirm
 * only when the insert or update succeeds. Each colour is held twice, as a string array of R, G
 * and B and as a preview panel's BackColor, and the Set*Color helpers keep the two in step.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Models;
using Draberix.Controls;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadNoticia : mdlBaseEdit
    {
        /// <summary>
        /// Decimal R, G and B components kept as strings; ToConfirm joins each array with ';', so
        /// white is saved as "255;255;255", and Load replaces the arrays with the parts of the
        /// stored string.
        /// </summary>
        private string[] rgbTextoTopColor = new string[3];
        private string[] rgbTextoBottomColor = new string[3];
        private string[] rgbBgTopColor = new string[3];
        private string[] rgbBgBottomColor = new string[3];

        /// <summary>
        /// These defaults (Left, Center) match the designer, where the Esquerda and VerticalCentro
        /// picture boxes start in ControlDark, the colour that marks the selected option.
        /// </summary>
        private HorizontalAlignment halignHeader = HorizontalAlignment.Left;
        private VerticalAlign valignHeader = VerticalAlign.Center;

        /// <summary>
        /// Only the first 22 of the 30 slots are filled by CarregarCombosFonteTamanho; the
        /// remaining slots stay null and are skipped when the combo is filled and when sizes are
        /// looked up.
        /// </summary>
        private string[] fonteTamanhos = new string[30]; // Possui no maximo 30 tamanhos de combos

        /// <summary>
        /// InitializeComponent must run first because the Set*Color helpers and the combo loaders
        /// write into designer-created controls. Reading the stored row is left to the Load
        /// handler, which depends on StatusForm and ID.
        /// </summary>
        public frmCadNoticia()
        {
            InitializeComponent();

            this.Load += new EventHandler(frmCadNoticia_Load);

            SetBgBottomColor(System.Drawing.Color.Blue);
            SetBgTopColor(System.Drawing.Color.Blue);
            SetTextoBottomColor(System.Drawing.Color.White);
            SetTextoTopColor(System.Drawing.Color.White);

            CarregarCombosFonteFamilia();
            CarregarCombosFonteTamanho();
        }

        /// <summary>
        /// Only listed sizes are accepted; anything else falls back to "16". For example, a stored
        /// 15 or a missing value read as 0 both select "16". Setting Text on a DropDownList combo
        /// selects the item with that text.
        /// </summary>
        private void SelecionarValorComboFonteTamanho(int tamanho)
        {
            string strTamanho = tamanho.ToString();
            if (fonteTamanhos.Contains(strTamanho))
                cmbFonteTamanho.Text = strTamanho;
            else
                cmbFonteTamanho.Text = "16";
        }

        /// <summary>
        /// Matches an installed family by exact name. If none matches, the method calls itself once
        /// with "Tw Cen MT Condensed". The name check stops the recursion when that family is
        /// missing too, and the combo then keeps whatever it showed before.
        /// </summary>
        private void SelecionarValorComboFonteFamilia(string familyName)
        {
            var fonts = System.Drawing.FontFamily.Families;
            var curFont = fonts.FirstOrDefault(f => f.Name == familyName);
            if (curFont != null)
            {
                cmbFonteFamilia.Text = curFont.Name;
            }
            else if (familyName != "Tw Cen MT Condensed")
            {
                // Fonte padrão para apresentar
                SelecionarValorComboFonteFamilia("Tw Cen MT Condensed");
            }
        }

        /// <summary>
        /// Adds every installed family with a non-empty name, then tries to preselect the default
        /// family. With no families installed, the combo stays empty and nothing is selected.
        /// </summary>
        private void CarregarCombosFonteFamilia()
        {
            System.Drawing.FontFamily[] fontFamilies;

            // Get an array of the system's font families.
            fontFamilies = System.Drawing.FontFamily.Families;

            int count = fontFamilies.Length;

            // Check that the system has at least 1 font.
            if (count > 0)
            {
                string stringText;

                for (int i = 0; i < count; i++)
                {
                    stringText = fontFamilies[i].Name;

                    if (!String.IsNullOrEmpty(stringText))
                    {
                        cmbFonteFamilia.Items.Add(stringText);
                    }
                }

                string fontFamilyName = "Tw Cen MT Condensed";
                SelecionarValorComboFonteFamilia(fontFamilyName);
            }

        }

        /// <summary>
        /// iPos ends at 22; more than 30 entries would run past the array. The loop walks the whole
        /// array, so the null tail slots are left out of the combo.
        /// </summary>
        private void CarregarCombosFonteTamanho()
        {
            int iPos = 0;
            fonteTamanhos[iPos++] = "6";
            fonteTamanhos[iPos++] = "7";
            fonteTamanhos[iPos++] = "8";
            fonteTamanhos[iPos++] = "9";
            fonteTamanhos[iPos++] = "10";
            fonteTamanhos[iPos++] = "11";
            fonteTamanhos[iPos++] = "12";
            fonteTamanhos[iPos++] = "13";
            fonteTamanhos[iPos++] = "14";
            fonteTamanhos[iPos++] = "16";
            fonteTamanhos[iPos++] = "18";
            fonteTamanhos[iPos++] = "20";
            fonteTamanhos[iPos++] = "22";
            fonteTamanhos[iPos++] = "24";
            fonteTamanhos[iPos++] = "28";
            fonteTamanhos[iPos++] = "32";
            fonteTamanhos[iPos++] = "36";
            fonteTamanhos[iPos++] = "40";
            fonteTamanhos[iPos++] = "44";
            fonteTamanhos[iPos++] = "48";
            fonteTamanhos[iPos++] = "52";
            fonteTamanhos[iPos++] = "72";

            for (int i = 0; i < fonteTamanhos.Count(); i++)
            {
                if (!String.IsNullOrEmpty(fonteTamanhos[i]))
                    cmbFonteTamanho.Items.Add(fonteTamanhos[i]);
            }

            cmbFonteTamanho.Text = "16";
        }


        /// <summary>
        /// Each of the six alignment setters stores its value, darkens its own picture box and
        /// resets the other two boxes of the same group to ButtonFace. The MouseLeave handlers read
        /// the stored value so that the selected box stays dark.
        /// </summary>
        private void SetAlinhamentoHorizontalEsquerda()
        {
            halignHeader = HorizontalAlignment.Left;

            pctAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ControlDark;
            pctAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetAlinhamentoHorizontalCentro()
        {
            halignHeader = HorizontalAlignment.Center;

            pctAlinhamentoHorizontalCentro.BackColor = SystemColors.ControlDark;
            pctAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoHorizontalDireita.BackColor = SystemColors.ButtonFace;
        }

        private void SetAlinhamentoHorizontalDireita()
        {
            halignHeader = HorizontalAlignment.Right;

            pctAlinhamentoHorizontalDireita.BackColor = SystemColors.ControlDark;
            pctAlinhamentoHorizontalCentro.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoHorizontalEsquerda.BackColor = SystemColors.ButtonFace;
        }

        private void SetAlinhamentoVerticalTop()
        {
            valignHeader = VerticalAlign.Top;

            pctAlinhamentoVerticalTop.BackColor = SystemColors.ControlDark;
            pctAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetAlinhamentoVerticalCentro()
        {
            valignHeader = VerticalAlign.Center;

            pctAlinhamentoVerticalCentro.BackColor = SystemColors.ControlDark;
            pctAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoVerticalBottom.BackColor = SystemColors.ButtonFace;
        }

        private void SetAlinhamentoVerticalBottom()
        {
            valignHeader = VerticalAlign.Bottom;

            pctAlinhamentoVerticalBottom.BackColor = SystemColors.ControlDark;
            pctAlinhamentoVerticalCentro.BackColor = SystemColors.ButtonFace;
            pctAlinhamentoVerticalTop.BackColor = SystemColors.ButtonFace;
        }

        /// <summary>
        /// Builds an HTML hex string from the first three ';'-separated parts and converts it. For
        /// example, "0;128;255" becomes "#0080FF". A null or empty string yields White, and any
        /// parts after the third are ignored.
        /// </summary>
        private System.Drawing.Color GetColor(string rgb)
        {
            System.Drawing.Color color = System.Drawing.Color.White;

            string[] arrColor = new string[] { };
            if (!String.IsNullOrEmpty(rgb))
            {
                arrColor = rgb.Split(';');
                var arrColorHtml = "#" 
                    + ConvertValue.ToInt(arrColor[0]).ToString("X2")
                    + ConvertValue.ToInt(arrColor[1]).ToString("X2") 
                    + ConvertValue.ToInt(arrColor[2]).ToString("X2");
                color = System.Drawing.ColorTranslator.FromHtml(arrColorHtml);
            }
            return color;
        }

        /// <summary>
        /// Returns the parts of the stored "R;G;B" string, or white's components when it is empty.
        /// This matches GetColor's White fallback, so the array and the panel agree.
        /// </summary>
        private string[] GetArrColor(string rgb)
        {
            string[] arrColor = new string[] { "255", "255", "255" };

            if (!String.IsNullOrEmpty(rgb))
            {
                arrColor = rgb.Split(';');
            }
            return arrColor;
        }

        /// <summary>
        /// A true result means a required field is empty. ToConfirm then saves nothing and leaves
        /// the form open.
        /// </summary>
        private bool FaltaPreencher()
        {
            Draberix.Controls.ValidadeField validadeField = new Draberix.Controls.ValidadeField();
            bool faltaPreencher = validadeField.Exec("Falta preencher: ", false, true);
            return faltaPreencher;
        }

        /// <summary>
        /// Builds the field list shared by insert and update. Only an insert adds dh_cadastro.
        /// Alignments are saved by enum name, such as "Left" or "Bottom", which Load parses back
        /// case-insensitively.
        /// </summary>
        public override void ToConfirm()
        {
            if (!FaltaPreencher())
            {
                Sql_Assistant.SqlAssistant sql = new Sql_Assistant.SqlAssistant(Global.db, "cad_noticia");
                sql.Clear();

                // The time comes from the database server, and the same value is used for
                // dh_alteracao and, on insert, for dh_cadastro, so a new record starts with equal
                // dates.
                DateTime timeNow = Global.db.DateTimeServer();
                sql.AddField("dh_alteracao", Database.enmTypeDateField.DateTime, timeNow);
                sql.AddField("descricao", txtDescricaoManual.Text.ToString());
                sql.AddField("usa_rss", chkUsaRSS.Checked);
                sql.AddField("url_rss", txtCaminhoRSS.Text);
                sql.AddField("inativo", chkInativo.Checked);


                string textotopcolor = String.Join(";", rgbTextoTopColor);
                string textobottomcolor = String.Join(";", rgbTextoBottomColor);
                string bgtopcolor = String.Join(";", rgbBgTopColor);
                string bgbottomcolor = String.Join(";", rgbBgBottomColor);

                sql.AddField("texto_top_color", textotopcolor);
                sql.AddField("texto_bottom_color", textobottomcolor);
                sql.AddField("bg_top_color", bgtopcolor);
                sql.AddField("bg_bottom_color", bgbottomcolor);

                sql.AddField("texto_fonte_familia", cmbFonteFamilia.Text);
                // The combo is a DropDownList filled only with numeric strings, so its text
                // converts directly to the stored integer size.
                sql.AddField("texto_fonte_tamanho", ConvertValue.ToInt(cmbFonteTamanho.Text));
                sql.AddField("texto_fonte_negrito", chkFonteNegrito.Checked);
                sql.AddField("texto_fonte_italico", chkFonteItalico.Checked);
                sql.AddField("texto_fonte_sublinhado", chkFonteSublinhado.Checked);

                sql.AddField("layout_alinhamento_horizontal", Enum.GetName(typeof(HorizontalAlignment), halignHeader));
                sql.AddField("layout_alinhamento_vertical", Enum.GetName(typeof(VerticalAlign), valignHeader));

                bool sucess = false;
                int id_cad = 0;

                // Caso seja um novo cad
                if (StatusForm == enmStatusForm.Insert)
                {
                    sql.AddField("dh_cadastro", Database.enmTypeDateField.DateTime, timeNow);
                    // Insert returns the new key through id_cad. Storing it in ID.CentralObject
                    // exposes the saved record's id to the base form after confirmation.
                    sucess = sql.Insert(out id_cad, "id_cad_noticia");

                    ID.CentralObject = id_cad;
                }
                else if (StatusForm == enmStatusForm.Update)
                {
                    id_cad = ID.ToInt();
                    // The numeric id is concatenated into the WHERE clause, so only the row being
                    // edited is updated.
                    sucess = sql.Update("WHERE id_cad_noticia  = " + id_cad);
                }

                // When StatusForm is neither Insert nor Update, or the SQL call fails, sucess
                // stays false and base.ToConfirm is not called.
                if (sucess)
                {
                    base.ToConfirm();
                }
            }
        }

        /// <summary>
        /// Each colour setter writes the array and the preview panel together. The panel's colour
        /// is what the matching button hands to the colour dialog as its starting value.
        /// </summary>
        private void SetBgBottomColor(System.Drawing.Color color)
        {
            rgbBgBottomColor[0] = color.R.ToString();
            rgbBgBottomColor[1] = color.G.ToString();
            rgbBgBottomColor[2] = color.B.ToString();
            pnlBgBottomColor.BackColor = color;
        }

        private void SetBgTopColor(System.Drawing.Color color)
        {
            rgbBgTopColor[0] = color.R.ToString();
            rgbBgTopColor[1] = color.G.ToString();
            rgbBgTopColor[2] = color.B.ToString();
            pnlBgTopColor.BackColor = color;
        }

        private void SetTextoBottomColor(System.Drawing.Color color)
        {
            rgbTextoBottomColor[0] = color.R.ToString();
            rgbTextoBottomColor[1] = color.G.ToString();
            rgbTextoBottomColor[2] = color.B.ToString();
            pnlTextoBottomColor.BackColor = color;
        }

        private void SetTextoTopColor(System.Drawing.Color color)
        {
            rgbTextoTopColor[0] = color.R.ToString();
            rgbTextoTopColor[1] = color.G.ToString();
            rgbTextoTopColor[2] = color.B.ToString();
            pnlTextoTopColor.BackColor = color;
        }

        /// <summary>
        /// On Insert, both date boxes show the server time and the ID box shows a value from
        /// GeneratorID. On Update, every control is filled from the stored row. If that row is
        /// missing, the constructor defaults remain. Focus goes to the description box in every
        /// case.
        /// </summary>
        private void frmCadNoticia_Load(object sender, EventArgs e)
        {
            if (StatusForm == enmStatusForm.Insert)
            {
                this.Text = "Novo Cadastro de Notícia";

                txtDataCadastro.AsDateTime = txtDataAlteracao.AsDateTime = Global.db.DateTimeServer();

                var codigo = Global.dbu.GeneratorID("cad_noticia","id_cad_noticia", Database.enmTypeGenerator.ID);
                txtID.AsInt = codigo;
            }
            else if (StatusForm == enmStatusForm.Update)
            {
                this.Text = "Alteração de Cadastro de Notícia";

                txtID.AsInt = ID.ToInt();


                // Reads all columns of the single row for this id; the ConvertValue helpers below
                // read each column by name from this dataset.
                var ds = Global.db.AsDataset("select * from cad_noticia where id_cad_noticia = " + ID.ToInt());
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // Legenda
                    txtDescricaoManual.Text = ConvertValue.ToString("descricao", ds);

                    // Datas
                    txtDataCadastro.AsDateTime = ConvertValue.ToDateTime("dh_cadastro", ds);
                    txtDataAlteracao.AsDateTime = ConvertValue.ToDateTime("dh_alteracao", ds);

                    // Checkboxes
                    chkInativo.Checked = ConvertValue.ToBool("inativo", ds);
                    chkUsaRSS.Checked = ConvertValue.ToBool("usa_rss", ds);
                    txtCaminhoRSS.Text = ConvertValue.ToString("url_rss", ds);


                    string textotopcolor = ConvertValue.ToString("texto_top_color", ds);
                    string textobottomcolor = ConvertValue.ToString("texto_bottom_color", ds);
                    string bgtopcolor = ConvertValue.ToString("bg_top_color", ds);
                    string bgbottomcolor = ConvertValue.ToString("bg_bottom_color", ds);

                    // The array and the panel come from the same stored string, so confirming
                    // without changes writes the same components back.
                    rgbTextoTopColor = GetArrColor(textotopcolor);
                    pnlTextoTopColor.BackColor = GetColor(textotopcolor);

                    rgbTextoBottomColor = GetArrColor(textobottomcolor);
                    pnlTextoBottomColor.BackColor = GetColor(textobottomcolor);

                    rgbBgTopColor = GetArrColor(bgtopcolor);
                    pnlBgTopColor.BackColor = GetColor(bgtopcolor);

                    rgbBgBottomColor = GetArrColor(bgbottomcolor);
                    pnlBgBottomColor.BackColor = GetColor(bgbottomcolor);


                    // Both selectors fall back on their own: an uninstalled family becomes the
                    // default family, and an unlisted size becomes 16.
                    SelecionarValorComboFonteFamilia(ConvertValue.ToString("texto_fonte_familia", ds));
                    SelecionarValorComboFonteTamanho(ConvertValue.ToInt("texto_fonte_tamanho", ds));
                    chkFonteNegrito.Checked = ConvertValue.ToBool("texto_fonte_negrito", ds);
                    chkFonteItalico.Checked = ConvertValue.ToBool("texto_fonte_italico", ds);
                    chkFonteSublinhado.Checked = ConvertValue.ToBool("texto_fonte_sublinhado", ds);

                    try
                    {

                        // Enum.Parse ignores case. An empty or unknown name throws, and the catch
                        // selects Left. The switch then repaints the three boxes to match the
                        // parsed value.
                        halignHeader =
                            (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment),
                                ConvertValue.ToString("layout_alinhamento_horizontal", ds), true);
                        switch (halignHeader)
                        {
                            case HorizontalAlignment.Center:
                                SetAlinhamentoHorizontalCentro();
                                break;
                            case HorizontalAlignment.Left:
                                SetAlinhamentoHorizontalEsquerda();
                                break;
                            case HorizontalAlignment.Right:
                                SetAlinhamentoHorizontalDireita();
                                break;
                        }
                    }
                    catch { SetAlinhamentoHorizontalEsquerda(); }

                    // Same pattern as above, with Center used when the stored name cannot be
                    // parsed.
                    try
                    {
                        valignHeader =
                            (VerticalAlign)Enum.Parse(typeof(VerticalAlign),
                                ConvertValue.ToString("layout_alinhamento_vertical", ds), true);
                        switch (valignHeader)
                        {
                            case VerticalAlign.Top:
                                SetAlinhamentoVerticalTop();
                                break;
                            case VerticalAlign.Center:
                                SetAlinhamentoVerticalCentro();
                                break;
                            case VerticalAlign.Bottom:
                                SetAlinhamentoVerticalBottom();
                                break;
                        }
                    }
                    catch { SetAlinhamentoVerticalCentro(); }
                }
            }

            // Seta foco
            txtDescricaoManual.Focus();
            txtDescricaoManual.Select();
        }
        private void chkUsaRSS_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Hovering darkens the box. The matching MouseLeave restores ButtonFace only when this box
        /// is not the current selection, and a Click makes the highlight stick through the setter.
        /// </summary>
        private void pctAlinhamentoHorizontalEsquerda_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoHorizontalEsquerda_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader != HorizontalAlignment.Left)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoHorizontalEsquerda_Click(object sender, EventArgs e)
        {
            SetAlinhamentoHorizontalEsquerda();
        }

        private void pctAlinhamentoHorizontalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoHorizontalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader != HorizontalAlignment.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoHorizontalCentro_Click(object sender, EventArgs e)
        {
            SetAlinhamentoHorizontalCentro();
        }

        private void pctAlinhamentoHorizontalDireita_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoHorizontalDireita_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader != HorizontalAlignment.Right)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoHorizontalDireita_Click(object sender, EventArgs e)
        {
            SetAlinhamentoHorizontalDireita();
        }

        private void pctAlinhamentoVerticalTop_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoVerticalTop_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Top)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoVerticalTop_Click(object sender, EventArgs e)
        {
            SetAlinhamentoVerticalTop();
        }

        private void pctAlinhamentoVerticalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoVerticalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Center)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoVerticalCentro_Click(object sender, EventArgs e)
        {
            SetAlinhamentoVerticalCentro();
        }

        private void pctAlinhamentoVerticalBottom_MouseHover(object sender, EventArgs e)
        {
            (sender as PictureBox).BackColor = SystemColors.ControlDark;
        }

        private void pctAlinhamentoVerticalBottom_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader != VerticalAlign.Bottom)
                (sender as PictureBox).BackColor = SystemColors.ButtonFace;
        }

        private void pctAlinhamentoVerticalBottom_Click(object sender, EventArgs e)
        {
            SetAlinhamentoVerticalBottom();
        }

        /// <summary>
        /// The dialog opens on the panel's current colour. Cancelling leaves both the panel and the
        /// RGB array unchanged, and the same holds for the other three colour buttons.
        /// </summary>
        private void bntEscolherTextoCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlTextoTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetTextoTopColor(colorDialog1.Color);
            }
        }

        private void bntEscolherTextoCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlTextoBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetTextoBottomColor(colorDialog1.Color);
            }
        }

        private void bntEscolherBgCorTop_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlBgTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetBgTopColor(colorDialog1.Color);
            }
        }

        private void bntEscolherBgCorBottom_Click(object sender, EventArgs e)
        {
            colorDialog1.Color = pnlBgBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetBgBottomColor(colorDialog1.Color);
            }
        }
    }
}
