/*
 * A window that lists active display grids as tiles in their saved display order, lets the user
 * rearrange them, and on confirm writes each tile's position back as the grid's display order. On
 * load, one tile is built per row of cad_grade, with a header naming the grid, its model and its
 * price table, and a picture chosen by model. Each tile's ToolTip carries the grid ID, which the
 * confirm handler reads back to know which row to update.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using Draberix.Class;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interaction logic for frmOrdenacaoGradeExibicao.xaml
    /// </summary>
    public partial class frmOrdenacaoGradeExibicao : Window
    {
        public frmOrdenacaoGradeExibicao()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(frmOrdenacaoGradeExibicao_Loaded);
        }

        void frmOrdenacaoGradeExibicao_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared first so running the handler again does not duplicate tiles.
                tvOrder.Items.Clear();
                // Only rows with inativo = 'N' are shown; equal order numbers are ordered by name.
                DataSet ds = Global.db.AsDataset("select * from cad_grade where inativo = 'N' order by numero_ordem_exibicao, nome");
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        int id_cad_grade = ConvertValue.ToInt("id_cad_grade", i, ds);
                        int id_cad_grade_modelo = ConvertValue.ToInt("id_cad_grade_modelo", i, ds);
                        int id_cad_tabela_preco = ConvertValue.ToInt("id_cad_tabela_preco", i, ds);
                        string nome = ConvertValue.ToString("nome", i, ds);
                        int numero_ordem_exibicao = ConvertValue.ToInt("numero_ordem_exibicao", i, ds);

                        // One query per grid for each name; an empty name is shown as "-" in the
                        // header.
                        string xNomeTabela = Global.db.SQL("select nome from cad_tabela_preco where id_cad_tabela_preco = " + id_cad_tabela_preco).ToString();
                        string xNomeModeloGrade = Global.db.SQL("select nome from cad_grade_modelo where id_cad_grade_modelo = " + id_cad_grade_modelo).ToString();

                        RadTileViewItem tileViewItem = new RadTileViewItem();
                        tileViewItem.Width = 270;
                        tileViewItem.Height = 210;
                        tileViewItem.Header = "GRADE: " + (String.IsNullOrEmpty(nome) ? "-" : nome) + " | MODELO: " + (String.IsNullOrEmpty(xNomeModeloGrade) ? "-" : xNomeModeloGrade) + Environment.NewLine +
                            "TABELA: " + (String.IsNullOrEmpty(xNomeTabela) ? "-" : xNomeTabela);
                        // The grid ID is kept as text in the ToolTip; btnConfirmar_Click converts
                        // it back to find the row to update.
                        tileViewItem.ToolTip = id_cad_grade.ToString();

                        ucItemOrdenacaoGrade ucItem = new ucItemOrdenacaoGrade();
                        // The saved order becomes the tile's starting position in the view.
                        tileViewItem.Position = numero_ordem_exibicao;
                        
                        string img = "";
                        // Only models 1 to 10 have a picture; any other model ID leaves the tile
                        // without one.
                        switch (id_cad_grade_modelo)
                        {
                            case 1: img = "pack://application:,,,/Resources/modelo_zona1.png"; break;
                            case 2: img = "pack://application:,,,/Resources/modelo_zona2.png"; break;
                            case 3: img = "pack://application:,,,/Resources/modelo_zona3.png"; break;
                            case 4: img = "pack://application:,,,/Resources/modelo_zona4.png"; break;
                            case 5: img = "pack://application:,,,/Resources/modelo_zona5.png"; break;
                            case 6: img = "pack://application:,,,/Resources/modelo_zona6.png"; break;
                            case 7: img = "pack://application:,,,/Resources/modelo_zona7.png"; break;
                            case 8: img = "pack://application:,,,/Resources/modelo_zona8.png"; break;
                            case 9: img = "pack://application:,,,/Resources/modelo_zona9.png"; break;
                            case 10: img = "pack://application:,,,/Resources/modelo_zona10.png"; break;
                        }

                        if(!String.IsNullOrEmpty(img))
                            ucItem.pctModelo.Source = new BitmapImage(new Uri(img));

                        tileViewItem.Content = ucItem;

                        tvOrder.Items.Add(tileViewItem);
                    }

                    tvOrder.UpdateLayout();
                }
            }
            catch (Exception ex)
            {
                // Any load error is shown to the user, and tiles added before it remain.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            bool bCommit = false;
            bool bFalha = false;
            // Layout is updated first so each Position reflects the latest rearrangement before it
            // is read.
            tvOrder.UpdateLayout();
            foreach (RadTileViewItem item in tvOrder.Items)
            {
                // Every tile is written, even if it did not move, and there is no transaction, so
                // a failure leaves earlier updates saved.
                int numero_ordem_exibicao = item.Position;
                int id_cad_grade = ConvertValue.ToInt(item.ToolTip);

                string xUpdate = "update cad_grade set numero_ordem_exibicao = " + numero_ordem_exibicao + " where id_cad_grade = " + id_cad_grade;
                // bCommit holds only the last update's result, while bFalha stays true once any
                // update fails. With no tiles the loop never runs, bCommit stays false and the
                // window stays open.
                bCommit = Global.db.ToModify(xUpdate) == true;
                if (!bCommit)
                    bFalha = true;
            }
            // The window closes only when every update succeeded; otherwise it stays open.
            if (bCommit && !bFalha)
            {
                this.Close();
            }
        }
    }
}
