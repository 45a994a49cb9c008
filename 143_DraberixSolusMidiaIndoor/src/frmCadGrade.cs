/*
 * Loads and saves the per-zone media lists of a grade record identified by ID, and fills the
 * header font helpers of its edit form. Media rows live in cad_grade_midia, keyed by cod_zona and
 * id_cad_grade. The loaders read each stored file name, rebuild its path under the tpd_files
 * folder next to the executable and append it to that zone's grid. The savers delete the zone's
 * stored rows, then copy each grid file into tpd_files under a grade-specific name and insert one
 * row per grid row. Only the bare file name is stored, so loaders and savers must agree on that
 * folder, and CarregarCombosFonteTamanho must fill the size list before any size can be matched.
 */
namespace Draberix.Solus.MidiaIndoor
{
    using Draberix.Class;
    using Draberix.Controls;
    using Draberix.Database;
    using Draberix.Functions;
    using Draberix.LogEvents;
    using Draberix.Models;
    using Draberix.Serialization;
    using Draberix.Sql_Assistant;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Telerik.WinControls.UI;
    using Image = System.Drawing.Image;

    public partial class frmCadGrade : mdlBaseEdit
    {
        
        

        /// <summary>
        /// Appends the zone 3 media stored for the grade in ID to gdvMidiasZONA3, without clearing
        /// rows the grid already holds. When the query returns no table, nothing changes.
        /// </summary>
        private void CarregarMidiaZona3()
        {
            // ID.ToInt() yields an int, so the filter text in the SQL holds only that number.
            DataSet arq = Global.db.AsDataset("select * from cad_grade_midia where cod_zona = 3 and id_cad_grade = " + ID.ToInt());
            if (arq.Tables.Count > 0)
            {
                for (int i = 0; i < arq.Tables[0].Rows.Count; i++)
                {
                    string nomeArquivo = Draberix.Class.ConvertValue.ToString("nome_midia", i, arq);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", i, arq);
                    // Only the file name is stored, so the full path is rebuilt under tpd_files
                    // beside the executable. For example, nome_midia grade_id_7_ab.jpg with the
                    // program in C:\App gives C:\App\tpd_files\grade_id_7_ab.jpg.
                    string arquivo = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\tpd_files\\" + nomeArquivo;
                    string exibicaoCada = Draberix.Class.ConvertValue.ToString("exibir_cada", i, arq);
                    // A row whose file is not on disk is skipped without notice. It is missing
                    // from the grid and is not re-inserted the next time SalvarMidiaZona3 rewrites
                    // the zone.
                    if (File.Exists(arquivo))
                    {
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString("tipo_preenchimento_midia", i, arq);
                        // Every following cell write goes through Rows.Count - 1, which is the row
                        // just added.
                        gdvMidiasZONA3.Rows.Add();
                        gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnRemover3"].Value = "Remover";
                        gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colcbxTipoPreenchimento3"].Value = tipoPreenchimento;
                        gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtCaminhoArquivo3"].Value = arquivo;
                        // Empty time and every-N values leave those cells unset rather than
                        // writing an empty string into them.
                        if (!string.IsNullOrEmpty(tempoExibicao)) { gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtTempoExibicao3"].Value = tempoExibicao; }
                        if (!string.IsNullOrEmpty(exibicaoCada)) { gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colTxtExibeCada3"].Value = exibicaoCada; }
                        gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnParaCima3"].Value = "«";
                        gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Cells["colBtnParaBaixo3"].Value = "»";
                    }
                }
                // The last row is selected and MostrarControleMidiaZONA3 called whenever the grid
                // holds at least one row, including rows that were there before this load.
                if (gdvMidiasZONA3.Rows.Count > 0)
                {
                    gdvMidiasZONA3.Rows[gdvMidiasZONA3.Rows.Count - 1].Selected = true;
                    MostrarControleMidiaZONA3();
                }
            }
        }

        /// <summary>
        /// Same flow as CarregarMidiaZona3, but for cod_zona 4, the gdvMidiasZONA4 grid and its
        /// column names ending in 4.
        /// </summary>
        private void CarregarMidiaZona4()
        {
            DataSet arq = Global.db.AsDataset("select * from cad_grade_midia where cod_zona = 4 and id_cad_grade = " + ID.ToInt());
            if (arq.Tables.Count > 0)
            {
                for (int i = 0; i < arq.Tables[0].Rows.Count; i++)
                {
                    string nomeArquivo = Draberix.Class.ConvertValue.ToString("nome_midia", i, arq);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", i, arq);
                    string arquivo = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\tpd_files\\" + nomeArquivo;
                    string exibicaoCada = Draberix.Class.ConvertValue.ToString("exibir_cada", i, arq);
                    // Here too a missing file under tpd_files drops the row from the grid without
                    // any message.
                    if (File.Exists(arquivo))
                    {
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString("tipo_preenchimento_midia", i, arq);
                        gdvMidiasZONA4.Rows.Add();
                        gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnRemover4"].Value = "Remover";
                        gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colcbxTipoPreenchimento4"].Value = tipoPreenchimento;
                        gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtCaminhoArquivo4"].Value = arquivo;
                        if (!string.IsNullOrEmpty(tempoExibicao)) { gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtTempoExibicao4"].Value = tempoExibicao; }
                        if (!string.IsNullOrEmpty(exibicaoCada)) { gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colTxtExibeCada4"].Value = exibicaoCada; }
                        gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnParaCima4"].Value = "«";
                        gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Cells["colBtnParaBaixo4"].Value = "»";
                    }
                }
                // The count includes earlier grid rows, so a load that adds nothing can still
                // select a row and show the controls.
                if (gdvMidiasZONA4.Rows.Count > 0)
                {
                    gdvMidiasZONA4.Rows[gdvMidiasZONA4.Rows.Count - 1].Selected = true;
                    MostrarControleMidiaZONA4();
                }
            }
        }

        /// <summary>
        /// Same flow for gdvMidiasBg, whose rows are stored under cod_zona 999999 instead of a zone
        /// number. SalvarMidiaBg writes the same code, so both values must change together.
        /// </summary>
        private void CarregarMidiaBg()
        {
            DataSet arq = Global.db.AsDataset("select * from cad_grade_midia where cod_zona = 999999 and id_cad_grade = " + ID.ToInt());
            if (arq.Tables.Count > 0)
            {
                for (int i = 0; i < arq.Tables[0].Rows.Count; i++)
                {
                    string nomeArquivo = Draberix.Class.ConvertValue.ToString("nome_midia", i, arq);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", i, arq);
                    string arquivo = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\tpd_files\\" + nomeArquivo;
                    string exibicaoCada = Draberix.Class.ConvertValue.ToString("exibir_cada", i, arq);
                    // Rows whose files are missing are left out here as well.
                    if (File.Exists(arquivo))
                    {
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString("tipo_preenchimento_midia", i, arq);
                        gdvMidiasBg.Rows.Add();
                        gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnRemoverBg"].Value = "Remover";
                        gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colcbxTipoPreenchimentoBg"].Value = tipoPreenchimento;
                        gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtCaminhoArquivoBg"].Value = arquivo;
                        if (!string.IsNullOrEmpty(tempoExibicao)) { gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtTempoExibicaoBg"].Value = tempoExibicao; }
                        if (!string.IsNullOrEmpty(exibicaoCada)) { gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colTxtExibeCadaBg"].Value = exibicaoCada; }
                        gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnParaCimaBg"].Value = "«";
                        gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Cells["colBtnParaBaixoBg"].Value = "»";
                    }
                }
                if (gdvMidiasBg.Rows.Count > 0)
                {
                    gdvMidiasBg.Rows[gdvMidiasBg.Rows.Count - 1].Selected = true;
                    MostrarControleMidiaBg();
                }
            }
        }
        

        /// <summary>
        /// Rewrites zone 1 of this grade from gdvMidiasZONA1. It deletes every stored zone 1 row,
        /// then inserts one row per grid row in grid order. With an empty grid, the delete alone
        /// leaves the zone without media. If the delete reports failure, nothing is inserted.
        /// </summary>
        private void SalvarMidiaZona1()
        {
            bool isOk = false;
            // counter advances together with i, so it reaches the row count only when the loop
            // ends without a break.
            int counter = 0;
            // The delete runs before any file is copied. A failure later in the loop leaves the
            // zone holding only the rows inserted before it.
            bool delete = Global.db.ToModify("delete from cad_grade_midia where cod_zona = 1 and id_cad_grade = " + ID.ToInt());
            if (gdvMidiasZONA1.Rows.Count > 0)
            {
                if (delete)
                {
                    for (int i = 0; i < gdvMidiasZONA1.Rows.Count; i++, counter++)
                    {
                        string caminhoArquivo = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA1.Rows[i].Cells["colTxtCaminhoArquivo1"].Value);
                        string tempoExibicao = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA1.Rows[i].Cells["colTxtTempoExibicao1"].Value);
                        // The fill type is read by cell index 1, not by column name, so that
                        // column must stay at position 1 for the value the loader writes by name
                        // to be found here.
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA1.Rows[i].Cells[1].Value);
                        string cadaExibir = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA1.Rows[i].Cells["colTxtExibeCada1"].Value);
                        // A local path such as C:\m\a.jpg becomes a file URI, and LocalPath
                        // returns the Windows path. This constructor sits outside the try, so a
                        // path it rejects throws out of the method instead of reaching the message
                        // below.
                        Uri uri = new Uri(caminhoArquivo);

                        string pasta = string.Empty, arquivo = string.Empty;
                        try
                        {
                            if (!string.IsNullOrEmpty(uri.LocalPath))
                            {
                                // The hash input is the path string held in the grid. The target
                                // name is grade_id_<ID>_<hash><extension>, so ID 7, hash ab and
                                // source a.jpg give tpd_files\grade_id_7_ab.jpg.
                                string hashMD5 = Global.GeraMD5(caminhoArquivo);
                                string arq_nome = Path.GetFileName(uri.LocalPath);
                                string arq_extensao = Path.GetExtension(uri.LocalPath);
                                pasta = Path.GetDirectoryName(Application.ExecutablePath) + "\\tpd_files\\";
                                arquivo = pasta + "grade_id_" + this.ID.ToInt() + "_" + hashMD5 + arq_extensao;
                                // When a file with the target name already exists, the copy is
                                // skipped and that existing file is what the new database row
                                // points to.
                                if (!File.Exists(arquivo))
                                {
                                    // Files.Copy is given only the folder. The File.Move below
                                    // expects the copy there under its source name and renames it
                                    // to the grade-specific target name.
                                    if (!Files.Copy(uri.LocalPath, pasta))
                                    {
                                        MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        // break ends the whole loop, so neither this row nor any
                                        // later row is inserted.
                                        break;
                                    }
                                    File.Move(pasta + arq_nome, arquivo);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any exception from hashing, copying or renaming is logged, shown to
                            // the user and ends the loop the same way.
                            Global.logEv.Save(e);
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        /////////// SALVAR INFORMAÇÕES NO BANCO DE DADOS
                        string arqNome = Path.GetFileName(arquivo);

                        // Only the target file name goes into nome_midia. If uri.LocalPath were
                        // empty, arquivo would stay empty and so would the stored name.
                        SqlAssistant conn = new SqlAssistant(Global.db);
                        conn.Table = "cad_grade_midia";
                        conn.AddField("nome_midia", arqNome);
                        conn.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                        conn.AddField("tempo_exibicao", tempoExibicao);
                        conn.AddField("exibir_cada", cadaExibir);
                        // The matching loader query filters on this zone code together with
                        // id_cad_grade.
                        conn.AddField("cod_zona", 1);
                        conn.AddField("id_cad_grade", this.ID.ToInt());
                        bool salvou = conn.Insert();
                        // A failed insert also stops the loop. Rows already inserted for this zone
                        // stay in the table.
                        if (!salvou)
                        {
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                    // isOk is true only if every grid row passed copy and insert without a break.
                    isOk = counter == gdvMidiasZONA1.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Same steps as SalvarMidiaZona1 for gdvMidiasZONA2, writing cod_zona 2.
        /// </summary>
        private void SalvarMidiaZona2()
        {
            bool isOk = false;
            int counter = 0;
            // The zone 2 rows are removed first, whether or not the grid has rows.
            bool delete = Global.db.ToModify("delete from cad_grade_midia where cod_zona = 2 and id_cad_grade = " + ID.ToInt());
            if (gdvMidiasZONA2.Rows.Count > 0)
            {
                if (delete)
                {
                    for (int i = 0; i < gdvMidiasZONA2.Rows.Count; i++, counter++)
                    {
                        string caminhoArquivo = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA2.Rows[i].Cells["colTxtCaminhoArquivo2"].Value);
                        string tempoExibicao = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA2.Rows[i].Cells["colTxtTempoExibicao2"].Value);
                        // Again the fill type comes from cell index 1, so the column order of this
                        // grid matters.
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA2.Rows[i].Cells[1].Value);
                        string cadaExibir = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA2.Rows[i].Cells["colTxtExibeCada2"].Value);
                        Uri uri = new Uri(caminhoArquivo);

                        string pasta = string.Empty, arquivo = string.Empty;
                        try
                        {
                            if (!string.IsNullOrEmpty(uri.LocalPath))
                            {
                                string hashMD5 = Global.GeraMD5(caminhoArquivo);
                                string arq_nome = Path.GetFileName(uri.LocalPath);
                                string arq_extensao = Path.GetExtension(uri.LocalPath);
                                pasta = Path.GetDirectoryName(Application.ExecutablePath) + "\\tpd_files\\";
                                // Same naming rule: grade_id_, the grade ID, an underscore, the
                                // hash and the source extension.
                                arquivo = pasta + "grade_id_" + this.ID.ToInt() + "_" + hashMD5 + arq_extensao;
                                if (!File.Exists(arquivo))
                                {
                                    if (!Files.Copy(uri.LocalPath, pasta))
                                    {
                                        MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                    // The rename assumes the copy kept its source name inside
                                    // pasta.
                                    File.Move(pasta + arq_nome, arquivo);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Global.logEv.Save(e);
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        /////////// SALVAR INFORMAÇÕES NO BANCO DE DADOS
                        string arqNome = Path.GetFileName(arquivo);

                        SqlAssistant conn = new SqlAssistant(Global.db);
                        conn.Table = "cad_grade_midia";
                        conn.AddField("nome_midia", arqNome);
                        conn.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                        conn.AddField("tempo_exibicao", tempoExibicao);
                        conn.AddField("exibir_cada", cadaExibir);
                        // Zone code 2 is what the zone 2 loader filters on.
                        conn.AddField("cod_zona", 2);
                        conn.AddField("id_cad_grade", this.ID.ToInt());
                        bool salvou = conn.Insert();
                        if (!salvou)
                        {
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                    isOk = counter == gdvMidiasZONA2.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Same steps for gdvMidiasZONA3 and cod_zona 3. CarregarMidiaZona3 reads back what this
        /// writes by resolving the stored name under tpd_files.
        /// </summary>
        private void SalvarMidiaZona3()
        {
            bool isOk = false;
            int counter = 0;
            // Deleting before inserting means the grid order fully replaces the stored order for
            // zone 3.
            bool delete = Global.db.ToModify("delete from cad_grade_midia where cod_zona = 3 and id_cad_grade = " + ID.ToInt());
            if (gdvMidiasZONA3.Rows.Count > 0)
            {
                if (delete)
                {
                    for (int i = 0; i < gdvMidiasZONA3.Rows.Count; i++, counter++)
                    {
                        string caminhoArquivo = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA3.Rows[i].Cells["colTxtCaminhoArquivo3"].Value);
                        string tempoExibicao = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA3.Rows[i].Cells["colTxtTempoExibicao3"].Value);
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA3.Rows[i].Cells[1].Value);
                        string cadaExibir = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA3.Rows[i].Cells["colTxtExibeCada3"].Value);
                        Uri uri = new Uri(caminhoArquivo);

                        string pasta = string.Empty, arquivo = string.Empty;
                        try
                        {
                            if (!string.IsNullOrEmpty(uri.LocalPath))
                            {
                                string hashMD5 = Global.GeraMD5(caminhoArquivo);
                                string arq_nome = Path.GetFileName(uri.LocalPath);
                                string arq_extensao = Path.GetExtension(uri.LocalPath);
                                pasta = Path.GetDirectoryName(Application.ExecutablePath) + "\\tpd_files\\";
                                arquivo = pasta + "grade_id_" + this.ID.ToInt() + "_" + hashMD5 + arq_extensao;
                                // An existing target file is reused, so a source path already
                                // saved for this grade is not copied twice.
                                if (!File.Exists(arquivo))
                                {
                                    if (!Files.Copy(uri.LocalPath, pasta))
                                    {
                                        MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                    File.Move(pasta + arq_nome, arquivo);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Global.logEv.Save(e);
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        /////////// SALVAR INFORMAÇÕES NO BANCO DE DADOS
                        string arqNome = Path.GetFileName(arquivo);

                        SqlAssistant conn = new SqlAssistant(Global.db);
                        conn.Table = "cad_grade_midia";
                        conn.AddField("nome_midia", arqNome);
                        conn.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                        conn.AddField("tempo_exibicao", tempoExibicao);
                        conn.AddField("exibir_cada", cadaExibir);
                        // Must match the cod_zona 3 filter in CarregarMidiaZona3.
                        conn.AddField("cod_zona", 3);
                        conn.AddField("id_cad_grade", this.ID.ToInt());
                        bool salvou = conn.Insert();
                        if (!salvou)
                        {
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                    isOk = counter == gdvMidiasZONA3.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Same steps for gdvMidiasZONA4 and cod_zona 4, read back by CarregarMidiaZona4.
        /// </summary>
        private void SalvarMidiaZona4()
        {
            bool isOk = false;
            int counter = 0;
            bool delete = Global.db.ToModify("delete from cad_grade_midia where cod_zona = 4 and id_cad_grade = " + ID.ToInt());
            if (gdvMidiasZONA4.Rows.Count > 0)
            {
                if (delete)
                {
                    for (int i = 0; i < gdvMidiasZONA4.Rows.Count; i++, counter++)
                    {
                        string caminhoArquivo = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA4.Rows[i].Cells["colTxtCaminhoArquivo4"].Value);
                        string tempoExibicao = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA4.Rows[i].Cells["colTxtTempoExibicao4"].Value);
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA4.Rows[i].Cells[1].Value);
                        string cadaExibir = Draberix.Class.ConvertValue.ToString(gdvMidiasZONA4.Rows[i].Cells["colTxtExibeCada4"].Value);
                        Uri uri = new Uri(caminhoArquivo);

                        string pasta = string.Empty, arquivo = string.Empty;
                        try
                        {
                            if (!string.IsNullOrEmpty(uri.LocalPath))
                            {
                                string hashMD5 = Global.GeraMD5(caminhoArquivo);
                                string arq_nome = Path.GetFileName(uri.LocalPath);
                                string arq_extensao = Path.GetExtension(uri.LocalPath);
                                pasta = Path.GetDirectoryName(Application.ExecutablePath) + "\\tpd_files\\";
                                arquivo = pasta + "grade_id_" + this.ID.ToInt() + "_" + hashMD5 + arq_extensao;
                                if (!File.Exists(arquivo))
                                {
                                    // A failed copy shows the source path and folder, then stops
                                    // the loop for the remaining rows.
                                    if (!Files.Copy(uri.LocalPath, pasta))
                                    {
                                        MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                    File.Move(pasta + arq_nome, arquivo);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Global.logEv.Save(e);
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        /////////// SALVAR INFORMAÇÕES NO BANCO DE DADOS
                        string arqNome = Path.GetFileName(arquivo);

                        SqlAssistant conn = new SqlAssistant(Global.db);
                        conn.Table = "cad_grade_midia";
                        conn.AddField("nome_midia", arqNome);
                        conn.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                        conn.AddField("tempo_exibicao", tempoExibicao);
                        conn.AddField("exibir_cada", cadaExibir);
                        // Must match the cod_zona 4 filter in CarregarMidiaZona4.
                        conn.AddField("cod_zona", 4);
                        conn.AddField("id_cad_grade", this.ID.ToInt());
                        bool salvou = conn.Insert();
                        if (!salvou)
                        {
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                    isOk = counter == gdvMidiasZONA4.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Same steps for gdvMidiasBg. Its rows are stored under cod_zona 999999, the value
        /// CarregarMidiaBg filters on.
        /// </summary>
        private void SalvarMidiaBg()
        {
            bool isOk = false;
            int counter = 0;
            // The delete uses the same 999999 code as the insert below, so stale rows for this
            // grid are cleared.
            bool delete = Global.db.ToModify("delete from cad_grade_midia where cod_zona = 999999 and id_cad_grade = " + ID.ToInt());
            if (gdvMidiasBg.Rows.Count > 0)
            {
                if (delete)
                {
                    for (int i = 0; i < gdvMidiasBg.Rows.Count; i++, counter++)
                    {
                        string caminhoArquivo = Draberix.Class.ConvertValue.ToString(gdvMidiasBg.Rows[i].Cells["colTxtCaminhoArquivoBg"].Value);
                        string tempoExibicao = Draberix.Class.ConvertValue.ToString(gdvMidiasBg.Rows[i].Cells["colTxtTempoExibicaoBg"].Value);
                        string tipoPreenchimento = Draberix.Class.ConvertValue.ToString(gdvMidiasBg.Rows[i].Cells[1].Value);
                        string cadaExibir = Draberix.Class.ConvertValue.ToString(gdvMidiasBg.Rows[i].Cells["colTxtExibeCadaBg"].Value);
                        Uri uri = new Uri(caminhoArquivo);

                        string pasta = string.Empty, arquivo = string.Empty;
                        try
                        {
                            if (!string.IsNullOrEmpty(uri.LocalPath))
                            {
                                string hashMD5 = Global.GeraMD5(caminhoArquivo);
                                string arq_nome = Path.GetFileName(uri.LocalPath);
                                string arq_extensao = Path.GetExtension(uri.LocalPath);
                                pasta = Path.GetDirectoryName(Application.ExecutablePath) + "\\tpd_files\\";
                                arquivo = pasta + "grade_id_" + this.ID.ToInt() + "_" + hashMD5 + arq_extensao;
                                if (!File.Exists(arquivo))
                                {
                                    if (!Files.Copy(uri.LocalPath, pasta))
                                    {
                                        MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        break;
                                    }
                                    File.Move(pasta + arq_nome, arquivo);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Global.logEv.Save(e);
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }

                        /////////// SALVAR INFORMAÇÕES NO BANCO DE DADOS
                        string arqNome = Path.GetFileName(arquivo);

                        SqlAssistant conn = new SqlAssistant(Global.db);
                        conn.Table = "cad_grade_midia";
                        conn.AddField("nome_midia", arqNome);
                        conn.AddField("tipo_preenchimento_midia", tipoPreenchimento);
                        conn.AddField("tempo_exibicao", tempoExibicao);
                        conn.AddField("exibir_cada", cadaExibir);
                        // Changing this code without changing CarregarMidiaBg would stop the rows
                        // from loading.
                        conn.AddField("cod_zona", 999999);
                        conn.AddField("id_cad_grade", this.ID.ToInt());
                        bool salvou = conn.Insert();
                        if (!salvou)
                        {
                            MessageBox.Show("Não foi possível copiar o arquivo " + uri.LocalPath.AsQuoted() + " para a pasta " + pasta.AsQuoted() + ".", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            break;
                        }
                    }
                    isOk = counter == gdvMidiasBg.Rows.Count;
                }
            }
        }
        
     

        
        

        

        /// <summary>
        /// Turns an "R;G;B" string into a Color by writing each part as two hex digits and parsing
        /// the #RRGGBB result. For example, "255;128;0" becomes #FF8000. Null or empty input gives
        /// white. Parts 0 to 2 are indexed directly, so the text must have at least three parts.
        /// </summary>
        private Color GetColor(string rgb)
        {
            Color color = System.Drawing.Color.White;
            string[] tmp = new string[] { };
            if (!string.IsNullOrEmpty(rgb))
            {
                tmp = rgb.Split(';');
                // X2 pads each value to at least two hex digits, so "5;10;15" becomes #050A0F.
                string htmlColor = "#" + ConvertValue.ToInt(tmp[0]).ToString("X2") + ConvertValue.ToInt(tmp[1]).ToString("X2") + ConvertValue.ToInt(tmp[2]).ToString("X2");
                color = System.Drawing.ColorTranslator.FromHtml(htmlColor);
            }
            return color;
        }

        /// <summary>
        /// Returns the parts of an "R;G;B" string as text, or three "255" values when the input is
        /// null or empty. The split parts are returned without checking their count or range.
        /// </summary>
        private string[] GetArrColor(string rgb)
        {
            string[] arrRgb = new string[] { "255", "255", "255" };
            if (!string.IsNullOrEmpty(rgb))
            {
                arrRgb = rgb.Split(';');
            }
            return arrRgb;
        }

        

        
        /// <summary>
        /// Shows the given size in the header size combo when it is one of the listed sizes, or 16
        /// otherwise. For example, 15 is not listed and shows 16. fonteTamanhos must already be
        /// filled by CarregarCombosFonteTamanho, or no size can match.
        /// </summary>
        private void SelecionarValorComboCabecalhoFonteTamanho(int tamanho)
        {
            string intTamanho = tamanho.ToString();
            if (fonteTamanhos.Contains(intTamanho)) cmbFonteTamanhoCabecalho.Text = intTamanho; else cmbFonteTamanhoCabecalho.Text = "16";
        }

        /// <summary>
        /// Selects an installed font family by exact, case-sensitive name, falling back to the
        /// default family when the name is not installed.
        /// </summary>
        private void SelecionarValorComboCabecalhoFonteFamilia(string familyName)
        {
            System.Drawing.FontFamily[] fontes = System.Drawing.FontFamily.Families;
            // FirstOrDefault returns null when no installed family has exactly this name.
            System.Drawing.FontFamily fonte = fontes.FirstOrDefault(f => f.Name == familyName);

            if (fonte != null)
            {
                cmbFonteFamiliaCabecalho.Text = fonte.Name;
            }
            else if (familyName != "Tw Cen MT Condensed")
            {
                // The recursion runs at most once. The guard stops it when the default family is
                // itself missing, and the combo text is then left as it was.
                SelecionarValorComboCabecalhoFonteFamilia("Tw Cen MT Condensed");
            }
        }

        /// <summary>
        /// Lists every installed family with a non-empty name in the header family combo, then
        /// selects the default family through the same fallback logic. With no installed families,
        /// nothing is added or selected.
        /// </summary>
        private void CarregarCombosFonteFamilia()
        {
            System.Drawing.FontFamily[] _fonts = System.Drawing.FontFamily.Families;
            if (_fonts.Length > 0)
            {
                for (int i = 0; i < _fonts.Length; i++)
                {
                    if (!string.IsNullOrEmpty(_fonts[i].Name))
                    {
                        cmbFonteFamiliaCabecalho.Items.Add(_fonts[i].Name);
                    }
                }
                string fonteFamiliaPadrao = "Tw Cen MT Condensed";

                SelecionarValorComboCabecalhoFonteFamilia(fonteFamiliaPadrao);
            }
        }

        /// <summary>
        /// Writes 22 sizes in ascending order into fonteTamanhos starting at index 0, adds them to
        /// the header size combo and preselects 16.
        /// </summary>
        private void CarregarCombosFonteTamanho()
        {
            int i = 0;
            fonteTamanhos[i++] = "6";
            fonteTamanhos[i++] = "7";
            fonteTamanhos[i++] = "8";
            fonteTamanhos[i++] = "9";
            fonteTamanhos[i++] = "10";
            fonteTamanhos[i++] = "11";
            fonteTamanhos[i++] = "12";
            fonteTamanhos[i++] = "13";
            fonteTamanhos[i++] = "14";
            fonteTamanhos[i++] = "16";
            fonteTamanhos[i++] = "18";
            fonteTamanhos[i++] = "20";
            fonteTamanhos[i++] = "22";
            fonteTamanhos[i++] = "24";
            fonteTamanhos[i++] = "28";
            fonteTamanhos[i++] = "32";
            fonteTamanhos[i++] = "36";
            fonteTamanhos[i++] = "40";
            fonteTamanhos[i++] = "44";
            fonteTamanhos[i++] = "48";
            fonteTamanhos[i++] = "52";
            fonteTamanhos[i++] = "72";

            // Null or empty slots are skipped, so any slots after the 22 written ones add nothing
            // to the combo.
            for (int e = 0; e < fonteTamanhos.Length; e++)
            {
                if (!string.IsNullOrEmpty(fonteTamanhos[e]))
                {
                    cmbFonteTamanhoCabecalho.Items.Add(fonteTamanhos[e]);
                }
            }

            // 16 is the same default SelecionarValorComboCabecalhoFonteTamanho falls back to.
            cmbFonteTamanhoCabecalho.Text = "16";
        }

        /// <summary>
        /// Reads this grade's zone 1 rows from cad_grade_noticia and passes each id_cad_noticia,
        /// exibir_cada and tempo_exibicao value to AdicionarNoticiaZona1, in the order the query
        /// returns them.
        /// </summary>
        private void CarregarNoticiaZona1()
        {
            DataSet arq = Global.db.AsDataset("select * from cad_grade_noticia where cod_zona = 1 and id_cad_grade = " + ID.ToInt());
            if (arq.Tables.Count > 0)
            {
                for (int i = 0; i < arq.Tables[0].Rows.Count; i++)
                {
                    // The id is read as an int, while the two other values are passed on as text.
                    int IDNoticia = Draberix.Class.ConvertValue.ToInt("id_cad_noticia", i, arq);
                    string exibirCada = Draberix.Class.ConvertValue.ToString("exibir_cada", i, arq);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", i, arq);
                    AdicionarNoticiaZona1(IDNoticia, exibirCada, tempoExibicao);
                }
            }
        }
        /// <summary>
        /// Same as CarregarNoticiaZona1, for cod_zona 2, handing each row to AdicionarNoticiaZona2.
        /// </summary>
        private void CarregarNoticiaZona2()
        {
            DataSet arq = Global.db.AsDataset("select * from cad_grade_noticia where cod_zona = 2 and id_cad_grade = " + ID.ToInt());
            if (arq.Tables.Count > 0)
            {
                for (int i = 0; i < arq.Tables[0].Rows.Count; i++)
                {
                    int IDNoticia = Draberix.Class.ConvertValue.ToInt("id_cad_noticia", i, arq);
                    string exibirCada = Draberix.Class.ConvertValue.ToString("exibir_cada", i, arq);
                    string tempoExibicao = Draberix.Class.ConvertValue.ToString("tempo_exibicao", i, arq);
                    AdicionarNoticiaZona2(IDNoticia, exibirCada, tempoExibicao);
                }
            }
        }
    }
}
