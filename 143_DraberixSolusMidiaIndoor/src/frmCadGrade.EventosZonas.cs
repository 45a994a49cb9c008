/*
 * Lets the user build the media and news lists of a four-zone screen, one set of handlers per
 * zone, with each zone's copy differing only in its control, column and field suffix. Adding media
 * opens a file dialog and appends a row holding the chosen path and default times. Cell clicks
 * remove a row or move it one place, and selection or value changes refresh the zone's preview
 * through MostrarControleMidiaZONAn or hide it. Adding news opens a database lookup of active
 * cad_noticia records and passes the chosen id to AdicionarNoticiaZonan. Per-zone state kept
 * between calls is lastFilterIndexZONAn, remembered across dialogs, and
 * indexMediaPlayingExecutingZONAn, reset after a removal.
 */
using System;
using System.Linq;
using System.Windows.Forms;
namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadGrade : Draberix.Models.mdlBaseEdit
    {
        #region Mídias

        /// <summary>
        /// Opens a file picker for zone 1 and appends one media row for the chosen file; cancelling
        /// leaves the grid unchanged. The zone 2 to 4 handlers below repeat this step for step with
        /// their own grid, column names, filter field and preview method, so a change here usually
        /// has to be copied there too.
        /// </summary>
        private void btnAdicionarMidiaZona1_Click(object sender, EventArgs e)
        {
            // The Microsoft.Win32 dialog returns bool? from ShowDialog rather than a DialogResult.
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.FileName = ""; // Default file name
            openFileDialog.DefaultExt = ""; // Default file extension
            openFileDialog.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;"; // Filter files by extension
            // FilterIndex is 1-based, so restoring lastFilterIndexZONA1 reopens the dialog on the
            // list the user last used, e.g. 2 after a video was chosen.
            openFileDialog.FilterIndex = lastFilterIndexZONA1;
            bool? result = openFileDialog.ShowDialog();
            // Comparing with true treats both false and null as a cancel.
            if (result == true)
            {
                string filePath = openFileDialog.FileName;
                // Saved only after a confirmed pick, so cancelling keeps the previously remembered
                // filter.
                lastFilterIndexZONA1 = openFileDialog.FilterIndex;
                var file = new System.IO.FileInfo(filePath);
                string ext = file.Extension;

                // Rows.Add appends, and the lines below address the new row as Rows.Count - 1,
                // which holds only while the grid keeps no trailing blank row for user entry.
                gdvMidiasZONA1.Rows.Add();
                // Cells are looked up by column name, so a renamed designer column makes these
                // lookups throw at run time instead of failing to compile.
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnRemover1"].Value = "Remover";
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colcbxTipoPreenchimento1"].Value = "None";
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtCaminhoArquivo1"].Value = filePath;
                // Display time and repeat interval both start at the first entry of horarios; on
                // an empty horarios, FirstOrDefault yields the element type's default instead of
                // throwing.
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtTempoExibicao1"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colTxtExibeCada1"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnParaCima1"].Value = "«";
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Cells["colBtnParaBaixo1"].Value = "»";
                // Selecting the new row makes it the row the preview works on.
                gdvMidiasZONA1.Rows[gdvMidiasZONA1.Rows.Count - 1].Selected = true;

                // Runs only after every cell of the new row is set, so whatever the preview reads
                // from that row is already filled in.
                MostrarControleMidiaZONA1();
            }
        }

        /// <summary>
        /// Zone 2 copy of the zone 1 handler, working on gdvMidiasZONA2, lastFilterIndexZONA2 and
        /// MostrarControleMidiaZONA2.
        /// </summary>
        private void btnAdicionarMidiaZona2_Click(object sender, EventArgs e)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.FileName = ""; // Default file name
            openFileDialog.DefaultExt = ""; // Default file extension
            openFileDialog.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;"; // Filter files by extension
            // Zone 2 remembers its own filter, independent of the other zones.
            openFileDialog.FilterIndex = lastFilterIndexZONA2;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                string filePath = openFileDialog.FileName;
                lastFilterIndexZONA2 = openFileDialog.FilterIndex;
                var file = new System.IO.FileInfo(filePath);
                string ext = file.Extension;

                // Same last-row addressing as in zone 1, with the zone 2 column names.
                gdvMidiasZONA2.Rows.Add();
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnRemover2"].Value = "Remover";
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colcbxTipoPreenchimento2"].Value = "None";
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtCaminhoArquivo2"].Value = filePath;
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtTempoExibicao2"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colTxtExibeCada2"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnParaCima2"].Value = "«";
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Cells["colBtnParaBaixo2"].Value = "»";
                gdvMidiasZONA2.Rows[gdvMidiasZONA2.Rows.Count - 1].Selected = true;

                MostrarControleMidiaZONA2();
            }
        }

        /// <summary>
        /// Zone 3 copy of the zone 1 handler, working on gdvMidiasZONA3, lastFilterIndexZONA3 and
        /// MostrarControleMidiaZONA3.
        /// </summary>
        private void btnAdicionarMidiaZona3_Click(object sender, EventArgs e)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.FileName = ""; // Default file name
            openFileDialog.DefaultExt = ""; // Default file extension
            openFileDialog.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;"; // Filter files by extension
            openFileDialog.FilterIndex = lastFilterIndexZONA3;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                string filePath = openFileDialog.FileName;
                lastFilterIndexZONA3 = openFileDialog.FilterIndex;
                var file = new System.IO.FileInfo(filePath);
                string ext = file.Extension;

                // Same last-row addressing as in zone 1, with the zone 3 column names.
                gdvMidiasZONA3.Rows.Add();
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnRemover3"].Value = "Remover";
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colcbxTipoPreenchimento3"].Value = "None";
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtCaminhoArquivo3"].Value = filePath;
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtTempoExibicao3"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtExibeCada3"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnParaCima3"].Value = "«";
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnParaBaixo3"].Value = "»";
                gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Selected = true;

                MostrarControleMidiaZONA3();
            }
        }

        /// <summary>
        /// Zone 4 copy of the zone 1 handler, working on gdvMidiasZONA4, lastFilterIndexZONA4 and
        /// MostrarControleMidiaZONA4.
        /// </summary>
        private void btnAdicionarMidiaZona4_Click(object sender, EventArgs e)
        {
            var openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.FileName = ""; // Default file name
            openFileDialog.DefaultExt = ""; // Default file extension
            openFileDialog.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;"; // Filter files by extension
            openFileDialog.FilterIndex = lastFilterIndexZONA4;
            bool? result = openFileDialog.ShowDialog();
            if (result == true)
            {
                string filePath = openFileDialog.FileName;
                lastFilterIndexZONA4 = openFileDialog.FilterIndex;
                var file = new System.IO.FileInfo(filePath);
                string ext = file.Extension;

                // Same last-row addressing as in zone 1, with the zone 4 column names.
                gdvMidiasZONA4.Rows.Add();
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnRemover4"].Value = "Remover";
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colcbxTipoPreenchimento4"].Value = "None";
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtCaminhoArquivo4"].Value = filePath;
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtTempoExibicao4"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtExibeCada4"].Value = horarios.FirstOrDefault();
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnParaCima4"].Value = "«";
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnParaBaixo4"].Value = "»";
                gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Selected = true;

                MostrarControleMidiaZONA4();
            }
        }

        /// <summary>
        /// Routes a click in the zone 1 media grid by column: remove, move up, move down, and any
        /// other cell refreshes the preview. Header clicks arrive with RowIndex -1 and fail the
        /// first check.
        /// </summary>
        private void gdvMidiasZONA1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal is matched on column position 0 rather than on a name like the move
                    // buttons, so the remove button column must stay first in the grid.
                    gdvMidiasZONA1.Rows.RemoveAt(e.RowIndex);
                    // After a removal, the playing index becomes the index of the first selected
                    // row, or -1 once the grid is empty; e.g. removing the only row gives -1.
                    indexMediaPlayingExecutingZONA1 = gdvMidiasZONA1.Rows.Count > 0 ? gdvMidiasZONA1.SelectedRows[0].Index : -1;
                }
                else if (gdvMidiasZONA1.Columns[e.ColumnIndex].Name == "colBtnParaCima1")
                {
                    // Row 0 is already at the top, so a click on its up button does nothing.
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvMidiasZONA1.Rows[e.RowIndex];
                        // The move takes out the row object and reinserts that same object one
                        // place earlier; e.g. row 3 goes to index 2 and the former row 2 shifts to
                        // 3.
                        gdvMidiasZONA1.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA1.Rows.Insert(toIndex, row);
                        // Reselecting at the new index makes the selection follow the moved row.
                        gdvMidiasZONA1.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvMidiasZONA1.Columns[e.ColumnIndex].Name == "colBtnParaBaixo1")
                {
                    // The last row cannot go lower, and this check also keeps toIndex within range
                    // for the Insert.
                    if (e.RowIndex < gdvMidiasZONA1.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvMidiasZONA1.Rows[e.RowIndex];
                        // With 4 rows, moving row 1 removes it, leaving 3 rows, and inserting at
                        // index 2 places it after the former row 2, which has shifted to index 1.
                        // For row 2, the insert at 3 lands at the end.
                        gdvMidiasZONA1.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA1.Rows.Insert(toIndex, row);
                        gdvMidiasZONA1.Rows[toIndex].Selected = true;
                    }
                }
                else
                {
                    // Clicks on any other cell, such as the path or time cells, refresh the
                    // preview.
                    MostrarControleMidiaZONA1();
                }
            }
        }

        /// <summary>
        /// Zone 2 copy of the zone 1 click routing, resetting indexMediaPlayingExecutingZONA2 after
        /// a removal.
        /// </summary>
        private void gdvMidiasZONA2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal again relies on the remove column being at position 0.
                    gdvMidiasZONA2.Rows.RemoveAt(e.RowIndex);
                    // -1 marks an empty zone 2 grid, otherwise the first selected row's index is
                    // kept.
                    indexMediaPlayingExecutingZONA2 = gdvMidiasZONA2.Rows.Count > 0 ? gdvMidiasZONA2.SelectedRows[0].Index : -1;
                }
                else if (gdvMidiasZONA2.Columns[e.ColumnIndex].Name == "colBtnParaCima2")
                {
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvMidiasZONA2.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place up.
                        gdvMidiasZONA2.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA2.Rows.Insert(toIndex, row);
                        gdvMidiasZONA2.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvMidiasZONA2.Columns[e.ColumnIndex].Name == "colBtnParaBaixo2")
                {
                    if (e.RowIndex < gdvMidiasZONA2.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvMidiasZONA2.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place down.
                        gdvMidiasZONA2.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA2.Rows.Insert(toIndex, row);
                        gdvMidiasZONA2.Rows[toIndex].Selected = true;
                    }
                }
                else
                {
                    MostrarControleMidiaZONA2();
                }
            }
        }

        /// <summary>
        /// Zone 3 copy of the zone 1 click routing, resetting indexMediaPlayingExecutingZONA3 after
        /// a removal.
        /// </summary>
        private void gdvMidiasZONA3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal again relies on the remove column being at position 0.
                    gdvMidiasZONA3.Rows.RemoveAt(e.RowIndex);
                    // -1 marks an empty zone 3 grid, otherwise the first selected row's index is
                    // kept.
                    indexMediaPlayingExecutingZONA3 = gdvMidiasZONA3.Rows.Count > 0 ? gdvMidiasZONA3.SelectedRows[0].Index : -1;
                }
                else if (gdvMidiasZONA3.Columns[e.ColumnIndex].Name == "colBtnParaCima3")
                {
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvMidiasZONA3.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place up.
                        gdvMidiasZONA3.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA3.Rows.Insert(toIndex, row);
                        gdvMidiasZONA3.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvMidiasZONA3.Columns[e.ColumnIndex].Name == "colBtnParaBaixo3")
                {
                    if (e.RowIndex < gdvMidiasZONA3.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvMidiasZONA3.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place down.
                        gdvMidiasZONA3.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA3.Rows.Insert(toIndex, row);
                        gdvMidiasZONA3.Rows[toIndex].Selected = true;
                    }
                }
                else
                {
                    MostrarControleMidiaZONA3();
                }
            }
        }

        /// <summary>
        /// Zone 4 copy of the zone 1 click routing, resetting indexMediaPlayingExecutingZONA4 after
        /// a removal.
        /// </summary>
        private void gdvMidiasZONA4_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal again relies on the remove column being at position 0.
                    gdvMidiasZONA4.Rows.RemoveAt(e.RowIndex);
                    // -1 marks an empty zone 4 grid, otherwise the first selected row's index is
                    // kept.
                    indexMediaPlayingExecutingZONA4 = gdvMidiasZONA4.Rows.Count > 0 ? gdvMidiasZONA4.SelectedRows[0].Index : -1;
                }
                else if (gdvMidiasZONA4.Columns[e.ColumnIndex].Name == "colBtnParaCima4")
                {
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvMidiasZONA4.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place up.
                        gdvMidiasZONA4.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA4.Rows.Insert(toIndex, row);
                        gdvMidiasZONA4.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvMidiasZONA4.Columns[e.ColumnIndex].Name == "colBtnParaBaixo4")
                {
                    if (e.RowIndex < gdvMidiasZONA4.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvMidiasZONA4.Rows[e.RowIndex];
                        // Same remove-then-insert move as in zone 1, one place down.
                        gdvMidiasZONA4.Rows.RemoveAt(e.RowIndex);
                        gdvMidiasZONA4.Rows.Insert(toIndex, row);
                        gdvMidiasZONA4.Rows[toIndex].Selected = true;
                    }
                }
                else
                {
                    MostrarControleMidiaZONA4();
                }
            }
        }

        /// <summary>
        /// With a row selected, the preview is refreshed for it. With none, for example after the
        /// last row is removed, both wmaVideoZONA1 and pctZONA1 are hidden so nothing from a row
        /// that is gone stays on screen.
        /// </summary>
        private void gdvMidiasZONA1_SelectionChanged(object sender, EventArgs e)
        {
            if (gdvMidiasZONA1.SelectedRows.Count > 0)
            {
                MostrarControleMidiaZONA1();
            }
            else
            {
                // Both controls are hidden because with no row there is nothing to decide which of
                // them should show.
                wmaVideoZONA1.Visible = false;
                pctZONA1.Visible = false;
            }
        }

        /// <summary>
        /// Zone 2 copy: refreshes the preview or hides wmaVideoZONA2 and pctZONA2 when nothing is
        /// selected.
        /// </summary>
        private void gdvMidiasZONA2_SelectionChanged(object sender, EventArgs e)
        {
            if (gdvMidiasZONA2.SelectedRows.Count > 0)
            {
                MostrarControleMidiaZONA2();
            }
            else
            {
                wmaVideoZONA2.Visible = false;
                pctZONA2.Visible = false;
            }
        }

        /// <summary>
        /// Zone 3 copy: refreshes the preview or hides wmaVideoZONA3 and pctZONA3 when nothing is
        /// selected.
        /// </summary>
        private void gdvMidiasZONA3_SelectionChanged(object sender, EventArgs e)
        {
            if (gdvMidiasZONA3.SelectedRows.Count > 0)
            {
                MostrarControleMidiaZONA3();
            }
            else
            {
                wmaVideoZONA3.Visible = false;
                pctZONA3.Visible = false;
            }
        }

        /// <summary>
        /// Zone 4 copy: refreshes the preview or hides wmaVideoZONA4 and pctZONA4 when nothing is
        /// selected.
        /// </summary>
        private void gdvMidiasZONA4_SelectionChanged(object sender, EventArgs e)
        {
            if (gdvMidiasZONA4.SelectedRows.Count > 0)
            {
                MostrarControleMidiaZONA4();
            }
            else
            {
                wmaVideoZONA4.Visible = false;
                pctZONA4.Visible = false;
            }
        }

        /// <summary>
        /// Only a change in the column at position 1 refreshes the zone 1 preview, so edits to
        /// other cells leave it as it is until the next click or selection change.
        /// </summary>
        private void gdvMidiasZONA1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Matched by position, so reordering the grid's columns changes which edit triggers
            // the refresh.
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidiaZONA1();
            }
        }

        /// <summary>
        /// Zone 2 copy: only a change in column position 1 refreshes its preview.
        /// </summary>
        private void gdvMidiasZONA2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidiaZONA2();
            }
        }

        /// <summary>
        /// Zone 3 copy: only a change in column position 1 refreshes its preview.
        /// </summary>
        private void gdvMidiasZONA3_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidiaZONA3();
            }
        }

        /// <summary>
        /// Zone 4 copy: only a change in column position 1 refreshes its preview.
        /// </summary>
        private void gdvMidiasZONA4_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidiaZONA4();
            }
        }

        #endregion Mídias

        #region ZONA1 Notícia

        /// <summary>
        /// Opens a lookup of news records for zone 1 and passes the chosen record's id, with
        /// default times, to AdicionarNoticiaZona1. Zones 2 to 4 repeat this with their own
        /// Adicionar method.
        /// </summary>
        private void btnAdicionarNoticiaZona1_Click(object sender, EventArgs e)
        {
            try
            {
                // Stays 0 unless the lookup is confirmed and returns an ID.
                int id = 0;
                string sqltemp = @"select id_cad_noticia, descricao, usa_rss, url_rss, dh_cadastro, dh_alteracao, inativo from cad_noticia";
                // Built over Global.db with the two identifying strings passed as given.
                Draberix.Forms.AdvancedQuery qry = new Draberix.Forms.AdvancedQuery(Global.db, "frmCadNoticia", "CadastroNoticia");
                qry.Sql = sqltemp;
                // Only rows with inativo = 'N' are offered, so inactive news cannot be picked
                // here.
                qry.AditionalFilter = " inativo = 'N' ";
                qry.Table = " cad_noticia";
                // Each column takes a caption, a source field and a width. The two date columns
                // also take left alignment and a day/month/year 24-hour display format.
                qry.AddColumn("ID.", "id_cad_noticia", 90);
                qry.AddColumn("Notícia Manual", "descricao", 180);
                qry.AddColumn("Usa RSS", "usa_rss", 50);
                qry.AddColumn("RSS", "url_rss", 150);
                qry.AddColumn("Data de Cadastro", "dh_cadastro", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Data de Alteração", "dh_alteracao", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Inativo", "inativo", 50);

                // Nothing is added unless the user confirms a choice.
                if (qry.Confirmed())
                {
                    // Control.Update repaints any invalidated parts of the form, such as areas the
                    // closed lookup covered, before the row is added.
                    this.Update();
                    // A null ID becomes 0 instead of reaching ToInt.
                    id = qry.ID != null ? qry.ID.ToInt() : 0;
                    // Both time arguments take the first entry of horarios, the same defaults used
                    // for new media rows.
                    AdicionarNoticiaZona1(id, horarios.FirstOrDefault(), horarios.FirstOrDefault());
                }
            }
            catch (Exception qEx)
            {
                // Any exception from the lookup or from adding the news is logged through
                // Global.logEv and not rethrown, so the click handler ends normally.
                Global.logEv.Save(qEx);
            }
        }

        /// <summary>
        /// Routes a click in the zone 1 news grid with the same remove and move logic as the media
        /// grids, but with no preview to refresh and no playing index to reset; clicks on other
        /// columns do nothing.
        /// </summary>
        private void gdvNoticiaZONA1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal is matched on column position 0, so the remove column must stay
                    // first.
                    gdvNoticiaZONA1.Rows.RemoveAt(e.RowIndex);
                }
                else if (gdvNoticiaZONA1.Columns[e.ColumnIndex].Name == "colBtnParaCimaNoticiaZona1")
                {
                    // The top row cannot move up.
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvNoticiaZONA1.Rows[e.RowIndex];
                        // Remove-then-insert move of the same row object, one place up; e.g. row 2
                        // goes to index 1.
                        gdvNoticiaZONA1.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA1.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA1.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvNoticiaZONA1.Columns[e.ColumnIndex].Name == "colBtnParaBaixoNoticiaZona1")
                {
                    // The last row cannot move down, which also keeps toIndex in range.
                    if (e.RowIndex < gdvNoticiaZONA1.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvNoticiaZONA1.Rows[e.RowIndex];
                        // Remove-then-insert move of the same row object, one place down; e.g. row
                        // 0 of 3 is reinserted at 1, after the former row 1.
                        gdvNoticiaZONA1.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA1.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA1.Rows[toIndex].Selected = true;
                    }
                }
            }
        }

        #endregion ZONA1 Notícia

        #region ZONA2 Notícia

        /// <summary>
        /// Zone 2 copy of the zone 1 news lookup, ending in AdicionarNoticiaZona2.
        /// </summary>
        private void btnAdicionarNoticiaZona2_Click(object sender, EventArgs e)
        {
            try
            {
                int id = 0;
                string sqltemp = @"select id_cad_noticia, descricao, usa_rss, url_rss, dh_cadastro, dh_alteracao, inativo from cad_noticia";
                Draberix.Forms.AdvancedQuery qry = new Draberix.Forms.AdvancedQuery(Global.db, "frmCadNoticia", "CadastroNoticia");
                qry.Sql = sqltemp;
                // Only news with inativo = 'N' can be chosen.
                qry.AditionalFilter = " inativo = 'N' ";
                qry.Table = " cad_noticia";
                qry.AddColumn("ID.", "id_cad_noticia", 90);
                qry.AddColumn("Notícia Manual", "descricao", 180);
                qry.AddColumn("Usa RSS", "usa_rss", 50);
                qry.AddColumn("RSS", "url_rss", 150);
                qry.AddColumn("Data de Cadastro", "dh_cadastro", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Data de Alteração", "dh_alteracao", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Inativo", "inativo", 50);

                if (qry.Confirmed())
                {
                    this.Update();
                    // A null ID becomes 0.
                    id = qry.ID != null ? qry.ID.ToInt() : 0;
                    AdicionarNoticiaZona2(id, horarios.FirstOrDefault(), horarios.FirstOrDefault());
                }
            }
            catch (Exception qEx)
            {
                // Errors are logged and not rethrown.
                Global.logEv.Save(qEx);
            }
        }

        /// <summary>
        /// Zone 2 copy of the zone 1 news grid click routing.
        /// </summary>
        private void gdvNoticiaZONA2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal relies on the remove column being at position 0.
                    gdvNoticiaZONA2.Rows.RemoveAt(e.RowIndex);
                }
                else if (gdvNoticiaZONA2.Columns[e.ColumnIndex].Name == "colBtnParaCimaNoticiaZona2")
                {
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvNoticiaZONA2.Rows[e.RowIndex];
                        // Same one-place-up move by remove and reinsert.
                        gdvNoticiaZONA2.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA2.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA2.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvNoticiaZONA2.Columns[e.ColumnIndex].Name == "colBtnParaBaixoNoticiaZona2")
                {
                    if (e.RowIndex < gdvNoticiaZONA2.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvNoticiaZONA2.Rows[e.RowIndex];
                        // Same one-place-down move by remove and reinsert.
                        gdvNoticiaZONA2.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA2.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA2.Rows[toIndex].Selected = true;
                    }
                }
            }
        }

        #endregion ZONA2 Notícia

        #region ZONA3 Notícia

        /// <summary>
        /// Zone 3 copy of the zone 1 news lookup, ending in AdicionarNoticiaZona3.
        /// </summary>
        private void btnAdicionarNoticiaZona3_Click(object sender, EventArgs e)
        {
            try
            {
                int id = 0;
                string sqltemp = @"select id_cad_noticia, descricao, usa_rss, url_rss, dh_cadastro, dh_alteracao, inativo from cad_noticia";
                Draberix.Forms.AdvancedQuery qry = new Draberix.Forms.AdvancedQuery(Global.db, "frmCadNoticia", "CadastroNoticia");
                qry.Sql = sqltemp;
                // Only news with inativo = 'N' can be chosen.
                qry.AditionalFilter = " inativo = 'N' ";
                qry.Table = " cad_noticia";
                qry.AddColumn("ID.", "id_cad_noticia", 90);
                qry.AddColumn("Notícia Manual", "descricao", 180);
                qry.AddColumn("Usa RSS", "usa_rss", 50);
                qry.AddColumn("RSS", "url_rss", 150);
                qry.AddColumn("Data de Cadastro", "dh_cadastro", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Data de Alteração", "dh_alteracao", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Inativo", "inativo", 50);

                if (qry.Confirmed())
                {
                    this.Update();
                    // A null ID becomes 0.
                    id = qry.ID != null ? qry.ID.ToInt() : 0;
                    AdicionarNoticiaZona3(id, horarios.FirstOrDefault(), horarios.FirstOrDefault());
                }
            }
            catch (Exception qEx)
            {
                // Errors are logged and not rethrown.
                Global.logEv.Save(qEx);
            }
        }

        /// <summary>
        /// Zone 3 copy of the zone 1 news grid click routing.
        /// </summary>
        private void gdvNoticiaZONA3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                //Remover
                if (e.ColumnIndex == 0)
                {
                    // Removal relies on the remove column being at position 0.
                    gdvNoticiaZONA3.Rows.RemoveAt(e.RowIndex);
                }
                else if (gdvNoticiaZONA3.Columns[e.ColumnIndex].Name == "colBtnParaCimaNoticiaZona3")
                {
                    if (e.RowIndex > 0)
                    {
                        int toIndex = e.RowIndex - 1;
                        DataGridViewRow row = gdvNoticiaZONA3.Rows[e.RowIndex];
                        // Same one-place-up move by remove and reinsert.
                        gdvNoticiaZONA3.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA3.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA3.Rows[toIndex].Selected = true;
                    }
                }
                else if (gdvNoticiaZONA3.Columns[e.ColumnIndex].Name == "colBtnParaBaixoNoticiaZona3")
                {
                    if (e.RowIndex < gdvNoticiaZONA3.Rows.Count - 1)
                    {
                        int toIndex = e.RowIndex + 1;
                        DataGridViewRow row = gdvNoticiaZONA3.Rows[e.RowIndex];
                        // Same one-place-down move by remove and reinsert.
                        gdvNoticiaZONA3.Rows.RemoveAt(e.RowIndex);
                        gdvNoticiaZONA3.Rows.Insert(toIndex, row);
                        gdvNoticiaZONA3.Rows[toIndex].Selected = true;
                    }
                }
            }
        }

        #endregion ZONA3 Notícia

        #region ZONA4 Notícia

        /// <summary>
        /// Zone 4 copy of the zone 1 news lookup, ending in AdicionarNoticiaZona4.
        /// </summary>
        private void btnAdicionarNoticiaZona4_Click(object sender, EventArgs e)
        {
            try
            {
                int id = 0;
                string sqltemp = @"select id_cad_noticia, descricao, usa_rss, url_rss, dh_cadastro, dh_alteracao, inativo from cad_noticia";
                Draberix.Forms.AdvancedQuery qry = new Draberix.Forms.AdvancedQuery(Global.db, "frmCadNoticia", "CadastroNoticia");
                qry.Sql = sqltemp;
                // Only news with inativo = 'N' can be chosen.
                qry.AditionalFilter = " inativo = 'N' ";
                qry.Table = " cad_noticia";
                qry.AddColumn("ID.", "id_cad_noticia", 90);
                qry.AddColumn("Notícia Manual", "descricao", 180);
                qry.AddColumn("Usa RSS", "usa_rss", 50);
                qry.AddColumn("RSS", "url_rss", 150);
                qry.AddColumn("Data de Cadastro", "dh_cadastro", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Data de Alteração", "dh_alteracao", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                qry.AddColumn("Inativo", "inativo", 50);

                if (qry.Confirmed())
                {
                    this.Update();
                    // A null ID becomes 0.
                    id = qry.ID != null ? qry.ID.ToInt() : 0;
                    AdicionarNoticiaZona4(id, horarios.FirstOrDefault(), horarios.FirstOrDefault());
                }
            }
            catch (Exception qEx)
            {
                // Errors from the lookup or from AdicionarNoticiaZona4 are logged and not
                // rethrown.
                Global.logEv.Save(qEx);
            }
        }

        #endregion ZONA4 Notícia
    }
}
