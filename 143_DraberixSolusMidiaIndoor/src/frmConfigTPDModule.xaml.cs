/*
 * Edits module settings kept in the cfg_modulo table and in two schedule tables,
 * cfg_importacao_horario and cfg_cad_horario, through a WPF window. On Loaded, Carregar reads
 * these tables into the controls: a background image preview, the stretch radio buttons, the
 * import path, weekday checkboxes, time pickers, and two lists of disabled RadTimePicker entries.
 * ToConfirm copies a newly chosen image into the tpd_files folder beside the application assembly.
 * It then rewrites both schedule tables from the lists and updates or inserts the cfg_modulo row.
 * Previews keep their image file open through BitmapImage.StreamSource, so those streams are
 * disposed before old background files are deleted. Other buttons load or generate an XML data
 * package at the chosen path.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Windows;
using System.Media;
using System.Windows.Input;
using Microsoft.Win32;
using System.Drawing;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Forms;
using System.IO;
using Draberix.Framework.Core.Helpers;
using Telerik.Windows.Controls;

using Draberix.Class;
using Draberix.Sql_Assistant;
using Draberix.Framework.IO;
using Draberix.Database;

namespace Draberix.Solus.MidiaIndoor
{
    /// <summary>
    /// Lógica interna para frmConfigTPDModule.xaml
    /// </summary>
    public partial class frmConfigTPDModule : Window
    {
        #region Variaveis Globais

        /// <summary>
        /// Set by btnEscolherImagem_Click from the latest dialog result. When true, ToConfirm
        /// copies CaminhoImagem into tpd_files under a new name instead of keeping the current
        /// path.
        /// </summary>
        private bool trocouImagem = false;
        /// <summary>
        /// This is the fill mode that ToConfirm saves. It starts as None and changes only through
        /// the rdbBkgImage*_Checked handlers.
        /// </summary>
        private System.Windows.Media.Stretch tipoPreenchimentoEscolhido = System.Windows.Media.Stretch.None;
        /// <summary>
        /// Public so other code can hand in an image. ToConfirm casts its Source to BitmapImage and
        /// releases that stream before background files are deleted or copied.
        /// </summary>
        public System.Windows.Controls.Image ZonaImagem = null;
        /// <summary>
        /// Full local path of the current background: the tpd_files copy after Carregar, or the
        /// file picked in the dialog. ToConfirm derives the saved file name from it, and an empty
        /// value leads to an empty stored name.
        /// </summary>
        private string CaminhoImagem = string.Empty;
        /// <summary>
        /// Held in memory so ToConfirm writes back the date last read. CarregarDataUltimaImportacao
        /// refreshes it after a package load, so the saved value is the most recently read one.
        /// </summary>
        private DateTime dtUltimaImportacaoPacote = DateTime.MinValue;

        #endregion

        #region Inicio
        public frmConfigTPDModule(Window owner)
        {
            InitializeComponent();

            this.Owner = owner;
            // The preview and radio buttons start at None until Carregar applies the stored mode
            // after the window has loaded.
            this.imgBackgroundImage.Stretch = tipoPreenchimentoEscolhido;
            SetRadionButton(tipoPreenchimentoEscolhido);

            // Database reads wait for Loaded. The two text fields below are cleared first, so they
            // stay blank when cfg_modulo has no row.
            this.Loaded += new RoutedEventHandler(frmConfigTPDModule_Loaded);
            this.txbCaminhoEscolhidoImportacao.Text = string.Empty;
            this.lblDataUltimaImportacao.Text = string.Empty;

        }
        #endregion

        #region Metodos
        private void CarregarPacoteXml()
        {
            try
            {
                // The package is read from whatever path the text box holds right now, whether or
                // not that path has been saved.
                string caminho = this.txbCaminhoEscolhidoImportacao.Text;

                // The checkbox is passed to the loading window as a flag for removing existing
                // records. ShowDialog blocks until that window closes.
                Visual.frmCarregamentoPacoteDado frmCarregamento = new Visual.frmCarregamentoPacoteDado(caminho, this.chkApagarRegistrosAntigosImportacao.IsChecked == true);
                frmCarregamento.Owner = this;
                frmCarregamento.ShowDialog();
                // The last-import date is re-read only after the modal window closes, so the label
                // and the field ToConfirm saves reflect the import just run.
                CarregarDataUltimaImportacao();
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Checks the radio button matching a Stretch value, and the four cases cover every Stretch
        /// member. Setting IsChecked here does not itself assign tipoPreenchimentoEscolhido; only
        /// the rdbBkgImage*_Checked handlers do that.
        /// </summary>
        private void SetRadionButton(System.Windows.Media.Stretch tipoPreenchimento)
        {
            switch (tipoPreenchimento)
            {
                case System.Windows.Media.Stretch.Fill:
                    this.rdbBkgImageFill.IsChecked = true;
                    break;
                case System.Windows.Media.Stretch.None:
                    this.rdbBkgImageNone.IsChecked = true;
                    break;
                case System.Windows.Media.Stretch.Uniform:
                    this.rdbBkgImageUniform.IsChecked = true;
                    break;
                case System.Windows.Media.Stretch.UniformToFill:
                    this.rdbBkgImageUniformToFill.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Re-reads only the last-import date from cfg_modulo. With no row, the field and label
        /// keep their previous values, and errors are logged without a message to the user.
        /// </summary>
        private void CarregarDataUltimaImportacao()
        {
            try
            {
                DataSet ds_cfgModulo = Global.db.AsDataset("select * from cfg_modulo");
                if (ds_cfgModulo.Tables.Count > 0 && ds_cfgModulo.Tables[0].Rows.Count > 0)
                {
                    this.dtUltimaImportacaoPacote = ConvertValue.ToDateTime("dt_ultima_importacao_pacote", ds_cfgModulo);
                    // The format uses HH, so the label shows 24-hour time with seconds.
                    this.lblDataUltimaImportacao.Text = "Data da última importação: " + this.dtUltimaImportacaoPacote.ToString("dd/MM/yyyy HH:mm:ss");
                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }
        /// <summary>
        /// Fills every control from the database inside one try block. An exception at any step,
        /// such as an unparsable stretch name, is logged, and every control after that step keeps
        /// what the constructor set. Nothing is loaded when cfg_modulo has no row.
        /// </summary>
        private void Carregar()
        {
            try
            {
                DataSet ds_cfgModulo = Global.db.AsDataset("select * from cfg_modulo");
                if (ds_cfgModulo.Tables.Count > 0 && ds_cfgModulo.Tables[0].Rows.Count > 0)
                {
                    System.Windows.Media.Imaging.BitmapImage auxImg = new System.Windows.Media.Imaging.BitmapImage();

                    string fileName = ConvertValue.ToString("caminho_imagem_background", ds_cfgModulo);
                    // Only the file name is stored in the database. The full path is rebuilt under
                    // tpd_files next to the application assembly, and Uri.LocalPath turns it back
                    // into a plain local path.
                    string caminhoImagem = Path.GetDirectoryName(System.Windows.Application.ResourceAssembly.Location) + @"\tpd_files\" + fileName;
                    this.CaminhoImagem = new System.Uri(caminhoImagem).LocalPath;

                    // If the file is missing, the preview gets a BitmapImage that was never
                    // initialised, instead of an exception.
                    if (System.IO.File.Exists(CaminhoImagem))
                    {
                        auxImg.BeginInit();
                        // The FileStream stays open as StreamSource. btnEscolherImagem_Click and
                        // ToConfirm dispose it before the preview is replaced or files in
                        // tpd_files are touched.
                        auxImg.StreamSource = new FileStream(CaminhoImagem, FileMode.Open, FileAccess.Read);
                        auxImg.EndInit();
                    }

                    this.imgBackgroundImage.Source = auxImg;

                    string tipoPreenchimentoPersistido = ConvertValue.ToString("imagem_background_tipo_preenchimento", ds_cfgModulo);
                    // An empty stored value means None. Otherwise the text must be an exact
                    // Stretch member name, which is the form ToConfirm writes with Enum.GetName.
                    System.Windows.Media.Stretch tipoPreenchimento = (string.IsNullOrEmpty(tipoPreenchimentoPersistido)) ? System.Windows.Media.Stretch.None :
                    (System.Windows.Media.Stretch)Enum.Parse(typeof(System.Windows.Media.Stretch), tipoPreenchimentoPersistido);

                    this.imgBackgroundImage.Stretch = tipoPreenchimento;
                    SetRadionButton(tipoPreenchimento);

                    this.txbCaminhoEscolhidoImportacao.Text = ConvertValue.ToString("caminho_importacao_pacote", ds_cfgModulo);

                    this.dtUltimaImportacaoPacote = ConvertValue.ToDateTime("dt_ultima_importacao_pacote", ds_cfgModulo);
                    this.lblDataUltimaImportacao.Text = "Data da última importação: " + this.dtUltimaImportacaoPacote.ToString("dd/MM/yyyy HH:mm:ss");

                    // The weekday and delete-old-records flags are read as booleans. ToConfirm
                    // writes them back with IsChecked == true, so an indeterminate box is saved as
                    // false.
                    this.chkImportacaoAutomatica.IsChecked = ConvertValue.ToBool("importacao_pacote_automatica", ds_cfgModulo);
                    this.chkImportacaoAutomaticaDomingo.IsChecked = ConvertValue.ToBool("importa_pacote_auto_domingo", ds_cfgModulo);
                    this.chkImportacaoAutomaticaSegunda.IsChecked = ConvertValue.ToBool("importa_pacote_auto_segunda", ds_cfgModulo);
                    this.chkImportacaoAutomaticaTerca.IsChecked = ConvertValue.ToBool("importa_pacote_auto_terca", ds_cfgModulo);
                    this.chkImportacaoAutomaticaQuarta.IsChecked = ConvertValue.ToBool("importa_pacote_auto_quarta", ds_cfgModulo);
                    this.chkImportacaoAutomaticaQuinta.IsChecked = ConvertValue.ToBool("importa_pacote_auto_quinta", ds_cfgModulo);
                    this.chkImportacaoAutomaticaSexta.IsChecked = ConvertValue.ToBool("importa_pacote_auto_sexta", ds_cfgModulo);
                    this.chkImportacaoAutomaticaSabado.IsChecked = ConvertValue.ToBool("importa_pacote_auto_sabado", ds_cfgModulo);
                    this.chkApagarRegistrosAntigosImportacao.IsChecked = ConvertValue.ToBool("importacao_apaga_registro_antigo", ds_cfgModulo);

                    DateTime dtTabelaDigitalTempoExibGenero = DateTime.MinValue;
                    DateTime dtTabelaDigitalTempoExibGrupo = DateTime.MinValue;
                    DateTime dtTabelaDigitalTempoExibSubGrupo = DateTime.MinValue;

                    // An empty column falls back to a default: 00:01:30 for genero here, then
                    // 00:01:00 for grupo and 00:00:30 for subgrupo below.
                    string tempoGenero = ConvertValue.ToString("tabela_preco_tempo_exibicao_genero", ds_cfgModulo) == "" ? "00:01:30" : ConvertValue.ToString("tabela_preco_tempo_exibicao_genero", ds_cfgModulo);
                    dtTabelaDigitalTempoExibGenero = ConvertValue.ToDateTime(tempoGenero);

                    // SelectedTime is built from the parsed DateTime's ticks and SelectedValue
                    // from the DateTime itself. Every picker filled in this method uses the same
                    // pair.
                    this.rtpCadastroTabelaDigitalGenExib.SelectedTime = new TimeSpan(dtTabelaDigitalTempoExibGenero.Ticks);
                    this.rtpCadastroTabelaDigitalGenExib.SelectedValue = dtTabelaDigitalTempoExibGenero;

                    string tempoGrupo = ConvertValue.ToString("tabela_preco_tempo_exibicao_grupo", ds_cfgModulo) == "" ? "00:01:00" : ConvertValue.ToString("tabela_preco_tempo_exibicao_grupo", ds_cfgModulo);
                    dtTabelaDigitalTempoExibGrupo = ConvertValue.ToDateTime(tempoGrupo);

                    this.rtpCadastroTabelaDigitalGrupoExib.SelectedTime = new TimeSpan(dtTabelaDigitalTempoExibGrupo.Ticks);
                    this.rtpCadastroTabelaDigitalGrupoExib.SelectedValue = dtTabelaDigitalTempoExibGrupo;

                    string tempoSubGrupo = ConvertValue.ToString("tabela_preco_tempo_exibicao_subgrupo", ds_cfgModulo) == "" ? "00:00:30" : ConvertValue.ToString("tabela_preco_tempo_exibicao_subgrupo", ds_cfgModulo);
                    dtTabelaDigitalTempoExibSubGrupo = ConvertValue.ToDateTime(tempoSubGrupo);

                    this.rtpCadastroTabelaDigitalSubGrupoExib.SelectedTime = new TimeSpan(dtTabelaDigitalTempoExibSubGrupo.Ticks);
                    this.rtpCadastroTabelaDigitalSubGrupoExib.SelectedValue = dtTabelaDigitalTempoExibSubGrupo;

                    //carrega tempo de paginação da tabela digital
                    string tempoDePaginacaoTabDigital = Draberix.Class.ConvertValue.ToString("tabela_preco_tempo_paginacao", ds_cfgModulo);
                    string valorTextoTempoDePaginacao = Draberix.Class.ConvertValue.ToString(tempoDePaginacaoTabDigital);
                    DateTime tempoDePaginacaoTabelaDigital = DateTime.MinValue;

                    // With no stored pagination time the value stays DateTime.MinValue, whose
                    // Ticks is 0. The picker then shows TimeSpan.Zero rather than a default like
                    // the three times above.
                    if (!string.IsNullOrEmpty(valorTextoTempoDePaginacao))
                    {
                        tempoDePaginacaoTabelaDigital = Draberix.Class.ConvertValue.ToDateTime(valorTextoTempoDePaginacao);
                    }

                    this.rtpCadastroTabelaDigitalTempoPag.SelectedTime = new TimeSpan(tempoDePaginacaoTabelaDigital.Ticks);
                    this.rtpCadastroTabelaDigitalTempoPag.SelectedValue = tempoDePaginacaoTabelaDigital;

                    // The list is cleared only when the table has rows, so with an empty table the
                    // list keeps whatever it already held.
                    DataSet ds_importacaoHorario = Global.db.AsDataset("select * from cfg_importacao_horario");
                    if (ds_importacaoHorario.Tables.Count > 0 && ds_importacaoHorario.Tables[0].Rows.Count > 0)
                    {
                        this.lstImportacaoAutomatica.Items.Clear();
                        for (int i = 0; i < ds_importacaoHorario.Tables[0].Rows.Count; i++)
                        {
                            // Each saved time becomes a disabled RadTimePicker, which makes list
                            // entries read-only. ToConfirm later reads CurrentDateTimeText from
                            // these same controls to rebuild the table.
                            RadTimePicker rtp = new RadTimePicker();
                            string valorTexto = ConvertValue.ToString("horario", i, ds_importacaoHorario);
                            DateTime valor = ConvertValue.ToDateTime(valorTexto);

                            rtp.SelectedTime = new TimeSpan(valor.Ticks);
                            rtp.SelectedValue = valor;
                            rtp.IsEnabled = false;

                            this.lstImportacaoAutomatica.Items.Add(rtp);
                        }
                    }


                    // Same rebuild as above, for cfg_cad_horario. These pickers use the Long
                    // display format, matching btnAdicionarHorarioMinuto_Click.
                    DataSet ds_cfgCadHorario = Global.db.AsDataset("select * from cfg_cad_horario");
                    if (ds_cfgCadHorario.Tables.Count > 0 && ds_cfgCadHorario.Tables[0].Rows.Count > 0)
                    {

                        this.lstCadastroHoraMinuto.Items.Clear();
                        for (int i = 0; i < ds_cfgCadHorario.Tables[0].Rows.Count; i++)
                        {
                            RadTimePicker rtp = new RadTimePicker();

                            string valorTexto = ConvertValue.ToString("horario", i, ds_cfgCadHorario);
                            DateTime valor = ConvertValue.ToDateTime(valorTexto);

                            rtp.SelectedTime = new TimeSpan(valor.Ticks);
                            rtp.SelectedValue = valor;
                            rtp.DisplayFormat = Telerik.Windows.Controls.DateTimePickerFormat.Long;
                            rtp.IsEnabled = false;

                            this.lstCadastroHoraMinuto.Items.Add(rtp);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }

        /// <summary>
        /// Saves in this order: the image file, then both schedule tables, then the cfg_modulo row.
        /// The window closes only when that last write succeeds. Global.CarregarConfiguracao runs
        /// afterwards whether or not the write succeeded.
        /// </summary>
        private void ToConfirm()
        {
            try
            {

                // An empty CaminhoImagem gives no Uri, so the file block is skipped and
                // caminhoCopia stays empty. Path.GetFileName of an empty string is empty, so an
                // empty image name is stored.
                Uri uriImagem = string.IsNullOrEmpty(CaminhoImagem) ? null : new Uri(CaminhoImagem);
                string destinoArquivoNovo = string.Empty;
                string caminhoCopia = string.Empty;

                try
                {
                    if(uriImagem != null && !string.IsNullOrEmpty(uriImagem.LocalPath))
                    {
                        string filename = System.IO.Path.GetFileName(uriImagem.LocalPath);
                        string extensao = System.IO.Path.GetExtension(uriImagem.LocalPath);

                        destinoArquivoNovo = Path.GetDirectoryName(System.Windows.Application.ResourceAssembly.Location) + @"\tpd_files\";
                        // Example: with trocouImagem true and a picked .png, the target is
                        // tpd_files plus "background", the GUID text passed through
                        // StringHelper.ToAlphaNumericString, and ".png". With trocouImagem false
                        // the current path is kept, which after Carregar already lies in
                        // tpd_files.
                        caminhoCopia = trocouImagem ? destinoArquivoNovo + "background" + StringHelper.ToAlphaNumericString(Guid.NewGuid().ToString()) + extensao : uriImagem.LocalPath;

                        if (ZonaImagem != null)
                        {
                            // Both previews keep their file open through StreamSource. The streams
                            // are flushed and disposed before the deletes and the copy below work
                            // in the same folder.
                            if (ZonaImagem.Source != null)
                            {
                                ((BitmapImage)ZonaImagem.Source).StreamSource.Flush();
                                ((BitmapImage)ZonaImagem.Source).StreamSource.Dispose();
                            }
                        }

                        if (imgBackgroundImage.Source != null && ((BitmapImage)imgBackgroundImage.Source).StreamSource != null)
                        {
                            ((BitmapImage)imgBackgroundImage.Source).StreamSource.Flush();
                            ((BitmapImage)imgBackgroundImage.Source).StreamSource.Dispose();
                        }

                        // A new image first removes every file in tpd_files whose name starts with
                        // background. A file that fails to delete is skipped silently, and the
                        // chosen image is then copied to caminhoCopia.
                        if (trocouImagem && uriImagem.LocalPath != caminhoCopia)
                        {
                            //exclui arquivos antigos
                            try
                            {
                                DirectoryInfo di = new DirectoryInfo(destinoArquivoNovo);
                                FileInfo[] fis = di.GetFiles();

                                for (int i = 0; i < fis.Count(); i++)
                                {
                                    if (fis[i].Name.StartsWith("background"))
                                    {
                                        try
                                        {
                                            FileHelper.Delete(fis[i].FullName);
                                        }
                                        catch (Exception)
                                        {


                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            { }

                            FileHelper.Copy(uriImagem.LocalPath, caminhoCopia, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while handling the image file stops the save: nothing is written
                    // to the database and the window stays open.
                    Global.logEv.Save(ex);
                    System.Windows.MessageBox.Show(ex.Message, "Atenção", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    return;
                }

                SqlAssistant sql = new SqlAssistant(Global.db);
                sql.Clear();
                sql.Table = "cfg_modulo";

                // Only the file name is persisted, matching how Carregar rebuilds the full path
                // under tpd_files.
                var filenameNovo = System.IO.Path.GetFileName(caminhoCopia);
                sql.AddField("caminho_imagem_background", filenameNovo);
                // Stored as the member name so Enum.Parse in Carregar can read it back.
                sql.AddField("imagem_background_tipo_preenchimento", Enum.GetName(typeof(System.Windows.Media.Stretch), this.tipoPreenchimentoEscolhido));
                sql.AddField("caminho_importacao_pacote", this.txbCaminhoEscolhidoImportacao.Text);
                // Writes back the date held in dtUltimaImportacaoPacote, not the current time.
                sql.AddField("dt_ultima_importacao_pacote", enmTypeDateField.DateTime, this.dtUltimaImportacaoPacote);

                sql.AddField("importacao_pacote_automatica", this.chkImportacaoAutomatica.IsChecked == true);

                sql.AddField("importa_pacote_auto_domingo", this.chkImportacaoAutomaticaDomingo.IsChecked == true);
                sql.AddField("importa_pacote_auto_segunda", this.chkImportacaoAutomaticaSegunda.IsChecked == true);
                sql.AddField("importa_pacote_auto_terca", this.chkImportacaoAutomaticaTerca.IsChecked == true);
                sql.AddField("importa_pacote_auto_quarta", this.chkImportacaoAutomaticaQuarta.IsChecked == true);
                sql.AddField("importa_pacote_auto_quinta", this.chkImportacaoAutomaticaQuinta.IsChecked == true);
                sql.AddField("importa_pacote_auto_sexta", this.chkImportacaoAutomaticaSexta.IsChecked == true);
                sql.AddField("importa_pacote_auto_sabado", this.chkImportacaoAutomaticaSabado.IsChecked == true);

                sql.AddField("importacao_apaga_registro_antigo", this.chkApagarRegistrosAntigosImportacao.IsChecked == true);

                // Times are saved as each picker's current text, which Carregar later converts
                // with ConvertValue.ToDateTime.
                sql.AddField("tabela_preco_tempo_paginacao", this.rtpCadastroTabelaDigitalTempoPag.CurrentDateTimeText);

                sql.AddField("tabela_preco_tempo_exibicao_genero", this.rtpCadastroTabelaDigitalGenExib.CurrentDateTimeText);
                sql.AddField("tabela_preco_tempo_exibicao_grupo", this.rtpCadastroTabelaDigitalGrupoExib.CurrentDateTimeText);
                sql.AddField("tabela_preco_tempo_exibicao_subgrupo", this.rtpCadastroTabelaDigitalSubGrupoExib.CurrentDateTimeText);



                // The table is replaced wholesale: all rows are deleted, then one row is inserted
                // per list entry in list order. Duplicate times become duplicate rows, and an
                // empty list leaves the table empty. These writes come before the cfg_modulo save,
                // so they remain even if that save fails.
                bool success = Global.db.ToModify("delete from cfg_importacao_horario");

                for (int i = 0; i < this.lstImportacaoAutomatica.Items.Count; ++i)
                {
                    SqlAssistant sql_cfgImportHora = new SqlAssistant(Global.db);
                    sql_cfgImportHora.Clear();
                    sql_cfgImportHora.Table = "cfg_importacao_horario";

                    // Each list item is taken as a RadTimePicker, which is what Carregar and the
                    // add handlers put there.
                    RadTimePicker rdt = this.lstImportacaoAutomatica.Items[i] as RadTimePicker;
                    sql_cfgImportHora.AddField("horario", rdt.CurrentDateTimeText);

                    string strScriptCfgCadHora = sql_cfgImportHora.BuildInsert();
                    success = Global.db.ToModify(strScriptCfgCadHora);

                }

                // Same delete-and-reinsert, for cfg_cad_horario from lstCadastroHoraMinuto.
                success = Global.db.ToModify("delete from cfg_cad_horario");

                for (int i = 0; i < this.lstCadastroHoraMinuto.Items.Count; ++i)
                {
                    SqlAssistant sql_cfgCadHora = new SqlAssistant(Global.db);
                    sql_cfgCadHora.Clear();
                    sql_cfgCadHora.Table = "cfg_cad_horario";

                    RadTimePicker rdt = this.lstCadastroHoraMinuto.Items[i] as RadTimePicker;
                    sql_cfgCadHora.AddField("horario", rdt.CurrentDateTimeText);

                    string strScriptCfgCadHora = sql_cfgCadHora.BuildInsert();
                    success = Global.db.ToModify(strScriptCfgCadHora);

                }

                // cfg_modulo is handled as a single-row table: it is updated when any row exists
                // and inserted into when empty.
                bool alterou_ok = false;
                if (Global.db.SQL("select count(*) from cfg_modulo").ToInt() > 0)
                {
                    alterou_ok = sql.Update();
                }
                else
                {
                    alterou_ok = sql.Insert();
                }

                // This check uses only the result of the cfg_modulo write.
                if (alterou_ok)
                {
                    this.Close();
                }
                else
                {
                    System.Windows.MessageBox.Show("Houve uma falha ao gravar as informações em banco de dados." + Environment.NewLine + Environment.NewLine +
                        "Consulte o Log de Eventos para maiores detalhes e/ou contate o suporte técnico.", "Erro", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                }

                // Reloads the global configuration after either outcome, including when the window
                // stays open after a failed write.
                Global.CarregarConfiguracao();

            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
            }
        }
        private void ToCancel()
        {
            // MessageBoxResult.No is the default, so pressing Enter keeps the window open with the
            // edits in place.
            if (System.Windows.MessageBox.Show("Deseja cancelar a alteração?", "Atenção", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                this.Close();
        }

        /// <summary>
        /// Deletes all rows of cad_genero_midia and cad_grupo_midia. The &amp;= form still runs the
        /// second delete when the first fails, and success is reported only when both return true.
        /// An exception shows the same error message and is not logged.
        /// </summary>
        private void ApagarMidias()
        {
            try
            {
                bool exitoAoDeletar = Global.db.ToModify("delete from cad_genero_midia");
                exitoAoDeletar &= Global.db.ToModify("delete from cad_grupo_midia");

                if (exitoAoDeletar)
                {
                    System.Windows.MessageBox.Show("Informações apagadas com sucesso!", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    System.Windows.MessageBox.Show("Erro ao apagar informações de midia.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);
                }

            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Erro ao apagar informações de midia.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
        }

        /// <summary>
        /// Writes the data to an XML package at the path in the text box, using Global.db. Errors
        /// are logged and shown as a generic message.
        /// </summary>
        private void SalvarPacoteXml()
        {
            string caminho = this.txbCaminhoEscolhidoImportacao.Text;

            try
            {
                PacoteDadoDBSOLUS pacoteDBSolus = new PacoteDadoDBSOLUS(Global.db);
                pacoteDBSolus.SalvarPacoteXml(caminho, false);
            }
            catch (Exception ex)
            {
                Global.logEv.Save(ex);
                System.Windows.MessageBox.Show("Erro ao consumir pacote de dados.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        #endregion

        #region Eventos

        private void frmConfigTPDModule_Loaded(object sender, RoutedEventArgs e)
        {
            // All database loading starts here, once the window has loaded.
            Carregar();
        }

        /// <summary>
        /// Lets the user pick a jpg, bmp or png and previews it at once. The previous preview
        /// stream is disposed first so its file is released. The new file stays open as
        /// StreamSource until another pick or ToConfirm disposes it. trocouImagem reflects only the
        /// latest dialog, and cancelling sets it to false.
        /// </summary>
        private void btnEscolherImagem_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.FileName = "";
            dialog.DefaultExt = "";
            dialog.Filter = "Image Files|*.jpg; *.bmp; *.png";

            bool? resultado = dialog.ShowDialog();
            if (resultado == true)
            {
                CaminhoImagem = dialog.FileName;

                if (imgBackgroundImage.Source != null && imgBackgroundImage.Source is BitmapImage && ((BitmapImage)imgBackgroundImage.Source).StreamSource != null)
                {
                    ((System.Windows.Media.Imaging.BitmapImage)imgBackgroundImage.Source).StreamSource.Dispose();
                }

                System.Windows.Media.Imaging.BitmapImage auxImg = new System.Windows.Media.Imaging.BitmapImage();

                auxImg.BeginInit();
                auxImg.StreamSource = new FileStream(CaminhoImagem, FileMode.Open, FileAccess.Read);
                auxImg.EndInit();

                imgBackgroundImage.Source = auxImg;

                trocouImagem = true;
            }
            else
            { trocouImagem = false; }
        }

        private void Window_KeyDown_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F3 saves and F4 asks to cancel, the same actions as the two buttons.
            if (e.Key == System.Windows.Input.Key.F3)
            {
                ToConfirm();
            }
            else if (e.Key == System.Windows.Input.Key.F4)
            {
                ToCancel();
            }
        }
        private void btnConfirmar_Click(object sender, RoutedEventArgs e)
        {
            ToConfirm();
        }

        private void btnCancelar_Click(object sender, RoutedEventArgs e)
        {
            ToCancel();
        }
        #endregion

        private void btnEscolherCaminho_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                // CheckFileExists is false, so a file name that does not exist yet is accepted
                // while its folder must exist. btnGerarPacote_Click passes this same path to
                // SalvarPacoteXml.
                openFileDialog.CheckFileExists = false;
                openFileDialog.CheckPathExists = true;
                openFileDialog.Multiselect = false;
                openFileDialog.Filter = "arquivo xml (*.xml)|*.xml";
                openFileDialog.FilterIndex = 1;
                openFileDialog.Title = "Informe o caminho do pacote de dados que deve ser carregado";
                openFileDialog.InitialDirectory = "c:\\"; 

                System.Windows.Forms.DialogResult res = openFileDialog.ShowDialog();
                if (res == System.Windows.Forms.DialogResult.OK)
                {
                    string caminhoEscolhido = openFileDialog.FileName;
                    txbCaminhoEscolhidoImportacao.Text = caminhoEscolhido;
                }


            }
        }

        /// <summary>
        /// Copies the entry picker's interval, text and selection into a new disabled picker
        /// appended to the list. There is no duplicate check, and nothing reaches the database
        /// until ToConfirm.
        /// </summary>
        private void btnAdicionarHoraImportacaoAutomatica_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.rtpHoraImportacaoAutomatica.CurrentDateTimeText))
            {
                RadTimePicker rtp = new RadTimePicker();

                rtp.Width = 77;
                rtp.TimeInterval = this.rtpHoraImportacaoAutomatica.TimeInterval;
                rtp.CurrentDateTimeText = this.rtpHoraImportacaoAutomatica.CurrentDateTimeText;
                rtp.SelectedTime = this.rtpHoraImportacaoAutomatica.SelectedTime;
                rtp.SelectedValue = this.rtpHoraImportacaoAutomatica.SelectedValue;
                rtp.IsEnabled = false;

                this.lstImportacaoAutomatica.Items.Add(rtp);
            }
            else
            {
                System.Windows.MessageBox.Show("Informe um horário para a importação automática e logo em seguida adicione este horário na lista.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void bntRemoverHoraImportacaoAutomatica_Click(object sender, RoutedEventArgs e)
        {
            // Removal only changes the list. cfg_importacao_horario is rewritten from the list in
            // ToConfirm.
            if (this.lstImportacaoAutomatica.SelectedItem != null)
            {
                this.lstImportacaoAutomatica.Items.Remove(this.lstImportacaoAutomatica.SelectedItem);
            }
        }

        private void btnCarregarPacote_Click(object sender, RoutedEventArgs e)
        {
            CarregarPacoteXml();
        }

        /// <summary>
        /// Same as the automatic-import add, for lstCadastroHoraMinuto, with the Long display
        /// format that Carregar also applies.
        /// </summary>
        private void btnAdicionarHorarioMinuto_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.rtpCadastroHoraMinuto.CurrentDateTimeText)) 
            {
                RadTimePicker rtp = new RadTimePicker();

                rtp.Width = 77;
                rtp.TimeInterval = this.rtpCadastroHoraMinuto.TimeInterval;
                rtp.CurrentDateTimeText = this.rtpCadastroHoraMinuto.CurrentDateTimeText;
                rtp.SelectedTime = this.rtpCadastroHoraMinuto.SelectedTime;
                rtp.SelectedValue = this.rtpCadastroHoraMinuto.SelectedValue;
                rtp.DisplayFormat = Telerik.Windows.Controls.DateTimePickerFormat.Long;
                rtp.IsEnabled = false;

                this.lstCadastroHoraMinuto.Items.Add(rtp);
            }
            else 
            {
                System.Windows.MessageBox.Show("Informe um horário e logo em seguida adicione este horário na lista.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

        }

        private void btnRemoverHorarioMinuto_Click(object sender, RoutedEventArgs e)
        {
            if (this.lstCadastroHoraMinuto.SelectedItem != null)
            {
                this.lstCadastroHoraMinuto.Items.Remove(this.lstCadastroHoraMinuto.SelectedItem);
            }
        }

        /// <summary>
        /// Each Checked handler sets the preview's Stretch and tipoPreenchimentoEscolhido in one
        /// chained assignment, so the saved mode follows the preview. The IsChecked test skips
        /// calls where the button is not checked.
        /// </summary>
        private void rdbBkgImageNone_Checked(object sender, RoutedEventArgs e)
        {
            if (this.rdbBkgImageNone.IsChecked == true)
            {
                this.imgBackgroundImage.Stretch = this.tipoPreenchimentoEscolhido = System.Windows.Media.Stretch.None;
            }
        }

        private void rdbBkgImageFill_Checked(object sender, RoutedEventArgs e)
        {
            if (this.rdbBkgImageFill.IsChecked == true)
            {
                this.imgBackgroundImage.Stretch = this.tipoPreenchimentoEscolhido = System.Windows.Media.Stretch.Fill;
            }
            
        }

        private void rdbBkgImageUniform_Checked(object sender, RoutedEventArgs e)
        {
            if (this.rdbBkgImageUniform.IsChecked == true)
            {
                this.imgBackgroundImage.Stretch = this.tipoPreenchimentoEscolhido = System.Windows.Media.Stretch.Uniform;
            }
        }

        private void rdbBkgImageUniformToFill_Checked(object sender, RoutedEventArgs e)
        {
            if (this.rdbBkgImageUniformToFill.IsChecked == true)
            {
                this.imgBackgroundImage.Stretch = this.tipoPreenchimentoEscolhido = System.Windows.Media.Stretch.UniformToFill;
            }
        }

        /// <summary>
        /// Generation runs only when the code box text, upper-cased, equals GENERATE_PACKAGE_CODE,
        /// so any letter case passes. Unlike SalvarPacoteXml, it opens a new DatabaseConnection
        /// instead of using Global.db.
        /// </summary>
        private void btnGerarPacote_Click(object sender, RoutedEventArgs e)
        {
            if (this.txtCodigoParaGerarPacote.Text.ToUpper() == "GENERATE_PACKAGE_CODE")
            {
                try
                {
                    DatabaseConnection db = new DatabaseConnection();
                    PacoteDadoDBSOLUS pacoteDBSolus = new PacoteDadoDBSOLUS(db);
                    pacoteDBSolus.SalvarPacoteXml(this.txbCaminhoEscolhidoImportacao.Text, false);
                }
                catch (Exception ex)
                {
                    Global.logEv.Save(ex);
                    System.Windows.MessageBox.Show("Erro ao gerar pacote de dados.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Senha incorreta para utilizar o recurso.", "Atenção", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }


}
}
