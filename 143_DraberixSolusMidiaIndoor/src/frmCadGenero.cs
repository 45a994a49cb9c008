/*
 * Edits one genre record and the ordered list of media files shown for it. On load in edit mode,
 * OnLoad reads the record, fills the display-time choices from the schedule table and rebuilds the
 * grid from stored media rows. SelecionarMidia appends a grid row, and MostrarControleMidia
 * previews the selected row's file. The preview is an image in the picture box or a video in the
 * media player, depending on the file extension. ToConfirm saves the record, deletes all stored
 * media rows for its ID and then re-inserts one row per grid row. Each file is copied first into
 * the tpd_files folder beside the executable, and the base confirmation runs only if every step
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Functions;

using Draberix.Models;
using Microsoft.Win32;
using Draberix.Sql_Assistant;
using System.Data;
using Draberix.Controls;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadGenero : mdlBaseEdit
    {
        /// <summary>
        /// Grid index of the row whose video is currently loaded in the player, or -1 when none is.
        /// MostrarControleMidia compares it with the selected row so that selecting the same video
        /// row again does not reload the player.
        /// </summary>
        int indexMediaPlayingExecuting = -1;
        /// <summary>
        /// Display times offered in the time column, with no duplicates. OnLoad fills it only when
        /// an existing record is found in edit mode; otherwise it stays empty and new rows get a
        /// null time.
        /// </summary>
        List<string> horarios = new List<string>();
        /// <summary>
        /// Remembers the filter (images or videos) chosen in the previous open dialog, so the next
        /// dialog reopens on the same one.
        /// </summary>
        int lastFilterIndex = 0;
        public frmCadGenero()
        {
            InitializeComponent();
            ShowIcon = false;
            Text = "Cadastro de Gênero";
            // OnLoad reads StatusForm and ID, so it runs on the Load event, after the base form
            // has set them, rather than in the constructor.
            Load += new EventHandler(frmCadLoja_Load);
        }

        /// <summary>
        /// Asks the user for one image or video file and appends it as the new last grid row, with
        /// fill mode "None" and the first display time as defaults. It then selects that row and
        /// previews it.
        /// </summary>
        private void SelecionarMidia()
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.FileName = "";
            dlg.DefaultExt = "";
            // Two filter entries separated by "|": image extensions and video extensions. They
            // match the extensions MostrarControleMidia recognises, apart from letter case, which
            // that method ignores.
            dlg.Filter = "Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;";
            dlg.FilterIndex = lastFilterIndex;
            
            // The Microsoft.Win32 dialog returns a nullable bool, and only an explicit true means
            // the user picked a file.
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results 
            if (result == true) 
            { 
                string caminho = dlg.FileName;
                lastFilterIndex = dlg.FilterIndex;
                FileInfo fileInfo = new FileInfo(caminho);
                string extencao = fileInfo.Extension;
                // Rows.Add appends at the end, so every following line addresses the new row as
                // Rows.Count - 1.
                gdvMidias.Rows.Add();
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnRemover"].Value = "Remover";
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colcbxTipoPreenchimento"].Value = "None";
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtCaminhoArquivo"].Value = caminho;
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtTempoExibicao"].Value = horarios.FirstOrDefault();
                // Arrow glyphs shown as the text of the move-up and move-down button cells handled
                // in gdvMidias_CellClick.
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaCima"].Value = "«";
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaBaixo"].Value = "»";
                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Selected = true;

                // Called directly so the preview also switches to the new row.
                MostrarControleMidia();
            } 
        }
        /// <summary>
        /// Returns the result of the validation run, and ToConfirm proceeds only when it is false.
        /// A non-positive genre code or an empty description are the two checks.
        /// </summary>
        private bool FaltaPreencher()
        {
            ValidadeField field = new ValidadeField();
            field.Add(txtCodigoGenero, "* Código Gênero", txtCodigoGenero.AsInt <= 0);
            field.Add(txtNome, "* Descrição", string.IsNullOrEmpty(txtNome.Text));
            return field.Exec("Falta preencher: ", false, true);
        }
        /// <summary>
        /// Saves the genre, then replaces its media list. The header row is inserted or updated
        /// first, so that ID holds the key the media rows refer to. Every existing cad_genero_midia
        /// row for that ID is then deleted and one row is inserted per grid row, in grid order.
        /// base.ToConfirm runs only if that whole sequence succeeds.
        /// </summary>
        public override void ToConfirm()
        {
            if (!FaltaPreencher())
            {
                SqlAssistant sql = new SqlAssistant(Global.db, "cad_genero");
                sql.Clear();
                DateTime date = Global.db.DateTimeServer();
                sql.AddField("cod_genero", txtCodigoGenero.AsInt);
                sql.AddField("descricao", txtNome.Text);
                sql.AddField("inativo", chkInativo.Checked);
                bool ok = false;
                int countMedia = 0;
                if (StatusForm == enmStatusForm.Incluir)
                {
                    int _id = 0;
                    // In insert mode the new key comes back in _id and is stored in ID. All later
                    // uses of ID.ToInt() in this method, such as the delete, the file names and
                    // the media inserts, then refer to the new record.
                    ok = sql.Insert(out _id, "id_cad_genero");
                    ID.CentralObject = _id;
                }
                else if (StatusForm == enmStatusForm.Alterar)
                {
                    ok = sql.Update("WHERE id_cad_genero  = " + ID.ToInt());
                }
                if (ok)
                {
                    bool okMidias = false;
                    //limpar registros anteriores
                    bool okClear = Global.db.ToModify("delete from cad_genero_midia where id_cad_genero = " + ID.ToInt());
                    
                    if (gdvMidias.Rows.Count > 0)
                    {
                        if (okClear)
                        {
                            // countMedia grows only when an iteration finishes, because every
                            // failure path exits with break. With three rows and a failure on the
                            // second (count 1), the loop stops with countMedia 1, which is not 3,
                            // so okMidias stays false.
                            for (int count = 0; count < gdvMidias.Rows.Count; count++, countMedia++)
                            {
                                string caminho = ConvertValue.ToString(gdvMidias.Rows[count].Cells["colTxtCaminhoArquivo"].Value);
                                string tempoExibicao = ConvertValue.ToString(gdvMidias.Rows[count].Cells["colTxtTempoExibicao"].Value);
                                // Column index 1 is colcbxTipoPreenchimento, following the order
                                // in which the designer adds the columns.
                                string tipoPreenchimento = ConvertValue.ToString(gdvMidias.Rows[count].Cells[1].Value);
                                // Grid paths are plain file paths, and Uri.LocalPath turns them
                                // back into a local path for the copy.
                                var uri = new Uri(caminho);
                                string dir = "";
                                string destFile = "";
                                //move para o diretorio padrão. 
                                try
                                {
                                    if (!string.IsNullOrEmpty(uri.LocalPath))
                                    {
                                        string md5 = Global.GeraMD5(caminho);
                                        string nomeArquivo = Path.GetFileName(uri.LocalPath);
                                        string extencao = Path.GetExtension(uri.LocalPath);
                                        dir = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + @"\tpd_files\";
                                        // Target name is gen_id_<ID>_<md5 of caminho><extension>.
                                        // For ID 7 and a .png this gives
                                        // tpd_files\gen_id_7_<md5>.png, so names from different
                                        // genres cannot collide.
                                        destFile = dir + "gen_id_" + ID.ToInt() + "_" + md5 + extencao;

                                        // If a file with that name is already in tpd_files, it is
                                        // reused and no copy is made.
                                        if (!File.Exists(destFile))
                                        {
                                            // The copy keeps the original file name inside dir, so
                                            // the move below renames dir + nomeArquivo to the
                                            // final target name.
                                            if (!Files.Copy(uri.LocalPath, dir))
                                            {
                                                MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + dir.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                // Stops the loop with countMedia short of the row
                                                // count, so the form is not confirmed. Rows inserted
                                                // before the failure stay in the table.
                                                break;
                                            }
                                            File.Move(dir + nomeArquivo, destFile);
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Global.logEv.Save(e);
                                    MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + dir.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }

                                // Only the file name is stored; OnLoad rebuilds the full path by
                                // prefixing the tpd_files folder.
                                var nome = Path.GetFileName(destFile);
                                var sqlMidia = new SqlAssistant(Global.db);

                                sqlMidia.Table = "cad_genero_midia";
                                sqlMidia.AddField("nome_midia", nome);
                                sqlMidia.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                                sqlMidia.AddField("tempo_exibicao", tempoExibicao);
                                sqlMidia.AddField("id_cad_genero", ID.ToInt());
                                bool okIns = sqlMidia.Insert();
                                if (!okIns)
                                {
                                    MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + dir.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    break;
                                }
                            }
                            // True only if the loop reached every row without a break.
                            okMidias = countMedia == gdvMidias.Rows.Count;
                        }
                    }
                    // This runs only when every media row was copied and inserted, or the grid is
                    // empty and the old media rows were cleared.
                    if (okMidias || (okClear && gdvMidias.Rows.Count == 0))
                    {
                        base.ToConfirm();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the preview for the selected row. Both viewers are hidden first, and then one
        /// is shown according to the lowercased file extension. An unlisted extension, or no
        /// selection, leaves both hidden.
        /// </summary>
        private void MostrarControleMidia()
        {
            ptbImagem.Visible = false;
            axWindowsMediaPlayer1.Visible = false;
            if (gdvMidias.SelectedRows.Count > 0)
            {
                var caminho = ConvertValue.ToString(gdvMidias.Rows[gdvMidias.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo"].Value);
                var extencao = Path.GetExtension(caminho).ToLower();
                if (!string.IsNullOrEmpty(caminho))
                {
                    // Image preview: fill mode and display time become editable again, any loaded
                    // video is dropped, and the picture box shows the file with the size mode
                    // chosen in the row.
                    Action actionImagem = delegate()
                        {
                            gdvMidias.Columns["colcbxTipoPreenchimento"].ReadOnly = false;
                            gdvMidias.Columns["colTxtTempoExibicao"].ReadOnly = false;
                            // Reset before the comparison, so this test always succeeds for a
                            // selected row and the player URL is always cleared when an image is
                            // shown.
                            indexMediaPlayingExecuting = -1;
                            if (indexMediaPlayingExecuting != gdvMidias.SelectedRows[0].Index)
                            {
                                axWindowsMediaPlayer1.URL = "";
                            }

                            // Maps the grid's fill-mode names to PictureBoxSizeMode values: None
                            // to Normal, Uniform to Zoom, Fill to StretchImage and UniformToFill
                            // to CenterImage. Any other text keeps Normal.
                            var type = gdvMidias.Rows[gdvMidias.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento"].Value.ToString();
                            var sizeImage = PictureBoxSizeMode.Normal;
                            if (!string.IsNullOrEmpty(type))
                            {

                                switch (type)
                                {
                                    case "None":
                                        sizeImage = PictureBoxSizeMode.Normal;
                                        break;

                                    case "Uniform":
                                        sizeImage = PictureBoxSizeMode.Zoom;
                                        break;

                                    case "Fill":
                                        sizeImage = PictureBoxSizeMode.StretchImage;
                                        break;

                                    case "UniformToFill":
                                        sizeImage = PictureBoxSizeMode.CenterImage;
                                        break;

                                    default:

                                        break;
                                }

                            }
                            ptbImagem.SizeMode = sizeImage;
                            // PictureBox.Load sets ImageLocation, so a file that is already
                            // displayed is not read from disk again when only the size mode
                            // changes.
                            if (ptbImagem.ImageLocation != caminho)
                            {
                                ptbImagem.Load(caminho);
                            }
                            ptbImagem.Dock = DockStyle.Fill;
                            ptbImagem.Visible = true;
                            axWindowsMediaPlayer1.Visible = false;

                        };

                    // Video preview: the fill-mode and time columns become read-only for the whole
                    // grid while a video row is selected. The player URL is set only when a
                    // different row is selected, so clicking the playing row again does not
                    // restart it.
                    Action actionVideo = delegate()
                        {
                            gdvMidias.Columns["colcbxTipoPreenchimento"].ReadOnly = true;
                            gdvMidias.Columns["colTxtTempoExibicao"].ReadOnly = true;
                            if (indexMediaPlayingExecuting != gdvMidias.SelectedRows[0].Index)
                            {
                                axWindowsMediaPlayer1.URL = caminho;
                            }
                            // Records which row is loaded in the player, for the check above on
                            // the next call.
                            indexMediaPlayingExecuting = gdvMidias.SelectedRows[0].Index;
                            axWindowsMediaPlayer1.Dock = DockStyle.Fill;
                            ptbImagem.Visible = false;
                            axWindowsMediaPlayer1.Visible = true;
                        };

                    switch (extencao)
                    {
                        case ".png":
                            actionImagem();
                            break;

                        case ".jpg":
                            actionImagem();
                            break;

                        case ".bmp":
                            actionImagem();
                            break;

                        case ".avi":
                            actionVideo();
                            break;

                        case ".divx":
                            actionVideo();
                            break;

                        case ".mpeg":
                            actionVideo();
                            break;

                        case ".mpg":
                            actionVideo();
                            break;

                        case ".wmv":
                            actionVideo();
                            break;

                        case ".mp4":
                            actionVideo();
                            break;

                        default:

                            break;
                    }
                }

            }

        }
        
        /// <summary>
        /// Sets the window title by mode. In edit mode it loads the genre fields, the display-time
        /// choices and the media rows, and then selects and previews the last row. Insert mode only
        /// sets the title and focuses the description.
        /// </summary>
        private void OnLoad()
        {
            if (StatusForm == enmStatusForm.Incluir)
            {
                Text = "Novo Cadastro de Gênero";
            }
            else if (StatusForm == enmStatusForm.Alterar)
            {
                Text = "Alteração de Cadastro de Gênero";

                txtID.AsInt = ID.ToInt();

                DataSet ds = Global.db.AsDataset("select * from cad_genero where id_cad_genero = " + ID.ToInt());
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        txtCodigoGenero.AsInt = ConvertValue.ToInt("cod_genero", ds);
                        txtNome.Text = ConvertValue.ToString("descricao", ds);
                        chkInativo.Checked = ConvertValue.ToBool("inativo", ds);

                        // "00:00:00" is added first, so it is the default that SelecionarMidia
                        // takes through horarios.FirstOrDefault(). Empty and repeated schedule
                        // times are then skipped, so that the list and the combo items stay
                        // identical.
                        var dsHorarios = Global.db.AsDataset("select * from cfg_cad_horario");

                        var colTempoExibicao = (gdvMidias.Columns["colTxtTempoExibicao"] as DataGridViewComboBoxColumn);
                        colTempoExibicao.Items.Add("00:00:00");
                        horarios.Add("00:00:00");
                        if (dsHorarios.Tables.Count > 0)
                        {
                            if (dsHorarios.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsHorarios.Tables[0].Rows.Count; i++)
                                {
                                    string horario = ConvertValue.ToString("horario", i, dsHorarios);
                                    if (!string.IsNullOrEmpty(horario))
                                    {
                                        if (!horarios.Contains(horario))
                                        {
                                            horarios.Add(horario);
                                            colTempoExibicao.Items.Add(horario);
                                        }
                                    }
                                }
                            }
                        }
                        //carrega as midias do gênero (arquivo)
                        var dsMidias = Global.db.AsDataset("select * from cad_genero_midia where id_cad_genero = " + ID.ToInt());
                                
                        if (dsMidias.Tables.Count >0 && dsMidias.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < dsMidias.Tables[0].Rows.Count; i++)
                            {
                                string nomeMidia = ConvertValue.ToString("nome_midia", i, dsMidias);
                                string tempoExibicao = ConvertValue.ToString("tempo_exibicao", i, dsMidias);

                                // Stored media rows whose file is missing from tpd_files are not
                                // added to the grid. The next save deletes and re-inserts from the
                                // grid, so those rows are then gone from the table too.
                                string caminho = Path.GetDirectoryName(Application.ExecutablePath) + @"\tpd_files\" + nomeMidia;
                                if (File.Exists(caminho))
                                {
                                    string tipoPreenchimento = ConvertValue.ToString("tipo_preenchimento_midia", i, dsMidias);
                                    
                                    gdvMidias.Rows.Add();
                                    gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnRemover"].Value = "Remover";
                                    gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colcbxTipoPreenchimento"].Value = tipoPreenchimento;
                                    gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtCaminhoArquivo"].Value = caminho;
                                    gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaCima"].Value = "«";
                                    gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaBaixo"].Value = "»";

                                    // An empty stored time leaves the cell unset instead of
                                    // writing an empty string into the combo cell.
                                    if (!string.IsNullOrEmpty(tempoExibicao))
                                    {
                                        gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtTempoExibicao"].Value = tempoExibicao;
                                    }
                                }
                            }
                            if (gdvMidias.Rows.Count > 0)
                            {
                                gdvMidias.Rows[gdvMidias.Rows.Count - 1].Selected = true;
                                MostrarControleMidia();
                            }
                         }
                    }
                }
            }
            txtNome.Focus();
            txtNome.Select();
        }

        /// <summary>
        /// Handler of the "Adicionar Mídia" button.
        /// </summary>
        private void btnEscolherImagem_Click(object sender, EventArgs e)
        {
            SelecionarMidia();
        }

        /// <summary>
        /// Handles the grid's button columns: remove, move up and move down. A click in any other
        /// cell refreshes the preview. A negative RowIndex means the header was clicked and is
        /// ignored.
        /// </summary>
        private void gdvMidias_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (gdvMidias.Columns[e.ColumnIndex].Name == "colBtnRemover")
                {
                    gdvMidias.Rows.RemoveAt(e.RowIndex);
                    // After a removal, the selected row's index is treated as the one loaded in
                    // the player, or -1 once the grid is empty.
                    indexMediaPlayingExecuting = gdvMidias.Rows.Count > 0 ? gdvMidias.SelectedRows[0].Index : -1;
                }
                else if (gdvMidias.Columns[e.ColumnIndex].Name == "colBtnParaCima")
                {
                    // The first row cannot move up. For any other row, the same row object is
                    // removed and re-inserted one place higher and then reselected; for example,
                    // row 2 becomes row 1.
                    if (e.RowIndex > 0)
                    {
                        int indexNow = e.RowIndex - 1;
                        var row = gdvMidias.Rows[e.RowIndex];
                        gdvMidias.Rows.RemoveAt(e.RowIndex);
                        gdvMidias.Rows.Insert(indexNow, row);
                        gdvMidias.Rows[indexNow].Selected = true;
                    }
                }
                else if (gdvMidias.Columns[e.ColumnIndex].Name == "colBtnParaBaixo")
                {
                    // The last row cannot move down. Otherwise the row is re-inserted one place
                    // lower and reselected.
                    if (e.RowIndex < (gdvMidias.Rows.Count - 1))
                    {

                        int indexNow = e.RowIndex + 1;
                        var row = gdvMidias.Rows[e.RowIndex];
                        gdvMidias.Rows.RemoveAt(e.RowIndex);
                        gdvMidias.Rows.Insert(indexNow, row);
                        gdvMidias.Rows[indexNow].Selected = true;
                    }
                }
                else
                {
                    MostrarControleMidia();
                }
            }
        }
        /// <summary>
        /// Load handler attached in the constructor; it only forwards to OnLoad.
        /// </summary>
        private void frmCadLoja_Load(object sender, EventArgs e)
        {
            OnLoad();
        }

        private void gdvMidias_SelectionChanged(object sender, EventArgs e)
        {
            // With no selection, for example after the last row was removed, both viewers are
            // hidden directly.
            if (gdvMidias.SelectedRows.Count > 0)
            {
                MostrarControleMidia();
            }
            else
            {
                axWindowsMediaPlayer1.Visible = false;
                ptbImagem.Visible = false;
            }
        }

        private void gdvMidias_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 1 is the fill-mode combo, and re-running the preview applies the new size
            // mode to the image shown.
            if (e.ColumnIndex == 1)
            {
                MostrarControleMidia();
            }
        }
    }
}
