/*
 * Edits a grid's news and media for each display zone. The Carregar methods read a zone's
 * cad_grade_noticia rows and pass each one to the matching Adicionar method, which looks up the
 * news record and appends a row to that zone's grid. The Salvar methods go the other way: they
 * delete the zone's stored links for this grid's ID, then insert one link per grid row, in the
 * order the rows appear. The MostrarControleMidia methods preview the row selected in a zone's
 * media grid. They choose a picture box or a video player from the file's extension. Each zone
 * keeps its own playing-row index, so reselecting a video's row does not reload it.
 */
#region Usings
using System;
using System.Linq;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Draberix.Class;
using Draberix.Models;
using Draberix.Sql_Assistant;
using System.Windows.Media.Effects;
using Draberix.Dialog;
using System.IO;
using Draberix.ExtensionMethods;
using Draberix.Controls;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Microsoft.WindowsAPICodePack.Dialogs;
#endregion

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Interação lógica para frmCadGrade.xam
    /// </summary>
    public partial class frmCadGrade : mdlBaseEdit
    {
        #region Noticias
        /// <summary>
        /// Carrega Noticia Zona3 no datagridview
        /// </summary>
        private void CarregarNoticiaZona3()
        {
            // Reads only the zone 3 links of this grid. ID goes through ToInt, so the query text
            // receives a number.
            DataSet ds = Global.db.AsDataset("select * from cad_grade_noticia where cod_zona = 3 and id_cad_grade = " + this.ID.ToInt());
            // If a table comes back with no rows, the loop never runs and the grid is left
            // unchanged.
            if (ds.Tables.Count > 0)
            {
                // Rows are appended in the order the database returns them, because the query sets
                // no ordering.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // These ConvertValue overloads take the row index i and read that row's
                    // columns from the data set.
                    int idNoticia = ConvertValue.ToInt("id_cad_noticia", i, ds);
                    string exibirMidiaCada = ConvertValue.ToString("exibir_cada", i, ds);
                    string tempoExibicao = ConvertValue.ToString("tempo_exibicao", i, ds);
                    // Each stored link becomes a grid row through AdicionarNoticiaZona3, which
                    // also fetches the news text to show.
                    AdicionarNoticiaZona3(idNoticia, exibirMidiaCada, tempoExibicao);
                }
            }
        }

        /// <summary>
        /// Carrega Noticia Zona4 no datagridview
        /// </summary>
        private void CarregarNoticiaZona4()
        {
            // Same as the zone 3 loader, but filtered on cod_zona = 4.
            DataSet ds = Global.db.AsDataset("select * from cad_grade_noticia where cod_zona = 4 and id_cad_grade = " + this.ID.ToInt());
            if (ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    int idNoticia = ConvertValue.ToInt("id_cad_noticia", i, ds);
                    string exibirMidiaCada = ConvertValue.ToString("exibir_cada", i, ds);
                    string tempoExibicao = ConvertValue.ToString("tempo_exibicao", i, ds);
                    // Each row is handed to AdicionarNoticiaZona4, which builds the zone 4 grid
                    // row.
                    AdicionarNoticiaZona4(idNoticia, exibirMidiaCada, tempoExibicao);
                }
            }
        }

        /// <summary>
        /// Salva notícias da zona 1
        /// </summary>
        private void SalvarNoticiaZona1()
        {
            // Saving works as a full replace: every stored zone 1 link of this grid is deleted
            // first, so rows removed or reordered in the grid leave no stale links. The delete
            // runs even when the grid is empty, which clears the zone.
            bool ok = Global.db.ToModify("delete from cad_grade_noticia where cod_zona = 1 and id_cad_grade = " + this.ID.ToInt());

            // With no grid rows, the zone is left empty after the delete.
            if (gdvNoticiaZONA1.Rows.Count > 0)
            {
                // If the delete reports failure, nothing is inserted, so old and new links are
                // never mixed.
                if (ok)
                {
                    // Inserts follow the grid's row order. For example, after the user moves row 2
                    // above row 1, the former row 2 is inserted first.
                    for (int i = 0; i < gdvNoticiaZONA1.Rows.Count; i++)
                    {
                        // Cells are read by column name. AdicionarNoticiaZona1 filled the id cell
                        // when it added the row.
                        int idNoticia = ConvertValue.ToInt(this.gdvNoticiaZONA1.Rows[i].Cells["colTxtIdNoticiaZONA1"].Value);
                        string exibeCada = ConvertValue.ToString(this.gdvNoticiaZONA1.Rows[i].Cells["colTxtExibeCadaNoticiaZONA1"].Value);
                        string tempoExibicao = ConvertValue.ToString(this.gdvNoticiaZONA1.Rows[i].Cells["colcmbTempoExibicaoNoticiaZONA1"].Value);

                        // Each row gets its own SqlAssistant for cad_grade_noticia, filled with
                        // the grid ID, news ID, display values and zone code.
                        SqlAssistant sql = new SqlAssistant(Global.db);
                        sql.Table = "cad_grade_noticia";
                        sql.AddField("id_cad_grade", this.ID.ToInt());
                        sql.AddField("id_cad_noticia", idNoticia);
                        sql.AddField("exibir_cada", exibeCada);
                        sql.AddField("tempo_exibicao", tempoExibicao);
                        // The zone code written here is the value CarregarNoticiaZona1-style
                        // loaders filter on when reading the links back.
                        sql.AddField("cod_zona", 1);
                        ok = sql.Insert();

                        // The first failed insert stops the loop. Rows already inserted remain, so
                        // the zone then holds only the links before the failing row.
                        if (!ok)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Salva notícias da zona 2
        /// </summary>
        private void SalvarNoticiaZona2()
        {
            // Same replace-then-insert flow as SalvarNoticiaZona1, using cod_zona = 2 and the
            // gdvNoticiaZONA2 columns.
            bool ok = Global.db.ToModify("delete from cad_grade_noticia where cod_zona = 2 and id_cad_grade = " + this.ID.ToInt());

            if (gdvNoticiaZONA2.Rows.Count > 0)
            {
                // A failed delete skips every insert for zone 2.
                if (ok)
                {
                    for (int i = 0; i < gdvNoticiaZONA2.Rows.Count; i++)
                    {
                        int idNoticia = ConvertValue.ToInt(this.gdvNoticiaZONA2.Rows[i].Cells["colTxtIdNoticiaZONA2"].Value);
                        string exibeCada = ConvertValue.ToString(this.gdvNoticiaZONA2.Rows[i].Cells["colTxtExibeCadaNoticiaZONA2"].Value);
                        string tempoExibicao = ConvertValue.ToString(this.gdvNoticiaZONA2.Rows[i].Cells["colcmbTempoExibicaoNoticiaZONA2"].Value);

                        SqlAssistant sql = new SqlAssistant(Global.db);
                        sql.Table = "cad_grade_noticia";
                        sql.AddField("id_cad_grade", this.ID.ToInt());
                        sql.AddField("id_cad_noticia", idNoticia);
                        sql.AddField("exibir_cada", exibeCada);
                        sql.AddField("tempo_exibicao", tempoExibicao);
                        // Zone code 2 ties these rows to the zone 2 grid when they are loaded
                        // again.
                        sql.AddField("cod_zona", 2);
                        ok = sql.Insert();

                        // Stops at the first failed insert; earlier rows stay stored.
                        if (!ok)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Salva notícias da zona 3
        /// </summary>
        private void SalvarNoticiaZona3()
        {
            // Replaces the zone 3 links of this grid: delete first, then one insert per
            // gdvNoticiaZONA3 row.
            bool ok = Global.db.ToModify("delete from cad_grade_noticia where cod_zona = 3 and id_cad_grade = " + this.ID.ToInt());

            if (gdvNoticiaZONA3.Rows.Count > 0)
            {
                if (ok)
                {
                    for (int i = 0; i < gdvNoticiaZONA3.Rows.Count; i++)
                    {
                        // Reads the same three cells that AdicionarNoticiaZona3 fills, so a saved
                        // and reloaded row shows the same values.
                        int idNoticia = ConvertValue.ToInt(this.gdvNoticiaZONA3.Rows[i].Cells["colTxtIdNoticiaZONA3"].Value);
                        string exibeCada = ConvertValue.ToString(this.gdvNoticiaZONA3.Rows[i].Cells["colTxtExibeCadaNoticiaZONA3"].Value);
                        string tempoExibicao = ConvertValue.ToString(this.gdvNoticiaZONA3.Rows[i].Cells["colcmbTempoExibicaoNoticiaZONA3"].Value);

                        SqlAssistant sql = new SqlAssistant(Global.db);
                        sql.Table = "cad_grade_noticia";
                        sql.AddField("id_cad_grade", this.ID.ToInt());
                        sql.AddField("id_cad_noticia", idNoticia);
                        sql.AddField("exibir_cada", exibeCada);
                        sql.AddField("tempo_exibicao", tempoExibicao);
                        // Zone code 3 is the value CarregarNoticiaZona3 filters on.
                        sql.AddField("cod_zona", 3);
                        ok = sql.Insert();

                        // Stops at the first failed insert; earlier rows stay stored.
                        if (!ok)
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Salva notícias da zona 4
        /// </summary>
        private void SalvarNoticiaZona4()
        {
            // Replaces the zone 4 links of this grid, following the same delete-then-insert order
            // as the other zones.
            bool ok = Global.db.ToModify("delete from cad_grade_noticia where cod_zona = 4 and id_cad_grade = " + this.ID.ToInt());

            if (gdvNoticiaZONA4.Rows.Count > 0)
            {
                if (ok)
                {
                    for (int i = 0; i < gdvNoticiaZONA4.Rows.Count; i++)
                    {
                        int idNoticia = ConvertValue.ToInt(this.gdvNoticiaZONA4.Rows[i].Cells["colTxtIdNoticiaZONA4"].Value);
                        string exibeCada = ConvertValue.ToString(this.gdvNoticiaZONA4.Rows[i].Cells["colTxtExibeCadaNoticiaZONA4"].Value);
                        string tempoExibicao = ConvertValue.ToString(this.gdvNoticiaZONA4.Rows[i].Cells["colcmbTempoExibicaoNoticiaZONA4"].Value);

                        SqlAssistant sql = new SqlAssistant(Global.db);
                        sql.Table = "cad_grade_noticia";
                        sql.AddField("id_cad_grade", this.ID.ToInt());
                        sql.AddField("id_cad_noticia", idNoticia);
                        sql.AddField("exibir_cada", exibeCada);
                        sql.AddField("tempo_exibicao", tempoExibicao);
                        // Zone code 4 is the value CarregarNoticiaZona4 filters on.
                        sql.AddField("cod_zona", 4);
                        ok = sql.Insert();

                        // Stops at the first failed insert; earlier rows stay stored.
                        if (!ok)
                            break;
                    }
                }
            }
        }
        #endregion


        #region Método Midias
        
        /// <summary>
        /// Mostra a midia na tela ***** ZONA 1 *****
        /// </summary>
        private void MostrarControleMidiaZONA1()
        {
            //Esconder
            wmaVideoZONA1.Visible = false;
            // Both outputs start hidden. If no row is selected, the path is empty or the extension
            // is not listed, the zone 1 preview stays blank.
            pctZONA1.Visible = false;

            // Only the first selected row is previewed.
            if (gdvMidiasZONA1.SelectedRows.Count > 0)
            {
                string caminho = ConvertValue.ToString(gdvMidiasZONA1.Rows[gdvMidiasZONA1.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo1"].Value);
                // Lowercasing lets ".JPG" or ".Mp4" match the lowercase cases below. A path with
                // no extension gives an empty string and falls to the default case.
                string ext = System.IO.Path.GetExtension(caminho).ToLower();

                if (!string.IsNullOrEmpty(caminho))
                {
                    #region Imagem
                    // The image branch shows the file in pctZONA1 and clears any video in the
                    // zone.
                    Action acao1 = new Action(() =>
                    {

                        // Fill type and display time can be edited only for image rows; the video
                        // branch makes these columns read-only.
                        gdvMidiasZONA1.Columns["colcbxTipoPreenchimento1"].ReadOnly = false;
                        gdvMidiasZONA1.Columns["colTxtTempoExibicao1"].ReadOnly = false;


                        // Setting -1 marks that no video is loaded in zone 1. Selecting the
                        // earlier video row again afterwards will load its file anew.
                        indexMediaPlayingExecutingZONA1 = -1;                                               

                        // A selected row index is never negative, so right after the reset this
                        // test always passes. The player URL is then cleared, which unloads any
                        // video.
                        if (indexMediaPlayingExecutingZONA1 != gdvMidiasZONA1.SelectedRows[0].Index)
                            wmaVideoZONA1.URL = "";

                        //Tipo do preenchimento. Checar antes de dar Load na imagem
                        string tipo = gdvMidiasZONA1.Rows[gdvMidiasZONA1.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento1"].Value.ToString();
                        // This mode stays in place when the fill cell holds text not matched
                        // below.
                        PictureBoxSizeMode mode = PictureBoxSizeMode.Normal;

                        if (!string.IsNullOrEmpty(tipo))
                        {
                            // Maps the fill names to PictureBox modes. "Uniform" uses Zoom, which
                            // keeps the aspect ratio. "Fill" stretches the image to the box.
                            // "UniformToFill" centers the image at its own size.
                            switch (tipo)
                            {
                                case "None": mode = PictureBoxSizeMode.Normal; break;
                                case "Uniform": mode = PictureBoxSizeMode.Zoom; break;
                                case "Fill": mode = PictureBoxSizeMode.StretchImage; break;
                                case "UniformToFill": mode = PictureBoxSizeMode.CenterImage; break;
                            }
                        }

                        // The size mode is set before loading, so the image first appears with the
                        // chosen fit.
                        pctZONA1.SizeMode = mode;

                        // Load is skipped when ImageLocation already equals the path, so the same
                        // file is not read twice. Load itself sets ImageLocation, so the next call
                        // for this row finds a match.
                        if (pctZONA1.ImageLocation != caminho)
                            pctZONA1.Load(caminho);

                        // Docking fills the zone, whatever size the image is.
                        pctZONA1.Dock = DockStyle.Fill;
                        pctZONA1.Visible = true;
                        wmaVideoZONA1.Visible = false;
                    });
                    #endregion

                    #region Video
                    // The video branch shows the file in wmaVideoZONA1 and hides the picture box.
                    Action acao2 = new Action(() =>
                    {
                        // Locks the fill and time cells while a video row is selected.
                        gdvMidiasZONA1.Columns["colcbxTipoPreenchimento1"].ReadOnly = true;
                        gdvMidiasZONA1.Columns["colTxtTempoExibicao1"].ReadOnly = true;

                        // Example: row 3 is loaded and row 3 is selected again, so the URL is left
                        // alone and playback goes on. Selecting row 5 instead sets the URL to row
                        // 5's file.
                        if (indexMediaPlayingExecutingZONA1 != gdvMidiasZONA1.SelectedRows[0].Index)
                            wmaVideoZONA1.URL = caminho;

                        // Records the loaded row so later selections can be compared with it.
                        indexMediaPlayingExecutingZONA1 = gdvMidiasZONA1.SelectedRows[0].Index;

                        wmaVideoZONA1.Dock = DockStyle.Fill;
                        pctZONA1.Visible = false;
                        wmaVideoZONA1.Visible = true;
                    });
                    #endregion

                    #region Definição do Controle de Acordo com Extensão
                    // Only nine extensions are previewed: three image types run acao1 and six
                    // video types run acao2.
                    switch (ext)
                    {
                        case ".png": acao1(); break;
                        case ".jpg": acao1(); break;
                        case ".bmp": acao1(); break;

                        case ".avi": acao2(); break;
                        case ".divx": acao2(); break;
                        case ".mpeg": acao2(); break;
                        case ".mpg": acao2(); break;
                        case ".wmv": acao2(); break;
                        case ".mp4": acao2(); break;

                        // Any other extension, such as ".gif", leaves both controls hidden.
                        default: break;
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// Mostra a midia na tela ***** ZONA 2 *****
        /// </summary>
        private void MostrarControleMidiaZONA2()
        {
            //Esconder
            wmaVideoZONA2.Visible = false;
            // Zone 2 version of the preview, using its own controls, columns and
            // indexMediaPlayingExecutingZONA2.
            pctZONA2.Visible = false;

            if (gdvMidiasZONA2.SelectedRows.Count > 0)
            {
                string caminho = ConvertValue.ToString(gdvMidiasZONA2.Rows[gdvMidiasZONA2.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo2"].Value);
                // Lowercased, so extension matching ignores case.
                string ext = System.IO.Path.GetExtension(caminho).ToLower();

                if (!string.IsNullOrEmpty(caminho))
                {
                    #region Imagem
                    Action acao1 = new Action(() =>
                    {

                        // Unlocks the fill and time cells for an image row.
                        gdvMidiasZONA2.Columns["colcbxTipoPreenchimento2"].ReadOnly = false;
                        gdvMidiasZONA2.Columns["colTxtTempoExibicao2"].ReadOnly = false;


                        // As in zone 1, this reset makes the next test always true, so choosing an
                        // image clears the zone 2 player.
                        indexMediaPlayingExecutingZONA2 = -1;

                        if (indexMediaPlayingExecutingZONA2 != gdvMidiasZONA2.SelectedRows[0].Index)
                            wmaVideoZONA2.URL = "";

                        //Tipo do preenchimento. Checar antes de dar Load na imagem
                        string tipo = gdvMidiasZONA2.Rows[gdvMidiasZONA2.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento2"].Value.ToString();
                        PictureBoxSizeMode mode = PictureBoxSizeMode.Normal;

                        if (!string.IsNullOrEmpty(tipo))
                        {
                            switch (tipo)
                            {
                                case "None": mode = PictureBoxSizeMode.Normal; break;
                                case "Uniform": mode = PictureBoxSizeMode.Zoom; break;
                                case "Fill": mode = PictureBoxSizeMode.StretchImage; break;
                                case "UniformToFill": mode = PictureBoxSizeMode.CenterImage; break;
                            }
                        }

                        pctZONA2.SizeMode = mode;

                        // Reloads only when the path differs from the image already shown.
                        if (pctZONA2.ImageLocation != caminho)
                            pctZONA2.Load(caminho);

                        pctZONA2.Dock = DockStyle.Fill;
                        pctZONA2.Visible = true;
                        wmaVideoZONA2.Visible = false;
                    });
                    #endregion

                    #region Video
                    Action acao2 = new Action(() =>
                    {
                        gdvMidiasZONA2.Columns["colcbxTipoPreenchimento2"].ReadOnly = true;
                        gdvMidiasZONA2.Columns["colTxtTempoExibicao2"].ReadOnly = true;

                        // The same row reselected keeps its current playback; a different row
                        // loads its own file.
                        if (indexMediaPlayingExecutingZONA2 != gdvMidiasZONA2.SelectedRows[0].Index)
                            wmaVideoZONA2.URL = caminho;

                        indexMediaPlayingExecutingZONA2 = gdvMidiasZONA2.SelectedRows[0].Index;

                        wmaVideoZONA2.Dock = DockStyle.Fill;
                        pctZONA2.Visible = false;
                        wmaVideoZONA2.Visible = true;
                    });
                    #endregion

                    #region Definição do Controle de Acordo com Extensão
                    // Unlisted extensions leave zone 2 blank.
                    switch (ext)
                    {
                        case ".png": acao1(); break;
                        case ".jpg": acao1(); break;
                        case ".bmp": acao1(); break;

                        case ".avi": acao2(); break;
                        case ".divx": acao2(); break;
                        case ".mpeg": acao2(); break;
                        case ".mpg": acao2(); break;
                        case ".wmv": acao2(); break;
                        case ".mp4": acao2(); break;

                        default: break;
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// Mostra a midia na tela ***** ZONA 3 *****
        /// </summary>
        private void MostrarControleMidiaZONA3()
        {
            //Esconder
           wmaVideoZONA3.Visible = false;
            // Zone 3 version of the preview; the same show/hide rules apply to pctZONA3 and
            // wmaVideoZONA3.
            pctZONA3.Visible = false;

            if (gdvMidiasZONA3.SelectedRows.Count > 0)
            {
                string caminho = ConvertValue.ToString(gdvMidiasZONA3.Rows[gdvMidiasZONA3.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo3"].Value);
                string ext = System.IO.Path.GetExtension(caminho).ToLower();

                if (!string.IsNullOrEmpty(caminho))
                {
                    #region Imagem
                    Action acao1 = new Action(() =>
                    {

                        gdvMidiasZONA3.Columns["colcbxTipoPreenchimento3"].ReadOnly = false;
                        gdvMidiasZONA3.Columns["colTxtTempoExibicao3"].ReadOnly = false;


                        // The reset to -1 means the player URL below is always cleared when an
                        // image is chosen.
                        indexMediaPlayingExecutingZONA3 = -1;

                        if (indexMediaPlayingExecutingZONA3 != gdvMidiasZONA3.SelectedRows[0].Index)
                            wmaVideoZONA3.URL = "";
 
                        //Tipo do preenchimento. Checar antes de dar Load na imagem
                        string tipo = gdvMidiasZONA3.Rows[gdvMidiasZONA3.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento3"].Value.ToString();
                        PictureBoxSizeMode mode = PictureBoxSizeMode.Normal;

                        if (!string.IsNullOrEmpty(tipo))
                        {
                            switch (tipo)
                            {
                                case "None": mode = PictureBoxSizeMode.Normal; break;
                                case "Uniform": mode = PictureBoxSizeMode.Zoom; break;
                                case "Fill": mode = PictureBoxSizeMode.StretchImage; break;
                                case "UniformToFill": mode = PictureBoxSizeMode.CenterImage; break;
                            }
                        }

                        pctZONA3.SizeMode = mode;

                        // Skips reloading an image that is already displayed.
                        if (pctZONA3.ImageLocation != caminho)
                            pctZONA3.Load(caminho);

                        pctZONA3.Dock = DockStyle.Fill;
                        pctZONA3.Visible = true;
                        wmaVideoZONA3.Visible = false;
                    });
                    #endregion

                    #region Video
                    Action acao2 = new Action(() =>
                    {
                        gdvMidiasZONA3.Columns["colcbxTipoPreenchimento3"].ReadOnly = true;
                        gdvMidiasZONA3.Columns["colTxtTempoExibicao3"].ReadOnly = true;

                        // Compares against the row recorded at the previous video selection in
                        // zone 3.
                        if (indexMediaPlayingExecutingZONA3 != gdvMidiasZONA3.SelectedRows[0].Index)
                            wmaVideoZONA3.URL = caminho;

                        indexMediaPlayingExecutingZONA3 = gdvMidiasZONA3.SelectedRows[0].Index;

                        wmaVideoZONA3.Dock = DockStyle.Fill;
                        pctZONA3.Visible = false;
                        wmaVideoZONA3.Visible = true;
                    });
                    #endregion

                    #region Definição do Controle de Acordo com Extensão
                    // Three image and six video extensions; anything else shows nothing.
                    switch (ext)
                    {
                        case ".png": acao1(); break;
                        case ".jpg": acao1(); break;
                        case ".bmp": acao1(); break;

                        case ".avi": acao2(); break;
                        case ".divx": acao2(); break;
                        case ".mpeg": acao2(); break;
                        case ".mpg": acao2(); break;
                        case ".wmv": acao2(); break;
                        case ".mp4": acao2(); break;

                        default: break;
                    }
                    #endregion
                }
            }
        }



        /// <summary>
        /// Mostra a midia na tela ***** ZONA 4 *****
        /// </summary>
        private void MostrarControleMidiaZONA4()
        {
            //Esconder
           wmaVideoZONA4.Visible = false;
            // Zone 4 version of the preview, with pctZONA4, wmaVideoZONA4 and the zone 4 columns.
            pctZONA4.Visible = false;

            if (gdvMidiasZONA4.SelectedRows.Count > 0)
            {
                string caminho = ConvertValue.ToString(gdvMidiasZONA4.Rows[gdvMidiasZONA4.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo4"].Value);
                string ext = System.IO.Path.GetExtension(caminho).ToLower();

                if (!string.IsNullOrEmpty(caminho))
                {
                    #region Imagem
                    Action acao1 = new Action(() =>
                    {

                        gdvMidiasZONA4.Columns["colcbxTipoPreenchimento4"].ReadOnly = false;
                        gdvMidiasZONA4.Columns["colTxtTempoExibicao4"].ReadOnly = false;


                        // The reset to -1 forces the player URL below to be cleared for image
                        // rows.
                        indexMediaPlayingExecutingZONA4 = -1;

                        if (indexMediaPlayingExecutingZONA4 != gdvMidiasZONA4.SelectedRows[0].Index)
                            wmaVideoZONA4.URL = "";
                 
                        //Tipo do preenchimento. Checar antes de dar Load na imagem
                        string tipo = gdvMidiasZONA4.Rows[gdvMidiasZONA4.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento4"].Value.ToString();
                        PictureBoxSizeMode mode = PictureBoxSizeMode.Normal;

                        if (!string.IsNullOrEmpty(tipo))
                        {
                            switch (tipo)
                            {
                                case "None": mode = PictureBoxSizeMode.Normal; break;
                                case "Uniform": mode = PictureBoxSizeMode.Zoom; break;
                                case "Fill": mode = PictureBoxSizeMode.StretchImage; break;
                                case "UniformToFill": mode = PictureBoxSizeMode.CenterImage; break;
                            }
                        }

                        pctZONA4.SizeMode = mode;

                        // Avoids reading the same file again when this image is already loaded.
                        if (pctZONA4.ImageLocation != caminho)
                            pctZONA4.Load(caminho);

                        pctZONA4.Dock = DockStyle.Fill;
                        pctZONA4.Visible = true;
                        wmaVideoZONA4.Visible = false;
                    });
                    #endregion

                    #region Video
                    Action acao2 = new Action(() =>
                    {
                        gdvMidiasZONA4.Columns["colcbxTipoPreenchimento4"].ReadOnly = true;
                        gdvMidiasZONA4.Columns["colTxtTempoExibicao4"].ReadOnly = true;

                        // Only a change of selected row replaces the loaded video in zone 4.
                        if (indexMediaPlayingExecutingZONA4 != gdvMidiasZONA4.SelectedRows[0].Index)
                            wmaVideoZONA4.URL = caminho;

                        indexMediaPlayingExecutingZONA4 = gdvMidiasZONA4.SelectedRows[0].Index;

                        wmaVideoZONA4.Dock = DockStyle.Fill;
                        pctZONA4.Visible = false;
                        wmaVideoZONA4.Visible = true;
                    });
                    #endregion

                    #region Definição do Controle de Acordo com Extensão
                    // Extension decides the control; an unlisted one leaves zone 4 blank.
                    switch (ext)
                    {
                        case ".png": acao1(); break;
                        case ".jpg": acao1(); break;
                        case ".bmp": acao1(); break;

                        case ".avi": acao2(); break;
                        case ".divx": acao2(); break;
                        case ".mpeg": acao2(); break;
                        case ".mpg": acao2(); break;
                        case ".wmv": acao2(); break;
                        case ".mp4": acao2(); break;

                        default: break;
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// Mostra a midia de plano de fundo
        /// </summary>
        private void MostrarControleMidiaBg()
        {
            //Esconder
            wmaVideoBg.Visible = false;
            // Background preview: same flow as the zones, using pctBg, wmaVideoBg and the Bg
            // columns of gdvMidiasBg.
            pctBg.Visible = false;

            if (gdvMidiasBg.SelectedRows.Count > 0)
            {
                string caminho = ConvertValue.ToString(gdvMidiasBg.Rows[gdvMidiasBg.SelectedRows[0].Index].Cells["colTxtCaminhoArquivoBg"].Value);
                string ext = System.IO.Path.GetExtension(caminho).ToLower();

                if (!string.IsNullOrEmpty(caminho))
                {
                    #region Imagem
                    Action acao1 = new Action(() =>
                    {

                        gdvMidiasBg.Columns["colcbxTipoPreenchimentoBg"].ReadOnly = false;
                        gdvMidiasBg.Columns["colTxtTempoExibicaoBg"].ReadOnly = false;


                        // The reset to -1 means the background player URL is always cleared when
                        // an image row is chosen.
                        indexMediaPlayingExecutingBg = -1;

                        if (indexMediaPlayingExecutingBg != gdvMidiasBg.SelectedRows[0].Index)
                            wmaVideoBg.URL = "";

                        //Tipo do preenchimento. Checar antes de dar Load na imagem
                        string tipo = gdvMidiasBg.Rows[gdvMidiasBg.SelectedRows[0].Index].Cells["colcbxTipoPreenchimentoBg"].Value.ToString();
                        PictureBoxSizeMode mode = PictureBoxSizeMode.Normal;

                        if (!string.IsNullOrEmpty(tipo))
                        {
                            switch (tipo)
                            {
                                case "None": mode = PictureBoxSizeMode.Normal; break;
                                case "Uniform": mode = PictureBoxSizeMode.Zoom; break;
                                case "Fill": mode = PictureBoxSizeMode.StretchImage; break;
                                case "UniformToFill": mode = PictureBoxSizeMode.CenterImage; break;
                            }
                        }

                        // The fill mode chosen above applies to the background picture.
                        pctBg.SizeMode = mode;

                        if (pctBg.ImageLocation != caminho)
                            pctBg.Load(caminho);

                        pctBg.Dock = DockStyle.Fill;
                        pctBg.Visible = true;
                        wmaVideoBg.Visible = false;
                    });
                    #endregion

                    #region Video
                    Action acao2 = new Action(() =>
                    {
                        gdvMidiasBg.Columns["colcbxTipoPreenchimentoBg"].ReadOnly = true;
                        gdvMidiasBg.Columns["colTxtTempoExibicaoBg"].ReadOnly = true;

                        // The background video is replaced only when a different row is selected.
                        if (indexMediaPlayingExecutingBg != gdvMidiasBg.SelectedRows[0].Index)
                            wmaVideoBg.URL = caminho;

                        indexMediaPlayingExecutingBg = gdvMidiasBg.SelectedRows[0].Index;

                        wmaVideoBg.Dock = DockStyle.Fill;
                        pctBg.Visible = false;
                        wmaVideoBg.Visible = true;
                    });
                    #endregion

                    #region Definição do Controle de Acordo com Extensão
                    // Unlisted extensions leave the background blank.
                    switch (ext)
                    {
                        case ".png": acao1(); break;
                        case ".jpg": acao1(); break;
                        case ".bmp": acao1(); break;

                        case ".avi": acao2(); break;
                        case ".divx": acao2(); break;
                        case ".mpeg": acao2(); break;
                        case ".mpg": acao2(); break;
                        case ".wmv": acao2(); break;
                        case ".mp4": acao2(); break;

                        default: break;
                    }
                    #endregion
                }
            }
        }


        /// <summary>
        /// Appends one news row to the zone 1 grid. IDs of zero or less are ignored, and an ID with
        /// no cad_noticia record adds nothing.
        /// </summary>
        private void AdicionarNoticiaZona1(int idNoticia, string exibirMidiaCada, string tempoExibicao)
        {
            if (idNoticia > 0)
            {
                DataSet ds = Global.db.AsDataset("select * from cad_noticia where id_cad_noticia = " + idNoticia);
                // Both checks are needed: a missing table or an empty result means the ID has no
                // record.
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    // These ConvertValue overloads take no row index; they read values from the
                    // returned news record.
                    string descricao = ConvertValue.ToString("descricao", ds);
                    string url_rss = ConvertValue.ToString("url_rss", ds);
                    bool usa_rss = ConvertValue.ToBool("usa_rss", ds);

                    // RSS news shows its feed URL in the grid, other news its description. For
                    // example, usa_rss true with a url_rss shows the URL.
                    string texto = usa_rss ? url_rss : descricao;

                    // Each assignment below addresses the new row as Rows.Count - 1.
                    gdvNoticiaZONA1.Rows.Add();
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colBtnRemoverNoticiaZONA1"].Value = "Remover";
                    // This id cell is what SalvarNoticiaZona1 writes back as id_cad_noticia.
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colTxtIdNoticiaZONA1"].Value = idNoticia;
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colTxtNoticiaZONA1"].Value = texto;
                    // The time and "every" values pass through as strings, exactly as they were
                    // loaded or chosen.
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colcmbTempoExibicaoNoticiaZONA1"].Value = tempoExibicao;
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colTxtExibeCadaNoticiaZONA1"].Value = exibirMidiaCada;
                    // "«" and "»" are the captions of the colBtnParaCima and colBtnParaBaixo
                    // button columns.
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colBtnParaCimaNoticiaZona1"].Value = "«";
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Cells["colBtnParaBaixoNoticiaZona1"].Value = "»";
                    // Marks the newly added row as selected.
                    gdvNoticiaZONA1.Rows[gdvNoticiaZONA1.Rows.Count - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Zone 2 version: same lookup and row layout, written to gdvNoticiaZONA2.
        /// </summary>
        private void AdicionarNoticiaZona2(int idNoticia, string exibirMidiaCada, string tempoExibicao)
        {
            if (idNoticia > 0)
            {
                DataSet ds = Global.db.AsDataset("select * from cad_noticia where id_cad_noticia = " + idNoticia);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    string descricao = ConvertValue.ToString("descricao", ds);
                    string url_rss = ConvertValue.ToString("url_rss", ds);
                    bool usa_rss = ConvertValue.ToBool("usa_rss", ds);

                    // Chooses the RSS URL or the description, as in zone 1.
                    string texto = usa_rss ? url_rss : descricao;

                    // The new row is then filled by column name and selected.
                    gdvNoticiaZONA2.Rows.Add();
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colBtnRemoverNoticiaZONA2"].Value = "Remover";
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colTxtIdNoticiaZONA2"].Value = idNoticia;
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colTxtNoticiaZONA2"].Value = texto;
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colcmbTempoExibicaoNoticiaZONA2"].Value = tempoExibicao;
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colTxtExibeCadaNoticiaZONA2"].Value = exibirMidiaCada;
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colBtnParaCimaNoticiaZona2"].Value = "«";
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Cells["colBtnParaBaixoNoticiaZona2"].Value = "»";
                    gdvNoticiaZONA2.Rows[gdvNoticiaZONA2.Rows.Count - 1].Selected = true;
                }
            }
        }

        /// <summary>
        /// Zone 3 version, called by CarregarNoticiaZona3 once for each stored link.
        /// </summary>
        private void AdicionarNoticiaZona3(int idNoticia, string exibirMidiaCada, string tempoExibicao)
        {
            if (idNoticia > 0)
            {
                DataSet ds = Global.db.AsDataset("select * from cad_noticia where id_cad_noticia = " + idNoticia);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    string descricao = ConvertValue.ToString("descricao", ds);
                    string url_rss = ConvertValue.ToString("url_rss", ds);
                    bool usa_rss = ConvertValue.ToBool("usa_rss", ds);

                    // Chooses the RSS URL or the description, as in zone 1.
                    string texto = usa_rss ? url_rss : descricao;

                    gdvNoticiaZONA3.Rows.Add();
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colBtnRemoverNoticiaZONA3"].Value = "Remover";
                    // The ID stored here is read back by SalvarNoticiaZona3.
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colTxtIdNoticiaZONA3"].Value = idNoticia;
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colTxtNoticiaZONA3"].Value = texto;
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colcmbTempoExibicaoNoticiaZONA3"].Value = tempoExibicao;
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colTxtExibeCadaNoticiaZONA3"].Value = exibirMidiaCada;
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colBtnParaCimaNoticiaZona3"].Value = "«";
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Cells["colBtnParaBaixoNoticiaZona3"].Value = "»";
                    // Marks the new zone 3 row as selected.
                    gdvNoticiaZONA3.Rows[gdvNoticiaZONA3.Rows.Count - 1].Selected = true;
                }
            }
        }

        #endregion
    }
}
