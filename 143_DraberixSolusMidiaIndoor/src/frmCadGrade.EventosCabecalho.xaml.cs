/*
 * Handles the events of a schedule editing form. It moves and removes rows in two grids, one for
 * zone 4 news items and one for background media. It highlights the header alignment picture boxes
 * on hover, opens a shared color dialog for the header text and background colors, and adds
 * background media files through a file picker. Alignment and color clicks go to the matching
 * Set... methods, and the MouseLeave handlers read halignHeader and valignHeader to decide whether
 * to clear a highlight. Clicks, value changes and selection changes in the background grid all
 * lead to MostrarControleMidiaBg.
 */
using System;
using System.IO;
using System.Linq;
using Draberix.Models;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadGrade : mdlBaseEdit
    {
        #region Events

        /// <summary>
        /// Works out the action from the clicked cell. Column 0 removes the row, and the two named
        /// arrow columns move it one position. Clicks on a header (RowIndex -1) and on any other
        /// column do nothing.
        /// </summary>
        private void gdvNoticiaZONA4_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            //remover o item da lista
            if (e.RowIndex >= 0)
            {
                // The remove column is matched by its position, while the move columns are matched
                // by name, so reordering the grid's columns would change which one removes rows.
                if (e.ColumnIndex == 0)
                {
                    gdvNoticiaZONA4.Rows.RemoveAt(e.RowIndex);
                }
                else if (gdvNoticiaZONA4.Columns[e.ColumnIndex].Name == "colBtnParaCimaNoticiaZona4")
                {
                    //mover a midia para cima na lista
                    if (e.RowIndex > 0)
                    {
                        // Example: clicking up on row 3 removes it and inserts it again at index
                        // 2, so the row that was at 2 moves down to 3.
                        int newRowIndex = e.RowIndex - 1;
                        // The row object is kept before RemoveAt, so the same instance, with all
                        // its cell values, goes back in once it is detached from the grid.
                        System.Windows.Forms.DataGridViewRow newRow = gdvNoticiaZONA4.Rows[e.RowIndex];

                        // Delete the current row from the DataGridView
                        gdvNoticiaZONA4.Rows.RemoveAt(e.RowIndex);

                        // Insert the previously selected row in the desired location 
                        gdvNoticiaZONA4.Rows.Insert(newRowIndex, newRow);
                        // Selecting the row again keeps the highlight on the moved item instead of
                        // on whatever row took its old index.
                        gdvNoticiaZONA4.Rows[newRowIndex].Selected = true;
                    }
                }
                else if (gdvNoticiaZONA4.Columns[e.ColumnIndex].Name == "colBtnParaBaixoNoticiaZona4")
                {
                    //mover a midia para baixo na lista
                    if (e.RowIndex < gdvNoticiaZONA4.Rows.Count - 1)
                    {
                        // The guard above stops the last row from moving. With 5 rows, index 4
                        // stays where it is, while index 2 moves to 3.
                        int newRowIndex = e.RowIndex + 1;
                        System.Windows.Forms.DataGridViewRow newRow = gdvNoticiaZONA4.Rows[e.RowIndex];

                        // Delete the current row from the DataGridView
                        gdvNoticiaZONA4.Rows.RemoveAt(e.RowIndex);

                        // Insert the previously selected row in the desired location 
                        gdvNoticiaZONA4.Rows.Insert(newRowIndex, newRow);
                        gdvNoticiaZONA4.Rows[newRowIndex].Selected = true;
                    }
                }
            }
        }

        #region Cabecalho
        /// <summary>
        /// Every alignment box uses this pattern: hovering darkens the box, and leaving restores it
        /// unless it is the chosen option.
        /// </summary>
        private void pctCabecalhoAlinhamentoHorizontalEsquerda_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalEsquerda_MouseLeave(object sender, EventArgs e)
        {
            // Returning early leaves the chosen alignment's box dark, so it still reads as
            // selected once the mouse leaves.
            if (halignHeader == System.Windows.Forms.HorizontalAlignment.Left) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        /// <summary>
        /// The clicked box only passes control on; the Set method is what changes halignHeader,
        /// which the MouseLeave handlers read.
        /// </summary>
        private void pctCabecalhoAlinhamentoHorizontalEsquerda_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalEsquerda();
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader == System.Windows.Forms.HorizontalAlignment.Center) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoHorizontalCentro_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalCentro();
        }

        private void pctCabecalhoAlinhamentoHorizontalDireita_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoHorizontalDireita_MouseLeave(object sender, EventArgs e)
        {
            if (halignHeader == System.Windows.Forms.HorizontalAlignment.Right) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }
        private void pctCabecalhoAlinhamentoHorizontalDireita_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoHorizontalDireita();
        }

        private void pctCabecalhoAlinhamentoVerticalTop_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalTop_MouseLeave(object sender, EventArgs e)
        {
            // The vertical boxes test valignHeader, which holds a VerticalAlign value rather than
            // a WinForms HorizontalAlignment.
            if (valignHeader == VerticalAlign.Top) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalTop_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalTop();
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader == VerticalAlign.Center) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalCentro_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalCentro();
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_MouseHover(object sender, EventArgs e)
        {
            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ControlDark;
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_MouseLeave(object sender, EventArgs e)
        {
            if (valignHeader == VerticalAlign.Bottom) //se ja estiver selecionado não faz nada
            {
                return;
            }

            (sender as System.Windows.Forms.PictureBox).BackColor = System.Drawing.SystemColors.ButtonFace;
        }

        private void pctCabecalhoAlinhamentoVerticalBottom_Click(object sender, EventArgs e)
        {
            SetCabecalhoAlinhamentoVerticalBottom();
        }
        
        private void bntEscolherCabecalhoTextoCorTop_Click(object sender, EventArgs e)
        {
            // colorDialog1 is shared by all four color buttons, so it is given the current panel
            // color before it opens. Otherwise it would show the last color picked by any of the
            // buttons.
            colorDialog1.Color = pnlCabecalhoTextoTopColor.BackColor;
            // Only OK applies the new color. Cancel leaves the panel and its stored value as they
            // were.
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetCabecalhoTextoTopColor(colorDialog1.Color);
            }
        }

        private void bntEscolherCabecalhoTextoCorBottom_Click(object sender, EventArgs e)
        {
            // Same pattern for the bottom text color, seeded from its own panel.
            colorDialog1.Color = pnlCabecalhoTextoBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetCabecalhoTextoBottomColor(colorDialog1.Color);
            }
        }


        private void bntEscolherCabecalhoBgCorTop_Click(object sender, EventArgs e)
        {
            // Same pattern for the top background color.
            colorDialog1.Color = pnlCabecalhoBgTopColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetCabecalhoBgTopColor(colorDialog1.Color);
            }
        }

        private void bntEscolherCabecalhoBgCorBottom_Click(object sender, EventArgs e)
        {
            // Same pattern for the bottom background color.
            colorDialog1.Color = pnlCabecalhoBgBottomColor.BackColor;
            if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SetCabecalhoBgBottomColor(colorDialog1.Color);
            }
        }
        #endregion


        /// <summary>
        /// Uses the WPF Microsoft.Win32 file dialog, whose ShowDialog returns a nullable bool, to
        /// pick an image or video. The file is then appended as a new row in the background media
        /// grid.
        /// </summary>
        private void btnAdicionarMidiaBg_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Set filter for file extension and default file extension 
            dlg.FileName = "";
            dlg.DefaultExt = "";
            // Each filter is a description and a pattern list joined by a bar. Index 1 is images
            // and index 2 is videos.
            dlg.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;";
            // FilterIndex is 1-based. Bringing back lastFilterIndexBg reopens the dialog on the
            // file type the user chose last time.
            dlg.FilterIndex = lastFilterIndexBg;

            // Display OpenFileDialog by calling ShowDialog method 
            bool? result = dlg.ShowDialog();

            // A null or false result means the dialog was cancelled, so no row is added.
            if (result == true)
            {
                string filename = dlg.FileName;
                // The index is saved only after a confirmed pick, so cancelling keeps the earlier
                // choice.
                lastFilterIndexBg = dlg.FilterIndex;
                //verificar se é imagem ou video
                FileInfo fi = new FileInfo(filename);
                string extensao = fi.Extension;

                // Rows.Add appends one row, and each assignment below fills that new row through
                // the Count - 1 index.
                gdvMidiasBg.Rows.Add();
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnRemoverBg"].Value = "Remover";
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colcbxTipoPreenchimentoBg"].Value = "None";
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtCaminhoArquivoBg"].Value = filename;
                // Both time columns start with the first entry of horarios, or the default value
                // if horarios is empty.
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtTempoExibicaoBg"].Value = horarios.FirstOrDefault();
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtExibeCadaBg"].Value = horarios.FirstOrDefault();
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnParaCimaBg"].Value = "«";
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnParaBaixoBg"].Value = "»";

                // Selecting the new row can also raise SelectionChanged, which calls
                // MostrarControleMidiaBg on its own.
                gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Selected = true;

                MostrarControleMidiaBg();
            }
        }

        #region Start Stop Tocar Media Bg

        /// <summary>
        /// Works like the zone 4 handler, with two additions. Removing a row also resets the
        /// playing index, and clicking any other column shows the preview for that row.
        /// </summary>
        private void gdvMidiasBg_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            //remover o item da lista
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 0)
                {
                    gdvMidiasBg.Rows.RemoveAt(e.RowIndex);
                    // After a removal, indexMediaPlayingExecutingBg points at the first selected
                    // row, or at -1 once the grid is empty.
                    indexMediaPlayingExecutingBg = gdvMidiasBg.Rows.Count > 0 ? gdvMidiasBg.SelectedRows[0].Index : -1;
                }
                else if (gdvMidiasBg.Columns[e.ColumnIndex].Name == "colBtnParaCimaBg")
                {
                    //mover a midia para cima na lista
                    if (e.RowIndex > 0)
                    {
                        int newRowIndex = e.RowIndex - 1;
                        System.Windows.Forms.DataGridViewRow newRow = gdvMidiasBg.Rows[e.RowIndex];

                        // Delete the current row from the DataGridView
                        gdvMidiasBg.Rows.RemoveAt(e.RowIndex);

                        // Insert the previously selected row in the desired location 
                        gdvMidiasBg.Rows.Insert(newRowIndex, newRow);
                        // Reselecting the moved row raises SelectionChanged, which refreshes the
                        // preview for the row in its new place.
                        gdvMidiasBg.Rows[newRowIndex].Selected = true;
                    }
                }
                else if (gdvMidiasBg.Columns[e.ColumnIndex].Name == "colBtnParaBaixoBg")
                {
                    //mover a midia para baixo na lista
                    if (e.RowIndex < gdvMidiasBg.Rows.Count - 1)
                    {
                        int newRowIndex = e.RowIndex + 1;
                        System.Windows.Forms.DataGridViewRow newRow = gdvMidiasBg.Rows[e.RowIndex];

                        // Delete the current row from the DataGridView
                        gdvMidiasBg.Rows.RemoveAt(e.RowIndex);

                        // Insert the previously selected row in the desired location 
                        gdvMidiasBg.Rows.Insert(newRowIndex, newRow);
                        gdvMidiasBg.Rows[newRowIndex].Selected = true;
                    }
                }
                else
                {
                    // A click on a data cell (not remove or move) refreshes the preview for that
                    // row.
                    MostrarControleMidiaBg();
                }
            }
        }

        private void gdvMidiasBg_CellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Only changes in the second column (index 1) refresh the preview. Edits to other
            // cells leave it as it is.
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidiaBg();
            }
        }

        private void gdvMidiasBg_SelectionChanged(object sender, EventArgs e)
        {
            // Any selected row refreshes the preview. With no selection, both the video player and
            // the picture box are hidden, so no stale media stays on screen.
            if (gdvMidiasBg.SelectedRows.Count > 0)
            {
                MostrarControleMidiaBg();
            }
            else
            {
                wmaVideoBg.Visible = false;
                pctBg.Visible = false;
            }
        }

        #endregion


        #endregion

        #region Code

        #region Old Code
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call. base.Dispose
            // runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion
    }
}
