/*
 * Edits one grade record: on load it copies the stored record into the controls, and on confirm it
 * validates and writes the controls back to cad_grade. Picking a grade model reads that model's
 * semicolon-separated zone codes to decide which zone panels are shown and whether the
 * digital-table group is enabled. The header alignment fields and the RGB string arrays are state
 * shared between loading, the setter methods and saving; ToConfirm joins and stores exactly what
 * those fields hold. Child media and news rows for each zone are loaded after the main record on
 * load, and saved only after the main row's insert or update succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Draberix.Models;

using Draberix.ExtensionMethods;
using Draberix.Controls;
using Draberix.Database;
using Draberix.Functions;
using Draberix.Class;
using Draberix.Sql_Assistant;
using Draberix.Forms;
namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadGrade : mdlBaseEdit
    {
        #region Add

        /// <summary>
        /// Looks up the news row by id and appends one grid row holding its text and the given
        /// timing strings, which are stored as passed without parsing. Nothing is added when the id
        /// is zero or negative or when no cad_noticia row matches.
        /// </summary>
        private void AdicionarNoticiaZona4(int idNoticia, string exibirMidiaCada, string tempoExibicao)
        {
            if (idNoticia > 0)
            {
                DataSet ds = Global.db.AsDataset("select * from cad_noticia where id_cad_noticia = " + idNoticia);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    String noticia = ConvertValue.ToString("descricao", ds);
                    String urlRSS = ConvertValue.ToString("url_rss", ds);

                    // When usa_rss is true the grid shows the RSS URL instead of the description;
                    // for example usa_rss true with url_rss "feed" puts "feed" in the text cell.
                    noticia = ConvertValue.ToBool("usa_rss", ds) ? urlRSS : noticia;

                    gdvNoticiaZONA4.Rows.Add();
                    // Every cell is addressed through Rows.Count - 1, the row appended just above.
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colBtnRemoverNoticiaZONA4"].Value = "Remover";
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colTxtIdNoticiaZONA4"].Value = idNoticia;
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colTxtNoticiaZONA4"].Value = noticia;
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colcmbTempoExibicaoNoticiaZONA4"].Value = tempoExibicao;
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colTxtExibeCadaNoticiaZONA4"].Value = exibirMidiaCada;
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colBtnParaCimaNoticiaZona4"].Value = "«";
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Cells["colBtnParaBaixoNoticiaZona4"].Value = "»";
                    // Selecting the new row highlights the item just added.
                    gdvNoticiaZONA4.Rows[gdvNoticiaZONA4.Rows.Count - 1].Selected = true;
                }
            }
        }

        #endregion

        #region Cabeçalho

        /// <summary>
        /// Each of the six alignment setters stores the choice in halignHeader or valignHeader and
        /// marks its own picture box with ControlDark while resetting the other two of its axis to
        /// ButtonFace, so one box per axis looks pressed. ToConfirm saves these fields by enum
        /// name, and frmCadGrade_Load calls these setters after parsing the stored value.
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
        /// Same pattern as the horizontal setters, applied to valignHeader and the three vertical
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

        #region Salvando

        /// <summary>
        /// Returns the result of required.Exec, and ToConfirm saves only when that result is false.
        /// The model name is always checked. The digital-table name is also checked when the model
        /// found by that exact name lists "T" in any of its four zones.
        /// </summary>
        private Boolean FaltaPreencher()
        {
            ValidadeField required = new ValidadeField();
            Boolean tabelaDigital = false;

            // The third argument is the condition; here it is true when the model name box is
            // empty.
            required.Add(new talsatorTextBox(), "- Modelo de Grade", txtNomeModeloGrade.Text == string.Empty);
            if (!string.IsNullOrEmpty(txtNomeModeloGrade.Text))
            {
                // The model is found by its name text, not by template.IDModelo, so a name
                // matching no row leaves tabelaDigital false and only the name rule applies.
                DataSet ds = Global.db.AsDataset("select * from cad_grade_modelo where nome = " + txtNomeModeloGrade.Text.AsQuoted());
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    String nome = ConvertValue.ToString("nome", ds);
                    String zona1 = ConvertValue.ToString("zona1", ds);
                    String zona2 = ConvertValue.ToString("zona2", ds);
                    String zona3 = ConvertValue.ToString("zona3", ds);
                    String zona4 = ConvertValue.ToString("zona4", ds);

                    // Zone strings are split on ';' and Contains matches whole tokens: "V;T" gives
                    // ["V","T"] and finds "T", while "VT" gives ["VT"] and does not. Zones are
                    // checked in order 1 to 4, and the nested checks stop at the first zone that
                    // has "T".
                    if (!String.IsNullOrEmpty(zona1))
                    {
                        String[] zona1Exibicao = zona1.Split(new char[] { ';' });
                        List<String> z1E = zona1Exibicao.ToList();

                        tabelaDigital = z1E.Contains("T");
                    }
                    if (!tabelaDigital)
                    {
                        if (!String.IsNullOrEmpty(zona2))
                        {
                            String[] zona2Exibicao = zona2.Split(new char[] { ';' });
                            List<String> z2E = zona2Exibicao.ToList();

                            tabelaDigital = z2E.Contains("T");
                        }

                        if (!tabelaDigital)
                        {
                            if (!String.IsNullOrEmpty(zona3))
                            {
                                String[] zona3Exibicao = zona3.Split(new char[] { ';' });
                                List<String> z3E = zona3Exibicao.ToList();

                                tabelaDigital = z3E.Contains("T");
                            }


                            if (!tabelaDigital)
                            {
                                if (!String.IsNullOrEmpty(zona4))
                                {
                                    String[] zona4Exibicao = zona4.Split(new char[] { ';' });
                                    List<String> z4E = zona4Exibicao.ToList();

                                    tabelaDigital = z4E.Contains("T");
                                }
                            }
                        }
                    }
                }

                if (tabelaDigital)
                {
                    // Added only when the model shows a table zone, so models without "T" never
                    // require txtNomeTabelaDigital.
                    required.Add(new talsatorTextBox(), "- Tabela Digital", txtNomeTabelaDigital.Text == string.Empty);
                }
            }

            return required.Exec("Falta preencher:");
        }

        /// <summary>
        /// Builds the full field list for cad_grade and then inserts when StatusForm is Incluir or
        /// updates by ID when it is Alterar. Any other status leaves ok false, so no child rows are
        /// saved and base.ToConfirm is not called.
        /// </summary>
        public override void ToConfirm()
        {
            if (!FaltaPreencher())
            {
                SqlAssistant sa_grade = new SqlAssistant(Global.db, "cad_grade");
                sa_grade.Clear(); //Limpa o objeto para caso dê algum erro.

                // A single server timestamp is used both for dh_alteracao and, on insert, for
                // dh_cadastro, so a new record gets matching creation and change times.
                DateTime horario = Global.db.DateTimeServer();

                sa_grade.AddField("dh_alteracao", enmTypeDateField.DateTime, horario);
                // Start and end dates are stored even when their checkboxes are unchecked; the
                // possui_* flags record whether each date applies, and frmCadGrade_Load restores
                // both parts.
                sa_grade.AddField("dh_termino", enmTypeDateField.DateTime, ConvertValue.ToDateTime(dtpDataHoraTermino.Text));
                sa_grade.AddField("possui_data_termino", dtpDataHoraTermino.Checked);
                sa_grade.AddField("dh_inicio", enmTypeDateField.DateTime, ConvertValue.ToDateTime(dtpDataHoraInicio.Text));
                sa_grade.AddField("possui_data_inicio", dtpDataHoraInicio.Checked);
                sa_grade.AddField("tempo_exibicao", rdtpTempoExibicao.Text);
                sa_grade.AddField("possui_tempo_exibicao", rdtpTempoExibicao.Checked);
                sa_grade.AddField("inativo", chkInativo.Checked);

                sa_grade.AddField("id_cad_grade_modelo", template.IDModelo);
                sa_grade.AddField("nome", txtNome.Text);

                // Each zone stores true when its VI radio is checked; on load a false value
                // selects that zone's N radio instead.
                sa_grade.AddField("zona1_prioridade_exibicao_midia", rdoZONA1PrioExibVI.Checked);
                sa_grade.AddField("zona2_prioridade_exibicao_midia", rdoZONA2PrioExibVI.Checked);
                sa_grade.AddField("zona3_prioridade_exibicao_midia", rdoZONA3PrioExibVI.Checked);
                sa_grade.AddField("zona4_prioridade_exibicao_midia", rdoZONA4PrioExibVI.Checked);

                // IdTabelaDigital changes only through load and PesquisarTabelaDigital, which sets
                // it just when a matching price table row is found.
                sa_grade.AddField("id_cad_tabela_preco", this.IdTabelaDigital);
                sa_grade.AddField("exibir_midia_tabela_cada", dtpExibirMidiaCada.Text);
                sa_grade.AddField("tempo_exibicao_midia_tabela", dtpFracaoTempoExibicaoMidia.Text);
                sa_grade.AddField("ativo_exibir_midia_tabela_cada", dtpExibirMidiaCada.Checked);
                sa_grade.AddField("ativo_tempo_exibicao_midia_tabela", dtpFracaoTempoExibicaoMidia.Checked);

                sa_grade.AddField("cabecalho_layout_usar_efeito_vidro", chkUsarEfeitoVidro.Checked);
                // Each RGB array is stored as a semicolon-joined string, for example
                // {"255","128","0"} becomes "255;128;0". On load the same string is passed to
                // GetArrColor and GetColor.
                String top_color = String.Join(";", rgbCabecalhoTextoTopColor);
                String bottom_color = String.Join(";", rgbCabecalhoTextoBottomColor);

                String bg_top_color = String.Join(";", rgbCabecalhoBgTopColor);
                String bg_bottom_color = String.Join(";", rgbCabecalhoBgBottomColor);

                sa_grade.AddField("cabecalho_texto_top_color", top_color);
                sa_grade.AddField("cabecalho_texto_bottom_color", bottom_color);
                sa_grade.AddField("cabecalho_bg_top_color", bg_top_color);
                sa_grade.AddField("cabecalho_bg_bottom_color", bg_bottom_color);
                sa_grade.AddField("cabecalho_texto_fonte_familia", cmbFonteFamiliaCabecalho.Text);
                sa_grade.AddField("cabecalho_texto_fonte_tamanho", ConvertValue.ToInt(cmbFonteTamanhoCabecalho.Text));
                sa_grade.AddField("cabecalho_texto_fonte_negrito", chkCabecalhoFonteNegrito.Checked);
                sa_grade.AddField("cabecalho_texto_fonte_italico", chkCabecalhoFonteItalico.Checked);
                sa_grade.AddField("cabecalho_texto_fonte_sublinhado", chkCabecalhoFonteSublinhado.Checked);

                // Alignments are saved as enum member names, for example Left becomes "Left". Load
                // parses them back case-insensitively.
                sa_grade.AddField("cabecalho_layout_alinhamento_horizontal", Enum.GetName(typeof(HorizontalAlignment), this.halignHeader));
                sa_grade.AddField("cabecalho_layout_alinhamento_vertical", Enum.GetName(typeof(VerticalAlign), this.valignHeader));
                
                Boolean ok = false;
                int _id = 0;

                if (StatusForm == enmStatusForm.Incluir)
                {
                    sa_grade.AddField("dh_cadastro", enmTypeDateField.DateTime, horario);
                    ok = sa_grade.Insert(out _id, "id_cad_grade");
                    // After an insert, ID carries the new key, the same value the Alterar branch
                    // reads through ID.ToInt().
                    ID.CentralObject = _id;
                }
                else if (StatusForm == enmStatusForm.Alterar)
                {
                    _id = ID.ToInt();
                    // Updates only the row whose id_cad_grade equals the form's ID.
                    ok = sa_grade.Update("WHERE id_cad_grade  = " + (_id));
                }

                // Child rows are written only after the main row succeeds: media for zones 1 to 4,
                // then background media, then news for zones 1 to 4, and finally base.ToConfirm.
                if (ok)
                {
                    this.SalvarMidiaZona1();
                    this.SalvarMidiaZona2();
                    this.SalvarMidiaZona3();
                    this.SalvarMidiaZona4();
                    this.SalvarMidiaBg();

                    this.SalvarNoticiaZona1();
                    this.SalvarNoticiaZona2();
                    this.SalvarNoticiaZona3();
                    this.SalvarNoticiaZona4();

                    base.ToConfirm();
                }
            }
        }

        #endregion

        #region Template

        /// <summary>
        /// Hides the extra table panel and calls DesabilitarConfZonas before reading the model,
        /// then switches panels on from each zone's codes. "I" or "V" shows the media and order
        /// panels, "N" shows the news and order panels, and "T" enables grpTabelaDigital. Other
        /// codes are ignored. This method only sets panels visible or enabled, never the reverse.
        /// An id of zero or less, or a missing row, leaves things as they were after the first two
        /// steps.
        /// </summary>
        private void AdicionarTemplateGrade(int id)
        {
            pnlConfigAdicionalTabelaDigital.Visible = false;
            DesabilitarConfZonas();

            if (id > 0)
            {
                DataSet ds = Global.db.AsDataset("select * from cad_grade_modelo where id_cad_grade_modelo = " + id);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    String zona1 = ConvertValue.ToString("zona1", ds);
                    String zona2 = ConvertValue.ToString("zona2", ds);
                    String zona3 = ConvertValue.ToString("zona3", ds);
                    String zona4 = ConvertValue.ToString("zona4", ds);

                    if (!String.IsNullOrEmpty(zona1))
                    {
                        List<String> z1E = zona1.Split(new char[] { ';' }).ToList();

                        // The extra table panel is shown only when zone 1 holds all four codes;
                        // "V;N;I;T" shows it, "V;T" leaves it hidden. The other zones never affect
                        // this panel.
                        if (z1E.Contains("V") && z1E.Contains("N") && z1E.Contains("I") && z1E.Contains("T"))
                            pnlConfigAdicionalTabelaDigital.Visible = true;

                        foreach (String tipo in z1E)
                        {
                            switch (tipo)
                            {
                                case "I":
                                case "V":
                                    pnlZONA1Midia.Visible = true;
                                    pnlZONA1OrdemMidia.Visible = true;
                                    break;
                                case "N":
                                    pnlZONA1Noticia.Visible = true;
                                    pnlZONA1OrdemMidia.Visible = true;
                                    break;
                                case "T":
                                    grpTabelaDigital.Enabled = true;
                                    break;
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(zona2))
                    {
                        List<String> z2E = zona2.Split(new char[] { ';' }).ToList();

                        foreach (String tipo in z2E)
                        {
                            switch (tipo)
                            {
                                case "I":
                                case "V":
                                    pnlZONA2Midia.Visible = true;
                                    pnlZONA2OrdemMidia.Visible = true;
                                    break;
                                case "N":
                                    pnlZONA2Noticia.Visible = true;
                                    pnlZONA2OrdemMidia.Visible = true;
                                    break;
                                case "T":
                                    grpTabelaDigital.Enabled = true;
                                    break;
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(zona3))
                    {
                        List<String> z3E = zona3.Split(new char[] { ';' }).ToList();

                        foreach (String tipo in z3E)
                        {
                            switch (tipo)
                            {
                                case "I":
                                case "V":
                                    pnlZONA3Midia.Visible = true;
                                    pnlZONA3OrdemMidia.Visible = true;
                                    break;
                                case "N":
                                    pnlZONA3Noticia.Visible = true;
                                    pnlZONA3OrdemMidia.Visible = true;
                                    break;
                                case "T":
                                    grpTabelaDigital.Enabled = true;
                                    break;
                            }
                        }
                    }

                    if (!String.IsNullOrEmpty(zona4))
                    {
                        List<String> z4E = zona4.Split(new char[] { ';' }).ToList();

                        foreach (String tipo in z4E)
                        {
                            switch (tipo)
                            {
                                case "I":
                                case "V":
                                    pnlZONA4Midia.Visible = true;
                                    pnlZONA4OrdemMidia.Visible = true;
                                    break;
                                case "N":
                                    pnlZONA4Noticia.Visible = true;
                                    pnlZONA4OrdemMidia.Visible = true;
                                    break;
                                case "T":
                                    grpTabelaDigital.Enabled = true;
                                    break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Carregar Form

        /// <summary>
        /// Carrega o form e preenche os controles.
        /// </summary>
        private void frmCadGrade_Load(object sender, EventArgs e)
        {
            // CarregarConfig runs before either branch, whatever the status.
            CarregarConfig();

            if (StatusForm == enmStatusForm.Incluir)
            {
                this.Text = "Novo Cadastro de Grade";

                // On insert a generated id is only shown in txtID; the stored key comes from
                // Insert's out parameter in ToConfirm.
                int _id = Global.dbu.GeneratorID("cad_grade", "id_cad_grade", enmTypeGenerator.LikeSQL);
                txtID.AsInt = _id;
            }
            else if (StatusForm == enmStatusForm.Alterar)
            {
                this.Text = "Alteração de Cadastro de Grade";
                txtID.AsInt = ID.ToInt();

                DataSet ds = Global.db.AsDataset("select * from cad_grade " + "where id_cad_grade = " + ID.ToInt());
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    String tempoExibicao = ConvertValue.ToString("tempo_exibicao", ds);
                    txtNome.Text = ConvertValue.ToString("nome", ds);

                    Boolean possuiTempoExibicao = ConvertValue.ToBool("possui_tempo_exibicao", ds);
                    rdtpTempoExibicao.Checked = possuiTempoExibicao;
                    // A blank stored time falls back to "03:00:00".
                    rdtpTempoExibicao.Text = tempoExibicao == "" ? "03:00:00" : tempoExibicao;

                    DateTime dtTermino = ConvertValue.ToDateTime("dh_termino", ds);
                    Boolean possuiDataTermino = ConvertValue.ToBool("possui_data_termino", ds);
                    dtpDataHoraTermino.Checked = possuiDataTermino;
                    // Dates are written as "dd/MM/yyyy HH:mm" text, which ToConfirm reads back
                    // through ConvertValue.ToDateTime.
                    dtpDataHoraTermino.Text = dtTermino.ToString("dd/MM/yyyy HH:mm");

                    DateTime dtInicio = ConvertValue.ToDateTime("dh_inicio", ds);
                    Boolean possuiDataInicio = ConvertValue.ToBool("possui_data_inicio", ds);
                    dtpDataHoraInicio.Checked = possuiDataInicio;
                    dtpDataHoraInicio.Text = dtInicio.ToString("dd/MM/yyyy HH:mm");

                    DateTime dt_alteracao = ConvertValue.ToDateTime("dh_alteracao", ds);
                    DateTime dt_cadastro = ConvertValue.ToDateTime("dh_cadastro", ds);

                    txtDataAlteracao.AsDateTime = dt_alteracao;
                    txtDataCadastro.AsDateTime = dt_cadastro;

                    // The inativo column value goes straight to chkInativo, mirroring how
                    // ToConfirm writes chkInativo.Checked to inativo.
                    Boolean ativo = ConvertValue.ToBool("inativo", ds);

                    chkInativo.Checked = ativo;

                    this.IdTabelaDigital = ConvertValue.ToInt("id_cad_tabela_preco", ds);
                    String exibirMidiaCada = ConvertValue.ToString("exibir_midia_tabela_cada", ds);
                    String tempoExibicaoTabelaCada = ConvertValue.ToString("tempo_exibicao_midia_tabela", ds);

                    Boolean ativoExibirMidiaCada = ConvertValue.ToBool("ativo_exibir_midia_tabela_cada", ds);
                    Boolean ativoTempoExibicao = ConvertValue.ToBool("ativo_tempo_exibicao_midia_tabela", ds);

                    // IdTabelaDigital is already set from the column; this call fills the table
                    // name and sets the id again only when the table row exists.
                    PesquisarTabelaDigital(IdTabelaDigital);

                    // Blank values fall back to "00:01:30" and "00:00:15".
                    dtpExibirMidiaCada.Text = exibirMidiaCada == "" ? "00:01:30" : exibirMidiaCada;
                    dtpFracaoTempoExibicaoMidia.Text = tempoExibicaoTabelaCada == "" ? "00:00:15" : tempoExibicaoTabelaCada;

                    dtpExibirMidiaCada.Checked = ativoExibirMidiaCada;
                    dtpFracaoTempoExibicaoMidia.Checked = ativoTempoExibicao;

                    int idGradeModelo = ConvertValue.ToInt("id_cad_grade_modelo", ds);
                    // With a model set, its name, image and zone panels are restored the same way
                    // as when a model is chosen in btnEscolherModeloGrade_Click.
                    if (idGradeModelo > 0)
                    {
                        String nomeModelo = Global.db.SQL("select nome from cad_grade_modelo where id_cad_grade_modelo = " + idGradeModelo).ToString();
                        txtNomeModeloGrade.Text = nomeModelo; 
                        template.SelectImage(idGradeModelo);
                        pctModeloImagem.Image = template.SelectedTemplate.Image;

                        AdicionarTemplateGrade(idGradeModelo);
                    }

                    //Cabecalho
                    chkUsarEfeitoVidro.Checked = ConvertValue.ToBool("cabecalho_layout_usar_efeito_vidro", ds);

                    String cor1 = ConvertValue.ToString("cabecalho_texto_top_color", ds);
                    String cor2 = ConvertValue.ToString("cabecalho_texto_bottom_color", ds);
                    String cor3 = ConvertValue.ToString("cabecalho_bg_top_color", ds);
                    String cor4 = ConvertValue.ToString("cabecalho_bg_bottom_color", ds);

                    // The array and the preview panel color come from the same stored string, so
                    // the saved value and the preview stay in step.
                    rgbCabecalhoTextoTopColor = GetArrColor(cor1);
                    pnlCabecalhoTextoTopColor.BackColor = GetColor(cor1);

                    rgbCabecalhoTextoBottomColor = GetArrColor(cor2);
                    pnlCabecalhoTextoBottomColor.BackColor = GetColor(cor2);

                    rgbCabecalhoBgTopColor = GetArrColor(cor3);
                    pnlCabecalhoBgTopColor.BackColor = GetColor(cor3);

                    rgbCabecalhoBgBottomColor = GetArrColor(cor4);
                    pnlCabecalhoBgBottomColor.BackColor = GetColor(cor4);

                    this.SelecionarValorComboCabecalhoFonteFamilia(ConvertValue.ToString("cabecalho_texto_fonte_familia", ds));
                    this.SelecionarValorComboCabecalhoFonteTamanho(ConvertValue.ToInt("cabecalho_texto_fonte_tamanho", ds));

                    chkCabecalhoFonteNegrito.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_negrito", ds);
                    chkCabecalhoFonteItalico.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_italico", ds);
                    chkCabecalhoFonteSublinhado.Checked = ConvertValue.ToBool("cabecalho_texto_fonte_sublinhado", ds);
                    
                    // Enum.Parse throws on an empty or unknown name, and the catch then falls back
                    // to Left for horizontal alignment; the vertical block below falls back to
                    // Center.
                    try
                    {
                        this.halignHeader = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), 
                                            ConvertValue.ToString("cabecalho_layout_alinhamento_horizontal", ds), true);
                        switch (this.halignHeader)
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
                        SetCabecalhoAlinhamentoHorizontalEsquerda();
                    }


                    try
                    {
                        this.valignHeader = (VerticalAlign)Enum.Parse(typeof(VerticalAlign),
                                            ConvertValue.ToString("cabecalho_layout_alinhamento_vertical", ds), true);
                        switch (this.valignHeader)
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

                    // Zone grids are filled after the model's panels have been shown by
                    // AdicionarTemplateGrade.
                    CarregarMidiaZona1();
                    CarregarMidiaZona2();
                    CarregarMidiaZona3();
                    CarregarMidiaZona4();
                    CarregarMidiaBg();

                    CarregarNoticiaZona1();
                    CarregarNoticiaZona2();
                    CarregarNoticiaZona3();
                    CarregarNoticiaZona4();

                    // A false priority value selects the zone's N radio, so one option of the pair
                    // is always set.
                    rdoZONA1PrioExibVI.Checked = ConvertValue.ToBool("zona1_prioridade_exibicao_midia", ds);
                    if (rdoZONA1PrioExibVI.Checked == false)
                        rdoZONA1PrioExibN.Checked = true;

                    rdoZONA2PrioExibVI.Checked = ConvertValue.ToBool("zona2_prioridade_exibicao_midia", ds);
                    if (rdoZONA2PrioExibVI.Checked == false)
                        rdoZONA2PrioExibN.Checked = true;

                    rdoZONA3PrioExibVI.Checked = ConvertValue.ToBool("zona3_prioridade_exibicao_midia", ds);
                    if (rdoZONA3PrioExibVI.Checked == false)
                        rdoZONA3PrioExibN.Checked = true;

                    rdoZONA4PrioExibVI.Checked = ConvertValue.ToBool("zona4_prioridade_exibicao_midia", ds);
                    if (rdoZONA4PrioExibVI.Checked == false)
                        rdoZONA4PrioExibN.Checked = true;
                }
            }

            // Focus moves to the display-time control once loading ends, whatever the status.
            rdtpTempoExibicao.Focus();
            rdtpTempoExibicao.Select();
        }

        /// <summary>
        /// Acts only on OK: shows the chosen model's image, reads its name by template.IDModelo,
        /// and reapplies the zone panels for it.
        /// </summary>
        private void btnEscolherModeloGrade_Click(object sender, EventArgs e)
        {
            if (template.ShowDialog() == DialogResult.OK)
            {
                pctModeloImagem.Image = template.SelectedTemplate.Image;

                int _idModelo = template.IDModelo;
                String nomeModelo = Global.db.SQL("select nome from cad_grade_modelo where id_cad_grade_modelo = " + _idModelo).ToString();
                txtNomeModeloGrade.Text = nomeModelo;

                AdicionarTemplateGrade(_idModelo);
            }
        }

        /// <summary>
        /// Fills the digital-table name, which FaltaPreencher checks, and the id that ToConfirm
        /// saves. Nothing changes when the id is zero or less or no price table row matches.
        /// </summary>
        private void PesquisarTabelaDigital(int id)
        {
            if (id >0)
            {
                String sql = "SELECT id_cad_tabela_preco, nome, produto_layout_qtde_linha, produto_layout_qtde_coluna, dh_cadastro, dh_alteracao, tempo_paginacao  FROM cad_tabela_preco ";
                DataSet ds = Global.db.AsDataset(sql + " WHERE id_cad_tabela_preco= " + id);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    IdTabelaDigital = id;
                    txtNomeTabelaDigital.Text = ConvertValue.ToString("nome", ds);
                }
            }
        }

        /// <summary>
        /// Opens an AdvancedQuery over price tables whose inativo is 'N', with fixed column widths
        /// and date formats. On confirm, a null ID becomes 0, which PesquisarTabelaDigital ignores.
        /// Any exception is saved to Global.logEv and not rethrown.
        /// </summary>
        private void btnEscolherTabelaDigital_Click(object sender, EventArgs e)
        {
            try
            {
                int _id = 0;
                String sql = "SELECT id_cad_tabela_preco, nome, produto_layout_qtde_linha, produto_layout_qtde_coluna, dh_cadastro, dh_alteracao, tempo_paginacao  FROM cad_tabela_preco where inativo = 'N'";
                AdvancedQuery frm = new AdvancedQuery(Global.db, "frmTabelaPreco", "TabelaPreco");
                frm.Sql = sql;
                frm.Table = " cad_tabela_preco";
                frm.AddColumn("ID.", "id_cad_tabela_preco", 90);
                frm.AddColumn("Nome", "nome", 330);
                frm.AddColumn("Qtde. Linha", "produto_layout_qtde_linha", 50);
                frm.AddColumn("Qtde. Coluna", "produto_layout_qtde_coluna", 50);
                frm.AddColumn("Data de Cadastro", "dh_cadastro", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                frm.AddColumn("Data de Alteração", "dh_alteracao", 110, HorizontalAlignment.Left, "dd/MM/yyyy HH:mm:ss");
                frm.AddColumn("Tempo Pág.", "tempo_paginacao", 50, HorizontalAlignment.Left, "HH:mm:ss");

                if (frm.Confirmed())
                {
                    // Control.Update repaints the form's invalidated areas after the dialog
                    // closes, before the lookup runs.
                    Update();

                    if (frm.ID == null)
                        _id = 0;
                    else
                        _id = frm.ID.ToInt();

                    PesquisarTabelaDigital(_id);
                }
            }
            catch (Exception x)
            {
                Global.logEv.Save(x);
            }
        }

        #endregion

        #region Cores Cabecalho

        /// <summary>
        /// The four color setters store R, G and B as decimal strings at indices 0 to 2 and paint
        /// the matching preview panel. For example, an RGB color of 255, 128, 0 becomes
        /// {"255","128","0"}, which ToConfirm saves as "255;128;0". Alpha is not kept, and each
        /// array must already have at least three elements.
        /// </summary>
        private void SetCabecalhoTextoTopColor(System.Drawing.Color color)
        {
            this.rgbCabecalhoTextoTopColor[0] = color.R.ToString();
            this.rgbCabecalhoTextoTopColor[1] = color.G.ToString();
            this.rgbCabecalhoTextoTopColor[2] = color.B.ToString();
            this.pnlCabecalhoTextoTopColor.BackColor = color;
        }

        private void SetCabecalhoTextoBottomColor(System.Drawing.Color color)
        {
            this.rgbCabecalhoTextoBottomColor[0] = color.R.ToString();
            this.rgbCabecalhoTextoBottomColor[1] = color.G.ToString();
            this.rgbCabecalhoTextoBottomColor[2] = color.B.ToString();
            this.pnlCabecalhoTextoBottomColor.BackColor = color;
        }

        private void SetCabecalhoBgTopColor(System.Drawing.Color color)
        {
            this.rgbCabecalhoBgTopColor[0] = color.R.ToString();
            this.rgbCabecalhoBgTopColor[1] = color.G.ToString();
            this.rgbCabecalhoBgTopColor[2] = color.B.ToString();
            this.pnlCabecalhoBgTopColor.BackColor = color;
        }

        private void SetCabecalhoBgBottomColor(System.Drawing.Color color)
        {
            this.rgbCabecalhoBgBottomColor[0] = color.R.ToString();
            this.rgbCabecalhoBgBottomColor[1] = color.G.ToString();
            this.rgbCabecalhoBgBottomColor[2] = color.B.ToString();
            this.pnlCabecalhoBgBottomColor.BackColor = color;
        }

        #endregion
    }
}
