/*
 * Edits one group record and its ordered list of media files, previewing whichever grid row is
 * selected. On load in Update mode the form reads the group row, fills the display-time choices
 * and rebuilds the media grid from files found under the tpd_files folder next to the executable.
 * The grid's button columns remove rows or move them up and down, and each selection or fill-mode
 * change passes through MostrarControleMidia, which shows either the picture box or the media
 * player. ToConfirm saves the group row first, then deletes and rewrites all of its media rows in
 * grid order, copying each file into tpd_files under a hashed name.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draberix.Class;
using Draberix.Controls;
using Draberix.ExtensionMethods;
using Draberix.Functions;
using Draberix.Models;
using Draberix.Sql_Assistant;
using Microsoft.Win32;

#endregion

namespace Draberix.Solus.MidiaIndoor {
	public partial class frmCadGrupo : mdlBaseEdit {
		/// <summary>
		/// Display times shared by the time combo column and new rows; always starts with
		/// "00:00:00", then holds each distinct non-empty value from cfg_cad_horario. It is filled
		/// only in Update mode, so in Insert mode it stays empty.
		/// </summary>
		private List<string> horarios = new List<string>();
		/// <summary>
		/// Filter chosen the last time the media dialog closed with a file, so the next opening
		/// starts on the same image or video filter.
		/// </summary>
		private int lastFilterIndex = 0;
		/// <summary>
		/// Grid row index whose video is loaded in the player, or -1 when none is; it lets a
		/// reselected video row keep playing instead of reloading its URL.
		/// </summary>
		private int indexMediaPlayingExecuting = -1;

		public frmCadGrupo() {
			InitializeComponent();

			Text = "Cadastro de Grupo";

			// OnLoad runs from the Load event, so StatusForm and ID must be set before the form is
			// shown.
			Load += frmCadLoja_Load;
		}

		/// <summary>
		/// Returns what ValidadeField.Exec returns; ToConfirm treats true as "something is missing"
		/// and saves nothing. Each Add flags a field when its condition holds: a gender code of
		/// zero or less, or an empty description.
		/// </summary>
		private bool FaltaPreencher() {
			var Mensage = new ValidadeField();

			Mensage.Add(txtCodigoGenero, "* Código Gênero", txtCodigoGenero.AsInt <= 0);
			Mensage.Add(txtNome, "* Descrição", string.IsNullOrEmpty(txtNome.Text));

			return Mensage.Exec("Falta preencher: ", false, true);
		}

		/// <summary>
		/// Both viewers are hidden first, so a row with an empty path or an unlisted extension
		/// leaves nothing visible.
		/// </summary>
		private void MostrarControleMidia() {
			axWindowsMediaPlayer1.Visible = false;
			ptbImagem.Visible = false;

			if(gdvMidias.SelectedRows.Count > 0) {
                string caminho = ConvertValue.ToString(gdvMidias.Rows[gdvMidias.SelectedRows[0].Index].Cells["colTxtCaminhoArquivo"].Value);
                // Lowercased so that ".JPG" and ".jpg" take the same branch.
                string ext = Path.GetExtension(caminho).ToLower();

                if(!string.IsNullOrEmpty(caminho)) {
                    // Shows a still image. The fill-mode and time cells become editable, and the
                    // player URL is cleared.
                    Action actImagem = () => {
                        gdvMidias.Columns["colcbxTipoPreenchimento"].ReadOnly = false;
                        gdvMidias.Columns["colTxtTempoExibicao"].ReadOnly = false;

                        // Because the index is set to -1 and a selected row index is never
                        // negative, the check below always clears the player URL when an image is
                        // shown.
                        indexMediaPlayingExecuting = -1;

                        if(indexMediaPlayingExecuting != gdvMidias.SelectedRows[0].Index) {
                            axWindowsMediaPlayer1.URL = "";
                        }

                        string tipoPreenchimento = gdvMidias.Rows[gdvMidias.SelectedRows[0].Index].Cells["colcbxTipoPreenchimento"].Value.ToString();
                        PictureBoxSizeMode tipo = PictureBoxSizeMode.Normal;

                        // Grid fill modes map to PictureBox modes: None to Normal, Uniform to
                        // Zoom, Fill to StretchImage, UniformToFill to CenterImage; any other text
                        // keeps Normal.
                        if(!string.IsNullOrEmpty(tipoPreenchimento)) {
                            switch(tipoPreenchimento) {
                                case "None":
                                    tipo = PictureBoxSizeMode.Normal;

                                    break;

                                case "Uniform":
                                    tipo = PictureBoxSizeMode.Zoom;

                                    break;

                                case "Fill":
                                    tipo = PictureBoxSizeMode.StretchImage;

                                    break;

                                case "UniformToFill":
                                    tipo = PictureBoxSizeMode.CenterImage;

                                    break;
                            }
                        }

                        ptbImagem.SizeMode = tipo;

                        // Reloads the file only when a different path is selected, so changing
                        // just the fill mode reuses the loaded image.
                        if(ptbImagem.ImageLocation != caminho) {
                            ptbImagem.Load(caminho);
                        }

                        ptbImagem.Dock = DockStyle.Fill;
                        ptbImagem.Visible = true;

                        axWindowsMediaPlayer1.Visible = false;
                    };

                    // Shows a video. The fill-mode and time columns become read-only, and the URL
                    // is set only if this row is not the one already loaded.
                    Action actVideo = () => {
                        gdvMidias.Columns["colcbxTipoPreenchimento"].ReadOnly = true;
                        gdvMidias.Columns["colTxtTempoExibicao"].ReadOnly = true;

                        if(indexMediaPlayingExecuting != gdvMidias.SelectedRows[0].Index) {
                            axWindowsMediaPlayer1.URL = caminho;
                        }

                        indexMediaPlayingExecuting = gdvMidias.SelectedRows[0].Index;

                        axWindowsMediaPlayer1.Dock = DockStyle.Fill;
                        ptbImagem.Visible = false;
                        axWindowsMediaPlayer1.Visible = true;
                    };

                    // Image extensions are .png, .jpg and .bmp; video extensions are .avi, .divx,
                    // .mpeg, .mpg, .wmv and .mp4.
                    switch(ext) {
                        case ".png":
                            actImagem();
                            break;
                        case ".jpg":
                            actImagem();
                            break;

                        case ".bmp":
                            actImagem();
                            break;

                        case ".avi":                            
                            actVideo();
                            break;

                        case ".divx":                            
                            actVideo();
                            break;

                        case ".mpeg":                            
                            actVideo();
                            break;

                        case ".mpg":                            
                            actVideo();
                            break;

                        case ".wmv":                            
                            actVideo();
                            break;

                        case ".mp4":                                                        
                            actVideo();
                            break;
                    }
                }
			}
		}

		/// <summary>
		/// Saving runs in a fixed order: validate, insert or update the group, then replace its
		/// media rows, and call base.ToConfirm only when every step succeeded.
		/// </summary>
		public override void ToConfirm() {
            if(!FaltaPreencher()) {
                var sql = new SqlAssistant(Global.db, "cad_grupo");
                sql.Clear();

                DateTime data = Global.db.DateTimeServer();

                sql.AddField("cod_genero", txtCodigoGenero.AsInt);
                sql.AddField("cod_grupo", txtCodigoGrupo.AsInt);
                sql.AddField("descricao", txtNome.Text);
                sql.AddField("inativo", chkInativo.Checked);

                bool hasConfirm = false;

                if(StatusForm == enmStatusForm.Insert) {
                    int _id = 0;
                    hasConfirm = sql.Insert(out _id, "id_cad_grupo");
                    // The new key is stored in ID so the media rows and file names below use it.
                    ID.CentralObject = _id;
                } else if(StatusForm == enmStatusForm.Update) {
                    hasConfirm = sql.Update("WHERE id_cad_grupo  = " + ID.ToInt());
                }

                // Media are rewritten and base.ToConfirm runs only after the group row was
                // inserted or updated.
                if(hasConfirm) {
                    bool succeed = false;
                    int indice = 0;

                    // Every existing media row for the group is deleted and rewritten from the
                    // grid, so grid order becomes insert order. By this point the group row is
                    // already saved; a later failure only stops the loop and skips base.ToConfirm.
                    bool success = Global.db.ToModify("delete from cad_grupo_midia where id_cad_grupo = " + ID.ToInt());

                    if(gdvMidias.Rows.Count > 0) {
                        if(success) {
                            // indice advances with i, so a break at row i leaves indice equal to
                            // i. With three rows and a failure on row 1, indice is 1, not 3, and
                            // succeed stays false.
                            for(int i = 0; i < gdvMidias.Rows.Count; i++, indice++) {
                                string caminho = ConvertValue.ToString(gdvMidias.Rows[i].Cells["colTxtCaminhoArquivo"].Value);
                                string tempoExibicao = ConvertValue.ToString(gdvMidias.Rows[i].Cells["colTxtTempoExibicao"].Value);
                                string tipoPreenchimento = ConvertValue.ToString(gdvMidias.Rows[i].Cells["colcbxTipoPreenchimento"].Value);

                                // The Uri gives LocalPath, which is used for the copy source and
                                // the file name.
                                Uri u = new Uri(caminho);

                                string caminhoOrigem = string.Empty;
                                string caminhoDestino = string.Empty;
                                string caminhoArquivo = System.Windows.Forms.Application.ExecutablePath;
                                string caminhoApp = Path.GetDirectoryName(caminhoArquivo);
                                string nomeMD5 = string.Empty;

                                string nomeArquivo = string.Empty;

                                try {
                                    if(!string.IsNullOrEmpty(u.LocalPath)) {
                                        // Global.GeraMD5 receives the path string, and its result
                                        // becomes part of the stored file name.
                                        nomeMD5 = Global.GeraMD5(caminho);

                                        string nomeArquivoOriginal = Path.GetFileName(u.LocalPath);
                                        string extensao = Path.GetExtension(u.LocalPath);

                                        caminhoOrigem = caminhoApp + @"\" +
                                                        @"tpd_files\";

                                        // The destination is tpd_files\grp_id_<group
                                        // id>_<hash><extension>; for group 5 and a .png file this
                                        // is grp_id_5_<hash>.png.
                                        caminhoDestino = caminhoOrigem +
                                                         "grp_id_" + ID.ToInt() + "_" + nomeMD5 + extensao;

                                        // When the destination already exists, no copy is made and
                                        // only the media row is inserted.
                                        if(!File.Exists(caminhoDestino)) {
                                            // Files.Copy copies the file into the folder under its
                                            // original name, and File.Move then renames it to the
                                            // hashed destination.
                                            if(!Files.Copy(u.LocalPath, caminhoOrigem)) {
                                                MessageBox.Show(
                                                    "Não foi possível copiar o arquivo " + u.LocalPath.AsQuoted() +
                                                    " para a pasta " + caminhoOrigem.AsQuoted() + ".",
                                                    "Atenção",
                                                    MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);

                                                // Leaving the loop here means the rows after this
                                                // one are not inserted.
                                                break;
                                            }

                                            //Renomea o arquivo com o hash md5
                                            File.Move(caminhoOrigem + nomeArquivoOriginal, caminhoDestino);
                                        }
                                    }
                                } catch(Exception ex) {
                                    Global.logEv.Save(ex);

                                    MessageBox.Show(
                                        "Não foi possível copiar o arquivo " + u.LocalPath.AsQuoted() +
                                        " para a pasta " + caminhoOrigem.AsQuoted() + ".",
                                        "Atenção",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);

                                    break;
                                }

                                // Only the bare file name is stored; OnLoad rebuilds the full path
                                // under tpd_files.
                                nomeArquivo = Path.GetFileName(caminhoDestino);

                                var sqlAssist = new SqlAssistant(Global.db);
                                sqlAssist.Table = "cad_grupo_midia";
                                sqlAssist.AddField("nome_midia", nomeArquivo);
                                sqlAssist.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                                sqlAssist.AddField("tempo_exibicao", tempoExibicao);
                                sqlAssist.AddField("id_cad_grupo", ID.ToInt());
                                
                                var s = sqlAssist.Insert();

                                if(!s) {
                                    System.Windows.Forms.MessageBox.Show(
                                        "Não foi possível copiar o arquivo " + u.LocalPath.AsQuoted() +
                                        " para a pasta " + caminhoOrigem.AsQuoted() + ".",
                                        "Atenção",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning);

                                    break;
                                }
                            }

                            succeed = (indice == gdvMidias.Rows.Count);
                        }
					}

                    // With an empty grid the group saves as long as the delete succeeded, leaving
                    // the group with no media.
                    if(succeed || (success && gdvMidias.Rows.Count == 0)) {
                        base.ToConfirm();
                    }
                }
            }
        }

		/// <summary>
		/// Insert mode only sets the title. Update mode loads the group, the display-time list and
		/// the media rows in that order, so the time combo items exist before row cells are given
		/// time values.
		/// </summary>
		private void OnLoad() {
			if(StatusForm == enmStatusForm.Insert) {
				Text = "Novo Cadastro de Grupo";
			} else if(StatusForm == enmStatusForm.Update) {
				Text = "Alteração de Cadastro de Grupo";
				txtID.AsInt = ID.ToInt();

				DataSet ds = Global.db.AsDataset("select * from cad_grupo where id_cad_grupo = " + ID.ToInt());

				if(ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0) {
					txtCodigoGrupo.AsInt = ConvertValue.ToInt("cod_grupo", ds);
					txtNome.Text = ConvertValue.ToString("descricao", ds);
					txtCodigoGenero.AsInt = ConvertValue.ToInt("cod_genero", ds);
					chkInativo.Checked = ConvertValue.ToBool("inativo", ds);

					// "00:00:00" is added first; then each non-empty time from cfg_cad_horario is
					// appended once, checked against horarios.
					DataSet horario = Global.db.AsDataset("select * from cfg_cad_horario");

					var colTempoExibicao = gdvMidias.Columns["colTxtTempoExibicao"] as DataGridViewComboBoxColumn;
					colTempoExibicao.Items.Add("00:00:00");
					horarios.Add("00:00:00");

					if(horario.Tables.Count > 0 && horario.Tables[0].Rows.Count > 0) {
						for(int i = 0; i < horario.Tables[0].Rows.Count; i++) {
							string Hora = ConvertValue.ToString("horario", i, horario);

							if(!string.IsNullOrEmpty(Hora)) {
								if(!horarios.Contains(Hora)) {
									horarios.Add(Hora);
									colTempoExibicao.Items.Add(Hora);
								}
							}
						}
					}

					DataSet ds2 = Global.db.AsDataset("select * from cad_grupo_midia where id_cad_grupo = " + ID.ToInt());

					if(ds2.Tables.Count > 0) {
						for(int i = 0; i < ds2.Tables[0].Rows.Count; i++) {
							string nomeArquivo = ConvertValue.ToString("nome_midia", i, ds2);
							string tempoExibicao = ConvertValue.ToString("tempo_exibicao", i, ds2);

							string caminhoArquivo = System.Windows.Forms.Application.ExecutablePath;
							string caminhoApp = Path.GetDirectoryName(caminhoArquivo);

							string caminho = caminhoApp + @"\tpd_files\" + nomeArquivo;

							// A database row whose file is missing from tpd_files is skipped and
							// gets no grid row, so saving the form afterwards drops it.
							if(File.Exists(caminho)) {
								string tipoPreenchimento = ConvertValue.ToString("tipo_preenchimento_midia", i, ds2);

								gdvMidias.Rows.Add();
								gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnRemover"].Value = "Remover";
								gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colcbxTipoPreenchimento"].Value = tipoPreenchimento;
								gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtCaminhoArquivo"].Value = caminho;
								gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaCima"].Value = "«";
								gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaBaixo"].Value = "»";

								if(!string.IsNullOrEmpty(tempoExibicao)) {
									// An empty stored time leaves the cell unset instead of
									// writing an empty value into the combo cell.
									gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtTempoExibicao"].Value = tempoExibicao;
								}
							}
						}

						// Selecting the last row and calling MostrarControleMidia opens the form
						// with a preview already shown.
						if(gdvMidias.Rows.Count > 0) {
							gdvMidias.Rows[gdvMidias.Rows.Count - 1].Selected = true;
							MostrarControleMidia();
						}
					}
				}
			}

			txtNome.Focus();
			txtNome.Select();
		}

		private void frmCadLoja_Load(object sender, EventArgs e) {
			OnLoad();
		}

		private void btnAdicionarMidia_Click(object sender, EventArgs e) {
			// This dialog's ShowDialog returns a nullable bool, so only an explicit true counts as
			// a chosen file.
			var theDialog = new Microsoft.Win32.OpenFileDialog();

			theDialog.FileName = "";
			theDialog.DefaultExt = "";
			theDialog.Filter =
				"Image Files|*.jpg; *.bmp; *.png; | Video Files|*.avi; *.divx;*.mpeg;*.mpg;*.wmv;*.mp4;";
			theDialog.FilterIndex = lastFilterIndex;

			if(theDialog.ShowDialog() == true) {
				string fileName = theDialog.FileName;
				lastFilterIndex = theDialog.FilterIndex;

				FileInfo info = new FileInfo(fileName);

				string ext = info.Extension;

				// A new row starts with fill mode "None" and the first entry of horarios, which is
				// null while the list is empty.
				gdvMidias.Rows.Add();
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnRemover"].Value = "Remover";
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colcbxTipoPreenchimento"].Value = "None";
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtCaminhoArquivo"].Value = fileName;
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colTxtTempoExibicao"].Value = horarios.FirstOrDefault();
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaCima"].Value = "«";
				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Cells["colBtnParaBaixo"].Value = "»";

				gdvMidias.Rows[gdvMidias.Rows.Count - 1].Selected = true;
				MostrarControleMidia();
			}
		}

		/// <summary>
		/// Header clicks (row -1) are ignored. Column 0 is the remove button, and the move buttons
		/// are matched by column name.
		/// </summary>
		private void gdvMidias_CellClick(object sender, DataGridViewCellEventArgs e) {
			if(e.RowIndex >= 0) {
                int newPosition;

                if(e.ColumnIndex == 0) {
					gdvMidias.Rows.RemoveAt(e.RowIndex);

					// After a removal the tracked video index follows the row that is now
					// selected, or -1 when the grid is empty.
					indexMediaPlayingExecuting = (gdvMidias.Rows.Count > 0) ? gdvMidias.SelectedRows[0].Index : -1;
				} else if(gdvMidias.Columns[e.ColumnIndex].Name == "colBtnParaCima") {
                    // Moving up from row 2 removes it and reinserts the same row object at index
                    // 1; row 0 cannot move up.
                    if(e.RowIndex > 0) {
                        newPosition = e.RowIndex - 1;

                        DataGridViewRow rowMovimented = gdvMidias.Rows[e.RowIndex];

                        gdvMidias.Rows.RemoveAt(e.RowIndex);
                        gdvMidias.Rows.Insert(newPosition, rowMovimented);

                        gdvMidias.Rows[newPosition].Selected = true;
                    }
				} else if(gdvMidias.Columns[e.ColumnIndex].Name == "colBtnParaBaixo") {
                    // The last row cannot move down; any other row is reinserted one index lower
                    // and selected again.
                    if(e.RowIndex < gdvMidias.Rows.Count - 1) {
                        newPosition = e.RowIndex + 1;

                        DataGridViewRow rowMovimented = gdvMidias.Rows[e.RowIndex];

                        gdvMidias.Rows.RemoveAt(e.RowIndex);
                        gdvMidias.Rows.Insert(newPosition, rowMovimented);

                        gdvMidias.Rows[newPosition].Selected = true;
                    }
				} else {
					// Clicks on other cells refresh the preview for the clicked row.
					MostrarControleMidia();
				}
			}
		}

		private void gdvMidias_SelectionChanged(object sender, EventArgs e) {
			if(gdvMidias.SelectedRows.Count > 0) {
				MostrarControleMidia();
			} else {
				// With no selection, for example after the last row is removed, both viewers are
				// hidden.
				axWindowsMediaPlayer1.Visible = false;
				ptbImagem.Visible = false;
			}
		}

		private void gdvMidias_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
			// Column 1 is the fill-mode combo, so changing it reapplies the picture box size mode.
			if(e.ColumnIndex == 1) {
				MostrarControleMidia();
			}
		}
	}
}
